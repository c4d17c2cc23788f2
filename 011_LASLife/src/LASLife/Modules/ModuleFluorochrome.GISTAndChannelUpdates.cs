/*
 * Keeps the fluorochrome module's GIST, online shading correction, autofocus LED, TIRF laser and
 * channel toolbar controls in step with the hardware server state tree reached through
 * ServerStateNode_Root.Instance. Many methods read server nodes and push the values into labels,
 * check boxes, combo boxes and LUT picture boxes. A few handlers work the other way: they write a
 * chosen LUT name or a loaded dye setting back to the server and then call m_Observer.Update.
 * UpdateTIRFLaserScanDependentEnabler and EnableOnlineShadingCorrectionControls refresh the cached
 * m_eCurrentATLMode, and the first also refreshes m_eCurrentGISTStep; the GIST methods branch on
 * both, so those methods should run first for current results. InitChannelToolBar builds one
 * toolbar button and one name control per active channel, then sizes and aligns them through the
 * channel toolbar helpers.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using SoftwarePatterns;
using VelmeTro;
using VelmeTro.GUI;
using GUISubject;
using ResLibrary;
using BRABETIX;
using CommonDataStructures.LUTs;
using HWServerConnection;
using LASLife;
using LASLife.Forms;

namespace LASLife.Modules
{
    /// <summary>
    /// Module fluorochrome definies
    /// all channels that are active inside the scanner
    /// </summary>
    public partial class ModuleFluorochrome : System.Windows.Forms.Control
    {
        /// <summary>
        /// Gives the GIST control for eGISTStep the LUT of the active camera channel and marks it
        /// as the selected control. Nothing happens when the step has no valid GIST control or the
        /// active channel is not active.
        /// </summary>
        private void UpdateGISTChannelControl(BRABETIX.EGIST_Step eGISTStep)
        {
            // update all gist channel controls

            int iChannelID = GetGISTSpecialChannelIndexByChannelType(eGISTStep);

            if (IsGISTSpecialChannelIndexValid(iChannelID))
            {
                int iActiveChannelIndex = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
                HWServerConnection.ServerStateNode_CameraChannel channel = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList[iActiveChannelIndex] as HWServerConnection.ServerStateNode_CameraChannel;

                if (channel.IsActive.Value)
                {
                    // The first LUT setting of the image currently shown in the viewer is locked;
                    // an image with no LUT settings is left alone.
                    int iImageID_ = (int)LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get();
                    CommonDataStructures.LUTs.LUTSetting[] luts = CommonDataStructures.LUTs.LUTRepository.Instance.GetLUTSettings(iImageID_);
                    if (luts.Length > 0)
                    {
                        luts[0].Lock = true;
                    }
                    // The LUT name is derived from the channel number, not from the GIST control,
                    // so the control's stored LUT is overwritten with the channel's LUT.
                    string sLUT = this.GetLUTName(channel.Channel.Value);

                    this.UpdateGISTChannelLUTSet(eGISTStep, sLUT);
                        
                    // Each GIST control carries its EGIST_Step in Tag. Controls whose Tag matches
                    // are selected and all others are deselected, so with one control per step
                    // only one stays selected.
                    foreach (SingleWFChannelControl singlewfcontrol in m_GISTSpecialChannelList)
                    {
                        if ((BRABETIX.EGIST_Step)singlewfcontrol.Tag == eGISTStep)
                        {
                            singlewfcontrol.Selected = true;
                        }
                        else
                        {
                            singlewfcontrol.Selected = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the dye name on the specimen label only when the GIST extensions are shown. An
        /// empty name or "None" always falls back to the localized specimen text, whatever the
        /// extension flag is.
        /// </summary>
        private void ShowGISTDyeText(string sDyeName)
        {
            string sSpecimen = ResObj.Instance.GetString("ID_ModuleFluorochromeWF_Specimen");
            if (sDyeName == "" || sDyeName == "None")
            {   
                m_LabelSpecimen.Text = sSpecimen;
                return;
            }
            if (m_bGISTShowExtensions)
            {   
                m_LabelSpecimen.Text = sDyeName;
                return;
            }
            else
            {
                m_LabelSpecimen.Text = sSpecimen;
            }
        }

        /// <summary>
        /// Reads the dye name of the channel at index 0 and passes it through ShowGISTDyeText.
        /// </summary>
        private void UpdateGISTDye()
        {
            HWServerConnection.ServerStateNode_CameraChannel channel = GetChannelFromIndex(0);
            this.ShowGISTDyeText(channel.DyeName.Value);
        }

        /// <summary>
        /// Lets the user pick a new LUT for the GIST control of eGISTStep in a modal dialog that
        /// opens on the control's current LUT. Cancel changes nothing; OK stores the name in the
        /// control first, then on the server.
        /// </summary>
        private void SetNewGISTChannelLUT(BRABETIX.EGIST_Step eGISTStep)
        {
            int iChannelID = GetGISTSpecialChannelIndexByChannelType(eGISTStep);

            if (IsGISTSpecialChannelIndexValid(iChannelID))
            {
                HWServerConnection.ServerStateNode_CameraChannel channel = GetChannelFromIndex(0);
                if (channel != null)
                {
                    LASLife.Forms.FormLUTSelection formLUTSelect = new LASLife.Forms.FormLUTSelection(channel.Channel.Value);
                    formLUTSelect.SelectedLUT = m_GISTSpecialChannelList[iChannelID].sLUTName;
                    DialogResult eDialogResult = formLUTSelect.ShowDialog();
                    if (eDialogResult == DialogResult.OK)
                    {
                        this.UpdateGISTChannelLUTSet(eGISTStep, formLUTSelect.SelectedLUT);

                        // Reading sLUTName back here gives the name UpdateGISTChannelLUTSet just
                        // stored, which is the dialog's selection. Every server LUT entry whose
                        // channel number matches that of channel 0 receives it, with one
                        // m_Observer.Update per matching entry. If no entry matches, the control
                        // shows the new LUT but the server keeps the old one.
                        foreach (HWServerConnection.ServerStateNode_LUT_Entry lutEntry in HWServerConnection.ServerStateNode_Root.Instance.Acquire.LUT)
                        {
                            if ((int)lutEntry.Channel.Get() == channel.Channel.Value)
                            {
                                lutEntry.LUTName.Set(m_GISTSpecialChannelList[iChannelID].sLUTName);
                                this.m_Observer.Update();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores sLUTName in the GIST control for eGISTStep and redraws its LUT bitmap at the
        /// picture box size. The name is stored even when it is empty or the control has no picture
        /// box, but the image is then left as it was, so the stored name and the picture can
        /// differ.
        /// </summary>
        private void UpdateGISTChannelLUTSet(BRABETIX.EGIST_Step eGISTStep, string sLUTName)
        {
            int iChannelID = GetGISTSpecialChannelIndexByChannelType(eGISTStep);
            if (IsGISTSpecialChannelIndexValid(iChannelID))
            {
                m_GISTSpecialChannelList[iChannelID].sLUTName = sLUTName;

                if (m_GISTSpecialChannelList[iChannelID].LUTPictureBox != null && sLUTName != "")
                {
                    LUT lut = LUTRepository.Instance.GetLUT(sLUTName);
                    m_GISTSpecialChannelList[iChannelID].LUTPictureBox.Image = lut.GetBitmap(m_GISTSpecialChannelList[iChannelID].LUTPictureBox.Size, false);
                }
            }
        }

        /// <summary>
        /// Redraws the LUT pictures of the backpumping and acquire GIST controls according to
        /// m_eCurrentGISTStep. With bSyncChannelUpdate, the current step's LUT is drawn into the
        /// other step's picture box and observers are updated, so both steps show the same colours.
        /// Without it, the current step's control only redraws its own LUT. For any other step
        /// nothing is drawn.
        /// </summary>
        private void SyncGISTChannelControlLUT(bool bSyncChannelUpdate)
        {
            int iBackPumpChannelID = GetGISTSpecialChannelIndexByChannelType(BRABETIX.EGIST_Step.GIST_BACKPUMPING);
            int iAcquireChannelID = GetGISTSpecialChannelIndexByChannelType(BRABETIX.EGIST_Step.GIST_ACQUIRE);

            string sLUTName = "";

            if (bSyncChannelUpdate)
            {
                // Example: with the step at GIST_BACKPUMPING and a synced update, the backpumping
                // control's LUT appears in the acquire control's picture box, while the acquire
                // control's own sLUTName stays unchanged.
                if (this.m_eCurrentGISTStep == BRABETIX.EGIST_Step.GIST_BACKPUMPING)
                {   
                    sLUTName = m_GISTSpecialChannelList[iBackPumpChannelID].sLUTName;

                    if (sLUTName != "")
                    {
                        LUT lut = LUTRepository.Instance.GetLUT(sLUTName);
                        m_GISTSpecialChannelList[iAcquireChannelID].LUTPictureBox.Image = lut.GetBitmap(m_GISTSpecialChannelList[iAcquireChannelID].LUTPictureBox.Size, false);
                    }
                }
                else if (this.m_eCurrentGISTStep == BRABETIX.EGIST_Step.GIST_ACQUIRE)
                {
                    sLUTName = m_GISTSpecialChannelList[iAcquireChannelID].sLUTName;

                    if (sLUTName != "")
                    {
                        LUT lut = LUTRepository.Instance.GetLUT(sLUTName);
                        m_GISTSpecialChannelList[iBackPumpChannelID].LUTPictureBox.Image = lut.GetBitmap(m_GISTSpecialChannelList[iBackPumpChannelID].LUTPictureBox.Size, false);
                    }
                }
                // Observers are updated on every synced call, even when nothing was redrawn
                // because the step matched neither case or the LUT name was empty.
                this.m_Observer.Update();
            }
            else
            {
                if (this.m_eCurrentGISTStep == BRABETIX.EGIST_Step.GIST_BACKPUMPING)
                {
                    sLUTName = m_GISTSpecialChannelList[iBackPumpChannelID].sLUTName;

                    if (sLUTName != "")
                    {
                        LUT lut = LUTRepository.Instance.GetLUT(sLUTName);
                        m_GISTSpecialChannelList[iBackPumpChannelID].LUTPictureBox.Image = lut.GetBitmap(m_GISTSpecialChannelList[iBackPumpChannelID].LUTPictureBox.Size, false);
                    }
                }
                else if (this.m_eCurrentGISTStep == BRABETIX.EGIST_Step.GIST_ACQUIRE)
                {
                    sLUTName = m_GISTSpecialChannelList[iAcquireChannelID].sLUTName;

                    if (sLUTName != "")
                    {
                        LUT lut = LUTRepository.Instance.GetLUT(sLUTName);
                        m_GISTSpecialChannelList[iAcquireChannelID].LUTPictureBox.Image = lut.GetBitmap(m_GISTSpecialChannelList[iAcquireChannelID].LUTPictureBox.Size, false);
                    }
                }
            }
        }


        /// <summary>
        /// Works only in GIST mode. It opens the dye picker at the mouse position and, when a file
        /// was chosen, loads that file and dye into channel 0 through a server command. Observers
        /// are updated only when the command reports success; Cancel, an empty file name or a
        /// failed command leaves everything as it was.
        /// </summary>
        private void m_LinkLabelGISTDye_Click(object sender, EventArgs e)
        {
            HWServerConnection.ServerStateNode_CameraChannel channel = GetChannelFromIndex(0);
            string sDyeName = (string)channel.FluoChromeName.Get();

            if (this.m_eCurrentATLMode == BRABETIX.EATLUIMode.GIST)
            {   
                LASLife.Forms.FormGISTDyePicker formGISTDyePicker = new LASLife.Forms.FormGISTDyePicker();
                // StartPosition must be Manual for the Location set just above to take effect.
                formGISTDyePicker.Location = System.Windows.Forms.Control.MousePosition;
                formGISTDyePicker.StartPosition = FormStartPosition.Manual;
                if (formGISTDyePicker.ShowDialog() == DialogResult.OK && formGISTDyePicker.FullFileName != "")
                {
                    HWServerConnection.CommandSettings_LoadGISTDyeSetting commandLoadGISTDyeSetting = new HWServerConnection.CommandSettings_LoadGISTDyeSetting();
                    commandLoadGISTDyeSetting.FileName = formGISTDyePicker.FullFileName;
                    commandLoadGISTDyeSetting.ChannelNumber = 0;
                    commandLoadGISTDyeSetting.DyeName = formGISTDyePicker.SelectedDye;
                    if (commandLoadGISTDyeSetting.Do())
                    {
                        m_Observer.Update();
                    }
                }
            }
        }

        /// <summary>
        /// The button's Tag holds the EGIST_Step whose LUT it changes, so one handler can serve the
        /// buttons of several steps.
        /// </summary>
        private void m_ButtonGISTChannelLUTSelection_Click(object sender, EventArgs e)
        {
            VelmeTro.GUI.LMSButton butLUT = (VelmeTro.GUI.LMSButton)sender;
            this.SetNewGISTChannelLUT((BRABETIX.EGIST_Step)butLUT.Tag);
        }

        /// <summary>
        /// Copies the automatic image acquisition flag and start correlation from the server into
        /// the GIST controls. The dependent controls are then enabled to match the flag, and the
        /// cached m_bGISTAutomaticImageAcquisitionIsActive is refreshed on the way. Nothing happens
        /// unless GIST is possible and its extensions are shown.
        /// </summary>
        private void UpdateGISTAutomaticImageAcquistionSettings()
        {
            if (m_bCanDoGIST && this.m_bGISTShowExtensions)
            {
                m_bGISTAutomaticImageAcquisitionIsActive = HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.AutomaticImageAcquisitionIsActive.Value;
                double dAutomaticImageAcquisitionStartAtFrameCorrelation = HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.AutomaticImageAcquisitionStartAtFrameCorrelation.Value;
                int iAutomaticImageAcquisitionStopAtFrame = HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.AutomaticImageAcquisitionStopAtFrame.Value;

                m_chkboxGISTAutomaticImageAcquistionIsActive.Checked = this.m_bGISTAutomaticImageAcquisitionIsActive;
                // The correlation is shown with the current culture's default formatting for a
                // double.
                m_tbGISTAutomaticImageAcquisitionStartCorrelation.Text = dAutomaticImageAcquisitionStartAtFrameCorrelation.ToString();

                this.EnableGISTAutomaticImageAcquisitionControls(m_bGISTAutomaticImageAcquisitionIsActive);
            }
        }

        /// <summary>
        /// The automatic acquisition check box can be used only when the server reports a non-zero
        /// acquire block ID: 0 disables it and 3 enables it. Unlike its neighbours, this check does
        /// not depend on the GIST flags.
        /// </summary>
        private void UpdateGISTenableAutomaticImageAcquisition()
        {
            uint uAcquireBlockId = HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.AcquireBlockID.Value;
            
            m_chkboxGISTAutomaticImageAcquistionIsActive.Enabled = !(uAcquireBlockId == 0);
        }

        /// <summary>
        /// Mirrors the server's copy-pump-settings flag into its check box when GIST is possible.
        /// Unlike the neighbouring methods, this does not also require the extensions to be shown.
        /// </summary>
        private void UpdateGISTCopyPumpSettings()
        {
            if (m_bCanDoGIST)
            {
                bool bCopyPumpSettings = HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CopyPumpSettingsIsActive.Value;
                m_chkboxGISTCopyPumpSettings.Checked = bCopyPumpSettings;
            }
        }

        /// <summary>
        /// While a scan runs in the acquire step, the stop frame follows the time stack repeat
        /// count. The value is both shown in the box and written back to the server's stop-at-frame
        /// node, so a repeat count of 50 shows "50" and sets the stop frame to 50. When idle or in
        /// any other step, the box and the node keep their values.
        /// </summary>
        private void UpdateGISTAutomaticImageAcquisitionStopAtFrame()
        {
            if (m_bCanDoGIST && this.m_bGISTShowExtensions)
            {
                BRABETIX.EScanState eScanState = (BRABETIX.EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value;
                
                if (eScanState != EScanState.eScanIdle && m_eCurrentGISTStep == BRABETIX.EGIST_Step.GIST_ACQUIRE)
                {
                    int iRepeatCount = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.RepeatCount.Value;
                    m_tbGISTAutomaticImageAcquisitionStopAtFrame.Text = iRepeatCount.ToString();
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.AutomaticImageAcquisitionStopAtFrame.Value = iRepeatCount;
                }
            }
        }

        /// <summary>
        /// Shows whether backpumping is enabled for the active channel and locks the laser settings
        /// panel while the server's automatic event control is on. The check box keeps its old
        /// state when the active index yields no channel, but the panel's enabled state is still
        /// refreshed.
        /// </summary>
        private void UpdateGISTBackpumpingSettings()
        {
            if (m_bCanDoGIST && this.m_bGISTShowExtensions)
            {
                int iActiveChannelIndex = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
                HWServerConnection.ServerStateNode_CameraChannel channel = GetChannelFromIndex(iActiveChannelIndex);
                if (channel != null)
                {
                    m_GISTBackpumpingCheckBoxEnable.Checked = (bool)channel.IsGISTBackpumpingEnabled.Get();
                }
                bool bAutoControl = HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.AutoEventControlIsActive.Value;

                this.m_GISTBackpumpingLaserSettingPanel.Enabled = !bAutoControl;
            }
        }

        /// <summary>
        /// Refreshes the cached ATL mode and GIST step, which other methods here read. It then
        /// keeps a TIRF laser ScanDependentEnabler only outside the GIST acquire and backpumping
        /// steps. In those two steps the enabler's control list is emptied, the enabler is disposed
        /// and the field is cleared. Otherwise one is created over m_ScanObservedLaserControls
        /// unless it already exists, so repeated calls in the same state change nothing.
        /// </summary>
        private void UpdateTIRFLaserScanDependentEnabler()
        {
            this.m_eCurrentATLMode = (BRABETIX.EATLUIMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
            this.m_eCurrentGISTStep = (BRABETIX.EGIST_Step)HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value;

            bool bAllowDisableOfTIRFControls = (this.m_eCurrentATLMode == BRABETIX.EATLUIMode.GIST &&
                                               (this.m_eCurrentGISTStep == BRABETIX.EGIST_Step.GIST_ACQUIRE || this.m_eCurrentGISTStep == BRABETIX.EGIST_Step.GIST_BACKPUMPING));
            
            if (bAllowDisableOfTIRFControls)
            {
                if (m_TIRFLaserScanDependentEnabler != null)
                {
                    m_TIRFLaserScanDependentEnabler.ControlList.Clear();
                    m_TIRFLaserScanDependentEnabler.Dispose();
                    m_TIRFLaserScanDependentEnabler = null;
                }
            }
            else if (m_TIRFLaserScanDependentEnabler == null)
            {
                m_TIRFLaserScanDependentEnabler = new ScanDependentEnabler( m_ScanObservedLaserControls);
                m_TIRFLaserScanDependentEnabler.Continuous = false;
            } 
        }

        /// <summary>
        /// Chooses the shading correction icon, label visibility and tool tips from the server's
        /// activation and definition states. Error, Predicted and Active share one case: a valid
        /// shading reference shows the active icon and any other definition state shows the error
        /// icon. NotActive shows its own icon whatever the definition state is, and any other
        /// activation state hides both the picture and the label.
        /// </summary>
        private void UpdateOnlineShadingCorrectionState()
        {
            if (m_bIsOnlineShadingCorrectionSupported)
            {
                BRABETIX.EOnlineShadingCorrectionActivationState eActivationState = (BRABETIX.EOnlineShadingCorrectionActivationState)HWServerConnection.ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentActivationState.Value;
                BRABETIX.EOnlineShadingCorrectionDefinitionState eDefinitionState = (BRABETIX.EOnlineShadingCorrectionDefinitionState)HWServerConnection.ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentDefinitionState.Value;
                
                switch (eActivationState)
                {
                    case EOnlineShadingCorrectionActivationState.Error:
                    case EOnlineShadingCorrectionActivationState.Predicted:
                    case EOnlineShadingCorrectionActivationState.Active:
                        if(eDefinitionState == EOnlineShadingCorrectionDefinitionState.Definition_Shading_Reference_Valid)
                        {
                            m_PictureBoxCameraShading.Image = ResObj.Instance.GetBitmap("ID_ICON_SHADINGCORRECTION_STATE_ACTIVE");
                            m_PictureBoxCameraShading.Visible = true;
                            m_LabelCameraShadingState.Visible = true;
                            m_tooltipOnlineShadingCorrection.SetToolTip(m_PictureBoxCameraShading, "Online Shading Correction - Active");
                            m_tooltipOnlineShadingCorrection.SetToolTip(m_LabelCameraShadingState, "Online Shading Correction - Active");
                        }
                        else
                        {
                            m_PictureBoxCameraShading.Image = ResObj.Instance.GetBitmap("ID_ICON_SHADINGCORRECTION_STATE_ERROR");                            
                            m_PictureBoxCameraShading.Visible = true;
                            m_LabelCameraShadingState.Visible = true;
                            m_tooltipOnlineShadingCorrection.SetToolTip(m_PictureBoxCameraShading, "Online Shading Correction - Shading Reference is not valid");
                            m_tooltipOnlineShadingCorrection.SetToolTip(m_LabelCameraShadingState, "Online Shading Correction - Shading Reference is not valid");
                        }
                        break;

                    case EOnlineShadingCorrectionActivationState.NotActive:
                        m_PictureBoxCameraShading.Image = ResObj.Instance.GetBitmap("ID_ICON_SHADINGCORRECTION_STATE_NOTACTIVE");
                        m_PictureBoxCameraShading.Visible = true;
                        m_LabelCameraShadingState.Visible = true;
                        m_tooltipOnlineShadingCorrection.SetToolTip(m_PictureBoxCameraShading, "Online Shading Correction - Not Active");
                        m_tooltipOnlineShadingCorrection.SetToolTip(m_LabelCameraShadingState, "Online Shading Correction - Not Active");
                        break;

                    default:
                        m_PictureBoxCameraShading.Visible = false;
                        m_LabelCameraShadingState.Visible = false;
                        return;
                }
            }
        }

        /// <summary>
        /// Replaces the shading correction indicator when light path settings have changed since
        /// the shading reference was defined. It does nothing when online shading correction is
        /// unsupported or the active channel index equals the transmitted light value. Changes are
        /// only looked for when notifications are enabled and the reference is valid; otherwise
        /// both change flags stay false and the plain state from UpdateOnlineShadingCorrectionState
        /// is shown.
        /// </summary>
        private void UpdateOnlineShadingCorrectionLightPathChangeState()
        {
            int iActiveChannelIndex = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
            bool bAnyActiveLPSettingChanged = false;
            bool bOnlineShadingCorrectionNotificationsEnabled = HWServerConnection.ServerStateNode_Root.Instance.Camera.IsOnlineShadingCorrectionNotificationsEnabled.Value;
            bool bExperimentLPChanged = false;
           
            BRABETIX.EOnlineShadingCorrectionDefinitionState eDefinitionState = (BRABETIX.EOnlineShadingCorrectionDefinitionState)HWServerConnection.ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentDefinitionState.Value;
            BRABETIX.EOnlineShadingCorrectionActivationState eActivationState = (BRABETIX.EOnlineShadingCorrectionActivationState)HWServerConnection.ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentActivationState.Value;
           
            if( m_bIsOnlineShadingCorrectionSupported)
            {
                if (iActiveChannelIndex != (int)BRABETIX.ETransmitted.TRANSMITTED_LIGHT)
                {
                    if (bOnlineShadingCorrectionNotificationsEnabled && eDefinitionState == EOnlineShadingCorrectionDefinitionState.Definition_Shading_Reference_Valid)
                    {
                        bExperimentLPChanged = HWServerConnection.ServerStateNode_Root.Instance.Camera.IsExperimentLightPathSettingChanged.Value;
                        int iX = (int)BRABETIX.ETransmitted.TRANSMITTED_PH2;
                        // A single active channel with LightPathSettingsChanged set is enough to
                        // flag a change; inactive channels are ignored.
                        foreach (HWServerConnection.ServerStateNode_CameraChannel channel in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList)
                        {
                            if (channel.IsActive.Value)
                            {
                                BRABETIX.EChannel echannel = (BRABETIX.EChannel)channel.Channel.Value;

                                if (channel.LightPathSettingsChanged.Value)
                                {
                                    bAnyActiveLPSettingChanged = true;
                                }

                            }
                        }
                    }

                    // A changed active channel or a changed experiment light path selects the
                    // light-path-changed icons. Active, Predicted and Error count as active here,
                    // as in UpdateOnlineShadingCorrectionState; every other state, NotActive
                    // included, gets the not-active variant.
                    if (bAnyActiveLPSettingChanged || bExperimentLPChanged)
                    {
                        if (eActivationState == EOnlineShadingCorrectionActivationState.Active ||
                            eActivationState == EOnlineShadingCorrectionActivationState.Predicted ||
                            eActivationState == EOnlineShadingCorrectionActivationState.Error)
                        {
                            m_PictureBoxCameraShading.Image = ResObj.Instance.GetBitmap("ID_ICON_SHADINGCORRECTION_STATE_ACTIVELPCHANGED");
                            m_PictureBoxCameraShading.Visible = true;
                            m_LabelCameraShadingState.Visible = true;
                            m_tooltipOnlineShadingCorrection.SetToolTip(m_PictureBoxCameraShading, "Online Shading Correction - Active, Shading Reference is valid but lightpath setting has changed");
                            m_tooltipOnlineShadingCorrection.SetToolTip(m_LabelCameraShadingState, "Online Shading Correction - Active, Shading Reference is valid but lightpath setting has changed");
                        }
                        else
                        {
                            m_PictureBoxCameraShading.Image = ResObj.Instance.GetBitmap("ID_ICON_SHADINGCORRECTION_STATE_NOTACTIVELPCHANGED");
                            m_PictureBoxCameraShading.Visible = true;
                            m_LabelCameraShadingState.Visible = true;
                            m_tooltipOnlineShadingCorrection.SetToolTip(m_PictureBoxCameraShading, "Online Shading Correction - Not Active, Shading Reference is valid but lightpath setting has changed");
                            m_tooltipOnlineShadingCorrection.SetToolTip(m_LabelCameraShadingState, "Online Shading Correction - Not Active, Shading Reference is valid but lightpath setting has changed");
                        }
                    }
                    else
                    {
                        this.UpdateOnlineShadingCorrectionState();
                    }
                }
            }
        }


        /// <summary>
        /// Makes the setup form's visibility follow m_bShowOnlineShadingCorrectionWizard. The
        /// form's settings are refreshed each time it goes from hidden to shown. A call that finds
        /// the form already in the wanted state does nothing.
        /// </summary>
        private void ShowOnlineShadingCorrectionWizard()
        {
            if (m_bShowOnlineShadingCorrectionWizard)
            {
                if (!m_formModuleShadingCorrectionSetup.Visible)
                {
                    m_formModuleShadingCorrectionSetup.Show();
                    m_formModuleShadingCorrectionSetup.UpdateSettings();
                }
            }
            else
            {
                if (m_formModuleShadingCorrectionSetup.Visible)
                {
                    m_formModuleShadingCorrectionSetup.Hide();
                }
            }
        }

        /// <summary>
        /// Whenever the form becomes hidden, the flag is cleared, so a later
        /// ShowOnlineShadingCorrectionWizard call does not show it again until the flag is set
        /// anew.
        /// </summary>
        private void m_formModuleShadingCorrectionSetup_VisibleChanged(object sender, EventArgs e)
        {
            if (!m_formModuleShadingCorrectionSetup.Visible)
            {
                m_bShowOnlineShadingCorrectionWizard = false;
            }
        }

        /// <summary>
        /// Enables the shading correction picture and label only when the camera can do online
        /// shading correction and the ATL mode is not GIST; the ATL mode is cached in
        /// m_eCurrentATLMode on the way. When these controls end up disabled and the wizard flag is
        /// set, the wizard is hidden by clearing the flag and calling
        /// ShowOnlineShadingCorrectionWizard.
        /// </summary>
        private void EnableOnlineShadingCorrectionControls()
        {
            bool bCanDoOnlineShadingCorrection = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoOnlineShadingCorrection.Value;
            m_eCurrentATLMode = (BRABETIX.EATLUIMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
            
            bool bOnlineShadingEnabled = bCanDoOnlineShadingCorrection == true && m_eCurrentATLMode != BRABETIX.EATLUIMode.GIST;
            m_PictureBoxCameraShading.Enabled = bOnlineShadingEnabled;
            m_LabelCameraShadingState.Enabled = bOnlineShadingEnabled;
            
            if (!bCanDoOnlineShadingCorrection || !bOnlineShadingEnabled)
            {
                if (m_bShowOnlineShadingCorrectionWizard)
                {
                    m_bShowOnlineShadingCorrectionWizard = false;
                    ShowOnlineShadingCorrectionWizard();
                }
            }
        }

        /// <summary>
        /// Colours the two adaptive focus LEDs of the status display by using each LED status read
        /// from the server as an index into the server's LED colour list. The list must hold at
        /// least 7 entries before any lookup is made; a shorter list leaves the displayed colours
        /// unchanged.
        /// </summary>
        private void UpdateLEDAutofocus()
        {
            if (m_bIsFocusStabilizerSupported)
            {
                BRABETIX.EAFCLEDStatus eNewLED1Status = (BRABETIX.EAFCLEDStatus)HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.StatusLED1.Value;
                BRABETIX.EAFCLEDStatus eNewLED2Status = (BRABETIX.EAFCLEDStatus)HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.StatusLED2.Value;

                System.Array LEDStatusColorList = (System.Array)HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.LEDStatusColorList.Get();
                if (LEDStatusColorList.Length >= 7)
                {
                    BRABETIX.EAFCLEDColor eNewLED1Color = (BRABETIX.EAFCLEDColor)LEDStatusColorList.GetValue((int)eNewLED1Status);
                    BRABETIX.EAFCLEDColor eNewLED2Color = (BRABETIX.EAFCLEDColor)LEDStatusColorList.GetValue((int)eNewLED2Status);

                    if (m_ModuleAdaptiveFocusControlStatusDisplay != null && m_bIsFocusStabilizerSupported)
                    {
                        m_ModuleAdaptiveFocusControlStatusDisplay.SetLEDColor(eNewLED1Color, eNewLED2Color);
                    }
                }
            }
        }

        /// <summary>
        /// Refills the TIRF laser combo box with the server's wavelength list as integer strings.
        /// It then selects the active channel's wavelength, or clears the selection when the list
        /// is empty.
        /// </summary>
        private void InitComboBoxLaserWaveLength()
        {
            m_ComboBoxTIRFLaser.Items.Clear();
            System.Array LaserWavelengthList = (System.Array)HWServerConnection.ServerStateNode_Root.Instance.Camera.TIRFLaserWavelengthList.Get();
            for (int i = 0; i < LaserWavelengthList.Length; i++)
            {
                // The items are strings, so UpdateWaveLength has to look up wavelengths by their
                // string form.
                m_ComboBoxTIRFLaser.Items.Add(((int)LaserWavelengthList.GetValue(i)).ToString());
            }
            if (m_ComboBoxTIRFLaser.Items.Count > 0)
            {
                this.UpdateWaveLength();
            }
            else
            {
                m_ComboBoxTIRFLaser.SelectedIndexWithoutEvent = -1;
            }
        }

        /// <summary>
        /// Rebuilds the channel toolbar with one numbered push button and one visible name control
        /// per active channel. When the GIST extensions are shown, the toolbar is left as it is and
        /// only the contrast method, filter cube and spin disk controls are refreshed. Any
        /// exception is traced and reported in a message box, leaving the toolbar in whatever state
        /// it had reached.
        /// </summary>
        protected void InitChannelToolBar()
        {
            try
            {
                if (!this.m_bGISTShowExtensions)
                {
                    // remove all buttons
                    int iCount = this.m_ToolBarChannels.Buttons.Count - 2;
                    // Removing index 1 again and again keeps the first and the last button. For
                    // example, 6 buttons give 4 removals and leave 2, and the new channel buttons
                    // are inserted between those two.
                    for (int i = 0; i < iCount; i++)
                    {
                        VelmeTro.SubControls.ToolBarBtn toolBarBtn = this.m_ToolBarChannels.Buttons[1];
                        this.m_ToolBarChannels.Buttons.RemoveAt(1);
                        toolBarBtn.Dispose();

                    }
                    // iCnt is the 1-based number of the next active channel. It becomes the
                    // button's text, Index, Tag and toolbar position, and iCnt - 1 picks the
                    // button's name control from m_BackGroundFluoNames.
                    int iCnt = 1;
                    int iActiveChannelIndex = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
                    // all active channels will be display in dropdownmenus
                    foreach (HWServerConnection.ServerStateNode_CameraChannel channel in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList)
                    {
                        if ((bool)channel.IsActive.Get())
                        {
                            // create new buttons in the channel toolbar
                            VelmeTro.SubControls.ToolBarBtn toolBarBtn = new VelmeTro.SubControls.ToolBarBtn();
                            toolBarBtn.Style = VelmeTro.SubControls.ToolBarBtnStyle.PushButton;
                            toolBarBtn.Text = ResObj.Instance.GetString("ID_ModuleFluorochromeWF_FCr") + "\n  " + iCnt.ToString();
                            toolBarBtn.Index = iCnt;
                            toolBarBtn.Tag = iCnt;
                            toolBarBtn.CheckState = false;

                            this.CreateContextMenu(toolBarBtn);

                            // The button is checked when its active-channel ordinal, counted from
                            // 0, equals ActiveChannelIndex; that channel's name then goes to
                            // m_LabelFluoName.
                            if (iActiveChannelIndex == (iCnt - 1))
                            {
                                toolBarBtn.CheckState = true;
                                this.m_LabelFluoName.Text = (string)channel.UserDefName.Get();
                            }
                            m_ToolBarChannels.Buttons.Insert(iCnt, toolBarBtn);

                            // Name control slots are taken in the order of the active channels, so
                            // the second active channel uses slot 1 even when it is the fifth
                            // entry of the channel list.
                            ModuleFluorochromeSelection fluoSelection = (ModuleFluorochromeSelection)m_BackGroundFluoNames.Controls[iCnt - 1];
                            fluoSelection.Visible = true;
                            // The handler is removed before it is added, so a slot that stays
                            // active raises fluo_LUTChanged only once per LUT change.
                            fluoSelection.LUTChanged -= new System.EventHandler(fluo_LUTChanged);
                            fluoSelection.LUTChanged += new System.EventHandler(fluo_LUTChanged);
                            fluoSelection.BackColor = VelmeTro.General.LMSColor.GrayWhite;
                            fluoSelection.RegisterObserver(channel);
                            fluoSelection.Size = new Size(250, 25);
                            fluoSelection.EChannel = (BRABETIX.EChannel)((int)channel.Channel.Value);

                            // ChannelNumber is the active-channel ordinal, which equals the
                            // button's Tag minus one.
                            fluoSelection.ChannelNumber = iCnt - 1;
                            iCnt++;
                        }
                        else
                        {
                            // An inactive channel hides the next free slot and clears its
                            // EChannel. If a later channel is active, it takes the same slot and
                            // shows it again.
                            ModuleFluorochromeSelection fluoSelection = (ModuleFluorochromeSelection)m_BackGroundFluoNames.Controls[iCnt - 1];
                            fluoSelection.Visible = false;
                            fluoSelection.EChannel = (BRABETIX.EChannel)0;
                        }
                    }
                    // m_Rows counts all buttons. iCnt ends one above the number of active
                    // channels, and the extra 1 accounts for the second kept button, so three
                    // active channels leave iCnt at 4 and give 5 rows.
                    this.m_Rows = iCnt + 1;
                    this.UpdatePlusMinusButtons();
                    this.SetPositionOfToolBar();
                    // update fluorochrom combo boxes
                    this.UpdateFluoNameComboBoxes();
                }
                // update contrast method
                this.UpdateContrastMethodControls();
                // update filter cube related combo boxes
                this.UpdateFilterCubeControls();
                // update spin disk selection
                this.UpdateSpinDiskControls();
                //   channelbar needs to be invalidated before updated otherwise all active buttons are not displayed 
                this.Invalidate();
                this.Update();
            }
            catch (Exception e)
            {
                DebugSystem.Trace(e.ToString());
                RALVONOMessageBox.Show("Can't initialize fluorochromes.");
            }
        }

        /// <summary>
        /// Fills the ASI filter combo box with the filter wheel's position names and selects the
        /// active channel's position. The panel is shown only when the server reports a filter
        /// wheel or DEBUGSHOWFILTERWHEELS is set. Failures are traced and reported in a message
        /// box.
        /// </summary>
        private void InitASIFilterWheel()
        {
            try
            {
                this.m_ComboBoxASIFilter.Items.Clear();
                bool bCanDoASIFilterWheel = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel.CanDoASIFilterWheel.Get() ||  DEBUGSHOWFILTERWHEELS;
                if (bCanDoASIFilterWheel)
                {
                    int iActiveChannelIndex = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
                    HWServerConnection.ServerStateNode_CameraChannel channel = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList[iActiveChannelIndex] as HWServerConnection.ServerStateNode_CameraChannel;
                    int iIDPos = (int)channel.ASIFilterWheelPos.Get();

                    // init filter wheel names
                    HWServerConnection.ServerStateNode_ASIFilterWheel filterWheel = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel;
                    // The selection stays -1 when the channel's position lies outside the name
                    // list, which leaves the combo box without a selection.
                    int iNewSelection = -1;
                    for (int i = 0; i < filterWheel.ASIFilterPosList.Count; i++)
                    {
                        HWServerConnection.ServerStateNode_ASIFilterPos filterPos = filterWheel.ASIFilterPosList[i] as HWServerConnection.ServerStateNode_ASIFilterPos;
                        string sName = (string)filterPos.Name.Get();
                        m_ComboBoxASIFilter.Items.Add(sName);
                        if (i == iIDPos)
                        {
                            iNewSelection = i;
                        }
                    }
                    m_ComboBoxASIFilter.SelectedIndex = iNewSelection;
                }
                m_BackGroundASIFilterPanel.Visible = bCanDoASIFilterWheel;
            }
            catch (Exception e)
            {
                DebugSystem.Trace(e.ToString());
                RALVONOMessageBox.Show("Can't initialize ASI filter wheel.");
            }
        }

        /// <summary>
        /// Selects the active channel's TIRF wavelength in the combo box by its string form, so 561
        /// selects the item "561". A wavelength missing from the list clears the selection, and a
        /// missing channel leaves the selection unchanged.
        /// </summary>
        private void UpdateWaveLength()
        {
            int iActiveChannelIndex = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
            HWServerConnection.ServerStateNode_CameraChannel channel = this.GetChannelFromIndex(iActiveChannelIndex);
            if (channel != null)
            {
                int iWaveLength = (int)channel.TIRFLaserWavelength.Get();
                if (m_ComboBoxTIRFLaser.Items.Contains(iWaveLength.ToString()))
                {
                    m_ComboBoxTIRFLaser.SelectedIndexWithoutEvent = m_ComboBoxTIRFLaser.Items.IndexOf(iWaveLength.ToString());
                }
                else
                {
                    m_ComboBoxTIRFLaser.SelectedIndexWithoutEvent = -1;
                }
            }
        }


        #region Channel toolbar helpers

        /// <summary>
        /// Minus is enabled while more than one channel is active, Plus while another channel can
        /// still be added: fewer active channels than the camera allows, and than the channel
        /// list holds.
        /// </summary>
        private void UpdatePlusMinusButtons()
        {
            // Example: with 2 active channels, 8 list entries and a camera maximum of 4, both
            // buttons are enabled; at 4 active channels Plus is disabled. A camera maximum of 0 or
            // less adds no limit beyond the list count.
            int nActiveChannels = GetActiveChannelCount();
            int nMaxChannels = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.Count;
            int nCameraMaxChannels = HWServerConnection.ServerStateNode_Root.Instance.Camera.MaxChannelCount.Value;
            if (nCameraMaxChannels > 0)
            {
                nMaxChannels = Math.Min(nMaxChannels, nCameraMaxChannels);
            }

            foreach (VelmeTro.SubControls.ToolBarBtn toolBarBtn in m_ToolBarChannels.Buttons)
            {
                // Buttons are told apart by Tag: the strings "Minus" and "Plus" mark these two,
                // while channel buttons carry their integer number.
                if (toolBarBtn.Tag.ToString() == "Minus")
                {
                    toolBarBtn.Enabled = nActiveChannels > 1;
                }
                else if (toolBarBtn.Tag.ToString() == "Plus")
                {
                    toolBarBtn.Enabled = nActiveChannels < nMaxChannels;
                }
            }
        }

        /// <summary>
        /// Disables Plus and Minus, or gives them back the state the channel count allows.
        /// </summary>
        private void EnablePlusMinusButtons(bool bEnable)
        {
            // Enabling recomputes the state instead of switching both buttons on, so Minus stays
            // off with one channel and Plus stays off at the limit.
            if (bEnable)
            {
                UpdatePlusMinusButtons();
                return;
            }

            foreach (VelmeTro.SubControls.ToolBarBtn toolBarBtn in m_ToolBarChannels.Buttons)
            {
                if (toolBarBtn.Tag.ToString() == "Minus" || toolBarBtn.Tag.ToString() == "Plus")
                {
                    toolBarBtn.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Sizes the one-column channel toolbar to m_Rows rows of 37 pixels, one row per button.
        /// </summary>
        private void SetPositionOfToolBar()
        {
            // Math.Max keeps at least one row while m_Rows is still 0; five rows give a toolbar of
            // 37 by 185 pixels.
            int nRows = Math.Max(m_Rows, 1);
            m_ToolBarChannels.Rows = nRows;
            m_ToolBarChannels.Columns = 1;
            m_ToolBarChannels.Size = new Size(37, nRows * 37);
        }

        /// <summary>
        /// Places each visible fluorochrome name control level with its channel button; the
        /// controls are in the order of the channel buttons, which start at button 1.
        /// </summary>
        private void UpdateFluoNameComboBoxes()
        {
            // Two buttons or fewer means no channel buttons lie between the two kept ones, so
            // there is nothing to align.
            int nButtons = m_ToolBarChannels.Buttons.Count;
            if (nButtons <= 2)
            {
                return;
            }

            Rectangle rcFirst = m_ToolBarChannels.GetRectOfButton(1);
            int nButton = 1;
            foreach (Control component in m_BackGroundFluoNames.Controls)
            {
                // Hidden slots are skipped without using up a button, and the last button is never
                // matched, so visible slots pair with buttons 1, 2 and so on, in order.
                if (component.Visible && nButton < nButtons - 1)
                {
                    Rectangle rcButton = m_ToolBarChannels.GetRectOfButton(nButton);
                    // Positions are measured from the first channel button, offset by 5 pixels,
                    // and centre each control on its button. With a button height of 37 and a
                    // control height of 25, (37 - 25) / 2 = 6, so the first control sits at y 11
                    // and the next, one 37-pixel button lower, at y 48.
                    component.Location = new Point(15, rcButton.Top - rcFirst.Top + 5 + (rcButton.Height - component.Height) / 2);
                    nButton++;
                }
            }
            m_BackGroundFluoNames.Invalidate();
        }

        /// <summary>
        /// Checks the toolbar button of the active channel, unchecks the others and shows the
        /// active channel's name in the compact layout.
        /// </summary>
        private void UpdateActiveChannelControl()
        {
            int iActiveChannelIndex = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;

            foreach (VelmeTro.SubControls.ToolBarBtn toolBarBtn in m_ToolBarChannels.Buttons)
            {
                if (toolBarBtn.Tag.ToString() != "Minus" && toolBarBtn.Tag.ToString() != "Plus")
                {
                    // A channel button's Tag is its 1-based number, so Tag 1 is checked when
                    // ActiveChannelIndex is 0.
                    toolBarBtn.CheckState = (Convert.ToInt32(toolBarBtn.Tag) - 1) == iActiveChannelIndex;
                }
            }

            HWServerConnection.ServerStateNode_CameraChannel channel = this.GetChannelFromIndex(iActiveChannelIndex);
            if (channel != null)
            {
                this.m_LabelFluoName.Text = channel.UserDefName.Value;
            }
            m_ToolBarChannels.Invalidate();
        }

        /// <summary>
        /// Publishes the LUTs of the active camera channels, in channel order, as the current LUT
        /// set, so the viewer shows a camera image in the colours chosen here.
        /// </summary>
        private void UpdateLUTSet()
        {
            System.Collections.ArrayList arLUTs = new System.Collections.ArrayList();

            foreach (Control component in m_BackGroundFluoNames.Controls)
            {
                ModuleFluorochromeSelection fluoSelection = component as ModuleFluorochromeSelection;
                // Hidden slots and slots without a LUT name are skipped, so the set can hold fewer
                // LUTs than there are name controls. The order of the set is the order of
                // m_BackGroundFluoNames.Controls.
                if (fluoSelection != null && fluoSelection.Visible && !string.IsNullOrEmpty(fluoSelection.LUTName))
                {
                    arLUTs.Add(LUTRepository.Instance.GetLUT(fluoSelection.LUTName));
                }
            }

            LUTRepositorySubjectNode.Instance.CurrentLUTSet.Set((LUT[])arLUTs.ToArray(typeof(LUT)));
            // Observers are notified only after the new set is stored, so they read the new LUTs.
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// A channel's LUT was changed in its name control: the camera LUT set follows.
        /// </summary>
        private void fluo_LUTChanged(object sender, EventArgs e)
        {
            // A LUT change rebuilds the LUT set only when the data source is the camera; the
            // module is redrawn in every case.
            EDataSource SourceType = (EDataSource)(UInt32)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
            if (SourceType == EDataSource.eDataSourceCamera)
            {
                UpdateLUTSet();
            }
            Invalidate();
        }

        /// <summary>
        /// Shows the spinning disc filter set and its use flag of the active channel. A channel
        /// whose contrast method uses the spinning disc shows the spinning disc box instead of the
        /// filter cube box, so the layout is redone.
        /// </summary>
        private void UpdateSDMethod()
        {
            int iActiveChannelIndex = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
            HWServerConnection.ServerStateNode_CameraChannel channel = this.GetChannelFromIndex(iActiveChannelIndex);
            if (channel != null)
            {
                bool bUseSpinDisk = channel.UseSpinDisk.Value;
                // The check box is written only when it differs from the channel's flag, and the
                // spin disk combo box is enabled exactly when the flag is set.
                if (m_CheckBoxUseSpinDisk.Checked != bUseSpinDisk)
                {
                    m_CheckBoxUseSpinDisk.Checked = bUseSpinDisk;
                }
                m_SpinDiskComboBox.Enabled = bUseSpinDisk;
            }
            // ResizeControls and Invalidate run even when the active index yields no channel.
            ResizeControls();
            Invalidate();
        }

        #endregion
    }
}
