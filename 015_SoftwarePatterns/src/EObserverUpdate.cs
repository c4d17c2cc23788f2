/*
 * Enumerates two observer update modes: instant and postponed.
 */
namespace SoftwarePatterns
{
    public enum EObserverUpdate
    {
        eInstant,
        ePostponed
    }

}
