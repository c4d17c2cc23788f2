using System;
using RALVONODataContainer;

namespace TaldeVel
{
  /// <summary>
  /// A lock on an element's memory; it holds until disposed.
  /// </summary>
  public partial class MemoryLock : IDisposable
  {
    /// <summary>
    /// Ends the lock once.
    /// </summary>
    protected virtual void Dispose(bool bDisposing)
    {
      unsafe
      {
        if (!m_bDisposed)
          CDCMemoryLock.Release(DMMemoryLockHelper.GetDCMemoryLock(m_pMemoryLockRef));
      }
      m_bDisposed = true;
    }

    ~MemoryLock()
    {
      Dispose(false);
    }
  }
}
