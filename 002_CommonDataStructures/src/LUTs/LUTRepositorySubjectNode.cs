/*
 * Singleton subject node named "LUTRepository". Its one static instance builds, in the
 * constructor, a CurrentLUTSet entry through m_Subject, seeded with the available LUTs from
 * LUTRepository.Instance.
 */
namespace CommonDataStructures.LUTs
{
  using SoftwarePatterns;

  public class LUTRepositorySubjectNode : SubjectNode
  {
    private LUTRepositorySubjectNode()
      : base("LUTRepository")
    {
      InitializeEntries();
    }

    private static readonly LUTRepositorySubjectNode m_Instance = new LUTRepositorySubjectNode();

    public static LUTRepositorySubjectNode Instance { get { return (m_Instance); } }

    public ITSubjectEntry<LUT[]> CurrentLUTSet;

    void InitializeEntries()
    {
      CurrentLUTSet = m_Subject.CreateEntry<LUT[]>("CurrentLUTSet", LUTRepository.Instance.AvailableLUTs);
    }
  }
}
