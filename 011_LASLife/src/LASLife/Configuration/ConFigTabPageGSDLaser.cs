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
	/// 0) GSD Laser
	/// </summary>
	public class ConfigTabPageGSDLaser : RALVONOControlPanelContainer
	{
		//viewer modules
		private ConfigModuleGSDLaser m_ModuleGSDLaser;
        
		public ConfigTabPageGSDLaser() : base()
		{
			Name = "ConfigTabPageGSDLaser";
			// The module has to exist before any OnResize, which reads m_ModuleGSDLaser without a
			// null check.
			this.CreateModules();
		}

		#region GUI event handling

		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}
		#endregion
        
		#region GUI focus handling

		/// <summary>
		/// Only forwards to the base class; no focus handling of its own is added here.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
		}
		#endregion

		#region GUI size & move handling
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Only the width follows the page, with 8 pixels margin left and right (page 300 wide
			// gives a module 284 wide); the module height is kept.
			m_ModuleGSDLaser.Size = new System.Drawing.Size(Width-16, m_ModuleGSDLaser.Height);
		}
		#endregion

		#region Module creation and handling

		/// <summary>
		/// Create and place all Modules
		/// </summary>
		protected void CreateModules()
		{
			m_ModuleGSDLaser = new ConfigModuleGSDLaser();
			
			//Overview mode
			m_ModuleGSDLaser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleGSDLaser.Location = new System.Drawing.Point(8, 0);
			m_ModuleGSDLaser.PanelStyle = ControlPanelStyle.PANEL_DOCKED;
			m_ModuleGSDLaser.Visible = true;
			//add the control panel to the tab page
			Controls.Add(m_ModuleGSDLaser);
		}
		#endregion
	}
}
