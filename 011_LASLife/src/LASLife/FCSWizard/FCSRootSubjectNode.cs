/*
 * Provides one eagerly created root subject node for the FCS wizard, exposing its UI entries node
 * through a public field.
 */
using TaldeVel;
using SoftwarePatterns;

namespace LASLife.FCSWizard
{
	/// <summary>
	/// Root subject node of the FCS wizard.
	/// </summary>
	public sealed class FCSRootSubjectNode : SubjectNode
	{
		// Public access
		public FCS_SubjectNode_UI FCSUINode = new FCS_SubjectNode_UI();

		private FCSRootSubjectNode(string SubjectName) : base(SubjectName)
		{
			InitializeEntries();
		}

		public static FCSRootSubjectNode Instance {get{return m_Instance;}}

	    private void InitializeEntries()
	    {
	    }

		/// <summary>
		/// Built once by the static initializer; the private constructor blocks any other instance.
		/// </summary>
		static readonly FCSRootSubjectNode m_Instance = new FCSRootSubjectNode("FCSRootSubjectNode");
	}
}
