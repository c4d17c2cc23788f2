using System;
using System.Windows.Forms;
using BRABETIX;
using HWServerConnection;
using LASLife.Forms;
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

    /// <summary>
    /// A7: Move To on the menu of scan 3, answered with place 1, has the server move that setting
    /// to the first place of its block; the panel hears the new order, and as the moved setting
    /// stays current, its first scan button is the checked one.
    /// </summary>
    [Fact]
    public void SequentialPanelMovesAScanToTheFirstPlace()
    {
      ModuleSequentialScan Sequential = m_App.Run(() => Field<ModuleSequentialScan>(AcquisitionPage, "m_ModuleSequentialScan"));
      LMSToolBar Settings = m_App.Run(() => Field<LMSToolBar>(Sequential, "m_ToolBarSettings"));
      m_App.Run(() => Field<RadioButton>(Sequential, "m_RButtonFrames").Checked = true);
      Answered(() => ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Value == (int)ESequentialMode.eSequentialFrame);
      PressSequenceButton(Settings, "Plus");
      Answered(() => ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count == 2);
      PressSequenceButton(Settings, "Plus");
      Answered(() => ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count == 3 && Settings.Buttons.Count == 5 && Settings.Buttons[3].CheckState);
      object Moved = m_Tree.GetValue("Acquire/ATL/CurrentSetting/SettingID");

      m_App.Run(() => Settings.BeginInvoke(new Action(Settings.Buttons[3].LMSContextMenu.MenuCommands[0].PerformClick)));
      FormMoveFluorochrom Move = null;
      Assert.True(m_App.Pump(() => (Move = (FormMoveFluorochrom)Application.OpenForms["FormMoveFluorochrom"]) != null && Move.Visible));
      m_App.Run(delegate()
      {
        Field<NumericUpDown>(Move, "NumUpDownNewPos").Value = 1;
        Field<Button>(Move, "lmsButton1").PerformClick();
      });
      Answered(() => ((ServerStateNode_ATL_SettingInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock[0]).SettingID.Value.Equals(Moved) && Settings.Buttons[1].CheckState && !Settings.Buttons[3].CheckState);
      Assert.Equal(Moved, FirstSettingInTheServer());

      PressSequenceButton(Settings, "Minus");
      Answered(() => ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count == 2);
      PressSequenceButton(Settings, "Minus");
      Answered(() => ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count == 1);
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

    /// <summary> The SettingID of the first setting (SettingInfo node) of the server's current block. </summary>
    private object FirstSettingInTheServer()
    {
      int TypeID, ParentID;
      string Name;
      EServerNodeUIAccess Access;
      Array Children, Leaves, None;
      object Value = null;
      m_Tree.GetNode(m_Tree.NodeID("Acquire/ATL/CurrentBlock"), out TypeID, out Name, out Access, out ParentID, out Children);
      foreach (int ID in Children)
      {
        m_Tree.GetNode(ID, out TypeID, out Name, out Access, out ParentID, out Leaves);
        if (Name != "SettingInfo")
          continue;
        foreach (int Leaf in Leaves)
        {
          m_Tree.GetNode(Leaf, out TypeID, out Name, out Access, out ParentID, out None);
          if (Name == "SettingID")
            m_Tree.RegisterNode(Leaf, out Value);
        }
        break;
      }
      return Value;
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
