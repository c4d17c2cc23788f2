/*
 * Lays out one FRET wizard step page. The left panel holds an Experiments/Workflow tab control.
 * The main panel holds a laser tab control above a bleach tab control, and the bottom panel holds
 * the scan buttons. The constructor registers an observer on server and GUI state, then builds the
 * controls in a fixed order, because later builders read controls that earlier ones create. When
 * the white-laser flag changes, the observer callback switches between the white-laser module and
 * the conventional AOTF module, which share one tab page and one position. OnResize recomputes
 * every position and size from the panel sizes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using ResLibrary;
using VelmeTro.General;
using VelmeTro.GUI;
using VelmeTro.ApplicationWizard;

using SoftwarePatterns;
using LASLife.Viewer;
using LASLife.Modules;
using LASLife.GUI;

using HWServerConnection;

namespace LASLife.FRETWizard
{
	public class PageFRETABBleach : StepPage
	{
        /// <summary>
        /// The observer is named "PageFRETABBleach", and Panel_HelpClicked also sends that name as
        /// the help ID.
        /// </summary>
        private IObserver m_Observer;

		private VelmeTro.GUI.RALVONOTabControl m_TabControlAOTF;
		private VelmeTro.GUI.RALVONOTabControl	m_TabControlROI;
		private ModuleWizardScanButtons m_ModuleScanButtons;
		private ModuleAOTF m_ModuleAOTF;
		private ModuleWhiteLaser m_ModuleWhiteLaser;
		private ModuleFRETABBleach m_ModuleBleach;
        private FRETAB_Workflow_Bleach m_WorkflowUI;

		private VelmeTro.GUI.RALVONOTabControl m_TabControlExperiments;
		private System.Windows.Forms.TabPage m_TabPageExperiments;
		private System.Windows.Forms.TabPage m_TabPageWorkflow;
		private System.Windows.Forms.TabPage m_TabPageNormalAOTF;
        private System.Windows.Forms.TabPage m_TabPageBleach;

		private VelmeTro.GUI.RALVONOControlPanelContainer ContainerTreeView;
		private ModuleExperimentTree ModuleExperimentTree;
		private VelmeTro.GUI.LMSControlPanel controlPanelWorkflow;

		public PageFRETABBleach() 
            : base()
		{
			m_Observer = SubjectManager.CreateObserver( "PageFRETABBleach" );
    		m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );
            // These registrations happen before any control exists. If an update arrives this
            // early, InitModuleWhiteLaser returns at once, because m_ModuleWhiteLaser is still
            // null.
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID); 
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_AB.CanDoAcquire);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.IsWhiteLaserActive);


			// Order matters here. InitComponents creates ContainerTreeView, which
			// CreateExperimentTree fills. CreateTabControlROI copies the tab item width from the
			// control that CreateTabControlAOTF makes.
			InitializeComponent();
			InitComponents();
			InitControl();
			CreateExperimentTree();
			CreateTabControlAOTF();
			CreateTabControlROI();
			CreateModuleScanButtons();
		}

		/// <summary>
		/// The observer is disposed whether or not disposing is true, before the base class
		/// releases its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (m_Observer != null)
				m_Observer.Dispose();
			base.Dispose( disposing );
		}


		private void OnUpdateObserver(object sender, EventArgs e)
        {
            m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);
        
            // Of the registered entries, only the white-laser flag leads to a layout change here.
            if (m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.IsWhiteLaserActive))
            {
                // m_ModuleWhiteLaser is only created when a matching AOTF exists; without it,
                // this call leaves the conventional module as it is.
                this.InitModuleWhiteLaser();
            }
        }

		public override void OnShowStep()
		{
			base.OnShowStep();
		}

        public override void ConfirmStepChange(object sender, CancelEventArgs e)
        {
            base.ConfirmStepChange(sender, e);
        }


		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// InitializeComponent sets this.Size, which can raise OnResize before InitComponents
			// has created the tab control. This guard skips the layout until that control exists.
			if( m_TabControlExperiments != null )
			{
				m_TabControlExperiments.Location = new System.Drawing.Point (0, 0);
				m_TabControlExperiments.Size = new System.Drawing.Size (m_PanelLeft.Width - 8, m_PanelLeft.Height);

				int yTop = 0;

				// Both laser modules share one origin, and InitModuleWhiteLaser keeps only one of
				// them visible. When the white-laser module exists, its bottom edge decides where
				// the laser tab control ends.
				m_ModuleAOTF.Location = new System.Drawing.Point (10,10);
                if (m_ModuleWhiteLaser != null)
                {
                    m_ModuleWhiteLaser.Location = new System.Drawing.Point(10, 10);
                }
                int yAfterAOTF = m_ModuleAOTF.Bottom + 14;
                if (m_ModuleWhiteLaser != null)
                {
                    yAfterAOTF = m_ModuleWhiteLaser.Bottom + 14;
                }

				m_TabControlAOTF.Location = new System.Drawing.Point (10, yTop);
				// The laser tab height is the module bottom plus a 14-pixel margin plus the tab
				// header. Example: a module bottom of 210 and a header 20 high give 224 + 20 =
				// 244.
				m_TabControlAOTF.Size = new System.Drawing.Size (m_PanelMain.Width - 20, yAfterAOTF + m_TabControlAOTF.ItemSize.Height);
                if (m_ModuleWhiteLaser != null)
                {
                    m_ModuleWhiteLaser.Width = 866;
                }

				// The bleach tab control starts 35 pixels below the laser tab control. Its height
				// is 500 plus two header heights: with the 15-pixel header set in
				// CreateTabControlROI, that is 500 + 2 * 15 = 530. The bleach module gets the same
				// width and height.
				yTop = m_TabControlAOTF.Bottom + 35;
				m_TabControlROI.Location = new System.Drawing.Point (10, yTop);
				m_TabControlROI.Size = new System.Drawing.Size (m_PanelMain.Width - 20, 500 + 2 * m_TabControlROI.ItemSize.Height);
                m_ModuleBleach.Width = m_TabControlROI.Width;
                m_ModuleBleach.Height = 500 + 2 * m_TabControlROI.ItemSize.Height;

				controlPanelWorkflow.Width = m_TabPageWorkflow.Width - 16;
				controlPanelWorkflow.Location = new System.Drawing.Point (8, 4);
				// The workflow panel sits 8 pixels in from each side of the Workflow tab and is 45
				// pixels shorter than the experiments tab control. The workflow UI then sits 35
				// pixels down inside it, 10 pixels narrower and 40 pixels shorter.
				controlPanelWorkflow.Size = new System.Drawing.Size (m_TabPageWorkflow.Width - 16, m_TabControlExperiments.Height - 45);

                controlPanelWorkflow.HelpIcon = true;
                controlPanelWorkflow.HelpClicked += new EventHandler(Panel_HelpClicked);
                
                m_WorkflowUI.Location = new Point (5 ,35);
				m_WorkflowUI.Size = new System.Drawing.Size (controlPanelWorkflow.Width - 10, controlPanelWorkflow.Height-40);
			}
		}

        /// <summary>
        /// Publishes the observer's name as the help ID, then calls Update on the observer so the
        /// new value is passed on.
        /// </summary>
        private void Panel_HelpClicked(object sender, EventArgs e)
        {
            GUISubject.GUISubjectNode.Instance.HelpID.Set(m_Observer.Name);
            m_Observer.Update();
        }

		protected void InitControl()
		{
		}

		protected void CreateExperimentTree()
		{
			// The tree sits 8 pixels from the left and 4 from the top of its container, with 16
			// pixels taken off both width and height. Anchoring on all four sides keeps these
			// margins when the container resizes.
			ModuleExperimentTree = new ModuleExperimentTree();
			
			ContainerTreeView.Controls.Add( ModuleExperimentTree );

			ModuleExperimentTree.Anchor =  AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			ModuleExperimentTree.Location = new System.Drawing.Point(8, 4);
			ModuleExperimentTree.Size = new System.Drawing.Size (ContainerTreeView.Width - 16, ContainerTreeView.Height - 16);
		}


		/// <summary>
		/// If the white-laser module exists, exactly one of the two laser modules is shown, picked
		/// by the current flag value.
		/// </summary>
		protected void InitModuleWhiteLaser()
		{
            if (m_ModuleWhiteLaser == null)
                return;
            bool whiteLaserActive = GUISubject.GUISubjectNode.Instance.IsWhiteLaserActive.Get();
            m_ModuleWhiteLaser.Visible = whiteLaserActive;
            m_ModuleAOTF.Visible = !whiteLaserActive;
		}


		protected void CreateTabControlAOTF()
		{
			m_TabControlAOTF = new RALVONOTabControl ();
			m_TabPageNormalAOTF = new TabPage();
            // m_ModuleAOTF must exist before the loop runs, because InitModuleWhiteLaser sets its
            // Visible property.
            m_ModuleAOTF = new ModuleAOTF();
            // Only the first AOTF node whose type value equals 90 gets a white-laser module. The
            // loop breaks there, so at most one module is created.
            foreach (ServerStateNode_AOTF aotfNode in ServerStateNode_Root.Instance.Confocal.AOTFList)
            {
                if (aotfNode.AOTFeType.Value == 90)
                {
                    m_ModuleWhiteLaser = new ModuleWhiteLaser();
                    InitModuleWhiteLaser();
                    break;
                }
            }

			m_TabControlAOTF.Anchor =  AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_TabControlAOTF.Location = new System.Drawing.Point(11, 12);
			m_TabControlAOTF.Name = "m_TabControlAOTF";

			m_TabPageNormalAOTF.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			m_TabPageNormalAOTF.Location = new System.Drawing.Point(10, 35);
			m_TabPageNormalAOTF.Name = "m_TabPageNormalAOTF";
			m_TabPageNormalAOTF.Size = new System.Drawing.Size(337, 541);
			m_TabPageNormalAOTF.Name = "Conventional Lasers";

			// Both laser modules go on the same tab page, and their visibility decides which one
			// shows.
			m_TabPageNormalAOTF.Controls.Add( m_ModuleAOTF );
			if (m_ModuleWhiteLaser != null)
			{
                m_TabPageNormalAOTF.Controls.Add(m_ModuleWhiteLaser);
			}

			// The tab control is added to m_PanelMain here; OnResize sets its final position and
			// size.
			m_TabControlAOTF.Controls.Add(m_TabPageNormalAOTF);
            m_PanelMain.Controls.Add(m_TabControlAOTF);
		}


		protected void CreateTabControlROI()
		{
			m_TabControlROI = new RALVONOTabControl();
			m_ModuleBleach = new ModuleFRETABBleach();
			m_TabPageBleach = new TabPage();

			m_TabControlROI.Anchor =  AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_TabControlROI.Location = new System.Drawing.Point(11, 12);        
			// The item width is copied from m_TabControlAOTF, so this method must run after
			// CreateTabControlAOTF. The 15-pixel height feeds the bleach sizing in OnResize.
			m_TabControlROI.ItemSize = new System.Drawing.Size(m_TabControlAOTF.ItemSize.Width, 15);
			m_TabControlROI.Name = "m_TabControlROI";

			m_TabPageBleach.Location = new System.Drawing.Point(10, 35);
			m_TabPageBleach.Name = "m_TabPageBleach";
			m_TabPageBleach.Text = "";

			m_TabControlROI.Controls.Add(m_TabPageBleach);

			m_TabPageBleach.Controls.Add(m_ModuleBleach);
			m_PanelMain.Controls.Add(m_TabControlROI);

		}


		protected void CreateModuleScanButtons()
		{
			// The scan buttons fill m_PanelBottom, which InitializeComponent placed at y = 413
			// below the left and main panels.
			m_ModuleScanButtons = new ModuleWizardScanButtons( false );
			m_ModuleScanButtons.Dock = DockStyle.Fill;
			m_ModuleScanButtons.BackColor = this.BackColor;
			m_ModuleScanButtons.Visible = true;
			m_ModuleScanButtons.ShowProgressBar = true;
			m_PanelBottom.Controls.Add( m_ModuleScanButtons );
		}
        /// <summary>
        /// Creates the left-side Experiments and Workflow tabs and the containers that
        /// CreateExperimentTree and OnResize later fill and size. Tabs appear in the order they are
        /// added, so Experiments is index 0 and is selected first.
        /// </summary>
        private void InitComponents()
		{
			//
			// components initialisieren
			//
			m_TabControlExperiments	= new RALVONOTabControl();
			m_TabPageExperiments	= new System.Windows.Forms.TabPage();
			m_TabPageWorkflow		= new System.Windows.Forms.TabPage();

			ContainerTreeView		= new RALVONOControlPanelContainer();
			controlPanelWorkflow	= new LMSControlPanel();
			m_WorkflowUI = new FRETAB_Workflow_Bleach();

			m_PanelLeft	.Controls.Add ( m_TabControlExperiments);
			m_TabControlExperiments.TabPages.Add( m_TabPageExperiments );
			m_TabControlExperiments.TabPages.Add( m_TabPageWorkflow );
			//
			// m_TabControlExperiments
			//
			m_TabControlExperiments.Anchor =  AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_TabControlExperiments.AdditionalButton = false;
            m_TabControlExperiments.EnableAdditionalButton = true;
			m_TabControlExperiments.Font = new Font(FontHelper.FontName, (float)8, System.Drawing.FontStyle.Bold);
			m_TabControlExperiments.LMSContextMenu = null;
			m_TabControlExperiments.Location = new System.Drawing.Point(4, 4);
			m_TabControlExperiments.Size = new System.Drawing.Size(328, 402);
			m_TabControlExperiments.Name = "m_TabControlExperiments";
			m_TabControlExperiments.SelectedIndex = 0;
			m_TabControlExperiments.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			m_TabControlExperiments.TabIndex = 0;
			//
			// m_TabPageExperiments
			//
			m_TabPageExperiments.Controls.Add( ContainerTreeView );
			m_TabPageExperiments.Location = new System.Drawing.Point(0, 0);
			m_TabPageExperiments.Name = "m_TabPageExperiments";
			m_TabPageExperiments.Text = "Experiments";
			m_TabPageExperiments.TabIndex = 0;
			//
			// m_TabPageWorkflow
			//
			m_TabPageWorkflow.Controls.Add (controlPanelWorkflow);
			m_TabPageWorkflow.Location = new System.Drawing.Point(0, 0);
			m_TabPageWorkflow.Name = "m_TabPageWorkflow";
			m_TabPageWorkflow.Text = "Workflow";
			m_TabPageWorkflow.TabIndex = 1;

			//
			// ContainerTreeView
			//
			ContainerTreeView.Dock = DockStyle.Fill;
			ContainerTreeView.AutomaticCollapsing = false;
			ContainerTreeView.Font = new System.Drawing.Font("UniversCond", 8F);
			ContainerTreeView.Location = new System.Drawing.Point(0, 0);
			ContainerTreeView.Name = "ContainerTreeView";
			ContainerTreeView.TabIndex = 0;
			//
			// m_WorkflowUI
			//
			m_WorkflowUI=new FRETAB_Workflow_Bleach();
			m_WorkflowUI.Location = new Point(0, 35);
			m_WorkflowUI.Height = 500;
			
			//
			// controlPanelWorkflow
			//
			this.controlPanelWorkflow.Controls.Add(m_WorkflowUI);
			
			controlPanelWorkflow.Animation = true;
			controlPanelWorkflow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			controlPanelWorkflow.CaptionLine = true;
			controlPanelWorkflow.CornerType = RoundedCorner.TOP_LEFT_RIGHT;
			controlPanelWorkflow.ExtendedHeight = 333;
			controlPanelWorkflow.Floating = false;
			controlPanelWorkflow.FloatingState = false;
			controlPanelWorkflow.Font = new System.Drawing.Font("UniversCond", 8F);
			controlPanelWorkflow.HelpIcon = false;
			controlPanelWorkflow.LMSContextMenu = null;
			controlPanelWorkflow.Location = new System.Drawing.Point(5, 0);
			controlPanelWorkflow.MdiParent = null;
			controlPanelWorkflow.Name = "controlPanelWorkflow";
			controlPanelWorkflow.Owner = null;
			controlPanelWorkflow.PanelState = ControlPanelState.EXTENDED;
			controlPanelWorkflow.PanelStyle = ControlPanelStyle.CONTROLSTYLE;
			controlPanelWorkflow.ShowInTaskbar = false;
			// This 438 x 333 size is only a starting value; OnResize replaces it based on the
			// Workflow tab's size.
			controlPanelWorkflow.Size = new System.Drawing.Size(438, 333);
			controlPanelWorkflow.Steps = 3;
			controlPanelWorkflow.TabIndex = 0;
			controlPanelWorkflow.Text = "Workflow";
			controlPanelWorkflow.TopMost = false;
		}

		/// <summary>
		/// Sizes the base page's panels: a left panel 336 wide and a main panel 448 wide, above a
		/// bottom panel at y = 413. this.Size is set here, before InitComponents runs, which is why
		/// OnResize checks for null.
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
            // PageFRETABBleach
            // 
            this.Name = "PageFRETABBleach";
            this.Size = new System.Drawing.Size(800, 551);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
	}
}
