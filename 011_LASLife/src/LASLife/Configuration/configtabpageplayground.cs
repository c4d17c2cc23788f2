using VelmeTro.GUI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LASLife.Configuration
{
	/// <summary>
	/// Config tab page that hosts the playground module.
	/// </summary>
	public class ConfigTabPagePlayground : RALVONOControlPanelContainer
	{
		private ConfigModulePlayground m_ModulePlayground;
		
		/// <summary>
		/// Constructor for ConfigTabPagePlayground.
		/// </summary>
		public ConfigTabPagePlayground()
		{
			this.Name = "ConfigTabPagePlayground";
			CreateModules();
		}

		/// <summary>
		/// Overridden Dispose function for the control. You do not need to modify that function.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// This handles control resize events.
		/// </summary>
		/// <param name="e"></param>
		override protected void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// The module width follows the page width minus 16, which keeps 8 pixels on each side
			// given its x of 8; for example a 300 pixel page gives a 284 pixel module.
			// m_ModulePlayground is created in the constructor, so it exists before any resize
			// arrives here.
			m_ModulePlayground.Size = new System.Drawing.Size(Width-16, m_ModulePlayground.Height);
		}

		/// <summary>
		/// This creates the controls on the playground config tab page and assigns their
		/// initial position.
		/// </summary>
		protected void CreateModules()
		{
			m_ModulePlayground = new ConfigModulePlayground();
			// The right anchor lets the module stretch with the page, while OnResize also sets its
			// width directly.
			m_ModulePlayground.Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModulePlayground.Location = new Point(8, 0);
			// The module is docked into the page as a fixed property panel, not a floating one.
			m_ModulePlayground.PanelStyle = ControlPanelStyle.Property;
			m_ModulePlayground.Floating = false;
			m_ModulePlayground.Visible = true;
			Controls.Add( m_ModulePlayground );
		}
	}
}
