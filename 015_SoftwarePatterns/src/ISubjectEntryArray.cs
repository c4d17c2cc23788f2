/*
 * Defines a disposable, enumerable, index-addressed collection of entries. CreateNewEntry takes an
 * initial value and returns an int, and CountEntry is exposed as an entry of its own.
 */
using System;
using System.Collections;

namespace SoftwarePatterns
{
    public interface ISubjectEntryArray : IDisposable, IEnumerable
    {
        ISubjectEntry this[int index]
        {
            get;
        }
        int Count
        {
            get;
        }
        ISubjectEntry CountEntry
        {
            get;
        }
        int CreateNewEntry(object initialValue);
        void Remove(ISubjectEntry entry);
    }
}
