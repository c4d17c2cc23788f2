using System;
using System.Windows.Forms;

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
	public class TabControlAcquire : TabControlStepBase
	{
		#region members

		private IObserver m_Observer;

		private TabPage TabPageAquire;
		private TabPage TabPageSetup;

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
			: base("TabControlAcquire", bRegister)
		{
			TabPageAquire = NewPage("TabPageAquire", "Acquire");
			TabPageSetup = NewPage("TabPageSetup", "Setup");
			SetDataSourcePages();

			m_Observer = SubjectManager.CreateObserver("TabControlAcquire");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType);
		}

		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Adds an empty page behind the existing ones; its content follows the data source.
		/// </summary>
		private TabPage NewPage(string sName, string sText)
		{
			TabPage page = new TabPage();
			page.BackColor = TabPageExperiments.BackColor;
			page.Name = sName;
			page.Text = sText;
			m_LMSTabControl.TabPages.Add(page);
			return page;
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
					if (m_bRegisterAtGUIManager)
						LASLife.GUI.GUIManager.Instance().RegisterGUIElement(m_TabPageSetup);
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

		public bool TabPageExperimentsVisible
		{
			get { return ShowExperimentPage; }
			set { ShowExperimentPage = value; }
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
