/*
 * A list node with no entries of its own: the constructor registers dynamic children under the
 * FluoCube node name, and CreateDynamicChildNode returns a new ServerStateNode_FluoCube on every
 * call.
 */
using SoftwarePatterns;

namespace HWServerConnection {
	public class ServerStateNode_FluoCubesList : ServerStateNode {
		public static string StaticNodeName { get { return "FluoCubesList"; } }

		public ServerStateNode_FluoCubesList() : base(StaticNodeName) {
			CreateDynamicChildrenConnection(ServerStateNode_FluoCube.StaticNodeName);
		}

		public override ServerStateNode CreateDynamicChildNode() {
			return new ServerStateNode_FluoCube();
		}
	}
}
