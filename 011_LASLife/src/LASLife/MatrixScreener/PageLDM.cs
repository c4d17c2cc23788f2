/*
 * Builds the wizard step page that holds the pattern editor, acquisition tabs, beam path tabs and
 * scan buttons. The constructor creates the top panel first, sizes the layout panels, and then
 * places each child control into its panel. On resize, the tabs are fitted to the panel sizes, but
 * only once the acquisition tab exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SoftwarePatterns;
using CommonDataStructures ;
using GUISubject ;
using hwil = HWServerConnection ;
using tcs = BRABETIX ;
using LASLife.Viewer;


namespace LASLife.MatrixScreener
{
    public class PageLDM : VelmeTro.ApplicationWizard.StepPage
    {
        # region ----- data members -----
        private LASLife.TabPages.TabControlAcquire m_TabAcquire = null;
        private LASLife.TabPages.TabControlBeamPath m_TabBeamPath = null;
        protected VelmeTro.GUI.RALVONOPanel m_PanelTop = null;

        private LASLife.Modules.ModuleScanButtonsEPhys m_ModuleScanButtons = null;
        private TabControlPatternEditor m_TabControlPatternEditor = null;
        #endregion

        // ===============================================================================
        public PageLDM()
        {
            // Must come before InitializeComponent, which sets m_PanelTop's size, and before
            // CreateTabControlPattern, which adds to m_PanelTop.
            CreateTopPanel();
            this.InitializeComponent();
            this.InitControl();
            CreateTabControlPattern();
            CreateTabControlAcquire();
            CreateTabControlBeamPath();
            CreateModuleScanButtons();
        }

        // ===============================================================================
        public override void OnShowStep()
        {
            base.OnShowStep();
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            // Resizes during construction, before the tab controls are created, are skipped by
            // this check.
            if (m_TabAcquire != null)
            {
                m_TabAcquire.Location = new Point(0, 0);
                // 336 matches the left panel width set in InitializeComponent, so the acquisition
                // tab fills the left column at full height.
                m_TabAcquire.Size = new Size(336, m_PanelLeft.Height);
                m_TabBeamPath.Location = new Point(4, 0);
                // Leaves a 4 pixel strip at the left of the main panel; a 448 wide main panel
                // gives a 444 wide beam path tab.
                m_TabBeamPath.Size = new Size(m_PanelMain.Width - 4, m_PanelMain.Height);
                m_TabControlPatternEditor.Location = new Point(10, 0);
                // 120 matches the top panel height set in InitializeComponent.
                m_TabControlPatternEditor.Size = new Size(panel1.Width - 5, 120);
            }
        }

        # region ----- initialization routines -----
        protected void InitControl()
        {
        }

        // ===============================================================================
        protected void CreateTopPanel()
        {
            // The step's own title and description are hidden so the top panel takes their place.
            this.m_Description.Visible = false;
            this.m_Title.Visible = false;

            this.m_PanelTop = new VelmeTro.GUI.RALVONOPanel(true);
            this.m_PanelTop.Location = new Point(m_PanelLeft.Left, 0);
            this.m_PanelTop.Dock = DockStyle.Top;
            this.m_PanelTop.Name = "panel1";
            this.m_PanelTop.Controls.Add(m_TabControlPatternEditor);
            this.Controls.Add(m_PanelTop);
        }

        // ===============================================================================
        protected void CreateTabControlAcquire()
        {
            m_TabAcquire = new LASLife.TabPages.TabControlAcquire(false);
            m_TabAcquire.BackColor = this.BackColor;
            m_TabAcquire.Visible = true;
            m_TabAcquire.TabLocation = new Point(2, 0);
            m_TabAcquire.XOffset = 2;
            m_TabAcquire.YOffset = 2;
            m_PanelLeft.Controls.Add(m_TabAcquire);
        }

        protected void CreateTabControlBeamPath()
        {
            m_TabBeamPath = new LASLife.TabPages.TabControlBeamPath(false);
            m_TabBeamPath.BackColor = this.BackColor;
            m_TabBeamPath.Visible = true;
            m_TabBeamPath.TabLocation = new Point(2, 0);
            m_TabBeamPath.XOffset = 2;
            m_TabBeamPath.YOffset = 2;
            m_PanelMain.Controls.Add(m_TabBeamPath);
        }

        protected void CreateTabControlPattern()
        {
            m_PanelTop.SuspendLayout();
            m_TabControlPatternEditor = new TabControlPatternEditor();
            m_TabControlPatternEditor.Visible = true;
            m_TabControlPatternEditor.Location = new Point(0,0);
            m_PanelTop.Controls.Add(m_TabControlPatternEditor);
            m_PanelTop.ResumeLayout();
        }

        protected void CreateModuleScanButtons()
        {
            m_ModuleScanButtons = new LASLife.Modules.ModuleScanButtonsEPhys(false);
            // Fills the bottom panel, so the buttons follow its size without being handled in
            // OnResize.
            m_ModuleScanButtons.Dock = DockStyle.Fill;
            m_ModuleScanButtons.BackColor = this.BackColor;
            m_ModuleScanButtons.Visible = true;
            m_PanelBottom.Controls.Add(m_ModuleScanButtons);
        }

#endregion
        /// <summary>
        /// Puts panel1 6 pixels below the top panel; with the top panel at 0 and 120 high, panel1
        /// starts at y = 126.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            this.m_PanelTop.Size = new System.Drawing.Size(1200, 120);
            this.m_PanelTop.Location = new System.Drawing.Point(8, 0);
            this.panel1.Location = new System.Drawing.Point(panel1.Location.X, m_PanelTop.Bottom + 6);
            this.panel1.Size = new System.Drawing.Size(784, 430);
            this.m_PanelLeft.Size = new System.Drawing.Size(336, 413);
            this.panel2.Size = new System.Drawing.Size(784, 413);
            this.m_PanelBottom.Location = new System.Drawing.Point(0, 413);
            this.m_PanelMain.Size = new System.Drawing.Size(448, 413);
            this.Name = "Matrix Screener 3 - Step 2";
            this.Size = new System.Drawing.Size(800, 551);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
