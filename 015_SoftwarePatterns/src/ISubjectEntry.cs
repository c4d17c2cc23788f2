/*
 * Adds a Set method to the read-only entry contract; Set returns a bool.
 */
namespace SoftwarePatterns
{
    public interface ISubjectEntry : ISubjectEntryReadOnly
    {
        bool Set(object NewValue);
    }
}
