/*
 * Describes one definition step as a server state node named "DefinitionStepXT", with connected
 * entries StepType (read-only), Time and LineCount, each created with default 0. The list node
 * uses StaticNodeName to recognise these as its dynamic children.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
    public class ServerStateNode_DefinitionStepXT
        : ServerStateNode
    {
        public ITSubjectEntryReadOnly<int> StepType;
        public ITSubjectEntry<double> Time;
        public ITSubjectEntry<int> LineCount;

        public static string StaticNodeName
        {
            get { return "DefinitionStepXT"; }
        }

        #region Constructors
        public ServerStateNode_DefinitionStepXT()
            : base(StaticNodeName)
        {
            //create entries
            StepType = CreateConnectedEntry<int>("StepType", 0);
            Time = CreateConnectedEntry<double>("Time", 0);
            LineCount = CreateConnectedEntry<int>("LineCount", 0);
        }
        #endregion

    }
}
