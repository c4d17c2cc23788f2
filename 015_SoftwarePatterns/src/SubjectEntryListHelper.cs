/*
 * Keeps an observer registered on exactly the entries of the latest list passed to
 * UpdateEntryList, keyed by entry ID, so repeated calls register only newcomers and unregister
 * dropped entries. HasOneEntryChanged then asks that observer about the current valid entries.
 * Dispose unregisters them all and disposes the observer only when this helper created it.
 */
using System.Collections;


namespace SoftwarePatterns
{
    public class SubjectEntryListHelper : System.IDisposable
    {
        IBaseObserver m_BaseObserver;
        Hashtable m_ResultsMap = new Hashtable();
        /// <summary>
        /// True only when the helper created the observer itself, which tells Dispose that it owns
        /// and must dispose it.
        /// </summary>
        bool m_bDisposeBaseObserver = false;

        public SubjectEntryListHelper(IBaseObserver BaseObserver)
        {
            m_BaseObserver = BaseObserver;
        }

        public SubjectEntryListHelper(string ObserverName, ObserverUpdateHandler Handler)
        {
            m_bDisposeBaseObserver = true;
            m_BaseObserver = SubjectManager.CreateObserver(ObserverName);
            m_BaseObserver.UpdateEvent += Handler;
        }

        public void UpdateEntryList(ArrayList EntryList)
        {
            // Entries that are still present are removed from the old map, so whatever remains in
            // it afterwards was dropped. For example, old {1,2} with new list {2,3} registers 3,
            // carries 2 over and unregisters 1.
            Hashtable OldResultsMap = m_ResultsMap;
            m_ResultsMap = new Hashtable();
            foreach (ISubjectEntry Entry in EntryList)
            {
                if (OldResultsMap.Contains(Entry.ID))
                {
                    OldResultsMap.Remove(Entry.ID);
                }
                else
                {
                    m_BaseObserver.Register(Entry);
                }
                // A list that repeats an entry ID makes Hashtable.Add throw on the second
                // occurrence.
                m_ResultsMap.Add(Entry.ID, Entry);
            }

            foreach (ISubjectEntry Entry in OldResultsMap.Values)
            {
                m_BaseObserver.UnRegister(Entry);
            }
        }

        
        public bool HasOneEntryChanged()
        {
            foreach (ISubjectEntry Entry in m_ResultsMap.Values)
            {
                // Invalid entries are skipped, and the loop stops at the first changed entry.
                if (Entry.IsValid && m_BaseObserver.HasEntryChanged(Entry))
                {
                    return true;
                }
            }
            return false;
        }

        public void Dispose()
        {
            foreach (ISubjectEntry Entry in m_ResultsMap.Values)
            {
                m_BaseObserver.UnRegister(Entry);
            }
            if (m_bDisposeBaseObserver)
            {
                m_BaseObserver.Dispose();
            }
        }
    }
}
