/*
 * Declares the matrix screener's state nodes as a tree. ServerStateNode_MatrixScreener holds the
 * running-position and CAM loop entries and owns two children: a fixed PositionList and a
 * LoadMapIDList whose children are made at run time. LoadMapIDList registers its child kind by the
 * static name of ServerStateNode_MatrixScreener_LoadPatternIDMapInfo and makes each child through
 * CreateDynamicChildNode, so the name and the created type come from one class. Both lists carry
 * an UpdateFlag counter, so a reader can tell from a changed value that the list was renewed.
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// State of the matrix screener: the running position in the matrix and in the CAM levels,
	/// the position lists and the pattern IDs a loaded pattern was given.
	/// </summary>
	public class ServerStateNode_MatrixScreener : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "MatrixScreener"; }
		}

		/// <summary>
		/// The children are built and connected first, then the entries, each keyed by a string
		/// that repeats its field name.
		/// </summary>
		public ServerStateNode_MatrixScreener() : base(StaticNodeName)
		{
			PositionList = new ServerStateNode_MatrixScreener_PositionList();
			CreateChildConnection(PositionList);
			LoadMapIDList = new ServerStateNode_MatrixScreener_LoadMapIDList();
			CreateChildConnection(LoadMapIDList);

			CanDoMatrixScreener = CreateConnectedEntry<bool>("CanDoMatrixScreener", false);
			CollectionPatternID = CreateConnectedEntry<uint>("CollectionPatternID", 0);
			CurrentSelectedApplication = CreateConnectedEntry<int>("CurrentSelectedApplication", 0);
			ExperimentExecutionPausingReason = CreateConnectedEntry<int>("ExperimentExecutionPausingReason", 0);
			FokusMapZUseMode = CreateConnectedEntry<int>("FokusMapZUseMode", 0);
			IsAFJobHighSpeedAF = CreateConnectedEntry<bool>("IsAFJobHighSpeedAF", false);
			IsFCSBleachingRunning = CreateConnectedEntry<bool>("IsFCSBleachingRunning", false);
			MaxAFFocusRange = CreateConnectedEntry<double>("MaxAFFocusRange", 0.0);
			PauseWaitTime = CreateConnectedEntry<double>("PauseWaitTime", 0.0);
			RunningCAMJob = CreateConnectedEntry<string>("RunningCAMJob", "");
			RunningCAMLevel = CreateConnectedEntry<int>("RunningCAMLevel", 0);
			RunningLoop = CreateConnectedEntry<uint>("RunningLoop", 0);
			// Loop and matrix and field positions are uint entries starting at 0, so they cannot
			// hold negative values. The CAM counts below are int entries instead.
			RunningMatrixPosX = CreateConnectedEntry<uint>("RunningMatrixPosX", 0);
			RunningMatrixPosY = CreateConnectedEntry<uint>("RunningMatrixPosY", 0);
			RunningFieldPosX = CreateConnectedEntry<uint>("RunningFieldPosX", 0);
			RunningFieldPosY = CreateConnectedEntry<uint>("RunningFieldPosY", 0);
			// First and second level CAM each get the same three int entries: an element count, a
			// loop count and the running loop.
			FirstLevelCAM_ElementCount = CreateConnectedEntry<int>("FirstLevelCAM_ElementCount", 0);
			FirstLevelCAM_LoopCount = CreateConnectedEntry<int>("FirstLevelCAM_LoopCount", 0);
			RunningFirstLevelCAM_Loop = CreateConnectedEntry<int>("RunningFirstLevelCAM_Loop", 0);
			SecondLevelCAM_ElementCount = CreateConnectedEntry<int>("SecondLevelCAM_ElementCount", 0);
			SecondLevelCAM_LoopCount = CreateConnectedEntry<int>("SecondLevelCAM_LoopCount", 0);
			RunningSecondLevelCAM_Loop = CreateConnectedEntry<int>("RunningSecondLevelCAM_Loop", 0);
		}

		/// <summary>
		/// Child nodes
		/// </summary>
		public ServerStateNode_MatrixScreener_PositionList PositionList;
		public ServerStateNode_MatrixScreener_LoadMapIDList LoadMapIDList;

		/// <summary>
		/// SubjectEntries
		/// </summary>
		public ITSubjectEntryReadOnly<bool> CanDoMatrixScreener;
		public ITSubjectEntryReadOnly<uint> CollectionPatternID;
		/// <summary>
		/// CurrentSelectedApplication is the only ITSubjectEntry of this node; every other entry is
		/// typed ITSubjectEntryReadOnly.
		/// </summary>
		public ITSubjectEntry<int> CurrentSelectedApplication;
		/// <summary>
		/// Why the experiment pauses (BRABETIX.EATLWaitReason).
		/// </summary>
		public ITSubjectEntryReadOnly<int> ExperimentExecutionPausingReason;
		public ITSubjectEntryReadOnly<int> FokusMapZUseMode;
		public ITSubjectEntryReadOnly<bool> IsAFJobHighSpeedAF;
		public ITSubjectEntryReadOnly<bool> IsFCSBleachingRunning;
		public ITSubjectEntryReadOnly<double> MaxAFFocusRange;
		public ITSubjectEntryReadOnly<double> PauseWaitTime;
		public ITSubjectEntryReadOnly<string> RunningCAMJob;
		public ITSubjectEntryReadOnly<int> RunningCAMLevel;
		public ITSubjectEntryReadOnly<uint> RunningLoop;
		public ITSubjectEntryReadOnly<uint> RunningMatrixPosX;
		public ITSubjectEntryReadOnly<uint> RunningMatrixPosY;
		public ITSubjectEntryReadOnly<uint> RunningFieldPosX;
		public ITSubjectEntryReadOnly<uint> RunningFieldPosY;
		public ITSubjectEntryReadOnly<int> FirstLevelCAM_ElementCount;
		public ITSubjectEntryReadOnly<int> FirstLevelCAM_LoopCount;
		public ITSubjectEntryReadOnly<int> RunningFirstLevelCAM_Loop;
		public ITSubjectEntryReadOnly<int> SecondLevelCAM_ElementCount;
		public ITSubjectEntryReadOnly<int> SecondLevelCAM_LoopCount;
		public ITSubjectEntryReadOnly<int> RunningSecondLevelCAM_Loop;
	}

	/// <summary>
	/// The positions of the matrix: matrix and field indices and z position of each, in step; the
	/// server counts UpdateFlag up whenever the lists change.
	/// </summary>
	public class ServerStateNode_MatrixScreener_PositionList : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "PositionList"; }
		}

		/// <summary>
		/// Each list entry is typed plain Array, so readers must cast its elements themselves. The
		/// four position lists start as empty int arrays and ZPositionsList as an empty double
		/// array. Index i across all five lists describes one position: MatrixPosXList[i],
		/// MatrixPosYList[i], FieldPosXList[i], FieldPosYList[i] and ZPositionsList[i].
		/// </summary>
		public ServerStateNode_MatrixScreener_PositionList() : base(StaticNodeName)
		{
			UpdateFlag = CreateConnectedEntry<uint>("UpdateFlag", 0);
			MatrixPosXList = CreateConnectedEntry<Array>("MatrixPosXList", Array.CreateInstance(typeof(int), 0));
			MatrixPosYList = CreateConnectedEntry<Array>("MatrixPosYList", Array.CreateInstance(typeof(int), 0));
			FieldPosXList = CreateConnectedEntry<Array>("FieldPosXList", Array.CreateInstance(typeof(int), 0));
			FieldPosYList = CreateConnectedEntry<Array>("FieldPosYList", Array.CreateInstance(typeof(int), 0));
			ZPositionsList = CreateConnectedEntry<Array>("ZPositionsList", Array.CreateInstance(typeof(double), 0));
			LastUsedFocusMapCreationZUseMode = CreateConnectedEntry<int>("LastUsedFocusMapCreationZUseMode", 0);
		}

		/// <summary>
		/// UpdateFlag is a uint that starts at 0 and wraps to 0 after 4294967295, so compare it for
		/// change against the value last seen rather than for being larger.
		/// </summary>
		public ITSubjectEntryReadOnly<uint> UpdateFlag;
		public ITSubjectEntryReadOnly<Array> MatrixPosXList;
		public ITSubjectEntryReadOnly<Array> MatrixPosYList;
		public ITSubjectEntryReadOnly<Array> FieldPosXList;
		public ITSubjectEntryReadOnly<Array> FieldPosYList;
		public ITSubjectEntryReadOnly<Array> ZPositionsList;
		public ITSubjectEntryReadOnly<int> LastUsedFocusMapCreationZUseMode;
	}

	/// <summary>
	/// One LoadPatternIDMapInfo child per block of a loaded pattern; UpdateFlag counts up once the
	/// list is complete.
	/// </summary>
	public class ServerStateNode_MatrixScreener_LoadMapIDList : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "LoadMapIDList"; }
		}

		/// <summary>
		/// The child node name is taken from LoadPatternIDMapInfo itself, so the registered name
		/// and the type CreateDynamicChildNode makes come from the same class.
		/// </summary>
		public ServerStateNode_MatrixScreener_LoadMapIDList() : base(StaticNodeName)
		{
			UpdateFlag = CreateConnectedEntry<uint>("UpdateFlag", 0);
			CreateDynamicChildrenConnection(ServerStateNode_MatrixScreener_LoadPatternIDMapInfo.StaticNodeName);
		}

		/// <summary>
		/// Returns a new node on every call, so each dynamic child owns its own three entries.
		/// </summary>
		public override ServerStateNode CreateDynamicChildNode()
		{
			return new ServerStateNode_MatrixScreener_LoadPatternIDMapInfo();
		}

		public ITSubjectEntryReadOnly<uint> UpdateFlag;
	}

	/// <summary>
	/// The block ID a block had in the pattern file and the ID and name it got when loaded.
	/// </summary>
	public class ServerStateNode_MatrixScreener_LoadPatternIDMapInfo : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "LoadPatternIDMapInfo"; }
		}

		/// <summary>
		/// Each child pairs one block's IDs. A block that was 3 in the pattern file and got 17 when
		/// loaded yields OldBlockID 3 and NewBlockID 17, with its new name in NewBlockName.
		/// </summary>
		public ServerStateNode_MatrixScreener_LoadPatternIDMapInfo() : base(StaticNodeName)
		{
			OldBlockID = CreateConnectedEntry<uint>("OldBlockID", 0);
			NewBlockID = CreateConnectedEntry<uint>("NewBlockID", 0);
			NewBlockName = CreateConnectedEntry<string>("NewBlockName", "");
		}

		public ITSubjectEntryReadOnly<uint> OldBlockID;
		public ITSubjectEntryReadOnly<uint> NewBlockID;
		public ITSubjectEntryReadOnly<string> NewBlockName;
	}
}
