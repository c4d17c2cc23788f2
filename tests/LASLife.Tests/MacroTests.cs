using System;
using System.Reflection;
using System.Windows.Forms;
using BRABETIX;
using GUISubject;
using HWServerConnection;
using MacroInterface;
using SoftwarePatterns;
using TaldeVel;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// M1: the macro interface the program sets up for remote (macro) clients. It needs no
  /// licence: the main window makes its macro server, the FCS wizard hands its hooks to it while
  /// it is open, the scanner runs an update for a client of another application domain, and the
  /// routed main application answers for the data container's elements.
  /// </summary>
  [Collection("Application")]
  public class MacroTests
  {
    private LASLifeApp m_App;

    public MacroTests(LASLifeApp App)
    {
      m_App = App;
    }

    private static object Field(object Owner, string Name)
    {
      return Owner.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
    }

    [Fact]
    public void TheMainWindowMakesItsMacroServer()
    {
      Assert.IsType<MacroServer>(m_App.Run(delegate() { return Field(MainFrame.Instance, "macroServer"); }));
    }

    /// <summary>
    /// While the SMD FCS wizard is open a client changes its step and starts a measurement
    /// through the macro server; without a measurement spot the page refuses with its message.
    /// Closed, the wizard takes its hooks back.
    /// </summary>
    [Fact]
    public void TheFCSWizardLendsItsStepAndRunToTheMacroServer()
    {
      HWServer.ServerNodeTree Server = m_App.StartServer();
      // the server's FCS wizard stands at its imaging setup
      Server.SetValue("Acquire/FCS/FCS_OblaVio/CurrentFCSStep", (int)EFCS_Step.eFCS_StepImagingSetup);
      m_App.Run(delegate() { new Command_ActivateFCSWizard() { bActivate = true }.Do(); SubjectManager.Update(); });
      Assert.True(m_App.Pump(delegate() { return MacroServer.ChangeFCSWizardStep != null && MacroServer.RunFCS != null; }));

      // the wizard gives the command of the step, which the macro server runs
      m_App.Run(delegate() { Assert.IsType<Command_ATL_FCS_ActivateDefinitionStep>(MacroServer.ChangeFCSWizardStep(EFCS_Step.eFCS_StepFCSSetup)).Do(); });
      Assert.True(m_App.Pump(delegate() { SubjectManager.Update(); return (int)Server.GetValue("Acquire/FCS/FCS_OblaVio/CurrentFCSStep") == (int)EFCS_Step.eFCS_StepFCSSetup; }));

      m_App.Run(delegate() { MacroServer.RunFCS(true); });
      Assert.True(m_App.Pump(delegate() { return m_App.Messages.Contains("There is no Measurement spot defined!"); }));

      m_App.Run(delegate() { new Command_ATL_Disable().Do(); SubjectManager.Update(); });
      Assert.True(m_App.Pump(delegate() { return MacroServer.ChangeFCSWizardStep == null && MacroServer.RunFCS == null; }));
    }

    /// <summary> Runs in the client's application domain: the scanner it was given scans once. </summary>
    private static void ClientScans()
    {
      ((MacroInterface.Scanner)AppDomain.CurrentDomain.GetData("Scanner")).SingleScan();
    }

    /// <summary>
    /// A client of another application domain gets the scanner as a proxy: its scan runs the
    /// update in the program, which then lays out the workflow chosen before.
    /// </summary>
    [Fact]
    public void TheScannerUpdatesTheProgramForAClientOfAnotherDomain()
    {
      AppDomain Client = AppDomain.CreateDomain("MacroClient", null, AppDomain.CurrentDomain.SetupInformation);
      try
      {
        m_App.Run(delegate()
        {
          GUISubjectNode.Instance.WorkflowBar.Set(CommonDataStructures.EWorkflowBar.eWFB_Quantify);
          Client.SetData("Scanner", new MacroInterface.Scanner());
          Client.DoCallBack(ClientScans);
          Assert.True(LASLife.GUI.GUIManager.Instance().IsVisible("TabControlQuantifyMain"));
        });
      }
      finally
      {
        AppDomain.Unload(Client);
        m_App.Run(delegate() { GUISubjectNode.Instance.WorkflowBar.Set(CommonDataStructures.EWorkflowBar.eWFB_Acquire); SubjectManager.Update(); });
      }
    }

    /// <summary> The routed main application describes an element of the data container. </summary>
    [Fact]
    public void TheRoutedMainApplicationDescribesAnElement()
    {
      LMSRoutedInterfacesWrapper.IMainApp Routed = m_App.Run(delegate() { return (LMSRoutedInterfacesWrapper.IMainApp)Field(MainFrame.Instance, "m_ImplMainApp"); });
      string Info = m_App.Run(delegate()
      {
        DMExperiment Experiment = DMExperiment.CreateNewExperiment("Routed");
        DMCollection Collection = DMCollection.CreateNewCollection("Two", DMObject.EDMObjectChildTypeTest.KindOf);
        Experiment.AddChild(Collection);
        Collection.AddChild(DMCollection.CreateNewCollection("A", DMObject.EDMObjectChildTypeTest.KindOf));
        Collection.AddChild(DMCollection.CreateNewCollection("B", DMObject.EDMObjectChildTypeTest.KindOf));
        SubjectManager.Update();
        return Routed.GetNodeInfo(Collection.ElementID);
      });
      Assert.StartsWith("Two 2 items", Info);
      Assert.Equal("", m_App.Run(delegate() { return Routed.GetNodeInfo(-5); }));
    }
  }
}
