/*
 * Pairs a watched entry with its last seen status, initially the entry's status at creation.
 */
namespace SoftwarePatterns
{
    internal class SubjectEntryObserverLink
    {
        internal ulong LastStatus;
        internal SubjectEntry SubjectEntry;

        internal SubjectEntryObserverLink(SubjectEntry Entry)
        {
            SubjectEntry = Entry;
            LastStatus = Entry.Status; // initial
        }
    }
}
