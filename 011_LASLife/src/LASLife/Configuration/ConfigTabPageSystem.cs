/*
 * Hosts one ConfigModuleSystem panel and keeps it sized to the container. The constructor builds
 * the panel through CreateModules, placing it 8 pixels from the left and anchored to the top, left
 * and right. OnResize then sets its width to the container width minus 16 and keeps its height.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using VelmeTro.General;
using VelmeTro.GUI;

namespace LASLife.Configuration
{
	/// <summary>
	/// RALVONOControlPanelContainer implementation for setting the ssytem configuration.
	/// </summary>
	public class ConfigTabPageSystem : RALVONOControlPanelContainer
	{
		#region Controls		
		private ConfigModuleSystem		m_ModuleSystem;
		#endregion

		#region Constructor & Disposing
		public ConfigTabPageSystem()
		{
			base.Name = "ConfigTabPageSystem";
			CreateModules();
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}
		#endregion
		#region Resizing
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The panel sits at X = 8, so taking 16 off the width leaves an 8 pixel margin on each
			// side; for example, a 400 pixel wide container gives a 384 pixel panel.
			m_ModuleSystem.Size = new System.Drawing.Size(base.Width - 16, m_ModuleSystem.Size.Height);
		}
		#endregion
		#region Method : CreateModules

		protected void CreateModules()
		{
			// ModuleSystem
			m_ModuleSystem = new ConfigModuleSystem();
			m_ModuleSystem.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleSystem.Location = new Point(8, 0);
			m_ModuleSystem.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Panel;
			m_ModuleSystem.Visible = true;
			Controls.Add(m_ModuleSystem);
		}
		#endregion
	}
}
