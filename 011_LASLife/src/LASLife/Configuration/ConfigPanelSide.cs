/*
 * Puts a single tab control on the panel, and one tab page in it that holds a
 * ConfigTabPageSelectionGeneral filling the page. The panel registers itself with GUIManager when
 * built and unregisters when disposed, and it resizes the tab control to keep fixed margins.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LASLife.GUI;

using VelmeTro.GUI;

namespace LASLife.Configuration
{
	/// <summary>
	/// The tool side of the configuration workflow: one tab page with the icons of the hardware
	/// and personal configurations; choosing an icon sets the configuration ID.
	/// </summary>
	public class ConfigPanelSide : RALVONOPanel
	{
		#region members

		private RALVONOTabControl m_LMSTabControl;
		private TabPage TabPageGeneral;
		private ConfigTabPageSelectionGeneral m_SelectionGeneral;

		#endregion members

		#region construction / destruction

		public ConfigPanelSide()
		{
			InitializeComponent();

			// The selection control can only be added here, after InitializeComponent has created
			// TabPageGeneral.
			m_SelectionGeneral = new ConfigTabPageSelectionGeneral();
			m_SelectionGeneral.Dock = DockStyle.Fill;
			TabPageGeneral.Controls.Add(m_SelectionGeneral);

			GUIManager.Instance().RegisterGUIElement(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unregisters only on an explicit dispose, matching the registration made in the
				// constructor.
				GUIManager.Instance().UnRegisterGUIElement(this);
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_LMSTabControl = new RALVONOTabControl();
			this.TabPageGeneral = new TabPage();
			this.m_LMSTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_LMSTabControl
			// 
			this.m_LMSTabControl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.m_LMSTabControl.Controls.Add(this.TabPageGeneral);
			this.m_LMSTabControl.Font = new Font("UniversCond", 8f, FontStyle.Bold);
			this.m_LMSTabControl.ItemSize = new Size(334, 31);
			this.m_LMSTabControl.LMSContextMenu = null;
			this.m_LMSTabControl.Location = new Point(11, 12);
			this.m_LMSTabControl.Name = "m_LMSTabControl";
			this.m_LMSTabControl.Size = new Size(337, 555);
			this.m_LMSTabControl.SizeMode = TabSizeMode.Fixed;
			this.m_LMSTabControl.TabIndex = 0;
			// 
			// TabPageGeneral
			// 
			this.TabPageGeneral.BackColor = Color.FromArgb(165, 166, 161);
			this.TabPageGeneral.Name = "TabPageGeneral";
			this.TabPageGeneral.TabIndex = 0;
			this.TabPageGeneral.Text = "Configuration";
			// 
			// ConfigPanelSide
			// 
			this.Controls.Add(this.m_LMSTabControl);
			this.Name = "ConfigPanelSide";
			this.Size = new Size(352, 575);
			this.m_LMSTabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion construction / destruction

		#region events

		/// <summary>
		/// At the designer size of 352 by 575, with the tab control at (11, 12), this gives 337 by
		/// 555, which is the size InitializeComponent sets.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// A 4 pixel margin to the right and 8 to the bottom, as the acquire tabs keep.
			m_LMSTabControl.Size = new Size(Width - (m_LMSTabControl.Location.X + 4), Height - (m_LMSTabControl.Location.Y + 8));
		}

		#endregion events
	}
}
