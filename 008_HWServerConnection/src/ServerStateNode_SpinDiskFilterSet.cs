/*
 * Holds one SpinDiskFilterSet's state as three read-only entries, keyed "Position", "sName" and
 * "AllUseMethods", starting at 0 and empty; ServerStateNode_SpinDiskFilterSetList creates these as
 * children.
 */
using SoftwarePatterns;

namespace HWServerConnection {
	public class ServerStateNode_SpinDiskFilterSet : ServerStateNode {
		public ITSubjectEntryReadOnly<int> Position;
		public ITSubjectEntryReadOnly<string> sName;
		public ITSubjectEntryReadOnly<string> AllUseMethods;

		public static string StaticNodeName { get { return "SpinDiskFilterSet"; } }
		
		public ServerStateNode_SpinDiskFilterSet() : base(StaticNodeName) {
			Position = CreateConnectedEntry("Position", 0);
			sName = CreateConnectedEntry("sName", "");
			AllUseMethods = CreateConnectedEntry("AllUseMethods", "");
		}
	}
}
