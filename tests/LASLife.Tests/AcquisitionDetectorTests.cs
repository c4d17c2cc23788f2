using System;
using System.Windows.Forms;
using HWServerConnection;
using LASLife.Modules;
using VelmeTro.GUI;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// A2 and A8 over the hardware-server stand-in's Machine, as the panels offer them on screen.
  /// </summary>
  public partial class AcquisitionTests
  {
    /// <summary>
    /// A8 focus stabilizer: the autofocus panel offers to store an offset only while the server
    /// reports the stabilizer on with its servo active for the objective in the light path (the
    /// Machine's takes it), and withdraws the offer when it is switched off.
    /// </summary>
    [Fact]
    public void FocusStabilizerOffersToStoreOnlyWhileItsServoIsActive()
    {
      ModuleAutoFocus Focus = m_App.Run(() => new ModuleAutoFocus());
      CheckBox Active = m_App.Run(() => Field<CheckBox>(Focus, "m_chboxFSActivate"));
      Control Store = m_App.Run(() => Field<Control>(Focus, "m_btnFSStoreAFCPos"));
      try
      {
        m_App.Run(delegate()
        {
          LMSComboBox Subsystems = Field<LMSComboBox>(Focus, "m_cbAutoFocusSubsystem");
          Subsystems.SelectedIndex = Subsystems.Items.IndexOf("Adaptive Focus Control");
          Active.Checked = true;
          Call(Focus, "m_chboxFSEnable_Click", Active, EventArgs.Empty);
        });
        Answered(() => ServerStateNode_Root.Instance.Microscope.AFC.IsMirrorActive.Value);
        Assert.True(m_App.Pump(() => Store.Enabled));

        m_App.Run(delegate()
        {
          Active.Checked = false;
          Call(Focus, "m_chboxFSEnable_Click", Active, EventArgs.Empty);
        });
        Answered(() => !ServerStateNode_Root.Instance.Microscope.AFC.IsMirrorActive.Value);
        Assert.True(m_App.Pump(() => !Store.Enabled));
      }
      finally
      {
        m_App.Run(() => Focus.Dispose());
        m_Tree.SetValues(new string[] { "Acquire/AutoFocusInfo/Subsystem", "Microscope/AFC/IsMirrorActive", "Microscope/AFC/StatusLED1" }, new object[] { 0, false, 0 });
      }
    }
  }
}
