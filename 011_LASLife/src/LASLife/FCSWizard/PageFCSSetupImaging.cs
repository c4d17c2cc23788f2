/*
 * Builds a wizard step page by filling three panels of its StepPage base with child controls. It
 * puts an acquisition tab control with an added workflow tab in the left panel, a beam-path tab
 * control captioned for imaging in the main panel, and scan buttons filling the bottom panel. The
 * constructor runs InitializeComponent first, so the panels already have their designer sizes when
 * the controls are added. OnResize keeps the two tab controls fitted to their panels. OnShowStep
 * returns the beam-path tabs to their first page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.ApplicationWizard;

using LASLife.Modules;
using LASLife.TabPages;

namespace LASLife.FCSWizard
{
    public class PageFCSSetupImaging : StepPage
    {
        private TabControlAcquire m_TabAcquire = null;
        private TabControlBeamPath m_TabBeamPath = null;
        private ModuleFCSSetupImagingWorkflow m_ModuleWorkflow = null;
        private ModuleScanButtons m_ModuleScanButtons = null;

        public PageFCSSetupImaging()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            InitControl();
            CreateTabControlAcquire();
            CreateTabControlBeamPath();
            CreateModuleScanButtons();
        }

        #region Overrides

        public override void OnShowStep()
        {
            base.OnShowStep ();
            // Resetting after the base handling means returning to this step always shows the
            // first beam-path tab, not the one left selected last time.
            m_TabBeamPath.SelectedIndex = 0;
        }
        #endregion

        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);

            // The null check covers resizes raised before the constructor has created the tab
            // controls, such as when InitializeComponent sets the page Size.
            if (m_TabAcquire != null)
            {
                m_TabAcquire.Location = new Point(0, 0);
                // Width is fixed at 336, the designer width of m_PanelLeft, while the height
                // follows the panel.
                m_TabAcquire.Size = new Size( 336, m_PanelLeft.Height);
                m_TabBeamPath.Location = new Point(4, 0);
                // Shifted 4 pixels right and made 4 narrower so the right edge still meets the
                // panel's edge; with a 448-wide main panel the tabs are 444 wide.
                m_TabBeamPath.Size = new Size(m_PanelMain.Width-4, m_PanelMain.Height);
            }
        }

        #region UserControlsCreation
        protected void InitControl()
        {
        }
        protected void CreateTabControlAcquire()
        {
            m_TabAcquire = new TabControlAcquire(false);
            m_TabAcquire.BackColor = this.BackColor;
            m_TabAcquire.Visible = true;
            m_TabAcquire.TabLocation = new Point(2, 0);
            m_TabAcquire.XOffset = 2;
            m_TabAcquire.YOffset = 2;
            m_TabAcquire.ShowExperimentPage = true;
            m_TabAcquire.SelectedIndex = 1;

            m_ModuleWorkflow = new ModuleFCSSetupImagingWorkflow();
            m_TabAcquire.InsertWorkflowTabPage("Workflow", m_ModuleWorkflow, true );

            m_PanelLeft.Controls.Add(m_TabAcquire);
        }

        protected void CreateTabControlBeamPath()
        {
            m_TabBeamPath = new TabControlBeamPath(false);
            m_TabBeamPath.BackColor = this.BackColor;
            m_TabBeamPath.Visible = true;
            m_TabBeamPath.TabLocation = new Point(2, 0);
            m_TabBeamPath.XOffset = 2;
            m_TabBeamPath.YOffset = 2;
            string beamPath = ResLibrary.ResObj.Instance.GetString("ID_TabControlBeamPath_BeamPath");
            // The caption is the localized beam-path text with a fixed, unlocalized "Imaging "
            // prefix.
            m_TabBeamPath.BeamPathCaption = "Imaging " + beamPath;

            m_PanelMain.Controls.Add(m_TabBeamPath);
        }

        protected void CreateModuleScanButtons()
        {
            m_ModuleScanButtons = new ModuleScanButtons(false);
            m_ModuleScanButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            m_ModuleScanButtons.BackColor = this.BackColor;
            m_ModuleScanButtons.Visible = true;

            m_PanelBottom.Controls.Add(m_ModuleScanButtons);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(784, 477);
            // 
            // m_PanelLeft
            // 
            this.m_PanelLeft.Size = new System.Drawing.Size(336, 413);
            // 
            // panel2
            // 
            this.panel2.Size = new System.Drawing.Size(784, 413);
            // 
            // m_PanelBottom
            // 
            this.m_PanelBottom.Location = new System.Drawing.Point(0, 413);
            // 
            // m_PanelMain
            // 
            this.m_PanelMain.Size = new System.Drawing.Size(448, 413);
            // 
            // PageFCSSetupImaging
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.Name = "PageFCSSetupImaging";
            this.Size = new System.Drawing.Size(800, 551);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
