/*
 * Single shared root subject node for dyes. Its static instance is built when the type is first
 * initialised. The private constructor then registers a CurrentDyeSet entry, seeded from
 * DyeRepository.Instance.AvailableDyes, which must be available at that moment.
 */
namespace CommonDataStructures.Dyes
{
	/// <summary>
	/// Root node for the dye repository.
	/// Implemented as a singleton
	/// </summary>
	public class DyeRepositorySubjectNode : SoftwarePatterns.SubjectNode
	{
		public SoftwarePatterns.ITSubjectEntry<Dye[]> CurrentDyeSet;
		private DyeRepositorySubjectNode():base("DyeRepository")
		{
			InitializeEntries();
		}
		
		public static DyeRepositorySubjectNode Instance
		{
			get{return m_Instance;}		
		}
		private void InitializeEntries()
		{
			CurrentDyeSet = m_Subject.CreateEntry("CurrentDyeSet",
													DyeRepository.Instance.AvailableDyes);
		}		
		static readonly DyeRepositorySubjectNode m_Instance =
					new DyeRepositorySubjectNode();
	}
}
