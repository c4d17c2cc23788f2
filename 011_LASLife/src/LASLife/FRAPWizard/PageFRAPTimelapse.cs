/*
 * Builds a wizard step that shows a FRAP time-course module inside a single tab, with scan buttons
 * in the bottom panel. The constructor first subscribes an observer to the acquisition's current
 * running block ID. It then lays out the controls and adds the modules. InitializeComponent must
 * run before CreateModuleTimeCourse, because the tab page it fills is created there. OnResize
 * keeps the module fitted to the tab.
 */
namespace LASLife.FRAPWizard
{
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using HWServerConnection;
    using LASLife.Modules;
    using VelmeTro.ApplicationWizard;
    using VelmeTro.GUI;
    using SoftwarePatterns;

    public class PageFRAPTimelapse : StepPage
    {
        /// <summary>
        /// Cleared to null in Dispose after disposal, so a later Dispose call skips it.
        /// </summary>
        private IObserver m_Observer;
        private RALVONOTabControl lmsTabControl1;
        private RALVONOTabPage tabPage1;
        private LMSLabel lmsLabel2;
        private LMSLabel lmsLabel3;
        private ModuleScanButtons m_ModuleScanButtons;
        private ModuleFRAPTimeCourse m_ModuleTimeCourse;

        public PageFRAPTimelapse()
        {
            this.m_SetFrameLayout = false;
            this.m_Observer = SubjectManager.CreateObserver("PageFRAPTimelapse");
            this.m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
            // The block ID node is the only entry this page watches; OnUpdateObserver checks the
            // same node.
            this.m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);
            this.InitializeComponent();
            this.CreateModuleTimeCourse();
            this.CreateModuleScanButtons();
            this.InitControls();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.m_Observer != null)
            {
                this.m_Observer.Dispose();
                this.m_Observer = null;
            }
            base.Dispose(disposing);
        }

        protected override void SetBasicScreenLayout()
        {
            // Detaches the left panel from panel1 only when it is currently a child.
            if (this.panel1.Controls.Contains(this.m_PanelLeft))
            {
                this.panel1.Controls.Remove(this.m_PanelLeft);
            }
            this.lmsTabControl1 = new RALVONOTabControl();
            this.tabPage1 = new RALVONOTabPage();
            this.lmsTabControl1.SuspendLayout();
            base.SuspendLayout();
            this.Name = "PageFRAPTimelapse";
            // Each call moves a control to index 0, so the last one ends up in front:
            // m_Description, then m_Title, then panel1.
            base.Controls.SetChildIndex(this.panel1, 0);
            base.Controls.SetChildIndex(this.m_Title, 0);
            base.Controls.SetChildIndex(this.m_Description, 0);

            this.lmsTabControl1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void InitializeComponent()
        {
            this.lmsLabel3 = new LMSLabel();
            this.lmsLabel2 = new LMSLabel();
            this.lmsTabControl1 = new RALVONOTabControl();
            this.tabPage1 = new RALVONOTabPage();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.m_PanelMain.SuspendLayout();
            this.lmsTabControl1.SuspendLayout();
            base.SuspendLayout();
            this.panel1.Size = new Size(0x310, 0x22f);
            this.m_PanelLeft.Dock = DockStyle.None;
            this.m_PanelLeft.Size = new Size(0, 0);
            this.panel2.Size = new Size(0x310, 0x1ef);
            this.m_PanelBottom.Location = new Point(0, 0x1ef);
            this.m_PanelMain.Controls.Add(this.lmsLabel3);
            this.m_PanelMain.Controls.Add(this.lmsLabel2);
            this.m_PanelMain.Controls.Add(this.lmsTabControl1);
            this.m_PanelMain.Location = new Point(0, 0);
            this.m_PanelMain.Size = new Size(0x310, 0x1ef);

            this.lmsLabel3.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            this.lmsLabel3.Font = new Font("UniversCond", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lmsLabel3.LMSContextMenu = null;
            this.lmsLabel3.Location = new Point(0x10, 0x1c8);
            this.lmsLabel3.Name = "lmsLabel3";
            this.lmsLabel3.Size = new Size(0x2f0, 0x17);
            this.lmsLabel3.TabIndex = 5;
            this.lmsLabel3.Text = "- Enable additional time scales for post-bleaching quantification.";
            this.lmsLabel3.TextAlign = ContentAlignment.MiddleLeft;

            this.lmsLabel2.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            this.lmsLabel2.Font = new Font("UniversCond", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lmsLabel2.LMSContextMenu = null;
            this.lmsLabel2.Location = new Point(0x10, 0x1a8);
            this.lmsLabel2.Name = "lmsLabel2";
            this.lmsLabel2.Size = new Size(0x2f0, 0x17);
            this.lmsLabel2.TabIndex = 4;
            this.lmsLabel2.Text = "- The minimized time for t/frame [s] is set as default.";
            this.lmsLabel2.TextAlign = ContentAlignment.MiddleLeft;

            this.lmsTabControl1.AdditionalButton = false;
            this.lmsTabControl1.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            this.lmsTabControl1.Controls.Add(this.tabPage1);
            this.lmsTabControl1.EnableAdditionalButton = true;
            this.lmsTabControl1.Font = new Font("UniversCond", 8f, FontStyle.Bold);
            this.lmsTabControl1.ItemSize = new Size(0x2fd, 15);
            this.lmsTabControl1.LMSContextMenu = null;
            this.lmsTabControl1.Location = new Point(8, 8);
            this.lmsTabControl1.Name = "lmsTabControl1";
            this.lmsTabControl1.SelectedIndex = 0;
            this.lmsTabControl1.Size = new Size(0x300, 0x188);
            this.lmsTabControl1.SizeMode = TabSizeMode.Fixed;
            this.lmsTabControl1.TabIndex = 1;
            this.tabPage1.BackColor = Color.FromArgb(0xa5, 0xa6, 0xa1);
            this.tabPage1.Location = new Point(4, 0x13);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new Size(760, 0x169);
            this.tabPage1.TabIndex = 0;
            this.Name = "PageFRAPTimelapse";
            this.Size = new Size(800, 0x279);

            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.m_PanelMain.ResumeLayout(false);
            this.lmsTabControl1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            this.m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Needed because setting this.Size in InitializeComponent can raise OnResize before
            // CreateModuleTimeCourse has run.
            if (this.m_ModuleTimeCourse != null)
            {
                this.m_ModuleTimeCourse.Location = new Point(5, 0);
                // With the designer sizes, a 768-wide tab control and a 361-high tab page give a
                // 753 x 356 module at (5, 0).
                this.m_ModuleTimeCourse.Size = new Size(this.lmsTabControl1.Width - 15, this.tabPage1.Height - 5);
            }
        }

        public override void OnShowStep()
        {
            base.OnShowStep();
        }

        protected void CreateModuleTimeCourse()
        {
            this.m_ModuleTimeCourse = new ModuleFRAPTimeCourse();
            this.tabPage1.Controls.Add(this.m_ModuleTimeCourse);
        }

        protected void CreateModuleScanButtons()
        {
            this.m_ModuleScanButtons = new ModuleScanButtons(false);
            // Filling the dock and copying the page's BackColor makes the buttons span the bottom
            // panel with no visible seam.
            this.m_ModuleScanButtons.Dock = DockStyle.Fill;
            this.m_ModuleScanButtons.BackColor = this.BackColor;
            this.m_ModuleScanButtons.Visible = true;

            this.m_PanelBottom.Controls.Add(this.m_ModuleScanButtons);
        }

        protected void InitControls()
        {
        }
    }
}
