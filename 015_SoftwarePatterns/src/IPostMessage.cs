/*
 * Declares two single-method contracts: one with Fire, one with OnEventFired.
 */
using System.Windows.Forms;

namespace SoftwarePatterns
{
    public interface IPostMessage
    {
        void Fire();
    }

    public interface IPostMessageFireControl
    {
        void OnEventFired();
    }

}
