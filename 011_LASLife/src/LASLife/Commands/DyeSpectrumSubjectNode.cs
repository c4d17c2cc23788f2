using System.Windows.Forms;
using SoftwarePatterns;


namespace GUISubject.SubjectNodes
{	
	/// <summary>
	/// A node in the hierarchy which is updated by DyeSpectrumSubject.
	/// </summary>
	public sealed class DyeSpectrumSubjectNode : SubjectNode
	{
		#region Entries
		// A change counter to notify the observers of slider changes
		public ITSubjectEntry<int>		ChangeCounter;
		// Holds all selected items
		public System.Windows.Forms.CheckedListBox.CheckedItemCollection DyeList;

		#endregion Entries
		
		private DyeSpectrumSubjectNode()
			: base("DyeSpectrum")
		{
			InitializeEntries();
		}

		// Singleton
		public static DyeSpectrumSubjectNode Instance
		{
			// The single node for the dye spectrum, created once by the static initializer.
			get { return m_Instance; }
		}

		private void InitializeEntries()
		{
			// Only ChangeCounter is created as an entry; DyeList stays null until something
			// assigns it.
			ChangeCounter = m_Subject.CreateEntry<int>("ChangeCounter", 0);
		}

		private static readonly DyeSpectrumSubjectNode m_Instance = new DyeSpectrumSubjectNode();
	}
}
