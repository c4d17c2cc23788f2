/*
 * Defines a disposable, enumerable container of entries with an ID and a status. It creates plain
 * or typed entries, optionally with log-file tracing, and adds entry arrays. It removes either
 * kind and gives indexed read access and a count.
 */
using System;
using System.Collections;

namespace SoftwarePatterns
{
    public interface ISubject : IDisposable, IEnumerable
    {
        ulong ID { get; }


        ITSubjectEntry<Type> CreateEntry<Type>(string name, Type InitalValue);
        ISubjectEntry AddEntryWithLogFileTrace(string name, object InitalValue);
        ITSubjectEntry<Type> CreateEntryWithLogFileTrace<Type>(string name, Type InitalValue);
        ISubjectEntryArray AddEntryArray(string name);

        void RemoveEntry(ISubjectEntry entry);
        void RemoveEntryArray(ISubjectEntryArray entryArray);
        object this[int index]
        {
            get;
        }
        int Count
        { get; }
        ulong Status
        {
            get;
        }
    }
}
