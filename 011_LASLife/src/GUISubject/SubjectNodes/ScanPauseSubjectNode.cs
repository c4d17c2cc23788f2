using System;
using System.Windows.Forms;
using SoftwarePatterns;
using HWServerConnection;
using GUISubject.Interfaces;

namespace GUISubject.SubjectNodes
{
	/// <summary>
	/// The pause within a running series. Follows the pause state of the server and, while a pause
	/// is pending, shown or being resumed, a 250 ms timer, and tells the dialogs what to show.
	/// </summary>
	internal sealed class ScanPauseSubjectNode : SubjectNode, IScanPauseNode
	{
		#region Fields

		private ITSubjectEntry<bool> m_AutoResume;
		private ITSubjectEntry<bool> m_PauseEnabled;
		private ITSubjectEntry<DateTime> m_PauseStartTime;
		private ITSubjectEntry<TimeSpan> m_RemainingTime;
		private ITSubjectEntry<bool> m_ShowPauseDialog;
		private ITSubjectEntry<bool> m_ShowWaitDialog;
		private ITSubjectEntry<string> m_WaitText;

		private IObserver m_Observer;
		private Timer m_Timer = new Timer();
		private DateTime m_PauseRequestTime = DateTime.MinValue;
		// true from the pause request until the server reports the pause active
		private bool m_bPauseRequested = false;
		// true while the wait dialog counts down to the resumed series
		private bool m_bResumeWait = false;

		#endregion Fields

		public ScanPauseSubjectNode() : base("ScanPause")
		{
			m_AutoResume = m_Subject.CreateEntry<bool>("AutoResume", false);
			m_PauseEnabled = m_Subject.CreateEntry<bool>("PauseEnabled", false);
			m_PauseStartTime = m_Subject.CreateEntry<DateTime>("PauseStartTime", DateTime.Now);
			m_RemainingTime = m_Subject.CreateEntry<TimeSpan>("RemainingTime", TimeSpan.Zero);
			m_ShowPauseDialog = m_Subject.CreateEntry<bool>("ShowPauseDialog", false);
			m_ShowWaitDialog = m_Subject.CreateEntry<bool>("ShowWaitDialog", false);
			m_WaitText = m_Subject.CreateEntry<string>("WaitText", "");

			m_Timer.Interval = 250;
			m_Timer.Tick += new EventHandler(Timer_Tick);

			m_Observer = SubjectManager.CreateObserver("ScanPause");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseAutoResumeRunning);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
		}

		#region IScanPauseNode

		public ITSubjectEntryReadOnly<bool> AutoResume { get { return m_AutoResume; } }
		public ITSubjectEntryReadOnly<bool> PauseEnabled { get { return m_PauseEnabled; } }
		public ITSubjectEntryReadOnly<DateTime> PauseStartTime { get { return m_PauseStartTime; } }
		public ITSubjectEntryReadOnly<TimeSpan> RemainingTime { get { return m_RemainingTime; } }
		public ITSubjectEntryReadOnly<bool> ShowPauseDialog { get { return m_ShowPauseDialog; } }
		public ITSubjectEntryReadOnly<bool> ShowWaitDialog { get { return m_ShowWaitDialog; } }
		public ITSubjectEntryReadOnly<string> WaitText { get { return m_WaitText; } }

		/// <summary>
		/// Sends the toggle to the server. Outside an active pause this is a pause request: the
		/// timer shows the wait dialog if the server needs longer than half a second to finish the
		/// current image. During a pause it is the continuation.
		/// </summary>
		public void OnToggelPause()
		{
			Command_ToggleInSeriesPause cmd = new Command_ToggleInSeriesPause();
			cmd.PostDo();
			if (!ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive.Value && !m_bPauseRequested)
			{
				m_bPauseRequested = true;
				m_PauseRequestTime = DateTime.Now;
				m_Timer.Start();
			}
			else
			{
				m_bPauseRequested = false;
				m_ShowWaitDialog.Set(false);
				m_ShowPauseDialog.Set(false);
			}
			SubjectManager.Update();
		}

		#endregion IScanPauseNode

		#region Private Methods

		/// <summary>
		/// Time until the next time point of the series (a Windows file time from the server).
		/// </summary>
		private static TimeSpan CalculateRemainingTime()
		{
			long t = (long)ServerStateNode_Root.Instance.Acquire.NextPointOfTime.Value;
			return DateTime.FromFileTime(t).Subtract(DateTime.Now);
		}

		private static string RemainingTimeLabel(TimeSpan Remaining)
		{
			// A negative span has a leading '-', so one more character keeps "-hh:mm:ss".
			return "Remaining Time: " + Remaining.ToString().Substring(0, (Remaining.Ticks < 0) ? 9 : 8);
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			TimeSpan remaining = CalculateRemainingTime();
			m_RemainingTime.Set(remaining);

			// pause requested, not yet active: the server completes the current image
			if (m_bPauseRequested && !ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive.Value)
			{
				if (DateTime.Now.Subtract(m_PauseRequestTime).TotalMilliseconds > 500)
				{
					m_WaitText.Set("Completing acquisition of current image...");
					m_ShowWaitDialog.Set(true);
				}
			}

			// a pause that can no longer be continued closes 3 s after its start
			if (m_ShowPauseDialog.Value && !m_PauseEnabled.Value
				&& DateTime.Now.Subtract(m_PauseStartTime.Value).TotalSeconds > 3)
			{
				m_ShowPauseDialog.Set(false);
			}

			if (m_bResumeWait)
			{
				m_WaitText.Set("Preparing continuation of series scan...\r\n" + RemainingTimeLabel(remaining));
				// once the next time point has passed, the series runs again
				if (remaining.Ticks < 0)
				{
					m_ShowWaitDialog.Set(false);
					m_bResumeWait = false;
				}
			}

			if (!m_ShowPauseDialog.Value && !m_ShowWaitDialog.Value && !m_bPauseRequested)
			{
				m_Timer.Stop();
			}
			SubjectManager.Update();
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			ServerStateNode_Acquire acquire = ServerStateNode_Root.Instance.Acquire;
			m_AutoResume.Set(acquire.IsInSeriesPauseAutoResumeRunning.Value);

			if (m_Observer.HasEntryChanged(acquire.IsInSeriesPauseActive))
			{
				if (acquire.IsInSeriesPauseActive.Value)
				{
					// the pause is active
					m_bPauseRequested = false;
					m_ShowWaitDialog.Set(false);
					m_PauseStartTime.Set(DateTime.Now);
					m_RemainingTime.Set(CalculateRemainingTime());
					m_PauseEnabled.Set(true);
					m_ShowPauseDialog.Set(true);
					m_Timer.Start();
				}
				else if (acquire.InScanPauseResumeMode.Value == 0)
				{
					m_ShowPauseDialog.Set(false);
				}
				else
				{
					// resumed by the server: the dialog stays a moment, without continue button
					m_PauseEnabled.Set(false);
				}
			}

			if (m_Observer.HasEntryChanged(acquire.IsInSeriesPauseAutoResumeRunning)
				&& acquire.IsInSeriesPauseAutoResumeRunning.Value)
			{
				TimeSpan remaining = CalculateRemainingTime();
				m_RemainingTime.Set(remaining);
				m_WaitText.Set("Preparing continuation of series scan...\r\n" + RemainingTimeLabel(remaining));
				m_ShowWaitDialog.Set(true);
				m_bResumeWait = true;
				m_Timer.Start();
			}

			// a stopped scan ends every pause
			if (acquire.ScanState.Value == 0)
			{
				m_Timer.Stop();
				m_bPauseRequested = false;
				m_bResumeWait = false;
				m_ShowWaitDialog.Set(false);
			}
		}

		#endregion Private Methods
	}
}
