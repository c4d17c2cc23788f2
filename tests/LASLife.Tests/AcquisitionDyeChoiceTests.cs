using System;
using System.Linq;
using System.Windows.Forms;
using HWServerConnection;
using LASLife.TabPages;
using LASLife.Forms;
using LASLife.Modules;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// A11/C3: the dye of a widefield channel, chosen in the dye editor that the channel button's
  /// Properties entry opens.
  /// </summary>
  public partial class AcquisitionTests
  {
    /// <summary>
    /// Properties of channel 1 opens the editor on the channel's dye (GFP); YFP chosen in its
    /// tree, Apply and Close give the channel the dye YFP in the server.
    /// </summary>
    [Fact]
    public void DyeChosenInTheEditorReachesTheChannel()
    {
      TabControlBeamPath BeamPath = m_App.Run(() => new TabControlBeamPath(false));
      ModuleFluorochrome Module = m_App.Run(() => Field<ModuleFluorochrome>(Field<object>(BeamPath, "LightPathSettings"), "m_ModuleLightPath"));
      MenuCommand Properties = m_App.Run(() => Field<LMSToolBar>(Module, "m_ToolBarChannels").Buttons[1].LMSContextMenu.MenuCommands.Cast<MenuCommand>().Single(Command => Command.Text == "Properties"));
      try
      {
        m_App.Run(() => Module.BeginInvoke(new Action(Properties.PerformClick)));
        FormFluorochromeProperties Editor = null;
        Assert.True(m_App.Pump(() => (Editor = Application.OpenForms.OfType<FormFluorochromeProperties>().FirstOrDefault()) != null && Editor.Visible));
        m_App.Run(delegate()
        {
          TreeView Stains = Field<TreeView>(Editor, "StainsTreeView");
          Assert.Equal("GFP", Stains.SelectedNode.Text);
          Stains.SelectedNode = Stains.Nodes.Cast<TreeNode>().SelectMany(Group => Group.Nodes.Cast<TreeNode>()).Single(Dye => Dye.Text == "YFP");
          Field<Button>(Editor, "btnApply").PerformClick();
          Field<Button>(Editor, "btnClose").PerformClick();
        });
        Answered(() => !Editor.Visible);
        Assert.True(ServerInterface.Flush(5000));
        Assert.Equal("YFP", m_Tree.GetValue("Camera/CameraChannelList/CameraChannel/FluoChromeName"));
      }
      finally
      {
        m_App.Run(() => ((ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[0]).FluoChromeName.Set("GFP"));
        Assert.True(ServerInterface.Flush(5000));
        m_App.Run(() => BeamPath.Dispose());
      }
    }
  }
}
