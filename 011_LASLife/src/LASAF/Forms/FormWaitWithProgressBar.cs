/*
 * Shows a centred, always-on-top wait window with a message and a cancellable progress bar, both
 * driven from shared GUI subject entries. An observer on Progress and ProgressStatusAppendMsg
 * updates the bar and appends status text to the message given to Show, but only while the form is
 * visible. The cancel button hides the form and sets IsMergeImagesCanceled. With no control box,
 * the window is moved by dragging its client area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using SoftwarePatterns;

namespace LASAF.Forms
{
    public class FormWaitWithProgressBar : Form
    {
        #region Variables

        private IObserver m_Observer = null;  
        private LMSLabel _Label = new LMSLabel();
        /// <summary>
        /// Base message saved by Show; each status message is appended to this, not to the label's
        /// current text.
        /// </summary>
        private string _LabelText = "";
        private RALVONOProgressBar ProgressBar = new RALVONOProgressBar();
        /// <summary>
        /// Grab point in client coordinates and window location, both captured at MouseDown; every
        /// drag step is measured from them.
        /// </summary>
        private Point m_ptLastMousePos;
        private Point m_ptLastWinPos;
		private Cursor m_StdCursor = Cursors.Default;
        #endregion

        #region Constructor
        
        public FormWaitWithProgressBar()
        {
            m_Observer = SubjectManager.CreateObserver("FormWaitWithProgressBar");
            m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.Progress);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.ProgressStatusAppendMsg);

            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            TopMost = true;
            Height = 150;
            Width = 500; 
            StartPosition = FormStartPosition.CenterScreen;
            MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWaitWithProgressBar_MouseDown);
            MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWaitWithProgressBar_MouseMove);
            MouseLeave += new System.EventHandler(this.FormWaitWithProgressBar_MouseLeave);
            MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormWaitWithProgressBar_MouseUp);

            _Label.TextAlign = ContentAlignment.MiddleCenter;
            _Label.Font = VelmeTro.General.FontHelper.GetUniversB67Font(10f, FontStyle.Bold);
            // With Width 500 and Height 150 the label is 484 by 75 at (8,8), so its bottom is 83
            // and the bar starts at y 84 with height (150 - 84) / 2 = 33.
            _Label.Size = new Size(Width - 16, Height / 2);
            _Label.Location = new Point(8, 8);

            ProgressBar.CancelButton = true;
            ProgressBar.Label = false;
            ProgressBar.Location = new Point(8, _Label.Bottom + 1);
            ProgressBar.Size = new Size(Width - 16, (Height - ProgressBar.Top)/2);
            ProgressBar.Maximum = 100;
            ProgressBar.Minimum = 0;
            ProgressBar.Value = 5;
            ProgressBar.Visible = true;
            ProgressBar.EventCancelProgress +=new EventHandler(ProgressBar_EventCancelProgress);
            Controls.Add(_Label);
            Controls.Add(ProgressBar);
        }
        #endregion

		#region Cursor
		private void __ResetCursor()
		{
			if (Cursor != m_StdCursor) 
			{
				Cursor = m_StdCursor;
			}
		}

		#endregion
        #region Event routines

        private void ProgressBar_EventCancelProgress(object sender, EventArgs e)
        {
            // Hides rather than closes, so the same instance can be shown again, then raises the
            // shared IsMergeImagesCanceled flag.
            this.Hide();
            GUISubject.GUISubjectNode.Instance.IsMergeImagesCanceled.Set(true);
        }


        #region Windows based events
        private void FormWaitWithProgressBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            __ResetCursor();
        }

        private void FormWaitWithProgressBar_MouseLeave(object sender, System.EventArgs e)
        {
            __ResetCursor();
        }

        private void FormWaitWithProgressBar_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left) 
            {
                Point ptCurrMousePos = e.Location;
                // The window follows the cursor, so e.Location returns to the grab point after
                // each move: grabbed at (10,10) and moved to (15,12), the window shifts by (5,2)
                // and the cursor is again at (10,10).
                m_ptLastWinPos.Offset(ptCurrMousePos.X - m_ptLastMousePos.X, ptCurrMousePos.Y - m_ptLastMousePos.Y);
                this.Location = m_ptLastWinPos;
            }
        }

        private void FormWaitWithProgressBar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_ptLastMousePos = e.Location;
            m_ptLastWinPos = this.Location;
            this.Cursor = System.Windows.Forms.Cursors.SizeAll;
        }

        #endregion
        #endregion

        #region Public stuff
        public override Color BackColor
        {
            get { return VelmeTro.General.LMSColor.GrayWhite; }
        }


        public override Color ForeColor
        {
            get { return VelmeTro.General.LMSColor.TextColor; }
        }


        public override System.Drawing.Font Font
        {
            get { return GUIRender.GetFont(base.Font); }
        }

        protected override void Dispose(bool disposing)
        {
            // Releasing the observer stops update callbacks into a disposed form; nulling it keeps
            // a second Dispose call from repeating this.
            if (null != m_Observer)
            {
                m_Observer.Dispose();
                m_Observer = null;
            }
            base.Dispose(disposing);
        }


        public void Show(string Text)
        {
            _LabelText = Text;
            _Label.Text =_LabelText;
            // Resets the bar from its constructor value of 5, so each showing starts empty.
            ProgressBar.Value = 0;
            base.Show();
        }
        #endregion

        #region Observer
        public void OnUpdateObserver(object source, EventArgs e)
        {
            if (Visible && m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.Progress))
            {
                // Processes queued window messages, such as paints and the cancel click, before
                // the new value is drawn.
                Application.DoEvents();
                // Progress is scaled by 100 and truncated: 0.457 gives 45, while 0.995 gives 99
                // and 1.0 gives 100. Both of those are held at 99 below, so the bar never reaches
                // its maximum of 100.
                ProgressBar.Value = (int)(100.0 * GUISubject.GUISubjectNode.Instance.Progress.Value);
                if (ProgressBar.Value >= 99)
                {
                    ProgressBar.Value = 99;
                }
                ProgressBar.Refresh();
            }
            if (Visible && m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.ProgressStatusAppendMsg))
            {
                Application.DoEvents();
                // Built from the saved base text each time, so successive status messages replace
                // one another instead of accumulating.
                _Label.Text = _LabelText + GUISubject.GUISubjectNode.Instance.ProgressStatusAppendMsg.Value;
                _Label.Refresh();
            }
        }
        #endregion

    }
}
