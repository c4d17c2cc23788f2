namespace LASLife.FRETWizard 
{
	using System;
	using Quantification;
	using System.Windows.Forms;
	using SoftwarePatterns;
	using LASLife.GUI;
	using GUISubject;
	using VelmeTro.GUI;
	using System.Drawing;
	using VelmeTro.General;
	using ResLibrary;
	using LASLife.Modules;

	/// <summary>
	/// This module displays the window for the statistics of
	/// automatic quantification. 
	/// <remarks></remarks>
	/// </summary>
	public class TabControlFRET_AB_EvaluationMain:Control
	{
		/// <summary>Reference to the observer patten IObsever</summary>
		private SoftwarePatterns.IObserver				m_Observer;

		RALVONOTabControl									m_TabControl;
		/// <summary>TabPage for statistics</summary>
		TabPage m_TabPageStatistics;
		/// <summary>The statistics module</summary>
		private ModuleQuantifySingleStatisticsDisplay			ModuleStatistics;		
		/// <summary>Current results collection</summary>
		QuantificationResultsCollection					m_ResultsCollection;
		/// <summary>Dummy quantification subject entries</summary>
		ChartSubjectEntries m_DummyQEntries;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ResultsCollection"></param>
		public TabControlFRET_AB_EvaluationMain(QuantificationResultsCollection ResultsCollection)
		{
			m_ResultsCollection = ResultsCollection;

			// Create a dummy quantification subject entry
			m_DummyQEntries = new ChartSubjectEntries("FRETAB Dummy");

			//observer for subjects
			m_Observer = SubjectManager.CreateObserver("TabControlFRET_AB_EvaluationMain");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			// Both monitor subjects are registered so that OnUpdateObserver sees changes to either
			// of them.
			m_Observer.Register(GUISubjectNode.Instance.SecondMonitorSystem);
			m_Observer.Register(GUISubjectNode.Instance.IsOneMonitorSolution);

			// InitModule runs before CreateControls, so the control is registered with the GUI
			// manager before its children exist.
			InitModule();
			CreateControls();
		}

		/// <summary>
		/// Desctructor handling unmanaged resources.
		/// </summary>
		protected override void Dispose(bool disposing) 
		{
			// The observer is released on both the dispose path and the finalizer path. The GUI
			// manager entry and the dummy entries are released only when disposing is true.
			if (m_Observer != null)
			{
				// ..remove observer
				m_Observer.Dispose();
			}
			if(disposing)
			{
				// Deregister module
				GUIManager.Instance().UnRegisterGUIElement(this);
				m_DummyQEntries.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Event handling

		/// <summary>
		/// Handles the update events 
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if(m_Observer.HasEntryChanged(GUISubjectNode.Instance.SecondMonitorSystem) ||
				m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsOneMonitorSolution))
			{
				SetOneMonitorSolution();
			}
		}

		/// <summary>
		/// Resize
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);

			// The tab control keeps an 8-pixel margin on the right and bottom. Its location is
			// (11, 12), so a 300x200 control gives a 281x180 tab control.
			m_TabControl.Size = new Size(Width-(m_TabControl.Location.X+8), Height-(m_TabControl.Location.Y+8));
		}

		#endregion

		#region Initialisation of module
		/// <summary>
		/// Module initialisation
		/// </summary>
		protected void InitModule()
		{
			Name = "TabControlFRET_AB_EvaluationMain";

			// Register as a GUI element
			GUIManager.Instance().RegisterGUIElement(this);
		}

		/// <summary>
		/// Creates the child controls
		/// </summary>
		protected void CreateControls()
		{
			CreateTabControl();
			CreateModules();
		}

		/// <summary>
		/// Create the tab control
		/// </summary>
		protected void CreateTabControl()
		{
			m_TabControl		= new RALVONOTabControl();
			m_TabPageStatistics	= new TabPage();

			m_TabControl.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
			m_TabControl.Font = FontHelper.GetUnivers57Font(8, FontStyle.Bold);
			m_TabControl.Location = new Point(11, 12);
			m_TabControl.Name = "m_TabControl";
			m_TabControl.SizeMode = TabSizeMode.Fixed;
			
			m_TabPageStatistics.BackColor = Color.FromArgb(165, 166, 161);
			m_TabPageStatistics.Name = "m_TabPageStatistics";
			m_TabPageStatistics.Text = ResObj.Instance.GetString("ID_TabControl_QuantifyMain_TabPageStatistics");
			m_TabControl.Controls.Add(m_TabPageStatistics);

			m_TabControl.SelectedIndexChanged += new System.EventHandler(m_TabControl_SelectedIndexChanged);
			// The handler is attached before the index is set, so setting the index may already
			// call it; it is empty.
			m_TabControl.SelectedIndex = 0;			
			
			Controls.Add(m_TabControl);
			
			m_TabPageStatistics.Visible = true;
		}

		/// <summary>
		/// Creates the modules
		/// </summary>
		protected void CreateModules()
		{
			// Create results statistics module
			ModuleStatistics = new ModuleQuantifySingleStatisticsDisplay(m_DummyQEntries, m_ResultsCollection);
			ModuleStatistics.Dock = DockStyle.Fill;
			//Add the help button
			ModuleStatistics.HelpIcon=true;
			// Clicking help publishes this control's name as the HelpID subject; Update then
			// notifies the observers.
			ModuleStatistics.HelpClicked += new System.EventHandler(Panel_HelpClicked);
			ModuleStatistics.Visible = true;
			m_TabPageStatistics.Controls.Add(ModuleStatistics);
			ModuleStatistics.LinkHelp("DLG_fret_ab_evaluation_statistics.html");
		}
		

		private void Panel_HelpClicked(object sender, EventArgs e)
		{
			GUISubjectNode.Instance.HelpID.Set("TabControlFRET_AB_EvaluationMain");
			m_Observer.Update();
		}

		#endregion
	

		#region Handling One monitor solution versus 2 monitor solution
		protected void SetOneMonitorSolution()
		{
			//no GUI changes are required

		}
		#endregion

		private void m_TabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

	}
}
