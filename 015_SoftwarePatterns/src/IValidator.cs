/*
 * An observer that can unregister everything and has a settable Priority.
 */
namespace SoftwarePatterns
{
    public interface IValidator : IBaseObserver
    {
        bool UnregisterAll();
        ulong Priority { get; set; }
    }
}
