/*
 * Holds one bool flag and reports each write of it, and its own disposal, to the owner's callback
 * given at construction.
 */
using System;

namespace SoftwarePatterns
{
    public class OperationRequiredClient : IDisposable
    {
        #region Constructor
        public OperationRequiredClient(bool bRequired, UpdateFkt Fkt)
        {
            m_StaticCount++;
            // The static counter starts at 1 and is incremented first, so the first client gets ID
            // 2.
            m_TheID = m_StaticCount;
            this.m_bRequired = false;
            this.m_UpdateFkt = Fkt;
        }
        #endregion

        private static ulong m_StaticCount = 1;

        public enum EUpdateReason
        {
            eNone = 0x00,
            eDelete = 0x01,
            eChange = 0x02,
        }
        public delegate void UpdateFkt(OperationRequiredClient client, EUpdateReason Reason);


        bool m_bRequired;
        public bool Required
        {
            get
            {
                return this.m_bRequired;
            }
            // Reports on every write, even when the value is unchanged.
            set
            {
                //Wert verändert
                this.m_bRequired = value;

                //mitteilen
                if (m_UpdateFkt != null)
                {
                    m_UpdateFkt(this, EUpdateReason.eChange);
                }
            }
        }

        UpdateFkt m_UpdateFkt;

        ulong m_TheID;

        #region IDisposable Member

        public void Dispose()
        {
            if (m_UpdateFkt != null)
            {
                m_UpdateFkt(this, EUpdateReason.eDelete);
            }
            // Clearing the callback makes later Dispose calls and flag writes report nothing.
            m_UpdateFkt = null;
        }

        #endregion
    }
}
