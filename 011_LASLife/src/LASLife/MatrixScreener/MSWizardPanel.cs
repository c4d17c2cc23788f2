/*
 * Hosts a step wizard that walks the user from picking a matrix or mosaic application through
 * template, job, calibration and experiment steps. The constructor subscribes an observer to
 * shared subject nodes, reads the license flag, builds the wizard control, then fills its numbered
 * steps with the intro page, the LDM page and a per-application PageMatrixApp. Picking an
 * application on the intro page swaps that PageMatrixApp out by removing it from steps 2, 4 and 5
 * and adding a new one. Step changes are refused while a scan runs. Closing resets the ROI and
 * display status nodes before disabling the hardware only when the scan state is idle.
 */
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures;
using LASLife.Viewer;

using hwil = HWServerConnection;
using tcs = BRABETIX;
using GUISubject;
using GUISubject.SubjectNodes;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;


namespace LASLife.MatrixScreener
{
    // =================================================================================
    // class MSWizardPanel
    // =================================================================================
    /// <summary>
    /// This class defines the matrix wizard panel control
    /// </summary>
    public class MSWizardPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Same instance is registered for steps 1, 2 and 4, and its application selection drives
        /// which PageMatrixApp is built.
        /// </summary>
        private PageMatrixIntro PageMatrixIntro;
        /// <summary>
        /// Rebuilt on each application selection; the old instance is removed from the wizard
        /// before it is disposed.
        /// </summary>
        private PageMatrixApp PageMatrix;
        private PageLDM PageLDM;
        /// <summary>
        /// Set once in the constructor and never changed, so GetPageName(2) returns the same string
        /// for every add and remove of step 2.
        /// </summary>
        private bool ManualAdjustableTemplate;

        CommonDataStructures.License.LicenseHelper License = new CommonDataStructures.License.LicenseHelper();

        private IObserver m_Observer = null;

        // =================================================================================
        // function MSWizardPanel
        // =================================================================================
        public MSWizardPanel()
        {
            // The observer is set up before InitializeComponent, so AddPages can call
            // m_Observer.Update() during construction.
            m_Observer = SubjectManager.CreateObserver("MatrixWizardPanel") ;
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            // Of the four registered nodes, OnUpdateObserver only acts on DisableFormCreated.
            m_Observer.Register(GUISubjectNode.Instance.DisableFormCreated);
            m_Observer.Register(hwil.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare);
            m_Observer.Register(hwil.ServerStateNode_Root.Instance.Acquire.ScanState);
            m_Observer.Register(hwil.ServerStateNode_Root.Instance.Acquire.ExportDirectory);

            // Must be set before AddPages, because GetPageName(2) and the step 2 handling read it.
            ManualAdjustableTemplate = CommonDataStructures.License.BaseLicenseHelper.HasValidMSLicense(CommonDataStructures.License.ProductCodes.MS);

            InitializeComponent();

            Screen[] screens = Screen.AllScreens;

            if( screens.Length > 0)
            {
                // Depends on m_Wizard, so it can only run after InitializeComponent has created
                // it.
                SetChildPanelSize();
            }
            m_Wizard.WizardClosing += new System.ComponentModel.CancelEventHandler(this.Wizard_WizardClosing);
            AddPages();		// bring up matrix intro page
            m_Wizard.EnableAllSteps(true);
            // Logo Overview page. OverviewPageDescription is turned off
            m_Wizard.OverViewPageDescription = null;
            // The overview area is 110 pixels shorter than the panel, the same margin
            // SetChildPanelSize uses on resize.
            m_Wizard.OverViewPageSize = new Size(this.Width, this.Height - 110);
            m_Wizard.StepChanged += new EventHandler(m_Wizard_StepChanged);
            m_Wizard.StepChanging += new CancelEventHandler(m_Wizard_StepChanging);
        }

        void m_Wizard_StepChanging(object sender, CancelEventArgs e)
        {
            // Any scan state other than eScanIdle cancels navigation, so the user stays on the
            // current step until the scan stops.
            e.Cancel = hwil.ServerStateNode_Root.Instance.Acquire.ScanState.Value != (int)tcs.EScanState.eScanIdle;
            if (e.Cancel)
                VelmeTro.GUI.RALVONOMessageBox.Show("Can not switch while live scan is running", ResLibrary.ResObj.Instance.GetString("ID_ServerInterface_MsgBox_HWServerUpdateError"));
        }

        public string PageTitle
        {
            // The setter ignores values while m_Wizard is null, so setting a title before
            // InitializeComponent has no effect.
            set
            {
                if( m_Wizard != null)
                {
                    m_Wizard.Title = value;
                }
            }
        }
        void m_Wizard_StepChanged(object sender, EventArgs e)
        {
            // When user navigates from page to page
            VelmeTro.ApplicationWizard.StepChangeMessageArgs stepChangeArgs = e as VelmeTro.ApplicationWizard.StepChangeMessageArgs;

            if (PageMatrix != null)
            {
                try
                {
                    // Re-enabled on every step change, so the template lock applied at step 2 is
                    // lifted again when the user leaves that step.
                    PageMatrix.Enabled = true;
                    // Step 2 shows page 0 and locks it without the MS license, step 4 shows page 1
                    // and step 5 shows page 2; other steps keep the page shown last.
                    switch (stepChangeArgs.StepIndex)
                    {
                        case 2:
                        {
                            PageMatrix.ShowPage(0);
                            PageMatrix.Enabled = ManualAdjustableTemplate;

                            break;
                        }
                        case 4:
                        {
                            PageMatrix.ShowPage(1);
                            break;
                        }
                        case 5:
                        {
                            PageMatrix.ShowPage(2);
                            break;
                        }
                    }
                    // Runs for every step, including steps the switch does not handle.
                    PageMatrix.SetCurrentStep(stepChangeArgs.StepIndex);
                    PageMatrix.SyncMatrixLdmafJobSelection();
                    PageMatrix.ValidateAssignedJobs();
                }
                catch (Exception Error)
                {
                    // Exceptions from the page, including a null stepChangeArgs when e is another
                    // EventArgs type, are traced and the step change still completes.
                    DebugTracer Trace = new DebugTracer();
                    Trace.Write(Error);
                    Trace.Trace();
                }                        
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The observer is disposed after the base panel, and the field is nulled so a repeated
            // Dispose skips it.
            if (m_Observer != null)
            {
                m_Observer.Dispose();
                m_Observer = null;
            }
        }

        // =================================================================================
        /// <summary>
        /// This method initializes the components in the wizard
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MSWizardPanel));
 
            this.m_Wizard = new VelmeTro.ApplicationWizard.RALVONOWizardControlNoOverview();
            this.SuspendLayout();

            // 
            // m_Wizard
            // 
            this.m_Wizard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Wizard.Animation = true;
            this.m_Wizard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.m_Wizard.CaptionLine = true;
            this.m_Wizard.CornerType = VelmeTro.GUI.RoundedCorner.Normal;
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
            this.m_Wizard.PanelState = VelmeTro.GUI.ControlPanelState.Normal;
            this.m_Wizard.PanelStyle = VelmeTro.GUI.ControlPanelStyle.GUIVersion70;
            this.m_Wizard.ShowInTaskbar = false;
            this.m_Wizard.Size = new System.Drawing.Size(1200, 800);
            this.m_Wizard.Steps = 3;
            this.m_Wizard.TabIndex = 0;
            this.m_Wizard.Text = "m_Wizard";
            this.m_Wizard.Title = "m_Wizard Title";
            this.m_Wizard.TopMost = false;
            // 
            // MatrixScreenerWizard
            // 
            this.ClientSize = new System.Drawing.Size(1200, 800);
            this.Controls.Add(this.m_Wizard);
            this.Name = "MatrixScreenerWizard";
            this.Text = "";
            this.Controls.SetChildIndex(this.m_Wizard, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Created in InitializeComponent; every wizard call in this class goes through it.
        /// </summary>
        private VelmeTro.ApplicationWizard.RALVONOWizardControlNoOverview m_Wizard;

        // =================================================================================
        /// <summary>
        /// This method returns the name of the specified wizard page.
        /// </summary>
        /// <param name="Page">The wizard page to get the name for</param>
        /// <returns>The name of the wizard page</returns>
        private string GetPageName(int Page)
        {
            // Names act with the step number to identify a page in AddPage and RemovePage, so a
            // remove only matches if it passes the same name used when adding.
            switch (Page)
            {
                case 1: return ("Select App.");
                // Without the MS license, step 2 is labelled "No License", and the step change
                // handler disables its page.
                case 2: return (ManualAdjustableTemplate ? "Setup Template" : "No License");
                case 3: return ("Setup Jobs");
                case 4: return ("Calibration");
                case 5: return ("Setup Experiment");
            }
            return ("Invalid Page");
        }

        // =========================================================================
        /// <summary>
        /// This method adds the wizard pages to the wizard control.
        /// </summary>
        private void AddPages()
        {
            try
            {
                // Intro & Template pages are always included in the wizard setup.
                PageMatrixIntro = new PageMatrixIntro();
                // Selecting an application on the intro page rebuilds the matrix pages through
                // AddMatrixPages.
                PageMatrixIntro.matrixIntro1.ButtonApplicationSelectClick += new FSMxGUILibrary.IntroPage.MatrixIntro1.EventHandler(matrixIntro1_ButtonApplicationSelectClick);

                // Steps 1, 2 and 4 first get the intro page; AddMatrixPages then removes and
                // re-adds pages on steps 2, 4 and 5.
                AddPage(PageMatrixIntro, GetPageName(1), 1);
                AddPage(PageMatrixIntro, GetPageName(2), 2);

                AddPage(PageLDM = new PageLDM(), GetPageName(3), 3);
                AddPage(PageMatrixIntro, GetPageName(4), 4);

                AddMatrixPages();
            }
            catch (Exception Error)
            {
                DebugTracer Trace = new DebugTracer();
                Trace.Write(Error);
                Trace.Trace();

                // If a page cannot be added, the wizard is shut down through CloseWizard and
                // returns before ShowStep(1) is reached.
                CloseWizard();

                return;
            }

            // Show second wizard page (1st step) first
            m_Wizard.ShowStep(1);
        }

        private void AddMatrixPages()
        {
            // An existing page is detached from steps 2, 4 and 5 before Dispose, since the wizard
            // still holds it through event connections.
            if (PageMatrix != null)
            {
                RemovePage(PageMatrix, GetPageName(2), 2);
                RemovePage(PageMatrix, GetPageName(4), 4);
                RemovePage(PageMatrix, GetPageName(5), 5);
                PageMatrix.Dispose();
                PageMatrix = null;
            }

            try
            {
                // On the first call from AddPages this is the intro page's initial selection;
                // later calls come from its select button.
                FSMxGUILibrary.Common.Enumerations.EMatrixApp CurrentApp = PageMatrixIntro.matrixIntro1.TheCurrentSelectedApplicationIs;

                switch (CurrentApp)
                {
                    case FSMxGUILibrary.Common.Enumerations.EMatrixApp.MatrixApplication0:
                        // Matrix applications pass false and get one experiment step, while mosaic
                        // applications pass true and get separate calibration and experiment
                        // steps.
                        PageMatrix = this.AddMatrixPagesSub(new PageMatrixApp(new FSMxGUILibrary.MatrixApp0.MatrixApplication0()), false);
                        this.PageTitle = "Matrix Application 1";
                        break;
                    case FSMxGUILibrary.Common.Enumerations.EMatrixApp.MatrixApplication1:
                        PageMatrix = this.AddMatrixPagesSub(new PageMatrixApp(new FSMxGUILibrary.MatrixApp1.MatrixApplication1()), false);
                        this.PageTitle = "Matrix Application 2";
                        break;
                    case FSMxGUILibrary.Common.Enumerations.EMatrixApp.MatrixApplication2:
                        PageMatrix = this.AddMatrixPagesSub(new PageMatrixApp(new FSMxGUILibrary.MatrixApp2.MatrixApplication2()), false);
                        this.PageTitle = "Matrix Application 3";
                        break;
                    case FSMxGUILibrary.Common.Enumerations.EMatrixApp.MatrixApplication3:
                        PageMatrix = this.AddMatrixPagesSub(new PageMatrixApp(new FSMxGUILibrary.MatrixApp3.MatrixApplication3()), false);
                        this.PageTitle = "Matrix Application 4";
                        break;
                    case FSMxGUILibrary.Common.Enumerations.EMatrixApp.MatrixApplication4:
                        PageMatrix = this.AddMatrixPagesSub(new PageMatrixApp(new FSMxGUILibrary.MatrixApp4.MatrixApplication4()), false);
                        this.PageTitle = "Matrix Application 5";
                        break;
                    case FSMxGUILibrary.Common.Enumerations.EMatrixApp.MosaicApplication0:
                        PageMatrix = this.AddMatrixPagesSub(new PageMatrixApp(new FSMxGUILibrary.MosaicApp0.MosaicApplication0()), true);
                        this.PageTitle = "Mosaic Application 1";
                        break;
                    case FSMxGUILibrary.Common.Enumerations.EMatrixApp.MosaicApplication1:
                        PageMatrix = this.AddMatrixPagesSub(new PageMatrixApp(new FSMxGUILibrary.MosaicApp1.MosaicApplication1()), true);
                        this.PageTitle = "Mosaic Application 2";
                        break;
                    case FSMxGUILibrary.Common.Enumerations.EMatrixApp.MosaicApplication2:
                        PageMatrix = this.AddMatrixPagesSub(new PageMatrixApp(new FSMxGUILibrary.MosaicApp2.MosaicApplication2()), true);
                        this.PageTitle = "Mosaic Application 3";
                        break;
                    case FSMxGUILibrary.Common.Enumerations.EMatrixApp.MosaicApplication3:
                        PageMatrix = this.AddMatrixPagesSub(new PageMatrixApp(new FSMxGUILibrary.MosaicApp3.MosaicApplication3()), true);
                        this.PageTitle = "Mosaic Application 4";
                        break;
                    case FSMxGUILibrary.Common.Enumerations.EMatrixApp.MosaicApplication4:
                        PageMatrix = this.AddMatrixPagesSub(new PageMatrixApp(new FSMxGUILibrary.MosaicApp4.MosaicApplication4()), true);
                        this.PageTitle = "Mosaic Application 5";
                        break;
                }

                // Update the subject node for the current MatApp selection
                hwil.ServerStateNode_Root.Instance.Acquire.MatrixScreener.CurrentSelectedApplication.Value = (int)CurrentApp;

                // Tell the everyone to update
                m_Observer.Update();
            }
            catch (Exception Error)
            {
                // A failure here still falls through to the default page below, so the wizard
                // always ends up with a PageMatrix.
                DebugTracer Trace = new DebugTracer();
                Trace.Write(Error);
                Trace.Trace();
            }

            // Reached when the switch matched no case or an exception occurred; the default
            // MatrixApplication0 page is added without updating the title or the subject node.
            if (PageMatrix == null)
            {
                PageMatrix = this.AddMatrixPagesSub(new PageMatrixApp(new FSMxGUILibrary.MatrixApp0.MatrixApplication0()), false);
            }

            // Copied after the fallback so every PageMatrix, including the default one, gets the
            // intro page's system ID.
            PageMatrix.SystemId = PageMatrixIntro.SystemID;
        }

        // =================================================================================
        private PageMatrixApp AddMatrixPagesSub(PageMatrixApp PageMatrix, bool Mosaic)
        {
            // must remove page first, because we can not delete a page, while
            // it's used in RALVONOWizardControl, because of event connection.
            RemovePage(PageMatrix, GetPageName(2), 2);
            // Removes by the new page instance, clearing steps 2, 4 and 5 before the new page is
            // attached.
            RemovePage(PageMatrix, GetPageName(4), 4);
            RemovePage(PageMatrix, GetPageName(5), 5);

            AddPage(PageMatrix, GetPageName(2), 2);
            if (Mosaic)
            {
                // Mosaic layout: step 4 is "Calibration" and step 5 is "Setup Experiment".
                AddPage(PageMatrix, GetPageName(4), 4);
                AddPage(PageMatrix, GetPageName(5), 5);
            }
            else
            {
                // Non-mosaic layout puts the "Setup Experiment" name on step 4 and adds nothing to
                // step 5.
                AddPage(PageMatrix, GetPageName(5), 4);
            }
            return PageMatrix;
        }

        // =========================================================================
        private void matrixIntro1_ButtonApplicationSelectClick(object sender, EventArgs e)
        {
            AddMatrixPages();
            // Re-enables every step after the page set on steps 2, 4 and 5 has changed.
            m_Wizard.EnableAllSteps(true);
        }

        // =========================================================================
        private void AddPage(VelmeTro.ApplicationWizard.StepPage page, string name, int stepNr)
        {
            // The two empty strings are passed for every page this panel adds.
            m_Wizard.AddPage(page, name, "", "", stepNr);
        }

        // =========================================================================
        private void RemovePage(VelmeTro.ApplicationWizard.StepPage page, string name, int stepNr)
        {
            m_Wizard.RemovePage(page, name, stepNr);
        }

        // =========================================================================
        /// <summary>
        /// This method closes the wizard when no scan is running.
        /// </summary>
        private void CloseWizard()
        {
            // The subject node stores the scan state as an int and is cast back to compare against
            // eScanIdle.
            tcs.EScanState CurrentScanState = (tcs.EScanState)hwil.ServerStateNode_Root.Instance.Acquire.ScanState.Value;
            if (CurrentScanState == tcs.EScanState.eScanIdle)
            {
                // Clearing CamUpdate and sending Command_ATL_Disable only happen while the scan is
                // idle.
                MacroInterface.CAM.CamUpdate = null;

                hwil.Command_ATL_Disable Cmd = new hwil.Command_ATL_Disable();
                Cmd.Do();
            }
            else
            {
                // While scanning, CloseWizard only shows this message and leaves the hardware
                // untouched.
                VelmeTro.GUI.RALVONOMessageBox.Show("Can't close while scanning.");
            }
        }

        #region eventhandlers
        // =========================================================================
        /// <summary>
        /// This callback handles the closing of the wizard
        /// </summary>
        private void Wizard_WizardClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (PageMatrix != null)
            {
                // The page is closed before the shared subject nodes are reset.
                PageMatrix.Close();
            }
            // Rectangle.Empty clears the matrix ROI published to other views.
            GUISubjectNode.Instance.MatrixRoi.Value = Rectangle.Empty;

            for (int i = 0; i < MultipleViewerSubjectNode.Instance.DisplayArray.Count; ++i)
            {
                // Adding one to each display's InputImageStatus gives it a new value, and all
                // displays are updated before SubjectManager.Update runs.
                MultipleViewerSubjectNode.Instance.DisplayArray[i].InputImageStatus.Value = MultipleViewerSubjectNode.Instance.DisplayArray[i].InputImageStatus.Value + 1;
            }

            SubjectManager.Update();

            // e.Cancel is not set here, so the wizard's own closing continues whether or not
            // CloseWizard disabled the hardware.
            CloseWizard();
        }

        // =========================================================================
        /// <summary>
        /// Update the control panel when a user event occurs
        /// </summary>
        /// <param name="sender"> Reference to the sender of the event: expected to be the Observer object </param>
        /// <param name="e"> The parameters of the event </param>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // Reacts only when DisableFormCreated has changed and is now true, bringing this panel
            // to the front.
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.DisableFormCreated))
            {
                if (GUISubjectNode.Instance.DisableFormCreated.Get())
                {
                    BringToFront();
                }
            }
        }

        #endregion

        // ==================================================================================
        /// <summary>
        /// This method sets the size of the main panel of the wizard control
        /// to be same as the client rectangle with max offsets in x and y direction.
        /// </summary>
        private void SetChildPanelSize()
        {
            // Inflate(-10, -25) shrinks the width by 20 and the height by 50; a 1200x800 client
            // gives a 1180x750 wizard at (5,5) and a 1180x640 overview area.
            Rectangle rectangle = new Rectangle(ClientRectangle.Location, ClientSize);
            rectangle.Inflate(-10, -25);
            m_Wizard.Location = new Point(5, 5);
            m_Wizard.Size = new Size(rectangle.Width, rectangle.Height);
            m_Wizard.OverViewPageSize = new Size(rectangle.Width, rectangle.Height - 110);
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            // Keeps the wizard and overview sizes in step with the panel after each resize.
            SetChildPanelSize();
        }
    }
}
