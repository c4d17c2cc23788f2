using System;
using System.Collections;
using System.Windows.Forms;

using SoftwarePatterns;
using BRABETIX;
using CommonDataStructures;
using CommonDataStructures.License;
using GUISubject;
using HWServerConnection;

namespace LASLife.GUI
{
	/// <summary>
	/// Singleton that lays out the main window by the GUI definition (GUI.xml): controls register
	/// themselves, and in each workflow the modules the definition names are shown, moved and
	/// sized, the others of the definition hidden. It also fills the workflow bar items and the
	/// available configurations of the GUI subject node, and disables frames through it.
	/// </summary>
	public class GUIManager
	{
		#region fields

		/// <summary>
		/// Set from the command line (/onemonitor) before the main frame is built.
		/// </summary>
		public static bool StartUpOneMonitor;

		/// <summary>
		/// Set from the command line (/twomonitors) before the main frame is built.
		/// </summary>
		public static bool StartUpTwoMonitors;

		/// <summary>
		/// Definition branch used when the current system type has none of its own.
		/// </summary>
		private const string DEFAULT_SYSTEM = "Default";

		private static GUIManager m_Instance;

		/// <summary>
		/// Registered controls in the order they registered; they are found by their current Name.
		/// </summary>
		private ArrayList m_RegisteredControls = new ArrayList();

		private GUIDefinitionStructure m_GUIDefStruct = new GUIDefinitionStructure();
		private IObserver m_Observer;

		#endregion fields

		#region construction

		/// <summary>
		/// Reads the GUI definition, applies the monitor switches of the command line to the GUI
		/// subject node and fills the workflow bar and configuration tables for the current system.
		/// </summary>
		private GUIManager()
		{
			new GUIDefinitionParser(m_GUIDefStruct);

			if (StartUpOneMonitor)
			{
				GUISubjectNode.Instance.IsOneMonitorSolution.Set(true);
				GUISubjectNode.Instance.SecondMonitorSystem.Set(false);
			}
			if (StartUpTwoMonitors)
			{
				GUISubjectNode.Instance.IsOneMonitorSolution.Set(false);
				GUISubjectNode.Instance.SecondMonitorSystem.Set(true);
			}

			m_Observer = SubjectManager.CreateObserver("GUIManager");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(GUISubjectNode.Instance.WorkflowBar);
			m_Observer.Register(GUISubjectNode.Instance.IsOneMonitorSolution);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType);

			UpdateDefinitionTables();
		}

		/// <summary>
		/// Creates the manager on the first call and returns the same instance afterwards.
		/// </summary>
		public static GUIManager Instance()
		{
			if (m_Instance == null)
			{
				m_Instance = new GUIManager();
			}
			return m_Instance;
		}

		#endregion construction

		#region registration

		/// <summary>
		/// Registers a control; it is found by the Name it has when asked for.
		/// </summary>
		public void RegisterGUIElement(Control Element)
		{
			if (Element != null && !m_RegisteredControls.Contains(Element))
			{
				m_RegisteredControls.Add(Element);
			}
		}

		public void UnRegisterGUIElement(Control Element)
		{
			m_RegisteredControls.Remove(Element);
		}

		/// <summary>
		/// The control last registered under the name, or null when none is.
		/// </summary>
		public Control GetRegisteredControl(string Name)
		{
			for (int i = m_RegisteredControls.Count - 1; i >= 0; i--)
			{
				Control control = (Control)m_RegisteredControls[i];
				if (control.Name == Name)
				{
					return control;
				}
			}
			return null;
		}

		/// <summary>
		/// True when a control is registered under the name, is not disposed and is visible.
		/// </summary>
		public bool IsVisible(string Name)
		{
			Control control = GetRegisteredControl(Name);
			return control != null && !control.IsDisposed && control.Visible;
		}

		#endregion registration

		#region frames

		/// <summary>
		/// Disables (or enables again) the frames the mode names: eAll the main window and the
		/// image window, eMainWindow the main window, eViewer the image window. The main frame
		/// and the viewer observe these entries.
		/// </summary>
		public void DisableFrames(GUIDisableMode Mode, bool Disable)
		{
			switch (Mode)
			{
				case GUIDisableMode.eAll:
					GUISubjectNode.Instance.DisableAllFrames.Set(Disable);
					break;
				case GUIDisableMode.eMainWindow:
					GUISubjectNode.Instance.DisableMainFrame.Set(Disable);
					break;
				case GUIDisableMode.eViewer:
					GUISubjectNode.Instance.DisableImageWindow.Set(Disable);
					break;
			}
			SubjectManager.Update();
		}

		/// <summary>
		/// Lays out the modules of the current workflow by the definition and lets every module
		/// observer see the entries changed so far.
		/// </summary>
		public void TriggerModulesUpdate()
		{
			UpdateDefinitionTables();
			ApplyWorkflow();
			SubjectManager.Update();
		}

		/// <summary>
		/// Shows the wizard panel of the main frame over the whole frame when the server is in a
		/// wizard mode (the modes after eATLUIModeWizard) or the FCS wizard is on.
		/// </summary>
		public void ShowWizard()
		{
			MainFrame frame = MainFrame.Instance;
			if (frame == null)
			{
				return;
			}
			int atlMode = ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
			bool bWizard = atlMode > (int)EATLUIMode.eATLUIModeWizard
				|| (bool)GUISubjectNode.Instance.IsFCSwizard.Get();
			if (!bWizard)
			{
				return;
			}
			frame.WizardPanel.Location = new System.Drawing.Point(0, 0);
			frame.WizardPanel.Size = frame.Size;
			frame.WizardPanel.BringToFront();
			frame.WizardPanel.Visible = true;
		}

		/// <summary>
		/// Puts the wizard of the server's mode into the main frame's wizard panel: the well plate
		/// screening while it is active, the FCS wizard while it is on in the normal ATL mode, else
		/// the wizard of the ATL mode. A wizard already there stays when it is the mode's (or the
		/// mode is another wizard mode that has no panel of its own); without a wizard the panel
		/// is emptied, which disposes the wizard that was there.
		/// </summary>
		public void CreateWizard(Control WizardPanel)
		{
			ServerStateNode_Acquire acquire = ServerStateNode_Root.Instance.Acquire;
			EATLUIMode mode = (EATLUIMode)acquire.ATL.ATLMode.Value;
			Control current = (WizardPanel.Controls.Count > 0) ? WizardPanel.Controls[0] : null;
			Type wizard = null;
			if (acquire.WellPlateScreening.IsWellPlateScreeningActive.Value && acquire.WellPlateScreening.CanDoWellPlateScreening.Value)
				wizard = typeof(LASLife.WPSWizard.WPSWizardPanel);
			else if ((bool)GUISubjectNode.Instance.IsFCSwizard.Get() && acquire.FCS.CanDoFCS.Value && mode == EATLUIMode.eATLUIModeOff)
				wizard = typeof(LASLife.FCSWizard.FCSWizardPanel);
			else if (mode == EATLUIMode.eATLUIModeWizardFRAP || mode == EATLUIMode.eFRAPBeforeContinuousBleaching || mode == EATLUIMode.eAUM_PGI)
				wizard = typeof(LASLife.FRAPWizard.FRAPWizardPanel);
			else if (mode == EATLUIMode.eATLUIModeWizardFRAP_XT)
				wizard = typeof(LASLife.FRAPWizard.FRAPWizardPanelXT);
			else if (mode == EATLUIMode.eATLUIModeWizardFRET_AB || mode == EATLUIMode.eATLUIModeWizardFRET_SE)
				wizard = typeof(LASLife.FRETWizard.FRETWizardPanel);
			else if (mode == EATLUIMode.eATLUIModeWizardFCS)
				wizard = typeof(LASLife.NewFCSWizard.FCSWizardPanel);
			else if (mode == EATLUIMode.eATLUIModeWizardFLIM)
				wizard = typeof(LASLife.FLIM.FLIMWizardPanel);
			else if (mode == EATLUIMode.GIST)
				wizard = typeof(LASLife.GIST.GISTWizardPanel);
			else if (mode == EATLUIMode.eMatrixScreenerMode)
				wizard = typeof(LASLife.MatrixScreener.MSWizardPanel);
			else if ((int)mode > (int)EATLUIMode.eATLUIModeWizard && mode != EATLUIMode.eATLUIModeGuiPreview && mode != EATLUIMode.eATLUIModeHardware && current != null)
				wizard = current.GetType();

			// the FRET wizard is one panel for both methods: a switch of method builds it anew
			bool fret = (mode == EATLUIMode.eATLUIModeWizardFRET_AB || mode == EATLUIMode.eATLUIModeWizardFRET_SE);
			if (current != null && current.GetType() == wizard && (!fret || mode.Equals(current.Tag)))
				return;
			while (WizardPanel.Controls.Count > 0)
				WizardPanel.Controls[0].Dispose();
			if (wizard == null)
				return;
			Control control = fret
				? new LASLife.FRETWizard.FRETWizardPanel(mode == EATLUIMode.eATLUIModeWizardFRET_SE)
				: (Control)Activator.CreateInstance(wizard, true);
			control.Tag = mode;
			control.Dock = DockStyle.Fill;
			WizardPanel.Controls.Add(control);
		}

		#endregion frames

		#region GUI definition

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
			{
				UpdateDefinitionTables();
			}
			if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.WorkflowBar) ||
				m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsOneMonitorSolution) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
			{
				ApplyWorkflow();
			}
		}

		/// <summary>
		/// Key of the definition branch of the current system: its own when the definition has
		/// one for the system type, else the default one.
		/// </summary>
		private string SystemKey()
		{
			string systemName = ((ESystemType)(int)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Value).ToString();
			string key = GUIDefinitionParser.N_ROOT + "/" + GUIDefinitionParser.N_SYSTEM + "/" + systemName + "/";
			if (m_GUIDefStruct.GetTable(key) == null)
			{
				key = GUIDefinitionParser.N_ROOT + "/" + GUIDefinitionParser.N_SYSTEM + "/" + DEFAULT_SYSTEM + "/";
			}
			return key;
		}

		/// <summary>
		/// Key of the branch that defines the GUI in the current UI mode: the special branch of
		/// the mode when it exists and uses the definition, else the base branch.
		/// </summary>
		private string ConfigurationKey(string SystemKey)
		{
			string mode = ((EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value).ToString();
			string specialKey = SystemKey + GUIDefinitionParser.N_SPECIALGUI + "/" + mode + "/";
			Hashtable behavior = m_GUIDefStruct.GetTable(specialKey + GUIDefinitionParser.N_BEHAVIOR + "/");
			if (behavior != null)
			{
				GUIDefinitionStructure.GUI_UIModeBehavior uiBehavior = behavior[GUIDefinitionParser.N_BEHAVIOR] as GUIDefinitionStructure.GUI_UIModeBehavior;
				if (uiBehavior != null && uiBehavior.UseGUIDefinition)
				{
					return specialKey;
				}
			}
			return SystemKey + GUIDefinitionParser.N_BASEGUI + "/";
		}

		/// <summary>
		/// Puts the visible workflow bar items and the configuration modules of the current system
		/// into the GUI subject node.
		/// </summary>
		private void UpdateDefinitionTables()
		{
			string systemKey = SystemKey();

			Hashtable workflowBarItems = new Hashtable();
			Hashtable workflowBar = m_GUIDefStruct.GetTable(ConfigurationKey(systemKey) + GUIDefinitionParser.N_WORKFLOWBAR + "/");
			if (workflowBar == null)
			{
				workflowBar = m_GUIDefStruct.GetTable(systemKey + GUIDefinitionParser.N_BASEGUI + "/" + GUIDefinitionParser.N_WORKFLOWBAR + "/");
			}
			if (workflowBar != null)
			{
				foreach (DictionaryEntry entry in workflowBar)
				{
					GUIDefinitionStructure.GUI_WorkflowBar item = entry.Value as GUIDefinitionStructure.GUI_WorkflowBar;
					if (item != null && item.Visible)
					{
						workflowBarItems[item.eWorkflowBar] = item;
					}
				}
			}
			GUISubjectNode.Instance.WorkflowBarItems.Set(workflowBarItems);

			Hashtable configuration = m_GUIDefStruct.GetTable(systemKey + GUIDefinitionParser.N_CONFIG + "/");
			GUISubjectNode.Instance.AvailableConfigIcons.Set(configuration != null ? (Hashtable)configuration.Clone() : new Hashtable());
		}

		/// <summary>
		/// Shows, places and enables the registered modules the definition names for the current
		/// workflow, and hides the modules it names for other workflows only.
		/// </summary>
		private void ApplyWorkflow()
		{
			string configurationKey = ConfigurationKey(SystemKey());
			string workflow = ((EWorkflowBar)GUISubjectNode.Instance.WorkflowBar.Get()).ToString();
			Hashtable current = m_GUIDefStruct.GetTable(configurationKey + workflow + "/");
			if (current == null)
			{
				return;
			}
			bool bOneMonitor = (bool)GUISubjectNode.Instance.IsOneMonitorSolution.Get();

			// modules of the other workflows of this branch are hidden first
			foreach (EWorkflowBar other in Enum.GetValues(typeof(EWorkflowBar)))
			{
				Hashtable modules = m_GUIDefStruct.GetTable(configurationKey + other.ToString() + "/");
				if (modules == null || modules == current)
				{
					continue;
				}
				foreach (string moduleID in modules.Keys)
				{
					Control control = GetRegisteredControl(moduleID);
					if (control != null && !current.ContainsKey(moduleID))
					{
						control.Visible = false;
					}
				}
			}

			foreach (GUIDefinitionStructure.GUI_ModuleData data in current.Values)
			{
				Control control = GetRegisteredControl(data.ModuleID);
				if (control == null)
				{
					continue;
				}
				if (data.UseParent)
				{
					Control parent = GetRegisteredControl(data.ParentID);
					if (parent != null && control.Parent != parent)
					{
						control.Parent = parent;
					}
				}
				if (data.UseLayout)
				{
					control.Dock = data.ModuleDockStyle;
					if (data.ModuleDockStyle == DockStyle.None)
					{
						control.Location = data.ModuleLocation;
						control.Size = data.ModuleSize;
					}
				}
				control.Enabled = data.Enable && (data.FreeVersionEnabled || !LicenseHelper.IsFreeVersion);
				control.Visible = data.Visible && (data.OneMonitorVisibility || !bOneMonitor);
				if (control.Visible)
				{
					control.BringToFront();
				}
			}
		}

		#endregion GUI definition
	}
}
