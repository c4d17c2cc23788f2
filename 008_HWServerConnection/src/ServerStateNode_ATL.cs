/*
 * A server state node named "ATL" whose constructor registers its entries and children. It creates
 * about twenty read-only entries through CreateConnectedEntry, each with a server-side name and an
 * initial value, and connects four child nodes through CreateChildConnection. Change tracing in
 * the log file is switched on for six entries only: ATLMode, DefaultBlockID,
 * CurrentRunningBlockID, CurrentRunningSettingID, IsPause and IsPrepare.
 */
using BRABETIX;
using TaldeVel;
using CommonDataStructures;
using HWServerConnection;
using SoftwarePatterns;

namespace HWServerConnection
{
	public class ServerStateNode_ATL : ServerStateNode
	{
		/// <summary>
		/// Static so it can be passed to the base constructor, where instance members are not yet
		/// usable.
		/// </summary>
		public static string StaticNodeName
		{
			get { return "ATL"; }
		}
		
		/// <summary>
		/// These children are created in the constructor, and the fields hold the same instances
		/// that are connected. Callers can therefore reach the children's entries through these
		/// fields.
		/// </summary>
		public ServerStateNode_ATL_CurrentSetting CurrentSetting;
		public ServerStateNode_ATL_BlockList BlockList;
		public ServerStateNode_ATL_CurrentBlock CurrentBlock;
		public ServerStateNode_ATL_SequenceList CurrentSequenceList;
		
		//  External state values
		public ITSubjectEntryReadOnly<bool> CanDoLDM;
		public ITSubjectEntryReadOnly<bool> CanDoEP;
		public ITSubjectEntryReadOnly<int> ATLMode;
		public ITSubjectEntryReadOnly<uint> DefaultBlockID;
		public ITSubjectEntryReadOnly<uint> CurrentRunningBlockID;
		public ITSubjectEntryReadOnly<uint> CurrentRunningSettingID;
		public ITSubjectEntryReadOnly<bool> IsPause;
		public ITSubjectEntryReadOnly<bool> CanDoPrepare;
		public ITSubjectEntryReadOnly<bool> CanDoApply;
		public ITSubjectEntryReadOnly<bool> IsPrepare;
		public ITSubjectEntryReadOnly<long> LiveClockStartCounter;
		public ITSubjectEntryReadOnly<bool> IsLiveClockRunning;
		public ITSubjectEntryReadOnly<double> LiveClockCurrentFrame;
		public ITSubjectEntryReadOnly<int> FrameCount;
		public ITSubjectEntryReadOnly<int> RemainingFrames;
		public ITSubjectEntryReadOnly<double> RemainingTime;
		public ITSubjectEntryReadOnly<uint> CurrentDCParentID;
		public ITSubjectEntryReadOnly<uint> EPMainRecordPatternID;
		public ITSubjectEntryReadOnly<uint> EPCameraBlockID;
		
		public ITSubjectEntryReadOnly<uint> LDMDefaultPatternID;
		public ITSubjectEntryReadOnly<string> PauseState;

		public ServerStateNode_ATL() : base(StaticNodeName)
		{
			// The string is the name handed to the base class, not the field name. Renaming a
			// field leaves the connection unchanged, but a wrong string compiles without error.
			CanDoLDM = CreateConnectedEntry<bool>("CanDoLDM", false);
			CanDoEP = CreateConnectedEntry<bool>("CanDoEP", false);
			ATLMode = CreateConnectedEntry<int>("ATLMode", 0);
			// Tracing is set on the entry after it is created. Entries not set this way, such as
			// CanDoLDM above, are not traced.
			ATLMode.TraceChangesInLogFile = true;
			DefaultBlockID = CreateConnectedEntry<uint>("DefaultBlockID", (uint) 0);
			DefaultBlockID.TraceChangesInLogFile = true;
			CurrentRunningBlockID = CreateConnectedEntry<uint>("CurrentRunningBlockID", (uint) 0);
			CurrentRunningBlockID.TraceChangesInLogFile = true;
			CurrentRunningSettingID = CreateConnectedEntry<uint>("CurrentRunningSettingID", (uint) 0);
			CurrentRunningSettingID.TraceChangesInLogFile = true;
			IsPause = CreateConnectedEntry<bool>("IsPause", false);
			IsPause.TraceChangesInLogFile = true;
			CanDoPrepare = CreateConnectedEntry<bool>("CanDoPrepare", false);
			CanDoApply = CreateConnectedEntry<bool>("CanDoApply", false);
			IsPrepare = CreateConnectedEntry<bool>("IsPrepare", false);
			IsPrepare.TraceChangesInLogFile = true;
			LiveClockStartCounter = CreateConnectedEntry<long>("LiveClockStartCounter", (long) 0);
			IsLiveClockRunning = CreateConnectedEntry<bool>("IsLiveClockRunning", false);
			LiveClockCurrentFrame = CreateConnectedEntry<double>("LiveClockCurrentFrame", 0.0);
			FrameCount = CreateConnectedEntry<int>("FrameCount", 0);
			RemainingFrames = CreateConnectedEntry<int>("RemainingFrames", 0);
			RemainingTime = CreateConnectedEntry<double>("RemainingTime", 0.0);
			CurrentDCParentID = CreateConnectedEntry<uint>("CurrentDCParentID", (uint) 0);
			EPMainRecordPatternID = CreateConnectedEntry<uint>("EPMainRecordPatternID", (uint) 0);
			EPCameraBlockID = CreateConnectedEntry<uint>("EPCameraBlockID", (uint) 0);
			
			// Each child is constructed and then connected right away, in the order the fields are
			// declared.
			CurrentSetting = new ServerStateNode_ATL_CurrentSetting();
			CreateChildConnection(CurrentSetting);
			BlockList = new ServerStateNode_ATL_BlockList();
			CreateChildConnection(BlockList);
			CurrentBlock = new ServerStateNode_ATL_CurrentBlock();
			CreateChildConnection(CurrentBlock);
			
			CurrentSequenceList = new ServerStateNode_ATL_SequenceList();
			CreateChildConnection(CurrentSequenceList);
			
			
			// These two entries are created after the children are connected. The literal 0
			// converts to uint implicitly because it is a constant.
			LDMDefaultPatternID = CreateConnectedEntry<uint>("LDMDefaultPatternID", 0);
			PauseState = CreateConnectedEntry<string>("PauseState", "");
		}

	}


}
