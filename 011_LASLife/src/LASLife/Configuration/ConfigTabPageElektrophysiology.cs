/*
 * A configuration tab page holding one ConfigModuleElektrophysiology panel. The constructor places
 * it at (8, 0), anchored to the top, left and right. OnResize sets its width to the page width
 * less 16, which leaves 8 pixels at each side and keeps its height. Dispose and OnLostFocus only
 * pass on to the base class.
 */
using System;
using System.Windows.Forms;

using System.Drawing;

using LASAF.Common;
using VelmeTro.GUI;
using VelmeTro.General;
using SoftwarePatterns;

namespace LASLife.Configuration
{
	public class ConfigTabPageElektrophysiology : RALVONOControlPanelContainer
	{
		private ConfigModuleElektrophysiology m_ModuleElektrophysiology;
				
		public ConfigTabPageElektrophysiology()
		{
			Name = "ConfigTabPageElektrophysiology";

			CreateModules();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}


		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
		}

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);

            // Example: a page 400 wide gives a module 384 wide spanning x = 8 to 392.
            m_ModuleElektrophysiology.Size = new Size(Width - 16, m_ModuleElektrophysiology.Height);
        }


		protected void CreateModules()
		{
			m_ModuleElektrophysiology = new ConfigModuleElektrophysiology();
			m_ModuleElektrophysiology.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// Modules Container
			m_ModuleElektrophysiology.Location = new Point(8, 0);
			m_ModuleElektrophysiology.PanelStyle = ControlPanelStyle.Panel;
			m_ModuleElektrophysiology.Visible = true;

			Controls.Add(m_ModuleElektrophysiology);
		}
	}
}
