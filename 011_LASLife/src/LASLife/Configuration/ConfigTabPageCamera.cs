/*
 * Shows one camera settings module, created in the constructor as a group-box panel 8 pixels from
 * the left. On every resize the module's width is reset to leave an 8-pixel margin on each side.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

namespace LASLife.Configuration
{
	public class ConfigTabPageCamera : RALVONOControlPanelContainer
	{
		private ConfigModuleCamera m_ModuleCamera = null;

		public ConfigTabPageCamera()
		{
			Name = "ConfigTabPageCamera";
			CreateModules();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Width minus 16 gives 8 pixels at the left, matching Location X, and 8 at the right;
			// the height is kept. This relies on CreateModules having already set m_ModuleCamera.
			m_ModuleCamera.Size = new Size(this.Width - 16, m_ModuleCamera.Size.Height);
		}

		// Create Modules dynamically
		protected void CreateModules()
		{
			m_ModuleCamera = new ConfigModuleCamera();
			m_ModuleCamera.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleCamera.Location = new Point(8, 0);
			m_ModuleCamera.PanelStyle = ControlPanelStyle.GroupBoxType;
			m_ModuleCamera.Visible = true;
			Controls.Add(m_ModuleCamera);
		}
	}
}
