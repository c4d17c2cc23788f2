/*
 * List node whose children appear dynamically. The constructor registers the child name
 * "DefinitionStepXT", and CreateDynamicChildNode returns a new ServerStateNode_DefinitionStepXT
 * for each child, so the registered name and the created type must stay in step.
 */
namespace HWServerConnection
{
    public class ServerStateNode_DefinitionStepXTList
        : ServerStateNode
    {
        public static string StaticNodeName
        {
            get { return "DefinitionStepXTList"; }
        }
        public ServerStateNode_DefinitionStepXTList()
            : base(StaticNodeName)
        {
            CreateDynamicChildrenConnection(ServerStateNode_DefinitionStepXT.StaticNodeName);
        }

        public override ServerStateNode CreateDynamicChildNode()
        {
            return new ServerStateNode_DefinitionStepXT();
        }
    }
}
