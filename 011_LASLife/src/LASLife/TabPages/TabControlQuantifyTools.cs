/*
 * Hosts the quantify workflow's tool-side tab control, with an experiment-tree page and a
 * quantify-tools page, and starts on the tools page. When the user switches pages, it writes
 * eExperiment or eTools to the GUI subject node and triggers a subject update, then re-raises the
 * change through its own SelectedIndexChanged event. The SelectedIndex property reads and writes
 * the inner tab control directly. GUI-manager registration is optional and is undone on dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LASLife.GUI;

using VelmeTro.GUI;
using GUISubject;

namespace LASLife.TabPages
{
	/// <summary>
	/// The tool-side tab control of the quantify workflow: the experiments page and the tools
	/// page. The selected page is published as the quantify tab type (eExperiment, eTools).
	/// </summary>
	public class TabControlQuantifyTools : RALVONOPanel
	{
		#region members

		private bool m_bRegisterAtGUIManager;

		private RALVONOTabControl m_LMSTabControl;
		private TabPage TabPageExperiments;
		private TabPage TabPageTools;

		#endregion members

		#region events

		/// <summary>
		/// Raised after another page was selected.
		/// </summary>
		public event EventHandler SelectedIndexChanged;

		#endregion events

		#region construction / destruction

		public TabControlQuantifyTools(bool bRegister)
		{
			m_bRegisterAtGUIManager = bRegister;
			InitializeComponent();

			TabPageExperimentTree experimentTree = new TabPageExperimentTree();
			experimentTree.Dock = DockStyle.Fill;
			TabPageExperiments.Controls.Add(experimentTree);
			TabPageQuantifyTools tools = new TabPageQuantifyTools(bRegister);
			tools.Dock = DockStyle.Fill;
			TabPageTools.Controls.Add(tools);

			// Tools is selected before the handler is attached, so this initial choice neither
			// publishes a tab type nor raises SelectedIndexChanged.
			m_LMSTabControl.SelectedIndex = 1;
			m_LMSTabControl.SelectedIndexChanged += new EventHandler(m_LMSTabControl_SelectedIndexChanged);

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

		private void InitializeComponent()
		{
			this.m_LMSTabControl = new RALVONOTabControl();
			this.TabPageExperiments = new TabPage();
			this.TabPageTools = new TabPage();
			this.m_LMSTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_LMSTabControl
			// 
			this.m_LMSTabControl.Dock = DockStyle.Fill;
			this.m_LMSTabControl.Controls.Add(this.TabPageExperiments);
			this.m_LMSTabControl.Controls.Add(this.TabPageTools);
			this.m_LMSTabControl.Font = new Font("UniversCond", 8f, FontStyle.Bold);
			this.m_LMSTabControl.ItemSize = new Size(160, 31);
			this.m_LMSTabControl.LMSContextMenu = null;
			this.m_LMSTabControl.Name = "m_LMSTabControl";
			this.m_LMSTabControl.SizeMode = TabSizeMode.Fixed;
			this.m_LMSTabControl.TabIndex = 0;
			// 
			// TabPageExperiments
			// 
			this.TabPageExperiments.BackColor = Color.FromArgb(165, 166, 161);
			this.TabPageExperiments.Name = "TabPageExperiments";
			this.TabPageExperiments.TabIndex = 0;
			this.TabPageExperiments.Text = "Experiments";
			// 
			// TabPageTools
			// 
			this.TabPageTools.BackColor = Color.FromArgb(165, 166, 161);
			this.TabPageTools.Name = "TabPageTools";
			this.TabPageTools.TabIndex = 1;
			this.TabPageTools.Text = "Tools";
			// 
			// TabControlQuantifyTools
			// 
			this.Controls.Add(this.m_LMSTabControl);
			this.Name = "TabControlQuantifyTools";
			this.Size = new Size(352, 575);
			this.m_LMSTabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion construction / destruction

		#region methods

		private void m_LMSTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Any selection other than Experiments, including none, is published as eTools.
			ETabControlQuantify type = (m_LMSTabControl.SelectedTab == TabPageExperiments) ? ETabControlQuantify.eExperiment : ETabControlQuantify.eTools;
			GUISubjectNode.Instance.QuantifyTabControlType.Set(type);
			SoftwarePatterns.SubjectManager.Update();
			// The event is raised only after the tab type is stored and the update has run, and
			// only when it has subscribers.
			if (SelectedIndexChanged != null)
			{
				SelectedIndexChanged(this, e);
			}
		}

		#endregion methods

		#region properties

		public int SelectedIndex
		{
			get { return m_LMSTabControl.SelectedIndex; }
			set { m_LMSTabControl.SelectedIndex = value; }
		}

		#endregion properties
	}
}
