/*
 * Singleton root subject node named FCSRootSubjectNode that holds one FCS_SubjectNode_UI node. Its
 * only instance is created eagerly in a static field and is reached through Instance.
 */
using System.Windows.Forms;
using SoftwarePatterns;

namespace LASLife.NewFCSWizard
{
	/// <summary>
	/// Summary description for RootSubjectNode.
	/// </summary>
	public sealed class FCSRootSubjectNode : SoftwarePatterns.SubjectNode
	{
		/// <summary>
		/// Field initializers run before the private constructor body.
		/// </summary>
		public FCS_SubjectNode_UI       FCSUINode       = new FCS_SubjectNode_UI();

		private static readonly FCSRootSubjectNode m_Instance = new FCSRootSubjectNode("FCSRootSubjectNode");
		public static FCSRootSubjectNode Instance
		{
			get
			{
				return m_Instance;
			}
		}

		private FCSRootSubjectNode( string SubjectName ) : base(SubjectName)
		{
			InitializeEntries();
		}

		private void InitializeEntries()
		{
		}
	}
}
