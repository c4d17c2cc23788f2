using SoftwarePatterns;

namespace LASLife
{
	/// <summary>
	/// Singleton subject node for the stage; entries are created once, in the private constructor.
	/// </summary>
	public sealed class STAGESubjectNode : SubjectNode
	{
		static readonly STAGESubjectNode m_Instance = new STAGESubjectNode();

		public static STAGESubjectNode Instance
		{
			get
			{
				return m_Instance;
			}
		}

		private STAGESubjectNode() : base("GUI")
		{
			InitializeEntries();
		}

		#region Entries ------------------------------------------------------

        public ITSubjectEntry<int> Config;
		
		private void InitializeEntries()
		{
			// Entry starts at 800 until something sets it.
			Config = m_Subject.CreateEntry("Config", 800);
		}
		#endregion
	}
}
