/*
 * Process-wide singleton that renames result objects and, after each rename, notifies subscribers
 * of NameChangedEntry through its ChangeHelper.
 */
using CommonDataStructures;
using SoftwarePatterns;
namespace Quantification
{
	public class QuantifyNameHelper
	{

		public static QuantifyNameHelper Instance
		{
			get
			{
				return m_Instance;
			}
		}

		public ITSubjectEntry<ObjectChangeDescription> NameChangedEntry
		{
			get
			{
				return m_ChangeHelper.SubjectEntry;
			}
		}

		public void SetName(ResultObject obj, string name)
		{
			obj.Name = name;
			// The notification follows the assignment so that observers read the new name.
			m_ChangeHelper.ChangeSubjectEntry();
		}


		private QuantifyNameHelper()
		{
			m_ChangeHelper = new ChangeHelper(this);
		}

		private static readonly QuantifyNameHelper m_Instance = new QuantifyNameHelper();
		private ChangeHelper					   m_ChangeHelper;
	}

}
