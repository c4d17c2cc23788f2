/*
 * Shows the scan-direction checkbox and the X phase-correction track bar and text box of the
 * confocal setup, and keeps them in two-way sync with server state nodes. An observer registered
 * on the confocal, scan-direction and phase entries calls OnUpdateObserver, which refreshes only
 * the controls whose entries changed. User edits go the other way: the checkbox writes
 * ScanDirectionX, and the track bar and text box write PhaseX, each followed by
 * m_Observer.Update(). Each time RelocateControls runs, the phase frame is shown when
 * bidirectional scanning is checked and hidden otherwise, and the panel height is recomputed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ResLibrary;
using SoftwarePatterns;
using HWServerConnection;
using LASLife.GUI;
using GUISubject;
using VelmeTro.GUI;
using LASLife.Modules;

using BRABETIX;


namespace LASLife.Modules
{
	#region ModuleSetupImageParams
	public class ModuleSetupImageParams : LMSControlPanel
	{
		
		#region Private Fields
		/// <summary>
		/// Receives update events for the registered server entries; its Update is called after
		/// each local write.
		/// </summary>
		private IObserver m_Observer;

		private GUISubjectNode m_GUISubject;

		#region Controls

		// direction of scanning
		protected LMSCheckBox m_CheckBoxBiDirX;
		// phase correction
		protected RALVONOFrameLabel m_FrameLabelPhaseX;
		protected RALVONOTrackBar m_TrackBarPhaseX;
		protected RALVONOTextBox m_TextBoxPhaseX;
		// Factor used for changing between integers and double
		private	double m_dPhaseFactor = 1.0;
		
		#endregion Controls
		#endregion
		#region Constructor

		public ModuleSetupImageParams()
		{
			// inject loose dependency
			m_GUISubject = GUISubjectNode.Instance;

			// create observer to keep control states up to date
			m_Observer = SubjectManager.CreateObserver("ModuleSetupImageParams");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			// Every entry tested in OnUpdateObserver is registered here.
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.CanDoConfocal);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoScanDirectionX);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.ScanDirectionX);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseX);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXMin);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoPhaseX);
			// init dialog elements
			InitControl();
			// CreateControls reads the current server values to give the new controls their first
			// state.
			CreateControls();
		}
		#endregion Constructor


		protected override void Dispose(bool disposing)
		{
			// Unregister from GUIManger
			GUIManager.Instance().UnRegisterGUIElement(this);

			// The GUIManager unregistration above runs on both the disposing and finalizer paths;
			// the observer is disposed and cleared only when disposing.
			if(disposing)
			{
				if(m_Observer != null)
				{
					m_Observer.Dispose();		
					m_Observer = null;
				}	
			}
			base.Dispose(disposing);
		}
		

		#region Event Handler methods

		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			// Each changed entry refreshes only its own controls, and several of these blocks can
			// run in one call.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.CanDoConfocal))
			{
				// Turning confocal support off disables the whole panel together with its child
				// controls.
				Enabled = (bool)ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.ScanDirectionX))
			{
				UpdateBiDirXControl();
			}

            // A change in CanDoScanDirectionX reuses the same refresh, because UpdateBiDirXControl
            // sets both Checked and Enabled.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoScanDirectionX))
			{
				UpdateBiDirXControl();
			}

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseX))
			{
				// A new PhaseX only moves the track bar and the text; the range and the enabled
				// state stay as they are.
				UpdatePhaseXControls();
			}

			// Range or availability changes rebuild the track bar range and tick spacing, and
			// enable or disable both phase controls.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXMax) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXMin) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoPhaseX))
			{
				InitPhaseXControls();
			}
		}

		private void OnCheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				EScanDirection actValue;
				if(m_CheckBoxBiDirX.Checked == true)
				{
					actValue = EScanDirection.eBidirectional;
				}
				else
				{
					actValue = EScanDirection.eUnidirectional;
				}
				// The enum is stored as its int value, which is the form UpdateBiDirXControl casts
				// back from.
				ServerStateNode_Root.Instance.Confocal.ScanningParameter.ScanDirectionX.Set((int)actValue);
				m_Observer.Update();
				// Relocating shows or hides the phase frame to match the new checkbox state and
				// resizes the panel.
				RelocateControls();
			}
			catch(Exception err)
			{
				// Failures are only traced; the checkbox keeps the state the user gave it.
				DebugSystem.Trace(err.ToString());
			}
		}


		// Event Handler methods for scanning
		private void m_TrackBarPhaseX_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Example: with the factor at 100, track bar value -37 becomes a phase of -0.37,
				// which is written to PhaseX and shown as "-0.37".
				double trackerValue = m_TrackBarPhaseX.Value / m_dPhaseFactor;
				ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseX.Set(trackerValue);
				m_TextBoxPhaseX.Text = System.Convert.ToString(Math.Round(trackerValue, 2));
				m_TextBoxPhaseX.Update();
				m_Observer.Update();
			}
			catch(Exception err)
			{
				DebugSystem.Trace(err.ToString());
				System.Console.WriteLine("Exception :" + err.Message);
				
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		private void m_TextBoxPhaseX_TextSubmitted(object sender, System.EventArgs e)
		{
            try
            {
                double boxValue = System.Convert.ToDouble(m_TextBoxPhaseX.Text);
                double min = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXMin.Get();
                double max = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXMax.Get();

                // Clamped to the server's range: with min -2 and max 2, an entry of 3.7 is stored
                // as 2.
                boxValue = Math.Min(max, boxValue);
                boxValue = Math.Max(min, boxValue);

                ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseX.Set(boxValue);
                m_Observer.Update();
                // Refreshing from PhaseX puts the clamped value back into the text box and moves
                // the track bar to match.
                UpdatePhaseXControls();
            }
            catch (Exception err)
            {
                DebugSystem.Trace(err.ToString());
                System.Console.WriteLine("Exception :" + err.Message);
                m_TextBoxPhaseX.ShowValidationMessage("Sorry, this is not a valid number.");
            }
		}
		
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// While the base panel is animating, the phase controls are left where they are.
			if(!m_bDoAnimation)
			{
				// Refresh Phase Values
				m_TrackBarPhaseX.Location = new Point(10, 20);
				// The track bar takes the frame width less 100 pixels, so a frame 300 wide gives a
				// track bar 200 wide; the text box starts 10 pixels to its right.
				m_TrackBarPhaseX.Size = new Size(m_FrameLabelPhaseX.Width - 100, 32);
				m_TextBoxPhaseX.Location = new Point(m_TrackBarPhaseX.Right +10, 23);
				m_TextBoxPhaseX.Size = new Size(m_FrameLabelPhaseX.Right - m_TrackBarPhaseX.Right - 30, 20);
			}
		}
		#endregion


		#region GUI Control Creation & Update

		protected void InitControl()
		{
			Text = ResObj.Instance.GetString("ID_ModuleSetupImageParams_Caption");
			Name = "ModuleSetupImageParams";
			
			HelpIcon = true;
			HelpClicked += new EventHandler(ModuleSetupImageParams_HelpClicked);

			// This registration is matched by the unregistration in Dispose.
			GUIManager.Instance().RegisterGUIElement(this);

            // The panel starts enabled or disabled according to the current confocal support;
            // later changes arrive through OnUpdateObserver.
            Enabled = (bool)ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get();
		}

		protected void CreateControls()
		{
			// create contents
			CreateControlsBiDirX();
			
			// locate
			RelocateControls();

			// update
			UpdateBiDirXControl();
			
			// The phase range is loaded last, after the controls exist, and replaces the -100 to
			// 100 range set at creation.
			InitPhaseXControls ();
		}

		protected void CreateControlsBiDirX()
		{

			//	Bi-Dir X control
			m_CheckBoxBiDirX = new LMSCheckBox();
			m_CheckBoxBiDirX.Name = "m_CheckBoxBiDirX";
			m_CheckBoxBiDirX.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_CheckBoxBiDirX.Location = new Point(10, 25);
			m_CheckBoxBiDirX.Size = new Size(150, 25);
			m_CheckBoxBiDirX.Text = ResObj.Instance.GetString("ID_ModuleSetupImageParams_BiDirX");
			m_CheckBoxBiDirX.Checked = false;
			m_CheckBoxBiDirX.CheckedChanged += new EventHandler(OnCheckedChanged);
			m_CheckBoxBiDirX.Visible = true;

			new ScanDependentEnabler(m_CheckBoxBiDirX);

			//	Picture control
			m_FrameLabelPhaseX = new RALVONOFrameLabel();
			m_FrameLabelPhaseX.Name = "m_FrameLabelPhaseX";
			m_FrameLabelPhaseX.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			// The frame sits 4 pixels under the checkbox; RelocateControls puts it in the same
			// place when it shows it.
			m_FrameLabelPhaseX.Location = new Point(8, m_CheckBoxBiDirX.Bottom+ 4);
			m_FrameLabelPhaseX.Size = new Size(Width - 16, 55);
			m_FrameLabelPhaseX.Text = ResObj.Instance.GetString ("ID_ModuleSetupImageParams_PhaseCorX");
			// Hidden until RelocateControls finds the checkbox checked.
			m_FrameLabelPhaseX.Visible = false;

			//	PhaseX Trackbar
			m_TrackBarPhaseX = new RALVONOTrackBar();
			m_TrackBarPhaseX.Name = "m_TrackBarPhaseX";
			m_TrackBarPhaseX.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_TrackBarPhaseX.Location = new Point(10, 10);
			m_TrackBarPhaseX.Size = new Size(m_FrameLabelPhaseX.Width - 100, 32);
			m_TrackBarPhaseX.Minimum = -100;
			m_TrackBarPhaseX.Maximum = 100;
			m_TrackBarPhaseX.TickFrequency = 10;
			m_TrackBarPhaseX.Value = 0;
			// The range and Value are set before the handler is hooked, so creating the track bar
			// writes nothing to PhaseX.
			m_TrackBarPhaseX.ValueChanged += new EventHandler(m_TrackBarPhaseX_ValueChanged);

			// PhaseX TextBox
			m_TextBoxPhaseX = new RALVONOTextBox();
			m_TextBoxPhaseX.Name = "m_TextBoxPhaseX";
			m_TextBoxPhaseX.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_TextBoxPhaseX.Location = new Point(m_TrackBarPhaseX.Right + 10, 10);
			m_TextBoxPhaseX.Size = new Size(m_FrameLabelPhaseX.Right - m_TrackBarPhaseX.Right - 20, 20);
			m_TextBoxPhaseX.TextAlign = HorizontalAlignment.Right;
			m_TextBoxPhaseX.Text = "0";
			m_TextBoxPhaseX.TextSubmitted += new EventHandler(m_TextBoxPhaseX_TextSubmitted);

			// generate Controls
			m_FrameLabelPhaseX.Controls.Add(m_TrackBarPhaseX);
			// The track bar and text box are children of the frame, so their positions are
			// relative to it and they are hidden along with it.
			m_FrameLabelPhaseX.Controls.Add(m_TextBoxPhaseX);

			Controls.Add(m_CheckBoxBiDirX);
			Controls.Add(m_FrameLabelPhaseX);
		}
		protected void UpdateBiDirXControl()
		{
			try
			{
				bool flagCanDo = (bool)ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoScanDirectionX.Get();
				EScanDirection actDirection = (EScanDirection)(int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.ScanDirectionX.Get();
		
				if(actDirection == EScanDirection.eBidirectional)
				{
					m_CheckBoxBiDirX.Checked = true;
				}
				else
				{
					m_CheckBoxBiDirX.Checked = false;
				}
				// The check follows the server even when direction changes are not allowed; only
				// Enabled depends on CanDoScanDirectionX.
				m_CheckBoxBiDirX.Enabled = flagCanDo;		}
			catch(Exception err)
			{
				DebugSystem.Trace(err.ToString());
			}
		}

		protected void InitPhaseXControls()
		{
			try
			{
                bool flagCanDo = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoPhaseX.Get();
				double actTrackerValue = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseX.Get();
				double actMaxPhaseX = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXMax.Get();
				double actMinPhaseX = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXMin.Get();
				string PhaseXUnit = (string)ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXUnit.Get();
				
				// The factor is fixed at 100, which gives the track bar a phase resolution of two
				// decimal places.
				m_dPhaseFactor = 100;
				// Both a non-empty range and hardware support are needed; otherwise the controls
				// are only disabled and keep their previous range and value.
				if(actMaxPhaseX > actMinPhaseX && flagCanDo != false)
				{
					int actMaxTrackerValue, actMinTrackerValue;
					// Example: a range of -1.5 to 1.5 gives track bar limits of -150 and 150, and
					// a phase of 0.42 gives value 42.
					actMinTrackerValue = Convert.ToInt32(actMinPhaseX * m_dPhaseFactor);
					actMaxTrackerValue = Convert.ToInt32(actMaxPhaseX * m_dPhaseFactor);
					int	phaseXvalue = Convert.ToInt32(actTrackerValue * m_dPhaseFactor);

					m_TrackBarPhaseX.Maximum = actMaxTrackerValue;
					m_TrackBarPhaseX.Minimum = actMinTrackerValue;
					int divisor;
					if(actMaxTrackerValue >= actMinTrackerValue)
					{
						// Tick spacing is a tenth of the span, rounded half up: a span of 300
						// gives 30, and a span of 305 gives 30 with a rest of 5, so 31.
						divisor = (actMaxTrackerValue-actMinTrackerValue)/10;
						long rest = (actMaxTrackerValue- actMinTrackerValue)%10;
						//round
						if(rest >= 5)
						{
							divisor++;
						}
					}
					else
					{
						divisor = (actMinTrackerValue-actMaxTrackerValue)/10;
						long rest = (actMinTrackerValue- actMaxTrackerValue)%10;
						//round
						if(rest >= 5)
						{
							divisor++;
						}
					}
					m_TrackBarPhaseX.TickFrequency = divisor;
					m_TrackBarPhaseX.Value = phaseXvalue;
					m_TextBoxPhaseX.Text = System.Convert.ToString(Math.Round(actTrackerValue, 2));
				}
				else
				{
					flagCanDo = false;
				}
				// Both phase controls share one enabled state, which is false whenever the range
				// check failed.
				m_TrackBarPhaseX.Enabled = flagCanDo;
				m_TextBoxPhaseX.Enabled = flagCanDo;
			}
			catch(Exception err)
			{
				DebugSystem.Trace(err.ToString());
				System.Console.WriteLine("Exception :" + err.Message);
				
				// The message box appears on any failure here, including calls that come from
				// OnUpdateObserver.
				RALVONOMessageBox.Show("Can't initialize PhaseX values.");
			}
		}
		
		protected void UpdatePhaseXControls()
		{
			try
			{
				double actTrackerValue = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseX.Get();
				// Uses the factor left by the last InitPhaseXControls, so a phase of 0.5 becomes
				// track bar value 50; failures here are only traced, with no message box.
				int phaseXvalue = Convert.ToInt32(actTrackerValue * m_dPhaseFactor);
				m_TrackBarPhaseX.Value = phaseXvalue;
				m_TextBoxPhaseX.Text = System.Convert.ToString(Math.Round(actTrackerValue, 2));
			}
			catch(Exception err)
			{
				DebugSystem.Trace(err.ToString());
			}
		}
		
		private void RelocateControls()
		{	
		
			// With resizePhase false, the checkbox alone picks the layout.
			bool resizeCheckBox = m_CheckBoxBiDirX.Checked;
			
			bool resizePhase = false;

			int height = Height;

			if(resizeCheckBox && !resizePhase)
			{
				m_FrameLabelPhaseX.Location = new Point(8, m_CheckBoxBiDirX.Bottom+ 4);
				m_FrameLabelPhaseX.Visible = true;
				// Checked: the frame is shown and the panel grows to 10 pixels below it.
				height = m_FrameLabelPhaseX.Bottom + 10;
			}
			if(!resizeCheckBox && !resizePhase)
			{	
				m_FrameLabelPhaseX.Visible = false;
				// Unchecked: the frame is hidden and the panel ends 10 pixels below the checkbox.
				height = m_CheckBoxBiDirX.Bottom + 10;				
			}
			// Apply formatting
			Height = height;
			ExtendedHeight = Height;
			SendSizeChangedEvent();
		}
		
		#endregion GUI Control Changes

		private void ModuleSetupImageParams_HelpClicked(object sender, EventArgs e)
		{
			// inform the observers that the focus has changed
			m_GUISubject.HelpID.Set(Name);
			// The panel's Name is set as the help topic, and the observer update then pushes the
			// HelpID change.
			m_Observer.Update();
		}

		

	}
	
	#endregion
}
