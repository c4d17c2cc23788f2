/*
 * Hosts the quantify workflow's main tab control, with pages for charts, statistics and
 * calculators. The constructor docks every chart and statistics module into its page up front. An
 * observer on the quantification type and motion tool nodes then keeps visible only the modules
 * that fit the current selection. Switching pages writes the matching tab type to the GUI subject
 * node and triggers a subject update. When registration is requested, the panel is registered with
 * the GUI manager and unregistered on dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LASLife.GUI;

using VelmeTro.GUI;
using GUISubject;
using LASLife.Modules;
using Quantification;
using SoftwarePatterns;

namespace LASLife.TabPages
{
	/// <summary>
	/// The main-area tab control of the quantify workflow: the charts and the statistics of the
	/// current quantification type, and the ROI calculators. The selected page is published as the
	/// quantify tab type (eCharts, eStatistics, eCalculators).
	/// </summary>
	public class TabControlQuantifyMain : RALVONOPanel
	{
		#region members

		private bool m_bRegisterAtGUIManager;

		private RALVONOTabControl m_LMSTabControl;
		private TabPage TabPageCharts;
		private TabPage TabPageStatistics;
		private TabPage TabPageCalculators;

		// The pages' content follows the quantification type (and the motion tool).
		private Control m_IntensityCharts, m_Speed, m_Direction, m_TrackView, m_TrackChart;
		private Control m_IntensityStatistics, m_ColocStatistics, m_MotionStatistics;
		/// <summary>
		/// The observer is kept so that Dispose can release it.
		/// </summary>
		private IObserver m_Observer;

		#endregion members

		#region construction / destruction

		public TabControlQuantifyMain(bool bRegister)
		{
			m_bRegisterAtGUIManager = bRegister;
			InitializeComponent();

			// The chart and statistics modules are kept in fields so that ShowQuantificationType
			// can toggle them. The calculators module is not kept and is never hidden here.
			m_IntensityCharts = Add(TabPageCharts, new ModuleRepositoryQuantifyIntensityCharts(bRegister), DockStyle.Fill);
			m_Speed = Add(TabPageCharts, new ModuleRepositoryQuantifyMotionSpeedVector(bRegister), DockStyle.Fill);
			m_Direction = Add(TabPageCharts, new ModuleRepositoryQuantifyMotionDirectionVector(bRegister), DockStyle.Bottom);
			m_TrackView = Add(TabPageCharts, new ModuleQuantifyObjectTrackView(), DockStyle.Fill);
			m_TrackChart = Add(TabPageCharts, new ModuleQuantifyObjectTrackChart(), DockStyle.Bottom);
			m_IntensityStatistics = Add(TabPageStatistics, new ModuleRepositoryQuantifyStatistics(bRegister), DockStyle.Fill);
			m_ColocStatistics = Add(TabPageStatistics, new ModuleRepositoryQuantifyColocStatistics(bRegister), DockStyle.Fill);
			m_MotionStatistics = Add(TabPageStatistics, new ModuleRepositoryQuantifyMotionStatisticsVector(bRegister), DockStyle.Fill);
			Add(TabPageCalculators, new ModuleRepositoryQuantifyCalculators(bRegister, QuanificationLogic.Instance.StackProfileResults), DockStyle.Fill);
			m_Observer = SubjectManager.CreateObserver("TabControlQuantifyMain");
			m_Observer.Register(QuanificationLogic.Instance.QuantifyEntries.QuantificationType);
			m_Observer.Register(QuanificationLogic.Instance.QuantifyEntries.CurrentMotionTool);
			m_Observer.UpdateEvent += delegate { ShowQuantificationType(); };
			// Called once directly, so visibility is right before the first update arrives.
			ShowQuantificationType();

			m_LMSTabControl.SelectedIndexChanged += new EventHandler(m_LMSTabControl_SelectedIndexChanged);

			if (m_bRegisterAtGUIManager)
			{
				GUIManager.Instance().RegisterGUIElement(this);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The observer is disposed whether or not disposing is true, while GUI-manager
			// unregistration happens only when disposing.
			if (m_Observer != null)
				m_Observer.Dispose();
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
			this.TabPageCalculators = new TabPage();
			this.m_LMSTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_LMSTabControl
			// 
			this.m_LMSTabControl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.m_LMSTabControl.Controls.Add(this.TabPageCharts);
			this.m_LMSTabControl.Controls.Add(this.TabPageStatistics);
			this.m_LMSTabControl.Controls.Add(this.TabPageCalculators);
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
			// TabPageCalculators
			// 
			this.TabPageCalculators.BackColor = Color.FromArgb(165, 166, 161);
			this.TabPageCalculators.Name = "TabPageCalculators";
			this.TabPageCalculators.TabIndex = 2;
			this.TabPageCalculators.Text = "Calculators";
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

		/// <summary>
		/// Docks the module (250 pixels high where it docks at the bottom) into the page.
		/// </summary>
		private static Control Add(TabPage Page, Control Module, DockStyle Dock)
		{
			Module.Dock = Dock;
			// The 250-pixel height only matters for modules docked at the bottom, because Fill
			// docking sizes a control to the remaining area.
			Module.Height = 250;
			Page.Controls.Add(Module);
			return Module;
		}

		/// <summary>
		/// Shows the modules of the current quantification type: the intensity charts and
		/// statistics, the colocalisation statistics, or the motion charts and statistics of the
		/// vector or object tool.
		/// </summary>
		private void ShowQuantificationType()
		{
			EQuantification type = QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Value;
			bool vector = QuanificationLogic.Instance.QuantifyEntries.CurrentMotionTool.Value == EQuantifyMotionToolType.eVector;
			// For example, with eMotion and the vector tool, speed, direction and the motion
			// statistics show and everything else hides. With eColocalization, the intensity
			// charts show together with the colocalisation statistics.
			m_IntensityCharts.Visible = (type != EQuantification.eMotion);
			m_Speed.Visible = m_Direction.Visible = (type == EQuantification.eMotion && vector);
			m_TrackView.Visible = m_TrackChart.Visible = (type == EQuantification.eMotion && !vector);
			m_IntensityStatistics.Visible = (type == EQuantification.eIntensity);
			m_ColocStatistics.Visible = (type == EQuantification.eColocalization);
			m_MotionStatistics.Visible = (type == EQuantification.eMotion);
		}

		private void m_LMSTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Any other selection, including no selected tab, maps to eCharts.
			ETabControlQuantify type = (m_LMSTabControl.SelectedTab == TabPageStatistics) ? ETabControlQuantify.eStatistics
				: (m_LMSTabControl.SelectedTab == TabPageCalculators) ? ETabControlQuantify.eCalculators : ETabControlQuantify.eCharts;
			// The node is set before SubjectManager.Update is called, so the update runs with the
			// new tab type already stored.
			GUISubjectNode.Instance.QuantifyTabControlType.Set(type);
			SoftwarePatterns.SubjectManager.Update();
		}

		protected override void OnResize(EventArgs e)
		{
			// With the designer size of 624 by 512 and the tab control at (8, 12), the resize
			// gives 608 by 492, the size set in InitializeComponent.
			base.OnResize(e);
			// An 8 pixel margin to the right and bottom edges.
			m_LMSTabControl.Size = new Size(Width - (m_LMSTabControl.Location.X + 8), Height - (m_LMSTabControl.Location.Y + 8));
		}

		#endregion methods
	}
}
