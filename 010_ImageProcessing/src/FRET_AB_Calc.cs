/*
 * Computes acceptor photobleaching FRET from two images of the same size, one taken before
 * bleaching (InputImage) and one after it (InputImage_Post). The constructor creates a native
 * calculation object, and SetParameters forwards the threshold and filter settings to it.
 * GenerateOutputData pairs each block of the pre image with the post block at the same channel and
 * block index, then calls the native Calculate.
 */
using System.Runtime.InteropServices;
using LCSImagingWrapper;
using TaldeVel;
using UnmanagedImageProcessing;
using LCSDataStructures;
namespace ImageProcessing
{
	public class FRET_AB_Calc : ImageToImageFilter
	{
		private double m_Threshold;

		private bool m_bFilter;

		private int m_FilterMaskSize;

		private IImage m_pInputImagePost;

		public unsafe void SetParameters(double Threshold, [MarshalAs(UnmanagedType.U1)] bool bFilter, int FilterMaskSize)
		{
			CUnmanagedFilter* pFilter = m_pUnmanagedFilter;
			// Without a native object, the values are dropped.
			if (pFilter != null)
			{
				Module1.wv((CFRET_AB_CalcWrapper*)pFilter, Threshold, bFilter, FilterMaskSize);
			}
		}

		public virtual IImage InputImage_Post
		{
			set
			{
				m_pInputImagePost = value;
				Filter.VerifyImage(value, 2);
			}
		}

		/// <summary>
		/// Creates the native calculation, so SetParameters reaches it.
		/// </summary>
		public unsafe FRET_AB_Calc()
		{
			m_pUnmanagedFilter = (CUnmanagedFilter*)CFRET_AB_CalcWrapper.Create();
			m_pInputImagePost = null;
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		/// <summary>
		/// Computes the acceptor photobleaching efficiency (post - pre) / post of every channel and plane from the
		/// image before bleaching (InputImage) and after it (InputImage_Post).
		/// </summary>
		public override unsafe void GenerateOutputData()
		{
			IImage pPost = m_pInputImagePost;
			m_pOutputImage = null;
			if (!VerifyParameters())
				return;
			DMImageDescription pPostDesc = pPost.GetImageDescription();
			// The post image's memory stays mapped for the whole block loop and is released in
			// finally, also when a block throws.
			MemoryAccess pPostAccess = pPost.GetMemory(false);
			try
			{
				byte* pPostBase = (byte*)pPostAccess.GetMemoryPtr();
				GenerateBlocks(false, delegate(CImageBlock src, CImageBlock dst, int channel)
				{
					// m_CurrentBlockIndex selects the post block, so it has to be the index of the
					// block passed as src.
					CImageBlock post = CreateImageBlock(pPostBase, pPostDesc, channel, GetBlockOffset(pPostDesc, -1, m_CurrentBlockIndex), -1);
					return CFRET_AB_CalcWrapper.Calculate((CFRET_AB_CalcWrapper*)m_pUnmanagedFilter, src, post, dst);
				});
			}
			finally
			{
				pPostAccess.Dispose();
			}
		}

		/// <summary>
		/// Both images are given and have the same sizes and channels.
		/// </summary>
		protected override bool VerifyParameters()
		{
			if (m_pInputImage == null || m_pInputImagePost == null)
				return false;
			DMImageDescription pPre = m_pInputImage.GetImageDescription(), pPost = m_pInputImagePost.GetImageDescription();
			// The channel count and the size of every dimension must match; units and spacings are
			// not compared.
			if (pPre.NumberOfDimensions != pPost.NumberOfDimensions || pPre.NumberOfChannels != pPost.NumberOfChannels)
				return false;
			for (int i = 0; i < pPre.NumberOfDimensions; ++i)
				if (pPre.GetDimDescription(i).NumberOfElements != pPost.GetDimDescription(i).NumberOfElements)
					return false;
			return true;
		}

	}
}
