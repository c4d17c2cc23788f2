/*
 * Builds and drives the bleach step of a FRAP wizard: a workflow guide on the left and, on the
 * right, a bleach-method tab control (ROI versus point or cell manipulation) above a laser tab.
 * The laser tab holds an AOTF module and, when a supercontinuum AOTF is listed, a white-laser
 * module. The constructor fetches two ROI sets and registers an observer on server FRAP state,
 * those sets and the white-laser flag. It then builds the three tab controls and only afterwards
 * sets m_bCreated, so that ResizeControls and CheckBleachMode can do work. Choosing a method tab
 * writes the bleach mode and ROI-set commands to shared state. Changes reported to the observer
 * feed back into CheckBleachMode, which sets which guide and laser tab are visible and keeps the
 * tab selection in step with the mode.
 */
using System;
using System.Drawing;
using VelmeTro.ApplicationWizard;
using System.Windows.Forms;
using HWServerConnection;
using SoftwarePatterns;
using BRABETIX;
using VelmeTro.GUI;
using VelmeTro.General;
using LASLife.Commands;
using LASLife.Modules;
using GUISubject.SubjectNodes;
using CommonDataStructures.ROIs;
using ROISet = CommonDataStructures.ROIs.ROISet;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASLife.FRAPWizard
{
	/// <summary>
	/// Wizard step page; panel1, panel2, m_PanelLeft, m_PanelMain and m_PanelBottom come from the
	/// base StepPage, are sized in InitializeComponent and are filled by the Create methods.
	/// </summary>
	public class PageFRAPBleach : StepPage

	{
        /// <summary>
        /// Set at the end of the constructor. OnResize and CheckBleachMode do nothing until it is
        /// true, because both dereference controls built by the Create methods, and setting Size in
        /// InitializeComponent can already raise a resize.
        /// </summary>
        private bool m_bCreated = false;
        /// <summary>
        /// Receives change notifications for the subject entries registered in the constructor;
        /// owned by this page and disposed in Dispose.
        /// </summary>
        private IObserver m_Observer = null;

        /// <summary>
        /// Laser tab; ResizeControls places it below the ROI tab control, or in its place when that
        /// control is hidden.
        /// </summary>
        private RALVONOTabControl            m_TabControlAOTF = null;
        /// <summary>
        /// Bleach-method selector; its selected index maps to a bleach mode through m_iTabIndexROI
        /// and m_iTabIndexPoint.
        /// </summary>
        private RALVONOTabControl            m_TabControlROI = null;
        
        private RALVONOTabControl            m_TabControlWorkFlow = null;

        /// <summary>
        /// Hosts the three workflow guides stacked on the same bounds; CheckBleachMode decides
        /// which of them is visible.
        /// </summary>
        private LMSControlPanel          m_ControlPanelWorkflow = null;
        
        private TabPage                  m_TabPageNormalAOTF = null;
        private TabPage                  m_TabPageBleachROI = null;
        private TabPage                  m_TabPageBleachPoint = null;
        private TabPage                  m_TabPageWorkflow = null;

        /// <summary>
        /// ROI guide, shown in ROI mode when zoom-in is available.
        /// </summary>
        private FRAPWorkflowROIBleach    m_WorkflowRoiBleach = null;
        /// <summary>
        /// Guide shown for point bleaching and for cell manipulation.
        /// </summary>
        private FRAPWorkflowSPOTBleach   m_WorkflowSpotBleach = null;
        /// <summary>
        /// ROI guide variant, shown in ROI mode when zoom-in is not available.
        /// </summary>
        private FRAPRSWorkflowROIBleach  m_WorkflowRSRoiBleach = null;

        private ModuleAOTF               m_ModuleAOTF = null;
        /// <summary>
        /// Created only when the AOTF list holds a supercontinuum-visible entry, so every use
        /// checks it for null.
        /// </summary>
        private ModuleWhiteLaser         m_ModuleWhiteLaser = null;

        private ModuleFRAPBleachROIs     m_ModuleBleachROIMethods = null;
        /// <summary>
        /// Module on the point page, which serves cell manipulation when that is enabled.
        /// </summary>
        private ModuleBleach             m_ModuleBleachPointMethods = null;

        /// <summary>
        /// Beampark ROI scan set; once it holds at least one ROI, the laser tab becomes visible in
        /// point mode.
        /// </summary>
        private ROISet                   m_bleachROISet;
        /// <summary>
        /// Cell-manipulation ROI set; once it holds at least one ROI, the laser tab becomes visible
        /// in cell mode.
        /// </summary>
        private ROISet                   m_manipulationROISet;

        /// <summary>
        /// Tab positions of the ROI page and the point page: 0 and 1 normally, swapped to 1 and 0
        /// with cell manipulation. After CreateTabControlROI they always differ, so a selection
        /// matches at most one of them.
        /// </summary>
        private int                      m_iTabIndexROI;
        private int                      m_iTabIndexPoint;

        /// <summary>
        /// Lower bound for the white-laser module width and for the right-column width computed in
        /// ResizeControls.
        /// </summary>
        private int                      m_ModuleWhiteLaserMinWidth = 670;

        public PageFRAPBleach()
		{
           m_SetFrameLayout = false;
            m_bleachROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_BeamparkROIScan);
            m_manipulationROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_CellManipulationROI);
            m_Observer = SubjectManager.CreateObserver("PageFRAPBleach");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            // Each registered entry can raise OnUpdateObserver, and the handler then tests which
            // of them changed.
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoBleachPointInsteadOfROI);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoCellManipulation);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled);

            // The sets' entries are observed because CheckBleachMode reads their Count to decide
            // the laser tab's visibility.
            m_Observer.Register(m_bleachROISet.SubjectEntry);
            m_Observer.Register(m_manipulationROISet.SubjectEntry);

            m_Observer.Register(GUISubject.GUISubjectNode.Instance.IsWhiteLaserActive);
            
            // InitializeComponent sets the base panel sizes, which the Create methods and
            // ResizeControls read afterwards.
            InitializeComponent();

            // All three tab controls must exist before ResizeControls, which dereferences each of
            // them.
            CreateTabControlAOTF();
            CreateTabControlROI();
            CreateTabControlWorkFlow();

            m_bCreated = true;
            // Now we need to resize our controls to fit a little better to the current dialog
            ResizeControls();
            // Applies the initial guide and laser-tab visibility from the current server state,
            // now that m_bCreated is set.
            CheckBleachMode();
		}

        /// <summary>
        /// The observer is disposed and cleared before the base dispose, so a repeated Dispose call
        /// skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_Observer != null)
            {
                m_Observer.Dispose();
                m_Observer = null;
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Size = new System.Drawing.Size(784, 482);
            // 
            // m_PanelLeft
            // 
            m_PanelLeft.Size = new System.Drawing.Size(488, 418);
            m_PanelLeft.TabIndex = 1;
            // 
            // panel2
            // 
            panel2.Size = new System.Drawing.Size(784, 418);
            // 
            // m_PanelBottom
            // 
            m_PanelBottom.Location = new System.Drawing.Point(0, 418);
            // 
            // m_PanelMain
            // 
            m_PanelMain.Location = new System.Drawing.Point(488, 0);
            m_PanelMain.Size = new Size(296, 418);
            m_PanelMain.TabIndex = 2;
            // 
            // PageFRAPBleach
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.Name = "PageFRAPBleach";
            this.Size = new System.Drawing.Size(800, 556);
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }
		#endregion

        /// <summary>
        /// CheckBleachMode can run several times in one notification. Each run recomputes
        /// visibility and selection from the current state and writes SelectedIndex only when it
        /// differs, so repeated runs settle to the same result.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode))
            {
                CheckBleachMode();
            }
            if (m_Observer.HasEntryChanged(m_bleachROISet.SubjectEntry) || m_Observer.HasEntryChanged(m_manipulationROISet.SubjectEntry))
            {
                CheckBleachMode();
            }
            if (m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.IsWhiteLaserActive))
            {
                // A white-laser change only swaps which laser module is shown.
                InitModuleWhiteLaser();
            }
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled))
            {
                CheckBleachMode();
            }

        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The flag is already true from the constructor; setting it again keeps resize
            // handling enabled once the control is created.
            m_bCreated = true;
        }

        public override void OnShowStep()
        {
            base.OnShowStep();

            // The tab handler makes the same call after writing state; running it when the step is
            // shown lets registered observers process pending changes.
            SubjectManager.Update();
        }

        /// <summary>
        /// This method is called before the wizard goes to the next page. If user input is not valid, e.Cancel is to be set to true,
        /// to not change the step. This method is called also the first time also for the first page.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">change step event args</param>
        public override void ConfirmStepChange(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // No page-specific validation is done here; the outcome is whatever the base sets on
            // e.Cancel.
            base.ConfirmStepChange(sender,e);

        }

		/// <summary>
		/// On resize, make a few extra adjustements to make everything fit ok
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			// Do the normal behavior first
			base.OnResize (e);

			// Resize the controls
			if (m_bCreated)
			{
				// Without the m_bCreated guard this would reach modules that do not exist yet
				// during construction.
				ResizeControls();
			}
		}

		/// <summary>
		/// Resizes the controls to fit within the current page
		/// </summary>
		private void ResizeControls()
		{
            // Reading Handle ensures the window handle exists; the Graphics object itself is
            // released straight away.
            Graphics g = Graphics.FromHwnd(Handle);
            g.Dispose();

            // The ROI module is forced visible here, although in the small version
            // CreateTabControlROI disables it and hides its whole tab control.
            m_ModuleBleachROIMethods.Visible = true;

            // iOldTop is the top of the ROI tab control. iOldBase is a 10-pixel margin, used as
            // the modules' top offset and twice in the ROI tab height.
            int iOldTop = 0;
            int iOldBase = 10;

            if (m_ModuleWhiteLaser != null)
            {
                // The white-laser module gets at least 670 pixels, or the AOTF width if that is
                // wider.
                m_ModuleWhiteLaser.Width = Math.Max(m_ModuleWhiteLaserMinWidth, m_ModuleAOTF.Width);
            }
            // iMaxWidth is the widest of the AOTF module, the 670 minimum and the ROI module, and
            // the point module is stretched to it. Example: module widths of 600 and 500 give 670.
            int iMaxWidth = Math.Max(m_ModuleAOTF.Width, m_ModuleWhiteLaserMinWidth);
            iMaxWidth = Math.Max(iMaxWidth, m_ModuleBleachROIMethods.Width);
            m_ModuleBleachPointMethods.Width = iMaxWidth;
            
            // The left panel takes what remains after the right column plus 50 pixels; with panel2
            // at 784 and iMaxWidth at 670, that is 784 - 720 = 64.
            m_PanelLeft.Width = panel2.Width - (iMaxWidth+50);

            int iMaxHeight = Math.Max(m_ModuleBleachPointMethods.Height, m_ModuleBleachROIMethods.Height);
            // The tab strip is 15 high when only one page exists, which happens only for the ROI
            // page alone without point capability, and 30 otherwise.
            m_TabControlROI.ItemSize = new Size(m_TabControlROI.ItemSize.Width, m_TabControlROI.TabPages.Count==1?15:30);
            m_TabControlROI.Location = new System.Drawing.Point(0, iOldTop);
            // The height holds the taller module, a 10-pixel margin above and below and two strip
            // heights. Example: a tallest module of 200 with two pages gives 200 + 20 + 60 = 280.
            m_TabControlROI.Size = new System.Drawing.Size(m_PanelMain.Width-20, iMaxHeight + (2*iOldBase) + (2*m_TabControlROI.ItemSize.Height) );

            // Each module is centred in the tab control, then raised by one strip height.
            // Continuing the example, a 200-high module lands at (280 - 200) / 2 - 30 = 10, the
            // iOldBase margin.
            m_ModuleBleachPointMethods.Location = new Point((m_TabControlROI.Width - m_ModuleBleachPointMethods.Width)/2,(m_TabControlROI.Height - m_ModuleBleachPointMethods.Height)/2 - m_TabControlROI.ItemSize.Height);
            m_ModuleBleachROIMethods.Location = new Point((m_TabControlROI.Width - m_ModuleBleachROIMethods.Width)/2,(m_TabControlROI.Height - m_ModuleBleachROIMethods.Height)/2- m_TabControlROI.ItemSize.Height);

            // The laser tab height uses the Bottom of the laser module as currently placed, the
            // white-laser one when it exists. Because the module is then placed at y = 10, on
            // later calls that Bottom is 10 plus the module height.
            int iOldAOTFHeight = m_ModuleAOTF.Bottom;
            if (m_ModuleWhiteLaser != null)
            {
                iOldAOTFHeight = m_ModuleWhiteLaser.Bottom;
            }
   
            // The laser tab sits 35 pixels below the ROI tab control, or takes its top position
            // when that control reports Visible false, as it does after being hidden in the small
            // version.
            if (m_TabControlROI.Visible)
            {
                m_TabControlAOTF.Location = new System.Drawing.Point(0, m_TabControlROI.Bottom + 35);
            } else 
            {
                m_TabControlAOTF.Location = new System.Drawing.Point(0, m_TabControlROI.Top);
            }
            // Height: module bottom, plus strip height, plus 14 pixels.
            m_TabControlAOTF.Size = new System.Drawing.Size(m_PanelMain.Width-20, iOldAOTFHeight + m_TabControlAOTF.ItemSize.Height + 14);


            m_ModuleAOTF.Location = new System.Drawing.Point((m_TabControlAOTF.Width - m_ModuleAOTF.Width) / 2, iOldBase);
            if (m_ModuleWhiteLaser != null)
            {
                m_ModuleWhiteLaser.Location = new System.Drawing.Point((m_TabControlAOTF.Width - m_ModuleWhiteLaser.Width)/2,iOldBase);
            }

            // The workflow tab starts at x = 20 and fills the left panel, less a 50-pixel
            // allowance.
            m_TabControlWorkFlow.Location = new Point(20,0);
            m_TabControlWorkFlow.Size = new Size(m_PanelLeft.Width-50,m_PanelLeft.Height-m_TabControlWorkFlow.Top);
            
            m_ControlPanelWorkflow.Location = new Point(10, 5);
            // The control panel fills the workflow page minus side margins and one strip height.
            m_ControlPanelWorkflow.Size = new Size(m_TabPageWorkflow.Width - 20, m_TabPageWorkflow.Height - m_TabControlWorkFlow.ItemSize.Height);

            // All three guides get the same bounds, 35 pixels down inside the control panel; only
            // visibility tells them apart.
            m_WorkflowRoiBleach.Location = new Point(8, 35);
            m_WorkflowRoiBleach.Size = new Size(m_ControlPanelWorkflow.Width - 16, m_ControlPanelWorkflow.Height - 45);

            m_WorkflowRSRoiBleach.Location = new Point(8, 35);
            m_WorkflowRSRoiBleach.Size = new Size(m_ControlPanelWorkflow.Width - 16, m_ControlPanelWorkflow.Height - 45);

            m_WorkflowSpotBleach.Location = new Point(8, 35);
            m_WorkflowSpotBleach.Size = new Size(m_ControlPanelWorkflow.Width - 16, m_ControlPanelWorkflow.Height - 45);
        }

        /// <summary>
        /// Does nothing before m_bCreated is set. Called from the constructor and from the observer
        /// callback for bleach-mode, ROI-set and cell-manipulation changes.
        /// </summary>
        protected void CheckBleachMode()
        {
            if (m_bCreated)
            {
                bool bCanDoPointBleaching = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoBleachPointInsteadOfROI.Get();
                // UseBleachMode holds an int, read here as EFrapBleachMode and written back as an
                // int by the tab handler.
                EFrapBleachMode eFrapBleachMode = (EFrapBleachMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Get();


                // The spot guide needs both the point capability and point mode. In cell mode the
                // spot guide, with its cell manipulation texts, is shown.
                m_WorkflowSpotBleach.Visible = (bCanDoPointBleaching && (eFrapBleachMode == EFrapBleachMode.FrapBleachPoint))
                                            || (eFrapBleachMode == EFrapBleachMode.FrapBleachCell);

                // Zoom-in availability picks between the two ROI guides: in ROI mode exactly one
                // of them is visible, in other modes neither.
                bool bZoomIn = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ZoomIn.CanDoZoomIn.Get();

                m_WorkflowRoiBleach.Visible = (eFrapBleachMode == EFrapBleachMode.FrapBleachROI ) && bZoomIn;
                m_WorkflowRSRoiBleach.Visible = (eFrapBleachMode == EFrapBleachMode.FrapBleachROI) && !bZoomIn;
                // The laser tab always shows in ROI mode; in point or cell mode it shows only once
                // the matching ROI set holds at least one ROI. Example: point mode with an empty
                // beampark set hides it until a ROI is added, which the observer reports through
                // the set's SubjectEntry.
                m_TabControlAOTF.Visible = ((eFrapBleachMode == EFrapBleachMode.FrapBleachROI)
                                        || ((eFrapBleachMode == EFrapBleachMode.FrapBleachPoint) && (m_bleachROISet.Count>0))
                                        || (eFrapBleachMode == EFrapBleachMode.FrapBleachCell && (m_manipulationROISet.Count > 0)));
                
                // The selection follows the mode and is assigned only when different, because a
                // change can raise SelectedIndexChanged, which writes the mode again and issues
                // ROI-set commands. Cell mode leaves the selection as it is.
                if (eFrapBleachMode == EFrapBleachMode.FrapBleachROI && m_TabControlROI.SelectedIndex != m_iTabIndexROI)
                    m_TabControlROI.SelectedIndex = m_iTabIndexROI;
                else if (eFrapBleachMode == EFrapBleachMode.FrapBleachPoint && m_TabControlROI.SelectedIndex != m_iTabIndexPoint)
                    m_TabControlROI.SelectedIndex = m_iTabIndexPoint;
            }
        }

        /// <summary>
        /// When the white-laser module exists, exactly one of the two laser modules ends up
        /// visible, chosen by the white-laser flag.
        /// </summary>
        protected void InitModuleWhiteLaser()
        {
            bool bIsWhite = GUISubject.GUISubjectNode.Instance.IsWhiteLaserActive.Get();
            if (m_ModuleWhiteLaser != null)
            {
                m_ModuleWhiteLaser.Visible = bIsWhite;
            }
            m_ModuleAOTF.Visible = !bIsWhite;
        }

        /// <summary>
        /// Builds the laser tab: one page holding the AOTF module and, if created, the white-laser
        /// module at the same spot, with InitModuleWhiteLaser choosing which one is shown.
        /// </summary>
        protected void CreateTabControlAOTF()
        {
            // m_ModuleAOTF must exist before the loop, because InitModuleWhiteLaser sets its
            // visibility.
            m_ModuleAOTF = new ModuleAOTF();
            m_TabControlAOTF = new RALVONOTabControl();
            m_TabPageNormalAOTF = new TabPage();

            // Only the first matching AOTF creates a module; the break prevents a second one.
            foreach (ServerStateNode_AOTF aotfNode in ServerStateNode_Root.Instance.Confocal.AOTFList)
            {
                if (aotfNode.AOTFeType.Value == (int)EAotfQualifier.eSupercontinuumVisible)
                {
                    m_ModuleWhiteLaser = new ModuleWhiteLaser();
                    InitModuleWhiteLaser();
                    m_ModuleWhiteLaser.DisableWLLSpecialFeature(true);
                    break;
                }
            }
 
            // This tab control contains our AOTF configuration, so here's its initialization
            #region "TabControl for AOTF"
            // 
            // m_TabControlAOTF
            // 
            this.m_TabControlAOTF.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_TabControlAOTF.Location = new System.Drawing.Point(11, 12);
            this.m_TabControlAOTF.Name = "m_TabControlAOTF";
            // 
            // m_TabPageNormalAOTF
            //  
            m_TabPageNormalAOTF.Location = new System.Drawing.Point(10, 35);
            m_TabPageNormalAOTF.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
            m_TabPageNormalAOTF.Name = "Conventional Lasers";
            // Both modules go on the same page, and ResizeControls gives them the same top and
            // centres each.
            m_TabPageNormalAOTF.Controls.Add(m_ModuleAOTF);
            if (m_ModuleWhiteLaser != null)
            {
                m_TabPageNormalAOTF.Controls.Add(m_ModuleWhiteLaser);
            }

            this.m_TabControlAOTF.Controls.Add(m_TabPageNormalAOTF);
            #endregion

            this.m_PanelMain.Controls.Add(this.m_TabControlAOTF);

        }

        /// <summary>
        /// Builds the bleach-method tab control. Page order, and with it m_iTabIndexROI and
        /// m_iTabIndexPoint, depends on whether cell manipulation is enabled, and the initial
        /// selection follows the current bleach mode.
        /// </summary>
        protected void CreateTabControlROI()
        {
            m_ModuleBleachROIMethods = new ModuleFRAPBleachROIs();
            m_ModuleBleachPointMethods = new ModuleBleach();
            m_TabControlROI = new RALVONOTabControl();

            m_TabPageBleachROI = new TabPage();
            m_TabPageBleachPoint = new TabPage();


            // This tab control contains our ROI configuration, so here's its initialization
            #region "TabControl for ROI"
            // 
            // m_TabControlROI
            // 
            this.m_TabControlROI.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // The handler is attached before pages are added and selected, so a selection change
            // raised during setup also reaches it.
            this.m_TabControlROI.SelectedIndexChanged += new System.EventHandler(this.m_TabControlROI_SelectedIndexChanged);

            this.m_TabControlROI.Name = "m_TabControlROI";
            // 
            // m_TabPageBleachROI
            // 
            this.m_TabPageBleachROI.Location = new System.Drawing.Point(10, 35);
            this.m_TabPageBleachROI.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
            this.m_TabPageBleachROI.Name = "Bleach ROI";
            this.m_TabPageBleachROI.Text = "ROI";
            // 
            // m_TabPageBleachPoint
            // 
            this.m_TabPageBleachPoint.Location = new System.Drawing.Point(10, 35);
            this.m_TabPageBleachPoint.Name = "Bleach Point";
            this.m_TabPageBleachPoint.Text = "Bleach Point";

            // In the small version the ROI module is disabled here, and the whole tab control is
            // hidden further down.
            bool bSmall = (HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsSmallVersion.Value);
            if(bSmall)
                m_ModuleBleachROIMethods.Enabled = false;

            m_TabPageBleachROI.Controls.Add(m_ModuleBleachROIMethods);
            m_TabPageBleachPoint.Controls.Add(m_ModuleBleachPointMethods);

            #region Initial tab selection

            // Without cell manipulation the ROI page comes first. The point page is added only
            // with point capability; with the ROI page alone, no selection is set.
            if (!HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled.Value)
            {
                m_iTabIndexROI = 0;
                m_iTabIndexPoint = 1;
                m_TabControlROI.Controls.Add(m_TabPageBleachROI);
                if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoBleachPointInsteadOfROI.Value)
                {
                    
                    m_TabControlROI.Controls.Add(m_TabPageBleachPoint);
                    EFrapBleachMode bleachMode = (EFrapBleachMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Value;
                    if (bleachMode == EFrapBleachMode.FrapBleachPoint)
                    {
                        m_TabControlROI.SelectedIndex = m_iTabIndexPoint;
                    }
                    else
                    {
                        m_TabControlROI.SelectedIndex = m_iTabIndexROI;
                    }
                }
            }
            else
            { // CellManipulation instead of Bleach Point.
                // With cell manipulation the point page comes first and is added regardless of
                // point capability; any mode other than ROI selects it.
                m_iTabIndexROI = 1;
                m_iTabIndexPoint = 0;
                m_TabControlROI.Controls.Add(m_TabPageBleachPoint);
                m_TabControlROI.Controls.Add(m_TabPageBleachROI);
                EFrapBleachMode bleachMode = (EFrapBleachMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Value;
                if (bleachMode == EFrapBleachMode.FrapBleachROI)
                {
                    m_TabControlROI.SelectedIndex = m_iTabIndexROI;
                }
                else
                {
                    m_TabControlROI.SelectedIndex = m_iTabIndexPoint;
                }
                
            }
            
            // if below small make low part invisible
            bool   bSmallVersion = (HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsSmallVersion.Value);
            // Hiding the ROI tab control makes ResizeControls place the laser tab at its top.
            if (bSmallVersion)
            {
                m_TabControlROI.Visible = false;

            }
            #endregion


            #endregion
            this.m_PanelMain.Controls.Add(this.m_TabControlROI);
         }


        /// <summary>
        /// Builds the left side: a docked control panel inside a single unlabelled workflow tab,
        /// holding the three guides, of which CheckBleachMode later shows one.
        /// </summary>
        protected void CreateTabControlWorkFlow()
        {
            // create control panel that provides the bleach ROI  workflow
            m_ControlPanelWorkflow = new LMSControlPanel();

            // configure control panel
            this.m_ControlPanelWorkflow.Animation = true;
            this.m_ControlPanelWorkflow.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left;
            this.m_ControlPanelWorkflow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.m_ControlPanelWorkflow.CaptionLine = true;
            this.m_ControlPanelWorkflow.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.m_ControlPanelWorkflow.ExtendedHeight = 0;
            this.m_ControlPanelWorkflow.Floating = false;
            this.m_ControlPanelWorkflow.FloatingState = false;
            this.m_ControlPanelWorkflow.Font = VelmeTro.General.FontHelper.DefaultFont;
            this.m_ControlPanelWorkflow.HelpIcon = false;
            this.m_ControlPanelWorkflow.LMSContextMenu = null;
            this.m_ControlPanelWorkflow.Location = new System.Drawing.Point(8, 4);
            this.m_ControlPanelWorkflow.Size = new System.Drawing.Size(600, 400);
            this.m_ControlPanelWorkflow.MdiParent = null;
            this.m_ControlPanelWorkflow.Name = "m_ControlPanelWorkflow";
            this.m_ControlPanelWorkflow.Owner = null;
            this.m_ControlPanelWorkflow.PanelState = VelmeTro.GUI.ControlPanelState.Docked;
            this.m_ControlPanelWorkflow.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Standard;
            this.m_ControlPanelWorkflow.ShowInTaskbar = false;
            this.m_ControlPanelWorkflow.Steps = 3;
            this.m_ControlPanelWorkflow.TabIndex = 0;
            this.m_ControlPanelWorkflow.Text = "Workflow";
            this.m_ControlPanelWorkflow.TopMost = false;

            m_TabControlWorkFlow = new RALVONOTabControl();
            m_TabPageWorkflow = new TabPage();
            m_WorkflowRoiBleach = new FRAPWorkflowROIBleach();
            m_WorkflowSpotBleach = new FRAPWorkflowSPOTBleach();
            m_WorkflowRSRoiBleach = new FRAPRSWorkflowROIBleach();

            bool bSmallVersion  = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsSmallVersion.Get();
            bool bCellManip     = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled.Get();

            // The ROI guide's texts change for the small version or for cell manipulation; the
            // spot guide's texts change only for cell manipulation.
            if (bSmallVersion || bCellManip)
            {
                m_WorkflowRoiBleach.ChangeTexts(bSmallVersion, bCellManip);
            }

            if (bCellManip)
            {
                m_WorkflowSpotBleach.ChangeTexts(bCellManip);
            }

            // These bounds are provisional; ResizeControls recomputes them from the control panel
            // size.
            m_WorkflowRoiBleach.Location = new System.Drawing.Point(8, 35);
            m_WorkflowRoiBleach.Size = new System.Drawing.Size(480, 650);

            m_WorkflowSpotBleach.Location = new System.Drawing.Point(8, 35);
            m_WorkflowSpotBleach.Size = new System.Drawing.Size(480, 650);
 
            m_WorkflowRSRoiBleach.Location = new System.Drawing.Point(8, 35);
            m_WorkflowRSRoiBleach.Size = new System.Drawing.Size(480, 650);

            // 
            // m_TabControlWorkFlow
            // 
            this.m_TabControlWorkFlow.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_TabControlWorkFlow.Controls.Add(m_TabPageWorkflow);
            this.m_TabControlWorkFlow.Location = new System.Drawing.Point(11, 12);
            // The single-page strip is kept 15 pixels high, the same height ResizeControls uses
            // for a one-page ROI tab control.
            this.m_TabControlWorkFlow.ItemSize = new Size(m_TabControlWorkFlow.ItemSize.Width, 15);
            this.m_TabControlWorkFlow.Name = "m_TabControlWorkFlow";
            this.m_TabPageWorkflow.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (165)), ((System.Byte) (166)),
                                                                             ((System.Byte) (161)));
            this.m_TabPageWorkflow.Location = new System.Drawing.Point(0, 0);
            this.m_TabPageWorkflow.Name = "Workflow";
            this.m_TabPageWorkflow.Size = new System.Drawing.Size(337, 541);
            this.m_TabPageWorkflow.Text = "";



            // Nesting runs m_PanelLeft, workflow tab control, page, control panel, guides;
            // ResizeControls sizes them in that order.
            m_PanelLeft.Controls.Add(m_TabControlWorkFlow);

            m_TabPageWorkflow.Controls.Add(m_ControlPanelWorkflow);
            m_ControlPanelWorkflow.Controls.Add(m_WorkflowRoiBleach);
            m_ControlPanelWorkflow.Controls.Add(m_WorkflowRSRoiBleach);
            m_ControlPanelWorkflow.Controls.Add(m_WorkflowSpotBleach);

        }

        /// <summary>
        /// Turns a tab choice into shared state: the bleach mode, the viewer's current ROI set, and
        /// add, remove or visibility commands on ROI sets. At most one branch runs; with no
        /// selection (-1) neither runs, and only SubjectManager.Update is called.
        /// </summary>
        private void m_TabControlROI_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // here change behavior of state depending on which bleaching method is the preferred
            bool bCellManipulation = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled.Get();
            if (m_TabControlROI.SelectedIndex == m_iTabIndexROI)
            {
                // The desired method is ROI bleaching
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Set((int) EFrapBleachMode.FrapBleachROI);


                // select the ROI scan set and remove the bleach point / cell manipulation set
                MultipleViewerSubjectNode.Instance.CurrentROISetID.Set(ROIRepository.ROISetID_ConfocalROIScan);
                // Removes the set the point page added: the cell-manipulation set when cell
                // manipulation is enabled, otherwise the beampark set.
                Command_RemoveROISet removeROISetCommand = new Command_RemoveROISet();
                if (bCellManipulation)
                    removeROISetCommand.ROISetID = ROIRepository.ROISetID_CellManipulationROI;
                else
                    removeROISetCommand.ROISetID = ROIRepository.ROISetID_BeamparkROIScan;
                removeROISetCommand.Do();
                // make ROI scan ROIs visible
                Command_ChangeROISetVisibility unHideROIScanROIsCommand = new Command_ChangeROISetVisibility();
                unHideROIScanROIsCommand.ROISetID = ROIRepository.ROISetID_ConfocalROIScan;
                unHideROIScanROIsCommand.bShow = true;
                unHideROIScanROIsCommand.Do();
            }
            // With cell manipulation the point page sets cell mode and adds the manipulation set;
            // otherwise it sets point mode and adds the beampark set. Either way the confocal ROI
            // scan set is hidden.
            if (m_TabControlROI.SelectedIndex == m_iTabIndexPoint)
            {
                // The desired method is point bleaching


                if (bCellManipulation)
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Set((int)EFrapBleachMode.FrapBleachCell);
                    MultipleViewerSubjectNode.Instance.CurrentROISetID.Set(ROIRepository.ROISetID_CellManipulationROI);
                    Command_AddROISet addROISetCommand = new Command_AddROISet();
                    addROISetCommand.ROISetID = ROIRepository.ROISetID_CellManipulationROI;
                    addROISetCommand.Do();
                }
                else
                {
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Set((int)EFrapBleachMode.FrapBleachPoint);
                    MultipleViewerSubjectNode.Instance.CurrentROISetID.Set(ROIRepository.ROISetID_BeamparkROIScan);
                    Command_AddROISet addROISetCommand = new Command_AddROISet();
                    addROISetCommand.ROISetID = ROIRepository.ROISetID_BeamparkROIScan;
                    addROISetCommand.Do();
                }
                Command_ChangeROISetVisibility hideROIScanROIsCommand = new Command_ChangeROISetVisibility();
                hideROIScanROIsCommand.ROISetID = ROIRepository.ROISetID_ConfocalROIScan;
                hideROIScanROIsCommand.bShow = false;
                hideROIScanROIsCommand.Do();

            }
            // The mode written above is one of the observer's entries, so this update can reach
            // CheckBleachMode. Since the current selection already matches that mode,
            // CheckBleachMode does not change the tab again.
            SubjectManager.Update();

        }
	}
}
