/*
 * Declares one COM interface, ConstCalculation, and a set of integer enums used with the same COM
 * type library. The interface holds no logic: a caller gets a live COM object, sets its string,
 * double, two selector and four boolean properties, then calls Do. The enums label acquisition
 * blocks, UI modes, hardware units, axes, channels, calibration slots, wizard steps and device
 * codes. They share no state with each other. Their numeric values, not their names, are what
 * crosses the COM boundary.
 */
namespace BRABETIX {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// ComImport with this Guid binds the interface to an existing COM interface with that IID.
    /// TypeLibType 4160 is FDual (64) plus FDispatchable (4096), so the object can be called
    /// through its vtable as well as through IDispatch. Vtable calls follow the declaration order
    /// of the members below. Reordering, inserting or removing a member shifts every later slot and
    /// calls the wrong native method.
    /// </summary>
    [ComImport()]
    [Guid("87438C31-6E0E-11D4-920E-00500443E973")]
    [TypeLibType(((short)4160))]
    public interface ConstCalculation {
        
        /// <summary>
        /// The same DispId sits on the property and on both accessors, which is how COM pairs a
        /// propget and a propput under one id. BStr marshaling turns the .NET string into a COM
        /// BSTR in both directions.
        /// </summary>
        [DispId(300)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Source_Image { [DispId(300)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(300)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        /// <summary>
        /// This declaration puts no limit on the value. NaN, infinities and negative numbers reach
        /// the COM object like any other double.
        /// </summary>
        [DispId(301)]
        double ConstValue { [DispId(301)] get; [DispId(301)] [param: In()] set; }
        
        /// <summary>
        /// Ids 300 to 307 are consecutive and run in declaration order. Late-bound callers depend
        /// on these numbers, so they must stay as they are even if a property is renamed.
        /// </summary>
        [DispId(302)]
        EITCOMCalculationOperationTyp Operation { [DispId(302)] get; [DispId(302)] [param: In()] set; }
        
        /// <summary>
        /// The property name is spelled ArithmethicTyp. A late-bound caller that looks it up by
        /// name must use that exact spelling, while binding by DispId 303 does not depend on the
        /// name.
        /// </summary>
        [DispId(303)]
        EITCOMCalculationArithmeticTyp ArithmethicTyp { [DispId(303)] get; [DispId(303)] [param: In()] set; }
        
        /// <summary>
        /// No MarshalAs is given, so this bool, like the three below, marshals on a COM interface
        /// as VARIANT_BOOL: -1 for true, 0 for false.
        /// </summary>
        [DispId(304)]
        bool CutAtMaximum { [DispId(304)] get; [DispId(304)] [param: In()] set; }
        
        [DispId(305)]
        bool DoRescale { [DispId(305)] get; [DispId(305)] [param: In()] set; }
        
        [DispId(306)]
        bool AbsoluteValue { [DispId(306)] get; [DispId(306)] [param: In()] set; }
        
        [DispId(307)]
        bool UseHigherResolution { [DispId(307)] get; [DispId(307)] [param: In()] set; }
        
        /// <summary>
        /// Do sits at DispId 400, apart from the 300 range used by the properties. It takes no
        /// arguments and returns nothing, so the only inputs this interface gives it are the
        /// properties set beforehand. PreserveSig is not set, so a failing HRESULT from the native
        /// call is thrown as a .NET exception instead of being returned.
        /// </summary>
        [DispId(400)]
        void Do();
    }
    
    /// <summary>
    /// Every enum in this namespace is declared with an int base, so each value crosses COM as a
    /// 32-bit integer. Renumbering a member silently changes what the other side receives. A field
    /// that is never assigned holds 0, which here is eSurface.
    /// </summary>
    public enum E25DMethod : int {
        
        eSurface = 0,
        
        eWire = 1,
        
        eIsolines = 2,
        
        ePlateau = 3,
    }
    
    public enum E3DProjectionType : int {
        
        ePerspective = 0,
        
        eParallel = 1,
    }
    
    /// <summary>
    /// Kinds run without gaps from 0 to 32. Because the default value of the enum is 0, a field
    /// that is never assigned reads as eATLBlockSimple rather than Undefined.
    /// </summary>
    public enum EATLBlockType : int {
        
        eATLBlockSimple = 0,
        
        eATLBlockMulti = 1,
        
        eATLBlockFRAP = 2,
        
        eATLBlockFRAP_XT = 3,
        
        eATLBlockFRET_AB = 4,
        
        eATLBlockFRET_SE = 5,
        
        eATLBlockFLIP = 6,
        
        eATLBlockSequence = 7,
        
        eATLBlockDefault = 8,
        
        eATLBlockPause = 9,
        
        eATLBlockFCS = 10,
        
        eATLBlockFLIM = 11,
        
        eATLBlockWellPlateScreening = 12,
        
        eATL_SEQUENCE_MACRO = 13,
        
        /// <summary>
        /// Despite its name, 14 is not the highest value: kinds 15 to 32 follow it. A range test
        /// such as value &lt; 14 would leave all of those out.
        /// </summary>
        ATLBlockType_LastBlockMark = 14,
        
        Selector = 15,
        
        RegionOperation = 16,
        
        Measurement = 17,
        
        Pattern = 18,
        
        Calibration = 19,
        
        UserScan = 20,
        
        Definition = 21,
        
        Frame = 22,
        
        TCSHL_ATL_Block_StackedTime = 23,
        
        eATL_SEQUENCE_LAPSE = 24,
        
        eATL_SEQUENCE_TILE_SCAN = 25,
        
        LAS_AF_JOB = 26,
        
        LAS_AF_OVERVIEWSCAN = 27,
        
        ObjectiveList = 28,
        
        eSTEDAlignment = 29,
        
        eScan = 30,
        
        eWidefield = 31,
        
        CameraSetting = 32,
        
        /// <summary>
        /// A block whose kind is not (yet) known, below the real kinds that start at 0.
        /// </summary>
        Undefined = -1,
    }
    
    public enum EATLSettingType : int {
        
        eATLSettingCamera = 0,
        
        eATLSettingConfocal = 1,
        
        eATLSettingSequential = 2,
    }
    
    /// <summary>
    /// Values jump from 2 to 12 to 22. The wizard modes 23 to 29 follow FRAP, FRAP_XT, FRET_AB,
    /// FRET_SE, FLIP, FCS, FLIM; GIST is 30, well plate screening 33, the matrix screener 100 and
    /// cell manipulation 101, the numbers the application drop-down tests its tags against.
    /// </summary>
    public enum EATLUIMode : int {
        
        /// <summary>
        /// eATLUIModeOff and UIMODE_SINGLE_GRAB both equal 0. Enum.GetName and ToString for 0 may
        /// therefore return either name. A switch cannot list both as cases either, because the
        /// compiler rejects duplicate case values.
        /// </summary>
        eATLUIModeOff = 0,
        
        eATLUIModeATL = 1,
        
        eATLUIModeElectroPhysiology = 2,
        
        eATLUIModeSequential = 12,
        
        eATLUIModeWizard = 22,
        
        eATLUIModeWizardFRAP = 23,
        
        eATLUIModeWizardFRAP_XT = 24,
        
        eATLUIModeWizardFRET_AB = 25,
        
        eATLUIModeWizardFRET_SE = 26,
        
        eATLUIModeWizardFLIP = 27,
        
        eATLUIModeWizardFCS = 28,
        
        eATLUIModeWizardFLIM = 29,
        
        GIST = 30,
        
        eFcsPulsedInterleavedExcitation = 31,
        
        eFcsTiming = 32,
        
        eAUM_WellPlateScreening = 33,
        
        eFRETJ = 34,
        
        eFLIM_DFLIM = 35,
        
        eFLIM_AOBS_DFLIM = 36,
        
        SPCCh2Active = 37,
        
        SPCCh3Active = 38,
        
        LS = 39,
        
        SingleMode = 40,
        
        ATLUIMODE_ALTA = 41,
        
        EUM_Macro = 42,
        
        T_EATLUIMODE_UIMODE_DISABLED = 43,
        
        T_EATLUIMODE_UIMODE_ADVANCED = 44,
        
        IM_Timed = 45,
        
        ACCURATE_COLOC = 46,
        
        Suoa = 47,
        
        eATL_MODE_RP = 48,
        
        eATL_ON_EDITING = 49,
        
        /// <summary>
        /// No member has the value 50. Casting 50 to this enum gives an unnamed value, and
        /// Enum.IsDefined returns false for it.
        /// </summary>
        Bleaching = 51,
        
        atlUIModeHIM = 52,
        
        PointScan = 53,
        
        eFRET = 54,
        
        eATLUIModeGuiPreview = 55,
        
        eATLUIModeHardware = 56,
        
        Online = 57,
        
        WARNING = 58,
        
        STOPPED = 59,
        
        ATLMode_PrepareGIST = 60,
        
        eFRAPBeforeContinuousBleaching = 61,
        
        eFormula = 62,
        
        EATL_UIMode_ATLWithFCSPresettings = 63,
        
        EATL_UIMode_ATLWithTimelapsePresettings = 64,
        
        UIMODE_TIMESTACK = 65,
        
        /// <summary> Single images taken with the time-lapse off: another name of eATLUIModeOff. </summary>
        UIMODE_SINGLE_GRAB = eATLUIModeOff,
        
        /// <summary>
        /// No member has the value 66, so the sequence goes from UIMODE_TIMESTACK at 65 straight to
        /// 67.
        /// </summary>
        SAVEING_TIMESTACK = 67,
        
        SAVEING_ZSTACK = 68,
        
        /// <summary>
        /// 100 and 101 stand well apart from the 0 to 68 block. A range check over the other modes
        /// will not reach them.
        /// </summary>
        eMatrixScreenerMode = 100,
        
        eAUM_PGI = 101,
    }
    
    /// <summary>
    /// -1 marks an unknown unit, so the four beams occupy 0 to 3. In EFlashID, adding 30 matches
    /// the first three units: depletion beam 1 (0) gives 30, depletion beam 2 (1) gives 31 and the
    /// excitation beam (2) gives 32. Beam routing (3) is 35 there, not 33, because 33 and 34 are
    /// taken by other devices.
    /// </summary>
    public enum EAlignerControlUnit : int {
        
        eUnknownUnit = -1,
        
        eSTED_DepletionBeam1 = 0,
        
        eSTED_DepletionBeam2 = 1,
        
        eSTED_ExcitationBeam = 2,
        
        eSTED_BeamRouting = 3,
    }
    
    /// <summary>
    /// Related qualifiers cluster at or just above a multiple of ten, for example eMP 50 and eMP2
    /// 51, or eBS 60 followed by 61 and 62. No stretch is contiguous across families, so only the
    /// named values are valid.
    /// </summary>
    public enum EAotfQualifier : int {
        
        eUnknown = 0,
        
        eVisible = 10,
        
        eUV = 20,
        
        eIR = 30,
        
        eVisibleAndUV = 40,
        
        eTypeTandemAOTF = 41,
        
        eMP = 50,
        
        eMP2 = 51,
        
        eBS = 60,
        
        BEAMSPLITTER_MP1 = 61,
        
        BEAMSPLITTER_MP2 = 62,
        
        eChaserVisible = 70,
        
        eChaserUV = 80,
        
        eSupercontinuumVisible = 90,
        
        TL_AOTF_QUALIFIER_FROM_SWITCH_SCANNER_CH = 91,
        
        AOTF_TYPE_SUPER_CONTINUUM_IN_SUPER_RANGE = 92,
        
        eAOM = 100,
        
        ePulsed635Vis = 101,
        
        LASER_LINE_AND_FREQUENCY = 102,
        
        WLL_CHANNEL_AND_FREQUENCY = 103,
        
        EAQ_STED0 = 110,
        
        EAQ_STED1 = 111,
        
        EAQ_STED2 = 112,
        
        EAQ_STED3 = 113,
        
        AOTFQUAL_LASER_STED = 114,
        
        eAOTFQualifierFSOPO = 130,
        
        OPOLaser = 131,
        
        AOTFQUAL_CARS = 132,
        
        AOTFQUAL_FS_DELAY = 133,
        
        AOTFQUAL_FS_PUMP = 134,
        
        AOTFQUAL_FS_STOKES = 135,
        
        eAOTF_IMAGING = 136,
        
        eAOTF_PHOTO = 137,
        
        eAOTF_FLUOCONFOCAL = 138,
        
        /// <summary>
        /// From here on, each value equals the number at the end of its name;
        /// DIA_LIGHT_FLASH_10107, for example, is 10107. MONO_PET_10118 and MONO_PET_10119 differ
        /// only in that number. The 10120, 10121 and 10123 entries carry no suffix but stay inside
        /// the same run.
        /// </summary>
        DIA_LIGHT_FLASH_10107 = 10107,
        
        LAMP_ON_OFF_10108 = 10108,
        
        MONO_MONO_HG_10109 = 10109,
        
        MONO_MONO_FL_10110 = 10110,
        
        MONO_COAX_ILLUM_10111 = 10111,
        
        MONO_COAX_ILLUM_HG_10112 = 10112,
        
        MONO_COAX_ILLUM_FL_10113 = 10113,
        
        MONO_TRANSMITTED_LIGHT_10114 = 10114,
        
        MONO_FILTER_WHEEL_10115 = 10115,
        
        MONO_LIGHT_PATH_LAMP_HG_10116 = 10116,
        
        MONO_LIGHT_PATH_LAMP_FL_10117 = 10117,
        
        MONO_PET_10118 = 10118,
        
        MONO_PET_10119 = 10119,
        
        FB_OPT_COMPONENT_FLUORESCENCE = 10120,
        
        MONO_FILTER_WHEEL_FLUORESCENCE = 10121,
        
        MONO_PET_ANA_10122 = 10122,
        
        MONO_FILTER_WHEEL_LAMP = 10123,
        
        DMS_10209 = 10209,
        
        DMS_401_10213 = 10213,
    }
    
    public enum EAutoFocusHSConfigMode : int {
        
        eManualConfig = 0,
        
        eAutomaticConfig = 1,
    }
    
    public enum EAutoFocusHSRangeOperationMode : int {
        
        eRangeLocalOperation = 0,
        
        eRangeGlobalOperation = 1,
    }
    
    public enum EAutoFocusHSWorkflowSequence : int {
        
        eWorkflowSequenceBefore = 0,
        
        eWorkflowSequenceAfterChannel = 1,
    }
    
    /// <summary>
    /// The enum records only the mode. For eWorkflowTimelapseEveryNTime, the count N is not part of
    /// the value.
    /// </summary>
    public enum EAutoFocusHSWorkflowTimelapse : int {
        
        eWorkflowTimelapseNoUse = 0,
        
        eWorkflowTimelapseFirstTime = 1,
        
        eWorkflowTimelapseAllTime = 2,
        
        eWorkflowTimelapseEveryNTime = 3,
    }
    
    /// <summary>
    /// As with the time-lapse setting, eWorkflowXYEveryNPos carries no N of its own.
    /// </summary>
    public enum EAutoFocusHSWorkflowXY : int {
        
        eWorkflowXYNoUse = 0,
        
        eWorkflowXYFirstPos = 1,
        
        eWorkflowXYAllPos = 2,
        
        eWorkflowXYEveryNPos = 3,
    }
    
    public enum EAutoFocusHSWorkflowZStack : int {
        
        eWorkflowZStackNoUse = 0,
        
        eWorkflowZStackCenterPos = 1,
    }
    
    /// <summary>
    /// 0 means no autofocus during a series scan, so a field left at its default turns autofocus
    /// off.
    /// </summary>
    public enum EAutoFocusMode : int {
        
        eAutoFocusModeNoAFDuringSeriesScan = 0,
        
        eAutoFocusModeEveryChannel = 1,
        
        eAutoFocusModeFirstChannelOnly = 2,
        
        StandardRecall = 3,
    }
    
    public enum EAutoFocusTechnique : int {
        
        eAutoFocusTechniqueIterativ = 0,
        
        eAutoFocusTechniqueStack = 1,
        
        eAutoFocusTechniqueStackWithIterativ = 2,
    }
    
    /// <summary>
    /// The named axes and the numbered axes do not overlap: eAxisX is 100, not 1. Code that turns
    /// an axis index into this enum must map X, Y and Z explicitly rather than cast 0, 1 and 2.
    /// </summary>
    public enum EAxisType : int {
        
        eAxisX = 100,
        
        eAxisY = 200,
        
        eAxisZ = 300,
        
        eAxis1 = 1,
        
        eAxis2 = 2,
        
        eAxis3 = 3,
        
        eAxis4 = 4,
        
        eAxis5 = 5,
        
        eAxis6 = 6,
        
        eAxis7 = 7,
        
        eAxis8 = 8,
        
        eUnknownAxis = -1,
    }
    
    /// <summary>
    /// The Guid gives the enum type a fixed identity in a COM type library. Each binning value
    /// equals the side length of the pixel square, so eBinning4x4 is 4 and combines 4 × 4 = 16
    /// pixels. No member exists for 13 to 15 or above 16, so casting those numbers gives unnamed
    /// values.
    /// </summary>
    [Guid("452ED607-004B-4B7F-A900-B3CB04FABC0A")]
    public enum EBinningMode : int {
        
        eUnknownBinning = -1,
        
        eNoBinning = 1,
        
        eBinning2x2 = 2,
        
        eBinning3x3 = 3,
        
        eBinning4x4 = 4,
        
        eBinning5x5 = 5,
        
        eBinning6x6 = 6,
        
        eBinning7x7 = 7,
        
        eBinning8x8 = 8,
        
        eBinning9x9 = 9,
        
        eBinning10x10 = 10,
        
        eBinning11x11 = 11,
        
        eBinning12x12 = 12,
        
        eBinning16x16 = 16,
    }
    
    /// <summary>
    /// Each device group restarts counting at 0, so many members share a value;
    /// eMA4CalDataPosGalvoXScaleOffset, eMA4CalDataPosMirrorLeft and eMA4CalDataPosDetectorOffset
    /// are all 0. A value only means something together with the device it is used for. ToString
    /// may return any name with that number, and a switch cannot hold two members that have the
    /// same value.
    /// </summary>
    public enum ECalDataPos : int {
        
        eMA4CalDataPosGalvoXScaleOffset = 0,
        
        eMA4CalDataPosGalvoXPhase = 1,
        
        eMA4CalDataPosGalvoXParkMirror = 2,
        
        eMA4CalDataPosGalvoXParkPolFilter = 3,
        
        eMA4CalDataPosGalvoXParkRefDiode = 4,
        
        eMA4CalDataPosGalvoXGlobalXBlanking = 5,
        
        /// <summary>
        /// The resonant X galvo has no park entries, so its global blanking slot is 2, while the
        /// plain X galvo group puts its blanking at 5.
        /// </summary>
        eMA4CalDataPosGalvoXResScaleOffset = 0,
        
        eMA4CalDataPosGalvoXResPhase = 1,
        
        eMA4CalDataPosGalvoXResGlobalXBlanking = 2,
        
        eMA4CalDataPosGalvoYScaleOffset = 0,
        
        eMA4CalDataPosGalvoYPhase = 1,
        
        eMA4CalDataPosGalvoYParkMirror = 2,
        
        eMA4CalDataPosGalvoYParkPolFilter = 3,
        
        eMA4CalDataPosGalvoYParkRefDiode = 4,
        
        eMA4CalDataPosGalvoYResScaleOffset = 0,
        
        eMA4CalDataPosGalvoYResPhase = 1,
        
        eMA4CalDataPosGalvoYResParkMirror = 2,
        
        eMA4CalDataPosGalvoYResParkPolFilter = 3,
        
        eMA4CalDataPosGalvoYResParkRefDiode = 4,
        
        eMA4CalDataPosGalvoZScaleOffset = 0,
        
        eMA4CalDataPosGalvoZPGain = 1,
        
        eMA4CalDataPosGalvoZIGain = 2,
        
        eMA4CalDataPosGalvoZDGain = 3,
        
        eMA4CalDataPosMirrorLeft = 0,
        
        eMA4CalDataPosMirrorRight = 1,
        
        eMA4CalDataPosMirrorLeftMin = 2,
        
        eMA4CalDataPosMirrorRightMin = 3,
        
        eMA4CalDataPosPinholeMin = 0,
        
        eMA4CalDataPosPinholeMax = 1,
        
        eMA4CalDataPosStepperOffset = 0,
        
        /// <summary>
        /// These six positions follow the same field order as crystal A below: wavelength, Freq1,
        /// Power1, TCoeff, Freq2, Power2.
        /// </summary>
        eQuasarCalDataPosCrystal_Wavelength = 0,
        
        eQuasarCalDataPosCrystal_Freq1 = 1,
        
        eQuasarCalDataPosCrystal_Power1 = 2,
        
        eQuasarCalDataPosCrystal_TCoeff = 3,
        
        eQuasarCalDataPosCrystal_Freq2 = 4,
        
        eQuasarCalDataPosCrystal_Power2 = 5,
        
        /// <summary>
        /// Crystals A to H each take six consecutive slots, so a slot is 6 × crystal index + field
        /// offset. Crystal C (index 2) with Power1 (offset 2) gives 6 × 2 + 2 = 14. Crystal H
        /// Power2 gives 6 × 7 + 5 = 47.
        /// </summary>
        eMA4CalDataPosCrystal_Wavelength_A = 0,
        
        eMA4CalDataPosCrystal_Freq1_A = 1,
        
        eMA4CalDataPosCrystal_Power1_A = 2,
        
        eMA4CalDataPosCrystal_TCoeff_A = 3,
        
        eMA4CalDataPosCrystal_Freq2_A = 4,
        
        eMA4CalDataPosCrystal_Power2_A = 5,
        
        eMA4CalDataPosCrystal_Wavelength_B = 6,
        
        eMA4CalDataPosCrystal_Freq1_B = 7,
        
        eMA4CalDataPosCrystal_Power1_B = 8,
        
        eMA4CalDataPosCrystal_TCoeff_B = 9,
        
        eMA4CalDataPosCrystal_Freq2_B = 10,
        
        eMA4CalDataPosCrystal_Power2_B = 11,
        
        eMA4CalDataPosCrystal_Wavelength_C = 12,
        
        eMA4CalDataPosCrystal_Freq1_C = 13,
        
        eMA4CalDataPosCrystal_Power1_C = 14,
        
        eMA4CalDataPosCrystal_TCoeff_C = 15,
        
        eMA4CalDataPosCrystal_Freq2_C = 16,
        
        eMA4CalDataPosCrystal_Power2_C = 17,
        
        eMA4CalDataPosCrystal_Wavelength_D = 18,
        
        eMA4CalDataPosCrystal_Freq1_D = 19,
        
        eMA4CalDataPosCrystal_Power1_D = 20,
        
        eMA4CalDataPosCrystal_TCoeff_D = 21,
        
        eMA4CalDataPosCrystal_Freq2_D = 22,
        
        eMA4CalDataPosCrystal_Power2_D = 23,
        
        eMA4CalDataPosCrystal_Wavelength_E = 24,
        
        eMA4CalDataPosCrystal_Freq1_E = 25,
        
        eMA4CalDataPosCrystal_Power1_E = 26,
        
        eMA4CalDataPosCrystal_TCoeff_E = 27,
        
        eMA4CalDataPosCrystal_Freq2_E = 28,
        
        eMA4CalDataPosCrystal_Power2_E = 29,
        
        eMA4CalDataPosCrystal_Wavelength_F = 30,
        
        eMA4CalDataPosCrystal_Freq1_F = 31,
        
        eMA4CalDataPosCrystal_Power1_F = 32,
        
        eMA4CalDataPosCrystal_TCoeff_F = 33,
        
        eMA4CalDataPosCrystal_Freq2_F = 34,
        
        eMA4CalDataPosCrystal_Power2_F = 35,
        
        eMA4CalDataPosCrystal_Wavelength_G = 36,
        
        eMA4CalDataPosCrystal_Freq1_G = 37,
        
        eMA4CalDataPosCrystal_Power1_G = 38,
        
        eMA4CalDataPosCrystal_TCoeff_G = 39,
        
        eMA4CalDataPosCrystal_Freq2_G = 40,
        
        eMA4CalDataPosCrystal_Power2_G = 41,
        
        eMA4CalDataPosCrystal_Wavelength_H = 42,
        
        eMA4CalDataPosCrystal_Freq1_H = 43,
        
        eMA4CalDataPosCrystal_Power1_H = 44,
        
        eMA4CalDataPosCrystal_TCoeff_H = 45,
        
        eMA4CalDataPosCrystal_Freq2_H = 46,
        
        eMA4CalDataPosCrystal_Power2_H = 47,
        
        /// <summary>
        /// 48 is the first slot after the 48 crystal slots, 0 to 47.
        /// </summary>
        eMA4CalDataPosCrystal_AOTF_DELAY = 48,
        
        eMA4CalDataPosDetectorOffset = 0,
        
        eMA4CalDataPosDetectorGain = 1,
        
        eMA4CalDataPosDelayLineDelayTimeDefault = 0,
        
        eMA4CalDataPosDelayLineTriggerThreshold = 1,
        
        /// <summary>
        /// Offsets take slots 0 and 1. The four transform entries follow in the row and column
        /// order given by their names, so slot = 2 + 2 × row + column. Trafo10 gives 2 + 2 × 1 + 0
        /// = 4. The monitor diode value comes last, at 6.
        /// </summary>
        eMA4CalDataPosAlignerControlUnitOffsetX = 0,
        
        eMA4CalDataPosAlignerControlUnitOffsetY = 1,
        
        eMA4CalDataPosAlignerControlUnitTrafo00 = 2,
        
        eMA4CalDataPosAlignerControlUnitTrafo01 = 3,
        
        eMA4CalDataPosAlignerControlUnitTrafo10 = 4,
        
        eMA4CalDataPosAlignerControlUnitTrafo11 = 5,
        
        eMA4CalDataPosAlignerControlUnitSTEDMonitorDiodeValue = 6,
    }
    
    /// <summary>
    /// Each method has its own bit: 1, 2, 4, 8 and 16. The enum has no Flags attribute, so an ORed
    /// combination such as eProjection | eDepthMap = 6 prints as "6" rather than as a list of
    /// names.
    /// </summary>
    public enum ECalculationMethod : int {
        
        eRawData = 1,
        
        eProjection = 2,
        
        eDepthMap = 4,
        
        eOrthoSection = 8,
        
        eFreeProjection = 16,
    }
    
    /// <summary>
    /// Numbered channels 1 to 16 equal their own number. Other detector families start at separate
    /// bases (100, 1000, 1100, 1200, 2000, 3000, 4000), so the range is not contiguous. Do not use
    /// these values as array indices or iterate over them up to a maximum.
    /// </summary>
    public enum EChannel : int {
        
        /// <summary>
        /// Within each detector family the number rises by one from its base. NDD n is 1000 + (n −
        /// 1), APD n is 1200 + (n − 1) and wide field n is 2000 + (n − 1). eChannelAPD3, for
        /// example, is 1202, whereas eChannel3 is simply 3.
        /// </summary>
        eUnknownChannel = 0,
        
        eChannel1 = 1,
        
        eChannel2 = 2,
        
        eChannel3 = 3,
        
        eChannel4 = 4,
        
        eChannel5 = 5,
        
        eChannel6 = 6,
        
        eChannel7 = 7,
        
        eChannel8 = 8,
        
        eChannel9 = 9,
        
        eChannel10 = 10,
        
        eChannel11 = 11,
        
        eChannel12 = 12,
        
        eChannel13 = 13,
        
        eChannel14 = 14,
        
        eChannel15 = 15,
        
        eChannel16 = 16,
        
        /// <summary>
        /// Transmission has the value 100 and is the only member between 17 and 999.
        /// </summary>
        eChannelTransmission = 100,
        
        eChannelNDD1 = 1000,
        
        eChannelNDD2 = 1001,
        
        eChannelNDD3 = 1002,
        
        eChannelNDD4 = 1003,
        
        eChannelLPVis = 1100,
        
        eChannelAPD1 = 1200,
        
        eChannelAPD2 = 1201,
        
        eChannelAPD3 = 1202,
        
        eChannelAPD4 = 1203,
        
        eChannelWideField1 = 2000,
        
        eChannelWideField2 = 2001,
        
        eChannelWideField3 = 2002,
        
        eChannelWideField4 = 2003,
        
        eChannelWideField5 = 2004,
        
        eChannelWideField6 = 2005,
        
        eChannelWideField7 = 2006,
        
        eChannelWideField8 = 2007,
        
        eChannelWideFieldAutoFocusHS1 = 3000,
        
        /// <summary>
        /// The FLS tag channels start at 4000; all of them are shown as channel 1.
        /// </summary>
        FLS_ALLETAGS = 4000,
        
        /// <summary>
        /// The digits in these names do not give their values. FLS_CH1TAG12 is 4004 and
        /// FLS_CH1TAG32 is 4005, one step apart.
        /// </summary>
        FLS_CH1ALLTAGS = 4001,
        
        FLS_CH1TAG1 = 4002,
        
        FLS_CH1TAG2 = 4003,
        
        FLS_CH1TAG12 = 4004,
        
        FLS_CH1TAG32 = 4005,
    }
    
    /// <summary>
    /// Values run from 0 to 7 without gaps. A field left at its default reads as
    /// eDataSourceConfocal.
    /// </summary>
    public enum EDataSource : int {
        
        eDataSourceConfocal = 0,
        
        eDataSourceCamera = 1,
        
        eOnlineDataPoints = 2,
        
        FilesOnHD = 3,
        
        Online_SYNC = 4,
        
        Transmitted = 5,
        
        eDS_AS = 6,
        
        eDataSourceMacro = 7,
    }
    
    /// <summary>
    /// The eight edge and corner values go clockwise from the top left. (d + 4) % 8 gives the
    /// opposite side, so eTop (1) gives 5, eBottom, and eLeft (7) gives 11 % 8 = 3, eRight. eCenter
    /// (8) lies outside that cycle, and the arithmetic does not apply to it.
    /// </summary>
    public enum EDirection : int {
        
        eTopLeft = 0,
        
        eTop = 1,
        
        eTopRight = 2,
        
        eRight = 3,
        
        eBottomRight = 4,
        
        eBottom = 5,
        
        eBottomLeft = 6,
        
        eLeft = 7,
        
        eCenter = 8,
    }
    
    /// <summary>
    /// Unknown is -1, so a field left at its default reads as eExcitationLambdaConstPercent, not as
    /// unknown.
    /// </summary>
    public enum EExcitationLambdaModeType : int {
        
        eExcitationLambdaUnknown = -1,
        
        eExcitationLambdaConstPercent = 0,
        
        eExcitationLambdaConstPower = 1,
        
        eExcitationLambdaConstPhotonCount = 2,
    }
    
    /// <summary>
    /// Steps are numbered 0 to 11 without gaps. The first four use the same names and numbers as
    /// the first four steps of EFLIM_Step.
    /// </summary>
    public enum EFCS_Step : int {
        
        eFCS_StepOverview = 0,
        
        eFCS_StepImagingSetup = 1,
        
        eFCS_StepFCSSetup = 2,
        
        eFCS_StepMeasurement = 3,
        
        Setup_Corr = 4,
        
        FCS_Step_Init = 5,
        
        FCS_Step_Preparation = 6,
        
        NextPointOffset = 7,
        
        idleModel = 8,
        
        tip = 9,
        
        FCS_IDLE = 10,
        
        Scan = 11,
    }
    
    /// <summary>
    /// 0 to 3 match the FCS wizard's first steps. ID_Settings at 4 and eFLIM_StepTimeSeries at 5
    /// extend the sequence.
    /// </summary>
    public enum EFLIM_Step : int {
        
        eFLIM_StepOverview = 0,
        
        eFLIM_StepImagingSetup = 1,
        
        eFLIM_StepFLIMSetup = 2,
        
        eFLIM_StepMeasurement = 3,
        
        ID_Settings = 4,
        
        eFLIM_StepTimeSeries = 5,
    }
    
    /// <summary>
    /// PreBleach is 0 and Bleach is 1, so post-bleach step n is n + 1; PostBleach9 is 10. Unknown
    /// is -1 here, so a field left at its default reads as PreBleach.
    /// </summary>
    public enum EFRAPDefinitionStep : int {
        
        eFRAPDefinitionStepUnknown = -1,
        
        eFRAPDefinitionStepPreBleach = 0,
        
        eFRAPDefinitionStepBleach = 1,
        
        eFRAPDefinitionStepPostBleach1 = 2,
        
        eFRAPDefinitionStepPostBleach2 = 3,
        
        eFRAPDefinitionStepPostBleach3 = 4,
        
        eFRAPDefinitionStepPostBleach4 = 5,
        
        eFRAPDefinitionStepPostBleach5 = 6,
        
        eFRAPDefinitionStepPostBleach6 = 7,
        
        eFRAPDefinitionStepPostBleach7 = 8,
        
        eFRAPDefinitionStepPostBleach8 = 9,
        
        eFRAPDefinitionStepPostBleach9 = 10,
    }
    
    /// <summary>
    /// Unlike EFRAPDefinitionStep, 0 is the unknown step here. A field left at its default
    /// therefore reads as unknown, and the named steps start at 1.
    /// </summary>
    public enum EFRAPStep : int {
        
        eFRAPStepUnknown = 0,
        
        eFRAPStepOverview = 1,
        
        eFRAPStepPrePost = 2,
        
        eFRAPStepBleach = 3,
        
        eFRAPStepTime = 4,
        
        eFRAPStepAcquire = 5,
        
        eFRAPStepEvaluation = 6,
        
        BleachL0 = 7,
        
        BleachL1 = 8,
        
        BleachL2 = 9,
    }
    
    /// <summary>
    /// 0 is unknown, and the six wizard steps follow as 1 to 6 without gaps.
    /// </summary>
    public enum EFRET_ABStep : int {
        
        eFRET_ABStepUnknown = 0,
        
        eFRET_ABStepOverview = 1,
        
        eFRET_ABStepDonor = 2,
        
        eFRET_ABStepAcceptor = 3,
        
        eFRET_ABStepBleach = 4,
        
        eFRET_ABStepAcquire = 5,
        
        eFRET_ABStepEvaluation = 6,
    }
    
    /// <summary>
    /// The steps run from 1 to 10. The two correction-image values, 11 and 12, follow the
    /// evaluation step rather than sitting next to eFRET_SEStepCorrection at 6.
    /// </summary>
    public enum EFRET_SEStep : int {
        
        eFRET_SEStepUnknown = 0,
        
        eFRET_SEStepOverview = 1,
        
        eFRET_SEStepDonor = 2,
        
        eFRET_SEStepFRET = 3,
        
        eFRET_SEStepDonorFRET = 4,
        
        eFRET_SEStepAcceptor = 5,
        
        eFRET_SEStepCorrection = 6,
        
        eFRET_SEStepSearchPos = 7,
        
        eFRET_SEStepCorrectionFactors = 8,
        
        eFRET_SEStepAcquire = 9,
        
        eFRET_SEStepEvaluation = 10,
        
        eCorrectionImgDonorBleached = 11,
        
        eCorrectionImgAcceptorBleached = 12,
    }
    
    /// <summary>
    /// Unknown is -1 and is declared last. A field left at its default therefore reads as the
    /// shading-image correction, not as unknown.
    /// </summary>
    public enum EFRET_SE_CorrectionType : int {
        
        eFRET_SE_CorrectionType_ShadingImage = 0,
        
        eFRET_SE_CorrectionType_FRET = 1,
        
        eFRET_SE_CorrectionType_DonorOnly = 2,
        
        eFRET_SE_CorrectionType_AcceptorOnly = 3,
        
        efsctUnknown = -1,
    }
    
    /// <summary>
    /// Most wheels sit on multiples of ten. 25, 26 and 27 are squeezed in between 20 and 30, 210 to
    /// 215 step by one, and the FRET emission wheel stands apart at 500.
    /// </summary>
    public enum EFilterWheel : int {
        
        eUnknownFilter = 0,
        
        eExcitationFilterUV = 10,
        
        eExcitationFilterVisible = 20,
        
        eExcitationFilterMP = 25,
        
        eFCSFilterWheel = 26,
        
        eExcitationFilterMP2 = 27,
        
        eUVLensWheel = 30,
        
        eExcitationBeamSplitter = 40,
        
        /// <summary>
        /// Detection beam splitter channel n is 40 + 10n, so channel 1 is 50 and channel 3 is 70.
        /// </summary>
        eDetectionBeamSplitterChannel1 = 50,
        
        eDetectionBeamSplitterChannel2 = 60,
        
        eDetectionBeamSplitterChannel3 = 70,
        
        /// <summary>
        /// Barrier filter channel n is 70 + 10n, so channel 1 is 80 and channel 4 is 110.
        /// </summary>
        eBarrierFilterChannel1 = 80,
        
        eBarrierFilterChannel2 = 90,
        
        eBarrierFilterChannel3 = 100,
        
        eBarrierFilterChannel4 = 110,
        
        eBeamExpander = 120,
        
        ePolarizationFW = 130,
        
        eExternalDetectionFW = 140,
        
        eHalfWavePlateFW = 150,
        
        eGalvoSlider = 160,
        
        eTargetSlider = 170,
        
        eMultiFunctionPort = 180,
        
        eExcitationFilter405 = 190,
        
        eGalvoResonantPan = 200,
        
        eStedMotorizedRotationPlate = 210,
        
        eStedShutterMotor = 211,
        
        eStedPrism = 212,
        
        eStedMainBeamSplitter = 213,
        
        eAttenuationMP = 214,
        
        eAttenuationMP2 = 215,
        
        eFRETEmissionFW = 500,
    }
    
    /// <summary>
    /// Device ids run without gaps from 1 to 36. The galvos start at 100 and the AOTF crystal
    /// variants at 200, so the three ranges do not touch.
    /// </summary>
    public enum EFlashID : int {
        
        eFlashUnknown = 0,
        
        eFlashAotf = 1,
        
        eFlashPhase = 2,
        
        eFlashAotfCrystal = 3,
        
        eFlashPinhole = 4,
        
        eFlashScanfieldRotator = 5,
        
        eFlashGalvoSlider = 6,
        
        eFlashTargetSlider = 7,
        
        eFlashSPSlider1 = 8,
        
        eFlashSPSlider2 = 9,
        
        eFlashSPSlider3 = 10,
        
        eFlashSPSlider4 = 11,
        
        eFlashSPSlider5 = 12,
        
        eFlashExitationBSFilterwheel = 13,
        
        eFlashUVLensFilterwheel = 14,
        
        eFlashExitationFilterwheelUV = 15,
        
        eFlashExitationFilterwheelMP = 16,
        
        eFlashFCSFilterwheel = 17,
        
        eFlashExternalDetectionFW = 18,
        
        eFlashMultiFunctionPort = 19,
        
        eFlashExitationFilterwheel405 = 20,
        
        eFlashPolarisationFilterwheel = 21,
        
        eFlashGalvoResonantPan = 22,
        
        eFlashDetector = 23,
        
        eFlashDetectorTransmission = 24,
        
        eFlashStedMotorizedRotationPlate = 25,
        
        eFlashStedShutterMotor = 26,
        
        eFlashStedPrism = 27,
        
        eFlashStedMainBeamSplitter = 28,
        
        eFlashDelayLine = 29,
        
        eFlashAlignerControlUnitSTEDDepletionBeam1 = 30,
        
        eFlashAlignerControlUnitSTEDDepletionBeam2 = 31,
        
        eFlashAlignerControlUnitSTEDExcitationBeam = 32,
        
        eFlashAttenuationMP = 33,
        
        eFlashExitationFilterwheelMP2 = 34,
        
        eFlashAlignerControlUnitSTEDBeamRouting = 35,
        
        eFlashAttenuationMP2 = 36,
        
        /// <summary>
        /// The order is not X, X resonant, Y, Y resonant. GalvoYRes is 104 and comes after GalvoZ
        /// at 103, so a galvo's value cannot be computed from its position in this list.
        /// </summary>
        eFlashGalvoX = 100,
        
        eFlashGalvoXRes = 101,
        
        eFlashGalvoY = 102,
        
        eFlashGalvoZ = 103,
        
        eFlashGalvoYRes = 104,
        
        eFlashGalvoZPiezo = 105,
        
        /// <summary>
        /// AOTF crystal variants take 200 to 208 without gaps.
        /// </summary>
        eFlashAotfCrystal1_AOBS = 200,
        
        eFlashAotfCrystal2_AOBS = 201,
        
        eFlashAotfCrystal_MPEOM = 202,
        
        eFlashAotfCrystal_UV = 203,
        
        eFlashAotfCrystal_UV_Chaser = 204,
        
        eFlashAotfCrystal_Visible = 205,
        
        eFlashAotfCrystal_Visible_Chaser = 206,
        
        eFlashAotfCrystal_Supercontinuum_Visible = 207,
        
        eFlashAotfCrystal_AOM = 208,
    }
    
    public enum EFlimAcquisitionTimeMode : int {
        
        eFlimAcquisitionTimeModeDuration = 0,
        
        eFlimAcquisitionTimeModeRepetition = 1,
        
        eFlimAcquisitionTimeModePhotonLevel = 2,
    }
    
    /// <summary>
    /// Codes are grouped by hundreds: test units and steppers below 100, shutters at 300, thermo
    /// units at 500, flow control and the STED monitor diode at 600, lasers at 700. The reserved
    /// entries, 400 for shutters and 750 for lasers, lie beyond the highest named code in their
    /// group.
    /// </summary>
    public enum EFunctionCode : int {
        
        eFCUnknown = 0,
        
        eFCSPSliderTestUnitLeft = 1,
        
        eFCSPSliderTestUnitRight = 2,
        
        /// <summary>
        /// Slider n right is 8 + 2n and left is 9 + 2n. Slider 1 gives 10 and 11; slider 5 gives 18
        /// and 19.
        /// </summary>
        eFCStepperSPSlider1Right = 10,
        
        eFCStepperSPSlider1Left = 11,
        
        eFCStepperSPSlider2Right = 12,
        
        eFCStepperSPSlider2Left = 13,
        
        eFCStepperSPSlider3Right = 14,
        
        eFCStepperSPSlider3Left = 15,
        
        eFCStepperSPSlider4Right = 16,
        
        eFCStepperSPSlider4Left = 17,
        
        eFCStepperSPSlider5Right = 18,
        
        eFCStepperSPSlider5Left = 19,
        
        eFCStepperPinhole = 30,
        
        eFCStepperScanFieldRotator = 35,
        
        eFCStepperGalvoSlider = 40,
        
        eFCStepperTargetSlider = 41,
        
        eFCStepperExternalDetectionFW = 42,
        
        eFCStepperMultiFunctionPort = 43,
        
        eFCStepperGalvoResPan = 44,
        
        eFCStepperExcitationBeamSplitter = 50,
        
        eFCStepperUVLensWheel = 51,
        
        eFCStepperExcitationFilterUV = 52,
        
        eFCStepperExcitationFilterMP = 53,
        
        eFCStepperExcitationFilter405 = 54,
        
        eFCStepperPolarisationFW = 55,
        
        eFCStepperFCSFilterwheel = 56,
        
        eFCStepperAttenuationMP = 57,
        
        eFCStepperExcitationFilterMP2 = 58,
        
        /// <summary>
        /// 59 has no member; attenuation MP2 follows directly after excitation filter MP2 at 58.
        /// </summary>
        eFCStepperAttenuationMP2 = 60,
        
        eFCStedAlignBeamRoutingX = 80,
        
        eFCStedAlignBeamRoutingY = 81,
        
        eFCStedAlignX1 = 90,
        
        eFCStedAlignY1 = 91,
        
        eFCStedAlignX2 = 92,
        
        eFCStedAlignY2 = 93,
        
        eFCStedShutterMotor = 94,
        
        eFCStedPrism = 95,
        
        eFCStedMainBeamSplitter = 96,
        
        eFCStedMotorizedRotationPlate = 97,
        
        eFCStedAlign_635_X1 = 98,
        
        eFCStedAlign_635_Y1 = 99,
        
        /// <summary>
        /// Shutter codes run without gaps from 300 to 322.
        /// </summary>
        eFCShutter_633_HeNe = 300,
        
        eFCShutter_594_HeNe = 301,
        
        eFCShutter_561_DPSS = 302,
        
        eFCShutter_543_HeNe = 303,
        
        eFCShutter_488_Ar = 304,
        
        eFCShutter_442_DPSS = 305,
        
        eFCShutter_405_Imaging = 306,
        
        eFCShutter_351_UV = 307,
        
        eFCShutter_488_Advance = 308,
        
        eFCShutter_405_Advance = 309,
        
        eFCShutter_MP1 = 310,
        
        eFCShutter_MP2 = 311,
        
        eFCShutter_FCS = 312,
        
        eFCShutter_MFP1 = 313,
        
        eFCShutter_MFP2 = 314,
        
        eFCShutter_Pulsed_635_Vis = 315,
        
        eFCShutter_SuperContinuum_Vis = 316,
        
        eFCShutter_STED_Depletion1 = 317,
        
        eFCShutter_STED_Depletion2 = 318,
        
        eFCShutter_Coherent_Saphire488_200 = 319,
        
        eFCShutter_MP3 = 320,
        
        eFCShutter_MP4 = 321,
        
        eFCShutter_SuperContinuum_Vis_2 = 322,
        
        eFCShutter_Reserved = 400,
        
        eFCThermoA = 500,
        
        eFCThermoB = 501,
        
        eFCThermoC = 502,
        
        eFCThermoD = 503,
        
        eFCFlowControlA = 600,
        
        eFCStedMonitorDiode = 601,
        
        /// <summary>
        /// Laser codes run without gaps from 700 to 713, and each name identifies one laser model.
        /// </summary>
        eFCLaser_Lasos_LGK_7872ML_05_Argon = 700,
        
        eFCLaser_MellesGriot_85_YCA_010_DPSS561 = 701,
        
        eFCLaser_Lasos_LGK_7654_15_HeNe633 = 702,
        
        eFCLaser_Lasos_LGK_7512_P_HeNe594 = 703,
        
        eFCLaser_Lasos_LGK_7786_P100_HeNe543 = 704,
        
        eFCLaser_Coherent_Radius_405_50 = 705,
        
        eFCLaser_Omicron_Laser_Diode_442_407_06 = 706,
        
        eFCLaser_Lasos_YLK_6110_T_DPSS561 = 707,
        
        eFCLaser_Lasos_GLK_3250_T01_Diode_532 = 708,
        
        eFCLaser_Coherent_CUBE_405_50C = 709,
        
        eFCLaser_Coherent_CUBE_375_8C = 710,
        
        eFCLaser_Coherent_CUBE_375_8C_PLUS_405_50C = 711,
        
        eFCLaser_Coherent_Sapphire_488_200 = 712,
        
        eFCLaser_Spectra_Physics_Explorer_349_120 = 713,
        
        eFCLaser_Reserved = 750,
    }
    
    /// <summary>
    /// Most items sit on whole thousands. Values in between follow the item they extend: under
    /// integer division by 1000, 14100 gives 14 like eISM_AOTF, and 20001 gives 20 like
    /// eISM_SCANACTUATOR.
    /// </summary>
    public enum EISM : int {
        
        eISM_Z_USE_MODE = 1000,
        
        eISM_BEGIN_END = 2000,
        
        eISM_STACK_CONFIG = 3000,
        
        eISM_SCAN_MODE = 4000,
        
        eISM_SCAN_FORMAT = 5000,
        
        eISM_TIME_CONFIG = 6000,
        
        eISM_LAMBDA_CONFIG = 7000,
        
        eISM_LUTS = 8000,
        
        eISM_SHUTTER = 9000,
        
        eISM_SCAN_DIRECTION = 10000,
        
        eISM_BIT_RESOLUTION = 11000,
        
        eISM_AVERAGE_FRAME = 12000,
        
        eISM_AVERAGE_LINE = 13000,
        
        eISM_AOTF = 14000,
        
        eISM_MP_GainOffset = 14100,
        
        eISM_DETECTIONUNIT = 15000,
        
        eISM_DETECTIONUNITADDONLY = 15200,
        
        eISM_DETUNITGAINOFFSET = 15500,
        
        eISM_FILTERWHEEL = 16000,
        
        eISM_MICROSCOPESTAND = 17000,
        
        eISM_PINHOLE = 18000,
        
        eISM_ROTATOR = 19000,
        
        eISM_SCANACTUATOR = 20000,
        
        eISM_SCANACTUATORPOSITION = 20001,
        
        eISM_SCANCTRLUNIT = 21000,
        
        eISM_NOAUTOPHASECALIBRATION = 21001,
        
        eISM_SPECTROPHOTOMETER = 22000,
        
        eISM_TURRET = 23000,
        
        eISM_OPTICALZOOM = 23500,
        
        eISM_ACCUMULATION_FRAME = 24000,
        
        eISM_ACCUMULATION_LINE = 24100,
        
        eISM_BLEACH = 25000,
        
        eISM_SEQUENTIAL = 26000,
        
        eISM_REFERENCEUNIT = 27000,
        
        eISM_ROI_CONFIG = 28000,
        
        eISM_AOBS = 29000,
        
        eISM_XY_STAGE = 30000,
        
        eISM_CAMERA = 31000,
        
        eISM_LASER = 32000,
        
        eISM_LAMBDASELECTOR = 33000,
        
        eISM_STEDDELAYTIME = 34000,
    }
    
    /// <summary>
    /// The two linear modes differ only in their numbers, 0 and 1. A field left at its default
    /// reads as eITCLinear1.
    /// </summary>
    public enum EITCOMAmplitudeFittingInterpolationTyp : int {
        
        eITCLinear1 = 0,
        
        eITCLinear2 = 1,
        
        eITCQuadratic = 2,
        
        eITCCubic = 3,
    }
    
    /// <summary>
    /// The value is not the bit depth: eITC_12_Bit is 1 and eITC_16_Bit is 2. Casting a depth such
    /// as 16 directly to this enum gives an unnamed value, so a depth must be mapped explicitly.
    /// </summary>
    public enum EITCOMBitConverterOptionTyp : int {
        
        eITC__8_Bit = 0,
        
        eITC_12_Bit = 1,
        
        eITC_16_Bit = 2,
        
        eITC_24_Bit = 3,
        
        eITC_32_Bit = 4,
    }
}
