/*
 * A configuration tab page holding one ConfigModuleIPSMasks panel. It is placed at (8, 0) and
 * anchored to the top, left and right. Each resize sets its width to the page width less 16 and
 * keeps its height, which leaves an 8-pixel margin at each side.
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
    internal class ConfigTabPageIPSMasks : RALVONOControlPanelContainer
	{
		private ConfigModuleIPSMasks m_ModuleIPSMasks;

		
		public ConfigTabPageIPSMasks()
		{
			Name = "ConfigTabPageIPSMasks";

			CreateModules();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);

            // Example: a page 500 wide gives a module 484 wide, ending 8 pixels from the right.
            m_ModuleIPSMasks.Size = new Size(Width - 16, m_ModuleIPSMasks.Size.Height);
        }

		protected void CreateModules()
		{
			m_ModuleIPSMasks = new ConfigModuleIPSMasks();
			m_ModuleIPSMasks.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// Modules Container
			m_ModuleIPSMasks.Location = new Point(8, 0);
			m_ModuleIPSMasks.PanelStyle = ControlPanelStyle.Panel;
			m_ModuleIPSMasks.Visible = true;

			Controls.Add(m_ModuleIPSMasks);
		}
	}
}
