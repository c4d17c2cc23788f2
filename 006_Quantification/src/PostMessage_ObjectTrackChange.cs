/*
 * Runs a background loop while the ObjectTrackChange message handler has subscribers. About every
 * 50 ms the loop posts that message, then waits up to 10 s for OnEventFired to report that it was
 * handled, and traces a timeout otherwise. GetHandler starts the single static loop on first use,
 * and SwitchTimerOff stops it. Without subscribers the loop polls every 150 ms.
 */
using System;
using System.Threading;
using System.Diagnostics;
using SoftwarePatterns;

namespace Quantification
{
	public class PostMessage_ObjectTrackChange : IPostMessage, IPostMessageFireControl
	{
		private static ObjectTrackChange s_Timer;

		public static PostMessageEvent GetHandler() 
		{
			if (s_Timer == null) 
			{
				s_Timer = new ObjectTrackChange();
			}
			
			return MessageDecoupler.GetHandler(typeof(PostMessage_ObjectTrackChange)); 
		}

		public static void SwitchTimerOff()
		{
			if (s_Timer != null) 
			{
				s_Timer.Dispose();
			}

			s_Timer = null;
		}

		public void Fire()
		{
			MessageDecoupler.PostMessage(this);
		}

		public void OnEventFired() 
		{
			if (s_Timer != null) 
			{
				s_Timer.OnMessageFired();
			}	
		}
	}
	
	public class ObjectTrackChange: System.IDisposable {
		private bool m_bShutdown;
        private Thread m_Thread;
        private System.Threading.ManualResetEvent m_Event = new System.Threading.ManualResetEvent(false);
		private PostMessage_ObjectTrackChange Message = new PostMessage_ObjectTrackChange();

		public ObjectTrackChange() {
            m_Thread = new Thread(new ThreadStart(ThreadProc));
            m_Thread.Start();
		}

		~ObjectTrackChange() {
            try
            {
                Dispose(false);
            }
            catch {
            }
        }
		
		public void OnMessageFired() 
		{
			m_Event.Set();
		}

		private void ThreadProc()
		{
			PostMessageEvent PingEvent = MessageDecoupler.GetHandler(typeof(PostMessage_ObjectTrackChange));
					
			while (!m_bShutdown) 
			{
				// The event is reset before posting, so a signal left over from an earlier round
				// cannot end the next wait early.
				m_Event.Reset();

				Thread.Sleep(50);

				if (PingEvent.HasEventSubscribers())
				{
					Message.Fire();

					// Time out after 10s
					if (!m_bShutdown && !m_Event.WaitOne(10000, false))
					{
						DebugSystem.Trace("OTC Calculation Fire Timeout!");
					}
				}
				else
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
		/// Only explicit disposal stops the thread: the flag ends the loop, Set releases a pending
		/// wait, and Join blocks until ThreadProc returns. The finalizer path does nothing.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if(disposing)
			{
				// Try to signal shutdown to WatchDog thread
				this.m_bShutdown = true;


				// Unblock task waiting
				m_Event.Set();


				m_Thread.Join();
			}
		}		
	}
} 
