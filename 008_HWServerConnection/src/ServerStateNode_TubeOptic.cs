using SoftwarePatterns;

namespace HWServerConnection {
	/// <summary>
	/// Tube optic state. The lenses are dynamic children that are added as the server reports them.
	/// </summary>
	public class ServerStateNode_TubeOptic : ServerStateNode {
		public ITSubjectEntry<int> CurrentPosition;
		public ITSubjectEntryReadOnly<bool> CanDoTubeOptic;
		public ITSubjectEntryReadOnly<bool> CanDoTubeOpticReadOnly;

		public static string StaticNodeName { get { return "TubeOptic"; } }

		public ServerStateNode_TubeOptic() : base(StaticNodeName) {
			// The position starts at 0 and tube optics start as unsupported.
			// CanDoTubeOpticReadOnly defaults to true until the server says otherwise.
			CurrentPosition = CreateConnectedEntry("CurrentPosition", 0);
			CanDoTubeOptic = CreateConnectedEntry("CanDoTubeOptic", false);
			CanDoTubeOpticReadOnly = CreateConnectedEntry("CanDoTubeOpticReadOnly", true);
			// ONLY create dynamic sub elements! do not ever create both a normal lens subelement and a dynamic one for the TL lenses!
			CreateDynamicChildrenConnection(ServerStateNode_TubeOpticLens.StaticNodeName);
		}

		/// <summary>
		/// The node type must match the child name TubeOpticLens registered in the constructor.
		/// </summary>
		public override ServerStateNode CreateDynamicChildNode() {
			return new ServerStateNode_TubeOpticLens();
		}
	}
}
