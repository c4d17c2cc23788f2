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
    /// A6 on the camera page: the time panel, hidden while the page took its width, is shown in
    /// the xyt scan mode at the page's width less its margins (it kept its first width, and its
    /// seconds and milliseconds boxes lay beyond its right edge).
    /// </summary>
    [Fact]
    public void WidefieldTimePanelIsShownAtThePagesWidth()
    {
      ModuleScanMode Mode = m_App.Run(() => Field<ModuleScanMode>(AcquisitionPage, "m_ModuleScanMode"));
      TabControlAcquire Acquire = m_App.Run(() => Field<TabControlAcquire>(MainFrame.Instance, "m_TabAcquire"));
      TabControl Tabs = m_App.Run(() => Field<TabControl>(Acquire, "m_LMSTabControl"));
      TabPage Shown = m_App.Run(() => Tabs.SelectedTab);
      try
      {
        m_App.Run(() => Tabs.SelectedTab = Field<TabPage>(Acquire, "TabPageAquire"));
        OnWidefield(delegate(TabPageAcquisitionWF Page) { });
        m_App.Run(() => Choose(Field<LMSComboBox>(Mode, "m_ComboBoxScanModes"), "xyt"));
        Answered(() => (string)ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get() == "xyt");
        OnWidefield(delegate(TabPageAcquisitionWF Page)
        {
          Control T = m_App.Run(() => Field<Control>(Page, "m_ModuleTScan"));
          Assert.True(m_App.Pump(() => T.Right == Page.ClientSize.Width - 8), m_App.Run(() => T.Right + " " + Page.ClientSize.Width));
        });
      }
      finally
      {
        m_App.Run(delegate() { Choose(Field<LMSComboBox>(Mode, "m_ComboBoxScanModes"), "xyz"); Tabs.SelectedTab = Shown; });
      }
    }

    /// <summary>
    /// The name saved in the menu of channel 1 (GFP), picked in the list of the channel's name
    /// box after the channel was changed (marked GFP*) and renamed (Other), loads that file: the
    /// exposure changed after the save comes back and the name shown is GFP, unmarked.
    /// </summary>
    [Fact]
    public void ChoosingASavedNameLoadsIt()
    {
      Form Window = m_App.Run(() => new Form());
      TabControlBeamPath BeamPath = m_App.Run(() => new TabControlBeamPath(false));
      ModuleFluorochrome Module = m_App.Run(() => Field<ModuleFluorochrome>(Field<object>(BeamPath, "LightPathSettings"), "m_ModuleLightPath"));
      MenuCommand Save = m_App.Run(() => Field<LMSToolBar>(Module, "m_ToolBarChannels").Buttons[1].LMSContextMenu.MenuCommands.Cast<MenuCommand>().Single(Command => Command.Text == "Save"));
      string FileName = m_App.Run(() => (string)Call(Module, "GetFluorochromeFileName", "GFP"));
      object Exposure = m_Tree.GetValue(CameraChannel + "ExposureTime");
      object Name = m_Tree.GetValue(CameraChannel + "UserDefName");
      try
      {
        m_App.Run(delegate() { BeamPath.Dock = DockStyle.Fill; Window.Controls.Add(BeamPath); Window.Show(); });
        m_Tree.SetValue(CameraChannel + "ExposureTime", 0.025f);
        Answered(() => ((ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[0]).ExposureTime.Value == 0.025f);
        m_App.Run(() => Save.PerformClick());
        Answered(() => !((ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[0]).ChangeChannelConfFlag.Value);
        LMSComboBox Combo = m_App.Run(() => Field<LMSComboBox>(Field<Control>(Module, "m_BackGroundFluoNames").Controls[0], "m_ComboBoxName"));
        m_App.Run(delegate() { ((ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[0]).ExposureTime.Set(0.05f); SoftwarePatterns.SubjectManager.Update(); });
        Answered(() => Combo.Text == "GFP*");
        m_App.Run(delegate() { Window.Activate(); Field<Control>(Combo, "textbox").Focus(); Submit(Combo, "Other"); });
        Answered(() => ((ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[0]).UserDefName.Value == "Other");
        m_App.Run(() => Call(Combo, "ShowPopUp"));
        m_App.Pump(() => false, 500);
        m_App.Run(delegate()
        {
          Form PopUp = Field<Form>(Combo, "m_ComboPopUp");
          Field<ComboListBox>(PopUp, "m_ListBox").SelectedIndex = Combo.Items.IndexOf("GFP");
          Call(PopUp, "m_ListBox_MouseUp", null, null);
        });
        Answered(() => ((ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[0]).ExposureTime.Value == 0.025f);
        Answered(() => Combo.Text == "GFP");
      }
      finally
      {
        File.Delete(FileName);
        m_Tree.SetValue(CameraChannel + "ExposureTime", Exposure);
        m_Tree.SetValues(new string[] { CameraChannel + "UserDefName", CameraChannel + "ChangeChannelConfFlag" }, new object[] { Name, false });
        m_App.Run(() => Window.Dispose());
      }
    }
  }
}
