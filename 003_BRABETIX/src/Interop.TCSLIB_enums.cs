/*
 * Defines integer enumerations naming modes, states, types and identifiers such as scan speeds,
 * trigger lines, ROI sets, system types and microscope light modes. Every enum keeps C#'s default
 * int base, so any integer casts into one without a check, and an unlisted number becomes an
 * unnamed value rather than an error. Several enums use -1 for an unknown or absent state, leave 0
 * unnamed, or give one number two names, so default(T), ToString and switch statements need care.
 */
namespace BRABETIX
{
    public enum EITCOMCalculationArithmeticTyp
    {
        eITCRAW_Arithmetic = 0,
        eITCScale_Arithmetic = 1,
    }

    /// <summary>
    /// Values run 0 to 9 with no gaps, so a value v is named exactly when 0 &lt;= v &lt;= 9.
    /// </summary>
    public enum EITCOMCalculationOperationTyp
    {
        eITCAddition = 0,
        eITCSubtraction = 1,
        eITCMultiplication = 2,
        eITCDivision = 3,
        eITCMaximum = 4,
        eITCMinimum = 5,
        eITCAverage = 6,
        eITCAND = 7,
        eITCOR = 8,
        eITCXOR = 9,
    }

    /// <summary>
    /// eITCVoid is 0, so default(EITCOMDegreeOfFreedom) means no dimension; the named axes follow
    /// from 1 through 18 without gaps.
    /// </summary>
    public enum EITCOMDegreeOfFreedom
    {
        eITCVoid = 0,
        eITCX = 1,
        eITCY = 2,
        eITCZ = 3,
        eITCTime = 4,
        eITCChannel = 5,
        eITCLambda = 6,
        eITCXWide = 7,
        eITCYWide = 8,
        eITCZWide = 9,
        eITCUser1 = 10,
        eITCUser2 = 11,
        eITCUser3 = 12,
        eITCAnimation = 13,
        eITCGraylevel = 14,
        eITCGraylevel1 = 15,
        eITCGraylevel2 = 16,
        eITCGraylevel3 = 17,
        eITCFrequency = 18,
    }

    public enum EITCOMIASAnalysisType
    {
        e_ITCMeanSpectralTracesIdentification = 0,
        e_ITCBoundarySpectralTracesIdentification = 1,
        e_ITCManualMatrixInput = 2,
    }

    public enum EITCOMLinearFilteringFilterTyp
    {
        eITCSmoothFilter = 0,
        eITCSharpFilter = 1,
        eITCHighPassFilter = 2,
    }

    public enum EITCOMProjectionTyp
    {
        eITCMaxProjection = 0,
        eITCAverageProjection = 1,
        eITCTransparentProjection = 2,
        eITCSFP_LightProjection = 3,
        eITCSFP_RadiationProjection = 4,
    }

    public enum EITCOMRotationOptionTyp
    {
        eITCRotateFullTurn = 0,
        eITCRotateHalfTurn = 1,
        eITCRotateQuaterTurn = 2,
        eITCRotateFreeAngle = 3,
    }

    public enum EInScanPauseResumeMode
    {
        eInScanPauseModeResumeManualResume = 0,
        eInScanPauseModeResumeAutomaticResume = 1,
    }

    /// <summary>
    /// eLDMEventUnspecific sits at -1, leaving 0 to eLDMEventUserComment, so a test such as value
    /// &gt;= 0 separates the specific events (0 to 14) from the unspecific one.
    /// </summary>
    public enum ELDMEventType
    {
        eLDMEventUnspecific = -1, //(0xffffffff)
        eLDMEventUserComment = 0,
        eLDMEventChangeRequest = 1,
        eLDMEventChangeStart = 2,
        eLDMEventChangeEnd = 3,
        eLDMEventPrepareScanStart = 4,
        eLDMEventPrepareScanFinish = 5,
        eLDMEventPauseBegin = 6,
        eLDMEventPauseEnd = 7,
        eLDMEventTriggerIn = 8,
        eLDMEventWaitForTriggerIn = 9,
        eLDMEventBleachPointLightOn = 10,
        eLDMEventBleachPointLightOff = 11,
        eLDMEventTriggerOutOnStart = 12,
        eLDMEventTriggerOutOnEnd = 13,
        eLDMEventTriggerOutOnFrame = 14,
    }

    public enum ELambdaBandWidthMode
    {
        eLambdaBandWidthModeConstantBandWidth = 0,
        eLambdaBandWidthModeLeftFixed = 1,
        eLambdaBandWidthModeRightFixed = 2,
        eLambdaBandWidthModeVariable = 3,
        eLambdaExitationBandWidthModeRightFixed = 4,
    }

    /// <summary>
    /// No member is 0, so default(EMicroscopeFastFilterType) is an unnamed value and not
    /// eFastFilterUnknown, which is -1; the named filters step by 100.
    /// </summary>
    public enum EMicroscopeFastFilterType
    {
        eFastFilterUnknown = -1,
        eFastFilterExc1 = 100,
        eFastFilterExc2 = 200,
        eFastFilterEmi1 = 300,
        eFastFilterEmi2 = 400,
        eFastFilterInt = 500,
    }

    /// <summary>
    /// Values are grouped in hundreds, with the eIL variants at 210, 220 and 230, and integer
    /// division by 100 maps each to its group: eIL_XMAN 230 / 100 = 2, the same as eIL 200 / 100.
    /// No member is 0, so the default is unnamed.
    /// </summary>
    public enum EMicroscopeLightModes
    {
        eLightUndefined = -1,
        eTL = 100,
        eIL = 200,
        eIL_FIM = 210,
        eIL_IFW = 220,
        eIL_XMAN = 230,
        eCombi = 300,
        eScan = 400,
        eTIRF = 500,
        eSD = 600,
        PMT = 700,
        ChameleonDLS = 800,
    }

    /// <summary>
    /// Ports are 1 to 5, with eUnknownPort set apart at 100; with no 0 member,
    /// default(EMicroscopeTubeExitType) is unnamed rather than unknown.
    /// </summary>
    public enum EMicroscopeTubeExitType
    {
        eScanPort = 1,
        eVisualPort = 2,
        eCameraPort = 3,
        eMPScanPort = 4,
        eUserDefPort = 5,
        eUnknownPort = 100,
    }

    public enum EOverlayMethod
    {
        eBlackWhite = 0,
        eBlackWhiteComp = 1,
        eTrueColor = 2,
        eTrueColorComp = 3,
        eTrueColorOred = 4,
    }

    /// <summary>
    /// Pane numbers equal their values, ePane1 = 1 to ePane9 = 9, and 0 is the unknown pane, which
    /// is also default(EPane).
    /// </summary>
    public enum EPane
    {
        ePaneUnknown = 0,
        ePane1 = 1,
        ePane2 = 2,
        ePane3 = 3,
        ePane4 = 4,
        ePane5 = 5,
        ePane6 = 6,
        ePane7 = 7,
        ePane8 = 8,
        ePane9 = 9,
    }

    /// <summary>
    /// Same scheme as EPane, but stopping at ePanel7 = 7.
    /// </summary>
    public enum EPanel
    {
        eUnknownPanel = 0,
        ePanel1 = 1,
        ePanel2 = 2,
        ePanel3 = 3,
        ePanel4 = 4,
        ePanel5 = 5,
        ePanel6 = 6,
        ePanel7 = 7,
    }

    public enum EPanelBoxDisableInfo
    {
        ePanelBoxUnknown = 0,
        ePanelBoxNotInitialized = 1,
        ePanelBoxNotDispatching = 2,
        ePanelBoxTemporallyDisabled = 3,
        ePanelBoxPanelNotDefine = 4,
    }

    /// <summary>
    /// eNotDefined is -1, so default(EPowerState) is eOff, not undefined.
    /// </summary>
    public enum EPowerState
    {
        eNotDefined = -1,
        eOff = 0,
        eOn = 1,
        eStandby = 2,
    }

    /// <summary>
    /// eUnknownPreamp is -1 and listed last, so default(EPreampMode) is eLowPreamp, and the known
    /// modes form the range 0 to 4.
    /// </summary>
    public enum EPreampMode
    {
        eLowPreamp = 0,
        eMediumPreamp = 1,
        eStandardPreamp = 2,
        eExtendedPreamp = 3,
        eQuantifyPreamp = 4,
        eUnknownPreamp = -1,
    }

    /// <summary>
    /// e_QUANTIFY_NONE and e_QUANTIFY_FIRST share -1, and e_QUANTIFY_LAST shares 9 with
    /// e_QUANTIFY_AREAANALYSIS. A switch cannot list both names of such a pair as cases, and
    /// ToString on those values may print either name. A loop from e_QUANTIFY_FIRST to
    /// e_QUANTIFY_LAST visits eleven values, -1 and 0 through 9.
    /// </summary>
    public enum EQuantification
    {
        e_QUANTIFY_NONE = -1, //(0xffffffff)
        e_QUANTIFY_FIRST = -1, //(0xffffffff)
        e_QUANTIFY_PROFILE = 0,
        e_QUANTIFY_LIVECELL = 1,
        e_QUANTIFY_FASTLIVECELL = 2,
        e_QUANTIFY_SUM_PROFILE = 3,
        e_QUANTIFY_HISTOGRAMM = 4,
        e_QUANTIFY_MATERIALS = 5,
        e_QUANTIFY_CFMASK = 6,
        e_QUANTIFY_VOLUMECURVE = 7,
        e_QUANTIFY_SURFACEAREA = 8,
        e_QUANTIFY_AREAANALYSIS = 9,
        e_QUANTIFY_LAST = 9,
    }

    /// <summary>
    /// e_ROISET_NUMENTRIES is 21, the count of the sets 0 through 20 before it, so it can size an
    /// array indexed by set but is itself not a valid index.
    /// </summary>
    public enum EROISet
    {
        e_ROISET_NONE = 0,
        e_ROISET_CF1D = 1,
        e_ROISET_CF2D = 2,
        e_ROISET_CF3D = 3,
        e_ROISET_IMAGESELECTION1D = 4,
        e_ROISET_IMAGESELECTION2D = 5,
        e_ROISET_IMAGESELECTION3D = 6,
        e_ROISET_QUANTIFY_PROFILE = 7,
        e_ROISET_QUANTIFY_LIVECELL = 8,
        e_ROISET_QUANTIFY_SUM_PROFILE = 9,
        e_ROISET_QUANTIFY_HISTOGRAMM = 10,
        e_ROISET_CFMASK = 11,
        e_ROISET_ROISCAN = 12,
        e_ROISET_QUANTIFY_SURFACEAREA = 13,
        e_ROISET_ZOOMIN = 14,
        e_ROISET_QUANTIFY_AREAANALYSIS = 15,
        e_ROISET_BLEACH = 16,
        e_ROISET_TOPOLEVEL = 17,
        e_ROISET_SCANFIELDDIRECTION = 18,
        e_ROISET_XYZ_CALIBRATION = 19,
        e_ROISET_SCALEBAR = 20,
        e_ROISET_NUMENTRIES = 21,
    }

    /// <summary>
    /// eROITypeUnknown is 0, so a default ROI type is unknown; the shapes run 1 to 6.
    /// </summary>
    public enum EROIType
    {
        eROITypeUnknown = 0,
        eLine = 1,
        eRect = 2,
        eEllipse = 3,
        ePolygon = 4,
        eRange = 5,
        ePoint = 6,
    }

    /// <summary>
    /// Values are the single bits 1, 2 and 4, with no 0 member. Without a Flags attribute, OR-ing
    /// them gives numbers such as 3 that ToString prints as plain integers, and
    /// default(ERenderingMethod) is unnamed.
    /// </summary>
    public enum ERenderingMethod
    {
        e2D = 1,
        e25D = 2,
        e3D = 4,
    }

    public enum EScanDirection
    {
        eUnknownDirection = 0,
        eUnidirectional = 1,
        eBidirectional = 2,
    }

    /// <summary>
    /// Named speeds run 1 to 5 and numbered speeds 100 to 109, with eSpeedN equal to 99 + N (for
    /// example eSpeed10 = 109); values 6 to 99 are unnamed.
    /// </summary>
    public enum EScanSpeed
    {
        eUnknownSpeed = 0,
        eLow = 1,
        eMedium = 2,
        eHigh = 3,
        eResonant = 4,
        eHighResonant = 5,
        eSpeed1 = 100,
        eSpeed2 = 101,
        eSpeed3 = 102,
        eSpeed4 = 103,
        eSpeed5 = 104,
        eSpeed6 = 105,
        eSpeed7 = 106,
        eSpeed8 = 107,
        eSpeed9 = 108,
        eSpeed10 = 109,
    }

    /// <summary>
    /// eScanIdle is 0, so default(EScanState) is idle; TLS_STARTING 4 and TLS_STOPPING 5 follow the
    /// three scanning states.
    /// </summary>
    public enum EScanState
    {
        eScanIdle = 0,
        eScanContinuous = 1,
        eScanSingle = 2,
        eScanSeries = 3,
        TLS_STARTING = 4,
        TLS_STOPPING = 5,
    }

    public enum ESequentialMode
    {
        eSequentialLine = 0,
        eSequentialFrame = 1,
        eSequentialStack = 2,
    }

    public enum EServerNodeUIAccess
    {
        eServerNodeUIReadWrite = 0,
        eServerNodeUIReadOnly = 1,
        eServerNodeConst = 2,
    }

    /// <summary>
    /// eSIMULATOR (100) and eUnknownSystem (-1) lie outside the 1 to 36 range of hardware types, so
    /// range checks on hardware must exclude them explicitly.
    /// </summary>
    public enum ESystemType
    {
        eTCS_SP = 1,
        eTCS_SP2 = 2,
        eTCS_NT = 3,
        eTCS_NT2 = 4,
        eICM1000 = 5,
        eTCS_SL = 6,
        eTCS_MA4 = 7,
        eQUASAR = 8,
        eASMDW = 9,
        eAF6000LX = 10,
        eAF6000 = 11,
        /// <summary>
        /// A laser scanning microscope upgradeable to camera and confocal; it switches between the
        /// two without the camera-and-confocal licence.
        /// </summary>
        StLSM = 12,
        ST_FLUCS_CLA = 13,
        ST_FLUSP_CLA = 14,
        S_MS = 15,
        eConfoCor = 16,
        SystemType_DMR = 17,
        SystemType_NSTORM = 18,
        ESystemType_SP2_HI_DevelopBox = 19,
        ESystemType_SP2_HI_DevelopBox2 = 20,
        eST_BASIC = 21,
        eST_ADVANCED = 22,
        stFCS = 23,
        stLsm710FcsOpt = 24,
        eSP5 = 25,
        eSP8 = 26,
        FALCON = 27,
        ES8 = 28,
        ES8Extended3Colors = 29,
        ESS3 = 30,
        ESS3Extended3Colors = 31,
        ESS3Extended5Colors = 32,
        TCS_SYSTEM_LAS_AF6000_MATRIX = 33,
        AF_CFM = 34,
        AF_TCS_CFM = 35,
        eSTInvertedDMIRE2 = 36,
        /// <summary>
        /// With no 0 member, default(ESystemType) is neither a hardware type nor eSIMULATOR nor
        /// eUnknownSystem.
        /// </summary>
        eSIMULATOR = 100,
        eUnknownSystem = -1,
    }

    public enum ETUnit
    {
        eMillisecond = 0,
        eSecond = 1,
        eMinute = 2,
        eHour = 3,
    }

    public enum ETimeCalculation
    {
        eUnknownCalculation = 0,
        ePeriodeCalculation = 1,
        eReplicationCalculation = 2,
        eCompleteTimeCalculation = 3,
    }

    public enum ETopoMethod
    {
        eMaximumIntensity = 0,
        eCenterOfMass = 1,
    }

    public enum ETriggerQualifier
    {
        /// <summary>
        /// Input triggers are 0 to 3, output triggers 4 to 11, sync outputs 12 to 13 and the inputs 5
        /// and 6 (the camera trigger inputs) 14 to 15; eNoTrigger is -1, so 0 already names a real
        /// input.
        /// </summary>
        eNoTrigger = -1,
        eInTrigger1 = 0,
        eInTrigger2 = 1,
        eInTrigger3 = 2,
        eInTrigger4 = 3,
        eOutTrigger1 = 4,
        eOutTrigger2 = 5,
        eOutTrigger3 = 6,
        eOutTrigger4 = 7,
        eOutTrigger5 = 8,
        eOutTrigger6 = 9,
        eOutTrigger7 = 10,
        eOutTrigger8 = 11,
        eSyncOutTrigger1 = 12,
        eSyncOutTrigger2 = 13,
        eInTrigger5 = 14,
        eInTrigger6 = 15,
    }

    public enum EUserGroup
    {
        eUnknownUser = 0,
        eCurrentUser = 1,
        eCompany = 2,
    }

    /// <summary>
    /// eWFTriggerModeNotSupported is -1, so default(EWFTriggerMode) is eWFTriggerModeFirst rather
    /// than unsupported.
    /// </summary>
    public enum EWFTriggerMode
    {
        eWFTriggerModeNotSupported = -1,
        eWFTriggerModeFirst = 0,
        eWFTriggerModeEach = 1,
        eWFTriggerModeFirstOnStart = 2,
        eWFTriggerModeEachOnStart = 3,
        eWFTriggerModeEachOnEnd = 4,
        eWFTriggerModeLastOnEnd = 5,
    }

    /// <summary>
    /// Steps are numbered 0 to 5 in declared order, so comparing two values compares their
    /// positions in the list.
    /// </summary>
    public enum EWellPlateScreening_Step
    {
        eWellPlateScreening_StepOverview = 0,
        eWellPlateScreening_StepDefineScanPattern = 1,
        eWellPlateScreening_StepAlign = 2,
        eWellPlateScreening_StepIdentifyZLevel = 3,
        eWellPlateScreening_StepAcquire = 4,
        eWellPlateScreening_StepPostProcess = 5,
    }

    public enum EWideFieldStackFlowMode
    {
        eWFStackFlowChannelUnknown = 0,
        eWFStackFlowChannelBeforeZ = 1,
        eWFStackFlowZBeforeChannel = 2,
    }

    /// <summary>
    /// eUseBoth is 3, equal to eUseGalvo | eUseZWide, but 4 to 7 follow as consecutive counts, so a
    /// bit test such as (mode &amp; eUseGalvo) != 0 is also true for eUseMicrotome, 5.
    /// </summary>
    public enum EZUseMode
    {
        eUseNothing = 0,
        eUseGalvo = 1,
        eUseZWide = 2,
        eUseBoth = 3,
        eUseMicFineFocus = 4,
        eUseMicrotome = 5,
        E_Z_WIDE_USE_VIRTUAL = 6,
        TRACK_WITH_SCAN_MODE = 7,
    }
}
