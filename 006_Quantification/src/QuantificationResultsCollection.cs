/*
 * Owns every QuantificationResults created through it, keyed by numeric ID, along with one
 * EventMarkers instance and three position marker entries on a subject of its own. Each new
 * results object receives those same three entries, so marker position, index and enabled state
 * are shared across all of them. Results created while the map is empty become the main results.
 * Creating or dropping results signals through a ChangeHelper, and disposing the collection
 * disposes the subject and every results object it still holds.
 */
using System;
using SoftwarePatterns;
using System.Collections;
using CommonDataStructures;

namespace Quantification
{
	public class QuantificationResultsCollection : IDisposable
	{
        private EventMarkers m_EventMarkers = new EventMarkers();

        private ChangeHelper m_ChangeHelper;
        private ISubject m_Subject;

        private ITSubjectEntry<double> m_PositionMarkerAxisValue;
        private ITSubjectEntry<bool> m_PositionMarkerEnabled;
        private ITSubjectEntry<uint> m_PositionMarkerAxisIndex;

		private Hashtable m_ResultsMap = new Hashtable();

        private bool m_bIgnoreDisposingResults;

        private uint m_MainQuantResultID;

        public QuantificationResultsCollection()
        {
            m_ChangeHelper = new ChangeHelper(this);

            // The subject is named after the runtime type; the entries start at 0.0, false and 0.
            m_Subject = SubjectManager.CreateSubject(this.GetType().ToString());

            m_PositionMarkerAxisValue = m_Subject.CreateEntry<double>("PositionMarkerAxisValue", 0.0);
            m_PositionMarkerEnabled = m_Subject.CreateEntry<bool>("PositionMarkerEnabled", false);
            m_PositionMarkerAxisIndex = m_Subject.CreateEntry<uint>("PositionMarkerAxisIndex", 0);
        }

        ~QuantificationResultsCollection()
        {
            try
            {
                Dispose(false);
            }
            catch
            {
            }
        }

        public EventMarkers EventMarkers
        {
            get
            {
                return m_EventMarkers;
            }
        }

        public ITSubjectEntry<double> PositionMarkerAxisValue
        {
            get
            {
                return m_PositionMarkerAxisValue;
            }
        }

        public ITSubjectEntry<bool> PositionMarkerEnabled
        {
            get
            {
                return m_PositionMarkerEnabled;
            }
        }

        public ITSubjectEntry<uint> PositionMarkerAxisIndex
        {
            get
            {
                return m_PositionMarkerAxisIndex;
            }
        }

        public ITSubjectEntry<ObjectChangeDescription> SubjectEntry
        {
            get
            {
                return m_ChangeHelper.SubjectEntry;
            }
        }

        public uint MainQuantResultID
        {
            get
            {
                return m_MainQuantResultID;
            }
            set
            {
                m_MainQuantResultID = value;
            }
        }

        public IQuantificationResults MainQuantResult
        {
            get
            {
                // The stored ID is looked up on each read; an ID with no entry, such as 0 before
                // any results exist, gives null.
                return this.GetResults(m_MainQuantResultID);
            }
        }

        public QuantificationResults CreateQuantificationResults(ArrayList Selectors)
        {
            QuantificationResults QResult = new QuantificationResults(this, Selectors, m_PositionMarkerAxisValue, m_PositionMarkerEnabled, m_PositionMarkerAxisIndex);

            // This is also true after every earlier results object has been removed, so the main
            // ID then moves to the newly created one.
            if (m_ResultsMap.Count == 0)
            {
                m_MainQuantResultID = QResult.ID;
            }

			m_ResultsMap.Add(QResult.ID, QResult);

            m_ChangeHelper.ChangeSubjectEntry();

			return QResult;
        }

        public ArrayList Select(uint QResultsID, Hashtable WantedSelection, string CalculatorType)
        {
            // Hashtable returns null for an unknown ID, so the cast succeeds and the call then
            // throws NullReferenceException.
            return ((QuantificationResults)m_ResultsMap[QResultsID]).Select(WantedSelection, CalculatorType);
        }

        public void OnDisposeQuantificationResults(QuantificationResults Obj)
        {
            // During the collection's own Dispose, m_ResultsMap is being enumerated; removing an
            // entry here would invalidate that enumeration, so the map is cleared afterwards
            // instead.
            if (m_bIgnoreDisposingResults == false)
            {
            m_ResultsMap.Remove(Obj.ID);
            }
            m_ChangeHelper.ChangeSubjectEntry();
        }

        public System.Collections.ArrayList GetExistingQuantificationResults()
        {
            ArrayList List = new ArrayList();
            foreach (DictionaryEntry entry in m_ResultsMap)
            {
                List.Add(entry.Value);
            }
            return List;
        }

        public System.Collections.ArrayList GetExistingQuantificationResultsByOrder()
        {
            ArrayList List = new ArrayList();

            // IDs grow with creation, so sorting by key returns results oldest first.
            SortedList SortedTable = new SortedList();
            foreach (DictionaryEntry entry in m_ResultsMap)
            {
                SortedTable.Add(entry.Key, entry.Value);
            }

            foreach (Object item in SortedTable.Values)
            {
                List.Add(item);
            }

            return List;
        }

        public QuantificationResults GetExistingQuantificationResultsByName(string name)
        {
            QuantificationResults QResults = null;
            // If several results share a name, the last match in Hashtable order wins; no match
            // gives null.
            foreach (QuantificationResults results in m_ResultsMap.Values)
            {
                if (results.Name == name)
                {
                    QResults = results;
                }
            }
            return QResults;
        }

        public IQuantificationResults GetResults(uint ID)
        {
            return (IQuantificationResults)m_ResultsMap[ID];
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            m_ChangeHelper.Dispose();
            // This flag must be set before the loop below, since each results.Dispose calls back
            // into OnDisposeQuantificationResults.
            m_bIgnoreDisposingResults = true;
            if (m_Subject != null)
                ((IDisposable)m_Subject).Dispose();
            foreach (QuantificationResults results in m_ResultsMap.Values)
            {
                results.Dispose();
            }
            m_ResultsMap.Clear();
        }
    }
}
