/*
 * Tab page for widefield setup that stacks three setup modules from the top, each as wide as the
 * page less an 8-pixel margin on each side. The third module is shown only in debug mode. The page
 * registers itself with the GUI manager when built and unregisters when disposed. ResizeModules
 * recomputes the stack and sets the top padding just below the last module, so content docked into
 * the page fills the space beneath. It runs whenever the page resizes or any module reports a
 * height change. When the page becomes visible, it re-applies the beam path tab control's current
 * selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using LASLife.GUI;
using LASLife.Modules;

namespace LASLife.TabPages
{
	/// <summary>
	/// Tab container for setup camera.
	/// </summary>
	public class TabPageSetupWF : RALVONOControlPanelContainer
	{
		private ModuleSetupMicSettingsWF m_ModuleSetupMicSettingsWF;
		private ModuleSetupExpSettingsWF m_ModuleSetupExpSettingsWF;
		private ModuleSetupSettingsWF m_ModuleSetupSettingsWF;

		public TabPageSetupWF() : base()
		{
			// OnVisibleChanged looks the page up by this same string. The name is set before
			// RegisterGUIElement.
			this.Name                   = "TabPageSetupWF";
			this.Dock                   = DockStyle.Fill;
			GUIManager.Instance().RegisterGUIElement(this);
			this.AutomaticCollapsing    = true;
			CreateModules();
		}
		
		/// <summary>
		/// Unregistration only happens on an explicit dispose, which balances the registration made
		/// in the constructor.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
				GUIManager.Instance().UnRegisterGUIElement(this);
			
			base.Dispose(disposing);
		}
		
		private void OnModuleHeightChanged(object sender, EventArgs e)
		{
			this.ResizeModules();
		}
		
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.ResizeModules();
		}

		/// <summary>
		/// In the one-monitor layout the viewer covers the beam path; the main window's widefield
		/// light path is shown here below the modules (TabControlBeamPath puts it here).
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Choosing the shown beam path page again lets the beam path place its panel.
			TabControlBeamPath beamPath = GUIManager.Instance().GetRegisteredControl("TabControlBeamPath") as TabControlBeamPath;
			// Only the instance the GUI manager returns under this name re-applies the selection.
			// The beam path control must also be registered and the page must be turning visible.
			if (Visible && beamPath != null && GUIManager.Instance().GetRegisteredControl("TabPageSetupWF") == this)
				beamPath.SelectedIndex = beamPath.SelectedIndex;
		}

		protected void CreateModules()
		{
			m_ModuleSetupMicSettingsWF = new ModuleSetupMicSettingsWF();
			m_ModuleSetupMicSettingsWF.Anchor                   = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
			m_ModuleSetupMicSettingsWF.Location                 = new Point(8, 8);
			m_ModuleSetupMicSettingsWF.Steps                    = 10;
			m_ModuleSetupMicSettingsWF.PanelStyle               = ControlPanelStyle.Default;
			m_ModuleSetupMicSettingsWF.Floating                 = false;
			m_ModuleSetupMicSettingsWF.Visible                  = true;
			// Each module reports height changes, for example on expand or collapse, so the
			// modules below it are moved up or down.
			m_ModuleSetupMicSettingsWF.HeightChanged            += new EventHandler(this.OnModuleHeightChanged);

			m_ModuleSetupExpSettingsWF = new ModuleSetupExpSettingsWF();
			m_ModuleSetupExpSettingsWF.Anchor                   = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
			m_ModuleSetupExpSettingsWF.Location                 = new Point(8, 8);
			m_ModuleSetupExpSettingsWF.Steps                    = 10;
			m_ModuleSetupExpSettingsWF.PanelStyle               = ControlPanelStyle.Default;
			m_ModuleSetupExpSettingsWF.Floating                 = false;
			m_ModuleSetupExpSettingsWF.Visible                  = true;
			m_ModuleSetupExpSettingsWF.HeightChanged            += new EventHandler(this.OnModuleHeightChanged);

			m_ModuleSetupSettingsWF = new ModuleSetupSettingsWF();
			m_ModuleSetupSettingsWF.Anchor                   = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
			m_ModuleSetupSettingsWF.Location                 = new Point(8, 8);
			m_ModuleSetupSettingsWF.Steps                    = 10;
			m_ModuleSetupSettingsWF.PanelStyle               = ControlPanelStyle.Default;
			m_ModuleSetupSettingsWF.Floating                 = false;
			// Even when hidden, this module keeps its bounds. The stack and the padding below it
			// therefore still count its height.
			m_ModuleSetupSettingsWF.Visible                  = SoftwarePatterns.DebugSwitches.bDebugMode;
			m_ModuleSetupSettingsWF.HeightChanged            += new EventHandler(this.OnModuleHeightChanged);

			this.Controls.Add(m_ModuleSetupMicSettingsWF);
			this.Controls.Add(m_ModuleSetupExpSettingsWF);
			this.Controls.Add(m_ModuleSetupSettingsWF);
		}
		
		protected void ResizeModules()
		{
			// For example, with a page 300 wide and a first module 100 high, all modules become
			// 284 wide at x 8. The second module then starts at y 116. Each module is placed from
			// the previous one's Bottom, so they are positioned in stacking order.
			m_ModuleSetupMicSettingsWF.Location = new Point(8, 8);
			m_ModuleSetupMicSettingsWF.Width    = this.Width - 16;
			m_ModuleSetupExpSettingsWF.Location = new Point(8, m_ModuleSetupMicSettingsWF.Bottom + 8);
			m_ModuleSetupExpSettingsWF.Width    = this.Width - 16;
			m_ModuleSetupSettingsWF.Location    = new Point(8, m_ModuleSetupExpSettingsWF.Bottom + 8);
			m_ModuleSetupSettingsWF.Width       = this.Width - 16;			
			// A docked light path (one-monitor layout) fills the page below the modules.
			this.Padding = new Padding(8, m_ModuleSetupSettingsWF.Bottom + 8, 8, 8);
        }
	}
}
