namespace LASLife.FRAPWizard
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    using VelmeTro.ApplicationWizard;

    using LASLife.Configuration;
    using LASLife.TabPages;
    using LASLife.Modules;

    /// <summary>
    /// This class implements the setup page of the FRAPWizard.
    /// </summary>
    public class PageFRAPSetupXT : StepPage
    {
        #region Fields

        private TabControlAcquire m_TabAcquire;

        private TabControlBeamPath m_TabBeamPath;

        private ModuleScanButtons m_ModuleScanButtons;

        private ModuleFRAPXTWorkflow m_ModuleWorkflow;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PageFRAPSetupXT"/> class.
        /// </summary>
        public PageFRAPSetupXT()
        {
            InitializeComponent();
            InitControl();
            // The order matters: InitializeComponent must have set up the panels before the
            // controls are added to m_PanelLeft, m_PanelMain and m_PanelBottom.
            CreateTabControlAcquire();
            CreateTabControlBeamPath();
            CreateModuleScanButtons();

            this.ParentChanged += new EventHandler(this.PageFRAPSetup_ParentChanged);
        }

        #endregion Constructors


        #region Overriden methods

        /// <summary>
        /// Releases the resources held by this instance.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called when wizard page is displayed.
        /// </summary>
        public override void OnShowStep()
        {
            base.OnShowStep();
        }


        /// <summary>
        /// Called when the dialog is resized.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            
            // OnResize can run from InitializeComponent before the tab controls are created, so
            // layout is skipped until m_TabAcquire exists; m_TabBeamPath is created right after it
            // in the constructor.
            if (m_TabAcquire != null)
            {
				m_TabAcquire.Location = new Point(0, 0);
				// The width stays fixed at 336, matching the designer width of m_PanelLeft, and
				// only the height follows the panel.
				m_TabAcquire.Size = new Size(336, m_PanelLeft.Height);
				
				// The beam path tab starts 4 pixels in and is 4 pixels narrower, so it keeps a gap
				// to the left panel and still ends at the panel's right edge; with the designer
				// width of 448 it gets 444.
				m_TabBeamPath.Location = new Point(4, 0);
				m_TabBeamPath.Size = new Size(m_PanelMain.Width - 4, m_PanelMain.Height);
            }
        }

        #endregion Overriden methods

        #region Methods

        /// <summary>
        /// Inits this GUI control.
        /// </summary>
        protected void InitControl()
        {
        }

        /// <summary>
        /// Create the tab control containing the standard acquisition controls.
        /// </summary>
        protected void CreateTabControlAcquire()
        {
            // BackColor is copied from the page, so this has to run after InitializeComponent has
            // set the page colour.
            m_TabAcquire = new TabControlAcquire(false);
            m_TabAcquire.BackColor = this.BackColor;
            m_TabAcquire.Visible = true;
            m_TabAcquire.TabLocation = new Point(2, 0);
            m_TabAcquire.XOffset = 2;
            m_TabAcquire.YOffset = 2;
            m_TabAcquire.ShowExperimentPage = false;
            // The workflow page is inserted after SelectedIndex is set, so the index refers to the
            // tab order before the insert.
            m_TabAcquire.SelectedIndex = 1;
            
            m_ModuleWorkflow = new ModuleFRAPXTWorkflow();
            m_TabAcquire.InsertWorkflowTabPage("Workflow", m_ModuleWorkflow, true);
            
            this.m_PanelLeft.Controls.Add(m_TabAcquire);
        }

        /// <summary>
        /// Create the tab control containing the beam path controls.
        /// </summary>
        protected void CreateTabControlBeamPath()
        {
            m_TabBeamPath = new TabControlBeamPath(false);
            m_TabBeamPath.BackColor = this.BackColor;
            m_TabBeamPath.Visible = true;
            m_TabBeamPath.TabLocation = new Point(2, 0);
            m_TabBeamPath.XOffset = 2;
            m_TabBeamPath.YOffset = 2;            

            this.m_PanelMain.Controls.Add(m_TabBeamPath);
        }

        /// <summary>
        /// Create the module containing the scan buttons.
        /// </summary>
        protected void CreateModuleScanButtons()
        {
            m_ModuleScanButtons = new ModuleScanButtons(false);
            // Unlike the tab controls, the scan buttons are docked and fill the bottom panel, so
            // OnResize does not need to lay them out.
            m_ModuleScanButtons.Dock = DockStyle.Fill;
            m_ModuleScanButtons.BackColor = this.BackColor;
            m_ModuleScanButtons.Visible = true;

            this.m_PanelBottom.Controls.Add(m_ModuleScanButtons);
        }

        #endregion Methods

		#region Window Controls Code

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
			this.panel1.Size = new System.Drawing.Size(784, 452);
			// 
			// m_PanelLeft
			// 
			this.m_PanelLeft.Size = new System.Drawing.Size(336, 388);
			// 
			// panel2
			// 
			this.panel2.Size = new System.Drawing.Size(784, 388);
			// 
			// m_PanelBottom
			// 
			this.m_PanelBottom.Location = new System.Drawing.Point(0, 388);
			// 
			// m_PanelMain
			// 
			this.m_PanelMain.Size = new System.Drawing.Size(448, 388);
			// 
			// PageFRAPSetupXT
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.Name = "PageFRAPSetupXT";
			this.Size = new System.Drawing.Size(800, 526);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion 

        /// <summary>
        /// Handles the change of the parent control.
        /// </summary>
        private void PageFRAPSetup_ParentChanged(object sender, EventArgs e)
        {
        }

    }
}
