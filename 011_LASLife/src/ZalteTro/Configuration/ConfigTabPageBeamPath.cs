/*
 * Hosts a single ConfigModuleBeamPath panel in a tab page. The constructor creates the panel, and
 * each resize stretches its width while leaving its height as the module set it.
 */
using System;
using System.Windows.Forms;
using VelmeTro.GUI;
using CommonDataStructures.License;
using LASLife.Configuration;

namespace ZalteTro.Configuration
{
	public class ConfigTabPageBeamPath : RALVONOControlPanelContainer {
		private ConfigModuleBeamPath m_ModuleBeamPath = null;

		public ConfigTabPageBeamPath() : base() {
            Name = "ConfigTabPageBeamPath";
            CreateModules();
		}

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}

		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
            // Subtracting 16 leaves an 8-pixel margin on each side, matching the left offset of 8.
            // For example, a 400-wide page gives a 384-wide module.
            m_ModuleBeamPath.Size = new System.Drawing.Size(Width - 16, 
                m_ModuleBeamPath.Height);
		}

		protected void CreateModules() {
            m_ModuleBeamPath = new ConfigModuleBeamPath();
            m_ModuleBeamPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ModuleBeamPath.Location = new System.Drawing.Point(8, 0);
            m_ModuleBeamPath.PanelStyle = ControlPanelStyle.ToolBox;
		    m_ModuleBeamPath.Visible = true;
            Controls.Add(m_ModuleBeamPath);
		}
	}
}
