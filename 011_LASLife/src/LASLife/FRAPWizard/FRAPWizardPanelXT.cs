/*
 * Hosts the four-step FRAP XT wizard in a panel and keeps the step it shows matched to the server
 * state tree. The constructor builds the wizard control, adds the Setup, Bleach, Time Course and
 * Evaluation pages, marks four scan modules unavailable, and shows whatever step CurrentFRAPStep
 * already holds. When the user moves to another step, the change is cancelled and sent to the
 * server as an ActivateDefinitionStep command. The page actually changes only when CurrentFRAPStep
 * changes and OnUpdateObserver calls ShowStep. ScanState changes lock the steps and the close step
 * while the scanner is not idle, and closing the wizard resets the GUI flags and sends a
 * deactivate command.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using GUILogic;
using HWServerConnection;
using BRABETIX;
using ResLibrary;
using SoftwarePatterns;
using GUISubject;
using VelmeTro.ApplicationWizard;
using VelmeTro.GUI;

namespace LASLife.FRAPWizard
{
    //
    // Zusammenfassung für FRAPXTWizardForm.
    //
    public class FRAPWizardPanelXT : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Die Hauptobjekte der Klasse
        /// </summary>
        private IObserver m_Observer = null;
        /// <summary>
        /// Created in the constructor after the pages, and disposed only on the disposing path of
        /// Dispose.
        /// </summary>
        private FRAPXTLogic m_FRAPXTLogic = null;
        /// <summary>
        /// Created in InitializeComponent; every size, page and step call below dereferences it, so
        /// none of them may run before that call.
        /// </summary>
        private VelmeTro.ApplicationWizard.RALVONOWizardControl m_Wizard;
        #region Windows-Designervariable
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        /// <summary>
        /// The observer is registered before the controls exist, but its final Update call comes
        /// only after the pages are added and the first step is shown.
        /// </summary>
        public FRAPWizardPanelXT() {

            // OnUpdateObserver receives this observer's update events and uses HasEntryChanged to
            // tell which registered entry changed.
            m_Observer = SubjectManager.CreateObserver("FRAPXTWizardForm");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
            m_Observer.Register(GUISubjectNode.Instance.DisableFormCreated);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoUseBleachPointInsteadOfROI);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoSetBackGrd1ChnToZero);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

			// SetChildPanelSize runs here only when at least one screen is reported; OnResize and
			// OnSizeChanged call it again later.
			this.BackColor = Color.WhiteSmoke;

            Screen[] sc = Screen.AllScreens;
			if (sc.Length>0)
				SetChildPanelSize();

            

            //Graphenpanel
            m_Wizard.Title = "FRAP XT";
            // Closing is not cancelled by this handler; it only resets the global GUI state.
            m_Wizard.WizardClosing += new CancelEventHandler(Wizard_WizardClosing);
            // Every step change the user makes goes through this handler, which cancels it and
            // asks the server instead.
            m_Wizard.StepChanging += new CancelEventHandler(m_Wizard_StepChanging);

			// The pages must exist before EnableAllSteps and InitStep so that the step names they
			// use resolve; AddPage1 also sets FirstStep.
			AddPages();

            m_Wizard.EnableAllSteps(true);
            m_Wizard.OverViewPageTitle = "FRAP XT";
            m_Wizard.OverViewPageDescription = "Fluorescence Recovery After Photobleaching: Bleach selected regions with high laser intensity and observe the recovery of fluorescence";
            // This is a provisional size: for a 650 high panel it gives 540, while
            // SetChildPanelSize later gives 490.
            m_Wizard.OverViewPageSize = new Size(this.Width, this.Height-110);

			// These are static filters, so they affect the load/save module for as long as this
			// wizard is open.
			LASLife.Modules.ModuleLoadSaveWizard.OpenFileFilter = "FRAP files(*.fxt & *.xml)|*.fxt;*.xml";
			LASLife.Modules.ModuleLoadSaveWizard.SaveFileFilter = "FRAP files(*.fxt)|*.fxt";

            m_FRAPXTLogic = new FRAPXTLogic();

            // Shows the step the server already holds, so a wizard reopened mid-experiment does
            // not start at the first page.
            InitStep();

            // These four module names stay unavailable until Wizard_WizardClosing sets an empty
            // list.
            ArrayList arr = new ArrayList();
            arr.Add("ModuleZScan");
            arr.Add("ModuleTScan");
            arr.Add("ModuleLambdaScan");
            arr.Add("ModuleSequentialScan");
            GUISubjectNode.Instance.NotAvailableModules.Set(arr);
            m_Observer.Update();
        }

        #region Zusätzlich generierter Code
        /// <summary>
        /// The observer is disposed even on the finalizer path; the logic object and the components
        /// are disposed only when disposing is true.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(m_Observer!=null)	m_Observer.Dispose();

			if( disposing )
			{
                m_FRAPXTLogic.Dispose();

				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);
            SetChildPanelSize();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            SetChildPanelSize();
        }


        /// <summary>
        /// The wizard gets the client area minus 20 horizontally and 50 vertically: for an 830x650
        /// client, the wizard is 810x600 at (5,5) and its overview page is 810x490.
        /// </summary>
        private void SetChildPanelSize()
        {

			Rectangle client	= new Rectangle(new Point(0, 0), this.ClientSize);
			client.Inflate(-10, -25);
            m_Wizard.Location = new Point(5, 5);
            m_Wizard.Size = new Size(client.Width,client.Height);
            m_Wizard.OverViewPageSize = new Size(client.Width, client.Height - 110);

        }

        private void OnUpdateObserver(object sender, System.EventArgs e)
        {

            // This only brings the panel to the front when the flag changes to true; a change to
            // false does nothing here.
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.DisableFormCreated))
                if (GUISubjectNode.Instance.DisableFormCreated.Get())
                    this.BringToFront();


            // Server step changes, including those requested from m_Wizard_StepChanging, arrive
            // here and switch the visible page.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep))
            {
                EFRAPStep curFRAPStep = (EFRAPStep)ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep.Get();
                ShowStep(curFRAPStep);
            }


            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
            {
                EScanState scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
                // This is true only while the scan state is idle, so the wizard offers no step and
                // no close while a scan is running.
                bool scanning = scanState == EScanState.eScanIdle;
                // Overview depends only on the idle state; each other step also needs its CanDo
                // flag from the server.
                m_Wizard.EnableStep("Overview", scanning);
                m_Wizard.EnableStep("Setup", scanning && ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoFRAPStepPrePost.Get());
                m_Wizard.EnableStep("Bleach", scanning && ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoFRAPStepBleach.Get());
                m_Wizard.EnableStep("Time Course", scanning && ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoFRAPStepTime.Get());
                m_Wizard.EnableStep("Evaluation", scanning && ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoFRAPStepEvaluation.Get());
                // Closing is blocked exactly while the scanner is not idle.
                m_Wizard.DisableCloseStep(!scanning);
            }

        }



	
        #endregion


        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof (FRAPWizardPanelXT)); 
            this.m_Wizard = new VelmeTro.ApplicationWizard.RALVONOWizardControl(); 
            this.SuspendLayout();
            // 
            // m_Wizard
            // 
            this.m_Wizard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)); 
            this.m_Wizard.Animation = true; 
            this.m_Wizard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204))); 
            this.m_Wizard.CaptionLine = true; 
            this.m_Wizard.CornerType = VelmeTro.GUI.RoundedCorner.Right | VelmeTro.GUI.RoundedCorner.Bottom; 
            this.m_Wizard.ExtendedHeight = 650; 
            this.m_Wizard.FirstStep = ""; 
            this.m_Wizard.Floating = false; 
            this.m_Wizard.FloatingState = false; 
            this.m_Wizard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F); 
            this.m_Wizard.HelpIcon = false; 
            this.m_Wizard.LMSContextMenu = null; 
            this.m_Wizard.Location = new System.Drawing.Point(0, 0); 
            this.m_Wizard.MdiParent = null; 
            this.m_Wizard.Name = "m_Wizard"; 
            this.m_Wizard.OverViewPageDescription = "Shows the sequence of steps that will be performed"; 
            this.m_Wizard.OverViewPageSize = new System.Drawing.Size(816, 712); 
            this.m_Wizard.OverViewPageTitle = "m_Wizard Overview"; 
            this.m_Wizard.Owner = null; 
            this.m_Wizard.PanelState = VelmeTro.GUI.ControlPanelState.Normal; 
            this.m_Wizard.PanelStyle = VelmeTro.GUI.ControlPanelStyle.DefaultStyle; 
            this.m_Wizard.ShowInTaskbar = false; 
            this.m_Wizard.Size = new System.Drawing.Size(830, 650); 
            this.m_Wizard.Steps = 3; 
            this.m_Wizard.TabIndex = 0; 
            this.m_Wizard.Text = "m_Wizard"; 
            this.m_Wizard.Title = "m_Wizard Title"; 
            this.m_Wizard.TopMost = false; 
            // 
            // FRAPXTWizard
            // 
            this.ClientSize = new System.Drawing.Size(830, 650); 
            this.Controls.Add(this.m_Wizard); 
            this.Name = "FRAPXTWizard"; 
            this.Text = "";
            this.Controls.SetChildIndex(this.m_Wizard, 0); 
            this.ResumeLayout(false); 
        }
        #endregion
		


        void AddPages()
        {
            AddPage1();
            AddPage2();
            AddPage3();
            AddPage4();
        }

        /// <summary>
        /// Setup is the first page, so its StepTitle also becomes the wizard's FirstStep.
        /// </summary>
        void AddPage1()
        {
            PageFRAPSetupXT setupPage = new PageFRAPSetupXT();
			setupPage.StepTitle = "Setup";
			setupPage.OverviewTitle = "Setup:";
			setupPage.OverviewDescription = "Adjust hardware parameters for pre- and postbleach imaging.";
			setupPage.Title = "Setup";
            setupPage.Description = "Adjust hardware parameters for pre- and postbleach imaging.\n- Set general settings at a low laser intensity for imaging fluorescence before and after bleaching.";
            // The NextStep names chain the pages as Setup, Bleach, Time Course, Evaluation, then
            // Close, and StepNumber runs from 1 to 4 in the same order.
            setupPage.NextStep = "Bleach";
            setupPage.StepNumber = 1;
            // The initial size leaves 70 pixels for the wizard frame; once the page is added, Dock
            // Fill sizes it to its parent.
            setupPage.Size = new Size(this.Width, this.Height-70);
            setupPage.Dock = DockStyle.Fill;
			setupPage.OverviewImage = ResObj.Instance.GetBitmap("FRAP_Step1");

			m_Wizard.FirstStep = setupPage.StepTitle;
			m_Wizard.AddPage(setupPage);

        }

        void AddPage2()
        {
            PageFRAPBleachXT bleachPage = new PageFRAPBleachXT();
			bleachPage.StepTitle = "Bleach";
			bleachPage.OverviewTitle = "Bleach:";
			bleachPage.OverviewDescription = "Tune the laser power for bleaching.\nDefine ROI for bleaching.\nStart experiment.";
			bleachPage.Title = "Bleach";
            bleachPage.Description = "";
			bleachPage.NextStep = "Time Course";
			bleachPage.StepNumber = 2;
            bleachPage.Size = new Size(this.Width, this.Height-70);
            bleachPage.Dock = DockStyle.Fill;
			bleachPage.OverviewImage = ResObj.Instance.GetBitmap("FRAP_Step2");

			m_Wizard.AddPage(bleachPage);
		}

        void AddPage3()
        {
            PageFRAPTimelapseXT timePage = new PageFRAPTimelapseXT();
			timePage.StepTitle = "Time Course";
			timePage.OverviewTitle = "Time Course:";
			timePage.OverviewDescription = "Define the number of prebleach, bleach and postbleach frames.";
			timePage.Title = "Time Course";
            timePage.Description = "Define the number of prebleach, bleach and postbleach frames.\nStart the experiment.";
			timePage.NextStep = "Evaluation";
			timePage.StepNumber = 3;
            timePage.Size = new Size(this.Width, this.Height-70);
            timePage.Dock = DockStyle.Fill;
			timePage.OverviewImage = ResObj.Instance.GetBitmap("FRAP_Step3");

			m_Wizard.AddPage(timePage);
		}

        void AddPage4()
        {
            PageFRAPEvaluationXT evaluationPage = new PageFRAPEvaluationXT();
			evaluationPage.StepTitle = "Evaluation";
			evaluationPage.OverviewTitle = "Evaluation:";
			evaluationPage.OverviewDescription = "Evaluate the recovery of fluorescence.\nOffline Quantification is possible.";
			evaluationPage.Title = "Evaluation";
			evaluationPage.Description = "Evaluate the recovery of fluorescence.\nOffline Quantification is possible.";
			evaluationPage.StepNumber = 4;
			evaluationPage.NextStep = "Close";
			evaluationPage.Size = new Size(this.Width, this.Height-70);
            evaluationPage.Dock = DockStyle.Fill;
			evaluationPage.OverviewImage = ResObj.Instance.GetBitmap("FRAP_Step4");

			m_Wizard.AddPage(evaluationPage);
		}


        #region WizardStuff
        /// <summary>
        /// This reverses the constructor's global changes: the main frame is enabled again and the
        /// hidden modules are cleared.
        /// </summary>
        private void Wizard_WizardClosing(object sender, CancelEventArgs e)
        {
            GUISubjectNode.Instance.DisableMainFrame.Set(false);
            GUISubjectNode.Instance.NotAvailableModules.Set(new ArrayList());
            GUISubjectNode.Instance.IsFRAPwizard.Set(false);

            // Subject observers are updated before the deactivate command is sent.
            SubjectManager.Update();
            Command_ActivateFRAPWizard activeCMD = new Command_ActivateFRAPWizard();
            activeCMD.bActivate = false;
            activeCMD.Do();

        }


        /// <summary>
        /// The wizard never changes pages itself; the page change comes back through
        /// CurrentFRAPStep and OnUpdateObserver.
        /// </summary>
        private void m_Wizard_StepChanging(object sender, CancelEventArgs e)
        {
            CancelStepChangeMessageArgs cscma = e as CancelStepChangeMessageArgs;

            //Always prevent default wizard behavior
            e.Cancel = true;

            Command_ATL_FRAP_XT_ActivateDefinitionStep activateStepCommand = new Command_ATL_FRAP_XT_ActivateDefinitionStep();
            // The step command is tied to the block ID of the current ATL block.
            activateStepCommand.BlockID = ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();

            // This mapping is the inverse of the one in ShowStep; both must use the same five step
            // names as the pages.
            switch (cscma.NextStepName)
            {
                case "Overview":
                    activateStepCommand.Step = (uint)EFRAPStep.eFRAPStepOverview;
                    break;
                case "Setup":
                    activateStepCommand.Step = (uint)EFRAPStep.eFRAPStepPrePost;
                    break;
                case "Bleach":
                    activateStepCommand.Step = (uint)EFRAPStep.eFRAPStepBleach;
                    break;
                case "Time Course":
                    activateStepCommand.Step = (uint)EFRAPStep.eFRAPStepTime;
                    break;
                case "Evaluation":
                    activateStepCommand.Step = (uint)EFRAPStep.eFRAPStepEvaluation;
                    break;
            }

            activateStepCommand.Do();
        }

        private void InitStep()
        {            
            // If reading or casting CurrentFRAPStep throws, the exception is only traced and the
            // wizard stays on its initial page.
            try
            {
                EFRAPStep curFRAPStep = (EFRAPStep)ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep.Get();
                ShowStep(curFRAPStep);
            }
            catch(Exception exp)
            {
                DebugSystem.Trace(exp.ToString ());
            }
        }

        /// <summary>
        /// Unknown enum values fall back to the overview; while the scanner is not idle the steps
        /// stay locked, as OnUpdateObserver locks them on ScanState changes.
        /// </summary>
        private void ShowStep(EFRAPStep eStep)
        {
            // For example, eFRAPStepTime maps to "Time Course", and any other value maps to
            // "Overview".
            string wizardStepName = "";
            switch (eStep)
            {
                case EFRAPStep.eFRAPStepOverview:
                    wizardStepName = "Overview";break;
                case EFRAPStep.eFRAPStepPrePost:
                    wizardStepName = "Setup"; break;
                case EFRAPStep.eFRAPStepBleach:
                    wizardStepName = "Bleach"; break;
                case EFRAPStep.eFRAPStepTime:
                    wizardStepName = "Time Course"; break;
                case EFRAPStep.eFRAPStepEvaluation:
                    wizardStepName = "Evaluation"; break;
                default:
                    wizardStepName = "Overview"; break;
            }
            m_Wizard.ShowStep(wizardStepName);
            // The Overview step is not re-enabled here; only OnUpdateObserver's ScanState branch
            // sets it.
            bool idle = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get() == EScanState.eScanIdle;
            m_Wizard.EnableStep("Setup", idle && ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoFRAPStepPrePost.Get());
			m_Wizard.EnableStep("Bleach", idle && ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoFRAPStepBleach.Get());
			m_Wizard.EnableStep("Time Course", idle && ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoFRAPStepTime.Get());
			m_Wizard.EnableStep("Evaluation", idle && ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoFRAPStepEvaluation.Get());

			// Entering Evaluation while the server allows it switches X auto-scaling off for the
			// histogram, line profile and stack profile charts.
			if(eStep==EFRAPStep.eFRAPStepEvaluation && ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoFRAPStepEvaluation.Get())
			{
				Quantification.QuanificationLogic.Instance.QuantifyEntries.HistogramEntries.XAutoScalingTypeEntry.Value=ChartControl.EAutoScalingType.eNone;
				Quantification.QuanificationLogic.Instance.QuantifyEntries.LineProfileEntries.XAutoScalingTypeEntry.Value=ChartControl.EAutoScalingType.eNone;
				Quantification.QuanificationLogic.Instance.QuantifyEntries.StackProfileEntries.XAutoScalingTypeEntry.Value=ChartControl.EAutoScalingType.eNone;
				// The observer is updated after the chart entries are changed.
				m_Observer.Update ();
			}
        }
        #endregion
    }
}
