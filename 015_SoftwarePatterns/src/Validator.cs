/*
 * Holds a prioritized validation step that the subject manager runs when a watched entry changes.
 * Register stores a link per entry ID with the last status seen and adds this validator to the
 * entry, which lets an entry change queue it through the manager. The manager sets and clears the
 * change flag so it is queued once, calls OnValidate to raise UpdateEvent, then calls
 * SetLastStatus. Dispose tells the manager to drop it from the queue and detaches it from every
 * entry.
 */
using System;
using System.Collections;

namespace SoftwarePatterns
{
    internal class Validator : DebugObject, IValidator
    {
        private static ulong m_StaticCount = 1;
        private static CounterObject m_Counter = null;

        public Validator(string name, DelRemoveObject CallRemoveValidator)
            : base(ref m_Counter)
        {
            // Same ID scheme as the other counted types: the first validator gets ID 2.
            m_StaticCount++;
            m_TheID = m_StaticCount;
            m_EntryObserverLinks = new Hashtable();
            m_Name = name;
            m_CallRemoveValidator = CallRemoveValidator;
        }

        /// <summary>
        /// The empty finalizer still chains to DebugObject's, which calls Dec on the shared
        /// counter.
        /// </summary>
        ~Validator()
        {
        }

        public String Name
        {
            get
            {
                return m_Name;
            }
        }

        public ulong ID
        {
            get
            {
                return m_TheID;
            }
        }

        public void OnValidate()
        {
            EventArgs e = new EventArgs();
            UpdateEvent(this, e);
        }

        public void SetChangeRegistered()
        {
            m_ChangeRegistered = true;
        }

        public void ResetChangeRegistered()
        {
            m_ChangeRegistered = false;
        }

        public bool IsConnected()
        {
            return m_EntryObserverLinks.Count > 0;
        }

        public bool IsChangeRegistered()
        {
            return m_ChangeRegistered;
        }

        /// <summary>
        /// Higher values run first in SubjectManager.Validate; the default is 1000.
        /// </summary>
        private ulong m_Priority = 1000;
        public ulong Priority
        {
            get
            {
                return m_Priority;
            }
            set
            {
                m_Priority = value;
            }
        }


        public bool Register(ISubjectEntryReadOnly Entry)
        {
            if (!(Entry is SubjectEntry))
            {
                return false;
            }

            SubjectEntry ObserverEntry = (SubjectEntry)Entry;

            // Registering an entry twice keeps the first link and still returns true.
            if (m_EntryObserverLinks.Contains(ObserverEntry.ID))
            {
                return true;
            }

            // Eintrag hinzufuegen
            SubjectEntryObserverLink Link = new SubjectEntryObserverLink(ObserverEntry);
            // Set to 0 after the link took the entry's current status, so HasEntryChanged reports
            // this entry as changed until SetLastStatus runs, unless the entry status is itself 0.
            Link.LastStatus = 0;
            m_EntryObserverLinks.Add(ObserverEntry.ID, Link);


            // Beobachter fuer Aenderungen am Eintrag markieren
            ObserverEntry.AddValidator(this as IValidator);
            return true;
        }

        public bool Register(SubjectNode Node)
        {
            // Enumerating a subject yields its entries; unlike Register for one entry, these links
            // keep the entry's current status, so they do not count as changed.
            foreach (SubjectEntry ObserverEntry in Node.Subject)
            {
                if (!m_EntryObserverLinks.Contains(ObserverEntry.ID))
                {
                    SubjectEntryObserverLink Link = new SubjectEntryObserverLink(ObserverEntry);
                    ObserverEntry.AddValidator(this as IValidator);
                    m_EntryObserverLinks.Add(ObserverEntry.ID, Link);
                }
            }

            return true;
        }

        public bool UnRegister(ISubjectEntryReadOnly Entry)
        {
            return UnRegister(Entry, true);
        }

        public bool UnRegister(ISubjectEntryReadOnly Entry, bool bRemoveObserverFromSubjectEntry)
        {
            if (!(Entry is SubjectEntry))
            {
                return false;
            }

            SubjectEntry ObserverEntry = (SubjectEntry)Entry;

            if (!m_EntryObserverLinks.Contains(ObserverEntry.ID))
            {
                return false;
            }

            m_EntryObserverLinks.Remove(ObserverEntry.ID);
            // With false, only the link here is dropped and the entry's own validator list is left
            // as is.
            if (bRemoveObserverFromSubjectEntry)
            {
                ObserverEntry.RemoveValidator(this as IValidator);
            }
            return true;
        }

        public bool UnRegister(SubjectNode Node)
        {
            foreach (SubjectEntry ObserverEntry in Node.Subject)
            {
                if (m_EntryObserverLinks.Contains(ObserverEntry.ID))
                {
                    ObserverEntry.RemoveValidator(this as IValidator);
                    m_EntryObserverLinks.Remove(ObserverEntry.ID);
                }
            }

            return true;
        }


        public bool UnregisterAll()
        {
            // Validator bei allen Subjektelementen abmelden
            foreach (SubjectEntryObserverLink Link in m_EntryObserverLinks.Values)
            {
                Link.SubjectEntry.RemoveValidator(this as IValidator);
            }

            // Unlike Dispose, the manager is not told, so a queued validator stays in its active
            // queue.
            m_EntryObserverLinks.Clear();

            return true;
        }

        public void Dispose()
        {
            // Telling the manager first removes every queued occurrence of this validator before
            // its links are cleared.
            if (m_CallRemoveValidator != null)
            {
                m_CallRemoveValidator(this);
            }
            m_CallRemoveValidator = null;
            foreach (DictionaryEntry de in m_EntryObserverLinks)
            {
                SubjectEntryObserverLink Link = (SubjectEntryObserverLink)de.Value;
                Link.SubjectEntry.RemoveValidator(this as IValidator);
            }

            m_EntryObserverLinks.Clear();
        }


        public ulong GetLastStatus( ISubjectEntry Entry)
        {
            ulong ret = 0;
            try
            {
                // For an entry that is not registered, the Hashtable returns null, reading
                // LastStatus throws, and the catch leaves the result at 0; the same holds for a
                // null Entry.
                SubjectEntryObserverLink Link = (SubjectEntryObserverLink)m_EntryObserverLinks[Entry.ID];
                ret = Link.LastStatus;
            }
            catch (Exception)
            {
            }

            return ret;
        }

        public void SetLastStatus()
        {
            foreach (DictionaryEntry de in m_EntryObserverLinks)
            {
                SubjectEntryObserverLink Link = (SubjectEntryObserverLink)de.Value;
                // Called by the manager after OnValidate, so each watched entry's current status
                // counts as handled.
                Link.LastStatus = Link.SubjectEntry.Status;
            }
        }

        public bool HasEntryChanged(ISubjectEntryReadOnly Entry)
        {
            bool ret = false;
            try
            {
                // Unregistered or null entries report false; a registered one reports true while
                // its status differs from the last seen one.
                if (m_EntryObserverLinks.Contains(Entry.ID))
                {
                    SubjectEntryObserverLink Link = (SubjectEntryObserverLink)m_EntryObserverLinks[Entry.ID];
                    ret = Link.SubjectEntry.Status != Link.LastStatus;
                }
            }
            catch (Exception)
            {

            }

            return ret;
        }


        public event ObserverUpdateHandler UpdateEvent;
        public static ulong ReferenceCount
        {
            get
            {
                return GetReferenceCount(m_Counter);
            }
        }


        //Member Variablen

        private ulong m_TheID;

        private String m_Name;

        Hashtable m_EntryObserverLinks;

        /// <summary>
        /// Set when the manager queues this validator and cleared after the validation pass.
        /// </summary>
        bool m_ChangeRegistered;

        DelRemoveObject m_CallRemoveValidator;

    }
}
