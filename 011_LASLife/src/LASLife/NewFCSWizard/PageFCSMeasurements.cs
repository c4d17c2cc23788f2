/*
 * Runs the measurement step of an FCS wizard. The page shows laser-intensity and measurement-point
 * panels, offers live, single and series image scans, and starts or stops the FCS run on the
 * server. The constructor registers an observer on server and UI subject entries, and
 * OnUpdateObserver turns each change into button states, the status label text and the shared
 * progress value. Starting a run always goes through RunFCS, which the Run button and a macro
 * delegate share; RunFCS first writes a bleach-point attachment onto each ROI of the repository's
 * beam-park ROI set through SetROIAttachment. The page borrows controls that belong to other
 * objects: the wizard's tabs and a singleton point panel. Dispose detaches these before it
 * disposes the page's own controls and stops any running measurement.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CommonDataStructures.Attachments;
using CommonDataStructures.License;
using CommonDataStructures.ROIs;
using GUISubject;
using GUISubject.Helper;
using GUISubject.SubjectNodes;
using HWServerConnection;
using LASLife.Controls;
using LASLife.Modules;
using VelmeTro.GUI;
using VelmeTro.ApplicationWizard;
using TaldeVel;
using MacroInterface;
using ResLibrary;
using SoftwarePatterns;
using BRABETIX;
using ROI = CommonDataStructures.ROIs.ROI;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;
using ViewerSubjectNode = LASLife.Viewer.ViewerControl.SubjectNode;


namespace LASLife.NewFCSWizard
{
    public class PageFCSMeasurements : StepPage
    {
        /// <summary>
        /// Created and registered in the constructor. Its UpdateEvent feeds OnUpdateObserver, and
        /// Dispose disposes it.
        /// </summary>
        private IObserver m_Observer = null;
        private FCSWizardPanel m_WizardMainPanel = null;

        private RALVONOTabControl m_TabControlAOTF = null;
        private RALVONOTabControl m_TabControlMultiPoints = null;
        /// <summary>
        /// Holds the shared point panel. Dispose needs this reference to detach that panel before
        /// the tab control is disposed.
        /// </summary>
        private TabPage m_MultiPointTab = null;

        /// <summary>
        /// The Run, Capture, Series and Live buttons sit in the bottom panel. CheckButtons and
        /// OnUpdateObserver switch them on and off as the scan and FCS states change.
        /// </summary>
        private LMSStateInfoControl m_ModuleRunButton = null;
        private LMSStateInfoControl m_ModuleScanButtonSingle = null;
        private LMSStateInfoControl m_ModuleScanButtonSerie = null;
        private LMSStateInfoControl m_ModuleScanButtonCont = null;
        protected ModuleProgressBar m_ModuleProgressBar = null;
        private ModuleAOTF m_ModuleAOTF = null;
        private ModuleWhiteLaser m_ModuleWhiteLaser = null;
        /// <summary>
        /// Set to the ModuleFCSpointFunctions singleton, so this page shows the panel but does not
        /// own it.
        /// </summary>
        private ModuleFCSpointFunctions m_panelFCSpoints = null;
        private ArrowControl Arrow1;
        private ArrowControl Arrow3;
        private RALVONOTabControl ralvonoTabControl2;
        private TabPage tabPage1;
        private RALVONOControlPanelContainer ContainerWorkflow;
        private LMSLabel Label5;
        private LMSLabel Label4;
        private LMSLabel Label2;
        private LMSLabel Label1;
        private LMSControlPanel controlPanelWorkflow;

        /// <summary>
        /// Z positions from the UI node, read by index in parallel with m_bleachROISet. The field
        /// is refreshed whenever ZPositionEntry changes.
        /// </summary>
        private ArrayList m_ZPositionROIs;
        /// <summary>
        /// Fetched once from the shared ROIRepository. Its count is the number of measurement
        /// points used in the label, in the progress value and as the start condition in RunFCS.
        /// </summary>
        private CommonDataStructures.ROIs.ROISet m_bleachROISet;
        /// <summary>
        /// Duration copied into every attachment. It is only assigned when DurationEntry reports a
        /// change, so it stays at its default of zero until the first such notification arrives.
        /// </summary>
        private uint m_DurationMs;
        /// <summary>
        /// Last scan state that CheckButtons acted on. Repeated notifications of the same state are
        /// ignored because of it.
        /// </summary>
        private EScanState m_scanState;
        /// <summary>
        /// Crosshair position saved when the page is built or a scan is started, and written back
        /// to the viewer once the FCS job image is ready.
        /// </summary>
        private Point currCrossHairPos;

        /// <summary>
        /// Registers one observer on the FCS running flag, the job-image flag, the duration and Z
        /// entries, the scan state, the three run counters and the white-laser flag, so any of them
        /// raises OnUpdateObserver.
        /// </summary>
        public PageFCSMeasurements(FCSWizardPanel parentForm)
        {
            m_WizardMainPanel = parentForm;
            m_Observer = SubjectManager.CreateObserver("PageFCSMeasurements");
            m_Observer.UpdateEvent += OnUpdateObserver;
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady);
            m_Observer.Register(FCSRootSubjectNode.Instance.FCSUINode.DurationEntry);
            m_Observer.Register(FCSRootSubjectNode.Instance.FCSUINode.ZPositionEntry);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.CurrenBleachRoiIndex);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.CurrentCycle);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.CurrentRepetion);
            m_Observer.Register(GUISubjectNode.Instance.IsWhiteLaserActive);
            m_bleachROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FCSBeamparkROIScan);
            // The 'as' cast leaves the field null when the entry does not hold an ArrayList.
            m_ZPositionROIs = FCSRootSubjectNode.Instance.FCSUINode.ZPositionEntry.Get() as ArrayList;
            currCrossHairPos = (Point)((ViewerSubjectNode)MultipleViewerSubjectNode.Instance).CrosshairPosition.Get();

            // Lets macros start or stop a run through the same path as the Run button. Dispose
            // sets this back to null.
            MacroServer.RunFCS = RunFCS;

            // The build order matters. InitComponents creates controlPanelWorkflow, which the
            // arrow, AOTF and multipoint builders add to. CreateTabControlMultiPoint reads
            // m_TabControlAOTF. CreateScanProgress must come before CreateModuleScanButtons, which
            // adds the progress bar to the bottom panel. InitializeComponent runs last.
            InitComponents();
            InitControl();
            CreateArrowControls();
            CreateTabControlAOTF();
            CreateTabControlROI();
            CreateTabControlMultiPoint();
            CreateScanProgress();
            CreateModuleScanButtons();
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The IsDisposed guard keeps the detaching and disposing below from running twice. The
            // observer disposal, the FCS stop and the base call further down run on every call.
            if (!IsDisposed)
            {
                //Remove controls from forms.                
                m_PanelMain.Controls.Remove(m_WizardMainPanel.TabBeamPath);
                m_PanelLeft.Controls.Remove(m_WizardMainPanel.TabAcquire);
                m_PanelLeft.Controls.Remove(m_WizardMainPanel.TabSetupMeasurement);
                m_MultiPointTab.Controls.Remove(m_panelFCSpoints);
                if (m_TabControlAOTF != null)
                    m_TabControlAOTF.Dispose();
                if (m_TabControlMultiPoints != null)
                    m_TabControlMultiPoints.Dispose();
                if (m_ModuleRunButton != null)
                    m_ModuleRunButton.Dispose();
                if (m_ModuleScanButtonSingle != null)
                    m_ModuleScanButtonSingle.Dispose();
                if (m_ModuleScanButtonSerie != null)
                    m_ModuleScanButtonSerie.Dispose();
                if (m_ModuleScanButtonCont != null)
                    m_ModuleScanButtonCont.Dispose();
                if (m_ModuleProgressBar != null)
                    m_ModuleProgressBar.Dispose();
                if (m_ModuleAOTF != null)
                    m_ModuleAOTF.Dispose();
                if (controlPanelWorkflow != null)
                    controlPanelWorkflow.Dispose();

                // Unhooks the macro entry point so macros no longer reach this page.
                MacroServer.RunFCS = null;
            }

            if (m_Observer != null)
                m_Observer.Dispose();

            // A measurement still running when the page goes away is stopped, and the beam-park
            // ROIs are cleared from the shared set.
            bool m_FCSrunning = ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning.Get();
            if (m_FCSrunning)
            {
                Command_FCS_Stop stopFCS = new Command_FCS_Stop();
                stopFCS.Do();
                if (m_bleachROISet.Count > 0)
                    m_bleachROISet.Clear();
            }
            base.Dispose(disposing);
            // Controls are cleared after base.Dispose. Dropping the wizard reference then makes
            // ResizeControls skip all work if it is called later.
            Controls.Clear();
            m_WizardMainPanel = null;
        }

        /// <summary>
        /// Each block tests its own entry with HasEntryChanged, so one notification can run several
        /// blocks. Most blocks act only while the server's current FCS step is the measurement
        /// step, and changes in any other step are ignored.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(FCSRootSubjectNode.Instance.FCSUINode.DurationEntry))
                m_DurationMs = FCSRootSubjectNode.Instance.FCSUINode.DurationEntry.Get();
            if (m_Observer.HasEntryChanged(FCSRootSubjectNode.Instance.FCSUINode.ZPositionEntry))
                m_ZPositionROIs = FCSRootSubjectNode.Instance.FCSUINode.ZPositionEntry.Get() as ArrayList;

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning))
            {
                bool m_FCSrunning = ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning.Get();
                EFCS_Step currStep = (EFCS_Step)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Get();

                // During the measurement step, a running FCS turns the Run button into a checked
                // Stop button and disables the scan buttons. When the run stops, the buttons come
                // back, the status label is hidden and progress is set to 1, shown as complete.
                if (currStep == EFCS_Step.eFCS_StepMeasurement)
                {
                    if (m_FCSrunning)
                    {
                        m_ModuleRunButton.Text = "Stop FCS";
                        m_ModuleRunButton.Checked = true;
                        m_ModuleScanButtonCont.Enabled = false;
                        m_ModuleScanButtonSingle.Enabled = false;
                        m_ModuleScanButtonSerie.Enabled = false;

                        Label5.Visible = true;
                        // Fills the status label right away, before the first counter change
                        // arrives.
                        UpdateUpdateInfo();
                    }
                    else
                    {
                        m_ModuleRunButton.Text = "Run FCS";
                        m_ModuleRunButton.Checked = false;
                        m_ModuleScanButtonCont.Enabled = true;
                        m_ModuleScanButtonSingle.Enabled = true;
                        m_ModuleScanButtonSerie.Enabled = true;

                        Label5.Visible = false;
                        double m_CalcProgress = 1;
                        // Goes through MessageDecoupler, the same way UpdateUpdateInfo writes the
                        // progress entry.
                        MessageDecoupler.Instance.UpdateSubjectManagerDecoupled<double>(GUISubjectNode.Instance.Progress, m_CalcProgress);
                    }
                }
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
            {
                EFCS_Step currStep = (EFCS_Step)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Get();
                if (currStep == EFCS_Step.eFCS_StepMeasurement)
                {
                    // CheckButtons itself ignores a scan state that equals the last one it
                    // handled.
                    CheckButtons();
                }
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady))
            {
                EFCS_Step currStep = (EFCS_Step)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Get();
                if (currStep == EFCS_Step.eFCS_StepMeasurement)
                {
                    ((ViewerSubjectNode)MultipleViewerSubjectNode.Instance).CrosshairPosition.Set(currCrossHairPos);
                    // The click handlers make the same call right after they reset
                    // IsJobImageReady.
                    m_Observer.Update();
                }
            }

            // A change to the point, cycle or repetition counter refreshes both the status label
            // and the progress.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.CurrenBleachRoiIndex) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.CurrentCycle) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.CurrentRepetion))
            {
                EFCS_Step currStep = (EFCS_Step)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Get();
                if (currStep == EFCS_Step.eFCS_StepMeasurement)
                {
                    UpdateUpdateInfo();
                }
            }

            // The white-laser module and the AOTF module share one tab page and are shown one at a
            // time. The null check covers the case where CreateModuleWhiteLaser did not create the
            // module.
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsWhiteLaserActive) && m_ModuleWhiteLaser != null)
            {
                m_ModuleWhiteLaser.Visible = GUISubjectNode.Instance.IsWhiteLaserActive.Value;
                m_ModuleAOTF.Visible = !GUISubjectNode.Instance.IsWhiteLaserActive.Value;
            }
        }

        /// <summary>
        /// The server's counters are zero-based, so the label adds 1 to each one. The totals come
        /// from CycleCount, the ROI count and RepetitionsOnPoint.
        /// </summary>
        private void UpdateUpdateInfo()
        {
            Label5.Text = String.Format("Cycle: {0:D}/{1:D}, Point: {2:D}/{3:D}, Repetition: {4:D}/{5:D}",
                ServerStateNode_Root.Instance.Acquire.FCS.CurrentCycle.Value + 1,
                ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CycleCount.Value,
                ServerStateNode_Root.Instance.Acquire.FCS.CurrenBleachRoiIndex.Value + 1,
                m_bleachROISet.Count,
                ServerStateNode_Root.Instance.Acquire.FCS.CurrentRepetion.Value + 1,
                ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint.Value);

            // Flattens the three counters into the number of measurements already done, with
            // points nested inside cycles and repetitions inside points. Example: with 3 points
            // and 2 repetitions, cycle 1, point 2 and repetition 0 give 1*3*2 + 2*2 + 0 = 10.
            int m_CurrMeasCount = ServerStateNode_Root.Instance.Acquire.FCS.CurrentCycle.Value * m_bleachROISet.Count * ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint.Value
                + ServerStateNode_Root.Instance.Acquire.FCS.CurrenBleachRoiIndex.Value * ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint.Value
                + ServerStateNode_Root.Instance.Acquire.FCS.CurrentRepetion.Value;

            // With a TotalMeasurementCount of 12, the example gives 10/12, about 0.83. This is
            // double division, so a total of 0 yields Infinity or NaN instead of throwing.
            double m_CalcProgress = (double)m_CurrMeasCount / (double)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.TotalMeasurementCount.Value;
            MessageDecoupler.Instance.UpdateSubjectManagerDecoupled<double>(GUISubjectNode.Instance.Progress, m_CalcProgress);
        }

        /// <summary>
        /// Writes a bleach-point attachment onto the data-manager object of each ROI. Returns true
        /// only when every ROI was written and every point's XY flag matches the current image; an
        /// empty ROI set returns false.
        /// </summary>
        protected bool SetROIAttachment()
        {
            bool m_isok = false;
            bool pointFault = false;
            bool roiFault = false;
            bool currentIsXY = IsCurrentXYImage();

            // Only modes starting with "xy" or "xz" are checked against the displayed image. Any
            // other mode goes straight on to writing attachments.
            string scanMode = ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get();
            if (scanMode.StartsWith("xy"))
            {
                if (!currentIsXY)
                {
                    RALVONOMessageBox.Show("Error: Scan mode does not match current image.");
                    return false;
                }
            }
            else if (scanMode.StartsWith("xz"))
            {
                if (currentIsXY)
                {
                    RALVONOMessageBox.Show("Error: Scan mode does not match current image.");
                    return false;
                }
            }
            if (m_bleachROISet.Count > 0)
            {
                int i = 0;
                foreach (ROI roi in m_bleachROISet)
                {
                    // A count mismatch between ROIs and Z positions skips every ROI, so no
                    // attachment is written and the result stays false. The index i advances for
                    // every ROI, which keeps it aligned with the Z list even when an ROI is
                    // skipped.
                    if (roi != null && roi.DataManagerROI != null && m_bleachROISet.Count == m_ZPositionROIs.Count)
                    {
                        // The attachment is read from the ROI's object, given the duration,
                        // orientation and Z position, and written back with SetAttachment.
                        DMObject obj = roi.DataManagerROI;
                        BleachPointAttachment attachment = new BleachPointAttachment();
                        obj.GetAttachment(attachment);
                        attachment.Duration = m_DurationMs;
                        // IsXYArrayEntry is indexed with the same i as the Z list, so the three
                        // lists are assumed to match position by position.
                        attachment.IsXY = (bool)FCSRootSubjectNode.Instance.FCSUINode.IsXYArrayEntry.Value[i];
                        // A point whose stored orientation differs from the current image is still
                        // written, but the whole call counts as failed.
                        if ((bool)FCSRootSubjectNode.Instance.FCSUINode.IsXYArrayEntry.Value[i] != currentIsXY)
                            pointFault = true;
                        // The i++ inside the index moves the counter on for the next ROI.
                        attachment.ZPosition = (double)m_ZPositionROIs[i++];
                        obj.SetAttachment(attachment, true);
                        // Once any earlier ROI was skipped, roiFault keeps this false for all
                        // later ROIs.
                        m_isok = !roiFault;
                    }
                    else
                    {
                        // A skipped ROI makes the result false, even if a later one succeeds.
                        roiFault = true;
                        i++;
                        m_isok = false;
                    }
                }
            }

            if (pointFault)
            {
                RALVONOMessageBox.Show("Error: Some points are not valid!.");
                // Shown once after the loop, however many points differ. The attachments written
                // above stay in place.
                m_isok = false;
            }

            return m_isok;
        }

        /// <summary>
        /// Treats the viewer's current image as XY when its first dimension is X and its second is
        /// Y. Any other dimension order, a missing object or an element that is not an image counts
        /// as not XY.
        /// </summary>
        private bool IsCurrentXYImage()
        {
            DMObject currImageObj;

            try
            {
                currImageObj = null;
                currImageObj = DataManager.Instance.Factory.GetElement((int)((ViewerSubjectNode)MultipleViewerSubjectNode.Instance).CurrentImageID.Get());

                if (currImageObj != null && currImageObj is DMImage)
                {
                    DMImageDescription imgDesc = ((DMImage)currImageObj).GetImageDescription();
                    if (imgDesc.GetDimDescription(0).DimID == EDimIdentifier.EDI_X && imgDesc.GetDimDescription(1).DimID == EDimIdentifier.EDI_Y)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (DMException ex)
            {
                // A DMException from the lookup is traced and also yields false, so
                // SetROIAttachment treats the view as not XY.
                DebugTracer debug = new DebugTracer();
                debug.Write(ex);
                debug.Trace();
                return false;
            }
        }

        /// <summary>
        /// Each time the step is shown, the wizard's shared setup tab is moved into this page's
        /// left panel. Dispose later removes it without disposing it.
        /// </summary>
        public override void OnShowStep()
        {
            base.OnShowStep();
            SetROISet(true);
            if (m_WizardMainPanel != null)
                m_WizardMainPanel.TabSetupMeasurement.Parent = m_PanelLeft;
        }

        public override void ConfirmStepChange(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.ConfirmStepChange(sender, e);
            SetROISet(false);
        }

        #region resizing

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            ResizeControls();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeControls();
        }

        /// <summary>
        /// Lays out the workflow panel from top to bottom, placing each control from the Bottom of
        /// the one above it, so these statements must stay in this order. It does nothing once
        /// Dispose has cleared m_WizardMainPanel.
        /// </summary>
        private void ResizeControls()
        {
            if (m_WizardMainPanel != null)
            {
                m_WizardMainPanel.TabSetupMeasurement.Location = new Point(0, 0);
                // The setup tab keeps a fixed width of 336 and follows the left panel's height.
                m_WizardMainPanel.TabSetupMeasurement.Size = new Size(336, m_PanelLeft.Height);

                ralvonoTabControl2.Location = new Point(8, 0);
                ralvonoTabControl2.Size = new Size(m_PanelMain.Width - 16, m_PanelMain.Height);

                controlPanelWorkflow.Location = new Point(8, 8);
                controlPanelWorkflow.Size = new Size(ContainerWorkflow.Width - 16, ContainerWorkflow.Height - 16);

                #region controlPanelWorkflow Placement

                Label1.Location = new Point(8, 25);
                Label1.Size = new Size(controlPanelWorkflow.Width - 16, Label1.Height);

                m_ModuleAOTF.SliderHeight = 120;
                // The AOTF tab is indented 50 pixels on each side and is 55 pixels taller than the
                // module, which is centred horizontally inside it.
                m_TabControlAOTF.Location = new Point(50, Label1.Bottom);
                m_TabControlAOTF.Size
                    = new Size(controlPanelWorkflow.Width - 100, m_ModuleAOTF.Height + 55);
                m_ModuleAOTF.Location = new Point((m_TabControlAOTF.Width - m_ModuleAOTF.Width) / 2, 4);
                Arrow1.Location = new Point((controlPanelWorkflow.Width - Arrow1.Width) / 2,
                    m_TabControlAOTF.Bottom + 8);

                Label2.Location = new Point(8, Arrow1.Bottom + 3);
                Label2.Size = new Size(controlPanelWorkflow.Width - 16, Label2.Height);

                // The points tab has a fixed height of 150. The point panel inside it is 16 pixels
                // narrower and 30 pixels shorter.
                m_TabControlMultiPoints.Location = new Point(50, Label2.Bottom + 3);
                m_TabControlMultiPoints.Size = new Size(controlPanelWorkflow.Width - 100, 150);
                m_panelFCSpoints.Location = new Point(5, 0);
                m_panelFCSpoints.Size = new Size(m_TabControlMultiPoints.Width - 16, m_TabControlMultiPoints.Height - 30);
                Arrow3.Location = new Point((controlPanelWorkflow.Width - Arrow3.Width) / 2, m_TabControlMultiPoints.Bottom + 8);

                Label4.Location = new Point(8, Arrow3.Bottom + 3);
                Label4.Size = new Size(controlPanelWorkflow.Width - 16, Label4.Height);

                Label5.Location = new Point(8, Label4.Bottom + 20);
                Label5.Size = new Size(controlPanelWorkflow.Width - 16, Label5.Height);

            #endregion controlPanelWorkflow Placement


                // In the bottom bar, Live stays at x 192 and Run is right-aligned 20 pixels from
                // the edge. Capture sits 30 pixels left of Run, and the progress bar fills the gap
                // with 40 pixels on each side. With an 800-pixel client and 135-pixel buttons, Run
                // is at 645, Capture at 480, and the bar starts at 367 with a width of 73. The
                // hidden Series button keeps its creation position.
                m_ModuleScanButtonCont.Location = new Point(192, 8);
                m_ModuleRunButton.Location = new Point(ClientRectangle.Right - m_ModuleRunButton.Size.Width - 20, 8);
                m_ModuleScanButtonSingle.Location = new Point(m_ModuleRunButton.Left - m_ModuleScanButtonSingle.Width - 30, 8);
                m_ModuleProgressBar.Location = new Point(m_ModuleScanButtonCont.Right + 40, -5);
                m_ModuleProgressBar.Size = new Size(m_ModuleScanButtonSingle.Left - m_ModuleProgressBar.Location.X - 40, 60);

                if (m_ModuleWhiteLaser != null)
                {
                    // Centred in the same tab as the AOTF module, which it replaces while the
                    // white laser is active.
                    m_ModuleWhiteLaser.Location = new Point((m_TabControlAOTF.Width - m_ModuleWhiteLaser.Width) / 2, 4);
                }
            }
        }
        #endregion resizing


        /// <summary>
        /// Creates the four buttons and adds them, together with the progress bar, to the bottom
        /// panel, so m_ModuleProgressBar must already exist. Their positions here are only initial
        /// ones, because ResizeControls moves them.
        /// </summary>
        protected void CreateModuleScanButtons()
        {
            m_ModuleRunButton = new LMSStateInfoControl();
            m_ModuleRunButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right) | AnchorStyles.Bottom;
            m_ModuleRunButton.FixSize = StateInfoSize.Fix;
            m_ModuleRunButton.Location = new Point(646, 8);
            m_ModuleRunButton.Size = new Size(135, 35);
            m_ModuleRunButton.Text = "Run FCS";
            m_ModuleRunButton.Enabled = true;
            m_ModuleRunButton.Click += new EventHandler(m_ModuleRunButton_Click);

            m_ModuleScanButtonSerie = new LMSStateInfoControl();
            m_ModuleScanButtonSerie.Anchor = (AnchorStyles.Top | AnchorStyles.Right) | AnchorStyles.Bottom;
            m_ModuleScanButtonSerie.FixSize = StateInfoSize.Fix;
            m_ModuleScanButtonSerie.Location = new Point(486, 8);
            m_ModuleScanButtonSerie.Size = new Size(135, 35);
            m_ModuleScanButtonSerie.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Start");
            m_ModuleScanButtonSerie.Enabled = true;
            m_ModuleScanButtonSerie.Click += new EventHandler(m_ModuleScanButtonSerie_Click);
            // Created hidden, yet CheckButtons and OnUpdateObserver still update its text, enabled
            // and checked state.
            m_ModuleScanButtonSerie.Visible = false;

            m_ModuleScanButtonSingle = new LMSStateInfoControl();
            m_ModuleScanButtonSingle.Anchor = (AnchorStyles.Top | AnchorStyles.Right) | AnchorStyles.Bottom;
            m_ModuleScanButtonSingle.FixSize = StateInfoSize.Fix;
            m_ModuleScanButtonSingle.Location = new Point(326, 8);
            m_ModuleScanButtonSingle.Size = new Size(135, 35);
            m_ModuleScanButtonSingle.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Capture");
            m_ModuleScanButtonSingle.Enabled = true;
            m_ModuleScanButtonSingle.Click += new EventHandler(m_ModuleScanButtonSingle_Click);

            m_ModuleScanButtonCont = new LMSStateInfoControl();
            m_ModuleScanButtonCont.Anchor = (AnchorStyles.Top | AnchorStyles.Right) | AnchorStyles.Bottom;
            m_ModuleScanButtonCont.FixSize = StateInfoSize.Fix;
            m_ModuleScanButtonCont.Location = new Point(192, 8);
            m_ModuleScanButtonCont.Size = new Size(135, 35);
            m_ModuleScanButtonCont.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Live");
            m_ModuleScanButtonCont.Enabled = true;
            m_ModuleScanButtonCont.Click += new EventHandler(m_ModuleScanButtonCont_Click);

            m_PanelBottom.Controls.Add(m_ModuleRunButton);
            m_PanelBottom.Controls.Add(m_ModuleScanButtonSerie);
            m_PanelBottom.Controls.Add(m_ModuleScanButtonSingle);
            m_PanelBottom.Controls.Add(m_ModuleScanButtonCont);
            m_PanelBottom.Controls.Add(m_ModuleProgressBar);
        }

        protected void InitControl()
        {
        }

        /// <summary>
        /// The arrows are only sized here. ResizeControls centres them between the workflow
        /// sections.
        /// </summary>
        protected void CreateArrowControls()
        {
            Arrow1 = new ArrowControl();
            Arrow3 = new ArrowControl();

            Arrow1.Size = new Size(30, 30);
            Arrow3.Size = new Size(30, 30);

            controlPanelWorkflow.Controls.Add(Arrow1);
            controlPanelWorkflow.Controls.Add(Arrow3);
        }

        /// <summary>
        /// One tab page holds the AOTF module and, when available, the white-laser module.
        /// </summary>
        protected void CreateTabControlAOTF()
        {
            m_TabControlAOTF = new RALVONOTabControl();
            m_TabControlAOTF.Location = new Point(11, 12);
            m_TabControlAOTF.ItemSize = new Size(m_TabControlAOTF.ItemSize.Width, 25);
            m_TabControlAOTF.Name = "m_TabControlAOTF";
            controlPanelWorkflow.Controls.Add(m_TabControlAOTF);

            TabPage page = new TabPage();
            page.BackColor = Color.FromArgb(((Byte)(165)), ((Byte)(166)), ((Byte)(161)));
            page.Location = new Point(4, 35);
            page.Name = "page";
            page.Size = new Size(337, 550);

            m_TabControlAOTF.Controls.Add(page);

            m_ModuleAOTF = new ModuleAOTF();
            m_ModuleAOTF.SliderHeight = 120;
            page.Controls.Add(m_ModuleAOTF);

            // The AOTF module is visible only while the white laser is inactive. OnUpdateObserver
            // keeps this in sync later.
            m_ModuleAOTF.Visible = !GUISubjectNode.Instance.IsWhiteLaserActive.Value;
            CreateModuleWhiteLaser(page);
        }

        /// <summary>
        /// The module is created only when a page is given and LaserNodeHelper.WhiteLightCheck
        /// passes. Any exception is traced and leaves m_ModuleWhiteLaser null, which
        /// OnUpdateObserver and ResizeControls check for.
        /// </summary>
        protected void CreateModuleWhiteLaser(TabPage page)
        {
            try
            {
                if (page != null && LaserNodeHelper.WhiteLightCheck())
                {
                    m_ModuleWhiteLaser = new ModuleWhiteLaser();
                    m_ModuleWhiteLaser.Visible = GUISubjectNode.Instance.IsWhiteLaserActive.Get();
                    m_ModuleWhiteLaser.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
                    m_ModuleWhiteLaser.Location = new Point(240, 8);
                    page.Controls.Add(m_ModuleWhiteLaser);
                }
            }
            catch (Exception ex)
            {
                DebugTracer trace = new DebugTracer();
                trace.Write(ex);
                trace.Trace();
            }
        }

        protected void CreateTabControlROI()
        {
        }

        /// <summary>
        /// m_TabControlAOTF must already exist because this tab copies its tab item width.
        /// </summary>
        protected void CreateTabControlMultiPoint()
        {
            m_TabControlMultiPoints = new RALVONOTabControl();
            m_MultiPointTab = new TabPage();
            m_TabControlMultiPoints.Controls.Add(m_MultiPointTab);

            m_TabControlMultiPoints.Location = new Point(11, 12);
            m_TabControlMultiPoints.ItemSize = new Size(m_TabControlAOTF.ItemSize.Width, 15);
            m_TabControlMultiPoints.Name = "m_TabControlMultiPoints";

            m_MultiPointTab.BackColor = Color.FromArgb(((Byte)(165)), ((Byte)(166)), ((Byte)(161)));
            m_MultiPointTab.Location = new Point(0, 35);
            m_MultiPointTab.Name = "page";
            m_MultiPointTab.Size = new Size(480, 168);
            m_MultiPointTab.Text = "";

            controlPanelWorkflow.Controls.Add(m_TabControlMultiPoints);

            // This is the shared instance, which is why Dispose removes it from m_MultiPointTab
            // before disposing the tab control.
            m_panelFCSpoints = ModuleFCSpointFunctions.Instance;
            m_MultiPointTab.Controls.Add(m_panelFCSpoints);
        }

        protected void SetROISet(bool bEnable)
        {
        }

        /// <summary>
        /// Sizes the base page's panels and the page itself. Because it runs last in the
        /// constructor, the Name set here replaces the one assigned in InitComponents.
        /// </summary>
        private void InitializeComponent()
        {
            #region /// Init

            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            //
            // panel1
            //
            panel1.Size = new Size(784, 477);
            //
            // m_PanelLeft
            //
            m_PanelLeft.Size = new Size(336, 413);
            //
            // panel2
            //
            panel2.Size = new Size(784, 413);
            //
            // m_PanelBottom
            //
            m_PanelBottom.Location = new Point(0, 413);
            //
            // m_PanelMain
            //
            m_PanelMain.Size = new Size(448, 413);
            //
            // m_PanelTitle
            m_Title.Size = new Size(896, 20);
            //
            // m_PanelDescription
            //
            m_Description.Size = new Size(780, 28);
            #endregion /// Init

            //
            // PageFCSMeasurements
            //            
            BackColor = Color.FromArgb(212, 211, 204);
            Name = "PageFCSMeasurements";
            Size = new Size(800, 551);
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Builds the workflow area. ralvonoTabControl2 in the main panel holds tabPage1, which
        /// holds ContainerWorkflow, which holds controlPanelWorkflow with the four labels. Only
        /// fonts, texts and anchors set here last, because ResizeControls overrides most positions
        /// and sizes.
        /// </summary>
        private void InitComponents()
        {
            this.ralvonoTabControl2 = new VelmeTro.GUI.RALVONOTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.ContainerWorkflow = new VelmeTro.GUI.RALVONOControlPanelContainer();
            this.controlPanelWorkflow = new VelmeTro.GUI.LMSControlPanel();
            this.controlPanelWorkflow.LinkHelp("DLG_smd_fcs_measurement_workflow.html");
            this.Label1 = new VelmeTro.GUI.LMSLabel();
            this.Label2 = new VelmeTro.GUI.LMSLabel();
            this.Label4 = new VelmeTro.GUI.LMSLabel();
            this.Label5 = new VelmeTro.GUI.LMSLabel();
            this.m_PanelMain.Controls.Add(this.ralvonoTabControl2);
            // 
            // ralvonoTabControl2
            // 
            this.ralvonoTabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.ralvonoTabControl2.TabPages.AddRange(new System.Windows.Forms.TabPage[] {
            this.tabPage1});
            this.ralvonoTabControl2.AdditionalButton = false;
            this.ralvonoTabControl2.EnableAdditionalButton = true;
            this.ralvonoTabControl2.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold);
            this.ralvonoTabControl2.ItemSize = new System.Drawing.Size(200, 15);
            this.ralvonoTabControl2.RALVONOContextMenu = null;
            this.ralvonoTabControl2.Location = new System.Drawing.Point(0, 0);
            this.ralvonoTabControl2.Name = "ralvonoTabControl2";
            this.ralvonoTabControl2.SelectedIndex = 0;
            this.ralvonoTabControl2.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.ralvonoTabControl2.TabIndex = 0;
            // Docks the left panel to the left edge, leaving the main panel beside it for the
            // workflow tab.
            this.m_PanelLeft.Dock = DockStyle.Left;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.ContainerWorkflow);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.TabIndex = 0;
            // 
            // ContainerWorkflow
            // 
            this.ContainerWorkflow.Controls.Add(this.controlPanelWorkflow);
            this.ContainerWorkflow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContainerWorkflow.AutomaticCollapsing = false;
            this.ContainerWorkflow.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ContainerWorkflow.Location = new System.Drawing.Point(0, 0);
            this.ContainerWorkflow.Name = "ContainerWorkflow";
            this.ContainerWorkflow.TabIndex = 0;
            //
            // controlPanelWorkflow
            //
            this.controlPanelWorkflow.Animation = true;
            this.controlPanelWorkflow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.controlPanelWorkflow.CaptionLine = true;
            this.controlPanelWorkflow.Controls.Add(this.Label1);
            this.controlPanelWorkflow.Controls.Add(this.Label2);
            this.controlPanelWorkflow.Controls.Add(this.Label5);
            this.controlPanelWorkflow.Controls.Add(this.Label4);
            this.controlPanelWorkflow.CornerType = VelmeTro.GUI.RoundedCorner.LeftBottom;
            this.controlPanelWorkflow.ExtendedHeight = 333;
            this.controlPanelWorkflow.Floating = false;
            this.controlPanelWorkflow.FloatingState = false;
            this.controlPanelWorkflow.Font = new System.Drawing.Font("UniversCond", 8F);
            this.controlPanelWorkflow.RALVONOContextMenu = null;
            this.controlPanelWorkflow.Location = new System.Drawing.Point(5, 0);
            this.controlPanelWorkflow.MdiParent = null;
            this.controlPanelWorkflow.Name = "controlPanelWorkflow";
            this.controlPanelWorkflow.Owner = null;
            this.controlPanelWorkflow.PanelState = VelmeTro.GUI.ControlPanelState.Extended;
            this.controlPanelWorkflow.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Default;
            this.controlPanelWorkflow.ShowInTaskbar = false;
            this.controlPanelWorkflow.Size = new System.Drawing.Size(438, 333);
            this.controlPanelWorkflow.Steps = 3;
            this.controlPanelWorkflow.TabIndex = 0;
            this.controlPanelWorkflow.Text = "Workflow";
            this.controlPanelWorkflow.TopMost = false;
            //
            // Label1
            //
            this.Label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Label1.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label1.RALVONOContextMenu = null;
            this.Label1.Location = new System.Drawing.Point(25, 32);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(422, 23);
            this.Label1.TabIndex = 4;
            this.Label1.Text = "Define laser intensity for FCS-measurement";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // Label2
            //
            this.Label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.Label2.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label2.RALVONOContextMenu = null;
            this.Label2.Location = new System.Drawing.Point(8, 64);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(422, 23);
            this.Label2.TabIndex = 5;
            this.Label2.Text = "Define Measurement Points";
            this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;       
            //
            // Label4
            //
            this.Label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.Label4.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label4.RALVONOContextMenu = null;
            this.Label4.Location = new System.Drawing.Point(8, 144);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(422, 23);
            this.Label4.TabIndex = 7;
            this.Label4.Text = "Press \"Run FCS\" button to start.";
            this.Label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;        
            //
            // Label5
            //
            this.Label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.Label5.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label5.RALVONOContextMenu = null;
            this.Label5.Location = new System.Drawing.Point(8, 180);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(422, 23);
            this.Label5.TabIndex = 8;
            // Label5 starts empty and is filled by UpdateUpdateInfo during a run.
            this.Label5.Text = "";
            this.Label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;        
            // 
            // PageFCSMeasurements
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.Controls.Add(this.panel1);
            this.Name = "PageFRETABBleach";
            // Each SetChildIndex to 0 brings that control to the front. The description ends up
            // frontmost, then the title, then panel1.
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.m_Title, 0);
            this.Controls.SetChildIndex(this.m_Description, 0);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region ModuleScanButtonCode


        /// <summary>
        /// Returns at once when the scan state equals the last one handled. The cached state is
        /// updated before the disposed checks, so a state seen while the buttons are gone is not
        /// handled again.
        /// </summary>
        protected virtual void CheckButtons()
        {
            EScanState scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
            bool liveActive = scanState == EScanState.eScanContinuous;
            bool singleActive = scanState == EScanState.eScanSingle;
            bool serieActive = scanState == EScanState.eScanSeries;
            // isBusy is true in the idle state, as the comparison shows.
            bool isBusy = scanState == EScanState.eScanIdle;

            if (m_scanState == scanState)
                return;
            m_scanState = scanState;

            if (m_ModuleScanButtonCont == null || m_ModuleScanButtonCont.IsDisposed)
                return;
            if (m_ModuleScanButtonSingle == null || m_ModuleScanButtonSingle.IsDisposed)
                return;
            if (m_ModuleScanButtonSerie == null || m_ModuleScanButtonSerie.IsDisposed)
                return;

            bool scanAllowed = IsScanAllowed();

            // While a scan runs, only the button for the active mode stays enabled so it can stop
            // that scan. Each of these also needs IsScanAllowed.
            m_ModuleScanButtonCont.Enabled = scanAllowed && !singleActive && !serieActive && liveActive;
            m_ModuleScanButtonSingle.Enabled = scanAllowed && singleActive && !serieActive && !liveActive;
            m_ModuleScanButtonSerie.Enabled = scanAllowed && !singleActive && serieActive && !liveActive;

            // When idle, all three buttons are enabled regardless of IsScanAllowed.
            if (isBusy)
            {
                m_ModuleScanButtonCont.Enabled = true;
                m_ModuleScanButtonSingle.Enabled = true;
                m_ModuleScanButtonSerie.Enabled = true;
            }

            if (liveActive)
                m_ModuleScanButtonCont.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Stop");
            else
                m_ModuleScanButtonCont.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Live");

            if (serieActive)
                m_ModuleScanButtonSerie.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Stop");
            else
                m_ModuleScanButtonSerie.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Start");

            // Checked is only written when it differs from the state.
            if (m_ModuleScanButtonCont.Checked != liveActive)
            {
                m_ModuleScanButtonCont.Checked = liveActive;
            }

            if (m_ModuleScanButtonSingle.Checked != singleActive)
            {
                m_ModuleScanButtonSingle.Checked = singleActive;
            }

            if (m_ModuleScanButtonSerie.Checked != serieActive)
            {
                m_ModuleScanButtonSerie.Checked = serieActive;
            }
        }

        /// <summary>
        /// A scan is possible when confocal is available with at least one active detector, or a
        /// camera is available with at least one channel. Either way, it also needs a valid license
        /// and no running FCS measurement.
        /// </summary>
        protected bool IsScanAllowed()
        {
            bool scanAllowed = false;

            if ((bool)ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get())
            {
                foreach (ServerStateNode_Detector detector in ServerStateNode_Root.Instance.Confocal.DetectorList)
                {
                    bool channelAvailable = (bool)detector.IsActive.Get();
                    if (channelAvailable)
                        scanAllowed = true;
                }
            }
            if ((bool)ServerStateNode_Root.Instance.Camera.CanDoCamera.Get() &&
                ServerStateNode_Root.Instance.Camera.ChannelList.Count > 0)
                scanAllowed = true;

            //check license:
            scanAllowed = scanAllowed && LMSLicense.IsValid(ProductCodes.FLI);
            scanAllowed = scanAllowed && !(bool)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning.Get();
            return scanAllowed;
        }


        /// <summary>
        /// Bound to the same progress entry that OnUpdateObserver and UpdateUpdateInfo write, so
        /// the bar follows the FCS run.
        /// </summary>
        protected void CreateScanProgress()
        {
            m_ModuleProgressBar = new ModuleProgressBar(GUISubjectNode.Instance.Progress);
            m_ModuleProgressBar.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
        }

        /// <summary>
        /// Checked means start and anything else means stop. Starting saves the crosshair, resets
        /// IsJobImageReady so the next ready signal counts as a change, and sends an FCS image
        /// command for the resolved experiment with this button's scan mode value.
        /// </summary>
        private void m_ModuleScanButtonSingle_Click(object sender, EventArgs e)
        {
            if (m_ModuleScanButtonSingle.CheckState == CheckState.Checked)
            {
                currCrossHairPos = (Point)((ViewerSubjectNode)MultipleViewerSubjectNode.Instance).CrosshairPosition.Get();
                ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady.Set(false);
                m_Observer.Update();
                Command_FCS_Image cmdCapture = new Command_FCS_Image();
                int currentExperimentID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                // Turns the selected tree element into the experiment ID that the capture command
                // targets.
                currentExperimentID = Command_StartAcquiring_Base.GetCurrentExperimentID(currentExperimentID);
                cmdCapture.CurrentDCObjectID = currentExperimentID;
                cmdCapture.SetScanMode = 2;
                cmdCapture.Do();
            }
            else
            {
                Command_StopAcquiring cmdStop = new Command_StopAcquiring();
                // Stopping a scan uses PostDo, while the stop path in RunFCS uses Do.
                cmdStop.PostDo();
            }
        }

        /// <summary>
        /// Same flow as the Capture handler, with the Series button's scan mode value.
        /// </summary>
        private void m_ModuleScanButtonSerie_Click(object sender, EventArgs e)
        {
            if (m_ModuleScanButtonSerie.CheckState == CheckState.Checked)
            {
                currCrossHairPos = (Point)((ViewerSubjectNode)MultipleViewerSubjectNode.Instance).CrosshairPosition.Get();
                ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady.Set(false);
                m_Observer.Update();
                Command_FCS_Image cmdCapture = new Command_FCS_Image();
                int currentExperimentID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                currentExperimentID = Command_StartAcquiring_Base.GetCurrentExperimentID(currentExperimentID);
                cmdCapture.CurrentDCObjectID = currentExperimentID;
                cmdCapture.SetScanMode = 3;
                cmdCapture.Do();
            }
            else
            {
                Command_StopAcquiring cmdStop = new Command_StopAcquiring();
                cmdStop.PostDo();
            }
        }

        /// <summary>
        /// Same flow as the Capture handler, with the Live button's scan mode value.
        /// </summary>
        private void m_ModuleScanButtonCont_Click(object sender, EventArgs e)
        {
            if (m_ModuleScanButtonCont.CheckState == CheckState.Checked)
            {
                currCrossHairPos = (Point)((ViewerSubjectNode)MultipleViewerSubjectNode.Instance).CrosshairPosition.Get();
                ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady.Set(false);
                m_Observer.Update();
                Command_FCS_Image cmdCapture = new Command_FCS_Image();
                int currentExperimentID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                currentExperimentID = Command_StartAcquiring_Base.GetCurrentExperimentID(currentExperimentID);
                cmdCapture.CurrentDCObjectID = currentExperimentID;
                cmdCapture.SetScanMode = 1;
                cmdCapture.Do();
            }
            else
            {
                Command_StopAcquiring cmdStop = new Command_StopAcquiring();
                cmdStop.PostDo();
            }
        }

        #endregion ModuleScanButtonCode

        /// <summary>
        /// Shared by the Run button and the macro delegate. A start needs the request flag set, no
        /// run in progress, at least one measurement spot and a successful SetROIAttachment. Any
        /// failure shows a message and unchecks the Run button.
        /// </summary>
        private void RunFCS(bool RunButtonChecked)
        {
            bool m_FCSrunning = ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning.Get();
            if (RunButtonChecked && !m_FCSrunning)
            {
                if (m_bleachROISet.Count > 0)
                {
                    if (SetROIAttachment())
                    {
                        // The server call only happens after every attachment was written without
                        // a fault.
                        ServerCommands.ATL_FCS_StartMeasurement();
                    }
                    else
                    {
                        RALVONOMessageBox.Show("Set ROI attachment failed!", "Information");
                        m_ModuleRunButton.Checked = false;
                    }
                }
                else
                {
                    RALVONOMessageBox.Show("There is no Measurement spot defined!", "Information");
                    m_ModuleRunButton.Checked = false;
                }
            }
            else
            {
                // Every other case, including a start request while a run is already active, stops
                // acquisition.
                Command_StopAcquiring cmdStop = new Command_StopAcquiring();
                cmdStop.Do();
            }
        }

        /// <summary>
        /// Passes the button's Checked state after the click as the start or stop request.
        /// </summary>
        private void m_ModuleRunButton_Click(object sender, System.EventArgs e)
        {
            RunFCS(m_ModuleRunButton.Checked);
        }
    }
}
