using System;
using ProgressInformation;
using TaldeVel;
using LCSDataStructures;
using UnmanagedImageProcessing;
namespace ImageProcessing
{
	public class LinearFilter : KernelFilter
	{
		/// <summary>
		/// The transformation the kernel performs.
		/// </summary>
		private ELinearTransformationType m_Type;

		public LinearFilter(ELinearTransformationType type)
		{
			m_Type = type;
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		/// <summary>
		/// Convolves every channel with the kernel of the transformation, Iterations times.
		/// Blur: mean of the neighbourhood. Sharpen: the pixel plus WeightFactor times (the pixel minus the mean).
		/// High pass: the pixel minus the mean.
		/// </summary>
		public override void GenerateOutputData()
		{
			int rx, ry, rz;
			GetRadii(out rx, out ry, out rz);
			int kx = 2 * rx + 1, ky = 2 * ry + 1, kz = 2 * rz + 1;
			double[] kernel = CreateMeanKernel(rx, ry, rz);
			if (m_Type != ELinearTransformationType.eBlur)
			{
				double weight = (m_Type == ELinearTransformationType.eSharpen) ? m_Parameters.WeightFactor : 1.0;
				for (int i = 0; i < kernel.Length; ++i)
					kernel[i] = -weight * kernel[i];
				kernel[kernel.Length / 2] += (m_Type == ELinearTransformationType.eSharpen) ? 1.0 + weight : 1.0;
			}
			int iterations = Math.Max(1, m_Parameters.Iterations);
			GenerateBlocks(Is3D, delegate(CImageBlock src, CImageBlock dst, int channel)
			{
				unsafe
				{
					bool bGoOn = CKernelOperations.Convolve(m_pUnmanagedFilter, src, dst, kernel, kx, ky, kz);
					for (int i = 1; i < iterations && bGoOn; ++i)
						bGoOn = CKernelOperations.Convolve(m_pUnmanagedFilter, dst, dst, kernel, kx, ky, kz);
					return bGoOn;
				}
			});
		}

		/// <summary>
		/// Equal weights summing to 1 over the kernel's shape.
		/// </summary>
		private double[] CreateMeanKernel(int rx, int ry, int rz)
		{
			int shape = GetShapeCode();
			double[] kernel = new double[(2 * rx + 1) * (2 * ry + 1) * (2 * rz + 1)];
			int k = 0, count = 0;
			for (int dz = -rz; dz <= rz; ++dz)
				for (int dy = -ry; dy <= ry; ++dy)
					for (int dx = -rx; dx <= rx; ++dx, ++k)
					{
						bool inside = true;
						if (shape == 1)
							inside = ((dx != 0 ? 1 : 0) + (dy != 0 ? 1 : 0) + (dz != 0 ? 1 : 0)) <= 1;
						else if (shape == 2)
							inside = Ratio(dx, rx) + Ratio(dy, ry) + Ratio(dz, rz) <= 1.0;
						if (inside)
						{
							kernel[k] = 1.0;
							++count;
						}
					}
			for (k = 0; k < kernel.Length; ++k)
				kernel[k] /= count;
			return kernel;
		}

		private static double Ratio(int d, int r)
		{
			return (r == 0) ? 0.0 : (double)(d * d) / (r * r);
		}
	}
}
