/*
 * Exposes an entry's name, status, ID, untyped value, validity and log-trace flag.
 */
namespace SoftwarePatterns
{
    public interface ISubjectEntryReadOnly
    {
        string Name { get; }
        ulong Status { get; }
        ulong ID { get; }
        object Get();
        bool TraceChangesInLogFile { get; set; }
        bool IsValid { get; }
    }
}
