using System;
using System.Collections;

using SoftwarePatterns;

namespace SoftwarePatterns
{

	/// <summary>
	/// A growable list of subject entries with a count entry.
	/// </summary>
	public class		SubjectEntryArray:ISubjectEntryArray
	{
		private		ISubject m_Subject;
		private		ISubjectEntry	m_CountEntry;
		private		string		m_Name;
		private		int		m_NextIndex = 0;
		
		protected		ArrayList	m_EntryArray = new ArrayList();


		public SubjectEntryArray(ISubject subject,string name)
		{
			m_Subject = subject;
			m_Name = name;
			
			// The count entry is named name plus "Count" and starts at 0.
			m_CountEntry = m_Subject.CreateEntry(m_Name+"Count",m_EntryArray.Count);
		}

		public ISubjectEntry	this[int index]
		{
			get	{ return (ISubjectEntry)m_EntryArray[index];}
		}
		
		public int	Count
		{
			get 	{ return m_EntryArray.Count;}
		}
		
		public ISubjectEntry	CountEntry
		{
			get { return m_CountEntry;}
		}
		
		/// <summary>
		/// Entries are named name plus a running number that is never reused, e.g. "Item0", "Item1" for name "Item".
		/// The count entry is set before Update so observers see the new count. Returns the new
		/// index.
		/// </summary>
		public int CreateNewEntry(object initialValue)
		{
			ISubjectEntry Entry;
	
	
			Entry = m_Subject.CreateEntry(m_Name+m_NextIndex,initialValue);
			m_NextIndex++;
			int		retCode = m_EntryArray.Add(Entry);
			
			m_CountEntry.Set(m_EntryArray.Count);
			
			SubjectManager.Update();
			
			return retCode;
		}
		
		/// <summary>
		/// Entries after the removed one shift down one index. An entry not in the list still
		/// updates the count and is removed from the subject.
		/// </summary>
		public void	  Remove(ISubjectEntry entry)
		{
			m_EntryArray.Remove(entry);
			m_CountEntry.Set(m_EntryArray.Count);
			SubjectManager.Update();
			m_Subject.RemoveEntry(entry);
		}
		
		
		/// <summary>
		/// Removes every entry from the subject, then empties the list.
		/// </summary>
		public virtual	void	    Dispose()
		{
			foreach(ISubjectEntry sub in m_EntryArray)
			{
				m_Subject.RemoveEntry(sub);
			}
			m_EntryArray.Clear();
		}
		
		public IEnumerator GetEnumerator()
		{
			return new	SubjectEntryArrayEnumerator(this);
		}

		/// <summary>
		/// Reads the live list at each step with no change check. Current before MoveNext is index
		/// -1 and throws.
		/// </summary>
		private	class	SubjectEntryArrayEnumerator:IEnumerator
		{
			private	SubjectEntryArray m_EntryArray;
			private	int			m_Index;
			
			public SubjectEntryArrayEnumerator(SubjectEntryArray entryArray)
			{
				m_EntryArray = entryArray;
				m_Index = -1;
			}
			
			public void	Reset()
			{
				m_Index = -1;
			}
			
			public	object	Current
			{
				get { return m_EntryArray[m_Index];}
			}
			
			public	bool	MoveNext()
			{
				m_Index++;
				if (m_Index>=m_EntryArray.Count) {return false;}
				return true;
			}
		}
	}
}
