/*
 * Keeps the camera configuration panel in step with the hardware server's state tree, and writes
 * the user's choices back into that tree. OnUpdateObserver is the one refresh path. For each
 * watched entry, it asks m_Observer whether the entry changed and then runs only the Init or
 * Update routine for the affected control group. The control event handlers write the chosen value
 * into the matching server node and then call m_Observer.Update. m_CurrentResolution is kept
 * across calls and compared on every pass, separately from the observer's change tracking.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using HWServerConnection;
using VelmeTro.GUI;
using BRABETIX;
using LASLife.GUI;

namespace LASLife.Configuration
{
    public partial class ConfigModuleCamera : ConfigBaseModule
    {
        #region observer function
        /// <summary>
        /// Each block tests its own entries in order and is independent of the others, so one pass
        /// can run several routines. Some routines can run more than once: InitSpeedAndPortList can
        /// be reached from the resolution, speed and port, camera state and m_CurrentResolution
        /// checks in the same pass.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            #region OnlineMaxProjection
            // A change to either the active flag or the capability flag rebuilds the online max
            // projection controls.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsOnlineMaxProjectionActive) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoOnlineMaxProjection))
                this.InitOnlineMaxProjection();
            #endregion

            #region Exposure

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.ExposureStartTimeIndex))
                this.UpdateExposureControl();

            #endregion

            #region DualLightMode

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.DualLightModeValue))
                UpdateDualLightModeControls();

            #endregion

            #region gamma
            // Changes to any of the Max/Min entries go through InitGammaControls. Changes to the
            // current Gamma, BlackValue or WhiteValue entries, handled below, only call
            // UpdateGammaControls.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.GammaMax) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.GammaMin) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.BlackValueMax) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.BlackValueMin) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.WhiteValueMax) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.WhiteValueMin))
                this.InitGammaControls();

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.Gamma) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.BlackValue) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.WhiteValue))
                this.UpdateGammaControls();
            #endregion

            #region resolution
            // A new resolution also refreshes the gamma controls and rebuilds the speed and port
            // list, not only the resolution controls.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.Resolution))
            {
                this.UpdateResolutionControls();
                this.UpdateGammaControls();
                this.InitSpeedAndPortList();
            }
            // A change in the list of offered resolutions rebuilds the resolution controls. A
            // change in the selected resolution is handled just above.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.ResolutionList))
                this.InitResolutionControls();
            #endregion
            #region colour

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoColour))
                this.InitColorModeControls();
            #endregion



            #region measure info

            // These entries come from m_ConfigSubject rather than the server tree, but the same
            // observer tracks them and they feed the current values display.
            if (m_Observer.HasEntryChanged(m_ConfigSubject.BinningString) ||
                m_Observer.HasEntryChanged(m_ConfigSubject.ImageSizeString) ||
                m_Observer.HasEntryChanged(m_ConfigSubject.ExposureTimeString))
                this.InitCurrentValues();
            #endregion

            #region view mirror
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.MirrorX) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.MirrorY))
                this.UpdateMirrorControls();
            #endregion
            #region temperature

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.TemperatureValue) ||
            m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.TemperatureSetValue))
                this.UpdateCameraTemperatureSettings();
            #endregion

            #region fan
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.FanControlValue))
                this.UpdateCameraFanSettings();
            #endregion
            #region speed and port
            // CurrentIndex and CountEntry are tested separately, so if both changed in one pass
            // the list is rebuilt twice.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.SpeedAndPortList.CurrentIndex))
                this.InitSpeedAndPortList();
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.SpeedAndPortList.CountEntry))
                this.InitSpeedAndPortList();
            #endregion

            #region vertical speed and voltage
            // A change to either the vertical speed list or the selected shift speed index
            // rebuilds the vertical clock speed controls. The voltage index has its own routine.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.VSpeedList))
                InitVerticalClockSpeedControls();

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.VShiftSpeedIndex))
                InitVerticalClockSpeedControls();
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.VClockVoltageIndex))
                InitVerticalClockVoltageControls();
            #endregion

            #region start or finish scan

            // Temperature polling is only managed when m_bCanDoTemperature is true. A continuous,
            // single or series scan starts m_tTemperatureStatus with interval nRequireTemperature.
            // Every other scan state stops it. If the timer is null, nothing happens in either
            // case.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState) && m_bCanDoTemperature == true)
            {
                EScanState state = (EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get();
                if (state == EScanState.eScanContinuous || state == EScanState.eScanSingle || state == EScanState.eScanSeries)
                {
                    if (m_tTemperatureStatus != null)
                    {
                        m_tTemperatureStatus.Interval = nRequireTemperature;
                        m_tTemperatureStatus.Start();
                    }
                }
                else if (m_tTemperatureStatus != null)
                {
                    m_tTemperatureStatus.Stop();
                }
            }
            #endregion
            #region fan
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.SwitchCooler))
            {
                // The Off button is set to the negation of the On button, so exactly one of the
                // pair ends up checked.
                this.m_RButtonCoolerOn.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.SwitchCooler.Get();
                this.m_RButtonCoolerOff.Checked = !this.m_RButtonCoolerOn.Checked;
            }

            #endregion

            #region camera switch

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.ActiveCameraIndex))
                this.m_ComboBoxCameraSwitch.SelectedIndex = HWServerConnection.ServerStateNode_Root.Instance.Camera.ActiveCameraIndex.Value;

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.IsColor))
                this.InitColorModeControls();

            #endregion

            #region gain callibration
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlROIX) ||
           m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlROIY) ||
           m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalContolGreyvalueMax) ||
           m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalContolGreyvalueThreshold) ||
           m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlDefinitionIsActive)||
           m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlEMGainStepSize)
            )
                UpdateGainCalibrationSettings();
            // Only a change to false, read after the change, finishes the gain calibration. A
            // change to true does nothing here.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalContolIsActive)
               && ((bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalContolIsActive.Get() == false))
                GainCalibrationFinish();

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep))
                InitGainCalibrationControls();

            // As with the calibration flag above, only a change of the prepare flag to false calls
            // the prepare finish routine, always with the argument 0.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlPrepareIsActive)
               && ((bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlPrepareIsActive.Get() == false))
                GainCalibrationPrepaeFinish(0);
            // The prepare result is read from the server and passed on as an int each time it
            // changes, whatever its value.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlPrepareResult))
                GainCalibrationPrepareResult((int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlPrepareResult.Get());
            #endregion

            #region camera state
            // Runs only when CameraState changed and now holds 2. In that case every control group
            // is rebuilt in the fixed order below.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.CameraState) && HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraState.Value == 2)
            {
                this.InitColorModeControls();
                this.InitResolutionControls();
                this.InitMountMagnificationControls();
                this.InitCameraMirrorImage();
                this.InitCurrentValues();

                this.InitSpeedAndPortList();
                // The speed list observer is registered right after the list has been rebuilt from
                // the current server data.
                RegisterSpeedListObserver();

                this.InitVerticalClockSpeedControls();
                this.InitVerticalClockVoltageControls();
                this.InitGammaControls();

                this.InitOnlineMaxProjection();

                // The existing temperature ticker is disposed before the temperature settings are
                // initialised again.
                this.DisposeTempTicker();
                this.InitCameraTemperatureSettings();
                this.InitCCDModeControls();

                this.InitFactoryDefaultControls();
                this.InitHotSpotCorrectionControls();
                this.InitDualLightModeControls();
                this.InitDescriptionControls();
                this.InitCameraFanSettings();
                this.InitTestControls();
                this.InitGainCalibrationControls();
                this.InitCoolerModeControls();
                this.InitEMGainCallibrtationControls();
                // Relocation and resizing come last, after every group has been initialised.
                this.RelocateTabControls();
                this.RelocateDescriptionControls();
                this.ResizeTabControl();
                // Writing 0 back into CameraState means the full rebuild does not repeat on later
                // passes unless the state is set to 2 again.
                HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraState.Value = 0;
            }

            #endregion

            #region acquisio state

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
            {
                // The camera switch panel stays usable only while the ATL mode is off. Any other
                // mode disables it.
                EATLUIMode eMode = (EATLUIMode)(int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
                if (eMode == EATLUIMode.eATLUIModeOff)
                    this.m_PanelCameraSwitch.Enabled = true;
                else
                    this.m_PanelCameraSwitch.Enabled = false;

                // When ATLMode holds 30, the gain calibration controls are rebuilt as well. For
                // any other value they are left as they are.
                bool bMode = 30 == HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value ? true : false;
                if (bMode)
                    InitGainCalibrationControls();


            }

            #endregion


            // Runs on every pass whether or not the observer saw a change. For example, if the
            // stored value is 1024 and the server reports 2048, the speed and port list is rebuilt
            // and 2048 is stored. On the next pass the values match and nothing happens.
            UInt32 resolution = (UInt32)HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.Resolution.Get();

            if (m_CurrentResolution != resolution)
            {
                this.InitSpeedAndPortList();
                m_CurrentResolution = resolution;
            }
            #region Camera Advanced Features
            // A change to either the capability flag or the active flag reinitialises the advanced
            // feature controls.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoCameraAdvancedFeatures) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.IsCameraAdvancedFeaturesActive))
                this.InitAdvancedCameraFeaturesControls();
            #endregion
        }
        #endregion

        #region control events
        private void m_RButtonColor_CheckedChanged(object sender, EventArgs e)
        {
            // The button's Checked state is written as is, so this handler pushes whichever value
            // the button has after each change.
            HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.IsColor.Set(m_RButtonColor.Checked);
            this.m_Observer.Update();
        }

        private void m_ComboBoxResolution_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo box position is used as an index into m_ResolutionList. Both must list the
            // resolutions in the same order.
            UInt32 uValue = (UInt32)m_ResolutionList.GetValue(m_ComboBoxResolution.SelectedIndex);
            HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.Resolution.Set(uValue);
            this.m_Observer.Update();
        }

        private void m_ComboBoxMountMag_SelectedIndexChanged(object sender, EventArgs e)
        {
            // As with resolution, the combo box position indexes m_MountList, and the entry is
            // cast to double before it is sent to the server.
            double dValue = (double)m_MountList[m_ComboBoxMountMag.SelectedIndex];

            HWServerConnection.ServerStateNode_Root.Instance.Camera.CMountMagnification.Set(dValue);
            this.m_Observer.Update();
        }

        private void m_ComboBoxSpeedAndPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo box position selects an entry in the server's list. The entry's own Index
            // value, not the combo box position, is then written to CurrentIndex, so the two
            // numbers may differ.
            ServerStateNode_SpeedAndPortEntry speedNode = (ServerStateNode_SpeedAndPortEntry)HWServerConnection.ServerStateNode_Root.Instance.Camera.SpeedAndPortList[m_ComboBoxSpeedAndPort.SelectedIndex];
            HWServerConnection.ServerStateNode_Root.Instance.Camera.SpeedAndPortList.CurrentIndex.Set((int)speedNode.Index.Get());
            this.m_Observer.Update();
        }
        #endregion
        /// <summary>
        /// Only forwards to the base implementation and adds no layout work of its own.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }
    }
}
