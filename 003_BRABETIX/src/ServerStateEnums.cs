namespace BRABETIX
{
    /// <summary>
    /// Colour of a focus stabilizer LED. The server's LEDStatusColorList holds one of these per
    /// EAFCLEDStatus value. Off is not the zero value.
    /// </summary>
    public enum EAFCLEDColor
    {
        Red = 0,
        Green = 1,
        Orange = 2,
        Off = 3,
        // Other spellings the callers use for the same colours.
        LEDRed = Red,
        LEDGreen = Green,
        LEDYellow = Orange,
        LEDOff = Off,
        OFF = Off,
    }

    /// <summary>
    /// State of a focus stabilizer LED (AFC StatusLED1/StatusLED2); it indexes the colour list.
    /// </summary>
    public enum EAFCLEDStatus
    {
        ServoOff = 0,
        ServoActive = 1,
        ServoOptimized = 2,
        ReenterLockRangeError = 3,
        ZoneRangeError = 4,
    }

    public enum EAcqEventType
    {
        EVENT_TYPE_STIMULATION = 0,
        EVENT_TYPE_OPTOGENIC = 1,
        EVENT_TYPE_POSTSET = 2,
        EVENT_TYPE_FRAP_BLEACH = 3,
        EVENT_TYPE_FRAP_PREBLEACH = 4,
    }

    public enum EATLWaitReason
    {
        EATLR_NoReason = 0,
    }

    public enum EAutoFocusAnalyseType
    {
        indexWeightedAvg = 0,
        FASTScoreBased = 1,
        FASTScoreBasedLATZ = 2,
    }

    public enum EAutoFocusLDMMode
    {
        eAF_LDM_Internal = 0,
        eAF_LDM_External = 1,
    }

    public enum EAutoFocusSubsystem
    {
        BestFocus = 0,
        FocusStabilizerContinuous = 1,
        FocusStabilizerExperiment = 2,
        FocusStabilizerWithBestFocus = 3,
        AOBS = 4,
        EPI = 5,
        DxyAndSTEDDxyCorrection = 6,
        SecondaryLaserCorrectionLenseSTED = 7,
    }

    public enum EBlockType
    {
        btBasePattern = 0,
    }

    /// <summary>
    /// Feature ID of an advanced camera feature node. The server reports the features it has;
    /// -1 marks "no feature", the value the controls start from.
    /// </summary>
    public enum ECameraAdvancedFeature
    {
        ecafNone = -1,
        // Other spellings the callers use for "no feature".
        CAF_NONE = ecafNone,
        UNDEFINED = ecafNone,
        AcFeature_Invalid = ecafNone,
        ECameraFeature_Invalid = ecafNone,
    }

    /// <summary>
    /// Scope of an advanced camera feature. ACFSCOPE_MULTI features keep one value per channel
    /// in the AdvancedFeatureDataList; ACFSCOPE_SINGLE features follow the active camera channel.
    /// The controls show them with the ID_ICON_ACFSCOPE_MULTI and ID_ICON_ACFSCOPE_SINGLE icons.
    /// </summary>
    public enum ECameraAdvancedFeatureScope
    {
        ecafsNone = -1,
        ACFSCOPE_MULTI = 0,
        ACFSCOPE_SINGLE = 1,
        // Other spellings the callers use, grouped by the icon and node handling they share.
        UNDEFINED = ecafsNone,
        AcScope_Invalid = ecafsNone,
        ECameraFeatureScope_Invalid = ecafsNone,
        ecafsOneChannel = ACFSCOPE_MULTI,
        ECameraAdvancedFeatureScope_Universal = ACFSCOPE_MULTI,
        ECameraFeatureScope_AllChannels = ACFSCOPE_MULTI,
        WIDEFIELD = ACFSCOPE_MULTI,
        AcScope_MultiTrack = ACFSCOPE_MULTI,
        ecafsGlobal = ACFSCOPE_SINGLE,
        ECameraAdvancedFeatureScope_Separately = ACFSCOPE_SINGLE,
        ECameraFeatureScope_CurrentChannel = ACFSCOPE_SINGLE,
        SINGLECHANNEL = ACFSCOPE_SINGLE,
        AcScope_Line = ACFSCOPE_SINGLE,
    }

    public enum ECameraAdvancedFeatureUIType
    {
        Button = 0,
        Numeric = 1,
        SinglePoint = 2,
        RangeRelEditCtrl = 3,
        RangeRelTrackbar = 4,
        RangeAbsTrackbar = 5,
        RangeAbsEditCtrl = 6,
    }

    public enum ECameraChannelIndex
    {
        TRANS = 0,
    }

    public enum ECameraColorCaptureMode
    {
        eCameraComposite = 0,
        eCameraRChannelSelected = 1,
        eCameraGChannelSelected = 2,
        eCameraBChannelSelected = 3,
    }

    public enum ECameraColorGainMode
    {
        eCameraGainNone = 0,
        eCameraGainWhiteBalance = 1,
        eCameraGain_RGB = 2,
    }

    public enum ECameraState
    {
        Idle = 0,
    }

    /// <summary>
    /// Acquisition mode of a detector node (Integration is the analog mode).
    /// </summary>
    public enum EDetectorAcquisitionMode
    {
        Integration = 0,
        PhotonCounting = 1,
        BrightR = 2,
    }

    /// <summary>
    /// FRAP bleach mode (Acquire/FRAP/UseBleachMode). Zero is off.
    /// </summary>
    public enum EFrapBleachMode
    {
        FBM_OFF = 0,
        FrapBleachROI = 1,
        FrapBleachPoint = 2,
        FrapBleachCell = 3,
        // Other spellings the callers use for the same modes: ROI scanning, and the bleach point
        // at which the beam is parked.
        FBM_ROI = FrapBleachROI,
        ROI_MODE = FrapBleachROI,
        Scanning = FrapBleachROI,
        FBM_POINT = FrapBleachPoint,
        SPOT_MODE = FrapBleachPoint,
        Point = FrapBleachPoint,
        Beampark = FrapBleachPoint,
        eBM_Bleachpoint = FrapBleachPoint,
    }

    /// <summary>
    /// Step of the GIST workflow (Acquire/GIST/CurrentGISTStep); the ATL GIST definition step
    /// command takes the same numbers. NoSpecialGISTStep marks a control that stands for no step.
    /// </summary>
    public enum EGIST_Step
    {
        NoSpecialGISTStep = -1,
        Setup = 0,
        GIST_BACKPUMPING = 1,
        GIST_ACQUIRE = 2,
        GIST_STEP_PatternDevelopment = 3,
        GIST_STEP_BleachPattern = 4,
        GIST_STEP_TestMode = 5,
        STEP_1_CALCULATING = 6,
        STEP_2_READY_TO_APPLY = 7,
        Range = 8,
        // Other spellings the callers use: the first three steps by number, and the pump and
        // acquire channels of the second and third steps.
        First = Setup,
        Second = GIST_BACKPUMPING,
        Third = GIST_ACQUIRE,
        PumpChannelSelection = GIST_BACKPUMPING,
        GIST_CORRELATION = GIST_BACKPUMPING,
        ImageAcquisition = GIST_ACQUIRE,
        // The fourth step, in which the event list is detected.
        GISTEventListDetection = GIST_STEP_BleachPattern,
    }

    /// <summary>
    /// Where the detection range of a lambda-lambda scan lies relative to the excitation.
    /// </summary>
    public enum ELambdaLambdaRangeGeometry
    {
        eBehindExcitation = 0,
        eAheadExcitation = 1,
        eIndependent = 2,
        // Other spellings the callers use for the same geometries.
        RIGHT_TO_LEFT = eBehindExcitation,
        LEFT_TO_RIGHT = eAheadExcitation,
        FLEXIBLE = eIndependent,
    }

    public enum ELaserGDDFineTuningStatus
    {
        NotAvailable = 0,
        Ready = 1,
        InProgress = 2,
        UpperLimit = 3,
        LowerLimit = 4,
    }

    public enum ELaserTuningStatus
    {
        LTS_OK = 0,
        LTS_TUNING = 1,
        LTS_OPTIMIZING = 2,
        LTS_BYPASS = 3,
        LTS_OUT_OF_RANGE = 4,
        LTS_NOT_CONNECTED = 5,
        LTS_ADJUSTING = 6,
        LTS_WAITING_FOR_PUMP = 7,
        LTS_NO_PUMP = 8,
        LTS_TUNING_OFF = 9,
        LTS_RECOVER = 10,
        // Other spellings the callers use for the same states.
        TUN_STATE_OK = LTS_OK,
        TUN_STATE_TUNING = LTS_TUNING,
        TUN_STATE_OPTIMIZING = LTS_OPTIMIZING,
        TUN_STATE_BYPASS = LTS_BYPASS,
        TUN_STATE_OUT_OF_RANGE = LTS_OUT_OF_RANGE,
        TUN_STATE_NOT_CONNECTED = LTS_NOT_CONNECTED,
        TUN_STATE_ADJUSTING = LTS_ADJUSTING,
        TUN_STATE_WAIT_FOR_PUMP = LTS_WAITING_FOR_PUMP,
        TUN_STATE_NO_PUMP = LTS_NO_PUMP,
        TUN_STATE_TUNING_OFF = LTS_TUNING_OFF,
        TUN_STATE_RECOVER = LTS_RECOVER,
    }

    /// <summary>
    /// Qualifier of a light source (laser, lamp, shutter). The laser values follow
    /// EAotfQualifier (UV is 20 in both); the lamp and shutter qualifiers carry the number in
    /// their names.
    /// </summary>
    public enum ELightSourceQualifier
    {
        LsqUnknown = 0,
        eLS_Visible = 10,
        LSQUAL_LASER_UV = 20,
        LSQUAL_LASER_UVL = 21,
        LSQUAL_LASER_MP = 50,
        LSQUAL_LASER_MP2 = 51,
        AOTFExtern = 80,
        LSQUAL_LASER_WLL = 90,
        eLightSourceQualifierC635AOTF = 101,
        LSQUAL_LASER_STED = 110,
        LSQUAL_LASER_STED_2 = 111,
        LSQUAL_LASER_STED_3 = 112,
        LSQUAL_LASER_STED_4 = 113,
        STEDProtection = 120,
        LSQUAL_LASER_FSOPO = 130,
        OPOLaser = 131,
        eLightSourceQualifierBrigthField = 140,
        eRemote = 150,
        DIA_LIGHT_FLASH_10107 = 10107,
        MONO_TRANSMITTED_LIGHT = 10114,
        MONO_PET_ORTHO = 10118,
        DMS = 10209,
        // Other spellings the callers use for the same light sources.
        AotfControllerVIS = eLS_Visible,
        MultiPhoton = LSQUAL_LASER_MP,
        MP_Laser = LSQUAL_LASER_MP,
        MP2Laser = LSQUAL_LASER_MP2,
        WhiteLight = LSQUAL_LASER_WLL,
        eWHITELASER = LSQUAL_LASER_WLL,
        AotfControllerWLL = LSQUAL_LASER_WLL,
        eLightSourceQualifierFSOPOPSFLight = LSQUAL_LASER_FSOPO,
    }

    /// <summary>
    /// Mode of the IL LED illumination and its coded slider
    /// (Microscope/ILLEDIllumination/CodedSliderMode).
    /// </summary>
    public enum EMicroscopeILLedLightMode
    {
        ILLed_Undefined = 0,
        ILLed_Off = 1,
        ILLed_Lamp = 2,
        ILLed_LED = 3,
        ILLed_Mixed = 4,
        ILLEDModeCodedSlider = 5,
        ILLEDModeCodedSliderTC = 6,
        ILLEDModeFilterWheel = 7,
        PGF12 = 8,
        __PGF12 = 9,
        // Other spellings the callers use for the same modes.
        UNDEFINED = ILLed_Undefined,
        LAMP = ILLed_Lamp,
        LED = ILLed_LED,
        MIXED = ILLed_Mixed,
    }

    /// <summary>
    /// Activation of the online shading correction of an experiment. OFF (zero) is the state
    /// with both boxes of the setup page cleared; NotActive, Active, Predicted and Error are the
    /// states the status icon shows.
    /// </summary>
    public enum EOnlineShadingCorrectionActivationState
    {
        ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_OFF = 0,
        ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_ON = 1,
        ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_EXPERIMENT_ONLY = 2,
        ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_LIVEVIEW_AND_EXPERIMENT = 3,
        Predicted = 4,
        Error = 5,
        // Other spellings the callers use for the same states.
        NotActive = ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_OFF,
        Active = ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_ON,
    }

    public enum EOnlineShadingCorrectionDefinitionState
    {
        SODS_Invalid = 0,
        SODS_Valid = 1,
        SODS_Excluded = 2,
        // Other spelling the callers use for a valid shading reference.
        Definition_Shading_Reference_Valid = SODS_Valid,
    }

    /// <summary>
    /// Unit of the pinhole value (Confocal/HWParameter/PinholeUnit); the metric unit is zero and
    /// the default.
    /// </summary>
    public enum EPinholeUnit
    {
        EPinholeUnitMu = 0,
        EPinholeUnitAU = 1,
        // Other spellings the callers use for the same units.
        Meter = EPinholeUnitMu,
        Airy = EPinholeUnitAU,
    }

    public enum ERemoteCareDataItemID
    {
        ePMTErrorMessage = 0,
    }

    public enum ERemoteCareEventType
    {
        eAutoStart = 0,
        RCET_HWSERVER = 1,
    }

    public enum ERemoteCareSchedulerPolicy
    {
        eRunSingleTest = 0,
        RCSP_SCHEDULED = 1,
    }

    public enum ESTEDModeFlag
    {
        STEDMODEFLAG_XYZ = 0,
    }

    /// <summary>
    /// Stack definition mode of the stage (Stage/StackDefinitionMode). Zero is the standard,
    /// symmetric definition (EStackDefinitionModeForMarkAndFind.STACKDEFINITIONMARKANDFIND), so the
    /// enhanced mode is 1.
    /// </summary>
    public enum EStackDefinitionMode
    {
        ENHANCED = 1,
    }

    /// <summary>
    /// Reference point of a Mark and Find z-stack: the focus (symmetric) or begin and end
    /// (asymmetric).
    /// </summary>
    public enum EStackDefinitionModeForMarkAndFind
    {
        STACKDEFINITIONMARKANDFIND = 0,
        STACKDEFINITIONMARKANDFINDASSYMMETRIC = 1,
    }

    public enum EStageUseMode
    {
        E_STANDARD_USE = 0,
        E_MARK_AND_FIND_USE = 1,
    }

    /// <summary>
    /// Scene type of the stereo transmitted-light base; the values are the scene types the
    /// server lists in its scene list.
    /// </summary>
    public enum EStereoTLContrastMode
    {
    }

    public enum EStereoTLFinetuningControl
    {
        EStereoTLFinetuningControl_Auto = 0,
        EStereoTLFinetuningControl_AutoLocked = 1,
        EStereoTLFinetuningControl_Aperture = 2,
        EStereoTLFinetuningControl_Balance = 3,
    }

    public enum ETransmitted
    {
        TRANSMITTED_LIGHT = 0,
        TRANSMITTED_PH2 = 1,
    }
}
