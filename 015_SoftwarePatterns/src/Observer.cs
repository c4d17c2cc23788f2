/*
 * Tracks which subject entries an observer watches and the status it last saw for each, so callers
 * can ask whether an entry changed since that status was last stored. Register adds the observer
 * to the entry and stores a link keyed by the entry's ID. UnRegister and Dispose undo both sides.
 * OnChangeManagerUpdate raises UpdateEvent and marks that an update is running. SetLastStatus
 * copies each watched entry's current status into its link, except during that update, when
 * UpdateInAnyCase is set, or while the subject manager validates.
 */
using System;
using System.Collections;

namespace SoftwarePatterns
{
	/// <summary>
	/// Observer of subject entries.
	/// </summary>
	internal class Observer:DebugObject,IObserver
	{
		public event ObserverUpdateHandler UpdateEvent;

		public bool				DecoupledUpdateInProgress;
		private Hashtable		m_EntryObserverLinks;
		private ulong			m_TheID;
		private string			m_Name;
		private bool			m_bDecoupleUpdate;
		private bool			m_bIsUpdating;
		private bool			m_bUpdateInAnyCase;

		private static ulong	m_StaticCount = 1;
		private static CounterObject	m_Counter = null;

		/// <summary>
		/// m_StaticCount starts at 1 and is incremented before it is used, so the first observer
		/// gets ID 2, the next 3, and so on.
		/// </summary>
		public Observer(string name, bool bDecoupleUpdate):base(ref m_Counter)
		{
			m_StaticCount++;
			m_TheID = m_StaticCount;

			m_EntryObserverLinks = new Hashtable();

			m_Name = name;
			m_bDecoupleUpdate = bDecoupleUpdate;
			
			DecoupledUpdateInProgress = false;
		}
		
		~Observer()
		{
		}
		
		public bool	UpdateInAnyCase
		{
			get { return m_bUpdateInAnyCase;}
			set { m_bUpdateInAnyCase = value;}
		}
		
		public string Name
		{
			get	{ return m_Name;}
		}
		
		public ulong ID
		{
			get	{ return m_TheID;}
		}

		public bool bDecoupleUpdate
		{
			get	{ return m_bDecoupleUpdate;}
		}

		
		public void OnChangeManagerUpdate()
		{
			if (UpdateEvent!=null)
			{
				EventArgs	Args = new EventArgs();
				// Only this synchronous path sets the flag, which makes SetLastStatus do nothing
				// while handlers run. The finally block clears it even when a handler throws, so a
				// failing handler does not block later status updates.
				m_bIsUpdating = true;
				try
				{
					UpdateEvent(this,Args);
				}
				finally
				{
					m_bIsUpdating = false;
				}
			}		
		}
		
		/// <summary>
		/// This path leaves m_bIsUpdating false, so a handler called from here can store statuses
		/// through SetLastStatus.
		/// </summary>
		public void OnDecoupledChangeManagerUpdate()
		{
			if (UpdateEvent!=null)
			{
				EventArgs	Args = new EventArgs();
				UpdateEvent(this,Args);
			}
		}

		public void	Update()
		{
			SubjectManager.Update(this);
		}

		
		public bool	Register(ISubjectEntryReadOnly Entry)
		{
			// Only a concrete SubjectEntry can be linked; any other implementation returns false.
			// Registering an entry a second time returns true without adding the observer to it
			// again.
			if ((Entry is SubjectEntry)==false)
				return false;
			
			SubjectEntry ObserverEntry = (SubjectEntry)Entry;
			
			if (m_EntryObserverLinks.Contains(ObserverEntry.ID))
				return true;
			
			SubjectEntryObserverLink		Link = new SubjectEntryObserverLink(ObserverEntry);
			ObserverEntry.AddObserver(this);
			m_EntryObserverLinks.Add(ObserverEntry.ID,Link);
			
			return true;
		}
		
		public bool	Register(SubjectNode Node)
		{
			// Entries that are already linked are skipped. The method returns true whatever the
			// node holds.
			foreach(SubjectEntry ObserverEntry in Node.Subject)
			{
				if (m_EntryObserverLinks.Contains(ObserverEntry.ID)==false)
				{
					SubjectEntryObserverLink		Link = new SubjectEntryObserverLink(ObserverEntry);
					ObserverEntry.AddObserver(this);
					m_EntryObserverLinks.Add(ObserverEntry.ID,Link);
				}
			}
			
			return true;
		}
		
		public bool	UnRegister(ISubjectEntryReadOnly Entry)
		{
			return UnRegister(Entry,true);
		}
		
		/// <summary>
		/// Returns false when the entry is not linked. Passing false removes only this side's link
		/// and leaves the entry's own observer list unchanged.
		/// </summary>
		public bool	UnRegister(ISubjectEntryReadOnly Entry,bool bRemoveObserverFromSubjectEntry)
		{
			if ((Entry is SubjectEntry)==false)
				return false;
			
			SubjectEntry ObserverEntry = (SubjectEntry)Entry;
			
			if (m_EntryObserverLinks.Contains(ObserverEntry.ID)==false)
				return false;
			
			if (bRemoveObserverFromSubjectEntry)
				ObserverEntry.RemoveObserver(this);
			
			m_EntryObserverLinks.Remove(ObserverEntry.ID);
			
			return true;
		}
		
		public bool	UnRegister(SubjectNode Node)
		{
			foreach(SubjectEntry ObserverEntry in Node.Subject)
			{
				if (m_EntryObserverLinks.Contains(ObserverEntry.ID))
				{
					SubjectEntryObserverLink	Link = new SubjectEntryObserverLink(ObserverEntry);
					ObserverEntry.RemoveObserver(this);
					m_EntryObserverLinks.Remove(ObserverEntry.ID);
				}
			}
			
			return true;
		}
		
		
		/// <summary>
		/// UpdateEvent is cleared first, so no handler runs after Dispose. Every linked entry then
		/// drops this observer before the link table is emptied.
		/// </summary>
		public void		Dispose()
		{
			UpdateEvent = null;
			
			foreach(DictionaryEntry en in m_EntryObserverLinks)
			{
				SubjectEntryObserverLink	Link = (SubjectEntryObserverLink)en.Value;
				
				//Force disconnect to SubjectEntry
				Link.SubjectEntry.RemoveObserver(this);
			}
			
			m_EntryObserverLinks.Clear();
		}
		
		public bool		HasEntryChanged(ISubjectEntryReadOnly Entry)
		{
			bool	ret = false;
			if (Entry!=null)
			{
				try
				{
					if (m_EntryObserverLinks.Contains(Entry.ID))
					{
						SubjectEntryObserverLink	Link = (SubjectEntryObserverLink)m_EntryObserverLinks[Entry.ID];
						// A change means the entry's current status differs from the status stored
						// at the last SetLastStatus. A null entry, an unlinked entry, or an
						// exception all give false.
						ret = !(Link.SubjectEntry.Status==Link.LastStatus);
					}
				}
				catch	(Exception)
				{
				}
			}
			return ret;
		}
		
		public	ulong	GetLastStatus(ISubjectEntry Entry)
		{
			// For an unlinked entry the Hashtable indexer yields null, reading LastStatus then
			// throws, and the catch leaves the result 0.
			ulong	ret = 0;
			
			try
			{
				SubjectEntryObserverLink	Link = (SubjectEntryObserverLink)m_EntryObserverLinks[Entry.ID];
				ret = Link.LastStatus;
			}
			catch	(Exception)
			{
			}
			
			return ret;
		}
		
		public void		SetLastStatus()
		{
			// Don't set last status while changeallot is running ... none must setted it !!!!
			if (m_bIsUpdating==true)
				return;
			// With UpdateInAnyCase set the stored statuses never move, so HasEntryChanged keeps
			// reporting true for every entry that changed after the last successful store.
			if (m_bUpdateInAnyCase)
				return;
				
			if (SubjectManager.ValidationInProgress)
				return;
			
			foreach(DictionaryEntry en in m_EntryObserverLinks)
			{
				SubjectEntryObserverLink	Link = (SubjectEntryObserverLink)en.Value;
				Link.LastStatus = Link.SubjectEntry.Status;
			}
		}
		
		public static ulong	ReferenceCount
		{
			get	{ return GetReferenceCount(m_Counter);}
		}
	}
	
	/// <summary>
	/// The Counter Object 
	/// </summary>
	public class CounterObject
	{
		private ulong m_Counter;
		public ulong Count
		{get{return m_Counter;}}
		public void Inc(){m_Counter++;}
		public void Dec(){m_Counter--;}
	}
}
