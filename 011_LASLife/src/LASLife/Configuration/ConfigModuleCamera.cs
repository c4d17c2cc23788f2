/*
 * Builds the camera page of the configuration window, driven by an observer rather than by direct
 * reads. The constructor points the observer's update event at OnUpdateObserver. It then registers
 * camera, acquisition and gain-calibration nodes of the server state tree, plus the binning,
 * image-size and exposure strings of m_ConfigSubject, so that a change to any of them raises that
 * event. The last steps register each current speed-and-port entry and link the help page. When
 * temperature support is flagged, a timer tick writes to the UpdateTemperature node and calls
 * m_Observer.Update(). Dispose stops that timer before handing over to the base class.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using HWServerConnection;
using SoftwarePatterns;

using LASLife.Modules;
using LASLife.Configuration;

namespace LASLife.Configuration
{
	/// <summary>
	/// Usercontrol-derived form taking care of the camera settings of the configuration window
	/// </summary>
	public partial class ConfigModuleCamera : ConfigBaseModule
	{
		#region variables
		// constants
		private const int GAIN_CALIBRATION_EMSTEPSIZE			= 50;
		/// <summary>
		/// Together with the step-size constant above, these are fixed gain-calibration values held
		/// as compile-time constants on this page.
		/// </summary>
		private const int GAIN_CALIBRATION_THRESHOLD			= 3;
		private const int GAIN_CALIBRATION_ROI					= 20;
		private const int GAIN_CALIBRATION_MAXGREYVALUE			= 8000;
		/// <summary>
		/// Used as the initial value of m_bGainCalibrationSliderEnable, so the slider-enable
		/// preference starts out false.
		/// </summary>
		private const bool GAIN_CALIBRATION_SLIDERENABLE		= false;

		/// <summary>
		/// Panels that group the controls of each camera feature, one panel per feature area
		/// declared below.
		/// </summary>
		protected VelmeTro.GUI.LMSControlPanel m_PanelColorMode;
		protected VelmeTro.GUI.LMSControlPanel m_PanelResolution;
		protected VelmeTro.GUI.LMSControlPanel m_PanelMountMag;
		protected VelmeTro.GUI.LMSControlPanel m_PanelSpeedAndPortRoper;
		protected VelmeTro.GUI.LMSControlPanel m_PanelHistogram;
		protected VelmeTro.GUI.LMSControlPanel m_PanelOnlineMaxProjection;
		protected VelmeTro.GUI.LMSControlPanel m_PanelTemperature;
		protected VelmeTro.GUI.LMSControlPanel m_PanelCCDMode;
		protected VelmeTro.GUI.LMSControlPanel m_PanelVerticalClockSpeed;
		protected VelmeTro.GUI.LMSControlPanel m_PanelHotSpot;
		protected VelmeTro.GUI.LMSControlPanel m_PanelDualLightMode;
		protected VelmeTro.GUI.LMSControlPanel m_PanelFan;

		/// <summary>
		/// Panels for the test-control and gain-calibration controls, which go with the
		/// m_bCanDoTestControls and m_bCanDoGainCalibrationControls flags.
		/// </summary>
		protected VelmeTro.GUI.LMSControlPanel m_PanelTestControls;
		protected VelmeTro.GUI.LMSControlPanel m_PanelGainCalibrationControls;

		protected VelmeTro.GUI.LMSControlPanel m_PanelAdvancedCameraFeatures;
		protected VelmeTro.GUI.LMSControlPanel m_PanelCoolerMode;

        protected VelmeTro.GUI.LMSControlPanel m_PanelEMGainCalibration;

		/// <summary>
		/// The enablers come in pairs for colour, temperature and cooler. Each is a
		/// ScanDependentEnabler instance from LASLife.Modules.
		/// </summary>
		protected LASLife.Modules.ScanDependentEnabler			ColorEnabler;
		protected LASLife.Modules.ScanDependentEnabler			ColorEnabler1;
		protected LASLife.Modules.ScanDependentEnabler			TemperatureEnabler;
		protected LASLife.Modules.ScanDependentEnabler			TemperatureEnabler1;
		protected LASLife.Modules.ScanDependentEnabler			CoolerEnabler;
		protected LASLife.Modules.ScanDependentEnabler			CoolerEnabler1;
		protected System.Windows.Forms.Panel m_PanelDivider;
		protected System.Windows.Forms.Panel m_PanelDivider2;

		/// <summary>
		/// Colour mode is offered as two radio buttons, one for colour and one for no colour.
		/// </summary>
		protected VelmeTro.GUI.LMSLabel m_LabelColorMode;
		protected VelmeTro.GUI.LMSRadioButton m_RButtonColor;
		protected VelmeTro.GUI.LMSRadioButton m_RButtonNoColor;

		protected VelmeTro.GUI.LMSLabel m_LabelResolution;
		protected VelmeTro.GUI.LMSComboBox m_ComboBoxResolution;

		protected VelmeTro.GUI.LMSLabel m_LabelMountMag;
		protected VelmeTro.GUI.LMSComboBox m_ComboBoxMountMag;

		/// <summary>
		/// The binning, image-size and exposure value labels go with the BinningString,
		/// ImageSizeString and ExposureTimeString strings of m_ConfigSubject, which the constructor
		/// registers with the observer.
		/// </summary>
		protected VelmeTro.GUI.LMSLabel m_LabelBinning;
		protected VelmeTro.GUI.LMSLabel m_LabelBinningValue;

		protected VelmeTro.GUI.LMSLabel m_LabelImageSize;
		protected VelmeTro.GUI.LMSLabel m_LabelImageSizeValue;

		protected VelmeTro.GUI.LMSLabel m_LabelExposure;
		protected VelmeTro.GUI.LMSLabel m_LabelExposureValue;

		protected VelmeTro.GUI.LMSLabel m_LabelSpeedAndPort;
		protected VelmeTro.GUI.LMSLabel m_LabelSpeed;
		protected VelmeTro.GUI.LMSLabel m_LabelSpeedValue;
		protected VelmeTro.GUI.LMSLabel m_LabelCoolerMode;
		protected VelmeTro.GUI.LMSComboBox m_ComboBoxSpeedAndPort;

		/// <summary>
		/// The mirror panel holds one checkbox per axis, matching the MirrorX and MirrorY nodes
		/// registered in the constructor.
		/// </summary>
		protected VelmeTro.GUI.LMSControlPanel m_PanelMirror;
		protected VelmeTro.GUI.LMSLabel m_LabelMirror;
		protected VelmeTro.GUI.LMSCheckBox m_CheckBoxMirrorX;
		protected VelmeTro.GUI.LMSCheckBox m_CheckBoxMirrorY;

		protected VelmeTro.GUI.LMSLabel m_LabelOnlineMaxProjection;
		protected VelmeTro.GUI.LMSCheckBox m_CheckBoxOnlineMaxProjection;

		/// <summary>
		/// Histogram and gamma controls. The gamma track bar sits next to the black, white and
		/// gamma labels, matching the Gamma, BlackValue and WhiteValue nodes and their Min and Max
		/// bounds.
		/// </summary>
		protected LASLife.Forms.FormHistogram m_formHistogram;
		protected LASLife.Modules.ModuleImageHistogram m_Histogram;
		protected VelmeTro.GUI.MultipleScaledTrackBar m_MultipleTrackBarGamma;
		protected VelmeTro.GUI.LMSLabel m_LabelBlack;
		protected VelmeTro.GUI.LMSLabel m_LabelWhite;
		protected VelmeTro.GUI.LMSLabel m_LabelGamma;
		protected VelmeTro.GUI.LMSButton m_ResetButton;

		protected VelmeTro.GUI.LMSRadioButton m_RButtonCoolerOn;
		protected VelmeTro.GUI.LMSRadioButton m_RButtonCoolerOff;

		/// <summary>
		/// Temperature is shown in two text boxes and a track bar. The server supplies the range
		/// through TemperatureMinValue and TemperatureMaxValue.
		/// </summary>
		protected VelmeTro.GUI.LMSLabel m_LabelTemperature;
		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxTemperature;
		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxDesiredTemperature;
		protected VelmeTro.GUI.LMSLabel m_LabelCurrTemperature;
		protected VelmeTro.GUI.LMSLabel m_LabelAdjustTemperature;
		protected VelmeTro.GUI.RALVONOTrackBar m_TrackBarTemperature;

		protected VelmeTro.GUI.LMSLabel m_LabelIntensityA;
		protected VelmeTro.GUI.LMSLabel m_LabelIntensityB;
		protected VelmeTro.GUI.LMSLabel m_LabelIntensityC;

		/// <summary>
		/// Fan intensity controls. The server supplies the range through FanMinValue and
		/// FanMaxValue.
		/// </summary>
		protected VelmeTro.GUI.RALVONOTrackBar m_TrackBarFanControl;
		protected VelmeTro.GUI.LMSLabel m_LabelFan;
		protected VelmeTro.GUI.LMSLabel m_LabelFanIntensityA;
		protected VelmeTro.GUI.LMSLabel m_LabelFanIntensityB;
		protected VelmeTro.GUI.LMSLabel m_LabelFanIntensityC;
		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxFan;

		protected VelmeTro.GUI.LMSRadioButton m_RButtonCoolerModeOn;
		protected VelmeTro.GUI.LMSRadioButton m_RButtonCoolerModeOff;

		protected VelmeTro.GUI.LMSLabel m_LabelCCDMode;
		protected VelmeTro.GUI.LMSRadioButton m_RButtonCCDNORMAL;
		protected VelmeTro.GUI.LMSRadioButton m_RButtonCCDEM;

		protected VelmeTro.GUI.LMSComboBox m_ComboBoxVerticalClockSpeed;
		protected VelmeTro.GUI.LMSLabel m_LabelVerticalClockSpeed;
		protected VelmeTro.GUI.LMSComboBox m_ComboBoxVerticalClkVoltage;

		protected VelmeTro.GUI.LMSButton m_FactoryDefaultButton;

		/// <summary>
		/// Hotspot-correction inputs, each a track bar with a matching text box, for the
		/// ThresholdHotspot and ExposureStartTimeHotspot nodes.
		/// </summary>
		protected VelmeTro.GUI.RALVONOTrackBar m_TrackbarThresholdHotspot;
		protected VelmeTro.GUI.RALVONOTrackBar m_TrackbarExposureTimeStartHotspot;

		protected VelmeTro.GUI.LMSLabel m_LabelHotSpot;
		protected VelmeTro.GUI.LMSLabel m_LabelThresholdMin;
		protected VelmeTro.GUI.LMSLabel m_LabelThresholdMax;
		protected VelmeTro.GUI.LMSLabel m_LabelThreshold;
		protected VelmeTro.GUI.LMSLabel m_LabelExposureStart;
		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxExposure;
		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxThreshold;

		protected VelmeTro.GUI.LMSLabel m_LabelDualLightMode;
		protected VelmeTro.GUI.LMSRadioButton m_RButtonHighLight;
		protected VelmeTro.GUI.LMSRadioButton m_RButtonLowLight;

		protected VelmeTro.GUI.LMSLabel m_LabelTestControls;
		protected VelmeTro.GUI.LMSCheckBox m_CheckBoxTestControls;
		protected VelmeTro.GUI.LMSLabel m_LabelCheckBoxTestControls;

		protected VelmeTro.GUI.LMSLabel m_LabelGainCalibrationControls;
		protected VelmeTro.GUI.LMSCheckBox m_CheckBoxGainCalibrationControls;

		/// <summary>
		/// Each gain-calibration parameter is a label plus a text box, and all but the ROI values
		/// also have a track bar. They match the GainCalibration nodes registered in the
		/// constructor.
		/// </summary>
		protected VelmeTro.GUI.LMSLabel m_LabelGainCalibrationThreshold;
		protected VelmeTro.GUI.RALVONOTrackBar m_TrackbarGainCalibrationThreshold;
		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxGainCalibrationThreshold;

		protected VelmeTro.GUI.LMSLabel m_LabelGainCalibrationMaxGreyValue;
		protected VelmeTro.GUI.RALVONOTrackBar m_TrackbarGainCalibrationMaxGreyValue;
		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxGainCalibrationMaxGreyValue;

		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxGainCalibrationROIX;
		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxGainCalibrationROIY;
		protected VelmeTro.GUI.LMSLabel m_LabelGainCalibrationROIX;
		protected VelmeTro.GUI.LMSLabel m_LabelGainCalibrationROIY;
		protected VelmeTro.GUI.LMSButton m_ButtonGainCalibrationStart;

		protected VelmeTro.GUI.LMSLabel m_LabelGainCalibrationEMGainStepSize;
		protected VelmeTro.GUI.RALVONOTrackBar m_TrackbarGainCalibrationEMGainStepSize;
		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxGainCalibrationEMGainStepSize;


		protected VelmeTro.GUI.LMSCheckBox m_CheckBoxActivateAdvancedCameraFeatures;
		protected VelmeTro.GUI.LMSButton m_ButtonResetAdvancedCameraFeatures;

        protected VelmeTro.GUI.LMSCheckBox m_CheckBoxEMGainCalibration;

		protected System.Drawing.Bitmap m_Bitmap_help;
		/// <summary>
		/// Private numeric state initialised here: 3000 for nRequireTemperature and 8 for
		/// m_CurrentResolution.
		/// </summary>
		private int nRequireTemperature = 3000;
		private uint m_CurrentResolution = 8;
		/// <summary>
		/// Lists that hold server-supplied choices for resolution and mount magnification.
		/// </summary>
		private System.Array m_ResolutionList;
		private System.Collections.ArrayList m_MountList;
		private float m_fGammaFactor;	// for GUI calculations, i.e. the factor for slider loads
		/// <summary>
		/// Capability flags, all false at construction. Dispose checks m_bCanDoTemperature before
		/// it stops the temperature timer.
		/// </summary>
		private bool m_bCanDoTemperature = false;
		private bool m_bCanDoFanControl = false;
		private bool m_bCanDoCCDmode = false;
		private bool m_bCanDoDualLightMode = false;
		private bool m_bCanDoCoolerControl = false;
		private bool m_bCanDoMirror = false;
		/// <summary>
		/// Its Tick handler is m_tTemperatureStatus_Tick, which triggers a temperature refresh
		/// through the state tree. Dispose stops it only when temperature support is flagged and
		/// the timer is not null.
		/// </summary>
		private System.Windows.Forms.Timer m_tTemperatureStatus;

		/// <summary>
		/// Vertical shift speed choices, which go with the VSpeedList and VShiftSpeedIndex nodes.
		/// </summary>
		private System.Array m_VShiftspeedList;

		/// <summary>
		/// Exposure-time choices and their unit factor, which go with the ExposureTimeList and
		/// ExposureStartTimeIndex nodes. The boolean records whether the exposure value counts as
		/// valid.
		/// </summary>
		private System.Array				m_ExposureTimeList;
		private int							m_ExposureTimeUnitFactor;
		private bool						m_bExposureValid;

		// TestControls
		private bool m_bCanDoTestControls						= false;
		/// <summary>
		/// Flag for offering gain calibration, false until it is set.
		/// </summary>
		private bool m_bCanDoGainCalibrationControls			= false;

		/// <summary>
		/// Form of type ColorCameraWBRunningForm, kept as a field for the gain-calibration run.
		/// </summary>
		private LASLife.Modules.ColorCameraWBRunningForm m_GainCalibrationRunningForm;
	
		// preferences from the .tab/-ssd file
		private bool m_bGainCalibrationSliderEnable				= GAIN_CALIBRATION_SLIDERENABLE;

		
		// Hotspot Correction
		private bool m_bCanDoHotSpotCorrection                                ;

		
		#endregion variables

		/// <summary>
		/// The constructor
		/// </summary>
		public ConfigModuleCamera()
		{
			// Inherited setting set to false when the page is built, before any observer wiring.
			this.DisableFramesIfFloating = false;

			// Subscribes OnUpdateObserver to the observer's UpdateEvent. Every Register call below
			// adds a source whose change raises this event.
			m_Observer.UpdateEvent					+= new ObserverUpdateHandler   (OnUpdateObserver);

            // Colour state: both the current format flag and the camera's capability flag are
            // watched.
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.IsColor								);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoColour									);

            // Resolution and the list of valid resolutions are watched together, since the list
            // sets which resolutions can be chosen.
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.Resolution								);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.ResolutionList							);

            // These are strings of the local m_ConfigSubject, not server nodes. Changes made
            // elsewhere in the configuration also reach this page.
            m_Observer.Register(m_ConfigSubject.BinningString														);
            m_Observer.Register(m_ConfigSubject.ImageSizeString														);
            m_Observer.Register(m_ConfigSubject.ExposureTimeString													);

            // Mirror capability is watched alongside both axis values.
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoMirror									);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.MirrorX										);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.MirrorY										);

            // Only the capability flag is registered here. The individual speed-and-port entries
            // are registered by RegisterSpeedListObserver at the end of the constructor.
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoChangeSpeedAndPort						);


            // Hotspot threshold and exposure start, plus the exposure index and list they are
            // picked from.
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.ThresholdHotspot								);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.ExposureStartTimeHotspot						);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.ExposureStartTimeIndex							);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.ExposureTimeList								);

            m_Observer.Register(ServerStateNode_Root.Instance.Camera.DualLightModeValue							);

            // Gamma, black and white values are each registered with their min and max bounds, so
            // a change of range also raises the update event.
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.Gamma											);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.GammaMax										);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.GammaMin										);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.BlackValue										);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.BlackValueMax									);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.BlackValueMin									);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.WhiteValue										);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.WhiteValueMax									);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.WhiteValueMin									);

            // Online maximum projection lives under Acquire, not Camera. Both its active state and
            // its capability are watched.
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.IsOnlineMaxProjectionActive                   );
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.CanDoOnlineMaxProjection                      );
			
			// Fan capability, current value and value range.
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoFanControl							    );
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.FanControlValue							    );
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.FanMaxValue								    );
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.FanMinValue								    );

            // Temperature group, which includes read-only capability, cooler switching and the
            // UpdateTemperature node that the timer tick writes to.
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoTemperatureControl						);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoTemperatureControlOnlyRead				);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoControlCooler		    					);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TemperatureValue							    );
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TemperatureSetValue						    );
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.SwitchCooler								    );
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TemperatureMinValue						    );
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TemperatureMaxValue						    );
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.UpdateTemperature							    );
            
            // CCD normal-mode capability and its current state.
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoCCDnormalMode								);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.CCDnormalMode									);
            
            // Current speed-and-port index and the vertical shift speed and clock voltage settings
            // with their capability flags.
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.SpeedAndPortList.CurrentIndex					);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.VShiftSpeedIndex								);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoVShiftSpeed								);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.VSpeedList										);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoVerticalClockVoltage						);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.VClockVoltageIndex								);

            // Scan state is watched for the acquisition status.
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState										);
            // If the number of entries in the SpeedAndPortList changes, we must re-register our
            // observer to also watch the new speed and port list entries.
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.SpeedAndPortList.CountEntry					);

            // Factory-default settings and whether the camera supports them.
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.FactorySettings								);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoFactoryDefaultSettings					);

            // Active, default and state of the camera, so this page is notified when the camera
            // changes.
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.ActiveCameraIndex								);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.CameraState									);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.DefaultCameraIndex								);

			// Hotspot correction
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode                                   );

			// TestControls
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CheckBoxTestControls							);
			// Test-control capability, alongside the checkbox state node registered just above.
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoTestControls								);
			// GainCalibration
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoGainCalibration							);
			// Gain-calibration nodes under in-scan image processing. They cover active, definition
			// and prepare states, the prepare result, grey-value max and threshold, ROI extents
			// and EM gain step size.
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalContolIsActive);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalContolGreyvalueMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalContolGreyvalueThreshold);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlROIX);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlROIY);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlDefinitionIsActive);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlEMGainStepSize);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlPrepareIsActive);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration.GainCalControlPrepareResult);
			// The current GIST step under Acquire is also watched.
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep);

			// ADVANCEDCAMERAFEATURES
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoCameraAdvancedFeatures);
			// Advanced-features active state. The EM gain calibration capability and active flags
			// follow.
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.IsCameraAdvancedFeaturesActive);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoEMGainCalibration);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.IsEMGainCalibrationActive);

			// Runs after every fixed node, including CountEntry, is registered. It adds the
			// per-entry nodes of the speed-and-port list as it is at construction time.
			this.RegisterSpeedListObserver();

			// Links this page to its help page, named by file.
			this.LinkHelp("DLG_configuration_camera_configuration.html");

		}

		/// <summary>
		/// Timer callback on the UI thread. It writes 1 to the UpdateTemperature node, which is
		/// registered with the observer, and then calls m_Observer.Update() directly.
		/// </summary>
		private void m_tTemperatureStatus_Tick(object sender, System.EventArgs e)
		{
            ServerStateNode_Root.Instance.Camera.UpdateTemperature.Set(1);
            m_Observer.Update();
		}

		/// <summary>
		/// Clean up any resources being used (here: stops the temperature timer) .
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Both conditions must hold. The timer must be non-null and temperature support must
			// be flagged before Stop is called.
			if (m_bCanDoTemperature && m_tTemperatureStatus!= null)
			{
				m_tTemperatureStatus.Stop();
			}
			// Base disposal runs in every case, whether or not the timer was stopped.
			base.Dispose( disposing );
		}

		/// <summary>
		/// Registers the SpeedAndPortList observer
		/// </summary>
		private void RegisterSpeedListObserver()
		{
			// Register all SpeedAndPortList entries
			foreach (ServerStateNode_SpeedAndPortEntry spitem
				in ServerStateNode_Root.Instance.Camera.SpeedAndPortList)
			{
				// Each entry adds four nodes: index, port name, readout speed and readout speed
				// index. For a list of three entries that makes 12 registrations. Only entries
				// that exist when this runs are covered.
				m_Observer.Register(spitem.Index);
				m_Observer.Register(spitem.PortName);
				m_Observer.Register(spitem.ReadoutSpeed);
				m_Observer.Register(spitem.ReadoutSpeedIndex);
			}
		}

	}
}
