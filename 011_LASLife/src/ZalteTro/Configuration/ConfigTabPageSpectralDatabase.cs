/*
 * Hosts a ConfigModuleSpectralDatabase panel in a tab page. Each resize sets both its width and
 * its height, where the other pages change only the width.
 */
using System;
using System.Windows.Forms;
using VelmeTro.GUI;
using CommonDataStructures.License;
using LASLife.Configuration;

namespace ZalteTro.Configuration
{
	public class ConfigTabPageSpectralDatabase : RALVONOControlPanelContainer {
		private ConfigModuleSpectralDatabase m_ModuleSpectralDatabase = null;

		public ConfigTabPageSpectralDatabase() : base() {
            Name = "ConfigTabPageSpectralDatabase";
            CreateModules();
		}

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}

		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus(e);
		}

		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
            // Both dimensions lose 16 pixels. Because the module sits at y 0, the bottom keeps a
            // 16-pixel gap. For example, a 500 by 300 page gives 484 by 284.
            m_ModuleSpectralDatabase.Size = new System.Drawing.Size(Width - 16, Height - 16);
		}

		protected void CreateModules() {
            m_ModuleSpectralDatabase = new ConfigModuleSpectralDatabase();
            // No Anchor is set here, so OnResize alone keeps the module sized to the page.
            m_ModuleSpectralDatabase.Location = new System.Drawing.Point(8, 0);
            m_ModuleSpectralDatabase.PanelStyle = ControlPanelStyle.ToolBox;
            m_ModuleSpectralDatabase.Visible = true;
            Controls.Add(m_ModuleSpectralDatabase);
		}
	}
}
