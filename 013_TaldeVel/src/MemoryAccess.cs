/*
 * Wraps a CPPDCMemoryAccessRef handle; Dispose and pc both suppress finalization and call
 * Dispose(bool), passing true and false respectively.
 */
using System;

namespace TaldeVel
{
	public partial class MemoryAccess
	{
		private CPPDCMemoryAccessRef m_pMemoryAccessRef;

		private bool m_bDisposed;

		public MemoryAccess(CPPDCMemoryAccessRef pMemoryAccessRef)
		{
			m_pMemoryAccessRef = pMemoryAccessRef;
			m_bDisposed = false;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public void pc()
		{
			GC.SuppressFinalize(this);
			Dispose(false);
		}
	}
}
