// Stand-in for the global functions and data of the native imaging back end
// (UnmanagedImageProcessing Module1): C heap allocation, the PSF plane buffer and the parameter
// setter of the acceptor photobleaching calculation.
namespace UnmanagedImageProcessing
{
	using System;
	using System.Runtime.InteropServices;
	using LCSImagingWrapper;

	/// <summary>
	/// Global functions and data of the native back end.
	/// </summary>
	public static unsafe class Module1
	{
		/// <summary>
		/// Plane buffer of 16 bit samples filled by the PSF generator.
		/// </summary>
		public static ushort* sdata;

		/// <summary>
		/// Allocates size bytes of unmanaged memory.
		/// </summary>
		public static void* malloc(uint size)
		{
			return (void*)Marshal.AllocHGlobal((IntPtr)size);
		}

		/// <summary>
		/// Frees memory from malloc.
		/// </summary>
		public static void free(void* p)
		{
			Marshal.FreeHGlobal((IntPtr)p);
		}

		/// <summary>
		/// Sets threshold, smoothing switch and smoothing mask size of an acceptor photobleaching calculation.
		/// </summary>
		public static void wv(CFRET_AB_CalcWrapper* pCalc, double threshold, bool bFilter, int filterMaskSize)
		{
			pCalc->m_Threshold = threshold;
			pCalc->m_bFilter = bFilter ? 1 : 0;
			pCalc->m_FilterMaskSize = filterMaskSize;
		}
	}
}
