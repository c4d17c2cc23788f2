using System;
using System.Windows.Forms;
using BRABETIX;
using HWServerConnection;
using LASLife.Modules;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using Xunit;

namespace LASLife.Tests
{
  public partial class AcquisitionTests
  {
    /// <summary>
    /// A7: Plus on the sequential panel (between frames) has the server add a second setting to
    /// its current block and make it current; the panel shows it as a second, checked scan
    /// button. Minus removes it again, and with one setting left Minus is off.
    /// </summary>
    [Fact]
    public void SequentialPanelAddsASettingInTheServerAndRemovesItAgain()
    {
      ModuleSequentialScan Sequential = m_App.Run(() => Field<ModuleSequentialScan>(AcquisitionPage, "m_ModuleSequentialScan"));
      LMSToolBar Settings = m_App.Run(() => Field<LMSToolBar>(Sequential, "m_ToolBarSettings"));
      m_App.Run(() => Field<RadioButton>(Sequential, "m_RButtonFrames").Checked = true);
      Answered(() => ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Value == (int)ESequentialMode.eSequentialFrame);

      PressSequenceButton(Settings, "Plus");
      Answered(() => ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count == 2 && Settings.Buttons.Count == 4 && Settings.Buttons[2].CheckState);
      Assert.Equal(2, SettingsInTheServer());
      Assert.Equal(m_Tree.GetValue("Acquire/ATL/CurrentSetting/SettingID"), m_App.Run(() => ((ServerStateNode_ATL_SettingInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock[1]).SettingID.Value));

      PressSequenceButton(Settings, "Minus");
      Answered(() => ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count == 1 && Settings.Buttons.Count == 3);
      Assert.Equal(1, SettingsInTheServer());
      Assert.False(m_App.Run(() => Settings.Buttons[0].Enabled));
    }

    /// <summary>
    /// Between lines the server takes no more settings than its line-by-line limit (one here):
    /// Plus gives the panel's own message, and the server keeps its one setting.
    /// </summary>
    [Fact]
    public void SequentialPanelRefusesMoreSettingsBetweenLinesThanTheServerTakes()
    {
      ModuleSequentialScan Sequential = m_App.Run(() => Field<ModuleSequentialScan>(AcquisitionPage, "m_ModuleSequentialScan"));
      LMSToolBar Settings = m_App.Run(() => Field<LMSToolBar>(Sequential, "m_ToolBarSettings"));
      m_App.Run(() => Field<RadioButton>(Sequential, "m_RButtonLines").Checked = true);
      Answered(() => ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Value == (int)ESequentialMode.eSequentialLine);
      m_App.Messages.Clear();

      PressSequenceButton(Settings, "Plus");
      Assert.True(m_App.Pump(() => m_App.Messages.Count > 0));
      Assert.Contains("Sequential between line is only possible with max. 1 sequences!", m_App.Messages);
      Assert.Equal(1, SettingsInTheServer());
    }

    /// <summary> Clicks the sequence tool bar's button of the tag Tag as a user does. </summary>
    private void PressSequenceButton(LMSToolBar Settings, string Tag)
    {
      m_App.Run(delegate()
      {
        foreach (ToolBarBtn Button in Settings.Buttons)
        {
          if (Button.Tag.ToString() == Tag)
          {
            Field<Delegate>(Settings, "ButtonClick").DynamicInvoke(Settings, new LMSToolBar.ToolBarBtnClickEventArgs(Button));
            break;
          }
        }
      });
    }

    /// <summary> The settings (SettingInfo nodes) of the server's current block. </summary>
    private int SettingsInTheServer()
    {
      int TypeID, ParentID;
      string Name;
      EServerNodeUIAccess Access;
      Array Children;
      m_Tree.GetNode(m_Tree.NodeID("Acquire/ATL/CurrentBlock"), out TypeID, out Name, out Access, out ParentID, out Children);
      int Count = 0;
      foreach (int ID in Children)
      {
        m_Tree.GetNode(ID, out TypeID, out Name, out Access, out ParentID, out Children);
        Count += (Name == "SettingInfo") ? 1 : 0;
      }
      return Count;
    }
  }
}
