/*
 * Shows the dialogs around a pause inside a series scan. It is driven by a 250 ms timer and by
 * observer updates from the server's acquisition state. A click on the pause button posts a toggle
 * command and starts the timer, which raises a wait window while the pause is still pending. Once
 * the server reports the pause active, OnUpdateObserver records the start time and shows the pause
 * dialog, which the timer then refreshes with elapsed and remaining time. An auto-resume report
 * turns the wait window into a countdown to NextPointOfTime, and an idle scan state stops the
 * timer and hides the wait window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HWServerConnection;
using VelmeTro.GUI;
using VelmeTro.General;

namespace LASLife
{
    class InSeriesPauseOld
    {
        private RALVONOPushButton m_ButtonPause;
        private LASAF.Forms.FormPause m_FormPause = new LASAF.Forms.FormPause();
        private Form m_FormWait = new Form();
        private Timer m_Timer = new Timer();
        private SoftwarePatterns.IObserver m_Observer;
        /// <summary>
        /// Set when auto-resume begins; tells Timer_Tick to keep updating the countdown text and to
        /// hide the wait window once the resume time has passed.
        /// </summary>
        private bool m_ResumeSeriesWaitFormVisible;
        /// <summary>
        /// Time of the last click that checked the pause button; the pending-wait check in
        /// Timer_Tick measures from it.
        /// </summary>
        private DateTime m_PauseRequestTime;
        /// <summary>
        /// Stays DateTime.MinValue from a pause request until the server confirms the pause, so it
        /// marks a request that is pending but not yet started.
        /// </summary>
        private DateTime m_PauseStartTime;
        private bool m_Registered;

        public InSeriesPauseOld(RALVONOPushButton ButtonPause)
        {
            m_ButtonPause = ButtonPause;
            m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("InSeriesPause");
            m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
            Register();
            m_Timer.Interval = 250;
            m_Timer.Tick += Timer_Tick;
            m_FormPause.ContinueButtonClicked += new LASAF.Forms.FormPause.SimpleDelegate(FormPause_ContinueButtonClicked);
            // The wait form's only label is later addressed as Controls[0], so the form must be
            // built before any tick or wait-text update touches it.
            CreateWaitForm();
        }

        public void Register()
        {
            // OnUpdateObserver reads IsInSeriesPauseActive, IsInSeriesPauseAutoResumeRunning and
            // ScanState, while IsInSeriesPauseLiveIsRunning only triggers an update.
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

        public bool Registered
        {
            get { return m_Registered; }
        }

        public void Dispose()
        {
        }

        private void CreateWaitForm()
        {
            m_FormWait.ControlBox = false;
            m_FormWait.FormBorderStyle = FormBorderStyle.FixedSingle;
            m_FormWait.TopMost = true;
            m_FormWait.Height = 150;
            m_FormWait.StartPosition = FormStartPosition.CenterScreen;

            // This label is the form's single control, which is why other methods reach it as
            // Controls[0].
            LMSLabel label = new LMSLabel();
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            label.Font = FontHelper.GetUniversB67Font(10, FontStyle.Bold);
            label.Dock = DockStyle.Fill;
            m_FormWait.Controls.Add(label);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // A pause has been requested but the server has not confirmed it yet, so the wait
            // window explains that the current image is still being acquired.
            if (ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive.Value == false &&
                m_PauseStartTime == DateTime.MinValue)
            {
                DateTime PausePending = DateTime.Now;
                TimeSpan span = PausePending.Subtract(m_PauseRequestTime);
                if (span.Milliseconds > 500)
                {
                    m_FormWait.Controls[0].Text = "Completing acquisition of current image...";
                    m_FormWait.Visible = true;
                }
            }

            if (m_FormPause != null && m_FormPause.Visible)
            {
                bool pauseOver = false;
                // When the server ends the pause outside manual-resume mode, PauseEnabled is false
                // and the dialog stays up a few more seconds before hiding.
                if (m_FormPause.PauseEnabled == false)
                {
                    DateTime PauseEnded = DateTime.Now;
                    TimeSpan span = PauseEnded.Subtract(m_PauseStartTime);
                    pauseOver = span.Seconds > 3;
                }

                if (pauseOver)
                    m_FormPause.Visible = false;
                else
                    m_FormPause.DisplayTimeIntervals("Pause Time: " + DateTime.Now.Subtract(m_PauseStartTime).ToString().Substring(0, 8), RemainingTimeLabel());
            }

            if(m_ResumeSeriesWaitFormVisible)
            {
                SetResumeSeriesWaitText();
                // A negative remaining time means NextPointOfTime has passed, so the countdown
                // ends.
                if (RemainingTime().Ticks < 0)
                {
                    m_FormWait.Visible = false;
                    m_ResumeSeriesWaitFormVisible = false;
                }
            }

            // The timer stops only after a pause has actually started and both windows are hidden;
            // while a pause is still pending it keeps running.
            if (m_FormPause != null && m_FormPause.Visible == false && m_FormWait.Visible == false && m_PauseStartTime > DateTime.MinValue)
                m_Timer.Stop();
        }

        public void ButtonPause_Click()
        {
            var cmd = new Command_ToggleInSeriesPause();
            // The command toggles the pause on the server; the button's Checked state then decides
            // whether local tracking starts or ends.
            cmd.PostDo();

            if (m_ButtonPause.Checked)
            {
                // Resetting the start time to MinValue marks the pause as pending for Timer_Tick.
                m_PauseStartTime = DateTime.MinValue;
                m_PauseRequestTime = DateTime.Now;
                m_Timer.Start();
            }
            else
            {
                // Stopping only when no pause has started leaves the timer running, so an open
                // pause dialog keeps being refreshed.
                if (m_PauseStartTime == DateTime.MinValue)
                    m_Timer.Stop();
                m_FormWait.Visible = false;
            }
        }

        public void StopSeriesScan()
        {
            m_FormWait.Visible = false;
        }

        private void SetResumeSeriesWaitText()
        {
            m_FormWait.Controls[0].Text = "Preparing continuation of series scan...\r\n" + RemainingTimeLabel();
        }
        
        private TimeSpan RemainingTime()
        {
            // NextPointOfTime is read as a Windows file time and converted to local time; the
            // difference from now turns negative once that point has passed.
            return DateTime.FromFileTime((long)ServerStateNode_Root.Instance.Acquire.NextPointOfTime.Value).Subtract(DateTime.Now);
        }

        private string RemainingTimeLabel()
        {
            TimeSpan timespan = RemainingTime();
            // A negative span prints with a leading minus, so one more character is kept:
            // -00:00:02.5 becomes -00:00:02.
            return "Remaining Time: " + timespan.ToString().Substring(0, timespan.Ticks < 0 ? 9 : 8);
        }

        private void FormPause_ContinueButtonClicked()
        {
            // Unchecking first makes ButtonPause_Click take its resume branch after posting the
            // toggle.
            m_ButtonPause.Checked = false;
            ButtonPause_Click();
        }

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive) && m_FormPause != null)
            {
                if (ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive.Value == true)
                {
                    m_FormWait.Visible = false;
                    m_PauseStartTime = DateTime.Now;
                    m_FormPause.PauseEnabled = true;

                    // m_IgnoreEvents is raised only for the duration of the Visible change.
                    m_FormPause.m_IgnoreEvents = true;
                    m_FormPause.Visible = true;
                    m_FormPause.m_IgnoreEvents = false;
                }
                else
                {
                    // In manual-resume mode the dialog closes at once; otherwise PauseEnabled
                    // false lets Timer_Tick hide it a few seconds later.
                    if (ServerStateNode_Root.Instance.Acquire.InScanPauseResumeMode.Value == (ushort) BRABETIX.EInScanPauseResumeMode.eInScanPauseModeResumeManualResume)
                        m_FormPause.Visible = false;
                    else 
                    {
                        m_FormPause.PauseEnabled = false;
                    }
                }
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseAutoResumeRunning) && ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseAutoResumeRunning.Value == true)
            {
                SetResumeSeriesWaitText();
                m_FormWait.Visible = true;
                m_ResumeSeriesWaitFormVisible = true;
            }

            // This check runs on every update, not only on change, so an idle scan always stops
            // the timer and hides the wait window.
            if (ServerStateNode_Root.Instance.Acquire.ScanState.Value == (ushort) BRABETIX.EScanState.eScanIdle)
            {
                m_Timer.Stop();
                m_FormWait.Visible = false;
            }
        }
    }
}
