using BRABETIX;
using TaldeVel;
using CommonDataStructures;
using HWServerConnection;
using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// Holds one entry of its own and a dynamic set of Laser children whose count is decided by the
	/// server.
	/// </summary>
	public class ServerStateNode_LaserList : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "LaserList"; }
		}
		
		public ITSubjectEntryReadOnly<bool> WaitingForReachOutputPowerDev;	
		/// <summary>
		/// Set while the server waits for the lasers to reach a power state or an output
		/// wavelength, or for the global calibration after a laser change; the GUI shows a wait
		/// cursor meanwhile.
		/// </summary>
		public ITSubjectEntryReadOnly<bool> WaitingForReachPowerState;
		public ITSubjectEntryReadOnly<bool> WaitingForReachOutputWaveLength;
		public ITSubjectEntryReadOnly<bool> WaitingForGlobalCalibration;
		
		public ServerStateNode_LaserList() : base(StaticNodeName)
		{			
			WaitingForReachOutputPowerDev = CreateConnectedEntry<bool>("WaitingForReachOutputPowerDev", false);
			WaitingForReachPowerState = CreateConnectedEntry<bool>("WaitingForReachPowerState", false);
			WaitingForReachOutputWaveLength = CreateConnectedEntry<bool>("WaitingForReachOutputWaveLength", false);
			WaitingForGlobalCalibration = CreateConnectedEntry<bool>("WaitingForGlobalCalibration", false);
			// Children named "Laser" are created on demand through CreateDynamicChildNode instead
			// of being built in this constructor.
			CreateDynamicChildrenConnection(ServerStateNode_Laser.StaticNodeName);
		}
		
		/// <summary>
		/// Must return a new instance on each call; every laser gets its own node.
		/// </summary>
		public override ServerStateNode CreateDynamicChildNode()
		{
			return new ServerStateNode_Laser();
		}
	}
}
