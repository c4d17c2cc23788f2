namespace LASLife.Process
{
	using SoftwarePatterns;													// ITSubjectEntry
	using GUISubject.SubjectNodes;

	/// <summary>
	/// Subject node for process subsystem exposed to outer world.
	/// </summary>
	public sealed class ProcessSubjectNode : SubjectNode
	{
		public ITSubjectEntry< System.Collections.ArrayList > ProcessTreeNodes;
		public ITSubjectEntry< string > CurrentProcessControl;
		public ITSubjectEntry< bool > ProcessTabActive;
    
		/// <summary>
		/// The instance is built once by the static initializer, so the entries below exist before
		/// any caller can reach Instance.
		/// </summary>
		private static readonly ProcessSubjectNode m_Instance = new ProcessSubjectNode();

		private ProcessSubjectNode() : base( "Process" )
		{
			InitializeEntries();
		}
		/// <summary>
		/// The publicly accessible singleton representing the process subject node.
		/// </summary>
		public static ProcessSubjectNode Instance
		{
			get
			{
				return m_Instance;
			}
		}
		private void InitializeEntries()
		{
			ProcessTreeNodes = m_Subject.CreateEntry( "ProcessTreeNodes", new System.Collections.ArrayList() );
			CurrentProcessControl = m_Subject.CreateEntry( "CurrentProcessControl", "" );
			ProcessTabActive = m_Subject.CreateEntry( "ProcessTabActive", true );
			// Only the current process control is logged on change; the tree nodes and tab flag
			// are not traced.
			CurrentProcessControl.TraceChangesInLogFile = true;
		}
	}
}
