/*
 * Holds the lock reference given to its constructor; Dispose and pj both suppress finalization and
 * call Dispose(bool), passing true and false respectively.
 */
using System;
using System.Drawing.Imaging;

namespace TaldeVel
{
    public partial class MemoryLock
    {
        CPPDCMemoryLockRef m_pMemoryLockRef;
        bool               m_bDisposed;

        public MemoryLock(CPPDCMemoryLockRef pMemoryLockRef)
        {
            m_pMemoryLockRef = pMemoryLockRef;
        }

        public void Dispose()
        {
            Dispose(true);
            // Runs after Dispose(true), so finalization is suppressed only if that call returns
            // without throwing.
            GC.SuppressFinalize(this);
        }


        public void pj() {
            System.GC.SuppressFinalize(this);
            Dispose(false);
        }

    }
}
