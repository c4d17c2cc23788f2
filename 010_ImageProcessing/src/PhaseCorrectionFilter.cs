using System;
using TaldeVel;
using LCSDataStructures;
namespace ImageProcessing
{
	/// <summary>
	/// Corrects the phase of bidirectional scans: every odd line is moved back by Displacement pixels.
	/// </summary>
	public class PhaseCorrectionFilter : ImageToImageFilter
	{
		public struct ParameterSet
		{
			/// <summary>
			/// Shift of the odd lines in pixels.
			/// </summary>
			public int Displacement;

			/// <summary>
			/// What the pixels moved in at the line ends show.
			/// </summary>
			public EPhaseCorrectionBorderStyle BorderStyle;

			public ParameterSet()
			{
				Displacement = 0;
				BorderStyle = EPhaseCorrectionBorderStyle.eInterpolated;
			}
		}

		/// <summary>
		/// Largest displacement the estimation tries.
		/// </summary>
		private const int MaxDisplacement = 16;

		protected ImageProcessing.PhaseCorrectionFilter.ParameterSet m_Parameters = new ImageProcessing.PhaseCorrectionFilter.ParameterSet();

		private int m_DisplacementEstimate;

		public ImageProcessing.PhaseCorrectionFilter.ParameterSet Parameters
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

		/// <summary>
		/// Displacement that best matches the odd to the even lines of the first plane processed last.
		/// </summary>
		public int DisplacementEstimate
		{
			get
			{
				return m_DisplacementEstimate;
			}
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		/// <summary>
		/// Estimates the displacement from the first channel of the first plane (least mean absolute
		/// difference between odd lines and the mean of their even neighbours), then shifts the odd lines.
		/// Border pixels: eInterpolated takes the mean of the lines above and below, eTrimmed 0, eOriginal
		/// the unshifted pixel.
		/// </summary>
		public override void GenerateOutputData()
		{
			ParameterSet parameters = m_Parameters;
			bool bEstimated = false;
			GenerateBlocks(false, delegate(CImageBlock src, CImageBlock dst, int channel)
			{
				if (!bEstimated)
				{
					m_DisplacementEstimate = Estimate(src);
					bEstimated = true;
				}
				for (int y = 0; y < src.SizeY; ++y)
					for (int x = 0; x < src.SizeX; ++x)
					{
						if (y % 2 == 0)
						{
							dst.Set(x, y, 0, src.Get(x, y, 0));
							continue;
						}
						int sx = x + parameters.Displacement;
						double value;
						if (sx >= 0 && sx < src.SizeX)
							value = src.Get(sx, y, 0);
						else if (parameters.BorderStyle == EPhaseCorrectionBorderStyle.eTrimmed)
							value = 0.0;
						else if (parameters.BorderStyle == EPhaseCorrectionBorderStyle.eOriginal)
							value = src.Get(x, y, 0);
						else
							value = (src.Get(x, y - 1, 0) + src.Get(x, Math.Min(src.SizeY - 1, y + 1), 0)) / 2.0;
						dst.Set(x, y, 0, value);
					}
				return true;
			});
		}

		private static int Estimate(CImageBlock src)
		{
			int best = 0;
			double bestError = double.MaxValue;
			for (int d = -MaxDisplacement; d <= MaxDisplacement; ++d)
			{
				double error = 0.0;
				int count = 0;
				for (int y = 1; y + 1 < src.SizeY; y += 2)
					for (int x = Math.Max(0, -d); x < Math.Min(src.SizeX, src.SizeX - d); ++x)
					{
						error += Math.Abs(src.Get(x + d, y, 0) - (src.Get(x, y - 1, 0) + src.Get(x, y + 1, 0)) / 2.0);
						++count;
					}
				if (count > 0 && (error / count < bestError || (error / count == bestError && Math.Abs(d) < Math.Abs(best))))
				{
					bestError = error / count;
					best = d;
				}
			}
			return best;
		}
	}
}
