/*
 * Shows a centred shutdown window that cannot be closed by the user, and keeps one instance in a
 * static field through CreateInstance and DeleteInstance. When the window is shown, OnShown runs
 * remote-care tests on the UI thread for non-free licences on two system types. It keeps the
 * window up for at least two seconds and then closes it. Progress text goes from LineOut to
 * TextOut, which stores each line and forces a synchronous repaint. OnPaint clears a fixed
 * rectangle and draws the newest three stored lines in it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.General;
using VelmeTro.InternetUpdate;
using System.Threading;
using System.Diagnostics;

namespace LASLife.Forms
{
    /// <summary>
    /// Summary description for FormShutDown.
    /// </summary>
    public class FormShutDown : LMSForm
    {
        private LMSLabel ralvonoLabelCopyright;
        private LMSLabel ralvonoLabelShutDownMsg;
        private System.Windows.Forms.PictureBox pictureBoxAlrinor;
        private VelmeTro.GUI.LMSLabel ralvonoLabelProductName;
        private VelmeTro.GUI.LMSLabel ralvonoLabelProductVersion;

        /// <summary>
        /// Holds every line written, in order; nothing is removed, and only the last three are
        /// painted.
        /// </summary>
        private System.Collections.ArrayList m_StringList;
        /// <summary>
        /// The area that OnPaint clears and writes progress text into; the constructor sets it from
        /// the label layout.
        /// </summary>
        private Rectangle m_rTextOut;
        private IntPtr m_DummyHandle = IntPtr.Zero;

        #region create

        /// <summary>
        /// Null until CreateInstance runs, and null again after DeleteInstance.
        /// </summary>
        public static FormShutDown m_Instance;
        public static FormShutDown Instance
        {
            get
            {
                return m_Instance;
            }
        }

        /// <summary>
        /// Create the shutdown form
        /// </summary>
        /// <returns>shutdown form</returns>
        public static FormShutDown CreateInstance()
        {

            // Repeated calls return the same form; a new one is built only after DeleteInstance
            // has cleared the field.
            if (m_Instance == null)
            {
                m_Instance = new FormShutDown();

            }
            return m_Instance;

        }

        /// <summary>
        /// Delete the shutdown form
        /// </summary>
        /// <returns>void</returns>
        public static void DeleteInstance()
        {

            if (m_Instance != null)
            {

                m_Instance.Dispose();
                m_Instance = null;
            }
        }
        #endregion


        int nminDisplayTimeinmsec = 2000;
        System.Diagnostics.Stopwatch m_stWatch = new Stopwatch();

        private delegate void RefreshControlDelegate(Control control);

        /// <summary>
        /// Only the getter is overridden, so the value assigned in InitializeComponent is ignored
        /// on reads. The colour follows GUIRender.NewStyle each time, and OnPaint clears the text
        /// area with it.
        /// </summary>
        public override System.Drawing.Color BackColor
        {
            get
            {
                if (GUIRender.NewStyle)
                    return LMSColor.GrayWhite;
                return LMSColor.White;


            }

        }
        private FormShutDown()
        {
            InitializeComponent();

            // Reading Handle creates the window handle now; InvokeRequired in RefreshControl
            // reports false for a control that has no handle yet.
            m_DummyHandle = this.Handle;

            // With these buttons hidden, the user cannot close, minimise or maximise the form
            // while shutdown work runs.
            this.CloseBtnBox.Hide();
            this.MinimizeBtnBox.Hide();
            this.MaximizeBtnBox.Hide();


            string strName = "Please wait, while shutting down";
            string strVersion = ResLibrary.ResObj.Instance.GetString("ID_PRODUCT");
            string strRegVersion = string.Empty;
            try
            {
                // An empty or null registered version falls back to the reformatted application
                // version. An exception from either call leaves the text empty.
                strRegVersion = UpdaterLink.FindRegisteredVersion("LAS AF");
                if ((strRegVersion == null) || (strRegVersion == ""))
                    strRegVersion = FormatVersion(Application.ProductVersion);
            }
            catch (System.Exception)
            {
            }

            this.ralvonoLabelShutDownMsg.Text = strName;
            this.ralvonoLabelProductName.Text = strVersion;
            this.ralvonoLabelProductVersion.Text = strRegVersion;

            // timing variables
            m_StringList = new System.Collections.ArrayList();
            int nXTextPos = this.ralvonoLabelShutDownMsg.Location.X;
            int nYTextPos = this.ralvonoLabelShutDownMsg.Location.Y + this.ralvonoLabelShutDownMsg.Size.Height;
            int nWidth = this.Size.Width - nXTextPos - 30;
            // With the designer layout, the top is 29 + 21 = 50 and the height is (99 + 16) − (29
            // + 21 − 10) = 75. The rectangle reaches down to the bottom of the product-name label
            // and stops 30 px short of the form's right edge.
            int nHeight = this.ralvonoLabelProductName.Location.Y + this.ralvonoLabelProductName.Size.Height -
                        (this.ralvonoLabelShutDownMsg.Location.Y + this.ralvonoLabelShutDownMsg.Size.Height - 10);
            m_rTextOut = new Rectangle(nXTextPos, nYTextPos, nWidth, nHeight);
        }

        /// <summary>
        /// Execute Remote Care Tests if available.
        /// Avoid to do nothing in LAS-AF, 'cause it is not a real microscope.
        /// </summary>
        private void ExecuteRemoteCare()
        {
            bool bFreeVersion = CommonDataStructures.License.LicenseHelper.IsFreeVersion;


            if (!bFreeVersion)
            {
                // Do remote tests
                BRABETIX.ESystemType se = (BRABETIX.ESystemType)(int)(uint)((SoftwarePatterns.ISubjectEntryReadOnly)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType).Get();
                if (se == BRABETIX.ESystemType.AF_CFM || se == BRABETIX.ESystemType.AF_TCS_CFM)
                {

                    AlrinorRemoteCare.CRemoteCare RemoteCare = AlrinorRemoteCare.CRemoteCare.Instance;
                    if (RemoteCare.CanDoPerformTests)
                    {
                        // The handler is attached only while DoTests runs, so each test that
                        // starts prints one line. Removing a new delegate with the same target and
                        // method detaches it again.
                        RemoteCare.OnTestStartedHandler += new AlrinorRemoteCare.CRemoteCare.TestStartedEventHandler(RemoteCareTests_OnTestStartedHandler);
                        LineOut(string.Format("Performing {0}...", AlrinorRemoteCare.CRemoteCare.Instance.sName));
                        RemoteCare.DoTests(BRABETIX.ERemoteCareEventType.eAutoStart, BRABETIX.ERemoteCareSchedulerPolicy.eRunSingleTest);
                        RemoteCare.OnTestStartedHandler -= new AlrinorRemoteCare.CRemoteCare.TestStartedEventHandler(RemoteCareTests_OnTestStartedHandler);
                    }
                }
            }
        }

        private void RemoteCareTests_OnTestStartedHandler(AlrinorRemoteCare.CRemoteCareTest RCTestStarted)
        {
            // This sentinel ID means the scheduler has nothing to run, and it prints a fixed
            // message instead of a test name.
            if (RCTestStarted.eTestID == AlrinorRemoteCare.CRemoteCareTest.ETestID.eNoMoreTestsScheduled)
                LineOut("No Test scheduled");
            else
                LineOut(string.Format("Test {0}...", RCTestStarted.ToString()));
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormShutDown));
            this.ralvonoLabelCopyright = new LMSLabel();
            this.pictureBoxAlrinor = new System.Windows.Forms.PictureBox();
            this.ralvonoLabelShutDownMsg = new LMSLabel();
            this.ralvonoLabelProductName = new LMSLabel();
            this.ralvonoLabelProductVersion = new LMSLabel();
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAlrinor)).BeginInit();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Enabled = false;
            this.MinimizeBtnBox.Location = new System.Drawing.Point(407, 5);
            this.MinimizeBtnBox.UseWaitCursor = true;
            this.MinimizeBtnBox.Visible = false;
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Enabled = false;
            this.MaximizeBtnBox.Location = new System.Drawing.Point(424, 5);
            this.MaximizeBtnBox.UseWaitCursor = true;
            this.MaximizeBtnBox.Visible = false;
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Cursor = Cursors.WaitCursor;
            this.CloseBtnBox.Enabled = false;
            this.CloseBtnBox.Location = new System.Drawing.Point(441, 5);
            this.CloseBtnBox.UseWaitCursor = true;
            this.CloseBtnBox.Visible = false;
            // 
            // ralvonoLabelCopyright
            // 
            this.ralvonoLabelCopyright.BackColor = System.Drawing.Color.Transparent;
            this.ralvonoLabelCopyright.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.ralvonoLabelCopyright.BorderVisible = false;
            this.ralvonoLabelCopyright.Font = new System.Drawing.Font("UniversCond", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ralvonoLabelCopyright.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.ralvonoLabelCopyright.RALVONOContextMenu = null;
            this.ralvonoLabelCopyright.Location = new System.Drawing.Point(12, 128);
            this.ralvonoLabelCopyright.Name = "ralvonoLabelCopyright";
            this.ralvonoLabelCopyright.Size = new System.Drawing.Size(438, 16);
            this.ralvonoLabelCopyright.TabIndex = 10;
            this.ralvonoLabelCopyright.Text = "Copyright 1997 - 2011 Example Imaging GmbH, Sample Street 1, D-00000 Sampletow" +
                "n";
            this.ralvonoLabelCopyright.UseWaitCursor = true;
            // 
            // pictureBoxAlrinor
            // 
            this.pictureBoxAlrinor.Image = ((System.Drawing.Image)(resources.GetObject("AlrinorImage")));
            this.pictureBoxAlrinor.Location = new System.Drawing.Point(12, 29);
            this.pictureBoxAlrinor.Name = "pictureBoxAlrinor";
            this.pictureBoxAlrinor.Size = new System.Drawing.Size(117, 77);
            this.pictureBoxAlrinor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxAlrinor.TabIndex = 12;
            this.pictureBoxAlrinor.TabStop = false;
            this.pictureBoxAlrinor.UseWaitCursor = true;
            // 
            // ralvonoLabelShutDownMsg
            // 
            this.ralvonoLabelShutDownMsg.BackColor = System.Drawing.Color.Transparent;
            this.ralvonoLabelShutDownMsg.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.ralvonoLabelShutDownMsg.BorderVisible = false;
            this.ralvonoLabelShutDownMsg.Font = new System.Drawing.Font("UniversCond", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ralvonoLabelShutDownMsg.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.ralvonoLabelShutDownMsg.RALVONOContextMenu = null;
            this.ralvonoLabelShutDownMsg.Location = new System.Drawing.Point(152, 29);
            this.ralvonoLabelShutDownMsg.Name = "ralvonoLabelShutDownMsg";
            this.ralvonoLabelShutDownMsg.Size = new System.Drawing.Size(218, 21);
            this.ralvonoLabelShutDownMsg.TabIndex = 13;
            this.ralvonoLabelShutDownMsg.Text = "Please wait, while shutting down";
            this.ralvonoLabelShutDownMsg.UseWaitCursor = true;
            // 
            // ralvonoLabelProductName
            // 
            this.ralvonoLabelProductName.BackColor = System.Drawing.Color.Transparent;
            this.ralvonoLabelProductName.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.ralvonoLabelProductName.BorderVisible = false;
            this.ralvonoLabelProductName.Font = new System.Drawing.Font("UniversCond", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ralvonoLabelProductName.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.ralvonoLabelProductName.RALVONOContextMenu = null;
            this.ralvonoLabelProductName.Location = new System.Drawing.Point(152, 99);
            this.ralvonoLabelProductName.Name = "ralvonoLabelProductName";
            this.ralvonoLabelProductName.Size = new System.Drawing.Size(44, 16);
            this.ralvonoLabelProductName.TabIndex = 13;
            this.ralvonoLabelProductName.Text = "LAS AF";
            this.ralvonoLabelProductName.UseWaitCursor = true;
            // 
            // ralvonoLabelProductVersion
            // 
            this.ralvonoLabelProductVersion.BackColor = System.Drawing.Color.Transparent;
            this.ralvonoLabelProductVersion.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.ralvonoLabelProductVersion.BorderVisible = false;
            this.ralvonoLabelProductVersion.Font = new System.Drawing.Font("UniversCond", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ralvonoLabelProductVersion.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.ralvonoLabelProductVersion.RALVONOContextMenu = null;
            this.ralvonoLabelProductVersion.Location = new System.Drawing.Point(191, 99);
            this.ralvonoLabelProductVersion.Name = "ralvonoLabelProductVersion";
            this.ralvonoLabelProductVersion.Size = new System.Drawing.Size(179, 16);
            this.ralvonoLabelProductVersion.TabIndex = 13;
            this.ralvonoLabelProductVersion.Text = "version - build";
            this.ralvonoLabelProductVersion.UseWaitCursor = true;
            // 
            // FormShutDown
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(462, 162);
            this.ControlBox = false;
            this.Controls.Add(this.ralvonoLabelProductVersion);
            this.Controls.Add(this.ralvonoLabelProductName);
            this.Controls.Add(this.ralvonoLabelShutDownMsg);
            this.Controls.Add(this.pictureBoxAlrinor);
            this.Controls.Add(this.ralvonoLabelCopyright);
            this.DrawCaptionLine = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormShutDown";
            this.Resizeable = false;
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Shadow = false;
            this.ShadowColor = System.Drawing.Color.Transparent;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.UseBackColor = true;
            this.UseWaitCursor = true;
            this.Controls.SetChildIndex(this.ralvonoLabelCopyright, 0);
            this.Controls.SetChildIndex(this.pictureBoxAlrinor, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            this.Controls.SetChildIndex(this.ralvonoLabelShutDownMsg, 0);
            this.Controls.SetChildIndex(this.ralvonoLabelProductName, 0);
            this.Controls.SetChildIndex(this.ralvonoLabelProductVersion, 0);
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAlrinor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void TextOut(string Text)
        {
            m_StringList.Add(Text);
            // Refresh repaints immediately; a plain Invalidate would not be processed while
            // OnShown holds the UI thread.
            this.Invalidate();
            this.RefreshControl(this);
        }

        private void LineOut(string Text)
        {
            // Each entry is drawn on its own row anyway; the trailing CRLF is part of the stored
            // text.
            TextOut(Text + "\r\n");
        }


        /// <summary>
        /// Returns the newest entry in s3 and older ones above it; missing slots stay empty. For
        /// example, [A, B] gives "", A, B, and five entries give items 2, 3 and 4.
        /// </summary>
        private void GetStrings(out string s1, out string s2, out string s3)
        {
            s1 = "";
            s2 = "";
            s3 = "";
            if (m_StringList != null)
            {
                if (m_StringList.Count == 1)
                {
                    s3 = (string)m_StringList[0];
                }
                if (m_StringList.Count == 2)
                {
                    s2 = (string)m_StringList[0];
                    s3 = (string)m_StringList[1];
                }

                if (m_StringList.Count >= 3)
                {
                    for (int i = 0; i < m_StringList.Count; i++)
                    {
                        if (i == m_StringList.Count - 3) s1 = (string)m_StringList[i];
                        if (i == m_StringList.Count - 2) s2 = (string)m_StringList[i];
                        if (i == m_StringList.Count - 1) s3 = (string)m_StringList[i];
                    }
                }
            }
        }

        private string FormatVersion(string version)
        {
            string FormatToken = " .";
            string strRet = "";
            char[] Delimiter = FormatToken.ToCharArray();
            string[] Tokens = null;
            for (int i = 1; i <= 5; i++)
            {
                Tokens = version.Split(Delimiter, i);
            }
            if (Tokens.Length == 4)
                strRet = Tokens[0] + "." + Tokens[1] + "." + Tokens[3] + " build " + Tokens[2];
            return strRet;
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            // The messages that draw the form are let through before the thread is blocked below:
            // under Mono a form is drawn only once the message loop has seen its window mapped.
            Application.DoEvents();

            // The stopwatch times only the test work. If that takes 500 ms, the thread then sleeps
            // 1500 ms; at 2000 ms or more it does not sleep.
            m_stWatch.Reset();
            m_stWatch.Start();
            bool bFreeVersion = CommonDataStructures.License.LicenseHelper.IsFreeVersion;
            if (!bFreeVersion)
            {
                try
                {
                    // Exceptions are traced and swallowed, so the form still waits and closes.
                    ExecuteRemoteCare();

                }
                catch (System.Exception ex)
                {
                    SoftwarePatterns.DebugTracer debugTracer = new SoftwarePatterns.DebugTracer();
                    debugTracer.Write(ex);
                    debugTracer.Trace();
                }
            }
            m_stWatch.Stop();
            if (m_stWatch.ElapsedMilliseconds < nminDisplayTimeinmsec)
            {
                Thread.Sleep(nminDisplayTimeinmsec - (int)(m_stWatch.ElapsedMilliseconds));
            }
            // The form closes itself from inside OnShown, once the work and the minimum display
            // time are over.
            this.Close();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (SolidBrush brush = new SolidBrush(this.BackColor))
            {
                // The old text is cleared first, because the three rows are redrawn in the same
                // place on every paint.
                g.FillRectangle(brush, m_rTextOut);
            }

            {
                string strText1 = string.Empty;
                {
                    string strText2 = string.Empty;
                    {
                        string strText3 = string.Empty;
                        GetStrings(out strText1, out strText2, out strText3);

                        Font univers57 = FontHelper.GetUnivers57Font(8.0F, FontStyle.Regular);
                        using (SolidBrush brushTextColor = new SolidBrush(LMSColor.TextColor))
                        {
                            // The rows are 15 px apart, with a 2 px indent from the rectangle's
                            // left edge.
                            g.DrawString(strText1, univers57, brushTextColor, m_rTextOut.Left + 2f, m_rTextOut.Top);
                            g.DrawString(strText2, univers57, brushTextColor, m_rTextOut.Left + 2f, m_rTextOut.Top + 15f);
                            g.DrawString(strText3, univers57, brushTextColor, m_rTextOut.Left + 2f, m_rTextOut.Top + 30f);
                        }
                    }
                }
            }
        }


        public void RefreshControl(Control control)
        {
            // From another thread, this method calls itself again on the control's thread through
            // Invoke and waits for it before returning.
            if (control.InvokeRequired)
            {
                RefreshControlDelegate d = new RefreshControlDelegate(RefreshControl);
                control.Invoke(d, new object[] { control });
                return;
            }
            control.Refresh();
        }
    }
}
