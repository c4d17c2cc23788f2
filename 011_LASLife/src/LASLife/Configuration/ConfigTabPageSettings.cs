/*
 * Lays out a settings tab holding one ConfigModuleSettings panel, which the constructor creates
 * and adds as a child control. OnResize then keeps the panel's width in step with the tab and
 * leaves its height alone.
 */
using System;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace LASLife.Configuration
{
  public class ConfigTabPageSettings : RALVONOControlPanelContainer
  {
    private ConfigModuleSettings m_ModuleSettings;

    public ConfigTabPageSettings()
    {
      this.Name = nameof (ConfigTabPageSettings);
      this.CreateModules();
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    protected override void OnLostFocus(EventArgs e)
    {
      base.OnLostFocus(e);
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      // Width minus 16, plus the 8-pixel left offset, leaves an 8-pixel margin on each side: a
      // 400-pixel tab gives a 384-pixel panel spanning 8 to 392.
      this.m_ModuleSettings.Size = new System.Drawing.Size(this.Width - 16, this.m_ModuleSettings.Height);
    }

    protected void CreateModules()
    {
      this.m_ModuleSettings = new ConfigModuleSettings();
      this.m_ModuleSettings.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
      this.m_ModuleSettings.Location = new System.Drawing.Point(8, 0);
      this.m_ModuleSettings.PanelStyle = ControlPanelStyle.SystemAssistant;
      this.m_ModuleSettings.Visible = true;
      this.Controls.Add((Control) this.m_ModuleSettings);
    }
  }
}
