/*
 * Numeric licence codes for the base product, its modules, the matrix screener options and the
 * diagnostic tool levels. Most codes step by ten, and several module names are aliases that share
 * the number of a licence declared earlier.
 */
using System;

namespace CommonDataStructures.License
{
  [Flags]
  public enum ProductCodes : uint
  {
    LASAFBaseLicense = 10000,
    LASAFAcquisition = 10010,
    LASAFLiveDataMode = 10020,
    LASAF3D = 10030,
    LASAFColocalization = 10040,
    LASAFDyeFinder = 10050,
    LASAFDeconvolution = 10060,
    LASAFFRET = 10070,
    LASAFFRAP = 10080,
    LASAFMotionSpy = 10090,
    LASAFMacroDev = 10100,
    LASAFEFIC = 10110,
    LASAFElectrophysiology = 10120,
    LASAFAF6000E = 10200,
    LASAFAF6000EUpgrade = 10210,
    LASAFWellPlateScreening = 10220,
    LASAFCameraConfocalSwitch = 10230,
    /// <summary>
    /// Module names the program asks for; where a module is one of the licences above, its name
    /// stands for the same number.
    /// </summary>
    LDM_ONLY_MODULE = LASAFLiveDataMode,
    FRAP_MODULE = LASAFFRAP,
    FRET_MODULE = LASAFFRET,
    EFIC_MODULE = LASAFEFIC,
    ELECRTOPHYSIOLOGY_MODULE = LASAFElectrophysiology,
    WELLPLATESCREENING_MODULE = LASAFWellPlateScreening,
    CNFANDCAM = LASAFCameraConfocalSwitch,
    DYE_SEP = LASAFDyeFinder,
    LASAFServerMotionTracking = LASAFMotionSpy,
    /// <summary>
    /// WELLPLATE_MODULE has its own number, 10240, which differs from WELLPLATESCREENING_MODULE, an
    /// alias of 10220.
    /// </summary>
    WELLPLATE_MODULE = 10240,
    ELECRTOPHYSIOLOGY_WF_MODULE = 10250,
    SMD_FCS_MODULE = 10260,
    SMD_FLIM_MODULE = 10270,
    GIST_MODULE = 10280,
    ALRINOR_6000 = 10290,
    COMPLEX_PROCESSES = 10300,
    ALGOLAB200 = 10310,
    FEATURE_LAS_X_VIS_X = 10320,
    Deconv2D = 10330,
    FLI = 10340,
    ScanLmsLic = 10350,
    VispMorphoPlus = 10360,
    DataExporterId = 10370,
    LASAFZControl = 10380,
    LASAFTimeLapse = 10390,
    LASAFRatioImaging = 10400,
    LASAFMultiChannel = 10410,
    /// <summary>
    /// The matrix screener (MS) and its applications and options; each needs MS as well.
    /// </summary>
    MS = 10500,
    /// <summary>
    /// The matrix screener application and option codes continue the ten-step sequence from 10510
    /// to 10610.
    /// </summary>
    MXFabazCodeNo = 10510,
    MXHEKAssayCodeNo = 10520,
    MXCELLProfilerCodeNo = 10530,
    MXTransfectionCodeNo = 10540,
    MXDecayCodeNo = 10550,
    MXBestCodeNo = 10560,
    rapidFRETCodeNo = 10570,
    TurboFRETCodeNo = 10580,
    MXPolTrackerCodeNo = 10590,
    MXTIRFMosaicBulkCodeNo = 10600,
    MXTIRFMosaicFineCodeNo = 10610,
    /// <summary>
    /// The CanDo codes run from 10620 to 10660 in steps of ten.
    /// </summary>
    CanDoCAM = 10620,
    CanDoDriftCompensation = 10630,
    CanDoTracking = 10640,
    CanDoTriggers = 10650,
    CanDoWaterPump = 10660,
    /// <summary>
    /// Diagnostic levels are offsets from LASDiag_Basic: 15001 and 15002 for admin and key
    /// generator, then 15010–15012 for the SP5 group and 15020–15022 for the SPE group.
    /// </summary>
    LASDiag_Basic = 15000,
    LASDiag_Admin = LASDiag_Basic + 1,
    LASDiag_KeyGenerator = LASDiag_Basic + 2,
    LASDiag_SP5_VFO = LASDiag_Basic + 10,
    LASDiag_SP5_SIT = LASDiag_Basic + 11,
    LASDiag_SP5_Service = LASDiag_Basic + 12,
    LASDiag_SPE_VFO = LASDiag_Basic + 20,
    LASDiag_SPE_SIT = LASDiag_Basic + 21,
    LASDiag_SPE_Service = LASDiag_Basic + 22,
    /// <summary>
    /// No member lies between LASDiag_SPE_Service (15022) and this closing value.
    /// </summary>
    LASDiag_Last = 15061 // =  LASDiag_Basic  + 61
  }
}
