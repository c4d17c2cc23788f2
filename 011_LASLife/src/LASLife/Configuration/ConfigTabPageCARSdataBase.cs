using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using SoftwarePatterns;
using LASLife.Configuration;


namespace LASLife.Configuration
{
  // Tab page container hosting the CARS data base settings.
  public class ConfigTabPageCARSdataBase : RALVONOControlPanelContainer
  {
    // Local container for the CARS data base settings.
    private ConfigModuleCARSdataBase m_ModuleCARSdataBase = new ConfigModuleCARSdataBase();

    public ConfigTabPageCARSdataBase()
    {
      Name = "ConfigTabPageCARSdataBase";

      // Positionate tab controls
      m_ModuleCARSdataBase.Anchor = ((AnchorStyles)AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      // The 8 px left offset matches half of the 16 px width margin used in OnResize.
      m_ModuleCARSdataBase.Location = new System.Drawing.Point(8, 0);

      // Show module
      m_ModuleCARSdataBase.PanelStyle = ControlPanelStyle.CP_BOXED;
      m_ModuleCARSdataBase.Floating = false;
      m_ModuleCARSdataBase.Visible = true;

      // Add to tab page
      Controls.Add(m_ModuleCARSdataBase);

    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);

      // Fit tab page settings
      m_ModuleCARSdataBase.Size = new Size(this.Width - 16, m_ModuleCARSdataBase.Height);
    }
  }

}
