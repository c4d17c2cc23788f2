/*
 * Runs the FCS wizard step where the user starts a live, single or series image scan and watches
 * its progress. The constructor registers one observer on server state nodes: the job-image flag,
 * the scan state, the FCS running flag and step, the viewer crosshair and each detector. It then
 * builds a bottom bar of three scan buttons and a progress bar. OnUpdateObserver acts only while
 * the FCS step is Scan: it restores the saved crosshair, recomputes the buttons through
 * CheckButtons, or locks them while FCS runs. The page borrows tab controls owned by the wizard
 * panel, parenting them in OnShowStep and removing them again in Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using HWServerConnection;
using GUISubject.SubjectNodes;
using CommonDataStructures;
using CommonDataStructures.License;
using VelmeTro.GUI;

using StepPage = VelmeTro.ApplicationWizard.StepPage;
using BRABETIX;
using ResLibrary;
using System.Drawing.Printing;
using SoftwarePatterns;
using GUISubject;
using LASLife.Modules;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASLife.NewFCSWizard
{
  public class PageFCSSetupFCS : VelmeTro.ApplicationWizard.StepPage
  {
   
    /// <summary>
    /// Raises OnUpdateObserver for every registered node; created in the constructor and released
    /// in Dispose only when disposing is true.
    /// </summary>
    private IObserver m_Observer;
    private FCSWizardPanel m_WizardMainPanel;
    /// <summary>
    /// The three scan buttons are created by CreateModuleScanButtons, laid out by OnResize and set
    /// to null again in Dispose.
    /// </summary>
    private LMSStateInfoControl m_ModuleScanButtonSingle;
    private LMSStateInfoControl m_ModuleScanButtonSerie;
    private LMSStateInfoControl m_ModuleScanButtonCont;

    /// <summary>
    /// Must exist before CreateModuleScanButtons runs, because that method adds it to the bottom
    /// panel.
    /// </summary>
    protected ModuleProgressBar m_ModuleProgressBar;
    protected bool m_bIsJobImageReady;
    /// <summary>
    /// Last scan state seen; CheckButtons returns early while it equals the server value, so the
    /// buttons change only on a real transition.
    /// </summary>
    private EScanState m_scanState;

    /// <summary>
    /// Crosshair position saved at construction and at each scan start; written back to the viewer
    /// when the job-image flag changes during the Scan step.
    /// </summary>
    private System.Drawing.Point currCrossHairPos;

    public PageFCSSetupFCS(FCSWizardPanel parentForm)
      : base()
    {

      m_WizardMainPanel = parentForm;

      m_Observer = SubjectManager.CreateObserver("PageFCSSetupFCS");
      m_Observer.UpdateEvent += OnUpdateObserver;
      m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady);
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
      

      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning);
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep);
      
      m_Observer.Register(MultipleViewerSubjectNode.Instance.CrosshairPosition);

      foreach (ServerStateNode_Detector detector in ServerStateNode_Root.Instance.Confocal.DetectorList)
      {
        m_Observer.Register(detector);
      }

      // Seeds the saved position, so a job-image change before any click restores the crosshair as
      // it was when the page was built.
      currCrossHairPos = MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();

      // Order matters: CreateScanProgress must come before CreateModuleScanButtons, which adds
      // m_ModuleProgressBar to the bottom panel.
      InitializeComponent();
      InitControl();
      CreateScanProgress();
      CreateModuleScanButtons();

    }

    /// <summary>
    /// Click handlers are detached and the bottom controls disposed whatever the value of
    /// disposing. The borrowed wizard tabs are removed from the panels before base.Dispose, so they
    /// are not disposed along with the page's own child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      m_ModuleScanButtonSingle.Click -= new EventHandler(m_ModuleScanButtonSingle_Click);
      m_ModuleScanButtonSerie.Click -= new EventHandler(m_ModuleScanButtonSerie_Click);
      m_ModuleScanButtonCont.Click -= new EventHandler(m_ModuleScanButtonCont_Click);

      m_ModuleProgressBar.Dispose();
      m_ModuleScanButtonCont.Dispose();
      m_ModuleScanButtonSerie.Dispose();
      m_ModuleScanButtonSingle.Dispose();

      m_ModuleProgressBar = null;
      m_ModuleScanButtonCont = null;
      m_ModuleScanButtonSerie = null;
      m_ModuleScanButtonSingle = null;

      this.m_PanelBottom.Controls.Clear();

      this.m_PanelMain.Controls.Remove(m_WizardMainPanel.TabBeamPath);
      this.m_PanelLeft.Controls.Remove(m_WizardMainPanel.TabAcquire);
      this.m_PanelLeft.Controls.Remove(m_WizardMainPanel.TabSetupMeasurement);

      // The observer is released only on an explicit dispose.
      if (disposing && (m_Observer != null))
      {
        m_Observer.UpdateEvent -= OnUpdateObserver;
        m_Observer.Dispose();
        m_Observer = (IObserver)null;
      }

      base.Dispose(disposing);
      this.Controls.Clear();

      // Cleared last, so the null checks in OnShowStep and OnResize skip the tabs from then on.
      m_WizardMainPanel = null;
    }

    /// <summary>
    /// Setting Parent moves the shared beam-path and setup-measurement tabs out of whatever panel
    /// held them and into this page's panels.
    /// </summary>
    public override void OnShowStep()
    {

      if (m_WizardMainPanel != null)
      {
        m_WizardMainPanel.TabBeamPath.Parent = m_PanelMain;
        m_WizardMainPanel.TabSetupMeasurement.Parent = m_PanelLeft;

      }
    }

    /// <summary>
    /// Live is fixed at x 192, Series is right-aligned 20 px from the client edge, Capture sits 165
    /// px left of Series, and the progress bar fills the gap with 40 px margins. Example: width 800
    /// and 135 px buttons put Series at 645 and Capture at 480. Live ends at 327, so the bar starts
    /// at 367 and is 480-367-40 = 73 wide.
    /// </summary>
    protected override void OnResize(System.EventArgs e)
    {
      base.OnResize(e);

      // The buttons are null before CreateModuleScanButtons runs and after Dispose. Checking one
      // button is enough because all three are created and cleared together.
      if (m_ModuleScanButtonCont != null)
      {
        m_ModuleScanButtonCont.Location = new System.Drawing.Point(192,
                                          8);
        m_ModuleScanButtonSerie.Location = new System.Drawing.Point(this.ClientRectangle.Right - m_ModuleScanButtonSerie.Size.Width - 20,
                                       8);
        m_ModuleScanButtonSingle.Location = new System.Drawing.Point(m_ModuleScanButtonSerie.Left - 165,
                                        8);

        m_ModuleProgressBar.Location = new System.Drawing.Point(m_ModuleScanButtonCont.Right + 40, -5);
        m_ModuleProgressBar.Size = new System.Drawing.Size(m_ModuleScanButtonSingle.Left - m_ModuleProgressBar.Location.X - 40, 60);

      }

      if (m_WizardMainPanel != null)
      {
        m_WizardMainPanel.TabBeamPath.Location = new Point(4, 0);
        m_WizardMainPanel.TabBeamPath.Size = new Size(m_PanelMain.Width - 4, m_PanelMain.Height);

        m_WizardMainPanel.TabSetupMeasurement.Location = new Point(0, 0);
        // The fixed 336 px width matches the width InitializeComponent gives m_PanelLeft.
        m_WizardMainPanel.TabSetupMeasurement.Size = new Size(336, m_PanelLeft.Height);
      }
    }

    #region Update Observer
    /// <summary>
    /// Each branch reads CurrentFCSStep again and acts only in the Scan step, so these scan nodes
    /// change nothing in any other FCS step.
    /// </summary>
    private void OnUpdateObserver(object sender, System.EventArgs e)
    {
      if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady))
      {
        EFCS_Step currentStep = (BRABETIX.EFCS_Step)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Get();
        if (currentStep == EFCS_Step.Scan)
        {
          MultipleViewerSubjectNode.Instance.CrosshairPosition.Set(currCrossHairPos);
          m_Observer.Update();
        }
      }

      if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
      {
        EFCS_Step currentStep = (BRABETIX.EFCS_Step)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Get();
        if (currentStep == EFCS_Step.Scan)
        {
          CheckButtons();
        }
      }

      // While FCS runs all three buttons are disabled. When it stops all three are enabled without
      // consulting IsScanAllowed, and stay so until the next scan state change runs CheckButtons.
      if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning))
      {
        bool isRunning = ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning.Get();
        EFCS_Step currentStep = (BRABETIX.EFCS_Step)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Get();
        if (currentStep == EFCS_Step.Scan)
        {
          if (isRunning)
          {
            m_ModuleScanButtonCont.Enabled = false;
            m_ModuleScanButtonSingle.Enabled = false;
            m_ModuleScanButtonSerie.Enabled = false;
          }
          else
          {
            m_ModuleScanButtonCont.Enabled = true;
            m_ModuleScanButtonSingle.Enabled = true;
            m_ModuleScanButtonSerie.Enabled = true;
          }
        }

      }
    }
    #endregion

    /// <summary>
    /// Seeds m_scanState with the current server value, so the first CheckButtons call reacts only
    /// to a later change.
    /// </summary>
    protected void InitControl()
    {
      this.m_scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
    }

    /// <summary>
    /// Positions set here are only initial, because OnResize overrides them. Texts are the idle
    /// labels, which CheckButtons swaps while a mode runs.
    /// </summary>
    protected void CreateModuleScanButtons()
    {

      // SINGLE
      this.m_ModuleScanButtonSingle = new LMSStateInfoControl();
      this.m_ModuleScanButtonSingle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.m_ModuleScanButtonSingle.FixSize = StateInfoSize.Button;
      this.m_ModuleScanButtonSingle.Location = new System.Drawing.Point(496,
                                                8);
      this.m_ModuleScanButtonSingle.Size = new System.Drawing.Size(135,
                                     35);
      this.m_ModuleScanButtonSingle.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Capture");
      this.m_ModuleScanButtonSingle.Enabled = true;
      this.m_ModuleScanButtonSingle.Click += new System.EventHandler(this.m_ModuleScanButtonSingle_Click);

      // SERIE
      this.m_ModuleScanButtonSerie = new LMSStateInfoControl();
      this.m_ModuleScanButtonSerie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.m_ModuleScanButtonSerie.FixSize = StateInfoSize.Button;
      this.m_ModuleScanButtonSerie.Location = new System.Drawing.Point(656,
                                          8);
      this.m_ModuleScanButtonSerie.Size = new System.Drawing.Size(135,
                                     35);
      this.m_ModuleScanButtonSerie.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Start");
      this.m_ModuleScanButtonSerie.Enabled = true;
      this.m_ModuleScanButtonSerie.Click += new System.EventHandler(this.m_ModuleScanButtonSerie_Click);
      // Hidden, yet CheckButtons still updates its enabled, text and checked state.
      this.m_ModuleScanButtonSerie.Visible = false;

      // CONTINUOUS
      this.m_ModuleScanButtonCont = new LMSStateInfoControl();
      this.m_ModuleScanButtonCont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.m_ModuleScanButtonCont.FixSize = StateInfoSize.Button;
      this.m_ModuleScanButtonCont.Location = new System.Drawing.Point(192,
                                          8);

      this.m_ModuleScanButtonCont.Size = new System.Drawing.Size(135,
                                     35);
      this.m_ModuleScanButtonCont.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Live");
      this.m_ModuleScanButtonCont.Enabled = true;
      this.m_ModuleScanButtonCont.Click += new System.EventHandler(this.m_ModuleScanButtonCont_Click);

      this.m_PanelBottom.Controls.Add(this.m_ModuleScanButtonSerie);
      this.m_PanelBottom.Controls.Add(this.m_ModuleScanButtonSingle);
      this.m_PanelBottom.Controls.Add(this.m_ModuleScanButtonCont);
      this.m_PanelBottom.Controls.Add(this.m_ModuleProgressBar);

    }

    /// <summary>
    /// Reads the scan state, stops if it is unchanged or if any button is disposed, then sets
    /// enabled, label and checked per mode. Example: Single while allowed gives Capture enabled and
    /// checked, Live and Series disabled, and labels Live and Start.
    /// </summary>
    protected virtual void CheckButtons()
    {

      EScanState newScanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
      bool isCont = newScanState == EScanState.eScanContinuous;
      bool isSingle = newScanState == EScanState.eScanSingle;
      bool isSerie = newScanState == EScanState.eScanSeries;
      bool isIdle = newScanState == EScanState.eScanIdle;

      if (this.m_scanState == newScanState)
        return;
      this.m_scanState = newScanState;

      // m_scanState is already updated at this point, so a return here leaves the buttons out of
      // step until the state changes again.
      if (m_ModuleScanButtonCont.IsDisposed)
        return;
      if (m_ModuleScanButtonSingle.IsDisposed)
        return;
      if (m_ModuleScanButtonSerie.IsDisposed)
        return;

      bool isScanAllowed = IsScanAllowed();

      // Only the button of the running mode stays enabled, so it can act as stop. Example: allowed
      // and Continuous gives Live enabled and Capture and Series disabled. Not allowed disables
      // all three, and Idle re-enables them below only when allowed.
      m_ModuleScanButtonCont.Enabled = isScanAllowed == false || isSingle || isSerie ? false : isCont;
      m_ModuleScanButtonSingle.Enabled = isScanAllowed == true && isSingle != false && isSerie == false && isCont == false;
      m_ModuleScanButtonSerie.Enabled = isScanAllowed == true && isSingle == false && isSerie != false && isCont == false;

      if (isIdle)
      {
        // Nach Experimenten Suche Wenn warten dazwischen in die andere Ecke Klicken muss man die Scan buttons wieder einschalten wenn man so lange wartet
        // Sieht aus als wurde der Scan gleich wieder beendet sobald man in einen neuen raster wechselt scan state ist so lange noch im idle modus
        m_ModuleScanButtonCont.Enabled = isScanAllowed;
        m_ModuleScanButtonSingle.Enabled = isScanAllowed;
        m_ModuleScanButtonSerie.Enabled = isScanAllowed;
      }

      // Live and Series show the stop text while their own mode runs; Capture always keeps its
      // label.
      if (isCont == true)
        m_ModuleScanButtonCont.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Stop");
      else
        m_ModuleScanButtonCont.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Live");

      if (isSerie == true)
        m_ModuleScanButtonSerie.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Stop");
      else
        m_ModuleScanButtonSerie.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Start");

      // Checked mirrors the running mode and is written only when it differs from the current
      // value.
      if (m_ModuleScanButtonCont.Checked != isCont)
        m_ModuleScanButtonCont.Checked = isCont;
      if (m_ModuleScanButtonSingle.Checked != isSingle)
        m_ModuleScanButtonSingle.Checked = isSingle;
      if (m_ModuleScanButtonSerie.Checked != isSerie)
        m_ModuleScanButtonSerie.Checked = isSerie;
    }

    /// <summary>
    /// Scanning needs either confocal capability with at least one active detector, or camera
    /// capability with at least one channel. The result is then ANDed with the acquisition license
    /// and with FCS not running. Example: a camera with 2 channels, no active detector, a license
    /// and FCS idle gives true; the same with FCS running gives false.
    /// </summary>
    protected bool IsScanAllowed()
    {

      bool scanAllowed = false;

      bool canDoConfocal = (bool)(HWServerConnection.ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get());
      if (canDoConfocal == true)
      {
        foreach (ServerStateNode_Detector det in HWServerConnection.ServerStateNode_Root.Instance.Confocal.DetectorList)
        {
          bool isLive = (bool)det.IsActive.Get();
          if (isLive == true)
          {
            scanAllowed = true;
          }
        }
      }

      if ((bool)(HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoCamera.Get()) == true &&
               HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.Count > 0)
      {
        scanAllowed = true;
      }

      scanAllowed &= (BaseLicenseHelper.HasAcquisition());
      scanAllowed &= !(bool)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning.Get();

      return scanAllowed;
    }

    protected void CreateScanProgress()
    {
      // Bound to the GUI progress node. Its position and size come from OnResize, and
      // CreateModuleScanButtons adds it to the bottom panel.
      m_ModuleProgressBar = new ModuleProgressBar(GUISubject.GUISubjectNode.Instance.Progress);
      m_ModuleProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
    }




    /// <summary>
    /// Resizes the inherited panels: panel1 is 411+64 = 475 high, while panel2 and both content
    /// panels are 411.
    /// </summary>
    private void InitializeComponent()
    {
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Size = new System.Drawing.Size(784, 411+64);
      // 
      // m_PanelLeft
      // 
      this.m_PanelLeft.Size = new System.Drawing.Size(336, 411);
      // 
      // panel2
      // 
      this.panel2.Size = new System.Drawing.Size(784, 411);
      // 
      // m_PanelMain
      // 
      this.m_PanelMain.Size = new System.Drawing.Size(448, 411);
      // 
      // PageFCSSetupFCS
      // 
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
      this.Name = "PageFCSSetupFCS";
      this.Size = new System.Drawing.Size(800, 549);
      this.panel1.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.ResumeLayout(false);

    }


    #region EVENT HANDLER

    /// <summary>
    /// The check state is read after the click has toggled it. Checked starts a single FCS image
    /// scan; any other state posts a stop.
    /// </summary>
    private void m_ModuleScanButtonSingle_Click(object sender, EventArgs e)
    {
      // attention this is required because m_ModuleScanButtonSingle.CheckState is Indeterminate as long as isScanAllowed is false
      if (m_ModuleScanButtonSingle.CheckState == CheckState.Checked)
      {

        // Saved here so that OnUpdateObserver can put the crosshair back once the job-image flag
        // changes.
        currCrossHairPos = MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();

        // Clearing the flag before the command lets the server setting it again show up as a
        // change in OnUpdateObserver.
        HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady.Set(false);
        m_Observer.Update();

        HWServerConnection.Command_FCS_Image cmd_FCSImage = new HWServerConnection.Command_FCS_Image();

        int CurrExpID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
        // Turns the element selected in the experiment tree into the experiment ID that the
        // command targets.
        CurrExpID = HWServerConnection.Command_StartAcquiring_Base.GetCurrentExperimentID(CurrExpID);
        cmd_FCSImage.CurrentDCObjectID = CurrExpID;
        cmd_FCSImage.SetScanMode = (int)BRABETIX.EScanState.eScanSingle;
        cmd_FCSImage.Do();
      }
      else
      {
        HWServerConnection.Command_StopAcquiring cmd = new HWServerConnection.Command_StopAcquiring();
        // The stop path uses PostDo, while the start path calls Do.
        cmd.PostDo();
      }
    }

    /// <summary>
    /// Same start and stop sequence as Capture, but with the series scan mode.
    /// </summary>
    private void m_ModuleScanButtonSerie_Click(object sender, EventArgs e)
    {
      // attention this is required because m_ModuleScanButtonSerie.CheckState is Indeterminate as long as isScanAllowed is false
      if (m_ModuleScanButtonSerie.CheckState == CheckState.Checked)
      {

        currCrossHairPos = MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();

        HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady.Set(false);
        m_Observer.Update();

        HWServerConnection.Command_FCS_Image cmd_FCSImage = new HWServerConnection.Command_FCS_Image();

        int CurrExpID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
        CurrExpID = HWServerConnection.Command_StartAcquiring_Base.GetCurrentExperimentID(CurrExpID);
        cmd_FCSImage.CurrentDCObjectID = CurrExpID;
        cmd_FCSImage.SetScanMode = (int)BRABETIX.EScanState.eScanSeries;
        cmd_FCSImage.Do();

      }
      else
      {
        HWServerConnection.Command_StopAcquiring cmd = new HWServerConnection.Command_StopAcquiring();
        cmd.PostDo();
      }
    }

    /// <summary>
    /// Same start and stop sequence as Capture, but with the continuous scan mode.
    /// </summary>
    private void m_ModuleScanButtonCont_Click(object sender, EventArgs e)
    {

      // attention this is required because m_ModuleScanButtonCont.CheckState is Indeterminate as long as isScanAllowed is false
      if (m_ModuleScanButtonCont.CheckState == CheckState.Checked)
      {

        currCrossHairPos = MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();

        HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady.Set(false);
        m_Observer.Update();

        HWServerConnection.Command_FCS_Image cmd_FCSImage = new HWServerConnection.Command_FCS_Image();

        int CurrExpID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
        CurrExpID = HWServerConnection.Command_StartAcquiring_Base.GetCurrentExperimentID(CurrExpID);
        cmd_FCSImage.CurrentDCObjectID = CurrExpID;
        cmd_FCSImage.SetScanMode = (int)BRABETIX.EScanState.eScanContinuous;
        cmd_FCSImage.Do();


      }
      else
      {
        HWServerConnection.Command_StopAcquiring cmd = new HWServerConnection.Command_StopAcquiring();
        cmd.PostDo();
      }
    }

    #endregion
  }
}
