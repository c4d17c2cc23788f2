/*
 * Publishes change notifications for one object through a "ChangeHelper" subject that is created
 * once and shared by all instances. The constructor registers an entry with a change count of 1,
 * ChangeSubjectEntry raises the count and sets the entry again, and disposal removes the entry.
 */
namespace CommonDataStructures {
	using System;
	using SoftwarePatterns;

	public class ChangeHelper : IDisposable {
		static ISubject					s_ChangeHelperSubject;
		ITSubjectEntry<ObjectChangeDescription>	m_SubjectEntry;
		ObjectChangeDescription			m_ChangeDescription;

		public ChangeHelper(object Object) {
			m_ChangeDescription.Object = Object;
			m_ChangeDescription.ChangeCount = 1;

			if(s_ChangeHelperSubject == null) {
				s_ChangeHelperSubject = SubjectManager.CreateSubject("ChangeHelper");
			}

			// The entry key is the object's runtime type name.
			m_SubjectEntry = s_ChangeHelperSubject.CreateEntry<ObjectChangeDescription>(Object.GetType().ToString(), m_ChangeDescription);
		}

		~ChangeHelper() {
			Dispose(false);
		}

		public ITSubjectEntry<ObjectChangeDescription> SubjectEntry {
			get		{	return m_SubjectEntry;	}
		}

		public void ChangeSubjectEntry() {
			// The count rises before Set, so the first call publishes 2.
			m_ChangeDescription.ChangeCount++;
			((ISubjectEntry)m_SubjectEntry).Set(m_ChangeDescription);
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Runs from both Dispose and the finalizer, and removes the entry in either case.
		/// </summary>
		private void Dispose(bool disposing) {
			s_ChangeHelperSubject.RemoveEntry(m_SubjectEntry);
		}
	}
}
