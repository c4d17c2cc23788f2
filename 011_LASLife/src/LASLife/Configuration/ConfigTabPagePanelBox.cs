/*
 * Shows a panel-box settings module only when the server state reports that panel box is possible.
 * When the module exists, it sits 8 pixels from the left and is resized to keep an 8-pixel margin
 * on each side.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using HWServerConnection;
using SoftwarePatterns;

namespace LASLife.Configuration
{
	public class ConfigTabPagePanelBox : RALVONOControlPanelContainer
	{
		private ConfigModulePanelBox m_ModulePanelBox = null;

		public ConfigTabPagePanelBox()
		{
			Name = "ConfigTabPagePanelBox";

			// The capability is read once here, so later changes to the flag neither add nor
			// remove the module.
			bool bCanDoPB = (bool)((ISubjectEntryReadOnly)ServerStateNode_Root.Instance.Confocal.PanelBox.CanDoPanelBox).Get();
			if(bCanDoPB)
				CreateModules();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// The module is null when the flag was false, and a resize then changes nothing.
			if(m_ModulePanelBox != null)
				m_ModulePanelBox.Size = new Size(this.Width - 16, m_ModulePanelBox.Size.Height);
		}

		// Create Modules dynamically
		protected void CreateModules()
		{
			// panelbox
			m_ModulePanelBox = new ConfigModulePanelBox();
			m_ModulePanelBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModulePanelBox.Location = new Point(8, 0);
			m_ModulePanelBox.PanelStyle = ControlPanelStyle.GroupBoxType;
			m_ModulePanelBox.Visible = true;
			Controls.Add(m_ModulePanelBox);
		}
		
	}
}
