using System;
using TaldeVel;
using LCSDataStructures;
using UnmanagedImageProcessing;
namespace ImageProcessing
{
	/// <summary>
	/// Deblurs planes by subtracting the blurred light of the plane itself (no neighbour) or of the planes
	/// above and below (nearest neighbour).
	/// </summary>
	public class Deconvolution2DFilter : ImageToImageFilter
	{
		public struct ParameterSet
		{
			public EDeconvolutionMethod2D DeconvMethod;

			/// <summary>
			/// Refractive index of the immersion; the out-of-focus blur widens with it.
			/// </summary>
			public double RefractiveIndex;

			public ParameterSet()
			{
				DeconvMethod = EDeconvolutionMethod2D.Nearest_Neighbor;
				RefractiveIndex = 1.0;
			}
		}

		/// <summary>
		/// Share of the blurred neighbour light that is subtracted.
		/// </summary>
		private const double BlurWeight = 0.45;

		protected ImageProcessing.Deconvolution2DFilter.ParameterSet m_Parameters = new ImageProcessing.Deconvolution2DFilter.ParameterSet();

		public Deconvolution2DFilter()
		{
		}

		public Deconvolution2DFilter(CancelTestDelegate pPerformAdditionalCancelTest) : base(pPerformAdditionalCancelTest)
		{
		}

		public ImageProcessing.Deconvolution2DFilter.ParameterSet Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
				InvokeParametersChanged(this);
			}
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		/// <summary>
		/// out = (in - c * blur) / (1 - c), where blur is the Gaussian blurred plane (no neighbour) or the mean of
		/// the blurred planes above and below (nearest neighbour; the plane itself at the ends of a stack).
		/// </summary>
		public override void GenerateOutputData()
		{
			bool bNeighbours = m_Parameters.DeconvMethod == EDeconvolutionMethod2D.Nearest_Neighbor
				&& m_pInputImage != null && GetDimIndex(m_pInputImage.GetImageDescription(), EDimIdentifier.eDim_z) >= 0;
			double sigma = Math.Max(0.5, m_Parameters.RefractiveIndex);
			int r = (int)Math.Ceiling(2 * sigma);
			int size = 2 * r + 1;
			int depth = bNeighbours ? 3 : 1;
			double[] kernel = new double[size * size * depth];
			double sum = 0.0;
			for (int y = -r; y <= r; ++y)
				for (int x = -r; x <= r; ++x)
					sum += Math.Exp(-(x * x + y * y) / (2 * sigma * sigma));
			for (int z = 0; z < depth; ++z)
			{
				// The plane itself is not part of the blur in the nearest neighbour method.
				double share = bNeighbours ? ((z == 1) ? 0.0 : 0.5) : 1.0;
				for (int y = -r; y <= r; ++y)
					for (int x = -r; x <= r; ++x)
						kernel[(z * size + y + r) * size + x + r] = -BlurWeight * share * Math.Exp(-(x * x + y * y) / (2 * sigma * sigma)) / sum / (1.0 - BlurWeight);
			}
			kernel[kernel.Length / 2] += 1.0 / (1.0 - BlurWeight);
			GenerateBlocks(bNeighbours, delegate(CImageBlock src, CImageBlock dst, int channel)
			{
				unsafe
				{
					return CKernelOperations.Convolve(m_pUnmanagedFilter, src, dst, kernel, size, size, depth);
				}
			});
		}
	}
}
