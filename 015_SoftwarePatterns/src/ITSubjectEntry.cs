/*
 * Adds a typed read-write Value that hides the inherited read-only Value.
 */
namespace SoftwarePatterns
{
    public interface ITSubjectEntry<Type> : ISubjectEntry, ITSubjectEntryReadOnly<Type>
    {
        new Type Value
        {
            get;
            set;
        }
    }
}
