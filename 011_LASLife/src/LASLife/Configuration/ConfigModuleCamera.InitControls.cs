namespace LASLife.Configuration{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Threading;
	
	using HWServerConnection;
	using SoftwarePatterns;
	using ResLibrary;
	using VelmeTro.GUI;
	


	
	/// <summary>
	/// Summary description for ConfigModuleCamera.
	/// </summary>
	public partial class ConfigModuleCamera:ConfigBaseModule{


		/// <summary>Specify the scanner cooler mode</summary>
		protected void InitCoolerModeControls() {
			// Camera server can support only one video port cooler mode.
			// If Camera server can't support cooler control, cooler mode will not be enabled.

			try{
				// If the capability query throws, the catch below shows a message and the cooler
				// controls keep whatever state they had before.
				m_bCanDoCoolerControl = (bool)(HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoControlCooler.Get());
				m_PanelCoolerMode.Enabled = m_bCanDoCoolerControl;
				m_LabelCoolerMode.Enabled = m_bCanDoCoolerControl;							
				m_RButtonCoolerModeOn.Enabled = m_bCanDoCoolerControl;
				new LASLife.Modules.ScanDependentEnabler(m_RButtonCoolerModeOn);				
				m_RButtonCoolerModeOff.Enabled = m_bCanDoCoolerControl;
				new LASLife.Modules.ScanDependentEnabler(m_RButtonCoolerModeOff);			

				// Current cooler mode is read only when the server supports cooler control.
				if (m_bCanDoCoolerControl==true){	
					UpdateCoolerModeControls();				
				}
				// The panel is shown only when cooler control is supported; otherwise it stays
				// hidden.
				m_PanelCoolerMode.Visible = m_bCanDoCoolerControl;
			}
			catch(Exception ex){
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);			
				RALVONOMessageBox.Show (ResObj.Instance.GetString("ID_ConfigModuleCamera_MessageBox2"));
				return;			
			}
		}

		/// <summary>
		/// Specify the camera color mode.
		/// </summary>
		protected void InitColorModeControls() {
			// Bug fix 172474.
			//If a color scanhead changes to bw mode then the color option should not be activated

			
			try{
				bool bCamIsColor = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.IsColor.Get();
				bool bCanDoColor = (bool)(HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoColour).Get();
				// The colour option is checked only when the current format is colour and the
				// camera can do colour. The no-colour option is its exact complement, so exactly
				// one of the two is always checked.
				m_RButtonColor.Checked		= (bCamIsColor == false) ? false : bCanDoColor;
				m_RButtonNoColor.Checked	= ((bCamIsColor == false) || (bCanDoColor == false));
				m_LabelColorMode.Enabled	= bCanDoColor;
				m_RButtonColor.Enabled		= bCanDoColor;
				m_RButtonNoColor.Enabled	= bCanDoColor;
				ColorEnabler.SetAdditionalEnableState(bCanDoColor);
				ColorEnabler1.SetAdditionalEnableState(bCanDoColor);
			}catch(Exception ex){
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);			
				RALVONOMessageBox.Show (ResObj.Instance.GetString("ID_ConfigModuleCamera_MessageBox2"));
				return;			
			}
		}

		/// <summary>Specify the bit depth of the CCD camera.</summary>
		protected void InitResolutionControls() {
			// Bug Fix 154160
			// This function has to ignore a mounts changing of the camera 
			// which may have a different possible bit range. The function is
			// in a event that be raised after client have done connect_ini 
			// and that camera in HWServer have to be occupied : otherwise there
			// is a inconsistence in the middle of the operation after focus
			// of mouse has gone away.

			try{
				m_ResolutionList = (System.Array)HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.ResolutionList.Get();
				uint	nRes = (uint)(HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.Resolution.Get());
				int		n=0;
				
				// Each combo index equals its index in m_ResolutionList, so the two must stay in
				// step.
				m_ComboBoxResolution.Items.Clear();
				foreach(uint res in m_ResolutionList){
					m_ComboBoxResolution.Items.Add(res + " Bit");
					// insert marker of current bit depth
					if (res == nRes) {
						// If the current resolution is not in the list, no entry is selected.
						m_ComboBoxResolution.SelectedIndex = n;
					}
					n++;
				}
			}catch(Exception ex){
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);			
				RALVONOMessageBox.Show (ResObj.Instance.GetString("ID_ConfigModuleCamera_MessageBox3"));
				return;			
			}
		}

		
#region Online Max Projection

		/// <summary>
		/// Initializiation
		/// </summary>
		private void InitOnlineMaxProjection()
		{
			// There is no try block here, so server exceptions reach the caller.
			bool bAllowed = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoOnlineMaxProjection.Get();
			m_CheckBoxOnlineMaxProjection.Enabled = bAllowed;
			new LASLife.Modules.ScanDependentEnabler(m_CheckBoxOnlineMaxProjection);			
			m_CheckBoxOnlineMaxProjection.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsOnlineMaxProjectionActive.Get();
		}

#endregion


		/// <summary>Specify the scanner mount's magnification.</summary>
		protected void InitMountMagnificationControls(){
			// BugFix 172610:
			//When a camera with 2 possible ScanHeads (e.g. 0.7 and -0.7) is used all mountsizes should be allowed 
			//independent from the default mountsize.

			// initialize m_MountList
			try{
				m_MountList = new System.Collections.ArrayList();

				double currMountSize=(double)HWServerConnection.ServerStateNode_Root.Instance.Camera.CMountMagnification.Get();
				m_ComboBoxMountMag.Items.Clear();
			
				// With two cameras, only the current mount magnification is offered.
				if((bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDo2Cameras.Get()){
					m_MountList.Add(currMountSize);
					// insert actual mount magnification in ComboBoxMountMag
					m_ComboBoxMountMag.Items.Add(currMountSize + "x");
					m_ComboBoxMountMag.SelectedIndex = 0;
				}
				else{
					// MountList[] defines current mount sizes
					m_MountList.Add(0.35);
					m_MountList.Add(0.40);
					m_MountList.Add(0.50);
					m_MountList.Add(0.55);
					m_MountList.Add(0.63);
					m_MountList.Add(0.70);
					m_MountList.Add(-0.70);
					m_MountList.Add(0.80);
					m_MountList.Add(1.00);
					m_MountList.Add(1.25);
					m_MountList.Add(1.60);

					// insert actual mount magnification in ComboBoxMountMag
					m_ComboBoxMountMag.Items.Add("0.35x");
					m_ComboBoxMountMag.Items.Add("0.40x");
					m_ComboBoxMountMag.Items.Add("0.50x");
					m_ComboBoxMountMag.Items.Add("0.55x");
					m_ComboBoxMountMag.Items.Add("0.63x");
					m_ComboBoxMountMag.Items.Add("0.70x");
					m_ComboBoxMountMag.Items.Add("-0.70x");
					m_ComboBoxMountMag.Items.Add("0.80x");
					m_ComboBoxMountMag.Items.Add("1.00x");			
					m_ComboBoxMountMag.Items.Add("1.25x");			
					m_ComboBoxMountMag.Items.Add("1.60x");
		
					// Exact double comparison. A server value that matches no entry leaves the
					// combo with no selection.
					for(int nNdx=0;nNdx<m_MountList.Count;nNdx++){
						double nCurrMountSize = (double)m_MountList[nNdx];
						if(nCurrMountSize == currMountSize){
							m_ComboBoxMountMag.SelectedIndex = nNdx;
						}
					}
				}
				
			}catch(Exception ex){
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);			
				RALVONOMessageBox.Show (ResObj.Instance.GetString("ID_ConfigModuleCamera_MessageBox4"));
				return;			
			}
		}

		/// <summary>Set speed and port combo Box.</summary>
		protected void InitSpeedAndPortList(){

			// Bug fix 172340:
			// Different speed&ports lists are built by the hardware server depending on the CMC/ FOV size
			// and stored in the server state tree under the Camera node.
			// The client must only present the lists to the user.

			// If Camera  has one or more speed&port constellation, this list will be created here.
			// If Camera  has no speed&port constellation,  this list will be empty

			// BugFix 172720:
			// the Camera Speed and Port list is disabled when the camera can't change speed and port
			try{
				bool canDoSpeedPort=(bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoChangeSpeedAndPort.Get();

				m_ComboBoxSpeedAndPort.Items.Clear();
				// Text is cleared so an old entry is not shown when the list turns out empty or
				// unsupported.
				m_ComboBoxSpeedAndPort.Text = "";

				m_PanelSpeedAndPortRoper.Enabled = canDoSpeedPort;
				m_LabelSpeedAndPort.Enabled = canDoSpeedPort;
				m_ComboBoxSpeedAndPort.Enabled = canDoSpeedPort;
				new LASLife.Modules.ScanDependentEnabler(m_ComboBoxSpeedAndPort);

				if(canDoSpeedPort){
					string strUnit	= (string)HWServerConnection.ServerStateNode_Root.Instance.Camera.SpeedAndPortList.ReadoutSpeedUnit.Get();
					int nSelect		= (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.SpeedAndPortList.CurrentIndex.Get();
					int nCount		= (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.SpeedAndPortList.CountEntry.Get();

					// A count of zero leaves the combo empty and blank.
					if (nCount > 0){
						for (int i=0; i<nCount; i++){
							HWServerConnection.ServerStateNode_SpeedAndPortEntry entry = (HWServerConnection.ServerStateNode_SpeedAndPortEntry)HWServerConnection.ServerStateNode_Root.Instance.Camera.SpeedAndPortList[i];
							string str = CreateSpeedAndPortString((string)entry.PortName.Get(), (float)entry.ReadoutSpeed.Get(), strUnit);
							m_ComboBoxSpeedAndPort.Items.Add(str);
							// After the loop the text shows the last entry, unless a valid index
							// below selects another one.
							m_ComboBoxSpeedAndPort.Text = str;
						}
						// An index at or past the count is ignored and the text keeps the last
						// entry.
						if (nSelect < nCount){
							m_ComboBoxSpeedAndPort.SelectedIndex = nSelect;
						}
					}
				}
				m_ComboBoxSpeedAndPort.Update();
			}catch(Exception ex){
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);			
				RALVONOMessageBox.Show (ResObj.Instance.GetString("ID_ConfigModuleCamera_MessageBox5"));
				return;			
			}
		}

		/// <summary>
		/// Specify the scanner mode of operation.
		/// It will be used only in CCD camera.If camera hasn't CCDmode
		/// only infomation in configuration has to be shown so this control 
		/// will not be visible.
		/// </summary>
		protected void InitCCDModeControls()
		{
			// Bug fix 172434.
			//CCD specific parameters are now accessible via the Camera state node.

			m_bCanDoCCDmode = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoCCDnormalMode.Get();
			if (m_bCanDoCCDmode == true){
				m_RButtonCCDNORMAL.Checked = (bool)(HWServerConnection.ServerStateNode_Root.Instance.Camera.CCDnormalMode.Get());
				new LASLife.Modules.ScanDependentEnabler(m_RButtonCCDNORMAL);
				// EM mode is checked exactly when normal mode is not.
				m_RButtonCCDEM.Checked = !m_RButtonCCDNORMAL.Checked;
				new LASLife.Modules.ScanDependentEnabler(m_RButtonCCDEM);
			}
			// The panel is hidden when the camera has no CCD mode.
			m_PanelCCDMode.Visible = m_bCanDoCCDmode;
		}

		protected void InitTestControls()
		{
			// Bug fix 172476.
			//TestControlGUI is always disabled.
			m_bCanDoTestControls = false;

			// The flag is set to false just above, so only the else branch runs and the panel is
			// always hidden.
			if (m_bCanDoTestControls == true)
			{
				m_CheckBoxTestControls.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CheckBoxTestControls.Get();
				m_PanelTestControls.Visible = true;
				m_PanelTestControls.Enabled = true;
			}
			else
			{
				m_PanelTestControls.Visible = false;
				m_PanelTestControls.Enabled = false;
			}
		}

		/// <summary>
		/// Allows for operation of the RTS
		/// </summary>
		protected void InitGainCalibrationControls()
		{
			m_bCanDoGainCalibrationControls = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoGainCalibration.Get();
			// The panel is shown only when calibration is supported, the ATL mode is PointScan and
			// the GIST step is Range. The non-short-circuit & evaluates all three values.
			bool bIsPointScanMode	= ((int)BRABETIX.EATLUIMode.PointScan == HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value);
			bool bIsInRangeState = (HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value == (int)BRABETIX.EGIST_Step.Range);
			m_PanelGainCalibrationControls.Visible	= m_bCanDoGainCalibrationControls & bIsPointScanMode & bIsInRangeState;
			m_PanelGainCalibrationControls.Enabled	= m_bCanDoGainCalibrationControls & bIsPointScanMode & bIsInRangeState;

			// Special for TrackbarGainCalibration ThresholdValue
			m_TrackbarGainCalibrationThreshold.Maximum = 100;
			m_TrackbarGainCalibrationThreshold.Minimum = 0;
			m_TrackbarGainCalibrationThreshold.ShowTicks = false;
			m_TrackbarGainCalibrationMaxGreyValue.ShowTicks = false;
			m_TrackbarGainCalibrationEMGainStepSize.ShowTicks = false;


			if(m_bCanDoGainCalibrationControls == true){
				UpdateGainCalibrationSettings();
				// The prepare result is reset to -1 before the observer refreshes.
				HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlPrepareResult.Set(-1);
				m_Observer.Update();
			}
			// This runs whether or not calibration is supported.
			EnableGainCalibration();
		}
		#region Camera Fan Control

		protected void InitCameraFanSettings(){
			try{
				m_bCanDoFanControl = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoFanControl.Get();
				m_PanelFan.Enabled = m_bCanDoFanControl;
				m_PanelFan.Visible = m_bCanDoFanControl;

				if (m_bCanDoFanControl == true)
				{
					// Minimum and Maximum are set before Value. TrackBar rejects a Value outside
					// its range with ArgumentOutOfRangeException, which the catch only logs.
					m_TrackBarFanControl.Minimum = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.FanMinValue.Get();
					m_TrackBarFanControl.Maximum = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.FanMaxValue.Get();
					m_TrackBarFanControl.Value = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.FanControlValue.Get();
					m_LabelFanIntensityB.Text = m_TrackBarFanControl.Maximum.ToString();
					m_LabelFanIntensityA.Text = m_TrackBarFanControl.Minimum.ToString();
					new LASLife.Modules.ScanDependentEnabler(m_TrackBarFanControl);
					new LASLife.Modules.ScanDependentEnabler(m_TextBoxFan);
					UpdateCameraFanSettings();
				}
			}
			catch(Exception ex){
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);	
			}
		}

#endregion

		#region Camera Temperature Control

		/// <summary>
		/// Special initialization method for the temperature control
		/// </summary>
		protected void InitCameraTemperatureSettings()
		{	
			try	{
				m_bCanDoTemperature				= (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoTemperatureControl.Get();
				bool bCanDoTemperatureOnlyRead	= (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoTemperatureControlOnlyRead.Get();
				bool bCanDoCoolerControl		= (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoControlCooler.Get();
				m_PanelTemperature.Enabled		= m_bCanDoTemperature;
	
				if (m_bCanDoTemperature == true)
				{
					if(bCanDoCoolerControl){
						m_RButtonCoolerOn.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.SwitchCooler.Get();
						// The handler is attached after Checked is read from the server, so the
						// initial assignment does not raise it.
						m_RButtonCoolerOn.CheckedChanged +=new EventHandler(m_RButtonCoolerOn_CheckedChanged);
						m_RButtonCoolerOff.Checked = !m_RButtonCoolerOn.Checked;
						CoolerEnabler.Add(m_RButtonCoolerOff);
						CoolerEnabler1.Add(m_RButtonCoolerOn);
					}else{
						// Without cooler control both buttons are taken out of the enablers and
						// disabled, so they stay off.
						CoolerEnabler.Remove(m_RButtonCoolerOff);
						CoolerEnabler1.Remove(m_RButtonCoolerOn);
						m_RButtonCoolerOn.Enabled = false;
						m_RButtonCoolerOff.Enabled = false;
					}
					// The set value goes through the text box. Line 370 parses it with
					// Convert.ToInt16, so non-integer text throws and is only logged.
					m_TextBoxDesiredTemperature.Text	= Convert.ToString(HWServerConnection.ServerStateNode_Root.Instance.Camera.TemperatureSetValue.Get());
					// Read-only temperature leaves the text box and slider visible but disabled.
					// It also removes them from the enablers so they are not switched back on.
					m_TextBoxDesiredTemperature.Enabled	= !bCanDoTemperatureOnlyRead;
					
					m_TrackBarTemperature.Minimum		= (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.TemperatureMinValue.Get();
					m_TrackBarTemperature.Maximum		= (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.TemperatureMaxValue.Get();
					m_TrackBarTemperature.Value			= (int)Convert.ToInt16(m_TextBoxDesiredTemperature.Text);
					m_TrackBarTemperature.Enabled		= !bCanDoTemperatureOnlyRead;

					if(bCanDoTemperatureOnlyRead){
						TemperatureEnabler.Remove(m_TextBoxDesiredTemperature);
						TemperatureEnabler1.Remove(m_TrackBarTemperature);
					}else{
						TemperatureEnabler.Add(m_TextBoxDesiredTemperature);
						TemperatureEnabler1.Add(m_TrackBarTemperature);
					}
					m_LabelIntensityA.Text				= m_TrackBarTemperature.Minimum.ToString();
					m_LabelIntensityB.Text				= m_TrackBarTemperature.Maximum.ToString();

					// Start Task, Which can read Temperature-Status  periodically
					m_tTemperatureStatus = new System.Windows.Forms.Timer();
					m_tTemperatureStatus.Tick += new System.EventHandler(m_tTemperatureStatus_Tick);

					m_tTemperatureStatus.Interval = nRequireTemperature;
					m_tTemperatureStatus.Start();

					UpdateCameraTemperatureSettings();
				}
				// The panel is hidden when temperature control is not supported.
				m_PanelTemperature.Visible = m_bCanDoTemperature;
			}catch(Exception ex){
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);	
			}
		}
#endregion

		#region Camera Vertical Clock Speed and Voltage Control
		/// <summary>
		/// InitVerticalClockSpeedControls
		/// </summary>
		protected void InitVerticalClockSpeedControls(){
			// Bug fix 172481.
			//The CCD camera specific management of the vertical shift speed in now available through state tree objects.

			try{
				bool bCanDoVShiftSpeed			= (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoVShiftSpeed.Get();
				bool bCanDoVerticalClockVoltage	= (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoVerticalClockVoltage.Get();

				m_PanelVerticalClockSpeed.Enabled		= bCanDoVShiftSpeed;
				m_ComboBoxVerticalClockSpeed.Enabled	= bCanDoVShiftSpeed;
				new LASLife.Modules.ScanDependentEnabler(m_ComboBoxVerticalClockSpeed);
	
				if (bCanDoVShiftSpeed == true){
					if(bCanDoVerticalClockVoltage){	// showing speed
						// The speed list is filled only when both vertical speed and clock voltage
						// are supported.
						m_VShiftspeedList = (Array)HWServerConnection.ServerStateNode_Root.Instance.Camera.VSpeedList.Get(); 
						int nVShiftSpeedIndex = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.VShiftSpeedIndex.Get();
						m_ComboBoxVerticalClockSpeed.Items.Clear();
						m_ComboBoxVerticalClockSpeed.Text = "Shift speed";
					
						// Each combo index equals its position in m_VShiftspeedList.
						// VShiftSpeedIndex must lie inside that list, or the catch below reports
						// the failure.
						foreach(float speed in m_VShiftspeedList){
							m_ComboBoxVerticalClockSpeed.Items.Add("Shift speed " + speed + " µsec");
						}
						m_ComboBoxVerticalClockSpeed.SelectedIndex = nVShiftSpeedIndex;
					}
				}				
				// Speed and voltage share this panel, which is visible only when both capabilities
				// are present. InitVerticalClockVoltageControls applies the same rule.
				m_PanelVerticalClockSpeed.Visible = bCanDoVShiftSpeed & bCanDoVerticalClockVoltage;
			}
			catch(Exception ex){
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);			
				RALVONOMessageBox.Show ("Can't initialize InitVerticalClockSpeed.");
				return;			
			}
		}

		/// <summary>
		/// InitFactoryDefaultControls
		/// </summary>
		protected void InitFactoryDefaultControls(){
			// Bug fix 172476.
			//Factory default settings are management through state tree objects.
			bool bCanDoFactoryDefaultSettings = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoFactoryDefaultSettings.Get();
			m_FactoryDefaultButton.Visible = bCanDoFactoryDefaultSettings;
		}

		/// <summary>
		/// InitVerticalClockVoltageControls
		/// </summary>
		protected void InitVerticalClockVoltageControls(){

			// Bug fix 172481.
			//The CCD camera specific management of the vertical clock voltage index is now available
			//in the tree as VClockVoltageIndex.

			
			try{
				bool bCanDoVerticalClockVoltage = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoVerticalClockVoltage.Get();
				bool bCanDoVShiftSpeed	 = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoVShiftSpeed.Get();
	
				m_ComboBoxVerticalClkVoltage.Enabled = bCanDoVShiftSpeed;
				new LASLife.Modules.ScanDependentEnabler(m_ComboBoxVerticalClkVoltage);

				if (bCanDoVerticalClockVoltage == true){
					if(bCanDoVShiftSpeed){	// showing voltage
						m_ComboBoxVerticalClkVoltage.Items.Clear();
						m_ComboBoxVerticalClkVoltage.Text = "Vertical clock voltage";
						// Five fixed entries, so VClockVoltageIndex must be between 0 and 4.
						m_ComboBoxVerticalClkVoltage.Items.Add("Clock voltage normal");
						m_ComboBoxVerticalClkVoltage.Items.Add("Clock voltage +1");
						m_ComboBoxVerticalClkVoltage.Items.Add("Clock voltage +2");
						m_ComboBoxVerticalClkVoltage.Items.Add("Clock voltage +3");			
						m_ComboBoxVerticalClkVoltage.Items.Add("Clock voltage +4");
						m_ComboBoxVerticalClkVoltage.SelectedIndex = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.VClockVoltageIndex.Get();
					}
				}		
				m_PanelVerticalClockSpeed.Visible = bCanDoVShiftSpeed & bCanDoVerticalClockVoltage;				
			}
			catch(Exception ex){
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);			
				RALVONOMessageBox.Show ("Can't initialize InitVerticalClockVoltageControls.");
				return;			
			}
		}
		#endregion

		#region Camera Hotspot correction
		protected void InitHotSpotCorrectionControls(){
			// Bug fix 171539.
			//The CCD specific data must be configured through new tree objects.
			
			try{
				m_bCanDoHotSpotCorrection		= (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoHotSpotCorrection.Get();			
				bool bCanDoHotspotCorrection	= m_bCanDoHotSpotCorrection;
				m_LabelHotSpot.Enabled			= bCanDoHotspotCorrection;
				m_LabelThreshold.Visible		= bCanDoHotspotCorrection;
				m_TrackbarThresholdHotspot.Visible = bCanDoHotspotCorrection;
				m_TextBoxThreshold.Visible		= bCanDoHotspotCorrection;
				m_LabelThresholdMin.Visible		= bCanDoHotspotCorrection;
				m_LabelThresholdMax.Visible		= bCanDoHotspotCorrection;
				m_LabelExposureStart.Visible	= bCanDoHotspotCorrection;
				m_TrackbarExposureTimeStartHotspot.Visible = bCanDoHotspotCorrection;
				m_TextBoxExposure.Visible		= bCanDoHotspotCorrection;
				if(bCanDoHotspotCorrection){
					// Threshold:
					int nLimitsGrad;

					m_TrackbarThresholdHotspot.Minimum = 0;
					m_TrackbarThresholdHotspot.Maximum = 100;
					// Tick spacing is about a tenth of the range, with half rounded up. For
					// 0..100: 100/10 = 10 with remainder 0, giving ticks every 10. A range of 57
					// would give 5 with remainder 7, so 6.
					nLimitsGrad = (m_TrackbarThresholdHotspot.Maximum - m_TrackbarThresholdHotspot.Minimum)/10;

					// rounding:
					long lRest = (int)(m_TrackbarThresholdHotspot.Maximum - m_TrackbarThresholdHotspot.Minimum)%10;
					if(lRest >= 5){
						nLimitsGrad =(int)(nLimitsGrad + 1);
					}
					// Bug fix 172375.
					//The maximum value for the slider must not be modified since it is valid for all cameras.
					//The frequency setting is sufficient.
					m_TrackbarThresholdHotspot.TickFrequency = nLimitsGrad;

					int nThreshold = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ThresholdHotspot.Get();
					// The server threshold is clamped into 0..100. For example, 120 becomes 100
					// and -5 becomes 0.
					nThreshold = (nThreshold >= m_TrackbarThresholdHotspot.Minimum) ? nThreshold : m_TrackbarThresholdHotspot.Minimum;
					nThreshold = (nThreshold <= m_TrackbarThresholdHotspot.Maximum) ? nThreshold : m_TrackbarThresholdHotspot.Maximum;
					m_TrackbarThresholdHotspot.ValueWithoutEvent = nThreshold;
					m_TextBoxThreshold.Text = Convert.ToString(m_TrackbarThresholdHotspot.ValueWithoutEvent);

					// Exposure:
					m_ExposureTimeList = (Array)HWServerConnection.ServerStateNode_Root.Instance.Camera.ExposureTimeList.Get();
					
					int nMinExposure = 0;	//First entry.
					// The exposure slider moves over list indices, from 0 to the last index.
					int nMaxExposure	= m_ExposureTimeList.Length-1;;	//last entry.
					// Bug fix 171824.
					//The integer limits must not be changed since they remain constant for all CCD cameras.

					m_TrackbarExposureTimeStartHotspot.Minimum = nMinExposure;					
					m_TrackbarExposureTimeStartHotspot.Maximum = nMaxExposure;
					// Both branches use the absolute span, so the tick spacing is never negative.
					if(nMaxExposure>=nMinExposure){
						nLimitsGrad = (nMaxExposure-nMinExposure)/10;
						lRest = (int)((nMaxExposure-nMinExposure)%10);
						if(lRest >= 5){
							nLimitsGrad =(int)(nLimitsGrad + 1);
						}
					}
					else{
						nLimitsGrad = ((int)nMinExposure-nMaxExposure)/10;
						lRest = (int)((nMinExposure-nMaxExposure)%10);
						if(lRest >= 5){
							nLimitsGrad =(int)(nLimitsGrad + 1);
						}
					}
					// Bug fix 172373.
					//The mimimum value for the slider must not be modified.
					m_TrackbarExposureTimeStartHotspot.TickFrequency = nLimitsGrad;
					int nStart = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ExposureStartTimeIndex.Get();
					SetExposureText(nStart);
				}
				m_PanelHotSpot.Visible = bCanDoHotspotCorrection;
			}catch(Exception ex){
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);	
				RALVONOMessageBox.Show ("Can't initialize InitHotspotCorecctionControls.");
				return;			
			}
		}

		#endregion

#region Camera Switch

		/// <summary>
		/// Initializes the content of the camera switch combo box
		/// </summary>
		protected void InitCameraSwitchComboBox()
		{
			try
			{
				m_ComboBoxCameraSwitch.Items.Clear();
				foreach (HWServerConnection.ServerStateNode_CameraInfo oCam in HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraList)
				{
					// Dashes in camera names are shown as spaces.
					m_ComboBoxCameraSwitch.Items.Add(((string)oCam.Name.Value).Replace('-',' '));
				}
				// The default camera is marked before the selection is set.
				MarkDefalutCameraInComboBox();
				// ActiveCameraIndex must match the order of CameraList, because the items were
				// added in that order.
				m_ComboBoxCameraSwitch.SelectedIndex = HWServerConnection.ServerStateNode_Root.Instance.Camera.ActiveCameraIndex.Value;
				SetTextForCameraDefaultButton();
			}
			catch(Exception ex)
			{
				// Failures here are only traced, and no message is shown.
				DebugSystem.Trace(ex.ToString() + "\r\n");
			}
		}


		/// <summary>
		/// Depending on the selected scanhead, advanced features
		/// for the current camera can be activated this settings
		/// have to be re-initialized
		/// Set the state of the Advaned Camera features controls depending
		/// on whether a control is available and activated
		/// </summary>
		protected void InitAdvancedCameraFeaturesControls()
		{
			bool bCanDoAdvancedCameraFeatures	= (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoCameraAdvancedFeatures.Value;
			bool bIsAdvancedCameraFeaturesActive = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.IsCameraAdvancedFeaturesActive.Value;

			// Tab controls are relocated only when the panel's visibility actually changes, not on
			// every call.
			if(bCanDoAdvancedCameraFeatures != m_PanelAdvancedCameraFeatures.Visible)
			{
				m_PanelAdvancedCameraFeatures.Visible = bCanDoAdvancedCameraFeatures;
				RelocateTabControls();
			}

			m_CheckBoxActivateAdvancedCameraFeatures.Checked = bIsAdvancedCameraFeaturesActive;
			// Reset is available only while advanced features are active.
			m_ButtonResetAdvancedCameraFeatures.Enabled = bIsAdvancedCameraFeaturesActive;
		}

		/// <summary>
		/// Depending on the selected scanhead, EM gain calibration will be activated
		/// It will only be active for bypass-camera
		/// </summary>
		protected void InitEMGainCallibrtationControls()
		{
			bool bCanDoEMGainCalibration = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoEMGainCalibration.Value;
			bool bIsEMGainCalibrationActive = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.IsEMGainCalibrationActive.Value;

			// As with the advanced features panel, relocation happens only when visibility
			// changes.
			if(bCanDoEMGainCalibration != m_PanelEMGainCalibration.Visible)
			{
				m_PanelEMGainCalibration.Visible = bCanDoEMGainCalibration;
				RelocateTabControls();
			}

			m_CheckBoxEMGainCalibration.Checked = bIsEMGainCalibrationActive;
			
		}

#endregion

		#region Misc Functions


		/// <summary>
		/// Aux method to handle the format of the expose time. Every change between ms as unit
		/// has to be rounded to avoid troubles with non integer values of the expose values.
		/// </summary>
		/// <param name="expTime">Exposure time in [s].</param>
		private void SetExposureText(float expTime){
			try{
				int expDecPoints = 0; // number decimal points. Use 0 for ms (integers).
				// ... check for ms field:
				if(expTime< 1){ 
					// Values under one second are shown in ms. For 0.0123 s the factor is 1000,
					// giving 12.3. For 2.5 s the factor is 1.
					m_ExposureTimeUnitFactor=1000; // Factor for conversion from/to s to/from ms.
					m_LabelExposureStart.Text = "Exposure start [ms]";
				}else{
					m_ExposureTimeUnitFactor=1;
					m_LabelExposureStart.Text = "Exposure start [s]";
				}
				// Check expose in ms, round:
				if(expTime*m_ExposureTimeUnitFactor<10){ // yes we are in the ms range:
					expDecPoints=1; // round to 1 decimal number (1ms resolution, e.g. 1,2 ms).
				}else{
					expDecPoints=0; // round to integers (e.g. 26ms).
				}
				// Convert to ms:
				double scaledExposure = expTime*m_ExposureTimeUnitFactor;
				// Math.Round uses banker's rounding by default, so 12.5 becomes 12.
				scaledExposure=System.Math.Round(scaledExposure,expDecPoints);
				// Convert.ToString uses the current culture, so the decimal separator follows the
				// system locale.
				m_TextBoxExposure.Text = Convert.ToString(scaledExposure);
			}catch(Exception ex){
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}
		}
		#endregion
	}
}
