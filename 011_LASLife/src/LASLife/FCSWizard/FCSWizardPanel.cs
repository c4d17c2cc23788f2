/*
 * Hosts a three-step FCS wizard (imaging setup, FCS setup, measurement) inside a panel and keeps
 * it in step with shared subject nodes. An observer watches the current FCS step, the running
 * flag, the scan state, a form-disable flag and the viewer's current image, and OnUpdateObserver
 * turns those changes into wizard navigation and enabling. User navigation does not move the
 * wizard directly: m_Wizard_StepChanging cancels the move and sends a set-step command, and the
 * wizard follows through ShowStep once CurrentFCSStep changes. Step changes also toggle two AOTF
 * lines, the detector methods and the crosshair ROI mode, and Dispose restores those GUI flags.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using HWServerConnection;
using ResLibrary;
using GUISubject;
using CommonDataStructures.ROIs;


using LASLife.Commands;

using GUISubject.SubjectNodes;
using LASLife.Viewer.Decorator;


using VelmeTro.ApplicationWizard;

using TaldeVel;

using BRABETIX;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

 
namespace LASLife.FCSWizard 
{    
	/// <summary>
	/// Summary description for FCSWizard
	/// </summary>
	public class FCSWizardPanel : Panel 
	{        
		/// <summary>
		/// Observer that receives change notifications from every node registered in the
		/// constructor and dispatches them to OnUpdateObserver.
		/// </summary>
		IObserver           m_Observer;
        FCS_Logic            m_FCS_Logic;


        /// <summary>
        /// Created in InitializeComponent, so any member that touches it (SetChildPanelSize,
        /// AddPages) must run after that call.
        /// </summary>
        private VelmeTro.ApplicationWizard.RALVONOWizardControl m_Wizard;

        /// <summary>
        /// Shared viewer node; its CurrentImageID is watched, and its ROI action and ROI set ID are
        /// written by the crosshair and RGB-image helpers.
        /// </summary>
        private MultipleViewerSubjectNode m_ViewerSubject;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Wavelengths sent to DisableAOTFline/EnableAOTFline; they start at 476 and 496, and the
        /// constructor loop writes them again only when a tandem AOTF line reports exactly that
        /// wavelength.
        /// </summary>
        int nBlockedLineAOTF476 = 476;
        int nBlockedLineAOTF496 = 496;

        public FCSWizardPanel()
        {
            // The observer is created and registered before InitializeComponent; the viewer node
            // is registered after it because m_ViewerSubject is assigned there.
            this.m_Observer = SubjectManager.CreateObserver( "FCSWizardForm" );
            this.m_Observer.UpdateEvent += new ObserverUpdateHandler( this.OnUpdateObserver );
            this.m_Observer.Register( GUISubjectNode.Instance.DisableFormCreated );
            this.m_Observer.Register( ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep );
            this.m_Observer.Register( ServerStateNode_Root.Instance.Acquire.FCS.IsRunning );
            this.m_Observer.Register( ServerStateNode_Root.Instance.Acquire.ScanState );
            InitializeComponent();

            // Register viewer nodes:
            m_ViewerSubject = MultipleViewerSubjectNode.Instance;
            m_Observer.Register( m_ViewerSubject.CurrentImageID );


            // Overrides the background after the designer code has run.
            this.BackColor = Color.WhiteSmoke;
                                                
            // Set size of Wizard only if > 0 displays are connected...
            Screen[] arrScreen = System.Windows.Forms.Screen.AllScreens;
            if( arrScreen.Length > 0 )
            {
                // SetChildPanelSize insets the wizard from the client area; it relies on m_Wizard
                // already existing.
                SetChildPanelSize();
            }
            // Turns the FCS flag on for the whole lifetime of the panel; Dispose turns it off
            // again.
            EnableFcsFW( true );
                        

        
            m_Wizard.Title = "FCS";
            // WizardClosing tears down FCS state; StepChanging routes all navigation through the
            // server step command.
            m_Wizard.WizardClosing += new System.ComponentModel.CancelEventHandler( this.Wizard_WizardClosing  );
            m_Wizard.StepChanging += new System.ComponentModel.CancelEventHandler( this.m_Wizard_StepChanging );

            // load pages and add them to m_Wizard
            this.AddPages();

            // set the steps for navigation
            m_Wizard.EnableAllSteps( true );
            // All steps are enabled here, but OnUpdateObserver disables them again whenever the
            // scan state is not idle.
            m_Wizard.SetWidthOfArrows( 150 );             

            //Overview:
            m_Wizard.OverViewPageTitle = "FCS";
            m_Wizard.OverViewPageDescription =
            "Shows the basic principle of the FCS-Wizard. This wizard guides through the experiment in 3 steps:";
            // The overview page is 110 pixels shorter than the panel, e.g. a 650-pixel-high panel
            // gives a 540-pixel page.
            m_Wizard.OverViewPageSize = new Size( this.Width, this.Height-110 );          

            m_FCS_Logic = new FCS_Logic();

            // Must follow AddPages, because ShowStep looks up pages by their step titles.
            InitStep();

            //Hide modules that are not needed
            ArrayList availableModuleList = new ArrayList();
            availableModuleList.Add("ModuleTScan");
            availableModuleList.Add("ModuleLambdaScan");
            availableModuleList.Add("ModuleSequentialScan");

            // Publishes this list through the NotAvailableModules node; closing the wizard
            // replaces it with an empty list.
            GUISubjectNode.Instance.NotAvailableModules.Set( availableModuleList );            
               
            m_Observer.Update();

            int nLaserLines = 0;
            int nLaserWavelength = 0;
            
            // Only tandem-type AOTFs are inspected; nLaserLines is not reset per AOTF, so the n-th
            // tandem AOTF is indexed at line n, counting from 0.
            foreach( ServerStateNode_AOTF aotf in ServerStateNode_Root.Instance.Confocal.AOTFList ) 
            {
                string strAotfType = aotf.AOTFType.Get();
                // The qualifier, not the AOTFType string, decides whether an AOTF is inspected.
                EAotfQualifier type = (EAotfQualifier)aotf.AOTFeType.Get();

                if( type == EAotfQualifier.eTypeTandemAOTF )
                {
                    // VisLineName
                    ServerStateNode_AOTFLaserLine expLine = (ServerStateNode_AOTFLaserLine)aotf[ nLaserLines++ ];

                    // LaserWavelength
                    nLaserWavelength = expLine.WaveLength.Get();

                    if (nLaserWavelength == 476)
                        nBlockedLineAOTF476 = expLine.WaveLength.Get();

                    if (nLaserWavelength == 496)
                        nBlockedLineAOTF496 = expLine.WaveLength.Get();
                }
            }   
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // GUI flags are restored first, while the observer still exists: crosshair mode
            // cleared, AOTF lines and detector methods re-enabled, FCS flag off.
            DisposeCrossHair();
            EnableAOTFlines();
            EnableDetectorMethods(true);
            EnableFcsFW( false );

            // The observer is disposed whether or not disposing is true, so it is released on both
            // the explicit and the finalizer path.
            if( this.m_Observer != null )
                this.m_Observer.Dispose();            
            
            if( disposing )
            {
                // The FCS logic object is released only on the explicit dispose path.
                this.m_FCS_Logic.Dispose();
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }



        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);
            // Keeps the wizard fitted to the panel after every resize.
            this.SetChildPanelSize();
        }
        
        protected override void OnSizeChanged(EventArgs e)
        {
            // Also recomputes the wizard bounds when the size changes, independent of OnResize.
            this.SetChildPanelSize();
        }

        private void SetChildPanelSize() 
        {
            // The client rectangle shrinks by 10 on each side horizontally and 25 on each side
            // vertically; for the 830x650 design size that gives 810x600, placed at (5,5).
            Rectangle rectSize = new Rectangle( new Point(0,0), this.ClientSize );
            rectSize.Inflate( -10, -25 );
            this.m_Wizard.Location = new Point( 5, 5 );
            this.m_Wizard.Size = new Size( rectSize.Width, rectSize.Height );           
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FCSWizardPanel));
            this.m_Wizard = new VelmeTro.ApplicationWizard.RALVONOWizardControl();
            this.SuspendLayout();
            // 
            // m_Wizard
            // 
            this.m_Wizard.Animation = true;
            this.m_Wizard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.m_Wizard.CaptionLine = true;
            this.m_Wizard.CornerType = VelmeTro.GUI.RoundedCorner.None;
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
            this.m_Wizard.PanelState = VelmeTro.GUI.ControlPanelState.Visibility;
            this.m_Wizard.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Normal;
            this.m_Wizard.ShowInTaskbar = false;
            this.m_Wizard.Size = new System.Drawing.Size(830, 650);
            this.m_Wizard.Steps = 3;
            this.m_Wizard.TabIndex = 0;
            this.m_Wizard.Text = "m_Wizard";
            this.m_Wizard.Title = "m_Wizard Title";
            this.m_Wizard.TopMost = false;
            // 
            // FCSWizardPanel
            // 
            this.ClientSize = new System.Drawing.Size(830, 650);
            this.Controls.Add(this.m_Wizard);
            this.Name = "FCSWizard";
            this.Text = "";
            this.Controls.SetChildIndex(this.m_Wizard, 0);
            this.ResumeLayout(false);

        }
        #endregion


        #region Update Observer
	    private void OnUpdateObserver(object sender, EventArgs e) 
		{
            // Each node is handled only when the observer reports it changed, so one update can
            // trigger several of the branches below.
            if( this.m_Observer.HasEntryChanged( GUISubjectNode.Instance.DisableFormCreated ) )
            {
                // The panel is brought in front only when the flag becomes true; a change to false
                // does nothing.
                if( GUISubjectNode.Instance.DisableFormCreated.Get() )
                    this.BringToFront();
            }

            if( this.m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep ) )
            {
                EFCS_Step incomeStep = (EFCS_Step)ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep.Get();
                // This is the path that moves the wizard after a step command, since the
                // StepChanging handler always cancels the user's own navigation.
                ShowStep( incomeStep );
            }
            if( this.m_Observer.HasEntryChanged( m_ViewerSubject.CurrentImageID ) )
            {
                // A new current image may be RGB, in which case the viewer's ROI set is reset.
                CheckRoiSetVisible();
            }

            if( this.m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ScanState) )
            {
                EScanState scanstate = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();

                // Navigation and closing are allowed only while the scanner is idle; any other
                // scan state locks every step and the close step.
                bool bEnable = (scanstate == EScanState.eScanIdle);
                this.m_Wizard.EnableAllSteps( bEnable );
                this.m_Wizard.DisableCloseStep( !bEnable );
            }
        }
        #endregion
	    #region Pages
        private void AddPages() 
        {
            // Page order here defines the wizard's step order; the step titles set on each page
            // must match the names used in ShowStep and m_Wizard_StepChanging.
            this.AddPage1();
            this.AddPage2();
            this.AddPage3();
        }
        
        private void AddPage1() 
        {            
            // Refreshes the observer before the first page is built.
            m_Observer.Update();

            PageFCSSetupImaging pageFCSSetupImaging = new PageFCSSetupImaging();
            pageFCSSetupImaging.StepTitle = "Setup Imaging";
            pageFCSSetupImaging.OverviewTitle = "Setup Imaging:";
            pageFCSSetupImaging.OverviewDescription = "All parameters for normal imaging are defined, save and reload of settings possible, access to beam park calibration tool.";
            pageFCSSetupImaging.Title = "Step 1";
            pageFCSSetupImaging.Description = "All parameters for normal imaging are defined, save and reload of settings possible, access to beam park calibration tool.";            
            pageFCSSetupImaging.NextStep = "Setup FCS";
            pageFCSSetupImaging.StepNumber = 1;
            // Pages take the panel width and the wizard height minus 70, e.g. a 650-pixel wizard
            // gives 580-pixel pages.
            pageFCSSetupImaging.Size = new Size( this.Width, m_Wizard.Height - 70 );
            pageFCSSetupImaging.Dock = DockStyle.Fill;            
            pageFCSSetupImaging.OverviewImage = ( Image )ResObj.Instance.GetBitmap( "FRET_AB_Step1" );
            
            this.m_Wizard.AddPage( pageFCSSetupImaging );
            // The wizard starts on the imaging setup page.
            this.m_Wizard.FirstStep = pageFCSSetupImaging.StepTitle;
        }
        
        private void AddPage2() 
        {
            PageFCSSetupFCS pageFCSSetupFCS = new PageFCSSetupFCS();
            pageFCSSetupFCS.StepTitle = "Setup FCS";
            pageFCSSetupFCS.OverviewTitle = "Setup FCS:";
            pageFCSSetupFCS.OverviewDescription = "All parameters for FCS-measurement are defined, FCS-settings can be saved and reloaded, test-measurements can be performed.";
            pageFCSSetupFCS.Title = "Step 2";
            pageFCSSetupFCS.Description = "All parameters for FCS-measurement are defined, FCS-settings can be saved and reloaded, test-measurements can be performed.";            
            pageFCSSetupFCS.NextStep = "Measurement";
            pageFCSSetupFCS.StepNumber = 2;
            pageFCSSetupFCS.Size = new Size( this.Width, m_Wizard.Height - 70 );
            pageFCSSetupFCS.Dock = DockStyle.Fill;
            pageFCSSetupFCS.OverviewImage = ( Image )ResObj.Instance.GetBitmap( "FRET_AB_Step2" );
            
            // The NextStep value "Measurement" must equal AddPage3's StepTitle for navigation to
            // find it.
            this.m_Wizard.AddPage( pageFCSSetupFCS );
        }

        private void AddPage3() 
        {
            PageFCSMeasurements pageFCSMeasurements = new PageFCSMeasurements();

            pageFCSMeasurements.StepTitle = "Measurement";
            pageFCSMeasurements.OverviewTitle = "Measurements:";
            pageFCSMeasurements.OverviewDescription = "Position of measurement points and measurement time are defined, snapshots with position markers can be done.";
            pageFCSMeasurements.Title = "Step 3";
            pageFCSMeasurements.Description = "Position of measurement points and measurement time are defined, snapshots with position markers can be done.";            
            pageFCSMeasurements.StepNumber = 3;
            // "Close" as the next step leads out of the wizard after the final page.
            pageFCSMeasurements.NextStep = "Close";

            pageFCSMeasurements.Size         = new Size( this.Width, m_Wizard.Height - 70 );
            pageFCSMeasurements.Dock         = DockStyle.Fill;
            pageFCSMeasurements.OverviewImage = ( Image )ResObj.Instance.GetBitmap( "FRAP_Step4" );
            
            this.m_Wizard.AddPage( pageFCSMeasurements );
        } 
        #endregion

        #region WizardEvents

        /// <summary>
        /// Eventhadler to inform the user that he left the Wizard
        /// and to remove all attached Subjects, ROIs etc. depending 
        /// on the wizard
        /// </summary>
        private void Wizard_WizardClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {           
            // Hands the main frame back, clears the module list and the FCS-wizard flag, and
            // publishes these before telling the server to exit FCS.
            GUISubjectNode.Instance.DisableMainFrame.Set( false );

            GUISubjectNode.Instance.NotAvailableModules.Set( new ArrayList() );
            GUISubjectNode.Instance.IsFCSwizard.Set( false );
            SubjectManager.Update();

            Command_FCS_ExitFCS cmd = new Command_FCS_ExitFCS();
            cmd.Do();

            // delete crosshair
            Command_RemoveROISet removeROISetCmd = new Command_RemoveROISet();
            // Removes the same ROI set that InitStep creates through CreateROISet.
            removeROISetCmd.ROISetID = ROIRepository.ROISetID_FCSBeamparkROIScan;
            removeROISetCmd.Do(); 
        }

	    /// <summary>
	    /// Eventhadler that cancels the stepping if some other command is
	    /// running. Otherwise the FCSLogic is told go to the next step.
	    /// </summary>
	    private void m_Wizard_StepChanging(object sender, CancelEventArgs e)
        {
            
            CancelStepChangeMessageArgs args  = e as CancelStepChangeMessageArgs;
            // The wizard is never allowed to change step by itself; if FCS is running or the scan
            // is not idle, nothing is sent and the user stays on the current page.
            e.Cancel = true; // we take care of this now.

            Command_FCS_SetStep cmdSetStep = new Command_FCS_SetStep();
            
            bool bIsRunning = ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();
            EScanState scanstate = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
            bool bEnable = (scanstate == EScanState.eScanIdle);
           
            if( bIsRunning == false )
            {
                if ( bEnable == true )
                {                    
                    // Names not listed here, such as "Close", leave the step number unset before
                    // the command is sent.
                    switch( args.NextStepName )
                    {
                        case "Overview":
                            cmdSetStep.nStep = 0; //eFCS_OverviewPage                           
                            // delete crosshair
                            DisposeCrossHair();
                            break;
                        case "Setup Imaging":
                            // Going back to imaging clears the crosshair and undoes the
                            // restrictions set on the FCS pages.
                            cmdSetStep.nStep = 2; //eFCS_BeamparkPage
                            
                            // delete crosshair
                            DisposeCrossHair();
                            
                            EnableAOTFlines();
                            EnableDetectorMethods(true);
                            break;
                        case "Setup FCS":
                            cmdSetStep.nStep = 3; //eFCS_BaseplatePage
                            
                            // Both FCS pages block the two AOTF lines and check the current image
                            // for RGB; only "Setup FCS" also disables the detector methods.
                            DisableAOTFlines();

                            // draw crosshair
                            CheckRoiSetVisible();
                            
                            EnableDetectorMethods(false);
                            break;
                        case "Measurement":
                            cmdSetStep.nStep = 4; //eFCS_FretPage
                            
                            DisableAOTFlines();

                            // draw crosshair
                            CheckRoiSetVisible();
                            break;
                    }                   
                    // The wizard then follows through OnUpdateObserver if CurrentFCSStep changes.
                    cmdSetStep.Do();   
                }
            }            
        }

        #endregion

        #region FCS Logic

        private void CreateROISet()
        {
            // Creates the ROI set under the fixed FCS beam park ID used by both removal paths.
            Command_AddROISet cmd = new Command_AddROISet();
            
            //set parameters
            cmd.ROISetID = ROIRepository.ROISetID_FCSBeamparkROIScan;
            
            cmd.Do();
        }
       
        private void InitStep()
        {
            try
            {
                // The wizard opens on whatever step the server currently reports, not always on
                // the first page.
                EFCS_Step initStep = (EFCS_Step)ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep.Get();
                ShowStep(initStep );
                                                
                CreateROISet();
               
                // When the wizard is opened in the FCS setup step, the AOTF lines are blocked and
                // crosshair mode is set straight away, matching the navigation handler.
                if( initStep == EFCS_Step.eFCS_StepFCSSetup )
                {
                    DisableAOTFlines();
                    CreateCrosshair();
                }
            }
            catch( Exception e )
            {
                // Any failure during initialisation is only traced, so the panel still opens;
                // steps after the failing call (e.g. ROI set creation) are skipped.
                DebugSystem.Trace( e.ToString() );
            }
        }

        private void ShowStep(EFCS_Step eStep)
        {
            // An enum value without a case leaves the name empty and that empty name is passed to
            // the wizard.
            string strStep = "";
            switch( eStep )
            {
                case EFCS_Step.eFCS_StepOverview:
                    strStep = "Overview";
                    break;
                case EFCS_Step.eFCS_StepImagingSetup:
                    strStep = "Setup Imaging";
                    break;
                case EFCS_Step.eFCS_StepFCSSetup:
                    strStep = "Setup FCS";
                    break;
                case EFCS_Step.eFCS_StepMeasurement:
                    strStep = "Measurement";
                    break;
            }
            this.m_Wizard.ShowStep( strStep ); 
        }
        
        private void DisposeCrossHair()
        {
            // Only resets the ROI action if it is currently in crosshair mode, so repeated calls
            // are harmless and cause no extra update.
            EViewerROIMode eCurrentROIMode = this.m_ViewerSubject.RoiButtons.CurrentRoiAction.Get();
            
            //update crosshair
            if (eCurrentROIMode == EViewerROIMode.eCreateCrossHair)
            {
                this.m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(EViewerROIMode.eNone);
                m_Observer.Update();
            }
        }

        private void CreateCrosshair()
        {
            // Mirror of DisposeCrossHair: switches to crosshair mode only if not already in it.
            EViewerROIMode eCurrentROIMode = this.m_ViewerSubject.RoiButtons.CurrentRoiAction.Get();

            //update crosshair
            if (eCurrentROIMode != EViewerROIMode.eCreateCrossHair)
            {
                this.m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(EViewerROIMode.eCreateCrossHair);
                m_Observer.Update();
            }
        }
        
        private void CheckRoiSetVisible()
        {
            // A missing image (null) leaves the ROI set unchanged; only an RGB image resets the
            // current ROI set ID to 0.
            DMImage currentImg = DataManager.RetrieveImage(this.m_ViewerSubject.CurrentImageID.Get());

            if (currentImg != null && currentImg.GetImageDescription().IsRGBImage())
            {
                this.m_ViewerSubject.CurrentROISetID.Set((ulong)0);
                m_Observer.Update();
            }
        }

        private void RemoveROISet()
        {
            // Removes the beam park ROI set created by CreateROISet.
            Command_RemoveROISet cmd = new Command_RemoveROISet();
            
            //set parameters
            cmd.ROISetID = ROIRepository.ROISetID_FCSBeamparkROIScan;
            
            cmd.Do();
        }

        private void DisableAOTFlines()
        {
            // The same node carries one wavelength at a time, so Update is called after each Set
            // to publish both the 476 and the 496 value in turn.
            GUISubjectNode.Instance.DisableAOTFline.Set( nBlockedLineAOTF476 );
            SubjectManager.Update();

            GUISubjectNode.Instance.DisableAOTFline.Set( nBlockedLineAOTF496 );
            SubjectManager.Update();
        }

        private void EnableAOTFlines()
        {
            // Counterpart of DisableAOTFlines, publishing each wavelength separately in the same
            // way.
            GUISubjectNode.Instance.EnableAOTFline.Set( nBlockedLineAOTF476 );
            SubjectManager.Update();

            GUISubjectNode.Instance.EnableAOTFline.Set( nBlockedLineAOTF496 );
            SubjectManager.Update();
        }

        private void EnableDetectorMethods(bool bEnable)
        {
            // Disabled on the "Setup FCS" step, re-enabled on "Setup Imaging" and in Dispose.
            GUISubjectNode.Instance.EnableDetectorMethods.Set(bEnable);
            SubjectManager.Update();
        }

        private void EnableFcsFW( bool bEnable )
        {
            // Set true in the constructor and false in Dispose.
            GUISubjectNode.Instance.EnableFcsFW.Set(bEnable);
            SubjectManager.Update();
        }
        

        #endregion       
    }
}
