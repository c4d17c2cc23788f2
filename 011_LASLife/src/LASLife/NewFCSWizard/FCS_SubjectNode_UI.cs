/*
 * Subject node named FCS_SubjectNode_UI that creates three entries on its subject during
 * construction: a duration starting at zero, and a Z-position list and an XY list, both starting
 * empty.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SoftwarePatterns;


namespace LASLife.NewFCSWizard
{
	public class FCS_SubjectNode_UI : SubjectNode
	{
		public ITSubjectEntry<uint>			    DurationEntry;
		public ITSubjectEntry<ArrayList>		ZPositionEntry;

		// exp test
		public ITSubjectEntry<ArrayList>		IsXYArrayEntry;

		public FCS_SubjectNode_UI() : base("FCS_SubjectNode_UI")
		{
			InitializeEntries();
		}

		private void InitializeEntries()
		{
			DurationEntry		= m_Subject.CreateEntry<uint   > ( "DurationEntry"   , 0 );
			Array emptyList = Array.CreateInstance( typeof(double), 0);
			ArrayList zList = new ArrayList();
			// Each list entry gets its own ArrayList instance, so the two entries never share one
			// list.
			ZPositionEntry		= m_Subject.CreateEntry<ArrayList > ( "ZPositionEntry", zList );

			// Exp test
			ArrayList xArrayList = new ArrayList();
			IsXYArrayEntry		= m_Subject.CreateEntry<ArrayList > ( "IsXYArrayEntry", xArrayList );
		}
	}
}
