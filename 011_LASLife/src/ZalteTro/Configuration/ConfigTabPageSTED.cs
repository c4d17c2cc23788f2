/*
 * Hosts a ConfigModuleSTED panel in a tab page, but only when LicenseHelper.IsFreeVersion is
 * false. In the free version the page stays empty.
 */
using System;
using System.Windows.Forms;
using VelmeTro.GUI;
using CommonDataStructures.License;
using LASLife.Configuration;

namespace ZalteTro.Configuration
{
	public class ConfigTabPageSTED : RALVONOControlPanelContainer {
		private ConfigModuleSTED m_ConfigModuleSTED = null;

		public ConfigTabPageSTED() : base() {
            Name = "ConfigTabPageSTED";

			if (!LicenseHelper.IsFreeVersion) CreateModules();
		}

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}

		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus(e);
		}

		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			// The module field stays null when the free version skipped CreateModules, so resizing
			// must not touch it.
			if (m_ConfigModuleSTED == null) return;
			// Only the width follows the page, minus 16 for 8-pixel margins. For example, 500
			// becomes 484.
			m_ConfigModuleSTED.Size = new System.Drawing.Size(Width - 16, 
				m_ConfigModuleSTED.Height);
		}

		protected void CreateModules() {
			m_ConfigModuleSTED = new ConfigModuleSTED();
			m_ConfigModuleSTED.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ConfigModuleSTED.Location = new System.Drawing.Point(8, 0);
			m_ConfigModuleSTED.PanelStyle = ControlPanelStyle.ToolBox;
			m_ConfigModuleSTED.Visible = true;
			Controls.Add(m_ConfigModuleSTED);
		}
	}
}
