/*
 * A list node whose dynamic children are ServerStateNode_ObjectiveInfo nodes, created by
 * CreateDynamicChildNode, plus one writable int UpdateFlag that starts at 0.
 */
using SoftwarePatterns;

namespace HWServerConnection {
	public class ServerStateNode_ObjectiveList : ServerStateNode {
		public ITSubjectEntry<int> UpdateFlag; //>0 means list changed!
		public static string StaticNodeName { get { return "ObjectiveList"; } }

		public ServerStateNode_ObjectiveList() : base(StaticNodeName) {
			// UpdateFlag is created before the dynamic children connection is registered.
			UpdateFlag = CreateConnectedEntry("UpdateFlag", 0);
			CreateDynamicChildrenConnection(ServerStateNode_ObjectiveInfo.StaticNodeName );
		}

		public override ServerStateNode CreateDynamicChildNode() {
			return new ServerStateNode_ObjectiveInfo();
		}
	}
}
