namespace ImageProcessing
{
using TaldeVel;

/// <summary>
/// This class is responsible for the deconvolution based on the 4-Pi imaging method.
/// </summary>
/// <remarks>This filter deconvolves a layered image into a one layer confocal image.
/// In this filter class 4-Pi imaging is implemented as a big PSF with less than 10% of positive extension, made of negative aspects only.
/// This big PSF can be deconvolved from the layer image with a set of difference images.
/// This imaging of one focal layer can be repeated for several z layers.
/// Schematic way of operating:
/// <code>
/// i = image layer z
/// h = sum of weighted mono z layers
/// t = image(convolution) h
/// M1 = 4pi.AddFilterPair(0, 0.5)
/// M2 = 4pi.AddFilterPair(1, 0.25)
/// r(x) = - M2(x - 1) + M1(x)
/// Sum of images i(x) per output layer = -((r(x + 1) o t(x)) - r(x) o t(x))
/// o = convolution
/// </code>
/// </remarks>
public partial class FourPIDeconvFilter : ImageProcessing.ImageToImageFilter
{
	/// <summary>
	/// Adds a FOUR-PI pair with offset and factor.
	/// </summary>
	/// <param name="Offset">Offset of the layer in number of pixels.</param>
	/// <param name="Factor">Factor for this layer.</param>
	public void AddFilterPair(int Offset, double Factor)
	{
		unsafe
		{
			// The base pointer is cast to the 4Pi wrapper type, so m_pUnmanagedFilter must point
			// to that kind of native filter when this is called.
			ELROLIAImagingWrapper.C4PIDeconvFilterWrapper.AddFilterPair((ELROLIAImagingWrapper.C4PIDeconvFilterWrapper*)m_pUnmanagedFilter, Offset, Factor);
		}
	}
	
	/// <summary>
	/// Resets all filter settings.
	/// </summary>
	public void Reset()
	{
		unsafe
		{
			ELROLIAImagingWrapper.C4PIDeconvFilterWrapper.Reset((ELROLIAImagingWrapper.C4PIDeconvFilterWrapper*)m_pUnmanagedFilter);
		}
	}

	/// <summary>
	/// Generates output data.
	/// </summary>
	override public void UpdateOutputData()
	{
		// Every update rebuilds the output completely through GenerateOutputData.
		GenerateOutputData();
	}
}
}
