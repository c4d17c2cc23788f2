using System.Windows.Forms;
using LASLife.Modules;
using LASLife.TabPages;
using VelmeTro.GUI;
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
  }
}
