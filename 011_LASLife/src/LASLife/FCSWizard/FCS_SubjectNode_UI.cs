/*
 * Defines the FCS wizard's UI subject node with two entries, a duration starting at 0 and a Z
 * position list starting empty, both created when the node is built.
 */
using System.Collections;
using TaldeVel;
using SoftwarePatterns;

namespace LASLife.FCSWizard
{
	/// <summary>
	/// UI related subject entries of the FCS wizard.
	/// </summary>
	public class FCS_SubjectNode_UI: SubjectNode
	{
		// Public member
		public ITSubjectEntry<uint> DurationEntry;
		public ITSubjectEntry<ArrayList> ZPositionEntry;

		public FCS_SubjectNode_UI() : base("FCS_SubjectNode_UI")
		{

			InitializeEntries();
		}

	    private void InitializeEntries()
	    {
	    	DurationEntry = m_Subject.CreateEntry<uint>("DurationEntry", 0);

	    	ArrayList positions = new ArrayList();
	    	// The entry starts with an empty list rather than null.
	    	ZPositionEntry = m_Subject.CreateEntry<ArrayList>("ZPositionEntry", positions);
	    }
	}
}
