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
	/// 0) TIRF
	/// </summary>
	public class ConfigTabPageTIRF : RALVONOControlPanelContainer
	{
		private ConfigModuleTIRF m_ConfigModuleTIRF;

		public ConfigTabPageTIRF() : base()
		{
			Name = "ConfigTabPageTIRF";
			// The module has to exist before any OnResize, which reads m_ConfigModuleTIRF without
			// a null check.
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
			// Only the width follows the page, with 8 pixels margin left and right (page 400 wide
			// gives a module 384 wide); the module height is kept.
			m_ConfigModuleTIRF.Size = new System.Drawing.Size(Width-16, m_ConfigModuleTIRF.Size.Height);
		}
		#endregion

		#region Module creation and handling

		/// <summary>
		/// Create and place all Modules
		/// </summary>
		protected void CreateModules()
		{
			m_ConfigModuleTIRF = new ConfigModuleTIRF();
			
			//Overview mode
			m_ConfigModuleTIRF.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ConfigModuleTIRF.Location = new System.Drawing.Point(8, 0);
			m_ConfigModuleTIRF.PanelStyle = ControlPanelStyle.PANEL_DOCKED;
			m_ConfigModuleTIRF.Visible = true;
			//add the control panel to the tab page
			Controls.Add(m_ConfigModuleTIRF);
		}
		#endregion
	}
}
