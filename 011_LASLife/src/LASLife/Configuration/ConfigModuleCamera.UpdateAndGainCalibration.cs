/*
 * Keeps the camera configuration page in step with the camera and acquisition nodes under
 * ServerStateNode_Root, and runs the gain calibration dialog. The Update methods read node values
 * with Get() and copy them into controls. The change handlers write a control's value back with
 * Set() and then call m_Observer.Update(). Gain calibration runs in order:
 * ShowGainCalibrationRunningForm(true) opens a non-modal form, its OK button sends the prepare
 * command, GainCalibrationPrepareResult either starts the real calibration (result 0) or shows a
 * message and aborts after 3 s, and GainCalibrationFinish shows success and aborts the same way.
 * m_GainCalibrationRunningForm is the shared state across these steps; while it is null, the
 * callbacks skip all form updates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns; // for observer
using HWServerConnection;
using CommonDataStructures;
using CommonDataStructures.SISystem;
using GUISubject;

namespace LASLife.Configuration
{
	public partial class ConfigModuleCamera : LASLife.Configuration.ConfigBaseModule
    {
		/// <summary>
		/// Treats aValue as an index into m_ExposureTimeList, whose entries are shown as seconds.
		/// Values below 1 s switch to milliseconds: 0.25 s gives factor 1000, so 250, at or above
		/// 10, so 0 decimals, giving "250"; 0.0053 s gives 5.3 with 1 decimal; 2.5 s stays in
		/// seconds with 1 decimal, giving "2.5". A bad index throws at the first GetValue, before
		/// any control changes, and is only traced.
		/// </summary>
		void SetExposureText(int aValue) 
		{
			try 
			{
				float exposureTime = (float)m_ExposureTimeList.GetValue(aValue);
				int digits = 0;
				
				// The unit factor chosen here stays in the field after the method returns, as well
				// as being used for the text below.
				if (exposureTime < (float)(1.0)) 
				{
					m_ExposureTimeUnitFactor = 1000;
					m_LabelExposureStart.Text = "Exposure start [ms]";
				} 
				else 
				{
					m_ExposureTimeUnitFactor = 1;
					m_LabelExposureStart.Text = "Exposure start [s]";
				}

				// One decimal only for small displayed numbers, so values below 10 keep some
				// precision and larger ones are shown whole.
				if (exposureTime*m_ExposureTimeUnitFactor < 10)
				{
					digits = 1;
				}
				else
				{
					digits = 0;
				}

				double scaledExposure = Convert.ToDouble((float)m_ExposureTimeList.GetValue(aValue) * m_ExposureTimeUnitFactor);
				scaledExposure = System.Math.Round(scaledExposure, digits);
				m_TextBoxExposure.Text = Convert.ToString(scaledExposure);

				// The trackbar is moved last, after the text and unit label already match the same
				// index.
				m_TrackbarExposureTimeStartHotspot.ValueWithoutEvent = aValue;
			} 
			catch (System.Exception exc) 
			{
				DebugSystem.Trace(exc.ToString());
				System.Console.WriteLine("Exception :" + exc.Message);
			}
		}


		protected void UpdateExposureControl() 
		{
			try 
			{
				// Reads the stored exposure index and renders it through SetExposureText; a value
				// that is not an int makes the cast throw, which is caught below.
				int value = (int)ServerStateNode_Root.Instance.Camera.ExposureStartTimeIndex.Get();
				SetExposureText(value);
			} 
			catch (System.Exception exc) 
			{
				DebugSystem.Trace(exc.ToString());
				System.Console.WriteLine("Exception :" + exc.Message);
			}
		}

		#region update fan settings
		/// <summary>
		/// updates gui controls concerning the fan funcionality of CCD
		/// </summary>
		protected void UpdateCameraFanSettings()
		{
			try
			{
				// Skips everything when the camera cannot do fan control, so the fan controls keep
				// whatever they showed before.
				if ( m_bCanDoFanControl )
				{
					int fanValue = (int)ServerStateNode_Root.Instance.Camera.FanControlValue.Get();// fan value from controller
					
					if ( m_TextBoxFan != null ) 
						m_TextBoxFan.Text = Convert.ToString( fanValue );

					if ( m_TrackBarFanControl != null ) 
						m_TrackBarFanControl.ValueWithoutEvent = fanValue;

				}
			}
			catch(System.Exception exc)
			{
				DebugSystem.Trace(exc.ToString());
				System.Console.WriteLine("Exception :" + exc.Message);
			}
		}
		#endregion 

		#region update gain calibration settings
		/// <summary>
		/// updates gain calibration settings in the gui
		/// </summary>
		protected void UpdateGainCalibrationSettings()
		{
			try
			{
				// Refreshes every gain calibration control from the GainCalibration and Camera
				// nodes, but only when the capability flag is set.
				if ( m_bCanDoGainCalibrationControls )
				{
					int iGainCalibrationROIX = (int)ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlROIX.Get();
					int iGainCalibrationROIY = (int)ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlROIY.Get();

					int iGainCalibrationTrackbarValue = (int)ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalContolGreyvalueThreshold.Get();

					int iGainCalibrationMaxGreyValue = (int)ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalContolGreyvalueMax.Get();

					int igainCalibrationTrackBarEMStepSize = (int)ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlEMGainStepSize.Get();
					// The EM gain minimum and maximum from the camera set the step-size trackbar's
					// range below.
					uint gainCalibrationTrackBarEMStepSizeMax = (uint)ServerStateNode_Root.Instance.Camera.EMGainValueMax.Get();
					uint gainCalibrationTrackBarEMStepSizeMin = (uint)ServerStateNode_Root.Instance.Camera.EMGainValueMin.Get();
					uint uiResolution = (uint)ServerStateNode_Root.Instance.Camera.Format.Resolution.Get();

					bool emActive = (bool)ServerStateNode_Root.Instance.Camera.CanDoEMGainValue.Get();
					uint emMax = (uint)ServerStateNode_Root.Instance.Camera.EMGainValueMax.Get();
					uint emMin = (uint)ServerStateNode_Root.Instance.Camera.EMGainValueMin.Get();

					if ( m_TrackbarGainCalibrationEMGainStepSize != null )
					{
						// Maximum is set before Minimum and both before Value. A TrackBar throws
						// ArgumentOutOfRangeException for a Value outside its range, so a server
						// value out of range jumps to the catch and leaves all later controls not
						// updated.
						m_TrackbarGainCalibrationEMGainStepSize.Maximum = (int)gainCalibrationTrackBarEMStepSizeMax;
						m_TrackbarGainCalibrationEMGainStepSize.Minimum = (int)gainCalibrationTrackBarEMStepSizeMin;
						
						m_TrackbarGainCalibrationEMGainStepSize.Value = igainCalibrationTrackBarEMStepSize;
					}

					if ( m_CheckBoxGainCalibrationControls != null )
					{
						m_CheckBoxGainCalibrationControls.Checked = (bool)ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlDefinitionIsActive.Get();
					}

					if ( m_TrackbarGainCalibrationThreshold != null )
					{
						m_TrackbarGainCalibrationThreshold.Value = iGainCalibrationTrackbarValue;
					}

					if ( m_TextBoxGainCalibrationThreshold != null )
					{
						m_TextBoxGainCalibrationThreshold.Text = Convert.ToString(iGainCalibrationTrackbarValue);
					}

					if ( m_TrackbarGainCalibrationMaxGreyValue != null )
					{
						m_TrackbarGainCalibrationMaxGreyValue.Minimum = 0;
						// The grey value range is 0 to 2 to the power of the sensor resolution; a
						// 12-bit resolution gives 4096. A stored max grey value above that throws,
						// as with the trackbar above.
						m_TrackbarGainCalibrationMaxGreyValue.Maximum = (int)Math.Pow(2.0,uiResolution);
						m_TrackbarGainCalibrationMaxGreyValue.Value = iGainCalibrationMaxGreyValue;
					}

					if ( m_TextBoxGainCalibrationMaxGreyValue != null )
					{
						m_TextBoxGainCalibrationMaxGreyValue.Text = Convert.ToString( iGainCalibrationMaxGreyValue );
					}

					if ( m_TextBoxGainCalibrationROIX != null )
					{
						m_TextBoxGainCalibrationROIX.Text = Convert.ToString( iGainCalibrationROIX );
					}

					if ( m_TextBoxGainCalibrationROIY != null )
					{
						m_TextBoxGainCalibrationROIY.Text = Convert.ToString( iGainCalibrationROIY );
					}

					if ( m_TextBoxGainCalibrationEMGainStepSize != null )
					{
						m_TextBoxGainCalibrationEMGainStepSize.Text = Convert.ToString( igainCalibrationTrackBarEMStepSize );
					}

					// The EM gain step-size label, trackbar and text box are both shown and
					// enabled only when the camera reports it can set EM gain.
					m_LabelGainCalibrationEMGainStepSize.Enabled = m_LabelGainCalibrationEMGainStepSize.Visible = emActive;
					m_TrackbarGainCalibrationEMGainStepSize.Enabled = m_TrackbarGainCalibrationEMGainStepSize.Visible = emActive;
					m_TextBoxGainCalibrationEMGainStepSize.Enabled = m_TextBoxGainCalibrationEMGainStepSize.Visible = emActive;

				}
			}
			catch(System.Exception exc)
			{
				DebugSystem.Trace(exc.ToString());
				System.Console.WriteLine("Exception :" + exc.Message);
			}
		}
		#endregion 

		#region update camera temperature settings
		/// <summary>
		/// updates temperature settings in the user interface
		/// </summary>
		protected void UpdateCameraTemperatureSettings()
		{
			try
			{
				// Shows the measured and the set temperature only for cameras with temperature
				// support; the values are cast to int, so any fraction is lost.
				if ( m_bCanDoTemperature )
				{
					int temperatureValue = (int)ServerStateNode_Root.Instance.Camera.TemperatureValue.Get();

					if ( m_TextBoxTemperature != null )
					{
						m_TextBoxTemperature.Text = Convert.ToString(temperatureValue);
					}

					int desiredTemperatureValue = (int)ServerStateNode_Root.Instance.Camera.TemperatureSetValue.Get();

					if ( m_TextBoxDesiredTemperature != null )
					{
						m_TextBoxDesiredTemperature.Text = Convert.ToString(desiredTemperatureValue);
					}
				}
			}
			catch(System.Exception exc)
			{
				DebugSystem.Trace(exc.ToString());
				System.Console.WriteLine("Exception :" + exc.Message);
			}
		}
		#endregion 

		#region create speed and port string
		/// <summary>
		/// creates speed and port string for gui
		/// </summary>
		/// <param name="PortName"></param>
		/// <param name="Value"></param>
		/// <param name="Unit"></param>
		/// <returns></returns>
		string CreateSpeedAndPortString(string PortName,float Value,string Unit)
		{
			// Builds "<port>  <value with SI prefix and unit>": two spaces after the port name,
			// then the text LMSQuantity formats from Value and Unit.
			string StrBack = PortName + "  ";

			LMSQuantity LDoable = new LMSQuantity();

			LDoable.BaseUnit = Unit;
			LDoable.Value = Value;
			string strDoableUnitScale = LDoable.CreateFullSIString(EnumSIPotentials.eNone,2);

			StrBack += strDoableUnitScale;
			return StrBack;

		}
		#endregion 

		#region currenct values
		/// <summary>
		/// inits current values
		/// </summary>
		protected void InitCurrentValues()
		{
			// Copies the three summary strings from the config subject into the value labels;
			// there is no try/catch, so a non-string value throws to the caller.
			m_LabelBinningValue.Text = (string)m_ConfigSubject.BinningString.Get();
			m_LabelImageSizeValue.Text = (string)m_ConfigSubject.ImageSizeString.Get();
			m_LabelExposureValue.Text = (string)m_ConfigSubject.ExposureTimeString.Get();
		}

		#endregion 

		#region update controls
		/// <summary>
		/// updates resolution combobox
		/// </summary>
		protected void UpdateResolutionControls()
		{
			// Selects the combo entry whose resolution matches the camera. If nothing matches, the
			// selection stays as it was; if several match, the last one wins.
			uint uiResolution = (uint)ServerStateNode_Root.Instance.Camera.Format.Resolution.Get();

			for ( int i=0; i < m_ResolutionList.Length; i++ )
			{
				if ( uiResolution == (uint)m_ResolutionList.GetValue(i) )
				{
					m_ComboBoxResolution.SelectedIndex = i;
				}
			}
		}

		#region update mirror controls
		/// <summary>
		/// updates mirror controls
		/// </summary>
		protected void UpdateMirrorControls()
		{
			// Not wrapped in try/catch, unlike the update methods above; a failing Get or cast
			// reaches the caller.
			m_CheckBoxMirrorX.Checked = (bool)ServerStateNode_Root.Instance.Camera.MirrorX.Get();
			m_CheckBoxMirrorY.Checked = (bool)ServerStateNode_Root.Instance.Camera.MirrorY.Get();
		}
		#endregion 

		#region update test controls
		/// <summary>
		/// updates test controls
		/// </summary>
		protected void UpdateTestControls()
		{
			m_CheckBoxTestControls.Checked = (bool)ServerStateNode_Root.Instance.Camera.CheckBoxTestControls.Get();
		}
		#endregion
		#endregion 

		#region histogram
		/// <summary>
		/// refresh histogram
		/// </summary>
		protected void UpdateGammaControls()
		{
			// The gamma slider holds an integer, so gamma is scaled and rounded; with a factor of
			// 100, gamma 1.5 becomes 150. The label still shows the unscaled float.
			float gammaValue = (float)ServerStateNode_Root.Instance.Camera.Gamma.Get();
			int iGammaValueHistogram = System.Convert.ToInt32(gammaValue*m_fGammaFactor);
			
			((VelmeTro.GUI.RALVONOMultipleTrackBar)m_MultipleTrackBarGamma).Value2 = iGammaValueHistogram;
			m_LabelGamma.Text = System.Convert.ToString(gammaValue);

			uint iBlackValueHistogram = (uint)ServerStateNode_Root.Instance.Camera.BlackValue.Get();
			((VelmeTro.GUI.RALVONOMultipleTrackBar)m_MultipleTrackBarGamma).Value1 = (int)iBlackValueHistogram;
			
			uint iWhiteValueHistogram = (uint)ServerStateNode_Root.Instance.Camera.WhiteValue.Get();
			((VelmeTro.GUI.RALVONOMultipleTrackBar)m_MultipleTrackBarGamma).Value3 = (int)iWhiteValueHistogram;

			uint iBlackValueMax = (uint)ServerStateNode_Root.Instance.Camera.BlackValueMax.Get();
			m_MultipleTrackBarGamma.OuterMax1 = (int)iBlackValueMax;
		
			uint iBlackValueMin = (uint)ServerStateNode_Root.Instance.Camera.BlackValueMin.Get();
			m_MultipleTrackBarGamma.OuterMin1 = (int)iBlackValueMin;
			
			uint iWhiteValueMax = (uint)ServerStateNode_Root.Instance.Camera.WhiteValueMax.Get();
			m_MultipleTrackBarGamma.OuterMax2 = (int)iWhiteValueMax;
		
			uint iWhiteValueMin = (uint)ServerStateNode_Root.Instance.Camera.WhiteValueMin.Get();
			m_MultipleTrackBarGamma.OuterMin2 = (int)iWhiteValueMin;

			// Percentages are the slider value over the width of its outer range; black 50 with an
			// outer range of 0 to 1000 shows "5 %". The division is floating point, so equal outer
			// min and max give Infinity or NaN rather than an exception.
			double black = 100.0 *((VelmeTro.GUI.RALVONOMultipleTrackBar)m_MultipleTrackBarGamma).Value1 / (m_MultipleTrackBarGamma.OuterMax1  - m_MultipleTrackBarGamma.OuterMin1 );				
			double white = 100.0 *((VelmeTro.GUI.RALVONOMultipleTrackBar)m_MultipleTrackBarGamma).Value3 / (m_MultipleTrackBarGamma.OuterMax2  - m_MultipleTrackBarGamma.OuterMin2 );
			
			m_LabelBlack.Text = System.Math.Round(black,1).ToString() + " %";
			m_LabelWhite.Text = System.Math.Round(white,1).ToString() + " %";
		}

		/// <summary>
		/// refresh dual light
		/// </summary>
		protected void UpdateDualLightModeControls()
		{
			bool bDualState = false;
			// Mode 1 selects the high-light button; any other value selects low light.
			int nLightMode = (int)ServerStateNode_Root.Instance.Camera.DualLightModeValue.Get();
			
			if (nLightMode == 1)
				bDualState = true;
			
			m_RButtonHighLight.Checked = bDualState;
			m_RButtonLowLight.Checked = !m_RButtonHighLight.Checked;			
		}

		/// <summary>
		/// Cooler modus
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_RButtonCoolerModeOn_CheckedChanged(object sender, System.EventArgs e)
		{
			// Writes the new cooler state to the camera node, then notifies observers so other
			// views refresh.
			ServerStateNode_Root.Instance.Camera.SwitchCooler.Set((object)m_RButtonCoolerModeOn.Checked);
			m_Observer.Update();
		}

		protected void UpdateCoolerModeControls()
		{
			// The off button is always set to the opposite of the on button, so exactly one of the
			// pair is checked.
			m_RButtonCoolerModeOn.Checked = (bool)ServerStateNode_Root.Instance.Camera.SwitchCooler.Get();
			m_RButtonCoolerModeOff.Checked = !m_RButtonCoolerModeOn.Checked;
		}
		#endregion

		#region camera description
		/// <summary>
		/// update description controls of camera
		/// </summary>
		protected void UpdateDescriptionControls()
		{
			// Only for cameras with two light paths: compares the active camera's port index with
			// the default camera index.
			bool b1CanDo = (bool)ServerStateNode_Root.Instance.Camera.CanDo2Cameras.Get(); // does camera support two light paths

			if ( b1CanDo )
			{
				int finalIndex = (int)ServerStateNode_Root.Instance.Camera.DefaultCameraIndex.Get();
				int activeIndex = (int)ServerStateNode_Root.Instance.Camera.ActiveCameraIndex.Get();

				HWServerConnection.ServerStateNode_CameraInfo sNode = (HWServerConnection.ServerStateNode_CameraInfo)ServerStateNode_Root.Instance.Camera.CameraList[activeIndex];
				if ( sNode.PortIndex.Value == finalIndex )
				{
					// The Contains check stops the suffix from being added again when this refresh
					// runs repeatedly.
					if ( ! m_LabelFWDescription.Text.Contains("Default Camera") )
					{
						m_LabelFWDescription.Text += " | Default Camera";
					}
				}
				else
				{
					// When the active camera is not the default, the suffix is removed, leaving
					// the rest of the description as it was.
					m_LabelFWDescription.Text = m_LabelFWDescription.Text.Replace(" | Default Camera","");
				}

			}

		}

		#endregion

		#region resize dialog
		/// <summary>
		/// resays the tab control
		/// </summary>
		protected void ResizeTabControl()
		{
			// Sizes the parent to the value row plus a 15 px margin, so it depends on
			// ResizeValueControls having placed m_LabelExposureValue first.
			Parent.Height = m_LabelExposureValue.Bottom + 15;
		}

		/// <summary>
		/// resizes the value controls
		/// </summary>
		protected void ResizeValueControls()
		{
			// Lays out one row below the tab control, left to right. Each control's x comes from
			// the previous control's Right plus 15, so the order of these lines matters. Captions
			// sit 35 px and values 33 px below the tab control.
			m_LabelBinning.Location = new Point(m_TabControl.Left,m_TabControl.Bottom+35);
			m_LabelBinningValue.Location = new Point(m_LabelBinning.Right+15,m_TabControl.Bottom+33);
			
			m_LabelImageSize.Location = new Point(m_LabelBinningValue.Right+15,m_TabControl.Bottom+35);
			m_LabelImageSizeValue.Location = new Point(m_LabelImageSize.Right+15,m_TabControl.Bottom+33);
			
			m_LabelExposure.Location = new Point(m_LabelImageSizeValue.Right+15,m_TabControl.Bottom+35);
			m_LabelExposureValue.Location = new Point(m_LabelExposure.Right+15,m_TabControl.Bottom+33);

			m_LabelSpeed.Location = new Point(m_LabelExposureValue.Right+15,m_TabControl.Bottom+35);
			m_LabelSpeedValue.Location = new Point(m_LabelSpeed.Right+15,m_TabControl.Bottom+33);

			if ( (bool)ServerStateNode_Root.Instance.Camera.CanDoFactoryDefaultSettings.Get() )
			{
				m_FactoryDefaultButton.Location = new Point(m_LabelExposureValue.Right+15,m_TabControl.Bottom+33);
			}
			// The temperature label is placed after the speed value, and only when the camera has
			// temperature support.
			if ( m_bCanDoTemperature )
			{
				m_LabelTemperature.Location = new Point(m_LabelSpeedValue.Right+15, m_TabControl.Bottom+40);
			}
		}

        


		#endregion 
		#region gain calibration
		/// <summary>
		/// resets the external gain parameters to reset histogramm values
		/// </summary>
		void ResetHistogramValues()
		{
			// Puts gamma at 1 and gain at 0, and opens black and white to their full limits, then
			// calls SubjectManager.Update so the new values reach subscribers.
			ServerStateNode_Root.Instance.Camera.Gamma.Set((object)1.0f);
			ServerStateNode_Root.Instance.Camera.GainValue.Set((object)0.0f);
			ServerStateNode_Root.Instance.Camera.BlackValue.Set(ServerStateNode_Root.Instance.Camera.BlackValueMin.Get());
			ServerStateNode_Root.Instance.Camera.WhiteValue.Set(ServerStateNode_Root.Instance.Camera.WhiteValueMax.Get());
			SubjectManager.Update();
		}
		/// <summary>
		/// stop gain calibration
		/// </summary>
		void StopGainCalibration()
		{
			Command_StopGainCalibration cmdStop = new Command_StopGainCalibration();
			// Stop, prepare and start all target the element currently selected in the experiment
			// tree.
			cmdStop.CurrentDCObjectID = (int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get(); 
			cmdStop.Do();
		}

		/// <summary>
		/// starts to calibrate the gain
		/// </summary>
		void StartGainCalibrationPrepare()
		{
			Command_StartPrepareGainCalibration cmdStart = new Command_StartPrepareGainCalibration();
			cmdStart.CurrentDCObjectID = (int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get();

			// Uses the user's slider values only when the sliders are enabled; otherwise threshold
			// 3 and the class constants are sent.
			if ( m_bGainCalibrationSliderEnable )
			{
				cmdStart.nGainCalibrationThreshold = m_TrackbarGainCalibrationThreshold.Value;
				cmdStart.nGainCalibrationMaxGreyValue = m_TrackbarGainCalibrationMaxGreyValue.Value;			
				cmdStart.nGainCalibrationEMGainStepSize = m_TrackbarGainCalibrationEMGainStepSize.Value;
			}
			else
			{
				cmdStart.nGainCalibrationThreshold = 3;
				cmdStart.nGainCalibrationMaxGreyValue = GAIN_CALIBRATION_MAXGREYVALUE;	
				cmdStart.nGainCalibrationEMGainStepSize = GAIN_CALIBRATION_EMSTEPSIZE;
			}

			cmdStart.Do();
		}

		/// <summary>
		/// starts to calibrate the gain
		/// </summary>
		void StartGainCalibration()
		{
			Command_StartGainCalibration cmdStart = new Command_StartGainCalibration();
			cmdStart.CurrentDCObjectID = (int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get();
			cmdStart.Do();
		}

		/// <summary>
		/// aborts the gain calibration once the timer elapses
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Timer_Tick_AbortGainCalibration(object sender, System.EventArgs e)
		{
			// Each timer aborts once and then stops itself, so a given timer runs
			// AbortGainCalibration once.
			System.Windows.Forms.Timer timer = sender as System.Windows.Forms.Timer;
			AbortGainCalibration();
			timer.Stop();
		}

		/// <summary>
		/// result of the prepare gain calibration
		/// </summary>
		/// <param name="nResult"></param>
		void GainCalibrationPrepareResult(int nResult)
		{
			// A new timer is made on every call but started only for results 1 to 3, which show a
			// message and abort after 3000 ms. Result 0 marks calibration active, notifies
			// observers and sends the start command. Other codes leave the form text unchanged.
			// With no form open, nothing at all happens.
			System.Windows.Forms.Timer TimerGainCalibration = new Timer();
			TimerGainCalibration.Tick += new EventHandler(Timer_Tick_AbortGainCalibration);
			TimerGainCalibration.Interval = 3000;

			if ( m_GainCalibrationRunningForm != null )
			{
				switch (nResult)
				{
					case 0:
						ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalContolIsActive.Set((object)true);
						
						m_Observer.Update();
						m_GainCalibrationRunningForm.DisplayText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_GainCalibrationRunning");
						StartGainCalibration();
						break;
					case 2: 
						// too bright	
						m_GainCalibrationRunningForm.DisplayText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_GainCalibrationBright");
						TimerGainCalibration.Start();
						break;
					case 1: 
						// too dark
						m_GainCalibrationRunningForm.DisplayText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_GainCalibrationDark");
						TimerGainCalibration.Start();
						break;
					case 3: 
						// too inhomogeneous
						m_GainCalibrationRunningForm.DisplayText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_GainCalibrationInhomogeneous");
						TimerGainCalibration.Start();
						break;
					default:	
						break;
				}
				m_GainCalibrationRunningForm.Invalidate();
			}
		}

		/// <summary>
		/// ready for starting calibration
		/// </summary>
		/// <param name="nPrepareValue"></param>
		void GainCalibrationPrepaeFinish(int nPrepareValue)
		{
			// Lets the user press OK again on the running form, if one is open.
			if ( m_GainCalibrationRunningForm != null )
			{
				m_GainCalibrationRunningForm.m_ButtonOK.Enabled = true;
			}
		}
		#region gain calibration running form
		/// <summary>
		/// shows/hide gain calibration form
		/// </summary>
		/// <param name="bState"></param>
		void ShowGainCalibrationRunningForm(bool bState)
		{
			if ( bState )
			{
				// Each call with true creates a new form and attaches the cancel and OK handlers.
				// The form is shown non-modally and enlarged from its default size: 200 by 100
				// becomes 400 by 250.
				m_GainCalibrationRunningForm = new LASLife.Modules.ColorCameraWBRunningForm();
				m_GainCalibrationRunningForm.m_ButtonCancel.Click +=new EventHandler(m_ButtonCancel_Click);
				m_GainCalibrationRunningForm.m_ButtonOK.Click += new EventHandler(m_ButtonOK_Click);
				
				m_GainCalibrationRunningForm.EnableCancelButton = true;
				m_GainCalibrationRunningForm.EnableOKButton = true;
				m_GainCalibrationRunningForm.m_ButtonOK.Enabled = true;

				m_GainCalibrationRunningForm.TopMost = false;
				m_GainCalibrationRunningForm.FontSize = 9;
				m_GainCalibrationRunningForm.TextAlignment = StringAlignment.Near;
				
				m_GainCalibrationRunningForm.DisplayText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_GainCalibrationNote");
				m_GainCalibrationRunningForm.Size = new System.Drawing.Size((int)(m_GainCalibrationRunningForm.Size.Width*2.0),(int)(m_GainCalibrationRunningForm.Size.Height*2.5));
					
				m_GainCalibrationRunningForm.Show();
				m_GainCalibrationRunningForm.BringToFront();	
				m_GainCalibrationRunningForm.Invalidate();
			}
			else
			{
				// Clearing the field after Close makes the later callbacks (prepare result,
				// finish, OK) skip their form updates.
				if(m_GainCalibrationRunningForm != null)
				{
					m_GainCalibrationRunningForm.Close();
					m_GainCalibrationRunningForm = null;
				}
			}
		}

		private void m_ButtonCancel_Click(object sender, System.EventArgs e)
		{
			AbortGainCalibration();
		}

		private void m_ButtonOK_Click(object sender, System.EventArgs e)
		{
			// Shrinks the form to 300 by 100 with the "prepare" text. The prepare command is sent
			// even when no form is open.
			if (m_GainCalibrationRunningForm != null)
			{
				m_GainCalibrationRunningForm.EnableOKButton = false;
				m_GainCalibrationRunningForm.Size = new System.Drawing.Size(300,100);
				m_GainCalibrationRunningForm.DisplayText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_GainCalibrationPrepare");
				m_GainCalibrationRunningForm.Invalidate();
			}
			StartGainCalibrationPrepare();
		}
		#endregion 
		/// <summary>
		/// stops gain calibration
		/// </summary>
		void AbortGainCalibration()
		{
			// Clears the calibration-active and in-scan processing flags before sending stop. It
			// then closes the form and notifies observers, and unchecks the gain calibration
			// checkbox last.
			ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalContolIsActive.Set((object)false);
			ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.IsActive.Set((object)false);

			StopGainCalibration();

			ShowGainCalibrationRunningForm(false);

			m_Observer.Update();

			this.m_CheckBoxGainCalibrationControls.Checked = false; 
		}

		/// <summary>
		/// finish gain correction calibration
		/// </summary>
		void GainCalibrationFinish()
		{
			// Shows the success text, then starts a 3000 ms timer whose tick calls
			// AbortGainCalibration, so the message stays for about 3 s before the flags are
			// cleared and the form closes.
			if ( m_GainCalibrationRunningForm != null )
			{
				m_GainCalibrationRunningForm.DisplayText = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_GainCalibrationSuccess");
				m_GainCalibrationRunningForm.Invalidate();	
			}
			System.Windows.Forms.Timer TimerGainCalibration = new Timer();
			TimerGainCalibration.Tick += new EventHandler(Timer_Tick_AbortGainCalibration);
			TimerGainCalibration.Interval = 3000;
			TimerGainCalibration.Start();
		}

		/// <summary>
		/// enable gain calibration controls
		/// </summary>
		void EnableGainCalibration()
		{
			// Enables or disables the gain calibration inputs and start button together, following
			// the stored definition flag rather than the checkbox directly.
			bool bState = (bool)ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlDefinitionIsActive.Get();
			m_TextBoxGainCalibrationThreshold.Enabled = bState;
			m_TextBoxGainCalibrationROIY.Enabled = bState;
			m_TextBoxGainCalibrationROIX.Enabled = bState;
			m_TextBoxGainCalibrationMaxGreyValue.Enabled = bState;

			m_TrackbarGainCalibrationThreshold.Enabled = bState;
			m_TrackbarGainCalibrationMaxGreyValue.Enabled = bState;
			
			m_ButtonGainCalibrationStart.Enabled = bState;

			m_TrackbarGainCalibrationEMGainStepSize.Enabled = bState;
			m_TextBoxGainCalibrationEMGainStepSize.Enabled = bState;
		}
		#endregion 
		#region mirror
		private void m_CheckBoxMirrorY_CheckedChanged(object sender, System.EventArgs e)
		{
			// Writes the Y mirror flag from the checkbox to the camera node, then notifies
			// observers.
			ServerStateNode_Root.Instance.Camera.MirrorY.Set((object)m_CheckBoxMirrorY.Checked);
			m_Observer.Update();
		}

		private void m_CheckBoxMirrorX_CheckedChanged(object sender, System.EventArgs e)
		{
			// Writes the X mirror flag from the checkbox to the camera node, then notifies
			// observers.
			ServerStateNode_Root.Instance.Camera.MirrorX.Set((object)m_CheckBoxMirrorX.Checked);
			m_Observer.Update();
		}
		#endregion
		
		#region cooler
		private void m_RButtonCoolerOn_CheckedChanged(object sender, System.EventArgs e)
		{
			// Writes this button's checked state to the same SwitchCooler node that
			// m_RButtonCoolerModeOn_CheckedChanged writes.
			ServerStateNode_Root.Instance.Camera.SwitchCooler.Set((object)m_RButtonCoolerOn.Checked);
			m_Observer.Update();
		}
		#endregion 

		/// <summary>
		/// show/hide test controls
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_CheckBoxTestControls_CheckedChanged(object sender, System.EventArgs e)
		{
			// Stores the checkbox state in the camera node and notifies observers.
			ServerStateNode_Root.Instance.Camera.CheckBoxTestControls.Set((object)m_CheckBoxTestControls.Checked);
			m_Observer.Update();
		}
		
		/// <summary>
		/// enable diasble Gain Calibration options
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_CheckBoxGainCalibrationControls_CheckedChanged(object sender, System.EventArgs e)
		{
			// The flag is stored first, because EnableGainCalibration reads it back from the node
			// to decide which controls to enable.
			ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlDefinitionIsActive.Set((object)m_CheckBoxGainCalibrationControls.Checked);
			EnableGainCalibration();
			m_Observer.Update();
		}
	}
}
