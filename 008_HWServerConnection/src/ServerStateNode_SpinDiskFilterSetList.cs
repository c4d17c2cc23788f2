/*
 * A list node with no entries of its own: it registers dynamic children under the
 * SpinDiskFilterSet name, and CreateDynamicChildNode returns a new
 * ServerStateNode_SpinDiskFilterSet on every call.
 */
using SoftwarePatterns;

namespace HWServerConnection {
	public class ServerStateNode_SpinDiskFilterSetList : ServerStateNode {
		public static string StaticNodeName { get { return "SpinDiskFilterSetList"; } }

		public ServerStateNode_SpinDiskFilterSetList() : base(StaticNodeName) {
			CreateDynamicChildrenConnection(ServerStateNode_SpinDiskFilterSet.StaticNodeName);
		}

		public override ServerStateNode CreateDynamicChildNode() {
			return new ServerStateNode_SpinDiskFilterSet();
		}
	}
}
