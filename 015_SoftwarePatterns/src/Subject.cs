/*
 * Holds a named set of entries and entry arrays for the subject manager, with a per-type ID and
 * instance count. Entries are created with m_TheStatus as their parent status, and m_TheStatus is
 * built on the status the manager passes in; Status exposes its value so the manager can compare
 * it. Adding an entry calls Change on m_StructureStatus. Enumeration and the indexer cover entries
 * only, not entry arrays, and the manager walks them that way when it removes or analyses a
 * subject.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.Win32;
using System.Diagnostics;

namespace SoftwarePatterns
{
    internal class Subject : DebugObject, ISubject, IEnumerable
    {
        public static ulong ReferenceCount
        {
            get
            {
                return GetReferenceCount(m_Counter);
            }
        }

        #region constructor
        private static ulong m_StaticCount = 1;
        private static CounterObject m_Counter = null;

        /// <summary>
        /// All Subjects pass the same static counter by ref, so the first construction creates it
        /// and every construction calls Inc on it; the first ID handed out is 2, since the static
        /// counter starts at 1 and is incremented first.
        /// </summary>
        public Subject(string Name, Status ParentStatus, DelRemoveObject CallRemoveSubject)
            : base(ref m_Counter)
        {
            m_StaticCount++;
            m_TheID = m_StaticCount;
            m_Name = Name;
            m_CallRemoveSubject = CallRemoveSubject;
            m_ArrayEntries = new List<SubjectEntry>();
            m_ArrayEntryArrays = new List<SubjectEntryArray>();
            m_TheStatus = new Status(ParentStatus);
            m_StructureStatus = new Status(m_TheStatus);
        }

        #endregion

        #region ISubject Members
        public string Name
        {
            get { return m_Name; }
        }

        public ulong ID
        {
            get { return m_TheID; }
        }

        public void Dispose()
        {
            if (m_CallRemoveSubject != null)
            {
                // The removal callback runs first because the manager enumerates this subject's
                // entries to drop them from its changed set; clearing the entries before it would
                // leave those IDs behind.
                m_CallRemoveSubject(this);
            }

            foreach (SubjectEntryArray subArray in m_ArrayEntryArrays)
            {
                subArray.Dispose();
            }
            m_ArrayEntryArrays.Clear();


            foreach (SubjectEntry subEntry in m_ArrayEntries)
            {
                subEntry.Dispose();
            }
            m_ArrayEntries.Clear();

            m_CallRemoveSubject = null;
            m_TheStatus.Dispose();
            m_StructureStatus.Dispose();
        }


        /// <summary>
        /// If creating the entry throws, the exception is traced and null is returned, but the
        /// structure status is still changed.
        /// </summary>
        public ISubjectEntry AddEntry(string name, object InitialValue)
        {
            SubjectEntry NewEntry = null;
            try
            {
                NewEntry = new SubjectEntry(this, m_TheStatus, name, InitialValue);
                m_ArrayEntries.Add(NewEntry);
            }
            catch (Exception e)
            {
                DebugTracer dt = new DebugTracer();
                dt.Write(e);
                dt.Trace();
            }

            m_StructureStatus.Change();

            return NewEntry;
        }

        /// <summary>
        /// Typed counterpart of AddEntry with the same failure handling; TSubjectEntry must derive
        /// from SubjectEntry to be stored in m_ArrayEntries.
        /// </summary>
        public ITSubjectEntry<Type> CreateEntry<Type>(string name, Type InitialValue)
        {
            TSubjectEntry<Type> NewEntry = null;
            try
            {
                NewEntry = new TSubjectEntry<Type>(this, m_TheStatus, name, InitialValue);
                m_ArrayEntries.Add(NewEntry);
            }
            catch (Exception e)
            {
                DebugTracer dt = new DebugTracer();
                dt.Write(e);
                dt.Trace();
            }

            m_StructureStatus.Change();

            return NewEntry;
        }

        public ISubjectEntry AddEntryWithLogFileTrace(string name, object InitalValue)
        {
            ISubjectEntry entry = AddEntry(name, InitalValue);
            entry.TraceChangesInLogFile = true;
            return entry;

        }
        public ITSubjectEntry<Type> CreateEntryWithLogFileTrace<Type>(string name, Type InitalValue)
        {
            ITSubjectEntry<Type> entry = this.CreateEntry<Type>(name, InitalValue);
            entry.TraceChangesInLogFile = true;
            return entry;
        }


        public ISubjectEntryArray AddEntryArray(string name)
        {
            SubjectEntryArray newEntryArray = new SubjectEntryArray(this, name);
            m_ArrayEntryArrays.Add(newEntryArray);
            return newEntryArray;
        }

        /// <summary>
        /// Any failure, including an argument that is not a SubjectEntry, is swallowed and the call
        /// does nothing further.
        /// </summary>
        public void RemoveEntry(ISubjectEntry entry)
        {
            try
            {
                m_ArrayEntries.Remove((SubjectEntry)entry);
                ((SubjectEntry)entry).Dispose();
            }
            catch
            { }
        }

        public void RemoveEntryArray(ISubjectEntryArray entryArray)
        {
            try
            {
                m_ArrayEntryArrays.Remove((SubjectEntryArray)entryArray);
                ((SubjectEntryArray)entryArray).Dispose();
            }
            catch
            { }
        }

       
        #endregion

        #region IEnumerable Members

        public virtual object this[int index]
        {
            get
            {
                return m_ArrayEntries[index];
            }
        }

        public int Count
        {
            get { return m_ArrayEntries.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_ArrayEntries.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Read by the manager to compare against the status it recorded last.
        /// </summary>
        public ulong Status
        {
            get
            {
                return m_TheStatus.Value;
            }
        }

        private string m_Name;
        private ulong m_TheID;
        private List<SubjectEntry> m_ArrayEntries;
        private List<SubjectEntryArray> m_ArrayEntryArrays;
        private Status m_TheStatus;
        private Status m_StructureStatus;
        private DelRemoveObject m_CallRemoveSubject;
       
    }
}
