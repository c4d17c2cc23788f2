using System;
using System.Drawing;
using System.Windows.Forms;

using LASLife.GUI;

using VelmeTro.GUI;
using GUISubject;

namespace LASLife.TabPages
{
	/// <summary>
	/// The main-area tab control of the quantify workflow: the intensity charts and the
	/// statistics of the current quantification. The selected page is published as the quantify
	/// tab type (eCharts, eStatistics).
	/// </summary>
	public class TabControlQuantifyMain : RALVONOPanel
	{
		#region members

		private bool m_bRegisterAtGUIManager;

		private RALVONOTabControl m_LMSTabControl;
		private TabPage TabPageCharts;
		private TabPage TabPageStatistics;

		#endregion members

		#region construction / destruction

		public TabControlQuantifyMain(bool bRegister)
		{
			m_bRegisterAtGUIManager = bRegister;
			InitializeComponent();

			ModuleRepositoryQuantifyIntensityCharts charts = new ModuleRepositoryQuantifyIntensityCharts(bRegister);
			charts.Dock = DockStyle.Fill;
			TabPageCharts.Controls.Add(charts);
			ModuleRepositoryQuantifyStatistics statistics = new ModuleRepositoryQuantifyStatistics(bRegister);
			statistics.Dock = DockStyle.Fill;
			TabPageStatistics.Controls.Add(statistics);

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
			this.TabPageCharts = new TabPage();
			this.TabPageStatistics = new TabPage();
			this.m_LMSTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_LMSTabControl
			// 
			this.m_LMSTabControl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.m_LMSTabControl.Controls.Add(this.TabPageCharts);
			this.m_LMSTabControl.Controls.Add(this.TabPageStatistics);
			this.m_LMSTabControl.Font = new Font("UniversCond", 8f, FontStyle.Bold);
			this.m_LMSTabControl.ItemSize = new Size(200, 31);
			this.m_LMSTabControl.LMSContextMenu = null;
			this.m_LMSTabControl.Location = new Point(8, 12);
			this.m_LMSTabControl.Name = "m_LMSTabControl";
			this.m_LMSTabControl.Size = new Size(608, 492);
			this.m_LMSTabControl.SizeMode = TabSizeMode.Fixed;
			this.m_LMSTabControl.TabIndex = 0;
			// 
			// TabPageCharts
			// 
			this.TabPageCharts.BackColor = Color.FromArgb(165, 166, 161);
			this.TabPageCharts.Name = "TabPageCharts";
			this.TabPageCharts.TabIndex = 0;
			this.TabPageCharts.Text = "Charts";
			// 
			// TabPageStatistics
			// 
			this.TabPageStatistics.BackColor = Color.FromArgb(165, 166, 161);
			this.TabPageStatistics.Name = "TabPageStatistics";
			this.TabPageStatistics.TabIndex = 1;
			this.TabPageStatistics.Text = "Statistics";
			// 
			// TabControlQuantifyMain
			// 
			this.Controls.Add(this.m_LMSTabControl);
			this.Name = "TabControlQuantifyMain";
			this.Size = new Size(624, 512);
			this.m_LMSTabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion construction / destruction

		#region methods

		private void m_LMSTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			ETabControlQuantify type = (m_LMSTabControl.SelectedTab == TabPageStatistics) ? ETabControlQuantify.eStatistics : ETabControlQuantify.eCharts;
			GUISubjectNode.Instance.QuantifyTabControlType.Set(type);
			SoftwarePatterns.SubjectManager.Update();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// An 8 pixel margin to the right and bottom edges.
			m_LMSTabControl.Size = new Size(Width - (m_LMSTabControl.Location.X + 8), Height - (m_LMSTabControl.Location.Y + 8));
		}

		#endregion methods
	}
}
