/*
 * Tracks a requested scan state against the server's reported scan state and publishes both
 * through two subject entries, SendChange and WantedScanState. SetNewWantedState raises SendChange
 * and starts a 10 second timer. Update is the reset path: it clears SendChange, copies the current
 * state into WantedScanState and stops the timer. Update runs on construction, on each change of
 * the registered ScanState or AcquisitionFinishedCounter, on a timer tick, and on the message that
 * SendStopped posts.
 */
using System;
using SoftwarePatterns;
using BRABETIX;
using System.Windows.Forms;

namespace HWServerConnection
{
	/// <summary>
	/// Verify the Scan-State
	/// </summary>
	public partial class ScanStateChecker : SubjectNode
	{
		// Initiate check
		public ITSubjectEntryReadOnly<bool> SendChange;
		public ITSubjectEntryReadOnly<int> WantedScanState;
		ITSubjectEntry<bool> WritableSendChange;
		ITSubjectEntry<int> WritableWantedScanState;

		static ScanStateChecker m_Instance = null;
		Timer m_Timer = new Timer();
		public ScanStateChecker() : base("ScanStateChecker")
		{
			// Initiate check
			SendChange = WritableSendChange = m_Subject.CreateEntry<bool>("SendChange", false);
			WantedScanState = WritableWantedScanState = m_Subject.CreateEntry<int>("WantedScanState", 0);

			// 10000 ms: if no ScanState or counter update arrives within 10 s after a request, the
			// tick resets the request through Update.
			m_Timer.Interval = 10000;
			m_Timer.Tick += new EventHandler(m_Timer_Tick);

			// listen to updates
			m_Validator = SubjectManager.CreateValidator("ScanStateChecker");
			m_Validator.UpdateEvent += new ObserverUpdateHandler(m_Validator_UpdateEvent);
			m_Validator.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
			m_Validator.Register(ServerStateNode_Root.Instance.Acquire.AcquisitionFinishedCounter);


			TPostMessage<PostMessage_SyncToMainThread>.GetHandler().Event += new PostMessageChangeHandler(ScanStateChecker_Event);
			Update();
		}

		void ScanStateChecker_Event(object source, PostMessageArgs e)
		{
			Update();
		}

		// framwork validator interface (asynchronous messages)
		IValidator m_Validator;
		void m_Validator_UpdateEvent(object source, EventArgs e)
		{
			// action is independente from the changes
			Update();
		}

		

		void m_Timer_Tick(object sender, EventArgs e)
		{
			Update();
		}

		void Update()
		{
			WritableSendChange.Value = false;
			EScanState CurrentScanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
			WritableWantedScanState.Value = (int)CurrentScanState;
			SubjectManager.Update();
			m_Timer.Stop();

		}

		public void SendStopped()
		{
			m_bStopped = true;
			PostMessage_SyncToMainThread msg = new PostMessage_SyncToMainThread();
			msg.Fire();
		}
		public static ScanStateChecker Instance 
		{
			get
			{
				// Built on first access; the constructor already calls Update, so the entries
				// start out mirroring the current scan state.
				if(m_Instance == null)
				{
					m_Instance = new ScanStateChecker();
				}
				return m_Instance;
			}
		}

		internal void SetNewWantedState(int WantedScanState)
		{
			EScanState CurrentScanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
			// Example: with current state 1, a request for 1 returns and leaves SendChange,
			// WantedScanState and the timer untouched; a request for 2 sets SendChange true and
			// WantedScanState 2, and starts the timer until the next Update.
			if((int)CurrentScanState == WantedScanState)
			{
				// already the new state => no action required
				return;
			}
			WritableSendChange.Value = true;
			WritableWantedScanState.Value = WantedScanState;
			SubjectManager.Update();
			m_Timer.Start();

		}

		#region Framework Messages

		private class PostMessage_SyncToMainThread : TPostMessage<PostMessage_SyncToMainThread> {}
		#endregion
	}

}
