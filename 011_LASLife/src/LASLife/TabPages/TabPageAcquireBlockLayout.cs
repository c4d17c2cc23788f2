/*
 * Lays out an acquisition tab page: the acquisition module fills a main panel, and the block
 * buttons module fills a panel docked along the bottom. The page registers with GUIManager when it
 * is constructed and unregisters on Dispose(true). A change of parent and every resize both put
 * the page back at location (2,4).
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LASLife.Modules;
using TaldeVel;

namespace LASLife.TabPages
{
	/// <summary>
	/// Tab page layout for block acquisition.
	/// </summary>
	public class TabPageAcquireBlockLayout : VelmeTro.GUI.RALVONOControlPanelContainer
	{
		#region variable members
		private Panel panelButtons;
		private Panel panelMain;

		private LASLife.Modules.ModuleATLAcquisition		m_ModuleATLAcquisition;
		private LASLife.Modules.ModuleATLAcquireBlockButtons	m_ModuleATLBlockButtons;
		#endregion //	variable members
		#region construction and destruction as a class member implementation
		public TabPageAcquireBlockLayout()
		{
			Name = "TabPageAcquireBlockLayout";

			Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// Both this handler and OnResize reset the location to (2,4), keeping the page at the
			// same offset inside whatever container hosts it.
			this.ParentChanged += new EventHandler(TabPageAcquireBlockLayout_ParentChanged);

			LASLife.GUI.GUIManager.Instance().RegisterGUIElement(this);

			// The panels must exist before the modules are created, because each module is added
			// into one of them.
			CreateLayoutPanels();

			CreateModuleATLAcquisition();
			CreateModuleATLBlockButtons();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (  disposing )
			{
				LASLife.GUI.GUIManager.Instance().UnRegisterGUIElement(this);
			}

			base.Dispose( disposing );
		}

		#endregion //	construction and destruction as a class member implementation

		#region Event Handling
		private void TabPageAcquireBlockLayout_ParentChanged(object sender, EventArgs e)
		{
			Location	= new System.Drawing.Point(2,4);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			Location	= new System.Drawing.Point(2,4);
		}
		#endregion

		#region Layout creation
		private void CreateLayoutPanels()
		{
			panelButtons = new Panel();
			panelMain = new Panel();
			//
			// panelButtons
			//
			panelButtons.Dock = DockStyle.Bottom;
			// Location and size are starting values only; docking recomputes them, and the bottom
			// panel keeps its 40-pixel height.
			panelButtons.Location = new System.Drawing.Point(0, 312);
			panelButtons.Name = "panelButtons";
			panelButtons.Size = new System.Drawing.Size(600, 40);
			panelButtons.TabIndex = 0;
			//
			// panelMain
			//
			panelMain.Dock = DockStyle.Fill;
			panelMain.Location = new System.Drawing.Point(0, 0);
			panelMain.Name = "panelMain";
			panelMain.Size = new System.Drawing.Size(600, 312);
			panelMain.TabIndex = 1;

			// 
			// TabPageAcquireBlockLayout
			//

			this.Controls.Add(this.panelMain);
			// Windows Forms docks controls in reverse order of addition. This panel, added last,
			// claims its bottom strip first, and panelMain fills the remaining space.
			this.Controls.Add(this.panelButtons);

		}

		protected void CreateModuleATLAcquisition()
		{
			m_ModuleATLAcquisition	=	new ModuleATLAcquisition();
			m_ModuleATLAcquisition.PanelStyle = VelmeTro.GUI.ControlPanelStyle.RibbonPage;
			m_ModuleATLAcquisition.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Controls.Add(m_ModuleATLAcquisition);
		}

		protected void CreateModuleATLBlockButtons()
		{
			m_ModuleATLBlockButtons = new ModuleATLAcquireBlockButtons();
			m_ModuleATLBlockButtons.Dock = DockStyle.Fill;
			this.panelButtons.Controls.Add(m_ModuleATLBlockButtons);
		}
		#endregion
	}
}
