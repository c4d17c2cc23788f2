/*
 * Builds and refreshes the fluorochrome module's status indicators: a sequencer pair and an
 * overlap-mode pair, the autofocus HS channel row with its LUT picker, and the layout that places
 * that row beside IPS file handling and the focus stabilizer display. Every state value is read
 * from the HWServerConnection server-state root or from GUISubjectNode. The Create methods must
 * run before the matching Update, click and relocation methods, because those use the created
 * fields without null checks on the sequencer and overlap controls.
 * ActivateAutoFocusHSChannelControl sets the shared flag m_bAutoFocusHSActive, and both
 * UpdateAutoFocusHSChannelControls and RelocateAutoFocusHSAChannelAndIPSControl branch on it.
 */
using System;
using System.Drawing;
using CommonDataStructures;

using SoftwarePatterns;
using GUISubject;
using System.Windows.Forms;
using VelmeTro.GUI;

using CommonDataStructures.LUTs;
using HWServerConnection;
using GUISubject.SubjectNodes;
using BRABETIX;
using GUILogic;
using Microsoft.Win32;
using MacroInterface;
using ResLibrary;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;
using ViewerSubjectNode = LASLife.Viewer.ViewerControl.SubjectNode;
	
namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for ModuleFluorochromes. This Module support the selection 
	/// of Fluorochromes. A Fluorochrome source ( AOBS, Fastfilterwheel or Off-AOBS),
	/// a Excitation and a Emissiondiode is assignes to each one. 
	/// </summary>
	public partial class ModuleFluorochrome : System.Windows.Forms.Control
	{
		#region Sequencer/Overlap info labels
		/// <summary>
		/// Builds the sequencer pair: a small colored picture box that opens the reason dialog when
		/// clicked, and a label beside it. Both start in the green "can control" state.
		/// UpdateSequencerInfoControls must run afterwards to show the real hardware state and
		/// visibility.
		/// </summary>
		private void CreateSequencerInfoControls()
		{
			ToolTip tt = new ToolTip();

			// creat and show picturebox
			m_PictureBoxSequencerMode = new System.Windows.Forms.PictureBox();
			m_PictureBoxSequencerMode.Name = "m_PictureBoxSequencerMode";
			m_PictureBoxSequencerMode.BackColor = Color.Green;
			m_PictureBoxSequencerMode.Cursor = Cursors.Default;
			m_PictureBoxSequencerMode.Click += new EventHandler(m_PictureBoxSequencerMode_Click);
		
			// The tooltip invites a click, but the click handler shows a message only when the
			// sequencer cannot control the whole sequence.
			tt.SetToolTip( m_PictureBoxSequencerMode, ResObj.Instance.GetString("ID_ToolTip_ClickToGetSequencerInfo"));
			tt.Active =true;

			// create and show label
			m_LabelSequencerMode = new LMSLabel();
			m_LabelSequencerMode.Name = "m_LabelSequencerMode";
			m_LabelSequencerMode.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelSequencerMode.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelSequencerMode.AutoSize = true; 
			m_LabelSequencerMode.Text = ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_SequencerCanControl");

			
			// add 
			this.Controls.Add(m_PictureBoxSequencerMode);
			this.Controls.Add(m_LabelSequencerMode);
		}

		/// <summary>
		/// Sets the color, text and visibility of the sequencer pair from server state. Green with
		/// the default cursor means the board controls the whole sequence. Red with a hand cursor
		/// invites a click for the reasons. When the sequencer is unavailable or a product flag is
		/// set, colors and text keep their old values and only visibility changes. An exception
		/// from any server read is traced, and colors and visibility both stay as they were.
		/// </summary>
		protected void UpdateSequencerInfoControls()
		{
			try
			{
				// Both values come back boxed from Get(); a null or non-bool value throws on
				// unboxing and ends in the catch below.
				bool canDoSequencer = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoSequencer.Get();
				bool canControlTheWholeSequence = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanSequencerControlTheWholeSequence.Get();

				// Either product flag hides the pair, whatever the hardware reports.
				bool bIsProduct = (bool)GUISubjectNode.Instance.IsProductCodeELF.Get() || (bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get();

				// Hardware supports sequencer
				// AND the CS2 Software is not in EasyFind Mode ( HWC will send zero in CanDoSequencer )
				if(canDoSequencer && !bIsProduct)
				{
					if(canControlTheWholeSequence)
					{
						m_PictureBoxSequencerMode.BackColor = Color.Green;
						m_PictureBoxSequencerMode.Cursor = Cursors.Default;
						m_LabelSequencerMode.Text = ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_SequencerCanControl");

					}
					else
					{
						m_PictureBoxSequencerMode.BackColor = Color.Red;
						m_PictureBoxSequencerMode.Cursor = Cursors.Hand;
						m_LabelSequencerMode.Text  = ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_SequencerCannotControl");
					}
				}


				// only modify if hardware supports sequencer and the CS2 software is not in EasyFind mode
				m_PictureBoxSequencerMode.Visible = (canDoSequencer && !bIsProduct && !(m_eCurrentATLMode ==  EATLUIMode.SingleMode));
				m_LabelSequencerMode.Visible      = (canDoSequencer && !bIsProduct && !(m_eCurrentATLMode ==  EATLUIMode.SingleMode));

			}
			catch(System.Exception exc)
			{
				DebugSystem.Trace(exc.ToString());
			}


		}

		/// <summary>
		/// Reads the server flag again at click time instead of relying on the color. A click on a
		/// red square after the board has regained control therefore shows nothing. The reason mask
		/// is read as a uint and converted to text by GetReasonString.
		/// </summary>
		private void m_PictureBoxSequencerMode_Click(object sender, System.EventArgs e)
		{
			if(!(bool)(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanSequencerControlTheWholeSequence.Get()))
			{
				uint nReasonBit = (uint)(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ReasonForNotControlTheWholeSequence.Get());
				RALVONOMessageBox.Show( GetReasonString(nReasonBit),"More information from the sequencer board", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);	
			}
		}






		/// <summary>
		/// Builds the overlap pair in the red "cannot overlap" state. It is visible only when the
		/// camera supports synchronous readout. UpdateOverlapInfoControls sets the real color and
		/// text later.
		/// </summary>
		private void CreateOverlapInfoControls()
		{
			// Reads .Value rather than Get(); this one flag sets the initial visibility of both
			// controls.
			bool canSynchrounousReadout = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoSynchronuosReadOut.Value;

			ToolTip tt = new ToolTip();

			// creat and show picturebox
			m_PictureBoxOverlapMode = new System.Windows.Forms.PictureBox();
			m_PictureBoxOverlapMode.Name = "m_PictureBoxOverlapMode";
			m_PictureBoxOverlapMode.BackColor = Color.Red;
			m_PictureBoxOverlapMode.Cursor = Cursors.Default;
			m_PictureBoxOverlapMode.Click += new EventHandler(m_PictureBoxOverlapMode_Click);
			tt.SetToolTip( m_PictureBoxOverlapMode, ResObj.Instance.GetString("ID_ToolTip_ClickToGetOverlapInfo"));
			tt.Active =true;
			m_PictureBoxOverlapMode.Visible = canSynchrounousReadout;

			// create and show label
			m_LabelOverlapMode = new LMSLabel();
			m_LabelOverlapMode.Name = "m_LabelOverlapMode";
			m_LabelOverlapMode.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelOverlapMode.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelOverlapMode.AutoSize = true; 
			m_LabelOverlapMode.Text = ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_CanNotDoOverlap");
			m_LabelOverlapMode.Visible = canSynchrounousReadout;

			// add 
			this.Controls.Add(m_PictureBoxOverlapMode);
			this.Controls.Add(m_LabelOverlapMode);
		}
		
		/// <summary>
		/// Visibility is set before the try block, so it follows CanDoSynchronuosReadOut even when
		/// reading CanDoOverlapMode throws; in that case the old color and text stay. Without
		/// synchronous readout the pair is hidden and its appearance is left alone.
		/// </summary>
		protected void UpdateOverlapInfoControls()
		{

			bool canSynchrounousReadout = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoSynchronuosReadOut.Value;

			m_PictureBoxOverlapMode.Visible = canSynchrounousReadout;
			m_LabelOverlapMode.Visible      = canSynchrounousReadout;

			if(canSynchrounousReadout)
			{

				try
				{
					bool canDoOverlap = (bool)(HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoOverlapMode.Get());

					if(canDoOverlap)
					{
				
								m_PictureBoxOverlapMode.BackColor = Color.Green;
								m_PictureBoxOverlapMode.Cursor = Cursors.Default;
					            m_LabelOverlapMode.Text = ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_CanDoOverlap");

					}
					else
					{
								m_PictureBoxOverlapMode.BackColor = Color.Red;
								m_PictureBoxOverlapMode.Cursor = Cursors.Hand;
								m_LabelOverlapMode.Text  = ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_CanNotDoOverlap");

					}


				}
				catch(System.Exception exc)
				{
					DebugSystem.Trace(exc.ToString());
				}

			}

		}
		
		/// <summary>
		/// The reason text comes from the field m_nReasonBitForCanNotDoOverlapMode, not from a
		/// fresh server read. The message therefore shows whatever that field holds at the moment
		/// of the click.
		/// </summary>
		private void m_PictureBoxOverlapMode_Click(object sender, System.EventArgs e)
		{

			if(!(bool)(HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoOverlapMode.Get()))
			{
				RALVONOMessageBox.Show( GetOverlapModeReasonString(m_nReasonBitForCanNotDoOverlapMode),"Hamamatsu-Overlapping-Mode information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);	
			}


		}
		

		/// <summary>
		/// Turns the sequencer reason mask into one localized line per set bit, in ascending bit
		/// order, each line ending in a newline. A bit with no branch here adds no text. Example:
		/// 0x5 gives the Reason1 line followed by the Reason3 line.
		/// </summary>
		protected string GetReasonString(uint nReasonBit)
		{
			string strReason = "";
            
			if(((nReasonBit & 0x00000001) == 0x00000001))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason1") + "\n";
			}	

			if(((nReasonBit & 0x00000002) == 0x00000002))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason2") + "\n";
			}	

			if(((nReasonBit & 0x00000004) == 0x00000004))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason3") + "\n";
			}	

			if(((nReasonBit & 0x00000008) == 0x00000008))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason4") + "\n";
			}	

			if(((nReasonBit & 0x00000010) == 0x00000010))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason5") + "\n";
			}	

			if(((nReasonBit & 0x00000020) == 0x00000020))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason6") + "\n";
			}	

			if(((nReasonBit & 0x00000040) == 0x00000040))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason7") + "\n";
			}	

			if(((nReasonBit & 0x00000080) == 0x00000080))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason8") + "\n";
			}	

			if(((nReasonBit & 0x00000100) == 0x00000100))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason9") + "\n";
			}	

			if(((nReasonBit & 0x00000200) == 0x00000200))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason10") + "\n";
			}	

			if(((nReasonBit & 0x00000400) == 0x00000400))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason11") + "\n";
			}	

			if(((nReasonBit & 0x00000800) == 0x00000800))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason12") + "\n";
			}	

			if(((nReasonBit & 0x00001000) == 0x00001000))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason13") + "\n";
			}	

			if(((nReasonBit & 0x00002000) == 0x00002000))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason14") + "\n";
			}

			if(((nReasonBit & 0x00004000) == 0x00004000))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason15") + "\n";
			}	

			if(((nReasonBit & 0x00010000) == 0x00010000))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason17") + "\n";
			}	
			
			// This bit adds text only when the camera supplies a non-empty list, which is appended
			// after a colon. Example: mask 0x20000 with an empty list adds nothing, so the
			// fallback below returns "131072".
			if(((nReasonBit & 0x00020000) == 0x00020000))
			{
				string strReasonList = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CameraAdvancedFeatureReasonListForNotControlTheWholeSequence.Value;
				if(strReasonList != "")
				{
					strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason18") + ": " + strReasonList + "\n";
				}
			}

			if(((nReasonBit & 0x00040000) == 0x00040000))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_Reason19") + "\n";
			}	

			// When no line was produced, the fallback shows the raw mask in decimal, so the dialog
			// is never blank; a mask of 0 gives "0".
			if(strReason == string.Empty)
			{
				strReason = nReasonBit.ToString();
			}

			return strReason;

		}

		/// <summary>
		/// Uses the same scheme as GetReasonString for the five low overlap-mode bits. Example:
		/// 0x12 gives OverlapModeReason2 then OverlapModeReason5, and a mask holding only higher
		/// bits, such as 0x20, returns "32".
		/// </summary>
		protected string GetOverlapModeReasonString(uint nReasonBit)
		{
			string strReason = "";

			if(((nReasonBit & 0x00000001) == 0x00000001))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_OverlapModeReason1") + "\n";
			}	

			if(((nReasonBit & 0x00000002) == 0x00000002))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_OverlapModeReason2") + "\n";
			}	

			if(((nReasonBit & 0x00000004) == 0x00000004))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_OverlapModeReason3") + "\n";
			}	

			if(((nReasonBit & 0x00000008) == 0x00000008))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_OverlapModeReason4") + "\n";
			}	

			if(((nReasonBit & 0x00000010) == 0x00000010))
			{
				strReason += ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_OverlapModeReason5") + "\n";
			}	

			if(strReason == string.Empty)
			{
				strReason = nReasonBit.ToString();
			}

			return strReason;

		}
		#endregion

		/// <summary>
		/// Builds the hidden autofocus HS row, 300 by 38. On its right sits a 90 by 24 panel
		/// holding a 60 by 15 LUT preview and a 24 by 24 selection button. The button's x is 65:
		/// the preview's right edge at 60, plus 5. The panel's x is the row's right edge minus 95,
		/// which is 205 while the row is still at x 0. The enabler wraps the row and is set to
		/// non-continuous.
		/// </summary>
		private void CreateAutoFocusHSChannelControls()
		{
            m_imgAFHS = ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS");

            m_AFHSChannelControl = new SingleWFChannelControl();
            m_AFHSChannelControl.TextLeft = "Autofocus-Channel";
            m_AFHSChannelControl.Size = new System.Drawing.Size(300, 38);
            m_AFHSChannelControl.Selected = false;
            m_AFHSChannelControl.Visible = false;
            m_AFHSChannelControl.Image = ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS");
            m_AFHSChannelControl.Click += new System.EventHandler(this.m_AFHSChannelControl_Click);

            // Create Picture and Select button to select LUT
            m_PictureBoxAutoFocusHSLUT = new LMSPictureBox();
            m_PictureBoxAutoFocusHSLUT.BackColor = System.Drawing.Color.Black;
            m_PictureBoxAutoFocusHSLUT.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_PictureBoxAutoFocusHSLUT.Location = new System.Drawing.Point(0, 4);
            m_PictureBoxAutoFocusHSLUT.Size = new System.Drawing.Size(60, 15);
            m_PictureBoxAutoFocusHSLUT.SizeMode = PictureBoxSizeMode.StretchImage;

            m_ButtonAutoFocusHSLUTSelection = new LMSButton();
            m_ButtonAutoFocusHSLUTSelection.Name = "m_AFHSButtonLUTSelection";
            m_ButtonAutoFocusHSLUTSelection.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_ButtonAutoFocusHSLUTSelection.FixAlignment = true;
            m_ButtonAutoFocusHSLUTSelection.FixButtonSize = ButtonSize.eSize_24_24;
            m_ButtonAutoFocusHSLUTSelection.Image = ResObj.Instance.GetBitmap("ID_ICON_SELECT_COLOR_15x15");
            m_ButtonAutoFocusHSLUTSelection.Click += new System.EventHandler(this.m_ButtonAutoFocusHSLUTSelection_Click);
            m_ButtonAutoFocusHSLUTSelection.Visible  = true;
            m_ButtonAutoFocusHSLUTSelection.Location = new Point( m_PictureBoxAutoFocusHSLUT.Right+5, 0); 

            TransparentBackgroundPanel panel = new TransparentBackgroundPanel();
            panel.Size = new System.Drawing.Size(90, 24);
            panel.Controls.Add( m_PictureBoxAutoFocusHSLUT );
            panel.Controls.Add( m_ButtonAutoFocusHSLUTSelection );
            panel.Location = new Point(m_AFHSChannelControl.Right - 95, 10);
            panel.BackColor = System.Drawing.Color.Transparent;

            this.Controls.Add(m_AFHSChannelControl);

            m_AFHSChannelControl.Controls.Add(panel);

            m_AutoFocusHSControlEnabler = new ScanDependentEnabler((Control)m_AFHSChannelControl);
            m_AutoFocusHSControlEnabler.Continuous = false; 
		}

        /// <summary>
        /// Matches the row to the server's current autofocus HS activity;
        /// ActivateAutoFocusHSChannelControl does the work.
        /// </summary>
        private void InitAutoFocusHSChannelControls()
		{
			bool bState = (bool)(HWServerConnection.ServerStateNode_Root.Instance.Camera.IsAutoFocusHSActive.Get());
			ActivateAutoFocusHSChannelControl(bState);
		}

        /// <summary>
        /// Acts only while the server reports autofocus HS as active. It locks a LUT setting of the
        /// viewer's current image and then switches to the autofocus HS widefield channel through a
        /// command object.
        /// </summary>
        private void m_AFHSChannelControl_Click(Object sender, System.EventArgs e)
		{
			bool bState = (bool)(HWServerConnection.ServerStateNode_Root.Instance.Camera.IsAutoFocusHSActive.Get());
			if (bState)
			{
				// Select first button
				m_AFHSChannelControl.Focus();
				// Sets the channel
				int nChannel = (int)(HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.Channel.Get());

				// Get LUT for image
				int nCurrentImageID = (int)((ViewerSubjectNode)MultipleViewerSubjectNode.Instance).CurrentImageID.Get();
				// Only the first setting is locked. An image with no settings skips the lock but
				// still switches channel.
				LUTSetting[] settings = LUTRepository.Instance.GetLUTSettings(nCurrentImageID);
				if (settings.Length > 0)
				{
					settings[0].Lock = true;
				}
				// ChannelNumber is the server's autofocus HS widefield channel read above, not a
				// value stored on the row.
				CommandSettings_ChangeChannel setCommand2 = new CommandSettings_ChangeChannel();
				setCommand2.ChannelNumber = nChannel;
				setCommand2.Do();
			}
		}

        /// <summary>
        /// Refreshes the row from the active channel. The row is visible only when autofocus HS is
        /// marked active and the subsystem is neither of the two excluded correction subsystems.
        /// Relocation runs at the end, whether or not the row exists.
        /// </summary>
        private void UpdateAutoFocusHSChannelControls()
        {
            EAutoFocusSubsystem nAFHSAutofocusSubsystem = (EAutoFocusSubsystem)(HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.Subsystem.Value);
            bool bIsAOBSorEPIorSTEDautofocus = (nAFHSAutofocusSubsystem != EAutoFocusSubsystem.DxyAndSTEDDxyCorrection)
                                               && (nAFHSAutofocusSubsystem != EAutoFocusSubsystem.SecondaryLaserCorrectionLenseSTED);
			bool bShowControl = (bIsAOBSorEPIorSTEDautofocus);

            if (m_AFHSChannelControl != null)
            {
                m_AFHSChannelControl.Visible = m_bAutoFocusHSActive && bShowControl;

                bool bHideIcon = false;
                // An active index greater than the channel count selects the row, shows its icon,
                // enables the LUT button, disables the plus/minus buttons and loads the LUT for
                // that index. Example: with 4 channels, index 5 selects the row but index 4 does
                // not, because the test is strictly greater. A uint above int.MaxValue turns
                // negative in the cast and takes the deselect branch.
                int nCurrentChannelIndex = (int)(uint)(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get());
                if (nCurrentChannelIndex > HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.Count)
                {
                    bHideIcon = true;
                }

                if (bHideIcon)
                {
                    m_AFHSChannelControl.Selected = true;
                    m_bShowAFHSIcon = true;
                    m_ButtonAutoFocusHSLUTSelection.Enabled = true;

                    EnablePlusMinusButtons(false);

                    string sLUTName = GetLUTName(nCurrentChannelIndex);
                    UpdateAutoFocusHSLUTSet(sLUTName);
                }
                else
                {
                    m_AFHSChannelControl.Selected = false;
                    m_bShowAFHSIcon = false;
                    m_ButtonAutoFocusHSLUTSelection.Enabled = false;

                    EnablePlusMinusButtons(true);
                }
                this.Invalidate();
            }

            // relocate new controls
            RelocateAutoFocusHSAChannelAndIPSControl();
            
        }

        /// <summary>
        /// Returns the LUT name of the first acquire LUT entry whose channel equals the index. If
        /// no entry matches it returns "Gray", so callers still get a usable default.
        /// </summary>
        private string GetLUTName(int nChannelIndex)
        {
            foreach (HWServerConnection.ServerStateNode_LUT_Entry LUT_Entry in HWServerConnection.ServerStateNode_Root.Instance.Acquire.LUT)
            {
                if ((int)LUT_Entry.Channel.Get() == nChannelIndex)
                {
                    return (string)LUT_Entry.LUTName.Get();
                }
            }

            return "Gray";
        }

        /// <summary>
        /// Stores the name on the row even when it is empty. The preview bitmap, sized to the 60 by
        /// 15 preview box, is rebuilt only for a non-empty name; an empty name leaves the old
        /// preview in place.
        /// </summary>
        private void UpdateAutoFocusHSLUTSet(string sLUTName)
        {
            if (m_AFHSChannelControl != null)
            {
                m_AFHSChannelControl.sLUTName = sLUTName;
                if (m_PictureBoxAutoFocusHSLUT != null && sLUTName != "")
                {
                    LUT myLUT = LUTRepository.Instance.GetLUT(sLUTName);
                    m_PictureBoxAutoFocusHSLUT.Image = (Bitmap)myLUT.GetBitmap(m_PictureBoxAutoFocusHSLUT.Size, false);

                }
            }

        }


		/// <summary>
		/// Opens the LUT dialog for the autofocus HS widefield channel, with the row's current LUT
		/// preselected. On OK the row and preview update first. The loop then writes the row's
		/// stored name into every acquire LUT entry whose channel equals 3000, and notifies the
		/// observer once for each such entry. Cancel changes nothing.
		/// </summary>
		private void SetNewAutoFocusHSLUT()
		{
			// This function only works if AFHDControl actve
            LASLife.Forms.FormLUTSelection m_frmLUTSelection = new LASLife.Forms.FormLUTSelection(HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.Channel.Value);
			m_frmLUTSelection.SelectedLUT = m_AFHSChannelControl.sLUTName;
			if (m_frmLUTSelection.ShowDialog() == DialogResult.OK)
			{
				UpdateAutoFocusHSLUTSet(m_frmLUTSelection.SelectedLUT);

				foreach (HWServerConnection.ServerStateNode_LUT_Entry LUT_Entry in HWServerConnection.ServerStateNode_Root.Instance.Acquire.LUT)
				{
					if ((int)LUT_Entry.Channel.Get() == 3000)
					{
						LUT_Entry.LUTName.Set(m_AFHSChannelControl.sLUTName);
						m_Observer.Update();
						
					}
				}
			}
		}





		/// <summary>
		/// relocate the AutoFocusHS. IPS is displayed instead of AutoFocusHS if actually not in autofocus mode 
		/// ( STED or TIRF ). Autofocus AOBS and EPI  always display STED on top of IPS
		/// </summary>
        private void RelocateAutoFocusHSAChannelAndIPSControl()
		{
            // x and y hold only the focus stabilizer display position; they stay 0 unless a
            // compact branch assigns them.
            int x = 0;
			int y = 0;
            EAutoFocusSubsystem nAFHSAutofocusSubsystem = (EAutoFocusSubsystem)(HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.Subsystem.Value);

			if (m_AFHSChannelControl != null)
			{

				// This branch reads the activity flag, which is why
				// ActivateAutoFocusHSChannelControl stores the flag before calling this method.
				if (m_bAutoFocusHSActive )
				{  

					if ( nAFHSAutofocusSubsystem == EAutoFocusSubsystem.AOBS ||  nAFHSAutofocusSubsystem == EAutoFocusSubsystem.EPI )
					{
						// The wide layout applies with more than one monitor or with the splitter
						// expanded. The row goes full size at x 52, 20 below the channel toolbar,
						// and IPS file handling appears 40 below the row.
						if( !(bool)GUISubjectNode.Instance.IsOneMonitorSolution.Get() || this.PanelSplitterExpanded )
						{
							m_AFHSChannelControl.Location = new System.Drawing.Point(52,m_ToolBarChannels.Bottom + 20);
							m_AFHSChannelControl.Fullsize = true;
							m_IPSFileHandling.Visible = true;
							m_IPSFileHandling.Location = new System.Drawing.Point(100, m_AFHSChannelControl.Bottom + 40);
						}
						else
						{
							// Compact layout: the row shrinks and moves to x 5. The stabilizer
							// display goes 20 below the sequencer picture box when that box is
							// visible. Otherwise it goes 30 below the specimen panel, indented 20.
							// Its place therefore depends on the box's visibility at call time, as
							// UpdateSequencerInfoControls last set it.
							m_AFHSChannelControl.Location = new System.Drawing.Point(5,m_ToolBarChannels.Bottom + 20);
							m_AFHSChannelControl.Fullsize = false;
							int nIPS_Y = m_AFHSChannelControl.Bottom;	

							if(m_bIsFocusStabilizerSupported && m_ModuleAdaptiveFocusControlStatusDisplay != null)
							{
								if( m_PictureBoxSequencerMode.Visible )
								{
									x = m_PictureBoxSequencerMode.Left;
									y = m_PictureBoxSequencerMode.Bottom + 20;
								}
								else
								{
									x = m_PanelSpecimen.Left + 20;
									y = m_PanelSpecimen.Bottom + 30;
								}
								m_ModuleAdaptiveFocusControlStatusDisplay.Location = new Point(x,y);
								int nFSPosDispY = m_ModuleAdaptiveFocusControlStatusDisplay.Bottom;
							}

							// In this compact branch IPS file handling is hidden whether or not a
							// focus stabilizer is supported.
							m_IPSFileHandling.Location = new System.Drawing.Point(10,80);
							m_IPSFileHandling.Visible = false;
						}


					}
					else
					{
						// STED or TIRF  - so there is not autofocus mode active
						if( !(bool)GUISubjectNode.Instance.IsOneMonitorSolution.Get() || this.PanelSplitterExpanded )
						{

							// EFW or free or TSU
							if(m_eCurrentATLMode == EATLUIMode.SingleMode)
							{
								m_IPSFileHandling.Visible = false;
							}
							else
							{
								// Outside SingleMode, IPS file handling goes 20 below the channel
								// toolbar at x 100. The row is not repositioned in this branch.
								m_IPSFileHandling.Visible = true;
								m_IPSFileHandling.Location = new System.Drawing.Point(100, m_ToolBarChannels.Bottom + 20);
							}


						}
						else
						{
							// Compact layout without AOBS or EPI: only the stabilizer display
							// moves. IPS is hidden only when that display exists; otherwise IPS
							// keeps its previous visibility.
							int nBottom = m_AFHSChannelControl.Bottom;	

							if(m_bIsFocusStabilizerSupported && m_ModuleAdaptiveFocusControlStatusDisplay != null)
							{
								if( m_PictureBoxSequencerMode.Visible )
								{
									x = m_PictureBoxSequencerMode.Left;
									y = m_PictureBoxSequencerMode.Bottom + 20;
								}
								else
								{
									x = m_PanelSpecimen.Left + 20;
									y = m_PanelSpecimen.Bottom + 30;
								}
								m_ModuleAdaptiveFocusControlStatusDisplay.Location = new Point(x,y);
								m_IPSFileHandling.Visible = false;
							}
						}

					}


				}
				else
				{   // Autofocus is not active

					// With autofocus inactive the same rules apply as in the non-AOBS/EPI case
					// above: in the wide layout SingleMode hides IPS, and the compact layout only
					// places the stabilizer display.
					if( !(bool)GUISubjectNode.Instance.IsOneMonitorSolution.Get() || this.PanelSplitterExpanded )
					{
                        // EFW or free or TSU
                        if (m_eCurrentATLMode == EATLUIMode.SingleMode)
                        {
                            m_IPSFileHandling.Visible = false;
                        }
                        else
                        {
                            m_IPSFileHandling.Visible = true;
                            m_IPSFileHandling.Location = new System.Drawing.Point(100, m_ToolBarChannels.Bottom + 20);
                        }
					}
					else
					{
						int nBottom = m_AFHSChannelControl.Bottom;

						if(m_bIsFocusStabilizerSupported && m_ModuleAdaptiveFocusControlStatusDisplay != null)
						{
							if( m_PictureBoxSequencerMode.Visible )
							{
								x = m_PictureBoxSequencerMode.Left;
								y = m_PictureBoxSequencerMode.Bottom + 20;
							}
							else
							{
								x = m_PanelSpecimen.Left + 20;
								y = m_PanelSpecimen.Bottom + 30;
							}
							m_ModuleAdaptiveFocusControlStatusDisplay.Location = new Point(x,y);
							m_IPSFileHandling.Visible = false;
						}

					}

				}
			}


			// The refresh runs after any placement above, even when the row is null.
			if(m_bIsFocusStabilizerSupported && m_ModuleAdaptiveFocusControlStatusDisplay != null)
			{
				// Update Focus Stabilizer Display
				m_ModuleAdaptiveFocusControlStatusDisplay.RefreshAll();
			}
		}

        /// <summary>
        /// Records the activity flag and shows the row only when it is active and the subsystem is
        /// not one of the two excluded correction subsystems. It then updates the layout and
        /// repaints. The flag must be stored before the relocation call, because that method
        /// branches on it. The LUT preview for the autofocus HS channel is loaded only when
        /// activating; deactivating leaves the old preview.
        /// </summary>
        private void ActivateAutoFocusHSChannelControl(bool bState)
        {
            EAutoFocusSubsystem nAFHSAutofocusSubsystem = (EAutoFocusSubsystem)(HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.Subsystem.Value);
            bool bIsAOBSorEPIorSTEDautofocus = (nAFHSAutofocusSubsystem != EAutoFocusSubsystem.DxyAndSTEDDxyCorrection)
                                               && (nAFHSAutofocusSubsystem != EAutoFocusSubsystem.SecondaryLaserCorrectionLenseSTED);

            bool bShowControl = (bIsAOBSorEPIorSTEDautofocus);


            if (m_AFHSChannelControl != null)
            {
                m_bAutoFocusHSActive = bState;
                m_AFHSChannelControl.Visible = bState && bShowControl;

                // Immer hier aufgerufen
                m_bShowAFHSIcon = bState;

                RelocateAutoFocusHSAChannelAndIPSControl();
				this.Invalidate();

			    if(bState)
			    {
				    int nChannel = (int)(HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.Channel.Get());
				    string sLUTName = GetLUTName(nChannel);
				    UpdateAutoFocusHSLUTSet(sLUTName);
			    }
            }
        }

		/// <summary>
		/// Each filter combo box is enabled exactly when the camera's current filter set name
		/// equals the set name of its own fast wheel. The comparison is ordinal string equality, so
		/// case differences count as a mismatch and two null names count as equal.
		/// </summary>
		private void EnableFilterWheelCombobox()
		{
			// Enable filter wheel combobox if filter set is filter set of each filter wheel
			string sCurrentFilterSet = (string)(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.FilterSet.Get());
			string sEmissionFilterSet = (string)(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.FastEmissionFilterWheel1.FastFilterWheelFilterSetName.Get());
			string sExcitationFilterSet1 = (string)(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel1.FastFilterWheelFilterSetName.Get());
			string sExcitationFilterSet2 =  (string)(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel2.FastFilterWheelFilterSetName.Get());

			// Emission
			if (sCurrentFilterSet == sEmissionFilterSet)
			{
				m_ComboBox_EmissionFilter.Enabled = true;
			}
			else
			{
				m_ComboBox_EmissionFilter.Enabled = false;
			}

			// Excitation 1
			if (sCurrentFilterSet == sExcitationFilterSet1)
			{
				m_ComboBox_ExictationFilter1.Enabled = true;
			}
			else
			{
				m_ComboBox_ExictationFilter1.Enabled = false;
			}

			// Excitation2
			if (sCurrentFilterSet == sExcitationFilterSet2)
			{
				m_ComboBox_ExictationFilter2.Enabled = true;
			}
			else
			{
				m_ComboBox_ExictationFilter2.Enabled = false;
			}			
		}
	}
}
