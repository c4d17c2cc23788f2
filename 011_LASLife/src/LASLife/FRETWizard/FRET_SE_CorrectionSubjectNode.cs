/*
 * Subject node holding four observable entries for FRET sensitized-emission correction: the last
 * image ID and a mean value for each of three channels. The constructor creates all four with 0.
 */
using System;

using SoftwarePatterns;

namespace LASLife.FRETWizard
{
  public class FRET_SE_CorrectionSubjectNode: SubjectNode
  {

    #region >>> SubjectNode attributes

    public ITSubjectEntry<Int32> LastImageID;
    public ITSubjectEntry<double> MeanValueChannel1;
    public ITSubjectEntry<double> MeanValueChannel2;
    public ITSubjectEntry<double> MeanValueChannel3;

    #endregion

    /// <summary> Default Constructor </summary>
    public FRET_SE_CorrectionSubjectNode(): base("FRET_SE_CorrectionSubjectNode")
    {
      // Registered under the key "LastFRETImageID", which differs from the field name.
      LastImageID = m_Subject.CreateEntry<int>( "LastFRETImageID", 0);
      MeanValueChannel1 = m_Subject.CreateEntry<double>("MeanValueChannel1", 0);
      MeanValueChannel2 = m_Subject.CreateEntry<double>("MeanValueChannel2", 0);
      MeanValueChannel3 = m_Subject.CreateEntry<double>("MeanValueChannel3", 0);
    }

  }
}
