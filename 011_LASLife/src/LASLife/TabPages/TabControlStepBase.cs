using System;
using System.Drawing;
using System.Windows.Forms;

using LASLife.GUI;

using VelmeTro.GUI;

namespace LASLife.TabPages
{
	/// <summary>
	/// The tool-side tab control of one wizard step: the experiments page first, then the pages
	/// of the step. It fills its panel from TabLocation, keeping XOffset and YOffset free at the
	/// right and bottom, like the tab control of the acquire workflow.
	/// </summary>
	public abstract class TabControlStepBase : RALVONOPanel
	{
		#region members

		protected bool m_bRegisterAtGUIManager;

		/// <summary>
		/// Right and bottom margins kept between the tab control and this panel's edges.
		/// </summary>
		private int m_XOffset = 4;
		private int m_YOffset = 8;

		protected RALVONOTabControl m_LMSTabControl;
		protected TabPage TabPageExperiments;
		private TabPageExperimentTree m_TabPageExperimentTree;

		#endregion members

		#region construction / destruction

		/// <summary>
		/// sName names the control (and its GUI manager registration); bRegister decides whether it
		/// registers at the GUI manager.
		/// </summary>
		protected TabControlStepBase(string sName, bool bRegister)
		{
			m_bRegisterAtGUIManager = bRegister;

			m_LMSTabControl = new RALVONOTabControl();
			TabPageExperiments = new TabPage();
			m_LMSTabControl.SuspendLayout();
			SuspendLayout();

			m_LMSTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_LMSTabControl.Font = new Font("UniversCond", 8f, FontStyle.Bold);
			m_LMSTabControl.ItemSize = new Size(334, 31);
			m_LMSTabControl.LMSContextMenu = null;
			m_LMSTabControl.Location = new Point(11, 12);
			m_LMSTabControl.Name = "m_LMSTabControl";
			m_LMSTabControl.Size = new Size(337, 555);
			m_LMSTabControl.SizeMode = TabSizeMode.Fixed;
			m_LMSTabControl.TabIndex = 0;

			TabPageExperiments.BackColor = Color.FromArgb(165, 166, 161);
			TabPageExperiments.Name = "TabPageExperiments";
			TabPageExperiments.Text = "Experiments";
			m_TabPageExperimentTree = new TabPageExperimentTree();
			m_TabPageExperimentTree.Dock = DockStyle.Fill;
			TabPageExperiments.Controls.Add(m_TabPageExperimentTree);
			m_LMSTabControl.TabPages.Add(TabPageExperiments);

			BackColor = SystemColors.Control;
			Controls.Add(m_LMSTabControl);
			Name = sName;
			Size = new Size(352, 575);
			m_LMSTabControl.ResumeLayout(false);
			ResumeLayout(false);

			if (m_bRegisterAtGUIManager)
			{
				GUIManager.Instance().RegisterGUIElement(this);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_bRegisterAtGUIManager)
			{
				GUIManager.Instance().UnRegisterGUIElement(this);
			}
			base.Dispose(disposing);
		}

		#endregion construction / destruction

		#region methods

		/// <summary>
		/// Adds a page behind the existing ones, with the content filling it.
		/// </summary>
		protected TabPage AddContentPage(string sName, string sText, Control Content)
		{
			TabPage page = new TabPage();
			page.BackColor = TabPageExperiments.BackColor;
			page.Name = sName;
			page.Text = sText;
			Content.Dock = DockStyle.Fill;
			page.Controls.Add(Content);
			m_LMSTabControl.TabPages.Add(page);
			return page;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ResizeTabControl();
		}

		private void ResizeTabControl()
		{
			if (m_LMSTabControl == null)
			{
				return;
			}
			// The tab control fills the panel from its own location, minus the offsets.
			m_LMSTabControl.Size = new Size(Width - (m_LMSTabControl.Location.X + m_XOffset), Height - (m_LMSTabControl.Location.Y + m_YOffset));
		}

		#endregion methods

		#region properties

		public Point TabLocation
		{
			get { return m_LMSTabControl.Location; }
			set
			{
				m_LMSTabControl.Location = value;
				ResizeTabControl();
			}
		}

		public int XOffset
		{
			get { return m_XOffset; }
			set
			{
				m_XOffset = value;
				ResizeTabControl();
			}
		}

		public int YOffset
		{
			get { return m_YOffset; }
			set
			{
				m_YOffset = value;
				ResizeTabControl();
			}
		}

		public int SelectedIndex
		{
			get { return m_LMSTabControl.SelectedIndex; }
			set { m_LMSTabControl.SelectedIndex = value; }
		}

		/// <summary>
		/// Shows or hides the experiments page; when shown it is the first page.
		/// </summary>
		public bool ShowExperimentPage
		{
			get { return m_LMSTabControl.TabPages.Contains(TabPageExperiments); }
			set
			{
				if (value)
				{
					if (!m_LMSTabControl.TabPages.Contains(TabPageExperiments))
					{
						m_LMSTabControl.TabPages.Insert(0, TabPageExperiments);
					}
				}
				else
				{
					m_LMSTabControl.TabPages.Remove(TabPageExperiments);
				}
			}
		}

		#endregion properties
	}
}
