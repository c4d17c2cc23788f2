/*
 * Holds a single "GUI" subject node with one integer entry, Config, defaulting to 800. The private
 * constructor creates the entry, so it exists as soon as Instance is first read.
 */
using SoftwarePatterns;

namespace GUISubject
{
	public sealed class StageSubjectNode : SubjectNode
	{
		static readonly StageSubjectNode m_Instance = new StageSubjectNode();

		public static StageSubjectNode Instance
		{
			get
			{
				return m_Instance;
			}
		}

		private StageSubjectNode() : base("GUI")
		{
			InitializeEntries();
		}

		#region Entries ------------------------------------------------------

        public ITSubjectEntry<int> Config;
		
		private void InitializeEntries()
		{
			Config = m_Subject.CreateEntry("Config", 800);
		}
		#endregion
	}
}
