/*
 * Keeps the widefield camera panel in step with the shared Root.Instance state tree, and writes
 * the user's choices back into that tree. OnUpdateObserver asks m_Observer which watched entries
 * changed. When a range or list entry changed (Min/Max, lists, capabilities), it calls an Init…
 * routine. When a current value changed, it calls an Update… routine. One pass can fire many of
 * these, and some more than once. The binning combo and toolbar handlers Set state nodes and then
 * call m_Observer.Update(). The two SetExposureText overloads turn an exposure time in seconds
 * into text, switching to milliseconds below one second.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using ResLibrary;

using VelmeTro.GUI;

using HWServerConnection;
using SoftwarePatterns;
using CommonDataStructures;
using GUISubject;
using VelmeTro.SubControls;
using Root = HWServerConnection.ServerStateNode_Root;

namespace LASLife.Modules
{
	public partial class ModuleImageWF : LMSControlPanel
	{
        /// <summary>
        /// Each check below stands alone: one entry can trigger several blocks in the same pass.
        /// For example, a change of Format.IsColor runs InitColorControls and ResizeControls here,
        /// then UpdateMiniToolBar, InitRGBCameraControls and UpdateColorModeScanEnabler further
        /// down. When both Binning and BinningList changed, UpdateBinningControls runs before
        /// InitBinningControls, because that is the order of the checks.
        /// </summary>
        private void OnUpdateObserver(Object sender, System.EventArgs e)
        {
            // Binning

            if (m_Observer.HasEntryChanged(Root.Instance.Camera.Format.Binning))
                UpdateBinningControls();

            // A new binning list means the choices offered by the combo changed, so the controls
            // are rebuilt with Init rather than only refreshed.
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.Format.BinningList))
                InitBinningControls();
            // Color Mode

            if (m_Observer.HasEntryChanged(Root.Instance.Camera.Format.IsColor))
            {
                // Switching colour mode can change which controls exist, so the layout is
                // recomputed after the colour controls are rebuilt.
                InitColorControls();
                ResizeControls();
            }

            // Exposure

            if (m_Observer.HasEntryChanged(Root.Instance.Camera.ChannelList.IsSameExposureTimeForAllChannelsActive) ||
                m_Observer.HasEntryChanged(Root.Instance.Camera.ChannelList.SameExposureTime) ||
                m_Observer.HasEntryChanged(Root.Instance.Camera.ChannelList.SameExposureTimeIndex))
                UpdateExposureControls();

            // The exposure list itself changed, so the exposure controls are rebuilt; the three
            // entries checked just above only refresh the shown value.
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.ExposureTimeList))
                InitExposureControls();

            if (m_Observer.HasEntryChanged(Root.Instance.Camera.IsAutoExposure) ||
                m_Observer.HasEntryChanged(Root.Instance.Camera.CanDoAutoExposure))
                UpdateAutoExposureControls();

            // MaxBrightness

            if (m_Observer.HasEntryChanged(Root.Instance.Camera.Brightness))
                UpdateBrightnessControls();
            // A new brightness range needs a rebuild, while a change of Brightness alone only
            // refreshes the shown value.
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.BrightnessMax) ||
                m_Observer.HasEntryChanged(Root.Instance.Camera.BrightnessMin))
                InitBrightnessControls();

            // Gain

            if (m_Observer.HasEntryChanged(Root.Instance.Camera.GainValueMax) ||
               m_Observer.HasEntryChanged(Root.Instance.Camera.GainValueMin))
                InitGainControls();

            // EMGain
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.CanDoEMGainValue))
            {
                // The EM gain capability decides whether those controls take part in the layout.
                // Invalidate plus Control.Update forces the repaint to happen now, not when the
                // message loop gets to it.
                InitEMGainControls();
                ResizeControls();
                Invalidate();
                Update();
            }  
            // GIST
            if (m_Observer.HasEntryChanged(Root.Instance.Acquire.ATL.ATLMode))
            {
                // The GIST extension is shown only when ATLMode is 30 and the GIST step is 2 or 3.
                // For example, mode 30 with step 1 gives bIsGIST true but the extension stays
                // hidden.
                bool bIsGIST = (30 == Root.Instance.Acquire.ATL.ATLMode.Value); // egal in welchem Step
                bool bGISTExtensionActive = (bIsGIST && ((2 == Root.Instance.Acquire.GIST.CurrentGISTStep.Value) || (3 == Root.Instance.Acquire.GIST.CurrentGISTStep.Value)));

                ShowGISTExtension(bGISTExtensionActive);               

                // In GIST mode the histogram is hidden, and its toolbar button is unchecked so the
                // button does not stay pressed with no histogram shown.
                if (bIsGIST)
                {
                    HideHistogram();
                    btnHistogram.CheckState = false;
                }

                // Scan-dependent enabling is refreshed only when the panel supports GIST at all.
                if (m_bCanDoGIST)
                {
                    UpdateScanDependentEnabler();
                }
                ResizeControls();
            }

            // current GIST step
            if (m_Observer.HasEntryChanged(Root.Instance.Acquire.GIST.CurrentGISTStep))
            {
                // Same condition as in the ATLMode block, recomputed because the step can change
                // while the mode stays the same; both expressions must be kept identical.
                bool bGISTExtensionActive = (30 == Root.Instance.Acquire.ATL.ATLMode.Value) && ((2 == Root.Instance.Acquire.GIST.CurrentGISTStep.Value) || (3 == Root.Instance.Acquire.GIST.CurrentGISTStep.Value));

                ShowGISTExtension(bGISTExtensionActive);

                if (m_bCanDoGIST)
                {
                    UpdateScanDependentEnabler();
                }
            }

            // A new EM gain range rebuilds the EM gain controls, whatever CanDoEMGainValue is.
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.EMGainValueMax) ||
               m_Observer.HasEntryChanged(Root.Instance.Camera.EMGainValueMin))
                InitEMGainControls();

            // Color Satuation

            if (m_Observer.HasEntryChanged(Root.Instance.Camera.ColorSatValue))
                UpdateColorControls();

            if (m_Observer.HasEntryChanged(Root.Instance.Camera.ColorSatValueMax) ||
                m_Observer.HasEntryChanged(Root.Instance.Camera.ColorSatValueMin))
                InitColorControls();

            // Black Value

            if (m_Observer.HasEntryChanged(Root.Instance.Camera.Gamma) ||
               m_Observer.HasEntryChanged(Root.Instance.Camera.BlackValue) ||
               m_Observer.HasEntryChanged(Root.Instance.Camera.WhiteValue))
                UpdateGammaControls();

            if (m_Observer.HasEntryChanged(Root.Instance.Camera.GammaMax) ||
               m_Observer.HasEntryChanged(Root.Instance.Camera.GammaMin) ||
               m_Observer.HasEntryChanged(Root.Instance.Camera.BlackValueMax) ||
               m_Observer.HasEntryChanged(Root.Instance.Camera.BlackValueMin) ||
               m_Observer.HasEntryChanged(Root.Instance.Camera.WhiteValueMax) ||
               m_Observer.HasEntryChanged(Root.Instance.Camera.WhiteValueMin))
                InitGammaControls();


            // Intensity

            if (m_Observer.HasEntryChanged(Root.Instance.Camera.ChannelList.CanDoIntensity))
                InitIntensityControls();

            // The capability is read via Get and unboxed to bool, so the node must hold a boxed
            // bool or the cast throws; EM gain values are shown only when the camera reports EM
            // gain support.
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.EMGainValue))
            {
                bool bCanDoEMGainValue = (bool)Root.Instance.Camera.CanDoEMGainValue.Get();
                if (bCanDoEMGainValue)
                    UpdateEMGainControls();
            }

            // Gain, EM gain, intensity, exposure, fluorochrome, zoom and RGB gain controls all
            // show the selected channel's values, so changing the active channel refreshes every
            // one of them.
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.ChannelList.ActiveChannelIndex))
            {
                UpdateGainControls();
                UpdateEMGainControls();
                InitIntensityControls();
                UpdateExposureControls();
                InitFluorochromesControl();
                UpdateZoomControls();
                UpdateRGBCameraGainSettings();
                UpdateRGBCameraGainValues();
            }

            //ImageSize

            if (m_Observer.HasEntryChanged(Root.Instance.Camera.Format.ImageSizeX) ||
               m_Observer.HasEntryChanged(Root.Instance.Camera.Format.ImageSizeY))
                UpdateValues();

            // Both the camera format size and the acquisition image-size info feed UpdateValues;
            // if both changed, UpdateValues runs twice.
            if (m_Observer.HasEntryChanged(Root.Instance.Acquire.ImageSizeInfo.ImageSizeX) ||
                m_Observer.HasEntryChanged(Root.Instance.Acquire.ImageSizeInfo.ImageSizeY) ||
                m_Observer.HasEntryChanged(Root.Instance.Acquire.ImageSizeInfo.UnitImageSizeX) ||
                m_Observer.HasEntryChanged(Root.Instance.Acquire.ImageSizeInfo.UnitImageSizeY))
                UpdateValues();

            // Min / Max Intensity
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.ChannelList.IntensityMin) ||
                m_Observer.HasEntryChanged(Root.Instance.Camera.ChannelList.IntensityMax))
                InitIntensityControls();

            // Extended Intesnity

            if (m_Observer.HasEntryChanged(Root.Instance.Camera.ChannelList.CanDoFluoMode) ||
               m_Observer.HasEntryChanged(Root.Instance.Camera.ChannelList.CanDoFluoModeExtended))
                UpdateStateOfExtendedIntensity();

            // Resolution

            if (m_Observer.HasEntryChanged(Root.Instance.Camera.Format.Resolution))
                UpdateGammaControls();

            // Is Relative Focus Correction Possible
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.ChannelList.IsRelFocusCorrectionPossible) ||
                m_Observer.HasEntryChanged(Root.Instance.Camera.ChannelList.CanDoRelFocusCorrection))
                UpdateMiniToolBar();

            // Single Channel Scanning Mode can be supported -> RGB Controls
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.CanDoSynchronuosReadOut))
            {
                ResizeControls();
                UpdateOverlapControls();
            }

            // Overlap Mode can be used within XYZS-Scan-Module
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.CanDoOverlapMode))
            {
                // The capability is copied into the field before UpdateOverlapControls runs, so
                // that call follows the new value.
                m_bCanDoOverlapMode = (bool)Root.Instance.Camera.CanDoOverlapMode.Get();
                UpdateOverlapControls();
            }

            // Overlap Mode Active from Device / Mode  within XYZS-Scan-Module
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.OverlapModeActive))
            {
                // Same order as above: the field is updated first, then the overlap controls.
                m_bOverlapModeActive = (bool)Root.Instance.Camera.OverlapModeActive.Get();
                UpdateOverlapControls();
            }

            // Per-channel entries are checked on each inNode. The ZoomMin, ZoomMax, CanDoZoom,
            // ScanState and CCDnormalMode checks inside the loop do not depend on inNode, so they
            // run once per channel. With three channels and a ZoomMin change, InitZoomControls
            // runs three times; with an empty channel list they do not run at all.
            foreach (ServerStateNode_CameraChannel inNode in Root.Instance.Camera.ChannelList)
            {
                // Exposure

                if (m_Observer.HasEntryChanged(inNode.ExposureTimeIndex))
                    UpdateExposureControls();

                // Intensity

                if (m_Observer.HasEntryChanged(inNode.Intensity))
                    UpdateIntensityControls();

                // Intensity Mode

                if (m_Observer.HasEntryChanged(inNode.IntensityMode))
                    InitIntensityControls();

                // Userdefined Name /Fluorochrome

                if (m_Observer.HasEntryChanged(inNode.UserDefName))
                    InitFluorochromesControl();

                // Gain

                if (m_Observer.HasEntryChanged(inNode.GainValue))
                    UpdateGainControls();

                // Micromotor Zoom

                if (m_Observer.HasEntryChanged(inNode.MicMotorZoom))
                    UpdateZoomControls();

                if (m_Observer.HasEntryChanged(Root.Instance.Camera.ChannelList.ZoomMin))
                {
                    // The trackbar only holds ints, so the magnification is scaled by 1000 and
                    // truncated; for example, 0.75 becomes 750 and 1.2345 becomes 1234. Get must
                    // return a boxed double, or the unboxing cast throws.
                    m_TrackbarZoom.Minimum = (int)((double)Root.Instance.Camera.ChannelList.ZoomMin.Get() * 1000); //Minimum Magnification * 1000 für TrackerBar
                    InitZoomControls();
                }

                if (m_Observer.HasEntryChanged(Root.Instance.Camera.ChannelList.ZoomMax))
                {
                    m_TrackbarZoom.Maximum = (int)((double)Root.Instance.Camera.ChannelList.ZoomMax.Get() * 1000); //Maximum Magnification * 1000 für TrackerBar
                    InitZoomControls();
                }

                // Zoom Range can be checked in every channel
                if (m_Observer.HasEntryChanged(Root.Instance.Camera.ChannelList.CanDoZoom))
                {
                    // The zoom capability changes whether the zoom controls are laid out, so only
                    // a resize is needed.
                    ResizeControls();
                }

                // Scan State can be checked in every channel
                if (m_Observer.HasEntryChanged(Root.Instance.Acquire.ScanState))
                    PostExecuteWB();

                // When the camera supports CCD normal mode and it is on, the EM gain trackbar and
                // text box are disabled. Their scan-dependent enablers get the same flag as an
                // additional enable condition. If the camera lacks the mode, nothing here changes.
                if (m_Observer.HasEntryChanged(Root.Instance.Camera.CCDnormalMode))
                {
                    bool bCanDoCCDnormalMode = (bool)Root.Instance.Camera.CanDoCCDnormalMode.Get();
                    if (bCanDoCCDnormalMode)
                    {
                        bool bCCDnormalMode = (bool)Root.Instance.Camera.CCDnormalMode.Get();
                        m_TrackBarEMGain.Enabled = !bCCDnormalMode;
                        m_TextBoxEMGain.Enabled = !bCCDnormalMode;
                        m_TrackBarEMGainScanDependentEnabler.SetAdditionalEnableState(!bCCDnormalMode);
                        m_TextBoxEMGainScanDependentEnabler.SetAdditionalEnableState(!bCCDnormalMode);
                    }
                }

                // RGB Settings per Channel
                if (m_Observer.HasEntryChanged(inNode.ColorGainMode))
                    UpdateRGBCameraGainSettings();
                // A change in any of the R, G or B gains triggers the same refresh, so up to three
                // calls per channel can run in one pass.
                if (m_Observer.HasEntryChanged(inNode.ColorGainValueR))
                    UpdateRGBCameraGainValues();
                if (m_Observer.HasEntryChanged(inNode.ColorGainValueG))
                    UpdateRGBCameraGainValues();
                if (m_Observer.HasEntryChanged(inNode.ColorGainValueB))
                    UpdateRGBCameraGainValues();
            }

            //AFAlrinor
            //Expsoure
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ExposureTimeIndex))
                UpdateExposureControls();

            //Intensity
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.AutoFocusHSChannel.WFChannel.Intensity))
                UpdateIntensityControls();

            //Intensity Mode
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.AutoFocusHSChannel.WFChannel.IntensityMode))
                InitIntensityControls();

            // Userdefined Name /Fluorochrome
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.AutoFocusHSChannel.WFChannel.UserDefName))
                InitFluorochromesControl();

            // Gain
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.AutoFocusHSChannel.WFChannel.GainValue))
                UpdateGainControls();

            // Micromotor Zoom
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.AutoFocusHSChannel.WFChannel.MicMotorZoom))
                UpdateZoomControls();

            // RGB Settings per Channel
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ColorGainMode))
                UpdateRGBCameraGainSettings();
            // These checks repeat the per-channel ones for the WFChannel node of
            // AutoFocusHSChannel.
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ColorGainValueR))
                UpdateRGBCameraGainValues();
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ColorGainValueG))
                UpdateRGBCameraGainValues();
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ColorGainValueB))
                UpdateRGBCameraGainValues();

            // Set RGB-Controls visible/invisible
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.CanDoAutoWhiteBalance) ||
                m_Observer.HasEntryChanged(Root.Instance.Camera.CanDoColorGain))
                UpdateRGBCameraControls();

            // RGB-Mode needs to be checked in every channel
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.CanDoColour) ||
                m_Observer.HasEntryChanged(Root.Instance.Camera.Format.IsColor))
            {
                // Colour capability or colour format changes alter the mini toolbar and the RGB
                // controls, and re-evaluate when colour mode may be used during a scan.
                UpdateMiniToolBar();
                InitRGBCameraControls();
                UpdateColorModeScanEnabler();
            }

            // Updates after acquisition of data
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.CameraState) && (Root.Instance.Camera.CameraState.Value == 0))
            {
                // When CameraState changes to 0, every camera control is rebuilt from the server
                // state. The Init calls run before the Update calls, so the values are set against
                // fresh ranges and lists, and the layout is recomputed last.
                InitBinningControls();
                InitExposureControls();
                InitGainControls();
                InitEMGainControls();
                InitOverlapModeControls();
                UpdateBinningControls();
                UpdateExposureControls();
                UpdateGainControls();
                UpdateEMGainControls();
                UpdateOverlapControls();
                UpdateRGBCameraControls();
                UpdateRGBCameraGainSettings();
                UpdateRGBCameraGainValues();
                UpdateColorCaptureMode();
                ResizeControls();
            }

            // ColorCaptureMode
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.ColorCaptureMode))
            {
                // A new colour capture mode also changes the RGB gain settings, so both are
                // refreshed.
                UpdateColorCaptureMode();
                UpdateRGBCameraGainSettings();
            }

            // Online Shading Correction Supported
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.CanDoOnlineShadingCorrection))
            {
                // The gate is the panel's own m_bIsOnlineShadingCorrectionSupported field, not the
                // value of the changed entry.
                if (m_bIsOnlineShadingCorrectionSupported)
                {
                    UpdateOnlineShadingCorrectionControls();
                }
            }

            // Advanced Camera Features are active
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.IsCameraAdvancedFeaturesActive))
                UpdateAdvancedCameraFeaturesActiveState();

            // CameraAdvancedFeaturesUpdate only signals that the advanced feature data should be
            // reloaded; the active state is handled by the entry above.
            if (m_Observer.HasEntryChanged(Root.Instance.Camera.CameraAdvancedFeaturesUpdate))
                UpdateAdvancedCameraFeaturesData();
        }

        /// <summary>
        /// The combo's item indices must match the positions in m_BinningList, because the selected
        /// index is used directly as the array index. The chosen value is written to the server,
        /// and then m_Observer.Update() is called.
        /// </summary>
        private void m_ComboBoxBinning_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int nValue = (int)m_BinningList.GetValue(m_ComboBoxBinning.SelectedIndex);
            Root.Instance.Camera.Format.Binning.Set(nValue);
            m_Observer.Update();
        }

        private void m_ToolBar_ButtonClick(object sender, System.EventArgs e)
        {
            // The cast assumes the toolbar always raises ToolBarBtnClickEventArgs. Buttons are
            // told apart by their Tag, numbered as CreateToolBarButtons adds them: the tool bar
            // renumbers its buttons by position once the RFC button is removed.
            LMSToolBar.ToolBarBtnClickEventArgs smpEvent = (LMSToolBar.ToolBarBtnClickEventArgs)e;
            // The tag is mapped to its position in this array; for example, "Histogram" gives 2.
            // An unknown tag gives -1, so no branch runs.
            int nButton = Array.IndexOf(new object[] { "AutoExposure", "SameExposure", "Histogram", "RFC", "More", "RGB", "ShadingCorrection" }, smpEvent.Button.Tag);

            // Auto exposure and same exposure time exclude each other. Turning auto exposure on
            // first clears same exposure; turning it off leaves same exposure as it is.
            if (nButton == 0)	// AutoExposure
            {
                if (smpEvent.Button.CheckState)	 // switch sameExptime off
                    Root.Instance.Camera.ChannelList.IsSameExposureTimeForAllChannelsActive.Set(false);
                Root.Instance.Camera.IsAutoExposure.Set(smpEvent.Button.CheckState);
                m_Observer.Update();
                UpdateAutoExposureControls();
                UpdateExposureControls();
            }

            // The mirror case: turning same exposure on clears auto exposure. Both handlers then
            // refresh both control groups, because either flag can have changed.
            if (nButton == 1)   // Same Exposure
            {
                Root.Instance.Camera.ChannelList.IsSameExposureTimeForAllChannelsActive.Set(smpEvent.Button.CheckState);
                if (smpEvent.Button.CheckState) // switch AutoExposure off
                    Root.Instance.Camera.IsAutoExposure.Set(false);
                m_Observer.Update();
                UpdateAutoExposureControls();
                UpdateExposureControls();
            }

            // The histogram follows the button's checked state; unchecking hides it.
            if (nButton == 2)   // Histogram  
            {
                if (smpEvent.Button.CheckState)
                {
                    ShowHistogram(false);
                }
                else
                {
                    HideHistogram();
                }
            }

            if (nButton == 3)
            { // Shows correction dialog
                // The dialog opens only while the server reports that relative focus correction is
                // possible; otherwise the user gets a message box and no state changes.
                if (Root.Instance.Camera.ChannelList.IsRelFocusCorrectionPossible.Value)
                {
                    ShowRFCDialog(smpEvent.Button.CheckState);
                }
                else
                {
                    RALVONOMessageBox.Show("Switch to z-wide and deactivate sequencer board to apply relative focus correction.", Application.ProductName);
                }
            }

            if (nButton == 4)
            { // Shows camera tab
                // Opening the full camera tab is done by setting ConfigID on the GUI subject node,
                // not by calling the panel directly.
                GUISubjectNode.Instance.ConfigID.Set("Camera-Floating");
                m_Observer.Update();
            }

            if (nButton == 5)
            {   // Show or hide the color gain/white balance controls
                // The RGB controls' visibility is panel-local state; nothing is written to the
                // server.
                m_bShowRGBControls = smpEvent.Button.CheckState;
                UpdateRGBCameraControls();
            }

            if (nButton == 6)   // Online Shading Correction Reference Wizard Editor-Dialog
            {
                // The wizard is requested through the GUI subject node, and only when the panel
                // supports online shading correction.
                if (m_bIsOnlineShadingCorrectionSupported)
                {
                    GUISubjectNode.Instance.ShowOnlineShadingCorrectionReferenceWizard.Value = true;
                    m_Observer.Update();
                }
            }
        }

        // Should be used to set Exposure Time of the current selected channel
        private void SetExposureText(uint aValue)
        {
            // The index must lie inside m_ExposureTimeList; out of range, the text box and unit
            // label are left unchanged.
            if ((m_ExposureTimeList.GetLength(0) > aValue) && (aValue >= 0))
            {
                float fValue = (float)m_ExposureTimeList.GetValue((int)aValue);
                int nFloatRounding = 0;

                // Times below one second are shown in milliseconds. The factor is stored in a
                // field, so it stays set after the call.
                if (fValue < 1)
                {
                    m_ExposureTimeUnitFactor = 1000;
                    m_LabelExposureTimeUnit.Text = "ms";
                }
                else
                {
                    m_ExposureTimeUnitFactor = 1;
                    m_LabelExposureTimeUnit.Text = "s";
                }

                // Values below 10 in the displayed unit keep one decimal, larger ones none. For
                // example, 0.0042 s gives 4.2 ms, 2.5 s gives 2.5 s, and 0.25 s gives 250 ms.
                if ((fValue * m_ExposureTimeUnitFactor) < 10)
                    nFloatRounding = 1;
                else
                    nFloatRounding = 0;

                // Reads the same list entry as fValue, scaled by the chosen factor; Math.Round
                // rounds a midpoint to the even neighbour.
                double dValue = System.Convert.ToDouble((float)m_ExposureTimeList.GetValue((int)aValue) * m_ExposureTimeUnitFactor);

                dValue = System.Math.Round(dValue, nFloatRounding);

                // Convert.ToString formats the double with the current culture, so the decimal
                // separator follows the system setting.
                m_TextBoxExposure.Text = System.Convert.ToString(dValue);
            }

        }

        /// <summary>
        /// Takes the exposure time directly in seconds and applies the same unit and rounding rules
        /// as the index overload, without any list lookup or range check.
        /// </summary>
        private void SetExposureText(float expTime)
        {
            int nFloatRounding = 0;

            if (expTime < 1)
            {
                m_ExposureTimeUnitFactor = 1000;
                m_LabelExposureTimeUnit.Text = "ms";
            }
            else
            {
                m_ExposureTimeUnitFactor = 1;
                m_LabelExposureTimeUnit.Text = "s";
            }

            if ((expTime * m_ExposureTimeUnitFactor) < 10)
                nFloatRounding = 1;
            else
                nFloatRounding = 0;

            // The float product is widened to double before rounding; for example, 0.05 s gives
            // about 50 ms, which is 10 or more, so no decimals are kept.
            double dValue = expTime * m_ExposureTimeUnitFactor;

            dValue = System.Math.Round(dValue, nFloatRounding);

            // The text box always shows the value in the unit just written to
            // m_LabelExposureTimeUnit.
            m_TextBoxExposure.Text = System.Convert.ToString(dValue);
        }


  	}
}
