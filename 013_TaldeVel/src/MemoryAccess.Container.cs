using System;
using RALVONODataContainer;

namespace TaldeVel
{
  /// <summary>
  /// Access to a range of an element's memory; the pointer stays valid until the access is
  /// disposed.
  /// </summary>
  public partial class MemoryAccess : IDisposable
  {
    /// <summary>
    /// Returns the first byte of the accessed range.
    /// </summary>
    public unsafe void* GetMemoryPtr()
    {
      return DMMemoryAccessHelper.GetDCMemoryAccess(m_pMemoryAccessRef)->GetMemoryPtr();
    }

    /// <summary>
    /// Returns the size of the accessed range in bytes.
    /// </summary>
    public unsafe UInt64 GetSize()
    {
      return DMMemoryAccessHelper.GetDCMemoryAccess(m_pMemoryAccessRef)->GetSize();
    }

    /// <summary>
    /// Ends the access once.
    /// </summary>
    protected virtual void Dispose(bool bDisposing)
    {
      unsafe
      {
        if (!m_bDisposed)
          CDCMemoryAccess.Release(DMMemoryAccessHelper.GetDCMemoryAccess(m_pMemoryAccessRef));
      }
      m_bDisposed = true;
    }

    ~MemoryAccess()
    {
      Dispose(false);
    }
  }
}
