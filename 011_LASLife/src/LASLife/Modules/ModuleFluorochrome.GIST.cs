/*
 * Builds and drives the extra GIST controls of the fluorochrome module: a pump and an acquire
 * channel entry plus an "Advanced" panel for automatic image acquisition.
 * CreateGISTSpecialChannelControls builds them hidden. UpdateGIST reads the ATL mode and current
 * GIST step from ServerStateNode_Root and calls ShowGISTExtensions, which swaps them in for the
 * regular channel toolbar and lays them out. Edits on the panel's checkboxes and text boxes are
 * written into ServerStateNode_Root.Instance.Acquire.GIST, each followed by m_Observer.Update().
 * m_GISTSpecialChannelList is positional: the pump entry is index 0 and the acquire entry is index
 * 1, and the layout and index lookup code rely on that order.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using VelmeTro.GUI;
using System.Drawing;
using ResLibrary;
using VelmeTro.Drawing;

using BRABETIX;

using HWServerConnection;

using SoftwarePatterns;
using GUISubject;
using GUISubject.SubjectNodes;
using CommonDataStructures.LUTs;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASLife.Modules
{
    public partial class ModuleFluorochrome : Control
    {
        /// <summary>
        /// Enables/Disables LMSControls in GISTAutomaticImageAcquisition Area: 
        /// the 4 labels and the two textboxes
        /// </summary>
        /// <param name="bState">True if should be enabled</param>
        private void EnableGISTAutomaticImageAcquisitionControls(bool bState)
        {
            // The "Automatically switch to Acquire" checkbox is not touched here, so it stays
            // usable to switch the option back on. Only its six dependent controls follow bState,
            // and creation starts all six disabled to match the unchecked box.
            m_lblGISTAutomaticImageAcquisition1.Enabled = bState;
            m_lblGISTAutomaticImageAcquisition2.Enabled = bState;
            m_lblGISTAutomaticImageAcquisition3.Enabled = bState;
            m_lblGISTAutomaticImageAcquisition4.Enabled = bState;
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.Enabled = bState;
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.Enabled = bState;
        }


        /// <summary>
        /// Parses the stop-frame text as an integer and stores it in the server GIST state. Text
        /// such as "" or "12a" throws FormatException, and "99999999999" throws OverflowException;
        /// both are caught below, so the stored value keeps its previous number.
        /// </summary>
        private void tbGISTAutomaticImageAcquisitionStopAtFrame_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int iStopAtFrame = Convert.ToInt32(m_tbGISTAutomaticImageAcquisitionStopAtFrame.Text);
                ServerStateNode_Root.Instance.Acquire.GIST.AutomaticImageAcquisitionStopAtFrame.Value = iStopAtFrame;
                // The observer is notified only after a successful write, because a parse failure
                // jumps straight to the catch block.
                m_Observer.Update();
            }
            catch (System.Exception ex)
            {
                // A failure is only traced and printed to the console. The box keeps the invalid
                // text, and the user sees no message.
                SoftwarePatterns.DebugSystem.Trace(ex.ToString());
                System.Console.WriteLine("Exception :" + ex.Message);
            }
        }

        private void tbGISTAutomaticImageAcquisitionStartAtCorrelation_TextChanged(object sender, EventArgs e)
        {
            try
            {
                double dCorrelation = Convert.ToDouble(m_tbGISTAutomaticImageAcquisitionStartCorrelation.Text);
                ServerStateNode_Root.Instance.Acquire.GIST.AutomaticImageAcquisitionStartAtFrameCorrelation.Value = dCorrelation;
                // The observer is reached only when the text parsed, so an invalid entry produces
                // no update.
                m_Observer.Update();
            }
            catch (System.Exception ex)
            {
                SoftwarePatterns.DebugSystem.Trace(ex.ToString());
                System.Console.WriteLine("Exception :" + ex.Message);
            }
        }


        /// <summary>
        /// The checkbox state is applied in three places: a cached field, the enabled state of the
        /// dependent controls, and the server GIST state.
        /// </summary>
        private void chkboxGISTAutomaticImageAcquistionIsActive_CheckedChanged(object sender, EventArgs e)
        {
            // The cached field mirrors the checkbox so other code can read the option without
            // querying the control.
            m_bGISTAutomaticImageAcquisitionIsActive = m_chkboxGISTAutomaticImageAcquistionIsActive.Checked;

            EnableGISTAutomaticImageAcquisitionControls(m_bGISTAutomaticImageAcquisitionIsActive);

            // The server value is written before the observer update, so observers see the new
            // state.
            ServerStateNode_Root.Instance.Acquire.GIST.AutomaticImageAcquisitionIsActive.Value = m_bGISTAutomaticImageAcquisitionIsActive;
            m_Observer.Update();

            // Repaints the module so the enabled and disabled controls are redrawn.
            Invalidate();
        }

        private void chkboxGISTCopyPumpSettings_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the auto-acquire checkbox, this option has no cached field and enables no
            // other controls; it is only mirrored into the server state.
            ServerStateNode_Root.Instance.Acquire.GIST.CopyPumpSettingsIsActive.Value = m_chkboxGISTCopyPumpSettings.Checked;
            m_Observer.Update();
        }


        /// <summary>
        /// Re-lays out the special channels when the Advanced panel changes size, because the
        /// acquire entry is placed below the panel's bottom edge. While the extensions are hidden
        /// nothing is moved; ShowGISTExtensions(true) relocates everything anyway.
        /// </summary>
        private void BackpanelGISTAutomaticImageAcquistion_SizeChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                if (this.m_bGISTShowExtensions)
                {
                    RelocateGISTAutomaticImageAcquisitionControls();
                }
            }
        }

        /// <summary>
        /// Shared click handler for both special channel entries. The step each entry stands for
        /// comes from the Tag assigned in CreateGISTSpecialChannelControls.
        /// </summary>
        private void GISTSpecialChannelControl_Click(object sender, EventArgs e)
        {
            EGIST_Step eGISTSpecialStep = EGIST_Step.NoSpecialGISTStep;

            // GIST - Channel Wizard
            SingleWFChannelControl singelWFChannelControl = (SingleWFChannelControl)sender;

            // Without a Tag the step stays NoSpecialGISTStep, so no step is activated, but the LUT
            // lock below still runs.
            if (singelWFChannelControl.Tag != null)
            {
                eGISTSpecialStep = (EGIST_Step)singelWFChannelControl.Tag;
            }

            SingleWFChannelControl wfChannelControl = sender as SingleWFChannelControl;
            if (wfChannelControl != null)
            {
                // Gives the clicked entry keyboard focus.
                wfChannelControl.Focus();
            }

            // Only the pump and acquire steps are sent to the server; any other Tag value
            // activates nothing.
            if (eGISTSpecialStep == EGIST_Step.PumpChannelSelection)
            {
                this.ActivateGISTChannel(EGIST_Step.PumpChannelSelection);
            }
            else if (eGISTSpecialStep == EGIST_Step.ImageAcquisition)
            {
                this.ActivateGISTChannel(EGIST_Step.ImageAcquisition);
            }

            // The lookup uses the viewer's current image ID, not the clicked channel, so the same
            // image's LUTs are affected whichever entry was clicked.
            int iActiveImageAcquisitionId = (int)((ISubjectEntryReadOnly)MultipleViewerSubjectNode.Instance.CurrentImageID).Get();

            LUTSetting[] lutSettings = LUTRepository.Instance.GetLUTSettings(iActiveImageAcquisitionId);

            // An empty LUT array is skipped. Otherwise only the first setting is locked, and this
            // happens on every click regardless of the step.
            if (lutSettings.Length > 0)
            {
                lutSettings[0].Lock = true;
            }
        }

        /// <summary>
        /// Sets the local step at once, before the command runs. UpdateGIST later overwrites
        /// m_eCurrentGISTStep with the step read back from the server state.
        /// </summary>
        private void ActivateGISTChannel(EGIST_Step eGISTStep)
        {
            m_eCurrentGISTStep = eGISTStep;

            Command_ATL_GIST_ActivateDefinitionStep commandGISTDefinitionStep = new Command_ATL_GIST_ActivateDefinitionStep();
            // The command carries the step as its integer enum value.
            commandGISTDefinitionStep.Step = (int)eGISTStep;
            commandGISTDefinitionStep.Do();
        }

        /// <summary>
        /// Brings the cached ATL mode and GIST step in line with the server state, then shows or
        /// hides the GIST extensions to match.
        /// </summary>
        private void UpdateGIST()
        {
            // m_eCurrentATLMode and m_eCurrentGISTStep are updated 
            m_eCurrentATLMode = (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
            m_eCurrentGISTStep = (EGIST_Step)ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value;

            // In GIST mode the extensions are shown only while the step is pump channel selection
            // or image acquisition; any other step hides them. ShowGISTExtensions repaints on its
            // own, which is why this branch returns before the Invalidate below.
            if (m_eCurrentATLMode == EATLUIMode.GIST)
            {
                bool bGISTChannelSelected = m_eCurrentGISTStep == EGIST_Step.PumpChannelSelection || m_eCurrentGISTStep == EGIST_Step.ImageAcquisition;

                ShowGISTExtensions(bGISTChannelSelected);
                return;
            }
            else
            {
                // Outside GIST mode the extensions are hidden only if they are currently shown,
                // which avoids a needless re-layout on every update.
                if (m_bGISTShowExtensions)
                {
                    ShowGISTExtensions(false);
                }
            }

            // Reached only outside GIST mode.
            Invalidate();
            return;

        }

        /// <summary>
        /// Visibility of the regular and special controls is swapped only when the requested state
        /// differs from m_bGISTShowExtensions. The refresh steps after that block run on every
        /// call, so calling it again with true still updates the channel control, the dye text and
        /// the layout.
        /// </summary>
        void ShowGISTExtensions(bool bShow)
        {
            if (m_bGISTShowExtensions != bShow)
            {
                m_bGISTShowExtensions = bShow;

                // The regular channel toolbar and fluorochrome names are hidden while the GIST
                // entries are shown, and the reverse; the dye link label follows the GIST entries.
                m_ToolBarChannels.Visible = !bShow;
                m_BackGroundFluoNames.Visible = !bShow;
                m_LinkLabelGISTDye.Visible = bShow;

                for (int i = 0; i < m_GISTSpecialChannelList.Count; i++)
                {
                    m_GISTSpecialChannelList[i].Visible = bShow;
                    // Stacks the entries at the toolbar's left edge. The first is REASON6 pixels
                    // below the toolbar top, and each next one is its height plus 40 lower; with
                    // the 38-pixel height, the acquire entry sits 78 pixels below the pump entry.
                    // When shown, RelocateGISTAutomaticImageAcquisitionControls then moves the
                    // acquire entry below the Advanced panel.
                    m_GISTSpecialChannelList[i].Location = new Point(m_ToolBarChannels.Left, m_ToolBarChannels.Top + REASON6 +
                                                                                             i * (m_GISTSpecialChannelList[i].Height + 40));
                }
            }

            if (bShow)
            {
                // Highlights the entry that matches the cached current step.
                UpdateGISTChannelControl(m_eCurrentGISTStep);
            }

            if (bShow)
            {
                UpdateGISTDye();
            }
            else
            {
                // Hiding clears the dye text instead of leaving the last value.
                ShowGISTDyeText("");
            }

            // The Advanced panel follows bShow on every call, not only when the state changes.
            m_BackpanelGISTAutomaticImageAcquistion.Visible = bShow;

            if (bShow)
            {
                // Relocation runs after the panel is made visible, so the panel sits between the
                // two entries.
                RelocateGISTAutomaticImageAcquisitionControls();
            }

            // The shading-correction controls, the toolbar, the sizes and the repaint are
            // refreshed on both show and hide.
            EnableOnlineShadingCorrectionControls();

            InitChannelToolBar();
            ResizeControls();
            Invalidate();
        }

        /// <summary>
        /// Places the Advanced panel 30 px right of and 40 px below the pump entry, the acquire
        /// entry 40 px below the panel, and the file-handling control 50 px below that at x = 100.
        /// Example: pump at (10, 100) with height 38 gives the panel at (40, 178); with its 140 px
        /// height, acquire goes to (10, 358) and file handling to (100, 446). Fewer than two
        /// entries means nothing is moved.
        /// </summary>
        void RelocateGISTAutomaticImageAcquisitionControls()
        {
            if (m_GISTSpecialChannelList.Count > 1)
            {
                int iX = m_GISTSpecialChannelList[0].Left + 30;

                int iY = m_GISTSpecialChannelList[0].Bottom + 40;

                // Moving the panel changes only its location, so its SizeChanged handler does not
                // fire again from here.
                m_BackpanelGISTAutomaticImageAcquistion.Location = new Point(iX, iY);

                m_GISTSpecialChannelList[1].Location =
                           new Point(m_GISTSpecialChannelList[0].Left,
                                                     m_BackpanelGISTAutomaticImageAcquistion.Bottom + 40);

                m_IPSFileHandling.Location = new Point(100, m_GISTSpecialChannelList[1].Bottom + 50);

                this.Invalidate();
            }
        }

        private void UpdateAllGISTChannels()
        {
        }

        /// <summary>
        /// Creates the Advanced panel with its checkboxes, labels and text boxes, then the pump and
        /// acquire entries with their LUT picture and button. All start hidden and are added to
        /// this control and to m_GISTSpecialChannelList. It must run before ShowGISTExtensions or
        /// relocation, which read the panel and index the list.
        /// </summary>
        private void CreateGISTSpecialChannelControls()
        {
            m_BackpanelGISTAutomaticImageAcquistion = new LMSControlPanel();
            m_BackpanelGISTAutomaticImageAcquistion.Name = "m_BackpanelGISTEnableAutoAcquire";
            m_BackpanelGISTAutomaticImageAcquistion.Text = "Advanced";
            m_BackpanelGISTAutomaticImageAcquistion.CaptionLine = true;
            m_BackpanelGISTAutomaticImageAcquistion.Size = new System.Drawing.Size(250, 140);
            m_BackpanelGISTAutomaticImageAcquistion.Visible = false;
            m_BackpanelGISTAutomaticImageAcquistion.PanelStyle = ControlPanelStyle.Green;
            m_BackpanelGISTAutomaticImageAcquistion.PanelState = ControlPanelState.NotCollapsible;
            // Keeps the acquire entry below the panel when the panel's size changes.
            m_BackpanelGISTAutomaticImageAcquistion.SizeChanged += new System.EventHandler(this.BackpanelGISTAutomaticImageAcquistion_SizeChanged);

            // The ToolTip is a local object, and only the copy-pump checkbox gets a tip from it.
            System.Windows.Forms.ToolTip m_ToolTip = new System.Windows.Forms.ToolTip();

            m_chkboxGISTCopyPumpSettings = new LMSCheckBox();
            m_chkboxGISTCopyPumpSettings.Name = "m_lmsCheckboxGISTEnableAutoAcquireCopyChannel";
            m_chkboxGISTCopyPumpSettings.Text = "Use Pump Settings for Acquisition";
            m_chkboxGISTCopyPumpSettings.Size = new System.Drawing.Size(230, 28);
            m_chkboxGISTCopyPumpSettings.Visible = true;
            // Places the first checkbox 5 px below the panel caption.
            m_chkboxGISTCopyPumpSettings.Location = new Point(10, m_BackpanelGISTAutomaticImageAcquistion.CaptionHeight + 5);
            m_chkboxGISTCopyPumpSettings.CheckedChanged += new System.EventHandler(this.chkboxGISTCopyPumpSettings_CheckedChanged);

            m_chkboxGISTCopyPumpSettings.Enabled = true;
            m_ToolTip.SetToolTip(m_chkboxGISTCopyPumpSettings, "Copy pump settings to acquire channel on \"Start Acquisition\"");



            m_chkboxGISTAutomaticImageAcquistionIsActive = new LMSCheckBox();
            m_chkboxGISTAutomaticImageAcquistionIsActive.Name = "m_lmsCheckboxGISTEnableAutoAcquire";
            m_chkboxGISTAutomaticImageAcquistionIsActive.Text = "Automatically switch to Acquire";
            m_chkboxGISTAutomaticImageAcquistionIsActive.Size = new System.Drawing.Size(240, 24);
            m_chkboxGISTAutomaticImageAcquistionIsActive.Visible = true;
            // Each row is stacked 7 px below the bottom of the previous one.
            m_chkboxGISTAutomaticImageAcquistionIsActive.Location = new Point(10, m_chkboxGISTCopyPumpSettings.Bottom + 7);
            m_chkboxGISTAutomaticImageAcquistionIsActive.CheckedChanged += new System.EventHandler(this.chkboxGISTAutomaticImageAcquistionIsActive_CheckedChanged);


            // iY is the top of the "Start at" row; labels in this row get +2 so their text lines
            // up with the text box.
            int iY = m_chkboxGISTAutomaticImageAcquistionIsActive.Bottom + 7;

            m_lblGISTAutomaticImageAcquisition1 = new LMSLabel();
            m_lblGISTAutomaticImageAcquisition1.Text = "Start at";
            m_lblGISTAutomaticImageAcquisition1.Size = new System.Drawing.Size(45, 24);
            m_lblGISTAutomaticImageAcquisition1.Location = new Point(40, iY + 2);
            m_lblGISTAutomaticImageAcquisition1.Enabled = false;


            m_tbGISTAutomaticImageAcquisitionStartCorrelation = new RALVONOTextBox();
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.AutoSubmit = false;
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.BackColor = System.Drawing.Color.White;
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.Border = true;
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.BorderColorBottom = Color.FromArgb(127, REASON8, REASON8);
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.BorderColorTop = Color.FromArgb(35, 39, 46);
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.BorderStyle = BorderStyle.FixedSingle;
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.ColorSignalIfSubmitted = true;
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.Font = new System.Drawing.Font("Arial", 8f);
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.ForeColor = System.Drawing.Color.Black;
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.IsDoubleDigit = true;
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.IsIntDigit = false;
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.LMSContextMenu = null;
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.Name = "m_tbGISTAutomaticImageAcquisitionStartAtNoOfEvents";
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.SignalColor = Color.FromArgb(166, 68, 41);
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.SignalInterval = 100;
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.Size = new System.Drawing.Size(35, 24);
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.SubmitInterval = 2000;
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.SubmitTextOnLostFocus = true;
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.Location = new Point(m_lblGISTAutomaticImageAcquisition1.Right, iY);
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.TextAlign = HorizontalAlignment.Right;
            // The default "0.3" is assigned before the TextChanged handler is attached, so it is
            // not written to the server state at creation.
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.Text = "0.3";
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.Enabled = false;

            // Later text changes parse the text and push it to the server state.
            m_tbGISTAutomaticImageAcquisitionStartCorrelation.TextChanged += new EventHandler(tbGISTAutomaticImageAcquisitionStartAtCorrelation_TextChanged);


            m_lblGISTAutomaticImageAcquisition2 = new LMSLabel();
            m_lblGISTAutomaticImageAcquisition2.Text = "frame correlation";
            m_lblGISTAutomaticImageAcquisition2.Size = new System.Drawing.Size(80, 24);
            m_lblGISTAutomaticImageAcquisition2.Location = new Point(m_tbGISTAutomaticImageAcquisitionStartCorrelation.Right + 7, iY + 2);
            m_lblGISTAutomaticImageAcquisition2.Enabled = false;


            // The second row starts 5 px below the first label: with that label at iY + 2 and 24
            // px high, iY1 = iY + 31.
            int iY1 = m_lblGISTAutomaticImageAcquisition1.Bottom + 5;

            m_lblGISTAutomaticImageAcquisition3 = new LMSLabel();
            m_lblGISTAutomaticImageAcquisition3.Text = "Stop at";
            m_lblGISTAutomaticImageAcquisition3.Size = new System.Drawing.Size(45, 24);
            m_lblGISTAutomaticImageAcquisition3.Location = new Point(m_lblGISTAutomaticImageAcquisition1.Left, iY1 + 2);
            m_lblGISTAutomaticImageAcquisition3.Enabled = false;

            m_tbGISTAutomaticImageAcquisitionStopAtFrame = new RALVONOTextBox();
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.AutoSubmit = false;
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.BackColor = System.Drawing.Color.White;
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.Border = true;
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.BorderColorBottom = Color.FromArgb(127, REASON8, REASON8);
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.BorderColorTop = Color.FromArgb(35, 39, 46);
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.BorderStyle = BorderStyle.FixedSingle;
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.ColorSignalIfSubmitted = true;
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.Font = new System.Drawing.Font("Arial", 8f);
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.ForeColor = System.Drawing.Color.Black;
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.IsDoubleDigit = false;
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.IsIntDigit = true;
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.LMSContextMenu = null;
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.Name = "m_tbGISTAutomaticImageAcquisitionStopAtFrame";
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.SignalColor = Color.FromArgb(166, 68, 41);
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.SignalInterval = 100;
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.Size = new System.Drawing.Size(60, 24);
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.SubmitInterval = 2000;
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.SubmitTextOnLostFocus = true;
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.Location = new Point(m_lblGISTAutomaticImageAcquisition3.Right, iY1);
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.TextAlign = HorizontalAlignment.Right;
            // Like the correlation default, "100000" is set before the handler is attached and is
            // not sent to the server here.
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.Text = "100000";
            m_tbGISTAutomaticImageAcquisitionStopAtFrame.Enabled = false;

            m_tbGISTAutomaticImageAcquisitionStopAtFrame.TextChanged += new EventHandler(tbGISTAutomaticImageAcquisitionStopAtFrame_TextChanged);

            m_lblGISTAutomaticImageAcquisition4 = new LMSLabel();
            m_lblGISTAutomaticImageAcquisition4.Text = "frames";
            m_lblGISTAutomaticImageAcquisition4.Size = new System.Drawing.Size(60, 24);
            m_lblGISTAutomaticImageAcquisition4.Location = new Point(m_tbGISTAutomaticImageAcquisitionStopAtFrame.Right + 7, iY1 + 2);
            m_lblGISTAutomaticImageAcquisition4.Enabled = false;

            // The panel holds all of these controls, so hiding the panel hides them too.
            m_BackpanelGISTAutomaticImageAcquistion.Controls.Add(m_chkboxGISTCopyPumpSettings);
            m_BackpanelGISTAutomaticImageAcquistion.Controls.Add(m_lblGISTAutomaticImageAcquisition4);
            m_BackpanelGISTAutomaticImageAcquistion.Controls.Add(m_lblGISTAutomaticImageAcquisition3);
            m_BackpanelGISTAutomaticImageAcquistion.Controls.Add(m_tbGISTAutomaticImageAcquisitionStopAtFrame);
            m_BackpanelGISTAutomaticImageAcquistion.Controls.Add(m_lblGISTAutomaticImageAcquisition1);
            m_BackpanelGISTAutomaticImageAcquistion.Controls.Add(m_lblGISTAutomaticImageAcquisition2);
            m_BackpanelGISTAutomaticImageAcquistion.Controls.Add(m_tbGISTAutomaticImageAcquisitionStartCorrelation);
            m_BackpanelGISTAutomaticImageAcquistion.Controls.Add(m_chkboxGISTAutomaticImageAcquistionIsActive);

            SingleWFChannelControl singleWFChannelControlGISTPumpChannel = new SingleWFChannelControl();
            singleWFChannelControlGISTPumpChannel.Name = "GIST_Pump_Channel";
            singleWFChannelControlGISTPumpChannel.TextLeft = "Pump";
            singleWFChannelControlGISTPumpChannel.Size = new Size(300, 38);
            singleWFChannelControlGISTPumpChannel.Selected = false;
            singleWFChannelControlGISTPumpChannel.Visible = false;
            // The entry image is loaded from the resource library by key.
            singleWFChannelControlGISTPumpChannel.Image = ResObj.Instance.GetBitmap("ID_BITMAP_GIST_PumpChannel");
            singleWFChannelControlGISTPumpChannel.Click += new System.EventHandler(this.GISTSpecialChannelControl_Click);
            // The Tag carries the step that GISTSpecialChannelControl_Click activates for this
            // entry.
            singleWFChannelControlGISTPumpChannel.Tag = EGIST_Step.PumpChannelSelection;


            LMSPictureBox lmsPictureBoxPumpChannel = new LMSPictureBox();
            lmsPictureBoxPumpChannel.BackColor = Color.Black;
            lmsPictureBoxPumpChannel.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            lmsPictureBoxPumpChannel.Location = new Point(0, 4);
            lmsPictureBoxPumpChannel.Size = new Size(60, 15);
            lmsPictureBoxPumpChannel.SizeMode = PictureBoxSizeMode.StretchImage;

            LMSButton lmsbuttonPumpChannel = new LMSButton();
            lmsbuttonPumpChannel.Name = "LutButton1";
            lmsbuttonPumpChannel.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            lmsbuttonPumpChannel.FixAlignment = true;
            lmsbuttonPumpChannel.FixButtonSize = ButtonSize.S_15x13;
            lmsbuttonPumpChannel.Image = ResObj.Instance.GetBitmap("ID_ICON_SELECT_COLOR_15x15");
            // Both LUT buttons share one click handler and are told apart by their Tag, which
            // holds the same step as their entry.
            lmsbuttonPumpChannel.Click += new System.EventHandler(this.m_ButtonGISTChannelLUTSelection_Click);
            lmsbuttonPumpChannel.Visible = true;
            lmsbuttonPumpChannel.Location = new Point(lmsPictureBoxPumpChannel.Right + 5, 0);
            lmsbuttonPumpChannel.Tag = EGIST_Step.PumpChannelSelection;

            TransparentBackgroundPanel litePanel1 = new TransparentBackgroundPanel();
            litePanel1.Size = new Size(90, 24);
            litePanel1.Controls.Add(lmsPictureBoxPumpChannel);
            litePanel1.Controls.Add(lmsbuttonPumpChannel);
            // Right-aligns the LUT panel inside the entry: the entry is 300 px wide at x = 0, so
            // the panel goes to x = 300 - 90 - 5 = 205.
            litePanel1.Location = new Point(singleWFChannelControlGISTPumpChannel.Right - litePanel1.Width - 5, 8);
            litePanel1.BackColor = Color.Transparent;

            // The entry is given references to its LUT button and picture box.
            singleWFChannelControlGISTPumpChannel.LUTButton = lmsbuttonPumpChannel;
            singleWFChannelControlGISTPumpChannel.LUTPictureBox = lmsPictureBoxPumpChannel;
            singleWFChannelControlGISTPumpChannel.Controls.Add(litePanel1);
            // The entry is added directly to this control, not to the channel toolbar;
            // ShowGISTExtensions sets its position.
            this.Controls.Add(singleWFChannelControlGISTPumpChannel);
            // The pump entry becomes index 0, which GetGISTSpecialChannelIndexByChannelType and
            // relocation rely on.
            m_GISTSpecialChannelList.Add(singleWFChannelControlGISTPumpChannel);

            // Aquire Channel
            SingleWFChannelControl singleWFChannelControlGISTAcquireChannel = new SingleWFChannelControl();
            singleWFChannelControlGISTAcquireChannel.Name = "GIST_Acquire_Channel";
            singleWFChannelControlGISTAcquireChannel.TextLeft = "Acquire";
            singleWFChannelControlGISTAcquireChannel.Size = new Size(300, 38);
            singleWFChannelControlGISTAcquireChannel.Selected = false;
            singleWFChannelControlGISTAcquireChannel.Visible = false;
            singleWFChannelControlGISTAcquireChannel.Image = ResObj.Instance.GetBitmap("ID_BITMAP_GIST_AcquireChannel");
            singleWFChannelControlGISTAcquireChannel.Click += new System.EventHandler(this.GISTSpecialChannelControl_Click);
            // The Tag ties the acquire entry to the image acquisition step.
            singleWFChannelControlGISTAcquireChannel.Tag = EGIST_Step.ImageAcquisition;


            LMSPictureBox lmsPictureBoxAcquireChannel = new LMSPictureBox();
            lmsPictureBoxAcquireChannel.BackColor = Color.Black;
            lmsPictureBoxAcquireChannel.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            lmsPictureBoxAcquireChannel.Location = new Point(0, 4);
            lmsPictureBoxAcquireChannel.Size = new Size(60, 15);
            lmsPictureBoxAcquireChannel.SizeMode = PictureBoxSizeMode.StretchImage;

            LMSButton lmsbuttonAcquireChannel = new LMSButton();
            lmsbuttonAcquireChannel.Name = "LutButton2";
            lmsbuttonAcquireChannel.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            lmsbuttonAcquireChannel.FixAlignment = true;
            lmsbuttonAcquireChannel.FixButtonSize = ButtonSize.S_15x13;
            lmsbuttonAcquireChannel.Image = ResObj.Instance.GetBitmap("ID_ICON_SELECT_COLOR_15x15");
            lmsbuttonAcquireChannel.Click += new System.EventHandler(this.m_ButtonGISTChannelLUTSelection_Click);
            lmsbuttonAcquireChannel.Visible = true;
            lmsbuttonAcquireChannel.Location = new Point(lmsPictureBoxAcquireChannel.Right + 5, 0);
            lmsbuttonAcquireChannel.Tag = EGIST_Step.ImageAcquisition;

            TransparentBackgroundPanel litePanel2 = new TransparentBackgroundPanel();
            litePanel2.Size = new Size(90, 24);
            litePanel2.Controls.Add(lmsPictureBoxAcquireChannel);
            litePanel2.Controls.Add(lmsbuttonAcquireChannel);
            // Same right-aligned placement as the pump entry's LUT panel.
            litePanel2.Location = new Point(singleWFChannelControlGISTAcquireChannel.Right - litePanel2.Width - 5, 8);
            litePanel2.BackColor = Color.Transparent;

            singleWFChannelControlGISTAcquireChannel.LUTButton = lmsbuttonAcquireChannel;
            singleWFChannelControlGISTAcquireChannel.LUTPictureBox = lmsPictureBoxAcquireChannel;
            singleWFChannelControlGISTAcquireChannel.Controls.Add(litePanel2);


            this.Controls.Add(singleWFChannelControlGISTAcquireChannel);
            // The Advanced panel is added to this control, not to an entry, so relocation can
            // place it between the two entries.
            this.Controls.Add(m_BackpanelGISTAutomaticImageAcquistion);
            // The acquire entry becomes index 1.
            m_GISTSpecialChannelList.Add(singleWFChannelControlGISTAcquireChannel);

            // Only the two entries and the auto-acquire checkbox are registered; the copy-pump
            // checkbox and the two text boxes are not.
            m_GISTChannelScanDependentEnabler = new ScanDependentEnabler();
            m_GISTChannelScanDependentEnabler.Add(singleWFChannelControlGISTPumpChannel);
            m_GISTChannelScanDependentEnabler.Add(singleWFChannelControlGISTAcquireChannel);
            m_GISTChannelScanDependentEnabler.Add(m_chkboxGISTAutomaticImageAcquistionIsActive);
            m_GISTChannelScanDependentEnabler.Continuous = false;
        }


        /// <summary>
        /// Maps a step to its position in m_GISTSpecialChannelList; this must match the order in
        /// which CreateGISTSpecialChannelControls adds the entries. Any other step gives -1.
        /// </summary>
        private int GetGISTSpecialChannelIndexByChannelType(EGIST_Step eGISTStep)
        {
            switch (eGISTStep)
            {
                case EGIST_Step.PumpChannelSelection:
                    return 0;

                case EGIST_Step.ImageAcquisition:
                    return 1;

                default:
                    return -1;
            }
        }
        /// <summary>
        /// Checks an index against the list's current count. The -1 from the lookup above fails,
        /// and every index fails while the list is still empty before creation.
        /// </summary>
        private bool IsGISTSpecialChannelIndexValid(int nSpecialGISTChannelIndex)
        {
            if (nSpecialGISTChannelIndex >= 0 && nSpecialGISTChannelIndex < m_GISTSpecialChannelList.Count)
            {
                return true;
            }
            return false;
        }
    }
}
