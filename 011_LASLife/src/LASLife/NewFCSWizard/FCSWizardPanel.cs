/*
 * Hosts the four-step FCS wizard (set corr-ring, setup imaging, setup FCS, measurement) and keeps
 * it in step with the hardware server. The wizard asks to change pages; ChangeStep checks that no
 * FCS run or scan is active, adjusts laser lines, detector methods, the FCS filter-wheel flag and
 * the workflow tab, and returns a server command that StepChanging executes. An observer feeds
 * server changes back: the server's current FCS step drives which page is shown, and run or scan
 * state locks or unlocks navigation. Tab controls and workflow modules are static, so every panel
 * instance reuses them. Closing or disposing restores the global GUI flags the wizard changed.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;

using VelmeTro.ApplicationWizard;

using LASLife.FCSWizard;
using LASLife.Modules;

using GUISubject.SubjectNodes;

using SoftwarePatterns;


using ResLibrary;

using CommonDataStructures.ROIs;

using LASLife.Viewer;
using LASLife.Commands;

using BRABETIX;
using HWServerConnection;

using ROISet = CommonDataStructures.ROIs.ROISet;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASLife.NewFCSWizard
{
	/// <summary>
	/// The wizard page shown always follows the server's CurrentFCSStep, not local clicks alone: a
	/// page change becomes a server command, and the resulting step change comes back through the
	/// observer.
	/// </summary>
	public class FCSWizardPanel : System.Windows.Forms.Panel
	{     
		private VelmeTro.ApplicationWizard.RALVONOWizardControl m_Wizard;
        /// <summary>
        /// Created in the constructor and disposed in Dispose; every Set on a subject node here is
        /// followed by Update so OnUpdateObserver sees the change.
        /// </summary>
        private IObserver                           m_Observer;
        /// <summary>
        /// Static, like the other tab controls and workflow modules: each is created on first need
        /// and reused by every later panel, so it outlives any one instance.
        /// </summary>
        private static LASLife.TabPages.TabControlSetupStepFCS m_TabControlSetupFCS;
        private MultipleViewerSubjectNode m_ViewerSubject;
		private static LASLife.TabPages.TabControlAcquire         m_TabAcquire;

		/// <summary>
		/// Global overview index saved when the wizard is entered, so that closing can put it back.
		/// </summary>
		private int nLastOverviewValue;

		private FCS_Logic   m_FCS_Logic;

		private static LASLife.TabPages.TabControlBeamPath        m_TabBeamPath;


		private static ModuleFCSSetupImagingWorkflow       m_ModuleWorkflow;
		private static ModuleFCSCorringWorkflow				m_ModuleCorringWorkflow;

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Order matters: the observer is registered first, InitializeComponent creates m_Wizard,
		/// the tab controls exist before the pages are built, and InitStep runs only after the
		/// pages are added so ShowStep can find them.
		/// </summary>
		public FCSWizardPanel()
		{
            m_Observer = SubjectManager.CreateObserver("FCSWizardForm");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.DisableFormCreated);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState);
			this.BackColor = VelmeTro.General.LMSColor.GrayWhite;

			InitializeComponent();

			// These reuse the static tab controls if an earlier panel already created them, and
			// reapply their layout settings.
			CreateTabControlAcquire();
			CreateTabControlBeamPath();
			CreateTabControlSetup();

            m_ViewerSubject = MultipleViewerSubjectNode.Instance;
            m_Observer.Register(m_ViewerSubject.CurrentImageID);

			this.BackColor = System.Drawing.Color.WhiteSmoke; //#F5F5F5	WhiteSmoke
			Screen[] myScreens = Screen.AllScreens;
			// SetChildPanelSize sizes the wizard to this panel's client area; it also runs on
			// every later resize.
			if (myScreens.Length > 0)
			{
				SetChildPanelSize();
			}
	
			// Replaces the designer's placeholder title set in InitializeComponent.
			m_Wizard.Title = "FCS";

			m_Wizard.WizardClosing			+= new System.ComponentModel.CancelEventHandler(Wizard_WizardClosing);
			m_Wizard.StepChanging			+= new System.ComponentModel.CancelEventHandler(m_Wizard_StepChanging); 
			AddPages();

			// Steps start unlocked; OnUpdateObserver locks them again while an FCS run is active
			// or a scan is not idle.
			m_Wizard.EnableAllSteps(true);
			m_Wizard.SetWidthOfArrows(150);

			m_Wizard.OverViewPageTitle = "FCS";
			m_Wizard.OverViewPageDescription = "Shows the basic principle of the FCS-Wizard. This wizard guides through the experiment in 4 steps:";

			// The overview page uses the full panel width and leaves 110 pixels of height, e.g.
			// 830x650 gives 830x540.
			m_Wizard.OverViewPageSize = new System.Drawing.Size( this.Width, this.Height - 110 );

			m_FCS_Logic = new FCS_Logic();

			InitStep();

			{
				// These two modules are marked unavailable for as long as the wizard is open;
				// Wizard_WizardClosing sets an empty list to release them.
				ArrayList arrayList = new ArrayList();
				arrayList.Add("ModuleLambdaScan");
				arrayList.Add("ModuleSequentialScan");
				GUISubject.GUISubjectNode.Instance.NotAvailableModules.Set(arrayList);
			}
			// Processes any changes already pending, including the current step shown by InitStep.
			m_Observer.Update();

            int nPos = 0;
            int nNum = 0;
            // For each visible-range AOTF, one laser line is read at a running index that grows
            // only on visible AOTFs; a wavelength of 476 or 496 is stored into the matching
            // blocked-line field.
            foreach (ServerStateNode_AOTF aot in HWServerConnection.ServerStateNode_Root.Instance.Confocal.AOTFList)
            {
                string strAOTFType = aot.AOTFType.Get();
                EAotfQualifier aotfQ = (EAotfQualifier)(aot.AOTFeType.Get());
                if (aotfQ == EAotfQualifier.eVisible)
                {
                    ServerStateNode_AOTFLaserLine laserLine = (ServerStateNode_AOTFLaserLine)aot[nPos++];
                    nNum = laserLine.WaveLength.Get();
                    if (nNum == 476)
                    {
                        nBlockedLineAOTF476 = laserLine.WaveLength.Get();
                    }
                    if (nNum == 496)
                    {
                        nBlockedLineAOTF496 = laserLine.WaveLength.Get();
                    }
                }
            }

			// Lets macros switch steps through ChangeStep(EFCS_Step); Dispose clears this delegate
			// again.
			MacroInterface.MacroServer.ChangeFCSWizardStep = new MacroInterface.MacroServer.ChangeFCSStep(ChangeStep);

            // Cleared again when the wizard closes.
            ModuleFCSpointFunctions.Instance.m_fcsactive = true;

		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Guards against running the cleanup twice.
			if (!IsDisposed)
			{
                // Undoes the FCS-specific GUI state: crosshair mode off, blocked AOTF lines
                // enabled again, detector methods enabled, FCS filter-wheel flag off.
                DisposeCrossHair();

				EnableAOTFlines();

				EnableDetectorMethods(true);
				EnableFcsFW(false);
				m_Wizard.WizardClosing -= new System.ComponentModel.CancelEventHandler(Wizard_WizardClosing);
				m_Wizard.StepChanging -= new System.ComponentModel.CancelEventHandler(m_Wizard_StepChanging);
				m_Wizard.Dispose();

				// The static tab control outlives this panel, so both workflow pages are taken out
				// of it here.
				m_TabAcquire.RemoveWorkflowTabPage(m_ModuleWorkflow);
                m_TabAcquire.RemoveWorkflowTabPage(m_ModuleCorringWorkflow);

                if (m_Observer != null)
                    m_Observer.Dispose();

                m_FCS_Logic.Dispose();

				if (components != null) 
				{
					components.Dispose();
				}
				// Unhooks the macro server so it no longer calls into a disposed panel.
				MacroInterface.MacroServer.ChangeFCSWizardStep = null;
			}
			base.Dispose( disposing );
			m_Wizard = null;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			SetChildPanelSize();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			SetChildPanelSize();
		}
		
		// set the child panel size
		private void SetChildPanelSize()
		{
			// get the client region size
			Rectangle clientRectangle = new Rectangle(new System.Drawing.Point(0, 0),	this.ClientSize);

			// inflate to make a small border
			clientRectangle.Inflate(-10, -25);
        
			// set location and size of child panel control
			m_Wizard.Location = new System.Drawing.Point(5,5);
			// Inflate(-10, -25) shrinks each side, so width drops by 20 and height by 50; a client
			// area of 830x650 gives a wizard of 810x600 at (5,5).
			m_Wizard.Size = new System.Drawing.Size(clientRectangle.Width, clientRectangle.Height);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() 
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FCSWizardPanel));
			TakeCareOverviewValue(true);
			this.m_Wizard = new VelmeTro.ApplicationWizard.RALVONOWizardControl();
			this.SuspendLayout();
			// 
			// m_Wizard
			// 
			this.m_Wizard.Animation = true;
			this.m_Wizard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_Wizard.CaptionLine = true;
			this.m_Wizard.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.m_Wizard.ExtendedHeight = 650;
			this.m_Wizard.FirstStep = "";
			this.m_Wizard.Floating = false;
			this.m_Wizard.FloatingState = false;
			this.m_Wizard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.m_Wizard.HelpIcon = false;
			this.m_Wizard.RALVONOContextMenu = null;
			this.m_Wizard.Location = new System.Drawing.Point(0, 0);
			this.m_Wizard.MdiParent = null;
			this.m_Wizard.Name = "m_Wizard";
			this.m_Wizard.OverViewPageDescription = "Shows the sequence of steps that will be performed";
			this.m_Wizard.OverViewPageSize = new System.Drawing.Size(816, 712);
			this.m_Wizard.OverViewPageTitle = "m_Wizard Overview";
			this.m_Wizard.Owner = null;
			this.m_Wizard.PanelState = VelmeTro.GUI.ControlPanelState.Extended;
			this.m_Wizard.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Normal;
			this.m_Wizard.ShowInTaskbar = false;
			this.m_Wizard.Size = new System.Drawing.Size(830, 650);
			this.m_Wizard.Steps = 3;
			this.m_Wizard.TabIndex = 0;
			this.m_Wizard.Text = "";
			this.m_Wizard.Title = "m_Wizard Title";
			this.m_Wizard.TopMost = false;
			// 
			// FCSWizard
			// 
			this.ClientSize = new System.Drawing.Size(830, 650);
			this.Controls.Add(this.m_Wizard);
			this.Name = "FCSWizard";
			this.Text = "";

			this.Controls.SetChildIndex(this.m_Wizard, 0);
			this.ResumeLayout(false);

		}	

		#endregion

        /// <summary>
        /// Each registered entry is checked on its own, so one update can handle several changes in
        /// a row.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.DisableFormCreated))
            {
                if(GUISubject.GUISubjectNode.Instance.DisableFormCreated.Get()==true)
                    this.BringToFront();
            }

            // Server-driven step changes, including those caused by our own commands, move the
            // visible page.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep))
            {
                EFCS_Step step = (EFCS_Step)(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Get());
                ShowStep(step);
            }

            // A new image in the viewer may be RGB, in which case the current ROI set is reset.
            if (m_Observer.HasEntryChanged(m_ViewerSubject.CurrentImageID))
            {
                CheckRoiSetVisible();
            }
            // While FCS is running, every step and the close step are locked so the experiment
            // cannot be left mid-run.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning))
            {
                bool bEnable = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning.Get();
                if (bEnable)
                {
                    m_Wizard.EnableAllSteps(false);
                    m_Wizard.DisableCloseStep(true);
                }
                else
                {
                    m_Wizard.EnableAllSteps(true);
                    m_Wizard.DisableCloseStep(false);
                }
                m_Wizard.Refresh();
            }
            // Handled after IsRunning, so when both change in one update the scan state decides
            // the final enable state.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState))
            {
                EScanState eState = (EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get();
                bool bEnable = eState == EScanState.eScanIdle;

                m_Wizard.EnableAllSteps(bEnable );
				m_Wizard.DisableCloseStep(!bEnable);
            }
        }

		/// <summary>
		/// Exposes the shared static tab controls to the wizard pages, which get this panel in
		/// their constructors.
		/// </summary>
		public LASLife.TabPages.TabControlBeamPath TabBeamPath
		{
			get
			{
				return m_TabBeamPath;
			}
		}

		public LASLife.TabPages.TabControlAcquire TabAcquire
		{
			get
			{
				return m_TabAcquire;
			}
		}

		public LASLife.TabPages.TabControlSetupStepFCS TabSetupMeasurement
		{
			get
			{
				return m_TabControlSetupFCS;
			}
		}

		/// <summary>
		/// Builds the acquire tab once and inserts the imaging workflow page; the corr-ring
		/// workflow module is only created here and is inserted later by ChangeStep.
		/// </summary>
		protected void CreateTabControlAcquire()
		{
			if (m_TabAcquire == null)
			{
				m_TabAcquire = new LASLife.TabPages.TabControlAcquire(false);
			}

			m_TabAcquire.BackColor = this.BackColor;
			m_TabAcquire.Visible = true;
			m_TabAcquire.TabLocation = new System.Drawing.Point( 2, 0 );
			m_TabAcquire.XOffset = 2;
			m_TabAcquire.YOffset = 2;
			m_TabAcquire.ShowExperimentPage = true;
			// The second BackColor assignment below overrides the first one copied from this
			// panel.
			m_TabAcquire.SelectedIndex      = 1;

			m_TabAcquire.BackColor		    = VelmeTro.General.LMSColor.GrayWhite;

			if (m_ModuleWorkflow == null)
			{
				m_ModuleWorkflow = new ModuleFCSSetupImagingWorkflow();
			}

			m_TabAcquire.InsertWorkflowTabPage("Workflow", m_ModuleWorkflow, true);

			if (m_ModuleCorringWorkflow == null)
			{
				m_ModuleCorringWorkflow = new ModuleFCSCorringWorkflow();
			}
		}

		/// <summary>
		/// Same create-once pattern as the acquire tab, without workflow pages.
		/// </summary>
		protected void CreateTabControlBeamPath()
		{
			if (m_TabBeamPath == null)
			{
				m_TabBeamPath = new LASLife.TabPages.TabControlBeamPath(false);
			}

			m_TabBeamPath.BackColor = this.BackColor;
			m_TabBeamPath.Visible = true;
			m_TabBeamPath.TabLocation = new System.Drawing.Point( 2, 0 );
			m_TabBeamPath.XOffset = 2;
			m_TabBeamPath.YOffset = 2;
			m_TabBeamPath.BackColor		  = VelmeTro.General.LMSColor.GrayWhite;
		}

		/// <summary>
		/// Same create-once pattern for the FCS setup tab.
		/// </summary>
		protected void CreateTabControlSetup()
		{
			if (m_TabControlSetupFCS == null)
			{
				m_TabControlSetupFCS = new LASLife.TabPages.TabControlSetupStepFCS(false);
			}

			m_TabControlSetupFCS.BackColor = this.BackColor;
			m_TabControlSetupFCS.Visible = true;
			m_TabControlSetupFCS.TabLocation = new System.Drawing.Point( 2, 0 );
			m_TabControlSetupFCS.XOffset = 2;
			m_TabControlSetupFCS.YOffset = 2;
			m_TabControlSetupFCS.ShowExperimentPage = true;
			m_TabControlSetupFCS.SelectedIndex = 1;
			m_TabControlSetupFCS.BackColor = VelmeTro.General.LMSColor.GrayWhite;
		}


		/// <summary>
		/// Pages are added in step order, StepNumber 1 to 4; each NextStep names the following
		/// page's StepTitle, and the last one names "Close".
		/// </summary>
		private void AddPages()
		{
			AddPage0();
			AddPage1();
			AddPage2();
			AddPage3();
		}

		/// <summary>
		/// StepTitle strings here must match StepName and the cases in ChangeStep, since steps are
		/// looked up by these names.
		/// </summary>
		private void AddPage0()
		{
			m_Observer.Update();

            PageFCSCorring pageFCSCorring = new PageFCSCorring(this);
			pageFCSCorring.StepTitle = "Set Corr-ring";
			pageFCSCorring.OverviewTitle = "Set Corr-ring:";
			pageFCSCorring.OverviewDescription = "All parameters for corr-ring correction are defined, save and reload of settings possible, access to beam park calibration tool.";
			pageFCSCorring.Title = "Step 0";
			pageFCSCorring.Description = "All parameters for corr-ring correction are defined, save and reload of settings possible, access to beam park calibration tool.";
			pageFCSCorring.NextStep = "Setup Imaging";
			pageFCSCorring.StepNumber = 1;
			// Pages are 70 pixels shorter than the wizard to leave room for its own controls; Dock
			// Fill then takes over layout.
			pageFCSCorring.Size = new System.Drawing.Size( this.Width , m_Wizard.Height - 70);
			pageFCSCorring.Dock = DockStyle.Fill;

			pageFCSCorring.OverviewImage =  ResObj.Instance.GetBitmap("SMDFCSCorring_Step1") as Image;
			m_Wizard.AddPage(pageFCSCorring);
			// AddPage1 assigns FirstStep again, so the wizard's first step ends as "Setup
			// Imaging".
			m_Wizard.FirstStep = pageFCSCorring.StepTitle;
		}

		private void AddPage1()
		{
			m_Observer.Update();

			PageFCSSetupImaging pageFCSSetupImaging = new PageFCSSetupImaging(this);
			pageFCSSetupImaging.StepTitle = "Setup Imaging";
			pageFCSSetupImaging.OverviewTitle = "Setup Imaging:";
			pageFCSSetupImaging.OverviewDescription = "All parameters for normal imaging are defined, save and reload of settings possible, access to beam park calibration tool.";
			pageFCSSetupImaging.Title = "Step 1";
			pageFCSSetupImaging.Description = "All parameters for normal imaging are defined, save and reload of settings possible, access to beam park calibration tool.";
			pageFCSSetupImaging.NextStep = "Setup FCS";
			pageFCSSetupImaging.StepNumber = 2;
			pageFCSSetupImaging.Size = new System.Drawing.Size( this.Width , m_Wizard.Height - 70);
			pageFCSSetupImaging.Dock = DockStyle.Fill;

			pageFCSSetupImaging.OverviewImage =  ResObj.Instance.GetBitmap("SMDFCSOverview_Step1") as Image;
			m_Wizard.AddPage(pageFCSSetupImaging);
			m_Wizard.FirstStep = pageFCSSetupImaging.StepTitle;
		}

		private void AddPage2()
		{
			PageFCSSetupFCS pageFCSSetupFCS = new PageFCSSetupFCS(this);
			pageFCSSetupFCS.StepTitle = "Setup FCS";
			pageFCSSetupFCS.OverviewTitle = "Setup FCS:";
			pageFCSSetupFCS.OverviewDescription = "All parameters for FCS-measurement are defined, FCS-settings can be saved and reloaded, test-measurements can be performed.";
			pageFCSSetupFCS.Title = "Step 2";
			pageFCSSetupFCS.Description = "All parameters for FCS-measurement are defined, FCS-settings can be saved and reloaded, test-measurements can be performed.";
			pageFCSSetupFCS.NextStep = "Measurement";
			pageFCSSetupFCS.StepNumber = 3;
			pageFCSSetupFCS.Size = new System.Drawing.Size( this.Width , m_Wizard.Height - 70);
			pageFCSSetupFCS.Dock = DockStyle.Fill;

			pageFCSSetupFCS.OverviewImage = ResObj.Instance.GetBitmap("SMDFCSOverview_Step2") as Image;

			m_Wizard.AddPage(pageFCSSetupFCS);
		}

		private void AddPage3()
		{
			PageFCSMeasurements pageFCSMeasurements = new PageFCSMeasurements(this);
			pageFCSMeasurements.StepTitle = "Measurement";
			pageFCSMeasurements.OverviewTitle = "Measurements:";
			pageFCSMeasurements.OverviewDescription = "Position of measurement points and measurement time are defined, snapshots with position markers can be done.";
			pageFCSMeasurements.Title = "Step 3";
			pageFCSMeasurements.Description = "Position of measurement points and measurement time are defined, snapshots with position markers can be done.";
			pageFCSMeasurements.StepNumber = 4;
			pageFCSMeasurements.NextStep = "Close";
			pageFCSMeasurements.Size = new System.Drawing.Size( this.Width , m_Wizard.Height - 70);
			pageFCSMeasurements.Dock = DockStyle.Fill;

			pageFCSMeasurements.OverviewImage = ResObj.Instance.GetBitmap("SMDFCSOverview_Step3") as Image;

			m_Wizard.AddPage(pageFCSMeasurements);
		}

        /// <summary>
        /// Undoes the global state the wizard set: overview index, FCS filter-wheel flag,
        /// main-frame lock, unavailable modules, the FCS-wizard flag and the point-function flag.
        /// </summary>
        private void Wizard_WizardClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            TakeCareOverviewValue(false);

            GUISubject.GUISubjectNode.Instance.EnableFcsFW.Set(false);

            GUISubject.GUISubjectNode.Instance.DisableMainFrame.Set(false);
            GUISubject.GUISubjectNode.Instance.NotAvailableModules.Set(new ArrayList());
            GUISubject.GUISubjectNode.Instance.IsFCSwizard.Set(false);

            ModuleFCSpointFunctions.Instance.m_fcsactive = false;


            // Pushes all the flag changes above to observers in one pass before the ROI sets are
            // cleared.
            SubjectManager.Update();

            // Empties the confocal, FCS beam-park and beam-park ROI sets so no FCS positions
            // remain after closing.
            ROISet roiSet0 = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_ConfocalROIScan);
            roiSet0.Clear();

            roiSet0 = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FCSBeamparkROIScan);
            roiSet0.Clear();

            roiSet0 = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_BeamparkROIScan);
            roiSet0.Clear();

            new Command_ActivateFCSWizard { bActivate = false }.Do();

            // Removes the FCS beam-park ROI set that InitStep added through CreateROISet.
            new Command_RemoveROISet { ROISetID = ROIRepository.ROISetID_FCSBeamparkROIScan }.Do();
		}

		/// <summary>
		/// Called with true from InitializeComponent and with false when the wizard closes.
		/// Example: a saved index of 3 is forced to 1 on entry and restored to 3 on close; a saved
		/// 1 needs no restore.
		/// </summary>
		private void TakeCareOverviewValue(bool bEnterWizard)
		{
			if (bEnterWizard)
			{
				nLastOverviewValue = VelmeTro.ApplicationWizard.RALVONOWizardFlowBar.OVERVIEW_ITEM_INDEX;
				if (VelmeTro.ApplicationWizard.RALVONOWizardFlowBar.OVERVIEW_ITEM_INDEX != 1)
					VelmeTro.ApplicationWizard.RALVONOWizardFlowBar.OVERVIEW_ITEM_INDEX = 1;
			}
			else
			{
				if (nLastOverviewValue != 1)
					VelmeTro.ApplicationWizard.RALVONOWizardFlowBar.OVERVIEW_ITEM_INDEX = nLastOverviewValue;
			}
		}

		/// <summary>
		/// Entry point for macros: returns null when the server is already at the requested step,
		/// otherwise the command from the name-based overload.
		/// </summary>
		private Command_ATL	ChangeStep(BRABETIX.EFCS_Step eStep)
		{
			if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Value != (int)eStep)
			{
				return ChangeStep(StepName(eStep));
			}
			return null;

		}

		
		/// <summary>
		/// Returns a command to activate the requested step, or null when an FCS run is active or
		/// the scan state is not idle; callers treat null as refusing the change. Example: "Setup
		/// FCS" while idle sets Step 3, blocks the AOTF lines and enables detector methods only if
		/// the internal FCS detector is used.
		/// </summary>
		private HWServerConnection.Command_ATL ChangeStep(string NextStep)
		{
            Command_ATL_FCS_ActivateDefinitionStep command = new Command_ATL_FCS_ActivateDefinitionStep();
            // The command targets the server's current ATL block, read at the moment the command
            // is built.
            command.BlockID = (uint)((ServerStateNode_ATL_BlockInfo)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock).BlockID.Get();
			
			bool bFCSBusy =	   HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get()
								|| HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning.Get();

			EScanState eState = (EScanState)( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get() );
			bool bCanChange = eState == EScanState.eScanIdle;

			// Both workflow pages are removed first, so after a successful change at most one of
			// them is inserted again below.
			m_TabAcquire.RemoveWorkflowTabPage(m_ModuleWorkflow);
            m_TabAcquire.RemoveWorkflowTabPage(m_ModuleCorringWorkflow);

			bool bInternFCSDet = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsInternFCSDetectorUsed.Value;

			if (!bFCSBusy)
			{
			    if (bCanChange)
			    {
					// A name with no case here, such as "" from StepName or "Close", still returns
					// the command, but this switch assigns it no step.
					switch(NextStep)
					{
						case "Overview":
                            command.Step = 0;
							DisposeCrossHair();
							break;
						case "Set Corr-ring":
                            command.Step = 1;
							DisposeCrossHair();
							EnableAOTFlines();

							EnableDetectorMethods(true);
							EnableFcsFW(true);
							m_TabAcquire.InsertWorkflowTabPage("Workflow", m_ModuleCorringWorkflow, true);
							break;
						case "Setup Imaging":
							command.Step = 2;
							DisposeCrossHair();
							EnableAOTFlines();

							EnableDetectorMethods(true);
							EnableFcsFW(true);
							m_TabAcquire.InsertWorkflowTabPage("Workflow", m_ModuleWorkflow, true);
							break;
						case "Setup FCS":
							command.Step = 3;
							// FCS setup and measurement block the AOTF lines and may reset the ROI
							// set for RGB images; the earlier steps unblock the lines and drop
							// crosshair mode.
							DisableAOTFlines();
							CheckRoiSetVisible();

							EnableDetectorMethods(bInternFCSDet ? true : false);
							EnableFcsFW(true);
							break;

						case "Measurement":
							command.Step = 4;
							DisableAOTFlines();
							CheckRoiSetVisible();
							EnableFcsFW(false);
							break;

					}

					return command;
				}
			}

            return null;
		}


		/// <summary>
		/// Cancels by default and only lets the page change go through once ChangeStep hands back a
		/// command, which is then executed.
		/// </summary>
		private void m_Wizard_StepChanging(object sender, System.ComponentModel.CancelEventArgs e)
		{
			VelmeTro.ApplicationWizard.CancelStepChangeMessageArgs x = e as VelmeTro.ApplicationWizard.CancelStepChangeMessageArgs;
			e.Cancel = true;

			Command_ATL command = ChangeStep(x.NextStepName);
			// if the command is available, tell the control that we don't cancel the event
			if (command != null)
			{
				e.Cancel = false;
				command.Do();
			}
		}

		private void CreateROISet()
		{
			new LASLife.Commands.Command_AddROISet { ROISetID = ROIRepository.ROISetID_FCSBeamparkROIScan }.Do();
		}

		/// <summary>
		/// Brings the wizard to the server's current step. In FCS setup it also blocks the AOTF
		/// lines and turns on crosshair mode. Any exception is traced and swallowed so construction
		/// of the panel continues.
		/// </summary>
		private void InitStep()
		{
			try
			{
            EFCS_Step step = (EFCS_Step)(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Get());

				ShowStep(step);

				// Adds the FCS beam-park ROI set; Wizard_WizardClosing removes it again.
				CreateROISet();
				if (step == EFCS_Step.eFCS_StepFCSSetup)
				{
					DisableAOTFlines();
					CreateCrosshair();
				}
			}
			catch (System.Exception exc)
			{
				DebugSystem.Trace(exc.ToString());
				return;
 
			}
		}
		/// <summary>
		/// Maps a server step to the wizard page title; an unmapped value gives "", which matches
		/// no page or ChangeStep case.
		/// </summary>
		private string StepName(EFCS_Step eStep)
		{
			switch (eStep)
			{
				case EFCS_Step.Setup_Corr:
					return "Set Corr-ring";
				case EFCS_Step.eFCS_StepOverview:
					return "Overview";
				case EFCS_Step.eFCS_StepImagingSetup:
					return "Setup Imaging";
				case EFCS_Step.eFCS_StepFCSSetup:
					return "Setup FCS";
				case EFCS_Step.eFCS_StepMeasurement:
					return "Measurement";
			}
			return "";
		}
		private void ShowStep(EFCS_Step eStep)
		{
			m_Wizard.ShowStep(StepName(eStep));
		}

		/// <summary>
		/// Wavelengths of the two laser lines blocked during FCS setup and measurement, possibly
		/// replaced in the constructor from the visible AOTF lines.
		/// </summary>
		private int nBlockedLineAOTF476 = 476;
		private int nBlockedLineAOTF496 = 496;

		/// <summary>
		/// Only leaves crosshair mode if it is active, so other ROI tools in use are not reset.
		/// </summary>
		private void DisposeCrossHair()
		{
			LASLife.Viewer.Decorator.EViewerROIMode eMode = m_ViewerSubject.RoiButtons.CurrentRoiAction.Get();
			if (eMode == LASLife.Viewer.Decorator.EViewerROIMode.eCreateCrossHair)
			{
				m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
				m_Observer.Update();
			}
		}

		/// <summary>
		/// Switches the viewer into crosshair mode only when it is not already in it, then
		/// propagates the change.
		/// </summary>
		private void CreateCrosshair()
		{
			LASLife.Viewer.Decorator.EViewerROIMode eMode = m_ViewerSubject.RoiButtons.CurrentRoiAction.Get();
			if (eMode != LASLife.Viewer.Decorator.EViewerROIMode.eCreateCrossHair)
			{
				m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eCreateCrossHair);
				m_Observer.Update();
			}
		}

		/// <summary>
		/// For an RGB image in the viewer, the current ROI set ID is set to 0; a missing image or a
		/// non-RGB image leaves it unchanged.
		/// </summary>
		private void CheckRoiSetVisible()
		{
			TaldeVel.DMImage currentImage = GUISubject.DataManager.RetrieveImage(m_ViewerSubject.CurrentImageID.Get());
			if (currentImage != null && currentImage.GetImageDescription().IsRGBImage())
			{
				m_ViewerSubject.CurrentROISetID.Set((ulong)0);
				m_Observer.Update();
			}
		}

		private void RemoveROISet()
		{
			new LASLife.Commands.Command_RemoveROISet { ROISetID = ROIRepository.ROISetID_FCSBeamparkROIScan }.Do();
		}

		/// <summary>
		/// Both lines go through the same node, so Update runs after each Set to let observers see
		/// both values before the second replaces the first.
		/// </summary>
		private void DisableAOTFlines()
		{
			GUISubject.GUISubjectNode.Instance.DisableAOTFline.Set(this.nBlockedLineAOTF476);
			SubjectManager.Update();
			GUISubject.GUISubjectNode.Instance.DisableAOTFline.Set(this.nBlockedLineAOTF496);
			SubjectManager.Update();
		}

		/// <summary>
		/// Mirror of DisableAOTFlines with the same Set-then-Update order per line.
		/// </summary>
		private void EnableAOTFlines()
		{
			GUISubject.GUISubjectNode.Instance.EnableAOTFline.Set(nBlockedLineAOTF476);
			SubjectManager.Update();
			GUISubject.GUISubjectNode.Instance.EnableAOTFline.Set(nBlockedLineAOTF496);
			SubjectManager.Update();
		}

		/// <summary>
		/// Sets the global detector-methods flag and propagates it immediately.
		/// </summary>
		private void EnableDetectorMethods(bool bEnable)
		{
			GUISubject.GUISubjectNode.Instance.EnableDetectorMethods.Set(bEnable);
			SubjectManager.Update();
		}

		/// <summary>
		/// Sets the global FCS filter-wheel flag and propagates it immediately; closing the wizard
		/// also clears it.
		/// </summary>
		private void EnableFcsFW(bool bEnable)
		{
			GUISubject.GUISubjectNode.Instance.EnableFcsFW.Set(bEnable);
			SubjectManager.Update();
		}
	
	}
}
