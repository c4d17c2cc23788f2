/*
 * Builds the bleach step page of a FRAP wizard: a workflow panel on the left and, on the right, a
 * tab control that chooses between ROI and spot bleaching, above a tab that holds the laser
 * module. The constructor registers an observer on server and GUI state entries, then creates the
 * three tab controls, lays them out and applies the bleach mode. Server state flows both ways.
 * Selecting an ROI tab writes the bleach mode to the server, and observer updates on the mode or
 * the white laser state toggle which workflow and laser modules are visible. Layout is
 * recalculated on each resize once the control has been created.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HWServerConnection;
using LASLife.Modules;
using VelmeTro.ApplicationWizard;
using VelmeTro.GUI;
using SoftwarePatterns;
using BRABETIX;
using GUISubject;

namespace LASLife.FRAPWizard
{
    /// <summary>
    /// Summary description for PageFRAPBleachXT.
    /// </summary>
    public class PageFRAPBleachXT : StepPage
    {
        /// <summary>
        /// Set in OnCreateControl; until then OnResize skips layout and CheckBleachMode does
        /// nothing.
        /// </summary>
        private bool m_bCreated = false;
        /// <summary>
        /// Receives change notifications for the entries registered in the constructor;
        /// OnUpdateObserver asks it which entries changed.
        /// </summary>
        private IObserver m_Observer;

        private RALVONOTabControl m_TabControlAOTF;
        private RALVONOTabControl m_TabControlROI;
        private RALVONOTabControl m_TabControlWorkFlow;
        private LMSControlPanel m_ControlPanelWorkflow;

        private TabPage m_TabPageNormalAOTF;

        private TabPage m_TabPageBleachMethod;
        private TabPage m_TabPageBleach;

        private TabPage m_TabPageWorkflow;
        private FRAPXTWorkflowROIBleach m_WorkflowRoiBleach;
        private ModuleAOTF m_ModuleAOTF;

        /// <summary>
        /// Created only when an AOTF node reports type value 90 and null otherwise, so each use
        /// checks for null.
        /// </summary>
        private ModuleWhiteLaser m_ModuleWhiteLaser;

        private ModuleFRAPXTBleachROIs m_ModuleBleachROIMethods;
        private ModuleBleach m_ModuleBleach;

        /// <summary>
        /// Lower bound in pixels for the width of the left-hand modules and of the white laser
        /// module.
        /// </summary>
        private int m_ModuleWhiteLaserMinWidth = 670;

        #region Constructor/ Designer
        public PageFRAPBleachXT()
        {
            // Registering these entries makes OnUpdateObserver run when they change; it reacts to
            // the bleach point, bleach mode and white laser entries.
            m_Observer = SubjectManager.CreateObserver("PageFRAPXTBleach");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.UseBleachPointInsteadOfROI);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoUseBleachPointInsteadOfROI);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.IsWhiteLaserActive);
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();

            // Order matters: these calls create the modules that ResizeControls reads, and
            // ResizeControls would throw a NullReferenceException if it ran before them.
            CreateTabControlAOTF();
            CreateTabControlROI();
            CreateTabControlWorkFlow();
            ResizeControls();

            // m_bCreated is still false here, so this call leaves the workflow visibility
            // unchanged; it only takes effect on later observer updates.
            CheckBleachMode();
        }

		/// <summary>
		/// Designer-style sizing of the base class panels: the main panel starts at x 488 and is
		/// 296 wide, filling the 784-wide panel2 beside the 488-wide left panel.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(784, 482);
            // 
            // m_PanelLeft
            // 
            this.m_PanelLeft.Size = new System.Drawing.Size(488, 418);
            this.m_PanelLeft.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Size = new System.Drawing.Size(784, 418);
            // 
            // m_PanelBottom
            // 
            this.m_PanelBottom.Location = new System.Drawing.Point(0, 418);
            // 
            // m_PanelMain
            // 
            this.m_PanelMain.Location = new System.Drawing.Point(488, 0);
            this.m_PanelMain.Size = new System.Drawing.Size(296, 418);
            this.m_PanelMain.TabIndex = 2;
            // 
            // PageFRAPBleachXT
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.Name = "PageFRAPXTBleach";
            this.Size = new System.Drawing.Size(800, 556);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        /// <summary>
        /// A change in the bleach point choice or the bleach mode refreshes the workflow
        /// visibility. A change in the white laser state swaps the laser modules only if the white
        /// laser module was created.
        /// </summary>
        private void OnUpdateObserver(object Sender, EventArgs args)
        {
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.UseBleachPointInsteadOfROI) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode))
            {
                CheckBleachMode();
            }
            if (m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.IsWhiteLaserActive) && m_ModuleWhiteLaser != null)
            {
                InitModuleWhiteLaser();
            }
        }
		#endregion


		#region Form-Handling
		/// <summary>
		/// Marks the control as created, so later resize and bleach mode updates act on it.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			m_bCreated = true;
		}

		public override void OnShowStep()
		{
			base.OnShowStep();
		}

		public override void ConfirmStepChange(object sender, CancelEventArgs e)
		{
			base.ConfirmStepChange(sender, e);
		}
		#endregion


		#region Resizing functions
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (m_bCreated)
				ResizeControls();
		}

		/// <summary>
		/// Lays out all three tab controls from the current module sizes and panel sizes.
		/// </summary>
		private void ResizeControls()
		{
            bool UseROI = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoBleachPointInsteadOfROI.Get();
            EFrapBleachMode eBleachMode = (EFrapBleachMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Get();
		
			m_ModuleBleachROIMethods.Visible = true;
            const int iTop = 0;
            const int iSpace = 10;
            // The white laser module is widened to at least the AOTF module width, so both fill
            // one column.
            if (m_ModuleWhiteLaser != null)
                m_ModuleWhiteLaser.Width = Math.Max(m_ModuleWhiteLaserMinWidth, m_ModuleAOTF.Width);
            
            // Breite der Module mit einstellen
            int iLeftModuleWidth = Math.Max(m_ModuleAOTF.Width, m_ModuleWhiteLaserMinWidth);
            // Example: an AOTF width of 500 and an ROI methods width of 600 give max(500, 670,
            // 600) = 670; with panel2 784 wide, the left panel becomes 784 - 720 = 64.
            iLeftModuleWidth = Math.Max(iLeftModuleWidth, m_ModuleBleachROIMethods.Width);
            m_ModuleBleach.Width = iLeftModuleWidth;
			m_PanelLeft.Width = (panel2.Width - (iLeftModuleWidth+50));
			
			// Prüfen wessen Hoehe groesser ist
			int iModuleHeight = Math.Max(m_ModuleBleach.Height,m_ModuleBleachROIMethods.Height);
			// The tab strip is 15 px high with one page and 30 px when the spot page was added.
			m_TabControlROI.ItemSize = new Size(m_TabControlROI.ItemSize.Width, m_TabControlROI.TabPages.Count == 1 ? 15 : 30);
			m_TabControlROI.Location = new Point (0,iTop);
			// The height leaves room for the taller bleach module plus two tab heights and two 10
			// px margins. Example: a module 200 high with two tabs gives 200 + 60 + 20 = 280.
			m_TabControlROI.Size = new Size (m_PanelMain.Width-20,iModuleHeight+2*m_TabControlROI.ItemSize.Height+2*iSpace);

			// Each module is centred horizontally, and the tab height is subtracted vertically.
			// With height 280 and a module of 200: (280 - 200) / 2 - 30 = 10. With one tab: (250 -
			// 200) / 2 - 15 = 10. Either way the module sits at iSpace.
			m_ModuleBleach.Location = new Point((m_TabControlROI.Width-m_ModuleBleach.Width)/2,(m_TabControlROI.Height-m_ModuleBleach.Height)/2-m_TabControlROI.ItemSize.Height);
			m_ModuleBleachROIMethods.Location = new Point((m_TabControlROI.Width-m_ModuleBleachROIMethods.Width)/2,(m_TabControlROI.Height-m_ModuleBleachROIMethods.Height)/2-m_TabControlROI.ItemSize.Height);

			// When the white laser module exists, its bottom edge sets the AOTF tab height instead
			// of the AOTF module's bottom edge.
			int iModuleAOTFHeight = m_ModuleAOTF.Bottom;
            if (m_ModuleWhiteLaser != null)
                iModuleAOTFHeight = m_ModuleWhiteLaser.Bottom;
            // Placed 35 px below the ROI tab control, so it moves whenever that control's height
            // changes.
            m_TabControlAOTF.Location = new Point(0, m_TabControlROI.Bottom + 35);
            m_TabControlAOTF.Size = new Size(m_PanelMain.Width - 20, iModuleAOTFHeight + m_TabControlAOTF.ItemSize.Height + 14);
            // Both laser modules get the same location; InitModuleWhiteLaser shows only one of
            // them at a time.
            m_ModuleAOTF.Location = new Point((m_TabControlAOTF.Width - m_ModuleAOTF.Width) / 2, iSpace);
            if (m_ModuleWhiteLaser != null)
                m_ModuleWhiteLaser.Location = new Point((m_TabControlAOTF.Width - m_ModuleWhiteLaser.Width) / 2, iSpace);

			m_TabControlWorkFlow.Location = new Point(20, 0);
			// The workflow tab fills the left panel height below its top and stops 50 px short of
			// the right edge; the inner panel and the workflow view are then sized from it with
			// fixed insets.
			m_TabControlWorkFlow.Size = new Size(m_PanelLeft.Width-50,m_PanelLeft.Height-m_TabControlWorkFlow.Top);
			m_ControlPanelWorkflow.Location = new Point(10,5);
			m_ControlPanelWorkflow.Size = new Size (m_TabPageWorkflow.Width - 20, m_TabPageWorkflow.Height - m_TabControlWorkFlow.ItemSize.Height);
			m_WorkflowRoiBleach.Location = new Point(8,35);
			m_WorkflowRoiBleach.Size = new Size(m_ControlPanelWorkflow.Width - 16, m_ControlPanelWorkflow.Height - 45);
		}

        /// <summary>
        /// Shows the ROI workflow only when the server reports ROI_MODE; spot mode hides it. Does
        /// nothing before the control is created.
        /// </summary>
        protected void CheckBleachMode()
        {
            if (m_bCreated == true)
            {
                bool UseROI = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoBleachPointInsteadOfROI.Get();
                EFrapBleachMode eBleachMode = (EFrapBleachMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Get();
                m_WorkflowRoiBleach.Visible = (eBleachMode == EFrapBleachMode.ROI_MODE);
            }
        }

        /// <summary>
        /// Shows either the white laser module or the AOTF module, never both, based on the GUI
        /// flag; both modules must exist before this is called.
        /// </summary>
        protected void InitModuleWhiteLaser()
        {
            bool bWhiteLaserActive = GUISubjectNode.Instance.IsWhiteLaserActive.Get();
            m_ModuleWhiteLaser.Visible = bWhiteLaserActive;
            m_ModuleAOTF.Visible = !bWhiteLaserActive;
        }

        /// <summary>
        /// Builds the laser tab: an AOTF module every time, plus a white laser module when a
        /// matching AOTF node is found.
        /// </summary>
        protected void CreateTabControlAOTF()
        {

            m_ModuleAOTF = new LASLife.Modules.ModuleAOTF();
            m_TabControlAOTF = new VelmeTro.GUI.RALVONOTabControl();
            m_TabPageNormalAOTF = new TabPage();

            // Stops at the first node with type value 90, so at most one white laser module is
            // created.
            foreach (ServerStateNode_AOTF node in ServerStateNode_Root.Instance.Confocal.AOTFList)
            {
                if (node.AOTFeType.Value == 90)
                {
                    m_ModuleWhiteLaser = new ModuleWhiteLaser();
                    // Called only after m_ModuleAOTF exists, because it also sets that module's
                    // visibility.
                    InitModuleWhiteLaser();
                    break;
                }
            }

           
            this.m_TabControlAOTF.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
               | System.Windows.Forms.AnchorStyles.Left)
               | System.Windows.Forms.AnchorStyles.Right));
            this.m_TabControlAOTF.Location = new System.Drawing.Point(11, 12);
            this.m_TabControlAOTF.Name = "m_TabControlAOTF";

            this.m_TabPageNormalAOTF.Name = "Conventional Lasers";
            this.m_TabPageNormalAOTF.Controls.Add(this.m_ModuleAOTF);
            if (m_ModuleWhiteLaser != null)
                this.m_TabPageNormalAOTF.Controls.Add(this.m_ModuleWhiteLaser);

            this.m_TabControlAOTF.Controls.Add(this.m_TabPageNormalAOTF);
            this.m_PanelMain.Controls.Add(this.m_TabControlAOTF);
        }

        /// <summary>
        /// Builds the bleach method tab control with the ROI methods page; the spot page is added
        /// only when the server allows bleaching a point instead of an ROI.
        /// </summary>
        protected void CreateTabControlROI()
        {
            m_ModuleBleachROIMethods = new ModuleFRAPXTBleachROIs();
			m_ModuleBleach = new ModuleBleach();
			m_TabControlROI = new VelmeTro.GUI.RALVONOTabControl();
			m_TabPageBleachMethod = new TabPage();
			m_TabPageBleach = new TabPage();

            this.m_TabControlROI.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                       | System.Windows.Forms.AnchorStyles.Left)
                                       | System.Windows.Forms.AnchorStyles.Right));
            // The handler writes the bleach mode back to the server whenever the selected page
            // changes.
            this.m_TabControlROI.SelectedIndexChanged += new System.EventHandler(this.m_TabControlROI_SelectedIndexChanged);
            this.m_TabControlROI.Location = new System.Drawing.Point(11, 12);
            this.m_TabControlROI.ItemSize = new System.Drawing.Size(this.m_TabControlROI.ItemSize.Width, 15);
            this.m_TabControlROI.Name = "m_TabControlROI";


            this.m_TabPageBleachMethod.Location = new System.Drawing.Point(0, 0);
            this.m_TabPageBleachMethod.Name = "Bleach Methods";
            this.m_TabPageBleachMethod.Text = "";

            this.m_TabPageBleach.Location = new System.Drawing.Point(0, 0);
            this.m_TabPageBleach.Name = "SPOT";
            this.m_TabPageBleach.Text = "";

            this.m_TabPageBleachMethod.Controls.Add(this.m_ModuleBleachROIMethods);
            m_TabPageBleach.Controls.Add(this.m_ModuleBleach);

            this.m_TabControlROI.Controls.Add(this.m_TabPageBleachMethod);
            if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoBleachPointInsteadOfROI.Value)
            {
                this.m_TabControlROI.Controls.Add(this.m_TabPageBleach);
                // Taller header for two pages; ResizeControls later replaces it with 30.
                m_TabControlROI.ItemSize = new Size(m_TabControlROI.ItemSize.Width, 31);
                this.m_TabPageBleachMethod.Text = "ROI";
                this.m_TabPageBleach.Text = "Spot";
                // The initial tab follows the server's current mode: spot selects page 1, and any
                // other mode selects page 0.
                EFrapBleachMode eBleachMode = (EFrapBleachMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Value;
                if(eBleachMode == EFrapBleachMode.SPOT_MODE)
                    m_TabControlROI.SelectedIndex=1;
                else
                    m_TabControlROI.SelectedIndex=0;

            }

            this.m_PanelMain.Controls.Add(this.m_TabControlROI);
        }

        /// <summary>
        /// Builds the left workflow area: a tab control with one page, holding a static expanded
        /// control panel styled with three steps, which holds the ROI bleach workflow view.
        /// </summary>
        protected void CreateTabControlWorkFlow()
        {
            m_ControlPanelWorkflow = new VelmeTro.GUI.LMSControlPanel();
            this.m_ControlPanelWorkflow.Animation = true;
            this.m_ControlPanelWorkflow.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left));
            this.m_ControlPanelWorkflow.BackColor = Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.m_ControlPanelWorkflow.CaptionLine = true;
            this.m_ControlPanelWorkflow.CornerType = VelmeTro.GUI.RoundedCorner.BothCorners;
            this.m_ControlPanelWorkflow.ExtendedHeight = 0;
            this.m_ControlPanelWorkflow.Floating = false;
            this.m_ControlPanelWorkflow.FloatingState = false;
            this.m_ControlPanelWorkflow.Font = VelmeTro.General.FontHelper.DefaultFont;
            this.m_ControlPanelWorkflow.HelpIcon = false;
            this.m_ControlPanelWorkflow.LMSContextMenu = null;
            this.m_ControlPanelWorkflow.Location = new Point(8, 4);
            this.m_ControlPanelWorkflow.Size = new System.Drawing.Size(600, 400);
            this.m_ControlPanelWorkflow.MdiParent = null;
            this.m_ControlPanelWorkflow.Name = "m_ControlPanelWorkflow";
            this.m_ControlPanelWorkflow.Owner = null;
            this.m_ControlPanelWorkflow.PanelState = VelmeTro.GUI.ControlPanelState.EXPANDED_STATIC;
            this.m_ControlPanelWorkflow.PanelStyle = VelmeTro.GUI.ControlPanelStyle.STEPS;
            this.m_ControlPanelWorkflow.ShowInTaskbar = false;
            this.m_ControlPanelWorkflow.Steps = 3;
            this.m_ControlPanelWorkflow.TabIndex = 0;
            this.m_ControlPanelWorkflow.Text = "Workflow";
            this.m_ControlPanelWorkflow.TopMost = false;
            
            m_TabControlWorkFlow = new VelmeTro.GUI.RALVONOTabControl();

			m_TabPageWorkflow = new System.Windows.Forms.TabPage();

            m_WorkflowRoiBleach = new FRAPXTWorkflowROIBleach();

            this.m_WorkflowRoiBleach.Location = new System.Drawing.Point(8, 35);
            this.m_WorkflowRoiBleach.Size = new System.Drawing.Size(480, 650);


            this.m_TabControlWorkFlow.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
              | System.Windows.Forms.AnchorStyles.Left)
              | System.Windows.Forms.AnchorStyles.Right));
			this.m_TabControlWorkFlow.Controls.Add(this.m_TabPageWorkflow);
			this.m_TabControlWorkFlow.Location = new System.Drawing.Point(11, 12);
			// The height of 15 matches a single page. The width is taken from the AOTF tab
			// control, so CreateTabControlAOTF must run before this method.
			this.m_TabControlWorkFlow.ItemSize = new System.Drawing.Size(this.m_TabControlAOTF.ItemSize.Width, 15);
			this.m_TabControlWorkFlow.Name = "m_TabControlWorkFlow";


			this.m_TabPageWorkflow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.m_TabPageWorkflow.Location = new System.Drawing.Point(0, 0);
			this.m_TabPageWorkflow.Name = "Workflow";
			this.m_TabPageWorkflow.Size = new System.Drawing.Size(337, 541);
			this.m_TabPageWorkflow.Text = "";

			
            // Nesting runs left panel, tab control, tab page, control panel, workflow view;
            // ResizeControls sizes each of them from its parent.
            this.m_PanelLeft.Controls.Add(this.m_TabControlWorkFlow);
			this.m_TabPageWorkflow.Controls.Add(this.m_ControlPanelWorkflow);
			this.m_ControlPanelWorkflow.Controls.Add(this.m_WorkflowRoiBleach);
		}
		#endregion

        
		/// <summary>
		/// Maps page 0 to ROI_MODE and page 1 to SPOT_MODE; any other index writes nothing.
		/// </summary>
		private void m_TabControlROI_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_TabControlROI.SelectedIndex == 0)
			{
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Set((int)EFrapBleachMode.ROI_MODE);
            }
			if(m_TabControlROI.SelectedIndex == 1)
			{
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Set((int)EFrapBleachMode.SPOT_MODE);
            }
            // Called after the mode is written, and also when no index matched.
            SubjectManager.Update();
		}
	}
}
