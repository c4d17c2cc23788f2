namespace LASLife.GUI
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Holds the parsed GUI definition: one Hashtable per branch of the XML file, found by its
	/// path key ("GUIDefinition/System/Default/GUIBaseConfiguration/WorkflowBar/").
	/// </summary>
	public class GUIDefinitionStructure
	{
		#region Data classes

		/// <summary>
		/// One entry of "HardwareConfiguration": the configuration ID, the module that shows it and
		/// whether it floats.
		/// </summary>
		public class GUI_HardwareConfiguration
		{
			public string	ConfigID	= "";
			public string	ModuleID	= "";
			public bool		IsFloating;

			public override string ToString()
			{
				return "ConfigID = " + ConfigID + ", ModuleID = " + ModuleID + ", Floating = " + IsFloating;
			}
		}

		/// <summary>
		/// The "Behavior" of a UI mode: the workflow it starts with and whether the definition is
		/// used at all in that mode.
		/// </summary>
		public class GUI_UIModeBehavior
		{
			public string	InitialWorkflow	= "";
			public bool		UseGUIDefinition;

			public override string ToString()
			{
				return "InitialWorkflow = " + InitialWorkflow + ", UseGUIDefinition = " + UseGUIDefinition;
			}
		}

		/// <summary>
		/// The "Behavior" of a workflow bar.
		/// </summary>
		public class GUI_WorkflowBarBehavior
		{
			public bool		Visible;
			public bool		UseWorkflowbar;

			public override string ToString()
			{
				return "Visible = " + Visible + ", UseWorkflowBar = " + UseWorkflowbar;
			}
		}

		/// <summary>
		/// One item of a workflow bar; items sort by their position.
		/// </summary>
		public class GUI_WorkflowBar : IComparable
		{
			public CommonDataStructures.EWorkflowBar	eWorkflowBar;
			public int		Position;
			public bool		Visible;
			public bool		Enable;

			public int CompareTo(object obj)
			{
				GUI_WorkflowBar other = obj as GUI_WorkflowBar;
				if (other == null)
				{
					return 1;
				}
				return Position.CompareTo(other.Position);
			}

			public override string ToString()
			{
				return eWorkflowBar + ": Position = " + Position + ", Visible = " + Visible + ", Enable = " + Enable;
			}
		}

		/// <summary>
		/// How one module (a control registered at the GUI manager under ModuleID) is shown in a
		/// workflow.
		/// </summary>
		public class GUI_ModuleData
		{
			public string		ModuleID		= "";
			public bool			Visible;
			public bool			OneMonitorVisibility;
			public bool			FreeVersionEnabled;
			public bool			Enable;
			public bool			UseParent;
			public string		ParentID		= "";
			public bool			UseLayout;
			public Point		ModuleLocation;
			public Size			ModuleSize;
			public DockStyle	ModuleDockStyle	= DockStyle.None;

			public override string ToString()
			{
				return ModuleID + ": Visible = " + Visible + ", Enable = " + Enable + ", Parent = " + (UseParent ? ParentID : "-");
			}
		}

		#endregion Data classes

		#region Members

		/// <summary>
		/// Path key to Hashtable.
		/// </summary>
		private Hashtable	m_Tables	= new Hashtable();

		#endregion Members

		#region Methods

		/// <summary>
		/// Creates the (empty) table of the branch Name below ParentKey, unless it exists already.
		/// </summary>
		public void CreateTable(string ParentKey, string Name)
		{
			string key = ParentKey + Name + "/";
			if (!m_Tables.ContainsKey(key))
			{
				m_Tables[key] = new Hashtable();
			}
		}

		/// <summary>
		/// Sets the contents of the branch with the key.
		/// </summary>
		public void SetTableValue(string Key, Hashtable Value)
		{
			m_Tables[Key] = Value;
		}

		/// <summary>
		/// The table of the branch with the key, or null when the definition has no such branch.
		/// </summary>
		public Hashtable GetTable(string Key)
		{
			return m_Tables[Key] as Hashtable;
		}

		/// <summary>
		/// Writes every branch and its entries to the console, sorted by key.
		/// </summary>
		public void ShowTableContent()
		{
			ArrayList keys = new ArrayList(m_Tables.Keys);
			keys.Sort();
			foreach (string key in keys)
			{
				Console.WriteLine(key);
				foreach (DictionaryEntry entry in (Hashtable)m_Tables[key])
				{
					Console.WriteLine("    " + entry.Key + ": " + entry.Value);
				}
			}
		}

		#endregion Methods
	}
}
