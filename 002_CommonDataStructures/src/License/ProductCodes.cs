using System;

namespace CommonDataStructures.License
{
  /// <summary>
  /// Despite the Flags attribute, these are plain product numbers. Bitwise combinations of them
  /// have no meaning.
  /// </summary>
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
    LASDiag_Basic = 15000,
    /// <summary>
    /// Diagnostic codes are offsets from 15000, for example SPE_Service = 15000 + 22 = 15022.
    /// </summary>
    LASDiag_Admin = LASDiag_Basic + 1,
    LASDiag_KeyGenerator = LASDiag_Basic + 2,
    LASDiag_SP5_VFO = LASDiag_Basic + 10,
    LASDiag_SP5_SIT = LASDiag_Basic + 11,
    LASDiag_SP5_Service = LASDiag_Basic + 12,
    LASDiag_SPE_VFO = LASDiag_Basic + 20,
    LASDiag_SPE_SIT = LASDiag_Basic + 21,
    LASDiag_SPE_Service = LASDiag_Basic + 22,
    /// <summary>
    /// LASDiag_Last marks the top of the reserved diagnostic range, 15000 + 61.
    /// </summary>
    LASDiag_Last = 15061 // =  LASDiag_Basic  + 61
  }
}
