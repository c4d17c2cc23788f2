using SoftwarePatterns;

namespace GUISubject
{
	/// <summary>
	/// A node in the hierarchy which is updated by DataTemplateSubject
	/// </summary>
	public sealed class ExpTreeSubjectNode : SubjectNode
	{
		#region Entries
		// Selected element. The selected element is also highlighted if there is no high light element ID
		public ITSubjectEntry<int> SelectedElementID;
		//
		// Only to indicate that we are in ReducedUI and the window is closed. Therefore, don't change anything on DataTemplateSubject when
		// this element is selected.
		public ITSubjectEntry<int> RightButtonSelectedElementID;
		
		//
		// Currently highlighted element in the Tree
		public ITSubjectEntry<int> HighlightedElementID;
		//
		// IDs of multiple selected elements in the tree
		public ITSubjectEntry<int []> SelectedElementIDs;
		//
		// Is a file operation active ? (0==no)
		public ITSubjectEntry<int> FileOperation;
		#endregion Entries
		/// <summary>
		/// Private so that Instance stays the only way to reach this node.
		/// </summary>
		private ExpTreeSubjectNode()
			: base("ExpTree")
		{
			InitializeEntries();
		}

		// Singleton.
		public static ExpTreeSubjectNode Instance
		{
			get { return m_Instance; }
		}

		private void InitializeEntries()
		{
			// Every entry takes its default value here, so observers read 0 or an empty array
			// until the first Set.
			SelectedElementID  = m_Subject.CreateEntry<int>("SelectedElementID", 0);
			RightButtonSelectedElementID = m_Subject.CreateEntry<int>("RightButtonSelectedElementID", 0);
			HighlightedElementID = m_Subject.CreateEntry<int>("HighlightedElementID", 0);
			FileOperation = m_Subject.CreateEntry<int>("FileOperation", 0);
			SelectedElementIDs = m_Subject.CreateEntry<int []>("SelectedElementIDs", new int [0]);
		}

		/// <summary>
		/// Created eagerly by the static initializer, so the single instance exists before Instance
		/// is first read.
		/// </summary>
		private static readonly ExpTreeSubjectNode m_Instance = new ExpTreeSubjectNode();
	}
}// End Namespace
