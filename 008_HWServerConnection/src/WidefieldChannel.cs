/*
 * Declares the tree of server state nodes for widefield camera channels and the hardware around
 * them: the channel list, channel calibration, the ASI filter wheel, readout speed and port
 * entries, the fast filter wheels and the autofocus HS channel. Each class hands a node name to
 * its ServerStateNode base, and its constructor creates named, typed entries with default values
 * through CreateConnectedEntry, keeping them in public fields. Nested nodes are built first,
 * stored in a field, and then attached with CreateChildConnection. List nodes register one child
 * node name with CreateDynamicChildrenConnection and override CreateDynamicChildNode to build a
 * fresh node of that same type. The code only builds this structure; it holds no logic of its own
 * beyond construction.
 */
using System;
using System.Xml.Serialization;
using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// This node specifies parameters stored in the channel
	/// </summary>
	public class ServerStateNode_CameraChannel :
		ServerStateNode
	{
    
		/// <summary>
		/// Hides the static member of the same name on ServerStateNode with new. Statics are not
		/// virtual, so reading StaticNodeName through a ServerStateNode-typed reference yields the
		/// base value, not "CameraChannel". The channel list passes this property to
		/// CreateDynamicChildrenConnection, so changing the string changes the name under which
		/// channel children are registered.
		/// </summary>
		public static new string StaticNodeName
		{
			get { return "CameraChannel"; }
		}
    
		/// <summary>
		/// Each entry is created from a key string and a default value. The "= null" field
		/// initializers below run before the base constructor and before this body, so the entries
		/// assigned here are the values that remain.
		/// </summary>
		public ServerStateNode_CameraChannel( ) :
			base( StaticNodeName )
		{
			Channel                           = CreateConnectedEntry<int>( "Channel", 0 );
			IsActive                          = CreateConnectedEntry<bool>( "IsActive", false );
			FluoCubePos                       = CreateConnectedEntry<int>( "FluoCubePos", 0 );
			FluoCubeName                      = CreateConnectedEntry<string>( "FluoCubeName", "" );
			FluoChromeName                    = CreateConnectedEntry<string>( "FluoChromeName", "" );
			UserDefName                       = CreateConnectedEntry<string>( "UserDefName", "" );
			DyeName                           = CreateConnectedEntry<string>( "DyeName", "" );
			// The key string, not the field name, is what gets passed: the Wavelength field is
			// created under "WaveLength", with a capital L.
			Wavelength                        = CreateConnectedEntry<int>( "WaveLength", 0 );
			ExposureTime                      = CreateConnectedEntry<float>( "ExposureTime", 0 );
			ExposureTimeIndex                 = CreateConnectedEntry<uint>( "ExposureTimeIndex", 0 );
			Intensity                         = CreateConnectedEntry<int>( "Intensity", 0 );
			IntensityMode                     = CreateConnectedEntry<int>( "IntensityMode", 0 );
			ContrastingMethod                 = CreateConnectedEntry<int>( "ContrastingMethod", 0 );
			ASIFilterWheelPos                 = CreateConnectedEntry<int>( "ASIFilterWheelPos", 0 );
			ChangeChannelConfFlag             = CreateConnectedEntry<bool>( "ChangeChannelConfFlag", false );
			// These three entries default to 1.0, while the other numeric entries of the channel
			// start at 0.
			GainValue                         = CreateConnectedEntry<float>( "GainValue", 1.0f );
			EMGainValue                       = CreateConnectedEntry<uint>( "EMGainValue", 0 );
			MicMotorZoom                      = CreateConnectedEntry<double>( "MicMotorZoom", 1.0 );
			RelFocusZPosition                 = CreateConnectedEntry<double>( "RelFocusZPosition", 1.0 );
			IsRFCSet                          = CreateConnectedEntry<bool>( "IsRFCSet", false );
			SpinDiskFilterSetPos              = CreateConnectedEntry<int>( "SpinDiskFilterSetPos", 0 );
			SpinDiskFilterSetName             = CreateConnectedEntry<string>( "SpinDiskFilterSetName", "" );
			UseSpinDisk                       = CreateConnectedEntry<bool>( "UseSpinDisk", false );
			IsSDContrastingMethod             = CreateConnectedEntry<bool>( "IsSDContrastingMethod", false );
			TIRFAzimuthDev                    = CreateConnectedEntry<int>( "TIRFAzimuthDev", 0 );
			TIRFApertureDev                   = CreateConnectedEntry<int>( "TIRFApertureDev", 0 );
			TIRFPenetrationDepthIndex         = CreateConnectedEntry<int>( "TIRFPenetrationDepthIndex", 0 );
			TIRFLaserWavelength               = CreateConnectedEntry<int>( "TIRFLaserWavelength", 0 );
			TIRFLaserIntensity                = CreateConnectedEntry<double>( "TIRFLaserIntensity", 0.0 );
			TIRFPenetrationDepthFromAperture  = CreateConnectedEntry<double>( "TIRFPenetrationDepthFromAperture", 0.0 );
            //FastExcitation/EmissionFilterWheel
            FastFilterWheelExcitation1Position = CreateConnectedEntry<int>("FastFilterWheelExcitation1Position", 0);
            FastFilterWheelExcitation2Position = CreateConnectedEntry<int>("FastFilterWheelExcitation2Position", 0);
            FastFilterWheelEmission1Position = CreateConnectedEntry<int>("FastFilterWheelEmission1Position", 0);
            // Of the four fast wheel positions, only the Emission2 field below uses the read-only
            // entry type. All four start at position 0.
            FastFilterWheelEmission2Position = CreateConnectedEntry<int>("FastFilterWheelEmission2Position", 0);
            // The shutters and light sources of the stand as this channel sets them.
            ShutterList = new ServerStateNode_WFShutterList();
            // The field is assigned before CreateChildConnection, so the child can be reached
            // through the field. Each channel builds its own shutter, light source and advanced
            // feature lists, so two channels never share these nodes.
            CreateChildConnection(ShutterList);
            LightSourceList = new ServerStateNode_WFLightSourceList();
            CreateChildConnection(LightSourceList);
			// The settings of the camera's advanced features that this channel sets on its own.
			AdvancedFeatureDataList = new ServerStateNode_CameraAdvancedFeatureDataList();
			CreateChildConnection(AdvancedFeatureDataList);

			// The colour gain entries are created after the three child lists. Mode and the R, G
			// and B values all start at 0.
			ColorGainMode                     = CreateConnectedEntry<int>( "ColorGainMode", 0 );
			ColorGainValueR                   = CreateConnectedEntry<int>( "ColorGainValueR", 0 );
			ColorGainValueG                   = CreateConnectedEntry<int>( "ColorGainValueG", 0 );
			ColorGainValueB                   = CreateConnectedEntry<int>( "ColorGainValueB", 0 );
			// The default 0 is neither of the two values described on the field, 1 for FLUO and 2
			// for TIRF.
			TIRFFastIlluminationSwitchingMode = CreateConnectedEntry<int>( "TIRFFastIlluminationSwitchingMode", 0 );
			LightPathSettingsChanged          = CreateConnectedEntry<bool>( "LightPathSettingsChanged", false );
			IsILLEDValid                      = CreateConnectedEntry<bool>( "IsILLEDValid", false );
			// One element per IL LED of the stand, in the order of its ILLEDWavelengthList.
			ILLEDIntensityList                = CreateConnectedEntry<Array>( "ILLEDIntensityList", Array.CreateInstance( typeof( int ), 0 ) );
			// Each array entry gets its own Array.CreateInstance call, so the three defaults are
			// separate zero-length int arrays rather than one shared object.
			ILLEDActiveStateList              = CreateConnectedEntry<Array>( "ILLEDActiveStateList", Array.CreateInstance( typeof( int ), 0 ) );
			ILLEDValidStateList               = CreateConnectedEntry<Array>( "ILLEDValidStateList", Array.CreateInstance( typeof( int ), 0 ) );
			IsGISTBackpumpingEnabled          = CreateConnectedEntry<bool>( "IsGISTBackpumpingEnabled", false );
			GISTBackpumpingIntensity          = CreateConnectedEntry<double>( "GISTBackpumpingIntensity", 0.0 );
			// Data container IDs of the shading reference image and of its filtered copy; 0 means
			// none.
			OnlineShadingCorrectionReferenceID         = CreateConnectedEntry<int>( "OnlineShadingCorrectionReferenceID", 0 );
			FilteredOnlineShadingCorrectionReferenceID = CreateConnectedEntry<int>( "FilteredOnlineShadingCorrectionReferenceID", 0 );
			OnlineShadingCorrectionDefinitionState     = CreateConnectedEntry<int>( "OnlineShadingCorrectionDefinitionState", 0 );
			// The stereo transmitted-light entries start at 0, or false for the zoom-aperture
			// control mode.
			StereoTLContrastMode              = CreateConnectedEntry<int>( "StereoTLContrastMode", 0 );
			StereoTLZoomApertureControlMode   = CreateConnectedEntry<bool>( "StereoTLZoomApertureControlMode", false );
			StereoTLBaseAperture              = CreateConnectedEntry<int>( "StereoTLBaseAperture", 0 );
			StereoTLBaseBalance               = CreateConnectedEntry<int>( "StereoTLBaseBalance", 0 );
        }

		/// <summary>
		/// These nodes stay null until the constructor runs. Because field initializers run first,
		/// the null here never overwrites the child created in the constructor.
		/// </summary>
		public ServerStateNode_WFShutterList              ShutterList                      = null;
		public ServerStateNode_WFLightSourceList          LightSourceList                  = null;
		public ServerStateNode_CameraAdvancedFeatureDataList AdvancedFeatureDataList       = null;

		/// <summary>
		/// Colour gain of the channel (Defines.ColorGainMode) with its red, green and blue values.
		/// </summary>
		public ITSubjectEntry<int>                  ColorGainMode                    = null;
		public ITSubjectEntry<int>                  ColorGainValueR                  = null;
		public ITSubjectEntry<int>                  ColorGainValueG                  = null;
		public ITSubjectEntry<int>                  ColorGainValueB                  = null;
		/// <summary>
		/// 1 switches the channel's illumination to FLUO, 2 to TIRF while fast switching is on.
		/// </summary>
		public ITSubjectEntry<int>                  TIRFFastIlluminationSwitchingMode = null;
		/// <summary>
		/// Both flags are exposed through the read-only entry type and default to false.
		/// </summary>
		public ITSubjectEntryReadOnly<bool>         LightPathSettingsChanged         = null;
		public ITSubjectEntryReadOnly<bool>         IsILLEDValid                     = null;
		/// <summary>
		/// These entries are typed System.Array rather than int[], so elements are read with
		/// GetValue or after a cast to int[]. They start with Length 0, so code that indexes them
		/// must check the length first.
		/// </summary>
		public ITSubjectEntryReadOnly<Array>        ILLEDIntensityList               = null;
		public ITSubjectEntryReadOnly<Array>        ILLEDActiveStateList             = null;
		public ITSubjectEntryReadOnly<Array>        ILLEDValidStateList              = null;
		public ITSubjectEntry<bool>                 IsGISTBackpumpingEnabled         = null;
		public ITSubjectEntry<double>               GISTBackpumpingIntensity         = null;
		/// <summary>
		/// The reference ID is read-only through this field, while the filtered ID and the
		/// definition state use the writable entry type.
		/// </summary>
		public ITSubjectEntryReadOnly<int>          OnlineShadingCorrectionReferenceID = null;
		public ITSubjectEntry<int>                  FilteredOnlineShadingCorrectionReferenceID = null;
		public ITSubjectEntry<int>                  OnlineShadingCorrectionDefinitionState = null;
		/// <summary>
		/// Scene (EStereoTLContrastMode) and fine tuning of the stereo transmitted-light base.
		/// </summary>
		public ITSubjectEntry<int>                  StereoTLContrastMode             = null;
		public ITSubjectEntry<bool>                 StereoTLZoomApertureControlMode  = null;
		public ITSubjectEntry<int>                  StereoTLBaseAperture             = null;
		public ITSubjectEntry<int>                  StereoTLBaseBalance              = null;
    
		/// <summary>
		/// Channel is an int, but the list's ActiveChannelIndex is a uint, so comparing the two
		/// needs a cast.
		/// </summary>
		public ITSubjectEntryReadOnly<int>          Channel                          = null;
		public ITSubjectEntryReadOnly<bool>         IsActive                         = null;
		public ITSubjectEntry<int>                  FluoCubePos                      = null;
		/// <summary>
		/// The cube position uses the writable type, while the cube name uses the read-only one.
		/// DyeName is read-only too.
		/// </summary>
		public ITSubjectEntryReadOnly<string>       FluoCubeName                     = null;
		public ITSubjectEntry<string>               FluoChromeName                   = null;
		public ITSubjectEntry<string>               UserDefName                      = null;
		public ITSubjectEntryReadOnly<string>       DyeName                          = null;
		public ITSubjectEntry<int>                  Wavelength                       = null;
		/// <summary>
		/// The list node has SameExposureTime (float) and SameExposureTimeIndex (uint), which match
		/// these two entries in type.
		/// </summary>
		public ITSubjectEntry<float>                ExposureTime                     = null;
		public ITSubjectEntry<uint>                 ExposureTimeIndex                = null;
		public ITSubjectEntry<int>                  Intensity                        = null;
		public ITSubjectEntry<int>                  IntensityMode                    = null;
		public ITSubjectEntry<int>                  ContrastingMethod                = null;
		public ITSubjectEntry<int>                  ASIFilterWheelPos                = null;
		/// <summary>
		/// Read-only through this field and false by default.
		/// </summary>
		public ITSubjectEntryReadOnly<bool>         ChangeChannelConfFlag            = null;
		public ITSubjectEntry<float>                GainValue                        = null;
		public ITSubjectEntry<uint>                 EMGainValue                      = null;
		public ITSubjectEntry<double>               MicMotorZoom                     = null;
		/// <summary>
		/// Read-only here and 1.0 by default. CommandSettings_SetRFCzPosition sends a channel's RFC
		/// z position as text, formatted with the en-US culture so that the decimal separator is a
		/// dot.
		/// </summary>
		public ITSubjectEntryReadOnly<double>       RelFocusZPosition                = null;
		public ITSubjectEntryReadOnly<bool>         IsRFCSet                         = null;
		public ITSubjectEntry<int>                  FastFilterWheelExcitation1Position = null;
		public ITSubjectEntry<int>                  FastFilterWheelExcitation2Position = null;
		public ITSubjectEntry<int>                  FastFilterWheelEmission1Position = null;
		public ITSubjectEntryReadOnly<int>          FastFilterWheelEmission2Position = null;
		/// <summary>
		/// The spin disk filter set position is writable, while its name and IsSDContrastingMethod
		/// are read-only.
		/// </summary>
		public ITSubjectEntry<int>                  SpinDiskFilterSetPos             = null;
		public ITSubjectEntryReadOnly<string>       SpinDiskFilterSetName            = null;
		public ITSubjectEntry<bool>                 UseSpinDisk                      = null;
		public ITSubjectEntryReadOnly<bool>         IsSDContrastingMethod            = null;
		/// <summary>
		/// The azimuth and aperture values, the penetration depth index and the laser wavelength
		/// are all writable ints that start at 0.
		/// </summary>
		public ITSubjectEntry<int>                  TIRFAzimuthDev                   = null;
		public ITSubjectEntry<int>                  TIRFApertureDev                  = null;
		public ITSubjectEntry<int>                  TIRFPenetrationDepthIndex        = null;
		public ITSubjectEntry<int>                  TIRFLaserWavelength              = null;
		public ITSubjectEntry<double>               TIRFLaserIntensity               = null;
		/// <summary>
		/// A double derived on the other side, exposed read-only, with a default of 0.0.
		/// </summary>
		public ITSubjectEntryReadOnly<double>       TIRFPenetrationDepthFromAperture = null;
	};
    
    
	/// <summary>
	/// handles the list of defined camera 
	/// </summary>
	public class ServerStateNode_CameraChannelList :
		ServerStateNode
	{
		/// <summary>
		/// Passed to the base constructor as this node's name.
		/// </summary>
		public static new string StaticNodeName
		{
			get { return "CameraChannelList"; }
		}
    
		/// <summary>
		/// The ASI filter wheel child is created and attached before any of the list's own entries.
		/// </summary>
		public ServerStateNode_CameraChannelList( ) :
			base( StaticNodeName )
		{
			ASIFilterWheel = new ServerStateNode_ASIFilterWheel();
			CreateChildConnection(ASIFilterWheel);

			// A uint, so it cannot hold a negative index. It starts at 0, which is the first
			// channel slot.
			ActiveChannelIndex                           = CreateConnectedEntry<uint>( "ActiveChannelIndex", 0 );
			StackFlowMode                                = CreateConnectedEntry<int>( "StackFlowMode", 0 );
			// Until other values arrive, the wavelength range reads 400 to 800 with the unit "nm".
			// All three of these entries are read-only through their fields.
			WaveLengthUnit                               = CreateConnectedEntry<string>( "WaveLengthUnit", "nm" );
			WaveLengthMin                                = CreateConnectedEntry<int>( "WaveLengthMin", 400 );
			WaveLengthMax                                = CreateConnectedEntry<int>( "WaveLengthMax", 800 );

			// These shared values mirror per-channel entries of the same types. When the flag is
			// false, each channel keeps its own values.
			IsSameExposureTimeForAllChannelsActive       = CreateConnectedEntry<bool>( "IsSameExposureTimeForAllChannelsActive", false );
			SameExposureTime                             = CreateConnectedEntry<float>( "SameExposureTime", 0 );
			SameExposureTimeIndex                        = CreateConnectedEntry<uint>( "SameExposureTimeIndex", 0 );
			SameTIRFPenetrationDepthIndex                = CreateConnectedEntry<int>( "SameTIRFPenetrationDepthIndex", 0 );
			SameTIRFApertureValue                        = CreateConnectedEntry<int>( "SameTIRFApertureValue", 0 );

			// The default intensity range is 0 to 255 inclusive, which matches a byte range.
			IntensityMin                                 = CreateConnectedEntry<int>( "IntensityMin", 0 );
			IntensityMax                                 = CreateConnectedEntry<int>( "IntensityMax", 255 );

			CanDoFluoMode                                = CreateConnectedEntry<bool>( "CanDoFluoMode", false );
			CanDoFluoModeExtended                        = CreateConnectedEntry<bool>( "CanDoFluoModeExtended", false );
			FilterSet                                    = CreateConnectedEntry<string>( "FilterSet", "" );
      
			IsSameIntensityForSameFluoChromActive        = CreateConnectedEntry<bool>( "IsSameIntensityForSameFluoChromActive", false );
      
			// ZoomMin, ZoomMax and SameZoom all start at 1.0, so the default zoom range is the
			// single value 1.0.
			CanDoZoom                                    = CreateConnectedEntry<bool>( "CanDoZoom", false );
			IsSameZoomForAllChannelsActive               = CreateConnectedEntry<bool>( "IsSameZoomForAllChannelsActive", false );
			SameZoom                                     = CreateConnectedEntry<double>( "SameZoom", 1.0 );
			ZoomMin                                      = CreateConnectedEntry<double>( "ZoomMin", 1.0 );
			ZoomMax                                      = CreateConnectedEntry<double>( "ZoomMax", 1.0 );
      
			// Only IsRelFocusCorrectionActive and IsLoadingRFCOK use the writable entry type. The
			// first two flags are read-only.
			CanDoRelFocusCorrection                      = CreateConnectedEntry<bool>( "CanDoRelFocusCorrection", false );
			IsRelFocusCorrectionPossible                 = CreateConnectedEntry<bool>( "IsRelFocusCorrectionPossible", false );
			IsRelFocusCorrectionActive                   = CreateConnectedEntry<bool>( "IsRelFocusCorrectionActive", false );	
			IsLoadingRFCOK                               = CreateConnectedEntry<bool>( "IsLoadingRFCOK", false );
      
			CanDoWaveLength                              = CreateConnectedEntry<bool>( "CanDoWaveLength", false );
			CanDoIntensity                               = CreateConnectedEntry<bool>( "CanDoIntensity", false );
      
			// CanDoSequencer is read-only, while IsSequencerUseEnabled is writable, and both start
			// false.
			CanDoSequencer                               = CreateConnectedEntry<bool>( "CanDoSequencer", false );
			IsSequencerUseEnabled                        = CreateConnectedEntry<bool>( "IsSequencerUseEnabled", false );
						
			CanSequencerControlTheWholeSequence          = CreateConnectedEntry<bool>( "CanSequencerControlTheWholeSequence", false );
			// A uint code that is 0 by default. The text form for advanced features is
			// CameraAdvancedFeatureReasonListForNotControlTheWholeSequence, created at the end of
			// the constructor.
			ReasonForNotControlTheWholeSequence          = CreateConnectedEntry<uint>( "ReasonForNotControlTheWholeSequence", 0 );

			CanDoTrigger                                 = CreateConnectedEntry<bool>( "CanDoTrigger", false );
			// Four separate one-element int arrays, each holding 0, so every trigger entry starts
			// with its own array. Reusing one Array for all four would make them share a single
			// object.
			Array Array1                                 = System.Array.CreateInstance( typeof( int ), 1 );
			Array Array2                                 = System.Array.CreateInstance( typeof( int ), 1 );
			Array Array3                                 = System.Array.CreateInstance( typeof( int ), 1 );
			Array Array4                                 = System.Array.CreateInstance( typeof( int ), 1 );
			TriggerInArray                               = CreateConnectedEntry<Array>( "TriggerInArray", Array1 );
			TriggerOutArray                              = CreateConnectedEntry<Array>( "TriggerOutArray", Array2 );
			TriggerInModeArray                           = CreateConnectedEntry<Array>( "TriggerInModeArray", Array3 );
			TriggerOutModeArray                          = CreateConnectedEntry<Array>( "TriggerOutModeArray", Array4 );
      
			// Registers "CameraChannel" as the dynamic child name. CreateDynamicChildNode below
			// builds that same type, so the two must be changed together.
			CreateDynamicChildrenConnection( ServerStateNode_CameraChannel.StaticNodeName );

			//FastFilterWheel1Excitation1_2 ServerStateNode
			FastExcitationFilterWheel1 = new ServerStateNode_FastFilterWheelExcitationFilter1();
			// Each wheel is a different subclass that carries its own node name, so the three
			// children sit under distinct names even though they share one base class.
			CreateChildConnection(FastExcitationFilterWheel1);
			FastExcitationFilterWheel2 = new ServerStateNode_FastFilterWheelExcitationFilter2();
			CreateChildConnection(FastExcitationFilterWheel2);
            
			//FastFilterWheel1Emission1 ServerStateNode
			FastEmissionFilterWheel1 = new ServerStateNode_FastFilterWheelEmissionFilter1();
			CreateChildConnection(FastEmissionFilterWheel1);

			// The settings of the camera's advanced features that hold for all channels.
			AdvancedFeatureDataList = new ServerStateNode_CameraAdvancedFeatureDataList();
			// This list is a separate instance from the AdvancedFeatureDataList that each
			// ServerStateNode_CameraChannel creates for itself.
			CreateChildConnection(AdvancedFeatureDataList);
			CameraAdvancedFeatureReasonListForNotControlTheWholeSequence = CreateConnectedEntry<string>( "CameraAdvancedFeatureReasonListForNotControlTheWholeSequence", "" );
		}
    
		/// <summary>
		/// Returns a new channel node on every call and never reuses one. Its type matches the name
		/// registered with CreateDynamicChildrenConnection.
		/// </summary>
		public override ServerStateNode	CreateDynamicChildNode( )
		{
			return new ServerStateNode_CameraChannel();
		}

		/// <summary>
		/// Each of these fields stays null until the constructor assigns the entry created for it.
		/// </summary>
		public ITSubjectEntry<uint>                  ActiveChannelIndex                     = null;
		public ITSubjectEntryReadOnly<string>        WaveLengthUnit                         = null;
		public ITSubjectEntryReadOnly<int>           WaveLengthMin                          = null;
		public ITSubjectEntryReadOnly<int>           WaveLengthMax                          = null;
		public ITSubjectEntryReadOnly<int>           IntensityMin                           = null;
		public ITSubjectEntryReadOnly<int>           IntensityMax                           = null;
		public ITSubjectEntryReadOnly<bool>          CanDoFluoMode                          = null;
		public ITSubjectEntryReadOnly<bool>          CanDoFluoModeExtended                  = null;
		public ITSubjectEntryReadOnly<string>        FilterSet                              = null;
		public ITSubjectEntry<int>                   StackFlowMode                          = null;
		public ITSubjectEntry<bool>                  IsSameExposureTimeForAllChannelsActive = null;
		public ITSubjectEntry<float>                 SameExposureTime                       = null;
		public ITSubjectEntry<uint>                  SameExposureTimeIndex                  = null;
		/// <summary>
		/// Holds an aperture value, while the per-channel counterpart is named TIRFApertureDev.
		/// Both are ints.
		/// </summary>
		public ITSubjectEntry<int>                   SameTIRFApertureValue                  = null;
		public ITSubjectEntry<int>                   SameTIRFPenetrationDepthIndex          = null;
		public ITSubjectEntry<bool>                  IsSameIntensityForSameFluoChromActive  = null;
		public ITSubjectEntryReadOnly<double>        SameZoom                               = null;
		public ITSubjectEntry<bool>                  IsSameZoomForAllChannelsActive         = null;
		public ITSubjectEntryReadOnly<bool>          CanDoZoom                              = null;
		public ITSubjectEntryReadOnly<double>        ZoomMin                                = null;
		public ITSubjectEntryReadOnly<double>        ZoomMax                                = null;
		public ITSubjectEntryReadOnly<bool>          CanDoRelFocusCorrection                = null;
		public ITSubjectEntryReadOnly<bool>          IsRelFocusCorrectionPossible           = null;
		public ITSubjectEntry<bool>                  IsRelFocusCorrectionActive             = null;
		public ITSubjectEntry<bool>                  IsLoadingRFCOK                         = null;
		public ITSubjectEntryReadOnly<bool>          CanDoWaveLength                        = null;
		public ITSubjectEntryReadOnly<bool>          CanDoIntensity                         = null;
		public ITSubjectEntryReadOnly<bool>          CanDoSequencer                         = null;
		public ITSubjectEntry<bool>                  IsSequencerUseEnabled                  = null;
		public ITSubjectEntryReadOnly<bool>          CanSequencerControlTheWholeSequence    = null;
		public ITSubjectEntryReadOnly<uint>          ReasonForNotControlTheWholeSequence    = null;
		public ITSubjectEntryReadOnly<bool>          CanDoTrigger                           = null;
		/// <summary>
		/// Exposed as read-only System.Array entries. They default to one element, not zero.
		/// </summary>
		public ITSubjectEntryReadOnly<System.Array>  TriggerInArray                         = null; 
		public ITSubjectEntryReadOnly<System.Array>  TriggerOutArray                        = null;
		public ITSubjectEntryReadOnly<System.Array>  TriggerInModeArray                     = null;
		public ITSubjectEntryReadOnly<System.Array>  TriggerOutModeArray                    = null;
		
		/// <summary>
		/// Holds the ASIFilterPosList and the min/max positions that a channel's ASIFilterWheelPos
		/// refers to by name.
		/// </summary>
		public ServerStateNode_ASIFilterWheel ASIFilterWheel = null;

		//FastFilterWheelExcitation1_2 ServerStateNode
		public ServerStateNode_FastFilterWheelExcitationFilter1 FastExcitationFilterWheel1 = null;
		public ServerStateNode_FastFilterWheelExcitationFilter2 FastExcitationFilterWheel2 = null;
		
		//FastFilterWheelEmission1 ServerStateNode
		public ServerStateNode_FastFilterWheelEmissionFilter1 FastEmissionFilterWheel1 = null;

		/// <summary>
		/// Node-wide advanced feature settings, as distinct from each channel's own list.
		/// </summary>
		public ServerStateNode_CameraAdvancedFeatureDataList AdvancedFeatureDataList = null;
		/// <summary>
		/// The advanced features that keep the sequencer from controlling the whole sequence, as
		/// text.
		/// </summary>
		public ITSubjectEntryReadOnly<string>        CameraAdvancedFeatureReasonListForNotControlTheWholeSequence = null;
	}

	/// <summary>
	/// This node specifies parameters stored in the system configuration
	/// The acutal values are asynchronously set by the device manager
	/// </summary>
	public class ServerStateNode_CameraCalibration :
		ServerStateNode
	{
    
		/// <summary>
		/// Passed to the base constructor as this node's name.
		/// </summary>
		public static new string StaticNodeName
		{
			get { return "CameraCalibration"; }
		}
    
		public ServerStateNode_CameraCalibration( ) :
			base( StaticNodeName )
		{
			// The only entry of this node. It starts at 0.0 and uses the writable entry type.
			CalibrationFactor                  = CreateConnectedEntry<double>( "CalibrationFactor", 0.0 );
		}
    
		public ITSubjectEntry<double>               CalibrationFactor               = null;
	};

	/// <summary>
	/// This node specifies parameters stored in the filterwheel
	/// </summary>
	public class ServerStateNode_ASIFilterPos :
		ServerStateNode
	{
    
		public static new string StaticNodeName
		{
			get { return "ASIFilterPos"; }
		}
    
		public ServerStateNode_ASIFilterPos( ) :
			base( StaticNodeName )
		{
			// Name and the pixel shifts use the writable type, while Position is read-only. All of
			// them start empty or at 0.
			Name                    = CreateConnectedEntry<string>( "Name", "" );
			PixelShiftX             = CreateConnectedEntry<int>( "PixelShiftX", 0 );
			PixelShiftY             = CreateConnectedEntry<int>( "PixelShiftY", 0 );
			Position                = CreateConnectedEntry<int>( "Position", 0 );
		}
    
		public ITSubjectEntry<string>           Name                            = null;
		public ITSubjectEntry<int>              PixelShiftX                     = null;
		public ITSubjectEntry<int>              PixelShiftY                     = null;
		/// <summary>
		/// Read-only, so the slot number of a filter position is not written through this field.
		/// </summary>
		public ITSubjectEntryReadOnly<int>      Position                        = null;
	};

    /// <summary>
    /// handles the list of defined filterwheel parameters 
    /// </summary>
    public class ServerStateNode_ASIFilterPosList :
    	ServerStateNode
    {
    	public static new string StaticNodeName
    	{
    		get { return "ASIFilterPosList"; }
    	}
        
    	public ServerStateNode_ASIFilterPosList( ) :
    		base( StaticNodeName )
    	{
    		// Registers "ASIFilterPos" as the child name. The CreateDynamicChildNode override
    		// below returns that same type.
    		CreateDynamicChildrenConnection( ServerStateNode_ASIFilterPos.StaticNodeName );
    	}
        
    	public override ServerStateNode	CreateDynamicChildNode( )
    	{
    		// A fresh position node for each call.
    		return new ServerStateNode_ASIFilterPos();
    	}
    };

    /// <summary>
    /// This node specifies parameters static
    /// </summary>
    public class ServerStateNode_ASIFilterWheel :
    	ServerStateNode
    {
    
    	public static new string StaticNodeName
    	{
    		get { return "ASIFilterWheel"; }
    	}
    
    	public ServerStateNode_ASIFilterWheel( ) :
    		base( StaticNodeName )
    	{
			// The position list is attached before the wheel's own entries are created.
			ASIFilterPosList = new ServerStateNode_ASIFilterPosList();
			CreateChildConnection(ASIFilterPosList);  
    		// Min and max both start at 0 and CanDoASIFilterWheel starts false, so by default the
    		// wheel offers only position 0.
    		ASIFilterWheelMinPos		    = CreateConnectedEntry<int>( "ASIFilterWheelMinPos", 0 );
    		ASIFilterWheelMaxPos		    = CreateConnectedEntry<int>( "ASIFilterWheelMaxPos", 0 );
			CanDoASIFilterWheel             = CreateConnectedEntry<bool>( "CanDoASIFilterWheel", false );
    	}
    
		public ServerStateNode_ASIFilterPosList ASIFilterPosList = null;
    	public ITSubjectEntryReadOnly<int>      ASIFilterWheelMinPos            	= null;
    	public ITSubjectEntryReadOnly<int>      ASIFilterWheelMaxPos            	= null;
    	public ITSubjectEntryReadOnly<bool>     CanDoASIFilterWheel             	= null;
    };
	/// <summary>
	/// This node specifies parameters stored in the System Configuration File
	/// The actual values are asynchronously set by the device manager.
	/// </summary>
	public class ServerStateNode_SpeedAndPortEntry :
		ServerStateNode
	{
   
		public static new string StaticNodeName
		{
			get { return "SpeedAndPortEntry"; }
		}
    
		public ServerStateNode_SpeedAndPortEntry( ) :
			base( StaticNodeName )
		{
			// Every entry of this node is read-only through its field. Index and ReadoutSpeedIndex
			// are separate ints, both 0 by default.
			PortName                        = CreateConnectedEntry<string>( "PortName", "" );
			ReadoutSpeed                    = CreateConnectedEntry<float>( "ReadoutSpeed", 0 );
			Index                           = CreateConnectedEntry<int>( "Index", 0 );
			ReadoutSpeedIndex               = CreateConnectedEntry<int>( "ReadoutSpeedIndex", 0 );						
		}
    
		public ITSubjectEntryReadOnly<string>           PortName                        = null;
		public ITSubjectEntryReadOnly<float>            ReadoutSpeed                    = null;
		public ITSubjectEntryReadOnly<int>              Index                           = null;
		public ITSubjectEntryReadOnly<int>              ReadoutSpeedIndex               = null;
	};
    
	/// <summary>
	/// List of speed and port entries, with a writable current selection and a read-only unit for
	/// the readout speeds.
	/// </summary>
	public class ServerStateNode_SpeedAndPortList :
		ServerStateNode
	{
		public static new string StaticNodeName
		{
			get { return "SpeedAndPortList"; }
		}
    
		public ServerStateNode_SpeedAndPortList( ) :
			base( StaticNodeName )
		{
			// CurrentIndex is the only writable entry here. ReadoutSpeedUnit starts empty, because
			// the child entries carry no unit of their own.
			CurrentIndex                     = CreateConnectedEntry<int>( "CurrentIndex", 0 );
			ReadoutSpeedUnit                 = CreateConnectedEntry<string>( "ReadoutSpeedUnit", "" );
			// Registers "SpeedAndPortEntry" as the child name, which the override below
			// constructs.
			CreateDynamicChildrenConnection( ServerStateNode_SpeedAndPortEntry.StaticNodeName );

        
		}
    
		public override ServerStateNode	CreateDynamicChildNode( )
		{
			// A new entry node on every call.
			return new ServerStateNode_SpeedAndPortEntry();
		}

		public ITSubjectEntry<int>                      CurrentIndex                     = null;
		public ITSubjectEntryReadOnly<string>           ReadoutSpeedUnit                 = null;
    
	};

    //FastFilterWheelPos ServerStateNode
    public class ServerStateNode_FastFilterWheelPos :
        ServerStateNode
    {
    	/// <summary>
    	/// Passed to the base constructor. Each position node has only a read-only name and
    	/// position.
    	/// </summary>
    	public static new string StaticNodeName
    	{
    		get { return "FastFilterWheelPos"; }
    	}

    	public ServerStateNode_FastFilterWheelPos() :
    		base(StaticNodeName)
    	{
    		Name = CreateConnectedEntry<string>("Name", "");
            Position = CreateConnectedEntry<int>("Position", 0);
            
    	}
    	public ITSubjectEntryReadOnly<string> Name = null;
        public ITSubjectEntryReadOnly<int> Position = null;
    };

    //FastFilterWheel ServerStateNode
    public class ServerStateNode_FastFilterWheel :
        ServerStateNode
    {
        /// <summary>
        /// Takes the node name as a parameter instead of defining its own StaticNodeName. The four
        /// subclasses below supply theirs, so every wheel shares this set of entries.
        /// </summary>
        public ServerStateNode_FastFilterWheel(string NodeName) :
    		base(NodeName)
    	{
            FastFilterWheelMinPos = CreateConnectedEntry<int>("FastFilterWheelMinPos", 0);
            FastFilterWheelMaxPos = CreateConnectedEntry<int>("FastFilterWheelMaxPos", 0);
            // The wheel type starts at -1, while the min and max positions start at 0 and
            // CanDoFastFilterWheel starts false.
            FastFilterWheelType = CreateConnectedEntry<int>("FastFilterWheelType", -1);
            CanDoFastFilterWheel = CreateConnectedEntry<bool>("CanDoFastFilterWheel", false);
            FastFilterWheelFilterSetName = CreateConnectedEntry<string>("FastFilterWheelFilterSetName", "");

        	// Every fast wheel registers "FastFilterWheelPos" children, built by the override
        	// below.
        	CreateDynamicChildrenConnection(ServerStateNode_FastFilterWheelPos.StaticNodeName);
    	}
        
        public ITSubjectEntryReadOnly<int> FastFilterWheelMinPos = null;
        public ITSubjectEntryReadOnly<int> FastFilterWheelMaxPos = null;
        public ITSubjectEntryReadOnly<bool> CanDoFastFilterWheel = null;
        public ITSubjectEntryReadOnly<int> FastFilterWheelType = null;
        public ITSubjectEntryReadOnly<string> FastFilterWheelFilterSetName = null;

        public override ServerStateNode CreateDynamicChildNode()
        {
            // A new position node per call, of the type whose name was registered in the
            // constructor.
            return new ServerStateNode_FastFilterWheelPos();
        }
    }

    //FastFilter1Excitation1Wheel ServerStateNode
    public class ServerStateNode_FastFilterWheelExcitationFilter1 : ServerStateNode_FastFilterWheel
    {
        /// <summary>
        /// Hides ServerStateNode's StaticNodeName, because the intermediate base class declares
        /// none. The subclass adds no entries and only fixes the node name.
        /// </summary>
        public new static string StaticNodeName
        {
            get { return "FastFilterWheelExcitationFilter1"; }
        }
        public ServerStateNode_FastFilterWheelExcitationFilter1()
            : base(StaticNodeName)
        {
            
        }
    }

    //FastFilter1Excitation2Wheel ServerStateNode
    public class ServerStateNode_FastFilterWheelExcitationFilter2 : ServerStateNode_FastFilterWheel
    {
        /// <summary>
        /// Same pattern as Excitation1, with its own node name.
        /// </summary>
        public new static string StaticNodeName
        {
            get { return "FastFilterWheelExcitationFilter2"; }
        }
        public ServerStateNode_FastFilterWheelExcitationFilter2()
            : base(StaticNodeName)
        {
            
        }
    }

    //FastFilter1Emission1Wheel ServerStateNode
    public class ServerStateNode_FastFilterWheelEmissionFilter1 : ServerStateNode_FastFilterWheel
    {
        /// <summary>
        /// Same pattern, under the emission name.
        /// </summary>
        public new static string StaticNodeName
        {
            get { return "FastFilterWheelEmissionFilter1"; }
        }
        public ServerStateNode_FastFilterWheelEmissionFilter1()
            : base(StaticNodeName)
        {
            
        }
    }

    //FastFilter1Emission2Wheel ServerStateNode
    public class ServerStateNode_FastFilterWheelEmissionFilter2 : ServerStateNode_FastFilterWheel
    {
        /// <summary>
        /// Same pattern, for the second emission wheel.
        /// </summary>
        public new static string StaticNodeName
        {
            get { return "FastFilterWheelEmissionFilter2"; }
        }
        public ServerStateNode_FastFilterWheelEmissionFilter2()
            : base(StaticNodeName)
        {
            
        }
    }
	/// <summary>
	/// This node specifies parameters set for Autofocus using HS
	/// </summary>
	public class ServerStateNode_AutoFocusHSChannel :
		ServerStateNode
	{    
		/// <summary>
		/// Passed to the base constructor as this node's name.
		/// </summary>
		public static new string StaticNodeName
		{
			get { return "AutoFocusHSChannel"; }
		}
    
		/// <summary>
		/// Declared without an initializer, unlike the other fields. It is assigned last in the
		/// constructor.
		/// </summary>
		public ITSubjectEntryReadOnly<int> Subsystem;

		/// <summary>
		/// By default, precision 3 lies in the range PrecisionMin 1 to PrecisionMax 5, and the
		/// global range of 1000 is ten times the local range of 100.
		/// </summary>
		public ServerStateNode_AutoFocusHSChannel( ) :
			base( StaticNodeName )
		{
			IsActive                      = CreateConnectedEntry<bool>( "IsActive", false );
			ConfigMode                    = CreateConnectedEntry<int>( "ConfigMode", 0 );
			Precision                     = CreateConnectedEntry<int>( "Precision", 3 );
			PrecisionMin                  = CreateConnectedEntry<int>( "PrecisionMin", 1 );
			PrecisionMax                  = CreateConnectedEntry<int>( "PrecisionMax", 5 );
			RangeLocal                    = CreateConnectedEntry<int>( "RangeLocal", 100 );
			RangeGlobal                   = CreateConnectedEntry<int>( "RangeGlobal", 1000 );
			RangeOperationMode            = CreateConnectedEntry<int>( "RangeOperationMode", 0 );
			// ZPositionMode starts at 2, and the other mode entries start at 0.
			ZPositionMode                 = CreateConnectedEntry<int>( "ZPositionMode", 2 );
			RangeZWideMin                 = CreateConnectedEntry<int>( "RangeZWideMin", 0 );
			RangeZWideMax                 = CreateConnectedEntry<int>( "RangeZWideMax", 0 );
			RangeFineFocusMin             = CreateConnectedEntry<int>( "RangeFineFocusMin", 0 );
			RangeFineFocusMax             = CreateConnectedEntry<int>( "RangeFineFocusMax", 0 );			
			// The workflow flags start at 1, and both iterators start at -1.
			WorkflowTimelapse             = CreateConnectedEntry<int>( "WorkflowTimelapse", 1 );
			WorkflowTimelapseIterator     = CreateConnectedEntry<int>( "WorkflowTimelapseIterator", -1 );
			WorkflowZStack                = CreateConnectedEntry<int>( "WorkflowZStack", 1 );
			WorkflowXY                    = CreateConnectedEntry<int>( "WorkflowXY", 1 );
			WorkflowXYIterator            = CreateConnectedEntry<int>( "WorkflowXYIterator", -1 );

			// Embeds a complete channel node, so this autofocus node also carries that channel's
			// shutter, light source and advanced feature lists.
			WFChannel = new ServerStateNode_CameraChannel();
			CreateChildConnection(WFChannel);
			// Created after the embedded channel has been attached.
			Subsystem = CreateConnectedEntry<int>("Subsystem", 0);
		}
    
		/// <summary>
		/// IsActive is read-only, and all the other autofocus entries use the writable type.
		/// </summary>
		public ITSubjectEntryReadOnly<bool>             IsActive                    = null;
		public ITSubjectEntry<int>                      ConfigMode                  = null;
		public ITSubjectEntry<int>                      Precision                   = null;
		public ITSubjectEntry<int>                      PrecisionMin                = null;
		public ITSubjectEntry<int>                      PrecisionMax                = null;
		public ITSubjectEntry<int>                      RangeLocal                  = null;
		public ITSubjectEntry<int>                      RangeGlobal                 = null;
		public ITSubjectEntry<int>                      RangeZWideMin               = null;
		public ITSubjectEntry<int>                      RangeZWideMax               = null;
		public ITSubjectEntry<int>                      RangeFineFocusMin           = null;
		public ITSubjectEntry<int>                      RangeFineFocusMax           = null;
		public ITSubjectEntry<int>                      RangeOperationMode          = null;
		public ITSubjectEntry<int>                      ZPositionMode               = null; 
		public ITSubjectEntry<int>                      WorkflowTimelapse           = null;
		public ITSubjectEntry<int>                      WorkflowTimelapseIterator   = null;
		public ITSubjectEntry<int>                      WorkflowZStack              = null;
		public ITSubjectEntry<int>                      WorkflowXY                  = null;
		public ITSubjectEntry<int>                      WorkflowXYIterator          = null;
    
		/// <summary>
		/// The embedded channel, assigned in the constructor before CreateChildConnection attaches
		/// it.
		/// </summary>
		public ServerStateNode_CameraChannel            WFChannel                   = null;
	};
}
