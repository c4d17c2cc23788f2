/*
 * Holds one value of an instrument setting mask. It has a read-only parameter number and label,
 * plus writable Enable and Notify flags, each connected under its field name, with defaults 0,
 * false, an empty string and false.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
    public class ServerStateNode_ISMValue
        : ServerStateNode
    {
        public ITSubjectEntryReadOnly<int> ISMParameter;
        public ITSubjectEntry<bool> Enable;
        public ITSubjectEntryReadOnly<string> Label;

        public static string StaticNodeName
        {
            get { return "ISMValue"; }
        }
        public ITSubjectEntry<bool> Notify;

        public ServerStateNode_ISMValue()
            : base(StaticNodeName)
        {
            ISMParameter    = CreateConnectedEntry<int>("ISMParameter", 0);
            Enable          = CreateConnectedEntry<bool>("Enable", false);
            // Changes to Enable are written to the log file.
            Enable.TraceChangesInLogFile = true;
            Label           = CreateConnectedEntry<string>("Label", "");
            Notify = CreateConnectedEntry<bool>("Notify", false);
        }

    }
}
