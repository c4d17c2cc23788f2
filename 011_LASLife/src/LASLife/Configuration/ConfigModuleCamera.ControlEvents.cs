/*
 * Handles the camera configuration page's control events. Each handler pushes a value from a
 * trackbar, text box, checkbox or button into the hardware server state tree or a hardware
 * command, and most then call m_Observer.Update() so other views can see the change. Gain
 * calibration settings come in trackbar and text box pairs that keep each other in sync. The gamma
 * multi-slider sets the black point, gamma and white point, and rejects any move that would put
 * black at or above white. The camera switch combo box, default button and item labels are
 * refreshed together whenever the default camera changes.
 */
namespace LASLife.Configuration
{
	public partial class ConfigModuleCamera : ConfigBaseModule
	{
        #region Methods - GUI events
       
        /// <summary>
        /// Trackbar to kernel path for the grey value threshold: writes the slider value to the
        /// server node, then copies it into the paired text box so both controls show the same
        /// number.
        /// </summary>
        private void m_TrackbarGainCalibrationThreshold_ValueChanged(object sender, System.EventArgs e)
        {
            HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing
                .GainCalibration.GainCalContolGreyvalueThreshold.Set(m_TrackbarGainCalibrationThreshold.Value);
            m_TextBoxGainCalibrationThreshold.Text = m_TrackbarGainCalibrationThreshold.Value.ToString();
            m_Observer.Update();
            
        }

        /// <summary>
        /// Text box to kernel path. Parsing goes through Convert.ToInt16, so non-numeric text or
        /// anything outside -32768..32767 throws and ends in the catch block. An in-range value is
        /// then checked against the trackbar's own limits.
        /// </summary>
        private void m_TextBoxGainCalibrationThreshold_TextSubmitted(object sender, System.EventArgs e)
        {
            // Get the entered value and set it to the kernel
            try
            {
                
                int iVal = System.Convert.ToInt16(m_TextBoxGainCalibrationThreshold.Text);
                // Only values inside the trackbar range reach the server. For example, with
                // Minimum 0 and Maximum 255, "120" is written to the node and the trackbar moves
                // to 120.
                if ((iVal >= m_TrackbarGainCalibrationThreshold.Minimum) && (iVal <= m_TrackbarGainCalibrationThreshold.Maximum))
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing
                        .GainCalibration.GainCalContolGreyvalueThreshold.Set(iVal);
                    m_Observer.Update();
                    // The trackbar is moved after the kernel write and observer update, through
                    // ValueWithoutEvent rather than Value.
                    m_TrackbarGainCalibrationThreshold.ValueWithoutEvent = iVal;
                }
                else
                {
                    // Out-of-range input is not sent. The text is replaced by the nearest limit,
                    // so with Maximum 255 the entry "300" becomes "255" and the node keeps its
                    // previous value.
                    if (iVal < m_TrackbarGainCalibrationThreshold.Minimum)
                        m_TextBoxGainCalibrationThreshold.Text = System.Convert.ToString(m_TrackbarGainCalibrationThreshold.Minimum);
                    if (iVal > m_TrackbarGainCalibrationThreshold.Maximum)
                        m_TextBoxGainCalibrationThreshold.Text = System.Convert.ToString(m_TrackbarGainCalibrationThreshold.Maximum);
                }
            }
            catch (System.Exception err)
            {
                // A parse failure is traced, written to the console and reported as a validation
                // message. The server value stays unchanged.
                SoftwarePatterns.DebugSystem.Trace(err.ToString());
                System.Console.WriteLine("Exception :" + err.Message);
                m_TextBoxExposure.ShowValidationMessage("Sorry, this is not a valid number.");
            }
        }

        /// <summary>
        /// Same trackbar to node to text box sequence as the threshold handler, here for the
        /// maximum grey value.
        /// </summary>
        private void m_TrackbarGainCalibrationMaxGreyValue_ValueChanged(object sender, System.EventArgs e)
        {
            HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing
                .GainCalibration.GainCalContolGreyvalueMax.Set(m_TrackbarGainCalibrationMaxGreyValue.Value);
            m_TextBoxGainCalibrationMaxGreyValue.Text = m_TrackbarGainCalibrationMaxGreyValue.Value.ToString();
            m_Observer.Update();
        }

        /// <summary>
        /// Same pattern for the EM gain step size: node first, then the mirrored text box, then the
        /// observer update.
        /// </summary>
        private void m_TrackbarGainCalibrationEMGainStepSize_ValueChanged(object sender, System.EventArgs e)
        {
            HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing
                .GainCalibration.GainCalControlEMGainStepSize.Set(m_TrackbarGainCalibrationEMGainStepSize.Value);
            m_TextBoxGainCalibrationEMGainStepSize.Text = m_TrackbarGainCalibrationEMGainStepSize.Value.ToString();
            m_Observer.Update();
        }

        /// <summary>
        /// Mirrors the threshold text handler for the EM gain step size: parse as Int16,
        /// range-check against the trackbar, then write and sync the trackbar, or clamp the text to
        /// the nearer limit.
        /// </summary>
        private void m_TextBoxGainCalibrationEMGainStepSize_TextSubmitted(object sender, System.EventArgs e)
        {
            // Get the entered value and set it to the kernel
            try
            {

                int iVal = System.Convert.ToInt16(m_TextBoxGainCalibrationEMGainStepSize.Text);
                if ((iVal >= m_TrackbarGainCalibrationEMGainStepSize.Minimum) && (iVal <= m_TrackbarGainCalibrationEMGainStepSize.Maximum))
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing
                        .GainCalibration.GainCalControlEMGainStepSize.Set(iVal);
                    m_Observer.Update();
                    m_TrackbarGainCalibrationEMGainStepSize.ValueWithoutEvent = iVal;
                }
                else
                {
                    if (iVal < m_TrackbarGainCalibrationEMGainStepSize.Minimum)
                        m_TextBoxGainCalibrationEMGainStepSize.Text = System.Convert.ToString(m_TrackbarGainCalibrationEMGainStepSize.Minimum);
                    if (iVal > m_TrackbarGainCalibrationEMGainStepSize.Maximum)
                        m_TextBoxGainCalibrationEMGainStepSize.Text = System.Convert.ToString(m_TrackbarGainCalibrationEMGainStepSize.Maximum);
                }
            }
            catch (System.Exception err)
            {
                SoftwarePatterns.DebugSystem.Trace(err.ToString());
                System.Console.WriteLine("Exception :" + err.Message);
                m_TextBoxExposure.ShowValidationMessage("Sorry, this is not a valid number.");
            }
        }

        /// <summary>
        /// Mirrors the threshold text handler for the maximum grey value, with the same Int16
        /// parse, range check, clamping and error path.
        /// </summary>
        private void m_TextBoxGainCalibrationMaxGreyValue_TextSubmitted(object sender, System.EventArgs e)
        {
            // Get the entered value and set it to the kernel
            try
            {

                int iVal = System.Convert.ToInt16(m_TextBoxGainCalibrationMaxGreyValue.Text);
                if ((iVal >= m_TrackbarGainCalibrationMaxGreyValue.Minimum) && (iVal <= m_TrackbarGainCalibrationMaxGreyValue.Maximum))
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing
                        .GainCalibration.GainCalContolGreyvalueMax.Set(iVal);
                    m_Observer.Update();
                    m_TrackbarGainCalibrationMaxGreyValue.ValueWithoutEvent = iVal;
                }
                else
                {
                    if (iVal < m_TrackbarGainCalibrationMaxGreyValue.Minimum)
                        m_TextBoxGainCalibrationMaxGreyValue.Text = System.Convert.ToString(m_TrackbarGainCalibrationMaxGreyValue.Minimum);
                    if (iVal > m_TrackbarGainCalibrationMaxGreyValue.Maximum)
                        m_TextBoxGainCalibrationMaxGreyValue.Text = System.Convert.ToString(m_TrackbarGainCalibrationMaxGreyValue.Maximum);
                }
            }
            catch (System.Exception err)
            {
                SoftwarePatterns.DebugSystem.Trace(err.ToString());
                System.Console.WriteLine("Exception :" + err.Message);
                m_TextBoxExposure.ShowValidationMessage("Sorry, this is not a valid number.");
            }
        }

        /// <summary>
        /// Unlike the other gain calibration text boxes, the ROI X value has no paired trackbar and
        /// no range check here. Any text that parses as an Int16 is written straight to the server
        /// node.
        /// </summary>
        private void m_TextBoxGainCalibrationROIX_TextSubmitted(object sender, System.EventArgs e)
        {
            // Get the entered value and set it to the kernel
            try
            {
                int iVal = System.Convert.ToInt16(m_TextBoxGainCalibrationROIX.Text);
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing
                    .GainCalibration.GainCalControlROIX.Set(iVal);
                m_Observer.Update();
            }
            catch (System.Exception err)
            {
                SoftwarePatterns.DebugSystem.Trace(err.ToString());
                System.Console.WriteLine("Exception :" + err.Message);
                m_TextBoxExposure.ShowValidationMessage("Sorry, this is not a valid number.");
            }
        }

        /// <summary>
        /// Same as the ROI X handler for the Y coordinate: only the Int16 parse limits the value
        /// before it is written.
        /// </summary>
        private void m_TextBoxGainCalibrationROIY_TextSubmitted(object sender, System.EventArgs e)
        {
            // Get the entered value and set it to the kernel
            try
            {
                int iVal = System.Convert.ToInt16(m_TextBoxGainCalibrationROIY.Text);
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing
                    .GainCalibration.GainCalControlROIY.Set(iVal);
                m_Observer.Update();
            }
            catch (System.Exception err)
            {
                SoftwarePatterns.DebugSystem.Trace(err.ToString());
                System.Console.WriteLine("Exception :" + err.Message);
                m_TextBoxExposure.ShowValidationMessage("Sorry, this is not a valid number.");
            }
        }


        /// <summary>
        /// Before starting, both ROI coordinates are overwritten with GAIN_CALIBRATION_ROI,
        /// replacing whatever was typed into the ROI text boxes. The start button is disabled, and
        /// the running form is opened only when none is already held in
        /// m_GainCalibrationRunningForm.
        /// </summary>
        private void m_ButtonGainCalibrationStart_Click(object sender, System.EventArgs e)
        {
            HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing
                .GainCalibration.GainCalControlROIX.Set(GAIN_CALIBRATION_ROI);
            HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing
                .GainCalibration.GainCalControlROIY.Set(GAIN_CALIBRATION_ROI);
            m_Observer.Update();
            m_ButtonGainCalibrationStart.Enabled = false;
            if (m_GainCalibrationRunningForm == null)
                ShowGainCalibrationRunningForm(true);
        }


        /// <summary>
        /// Stores the checkbox state in the server node. The reset button is enabled only while
        /// advanced features are active.
        /// </summary>
        private void m_CheckBoxActivateAdvancedCameraFeatures_Click(object sender, System.EventArgs e)
        {
            bool bChecked = m_CheckBoxActivateAdvancedCameraFeatures.Checked;
            HWServerConnection.ServerStateNode_Root.Instance.Camera.IsCameraAdvancedFeaturesActive.Value = bChecked;
            m_Observer.Update();
            m_ButtonResetAdvancedCameraFeatures.Enabled = bChecked;
        }


        private void m_ButtonResetAdvancedCameraFeatures_Click(object sender, System.EventArgs e)
        {
            // The reset is sent as a command object and executed immediately. It does not call
            // m_Observer.Update().
            HWServerConnection.CommandCamera_ResetAdvancedFeatures cmndCamera = new HWServerConnection.CommandCamera_ResetAdvancedFeatures();
            cmndCamera.Do();
        }


        private void m_CheckBoxEMGainCalibration_Click(object sender, System.EventArgs e)
        {
            // The command takes an int, so the checkbox is mapped to 1 when checked and 0 when
            // clear.
            int nEMGainCalibValue = m_CheckBoxEMGainCalibration.Checked ? 1 : 0;
            new HWServerConnection.CommandCamera_SetEMGainCalibration { nValue = nEMGainCalibValue }.Do();
        }

        #endregion

        #region GUI events : Histogram and Image buttons

        /// <summary>
        /// Black point slider. The value is compared with the current white value read back from
        /// the server, and it is applied only while it stays strictly below white. A rejected move
        /// leaves the server value and the label unchanged.
        /// </summary>
        private void m_MultipleTrackBarGamma_EventValue1Changed(object sender, System.EventArgs e)
        {
            try
            {
                uint val = (uint)m_MultipleTrackBarGamma.Value1;
                uint whiteValue = (uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.WhiteValue.Get();
                if (val < whiteValue)
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Camera.BlackValue.Set(val);
                    m_Observer.Update();
                    // Label as a share of the outer slider span. For example, val 1024 over a span
                    // of 4096 gives 25.0, shown as "25 %".
                    double dPosInPercentage = 100.0 * val
                        / (m_MultipleTrackBarGamma.OuterMax1 - m_MultipleTrackBarGamma.OuterMin1);
                    m_LabelBlack.Text = System.Math.Round(dPosInPercentage, 1).ToString() + " %";
                }
            }
            catch (System.Exception err)
            {
                SoftwarePatterns.DebugSystem.Trace(err.ToString());
                System.Console.WriteLine("Exception :" + err.Message);
                VelmeTro.GUI.RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_MessageBox6"));
            }

        }


        private void m_CheckBoxOnlineMaxProjection_Click(object sender, System.EventArgs e)
        {
            HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsOnlineMaxProjectionActive.Set(m_CheckBoxOnlineMaxProjection.Checked);
            m_Observer.Update();
        }


        /// <summary>
        /// Gamma slider. The integer slider position is divided by m_fGammaFactor to get the float
        /// gamma. For example, a position of 150 with a factor of 100 sends 1.5 and shows "1.5".
        /// </summary>
        private void m_MultipleTrackBarGamma_EventValue2Changed(object sender, System.EventArgs e)
        {
            // Set the value for gamma and set the changed values as slider positions into the microscope kernel
            try
            {
                float val = ((float)m_MultipleTrackBarGamma.Value2) / m_fGammaFactor;
                HWServerConnection.ServerStateNode_Root.Instance.Camera.Gamma.Set(val);
                m_Observer.Update();
                m_LabelGamma.Text = System.Convert.ToString(val);
            }
            catch (System.Exception err)
            {
                SoftwarePatterns.DebugSystem.Trace(err.ToString());
                System.Console.WriteLine("Exception :" + err.Message);
                VelmeTro.GUI.RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_MessageBox6"));
            }
        }


        /// <summary>
        /// White point slider, the counterpart of the black handler. The value is applied only when
        /// strictly above the current black value, which keeps black below white on the server.
        /// </summary>
        private void m_MultipleTrackBarGamma_EventValue3Changed(object sender, System.EventArgs e)
        {
            try
            {
                uint val = (uint)m_MultipleTrackBarGamma.Value3;
                uint blackValue = (uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.BlackValue.Get();
                if (val > blackValue)
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Camera.WhiteValue.Set(val);
                    m_Observer.Update();
                    // Display value in percentage
                    double dPosInPercentage = 100.0 * val
                        / (m_MultipleTrackBarGamma.OuterMax2 - m_MultipleTrackBarGamma.OuterMin2);
                    m_LabelWhite.Text = System.Math.Round(dPosInPercentage, 1).ToString() + " %";
                }
            }
            catch (System.Exception err)
            {
                SoftwarePatterns.DebugSystem.Trace(err.ToString());
                System.Console.WriteLine("Exception :" + err.Message);
                VelmeTro.GUI.RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_MessageBox6"));
            }
        }


        private void m_MultipleTrackBarGamma_StartScroll(object sender, System.EventArgs e)
        {
        }

        private void m_MultipleTrackBarGamma_EndScroll(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Builds the histogram either as a separate form or as an embedded module. In dynamic mode
        /// a new FormHistogram is placed at screen coordinates derived from this control, 13 px
        /// from the left edge, as wide as the control minus 30 and as tall as the gamma slider.
        /// Otherwise a ModuleImageHistogram is created and added with the slider and its three
        /// labels.
        /// </summary>
        private void ShowHistogram(bool bDynamic)
        {
            // Show image histogram and corresponding scroll bars
            if (bDynamic)
            {
                m_formHistogram = new LASLife.Forms.FormHistogram();
                System.Drawing.Size size = new System.Drawing.Size(0, 0);
                size.Width = Width - 30;

                size.Height = m_MultipleTrackBarGamma.Height;

                m_formHistogram.SetWindowPosition(PointToScreen(new System.Drawing.Point(13, m_MultipleTrackBarGamma.Location.Y)), size, 150);
                m_formHistogram.Show();
            }
            else
            {
                m_Histogram = new LASLife.Modules.ModuleImageHistogram();
                Controls.Add(m_Histogram);
                Controls.Add(m_MultipleTrackBarGamma);
                Controls.Add(m_LabelBlack);
                Controls.Add(m_LabelGamma);
                Controls.Add(m_LabelWhite);
            }
        }

        private void m_ResetButton_Click(object sender, System.EventArgs e)
        {
            ResetHistogramValues();
        }

        #endregion

        #region GUI events ComboBox
        private void m_ButtonCameraSwitch_Click(object sender, System.EventArgs e)
        {
            // Sets CameraState, then records the selected index as the active camera and notifies
            // observers. Only after that is the change-camera command sent with the same index.
            HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraState.Set(1);

            // Update GUI
            HWServerConnection.ServerStateNode_Root.Instance.Camera.ActiveCameraIndex.Value = m_ComboBoxCameraSwitch.SelectedIndex;
            m_Observer.Update();

            
            int index = m_ComboBoxCameraSwitch.SelectedIndex;
            new HWServerConnection.CommandsMicroscope_ChangeActiveCamera() { nCameraIndex = index }.Do();
        }

        /// <summary>
        /// Selecting a combo box entry only relabels the default button. The active camera changes
        /// only through the switch button.
        /// </summary>
        private void m_ComboBoxCameraSwitch_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SetTextForCameraDefaultButton();
            m_Observer.Update();
        }

        private void m_ButtonCameraDefault_Click(object sender, System.EventArgs e)
        {
            // CameraList is indexed by the combo box position, so item i in the combo box is
            // assumed to match entry i in the list.
            HWServerConnection.ServerStateNode_CameraInfo activeCameraInfo = (HWServerConnection.ServerStateNode_CameraInfo)
                HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraList[m_ComboBoxCameraSwitch.SelectedIndex];

            // The button's own text picks the action, and SetTextForCameraDefaultButton sets that
            // text. Any other text, such as "Delete Default", clears the default by writing -1,
            // which matches no PortIndex.
            if (m_ButtonCameraDefault.Text == "Set as Default")
            {
                // Set the defalt camera
                HWServerConnection.ServerStateNode_Root.Instance.Camera.DefaultCameraIndex.Set(activeCameraInfo.PortIndex.Value);
            }
            else
            {
                HWServerConnection.ServerStateNode_Root.Instance.Camera.DefaultCameraIndex.Set(-1);
            }
            // After the default changes, the item labels, button text and displayed selection are
            // refreshed, followed by the description controls.
            MarkDefalutCameraInComboBox();
            SetTextForCameraDefaultButton();
            RefreshComboBoxCameraSwitchSelectedText();
            UpdateDescriptionControls();
        }

        /// <summary>
        /// Rebuilds the " | Default" suffix on every item. Any existing suffix is stripped first,
        /// then added back only to the item whose camera PortIndex equals the default index. For
        /// example, "Cam A | Default" becomes "Cam A", and only the matching entry regains the
        /// suffix. An index of -1 leaves no item marked.
        /// </summary>
        private void MarkDefalutCameraInComboBox()
        {
            // write "Default" in label name of the default camera in ComboBox
            int nDefaultCameraIndex = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.DefaultCameraIndex.Get();
            for (int i = 0; i < m_ComboBoxCameraSwitch.Items.Count; ++i)
            {
                if (m_ComboBoxCameraSwitch.Items[i].ToString().Contains("Default"))
                {
                    m_ComboBoxCameraSwitch.Items[i] = m_ComboBoxCameraSwitch.Items[i].ToString().Replace(" | Default", "");
                }

                HWServerConnection.ServerStateNode_CameraInfo camInfo = (HWServerConnection.ServerStateNode_CameraInfo)
                    (HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraList)[i];
                if (camInfo.PortIndex.Value == nDefaultCameraIndex)
                {
                    m_ComboBoxCameraSwitch.Items[i] = m_ComboBoxCameraSwitch.Items[i].ToString() + " | Default";
                }

            }
        }

        /// <summary>
        /// The text is changed only when the server reports that two cameras are possible.
        /// Otherwise the button keeps whatever text it had.
        /// </summary>
        private void SetTextForCameraDefaultButton()
        {
            // ChangeSelectedText
            bool bCanDo2Cameras = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDo2Cameras.Get();
            if (bCanDo2Cameras)
            {
                int nDefaultCameraIndex = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.DefaultCameraIndex.Get();
                HWServerConnection.ServerStateNode_CameraInfo activeCameraInfo = (HWServerConnection.ServerStateNode_CameraInfo)
                    HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraList[m_ComboBoxCameraSwitch.SelectedIndex];
                if (activeCameraInfo.PortIndex.Value == nDefaultCameraIndex)
                {
                    m_ButtonCameraDefault.Text = "Delete Default";
                }
                else
                {
                    m_ButtonCameraDefault.Text = "Set as Default";
                }
            }
        }

        /// <summary>
        /// Assigning SelectedIndex to itself forces the combo box to redraw the selected item, so
        /// an edited label such as an added " | Default" shows up.
        /// </summary>
        private void RefreshComboBoxCameraSwitchSelectedText()
        {
            // Refreshes the graphical representation of selected item in combobox
            m_ComboBoxCameraSwitch.SelectedIndex = m_ComboBoxCameraSwitch.SelectedIndex;
        }

        #endregion
    }
}
