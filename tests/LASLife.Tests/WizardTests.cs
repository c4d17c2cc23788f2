using System;
using System.Windows.Forms;
using BRABETIX;
using HWServerConnection;
using SoftwarePatterns;
using Xunit;

namespace LASLife.Tests
{
  [Collection("Application")]
  public class WizardTests
  {
    private LASLifeApp m_App;
    private HWServer.ServerNodeTree m_Server;

    public WizardTests(LASLifeApp App)
    {
      m_App = App;
      m_Server = WizardSteps.StartServer(App);
    }

    [Fact]
    public void FRAPWizardOpensWithItsPagesAndItsStepsGoToTheServer()
    {
      m_Server.SetValue("Acquire/FRAP/CanDoFRAPStepPrePost", true);
      m_App.Run(delegate() { Assert.False(WizardSteps.Entry("FRAP").Enabled); WizardSteps.Choose("FRAP"); });
      Assert.True(m_App.Pump(delegate() { return WizardSteps.Wizard is LASLife.FRAPWizard.FRAPWizardPanel && MainFrame.Instance.WizardPanel.Visible; }));
      m_App.Run(delegate() { WizardSteps.ClickStep(WizardSteps.Wizard, "Setup"); });
      Assert.True(m_App.Pump(delegate() { return WizardSteps.ShownStep(WizardSteps.Wizard) == "Setup"; }));
      Assert.Equal((int)EFRAPStep.eFRAPStepPrePost, m_Server.GetValue("Acquire/FRAP/CurrentFRAPStep"));
    }
  }
}
