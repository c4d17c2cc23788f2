/*
 * Builds a panel for confocal image-quality settings (pinhole size, line and frame averaging,
 * accumulation and bit resolution) and keeps it in step with the matching entries under
 * ServerStateNode_Root.Instance.Confocal. The constructor registers an observer on those entries,
 * then creates the controls and fills them from the current server values. User edits go out
 * through the event handlers, which write the chosen value to its server entry and then call
 * m_Observer.Update(). Server changes come back through OnUpdateObserver. It rebuilds a combo box
 * when that setting's list entry changed, and only reselects an item when just the value changed.
 * The cached m_*List arrays and the two pinhole scale factors are the state shared by both
 * directions, and they are filled in by the Init methods that the handlers and Update methods rely
 * on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CommonDataStructures.SISystem;
using HWServerConnection;
using LASLife.GUI;
using TaldeVel;
using VelmeTro.GUI;
using Quantification;
using ResLibrary;
using SoftwarePatterns;
using GUISubject;



namespace LASLife
{
	namespace Modules
	{
		/// <summary>
		/// Layout depends on members of LMSControlPanel: ControlDistanceX, ControlWidthS,
		/// ControlHeightL, ControlDistanceLine, PanelState, m_bDoAnimation and
		/// SendSizeChangedEvent.
		/// </summary>
		public class ModuleSetupQuality : LMSControlPanel
		{
			/// <summary>
			/// Each value is an item index of m_ComboBoxPinholeUnit, which gets "m" at index 0 and
			/// "AU" at index 1 in CreateControlsPinhole. Reordering those items means changing
			/// these values too.
			/// </summary>
			public enum EPinholeUnit
			{
				eMeter = 0,
				eAU = 1
			}

			/// <summary>
			/// Created in the constructor under the name "ModuleSetupQuality" and registered on
			/// every server entry that OnUpdateObserver tests. It is disposed in Dispose.
			/// </summary>
			private SoftwarePatterns.IObserver m_Observer;

			/// <summary>
			/// Singleton node, used here only to publish the help ID when the help icon is clicked.
			/// </summary>
			private GUISubject.GUISubjectNode m_GUISubject;

			protected RALVONOFrameLabel m_FrameLabelPinhole;
			protected RALVONOFrameLabel m_FrameLabelAveraging;

			protected RALVONOTrackBar m_TrackBarPinhole;
			protected RALVONOTextBox m_TextBoxPinhole;
			/// <summary>
			/// Multiplier between a pinhole value and an integer trackbar position.
			/// InitPinholeControls recomputes it from the pinhole range, and the trackbar handler
			/// and UpdatePinholeControls both use it.
			/// </summary>
			private double m_dPinholeFactor = 1;
			/// <summary>
			/// Equals 10 to the exponent picked for the last meter-mode display. Text submitted in
			/// meter mode is multiplied by it to get back to the base unit.
			/// </summary>
			private double m_dPinholeMeterFactor = 1;
			private LMSLabel m_LabelPinholeUnit;
			private LMSLabel m_LabelUnit;
			protected LMSComboBox m_ComboBoxPinholeUnit;
			protected LMSButton m_ButtonAiry;
			private LMSLabel m_LabelLineAvg;
			protected LMSComboBox m_ComboBoxLineAvg;
			private LMSLabel m_LabelFrameAvg;
			protected LMSComboBox m_ComboBoxFrameAvg;

			private LMSLabel m_LabelAccu;
			protected LMSComboBox m_ComboBoxAccu;

			private LMSLabel m_LabelResolution;
			protected LMSComboBox m_ComboBoxResolution;

			protected LMSButton m_ButtonAutoGain;

			/// <summary>
			/// These four arrays hold the option lists last read from the server. They stay null
			/// until the matching Init method succeeds, and index i of each array matches item i of
			/// its combo box.
			/// </summary>
			private Array m_ResolutionList = null;
			private Array m_AccumulationList = null;
			private Array m_AverageLineList = null;
			private Array m_AverageFrameList = null;

			/// <summary>
			/// The observer is registered before the controls exist. InitControl then sets caption
			/// and enablement, and CreateControls builds and fills the controls.
			/// </summary>
			public ModuleSetupQuality()
			{
				m_GUISubject = GUISubject.GUISubjectNode.Instance;

				m_Observer = SubjectManager.CreateObserver("ModuleSetupQuality");
				m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

				m_Observer.Register(ServerStateNode_Root.Instance.Confocal.CanDoConfocal);
				m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU);
				m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMax);
				m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMin);
				m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole);
				m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMax);
				m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMin);

				m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.Resolution);
				m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.ResolutionList);
				m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageLine);
				m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageLineList);
				m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageFrame);
				m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageFrameList);
				m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.Accumulation);
				m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.AccumulationList);

				InitControl();
				CreateControls();
			}

			/// <summary>
			/// Releases the observer created in the constructor before the base class disposes the
			/// child controls.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				if(m_Observer != null)
					m_Observer.Dispose();
				base.Dispose (disposing);
			}

			/// <summary>
			/// Each registered entry is checked on its own, so one callback can run several
			/// refreshes. Within a pair, the value refresh runs before the list rebuild. For
			/// example, if Resolution and ResolutionList change together, UpdateResolutionControls
			/// first matches against the old cached list, and then InitResolutionControls replaces
			/// the list and reselects the item.
			/// </summary>
			private void OnUpdateObserver(object sender, EventArgs e)
			{
				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.CanDoConfocal))
					Enabled = (bool)ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get();

				// A new pinhole size only moves the slider and rewrites the text. It keeps the
				// current scale factor.
				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU) ||
					m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole))
					UpdatePinholeControls();

				// A new AU range rebuilds the slider in full, which recomputes m_dPinholeFactor
				// from the range.
				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMax) ||
					m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMin))
					InitPinholeControls();

				// The meter range feeds the slider limits and the scale factor directly, so it
				// needs the same full rebuild.
				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMax) ||
					m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMin))
					InitPinholeControls();

				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.Resolution))
					UpdateResolutionControls();

				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.ResolutionList))
					InitResolutionControls();

				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageLine))
					UpdateLineAverageControls();

				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageLineList))
					InitLineAverageControl();
	
				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageFrame))
					UpdateFrameAverageControls();

				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageFrameList))
					InitFrameAverageControl();

				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.Accumulation))
					UpdateAccumulationControls();

				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.AccumulationList))
					InitAccumulationControl();
			}


			private void m_ComboBoxResolution_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				try
				{				
					// The index is checked against the cached list, not the item count. If
					// m_ResolutionList is still null, GetLength throws and the empty catch below
					// leaves the server untouched.
					if (	m_ComboBoxResolution.SelectedIndex >= 0 && 
						m_ComboBoxResolution.SelectedIndex < m_ResolutionList.GetLength(0))
					{
						// The list holds boxed uint values, so they are unboxed as uint before
						// narrowing. A direct (int) cast on a boxed uint would throw
						// InvalidCastException.
						int nResolution = (int)(uint)m_ResolutionList.GetValue(m_ComboBoxResolution.SelectedIndex);
						ServerStateNode_Root.Instance.Confocal.ScanningParameter.Resolution.Set(nResolution);
						m_Observer.Update();
					}
				}
				catch
				{
				}
			}
			private void m_ComboBoxLineAvg_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				try
				{
					if ((m_ComboBoxLineAvg.SelectedIndex >=0) && (m_ComboBoxLineAvg.SelectedIndex < m_AverageLineList.GetLength(0)))
					{
						// Unlike the resolution list, this list's elements are unboxed straight to
						// int, so they must be boxed ints.
						int nMethod = (int)m_AverageLineList.GetValue(m_ComboBoxLineAvg.SelectedIndex);
						ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageLine.Set(nMethod);
						m_Observer.Update();
					}
				}
				catch
				{
				}
			}
			private void m_ComboBoxFrameAvg_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				try
				{
					if ((m_ComboBoxFrameAvg.SelectedIndex >= 0) && (m_ComboBoxFrameAvg.SelectedIndex < m_AverageFrameList.GetLength(0)))
					{
						// Same pattern as line averaging: look up the value behind the chosen
						// index, write it, then call Update.
						int nMethod = (int)m_AverageFrameList.GetValue(m_ComboBoxFrameAvg.SelectedIndex);
						ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageFrame.Set(nMethod);
						m_Observer.Update();	
					}
				}
				catch
				{
				}
			}

			private void m_ComboBoxAccu_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				try
				{
					if ((m_ComboBoxAccu.SelectedIndex >= 0) && (m_ComboBoxAccu.SelectedIndex < m_AccumulationList.GetLength(0)))
					{
						// The accumulation list is also read as boxed ints. The selected entry's
						// value is sent, not the item's index.
						int nAccuChannel = (int)m_AccumulationList.GetValue(m_ComboBoxAccu.SelectedIndex);
						ServerStateNode_Root.Instance.Confocal.ScanningParameter.Accumulation.Set(nAccuChannel);
						m_Observer.Update();
					}
				}
				catch
				{
				}
			}

			private void m_TrackBarPinhole_ValueChanged(object sender, System.EventArgs e)
			{
				try
				{
					// Turns the slider position back into a pinhole value and writes it to
					// Pinhole, not PinholeAU. For example, with a factor of 10000, position 5
					// gives 0.0005.
					double dNewPinholeAU = (m_TrackBarPinhole.Value / m_dPinholeFactor);
					ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole.Set(dNewPinholeAU);
					m_Observer.Update();
					// Refreshes the text box and unit label from the server values just written.
					// This uses ValueWithoutEvent, so the slider does not raise this handler
					// again.
					UpdatePinholeControls();
				}
				catch (Exception ex)
				{
                    DebugSystem.Trace(ex.ToString());
                    Console.WriteLine("Exception :" + ex.Message);
					RALVONOMessageBox.Show("Sorry, this is not a valid number.");
				}
			}

			private void m_TextBoxPinhole_TextSubmitted(object sender, System.EventArgs e)
			{
				try
				{
					// Parses with the current culture. Text that cannot be parsed throws
					// FormatException and ends in the validation message below.
					double dPinholeText = Convert.ToDouble(m_TextBoxPinhole.Text);
					// In AU mode the number is clamped to [PinholeAUMin, PinholeAUMax] and written
					// to PinholeAU. For example, with limits 0.2 and 4, entering 6 stores 4 and
					// entering 0.1 stores 0.2.
					if (m_ComboBoxPinholeUnit.SelectedIndex == (int)EPinholeUnit.eAU)
					{
						double dPinholeAUMin = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMin.Get();
						double dPinholeAUMax = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMax.Get();

						dPinholeText = Math.Min(dPinholeAUMax, dPinholeText);
						dPinholeText = Math.Max(dPinholeAUMin, dPinholeText);
						
						ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Set(dPinholeText);
						m_Observer.Update();
					}
					// Only one of these two branches can match, because the unit combo has exactly
					// two items.
					if (m_ComboBoxPinholeUnit.SelectedIndex == (int)EPinholeUnit.eMeter)
					{
						// The typed number is read in the scale of the last displayed exponent.
						// For example, if that exponent were -6, typing 50 would give 5e-5 before
						// it is clamped to the meter limits.
						dPinholeText = dPinholeText * m_dPinholeMeterFactor;
						double dPinholeMinMeter = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMin.Get();
						double dPinholeMaxMeter = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMax.Get();

						dPinholeText = Math.Min(dPinholeMaxMeter, dPinholeText);
						dPinholeText = Math.Max(dPinholeMinMeter, dPinholeText);
						
						ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole.Set(dPinholeText);
						m_Observer.Update();
					}
					// Runs after either branch, so the text box shows the clamped server value
					// rather than what was typed.
					UpdatePinholeControls();
				}
				catch (Exception ex)
				{
					DebugSystem.Trace(ex.ToString());
					Console.WriteLine("Exception :" + ex.Message);
					m_TextBoxPinhole.ShowValidationMessage("Sorry, this is not a valid number.");
				}
			}

			private void m_ButtonAiry_Click(object sender, System.EventArgs e)
			{
				// Sets the pinhole to exactly one Airy unit through PinholeAU. The slider and text
				// then follow through UpdatePinholeControls.
				double dPinholeAiry = 1;
				ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Set(dPinholeAiry);
				m_Observer.Update();
				UpdatePinholeControls();
			}

			private void m_ButtonAutoGain_Click(object sender, System.EventArgs e)
			{
				Command_StartAutoGain command = new Command_StartAutoGain();
				// Auto gain runs for whichever experiment-tree element is selected at click time.
				// The ID is read from ExpTreeSubjectNode just before the command runs.
				command.CurrentDCObjectID = (int)ExpTreeSubjectNode.Instance.SelectedElementID.Get();
				command.Do();
			}

			protected override void OnResize(EventArgs e)
			{
				base.OnResize (e);
				// Every resize re-runs the layout. RelocateControls only sets Height when it
				// differs, so the resize this causes does not repeat forever.
				RelocateControls();
			}

			#region initialize Control

			protected void InitControl()
			{
				this.Text = ResObj.Instance.GetString("ID_ModuleSetupQuality_Caption");
                this.Name = "ModuleSetupQuality";
				// Initial enablement. Later changes to CanDoConfocal arrive through
				// OnUpdateObserver.
				Enabled = (bool)ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get();
				HelpIcon = true;
				this.HelpClicked += new EventHandler(ModuleSetupQuality_HelpClicked);
			}

			#endregion

			#region locate the controls

			private void RelocateControls()
			{
				// While the base class's m_bDoAnimation flag is set, positions and height are left
				// alone.
				if (!m_bDoAnimation)
				{
					m_TrackBarPinhole.Location = new System.Drawing.Point(10,20);
					m_TrackBarPinhole.Size = new System.Drawing.Size(m_FrameLabelPinhole.Width - 100,32);

					// The text box takes the space between the slider and a 50-pixel margin at the
					// frame's right edge, and the unit label sits right after it.
					m_TextBoxPinhole.Location = new System.Drawing.Point(m_TrackBarPinhole.Right+10,23);	
					m_TextBoxPinhole.Size = new System.Drawing.Size(m_FrameLabelPinhole.Right - m_TrackBarPinhole.Right - 50,20);

					m_LabelPinholeUnit.Location = new System.Drawing.Point(m_TextBoxPinhole.Right,23);	
					m_LabelPinholeUnit.Size = new System.Drawing.Size(30,20);

					int nBottom = m_FrameLabelPinhole.Bottom + 10;

					// The line-average row and the auto-gain button are placed only when IsQuasar
					// is false. Otherwise the frame-average row starts directly under the pinhole
					// frame.
					if (! (bool)GUISubjectNode.Instance.IsQuasar.Get())
					{
						m_LabelLineAvg.Location = new System.Drawing.Point(ControlDistanceX,nBottom);	
						m_ComboBoxLineAvg.Location = new System.Drawing.Point(m_LabelLineAvg.Right+5,nBottom);
						m_ButtonAutoGain.Location = new System.Drawing.Point(m_ComboBoxLineAvg.Right+12,nBottom);	
						nBottom = m_ComboBoxLineAvg.Bottom + 3;
					}

					m_LabelFrameAvg.Location =  new System.Drawing.Point(ControlDistanceX,nBottom);	
					m_ComboBoxFrameAvg.Location = new System.Drawing.Point(m_LabelFrameAvg.Right+5,nBottom);
					nBottom = m_ComboBoxFrameAvg.Bottom + 3;
	
					m_LabelAccu.Location = new System.Drawing.Point(ControlDistanceX,nBottom);	
					m_ComboBoxAccu.Location = new System.Drawing.Point(m_LabelAccu.Right+5,nBottom);
					nBottom = m_ComboBoxAccu.Bottom + 3;
	
					m_LabelResolution.Location = new System.Drawing.Point(ControlDistanceX,nBottom);	
					m_ComboBoxResolution.Location = new System.Drawing.Point(m_LabelResolution.Right+5,nBottom);
					nBottom = m_ComboBoxResolution.Bottom + 3;
					
					// Height is the bottom of the last row plus 7 pixels. It is changed, and
					// SendSizeChangedEvent raised, only while the panel is visible and the height
					// actually differs.
					if (Height != nBottom + 7 && 
						this.PanelState == ControlPanelState.Visible)
					{
						Height = nBottom + 7;
						SendSizeChangedEvent();
					}
				}
			}

			#endregion

			#region create all controls

			/// <summary>
			/// The Create methods must run in this order, because each one positions its controls
			/// relative to those made before it (CreateComboAccu uses m_ComboBoxFrameAvg,
			/// CreateButtons uses m_ComboBoxAccu). The Init calls then need every combo box to
			/// exist.
			/// </summary>
			protected void CreateControls()
			{
				CreateControlsPinhole();
				CreateAveraging();
				CreateComboAccu();
				CreateComboResolution();
				CreateButtons();

				InitPinholeControls();
				InitResolutionControls();
				InitLineAverageControl();
				InitFrameAverageControl();
				InitAccumulationControl();

				// A final layout pass places the controls using the pinhole frame's final height.
				RelocateControls();
			}
		
			protected void CreateControlsPinhole()
			{
				m_FrameLabelPinhole = new RALVONOFrameLabel();
				m_FrameLabelPinhole.Name = "m_FrameLabelPinhole";
				m_FrameLabelPinhole.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				m_FrameLabelPinhole.Location = new System.Drawing.Point(ControlDistanceX,25);
				// Width follows the panel width at creation. The Right anchor then keeps the frame
				// stretched as the panel resizes.
				m_FrameLabelPinhole.Size = new System.Drawing.Size(Width - 2 * ControlDistanceX,80);
				m_FrameLabelPinhole.Text = ResObj.Instance.GetString("ID_ModuleSetupQuality_Pinhole");
				m_FrameLabelPinhole.Visible = true;

				m_TrackBarPinhole = new RALVONOTrackBar();
				m_TrackBarPinhole.Name = "m_TrackBarPinhole";
				m_TrackBarPinhole.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				m_TrackBarPinhole.Location = new System.Drawing.Point(10,20);
				m_TrackBarPinhole.Size = new System.Drawing.Size(m_FrameLabelPinhole.Width - 100,32);
				// The 0–100 range is only a placeholder. InitPinholeControls replaces the limits
				// and tick spacing with values derived from the server range.
				m_TrackBarPinhole.Minimum = 0;
				m_TrackBarPinhole.Maximum = 100;
				m_TrackBarPinhole.TickFrequency = 10;
				m_TrackBarPinhole.Value = 0;
				m_TrackBarPinhole.ValueChanged += new EventHandler(m_TrackBarPinhole_ValueChanged);
			
				m_TextBoxPinhole = new RALVONOTextBox();
				m_TextBoxPinhole.Name = "m_TextBoxPinhole";
				m_TextBoxPinhole.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				m_TextBoxPinhole.Location = new System.Drawing.Point(m_TrackBarPinhole.Right+10,20);
				m_TextBoxPinhole.Size = new System.Drawing.Size(m_FrameLabelPinhole.Right - m_TrackBarPinhole.Right - 50,23);
				m_TextBoxPinhole.TextAlign = HorizontalAlignment.Right;
				m_TextBoxPinhole.Text = "0";
				m_TextBoxPinhole.TextSubmitted += new EventHandler(m_TextBoxPinhole_TextSubmitted);

				m_LabelPinholeUnit = new LMSLabel();
				m_LabelPinholeUnit.Name = "m_LabelPinholeUnit";
				m_LabelPinholeUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				m_LabelPinholeUnit.Location = new System.Drawing.Point(m_TextBoxPinhole.Right,20);	
				m_LabelPinholeUnit.Size = new System.Drawing.Size(30,23);
				m_LabelPinholeUnit.TextAlign = ContentAlignment.MiddleLeft;
				// Placeholder text. InitPinholeControls and UpdatePinholeControls overwrite it
				// with "P AU" or the unit of the meter display.
				m_LabelPinholeUnit.Text = "P AU";

				m_LabelUnit = new LMSLabel();
				m_LabelUnit.Name = "m_LabelUnit";
				m_LabelUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				m_LabelUnit.Location = new System.Drawing.Point(m_FrameLabelPinhole.Left+ControlDistanceX,m_TrackBarPinhole.Bottom+5);	
				m_LabelUnit.Size = new System.Drawing.Size(30,23);
				m_LabelUnit.TextAlign = ContentAlignment.MiddleLeft;
				m_LabelUnit.Text = ResObj.Instance.GetString("ID_ModuleSetupQuality_PinholeUnit");

				m_ComboBoxPinholeUnit = new LMSComboBox();
				m_ComboBoxPinholeUnit.Name = "m_ComboBoxPinholeUnit";
				m_ComboBoxPinholeUnit.ReadOnly = true;
				m_ComboBoxPinholeUnit.Location = new System.Drawing.Point(m_LabelUnit.Right+10,m_TrackBarPinhole.Bottom+5);
				m_ComboBoxPinholeUnit.Size = new System.Drawing.Size(100 ,23);
				m_ComboBoxPinholeUnit.Text = "m";
				m_ComboBoxPinholeUnit.Enabled = true;
				m_ComboBoxPinholeUnit.Items.Add("m");
				m_ComboBoxPinholeUnit.Items.Add("AU");
				// Index 0 (meter) is selected before the handler is attached on the next line, so
				// creating the combo does not trigger a pinhole refresh.
				m_ComboBoxPinholeUnit.SelectedIndex = 0;
				m_ComboBoxPinholeUnit.SelectedIndexChanged +=new EventHandler(m_ComboBoxPinholeUnit_SelectedIndexChanged);

				m_ButtonAiry = new LMSButton();
				m_ButtonAiry.Name = "m_ButtonAiry";
				m_ButtonAiry.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				m_ButtonAiry.FixButtonSize = ButtonSize.eAbsolute;
				m_ButtonAiry.Width = m_ComboBoxPinholeUnit.Width;
				m_ButtonAiry.Text = ResObj.Instance.GetString("ID_ModuleSetupQuality_Airy");
				m_ButtonAiry.Location = new System.Drawing.Point(m_ComboBoxPinholeUnit.Right+8,m_TrackBarPinhole.Bottom+5);	
				m_ButtonAiry.Visible = true;
				m_ButtonAiry.Enabled = true;
				m_ButtonAiry.Click += new EventHandler(m_ButtonAiry_Click);

				m_FrameLabelPinhole.Controls.Add(m_TrackBarPinhole);
				m_FrameLabelPinhole.Controls.Add(m_TextBoxPinhole);
				m_FrameLabelPinhole.Controls.Add(m_LabelPinholeUnit);
				m_FrameLabelPinhole.Controls.Add(m_LabelUnit);
				m_FrameLabelPinhole.Controls.Add(m_ComboBoxPinholeUnit);
				m_FrameLabelPinhole.Controls.Add(m_ButtonAiry);
				// The frame grows to just below the unit combo and Airy button row, with a
				// 10-pixel margin.
				m_FrameLabelPinhole.Height = m_ComboBoxPinholeUnit.Bottom + 10;
				Controls.Add(m_FrameLabelPinhole);
			}

			protected void CreateAveraging()
			{
				m_LabelLineAvg = new LMSLabel();
				m_LabelLineAvg.Name = "m_LabelLineAvg";
				m_LabelLineAvg.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				m_LabelLineAvg.Location = new System.Drawing.Point(ControlDistanceX,m_FrameLabelPinhole.Bottom+10);	
				m_LabelLineAvg.Size = new System.Drawing.Size(ControlWidthS,ControlHeightL);
				m_LabelLineAvg.TextAlign = ContentAlignment.MiddleLeft;
				m_LabelLineAvg.Text = ResObj.Instance.GetString("ID_ModuleSetupQuality_LineAverage");
			
				m_ComboBoxLineAvg = new LMSComboBox();
				m_ComboBoxLineAvg.Name = "m_ComboBoxLineAvg";
				m_ComboBoxLineAvg.ReadOnly = true;
				m_ComboBoxLineAvg.Location = new System.Drawing.Point(m_LabelLineAvg.Right+5,m_FrameLabelPinhole.Bottom+10);
				m_ComboBoxLineAvg.Size = new System.Drawing.Size(ControlWidthS ,ControlHeightL);
				m_ComboBoxLineAvg.Text = "1";
				m_ComboBoxLineAvg.SelectedIndexChanged +=new EventHandler(m_ComboBoxLineAvg_SelectedIndexChanged);

				// The enabler is tied to the combo box through its constructor and is not kept in
				// a field.
				ScanDependentEnabler lineAveAction = new ScanDependentEnabler(m_ComboBoxLineAvg);

				m_LabelFrameAvg = new LMSLabel();
				m_LabelFrameAvg.Name = "m_LabelFrameAvg";
				m_LabelFrameAvg.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				m_LabelFrameAvg.Location = new System.Drawing.Point(ControlDistanceX,m_ComboBoxLineAvg.Bottom+ControlDistanceLine);	
				m_LabelFrameAvg.Size = new System.Drawing.Size(ControlWidthS,ControlHeightL);
				m_LabelFrameAvg.TextAlign = ContentAlignment.MiddleLeft;
				m_LabelFrameAvg.Text = ResObj.Instance.GetString("ID_ModuleSetupQuality_FrameAverage");
			
				m_ComboBoxFrameAvg = new LMSComboBox();
				m_ComboBoxFrameAvg.Name = "m_ComboBoxFrameAvg";
				m_ComboBoxFrameAvg.ReadOnly = true;
				m_ComboBoxFrameAvg.Location = new System.Drawing.Point(m_LabelFrameAvg.Right+5,m_ComboBoxLineAvg.Bottom+ControlDistanceLine);
				m_ComboBoxFrameAvg.Size = new System.Drawing.Size(ControlWidthS ,ControlHeightL);
				m_ComboBoxFrameAvg.Text = "1";
				m_ComboBoxFrameAvg.SelectedIndexChanged +=new EventHandler(m_ComboBoxFrameAvg_SelectedIndexChanged);
				ScanDependentEnabler frameAveAction = new ScanDependentEnabler(m_ComboBoxFrameAvg);
				// The frame-average enabler is the only one here that sets Continuous to false.
				frameAveAction.Continuous = false;
				
				Controls.Add(m_LabelFrameAvg);
				Controls.Add(m_ComboBoxFrameAvg);
				Controls.Add(m_LabelLineAvg);
				Controls.Add(m_ComboBoxLineAvg);				
			}

			protected void CreateComboAccu()
			{
				m_LabelAccu = new LMSLabel();
				m_LabelAccu.Name = "m_LabelAccu";
				m_LabelAccu.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				m_LabelAccu.Location = new System.Drawing.Point(ControlDistanceX,m_ComboBoxFrameAvg.Bottom+ControlDistanceLine);	
				m_LabelAccu.Size = new System.Drawing.Size(ControlWidthS,ControlHeightL);
				m_LabelAccu.TextAlign = ContentAlignment.MiddleLeft;
				m_LabelAccu.Text = ResObj.Instance.GetString("ID_ModuleSetupQuality_Accu");
			
				m_ComboBoxAccu = new LMSComboBox();
				m_ComboBoxAccu.Name = "m_ComboBoxAccu";
				m_ComboBoxAccu.ReadOnly = true;
				m_ComboBoxAccu.Location = new System.Drawing.Point(m_LabelAccu.Right+5,m_ComboBoxFrameAvg.Bottom+ControlDistanceLine);
				m_ComboBoxAccu.Size = new System.Drawing.Size(ControlWidthS ,ControlHeightL);
				m_ComboBoxAccu.Text = "1";
				m_ComboBoxAccu.SelectedIndexChanged +=new EventHandler(m_ComboBoxAccu_SelectedIndexChanged);

				Controls.Add(m_LabelAccu);
				Controls.Add(m_ComboBoxAccu);
			}

			protected void CreateComboResolution()
			{

				m_LabelResolution = new LMSLabel();
				m_LabelResolution.Name = "m_LabelResolution";
				m_LabelResolution.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				m_LabelResolution.Location = new System.Drawing.Point(ControlDistanceX,m_ComboBoxAccu.Bottom+ControlDistanceLine);	
				m_LabelResolution.Size = new System.Drawing.Size(ControlWidthS,ControlHeightL);
				m_LabelResolution.TextAlign = ContentAlignment.MiddleLeft;
				m_LabelResolution.Text = ResObj.Instance.GetString("ID_ModuleSetupQuality_Bit");
			
				m_ComboBoxResolution = new LMSComboBox();
				m_ComboBoxResolution.Name = "m_ComboBoxResolution";
				m_ComboBoxResolution.ReadOnly = true;
				m_ComboBoxResolution.Location = new System.Drawing.Point(m_LabelResolution.Right+5,m_ComboBoxAccu.Bottom+ControlDistanceLine);
				m_ComboBoxResolution.Size = new System.Drawing.Size(ControlWidthS ,ControlHeightL);
				m_ComboBoxResolution.SelectedIndexChanged +=new EventHandler(m_ComboBoxResolution_SelectedIndexChanged);

				new ScanDependentEnabler(m_ComboBoxResolution);


				Controls.Add(m_LabelResolution);
				Controls.Add(m_ComboBoxResolution);
			}

			protected void CreateButtons()
			{
				m_ButtonAutoGain = new LMSButton();
				m_ButtonAutoGain.Name = "m_ButtonAutoGain";
				m_ButtonAutoGain.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				m_ButtonAutoGain.FixButtonSize = ButtonSize.eAbsolute;
				m_ButtonAutoGain.Width = 100;
				m_ButtonAutoGain.Text = ResObj.Instance.GetString("ID_ModuleSetupQuality_AutoGain");
				// This first position is next to the accumulation combo. RelocateControls later
				// moves the button beside the line-average combo when IsQuasar is false.
				m_ButtonAutoGain.Location = new System.Drawing.Point(m_ComboBoxAccu.Right+12,m_ComboBoxAccu.Top-1);	
				// Hidden on Quasar systems, where RelocateControls also skips placing it.
				m_ButtonAutoGain.Visible = ! (bool)GUISubjectNode.Instance.IsQuasar.Get();
				m_ButtonAutoGain.Click += new EventHandler(m_ButtonAutoGain_Click);
				new ScanDependentEnabler(m_ButtonAutoGain);

				Controls.Add(m_ButtonAutoGain);
			} 


			#endregion
			#region initial the controls with their values

			protected void InitResolutionControls()
			{
				try
				{
					// The list is stored before the items are rebuilt, so a selection change
					// raised inside the loop is checked against the new list.
					m_ResolutionList			= (Array)ServerStateNode_Root.Instance.Confocal.ScanningParameter.ResolutionList.Get();
					int nResolution				= (int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.Resolution.Get();
					int nIndex					= 0;
					m_ComboBoxResolution.Items.Clear();
					// The loop variable is uint, matching the boxed element type that the
					// resolution handler unboxes.
					foreach (uint nResolutionItem in m_ResolutionList)
					{
						m_ComboBoxResolution.Items.Add(nResolutionItem.ToString() + " Bit");
						// If several entries equal the current value, the last one stays selected.
						// If none does, the loop sets no selection.
						if (nResolutionItem == nResolution)
						{
							m_ComboBoxResolution.SelectedIndex = nIndex;
						}
						nIndex ++;
					}
				}
				catch (Exception e)
				{
					DebugSystem.Trace(e.ToString());
					Console.WriteLine("Exception :" + e.Message);
					RALVONOMessageBox.Show("Can't initialize resolution.");
				}
			}
			
			protected void InitLineAverageControl()
			{
				try
				{
					m_AverageLineList 			= (Array)ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageLineList.Get();
					int nAverageLine 				= (int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageLine.Get();
					int nIndex						= 0;
					m_ComboBoxLineAvg.Items.Clear();
					// Same rebuild pattern as resolution, but the elements are read as int. A
					// failure shows a message box instead of being rethrown.
					foreach(int nWord in m_AverageLineList)
					{
						m_ComboBoxLineAvg.Items.Add(nWord.ToString());
						if (nWord == nAverageLine)
						{
							m_ComboBoxLineAvg.SelectedIndex = nIndex;
						}
						nIndex ++;
					}
				}
				catch (Exception e)
				{
					DebugSystem.Trace(e.ToString());
					Console.WriteLine("Exception :" + e.Message);
					RALVONOMessageBox.Show("Can't initialize line average.");
				}
			}
			
			protected void InitFrameAverageControl()
			{
				try
				{
					m_AverageFrameList 			= (Array)ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageFrameList.Get();
					int nAverageFrame 				= (int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageFrame.Get();
					int nIndex						= 0;
					m_ComboBoxFrameAvg.Items.Clear();
					// The frame-average list is stored before its items are rebuilt, so handlers
					// see the new list.
					foreach(int nWord in m_AverageFrameList)
					{
						m_ComboBoxFrameAvg.Items.Add(nWord.ToString());
						if (nWord == nAverageFrame)
						{
							m_ComboBoxFrameAvg.SelectedIndex = nIndex;
						}
						nIndex ++;
					}
				}
				catch (Exception e)
				{
					DebugSystem.Trace(e.ToString());
					Console.WriteLine("Exception :" + e.Message);
					RALVONOMessageBox.Show("Can't initialize frame average.");
				}
			}

			protected void InitAccumulationControl()
			{
				try
				{
					m_AccumulationList 		= (Array)ServerStateNode_Root.Instance.Confocal.ScanningParameter.AccumulationList.Get();
					int nAccuChannel 			= (int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.Accumulation.Get();
					int nIndex						= 0;
					m_ComboBoxAccu.Items.Clear();
					// The accumulation combo is rebuilt the same way: each value becomes an item,
					// and the current value is selected.
					foreach(int nWord in m_AccumulationList)
					{
						m_ComboBoxAccu.Items.Add(nWord.ToString());
						if (nWord == nAccuChannel)
						{
							m_ComboBoxAccu.SelectedIndex = nIndex;
						}
						nIndex ++;
					}
				}
				catch (Exception e)
				{
					DebugSystem.Trace(e.ToString());
					Console.WriteLine("Exception :" + e.Message);
					RALVONOMessageBox.Show("Can't initialize accumulation.");
				}
			}
			#endregion
			#region update the controls

			protected void UpdateResolutionControls()
			{
				// No try block here, so a null m_ResolutionList or a failed cast throws to the
				// caller, which is OnUpdateObserver.
				int nResolution = (int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.Resolution.Get();
				// Reselects only. If the server value is not in the cached list, the current
				// selection stays as it is.
				for (int i = 0; i < m_ResolutionList.Length; i++)
				{
					if ((int)(uint)m_ResolutionList.GetValue(i) == nResolution)
					{
						m_ComboBoxResolution.SelectedIndex = i;
					}
				}

			}
			
			protected void UpdateLineAverageControls()
			{
				int nAverageLine = (int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageLine.Get();
				// Same matching as resolution, with elements unboxed as int.
				for (int i = 0; i < m_AverageLineList.Length; i++)
				{
					if ((int)m_AverageLineList.GetValue(i) == nAverageLine)
					{
						m_ComboBoxLineAvg.SelectedIndex = i;
					}
				}
			}
			
			protected void UpdateFrameAverageControls()
			{
				int nAverageFrame = (int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageFrame.Get();
				// Frame-average values are matched against the cached list to find the index to
				// select.
				for (int i = 0; i < m_AverageFrameList.Length; i++)
				{
					if ((int)m_AverageFrameList.GetValue(i) == nAverageFrame)
					{
						m_ComboBoxFrameAvg.SelectedIndex = i;
					}
				}
			}

			protected void UpdateAccumulationControls()
			{
				int nAccuChannel = (int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.Accumulation.Get();
				// Accumulation values are matched the same way against their cached list.
				for (int i = 0; i < m_AccumulationList.Length; i++)
				{
					if ((int)m_AccumulationList.GetValue(i) == nAccuChannel)
					{
						m_ComboBoxAccu.SelectedIndex = i;
					}
				}
			}

			
			protected void InitPinholeControls()
			{
				try
				{
					// CanDoPinhole is read here, but the observer does not watch it. It is picked
					// up only when a range entry change rebuilds the pinhole controls.
					bool bPinhole		= (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoPinhole.Get();
					double dPinholeAU   = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Get();
					double dPinhole	= (double)ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole.Get();
					double dPinholeMax		= (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMax.Get();
					double dPinholeMin		= (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMin.Get();
					// Base unit for the meter display: "AU" when the server reports the AU pinhole
					// unit, otherwise "m".
					string sPinholeUnit = ((BRABETIX.EPinholeUnit)(int)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeUnit.Get() == BRABETIX.EPinholeUnit.EPinholeUnitAU) ? "AU" : "m";

					double dMin			= System.Math.Min(dPinholeMin, dPinholeMax);

					// Default factor used when the slider is disabled, because the range is empty
					// or there is no pinhole.
					m_dPinholeFactor = 100;

					// Needs a non-empty range and pinhole support. Otherwise the else branch turns
					// bPinhole off and both slider and text box are disabled.
					if ((dPinholeMax > dPinholeMin) && (bPinhole != false))
					{
						double dUnit = dMin;
						// The starting factor depends on the sign of the minimum. For a negative
						// minimum, 0.1f is a float literal, so the factor is close to a power of
						// ten but not exactly one.
						if (dUnit >= 0) 
						{
							m_dPinholeFactor = 1;
						}
						else 
						{
							m_dPinholeFactor = 0.1f;
						}

						if (dUnit != 0)
						{
							// Multiplies by ten until the scaled minimum reaches magnitude 1. For
							// example, with a minimum of 0.0002 the factor goes 10, 100, 1000,
							// 10000, giving a scaled minimum of 2. With a maximum of 0.0015 the
							// slider then runs from 2 to 15.
							while ((System.Math.Abs(dUnit) < 1) && (dUnit != 0))
							{
								m_dPinholeFactor *= 10;
								dUnit = dMin * m_dPinholeFactor;
							}
						}
						else 
						{
							// A zero minimum cannot be scaled up, so the range is spread over 100
							// steps. For example, with min 0 and max 2 the factor is 50 and the
							// slider runs 0–100.
							m_dPinholeFactor = 100.0 / System.Math.Abs(dPinholeMax - dPinholeMin);
						}

						// Convert.ToInt32 rounds to the nearest integer, with halves going to the
						// even value, so slider positions are rounded pinhole values.
						int Min 				= Convert.ToInt32(dPinholeMin * m_dPinholeFactor);
						int Max 				= Convert.ToInt32(dPinholeMax * m_dPinholeFactor);
						int nPinhole 			= Convert.ToInt32(dPinhole * m_dPinholeFactor);
						
						m_TrackBarPinhole.Maximum = Max;
						m_TrackBarPinhole.Minimum = Min;

						int nDiff;
						if (Max >= Min)
						{
							// Tick spacing is a tenth of the span, rounded to the nearest integer.
							// A span of 13 gives 1, and a span of 15 gives 2.
							nDiff = (Max - Min) / 10;
							if (((Max - Min) % 10) >= 5)
							{
								nDiff++;
							}
						}
						else //eq. min : -500 max : 10  
						{
							nDiff = (Min - Max) / 10;
							if (((Min - Max) % 10) >= 5)
							{
								nDiff++;
							}
						}
						m_TrackBarPinhole.TickFrequency = nDiff;
						// Set without raising ValueChanged, so the rounded slider position is not
						// written back to Pinhole.
						m_TrackBarPinhole.ValueWithoutEvent = nPinhole;

						if (m_ComboBoxPinholeUnit.SelectedIndex == (int)EPinholeUnit.eAU)
						{
							// AU text is shown to 3 decimals here, while UpdatePinholeControls
							// shows 2.
							m_TextBoxPinhole.Text = Convert.ToString(System.Math.Round(dPinholeAU,3));
							m_LabelPinholeUnit.Text = "P AU";
						}
						if (m_ComboBoxPinholeUnit.SelectedIndex == (int)EPinholeUnit.eMeter)
						{
							// In meter mode the value is formatted by LMSQuantity. The exponent
							// chosen for display is kept in m_dPinholeMeterFactor so submitted
							// text can be scaled back.
							LMSQuantity LMSQuantity = new LMSQuantity();
							LMSQuantity.BaseUnit = sPinholeUnit;
							LMSQuantity.Value = dPinhole;
							LMSQuantity.CreateFullString(dPinhole,2);
							int expo = LMSQuantity.GetNiceExponent(dPinhole);
							m_dPinholeMeterFactor= System.Math.Pow(10,expo);

							m_TextBoxPinhole.Text = LMSQuantity.ValueString;
							m_LabelPinholeUnit.Text = LMSQuantity.Unit;
						}
					}
					else
					{
						bPinhole = false;
					}
				
					// Both pinhole inputs follow the final bPinhole. The unit combo and Airy
					// button stay enabled either way.
					m_TrackBarPinhole.Enabled = bPinhole;
					m_TextBoxPinhole.Enabled = bPinhole;
				}
				catch (Exception e)
				{
					DebugSystem.Trace(e.ToString());
					Console.WriteLine("Exception :" + e.Message);
					RALVONOMessageBox.Show("Can't initialize Pinhole values.");
				}
			}
			
			protected void UpdatePinholeControls()
			{
				try
				{
					double dPinholeAU   = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Get();
					double dPinhole = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole.Get();
					string sPinholeUnit = ((BRABETIX.EPinholeUnit)(int)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeUnit.Get() == BRABETIX.EPinholeUnit.EPinholeUnitAU) ? "AU" : "m";
					// Uses the factor from the last InitPinholeControls call, so a position
					// outside the current slider limits is possible until the next rebuild.
					int Pinhole = Convert.ToInt32(dPinhole * m_dPinholeFactor);

					// Moves the slider without raising ValueChanged, so refreshing from the server
					// does not write the rounded position back to Pinhole.
					m_TrackBarPinhole.ValueWithoutEvent = Pinhole;
					if (m_ComboBoxPinholeUnit.SelectedIndex == (int)EPinholeUnit.eAU)
					{
						// AU text rounds to 2 decimals on every refresh.
						m_TextBoxPinhole.Text = Convert.ToString(System.Math.Round(dPinholeAU,2));
						m_LabelPinholeUnit.Text = "P AU";
					}
					if (m_ComboBoxPinholeUnit.SelectedIndex == (int)EPinholeUnit.eMeter)
					{
						LMSQuantity LMSQuantity = new LMSQuantity();
						LMSQuantity.BaseUnit = sPinholeUnit;
						LMSQuantity.Value = dPinhole;
						LMSQuantity.CreateFullString(dPinhole,2);
						int expo = LMSQuantity.GetNiceExponent(dPinhole);
						// Each meter-mode refresh updates the exponent used to parse the next text
						// submission.
						m_dPinholeMeterFactor=System.Math.Pow(10,expo);

						m_TextBoxPinhole.Text = LMSQuantity.ValueString;
						m_LabelPinholeUnit.Text = LMSQuantity.Unit;
					}
				}
				catch (Exception e)
				{
					// Errors are only traced here, with no message box, since this runs on every
					// pinhole change.
					DebugSystem.Trace(e.ToString());
				}
			}
			#endregion


			private void ModuleSetupQuality_HelpClicked(object sender, EventArgs e)
			{
				// Publishes this panel's Name, "ModuleSetupQuality" (set in InitControl), as the
				// help ID.
				m_GUISubject.HelpID.Set(Name);
				m_Observer.Update();
			}

			private void m_ComboBoxPinholeUnit_SelectedIndexChanged(object sender, EventArgs e)
			{
				// Switching between meter and AU only changes the display. No server value is
				// written.
				UpdatePinholeControls();
			}

		}
	}
}
