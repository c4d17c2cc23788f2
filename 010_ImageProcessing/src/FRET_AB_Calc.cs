using System.Runtime.InteropServices;
using LCSImagingWrapper;
using TaldeVel;
using UnmanagedImageProcessing;
namespace ImageProcessing
{
	public class FRET_AB_Calc : ImageToImageFilter
	{
		private double m_Threshold;

		private bool m_bFilter;

		private int m_FilterMaskSize;

		private IImage m_pInputImagePost;

		/// <summary>
		/// Forwarded only when an unmanaged filter exists, otherwise silently ignored.
		/// </summary>
		public unsafe void SetParameters(double Threshold, [MarshalAs(UnmanagedType.U1)] bool bFilter, int FilterMaskSize)
		{
			CUnmanagedFilter* ptr = m_pUnmanagedFilter;
			if (ptr != null)
			{
				Module1.wv((CFRET_AB_CalcWrapper*)ptr, Threshold, bFilter, FilterMaskSize);
			}
		}

		public virtual IImage InputImage_Post
		{
			set
			{
				m_pInputImagePost = value;
				// The image is stored before verification, and the verification result is
				// discarded.
				Filter.VerifyImage(value, 2);
			}
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

	}
}
