using SoftwarePatterns;

namespace HWServerConnection {
	/// <summary>
	/// The magnification changer at the camera port. Its lenses are dynamic children that are
	/// added as the server reports them.
	/// </summary>
	public class ServerStateNode_TubeOpticPortMag : ServerStateNode {
		public ITSubjectEntry<int> CurrentPositionPortMag;
		public ITSubjectEntryReadOnly<bool> CanDoPortMag;

		public static string StaticNodeName { get { return "TubeOpticPortMag"; } }

		public ServerStateNode_TubeOpticPortMag() : base(StaticNodeName) {
			CurrentPositionPortMag = CreateConnectedEntry("CurrentPositionPortMag", 0);
			CanDoPortMag = CreateConnectedEntry("CanDoPortMag", false);
			CreateDynamicChildrenConnection(ServerStateNode_TubeOpticLensPortMag.StaticNodeName);
		}

		public override ServerStateNode CreateDynamicChildNode() {
			return new ServerStateNode_TubeOpticLensPortMag();
		}
	}

	/// <summary>
	/// One lens of the port magnification changer at a given position.
	/// </summary>
	public class ServerStateNode_TubeOpticLensPortMag : ServerStateNode {
		public ITSubjectEntryReadOnly<int> Position;
		public ITSubjectEntryReadOnly<string> sName;
		public ITSubjectEntryReadOnly<double> Magnification;

		public static string StaticNodeName { get { return "TubeOpticLensPortMag"; } }

		public ServerStateNode_TubeOpticLensPortMag() : base(StaticNodeName) {
			Position = CreateConnectedEntry("Position", 0);
			sName = CreateConnectedEntry("sName", "");
			// As for the tube optic lenses the magnification stays 0 until the server reports it;
			// the callers take a value below 0 as 1.
			Magnification = CreateConnectedEntry("Magnification", (double)0);
		}
	}
}
