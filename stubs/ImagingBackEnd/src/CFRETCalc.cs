// Stand-in for the native FRET calculations of the imaging back end (UnmanagedImageProcessing and
// LCSImagingWrapper): the sensitized emission efficiency from donor, FRET and acceptor channels, and
// the acceptor photobleaching efficiency from donor images before and after bleaching.
namespace UnmanagedImageProcessing
{
	using System;
	using LCSDataStructures;

	/// <summary>
	/// Sensitized emission FRET efficiency.
	/// </summary>
	public static unsafe class CFRETCalc
	{
		/// <summary>
		/// Computes the efficiency of every pixel and writes it, mapped from min...max onto the range of dst.
		/// Backgrounds are subtracted first; a pixel with a channel at or below zero, or a negative
		/// efficiency, gives 0.
		/// </summary>
		/// <param name="method">0 Wouters: (B - beta A - gamma C) / C; 1 Jalink: (B - beta A - (gamma - alpha beta) C) / (C (1 - beta delta)); 2 ratio B / A.</param>
		/// <param name="background">Backgrounds of donor, FRET and acceptor channel.</param>
		/// <returns>False if the filter was stopped.</returns>
		public static bool Efficiency(CUnmanagedFilter* pFilter, CImageBlock donor, CImageBlock fret, CImageBlock acceptor, CImageBlock dst,
			int method, double alpha, double beta, double gamma, double delta, double[] background, double min, double max)
		{
			double fac1 = 0.0, fac2 = 0.0, fac3 = 0.0, fac4 = 0.0;
			switch (method)
			{
				case 0: fac1 = beta; fac2 = gamma; fac3 = 1.0; break;
				case 1: fac1 = beta; fac2 = gamma - alpha * beta; fac3 = 1.0 - beta * delta; break;
				default: fac4 = 1.0; break;
			}
			double range = (max > min) ? max - min : 1.0;
			for (int y = 0; y < dst.SizeY; ++y)
			{
				for (int x = 0; x < dst.SizeX; ++x)
				{
					double a = donor.Get(x, y, 0) - background[0];
					double b = fret.Get(x, y, 0) - background[1];
					double c = acceptor.Get(x, y, 0) - background[2];
					double e = 0.0;
					double denominator = c * fac3 + a * fac4;
					if (a > 0.0 && b > 0.0 && c > 0.0 && denominator != 0.0)
						e = Math.Max(0.0, (b - a * fac1 - c * fac2) / denominator);
					dst.Set(x, y, 0, (e - min) / range * dst.MaxValue);
				}
				if (!CKernelOperations.Step(pFilter, (y + 1.0) / dst.SizeY))
					return false;
			}
			return true;
		}
	}
}

namespace LCSImagingWrapper
{
	using System;
	using System.Runtime.InteropServices;
	using LCSDataStructures;
	using UnmanagedImageProcessing;

	/// <summary>
	/// Native acceptor photobleaching calculation: a native filter with its parameters.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CFRET_AB_CalcWrapper
	{
		/// <summary>Native filter base; must stay the first field.</summary>
		public CUnmanagedFilter	m_Base;
		/// <summary>Donor level after bleaching, relative to the full range, below which a pixel gives 0.</summary>
		public double			m_Threshold;
		/// <summary>Non-zero to smooth both images with a mean filter first.</summary>
		public int				m_bFilter;
		/// <summary>Width of the mean filter in pixels.</summary>
		public int				m_FilterMaskSize;

		/// <summary>
		/// Allocates the native calculation.
		/// </summary>
		public static CFRET_AB_CalcWrapper* Create()
		{
			return (CFRET_AB_CalcWrapper*)CUnmanagedFilter.Create(sizeof(CFRET_AB_CalcWrapper));
		}

		/// <summary>
		/// Efficiency (post - pre) / post of every pixel, scaled to the range of dst.
		/// </summary>
		/// <returns>False if the filter was stopped.</returns>
		public static bool Calculate(CFRET_AB_CalcWrapper* pCalc, CImageBlock pre, CImageBlock post, CImageBlock dst)
		{
			double[] before = pre.Read(), after = post.Read();
			if (pCalc->m_bFilter != 0 && pCalc->m_FilterMaskSize > 1)
			{
				before = Smooth(pre, before, pCalc->m_FilterMaskSize / 2);
				after = Smooth(post, after, pCalc->m_FilterMaskSize / 2);
			}
			double limit = pCalc->m_Threshold * post.MaxValue;
			double[] result = new double[after.Length];
			for (int i = 0; i < result.Length; ++i)
				if (after[i] > limit && after[i] > 0.0)
					result[i] = Math.Max(0.0, (after[i] - before[i]) / after[i]) * dst.MaxValue;
			dst.Write(result);
			return CKernelOperations.Step(&pCalc->m_Base, 1.0);
		}

		/// <summary>
		/// Mean of the (2 half + 1)^2 neighbourhood of every sample of each plane.
		/// </summary>
		private static double[] Smooth(CImageBlock block, double[] values, int half)
		{
			double[] result = new double[values.Length];
			double weight = 1.0 / ((2 * half + 1) * (2 * half + 1));
			for (int z = 0; z < block.SizeZ; ++z)
				for (int y = 0; y < block.SizeY; ++y)
					for (int x = 0; x < block.SizeX; ++x)
					{
						double sum = 0.0;
						for (int dy = -half; dy <= half; ++dy)
							for (int dx = -half; dx <= half; ++dx)
								sum += values[CKernelOperations.Index(block, x + dx, y + dy, z)];
						result[(z * block.SizeY + y) * block.SizeX + x] = sum * weight;
					}
			return result;
		}
	}
}
