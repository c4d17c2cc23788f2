/*
 * Hosts a four-page wizard that steers a bleaching (FRAP) or cell-manipulation experiment from
 * state kept on the hardware server. The constructor registers an observer on server and GUI
 * entries, reads the manipulation and small-version flags, and builds pages whose titles and texts
 * depend on those flags, so the flags must be read before AddPages runs. The wizard never changes
 * step by itself: StepChanging cancels the switch and sends a step command to the server, and the
 * page changes only when CurrentFRAPStep changes and OnUpdateObserver calls ShowStep. Scan state
 * decides which steps are enabled and whether the wizard may be closed. Closing restores the
 * main-frame GUI entries and sends a deactivate command.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;

using CommonDataStructures;

using SoftwarePatterns;

using HWServerConnection;
using BRABETIX;


using Quantification;
using LASLife.Modules;

namespace LASLife.FRAPWizard
{
    /// <summary>
    /// FRAPWizardPanel provides a wizard for steering a bleaching experiment. 
    /// </summary>
    public class FRAPWizardPanel : System.Windows.Forms.Panel
    {
        ////////////////////////////////////////MEMBERS/////////////////////////////////////////
        private SoftwarePatterns.IObserver m_Observer;
        /// <summary>
        /// Created in the constructor after the pages are added, and disposed only when Dispose
        /// runs with disposing set.
        /// </summary>
        private FRAPLogic m_FRAPLogic;
        /// <summary>
        /// Read once before the pages are built and refreshed later by OnUpdateObserver; later
        /// changes don't rebuild page texts, but they do affect the Bleach/Manipulation mapping in
        /// ShowStep and which deactivate command closing sends.
        /// </summary>
        private bool m_bIsCellManipulation; //!< task flag
        /// <summary>
        /// Changes only the Setup page description chosen in AddPage1.
        /// </summary>
        private bool m_bIsSmallVersion;

        /// <summary>
        /// Created in InitializeComponent, so every constructor step that touches it must run after
        /// that call.
        /// </summary>
        private VelmeTro.ApplicationWizard.RALVONOWizardControl m_Wizard;

        private Container components;

        /// <summary>
        /// CTOR
        /// </summary>
        public FRAPWizardPanel()
        {
            //////Init wizard status////////
            m_Observer = SubjectManager.CreateObserver("FRAPWizardForm");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.DisableFormCreated); 
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoBleachPointInsteadOfROI);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoCellManipulation);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsSmallVersion);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState);

            // Cached before AddPages because the page titles, descriptions and NextStep links are
            // chosen from this flag.
            m_bIsCellManipulation = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled.Get();  // remember the setting
            m_bIsSmallVersion = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsSmallVersion.Get();

            //Build GUI
            InitializeComponent();
            BackColor = Color.WhiteSmoke;
            Screen[] aScreens = System.Windows.Forms.Screen.AllScreens;
            // The child layout is sized only when at least one screen is reported.
            if (aScreens.Length > 0)
                SetChildPanelSize();
            // Both handlers must be attached before any step is shown, so that user step requests
            // are redirected to the server from the start.
            m_Wizard.WizardClosing += new CancelEventHandler(Wizard_WizardClosing);
            m_Wizard.StepChanging += new CancelEventHandler(m_Wizard_StepChanging);
            AddPages();
            // Every step starts enabled; ShowStep and the scan-state branch of OnUpdateObserver
            // narrow this later.
            m_Wizard.EnableAllSteps(true);

            // The title texts follow the flag read above; the Manipulation page exists instead of
            // Bleach only in this mode.
            if (m_bIsCellManipulation)
            {
                m_Wizard.Title = "Cell Manipulation";
                m_Wizard.OverViewPageTitle = "Manipulation Wizard";
                m_Wizard.OverViewPageDescription = "";      // no more text for overview page
            }
            else
            {
                m_Wizard.Title = "FRAP";
                m_Wizard.OverViewPageTitle = "FRAP";
                m_Wizard.OverViewPageDescription = "Fluorescence Recovery After Photobleaching: Bleach selected regions with high laser intensity and observe the recovery of fluorescence";
            }

            // With the designer height of 650 this gives an overview page 540 high;
            // SetChildPanelSize later replaces it with a value based on the client size.
            m_Wizard.OverViewPageSize = new Size(Width, Height - 110);   // space for header (50) / connect (60)

            ModuleLoadSaveWizard.OpenFileFilter = "FRAP files(*.frp & *.xml)|*.frp;*.xml";
            ModuleLoadSaveWizard.SaveFileFilter = "FRAP files(*.frp)|*.frp";


            // Created after the pages exist and before the first step is shown.
            m_FRAPLogic = new FRAPLogic();

            // Shows whatever step the server already reports, so reopening the panel resumes at
            // that step.
            InitStep();

            // Names of modules the GUI should hide while the wizard is open; the list is cleared
            // again when the wizard closes.
            ArrayList arrNotAvailableModules = new ArrayList();
            arrNotAvailableModules.Add("ModuleScanMode");       // no scan mode switch
            arrNotAvailableModules.Add("ModuleZScan");
            arrNotAvailableModules.Add("ModuleTScan");
            arrNotAvailableModules.Add("ModuleLambdaScan");
            arrNotAvailableModules.Add("ModuleSequentialScan");

            GUISubject.GUISubjectNode.Instance.NotAvailableModules.Set(arrNotAvailableModules);

            // Runs the observer's update so OnUpdateObserver can react to entries that changed
            // while the panel was being built.
            m_Observer.Update();
        }

        /////////////////////////////////////////////////GUI//////////////////////////////////////////////
        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The observer is released whether or not disposing is set, so it stops calling
            // OnUpdateObserver on a panel that is going away.
            if(m_Observer!=null)
                m_Observer.Dispose();

            // Managed members are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                m_FRAPLogic.Dispose();       // will delete all observers now
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Resize
        /// <summary>
        /// resizes the panel according to the wizard
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // Lets the base panel do its layout first, then fits the wizard to the new client
            // size.
            base.OnResize(e);
            SetChildPanelSize();
        }


        /// <summary>
        /// resizes the panel according to the wizard
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e) 
        {
            // Size changes resize the wizard the same way as OnResize.
            SetChildPanelSize();
        }

        /// <summary>
        /// resizes the panel according to the wizard
        /// </summary>
        private void SetChildPanelSize()
        {
            // The wizard takes the client area less 10 pixels on each side and 25 at top and
            // bottom; for an 830x650 client this gives an 810x600 wizard and an overview page
            // 810x490.
            Rectangle theRect = new Rectangle(new Point(0, 0), ClientSize);
            theRect.Inflate(-10, -25);

            // The wizard sits at (5,5), not at the offset of the shrunk rectangle; only that
            // rectangle's size is used.
            m_Wizard.Location = new Point(5, 5);
            m_Wizard.Size = new Size(theRect.Width, theRect.Height);

            m_Wizard.OverViewPageSize = new Size(theRect.Width, theRect.Height - 110);   // space for header (50) / connect (60)
        }

        #endregion Resize

        #region Handle Changes
        /// <summary>
        /// Handles only the registered entries whose value changed since the last update; each
        /// check is independent, so several can act in one call.
        /// </summary>
        private void OnUpdateObserver(object sender, System.EventArgs e)
        {
            // hack: force it to be shown
            if (m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.DisableFormCreated))
            {
                // Brings the panel to the front when the disable form has been created.
                if (GUISubject.GUISubjectNode.Instance.DisableFormCreated.Get())
                    this.BringToFront();
            }

            // The server's current step is the only thing that moves the visible page, because
            // StepChanging cancels every local step change.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep))
            {
                EFRAPStep eStep = (EFRAPStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep.Get();
                ShowStep(eStep);
            }

            // Steps can be chosen only while the scan is idle, and each step also needs its own
            // server capability flag; Bleach and Manipulation share the bleach flag because only
            // one of them exists as a page.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState))
            {
                EScanState eScanState = (EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get();
                bool bEnable = (eScanState == EScanState.eScanIdle);
                m_Wizard.EnableStep("Overview", bEnable);
                m_Wizard.EnableStep("Setup", bEnable && HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFRAPStepPrePost.Get());
                m_Wizard.EnableStep("Bleach", bEnable && HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFRAPStepBleach.Get());
                m_Wizard.EnableStep("Manipulation", bEnable && HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFRAPStepBleach.Get());
                m_Wizard.EnableStep("Time Course", bEnable && HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFRAPStepTime.Get());
                m_Wizard.EnableStep("Evaluation", bEnable && HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFRAPStepEvaluation.Get());
                // While a scan runs the close step is disabled, so WizardClosing cannot send its
                // deactivate command mid-scan.
                m_Wizard.DisableCloseStep(!bEnable); // cancel during scanning not allowed
            }

            // Updating these flags does not rebuild the pages; it changes what later ShowStep and
            // WizardClosing calls do.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled))
            {
                m_bIsCellManipulation = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled.Get();
            }

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsSmallVersion))
            {
                m_bIsSmallVersion = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsSmallVersion.Get();
            }
        }
        #endregion Handle Changes

        #region Generated Code
        /// <summary>
        /// Designer layout; the constructor later replaces the title, overview texts and sizes set
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FRAPWizardPanel));
            this.m_Wizard = new VelmeTro.ApplicationWizard.RALVONOWizardControl();
            this.SuspendLayout();
            // 
            // m_Wizard
            // 
            this.m_Wizard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Wizard.Animation = true;
            this.m_Wizard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.m_Wizard.CaptionLine = true;
            this.m_Wizard.CornerType = VelmeTro.GUI.RoundedCorner.BottomRight;
            this.m_Wizard.ExtendedHeight = 650;
            this.m_Wizard.FirstStep = "";
            this.m_Wizard.Floating = false;
            this.m_Wizard.FloatingState = false;
            this.m_Wizard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.m_Wizard.HelpIcon = false;
            this.m_Wizard.LMSContextMenu = ((VelmeTro.GUI.RALVONOContextMenu)(null));
            this.m_Wizard.Location = new System.Drawing.Point(0, 0);
            this.m_Wizard.MdiParent = ((System.Windows.Forms.Form)(null));
            this.m_Wizard.Name = "m_Wizard";
            this.m_Wizard.OverViewPageDescription = "Shows the sequence of steps that will be performed";
            this.m_Wizard.OverViewPageSize = new System.Drawing.Size(816, 712);
            this.m_Wizard.OverViewPageTitle = "m_Wizard Overview";
            this.m_Wizard.Owner = ((System.Windows.Forms.Form)(null));
            this.m_Wizard.PanelState = VelmeTro.GUI.ControlPanelState.Expanded;
            this.m_Wizard.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Standard;
            this.m_Wizard.ShowInTaskbar = false;
            this.m_Wizard.Size = new System.Drawing.Size(830, 650);
            this.m_Wizard.Steps = 3;
            this.m_Wizard.TabIndex = 0;
            this.m_Wizard.Text = "m_Wizard";
            this.m_Wizard.Title = "m_Wizard Title";
            this.m_Wizard.TopMost = false;
            // 
            // FRAPWizard
            // 
            this.ClientSize = new System.Drawing.Size(830, 650);
            this.Controls.Add(this.m_Wizard);
            this.Name = "FRAPWizard";
            this.Text = "";
            this.Controls.SetChildIndex(this.m_Wizard, 0);
            this.ResumeLayout(false);

        }
        #endregion Generated Code


        #region Setup Wizard
        /// <summary>
        /// Pages are added in step order 1 to 4, matching each page's StepNumber.
        /// </summary>
        private void AddPages()
        {
            AddPage1();
            AddPage2();
            AddPage3();
            AddPage4();
        }

        /// <summary>
        /// Setup page: step 1 and the wizard's first step, linking to Manipulation or Bleach
        /// depending on the mode.
        /// </summary>
        private void AddPage1()
        {
            PageFRAPSetup aFirstPage = new PageFRAPSetup();
            aFirstPage.StepTitle = "Setup";
            aFirstPage.OverviewTitle = "Setup:";
            aFirstPage.Title = "Setup";

            // Manipulation mode wins over small version; the small-version text asks the user to
            // center the image on the bleach region.
            if (m_bIsCellManipulation)
            {
                aFirstPage.OverviewDescription = "Adjust hardware parameters for pre- and post-manipulation imaging.";
                aFirstPage.Description = "Adjust hardware parameters for imaging before and after the manipulation step.";
                aFirstPage.NextStep = "Manipulation";
            }
            else if (m_bIsSmallVersion)
            {
                aFirstPage.OverviewDescription = "Adjust hardware parameters for pre- and post-bleach imaging.";
                aFirstPage.Description = "Adjust hardware parameters for pre- and post-bleach imaging. " +
                                         "Set general settings at a low laser intensity for imaging fluorescence before and after bleaching.\n" + 
                                         "Please center the image according the region you want to bleach.";
                aFirstPage.NextStep = "Bleach";
            }
            else
            {
                aFirstPage.OverviewDescription = "Adjust hardware parameters for pre- and post-bleach imaging.";
                aFirstPage.Description = "Adjust hardware parameters for pre- and post-bleach imaging.\n" +
                                         "- Set general settings at a low laser intensity for imaging fluorescence before and after bleaching.";
                aFirstPage.NextStep = "Bleach";
            }

            aFirstPage.StepNumber = 1;
            // Each page is 70 pixels shorter than the panel, leaving room for the wizard's header,
            // and then docks to fill its area.
            aFirstPage.Size = new Size(Width, Height - 70);
            aFirstPage.Dock = DockStyle.Fill;
            aFirstPage.OverviewImage = ResLibrary.ResObj.Instance.GetBitmap("FRAP_Step1");
            // FirstStep is set from the page's own StepTitle so the two cannot disagree.
            m_Wizard.FirstStep = aFirstPage.StepTitle;
            m_Wizard.AddPage(aFirstPage);

        }

        /// <summary>
        /// Step 2: the same page type is titled Manipulation or Bleach, and ShowStep and
        /// StepChanging rely on these exact titles.
        /// </summary>
        private void AddPage2()
        {
            PageFRAPBleach aFirstPage = new PageFRAPBleach();

            if (m_bIsCellManipulation)
            {
                aFirstPage.StepTitle = "Manipulation";
                aFirstPage.OverviewTitle = "Manipulation:";
                aFirstPage.OverviewDescription = "Select and adjust the lasers used to manipulate specimen.\nDefine ROI for manipulation.";
                aFirstPage.Title = "Manipulation";
            }
            else
            {
                aFirstPage.StepTitle = "Bleach";
                aFirstPage.OverviewTitle = "Bleach:";
                aFirstPage.OverviewDescription = "Tune the laser power for bleaching.\nDefine ROI for bleaching.\nStart experiment.";
                aFirstPage.Title = "Bleach";
            }

            aFirstPage.Description = "";
            // Both variants continue to Time Course, so the chain is Setup, Bleach or
            // Manipulation, Time Course, Evaluation, Close.
            aFirstPage.NextStep = "Time Course";

            aFirstPage.StepNumber = 2;
            aFirstPage.Size = new Size(Width, Height - 70);
            aFirstPage.Dock = DockStyle.Fill;
            aFirstPage.OverviewImage = ResLibrary.ResObj.Instance.GetBitmap("FRAP_Step2");
            m_Wizard.AddPage(aFirstPage);
        }

        /// <summary>
        /// Step 3: frame counts for the time course; only the texts differ between modes.
        /// </summary>
        private void AddPage3()
        {
             PageFRAPTimelapse aFirstPage = new PageFRAPTimelapse();
            aFirstPage.StepTitle = "Time Course";
            aFirstPage.OverviewTitle = "Time Course:";
            aFirstPage.Title = "Time Course";

            if (m_bIsCellManipulation)
            {
                aFirstPage.OverviewDescription = "Define the number of frames prior to, during and after manipulation.\nStart the experiment.";
                aFirstPage.Description = "Define the number of pre-manipulation, manipulation and post-manipulation frames.\nStart the experiment.";
            }
            else
            {
                aFirstPage.OverviewDescription = "Define the number of pre-bleach, bleach and post-bleach frames.";
                aFirstPage.Description = "Define the number of pre-bleach, bleach and post-bleach frames.\nStart the experiment.";
            }
            aFirstPage.NextStep = "Evaluation";

            aFirstPage.StepNumber = 3;
            aFirstPage.Size = new Size(Width, Height - 70);
            aFirstPage.Dock = DockStyle.Fill;
            aFirstPage.OverviewImage = ResLibrary.ResObj.Instance.GetBitmap("FRAP_Step3");
            m_Wizard.AddPage(aFirstPage);
        }

        /// <summary>
        /// Step 4: evaluation page, whose NextStep is Close, the wizard's closing step.
        /// </summary>
        private void AddPage4()
        {
            PageFRAPEvaluation aFirstPage = new PageFRAPEvaluation();
            aFirstPage.StepTitle = "Evaluation";
            aFirstPage.OverviewTitle = "Evaluation:";
            aFirstPage.Title = "Evaluation";

            if (m_bIsCellManipulation)
            {
                aFirstPage.OverviewDescription = "Evaluate the performed experiment.";
                aFirstPage.Description = "Evaluate the performed experiment.\nOffline Quantification is possible.";
            }
            else
            {
                aFirstPage.OverviewDescription = "Evaluate the recovery of fluorescence.\nOffline Quantification is possible.";
                aFirstPage.Description = "Evaluate the recovery of fluorescence.\nOffline Quantification is possible.";
            }

            aFirstPage.StepNumber = 4;
            aFirstPage.NextStep = "Close";
            aFirstPage.Size = new Size(Width, Height - 70);
            aFirstPage.Dock = DockStyle.Fill;
            aFirstPage.OverviewImage = ResLibrary.ResObj.Instance.GetBitmap("FRAP_Step4");
            m_Wizard.AddPage(aFirstPage);
        }


        /// <summary>
        /// Wizard calls Wizard_WizardClosing on OK Click
        /// </summary>
        private void Wizard_WizardClosing(object sender, CancelEventArgs e)
        {
            // The flag is copied before the server entry is cleared, because the following update
            // can run OnUpdateObserver and overwrite m_bIsCellManipulation with false; the copy
            // decides which deactivate command to send.
            bool bIsCellManipulation = m_bIsCellManipulation;
            HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.IsCellManipulationEnabled.Set(false);
            m_Observer.Update();

            // Some client GUI things go here
            GUISubject.GUISubjectNode.Instance.DisableMainFrame.Set(false);
            // Undoes the constructor's GUI changes: the main frame is enabled again and the module
            // list becomes empty so no module stays hidden.
            GUISubject.GUISubjectNode.Instance.NotAvailableModules.Set(new ArrayList());
            GUISubject.GUISubjectNode.Instance.IsFRAPwizard.Set(false);
            // Pushes the GUI entry changes out before the server is told to leave the wizard.
            SubjectManager.Update();

            // The deactivate command matches the mode the wizard was opened in.
            if (bIsCellManipulation)
            {
                HWServerConnection.Command_ActivateCellManipulation aCommand = new HWServerConnection.Command_ActivateCellManipulation();
                aCommand.bActivate = false;
                aCommand.Do();
            }
            else
            {
                HWServerConnection.Command_ActivateFRAPWizard aCommand = new HWServerConnection.Command_ActivateFRAPWizard();
                aCommand.bActivate = false;
                aCommand.Do();
            }
        }



        /// <summary>
        /// Every user step change is cancelled and turned into a server command; the page changes
        /// later, when the server updates CurrentFRAPStep.
        /// </summary>
        private void m_Wizard_StepChanging(object sender, CancelEventArgs e)
        {
            VelmeTro.ApplicationWizard.CancelStepChangeMessageArgs args = e as VelmeTro.ApplicationWizard.CancelStepChangeMessageArgs;
            e.Cancel = true;  // prevent step change

            HWServerConnection.Command_ATL_FRAP_ActivateDefinitionStep aCommand = new Command_ATL_FRAP_ActivateDefinitionStep();
            // The command is tied to the server's current block.
            aCommand.BlockID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
            // Maps page names to the step numbers the server command expects; Bleach and
            // Manipulation share 3, and Evaluation uses 6.
            switch (args.NextStepName)
            {

                case "Overview":
                    aCommand.Step = 1;
                    break;
                case "Setup":
                    aCommand.Step = 2;
                    break;
                case "Bleach":
                    aCommand.Step = 3;
                    break;
                case "Manipulation":
                    aCommand.Step = 3;
                    break;
                case "Time Course":
                    aCommand.Step = 4;
                    break;
                case "Evaluation":
                    aCommand.Step = 6;
                    break;
            }
            aCommand.Do();
        }

        #endregion Setup Wizard

        #region Show Step


        /// <summary>
        /// Exceptions from reading or casting the server step, or from ShowStep, are traced rather
        /// than thrown, so the constructor still finishes.
        /// </summary>
        private void InitStep()
        {
            // overview page
            try
            {
                EFRAPStep eStep = (EFRAPStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep.Get(); ;
                ShowStep(eStep);
            }
            catch (System.Exception e)
            {
                DebugSystem.Trace(e.ToString());
            }
        }


        /// <summary>
        /// Maps the server step to a page name, shows it and re-applies step enabling; any unlisted
        /// enum value falls back to Overview.
        /// </summary>
        private void ShowStep(EFRAPStep eStep)
        {
            string sCurrentStepName = "";
            switch (eStep)
            {
                case EFRAPStep.eFRAPStepOverview:
                    sCurrentStepName = "Overview";
                    break;

                case EFRAPStep.eFRAPStepPrePost:
                    sCurrentStepName = "Setup";
                    break;

                case EFRAPStep.eFRAPStepBleach:
                    sCurrentStepName = "Bleach";
                    break;

                case EFRAPStep.eFRAPStepTime:
                    sCurrentStepName = "Time Course";
                    break;

                case EFRAPStep.eFRAPStepEvaluation:
                    sCurrentStepName = "Evaluation";
                    break;

                default:
                    sCurrentStepName = "Overview";
                    break;
            }

            // In manipulation mode the Bleach page has the title Manipulation, so the name is
            // switched to match it.
            if (sCurrentStepName == "Bleach" && m_bIsCellManipulation)
                sCurrentStepName = "Manipulation";

            m_Wizard.ShowStep(sCurrentStepName);

            // Same enabling as the scan-state branch of OnUpdateObserver, but the Overview step
            // and the close step are left as they are.
            bool bIdle = ((EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get() == EScanState.eScanIdle);
            m_Wizard.EnableStep("Setup", bIdle && HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFRAPStepPrePost.Get());
            m_Wizard.EnableStep("Bleach", bIdle && HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFRAPStepBleach.Get());
            m_Wizard.EnableStep("Manipulation", bIdle && HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFRAPStepBleach.Get());
            m_Wizard.EnableStep("Time Course", bIdle && HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFRAPStepTime.Get());
            m_Wizard.EnableStep("Evaluation", bIdle && HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFRAPStepEvaluation.Get());

            // On entering Evaluation, when the server allows it, the histogram, line profile and
            // stack profile charts are set to auto-scale their X axes over all data.
            if (eStep == EFRAPStep.eFRAPStepEvaluation && HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFRAPStepEvaluation.Get())
            {
                // user can still change settings
                // set to auto-update
                QuanificationLogic.Instance.QuantifyEntries.HistogramEntries.XAutoScalingTypeEntry.Value = ChartControl.EAutoScalingType.e_all;
                QuanificationLogic.Instance.QuantifyEntries.LineProfileEntries.XAutoScalingTypeEntry.Value = ChartControl.EAutoScalingType.e_all;
                QuanificationLogic.Instance.QuantifyEntries.StackProfileEntries.XAutoScalingTypeEntry.Value = ChartControl.EAutoScalingType.e_all;

                // Processes any observer changes raised by the chart settings above.
                m_Observer.Update();
            } 

        }
        #endregion Show Step
    }
}
