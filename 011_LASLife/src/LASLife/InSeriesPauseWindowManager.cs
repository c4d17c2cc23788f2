/*
 * Mirrors the scan-pause state held in the ScanPause node of CurrentScanButtonsSubjectNode onto a
 * pause dialog and a wait window. The constructor subscribes an observer to seven of the node's
 * entries. Every update copies the wait text, both visibilities, PauseEnabled and the formatted
 * pause and remaining times into the forms. No timer is kept here, so the shown times change only
 * when the node notifies. The Continue button hands the toggle back to the node.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HWServerConnection;
using VelmeTro.GUI;
using VelmeTro.General;
using GUISubject.Interfaces;
using GUISubject.SubjectNodes;


namespace LASLife
{
    class InSeriesPauseWindowManager : IDisposable
    {
        private LASAF.Forms.FormPause m_FormPause = new LASAF.Forms.FormPause();
        private Form m_FormWait = new Form();
        private SoftwarePatterns.IObserver m_Observer;

        public InSeriesPauseWindowManager()
        {
            m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("InSeriesPause");
            m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
            Register();
            m_FormPause.ContinueButtonClicked += new LASAF.Forms.FormPause.SimpleDelegate(FormPause_ContinueButtonClicked);
            CreateWaitForm();
        }

        private void FormPause_ContinueButtonClicked()
        {
            // The node owns the pause state; the dialog changes only through the next observer
            // update.
            CurrentScanButtonsSubjectNode.Instance.ScanPause.OnToggelPause();
        }


        public void Register()
        {
            IScanPauseNode node = CurrentScanButtonsSubjectNode.Instance.ScanPause;

            m_Observer.Register(node.AutoResume);
            m_Observer.Register(node.PauseEnabled);
            m_Observer.Register(node.PauseStartTime);
            m_Observer.Register(node.RemainingTime);
            m_Observer.Register(node.ShowPauseDialog);
            m_Observer.Register(node.ShowWaitDialog);
            m_Observer.Register(node.WaitText);
        }


        private void CreateWaitForm()
        {
            m_FormWait.ControlBox = false;
            m_FormWait.FormBorderStyle = FormBorderStyle.FixedSingle;
            m_FormWait.TopMost = true;
            m_FormWait.Height = 150;
            m_FormWait.StartPosition = FormStartPosition.CenterScreen;

            LMSLabel label = new LMSLabel();
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            label.Font = FontHelper.GetUniversB67Font(10, FontStyle.Bold);
            label.Dock = DockStyle.Fill;
            m_FormWait.Controls.Add(label);
        }

        private string RemainingTimeLabel()
        {
            var node = CurrentScanButtonsSubjectNode.Instance.ScanPause;

            TimeSpan timespan = node.RemainingTime.Value;
            return "Remaining Time: " + timespan.ToString().Substring(0, timespan.Ticks < 0 ? 9 : 8);
        }

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            var node = CurrentScanButtonsSubjectNode.Instance.ScanPause;

            // Controls[0] is the label added by CreateWaitForm.
            m_FormWait.Controls[0].Text = node.WaitText.Value;

            // Visible is assigned only when it differs, with m_IgnoreEvents raised just around the
            // change.
            if (m_FormPause.Visible != node.ShowPauseDialog.Value)
            {
                m_FormPause.m_IgnoreEvents = true;
                m_FormPause.Visible = node.ShowPauseDialog.Value;
                m_FormPause.m_IgnoreEvents = false;
            }

            if (m_FormWait.Visible != node.ShowWaitDialog.Value)
            {
                m_FormWait.Visible = node.ShowWaitDialog.Value;
            }

            m_FormPause.PauseEnabled = node.PauseEnabled.Value;
            // The elapsed time is cut to eight characters, so 00:03:12.4567890 shows as 00:03:12.
            m_FormPause.DisplayTimeIntervals("Pause Time: " + DateTime.Now.Subtract(node.PauseStartTime.Value).ToString().Substring(0, 8), RemainingTimeLabel());

        }



        /// <summary>
        /// Each member is disposed and then set to null, so a second call skips all of them.
        /// </summary>
        public void Dispose()
        {

            if (m_FormWait != null)
                m_FormWait.Dispose();
            m_FormWait = null;

            if (m_FormPause != null)
                m_FormPause.Dispose();
            m_FormPause = null;

            if (m_Observer != null)
                m_Observer.Dispose();
            m_Observer = null;
        }



    }

}
