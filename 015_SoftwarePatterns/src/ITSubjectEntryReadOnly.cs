namespace SoftwarePatterns
{
    /// <summary>
    /// Typed read-only view of an entry's value.
    /// </summary>
    public interface ITSubjectEntryReadOnly<Type> : ISubjectEntryReadOnly
    {
        Type Value { get; }

        /// <summary>
        /// The value in its own type, as Value gives it.
        /// </summary>
        new Type Get();
    }
}
