using System;
using System.Drawing;
using System.Windows.Forms;

using LASLife.GUI;

using VelmeTro.GUI;
using SoftwarePatterns;
using BRABETIX;
using HWServerConnection;

namespace LASLife.TabPages
{
	/// <summary>
	/// The tool-side tab control of the acquire workflow: the experiments page, the acquire page
	/// and the setup page. The acquire and setup pages show the confocal or the camera controls,
	/// after the active data source. Wizards put their workflow page in front.
	/// </summary>
	public class TabControlAcquire : RALVONOPanel
	{
		#region members

		private bool m_bRegisterAtGUIManager;
		private IObserver m_Observer;

		/// <summary>
		/// Right and bottom margins kept between the tab control and this panel's edges.
		/// </summary>
		private int m_XOffset = 4;
		private int m_YOffset = 8;

		private RALVONOTabControl m_LMSTabControl;
		private TabPage TabPageExperiments;
		private TabPage TabPageAquire;
		private TabPage TabPageSetup;

		private TabPageExperimentTree m_TabPageExperimentTree;
		private TabPageAcquisition m_TabPageAcquisition;
		private TabPageAcquisitionWF m_TabPageAcquisitionWF;
		private TabPageSetup m_TabPageSetup;
		private TabPageSetupWF m_TabPageSetupWF;

		#endregion members

		#region construction / destruction

		/// <summary>
		/// bRegister decides whether this control (and its confocal acquisition page) registers at
		/// the GUI manager; wizards build their own unregistered copies.
		/// </summary>
		public TabControlAcquire(bool bRegister)
		{
			m_bRegisterAtGUIManager = bRegister;
			InitializeComponent();

			m_TabPageExperimentTree = new TabPageExperimentTree();
			m_TabPageExperimentTree.Dock = DockStyle.Fill;
			TabPageExperiments.Controls.Add(m_TabPageExperimentTree);
			SetDataSourcePages();

			m_Observer = SubjectManager.CreateObserver("TabControlAcquire");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType);

			if (m_bRegisterAtGUIManager)
			{
				GUIManager.Instance().RegisterGUIElement(this);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			if (disposing && m_bRegisterAtGUIManager)
			{
				GUIManager.Instance().UnRegisterGUIElement(this);
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_LMSTabControl = new RALVONOTabControl();
			this.TabPageExperiments = new TabPage();
			this.TabPageAquire = new TabPage();
			this.TabPageSetup = new TabPage();
			this.m_LMSTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_LMSTabControl
			// 
			this.m_LMSTabControl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.m_LMSTabControl.Controls.Add(this.TabPageExperiments);
			this.m_LMSTabControl.Controls.Add(this.TabPageAquire);
			this.m_LMSTabControl.Controls.Add(this.TabPageSetup);
			this.m_LMSTabControl.Font = new Font("UniversCond", 8f, FontStyle.Bold);
			this.m_LMSTabControl.ItemSize = new Size(334, 31);
			this.m_LMSTabControl.LMSContextMenu = null;
			this.m_LMSTabControl.Location = new Point(11, 12);
			this.m_LMSTabControl.Name = "m_LMSTabControl";
			this.m_LMSTabControl.Size = new Size(337, 555);
			this.m_LMSTabControl.SizeMode = TabSizeMode.Fixed;
			this.m_LMSTabControl.TabIndex = 0;
			// 
			// TabPageExperiments
			// 
			this.TabPageExperiments.BackColor = Color.FromArgb(165, 166, 161);
			this.TabPageExperiments.Location = new Point(4, 35);
			this.TabPageExperiments.Name = "TabPageExperiments";
			this.TabPageExperiments.Size = new Size(329, 517);
			this.TabPageExperiments.TabIndex = 0;
			this.TabPageExperiments.Text = "Experiments";
			// 
			// TabPageAquire
			// 
			this.TabPageAquire.BackColor = Color.FromArgb(165, 166, 161);
			this.TabPageAquire.Location = new Point(4, 35);
			this.TabPageAquire.Name = "TabPageAquire";
			this.TabPageAquire.Size = new Size(329, 517);
			this.TabPageAquire.TabIndex = 1;
			this.TabPageAquire.Text = "Acquire";
			// 
			// TabPageSetup
			// 
			this.TabPageSetup.BackColor = Color.FromArgb(165, 166, 161);
			this.TabPageSetup.Location = new Point(4, 35);
			this.TabPageSetup.Name = "TabPageSetup";
			this.TabPageSetup.Size = new Size(329, 517);
			this.TabPageSetup.TabIndex = 2;
			this.TabPageSetup.Text = "Setup";
			// 
			// TabControlAcquire
			// 
			this.BackColor = SystemColors.Control;
			this.Controls.Add(this.m_LMSTabControl);
			this.Name = "TabControlAcquire";
			this.Size = new Size(352, 575);
			this.m_LMSTabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion construction / destruction

		#region events

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType))
			{
				SetDataSourcePages();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ResizeTabControl();
		}

		#endregion events

		#region methods

		/// <summary>
		/// The camera data source gets the widefield acquisition and setup pages, every other data
		/// source the confocal ones. Pages are created when first needed and kept.
		/// </summary>
		private void SetDataSourcePages()
		{
			EDataSource dataSource = (EDataSource)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value;
			Control acquire;
			Control setup;
			if (dataSource == EDataSource.eDataSourceCamera)
			{
				acquire = TabPageAcquisitionWF;
				if (m_TabPageSetupWF == null)
				{
					m_TabPageSetupWF = new TabPageSetupWF();
				}
				setup = m_TabPageSetupWF;
			}
			else
			{
				if (m_TabPageAcquisition == null)
				{
					m_TabPageAcquisition = new TabPageAcquisition(m_bRegisterAtGUIManager);
				}
				acquire = m_TabPageAcquisition;
				if (m_TabPageSetup == null)
				{
					m_TabPageSetup = new TabPageSetup();
				}
				setup = m_TabPageSetup;
			}
			SetPageContent(TabPageAquire, acquire);
			SetPageContent(TabPageSetup, setup);
		}

		private static void SetPageContent(TabPage Page, Control Content)
		{
			if (Page.Controls.Contains(Content))
			{
				return;
			}
			Page.Controls.Clear();
			Content.Dock = DockStyle.Fill;
			Page.Controls.Add(Content);
		}

		private void ResizeTabControl()
		{
			// The tab control fills the panel from its own location, minus the offsets.
			m_LMSTabControl.Size = new Size(Width - (m_LMSTabControl.Location.X + m_XOffset), Height - (m_LMSTabControl.Location.Y + m_YOffset));
		}

		/// <summary>
		/// Shows or hides one of the three pages; a shown page keeps its place among the three.
		/// </summary>
		private void SetPageVisible(TabPage Page, bool Visible)
		{
			if (!Visible)
			{
				m_LMSTabControl.TabPages.Remove(Page);
				return;
			}
			if (m_LMSTabControl.TabPages.Contains(Page))
			{
				return;
			}
			TabPage[] order = new TabPage[] { TabPageExperiments, TabPageAquire, TabPageSetup };
			int index = 0;
			foreach (TabPage page in order)
			{
				if (page == Page)
				{
					break;
				}
				if (m_LMSTabControl.TabPages.Contains(page))
				{
					index = m_LMSTabControl.TabPages.IndexOf(page) + 1;
				}
			}
			m_LMSTabControl.TabPages.Insert(index, Page);
		}

		/// <summary>
		/// Puts a page with the control in front of all pages; bSelect selects it.
		/// </summary>
		public void InsertWorkflowTabPage(string sPageText, Control control, bool bSelect)
		{
			TabPage page = new TabPage();
			page.Text = sPageText;
			page.BackColor = TabPageAquire.BackColor;
			control.Dock = DockStyle.Fill;
			page.Controls.Add(control);
			m_LMSTabControl.TabPages.Insert(0, page);
			if (bSelect)
			{
				m_LMSTabControl.SelectedTab = page;
			}
		}

		/// <summary>
		/// Removes the workflow page that holds the control; the control itself is kept.
		/// </summary>
		public void RemoveWorkflowTabPage(Control control)
		{
			if (control == null)
			{
				return;
			}
			foreach (TabPage page in m_LMSTabControl.TabPages)
			{
				if (page.Controls.Contains(control))
				{
					page.Controls.Remove(control);
					m_LMSTabControl.TabPages.Remove(page);
					page.Dispose();
					return;
				}
			}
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

		public bool ShowExperimentPage
		{
			get { return TabPageExperimentsVisible; }
			set { TabPageExperimentsVisible = value; }
		}

		public bool TabPageExperimentsVisible
		{
			get { return m_LMSTabControl.TabPages.Contains(TabPageExperiments); }
			set { SetPageVisible(TabPageExperiments, value); }
		}

		public bool TabPageAcquireVisible
		{
			get { return m_LMSTabControl.TabPages.Contains(TabPageAquire); }
			set { SetPageVisible(TabPageAquire, value); }
		}

		public bool TabPageSetupVisible
		{
			get { return m_LMSTabControl.TabPages.Contains(TabPageSetup); }
			set { SetPageVisible(TabPageSetup, value); }
		}

		/// <summary>
		/// The camera acquisition page; created on first use.
		/// </summary>
		public TabPageAcquisitionWF TabPageAcquisitionWF
		{
			get
			{
				if (m_TabPageAcquisitionWF == null)
				{
					m_TabPageAcquisitionWF = new TabPageAcquisitionWF();
				}
				return m_TabPageAcquisitionWF;
			}
		}

		#endregion properties
	}
}
