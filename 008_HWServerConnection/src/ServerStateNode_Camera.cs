using System;
using SoftwarePatterns;

namespace HWServerConnection
{

	/// Proxy node that stores data belonging to the camera node
	/// 
	public class ServerStateNode_Camera :
		ServerStateNode
	{
		/// Name for a camera node instance
		///
		public static string StaticNodeName {
			get {
				// This name is passed to the base constructor as the node's name, so it must stay
				// in step with the name used for this node on the server side.
				return "Camera";
			}
		}

		/// Entry for getting if camera is available
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoCamera;
		/// Entry for getting the camera name
		/// 
		public ITSubjectEntryReadOnly<string> CameraName;
		/// Entry for getting the camera version string
		/// 
		public ITSubjectEntryReadOnly<string> CameraVersion;
		/// Entry for exposure time
		/// 
		public ITSubjectEntryReadOnly<float> ExposureTime;
		/// Entry for minimum exposure time
		/// 
		public ITSubjectEntryReadOnly<float> ExposureTimeMin;
		/// Entry for maximum exposure time
		/// 
		public ITSubjectEntryReadOnly<float> ExposureTimeMax;
		/// Entry for index of exposure time
		/// 
		public ITSubjectEntryReadOnly<uint> ExposureTimeIndex;
		/// Entry for list of exposure times
		/// 
		public ITSubjectEntryReadOnly<Array> ExposureTimeList;
		/// Entry for gamma
		/// 
		public ITSubjectEntry<float> Gamma;
		/// Entry for minimum of gamma
		/// 
		public ITSubjectEntryReadOnly<float> GammaMin;
		/// Entry for maximum of gamma
		/// 
		public ITSubjectEntryReadOnly<float> GammaMax;
		/// Entry for brightness ("Helligkeit")
		/// 
		public ITSubjectEntry<int> Brightness;
		/// Entry for minimum of brightness ("Helligkeit")
		/// 
		public ITSubjectEntryReadOnly<int> BrightnessMin;
		/// Entry for maximum of brightness ("Helligkeit")
		/// 
		public ITSubjectEntryReadOnly<int> BrightnessMax;
		/// Entry for white color value (WhiteColor for !IsColor cameras)
		/// 
		public ITSubjectEntry<uint> WhiteValue;
		/// Entry for minimum white color value 
		/// 
		public ITSubjectEntryReadOnly<uint> WhiteValueMin;
		/// Entry for maximum white color value 
		/// 
		public ITSubjectEntryReadOnly<uint> WhiteValueMax;
		/// Entry for black color value (BlackOffset for !IsColor cameras)
		/// 
		public ITSubjectEntry<uint> BlackValue;
		/// Entry for minimum black color value 
		/// 
		public ITSubjectEntryReadOnly<uint> BlackValueMin;
		/// Entry for maximum black color value 
		/// 
		public ITSubjectEntryReadOnly<uint> BlackValueMax;
		/// Entry for gain value
		/// 
		public ITSubjectEntry<float> GainValue;
		/// Entry for minimum gain value
		/// 
		public ITSubjectEntryReadOnly<float> GainValueMin;
		/// Entry for maximum gain value
		/// 
		public ITSubjectEntryReadOnly<float> GainValueMax;
		/// Entry for offset value
		/// 
		public ITSubjectEntryReadOnly<uint> OffsetValue;
		/// Entry for minimum offset value
		/// 
		public ITSubjectEntryReadOnly<uint> OffsetValueMin;
		/// Entry for maximum offset value
		/// 
		public ITSubjectEntryReadOnly<uint> OffsetValueMax;
		/// Entry for color saturation value (ColorSaturation for !IsColor cameras)
		/// 
		public ITSubjectEntry<float> ColorSatValue;
		/// Entry for minimum of color saturation value
		/// 
		public ITSubjectEntryReadOnly<float> ColorSatValueMin;
		/// Entry for maximum of color saturation value
		/// 
		public ITSubjectEntryReadOnly<float> ColorSatValueMax;
		/// Entry for auto exposure active
		/// 
		public ITSubjectEntry<bool> IsAutoExposure;
		/// Entry if auto exposure can be done
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoAutoExposure;
		/// Entry if color cameras are supported
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoColour;
		/// Entry for X mirror
		/// 
		public ITSubjectEntry<bool> MirrorX;
		/// Entry for Y mirror
		/// 
		public ITSubjectEntry<bool> MirrorY;
		/// Entry if mirror can be done
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoMirror;
		/// Entry for C-mount magnification
		/// 
		public ITSubjectEntry<double> CMountMagnification;
		/// Entry if FRET mode can be done
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoFRETMode;
		/// Entry for FRET mode (FRETModeActive)
		/// 
		public ITSubjectEntry<bool> IsFRETModeActive;
		/// Entry if EM gain can be done
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoEMGainValue;
		/// Entry for EM Gain Control
		/// 
		public ITSubjectEntryReadOnly<bool> IsEMGainActive;
		/// Entry for EM gain value
		/// 
		public ITSubjectEntryReadOnly<uint> EMGainValue;
		/// Entry for maximum EM gain value
		/// 
		public ITSubjectEntryReadOnly<uint> EMGainValueMax;
		/// Entry for minimum EM gain value
		/// 
		public ITSubjectEntryReadOnly<uint> EMGainValueMin;
		/// Entry if temperature control can be done
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoTemperatureControl;
		/// Entry if temperature control only reading can be done
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoTemperatureControlOnlyRead;
		/// Entry for switching cooler on/off
		/// 
		public ITSubjectEntry<bool> SwitchCooler;
		/// Entry for temperature value
		/// 
		public ITSubjectEntryReadOnly<int> TemperatureValue;
		/// Entry for temperature set value (SetTemperatureValue)
		/// 
		public ITSubjectEntry<int> TemperatureSetValue;
		/// Entry for minimum temperature value
		/// 
		public ITSubjectEntryReadOnly<int> TemperatureMinValue;
		/// Entry for maximum temperature value 
		/// 
		public ITSubjectEntryReadOnly<int> TemperatureMaxValue;
		/// Entry for update temperature set value (UpdateTemperatureValue)
		/// 
		public ITSubjectEntry<int> UpdateTemperature;
		/// Entry if normal CCD mode can be done
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoCCDnormalMode;
		/// Entry for CCD norml mode 
		/// 
		public ITSubjectEntry<bool> CCDnormalMode;
		/// Entry for synchronous readout 
		/// 
		public ITSubjectEntry<bool> SetSynchronuosReadOut;
		/// Entry for if FRET Mode is active
		/// 
		public ITSubjectEntryReadOnly<bool> FRETModeActive;
		/// Entry if HSM can be done
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoHighSpeedMode;
		/// Entry if HSM is done
		/// 
		public ITSubjectEntry<bool> HighSpeedModeActive;
		/// Entry if sequencer timestamps use is enabled
		/// 
		public ITSubjectEntry<bool> IsSequencerTimestampsUseEnabled;
		/// Entry if overlap mode can be done
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoOverlapMode;
		/// Entry if CanSetOverlapMode is set
		/// 
		public ITSubjectEntry<bool> OverlapModeActive;
		/// Entry for reason why CanSetOverlapMode is not set
		/// 
		public ITSubjectEntryReadOnly<uint> ReasonForCanNotDoOverlapMode;
		/// Entry if synchronous we can do synchronous readout
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoSynchronuosReadOut;
		/// Entry if readout is synchron
		/// 
		public ITSubjectEntryReadOnly<bool> IsSynchronuosReadOut;
		/// Bild-sidewaysmagnification of TIRF Filterwheel
		/// 
		public ITSubjectEntryReadOnly<double> MicMotorZoom;
		/// Entry for if TIRF can be done
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoTIRF;
		/// Entry for if TIRF is calibrated
		/// 
		public ITSubjectEntryReadOnly<bool> IsTIRFCalibrated;
		/// Entry for TIRF calibration value
		/// 
		public ITSubjectEntryReadOnly<uint> TIRFCalibration;
		/// Entry for TIRF minimum azimuth deviation
		/// 
		public ITSubjectEntryReadOnly<uint> TIRFAzimuthDevMin;
		/// Entry for TIRF maximum azimuth deviation
		/// 
		public ITSubjectEntryReadOnly<uint> TIRFAzimuthDevMax;
		/// Entry for TIRF refractionindex
		/// 
		public ITSubjectEntryReadOnly<double> TIRFRefractionIndex;
		/// Entry for TIRF minimum collimator deviation
		/// 
		public ITSubjectEntryReadOnly<int> TIRFCollimatorDevMin;
		/// Entry for TIRF maximum collimator deviation
		/// 
		public ITSubjectEntryReadOnly<int> TIRFCollimatorDevMax;
		/// Entry for TIRF minimum laser intensity
		/// 
		public ITSubjectEntryReadOnly<double> TIRFLaserIntensityMin;
		/// Entry for TIRF maximum laser intensity
		/// 
		public ITSubjectEntryReadOnly<double> TIRFLaserIntensityMax;
		/// Entry for TIRF Collimator Deviation
		/// 
		public ITSubjectEntry<int> TIRFCollimatorDev;
		/// Entry WL list TIRF
		/// 
		public ITSubjectEntryReadOnly<Array> TIRFLaserWavelengthList;
		/// Entry TIRF angle
		/// 
		public ITSubjectEntryReadOnly<double> TIRFAngle;
		/// Entry penetration depth list TIRF
		/// 
		public ITSubjectEntryReadOnly<Array> TIRFPenetrationDepthList;
		/// Entry if Filter for Fast Intensity Switching is available (FRETFilter)
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoFastIntensityFilter;
		/// Entry if TIRF Sequencer can be done.
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoTIRFSeqencer;
		/// Entry if TIRF fast mode can be done.
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoTIRFFastMode;
		/// Entry if fast mode is active
		/// 
		public ITSubjectEntry<bool> TIRFIsFastMode;
		/// Entry if same pentration depth is set
		/// 
		public ITSubjectEntry<bool> TIRFIsSamePenetrationDepth;
		/// Entry if spinning disk can be done.
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoSpinDisk;
		/// Entry if manual mode can be done .
		/// 
		public ITSubjectEntry<bool> TIRFManualMode;
		/// Entry if readout intensity can be done.
		/// 
		public ITSubjectEntry<bool> TIRFIntensityReadout;
		/// Entry for intensity 
		/// 
		public ITSubjectEntryReadOnly<int> TIRFSensorIntensity;
		/// Entry for TIRF minimum aperture deviation
		/// 
		public ITSubjectEntryReadOnly<int> TIRFApertureDevMin;
		/// Entry for TIRF maximum aperture deviation
		/// 
		public ITSubjectEntryReadOnly<int> TIRFApertureDevMax;
		/// Entry for TIRF aperature deviation of TR condition 
		/// 
		public ITSubjectEntryReadOnly<int> TIRFApertureDevStartTR;
		/// Entry for TIRF application condition, Contrast Method = Fluorescense
		/// 
		public ITSubjectEntryReadOnly<bool> TIRFAppConditionContrastMethod;
		/// Entry for TIRF application condition, Objective with Epi Accessories
		/// 
		public ITSubjectEntryReadOnly<bool> TIRFAppConditionObjective;
		/// Entry for TIRF application condition, Filter cube with Fluorescence
		/// 
		public ITSubjectEntryReadOnly<bool> TIRFAppConditionFiltercube;
		/// Entry if we can do Speed and port
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoChangeSpeedAndPort;
		/// Node for camera format
		/// 
		public ServerStateNode_CameraFormat Format;
		/// Node for channel list with channels (emission filter)
		/// 
		public ServerStateNode_CameraChannelList ChannelList;
		/// Node for camera calibration
		/// 
		public ServerStateNode_CameraCalibration Calibration;
		/// Node for speed and port list
		/// 
		public ServerStateNode_SpeedAndPortList SpeedAndPortList;
		/// List of vertical frequencies
		/// 
		public ITSubjectEntryReadOnly<Array> VSpeedList;
		/// Entry for Shift Speed
		/// 
		public ITSubjectEntry<int> VShiftSpeedIndex;
		/// Entry if we can do vertical Shift speed
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoVShiftSpeed;
		/// Entry for Clock voltage
		/// 
		public ITSubjectEntry<int> VClockVoltageIndex;
		/// Entry if we can do vertical clock voltage
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoVerticalClockVoltage;
		/// Entry if camera factory setting is active (TriggerModeValue)
		/// 
		public ITSubjectEntry<bool> FactorySettings;
		/// Entry if camera factory settings can be loaded (TriggerModeValue)
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoFactoryDefaultSettings;
		/// Node for camera to generate autofocus high speed data
		/// 
		public ServerStateNode_AutoFocusHSChannel AutoFocusHSChannel;
		/// Entry if camera supports autofocus high speed
		/// 
		public ITSubjectEntryReadOnly<bool> IsAutoFocusHSSupported;
		/// Entry if the autofocus high speed mode can be controlled
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoAutoFocusHS;
		/// Entry for if the autofocus high speed mode is active
		/// 
		public ITSubjectEntry<bool> IsAutoFocusHSActive;
		/// Entry to enable the hot spot correction feature of the camera
		/// 
		public ITSubjectEntry<bool> CanDoHotSpotCorrection;
		/// Entry for the start time of the hot spot correction
		/// 
		public ITSubjectEntry<double> ExposureStartTimeHotspot;
		/// Entry for the threshold of the hot spot correction
		/// 
		public ITSubjectEntry<int> ThresholdHotspot;
		/// <summary>
		/// Registered under the key "ExposureStartTimeIndex" with a default of 0. It is declared
		/// next to the hot spot entries and created right after them.
		/// </summary>
		public ITSubjectEntry<int> ExposureStartTimeIndex;
		/// Entries of the camera switch: the cameras at the stand's ports (CameraList), the one in
		/// use and the one started with (a port index, -1 for none)
		///
		public ITSubjectEntryReadOnly<bool> CanDo2Cameras;
		public ITSubjectEntryReadOnly<bool> CanDoSwitchToCamera;
		public ITSubjectEntry<int> ActiveCameraIndex;
		public ITSubjectEntry<int> DefaultCameraIndex;
		/// Entry for the camera state (ECameraState: 0 idle); writing 1 asks the server to switch
		/// to the active camera, 2 tells that it is switching
		///
		public ITSubjectEntry<int> CameraState;
		public ITSubjectEntryReadOnly<float> CameraFrameRate;
		public ITSubjectEntryReadOnly<int> MaxChannelCount;
		/// Entries of the colour gain (per channel in the channel nodes) and the colour capture
		/// mode
		///
		public ITSubjectEntryReadOnly<bool> CanDoColorGain;
		public ITSubjectEntryReadOnly<bool> CanDoAutoWhiteBalance;
		public ITSubjectEntryReadOnly<int> ColorGainMin;
		public ITSubjectEntryReadOnly<int> ColorGainMax;
		public ITSubjectEntry<int> ColorCaptureMode;
		/// Entries of cooler, fan, dual light mode, gain and EM gain calibration and test controls
		///
		public ITSubjectEntryReadOnly<bool> CanDoControlCooler;
		public ITSubjectEntryReadOnly<bool> CanDoFanControl;
		public ITSubjectEntry<int> FanControlValue;
		public ITSubjectEntryReadOnly<int> FanMinValue;
		public ITSubjectEntryReadOnly<int> FanMaxValue;
		public ITSubjectEntryReadOnly<bool> CanDoDualLightMode;
		public ITSubjectEntry<int> DualLightModeValue;
		public ITSubjectEntryReadOnly<bool> CanDoGainCalibration;
		public ITSubjectEntryReadOnly<bool> CanDoEMGainCalibration;
		public ITSubjectEntryReadOnly<bool> IsEMGainCalibrationActive;
		public ITSubjectEntryReadOnly<bool> CanDoTestControls;
		public ITSubjectEntry<bool> CheckBoxTestControls;
		/// Entries of the camera's advanced features; the server counts CameraAdvancedFeaturesUpdate
		/// up when the feature data of the channels changed
		///
		public ITSubjectEntryReadOnly<bool> CanDoCameraAdvancedFeatures;
		public ITSubjectEntry<bool> IsCameraAdvancedFeaturesActive;
		public ITSubjectEntryReadOnly<uint> CameraAdvancedFeaturesUpdate;
		/// Entries of the extended sequencer control
		///
		public ITSubjectEntryReadOnly<bool> IsExtendedSequencerControlSupported;
		public ITSubjectEntry<bool> IsExtendedSequencerControlUseEnabled;
		/// Entries of the FREE illumination and the fast TIRF illumination switching
		///
		public ITSubjectEntryReadOnly<bool> IsFREEIlluminationSupported;
		public ITSubjectEntryReadOnly<bool> CanDoFREEIllumination;
		public ITSubjectEntryReadOnly<bool> CanDoFastTIRFIlluminationSwitching;
		public ITSubjectEntryReadOnly<bool> IsTIRFFastIlluminationSwitchingActive;
		/// Entries for the GIST application conditions (contrast method, objective, filter cube)
		///
		public ITSubjectEntryReadOnly<bool> GISTAppConditionContrastMethod;
		public ITSubjectEntryReadOnly<bool> GISTAppConditionObjective;
		public ITSubjectEntryReadOnly<bool> GISTAppConditionFiltercube;
		/// Entries of the online shading correction of the experiment (EOnlineShadingCorrection...
		/// states); the server toggles OnlineShadingReferenceRecordingFinished when the reference
		/// images are recorded
		///
		public ITSubjectEntryReadOnly<bool> IsOnlineShadingCorrectionSupported;
		public ITSubjectEntryReadOnly<bool> CanDoOnlineShadingCorrection;
		public ITSubjectEntry<bool> IsOnlineShadingCorrectionNotificationsEnabled;
		public ITSubjectEntry<int> OnlineShadingCorrectionExperimentActivationState;
		public ITSubjectEntryReadOnly<int> OnlineShadingCorrectionExperimentDefinitionState;
		public ITSubjectEntryReadOnly<bool> OnlineShadingReferenceRecordingFinished;
		public ITSubjectEntryReadOnly<bool> IsExperimentLightPathSettingChanged;
		/// Entry for the text of a failed instrument setting load; the GUI clears it once shown
		///
		public ITSubjectEntry<string> InfoIPSLoadingFailed;
		/// Node for the cameras at the stand's ports
		///
		public ServerStateNode_CameraList CameraList;
		/// Node for the properties of the camera's advanced features
		///
		public ServerStateNode_CameraAdvancedFeaturePropertiesList AdvancedFeaturePropertiesList;
		/// Constructor
		///
		public ServerStateNode_Camera()
			: base ( StaticNodeName )
		{
			// Every entry is registered under the string key given here, not under the field name.
			// The key is what ties the entry to the server's value, so renaming a field is
			// harmless but changing a key string is not. The second argument is the value the
			// entry holds until the server supplies one. For the capability flags ("CanDo…") that
			// value is false, so a feature reads as unavailable until the server says otherwise.
			CanDoCamera = CreateConnectedEntry<bool>( "CanDoCamera", false );
			CameraName = CreateConnectedEntry<string>( "CameraName", "" );
			CameraVersion = CreateConnectedEntry<string>( "CameraVersion", "" );
			// The default exposure of 0.001 lies inside the default range of 0.0001 to 4.0 set on
			// the next two lines. Keep these three defaults consistent so the value stays within
			// its own limits before the server reports real ones.
			ExposureTime = CreateConnectedEntry<float>( "ExposureTime", 0.001f );
			ExposureTimeMin = CreateConnectedEntry<float>( "ExposureTimeMin", 0.0001f );
			ExposureTimeMax = CreateConnectedEntry<float>( "ExposureTimeMax", 4.0f );
			ExposureTimeIndex = CreateConnectedEntry<uint>( "ExposureTimeIndex", 0 );
			// This is a one-element float array whose single element is 0.0f, so the default list
			// is never empty. Code reading it before the server sends a list always finds exactly
			// one entry.
			Array fList = Array.CreateInstance( typeof( float ), 1 );
			ExposureTimeList = CreateConnectedEntry<Array>( "ExposureTimeList", fList );
			// VSpeedList is given the same array object as ExposureTimeList, not a copy of it.
			// Writing into that default array in place would show up in both entries.
			VSpeedList = CreateConnectedEntry<Array>( "VSpeedList", fList );
			Gamma = CreateConnectedEntry<float>( "Gamma", 1.0f );
			// The minimum and maximum defaults for gamma are equal (1.0 to 1.0), which leaves a
			// range of a single value until the server reports the camera's limits. Brightness
			// (100 to 100), gain (1.0 to 1.0), colour saturation (1.0 to 1.0) and offset (0 to 0)
			// follow the same pattern.
			GammaMin = CreateConnectedEntry<float>( "GammaMin", 1.0f );
			GammaMax = CreateConnectedEntry<float>( "GammaMax", 1.0f );
			Brightness = CreateConnectedEntry<int>( "Brightness", 100 );
			BrightnessMin = CreateConnectedEntry<int>( "BrightnessMin", 100 );
			BrightnessMax = CreateConnectedEntry<int>( "BrightnessMax", 100 );
			// White defaults to 255 and black to 0, each with a range of 0 to 255, so the defaults
			// span the full 8-bit range. This matches the default Resolution of 8 in the format
			// node.
			WhiteValue = CreateConnectedEntry<uint>( "WhiteValue", 255 );
			WhiteValueMin = CreateConnectedEntry<uint>( "WhiteValueMin", 0 );
			WhiteValueMax = CreateConnectedEntry<uint>( "WhiteValueMax", 255 );
			BlackValue = CreateConnectedEntry<uint>( "BlackValue", 0 );
			BlackValueMin = CreateConnectedEntry<uint>( "BlackValueMin", 0 );
			BlackValueMax = CreateConnectedEntry<uint>( "BlackValueMax", 255 );
			GainValue = CreateConnectedEntry<float>( "GainValue", 1.0f );
			GainValueMin = CreateConnectedEntry<float>( "GainValueMin", 1.0f );
			GainValueMax = CreateConnectedEntry<float>( "GainValueMax", 1.0f );
			OffsetValue = CreateConnectedEntry<uint>( "OffsetValue", 0 );
			OffsetValueMin = CreateConnectedEntry<uint>( "OffsetValueMin", 0 );
			OffsetValueMax = CreateConnectedEntry<uint>( "OffsetValueMax", 0 );
			ColorSatValue = CreateConnectedEntry<float>( "ColorSatValue", 1.0f );
			ColorSatValueMin = CreateConnectedEntry<float>( "ColorSatValueMin", 1.0f );
			ColorSatValueMax = CreateConnectedEntry<float>( "ColorSatValueMax", 1.0f );
			IsAutoExposure = CreateConnectedEntry<bool>( "IsAutoExposure", false );
			CanDoAutoExposure = CreateConnectedEntry<bool>( "CanDoAutoExposure", false );
			CanDoColour = CreateConnectedEntry<bool>( "CanDoColour", false );
			MirrorX = CreateConnectedEntry<bool>( "MirrorX", false );
			MirrorY = CreateConnectedEntry<bool>( "MirrorY", false );
			CanDoMirror = CreateConnectedEntry<bool>( "CanDoMirror", false );
			CMountMagnification = CreateConnectedEntry<double>( "CMountMagnification", 0 );
			CanDoFRETMode = CreateConnectedEntry<bool>( "CanDoFRETMode", false );
			IsFRETModeActive = CreateConnectedEntry<bool>( "IsFRETModeActive", false );
			CanDoEMGainValue = CreateConnectedEntry<bool>( "CanDoEMGainValue", false );
			IsEMGainActive = CreateConnectedEntry<bool>( "IsEMGainActive", false );
			// The EM gain value and both of its limits default to 0, so the range stays collapsed
			// at zero until the server fills it in.
			EMGainValue = CreateConnectedEntry<uint>( "EMGainValue", 0 );
			EMGainValueMax = CreateConnectedEntry<uint>( "EMGainValueMax", 0 );
			EMGainValueMin = CreateConnectedEntry<uint>( "EMGainValueMin", 0 );
			CanDoTemperatureControl = CreateConnectedEntry<bool>( "CanDoTemperatureControl", false );
			CanDoTemperatureControlOnlyRead = CreateConnectedEntry<bool>( "CanDoTemperatureControlOnlyRead", false );
			SwitchCooler = CreateConnectedEntry<bool>( "SwitchCooler", false );
			// The temperature value, set value and both limits all default to 0.
			TemperatureValue = CreateConnectedEntry<int>( "TemperatureValue", 0 );
			TemperatureSetValue = CreateConnectedEntry<int>( "TemperatureSetValue", 0 );
			TemperatureMinValue = CreateConnectedEntry<int>( "TemperatureMinValue", 0 );
			TemperatureMaxValue = CreateConnectedEntry<int>( "TemperatureMaxValue", 0 );
			CanDoCCDnormalMode = CreateConnectedEntry<bool>( "CanDoCCDnormalMode", false );
			CCDnormalMode = CreateConnectedEntry<bool>( "CCDnormalMode", false );
			// UpdateTemperature is a writable int entry kept separate from TemperatureSetValue,
			// and it also starts at 0.
			UpdateTemperature = CreateConnectedEntry<int>( "UpdateTemperature", 0 );
			SetSynchronuosReadOut = CreateConnectedEntry<bool>( "SetSynchronuosReadOut", false );
			CanDoHotSpotCorrection = CreateConnectedEntry<bool>( "CanDoHotSpotCorrection", false );
			// The hot spot start time defaults to 1.0 while the threshold defaults to 0.
			ExposureStartTimeHotspot = CreateConnectedEntry<double>( "ExposureStartTimeHotspot", 1.0 );
			ThresholdHotspot = CreateConnectedEntry<int>( "ThresholdHotspot", 0 );
			ExposureStartTimeIndex = CreateConnectedEntry<int>( "ExposureStartTimeIndex", 0 );
			CanDoTIRFSeqencer = CreateConnectedEntry<bool>( "CanDoTIRFSeqencer", false );
			CanDoTIRFFastMode = CreateConnectedEntry<bool>( "CanDoTIRFFastMode", false );
			TIRFIsFastMode = CreateConnectedEntry<bool>( "TIRFIsFastMode", false );
			TIRFIsSamePenetrationDepth = CreateConnectedEntry<bool>( "TIRFIsSamePenetrationDepth", false );
			TIRFManualMode = CreateConnectedEntry<bool>( "TIRFManualMode", false );
			TIRFIntensityReadout = CreateConnectedEntry<bool>( "TIRFIntensityReadout", false );
			TIRFSensorIntensity = CreateConnectedEntry<int>( "TIRFSensorIntensity", 0 );
			TIRFApertureDevMin = CreateConnectedEntry<int>( "TIRFApertureDevMin", 0 );
			TIRFApertureDevMax = CreateConnectedEntry<int>( "TIRFApertureDevMax", 0 );
			TIRFApertureDevStartTR = CreateConnectedEntry<int>( "TIRFApertureDevStartTR", 0 );
			// FRETModeActive is a read-only entry and sits beside the writable IsFRETModeActive.
			// The two are registered under different keys, so each keeps its own value.
			FRETModeActive = CreateConnectedEntry<bool>( "FRETModeActive", false );
			CanDoHighSpeedMode = CreateConnectedEntry<bool>( "CanDoHighSpeedMode", false );
			CanDoFastIntensityFilter = CreateConnectedEntry<bool>( "CanDoFastIntensityFilter", false );
			HighSpeedModeActive = CreateConnectedEntry<bool>( "HighSpeedModeActive", false );
			IsSequencerTimestampsUseEnabled = CreateConnectedEntry<bool>( "IsSequencerTimestampsUseEnabled", false );
			CanDoOverlapMode = CreateConnectedEntry<bool>( "CanDoOverlapMode", false );
			OverlapModeActive = CreateConnectedEntry<bool>( "OverlapModeActive", false );
			CanDoSynchronuosReadOut = CreateConnectedEntry<bool>( "CanDoSynchronuosReadOut", false );
			IsSynchronuosReadOut = CreateConnectedEntry<bool>( "IsSynchronuosReadOut", false );
			ReasonForCanNotDoOverlapMode = CreateConnectedEntry<uint>( "ReasonForCanNotDoOverlapMode", 0 );
			// This is a one-element int array that serves as the default wavelength list, so it
			// starts with a single 0.
			Array iList = Array.CreateInstance( typeof( int ), 1 );
			TIRFLaserWavelengthList = CreateConnectedEntry<Array>( "TIRFLaserWavelengthList", iList );
			// This one-element string array holds a null element, not an empty string. Code
			// reading the default penetration depth list must be ready for that null.
			Array sList = Array.CreateInstance( typeof( string ), 1 );
			TIRFPenetrationDepthList = CreateConnectedEntry<Array>( "TIRFPenetrationDepthList", sList );
			CanDoTIRF = CreateConnectedEntry<bool>( "CanDoTIRF", false );
			IsTIRFCalibrated = CreateConnectedEntry<bool>( "IsTIRFCalibrated", false );
			TIRFCalibration = CreateConnectedEntry<uint>( "TIRFCalibration", 0 );
			TIRFAzimuthDevMin = CreateConnectedEntry<uint>( "TIRFAzimuthDevMin", 0 );
			TIRFAzimuthDevMax = CreateConnectedEntry<uint>( "TIRFAzimuthDevMax", 0 );
			TIRFRefractionIndex = CreateConnectedEntry<double>( "TIRFRefractionIndex", 0 );
			TIRFCollimatorDevMin = CreateConnectedEntry<int>( "TIRFCollimatorDevMin", 0 );
			TIRFCollimatorDevMax = CreateConnectedEntry<int>( "TIRFCollimatorDevMax", 0 );
			TIRFLaserIntensityMin = CreateConnectedEntry<double>( "TIRFLaserIntensityMin", 0 );
			TIRFLaserIntensityMax = CreateConnectedEntry<double>( "TIRFLaserIntensityMax", 0 );
			TIRFCollimatorDev = CreateConnectedEntry<int>( "TIRFCollimatorDev", 0 );
			TIRFAngle = CreateConnectedEntry<double>( "TIRFAngle", 0 );
			MicMotorZoom = CreateConnectedEntry<double>( "MicMotorZoom", 0 );
			// The keys for the three application-condition entries spell out "Applicable", while
			// the field names shorten it to "App". Keep the key strings exactly as they are
			// written here.
			TIRFAppConditionContrastMethod = CreateConnectedEntry<bool>( "TIRFApplicableConditionContrastMethod", false );
			TIRFAppConditionObjective = CreateConnectedEntry<bool>( "TIRFApplicableConditionObjective", false );
			TIRFAppConditionFiltercube = CreateConnectedEntry<bool>( "TIRFApplicableConditionFiltercube", false );
			CanDoSpinDisk = CreateConnectedEntry<bool>( "CanDoSpinDisk", false );
			CanDoChangeSpeedAndPort = CreateConnectedEntry<bool>( "CanDoChangeSpeedAndPort", false );
			VShiftSpeedIndex = CreateConnectedEntry<int>( "VShiftSpeedIndex", 0 );
			CanDoVShiftSpeed = CreateConnectedEntry<bool>( "CanDoVShiftSpeed", false );
			VClockVoltageIndex = CreateConnectedEntry<int>( "VClockVoltageIndex", 0 );
			CanDoVerticalClockVoltage = CreateConnectedEntry<bool>( "CanDoVerticalClockVoltage", false );
			FactorySettings = CreateConnectedEntry<bool>( "FactorySettings", false );
			CanDoFactoryDefaultSettings = CreateConnectedEntry<bool>( "CanDoFactoryDefaultSettings", false );
			IsAutoFocusHSSupported = CreateConnectedEntry<bool>( "IsAutoFocusHSSupported", false );
			CanDoAutoFocusHS = CreateConnectedEntry<bool>( "CanDoAutoFocusHS", false );
			IsAutoFocusHSActive = CreateConnectedEntry<bool>( "IsAutoFocusHSActive", false );
			CanDo2Cameras = CreateConnectedEntry<bool>( "CanDo2Cameras", false );
			CanDoSwitchToCamera = CreateConnectedEntry<bool>( "CanDoSwitchToCamera", false );
			ActiveCameraIndex = CreateConnectedEntry<int>( "ActiveCameraIndex", 0 );
			DefaultCameraIndex = CreateConnectedEntry<int>( "DefaultCameraIndex", -1 );
			CameraState = CreateConnectedEntry<int>( "CameraState", 0 );
			CameraFrameRate = CreateConnectedEntry<float>( "CameraFrameRate", 0.0f );
			MaxChannelCount = CreateConnectedEntry<int>( "MaxChannelCount", 0 );
			CanDoColorGain = CreateConnectedEntry<bool>( "CanDoColorGain", false );
			CanDoAutoWhiteBalance = CreateConnectedEntry<bool>( "CanDoAutoWhiteBalance", false );
			ColorGainMin = CreateConnectedEntry<int>( "ColorGainMin", 0 );
			ColorGainMax = CreateConnectedEntry<int>( "ColorGainMax", 0 );
			ColorCaptureMode = CreateConnectedEntry<int>( "ColorCaptureMode", 0 );
			CanDoControlCooler = CreateConnectedEntry<bool>( "CanDoControlCooler", false );
			CanDoFanControl = CreateConnectedEntry<bool>( "CanDoFanControl", false );
			FanControlValue = CreateConnectedEntry<int>( "FanControlValue", 0 );
			FanMinValue = CreateConnectedEntry<int>( "FanMinValue", 0 );
			FanMaxValue = CreateConnectedEntry<int>( "FanMaxValue", 0 );
			CanDoDualLightMode = CreateConnectedEntry<bool>( "CanDoDualLightMode", false );
			DualLightModeValue = CreateConnectedEntry<int>( "DualLightModeValue", 0 );
			CanDoGainCalibration = CreateConnectedEntry<bool>( "CanDoGainCalibration", false );
			CanDoEMGainCalibration = CreateConnectedEntry<bool>( "CanDoEMGainCalibration", false );
			IsEMGainCalibrationActive = CreateConnectedEntry<bool>( "IsEMGainCalibrationActive", false );
			CanDoTestControls = CreateConnectedEntry<bool>( "CanDoTestControls", false );
			CheckBoxTestControls = CreateConnectedEntry<bool>( "CheckBoxTestControls", false );
			CanDoCameraAdvancedFeatures = CreateConnectedEntry<bool>( "CanDoCameraAdvancedFeatures", false );
			IsCameraAdvancedFeaturesActive = CreateConnectedEntry<bool>( "IsCameraAdvancedFeaturesActive", false );
			CameraAdvancedFeaturesUpdate = CreateConnectedEntry<uint>( "CameraAdvancedFeaturesUpdate", 0 );
			IsExtendedSequencerControlSupported = CreateConnectedEntry<bool>( "IsExtendedSequencerControlSupported", false );
			IsExtendedSequencerControlUseEnabled = CreateConnectedEntry<bool>( "IsExtendedSequencerControlUseEnabled", false );
			IsFREEIlluminationSupported = CreateConnectedEntry<bool>( "IsFREEIlluminationSupported", false );
			CanDoFREEIllumination = CreateConnectedEntry<bool>( "CanDoFREEIllumination", false );
			CanDoFastTIRFIlluminationSwitching = CreateConnectedEntry<bool>( "CanDoFastTIRFIlluminationSwitching", false );
			IsTIRFFastIlluminationSwitchingActive = CreateConnectedEntry<bool>( "IsTIRFFastIlluminationSwitchingActive", false );
			GISTAppConditionContrastMethod = CreateConnectedEntry<bool>( "GISTAppConditionContrastMethod", false );
			GISTAppConditionObjective = CreateConnectedEntry<bool>( "GISTAppConditionObjective", false );
			GISTAppConditionFiltercube = CreateConnectedEntry<bool>( "GISTAppConditionFiltercube", false );
			IsOnlineShadingCorrectionSupported = CreateConnectedEntry<bool>( "IsOnlineShadingCorrectionSupported", false );
			CanDoOnlineShadingCorrection = CreateConnectedEntry<bool>( "CanDoOnlineShadingCorrection", false );
			IsOnlineShadingCorrectionNotificationsEnabled = CreateConnectedEntry<bool>( "IsOnlineShadingCorrectionNotificationsEnabled", false );
			OnlineShadingCorrectionExperimentActivationState = CreateConnectedEntry<int>( "OnlineShadingCorrectionExperimentActivationState", 0 );
			OnlineShadingCorrectionExperimentDefinitionState = CreateConnectedEntry<int>( "OnlineShadingCorrectionExperimentDefinitionState", 0 );
			OnlineShadingReferenceRecordingFinished = CreateConnectedEntry<bool>( "OnlineShadingReferenceRecordingFinished", false );
			IsExperimentLightPathSettingChanged = CreateConnectedEntry<bool>( "IsExperimentLightPathSettingChanged", false );
			InfoIPSLoadingFailed = CreateConnectedEntry<string>( "InfoIPSLoadingFailed", "" );
			// The child nodes are created after all of this node's own entries, and each one is
			// connected through CreateChildConnection right after it is constructed. A child added
			// without that call is never joined to this node.
			Format = new ServerStateNode_CameraFormat();
			CreateChildConnection( Format );
			ChannelList = new ServerStateNode_CameraChannelList();
			CreateChildConnection( ChannelList );
			Calibration = new ServerStateNode_CameraCalibration();
			CreateChildConnection( Calibration );
			SpeedAndPortList = new ServerStateNode_SpeedAndPortList();
			CreateChildConnection( SpeedAndPortList );
			AutoFocusHSChannel = new ServerStateNode_AutoFocusHSChannel();
			CreateChildConnection( AutoFocusHSChannel );
			CameraList = new ServerStateNode_CameraList();
			CreateChildConnection( CameraList );
			AdvancedFeaturePropertiesList = new ServerStateNode_CameraAdvancedFeaturePropertiesList();
			CreateChildConnection( AdvancedFeaturePropertiesList );
		}
	};

}
