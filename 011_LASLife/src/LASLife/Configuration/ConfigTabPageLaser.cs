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
	/// 0) Laser
	/// </summary>
	public class ConfigTabPageLaser : RALVONOControlPanelContainer
	{
		//viewer modules
		private ConfigModuleLaser m_ModuleLaser;
        
		public ConfigTabPageLaser() : base()
		{
			Name = "ConfigTabPageLaser";
			// The module has to exist before any OnResize, which reads m_ModuleLaser without a
			// null check.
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
			// Only the width follows the page, with 8 pixels margin left and right (page 600 wide
			// gives a module 584 wide); the module height is kept.
			m_ModuleLaser.Size = new System.Drawing.Size(Width-16, m_ModuleLaser.Size.Height);
		}
		#endregion

		#region Module creation and handling

		/// <summary>
		/// Create and place all Modules
		/// </summary>
		protected void CreateModules()
		{
			m_ModuleLaser = new ConfigModuleLaser();
			
			//Overview mode
			m_ModuleLaser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleLaser.Location = new System.Drawing.Point(8, 0);
			m_ModuleLaser.PanelStyle = ControlPanelStyle.PANEL_DOCKED;
			m_ModuleLaser.Visible = true;
			//add the control panel to the tab page
			Controls.Add(m_ModuleLaser);
		}
		#endregion
	}
}
