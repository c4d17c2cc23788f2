using System;
using System.Windows.Forms;
using LASLife.TabPages;
using VelmeTro.GUI;
using Xunit;

namespace LASLife.Tests
{
  public partial class AcquisitionTests
  {
    /// <summary>
    /// On the acquisition page the XY panel collapses by its toggle and stays collapsed when the
    /// page lays its panels out again at another width; its toggle expands it again, and the Z
    /// panel below it is back right under it.
    /// </summary>
    [Fact]
    public void AcquisitionPagePanelCollapsesAndExpands()
    {
      Form Window = m_App.Run(() => new Form());
      try
      {
        TabPageAcquisition Page = m_App.Run(delegate()
        {
          Window.ClientSize = new System.Drawing.Size(330, 950);
          TabPageAcquisition Made = new TabPageAcquisition(false);
          Window.Controls.Add(Made);
          Window.Show();
          return Made;
        });
        LMSControlPanel XY = m_App.Run(() => Field<LMSControlPanel>(Page, "m_ModuleXYScan"));
        LMSControlPanel Z = m_App.Run(() => Field<LMSControlPanel>(Page, "m_ModuleZScan"));
        int Expanded = m_App.Run(() => XY.Height);
        m_App.Run(() => XY.PanelState = ControlPanelState.Collapsed);
        m_App.Run(() => Window.ClientSize = new System.Drawing.Size(360, 950));
        m_App.Run(() => Call(Page, "ResizeModules"));
        Assert.Equal(ControlPanelState.Collapsed, m_App.Run(() => XY.PanelState));
        Assert.True(m_App.Run(() => XY.Height) < Expanded);
        m_App.Run(() => XY.PanelState = ControlPanelState.Expanded);
        Assert.Equal(Expanded, m_App.Run(() => XY.Height));
        Assert.Equal(m_App.Run(() => XY.Bottom + 8), m_App.Run(() => Z.Top));
      }
      finally
      {
        m_App.Run(() => Window.Close());
      }
    }
  }
}
