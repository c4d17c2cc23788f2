namespace ImageProcessing
{
using TaldeVel;
using LCSDataStructures;
using UnmanagedImageProcessing;
using ELROLIAImagingWrapper;

public partial class FourPIDeconvFilter
{
	/// <summary>
	/// Number of iterations that remove the side lobes.
	/// </summary>
	private const int Iterations = 8;

	/// <summary>
	/// Creates the native 4Pi filter that the filter pairs are added to.
	/// </summary>
	public unsafe FourPIDeconvFilter()
	{
		m_pUnmanagedFilter = (CUnmanagedFilter*)C4PIDeconvFilterWrapper.Create();
	}

	/// <summary>
	/// Removes the side lobes given by the filter pairs from every channel stack.
	/// </summary>
	override public void GenerateOutputData()
	{
		GenerateBlocks(true, delegate(CImageBlock src, CImageBlock dst, int channel)
		{
			unsafe
			{
				return C4PIDeconvFilterWrapper.Apply((C4PIDeconvFilterWrapper*)m_pUnmanagedFilter, src, dst, Iterations);
			}
		});
	}
}
}
