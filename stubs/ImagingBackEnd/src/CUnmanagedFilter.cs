// Stand-in for the native filter base of the imaging back end (UnmanagedImageProcessing
// CUnmanagedFilter): the stop flag and the progress that a running native filter reports through
// a callback to its managed front end.
namespace UnmanagedImageProcessing
{
	using System;
	using System.Runtime.InteropServices;
	using ProgressInformation;

	/// <summary>
	/// Native filter state. Lives in unmanaged memory, so managed filters hold it by pointer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CUnmanagedFilter
	{
		private int		m_bStopExecution;
		private double	m_Progress;
		private double	m_ProgressStart;
		private double	m_ProgressSpan;
		private IntPtr	m_hProgressCallback;

		/// <summary>
		/// Allocates a native filter of the given size (a wrapper struct starting with a CUnmanagedFilter).
		/// </summary>
		public static CUnmanagedFilter* Create(int size)
		{
			CUnmanagedFilter* pFilter = (CUnmanagedFilter*)Marshal.AllocHGlobal(size);
			byte* p = (byte*)pFilter;
			for (int i = 0; i < size; ++i)
				p[i] = 0;
			pFilter->m_ProgressSpan = 1.0;
			return pFilter;
		}

		/// <summary>
		/// Allocates a plain native filter.
		/// </summary>
		public static CUnmanagedFilter* Create()
		{
			return Create(sizeof(CUnmanagedFilter));
		}

		/// <summary>
		/// Frees a native filter made by Create.
		/// </summary>
		public static void Delete(CUnmanagedFilter* pFilter)
		{
			if (pFilter == null)
				return;
			pFilter->SetProgressCallback(null);
			Marshal.FreeHGlobal((IntPtr)pFilter);
		}

		/// <summary>
		/// Sets or clears the termination flag; a running operation stops at its next step.
		/// </summary>
		public void SetStopExecution(bool bStop)
		{
			m_bStopExecution = bStop ? 1 : 0;
		}

		/// <summary>
		/// True once termination was requested.
		/// </summary>
		public bool GetStopExecution()
		{
			return m_bStopExecution != 0;
		}

		/// <summary>
		/// Progress of the running job in the range 0...1.
		/// </summary>
		public double GetProgress()
		{
			return m_Progress;
		}

		/// <summary>
		/// Sets the routine that is called whenever the progress changes (null removes it).
		/// </summary>
		public void SetProgressCallback(ProgressCallback pCallback)
		{
			if (m_hProgressCallback != IntPtr.Zero)
				GCHandle.FromIntPtr(m_hProgressCallback).Free();
			m_hProgressCallback = (pCallback == null) ? IntPtr.Zero : GCHandle.ToIntPtr(GCHandle.Alloc(pCallback));
		}

		/// <summary>
		/// Maps the progress 0...1 of the next operation onto start...start+span of the whole job.
		/// </summary>
		public void SetProgressRange(double start, double span)
		{
			m_ProgressStart = start;
			m_ProgressSpan = span;
		}

		/// <summary>
		/// Reports the progress of the current operation and tells whether it may go on.
		/// </summary>
		/// <returns>False once termination was requested.</returns>
		public bool ReportProgress(double progress)
		{
			m_Progress = m_ProgressStart + m_ProgressSpan * progress;
			if (m_hProgressCallback != IntPtr.Zero)
				((ProgressCallback)GCHandle.FromIntPtr(m_hProgressCallback).Target)();
			return m_bStopExecution == 0;
		}
	}
}

namespace ProgressInformation
{
	/// <summary>
	/// Routine the native side calls when its progress changed.
	/// </summary>
	public delegate void ProgressCallback();
}

/// <summary>
/// Progress record of the native deconvolution library's callbacks.
/// </summary>
public struct aqiStructProgressInfo
{
}
