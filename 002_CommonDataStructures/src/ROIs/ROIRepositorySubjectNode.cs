using SoftwarePatterns;

namespace CommonDataStructures.ROIs
{
	/// <summary>
	/// This subjectnode is used for what? Well it simply monitors a few special entries
	/// of the ROI repository:
	/// 1. ROISetStatusArray: an array that tells whether the current ROI has changed.
	/// 2. ROIList: an array of pairs of memberID and position of ROIs.
	/// </summary>
	public sealed class ROIRepositorySubjectNode : SoftwarePatterns.SubjectNode
	{
		public SoftwarePatterns.ISubjectEntryArray ROISetStatusArray;
		public SoftwarePatterns.ISubjectEntryArray ROIList;

		/// <summary>
		/// The string is the repository's subject name. Entry names below must match the names
		/// observers look up.
		/// </summary>
		public ROIRepositorySubjectNode():
			base( "ROIRepository" )
		{
			// The ROIRepository doesn't support 'copy-on-write' semantics.

			InitializeEntries();
		}


		private void InitializeEntries()
		{
			// Both arrays are created once, here. Replacing these fields would detach existing
			// observers.
			ROISetStatusArray	= m_Subject.AddEntryArray( "ROISetStatusArray" );
			ROIList				= m_Subject.AddEntryArray( "ROIList" );
		}
	}
}
