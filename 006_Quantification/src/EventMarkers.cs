/*
 * Holds a list of acquisition events and an integer ID, and reports each assignment of either
 * through a ChangeHelper built for this object. The event list is copied element by element on
 * every read and write, so callers never share AcquisitionEvent instances with the stored list.
 */
using System;
using CommonDataStructures;
using System.Collections.Generic;

namespace Quantification
{
    public class EventMarkers : IDisposable
    {
        private ChangeHelper m_ChangeHelper;
        private int m_EventsID;
        private List<AcquisitionEvent> m_Events = new List<AcquisitionEvent>();

        public EventMarkers()
        {
            m_ChangeHelper = new ChangeHelper(this);
        }

        ~EventMarkers()
        {
            Dispose(false);
        }

        public SoftwarePatterns.ITSubjectEntry<CommonDataStructures.ObjectChangeDescription> SubjectEntry
        {
            get
            {
                return m_ChangeHelper.SubjectEntry;
            }
        }

        /// <summary>
        /// Deep copy made by casting each element's Clone result back; an empty input gives a new
        /// empty list.
        /// </summary>
        private List<AcquisitionEvent> CloneArray(List<AcquisitionEvent> List)
        {
            List<AcquisitionEvent> ret = new List<AcquisitionEvent>();
            foreach (AcquisitionEvent evt in List)
                ret.Add((AcquisitionEvent)evt.Clone());
            return ret;
        }

        public List<AcquisitionEvent> Events
        {
            get
            {
                // Every read builds a fresh copy, so editing the returned list or its events has
                // no effect until it is assigned back.
                return CloneArray(m_Events);
            }
            set
            {
                m_Events = CloneArray(value);
                m_ChangeHelper.ChangeSubjectEntry();
            }
        }

        public int EventsID
        {
            get
            {
                return m_EventsID;
            }
            set
            {
                m_EventsID = value;
                m_ChangeHelper.ChangeSubjectEntry();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the change helper; the finalizer path does
            // nothing.
            if (disposing)
            {
                m_ChangeHelper.Dispose();
            }
        }
    }
}
