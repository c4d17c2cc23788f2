/*
 * Drives the dialogs for pausing a series scan from the server's acquisition state.
 * ButtonPause_Click posts a toggle command and, when the button is checked, records the request
 * time and starts a 250 ms timer. The observer on four acquisition entries then shows the pause
 * form once the pause is active and the resume-wait form when auto-resume starts, and it hides the
 * wait form and stops the timer when the scan state is 0. Timer ticks update the wait text, the
 * pause time and the remaining time, and they stop the timer once both forms are hidden and a
 * pause start has been recorded. A m_PauseStartTime of DateTime.MinValue marks a pause that was
 * requested but is not yet active.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using HWServerConnection;
using TaldeVel;
using VelmeTro.General;

namespace LASLife
{
	internal class InSeriesPause 
        {
		RALVONOPushButton m_ButtonPause;
		LASAF.Forms.FormPause m_FormPause = new LASAF.Forms.FormPause();
		/// <summary>
		/// Built by CreateWaitForm as a top-most, centred form without a control box; its single
		/// label, Controls[0], receives the texts set at 557 and 640.
		/// </summary>
		Form          m_FormWait = new Form();
		Timer         m_Timer = new Timer();
		SoftwarePatterns.IObserver		m_Observer;

		/// <summary>
		/// Set when auto-resume starts and cleared by the timer once the next point of time has
		/// passed.
		/// </summary>
		private 	bool	m_ResumeSeriesWaitFormVisible;
		private     DateTime m_PauseRequestTime;
		private		DateTime m_PauseStartTime;
		/// <summary>
		/// Tracks whether the four entries are currently registered; Register and Unregister act on
		/// the same four entries and flip this flag.
		/// </summary>
		private		bool    m_Registered = false;
		
		//--------------------------------------------------------------------------------------
		public InSeriesPause(RALVONOPushButton ButtonPause)
		{

			m_ButtonPause = ButtonPause;

			m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("InSeriesPause");
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);
			Register();
			
			m_Timer.Interval = 250;
			m_Timer.Tick += new EventHandler(Timer_Tick);
			m_FormPause.ContinueButtonClicked += new LASAF.Forms.FormPause.SimpleDelegate(FormPause_ContinueButtonClicked);
            CreateWaitForm();
		}

		public void Register()
		{
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseLiveIsRunning);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseAutoResumeRunning);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
			m_Registered = true;
		}

		public void Unregister()
		{
			m_Observer.UnRegister(ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive);
			m_Observer.UnRegister(ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseLiveIsRunning);
			m_Observer.UnRegister(ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseAutoResumeRunning);
			m_Observer.UnRegister(ServerStateNode_Root.Instance.Acquire.ScanState);
			m_Registered = false;
		}


		public bool Registered {get {return m_Registered;}}

		//--------------------------------------------------------------------------------------
		public void Dispose()
		{
		}

		//--------------------------------------------------------------------------------------
		private void CreateWaitForm()
		{
			m_FormWait.ControlBox = false;
			m_FormWait.FormBorderStyle = FormBorderStyle.FixedSingle;
			m_FormWait.TopMost = true;	
			m_FormWait.Height = 150;
			m_FormWait.StartPosition = FormStartPosition.CenterScreen;
			LMSLabel label = new LMSLabel();
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Font = FontHelper.GetUniversB67Font(10.0f, FontStyle.Bold);
			label.Dock = System.Windows.Forms.DockStyle.Fill;
			m_FormWait.Controls.Add(label);
		}

		//--------------------------------------------------------------------------------------
		void Timer_Tick(object sender, EventArgs e)
		{
			// Covers the wait for the server to enter the pause: the pause is not active and no
			// start time has been recorded since the request.
			if(!HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive.Value && m_PauseStartTime == DateTime.MinValue)
			{
				// Pause has been called...not yet active: process scheduled
				TimeSpan sinceRequest = DateTime.Now.Subtract(m_PauseRequestTime);
				if (sinceRequest.Milliseconds > 500) 
				{
					m_FormWait.Controls[0].Text = "Completing acquisition of current image...";
					m_FormWait.Visible = true;
				}
			}

			if (m_FormPause != null && m_FormPause.Visible)
			{
				// SERIES PAUSE PROCESS ACTIVE ========================
				bool bHidden = false;
				if (!m_FormPause.PauseEnabled)
				{
					TimeSpan sincePauseStart = DateTime.Now.Subtract(m_PauseStartTime);
					if (sincePauseStart.Seconds > 3)
					{
						// This one vanishes forcedly now...
						m_FormPause.Visible = false;
						bHidden = true;
					}
				}
				// Shows the elapsed pause time as hh:mm:ss: Substring(0, 8) of "00:01:05.1234567"
				// gives "00:01:05".
				if (!bHidden)
					m_FormPause.DisplayTimeIntervals("Pause Time: " + DateTime.Now.Subtract(m_PauseStartTime).ToString().Substring(0, 8), RemainingTimeLabel());
			}

			if (m_ResumeSeriesWaitFormVisible) 
			{
                SetResumeSeriesWaitText();
				// A negative remaining time means the next point of time has passed, so the
				// resume-wait form is closed and its flag is cleared.
				if (RemainingTime().Ticks < 0) 
				{
					m_FormWait.Visible = false;
					m_ResumeSeriesWaitFormVisible = false;
				}
			}


			// While a pause is requested but not yet active, m_PauseStartTime is MinValue, so the
			// timer keeps running even when both forms are hidden.
			if (
				(m_FormPause != null && !m_FormPause.Visible)
				&& (!m_FormWait.Visible)
				&& (m_PauseStartTime   > DateTime.MinValue)
				)
			{
				// SERIES Pause inactive so kill timer
				m_Timer.Stop();
			} // m_FormPause.Visible

		}

        /// <summary>
        /// called by the ExperimentModuleController, when the pause Button is configured
        /// </summary>
		public void ButtonPause_Click()
        {
            Command_ToggleInSeriesPause cmd = new Command_ToggleInSeriesPause();
            cmd.PostDo();
            // A checked button means a pause was requested; its state is read after the toggle
            // command has been posted.
            if (m_ButtonPause.Checked)
			{
				// SERIES PAUSE REQUESTED !
				m_PauseStartTime = DateTime.MinValue;
				m_PauseRequestTime = DateTime.Now;
				
				m_Timer.Start();
			}
			else
			{
				// SERIES CONTINUE REQUESTED !
				if (m_PauseStartTime == DateTime.MinValue)
				{
					// SERIES CONTINUE REQUESTED EARLY (LOOKS LIKE !)
					m_Timer.Stop();
				}
				
				// Continuing always hides the wait form; the timer is stopped above only if the
				// pause never became active, and otherwise the tick stops it once the pause form
				// is gone.
				m_FormWait.Visible = false;
			}
		}

		//--------------------------------------------------------------------------------------
		public void StopSeriesScan()
		{
			m_FormWait.Visible = false;
		}

		//--------------------------------------------------------------------------------------
		private void SetResumeSeriesWaitText()
        {
            m_FormWait.Controls[0].Text = "Preparing continuation of series scan...\r\n" + RemainingTimeLabel();
        }

		//--------------------------------------------------------------------------------------
		private TimeSpan    RemainingTime()
        {		
			// NextPointOfTime is read as a Windows file time, which DateTime.FromFileTime converts
			// to local time before the current time is subtracted.
			long fileTime = (long)HWServerConnection.ServerStateNode_Root.Instance.Acquire.NextPointOfTime.Value;
            DateTime nextPointOfTime = DateTime.FromFileTime(fileTime);
            return nextPointOfTime.Subtract(DateTime.Now);			
        }

		//--------------------------------------------------------------------------------------
		private string      RemainingTimeLabel()
        {
            TimeSpan TS = RemainingTime();
            // A negative TimeSpan string starts with '-', so one more character is kept: -2.5 s
            // gives "-00:00:02.5000000", which is cut to "-00:00:02".
            return "Remaining Time: " + TS.ToString().Substring(0, ((TS.Ticks < 0) ? 9 : 8));
        }

		//--------------------------------------------------------------------------------------
		// On pause continue
        private void FormPause_ContinueButtonClicked()
        {
			((CheckBox)m_ButtonPause).Checked = false;
			// Unchecking the button first makes ButtonPause_Click take its continue branch.
			ButtonPause_Click();
		}

		//--------------------------------------------------------------------------------------
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive)
				&& (m_FormPause != null))
			{
				if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive.Value)
				{
					// Pause activated...
					m_FormWait.Visible = false;
					// Recording the pause start time here ends the waiting case in Timer_Tick and
					// allows the timer to stop later.
					m_PauseStartTime = DateTime.Now;
					
					m_FormPause.PauseEnabled = true;
					// m_IgnoreEvents is true only while Visible is being set and is reset straight
					// afterwards.
					m_FormPause.m_IgnoreEvents = true;
					m_FormPause.Visible = true;
					m_FormPause.m_IgnoreEvents = false;					
				}
				else
				{
					// When the pause ends with InScanPauseResumeMode 0, the form closes at once;
					// otherwise it stays open with PauseEnabled false, and Timer_Tick takes over
					// hiding it.
					if ((int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanPauseResumeMode.Value == 0)
					{
						m_FormPause.Visible = false;
					}
					else
					{
						m_FormPause.PauseEnabled = false;
					}
				}
			}
			if (
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseAutoResumeRunning)
				&& HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseAutoResumeRunning.Value
				)
			{
				// ... pause has been auto-resumed -> display "resume-wait-form"
				SetResumeSeriesWaitText();
				m_FormWait.Visible = true;
				m_ResumeSeriesWaitFormVisible = true;
			}

			// A ScanState of 0 stops the timer and hides the wait form on every notification,
			// whichever entry changed.
			if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value == 0)
			{
				m_Timer.Stop();
				m_FormWait.Visible = false;
			}
		}

	}
}
