/*
 * Hosts the acquisition and beam-path tab controls side by side in one panel and rebuilds them
 * when the server's ATL mode entry changes. The constructor registers an observer on that entry,
 * and each change notification reaches OnUpdateObserver. That handler either fetches both
 * registered tabs from the GUI manager and lays them out, or clears the references. ResizeModules
 * places the tabs after such a rebuild and on every resize: the acquire tab sits on the left at a
 * fixed width and the beam-path tab fills the rest.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using SoftwarePatterns;
using HWServerConnection;
using LASLife.TabPages;
using LASLife.GUI;

namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for ModuleATLAcquisition
	/// </summary>
	[Serializable]
	public class ModuleATLAcquisition : LMSControlPanel
	{
		//#####################################################################################
		#region Init/Deinit
		//#####################################################################################
		//
		private IObserver					m_Observer;
		/// <summary>
		/// Both stay null until an ATL mode change creates them.
		/// </summary>
		private TabControlAcquire			m_TabAcquire;
		private TabControlBeamPath			m_TabBeamPath;

		public ModuleATLAcquisition()
        {
			// OnUpdateObserver is wired to this observer, which watches only the ATL mode entry
			// registered below.
			m_Observer = SubjectManager.CreateObserver("ModuleATLAcquisition");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			//register it
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);

			InitControl();
		}
		//-------------------------------------------------------------------------------------
		protected override void Dispose( bool disposing )
		{
			// The observer is released only on an explicit Dispose, and the field is nulled so
			// that a second call skips it.
			if(disposing && m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose( disposing );
		}
		#endregion Init/Deinit
		//-------------------------------------------------------------------------------------
		private void OnUpdateObserver(System.Object sender, EventArgs e)
		{
			// Acts only when the ATL mode entry itself is among the reported changes.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
			{
				// The entry is read twice: once cast to the mode enum to test for the ATL mode,
				// then as an int for the zero test.
				BRABETIX.EATLUIMode modeATL	= (BRABETIX.EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
				if (modeATL == BRABETIX.EATLUIMode.eATLUIModeATL)
				{
					int atlModeValue = ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
					if (atlModeValue != 0)
					{
						CreateTabControlAcquire();
						CreateTabControlBeamPath();
						// Lays out the new tabs at once rather than waiting for the next resize.
						ResizeModules();
					}
					else
					{
						// A zero value drops both references, so later layout passes no longer
						// place those tabs.
						m_TabAcquire = null;
						m_TabBeamPath = null;
					}
				}
			}
		}
		//-------------------------------------------------------------------------------------
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			ResizeModules();
		}
		//-------------------------------------------------------------------------------------
		private void ResizeModules()
		{
			if (m_TabAcquire != null)
			{
				m_TabAcquire.Location	= new Point(4,4);
				// The acquire tab keeps a fixed 336 pixel width, and its height leaves a 4 pixel
				// margin at top and bottom.
				m_TabAcquire.Size		= new Size(336, Height - 8);
			}
			if (m_TabBeamPath != null)
			{
				// Example: in a 1000 by 600 panel the acquire tab spans x 4 to 340. The beam-path
				// tab starts at 342, is 1000 - 336 - 10 = 654 wide and ends at 996, leaving a 4
				// pixel right margin; both tabs are 592 high.
				m_TabBeamPath.Location	= new Point(m_TabAcquire.Right + 2, 4);
				m_TabBeamPath.Size		= new Size(this.Width - m_TabAcquire.Width - 10, this.Height -8);
			}
		}

		//-------------------------------------------------------------------------------------
		protected void InitControl()
		{
			this.CaptionLine					= false;
			
			this.Text = "";
			this.Name								= "ModuleATLAcquisition";
			// Anchoring to all four sides makes the panel follow its parent's size, which raises
			// OnResize and so reruns ResizeModules.
			this.Anchor					= AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
		}
		//-------------------------------------------------------------------------------------
		protected void CreateTabControlAcquire() 
		{
			try 
			{
				// Takes out the tab added on an earlier mode change before the registered control
				// is fetched and added again.
				if (m_TabAcquire != null && Controls.Contains(m_TabAcquire))
				{
					Controls.Remove(m_TabAcquire);
				}

				m_TabAcquire							= (TabControlAcquire)GUIManager.Instance().GetRegisteredControl("TabControlAcquire");
				m_TabAcquire.Dock						= DockStyle.None;
				m_TabAcquire.BackColor					= this.BackColor;
				m_TabAcquire.Visible					= true;
				m_TabAcquire.TabLocation				= new System.Drawing.Point(2,0);
				m_TabAcquire.XOffset					= 2;
				m_TabAcquire.YOffset					= 2;
				Controls.Add(m_TabAcquire);
			} 
			catch(Exception ex) 
			{
				// A failure is only written to the debug trace, and m_TabAcquire keeps whatever
				// was assigned before the exception.
				DebugTracer trace = new DebugTracer();
				trace.Write(ex);
				trace.Trace();
 			}
		}
		//-------------------------------------------------------------------------------------
		protected void CreateTabControlBeamPath()
		{
			if (Controls.Contains(m_TabBeamPath))
			{
				Controls.Remove(m_TabBeamPath);
			}

			// This method has no try/catch, so a failed lookup or cast propagates to
			// OnUpdateObserver.
			m_TabBeamPath							= (TabControlBeamPath)GUIManager.Instance().GetRegisteredControl("TabControlBeamPath");
			m_TabBeamPath.Dock						= DockStyle.None;
			m_TabBeamPath.BackColor					= this.BackColor;
			m_TabBeamPath.Visible					= true;
			m_TabBeamPath.TabLocation				= new System.Drawing.Point(2,0);
			m_TabBeamPath.XOffset					= 2;
			m_TabBeamPath.YOffset					= 2;
			Controls.Add(m_TabBeamPath);
		}
	}
}
