/*
 * Dynamic child of the Test node, registered under the name "Test_Entry" rather than its class
 * name. It has two read-only int entries, Lala1 and Lala2, each starting at 0.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
    public class ServerStateNode_TestEntry
        : ServerStateNode
    {
        public ITSubjectEntryReadOnly<int> Lala1;
        public ITSubjectEntryReadOnly<int> Lala2;

        public static string StaticNodeName
        {
            get { return "Test_Entry"; }
        }
        public ServerStateNode_TestEntry()
            : base(StaticNodeName)
        {
            Lala1          = CreateConnectedEntry<int>("Lala1", 0);
            Lala2          = CreateConnectedEntry<int>("Lala2", 0);
        }

    }
}
