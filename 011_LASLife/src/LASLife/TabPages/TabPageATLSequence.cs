/*
 * Builds a tab page with a detailed sequence module filling the upper area and a 40-pixel button
 * strip docked at the bottom, where the live, apply and prepare buttons are hidden. The
 * constructor registers the page with the GUIManager singleton, and Dispose unregisters it when
 * disposing. Whenever the parent changes or the page is resized, its location is reset to (2, 4).
 * The layout panels must exist before the modules are created, because each module is added into
 * one of them.
 */
using System;

using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using LASLife.GUI;

using LASLife.Modules;

namespace LASLife.TabPages
{
	public class TabPageATLSequence : RALVONOControlPanelContainer
	{
		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.Panel panelMain;

		private ModuleATLSequence			m_ModuleATLSequence;
		private ModuleATLAcquireBlockButtons	m_ModuleATLBlockButtons;

		public TabPageATLSequence() : base()
		{
			this.Name = "TabPageATLSequence";
			this.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right));

			// Re-pins the location each time the page is placed into a new parent.
			this.ParentChanged += new System.EventHandler(m_ModuleATLSequence_ParentChanged);

			GUIManager.Instance().RegisterGUIElement(this);

			// Order matters: the two Create methods add their modules to panelMain and
			// panelButtons, which are null until CreateLayoutPanels has run.
			CreateLayoutPanels();
			CreateModuleATLSequence();
			CreateModuleATLBlockButtons();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				GUIManager.Instance().UnRegisterGUIElement(this);
			}
			base.Dispose( disposing );
		}


		#region overwrites

		void m_ModuleATLSequence_ParentChanged(object sender, EventArgs e)
		{
			this.Location = new Point(2, 4);
		}
		/// <summary>
		/// The location is reset after the base resize handling, so the page ends up at (2, 4)
		/// whatever the resize changed.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			this.Location = new Point(2, 4);
		}

		#endregion

		#region Controls
		private void CreateLayoutPanels()
		{
			this.panelButtons = new System.Windows.Forms.Panel();
			this.panelMain = new System.Windows.Forms.Panel();

			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Location = new System.Drawing.Point(0, 312);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(600, 40);
			this.panelButtons.TabIndex = 0;

			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Location = new System.Drawing.Point(0, 0);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(600, 312);
			this.panelMain.TabIndex = 1;

			// WinForms docks controls in reverse z-order, so the bottom strip, added last, takes
			// its 40 pixels first and panelMain fills the remaining space.
			this.Controls.Add(panelMain);
			this.Controls.Add(panelButtons);
		}

		protected void CreateModuleATLSequence()
		{
			m_ModuleATLSequence = new ModuleATLSequence();
			m_ModuleATLSequence.PanelStyle = ControlPanelStyle.Detailed;
			m_ModuleATLSequence.Dock = DockStyle.Fill;
			this.panelMain.Controls.Add(m_ModuleATLSequence);
		}

		protected void CreateModuleATLBlockButtons()
		{
			m_ModuleATLBlockButtons = new ModuleATLAcquireBlockButtons();
			m_ModuleATLBlockButtons.Dock = DockStyle.Fill;
			m_ModuleATLBlockButtons.ShowLiveButton = false;
			m_ModuleATLBlockButtons.ShowApplyButton = false;
			m_ModuleATLBlockButtons.ShowPrepareButton = false;
			this.panelButtons.Controls.Add(m_ModuleATLBlockButtons);
		}
		#endregion

	}
}
