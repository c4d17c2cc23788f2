/*
 * Holds one tube optic lens as read-only position, name and magnification entries;
 * ServerStateNode_TubeOptic creates these nodes as its dynamic children.
 */
using SoftwarePatterns;

namespace HWServerConnection {
	public class ServerStateNode_TubeOpticLens : ServerStateNode {
		public ITSubjectEntryReadOnly<int> Position;
		public ITSubjectEntryReadOnly<string> sName;
		public ITSubjectEntryReadOnly<double> Magnification;

		public static string StaticNodeName { get { return "TubeOpticLens"; } }
		
		public ServerStateNode_TubeOpticLens() : base(StaticNodeName) {
			Position = CreateConnectedEntry("Position", 0);
			sName = CreateConnectedEntry("sName", "");
			// The (double)0 cast makes the inferred type double, so the default magnification is
			// 0.0.
			Magnification = CreateConnectedEntry("Magnification", (double)0);
		}
	}
}
