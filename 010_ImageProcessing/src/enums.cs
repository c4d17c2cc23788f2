/*
 * Defines int-backed option sets for the image filters; an unset field or default value holds each
 * set's member equal to 0. Many sets add alias names equal to earlier members, so one value has
 * several names, a switch may list only one of them, and turning such a value into a string may
 * give any of its aliases.
 */
namespace ImageProcessing
{
    public enum EBaselineCorrectionMethod                    
    {
        eMinimum = 0, 
        eMean,
        eEliminateAutoFluorescence
    }
}

namespace ImageProcessing
{
    /// <summary>
    /// Members are numbered 0 to 6 in order, so eMinimum is 4 here, while
    /// EBaselineCorrectionMethod.eMinimum is 0.
    /// </summary>
    public enum ECombineOperation                
    {
        eSum = 0, 
        eDifference,
        eProduct,        
        eRatio,       
        eMinimum,      
        eMaximum,     
        eMean
    }
}

namespace ImageProcessing
{
    public enum EDeconvolutionMethod              
    {       
        eInverseFilter, 
        eExpectationMax,        
        eGolds,
        /// <summary>
        /// METHOD_WIENER_FILTERING is the only member after eGolds without an explicit value, so it
        /// takes 3; every later name reuses 0 or 1.
        /// </summary>
        METHOD_WIENER_FILTERING,
        METHOD_INVERSE_FILTERING = eInverseFilter,
        eDCMethodInverse = eInverseFilter,
        CMLE = eExpectationMax,
        METHOD_CONV_IMD = eExpectationMax
    }
}

namespace ImageProcessing
{
    public enum ELinearTransformationType                 
    {
        eBlur = 0, 
        eSharpen,
        eHighPass,
        /// <summary>
        /// The second set of names maps one to one onto 0, 1 and 2, so BasisMatrix equals eBlur.
        /// </summary>
        BasisMatrix = eBlur,
        Sharpen = eSharpen,
        LaPlaceNormalized = eHighPass
    }
}

namespace ImageProcessing
{
    public enum EMorphTransformationType          
    {
        eErosion, 
        eDilation, 
        eOpen, 
        eClose, 
        eTopHat, 
        eBottomHat, 
        eMedian,
        /// <summary>
        /// Aliases cover every member except eTopHat (4) and eBottomHat (5); EMorphMedian is 6.
        /// </summary>
        Erode = eErosion,
        Dilate = eDilation,
        Open = eOpen,
        Close = eClose,
        EMorphMedian = eMedian
    }
}

namespace ImageProcessing
{
    public enum EProjectionMethod                   
    {
        eMaximum = 0, 
        eAverage, 
        eTransparent, 
        eHeightColorCoded,
        /// <summary>
        /// eTransparent (2) and eHeightColorCoded (3) each end up with four names, and the first
        /// two members with two.
        /// </summary>
        eMaxProjection = eMaximum,
        eAveProjection = eAverage,
        eTransProjection = eTransparent,
        eHCCProjection = eHeightColorCoded,
        Transparent = eTransparent,
        HColorCoded = eHeightColorCoded,
        ProjectEMaximumTransparent = eTransparent,
        ProjectEHeightColorCoded = eHeightColorCoded
    }
}

namespace ImageProcessing
{
    public enum ETracingMethod           
    {
        eStrong, 
        eWeak,
        /// <summary>
        /// The aliases cross the declaration order: absolute is eWeak (1) and relative is eStrong
        /// (0).
        /// </summary>
        absolute = eWeak,
        relative = eStrong
    }
}

namespace ImageProcessing
{
    public enum FRETMethod             
    {
        eWouters = 0, 
        eJalink, 
        eJapanese,
        WOUTER = eWouters,
        JALINK = eJalink,
        JAPAN = eJapanese,
        // The sensitized emission wizard names the same three formulas after what they normalise to.
        Donor = eWouters,
        Acceptor = eJalink,
        Factors = eJapanese,
        /// <summary>
        /// The numbered names count backwards: Method1_Ratiometric is 2, Method2_BriesCorrection 1
        /// and Method3_MixAbility_Slopes 0.
        /// </summary>
        Method1_Ratiometric = eJapanese,
        Method2_BriesCorrection = eJalink,
        Method3_MixAbility_Slopes = eWouters
    }
}

namespace ImageProcessing
{
    public enum RatioMethod               
    {
        eStandard, 
        eGrynkiewiz,
        Emission = eStandard,
        GrynkiewizFuerGleichgewichte = eGrynkiewiz
    }
}

namespace ImageProcessing
{
    public enum EScatterplotLookupMode           
    {
        eOff = 0, 
        eColocOnly, 
        eColocOnlyBlackWhite, 
        eOverlay,
        Off = eOff,
        // The multiple viewer starts with this value: no colocalization shown.
        eCross = eOff,
        /// <summary>
        /// OnlyColoc is 1, OnlyColocBW 2 and Overlay 3; only 0 carries three names.
        /// </summary>
        OnlyColoc = eColocOnly,
        OnlyColocBW = eColocOnlyBlackWhite,
        Overlay = eOverlay
    }
}

namespace ImageProcessing
{
    public enum EPhaseCorrectionBorderStyle              
    {
        eInterpolated, 
        eTrimmed, 
        eOriginal,
        INTERPOLATE = eInterpolated,
        TRIM = eTrimmed,
        ORIGINAL = eOriginal
    } 
}

namespace ImageProcessing
{
    /// <summary>
    /// Same member names and values as EPhaseCorrectionBorderStyle, but a distinct type, so passing
    /// one where the other is expected needs an explicit cast.
    /// </summary>
    public enum EImageAlignmentBorderStyle               
    {
        eInterpolated, 
        eTrimmed, 
        eOriginal
    } 
}

namespace ImageProcessing
{
    public enum EKernelShape          
    {
        /// <summary>
        /// No aliases: the six shapes number 0 to 5, and this eCross (1) is unrelated to
        /// EScatterplotLookupMode.eCross (0).
        /// </summary>
        eCube, 
        eCross, 
        eSphere,
        Box_3,
        Matrix,
        User
    }
}

namespace ImageProcessing
{
    public enum EDeconvolutionMethod2D
    {
        Nearest_Neighbor,
        No_Neighbor
    }
}

namespace ImageProcessing
{
    public enum EDeconvolutionSubvolumeCalc
    {
        eStatic,
        eDynamic
    }
}

namespace ImageProcessing
{
    public enum ESTEDPSFGenType
    {
        Lorentz,
        Gauss
    }
}
