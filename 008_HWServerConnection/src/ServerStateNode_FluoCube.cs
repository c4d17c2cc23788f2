/*
 * Holds one FluoCube's state as three entries from CreateConnectedEntry, keyed "Position", "sName"
 * and "AllUseMethods", starting at 0 and empty strings; ServerStateNode_FluoCubesList creates
 * these nodes as dynamic children.
 */
using SoftwarePatterns;

namespace HWServerConnection {
	public class ServerStateNode_FluoCube : ServerStateNode {
		public ITSubjectEntryReadOnly<int> Position;
		public ITSubjectEntryReadOnly<string> sName;
		public ITSubjectEntryReadOnly<string> AllUseMethods;

		public static string StaticNodeName { get { return "FluoCube"; } }
		
		public ServerStateNode_FluoCube() : base(StaticNodeName) {
			Position = CreateConnectedEntry("Position", 0);
			sName = CreateConnectedEntry("sName", "");
			AllUseMethods = CreateConnectedEntry("AllUseMethods", "");
		}
	}
}
