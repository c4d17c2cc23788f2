/*
 * Checks that an instrument setting file placed in the user settings folder shows up in the
 * settings box's drop-down tree, and that clicking it sends its zoom to the server. Every UI step
 * runs on the program's thread through m_App.Run. The test writes a settings file holding one Zoom
 * value and opens the drop-down by invoking the protected OnMouseDown. It then finds the entry by
 * its Tag, selects it and clicks it, and Answered waits until the client-side state node shows
 * zoom 2. The finally block resets the free-version flag, the host form, the file, and the zoom
 * and image width in m_Tree.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CommonDataStructures;
using CommonDataStructures.License;
using HWServerConnection;
using LASLife.Modules;
using Xunit;

namespace LASLife.Tests
{
  public partial class AcquisitionTests
  {
    /// <summary>
    /// A10: a setting of the user's folder is shown in the settings box's drop-down list under
    /// "User Settings" and a click on it loads it (its zoom reaches the server).
    /// </summary>
    [Fact]
    public void UserInstrumentSettingIsShownInTheDropDownListAndLoadedByAClick()
    {
      const string Zoom = "Confocal/ScanningParameter/Zoom";
      string file = AppEnvironment.GetUserSettingsPath() + @"\A10 Sweep.ips";
      File.WriteAllText(file, "<Settings><Value Path=\"" + Zoom + "\">2</Value></Settings>");
      // OnMouseDown is protected, so it is looked up once by reflection. It is then invoked on
      // both the combo box and the popup's tree view.
      MethodInfo mouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
      ModuleIPSFileHandling module = null;
      Form host = null;
      try
      {
        TreeNode entry = m_App.Run(delegate()
        {
          LicenseHelper.IsFreeVersion = false;
          module = new ModuleIPSFileHandling();
          host = new Form();
          host.Controls.Add(module);
          host.Show();
          Control settings = Field<Control>(module, "m_TreeComboBox");
          mouseDown.Invoke(settings, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
          foreach (TreeNode group in ((TreeView)Field<Form>(settings, "m_ComboPopUp").Controls[0]).Nodes)
            foreach (TreeNode node in group.Nodes)
              if ((string)node.Tag == "A10 Sweep")
                return node;
          return null;
        });
        // Shown: its group is open in the list.
        Assert.True(m_App.Run(() => entry.Parent.IsExpanded));

        m_App.Run(delegate()
        {
          entry.TreeView.SelectedNode = entry;
          mouseDown.Invoke(entry.TreeView, new object[] { new MouseEventArgs(MouseButtons.Left, 1, entry.Bounds.X + 5, entry.Bounds.Y + 5, 0) });
        });
        Answered(() => ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom.Value == 2.0);
      }
      finally
      {
        m_App.Run(delegate()
        {
          LicenseHelper.IsFreeVersion = true;
          host.Dispose();
        });
        File.Delete(file);
        m_Tree.SetValues(new string[] { Zoom, "Acquire/AcquireImageSizeInfo/ImageSizeX" }, new object[] { 1.0, 775e-6 });
      }
    }
  }
}
