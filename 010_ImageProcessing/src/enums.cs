namespace ImageProcessing
{
    /// <summary>
    /// Explicit values: eMinimum is 0. Don't reorder members if the values are stored or passed to
    /// native code.
    /// </summary>
    public enum EBaselineCorrectionMethod                    
    {
        eMinimum = 0, 
        eMean,
        eEliminateAutoFluorescence
    }
}

namespace ImageProcessing
{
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
        /// <summary>
        /// No explicit values, so the members are numbered 0, 1, 2 in declaration order; reordering
        /// them changes those numbers.
        /// </summary>
        eInverseFilter, 
        eExpectationMax,        
        eGolds
    }
}

namespace ImageProcessing
{
    public enum ELinearTransformationType                 
    {
        eBlur = 0, 
        eSharpen,
        eHighPass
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
        eMedian
    }
}

namespace ImageProcessing
{
    public enum EProjectionMethod                   
    {
        eMaximum = 0, 
        eAverage, 
        eTransparent, 
        eHeightColorCoded
    }
}

namespace ImageProcessing
{
    public enum ETracingMethod           
    {
        eStrong, 
        eWeak
    }
}

namespace ImageProcessing
{
    public enum FRETMethod             
    {
        /// <summary>
        /// eWouters is fixed at 0 and the rest follow in order.
        /// </summary>
        eWouters = 0, 
        eJalink, 
        eJapanese
    }
}

namespace ImageProcessing
{
    public enum RatioMethod               
    {
        eStandard, 
        eGrynkiewiz
    }
}

namespace ImageProcessing
{
    public enum EScatterplotLookupMode           
    {
        /// <summary>
        /// eOff is 0, the default value of a field of this type.
        /// </summary>
        eOff = 0, 
        eColocOnly, 
        eColocOnlyBlackWhite, 
        eOverlay
    }
}

namespace ImageProcessing
{
    public enum EPhaseCorrectionBorderStyle              
    {
        /// <summary>
        /// Members have the same order as EImageAlignmentBorderStyle, so the two convert by integer
        /// value.
        /// </summary>
        eInterpolated, 
        eTrimmed, 
        eOriginal
    } 
}

namespace ImageProcessing
{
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
        eCube, 
        eCross, 
        eSphere
    }
}
