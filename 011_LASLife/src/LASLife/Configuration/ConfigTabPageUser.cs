using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using SoftwarePatterns;
using CommonDataStructures;
using ResLibrary;

namespace LASLife.Configuration
{
	/// <summary>
	/// This tab will displays the following modules
	/// 0) HW configuration user
	/// </summary>
	public class ConfigTabPageUser : RALVONOControlPanelContainer
	{
		//viewer modules
		private ConfigModuleUser m_ModuleUser;

		public ConfigTabPageUser()
			: base()
		{
			Name = "ConfigTabPageUser";
			// CreateModules must run before the first resize, because OnResize dereferences
			// m_ModuleUser without a null check.
			this.CreateModules();
		}

		#region GUI event handling

		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}
		#endregion

		#region GUI size & move handling
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Width-16 leaves 8 pixels on each side, matching the x offset of 8 set in
			// CreateModules; for a 500 pixel wide page the module becomes 484 wide. Height is kept
			// unchanged.
			m_ModuleUser.Size = new System.Drawing.Size(Width-16, m_ModuleUser.Height);
		}
		#endregion

		#region Module creation and handling

		/// <summary>
		/// Create and place all Modules
		/// </summary>
		protected void CreateModules()
		{
			m_ModuleUser = new ConfigModuleUser();
			
			//Overview mode
			m_ModuleUser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleUser.Location = new System.Drawing.Point(8, 0);
			m_ModuleUser.PanelStyle = ControlPanelStyle.PANEL_DOCKED;
			m_ModuleUser.Floating = false;
			m_ModuleUser.Visible = true;
			//add the control panel to the tab page
			Controls.Add(m_ModuleUser);
		}
		#endregion
	}
}
