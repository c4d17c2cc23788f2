// Stand-in for the native 4Pi deconvolution of the imaging back end (ELROLIAImagingWrapper
// C4PIDeconvFilterWrapper): removes the axial side lobes of a 4Pi point spread function.
namespace ELROLIAImagingWrapper
{
	using System;
	using System.Runtime.InteropServices;
	using LCSDataStructures;
	using UnmanagedImageProcessing;

	/// <summary>
	/// Native 4Pi deconvolution: a native filter with up to 16 lobe pairs.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct C4PIDeconvFilterWrapper
	{
		/// <summary>Largest number of filter pairs.</summary>
		public const int MaxPairs = 16;

		/// <summary>Native filter base; must stay the first field.</summary>
		public CUnmanagedFilter	m_Base;
		/// <summary>Number of pairs set.</summary>
		public int				m_PairCount;
		/// <summary>Axial offsets of the lobes in slices.</summary>
		public fixed int		m_Offsets[MaxPairs];
		/// <summary>Heights of the lobes relative to the main lobe.</summary>
		public fixed double		m_Factors[MaxPairs];

		/// <summary>
		/// Allocates the native filter.
		/// </summary>
		public static C4PIDeconvFilterWrapper* Create()
		{
			return (C4PIDeconvFilterWrapper*)CUnmanagedFilter.Create(sizeof(C4PIDeconvFilterWrapper));
		}

		/// <summary>
		/// Adds side lobes at +offset and -offset slices with the given relative height; offset 0 adds to the main lobe.
		/// </summary>
		public static void AddFilterPair(C4PIDeconvFilterWrapper* pFilter, int offset, double factor)
		{
			if (pFilter->m_PairCount >= MaxPairs)
				throw new InvalidOperationException("No more than " + MaxPairs + " filter pairs.");
			pFilter->m_Offsets[pFilter->m_PairCount] = Math.Abs(offset);
			pFilter->m_Factors[pFilter->m_PairCount] = factor;
			pFilter->m_PairCount++;
		}

		/// <summary>
		/// Removes all filter pairs.
		/// </summary>
		public static void Reset(C4PIDeconvFilterWrapper* pFilter)
		{
			pFilter->m_PairCount = 0;
		}

		/// <summary>
		/// Solves image = object convolved with the lobe profile along z by Jacobi iterations and writes the object to dst.
		/// </summary>
		/// <returns>False if the filter was stopped.</returns>
		public static bool Apply(C4PIDeconvFilterWrapper* pFilter, CImageBlock src, CImageBlock dst, int iterations)
		{
			double centre = 1.0;
			for (int k = 0; k < pFilter->m_PairCount; ++k)
				if (pFilter->m_Offsets[k] == 0)
					centre += pFilter->m_Factors[k];
			double[] image = src.Read();
			double[] estimate = (double[])image.Clone();
			int plane = src.SizeX * src.SizeY;
			for (int i = 0; i < iterations; ++i)
			{
				double[] next = new double[image.Length];
				for (int j = 0; j < image.Length; ++j)
				{
					int z = j / plane;
					double lobes = 0.0;
					for (int k = 0; k < pFilter->m_PairCount; ++k)
					{
						int d = pFilter->m_Offsets[k];
						if (d == 0)
							continue;
						if (z - d >= 0)
							lobes += pFilter->m_Factors[k] * estimate[j - d * plane];
						if (z + d < src.SizeZ)
							lobes += pFilter->m_Factors[k] * estimate[j + d * plane];
					}
					next[j] = Math.Max(0.0, (image[j] - lobes) / centre);
				}
				estimate = next;
				if (!pFilter->m_Base.ReportProgress((i + 1.0) / iterations))
					return false;
			}
			dst.Write(estimate);
			return true;
		}
	}
}
