/*
 * Counts live instances per derived type: the constructor creates the shared counter passed by ref
 * on first use and calls Inc on it, the finalizer calls Dec, and GetReferenceCount returns 0 while
 * no counter exists yet.
 */
namespace SoftwarePatterns
{
    public class DebugObject
    {
        private CounterObject m_Counter = null;
        protected DebugObject(ref CounterObject Counter)
        {
            if (Counter == null)
            {
                Counter = new CounterObject();
            }
            m_Counter = Counter;
            m_Counter.Inc();
        }

        ~DebugObject()
        {
            m_Counter.Dec();
        }

        static public ulong GetReferenceCount(CounterObject Counter)
        {
            if (Counter == null)
            {
                return 0;
            }

            return Counter.Count;
        }
    }
}
