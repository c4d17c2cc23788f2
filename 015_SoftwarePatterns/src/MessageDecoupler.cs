/*
 * Collects message objects from callers and later delivers them on the thread that owns a hidden
 * control, where each one goes to a PostMessageEvent chosen by its runtime type. PostMessage adds
 * the message to a shared list under a lock. If no delivery is pending yet, it either queues a
 * BeginInvoke to WndProc at once or leaves the batch for the 200 ms DoEvents timer. ProcessMsg
 * then swaps out the list and fires the handlers. A one-second watchdog timer forces delivery when
 * a pending batch is not picked up, and SendMessage skips the queue entirely and fires handlers on
 * the caller's thread.
 */
namespace SoftwarePatterns
{
	#region using

	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	#endregion

	#region internal class MessageDecouplerWnd

	// We need an hidden window to post our messages
	internal sealed class MessageDecouplerWnd : Control
	{
		#region delegates

		private delegate bool PostMessageInvokeCallback(IntPtr hWnd,
		                                                int msg,
		                                                int wParam,
		                                                int lParam);

		/// <summary>
		/// Receives the two message parameters; MessageDecoupler passes its private WndProc as this
		/// callback.
		/// </summary>
		public delegate void PostMessageCallback(IntPtr wParam, IntPtr lParam);

		#endregion

		#region Interop

		[DllImport("kernel32", EntryPoint = "GetLastError")]
		public static extern int GetLastError();

		[DllImport("user32.dll", EntryPoint = "PostMessage",
			CharSet = CharSet.Auto)]
		public static extern bool PostMessage(IntPtr hWnd,
		                                      int msg,
		                                      int wParam,
		                                      int lParam);

		#endregion

		/// <summary>
		/// 0x401 is WM_USER + 1, a message number reserved for application use.
		/// </summary>
		private const int WM_MyPostMessage = 0x401;
		private readonly PostMessageCallback m_PostMessageCallback;
		private readonly IntPtr m_DummyHandle; // we need it in the destructor

		#region ctor et al

		public MessageDecouplerWnd(PostMessageCallback Callback)
		{
			this.m_PostMessageCallback = Callback;
			// CreateControl followed by reading Handle forces the native window to exist on the
			// constructing thread; BeginInvoke needs a created handle and runs its calls on that
			// thread.
			CreateControl();
			this.m_DummyHandle = Handle;
		}

		#endregion

		#region overrides

		protected override void WndProc(ref Message msg)
		{
			int msgID = msg.Msg;
			// Only the 0x401 message goes to the callback; base.WndProc still handles every
			// message, including the ones that carry BeginInvoke calls.
			if (msgID == WM_MyPostMessage
			 && this.m_PostMessageCallback != null)
			{
				this.m_PostMessageCallback(msg.WParam, msg.LParam);
			}
			base.WndProc(ref msg);
		}

		#endregion

		#region own methods

		public bool PostMessage(int wParam, int lParam)
		{
			// BeginInvoke queues the call on this window's thread as a posted message does; user32
			// does not exist under Mono.
			BeginInvoke(this.m_PostMessageCallback, (IntPtr)wParam, (IntPtr)lParam);
			return true;
		}

		#endregion
	}

	#endregion

	#region IPostMessage

	/// <summary>
	/// GetHandler looks up the event by the type argument, while Fire leads to dispatch on the
	/// runtime type of this, so subscribers see the message only when the two match, as when a
	/// class passes itself as Type.
	/// </summary>
	public class TPostMessage<Type> : IPostMessage
		where Type : IPostMessage
	{
		public static PostMessageEvent GetHandler()
		{
			return MessageDecoupler.GetHandler(typeof (Type));
		}

		public void Fire()
		{
			MessageDecoupler.PostMessage(this);
		}
	}

	// Is send by the MessageDecoupler
	public class PostMessageArgs : EventArgs
	{
		public IPostMessage Information;

		public PostMessageArgs(IPostMessage TheInformation)
		{
			this.Information = TheInformation;
		}
	}

	public class PostMessageEvent
	{
		public event PostMessageChangeHandler Event;

		public void Fire(MessageDecoupler MD, PostMessageArgs Args)
		{
			// Subscribers run in order on the current thread; with none attached the call does
			// nothing.
			if (Event != null)
				Event(MD, Args);
		}

		public bool HasEventSubscribers()
		{
			return Event != null;
		}
	}

	#endregion

	public sealed class MessageDecoupler
	{
		#region singleton

		private static MessageDecoupler s_Instance;

		public static MessageDecoupler Instance
		{
			get
			{
				// Created on first access; the constructor builds the hidden window and timers on
				// the accessing thread, which then becomes the delivery thread.
				if (s_Instance == null)
					s_Instance = new MessageDecoupler();
				return s_Instance;
			}
		}
		#endregion

		#region public methods

		public delegate void SimpleDelegate();

		private delegate void SubjectUpdateDelegate<T>(ISubjectEntry se, T value);

		public void InvokeSimpleDelegate(SimpleDelegate sd)
		{
			// Queues sd to run later on the hidden window's thread without waiting for it.
			this.m_MessageDecouplerWnd.BeginInvoke(sd);
		}

		public void UpdateSubjectManagerDecoupled<T>(ISubjectEntry se, T value)
		{
			// Queues se.Set(value) followed by SubjectManager.Update on the window's thread, so
			// the caller returns before either runs.
			var updateDelegate = new SubjectUpdateDelegate<T>(DecoupledSubjectManagerUpdate<T>);
			this.m_MessageDecouplerWnd.BeginInvoke(updateDelegate, se, value);
		}

		private void DecoupledSubjectManagerUpdate<T>(ISubjectEntry se, T value)
		{
			se.Set(value);
			SubjectManager.Update();
		}
		#endregion

		#region static methods

		public static PostMessageEvent GetHandler(Type MessageType)
		{
			// Returns the same PostMessageEvent for every call with the same Type and creates it
			// on first request, so subscribers can attach before any message of that type is
			// posted.
			return Instance.PrivateGetHandler(MessageType);
		}

		public static void PostMessage(IPostMessage Info)
		{
			Instance.PrivatePostMessage(Info);
		}

		public static void SendMessage(IPostMessage Info)
		{
			// Dispatches at once on the caller's thread, bypassing the queue, the window and both
			// timers.
			Instance.PrivateSendMessage(Info);
		}
		#endregion
		
		private const int WM_MyPostMessage = 0x401;

		#region member variables

		/// <summary>
		/// Pending messages in posting order; ProcessMsg replaces this list rather than clearing
		/// it.
		/// </summary>
		private ArrayList m_MessageTable = new ArrayList();
		private readonly Hashtable m_EventTypeTable = new Hashtable();
		private int m_MessageCount;
		/// <summary>
		/// True from the moment a delivery is requested until ProcessMsg takes the batch, so
		/// further posts in between join the batch instead of requesting another delivery.
		/// </summary>
		private bool m_bMessagePosted;
		/// <summary>
		/// True while ProcessMsg runs; WndProc then only logs, and the watchdog does not force
		/// delivery.
		/// </summary>
		private bool m_bCallTest;
		private int m_nTimerCounter;
		private bool m_bDoEvents;
		private Timer m_Timer = new Timer();
		private readonly HiResTimer m_DoEventsElapsedTime = new HiResTimer();
		private Timer m_DoEventsTimer = new Timer();
		private MessageDecouplerWnd m_MessageDecouplerWnd;

		#endregion

		#region ctor

		private MessageDecoupler()
		{
			//No locking needed; will be run during application start
			RenewMessageDecoupler();
		}

		public void RenewMessageDecoupler()
		{
			lock (this)
			{
				// Replaces both timers and the window, so the new handle and the timer ticks
				// belong to the thread calling this; messages already in m_MessageTable are kept.
				if (this.m_Timer != null)
					this.m_Timer.Dispose();
				this.m_Timer = new Timer();

				if (this.m_DoEventsTimer != null)
					this.m_DoEventsTimer.Dispose();
				this.m_DoEventsTimer = new Timer();

				if (this.m_MessageDecouplerWnd != null)
					this.m_MessageDecouplerWnd.Dispose();
				this.m_MessageDecouplerWnd = new MessageDecouplerWnd(WndProc);

				this.m_Timer.Tick += m_Timer_Tick;
				this.m_Timer.Interval = 1000;
				this.m_Timer.Start();

				this.m_DoEventsTimer.Tick += m_DoEventsTimer_Tick;
				this.m_DoEventsTimer.Interval = 200;
				this.m_DoEventsTimer.Start();
				// Starts the elapsed-time reading that PrivatePostMessage compares with 0.4; each
				// DoEvents tick restarts it.
				this.m_DoEventsElapsedTime.Start();

				var Tracer = new DebugTracer();
				Tracer.Write("MessageDecoupler created");
				Tracer.Trace();
			}
		}

		#endregion

		private void m_Timer_Tick(object sender, EventArgs e)
		{
			// No locking neccessesary
			if (this.m_bMessagePosted && !this.m_bCallTest)
			{
				// We had posted a message at least 1 second ago, but i was not called 
				if (this.m_nTimerCounter > 0)
				{
					// Example: if a post is pending at one tick, the counter goes from 0 to 1; if
					// it is still pending at the next tick, the batch is delivered here, one to
					// two seconds after posting. Stopping the timer keeps it from ticking again
					// during delivery.
					this.m_Timer.Stop();
					// Ok, we bite the bullet and repair the messageing
					Trace.WriteLine("Repaired Messaging!");
					ProcessMsg(0);
					this.m_Timer.Start();
					this.m_nTimerCounter = 0;
				}
				else
					// We wait for the next round, maybe we'll be luck
					this.m_nTimerCounter++;
			}
			else
				this.m_nTimerCounter = 0;
		}

		#region Message Routing

		private PostMessageEvent PrivateGetHandler(Type MessageType)
		{
			PostMessageEvent handler = null;
			lock (this)
			{
				// Keyed by exact Type, so a subclass message does not reach handlers registered
				// for its base type.
				if (this.m_EventTypeTable.Contains(MessageType))
				{
					handler = (PostMessageEvent) this.m_EventTypeTable[MessageType];
				}
				else
				{
					handler = new PostMessageEvent();
					this.m_EventTypeTable.Add(MessageType, handler);
				}
			}
			return handler;
		}

		private void PrivatePostMessage(IPostMessage Info)
		{
			lock (this)
			{
				// Sometimes under high load the window is destroyed
				// This can go unnoticed for several minutes, so 
				// we check the handle and recreate it, if neccessary
				bool NewHandle = false;
				// A disposed window, or one whose handle does not exist, is replaced by a new
				// window on the current thread. Clearing m_bMessagePosted makes this call post to
				// the new window instead of waiting on a delivery queued to the old one.
				if (!this.m_MessageDecouplerWnd.IsDisposed)
					NewHandle = this.m_MessageDecouplerWnd.IsHandleCreated;
				if (!NewHandle)
				{
					this.m_bMessagePosted = false;
					this.m_MessageDecouplerWnd =
						new MessageDecouplerWnd(WndProc);

					// Output to logfile
					DebugTracer Tracer = new DebugTracer();
					Tracer.Write("Recreate Message Decoupler Window");
					Tracer.Trace();
				}

				// The message is added even when no new delivery is requested; it rides along with
				// the pending one.
				this.m_MessageTable.Add(Info);

				if (!this.m_bMessagePosted)
				{
					this.m_bMessagePosted = true;
					// ID increases once per delivery request and travels as lParam.
					int ID = this.m_MessageCount++;

					// The Timerticks do not occur as close as needed
					// to get good performance
					// The 0x401 Postmessage should be fast, but if it is to
					// fast (occur very often), it's worse than the timer
					if (this.m_DoEventsElapsedTime.CurrentTime() < 0.4)
					{
						// Very fast
						if (!this.m_MessageDecouplerWnd.PostMessage(0, ID))
						{
							// Output to logfile
							DebugTracer Tracer = new DebugTracer();
							int LastError = MessageDecouplerWnd.GetLastError();
							Tracer.Write(
								"Post Message dos not work!!!! Last Error: {0}",
								LastError);
							Tracer.Trace();
						}
					}
					else
					{
						// Defers this batch to m_DoEventsTimer_Tick.
						this.m_bDoEvents = true;
					}
				}
			}
		}

		private void PrivateSendMessage(IPostMessage Info)
		{
			var Args = new PostMessageArgs(Info);
			PostMessageEvent handler = GetHandler(Info.GetType());
			handler.Fire(this, Args);
			// IPostMessageFireControl messages are told after all handlers for their type have
			// run.
			if (Info is IPostMessageFireControl)
				((IPostMessageFireControl) Info).OnEventFired();
		}

		#endregion

		#region public methods

		private void WndProc(IntPtr wParam, IntPtr lParam)
		{
			if (this.m_bCallTest)
			{
				//Output to logfile
				DebugTracer Tracer = new DebugTracer();
				Tracer.Write("Call Test (WP)!");
				Tracer.Trace();
			}
			else
			{
				// A delivery that arrives while ProcessMsg is active is only logged; its messages
				// stay queued for the watchdog or a later delivery.
				ProcessMsg((int) lParam);
			}
		}

		private void ProcessMsg(int ID)
		{
			try
			{
				this.m_bCallTest = true;

				ArrayList messages = null;
				lock (this)
				{
					// Swapping the list under the lock lets handlers post during dispatch: their
					// messages go into the fresh list and request a new delivery instead of
					// changing the list being iterated.
					messages = this.m_MessageTable;
					this.m_MessageTable = new ArrayList();
					this.m_bMessagePosted = false;
				}

				foreach (IPostMessage Info in messages)
				{
					// Each message has its own try, so one failing handler does not stop delivery
					// of the rest of the batch.
					try
					{
						var Args = new PostMessageArgs(Info);
						PostMessageEvent handler = GetHandler(Info.GetType());
						handler.Fire(this, Args);

						// IPostMessageFireControl is used if there are 
						// recursive calls in the messaging
						if (Info is IPostMessageFireControl)
							((IPostMessageFireControl) Info).OnEventFired();
					}
					catch (Exception ex)
					{
						// Output to logfile
						var ItemTracer = new DebugTracer();
						ItemTracer.Write(ex);
						ItemTracer.Trace();
					}
				}
				this.m_bCallTest = false;
			}
			catch (Exception e)
			{
				// Output to logfile
				this.m_bCallTest = false;
				var Tracer = new DebugTracer();
				Tracer.Write(e);
				Tracer.Trace();
			}
		}
		#endregion

		private void m_DoEventsTimer_Tick(object sender, EventArgs e)
		{
			// Restarting here makes the elapsed reading measure the time since the last tick.
			m_DoEventsElapsedTime.Start();
			if (m_bDoEvents)
			{
				m_bDoEvents = false;
				ProcessMsg(0);
			}
		}
	}
}
