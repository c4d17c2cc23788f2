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
	/// 0) CARS
	/// </summary>
	public class ConfigTabPageCARS : RALVONOControlPanelContainer
	{
		//viewer modules
		private ConfigModuleCARS m_ModuleCARS = new ConfigModuleCARS();
        
		public ConfigTabPageCARS() : base()
		{
			// The module is created in its field initializer, so it already exists here and in any
			// OnResize raised while the base constructor runs.
			Name = "ConfigTabPageCARS";
			//Overview mode
			m_ModuleCARS.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleCARS.Location = new System.Drawing.Point(8, 0);
			m_ModuleCARS.PanelStyle = ControlPanelStyle.PANEL_DOCKED;
			m_ModuleCARS.Floating = false;
			m_ModuleCARS.Visible = true;
			//add the control panel to the tab page
			Controls.Add(m_ModuleCARS);
		}

		#region GUI size & move handling
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Keeps 8 pixels margin on each side, matching the x offset of 8; the module height is
			// kept.
			m_ModuleCARS.Size = new System.Drawing.Size(Width-16, m_ModuleCARS.Height);
		}
		#endregion
	}
}
