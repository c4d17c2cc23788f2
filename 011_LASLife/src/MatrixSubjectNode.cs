/*
 * Exposes one shared subject node named "MatrixScreener" through a static singleton, holding three
 * boolean entries for reverting the X and Y tracks and flipping X and Y, each starting false.
 */
using SoftwarePatterns;
using CommonDataStructures;

public sealed class MatrixSubjectNode:SubjectNode
{
	private static readonly MatrixSubjectNode m_Instance = new MatrixSubjectNode();
	public ITSubjectEntry<bool> TrackXRevert;
	public ITSubjectEntry<bool> TrackYRevert;
	public ITSubjectEntry<bool> TrackXYFlipped;

	private MatrixSubjectNode():base("MatrixScreener")
	{
		InitializeEntries();
	}
	public static MatrixSubjectNode Instance 
	{
		get { return m_Instance; }
	}

	private void InitializeEntries()
	{
		TrackXRevert = m_Subject.CreateEntry<bool>("TrackXRevert", false);
		TrackYRevert = m_Subject.CreateEntry<bool>("TrackYRevert", false);
		TrackXYFlipped = m_Subject.CreateEntry<bool>("TrackXYFlipped", false);
	}
}
