/*
 * Builds one step of an FCS measurement wizard and reacts to server and FCS settings state while
 * it is shown. The workflow panel stacks a laser intensity module (AOTF, or a white laser module
 * when one is present), a measurement point panel and a duration panel. A bottom bar holds live,
 * capture and series scan buttons, a progress bar and a Run/Stop FCS toggle. An observer
 * registered in the constructor caches the duration and Z position list and enables or disables
 * the buttons. Starting FCS first writes a bleach point attachment onto every ROI of the bleach
 * ROI set. The constructor's call order matters, because later steps add controls into containers
 * and read fields made by earlier ones.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Win32;
using SoftwarePatterns;
using VelmeTro.GUI;
using VelmeTro.ApplicationWizard;
using VelmeTro.General;
using GUISubject;
using GUISubject.SubjectNodes;
using GUISubject.Helper;
using LASLife.Controls;
using LASLife.Modules;
using BRABETIX;
using HWServerConnection;
using TaldeVel;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using CommonDataStructures.License;
using CommonDataStructures.Attachments;

using System.Drawing.Imaging;
using ImageConversion;

using ImageProcessing;
using ROI = CommonDataStructures.ROIs.ROI;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASLife.FCSWizard
{
  /// <summary>
  /// Wizard step page; the base StepPage supplies m_PanelMain, m_PanelLeft, m_PanelBottom, panel1
  /// and panel2, which this class fills and sizes.
  /// </summary>
  public class PageFCSMeasurements : StepPage
  {
    /// <summary>
    /// Delivers change notifications for the entries registered in the constructor to
    /// OnUpdateObserver; it is disposed first in Dispose.
    /// </summary>
    private IObserver m_Observer;

    /// <summary>
    /// Each of these three tab controls holds a single untitled page that frames one workflow
    /// module inside controlPanelWorkflow.
    /// </summary>
    private RALVONOTabControl m_TabControlAOTF;
    private RALVONOTabControl m_TabControlROI;
    private RALVONOTabControl m_TabControlMultiPoints;

    /// <summary>
    /// Toggle button whose text switches between "Run FCS" and "Stop FCS" in OnUpdateObserver; its
    /// click handler starts or stops the FCS experiment.
    /// </summary>
    private LMSStateInfoControl m_ModuleRunButton;
    /// <summary>
    /// Scan buttons: capture sends scan mode 2, series sends 3 and live sends 1 in their click
    /// handlers; CheckButtons sets their enabled, text and checked states.
    /// </summary>
    private LMSStateInfoControl m_ModuleScanButtonSingle;
    private LMSStateInfoControl m_ModuleScanButtonSerie;
    private LMSStateInfoControl m_ModuleScanButtonCont;
    /// <summary>
    /// Created in CreateScanProgress from the GUI progress entry and placed in the bottom panel by
    /// CreateModuleScanButtons.
    /// </summary>
    protected ModuleProgressBar m_ModuleProgressBar;
    /// <summary>
    /// Shown exactly when the white laser is not active; the white laser module takes its place in
    /// the same tab page.
    /// </summary>
    private ModuleAOTF m_ModuleAOTF;
    /// <summary>
    /// Stays null when the white light check fails or throws, so every use is guarded by a null
    /// check.
    /// </summary>
    private ModuleWhiteLaser m_ModuleWhiteLaser;

    private ModuleFCSMeasurementDuration m_ModuleMeasurement;
    private ModuleFCSpointFunctions m_panelFCSpoints;

    /// <summary>
    /// 30 x 30 arrows placed between the workflow steps by ResizeControls.
    /// </summary>
    private ArrowControl Arrow1;
    private ArrowControl Arrow2;
    private ArrowControl Arrow3;

    /// <summary>
    /// Holds tabPage1, which carries the workflow container, inside the base page's main panel.
    /// </summary>
    private RALVONOTabControl ralvonoTabControl2;
    private RALVONOTabControl m_TabControlExperiments;
    private RALVONOTabPage m_TabPageExperiments;
    private RALVONOControlPanelContainer ContainerTreeView;
    private ModuleExperimentTree ModuleExperimentTree;

    private RALVONOTabPage tabPage1;
    private RALVONOControlPanelContainer ContainerWorkflow;
    private LMSLabel Label4;
    private LMSLabel Label3;
    private LMSLabel Label2;
    private LMSLabel Label1;
    private LMSControlPanel controlPanelWorkflow;

    /// <summary>
    /// Z positions paired by index with the ROIs of m_bleachROISet; each element is cast to double
    /// in SetROIAttachment and the whole list is replaced when ZPositionEntry changes.
    /// </summary>
    private ArrayList m_ZPositionROIs;

    /// <summary>
    /// Fetched once in the constructor; its ROIs receive attachments before a run and it is cleared
    /// in Dispose when FCS was still running.
    /// </summary>
    private CommonDataStructures.ROIs.ROISet m_bleachROISet;
    /// <summary>
    /// Copied into each ROI attachment's Duration; refreshed from DurationEntry on every change.
    /// </summary>
    private uint m_DurationMs;

    /// <summary>
    /// Last scan state CheckButtons acted on; it starts at the enum's zero value, so a first scan
    /// state equal to that value makes CheckButtons return without touching the buttons.
    /// </summary>
    private EScanState m_scanState;

    // Erstelle Referenz, die auf die aktulle Position des Crosshair zeigt
    private Point currCrossHairPos;

    /// <summary>
    /// Registers for state changes, caches the current settings and then builds the controls in a
    /// fixed order.
    /// </summary>
    public PageFCSMeasurements()
    {
      m_Observer = SubjectManager.CreateObserver( "PageFCSMeasurements" );
      m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );

      // Every entry registered here can trigger OnUpdateObserver; only some of them are tested
      // there.
      m_Observer.Register( ServerStateNode_Root.Instance.Acquire.FCS.IsRunning );
      m_Observer.Register( ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady );
      m_Observer.Register( FCSRootSubjectNode.Instance.FCSUINode.DurationEntry );
      m_Observer.Register( FCSRootSubjectNode.Instance.FCSUINode.ZPositionEntry );
      m_Observer.Register( ServerStateNode_Root.Instance.Acquire.ScanState );
      m_Observer.Register( ServerStateNode_Root.Instance.Acquire.ActiveScanMode );
      m_Observer.Register( ServerStateNode_Root.Instance.Acquire.FCS.CurrenBleachRoiIndex );
      m_Observer.Register( GUISubjectNode.Instance.IsWhiteLaserActive );

      // The ROI set is taken once here and kept for the page's lifetime; changes to its contents
      // are seen because the same object is used later.
      m_bleachROISet = ROIRepository.Instance.GetROISet( ROIRepository.ROISetID_FCSBeamparkROIScan );
      m_ZPositionROIs = FCSRootSubjectNode.Instance.FCSUINode.ZPositionEntry.Get();
      m_DurationMs = FCSRootSubjectNode.Instance.FCSUINode.DurationEntry.Get();
      // Initial crosshair position, so a restore that happens before any scan click goes back to
      // the position the crosshair had when the page was built.
      currCrossHairPos = MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();

      // InitializeComponent sizes the base panels, and InitComponents creates the containers and
      // workflow panel that every following Create step adds into, so both must come first.
      InitializeComponent();
      InitComponents();
      InitControl();
      CreateExperimentTree();
      CreateArrowControls();
      // The AOTF tab must be created before the ROI and multi-point tabs, because those copy
      // m_TabControlAOTF.ItemSize.Width.
      CreateTabControlAOTF();
      CreateTabControlROI();
      CreateTabControlMultiPoint();
      // The progress bar must exist before CreateModuleScanButtons, which adds m_ModuleProgressBar
      // to the bottom panel.
      CreateScanProgress();
      CreateModuleScanButtons();
    }

    /// <summary>
    /// The observer is disposed first so no more updates reach controls that are being torn down;
    /// the FCS stop is only sent while the server reports FCS running.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if ( m_Observer != null )
      {
        m_Observer.Dispose();
      }
      // always stop FCS when the page is disposed
      if ( ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get() == true )
      {
        Command_FCS_Stop fcsStopCommand = new Command_FCS_Stop();
        fcsStopCommand.Do();

        // The bleach ROI set is emptied only on this running path; if FCS was idle its ROIs stay
        // in the repository.
        if ( m_bleachROISet.Count > 0 )
        {
          m_bleachROISet.Clear();
        }
      }

      base.Dispose( disposing );
    }

    /// <summary>
    /// Each block tests one registered entry independently, so a single notification can run
    /// several blocks in the order written.
    /// </summary>
    private void OnUpdateObserver( object sender, EventArgs e )
    {
      if ( m_Observer.HasEntryChanged( FCSRootSubjectNode.Instance.FCSUINode.DurationEntry ) )
      {
        m_DurationMs = FCSRootSubjectNode.Instance.FCSUINode.DurationEntry.Get();
      }

      if ( m_Observer.HasEntryChanged( FCSRootSubjectNode.Instance.FCSUINode.ZPositionEntry ) )
      {
        m_ZPositionROIs = FCSRootSubjectNode.Instance.FCSUINode.ZPositionEntry.Get();
      }

      if ( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.FCS.IsRunning ) )
      {
        bool isRunning = ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();
        // Button states follow IsRunning only while the FCS step is idle; a change reported during
        // any other step leaves the buttons unchanged.
        EFCS_Step fcsStep = ( EFCS_Step )ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep.Get();

        if ( fcsStep == EFCS_Step.FCS_IDLE )
        {

          if ( isRunning )
          {
            // While FCS runs, all three scan buttons are disabled; when it stops they are enabled
            // again directly, without consulting IsScanAllowed.
            m_ModuleRunButton.Text = "Stop FCS";
            m_ModuleRunButton.Checked = true;
            m_ModuleScanButtonCont.Enabled = false;
            m_ModuleScanButtonSingle.Enabled = false;
            m_ModuleScanButtonSerie.Enabled = false;
          }
          else
          {
            m_ModuleRunButton.Text = "Run FCS";
            m_ModuleRunButton.Checked = false;
            m_ModuleScanButtonCont.Enabled = true;
            m_ModuleScanButtonSingle.Enabled = true;
            m_ModuleScanButtonSerie.Enabled = true;
          }
        }
      }

      if ( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ScanState ) )
      {
        EFCS_Step fcsStep = ( EFCS_Step )ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep.Get();

        // The scan state drives the buttons only in the idle FCS step, so an FCS job's own
        // scanning does not flip them.
        if ( fcsStep == EFCS_Step.FCS_IDLE )
        {
          CheckButtons();
        }
      }

      if ( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady ) )
      {
        EFCS_Step fcsStep = ( EFCS_Step )ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep.Get();

        // Once the job image is ready in the idle step, the crosshair goes back to the position
        // saved when a scan button was clicked.
        if ( fcsStep == EFCS_Step.FCS_IDLE )
        {
          MultipleViewerSubjectNode.Instance.CrosshairPosition.Set( currCrossHairPos );
          m_Observer.Update();
        }
      }

      // The null test covers the case where CreateModuleWhiteLaser made no module; the two modules
      // are then shown as opposites.
      if ( m_Observer.HasEntryChanged( GUISubjectNode.Instance.IsWhiteLaserActive ) &&
           m_ModuleWhiteLaser != null )
      {
        m_ModuleWhiteLaser.Visible = GUISubjectNode.Instance.IsWhiteLaserActive.Value;
        m_ModuleAOTF.Visible = !GUISubjectNode.Instance.IsWhiteLaserActive.Value;
      }
    }

    /// <summary>
    /// Writes one attachment per ROI and returns true only when the set is non-empty and every ROI
    /// was written; for example, with 3 ROIs where the second is null, the third still gets its
    /// attachment but the result stays false.
    /// </summary>
    protected bool SetROIAttachment()
    {
      // Starts false, so an empty ROI set returns false and the run is not started.
      bool ret = false;
      bool roiFault = false;

      if ( m_bleachROISet.Count > 0 )
      {
        int ROICount = 0;
        foreach ( ROI roi in m_bleachROISet )
        {
          // Every ROI is paired by index with one Z position, so both lists must have the same
          // length. For example, 3 ROIs and 3 Z positions give the indices 0, 1 and 2. If the
          // counts differ, no attachment is written. A skipped ROI makes the result false, even
          // if a later one succeeds.
          if ( roi != null &&
               roi.DataManagerROI != null &&
               m_bleachROISet.Count == m_ZPositionROIs.Count )
          {
            // Reads the ROI's existing attachment into a fresh object, overwrites duration,
            // orientation and Z position, and then writes it back.
            DMObject dmobject = roi.DataManagerROI;
            BleachPointAttachment attach = new BleachPointAttachment();
            dmobject.GetAttachment( ( TaldeVel.DMAttachment )attach );
            attach.Duration = m_DurationMs;

            // The check is a case-sensitive substring search, so any mode string containing "xz"
            // marks the point as non-XY, while "XZ" would not.
            string scanmode = ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get();
            if ( scanmode.IndexOf( "xz" ) >= 0 )
            {
              attach.IsXY = false;
            }
            else
            {
              attach.IsXY = true;
            }
            // ROICount advances for every ROI, so the Z list is read in step with the ROI set
            // even when an ROI is skipped.
            attach.ZPosition = ( double )m_ZPositionROIs[ ROICount++ ];
            dmobject.SetAttachment( ( TaldeVel.DMAttachment )attach, true );

            // Reflects any earlier fault, so one skipped ROI keeps the result false even after
            // later ROIs succeed.
            ret = !roiFault;
          }
          else
          {
            roiFault = true;
            ROICount++;
            ret = false;
          }
        }
      }

      return ret;
    }

    /// <summary>
    /// The base step logic runs before the ROI set is switched on for this step.
    /// </summary>
    public override void OnShowStep()
    {
      base.OnShowStep();
      SetROISet( true );
    }

    public override void ConfirmStepChange( object sender, CancelEventArgs e )
    {
      base.ConfirmStepChange( sender, e );

      SetROISet( false );
    }

    /// <summary>
    /// Layout is recomputed both when the control handle is created and on every resize, because
    /// all positions depend on the current container sizes.
    /// </summary>
    protected override void OnCreateControl()
    {
      base.OnCreateControl();

      ResizeControls();
    }

    protected override void OnResize( EventArgs e )
    {
      base.OnResize( e );

      ResizeControls();
    }

    /// <summary>
    /// Stacks the workflow from top to bottom: label, AOTF tab, arrow, label, points tab, arrow,
    /// label, duration tab, arrow, label, each a few pixels below the previous Bottom. The null
    /// guard is needed because InitializeComponent sets Size in the constructor before
    /// InitComponents creates these controls, so a resize can arrive while they are still null.
    /// </summary>
    private void ResizeControls()
    {
      if ( m_TabControlExperiments != null )
      {
        // experiment tree panel
        m_TabControlExperiments.Location = new Point( 0, 0 );
        m_TabControlExperiments.Size = new Size( 336, m_PanelLeft.Height );

        ralvonoTabControl2.Location = new Point( 8, 0 );
        ralvonoTabControl2.Size = new Size( m_PanelMain.Width - 16, m_PanelMain.Height );

        //workflow panel
        controlPanelWorkflow.Location = new Point( 8, 8 );
        // An 8 px margin on each side; for example, a 454-wide container gives a 438-wide panel,
        // and the tabs below are then 338 wide at x = 50, leaving 50 px on both sides.
        controlPanelWorkflow.Size = new Size( ContainerWorkflow.Width - 16, ContainerWorkflow.Height - 16 );

        Label1.Location = new Point( 8, 25 );
        Label1.Size = new Size( controlPanelWorkflow.Width - 16, Label1.Height );

        // The slider height is set again before the AOTF module's Height is read to size its tab
        // (tab height = module height + 40).
        m_ModuleAOTF.SliderHeight = 120;
        m_TabControlAOTF.Location = new Point( 50, Label1.Bottom + 3 );
        m_TabControlAOTF.Size = new Size( controlPanelWorkflow.Width - 100, m_ModuleAOTF.Height + 40 );
        // Centres the module in its tab; for example, a 338-wide tab and a 200-wide module give x
        // = 69.
        m_ModuleAOTF.Location = new Point( ( m_TabControlAOTF.Width - m_ModuleAOTF.Width ) / 2, 0 );

        Arrow1.Location = new Point( ( controlPanelWorkflow.Width - Arrow1.Width ) / 2, m_TabControlAOTF.Bottom + 8 );

        Label2.Location = new Point( 8, Arrow1.Bottom + 3 );
        Label2.Size = new Size( controlPanelWorkflow.Width - 16, Label2.Height );
        m_TabControlMultiPoints.Location = new Point( 50, Label2.Bottom + 3 );
        m_TabControlMultiPoints.Size = new Size( controlPanelWorkflow.Width - 100, 150 );
        m_panelFCSpoints.Location = new Point( 5, 0 );
        m_panelFCSpoints.Size = new Size( m_TabControlMultiPoints.Width - 16, m_TabControlMultiPoints.Height - 30 );

        Arrow2.Location = new Point( ( controlPanelWorkflow.Width - Arrow2.Width ) / 2, m_TabControlMultiPoints.Bottom + 5 );

        Label3.Location = new Point( 8, Arrow2.Bottom + 3 );
        Label3.Size = new Size( controlPanelWorkflow.Width - 16, Label3.Height );
        m_TabControlROI.Location = new Point( 50, Label3.Bottom + 3 );
        m_TabControlROI.Size = new Size( controlPanelWorkflow.Width - 100, 100 );
        m_ModuleMeasurement.Location = new Point( 5, 0 );
        m_ModuleMeasurement.Size = new Size( m_TabControlROI.Width - 16, m_TabControlROI.Height - 30 );

        Arrow3.Location = new Point( ( controlPanelWorkflow.Width - Arrow3.Width ) / 2, m_TabControlROI.Bottom + 8 );

        Label4.Location = new Point( 8, Arrow3.Bottom + 3 );
        Label4.Size = new Size( controlPanelWorkflow.Width - 16, Label4.Height );

        // Live stays at x = 192, run is right-aligned 20 px from the client edge, and series and
        // capture follow leftward, each (width + 30) before the previous one. With a right edge of
        // 1000 and 135-wide buttons, run is at 845, series at 680 and capture at 515; the progress
        // bar then starts at 367 and is 108 wide.
        m_ModuleScanButtonCont.Location = new Point( 192, 8 );
        m_ModuleRunButton.Location = new Point( ClientRectangle.Right - m_ModuleRunButton.Size.Width - 20, 8 );
        m_ModuleScanButtonSerie.Location = new Point( m_ModuleRunButton.Left - ( m_ModuleRunButton.Size.Width + 30 ), 8 );
        m_ModuleScanButtonSingle.Location = new Point( m_ModuleScanButtonSerie.Left - ( m_ModuleScanButtonSerie.Size.Width + 30 ), 8 );
        m_ModuleProgressBar.Location = new Point( m_ModuleScanButtonCont.Right + 40, -5 );
        m_ModuleProgressBar.Size = new Size( m_ModuleScanButtonSingle.Left - m_ModuleProgressBar.Location.X - 40, 60 );
        if ( m_ModuleWhiteLaser != null )
        {
          m_ModuleWhiteLaser.Location = new Point( ( m_TabControlAOTF.Width - m_ModuleWhiteLaser.Width ) / 2, 4 );
        }
      }
    }

    /// <summary>
    /// Creates the four bottom buttons with start positions that ResizeControls later replaces; all
    /// start enabled until the observer or CheckButtons changes them.
    /// </summary>
    protected void CreateModuleScanButtons()
    {
      m_ModuleRunButton = new LMSStateInfoControl();
      m_ModuleRunButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
      m_ModuleRunButton.FixSize = StateInfoSize.Fix135x35;
      m_ModuleRunButton.Location = new Point( 646, 8 );
      m_ModuleRunButton.Size = new Size( 135, 35 );
      m_ModuleRunButton.Text = "Run FCS";
      m_ModuleRunButton.Enabled = true;
      m_ModuleRunButton.Click += new EventHandler( m_ModuleRunButton_Click );

      m_ModuleScanButtonSerie = new LMSStateInfoControl();
      m_ModuleScanButtonSerie.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
      m_ModuleScanButtonSerie.FixSize = StateInfoSize.Fix135x35;
      m_ModuleScanButtonSerie.Location = new Point( 486, 8 );
      m_ModuleScanButtonSerie.Size = new Size( 135, 35 );
      // Scan button captions come from the resource library, while the run button text is literal
      // and is swapped by OnUpdateObserver.
      m_ModuleScanButtonSerie.Text = ResLibrary.ResObj.Instance.GetString( "ID_ModuleScanButtons_Start" );
      m_ModuleScanButtonSerie.Enabled = true;
      m_ModuleScanButtonSerie.Click += new EventHandler( m_ModuleScanButtonSerie_Click );

      m_ModuleScanButtonSingle = new LMSStateInfoControl();
      m_ModuleScanButtonSingle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
      m_ModuleScanButtonSingle.FixSize = StateInfoSize.Fix135x35;
      m_ModuleScanButtonSingle.Location = new Point( 326, 8 );
      m_ModuleScanButtonSingle.Size = new Size( 135, 35 );
      m_ModuleScanButtonSingle.Text = ResLibrary.ResObj.Instance.GetString( "ID_ModuleScanButtons_Capture" );
      m_ModuleScanButtonSingle.Enabled = true;
      m_ModuleScanButtonSingle.Click += new EventHandler( m_ModuleScanButtonSingle_Click );

      m_ModuleScanButtonCont = new LMSStateInfoControl();
      m_ModuleScanButtonCont.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
      m_ModuleScanButtonCont.FixSize = StateInfoSize.Fix135x35;
      m_ModuleScanButtonCont.Location = new Point( 192, 8 );
      m_ModuleScanButtonCont.Size = new Size( 135, 35 );
      m_ModuleScanButtonCont.Text = ResLibrary.ResObj.Instance.GetString( "ID_ModuleScanButtons_Live" );
      m_ModuleScanButtonCont.Enabled = true;
      m_ModuleScanButtonCont.Click += new EventHandler( m_ModuleScanButtonCont_Click );

      // The progress bar added here is the one created by CreateScanProgress, so that call must
      // come first.
      m_PanelBottom.Controls.Add( m_ModuleRunButton );
      m_PanelBottom.Controls.Add( m_ModuleScanButtonSerie );
      m_PanelBottom.Controls.Add( m_ModuleScanButtonSingle );
      m_PanelBottom.Controls.Add( m_ModuleScanButtonCont );
      m_PanelBottom.Controls.Add( m_ModuleProgressBar );
    }

    protected void InitControl()
    {
    }

    /// <summary>
    /// The tree is sized from the container as it is now, with 8 px margins, and anchored on all
    /// sides so it follows later container resizes.
    /// </summary>
    protected void CreateExperimentTree()
    {
      ModuleExperimentTree = new ModuleExperimentTree();
      this.ContainerTreeView.Controls.Add( ModuleExperimentTree );
      ModuleExperimentTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      ModuleExperimentTree.Location = new Point( 8, 4 );
      ModuleExperimentTree.Size = new Size( ContainerTreeView.Width - 16, ContainerTreeView.Height - 16 );
    }

    /// <summary>
    /// Only the size is set here; ResizeControls places each arrow centred under the section above
    /// it.
    /// </summary>
    protected void CreateArrowControls()
    {
      this.Arrow1 = new ArrowControl();
      this.Arrow2 = new ArrowControl();
      this.Arrow3 = new ArrowControl();

      this.Arrow1.Size = new Size( 30, 30 );
      this.Arrow2.Size = new Size( 30, 30 );
      this.Arrow3.Size = new Size( 30, 30 );

      this.controlPanelWorkflow.Controls.Add( this.Arrow1 );
      this.controlPanelWorkflow.Controls.Add( this.Arrow2 );
      this.controlPanelWorkflow.Controls.Add( this.Arrow3 );
    }

    /// <summary>
    /// The tab strip height is set to 15 while keeping the default width; the ROI and multi-point
    /// tabs reuse that width.
    /// </summary>
    protected void CreateTabControlAOTF()
    {
      m_TabControlAOTF = new RALVONOTabControl();
      RALVONOTabPage tabPageAOTF = new RALVONOTabPage();
      m_TabControlAOTF.Controls.Add( tabPageAOTF );

      m_TabControlAOTF.Location = new Point( 11, 12 );
      m_TabControlAOTF.ItemSize = new System.Drawing.Size( m_TabControlAOTF.ItemSize.Width, 15 );
      m_TabControlAOTF.Name = "m_TabControlAOTF";

      tabPageAOTF.BackColor = Color.FromArgb( ( ( ( System.Byte )( 165 ) ) ), ( ( ( System.Byte )( 166 ) ) ), ( ( ( System.Byte )( 161 ) ) ) );
      tabPageAOTF.Location = new System.Drawing.Point( 4, 35 );
      tabPageAOTF.Name = "page";
      tabPageAOTF.Size = new System.Drawing.Size( 337, 550 );
      tabPageAOTF.Text = "";

      this.controlPanelWorkflow.Controls.Add( m_TabControlAOTF );

      m_ModuleAOTF = new ModuleAOTF();
      m_ModuleAOTF.SliderHeight = 120;
      tabPageAOTF.Controls.Add( m_ModuleAOTF );
      // Initial visibility matches the white laser state; OnUpdateObserver keeps it in step
      // afterwards.
      m_ModuleAOTF.Visible = !GUISubjectNode.Instance.IsWhiteLaserActive.Value;

      // The white laser module shares the AOTF tab page, so switching the laser swaps which of the
      // two modules is seen in place.
      CreateModuleWhiteLaser( tabPageAOTF );

    }

    /// <summary>
    /// Adds the white laser module only when a page is given and the white light check passes. Any
    /// exception is written to the debug tracer and not rethrown, which leaves m_ModuleWhiteLaser
    /// null and the page usable with the AOTF module alone.
    /// </summary>
    protected void CreateModuleWhiteLaser( RALVONOTabPage page )
    {
      try
      {
        if ( page != null &&
             LaserNodeHelper.WhiteLightCheck() )
        {
          m_ModuleWhiteLaser = new ModuleWhiteLaser();
          m_ModuleWhiteLaser.Visible = GUISubjectNode.Instance.IsWhiteLaserActive.Get();
          m_ModuleWhiteLaser.Anchor = AnchorStyles.Top | AnchorStyles.Left;
          m_ModuleWhiteLaser.Location = new Point( 240, 8 );
          page.Controls.Add( m_ModuleWhiteLaser );
        }
      }
      catch ( Exception ex )
      {
        DebugTracer tracer = new DebugTracer();
        tracer.Write( ex );
        tracer.Trace();
      }
    }

    /// <summary>
    /// Hosts the duration module; its size is set later by ResizeControls from the tab size.
    /// </summary>
    protected void CreateTabControlROI()
    {
      m_TabControlROI = new RALVONOTabControl();
      RALVONOTabPage tabPageROI = new RALVONOTabPage();
      m_TabControlROI.Controls.Add( tabPageROI );
      m_TabControlROI.Location = new Point( 11, 12 );
      m_TabControlROI.ItemSize = new System.Drawing.Size( m_TabControlAOTF.ItemSize.Width, 15 );
      m_TabControlROI.Name = "m_TabControlROI";
      tabPageROI.BackColor = Color.FromArgb( ( ( ( System.Byte )( 165 ) ) ), ( ( ( System.Byte )( 166 ) ) ), ( ( ( System.Byte )( 161 ) ) ) );
      tabPageROI.Location = new System.Drawing.Point( 0, 35 );
      tabPageROI.Name = "page";
      tabPageROI.Size = new System.Drawing.Size( 337, 541 );
      tabPageROI.Text = "";

      this.controlPanelWorkflow.Controls.Add( m_TabControlROI );

      m_ModuleMeasurement = new ModuleFCSMeasurementDuration();
      tabPageROI.Controls.Add( m_ModuleMeasurement );
    }

    /// <summary>
    /// Hosts the measurement point module, which ResizeControls fits to the tab minus a 16 x 30
    /// margin.
    /// </summary>
    protected void CreateTabControlMultiPoint()
    {
      m_TabControlMultiPoints = new RALVONOTabControl();
      RALVONOTabPage tabPageMulitPoint = new RALVONOTabPage();
      m_TabControlMultiPoints.Controls.Add( tabPageMulitPoint );

      m_TabControlMultiPoints.Location = new Point( 11, 12 );
      m_TabControlMultiPoints.ItemSize = new System.Drawing.Size( m_TabControlAOTF.ItemSize.Width, 15 );
      m_TabControlMultiPoints.Name = "m_TabControlMultiPoints";

      tabPageMulitPoint.BackColor = Color.FromArgb( ( ( ( System.Byte )( 165 ) ) ), ( ( ( System.Byte )( 166 ) ) ), ( ( ( System.Byte )( 161 ) ) ) );
      tabPageMulitPoint.Location = new System.Drawing.Point( 0, 35 );
      tabPageMulitPoint.Name = "page";
      tabPageMulitPoint.Size = new System.Drawing.Size( 480, 168 );
      tabPageMulitPoint.Text = "";

      this.controlPanelWorkflow.Controls.Add( m_TabControlMultiPoints );

      m_panelFCSpoints = new ModuleFCSpointFunctions();
      tabPageMulitPoint.Controls.Add( m_panelFCSpoints );
    }
    

    /// <summary>
    /// Binds the bar to the shared GUI progress entry; only the anchoring is set here, and the bar
    /// is added to the bottom panel with the buttons.
    /// </summary>
    protected void CreateScanProgress()
    {
      m_ModuleProgressBar = new ModuleProgressBar( GUISubjectNode.Instance.Progress );
      m_ModuleProgressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    }

    protected void SetROISet( bool bEnable )
    {
    }

    /// <summary>
    /// Builds two nestings: main panel, tab control, tabPage1, workflow container, workflow panel
    /// and its four labels; and left panel, experiments tab control, experiments page, tree
    /// container. Every Create method called after this adds into one of these.
    /// </summary>
    private void InitComponents()
    {
      this.ralvonoTabControl2 = new RALVONOTabControl();
      this.m_TabControlExperiments = new RALVONOTabControl();
      this.m_TabPageExperiments = new RALVONOTabPage();
      this.ContainerTreeView = new RALVONOControlPanelContainer();
      this.tabPage1 = new RALVONOTabPage();
      this.ContainerWorkflow = new RALVONOControlPanelContainer();
      this.controlPanelWorkflow = new LMSControlPanel();
      // Connects the workflow panel to its help page.
      this.controlPanelWorkflow.LinkHelp( "DLG_fcs_measurement_workflow.html" );
      this.Label1 = new LMSLabel();
      this.Label2 = new LMSLabel();
      this.Label3 = new LMSLabel();
      this.Label4 = new LMSLabel();

      // ralvonoTabControl2
      this.m_PanelMain.Controls.Add( this.ralvonoTabControl2 );
      this.ralvonoTabControl2.Anchor = AnchorStyles.Top | AnchorStyles.Left;
      this.ralvonoTabControl2.TabPages.Add( this.tabPage1 );
      this.ralvonoTabControl2.AdditionalButton = false;
      this.ralvonoTabControl2.EnableAdditionalButton = true;
      this.ralvonoTabControl2.Font = new System.Drawing.Font( FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold );
      this.ralvonoTabControl2.ItemSize = new System.Drawing.Size( 200, 15 );
      this.ralvonoTabControl2.RALVONOContextMenu = null;
      this.ralvonoTabControl2.Location = new System.Drawing.Point( 0, 0 );
      this.ralvonoTabControl2.Name = "ralvonoTabControl2";
      this.ralvonoTabControl2.SelectedIndex = 0;
      this.ralvonoTabControl2.SizeMode = TabSizeMode.Fixed;
      this.ralvonoTabControl2.TabIndex = 0;

      // m_TabControlExperiments
      this.m_PanelLeft.Controls.Add( this.m_TabControlExperiments );
      this.m_TabControlExperiments.TabPages.Add( this.m_TabPageExperiments );
      this.m_TabControlExperiments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.m_TabControlExperiments.AdditionalButton = false;
      this.m_TabControlExperiments.EnableAdditionalButton = true;
      this.m_TabControlExperiments.Font = new System.Drawing.Font( FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold );
      this.m_TabControlExperiments.ItemSize = new System.Drawing.Size( 200, 15 );
      this.m_TabControlExperiments.RALVONOContextMenu = null;
      this.m_TabControlExperiments.Location = new System.Drawing.Point( 4, 4 );
      this.m_TabControlExperiments.Size = new System.Drawing.Size( 328, 402 );
      this.m_TabControlExperiments.Name = "m_TabControlExperiments";
      this.m_TabControlExperiments.SelectedIndex = 0;
      this.m_TabControlExperiments.SizeMode = TabSizeMode.Fixed;
      this.m_TabControlExperiments.TabIndex = 0;

      // m_TabPageExperiments
      this.m_TabPageExperiments.Controls.Add( this.ContainerTreeView );
      this.m_TabPageExperiments.Location = new System.Drawing.Point( 0, 0 );
      this.m_TabPageExperiments.Name = "m_TabPageExperiments";
      this.m_TabPageExperiments.TabIndex = 0;

      // ContainerTreeView
      this.ContainerTreeView.Dock = DockStyle.Fill;
      this.ContainerTreeView.AutomaticCollapsing = false;
      this.ContainerTreeView.Font = new System.Drawing.Font( "UniversCond", 8F );
      this.ContainerTreeView.Location = new System.Drawing.Point( 0, 0 );
      this.ContainerTreeView.Name = "ContainerTreeView";
      this.ContainerTreeView.TabIndex = 0;

      // tabPage1
      this.tabPage1.Controls.Add( this.ContainerWorkflow );
      this.tabPage1.Location = new System.Drawing.Point( 0, 0 );
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.TabIndex = 0;

      // ContainerWorkflow
      this.ContainerWorkflow.Controls.Add( this.controlPanelWorkflow );
      this.ContainerWorkflow.Dock = DockStyle.Fill;
      this.ContainerWorkflow.AutomaticCollapsing = false;
      this.ContainerWorkflow.Font = new System.Drawing.Font( "UniversCond", 8F );
      this.ContainerWorkflow.Location = new System.Drawing.Point( 0, 0 );
      this.ContainerWorkflow.Name = "ContainerWorkflow";
      this.ContainerWorkflow.TabIndex = 0;

      // controlPanelWorkflow
      this.controlPanelWorkflow.Animation = true;
      this.controlPanelWorkflow.BackColor = Color.FromArgb( ( ( ( System.Byte )( 212 ) ) ), ( ( ( System.Byte )( 211 ) ) ), ( ( ( System.Byte )( 204 ) ) ) );
      this.controlPanelWorkflow.CaptionLine = true;
      this.controlPanelWorkflow.Controls.Add( this.Label1 );
      this.controlPanelWorkflow.Controls.Add( this.Label2 );
      this.controlPanelWorkflow.Controls.Add( this.Label3 );
      this.controlPanelWorkflow.Controls.Add( this.Label4 );
      this.controlPanelWorkflow.CornerType = RoundedCorner.BottomRight;
      // The workflow panel's designed height of 333 matches its initial Size; ResizeControls
      // replaces the size from the container.
      this.controlPanelWorkflow.ExtendedHeight = 333;
      this.controlPanelWorkflow.Floating = false;
      this.controlPanelWorkflow.FloatingState = false;
      this.controlPanelWorkflow.Font = new System.Drawing.Font( "UniversCond", 8F );
      this.controlPanelWorkflow.RALVONOContextMenu = null;
      this.controlPanelWorkflow.Location = new System.Drawing.Point( 5, 0 );
      this.controlPanelWorkflow.MdiParent = null;
      this.controlPanelWorkflow.Name = "controlPanelWorkflow";
      this.controlPanelWorkflow.Owner = null;
      this.controlPanelWorkflow.PanelState = ControlPanelState.Expanded;
      this.controlPanelWorkflow.PanelStyle = ControlPanelStyle.Workflow;
      this.controlPanelWorkflow.ShowInTaskbar = false;
      this.controlPanelWorkflow.Size = new System.Drawing.Size( 438, 333 );
      // The workflow panel is set to 3 steps.
      this.controlPanelWorkflow.Steps = 3;
      this.controlPanelWorkflow.TabIndex = 0;
      this.controlPanelWorkflow.Text = "Workflow";
      this.controlPanelWorkflow.TopMost = false;

      // Label1
      this.Label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.Label1.Font = new System.Drawing.Font( FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
      this.Label1.RALVONOContextMenu = null;
      this.Label1.Location = new System.Drawing.Point( 25, 32 );
      this.Label1.Name = "Label1";
      this.Label1.Size = new System.Drawing.Size( 422, 23 );
      this.Label1.TabIndex = 4;
      this.Label1.Text = "Define laser intensity for FCS-measurement";
      this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

      // Label2
      this.Label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.Label2.Font = new System.Drawing.Font( FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
      this.Label2.RALVONOContextMenu = null;
      this.Label2.Location = new System.Drawing.Point( 8, 64 );
      this.Label2.Name = "Label2";
      this.Label2.Size = new System.Drawing.Size( 422, 23 );
      this.Label2.TabIndex = 5;
      this.Label2.Text = "Define Measurement Points";
      this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

      // Label3
      this.Label3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.Label3.Font = new System.Drawing.Font( FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
      this.Label3.RALVONOContextMenu = null;
      this.Label3.Location = new System.Drawing.Point( 8, 104 );
      this.Label3.Name = "Label3";
      this.Label3.Size = new System.Drawing.Size( 422, 23 );
      this.Label3.TabIndex = 6;
      this.Label3.Text = "Define duration for each measurement.";
      this.Label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

      // Label4
      this.Label4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.Label4.Font = new System.Drawing.Font( FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
      this.Label4.RALVONOContextMenu = null;
      this.Label4.Location = new System.Drawing.Point( 8, 144 );
      this.Label4.Name = "Label4";
      this.Label4.Size = new System.Drawing.Size( 422, 23 );
      this.Label4.TabIndex = 7;
      this.Label4.Text = "Press \"Run FCS\" button to start.";
      this.Label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
    }

    /// <summary>
    /// Maps the server scan state onto the four buttons. isRunning means a single scan, isSingle a
    /// series and isCont a live scan. For a live scan, only the live button can stay enabled (if a
    /// scan is allowed), reads "Stop" and is checked, while run is disabled. In the idle state the
    /// scan buttons follow IsScanAllowed and run is enabled. Any other state disables the scan
    /// buttons and enables run.
    /// </summary>
    protected virtual void CheckButtons()
    {
      EScanState scanState = ( EScanState )ServerStateNode_Root.Instance.Acquire.ScanState.Get();
      bool isRunning = ( scanState == EScanState.eScanSingle );
      bool isSingle = ( scanState == EScanState.eScanSeries );
      bool isCont = ( scanState == EScanState.eScanContinuous );
      bool isEnable = ( scanState == EScanState.eScanIdle );

      // Repeated notifications with the same state do nothing; the state is recorded before the
      // disposed checks, so a state seen while a button is disposed is not processed again later.
      if ( m_scanState == scanState )
        return;

      m_scanState = scanState;

      if ( m_ModuleScanButtonCont.IsDisposed )
        return;
      if ( m_ModuleScanButtonSingle.IsDisposed )
        return;
      if ( m_ModuleScanButtonSerie.IsDisposed )
        return;

      bool allowed = IsScanAllowed();
      // Only the button of the scan in progress stays enabled, so the user can stop that scan but
      // not start another kind.
      m_ModuleScanButtonCont.Enabled = ( allowed == true && isSingle == false && isCont == true && !isRunning ) ? true : false;

      m_ModuleScanButtonSingle.Enabled = ( allowed == true && isSingle == false && isRunning == true && !isCont ) ? true : false;
      m_ModuleScanButtonSerie.Enabled = ( allowed == true && isRunning == false && isSingle == true && !isCont ) ? true : false;

      m_ModuleRunButton.Enabled = ( isSingle == false && isRunning == false && !isCont ) ? true : false;

      // In the READY state the scan buttons are enabled when a scan is allowed, and the run
      // button always.
      if ( isEnable == true )
      {
        m_ModuleScanButtonCont.Enabled = allowed;
        m_ModuleScanButtonSingle.Enabled = allowed;
        m_ModuleScanButtonSerie.Enabled = allowed;
        m_ModuleRunButton.Enabled = true;
      }

      // The live and series buttons show "Stop" while their own scan runs; the capture button's
      // text is not changed here.
      if ( isCont == true )
      {
        m_ModuleScanButtonCont.Text = ResLibrary.ResObj.Instance.GetString( "ID_ModuleScanButtons_Stop" );
      }
      else
      {
        m_ModuleScanButtonCont.Text = ResLibrary.ResObj.Instance.GetString( "ID_ModuleScanButtons_Live" );
      }

      if ( isSingle == true )
      {
        m_ModuleScanButtonSerie.Text = ResLibrary.ResObj.Instance.GetString( "ID_ModuleScanButtons_Stop" );
      }
      else
      {
        m_ModuleScanButtonSerie.Text = ResLibrary.ResObj.Instance.GetString( "ID_ModuleScanButtons_Start" );
      }

      // Check marks are written only when they differ, keeping each button's check state equal to
      // whether its own scan is running.
      if ( m_ModuleScanButtonCont.Checked != isCont )
        m_ModuleScanButtonCont.Checked = isCont;
      if ( m_ModuleScanButtonSingle.Checked != isRunning )
        m_ModuleScanButtonSingle.Checked = isRunning;
      if ( m_ModuleScanButtonSerie.Checked != isSingle )
        m_ModuleScanButtonSerie.Checked = isSingle;
    }

    /// <summary>
    /// True when confocal scanning is possible with at least one active detector, or camera
    /// scanning is possible with at least one channel; either result is then cleared when no
    /// acquisition license is available or FCS is running.
    /// </summary>
    protected bool IsScanAllowed()
    {
      bool res = false;

      if ( ( bool )ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get() )
      {
        foreach ( ServerStateNode_Detector info in ServerStateNode_Root.Instance.Confocal.DetectorList )
        {
          bool isactive = ( bool )info.IsActive.Get();
          if ( isactive == true )
          {
            res = true;
          }
        }
      }

      if ( ( bool )ServerStateNode_Root.Instance.Camera.CanDoCamera.Get() )
      {
        if ( ServerStateNode_Root.Instance.Camera.ChannelList.Count > 0 )
        {
          res = true;
        }
      }

      // blocked as long as no license is available
      res &= BaseLicenseHelper.HasAcquisition();
      // disable while FCS is running
      res &= !(bool)ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();

      return res;
    }

    /// <summary>
    /// The button's check state chooses the action: checked starts an FCS image scan, unchecked
    /// posts a stop of the current acquisition.
    /// </summary>
    private void m_ModuleScanButtonSingle_Click( object sender, EventArgs e )
    {
      if ( m_ModuleScanButtonSingle.CheckState == CheckState.Checked )
      {
        // Speichere Crosshair-Position beim Klicken auf "Capture"
        currCrossHairPos = MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();

        // Marking the image not ready before sending the command lets the next ready signal be
        // seen as a change.
        ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady.Set( false );
        m_Observer.Update();

        Command_FCS_Image fcsImageCommand = new Command_FCS_Image();
        // The selected tree element is resolved to an experiment ID, which becomes the target
        // object for the acquired image.
        int ExpId = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
        ExpId = Command_StartAcquiring_Base.GetCurrentExperimentID( ExpId );
        fcsImageCommand.CurrentDCObjectID = ExpId;
        // Scan mode 2 is used for capture; series uses 3 and live uses 1.
        fcsImageCommand.SetScanMode = 2;
        fcsImageCommand.Do();
      }
      else
      {
        Command_StopAcquiring stopAcquiring = new Command_StopAcquiring();
        stopAcquiring.PostDo();
      }
    }

    /// <summary>
    /// Same flow as capture, but with scan mode 3.
    /// </summary>
    private void m_ModuleScanButtonSerie_Click( object sender, EventArgs e )
    {
      if ( m_ModuleScanButtonSerie.CheckState == CheckState.Checked )
      {
        // Speichere Crosshair-Position
        currCrossHairPos = MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();

        ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady.Set( false );
        m_Observer.Update();

        Command_FCS_Image fcsImageCommand = new Command_FCS_Image();
        int ExpId = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
        ExpId = Command_StartAcquiring_Base.GetCurrentExperimentID( ExpId );
        fcsImageCommand.CurrentDCObjectID = ExpId;
        fcsImageCommand.SetScanMode = 3;
        fcsImageCommand.Do();
      }
      else
      {
        Command_StopAcquiring stopAcquiring = new Command_StopAcquiring();
        stopAcquiring.PostDo();
      }
    }

    /// <summary>
    /// Same flow as capture, but with scan mode 1.
    /// </summary>
    private void m_ModuleScanButtonCont_Click( object sender, EventArgs e )
    {
      if ( m_ModuleScanButtonCont.CheckState == CheckState.Checked )
      {
        // Speichere Crosshair-Position
        currCrossHairPos = MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();

        ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady.Set( false );
        m_Observer.Update();

        Command_FCS_Image fcsImageCommand = new Command_FCS_Image();
        int ExpId = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
        ExpId = Command_StartAcquiring_Base.GetCurrentExperimentID( ExpId );
        fcsImageCommand.CurrentDCObjectID = ExpId;
        fcsImageCommand.SetScanMode = 1;
        fcsImageCommand.Do();
      }
      else
      {
        Command_StopAcquiring stopAcquiring = new Command_StopAcquiring();
        stopAcquiring.PostDo();
      }
    }

    /// <summary>
    /// Starts FCS only when the button is now checked and the server reports FCS not running; any
    /// other click stops FCS if it is running.
    /// </summary>
    private void m_ModuleRunButton_Click( object sender, EventArgs e )
    {
      bool isRunning = ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();

      if ( ( m_ModuleRunButton.Checked ) && ( isRunning == false ) )
      {

        // At least one measurement spot in the bleach ROI set is required before attachments are
        // written.
        if ( m_bleachROISet.Count > 0 )
        {
          if ( SetROIAttachment() == true )
          {
            // The bleach ROI index is reset to -1 before the experiment starts, so no ROI is
            // marked current yet.
            ServerStateNode_Root.Instance.Acquire.FCS.CurrenBleachRoiIndex.Set( -1 );
            m_Observer.Update();

            Command_FCS_StartExperiment fcsStartCommand = new Command_FCS_StartExperiment();
            fcsStartCommand.Do();
          }
          else
          {
            RALVONOMessageBox.Show( "Set ROI attachment failed!", "Information" );
          }
        }
        else
        {
          RALVONOMessageBox.Show( "There is no Measurement spot defined!", "Information" );
          // Nothing was started, so the toggle is unchecked again to match the server state.
          m_ModuleRunButton.Checked = false;
        }
      }
      else
      {
        // This branch is reached by an unchecking click, and also by a checked click while FCS is
        // already running.
        if ( isRunning == true )
        {
          Command_FCS_Stop fcsStopCommand = new Command_FCS_Stop();
          fcsStopCommand.Do();
        }
      }
    }

    /// <summary>
    /// Fixes the base panels' sizes while layout is suspended, so they take effect together when
    /// layout resumes. The left panel (336) and main panel (448) add up to the 784 width of panel2,
    /// and the bottom panel starts at y = 417, right under panel2's 417 height.
    /// </summary>
    private void InitializeComponent()
    {
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();

      //if this two are not set, the size of our control is too small...
      this.panel1.Size = new System.Drawing.Size( 784, 481 );
      this.m_PanelLeft.Size = new System.Drawing.Size( 336, 417 );

      //setting this fixes the progressbar drawing issue
      this.panel2.Size = new System.Drawing.Size( 784, 417 );
      this.m_PanelBottom.Location = new System.Drawing.Point( 0, 417 );

      this.m_PanelMain.Size = new System.Drawing.Size( 448, 417 );
      this.Name = "PageFCSMeasurements";
      this.Size = new System.Drawing.Size( 800, 555 );
      this.panel1.ResumeLayout( false );
      this.panel2.ResumeLayout( false );
      this.ResumeLayout( false );

    }




  }
}
