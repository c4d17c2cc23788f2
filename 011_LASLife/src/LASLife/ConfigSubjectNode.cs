using SoftwarePatterns;

namespace LASLife
{
	/// <summary>
	/// Summary description for ConfigSubjectNode.
	/// </summary>
	public sealed class ConfigSubjectNode : SubjectNode
	{
		//--- singleton stuff ---------------------------------------------------
		private static readonly ConfigSubjectNode m_Instance = new ConfigSubjectNode();
		
		//--- subject node interface --------------------------------------------
		public ITSubjectEntry<string> BinningString;
		public ITSubjectEntry<string> ImageSizeString;
		public ITSubjectEntry<string> ExposureTimeString;
		public ITSubjectEntry<bool> RepeatMovie;
		public ITSubjectEntry<bool> PingPongMovie;

		//--- construction/destruction ------------------------------------------
		/// <summary>
		/// standard constructor - nobody else should be able to access the constructor directly.
		/// </summary>
		private ConfigSubjectNode()
			: base("Configuration")
		{
			// The entries are created in the private constructor, so every field holds an entry
			// before Instance is first returned.
			this.InitializeEntries();
		}

		/// <summary>
		/// returns the singleton instance
		/// </summary>
		public static ConfigSubjectNode Instance
		{
			// One shared instance is created once, when the type is initialised. All readers and
			// writers of these settings use this same store.
			get{ return m_Instance; }
		}
		
		//--- methods -----------------------------------------------------------
		private void InitializeEntries()
		{
			
			// All text entries start empty, so until a value is set, readers get an empty string
			// rather than null.
			this.BinningString = this.m_Subject.CreateEntry("BinningString","");
			this.ImageSizeString = this.m_Subject.CreateEntry("ImageSizeString","");
			this.ExposureTimeString = this.m_Subject.CreateEntry("ExposureTimeString","");
			// Both movie options start enabled, so movies repeat and play back and forth unless a
			// user turns them off.
			this.RepeatMovie = this.m_Subject.CreateEntry("RepeatMovie",true);
			this.PingPongMovie = this.m_Subject.CreateEntry("PingPongMovie",true);
		}
	}
}
