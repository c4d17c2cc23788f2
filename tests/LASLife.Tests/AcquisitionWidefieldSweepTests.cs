using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HWServerConnection;
using LASLife.Modules;
using LASLife.TabPages;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// A11: the camera page of the widefield system, reached after the main window exists (Service,
  /// System, Camera).
  /// </summary>
  public partial class AcquisitionTests
  {
    /// <summary>
    /// The camera page's panels fit the page with its 8 px margins, so the camera panel's tool
    /// bar (its shading correction button last) lies inside the page.
    /// </summary>
    [Fact]
    public void WidefieldPanelsFitTheirPage()
    {
      OnWidefield(delegate(TabPageAcquisitionWF Page)
      {
        m_App.Run(delegate()
        {
          foreach (string Module in new string[] { "m_ModuleAcquisitionModeWF", "m_ModuleImageWF", "m_ModuleIlluminationWF", "m_ModuleZScan" })
            Assert.Equal(Page.ClientSize.Width - 8, Field<Control>(Page, Module).Right);
          LMSToolBar Tools = Field<LMSToolBar>(Page.ModuleImageWF, "m_ToolBar");
          Assert.True(Page.RectangleToClient(Tools.RectangleToScreen(Tools.ClientRectangle)).Right <= Page.ClientSize.Width);
        });
      });
    }

    /// <summary>
    /// Save in the menu of channel 1 keeps the channel's settings (its exposure of 25 ms) in a
    /// file of its name (GFP); Delete there asks and removes the file.
    /// </summary>
    [Fact]
    public void ChannelMenuSavesAndDeletesTheChannelsSettings()
    {
      TabControlBeamPath BeamPath = m_App.Run(() => new TabControlBeamPath(false));
      ModuleFluorochrome Module = m_App.Run(() => Field<ModuleFluorochrome>(Field<object>(BeamPath, "LightPathSettings"), "m_ModuleLightPath"));
      MenuCommand[] Commands = m_App.Run(() => Field<LMSToolBar>(Module, "m_ToolBarChannels").Buttons[1].LMSContextMenu.MenuCommands.Cast<MenuCommand>().ToArray());
      string FileName = m_App.Run(() => (string)Call(Module, "GetFluorochromeFileName", "GFP"));
      try
      {
        m_Tree.SetValue(CameraChannel + "ExposureTime", 0.025f);
        Answered(() => ((ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[0]).ExposureTime.Value == 0.025f);
        m_App.Run(() => Commands.Single(Command => Command.Text == "Save").PerformClick());
        Assert.True(ServerInterface.Flush(5000));
        Assert.Contains("<Value Path=\"" + CameraChannel + "ExposureTime\">0.025</Value>", File.ReadAllText(FileName));

        m_App.Messages.Clear();
        m_App.Answer = delegate(string Text) { return DialogResult.Yes; };
        m_App.Run(() => Module.BeginInvoke(new Action(Commands.Single(Command => Command.Text == "Delete").PerformClick)));
        Assert.True(m_App.Pump(() => !File.Exists(FileName)));
        Assert.Contains("Do you want to delete the fluorochrome \"GFP\"?", m_App.Messages);
      }
      finally
      {
        m_App.Answer = delegate(string Text) { return DialogResult.OK; };
        File.Delete(FileName);
        m_App.Run(() => BeamPath.Dispose());
      }
    }
  }
}
