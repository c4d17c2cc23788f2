/*
 * Event data that says which kind of scan is about to start: live, single or series. The mode is
 * fixed in the constructor and can only be read afterwards.
 */
using System;

namespace LASLife.Modules
{
    /// <summary>
    /// Summary description for BeforScanStartEventArgs.
    /// </summary>
    public class BeforScanStartEventArgs : EventArgs
    {
        public enum EScanStartMode
        {
            Live,
            Single,
            Series
        }

        public BeforScanStartEventArgs(EScanStartMode Mode)
        {
            m_ScanStartMode = Mode;
        }

        private EScanStartMode m_ScanStartMode;
        public EScanStartMode ScanStartMode { get { return m_ScanStartMode; } }

    }
}
