/*
 * Builds a wizard step page in code on top of the panels it inherits. InitializeComponent gives
 * those panels their designer sizes. Then an acquire tab control with an added "Workflow" tab goes
 * into the left panel, a beam-path tab control into the main panel, and a scan-button module into
 * the bottom panel. OnResize later keeps the two tab controls matched to their panels.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using VelmeTro.ApplicationWizard;

namespace LASLife.FRETWizard
{
    public class PageFRETABSetup : StepPage
    {
        private LASLife.TabPages.TabControlAcquire m_TabAcquire;
        private LASLife.TabPages.TabControlBeamPath m_TabBeamPath;
        private ModuleFRETABSetupWorkflow m_ModuleWorkflow;
        private LASLife.Modules.ModuleScanButtons m_ModuleScanButtons;

        #region Constructor
        public PageFRETABSetup()
        {
            // This must run before the Create methods, so the panels already have their sizes when
            // child controls are added to them.
            InitializeComponent();

            InitControl();
            CreateTabControlAcquire();
            CreateTabControlBeamPath();
            CreateModuleScanButtons();
        }
        #endregion

        #region Events

        public override void OnShowStep()
        {
            base.OnShowStep();
        }

        // This event-handler is called if the container 
        // is resized to proper distribute the size of the child-containers).
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Setting Size in InitializeComponent can raise a resize before the tab controls
            // exist, so nothing is laid out until then.
            if (m_TabAcquire != null)
            {
                this.m_TabAcquire.Location = new Point(0, 0);
                // The width stays fixed at 336, the designer width of the left panel, and only the
                // height follows the panel.
                this.m_TabAcquire.Size = new Size(336, m_PanelLeft.Height);

                this.m_TabBeamPath.Location = new Point(4, 0);
                // This shifts the control 4 pixels right and makes it 4 narrower, so its right
                // edge stays on the panel edge. A 448-wide main panel gives a width of 444.
                this.m_TabBeamPath.Size = new Size(m_PanelMain.Width - 4, m_PanelMain.Height);
            }
        }
        #endregion // event handling

        #region Implementation

        /// <summary>
        /// Initializes the functionality of controls.
        /// </summary>
        protected void InitControl()
        {
        }

        /// <summary>
        /// This is the the tab-control which shall be filled with pages.
        /// </summary>
        protected void CreateTabControlAcquire()
        {
            m_TabAcquire = new LASLife.TabPages.TabControlAcquire(false);

            m_TabAcquire.BackColor = this.BackColor;
            m_TabAcquire.Visible = true;
            m_TabAcquire.TabLocation = new System.Drawing.Point(2, 0);
            m_TabAcquire.XOffset = 2;
            m_TabAcquire.YOffset = 2;

            m_TabAcquire.ShowExperimentPage = false;
            m_TabAcquire.SelectedIndex = 1;

            m_ModuleWorkflow = new ModuleFRETABSetupWorkflow();

            m_TabAcquire.InsertWorkflowTabPage("Workflow", m_ModuleWorkflow, true);

            this.m_PanelLeft.Controls.Add(m_TabAcquire);
        }

        /// <summary>
        /// This is the the tab-control which shall be filled with pages.
        /// </summary>
        protected void CreateTabControlBeamPath()
        {
            m_TabBeamPath = new LASLife.TabPages.TabControlBeamPath(false);

            m_TabBeamPath.BackColor = this.BackColor;
            m_TabBeamPath.Visible = true;
            m_TabBeamPath.TabLocation = new System.Drawing.Point(2, 0);
            m_TabBeamPath.XOffset = 2;
            m_TabBeamPath.YOffset = 2;

            this.m_PanelMain.Controls.Add(m_TabBeamPath);
        }

        protected void CreateModuleScanButtons()
        {
            m_ModuleScanButtons = new LASLife.Modules.ModuleScanButtons(false);

            // Filling the bottom panel makes the buttons follow its size, so OnResize never has to
            // place them.
            m_ModuleScanButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            m_ModuleScanButtons.BackColor = this.BackColor;
            m_ModuleScanButtons.Visible = true;

            m_PanelBottom.Controls.Add(m_ModuleScanButtons);
        }
        #endregion // implementation

        #region Designer generated code
        /// <summary>
        /// This only resizes panels inherited from StepPage and sets the page size. It adds no
        /// controls of its own.
        /// </summary>
        private void InitializeComponent()
        {
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Size = new System.Drawing.Size(784, 477);
            // 
            // m_PanelLeft
            // 
            m_PanelLeft.Size = new System.Drawing.Size(336, 413);
            // 
            // panel2
            // 
            panel2.Size = new System.Drawing.Size(784, 413);
            // 
            // m_PanelBottom
            // 
            m_PanelBottom.Location = new System.Drawing.Point(0, 413);
            // 
            // m_PanelMain
            // 
            m_PanelMain.Size = new System.Drawing.Size(448, 413);
            // 
            // PageFRETABSetup
            // 
            Name = "PageFRETABSetup";
            Size = new System.Drawing.Size(800, 551);
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            ResumeLayout(false);

        }
        #endregion // Designer generated code

    }
}
