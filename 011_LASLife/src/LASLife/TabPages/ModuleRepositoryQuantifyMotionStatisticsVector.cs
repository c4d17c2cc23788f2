using System;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;

using VelmeTro.GUI;
using LASLife.GUI;

using GUISubject;

using LASLife.Modules;

namespace LASLife.TabPages
{
	/// <summary>
	/// Contains the motion statistics module for the motion vector quantification.
	/// </summary>
	public class ModuleRepositoryQuantifyMotionStatisticsVector:RALVONOControlPanelContainer
	{
		#region fileds
		/// <summary>
		/// Created in the constructor and disposed in Dispose.
		/// </summary>
		private IObserver m_Observer = null;

		/// <summary>
		/// True, if this container is registered at the GUI Manager
		/// </summary>
		private bool m_bRegisterGUIManager;

		/// <summary>
		/// Module displaying the motion statistics
		/// </summary>
		private ModuleQuantifyMotionStatisticsDisplay m_ModuleMotionStatistics = null;

		#endregion

		#region constructor

		/// <summary>
		/// Create a new ModuleRepositoryQuantifyMotionStatisticsVector object.
		/// </summary>
		/// <param name="bRegister">If true, register this TabPage.</param>
		public ModuleRepositoryQuantifyMotionStatisticsVector(bool bRegister)
		{			
			this.Name = "ModuleRepositoryQuantifyMotionStatisticsVector";
			this.Dock = DockStyle.Fill;

			// Remembered so that Dispose unregisters only if the constructor registered.
			m_bRegisterGUIManager = bRegister;
			if (bRegister)
			{
				GUIManager.Instance().RegisterGUIElement(this);
			}

			// Set before CreateModules so the module added there is placed in a container that
			// already collapses automatically.
			this.AutomaticCollapsing = true;
			this.CreateModules();

			// Registered last, after the module exists, so an update cannot arrive while the
			// module is still null.
			m_Observer = SubjectManager.CreateObserver("ModuleRepositoryQuantifyMotionStatisticsVector");
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(GUISubjectNode.Instance.QuantifyTabControlType);
		}
		#endregion
		
		#region implemented abstract members of base class LMSControlPanel
		/// <summary>
		/// Disposes the container and any managed resource.
		/// </summary>
		/// <param name="disposing">true if disposing.</param>
		protected override void Dispose( bool disposing )
		{
			// The observer is disposed on both the disposing and finalizer paths, while GUI
			// unregistration happens only when disposing.
			if (m_Observer != null)
			{
				m_Observer.Dispose();
			}
			if (disposing)
			{
				if (m_bRegisterGUIManager)
				{
					GUIManager.Instance().UnRegisterGUIElement(this);
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Updates of the quantify tab control type are received but cause no action here.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
		}

		#endregion

		#region helper methods

		protected void CreateModules()
		{
            // The display is bound to the shared motion vector field results once, at
            // construction.
            Quantification.IQuantificationResults results = Quantification.QuanificationLogic.Instance.MotionVectorFieldResults;
			// add quantification results modules (statistics)
            m_ModuleMotionStatistics = new ModuleQuantifyMotionStatisticsDisplay(results);

            m_ModuleMotionStatistics.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

            m_ModuleMotionStatistics.CaptionLine = true;
			m_ModuleMotionStatistics.Location = new Point(8, 8);
			// Width and Height may still be the defaults at this point; OnResize applies the 8 px
			// margin again once the real size is known.
			m_ModuleMotionStatistics.Size = new Size(Width - 16, Height - 16);
			m_ModuleMotionStatistics.Floating = false;
			m_ModuleMotionStatistics.Visible = true;
            m_ModuleMotionStatistics.Text = "Motion Statistics";

			this.Controls.Add(m_ModuleMotionStatistics);			
		}
        
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Resets location and size on every resize, so the 8 px margin on all sides overrides
            // the anchoring.
            m_ModuleMotionStatistics.Location = new Point(8, 8);
            m_ModuleMotionStatistics.Size = new Size(Width - 16, Height - 16);
        }
		#endregion
	}
}
