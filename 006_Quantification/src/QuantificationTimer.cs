/*
 * Runs a background thread that repeatedly posts PostMessage_QuantificationTimer while its handler
 * has subscribers. After each post the thread waits for an acknowledgement through OnMessageFired
 * before starting the next round.
 */
using System;
using System.Threading;

using SoftwarePatterns;

namespace Quantification
{
    //
    //Timer
    //
    public class QuantificationTimer : IDisposable
    {
        private bool m_bShutdown = false;
        private Thread m_Thread = null;

        private ManualResetEvent m_Event = new ManualResetEvent(false);
        PostMessage_QuantificationTimer Message = new PostMessage_QuantificationTimer();

        public QuantificationTimer()
        {
            m_Thread = new Thread(new ThreadStart(this.ThreadProc));
            m_Thread.Start();
        }

        ~QuantificationTimer()
        {
            try
            {
                Dispose(false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Releases the thread from its wait, so the next post follows after about 50 ms instead of
        /// after the 10 s timeout.
        /// </summary>
        public void OnMessageFired()
        {
            m_Event.Set();
        }

        private void ThreadProc()
        {
            PostMessageEvent TimerEvent = MessageDecoupler.GetHandler(typeof(PostMessage_QuantificationTimer));

            while (!m_bShutdown)
            {
                // Reset before posting so that an acknowledgement from the previous round cannot
                // satisfy this round's wait.
                m_Event.Reset();
                Thread.Sleep(50);

                if (TimerEvent.HasEventSubscribers())
                {
                    Message.Fire();
                    // The shutdown check avoids a wait of up to 10 s once Dispose has been
                    // requested. A timeout is only traced, and the loop continues.
                    if (!m_bShutdown && !m_Event.WaitOne(10000, false))
                    {
                        DebugSystem.Trace("SP Calculation Fire Timeout!");
                    }
                }
                else // Nothing to do!
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalization does nothing here; only an explicit Dispose stops the thread. Dispose must
        /// not be called from the timer thread itself, because Join would then wait on its own
        /// thread.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_bShutdown = true;
                m_Event.Set();
                m_Thread.Join();
            }
        }
    }
}
