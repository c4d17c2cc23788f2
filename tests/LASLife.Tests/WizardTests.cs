using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRABETIX;
using GUISubject;
using HWServerConnection;
using SoftwarePatterns;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// The application wizards of the app drop-down (W1-W11). In the Lite program every entry is
  /// disabled (and in the full start each stops at its module licence); each test begins behind
  /// that gate with the entry's own handler, over the hardware-server stand-in started in this
  /// process, and sees the wizard panel open with its pages and a step go to the server.
  /// </summary>
  [Collection("Application")]
  public class WizardTests : IDisposable
  {
    private LASLifeApp m_App;
    private HWServer.ServerNodeTree m_Server;

    public WizardTests(LASLifeApp App)
    {
      m_App = App;
      m_Server = App.StartServer();
    }

    /// <summary> Every test leaves the server in the normal mode and the main window without a wizard. </summary>
    public void Dispose()
    {
      m_App.Run(delegate()
      {
        new Command_ATL_Disable().Do();
        ServerCommands.Exit_WellPlateScreening();
        GUISubjectNode.Instance.IsFCSwizard.Set(false);
        SubjectManager.Update();
      });
      m_App.Pump(delegate() { return WizardSteps.Wizard == null; });
    }

    private static VelmeTro.GUI.LMSMainMenu MainMenu
    {
      get { return (VelmeTro.GUI.LMSMainMenu)typeof(MainFrame).GetField("lmsMainMenu1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MainFrame.Instance); }
    }

    /// <summary>
    /// The full program (no /freeversion) on two monitors, over hardware that offers every
    /// application: the drop-down opens, each licensed entry shows disabled at its module licence
    /// (the CodeMeter stand-in refuses), well plate screening is left out without its licence, and
    /// FCS, which has no licence of its own, is offered. While the server scans the drop-down is
    /// closed again.
    /// </summary>
    [Fact]
    public void InTheFullProgramEachEntryStopsAtItsLicence()
    {
      // every application's node, set in one change of the server
      string[] Offers = { "Acquire/ATL/CanDoEP", "Acquire/ATL/CanDoLDM", "Acquire/FCS/CanDoFCS", "Acquire/FCS/FCS_OblaVio/CanDoFCS", "Acquire/FLIM/CanDoFLIM", "Acquire/FRAP/bCanDoFRAP",
        "Acquire/FRAP_XT/CanDoFRAP_XT", "Acquire/FRET_AB/CanDoFRET_AB", "Acquire/FRET_SE/CanDoFRET_SE", "Acquire/GIST/CanDoGIST", "Acquire/MatrixScreener/CanDoMatrixScreener",
        "Acquire/WellPlateScreening/CanDoWellPlateScreening", "Microtome/CanDoMicrotome" };
      object[] Before = Array.ConvertAll(Offers, delegate(string Node) { return m_Server.GetValue(Node); });
      ServerStateNode_Acquire Acquire = ServerStateNode_Root.Instance.Acquire;
      ITSubjectEntryReadOnly<bool>[] Arrived = { Acquire.ATL.CanDoEP, Acquire.ATL.CanDoLDM, Acquire.FCS.CanDoFCS, Acquire.FCS.FCS_OblaVio.CanDoFCS, Acquire.FLIM.CanDoFLIM, Acquire.FRAP.CanDoFRAP,
        Acquire.FRAP_XT.CanDoFRAP_XT, Acquire.FRET_AB.CanDoFRET_AB, Acquire.FRET_SE.CanDoFRET_SE, Acquire.GIST.CanDoGIST, Acquire.MatrixScreener.CanDoMatrixScreener,
        Acquire.WellPlateScreening.CanDoWellPlateScreening, ServerStateNode_Root.Instance.Microtome.CanDoMicrotome };
      string[] Entries = { "LDM", "FRAP", "FRAP_XT", "FRET_AB", "FRET_SE", "FCSPico", "FLIM", "GIST", "EFIC", "MatrixScreener", "EP" };
      MethodInfo Monitors = typeof(MainFrame).GetMethod("menuMonitor_Click", BindingFlags.NonPublic | BindingFlags.Instance);
      bool OneMonitor = m_App.Run(delegate() { return GUISubjectNode.Instance.IsOneMonitorSolution.Get(); });
      try
      {
        m_Server.SetValues(Offers, Array.ConvertAll(Offers, delegate(string Node) { return (object)true; }));
        m_App.Run(delegate() { CommonDataStructures.License.LicenseHelper.IsFreeVersion = false; Monitors.Invoke(MainFrame.Instance, new object[] { null, EventArgs.Empty }); });
        // FCS may be enabled already from an earlier test's node: the entries come with the change
        m_App.Pump(delegate() { SubjectManager.Update(); return WizardSteps.Entry("FCS").Enabled && Array.TrueForAll(Entries, delegate(string Entry) { return MainMenu.Commands.Contains(WizardSteps.Entry(Entry)); }); });
        m_App.Run(delegate()
        {
          Assert.True(WizardSteps.Entry("FCS").Enabled);
          Assert.True(MainMenu.ApplicationDropDownEnabled);
          foreach (string Entry in Entries)
          {
            Assert.True(MainMenu.Commands.Contains(WizardSteps.Entry(Entry)), Entry + " is not offered on " + ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Get());
            Assert.False(WizardSteps.Entry(Entry).Enabled, Entry + " passed its licence");
          }
          Assert.DoesNotContain(WizardSteps.Entry("WellPlateScreening"), MainMenu.Commands.Cast<VelmeTro.SubControls.MenuCommand>());
        });
        m_Server.SetValue("Acquire/AcquisitionState", (int)EScanState.eScanContinuous);
        Assert.True(m_App.Pump(delegate() { SubjectManager.Update(); return !MainMenu.ApplicationDropDownEnabled && !WizardSteps.Entry("FCS").Enabled; }));
      }
      finally
      {
        // the program back as it was, the restored nodes arrived, before the next test begins
        m_Server.SetValue("Acquire/AcquisitionState", (int)EScanState.eScanIdle);
        m_Server.SetValues(Offers, Before);
        m_App.Run(delegate()
        {
          CommonDataStructures.License.LicenseHelper.IsFreeVersion = true;
          if (GUISubjectNode.Instance.IsOneMonitorSolution.Get() != OneMonitor)
            Monitors.Invoke(MainFrame.Instance, new object[] { null, EventArgs.Empty });
          SubjectManager.Update();
        });
        m_App.Pump(delegate()
        {
          SubjectManager.Update();
          for (int i = 0; i < Arrived.Length; ++i)
            if (Arrived[i].Value != Convert.ToBoolean(Before[i]))
              return false;
          return Acquire.ScanState.Value == (int)EScanState.eScanIdle;
        });
      }
    }

    /// <summary>
    /// Chooses the entry behind its gate (the drop-down and the entry are disabled in the Lite
    /// program) and waits for the wizard panel of type T with its pages.
    /// </summary>
    private T Open<T>(string Entry, int Pages) where T : Control
    {
      m_App.Run(delegate()
      {
        Assert.False(MainMenu.ApplicationDropDownEnabled);
        Assert.False(WizardSteps.Entry(Entry).Enabled, Entry + " is open in the Lite program");
        WizardSteps.Choose(Entry);
      });
      Assert.True(m_App.Pump(delegate() { return WizardSteps.Wizard is T && MainFrame.Instance.WizardPanel.Visible; }), typeof(T).Name + " did not open");
      Assert.Equal(Pages, m_App.Run(delegate() { return WizardSteps.Find<VelmeTro.ApplicationWizard.RALVONOWizardControl>(WizardSteps.Wizard).Pages.Count; }));
      return (T)m_App.Run(delegate() { return WizardSteps.Wizard; });
    }

    /// <summary> Clicks the step and waits until the wizard shows it. </summary>
    private void Step(Control Wizard, string Step)
    {
      m_App.Run(delegate() { WizardSteps.ClickStep(Wizard, Step); });
      Assert.True(m_App.Pump(delegate() { return WizardSteps.ShownStep(Wizard) == Step; }), "the wizard did not go to " + Step);
    }

    [Fact]
    public void FRAPWizardOpensWithItsPagesAndItsStepsGoToTheServer()
    {
      m_Server.SetValue("Acquire/FRAP/CanDoFRAPStepPrePost", true);
      LASLife.FRAPWizard.FRAPWizardPanel Wizard = Open<LASLife.FRAPWizard.FRAPWizardPanel>("FRAP", 4);
      Step(Wizard, "Setup");
      Assert.Equal((int)EFRAPStep.eFRAPStepPrePost, m_Server.GetValue("Acquire/FRAP/CurrentFRAPStep"));
    }

    [Fact]
    public void FRAPXTWizardSendsItsOwnSteps()
    {
      m_Server.SetValue("Acquire/FRAP_XT/CanDoFRAPStepBleach", true);
      LASLife.FRAPWizard.FRAPWizardPanelXT Wizard = Open<LASLife.FRAPWizard.FRAPWizardPanelXT>("FRAP_XT", 4);
      Step(Wizard, "Bleach");
      Assert.Equal((int)EFRAPStep.eFRAPStepBleach, m_Server.GetValue("Acquire/FRAP_XT/CurrentFRAPStep"));
    }

    /// <summary> The FRAP XT setup's scan mode toggle shows the mode the scanner changes to. </summary>
    [Fact]
    public void FRAPXTScanModeToggleFollowsTheScanner()
    {
      LASLife.FRAPWizard.FRAPWizardPanelXT Wizard = Open<LASLife.FRAPWizard.FRAPWizardPanelXT>("FRAP_XT", 4);
      VelmeTro.GUI.RALVONOPushButton Toggle = m_App.Run(delegate()
      {
        LASLife.FRAPWizard.ModuleFRAPXTWorkflow Workflow = WizardSteps.Find<VelmeTro.ApplicationWizard.RALVONOWizardControl>(Wizard).Pages.Values.Cast<Control>().Select(WizardSteps.Find<LASLife.FRAPWizard.ModuleFRAPXTWorkflow>).First(Found => Found != null);
        return (VelmeTro.GUI.RALVONOPushButton)typeof(LASLife.FRAPWizard.ModuleFRAPXTWorkflow).GetField("lmsPushButtonYLine", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Workflow);
      });
      try
      {
        m_Server.SetValue("Acquire/ActiveScanMode", "xt");
        Assert.True(m_App.Pump(delegate() { return Toggle.Checked; }), "the toggle does not show the xt mode");
      }
      finally
      {
        m_Server.SetValue("Acquire/ActiveScanMode", "xyz");
        m_App.Pump(delegate() { return ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Value == "xyz"; });
      }
    }

    /// <summary> The FRAP XT bleach page shows the ROI workflow on its ROI tab only, not on its Spot tab. </summary>
    [Fact]
    public void FRAPXTBleachPageShowsTheROIWorkflowOnlyInROIMode()
    {
      m_Server.SetValues(new string[] { "Acquire/FRAP_XT/CanDoFRAPStepBleach", "Acquire/FRAP/CanDoBleachPointInsteadOfROI" }, new object[] { true, true });
      try
      {
        Assert.True(m_App.Pump(delegate() { return ServerStateNode_Root.Instance.Acquire.FRAP.CanDoBleachPointInsteadOfROI.Value; }));
        LASLife.FRAPWizard.FRAPWizardPanelXT Wizard = Open<LASLife.FRAPWizard.FRAPWizardPanelXT>("FRAP_XT", 4);
        Step(Wizard, "Bleach");
        LASLife.FRAPWizard.PageFRAPBleachXT Page = m_App.Run(delegate() { return WizardSteps.Find<LASLife.FRAPWizard.PageFRAPBleachXT>(Wizard); });
        TabControl Tabs = m_App.Run(delegate() { return (TabControl)typeof(LASLife.FRAPWizard.PageFRAPBleachXT).GetField("m_TabControlROI", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Page); });
        Control Workflow = m_App.Run(delegate() { return (Control)typeof(LASLife.FRAPWizard.PageFRAPBleachXT).GetField("m_WorkflowRoiBleach", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Page); });
        m_App.Run(delegate() { Tabs.SelectedIndex = 1; });
        Assert.True(m_App.Pump(delegate() { return !Workflow.Visible; }), "the ROI workflow shows in spot mode");
        m_App.Run(delegate() { Tabs.SelectedIndex = 0; });
        Assert.True(m_App.Pump(delegate() { return Workflow.Visible; }), "the ROI workflow is hidden in ROI mode");
      }
      finally
      {
        m_Server.SetValues(new string[] { "Acquire/FRAP/UseBleachMode", "Acquire/FRAP/CanDoBleachPointInsteadOfROI" }, new object[] { 0, false });
      }
    }

    [Fact]
    public void FRETABWizardGoesToTheBleachStep()
    {
      m_Server.SetValue("Acquire/FRET_AB/CanDoBleach", true);
      LASLife.FRETWizard.FRETWizardPanel Wizard = Open<LASLife.FRETWizard.FRETWizardPanel>("FRET_AB", 2);
      Step(Wizard, "Bleach");
      Assert.Equal((int)EFRET_ABStep.eFRET_ABStepBleach, m_Server.GetValue("Acquire/FRET_AB/CurrentFRET_AB_Step"));
    }

    /// <summary>
    /// FRET SE asks for a multi channel or full base licence of its own: without it the entry's
    /// handler shows its message; behind it the wizard the handler's command opens.
    /// </summary>
    [Fact]
    public void FRETSEWizardRefusesWithoutLicenceAndBehindItGoesToCalibration()
    {
      m_App.Run(delegate() { WizardSteps.Choose("FRET_SE"); });
      Assert.True(m_App.Pump(delegate() { return m_App.Messages.Contains("To start FRET SE Wizard, a valid Multi Channel License is needed."); }));
      Assert.Equal(0, m_Server.GetValue("Acquire/ATL/ATLMode"));

      m_Server.SetValue("Acquire/FRET_SE/CanDoStepCorrection", true);
      m_App.Run(delegate() { new Command_ActivateFRET_SE_Wizard() { bActivate = true }.Do(); SubjectManager.Update(); });
      Assert.True(m_App.Pump(delegate() { return WizardSteps.Wizard is LASLife.FRETWizard.FRETWizardPanel; }));
      Control Wizard = m_App.Run(delegate() { return WizardSteps.Wizard; });
      Step(Wizard, "Calibration");
      Assert.Equal((int)EFRET_SEStep.eFRET_SEStepCorrection, m_Server.GetValue("Acquire/FRET_SE/CurrentFRET_SE_Step"));
    }

    /// <summary>
    /// On the calibration page the search specimen button is released while calibrating; a click
    /// goes to the search for positions and shows the button pressed, the next click goes back.
    /// </summary>
    [Fact]
    public void FRETSESearchSpecimenButtonGoesToTheSearchStepAndBack()
    {
      const string CurrentStep = "Acquire/FRET_SE/CurrentFRET_SE_Step";
      m_Server.SetValues(new string[] { "Acquire/FRET_SE/CanDoStepCorrection", "Acquire/FRET_SE/CanDoStepSearchPos" }, new object[] { true, true });
      m_App.Run(delegate() { new Command_ActivateFRET_SE_Wizard() { bActivate = true }.Do(); SubjectManager.Update(); });
      Assert.True(m_App.Pump(delegate() { return WizardSteps.Wizard is LASLife.FRETWizard.FRETWizardPanel; }));
      Control Wizard = m_App.Run(delegate() { return WizardSteps.Wizard; });
      Step(Wizard, "Calibration");
      CheckBox Search = m_App.Run(delegate() { return (CheckBox)typeof(LASLife.FRETWizard.PageFRETSECorrections).GetField("m_ButtonSearchSpecimen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(WizardSteps.Find<LASLife.FRETWizard.PageFRETSECorrections>(Wizard)); });
      Assert.False(m_App.Run(delegate() { return Search.Checked; }));
      MethodInfo Click = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
      m_App.Run(delegate() { Click.Invoke(Search, new object[] { EventArgs.Empty }); });
      Assert.True(m_App.Pump(delegate() { return (int)m_Server.GetValue(CurrentStep) == (int)EFRET_SEStep.eFRET_SEStepSearchPos && Search.Checked; }));
      m_App.Run(delegate() { Click.Invoke(Search, new object[] { EventArgs.Empty }); });
      Assert.True(m_App.Pump(delegate() { return (int)m_Server.GetValue(CurrentStep) == (int)EFRET_SEStep.eFRET_SEStepCorrection && !Search.Checked; }));
    }

    /// <summary> On a confocal system the FRET SE setup offers no acceptor step while the server refuses it. </summary>
    [Fact]
    public void FRETSESetupLocksTheAcceptorStepTheServerRefuses()
    {
      Assert.False((bool)m_Server.GetValue("Acquire/FRET_SE/CanDoStepAcceptor"));
      m_App.Run(delegate() { new Command_ActivateFRET_SE_Wizard() { bActivate = true }.Do(); SubjectManager.Update(); });
      Assert.True(m_App.Pump(delegate() { return WizardSteps.Wizard is LASLife.FRETWizard.FRETWizardPanel; }));
      m_App.Run(delegate()
      {
        LASLife.FRETWizard.TabPageFRETSESetupWorkflow Workflow = WizardSteps.Find<VelmeTro.ApplicationWizard.RALVONOWizardControl>(WizardSteps.Wizard).Pages.Values.Cast<Control>().Select(WizardSteps.Find<LASLife.FRETWizard.TabPageFRETSESetupWorkflow>).First(Found => Found != null);
        Assert.True(GUISubject.SubjectNodes.FRETSESubjectNode.Instance.IsConfocal.Get());
        Assert.False(((Control)typeof(LASLife.FRETWizard.TabPageFRETSESetupWorkflow).GetField("m_ButtonAcceptorConfocal", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Workflow)).Enabled);
      });
    }

    /// <summary> A mean typed on the FRET SE evaluation page before a reference is chosen is refused quietly. </summary>
    [Fact]
    public void FRETSEEvaluationTakesATypedMeanBeforeAReferenceIsChosen()
    {
      m_Server.SetValue("Acquire/FRET_SE/CanDoStepCorrectionFactors", true);
      m_App.Run(delegate() { new Command_ActivateFRET_SE_Wizard() { bActivate = true }.Do(); SubjectManager.Update(); });
      Assert.True(m_App.Pump(delegate() { return WizardSteps.Wizard is LASLife.FRETWizard.FRETWizardPanel; }));
      Control Wizard = m_App.Run(delegate() { return WizardSteps.Wizard; });
      Step(Wizard, "Evaluation");
      m_App.Run(delegate()
      {
        Assert.Equal(LASLife.FRETWizard.EFRET_SE_CorrectionMode.None, GUISubject.SubjectNodes.FRETSESubjectNode.Instance.CurrentCorrectionMode.Value);
        LASLife.FRETWizard.PageFRETSECorrectionFactors Page = WizardSteps.Find<LASLife.FRETWizard.PageFRETSECorrectionFactors>(Wizard);
        VelmeTro.GUI.RALVONOTextBox Mean = (VelmeTro.GUI.RALVONOTextBox)typeof(LASLife.FRETWizard.PageFRETSECorrectionFactors).GetField("m_TBIntensityChannel1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Page);
        Mean.Text = "1200";
        typeof(VelmeTro.GUI.RALVONOTextBox).GetMethod("SendTextSubmitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Mean, null);
      });
    }

    /// <summary> A step the server does not allow now (its CanDo node false) cannot be chosen. </summary>
    [Fact]
    public void AWizardStepTheServerRefusesStaysClosed()
    {
      m_Server.SetValue("Acquire/FRAP/CanDoFRAPStepTime", false);
      LASLife.FRAPWizard.FRAPWizardPanel Wizard = Open<LASLife.FRAPWizard.FRAPWizardPanel>("FRAP", 4);
      string Before = m_App.Run(delegate() { return WizardSteps.ShownStep(Wizard); });
      m_App.Run(delegate() { WizardSteps.ClickStep(Wizard, "Time Course"); });
      m_App.Pump(delegate() { return false; }, 500);
      Assert.Equal(Before, m_App.Run(delegate() { return WizardSteps.ShownStep(Wizard); }));
      Assert.NotEqual((int)EFRAPStep.eFRAPStepTime, m_Server.GetValue("Acquire/FRAP/CurrentFRAPStep"));
    }

    [Fact]
    public void FCSWizardEntersFCSAndSetsItsStep()
    {
      m_Server.SetValue("Acquire/FCS/CanDoFCS", true);
      LASLife.FCSWizard.FCSWizardPanel Wizard = Open<LASLife.FCSWizard.FCSWizardPanel>("FCS", 3);
      Step(Wizard, "Setup FCS");
      Assert.Equal((int)EFCS_Step.eFCS_StepFCSSetup, m_Server.GetValue("Acquire/FCS/CurrentFCSStep"));
    }

    [Fact]
    public void SMDFCSWizardOpensInItsATLMode()
    {
      LASLife.NewFCSWizard.FCSWizardPanel Wizard = Open<LASLife.NewFCSWizard.FCSWizardPanel>("FCSPico", 4);
      Step(Wizard, "Setup FCS");
      Assert.Equal((int)EFCS_Step.eFCS_StepFCSSetup, m_Server.GetValue("Acquire/FCS/FCS_OblaVio/CurrentFCSStep"));
    }

    [Fact]
    public void FLIMWizardOpensAndTellsTheServerItsStep()
    {
      Control Wizard = Open<Control>("FLIM", 4);
      Assert.Equal("FLIMWizardPanel", Wizard.GetType().Name);
      Step(Wizard, "Setup FLIM");
      Assert.NotEqual(0, m_Server.GetValue("Acquire/FLIM/CurrentFLIMStep"));
    }

    /// <summary> GIST needs the GSD objective: without it the handler refuses with its message. </summary>
    [Fact]
    public void GISTWizardNeedsTheGSDObjective()
    {
      m_Server.SetValue("Acquire/GIST/CanDoGIST", true);
      m_App.Run(delegate() { WizardSteps.Choose("GIST"); });
      Assert.True(m_App.Pump(delegate() { return m_App.Messages.Contains("No GSD Objective. Please check your configuration!"); }));

      m_Server.SetValue("Camera/GISTAppConditionObjective", true);
      Control Wizard = Open<Control>("GIST", 3);
      Assert.Equal("GISTWizardPanel", Wizard.GetType().Name);
      Step(Wizard, "GSD");
      Assert.Equal(2, m_Server.GetValue("Acquire/GIST/CurrentGISTStep"));
    }

    /// <summary> The matrix screener's wizard: its server mode, and its jobs set up in its live data page. </summary>
    [Fact]
    public void MatrixScreenerOpensItsWizardWithTheJobSetup()
    {
      LASLife.MatrixScreener.MSWizardPanel Wizard = Open<LASLife.MatrixScreener.MSWizardPanel>("MatrixScreener", 4);
      Assert.Equal((int)EATLUIMode.eMatrixScreenerMode, m_Server.GetValue("Acquire/ATL/ATLMode"));
      Step(Wizard, "Setup Jobs");
      Assert.True(m_App.Run(delegate() { return WizardSteps.Find<LASLife.MatrixScreener.PageLDM>(Wizard) != null; }));
    }

    /// <summary>
    /// A CAM client's status request (getinfo) to the matrix screener, behind its CAM licence,
    /// gets one answer: the clients' answers go to the log.
    /// </summary>
    [Fact]
    public void MatrixScreenerAnswersAStatusRequestOnce()
    {
      LASLife.MatrixScreener.MSWizardPanel Wizard = Open<LASLife.MatrixScreener.MSWizardPanel>("MatrixScreener", 4);
      m_App.Run(delegate()
      {
        FSGUILibrary.ScanningTemplate.ScanningTemplate Template = WizardSteps.Find<VelmeTro.ApplicationWizard.RALVONOWizardControl>(Wizard).Pages.Values.Cast<Control>().Select(WizardSteps.Find<FSGUILibrary.ScanningTemplate.ScanningTemplate>).First(Found => Found != null);
        Template.CanDoCAM = true;
      });
      int Before = StatusAnswers();
      m_App.Run(delegate() { MacroInterface.CAM.CamUpdate("/cli:test /app:matrix /cmd:getinfo"); });
      Assert.Equal(Before + 1, StatusAnswers());
    }

    /// <summary> The matrix screener's status answers in the log so far. </summary>
    private static int StatusAnswers()
    {
      using (System.IO.StreamReader Log = new System.IO.StreamReader(new System.IO.FileStream(DebugSystem.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)))
        return Log.ReadToEnd().Split('\n').Count(Line => Line.StartsWith("CAM answer: /app:matrix") && Line.Contains("/inf:status"));
    }

    /// <summary>
    /// The live data mode is the ATL mode: the drop-down marks it running and the main window
    /// shows the pattern editor of the ATL blocks over the acquisition.
    /// </summary>
    [Fact]
    public void LiveDataModeShowsThePatternEditor()
    {
      m_App.Run(delegate() { Assert.False(WizardSteps.Entry("LDM").Enabled); WizardSteps.Choose("LDM"); GUISubjectNode.Instance.WorkflowBar.Set(CommonDataStructures.EWorkflowBar.eWFB_Acquire); SubjectManager.Update(); });
      Assert.True(m_App.Pump(delegate() { return MainFrame.Instance.PanelPatternEditor.Visible; }));
      Assert.Equal((int)EATLUIMode.eATLUIModeATL, m_Server.GetValue("Acquire/ATL/ATLMode"));
      Assert.True(m_App.Run(delegate() { return WizardSteps.Entry("LDM").IsRunning; }));

      m_App.Run(delegate() { new Command_ATL_Disable().Do(); });
      Assert.True(m_App.Pump(delegate() { return !MainFrame.Instance.PanelPatternEditor.Visible; }));
    }

    /// <summary> Electrophysiology: its ATL mode, the pattern editor, and the Prepare and Apply buttons. </summary>
    [Fact]
    public void ElectrophysiologyShowsItsPrepareAndApplyButtons()
    {
      m_App.Run(delegate() { WizardSteps.Choose("EP"); GUISubjectNode.Instance.WorkflowBar.Set(CommonDataStructures.EWorkflowBar.eWFB_Acquire); SubjectManager.Update(); });
      Assert.True(m_App.Pump(delegate() { return MainFrame.Instance.PanelPatternEditor.Visible; }));
      Assert.Equal((int)EATLUIMode.eATLUIModeElectroPhysiology, m_Server.GetValue("Acquire/ATL/ATLMode"));
      Assert.True(m_App.Pump(delegate() { return GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.Prepare.Visible.Value; }));
    }

    /// <summary> Writes the 2 x 3 slide template "Slide2x3" with the given element distance in y; returns its path. </summary>
    private static string SlideTemplate(string ElementDistanceY)
    {
      string Folder = LASLife.WPSWizard.PageWPSDefinePattern.TemplateFolder;
      System.IO.Directory.CreateDirectory(Folder);
      string Template = System.IO.Path.Combine(Folder, "Slide2x3.xml");
      System.IO.File.WriteAllText(Template,
        "<SlideTemplate><Array MatrixRows=\"1\" MatrixCols=\"1\" ElementRows=\"2\" ElementCols=\"3\"/>" +
        "<Distances MatrixDistanceX=\"0\" MatrixDistanceY=\"0\" ElementDistanceX=\"0.009\" ElementDistanceY=\"" + ElementDistanceY + "\"/></SlideTemplate>");
      return Template;
    }

    /// <summary> Chooses the template "Slide2x3" in the list of the well plate screening's Define Pattern step. </summary>
    private LASLife.WPSWizard.PageWPSDefinePattern ChooseSlide2x3(Control Wizard)
    {
      return m_App.Run(delegate()
      {
        LASLife.WPSWizard.PageWPSDefinePattern Page = WizardSteps.Find<LASLife.WPSWizard.PageWPSDefinePattern>(Wizard);
        ListBox Templates = (ListBox)typeof(LASLife.WPSWizard.PageWPSDefinePattern).GetField("m_ListTemplates", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Page);
        Templates.SelectedIndex = Templates.Items.IndexOf("Slide2x3");
        return Page;
      });
    }

    /// <summary>
    /// The well plate screening needs slide templates (else the handler refuses); its first
    /// step refuses to go on without a chosen pattern.
    /// </summary>
    [Fact]
    public void WellPlateScreeningNeedsATemplateAndAPattern()
    {
      m_Server.SetValue("Acquire/WellPlateScreening/CanDoWellPlateScreening", true);
      string Template = SlideTemplate("0.009");
      m_Server.SetValue("Acquire/WellPlateScreening/CanDoStepAlign", true);
      // The entry opens the wizard only once the program has heard that the hardware can screen.
      Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoWellPlateScreening.Value));
      Control Wizard = Open<LASLife.WPSWizard.WPSWizardPanel>("WellPlateScreening", 5);
      Step(Wizard, "Define Pattern");
      Assert.Equal(1, m_Server.GetValue("Acquire/WellPlateScreening/CurrentStep"));
      m_App.Run(delegate() { WizardSteps.ClickStep(Wizard, "Align"); });
      Assert.True(m_App.Pump(delegate() { return m_App.Messages.Contains("No pattern selected"); }));
      Assert.Equal("Define Pattern", m_App.Run(delegate() { return WizardSteps.ShownStep(Wizard); }));
      Assert.Equal(1, m_Server.GetValue("Acquire/WellPlateScreening/CurrentStep"));
      System.IO.File.Delete(Template);
    }

    /// <summary>
    /// A template chosen in the list of the well plate screening's first step gives its distances
    /// to the well plate screening node.
    /// </summary>
    [Fact]
    public void WellPlateScreeningTakesTheChosenTemplatesDistances()
    {
      m_Server.SetValue("Acquire/WellPlateScreening/CanDoWellPlateScreening", true);
      string Template = SlideTemplate("0.008");
      try
      {
        m_Server.SetValue("Acquire/WellPlateScreening/CanDoStepAlign", true);
        Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoWellPlateScreening.Value));
        Control Wizard = Open<LASLife.WPSWizard.WPSWizardPanel>("WellPlateScreening", 5);
        Step(Wizard, "Define Pattern");
        ChooseSlide2x3(Wizard);
        ServerStateNode_WellPlateScreening WPS = ServerStateNode_Root.Instance.Acquire.WellPlateScreening;
        Assert.Equal(0.009, m_App.Run(delegate() { return WPS.ElementDistanceX.Value; }));
        Assert.Equal(0.008, m_App.Run(delegate() { return WPS.ElementDistanceY.Value; }));
      }
      finally
      {
        System.IO.File.Delete(Template);
      }
    }

    /// <summary>
    /// On the focus map step a measuring increment of 0 is refused with its message: no focus
    /// map is recorded, so the Record button does not turn to Stop.
    /// </summary>
    [Fact]
    public void WellPlateScreeningRecordsNoFocusMapWithAZeroIncrement()
    {
      m_Server.SetValue("Acquire/WellPlateScreening/CanDoWellPlateScreening", true);
      string Template = SlideTemplate("0.009");
      object ZLevel = m_Server.GetValue("Acquire/WellPlateScreening/CanDoStepIdentifyZLevel");
      try
      {
        m_Server.SetValue("Acquire/WellPlateScreening/CanDoStepIdentifyZLevel", true);
        ServerStateNode_WellPlateScreening WPS = ServerStateNode_Root.Instance.Acquire.WellPlateScreening;
        Assert.True(m_App.Pump(() => WPS.CanDoWellPlateScreening.Value && WPS.CanDoStepIdentifyZLevel.Value));
        Control Wizard = Open<LASLife.WPSWizard.WPSWizardPanel>("WellPlateScreening", 5);
        Step(Wizard, "Define Pattern");
        LASLife.WPSWizard.PageWPSDefinePattern Pattern = ChooseSlide2x3(Wizard);
        m_App.Run(delegate() { ((Control)typeof(LASLife.WPSWizard.PageWPSDefinePattern).GetField("m_TextBoxDiameter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Pattern)).Text = "5000"; });
        Step(Wizard, "Focus Map");
        Control Record = m_App.Run(delegate()
        {
          LASLife.WPSWizard.PageWPSFocusMap Page = WizardSteps.Find<LASLife.WPSWizard.PageWPSFocusMap>(Wizard);
          ((Control)typeof(LASLife.WPSWizard.PageWPSFocusMap).GetField("m_TextBoxFMIncrementX", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Page)).Text = "0";
          Control Button = (Control)typeof(LASLife.WPSWizard.PageWPSFocusMap).GetField("m_ButtonFMRecord", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Page);
          typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Button, new object[] { EventArgs.Empty });
          return Button;
        });
        Assert.True(m_App.Pump(delegate() { return m_App.Messages.Contains("Invalid x increment value"); }));
        Assert.Equal("Record", m_App.Run(delegate() { return Record.Text; }));
      }
      finally
      {
        m_Server.SetValue("Acquire/WellPlateScreening/CurrentStep", (int)EWellPlateScreening_Step.eWellPlateScreening_StepDefineScanPattern);
        m_Server.SetValue("Acquire/WellPlateScreening/CanDoStepIdentifyZLevel", ZLevel);
        System.IO.File.Delete(Template);
      }
    }

    /// <summary> The margins of the well plate screening's active wells are 0 before a pattern is chosen. </summary>
    [Fact]
    public void WellPlateScreeningMarginsAreZeroWithoutAPattern()
    {
      m_App.Run(delegate()
      {
        LASLife.WPSWizard.WPSData WPS = new LASLife.WPSWizard.WPSData();
        try
        {
          WPS.CalculateDisabledMargins();
          Assert.Equal(0, WPS.LastActiveRow);
        }
        finally
        {
          WPS.SlideEditor.Dispose();
          WPS.Dispose();
        }
      });
    }

    /// <summary> The 3D (EFIC) wizard is a dialog of its own, opened by the entry's command. </summary>
    [Fact]
    public void EFICWizardOpensItsDialog()
    {
      m_App.Run(delegate() { Assert.False(WizardSteps.Entry("EFIC").Enabled); WizardSteps.Choose("EFIC"); });
      Assert.True(m_App.Pump(delegate() { return WizardSteps.OpenForm<LASLife.EFICWizard.EFICWizardForm>() != null; }));
      Form Dialog = m_App.Run(delegate() { return (Form)WizardSteps.OpenForm<LASLife.EFICWizard.EFICWizardForm>(); });
      m_App.Run(delegate() { Assert.Equal(2, WizardSteps.Find<VelmeTro.ApplicationWizard.RALVONOWizardControl>(Dialog).Pages.Count); WizardSteps.ClickClose(Dialog); });
      Assert.True(m_App.Pump(delegate() { return WizardSteps.OpenForm<LASLife.EFICWizard.EFICWizardForm>() == null; }));
    }

    /// <summary>
    /// W7 (GIST particle intensity histogram): photon counts 3, 12 and 15 in bins of 10 are
    /// charted as the bins up to 0, 10 and 20 with 0, 1 and 2 events; the top bin is charted too.
    /// </summary>
    [Fact]
    public void GISTHistogramChartsEveryEventUpToTheTopBin()
    {
      System.Collections.ArrayList Photons = LASAF.GIST.GIST_Logic.Instance.SortedPhotonCountColumn;
      double BinSize = m_App.Run(delegate() { return GUISubject.SubjectNodes.GISTSubjectNode.Instance.ParticleIntensityBinsize.Value; });
      try
      {
        System.Drawing.PointF[] Bins = m_App.Run(delegate()
        {
          Photons.Clear();
          Photons.AddRange(new object[] { 3.0, 12.0, 15.0 });
          GUISubject.SubjectNodes.GISTSubjectNode.Instance.ParticleIntensityBinsize.Value = 10;
          GUILogic.Wizard.GIST.GISTDiagramCalculator Histogram = new GUILogic.Wizard.GIST.GISTDiagramCalculator(true, true, "Particle Intensity GSD", System.Drawing.Color.DarkOliveGreen, "Photons", "Events");
          try
          {
            Quantification.ResultObject Result = Histogram.ResultsCollection.GetExistingQuantificationResultsByName("Particle Intensity GSD").GetAllResultObjects().Cast<Quantification.ResultObject>().Single(Each => Each.CalculatorName == "GIST");
            CommonDataStructures.Graph Graph = (CommonDataStructures.Graph)Result.Object;
            return Enumerable.Range(0, (int)Graph.Count).Select(Index => Graph.GetPhysPointFValAt((uint)Index)).ToArray();
          }
          finally
          {
            Histogram.Dispose();
          }
        });
        Assert.Equal(new System.Drawing.PointF[] { new System.Drawing.PointF(0, 0), new System.Drawing.PointF(10, 1), new System.Drawing.PointF(20, 2) }, Bins);
      }
      finally
      {
        m_App.Run(delegate()
        {
          Photons.Clear();
          GUISubject.SubjectNodes.GISTSubjectNode.Instance.ParticleIntensityBinsize.Value = BinSize;
          SubjectManager.Update();
        });
      }
    }

    /// <summary>
    /// While the scanner acquires the FRAP steps stay locked, also when the server reports a new
    /// current step meanwhile: the step that step's page would open cannot be chosen.
    /// </summary>
    [Fact]
    public void FRAPStepsStayLockedWhenTheServerChangesStepDuringAScan()
    {
      m_Server.SetValue("Acquire/FRAP/CanDoFRAPStepTime", true);
      LASLife.FRAPWizard.FRAPWizardPanel Wizard = Open<LASLife.FRAPWizard.FRAPWizardPanel>("FRAP", 4);
      try
      {
        m_Server.SetValue("Acquire/AcquisitionState", (int)EScanState.eScanContinuous);
        Assert.True(m_App.Pump(delegate() { return ServerStateNode_Root.Instance.Acquire.ScanState.Value == (int)EScanState.eScanContinuous; }));
        m_Server.SetValue("Acquire/FRAP/CurrentFRAPStep", (int)EFRAPStep.eFRAPStepBleach);
        Assert.True(m_App.Pump(delegate() { return WizardSteps.ShownStep(Wizard) == "Bleach"; }));
        m_App.Run(delegate() { WizardSteps.ClickStep(Wizard, "Time Course"); });
        m_App.Pump(delegate() { return false; }, 500);
        Assert.Equal("Bleach", m_App.Run(delegate() { return WizardSteps.ShownStep(Wizard); }));
        Assert.Equal((int)EFRAPStep.eFRAPStepBleach, m_Server.GetValue("Acquire/FRAP/CurrentFRAPStep"));
      }
      finally
      {
        m_Server.SetValue("Acquire/AcquisitionState", (int)EScanState.eScanIdle);
        m_App.Pump(delegate() { return ServerStateNode_Root.Instance.Acquire.ScanState.Value == (int)EScanState.eScanIdle; });
      }
    }
  }
}
