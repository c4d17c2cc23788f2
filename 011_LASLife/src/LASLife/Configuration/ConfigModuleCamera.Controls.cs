/*
 * Builds the WinForms controls of the camera configuration module and passes user edits on to the
 * camera state held in ServerStateNode_Root.Instance.Camera. Each Create method builds a captioned
 * LMSControlPanel or a set of labels. It places them using controls that must already exist
 * (m_PanelColorMode, m_LabelCCDMode, m_RButtonCCDNORMAL) and adds them to m_TabPageBlank or to
 * this control. The light-mode, cooler, advanced-features and EM-gain panels all get the same
 * location and size below the color mode panel, so they overlap and their Visible flags decide
 * what shows. Each event handler reads one control, sends the value through a Set call, mirrors it
 * into the paired text box or track bar, and then calls m_Observer.Update().
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics;

using ResLibrary;
using SoftwarePatterns;
using CommonDataStructures;
using ImageConversion;
using VelmeTro.GUI;
using VelmeTro.General;

using HWServerConnection;

using LASLife.Modules;

namespace LASLife.Configuration
{
	public partial class ConfigModuleCamera : ConfigBaseModule
	{
        /// <summary>
        /// Must run after m_LabelCCDMode, m_RButtonCCDNORMAL, m_PanelColorMode and m_TabPageBlank
        /// have been created, because their positions and collections are read here; if any is
        /// still null the method throws NullReferenceException.
        /// </summary>
        protected void CreateDualLightModeControls()
		{
			m_PanelDualLightMode = new LMSControlPanel();
			m_PanelDualLightMode.PanelStyle = ControlPanelStyle.RALVONOControlPanelStyleXPMyComp;
			m_PanelDualLightMode.Floating = false;
			m_PanelDualLightMode.Text = "Set light mode to";
			m_PanelDualLightMode.CaptionLine = true;

			m_LabelDualLightMode = new LMSLabel();
			m_LabelDualLightMode.Name = "m_LabelLightMode";
			m_LabelDualLightMode.Font = FontHelper.GetUnivers57Font(9f, FontStyle.Bold);
			m_LabelDualLightMode.AutoSize = true;
			m_LabelDualLightMode.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelDualLightMode.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelDualLightMode.Text = "Set light mode to";

			m_RButtonHighLight = new LMSRadioButton();
			m_RButtonHighLight.Name = "m_RButtonHighLight";
			m_RButtonHighLight.Anchor = (AnchorStyles.Top | AnchorStyles.Left);		
			m_RButtonHighLight.Text = "Standard mode";
			// Only the standard-mode button gets a handler; m_RButtonHighLight_CheckedChanged
			// shows how the NIR choice is still sent.
			m_RButtonHighLight.CheckedChanged += new EventHandler(this.m_RButtonHighLight_CheckedChanged);

			m_RButtonLowLight = new LMSRadioButton();
			m_RButtonLowLight.Name = "m_RButtonLowLight";
			m_RButtonLowLight.Anchor = (AnchorStyles.Top | AnchorStyles.Left);		
			m_RButtonLowLight.Text = "NIR mode";
			
			// Place the controls and make the panel the same size as the color mode panel
			m_RButtonHighLight.Location = new Point(m_LabelCCDMode.Left+25, 30);
			m_RButtonHighLight.Size = new Size(180, 25);
			// The second button's Y comes from the bottom of m_RButtonCCDNORMAL, so its row
			// matches the CCD mode buttons rather than being computed from the first button here.
			m_RButtonLowLight.Location = new Point(m_LabelCCDMode.Left+25, m_RButtonCCDNORMAL.Bottom+10);
			m_RButtonLowLight.Size = new Size(180, 25);
			// All four panels built in this part of the class use this same formula: the left edge
			// of m_PanelColorMode, with the top at its bottom plus GAIN_CALIBRATION_ROI.
			m_PanelDualLightMode.Location = new Point(m_PanelColorMode.Left, m_PanelColorMode.Bottom + GAIN_CALIBRATION_ROI);
			m_PanelDualLightMode.Size = new Size(m_RButtonLowLight.Right+10, m_RButtonLowLight.Bottom+GAIN_CALIBRATION_ROI);
			m_PanelDualLightMode.Size = m_PanelColorMode.Size;

			// Add controls to the Panel			
			m_PanelDualLightMode.Controls.Add(m_RButtonHighLight);
			m_PanelDualLightMode.Controls.Add(m_RButtonLowLight);
			
			m_TabPageBlank.Controls.Add(m_PanelDualLightMode);
		}

		/// <summary>
		/// Uses the same reference controls and the same placement as the dual light panel, so the
		/// same creation order applies.
		/// </summary>
		protected void CreateCoolerModeControls()
		{
			m_PanelCoolerMode = new LMSControlPanel();
			m_PanelCoolerMode.PanelStyle = ControlPanelStyle.RALVONOControlPanelStyleXPMyComp;
			m_PanelCoolerMode.Floating = false;
            m_PanelCoolerMode.Text = "Set cooler";
			m_PanelCoolerMode.CaptionLine = true;
            
			m_LabelCoolerMode = new LMSLabel();
			m_LabelCoolerMode.Name = "m_LabelCoolerMode";
			m_LabelCoolerMode.Font = FontHelper.GetUnivers57Font(9f, FontStyle.Bold);
			m_LabelCoolerMode.AutoSize = true;
			m_LabelCoolerMode.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelCoolerMode.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelCoolerMode.Text = "Set cooler";

			m_RButtonCoolerModeOn = new LMSRadioButton();
			m_RButtonCoolerModeOn.Name = "m_RButtonCoolerModeOn";
			m_RButtonCoolerModeOn.Anchor = (AnchorStyles.Top | AnchorStyles.Left);		
			m_RButtonCoolerModeOn.Text = "On";
			// Only the On button has a CheckedChanged handler, so a change of the cooler setting
			// reaches code through that button's event alone.
			m_RButtonCoolerModeOn.CheckedChanged += new EventHandler(this.m_RButtonCoolerModeOn_CheckedChanged);
			// Each ScanDependentEnabler is built around its control and is not stored in a field,
			// so this class keeps no handle to it.
			new ScanDependentEnabler(m_RButtonCoolerModeOn);

			m_RButtonCoolerModeOff = new LMSRadioButton();
			m_RButtonCoolerModeOff.Name = "m_RButtonCoolerModeOff";
			m_RButtonCoolerModeOff.Anchor = (AnchorStyles.Top | AnchorStyles.Left);		
			m_RButtonCoolerModeOff.Text = "Off";
			new ScanDependentEnabler(m_RButtonCoolerModeOff);
			
			// Place the controls and make the panel the same size as the color mode panel
			m_RButtonCoolerModeOn.Location = new Point(m_LabelCCDMode.Left+25, 30);
			m_RButtonCoolerModeOn.Size = new Size(180, 25);
			m_RButtonCoolerModeOff.Location = new Point(m_LabelCCDMode.Left+25, m_RButtonCCDNORMAL.Bottom+10);
			m_RButtonCoolerModeOff.Size = new Size(180, 25);
			m_PanelCoolerMode.Location = new Point(m_PanelColorMode.Left, m_PanelColorMode.Bottom + GAIN_CALIBRATION_ROI);
			m_PanelCoolerMode.Size = m_PanelColorMode.Size;
			m_PanelCoolerMode.Size = m_PanelColorMode.Size;

			// Add controls to the Panel			
			m_PanelCoolerMode.Controls.Add(m_RButtonCoolerModeOn);
			m_PanelCoolerMode.Controls.Add(m_RButtonCoolerModeOff);

			m_TabPageBlank.Controls.Add(m_PanelCoolerMode);
		}

        /// <summary>
        /// Unlike the two radio panels, this panel is sized and placed before its children are
        /// added; it takes the same slot under m_PanelColorMode.
        /// </summary>
        protected void CreateAdvancedCameraFeaturesControls()
        {
            m_PanelAdvancedCameraFeatures = new LMSControlPanel();
            m_PanelAdvancedCameraFeatures.PanelStyle = ControlPanelStyle.RALVONOControlPanelStyleXPMyComp;
            m_PanelAdvancedCameraFeatures.Floating = false;
            m_PanelAdvancedCameraFeatures.Text = "Advanced Camera Features";
            m_PanelAdvancedCameraFeatures.CaptionLine = true;

            m_PanelAdvancedCameraFeatures.Size = m_PanelColorMode.Size;
            m_PanelAdvancedCameraFeatures.Location = new Point(m_PanelColorMode.Left, m_PanelColorMode.Bottom + GAIN_CALIBRATION_ROI);

            m_CheckBoxActivateAdvancedCameraFeatures = new LMSCheckBox();
            m_CheckBoxActivateAdvancedCameraFeatures.Name = "m_CheckBoxActivateAdvancedCameraFeatures";
            m_CheckBoxActivateAdvancedCameraFeatures.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_CheckBoxActivateAdvancedCameraFeatures.Text = "Enable Advanced Camera Features";
            m_CheckBoxActivateAdvancedCameraFeatures.Location = new Point(10, 38);
            m_CheckBoxActivateAdvancedCameraFeatures.Size = new Size(200, 45);
            // Subscribes to Click rather than CheckedChanged. As with a WinForms CheckBox, the
            // handler then runs when the user clicks, not when Checked is assigned from code.
            m_CheckBoxActivateAdvancedCameraFeatures.Click += new EventHandler(this.m_CheckBoxActivateAdvancedCameraFeatures_Click);
            new ScanDependentEnabler(m_CheckBoxActivateAdvancedCameraFeatures);

            m_ButtonResetAdvancedCameraFeatures = new LMSButton();
            m_ButtonResetAdvancedCameraFeatures.Text = "Reset";
            m_ButtonResetAdvancedCameraFeatures.Location = new Point(GAIN_CALIBRATION_EMSTEPSIZE, 70);
            m_ButtonResetAdvancedCameraFeatures.Size = new Size(80, 24);
            m_ButtonResetAdvancedCameraFeatures.Click += new EventHandler(this.m_ButtonResetAdvancedCameraFeatures_Click);
            new ScanDependentEnabler(m_ButtonResetAdvancedCameraFeatures);

            // Add controls to the Panel			
            m_PanelAdvancedCameraFeatures.Controls.Add(m_CheckBoxActivateAdvancedCameraFeatures);
            m_PanelAdvancedCameraFeatures.Controls.Add(m_ButtonResetAdvancedCameraFeatures);

            m_TabPageBlank.Controls.Add(m_PanelAdvancedCameraFeatures);

            // Visibility is read once from the server's capability flag when the panel is built.
            // The panel is still created and added when hidden, and this method does not follow
            // later changes of CanDoCameraAdvancedFeatures.
            m_PanelAdvancedCameraFeatures.Visible = ServerStateNode_Root.Instance.Camera.CanDoCameraAdvancedFeatures.Value;
        }
        /// <summary>
        /// Follows the advanced-features panel: one Click-driven checkbox in the same slot and at
        /// the same size, with visibility gated by a capability flag.
        /// </summary>
        protected void CreateEMGainCalibrationControls()
        {
            m_PanelEMGainCalibration = new LMSControlPanel();
            m_PanelEMGainCalibration.PanelStyle = ControlPanelStyle.RALVONOControlPanelStyleXPMyComp;
            m_PanelEMGainCalibration.Floating = false;
            m_PanelEMGainCalibration.Text = "EMGain Calibration";
            m_PanelEMGainCalibration.CaptionLine = true;

            m_PanelEMGainCalibration.Size = m_PanelColorMode.Size;
            m_PanelEMGainCalibration.Location = new Point(m_PanelColorMode.Left, m_PanelColorMode.Bottom + GAIN_CALIBRATION_ROI);

             
            m_CheckBoxEMGainCalibration = new LMSCheckBox();
            m_CheckBoxEMGainCalibration.Name = "m_CheckBoxEMGainCalibration";
            m_CheckBoxEMGainCalibration.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_CheckBoxEMGainCalibration.Text = "EMGain Rapid-Cal";
            m_CheckBoxEMGainCalibration.Location = new Point(10, 38);
            m_CheckBoxEMGainCalibration.Size = new Size(200, 45);
            m_CheckBoxEMGainCalibration.Click += new EventHandler(this.m_CheckBoxEMGainCalibration_Click);
            new ScanDependentEnabler(m_CheckBoxEMGainCalibration);

            // Add controls to the Panel			
            m_PanelEMGainCalibration.Controls.Add(m_CheckBoxEMGainCalibration);

            m_TabPageBlank.Controls.Add(m_PanelEMGainCalibration);

            // Like the advanced panel, the EM-gain panel is shown only if CanDoEMGainCalibration
            // is true at creation time.
            m_PanelEMGainCalibration.Visible = ServerStateNode_Root.Instance.Camera.CanDoEMGainCalibration.Value;
        }
		
		/// <summary>
		/// Encodes the choice as an int: 1 when the standard button is checked, 0 otherwise. The
		/// NIR button has no handler, so 0 is sent only when this handler runs for the standard
		/// button becoming unchecked. For example, when the user picks NIR the standard button goes
		/// from checked to unchecked, Checked reads false, and 0 is sent.
		/// </summary>
		private void	m_RButtonHighLight_CheckedChanged(object sender, EventArgs e)
		{
			int dualLightMode = 0;
			if(m_RButtonHighLight.Checked)
			{
				dualLightMode = 1;
			}
			ServerStateNode_Root.Instance.Camera.DualLightModeValue.Set(dualLightMode);
			// The observer is told only after the camera value has been set.
			m_Observer.Update();
		}
		private void	m_RButtonCCDNORMAL_CheckedChanged(object sender, EventArgs e)
		{
            // Sends the Checked state as a bool, so both checking and unchecking the button update
            // CCDnormalMode.
            ServerStateNode_Root.Instance.Camera.CCDnormalMode.Set(m_RButtonCCDNORMAL.Checked);
			m_Observer.Update();
		}

		/// <summary>
		/// Parses the text, checks it against the track bar's own Minimum and Maximum, and only
		/// then sends it. Convert.ToInt16 throws FormatException for non-numeric text and
		/// OverflowException outside -32768..32767. Both end in the catch, which shows the
		/// validation message and sends nothing.
		/// </summary>
		private void m_TextBoxDesiredTemperature_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				int desiredTemperature = Convert.ToInt16(m_TextBoxDesiredTemperature.Text);
				if(desiredTemperature >= m_TrackBarTemperature.Minimum && desiredTemperature <= m_TrackBarTemperature.Maximum)
				{			
					ServerStateNode_Root.Instance.Camera.TemperatureSetValue.Set(desiredTemperature);
					m_Observer.Update();
					// The track bar is moved after the send and the observer update, so it matches
					// the value just typed.
					m_TrackBarTemperature.Value = desiredTemperature;
				}
				else
				{
					// Out-of-range values are not sent; the text is replaced by the nearer limit.
					// With a range of -80..0, for example, typing -100 writes -80 back and typing
					// 5 writes 0, while the camera keeps its previous set value.
					if(desiredTemperature < m_TrackBarTemperature.Minimum)
					{
						m_TextBoxDesiredTemperature.Text = Convert.ToString(m_TrackBarTemperature.Minimum);
					}
					if(desiredTemperature > m_TrackBarTemperature.Maximum)
					{
						m_TextBoxDesiredTemperature.Text = Convert.ToString(m_TrackBarTemperature.Maximum);
					}
				}
			}
			catch (Exception ex)
			{
				// The full exception goes to the trace and the short message to the console,
				// before the user sees the validation text.
				DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxDesiredTemperature.ShowValidationMessage("Sorry, this is not a valid number.");
			}

		}
		/// <summary>
		/// Here the track bar is the source. Its value is sent and then copied into the text box so
		/// both show the same number. No range check is done in this handler.
		/// </summary>
		private void m_TrackBarTemperature_ValueChanged(object sender, System.EventArgs e)
		{
			int desiredTemperature = m_TrackBarTemperature.Value;
			ServerStateNode_Root.Instance.Camera.TemperatureSetValue.Set(desiredTemperature);
			m_TextBoxDesiredTemperature.Text = Convert.ToString(desiredTemperature);
			m_Observer.Update();
		}
		/// <summary>
		/// Fan counterpart of the temperature track bar handler: it sends FanControlValue, mirrors
		/// the value into m_TextBoxFan, then updates the observer.
		/// </summary>
		private void m_TrackBarFan_ValueChanged(object sender, System.EventArgs e)
		{
			int fan = m_TrackBarFanControl.Value;
			ServerStateNode_Root.Instance.Camera.FanControlValue.Set(fan);
			m_TextBoxFan.Text = Convert.ToString(fan);
			m_Observer.Update();
		}

		/// <summary>
		/// Fan counterpart of the temperature text handler. Here the track bar is moved before
		/// m_Observer.Update(), the reverse of the order used for temperature.
		/// </summary>
		private void m_TextBoxFan_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				int fan = Convert.ToInt16(m_TextBoxFan.Text);
				// The range comes from the fan track bar, so changing its Minimum or Maximum
				// changes what the text box accepts.
				if(fan >= m_TrackBarFanControl.Minimum && fan <= m_TrackBarFanControl.Maximum)
				{
					ServerStateNode_Root.Instance.Camera.FanControlValue.Set(fan);
					m_TrackBarFanControl.Value = fan;
					m_Observer.Update();
				}
				else
				{
					// Out-of-range input is not sent; the text box is clamped to the nearest limit.
					m_TextBoxFan.Text = Convert.ToString(fan < m_TrackBarFanControl.Minimum ? m_TrackBarFanControl.Minimum : m_TrackBarFanControl.Maximum);
				}
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :" + ex.Message);
				// Non-numeric or Int16-overflowing fan text ends here and is not sent.
				m_TextBoxFan.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Builds four caption labels with text from the resource library and four value labels
		/// with no text. All eight are added directly to this control rather than to a panel. No
		/// Location or Size is set here beyond AutoSize.
		/// </summary>
		protected void CreateCurrentValueControls()
		{
			// Create control for Binning
			m_LabelBinning				= new LMSLabel();
			m_LabelBinning.AutoSize		= true;
            m_LabelBinning.Name			= "m_LabelBinning";
			m_LabelBinning.Font = FontHelper.GetUnivers57Font(8f, FontStyle.Regular);
			m_LabelBinning.Anchor		= (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelBinning.TextAlign	= ContentAlignment.MiddleRight;
		    // Caption text is looked up by resource key, so changing the wording means editing the
		    // resource entry, not this code.
		    m_LabelBinning.Text			= ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_Binning");

			// Create control for ImageSize
			m_LabelImageSize			= new LMSLabel();
			m_LabelImageSize.AutoSize		= true;
            m_LabelImageSize.Name			= "m_LabelImageSize";
			m_LabelImageSize.Font = FontHelper.GetUnivers57Font(8f, FontStyle.Regular);
			m_LabelImageSize.Anchor		= (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelImageSize.TextAlign	= ContentAlignment.MiddleRight;
		    m_LabelImageSize.Text		= ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_ImageSize");

    		// Create control for Exposure
			m_LabelExposure				= new LMSLabel();
			m_LabelExposure.AutoSize		= true;	 
            m_LabelExposure.Name			= "m_LabelExposure";
			m_LabelExposure.Font = FontHelper.GetUnivers57Font(8f, FontStyle.Regular);
			m_LabelExposure.Anchor		= (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelExposure.TextAlign	= ContentAlignment.MiddleRight;
		    m_LabelExposure.Text		= ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_Exposure");

			// Create control for Speed
			m_LabelSpeed				= new LMSLabel();
			m_LabelSpeed.AutoSize		= true;
            m_LabelSpeed.Name			= "m_LabelSpeed";
			m_LabelSpeed.Font = FontHelper.GetUnivers57Font(8f, FontStyle.Regular);
			m_LabelSpeed.Anchor			= (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelSpeed.TextAlign		= ContentAlignment.MiddleRight;
		    m_LabelSpeed.Text			= ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_LabelSpeed");
			// The speed caption starts hidden; its value label created below is not hidden in this
			// method.
			m_LabelSpeed.Visible=false;

			// Area for Current value
			m_LabelBinningValue						= new LMSLabel();
            m_LabelBinningValue.AutoSize			= true;
            m_LabelBinningValue.Name				= "m_LabelBinningValue";
			m_LabelBinningValue.Font				= FontHelper.GetUniversB67Font(10f, FontStyle.Regular);
			m_LabelBinningValue.Anchor				= (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelBinningValue.TextAlign			= ContentAlignment.MiddleLeft;
			m_LabelBinningValue.ForeColor			= LMSColor.DustyGray;

			// Area for Current ImageSizeValue
			m_LabelImageSizeValue					= new LMSLabel();
			m_LabelImageSizeValue.AutoSize			= true;
            m_LabelImageSizeValue.Name				= "m_LabelImageSizeValue";
			m_LabelImageSizeValue.Font				= FontHelper.GetUniversB67Font(10f, FontStyle.Regular);
			m_LabelImageSizeValue.Anchor			= (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelImageSizeValue.TextAlign			= ContentAlignment.MiddleLeft;
			m_LabelImageSizeValue.ForeColor			= LMSColor.DustyGray;

			// Area for ExposureValue
			m_LabelExposureValue					= new LMSLabel();
			m_LabelExposureValue.AutoSize			= true;
            m_LabelExposureValue.Name				= "m_LabelExposureValue";
			m_LabelExposureValue.Font				= FontHelper.GetUniversB67Font(10f, FontStyle.Regular);
			m_LabelExposureValue.Anchor				= (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelExposureValue.TextAlign			= ContentAlignment.MiddleLeft;
			m_LabelExposureValue.ForeColor			= LMSColor.DustyGray;
			
			// Area for SpeedValue
			m_LabelSpeedValue							= new LMSLabel();
			m_LabelSpeedValue.AutoSize					= true;
            m_LabelSpeedValue.Name						= "m_LabelSpeedValue";
			m_LabelSpeedValue.Font						= FontHelper.GetUniversB67Font(10f, FontStyle.Regular);
			m_LabelSpeedValue.Anchor					= (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelSpeedValue.TextAlign					= ContentAlignment.MiddleLeft;			
			m_LabelSpeedValue.ForeColor					= LMSColor.DustyGray;

			// These labels go into this control's own Controls collection, not m_TabPageBlank, so
			// they stay outside the overlapping panels on the tab page.
			Controls.Add(m_LabelBinning);
			Controls.Add(m_LabelImageSize);
			Controls.Add(m_LabelExposure);
			Controls.Add(m_LabelBinningValue);
			Controls.Add(m_LabelImageSizeValue);
			Controls.Add(m_LabelExposureValue);
			Controls.Add(m_LabelSpeed);
			Controls.Add(m_LabelSpeedValue);
		}
	} // end of class ConfigModuleCamera
} // end of namespace
