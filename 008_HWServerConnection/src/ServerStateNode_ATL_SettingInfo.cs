/*
 * Defines the nodes that mirror the server's ATL settings, blocks and current sequence list. Each
 * node creates its entries with CreateConnectedEntry from a name and a default value. Nodes that
 * hold lists call CreateDynamicChildrenConnection with a child node name, and CurrentBlock,
 * BlockList and SequenceList override CreateDynamicChildNode to build those children. Derived
 * nodes reuse the entries of their base, because the base constructor runs Init before the derived
 * constructor body. SequenceList finds its current sequence in the block list reached through
 * ServerStateNode_Root.Instance, and its selected element among its own children.
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection
{
	#region ServerStateNode_ATL_SettingInfo
	/// <summary>
	/// Server node with informations about Setting (Block Or Sequence Block)
	/// </summary>
	public class ServerStateNode_ATL_SettingInfo : ServerStateNode
		{
		#region Dynamic Children

		#endregion

		#region Connected nodes


		#endregion

		#region Server nodes
		/// <summary>
		/// Created in Init, so both constructors set them up, and derived nodes receive them
		/// already created.
		/// </summary>
		public ITSubjectEntryReadOnly<string> Name;
		public ITSubjectEntryReadOnly<UInt32> SettingID;

		#endregion

			/// <summary>
			/// StaticNodeName
			/// </summary>
		public static string StaticNodeName { get { return "SettingInfo"; } }
			
		/// <summary>
		/// Init
		/// </summary>
		private void Init()
		{
			// Each entry is keyed by the string given, with the second argument as its default, so
			// a new node reads an empty Name and SettingID 0.
			Name = CreateConnectedEntry<string>("Name", "");
			SettingID = CreateConnectedEntry<UInt32>("SettingID", 0);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ServerStateNode_ATL_SettingInfo()
			: base(StaticNodeName)
		{
			Init();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ServerStateNode_ATL_SettingInfo(string Name)
			: base(Name)
		{
			// Lets a derived node, such as ServerStateNode_ATL_CurrentSetting, pass its own node
			// name while keeping the same two entries.
			Init();
		}

	}
	#endregion

	#region ServerStateNode_ATL_CurrentSetting
	/// <summary>
	/// Server node with informations about the current Setting. The node will
	/// automatically update itself if the running setting changes.
	/// </summary>
	public class ServerStateNode_ATL_CurrentSetting : ServerStateNode_ATL_SettingInfo
		{
		#region Dynamic Children

		#endregion

		#region Connected nodes
		/// <summary>
		/// Exists only on the current-setting node and starts false.
		/// </summary>
		public ITSubjectEntryReadOnly<bool> MultiSettingActive;
		#endregion

		#region Server nodes

		#endregion

			/// <summary>
			/// StaticNodeName
			/// </summary>
		public static string StaticNodeName { get { return "CurrentSetting"; } }

			/// <summary>
			/// Constructor
			/// </summary>
		public ServerStateNode_ATL_CurrentSetting()
			: base(StaticNodeName)
		{
			// Name and SettingID already exist at this point, because the base constructor ran
			// Init first.
			MultiSettingActive = CreateConnectedEntry<bool>("MultiSettingActive", false);
			// Qualified with the base class because the unqualified StaticNodeName here means this
			// class's "CurrentSetting". The children are connected under "SettingInfo".
			CreateDynamicChildrenConnection(ServerStateNode_ATL_SettingInfo.StaticNodeName);
		}
	}
	#endregion

	#region ServerStateNode_ATL_BlockInfo
	/// <summary>
	/// Server node with informations about Block or Sequence Block
	/// </summary>
	public class ServerStateNode_ATL_BlockInfo : ServerStateNode
		{
		#region Dynamic Children

		#endregion

		#region Connected nodes


		#endregion

		#region Server nodes
		/// <summary>
		/// Name is the only block entry of the writable ITSubjectEntry type; BlockID, Type,
		/// IsVisible and ContainsCameraSetting are read-only.
		/// </summary>
		public ITSubjectEntry<string> Name;
		public ITSubjectEntryReadOnly<UInt32> BlockID;
		public ITSubjectEntryReadOnly<int> Type;
		public ITSubjectEntryReadOnly<bool> IsVisible;
		public ITSubjectEntryReadOnly<bool> ContainsCameraSetting;

		#endregion

			/// <summary>
			/// StaticNodeName
			/// </summary>
		public static string StaticNodeName { get { return "BlockInfo"; } }
			

		/// <summary>
		/// Init
		/// </summary>
		private void Init()
		{
			// A new block reads an empty Name, ID 0, Type 0, and both flags false.
			Name = CreateConnectedEntry<string>("Name", "");
			BlockID = CreateConnectedEntry<UInt32>("BlockID", 0);
			Type = CreateConnectedEntry<int>("Type", 0);
			IsVisible = CreateConnectedEntry<bool>("IsVisible", false);
			ContainsCameraSetting = CreateConnectedEntry<bool>("ContainsCameraSetting", false);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ServerStateNode_ATL_BlockInfo()
			: base(StaticNodeName)
		{
			Init();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ServerStateNode_ATL_BlockInfo(string Name)
			: base(Name)
		{
			// Used by ServerStateNode_ATL_CurrentBlock and ServerStateNode_ATL_SequenceBlockInfo
			// to give their own node names while inheriting all five entries.
			Init();
		}
	}
	#endregion

	#region ServerStateNode_ATL_CurrentBlock
	/// <summary>
	/// Server node with informations about the current Block or Sequence Block. The node will
	/// automatically update itself if the running block changes.
	/// </summary>
	public class ServerStateNode_ATL_CurrentBlock : ServerStateNode_ATL_BlockInfo
		{
		#region Dynamic Children

		#endregion

		#region Connected nodes


		#endregion

		#region Server nodes

		#endregion

		/// <summary>
		/// StaticNodeName
		/// </summary>
		public static string StaticNodeName { get { return "CurrentBlock"; } }
			

		/// <summary>
		/// Constructor
		/// </summary>
		public ServerStateNode_ATL_CurrentBlock()
			: base(StaticNodeName)
		{
			// These entries are not null here, because the base constructor already ran Init. The
			// log flag is set only on this node's entries, not on the BlockInfo nodes held in a
			// block list.
			Name.TraceChangesInLogFile = true;
			BlockID.TraceChangesInLogFile = true;
			Type.TraceChangesInLogFile = true;
			IsVisible.TraceChangesInLogFile = true;
			ContainsCameraSetting.TraceChangesInLogFile = true;

			// Children are connected under the name "SettingInfo" and built by
			// CreateDynamicChildNode below.
			CreateDynamicChildrenConnection(ServerStateNode_ATL_SettingInfo.StaticNodeName);
		}

		
        /// <summary>
        /// CreateDynamicChildNode
        /// </summary>
        /// <returns></returns>
		public override ServerStateNode CreateDynamicChildNode()
		{
			// Each call returns a fresh node named "SettingInfo", with an empty Name and SettingID
			// 0.
			return new ServerStateNode_ATL_SettingInfo();
		}
	}
	#endregion

	#region ServerStateNode_ATL_BlockList
	/// <summary>
	/// Server node with informations about block List. The node will automatically find changes in the list and publish this changes.
	/// </summary>
	public class ServerStateNode_ATL_BlockList : ServerStateNode
	{
		#region Dynamic Children

		#endregion

		#region Connected nodes

		#endregion

		#region Server nodes

		#endregion

		/// <summary>
		/// StaticNodeName
		/// </summary>
		public static string StaticNodeName { get { return "BlockList"; } }
		
		/// <summary>
		/// Constructor
		/// </summary>
		public ServerStateNode_ATL_BlockList()
			: base(StaticNodeName)
		{
			// The list holds no entries of its own, only children connected under "BlockInfo".
			CreateDynamicChildrenConnection(ServerStateNode_ATL_BlockInfo.StaticNodeName);
		}

		/// <summary>
		/// Create individual Child Node
		/// </summary>
		/// <returns></returns>
		public override ServerStateNode CreateDynamicChildNode()
		{
			// Each child is a new BlockInfo with default values. CurrentSequence in
			// ServerStateNode_ATL_SequenceList casts the block list's elements to this type.
			return new ServerStateNode_ATL_BlockInfo();
		}
	}
	#endregion

	#region ServerStateNode_ATL_SequenceBlockInfo 
    /// <summary>
	/// Server node with some informations about Sequence Block, which can be used in Sequence List
	/// </summary>
	public class ServerStateNode_ATL_SequenceBlockInfo : ServerStateNode_ATL_BlockInfo
    {
        #region Dynamic Children

        #endregion

        #region Connected nodes

		#endregion

        #region Server nodes
		/// <summary>
		/// On top of the inherited block entries, each sequence element carries its own ElementID.
		/// SelectedBlock in ServerStateNode_ATL_SequenceList matches on ElementID, not on BlockID.
		/// </summary>
		public ITSubjectEntryReadOnly<UInt32> ElementID;
        public ITSubjectEntryReadOnly<UInt32> LoopToNextElementID;
		public ITSubjectEntryReadOnly<int> LoopCount;
		public ITSubjectEntryReadOnly<int> RemainingLoopCount;
        public ITSubjectEntryReadOnly<bool> LoopRunning;
        public ITSubjectEntry<double> PauseTime;

		public ITSubjectEntryReadOnly<int> TriggerInMode;
		public ITSubjectEntryReadOnly<int> TriggerOutMode;
		public ITSubjectEntryReadOnly<double> WaitTimeBeforeDelayTriggerOut;

        /// <summary>
        /// The trigger groups (OutTriggerOnDelay, OutTriggerOnStart, TriggerIn, TriggerOut,
        /// OutTriggerOnEnd) each have an int value, a description, and two bool flags. The flags
        /// start true, the value starts at 0 and the description is empty.
        /// </summary>
        public ITSubjectEntryReadOnly<int> OutTriggerOnDelay;
        public ITSubjectEntryReadOnly<string> OutTriggerOnDelay_Description;
        public ITSubjectEntryReadOnly<bool> OutTriggerOnDelay_RecordInEventList;
        public ITSubjectEntryReadOnly<bool> OutTriggerOnDelay_ShowInGraph;

        public ITSubjectEntryReadOnly<int> OutTriggerOnStart;
        public ITSubjectEntryReadOnly<string> OutTriggerOnStart_Description;
        public ITSubjectEntryReadOnly<bool> OutTriggerOnStart_RecordInEventList;
        public ITSubjectEntryReadOnly<bool> OutTriggerOnStart_ShowInGraph;
        public ITSubjectEntryReadOnly<int> TriggerIn;
        public ITSubjectEntryReadOnly<string> TriggerIn_Description;
        public ITSubjectEntryReadOnly<bool> TriggerIn_RecordInEventList;
        public ITSubjectEntryReadOnly<bool>	TriggerIn_ShowInGraph;
        public ITSubjectEntryReadOnly<int> TriggerOut;
        public ITSubjectEntryReadOnly<string> TriggerOut_Description;
        public ITSubjectEntryReadOnly<bool> TriggerOut_RecordInEventList;
        public ITSubjectEntryReadOnly<bool> TriggerOut_ShowInGraph;

        public ITSubjectEntryReadOnly<int> OutTriggerOnEnd;
        public ITSubjectEntryReadOnly<string> OutTriggerOnEnd_Description;
        public ITSubjectEntryReadOnly<bool> OutTriggerOnEnd_RecordInEventList;
        public ITSubjectEntryReadOnly<bool> OutTriggerOnEnd_ShowInGraph;
	
		public ITSubjectEntryReadOnly<bool>	CanDoFrameSyncTriggerIn;
		/// <summary>
		/// The sync cycle, offset and pulse-count entries are of the writable ITSubjectEntry type,
		/// while the CanDoFrameSync flags before them are read-only.
		/// </summary>
		public ITSubjectEntry<int> SyncTriggerInCycle;
		public ITSubjectEntry<int> SyncTriggerInStartOffset;
		public ITSubjectEntry<int> SyncTriggerInPulseCount;

		public ITSubjectEntryReadOnly<bool> CanDoFrameSyncTriggerOut;
		public ITSubjectEntry<int> SyncTriggerOutCycle;
		public ITSubjectEntry<int> SyncTriggerOutStartOffset;
		public ITSubjectEntry<int> SyncTriggerOutPulseCount;
		public ITSubjectEntry<UInt32> SyncTriggerOutStartLine;
		public ITSubjectEntry<UInt32> SyncTriggerOutDurationInLines;
        #endregion

        public static string StaticNodeName { get { return "SequenceBlockInfo"; } }

        /// <summary>
        /// Autofocus of the block: at its start, the focus map mode (EAutoFocusLDMMode), the block
        /// whose focus it shares (0 none) and the offset to the focus found (in m).
        /// </summary>
        public ITSubjectEntryReadOnly<bool> IsAutoFocusOnStart;
        public ITSubjectEntry<uint> AF_LDM_Mode;
        public ITSubjectEntry<uint> AF_LinkBlockID;
        public ITSubjectEntry<double> AF_Offset;

        /// <summary>
        /// StaticNodeName here is this class's own "SequenceBlockInfo". The BlockInfo constructor
        /// that takes a name runs Init, so Name, BlockID and the other block entries exist before
        /// the lines below.
        /// </summary>
        public ServerStateNode_ATL_SequenceBlockInfo()
            : base(StaticNodeName)
        {
			ElementID = CreateConnectedEntry<UInt32>("ElementID",  0);
			LoopToNextElementID = CreateConnectedEntry<UInt32>("LoopToNextElementID", 0);
			LoopCount = CreateConnectedEntry<int>("LoopCount", 0);
			RemainingLoopCount = CreateConnectedEntry<int>("RemainingLoopCount", 0);
            LoopRunning = CreateConnectedEntry<bool>("LoopRunning", false);
            PauseTime = CreateConnectedEntry<double>("PauseTime", 0.0);

			TriggerInMode = CreateConnectedEntry<int>("TriggerInMode",  0);
			TriggerOutMode = CreateConnectedEntry<int>("TriggerOutMode",  0);
			WaitTimeBeforeDelayTriggerOut = CreateConnectedEntry<double>("WaitTimeBeforeDelayTriggerOut", 0);
									
			OutTriggerOnStart = CreateConnectedEntry<int>("OutTriggerOnStart", 0);
			OutTriggerOnStart_Description = CreateConnectedEntry<string>("OutTriggerOnStart_Description", "");
			OutTriggerOnStart_RecordInEventList = CreateConnectedEntry<bool>("OutTriggerOnStart_RecordInEventList", true);
			OutTriggerOnStart_ShowInGraph = CreateConnectedEntry<bool>("OutTriggerOnStart_ShowInGraph", true);

			OutTriggerOnEnd = CreateConnectedEntry<int>("OutTriggerOnEnd", 0);
			OutTriggerOnEnd_Description = CreateConnectedEntry<string>("OutTriggerOnEnd_Description", "");
			OutTriggerOnEnd_RecordInEventList = CreateConnectedEntry<bool>("OutTriggerOnEnd_RecordInEventList", true);
			OutTriggerOnEnd_ShowInGraph = CreateConnectedEntry<bool>("OutTriggerOnEnd_ShowInGraph", true);
						
			TriggerIn = CreateConnectedEntry<int>("TriggerIn", 0);
			TriggerIn_Description  = CreateConnectedEntry<string>("TriggerIn_Description", "");
			TriggerIn_RecordInEventList = CreateConnectedEntry<bool>("TriggerIn_RecordInEventList", true);
			TriggerIn_ShowInGraph = CreateConnectedEntry<bool>("TriggerIn_ShowInGraph", true);

			TriggerOut = CreateConnectedEntry<int>("TriggerOut", 0);
			TriggerOut_Description = CreateConnectedEntry<string>("TriggerOut_Description", "");
			TriggerOut_RecordInEventList = CreateConnectedEntry<bool>("TriggerOut_RecordInEventList", true);
			TriggerOut_ShowInGraph = CreateConnectedEntry<bool>("TriggerOut_ShowInGraph", true);

			OutTriggerOnDelay = CreateConnectedEntry<int>("OutTriggerOnDelay", 0);
			OutTriggerOnDelay_Description = CreateConnectedEntry<string>("OutTriggerOnDelay_Description", "");
			OutTriggerOnDelay_RecordInEventList = CreateConnectedEntry<bool>("OutTriggerOnDelay_RecordInEventList", true);
			OutTriggerOnDelay_ShowInGraph = CreateConnectedEntry<bool>("OutTriggerOnDelay_ShowInGraph", true);

			CanDoFrameSyncTriggerIn = CreateConnectedEntry<bool>("CanDoFrameSyncTriggerIn", false);
			SyncTriggerInCycle  = CreateConnectedEntry<int>("SyncTriggerInCycle", 0);
			SyncTriggerInStartOffset = CreateConnectedEntry<int>("SyncTriggerInStartOffset", 0);
			// The pulse counts start at -1, while the cycles and offsets start at 0 and
			// SyncTriggerOutDurationInLines starts at 1. Code reading them before they change gets
			// these values.
			SyncTriggerInPulseCount = CreateConnectedEntry<int>("SyncTriggerInPulseCount", -1);

			CanDoFrameSyncTriggerOut = CreateConnectedEntry<bool>("CanDoFrameSyncTriggerOut", false);
			SyncTriggerOutCycle = CreateConnectedEntry<int>("SyncTriggerOutCycle", 0);
			SyncTriggerOutStartOffset = CreateConnectedEntry<int>("SyncTriggerOutStartOffset", 0);
			SyncTriggerOutPulseCount = CreateConnectedEntry<int>("SyncTriggerOutPulseCount", -1);
			SyncTriggerOutStartLine = CreateConnectedEntry<UInt32>("SyncTriggerOutStartLine",0);
			SyncTriggerOutDurationInLines = CreateConnectedEntry<UInt32>("SyncTriggerOutDurationInLines",1);
			IsAutoFocusOnStart = CreateConnectedEntry<bool>("IsAutoFocusOnStart", false);
			AF_LDM_Mode = CreateConnectedEntry<uint>("AF_LDM_Mode", 0);
			AF_LinkBlockID = CreateConnectedEntry<uint>("AF_LinkBlockID", 0);
			AF_Offset = CreateConnectedEntry<double>("AF_Offset", 0.0);
        }

    }
	#endregion

	#region ServerStateNode_ATL_SequenceList 
    /// <summary>
    /// Server node with informations about the current sequence list. The node will
    /// automatically update itself if the sequence chenges.
    /// </summary>
    public class ServerStateNode_ATL_SequenceList : ServerStateNode
    {
        #region Dynamic Children

        #endregion

        #region Connected nodes

		/// <summary>
		/// Entries of the list itself. CurrentSequence and SelectedBlock below resolve nodes from
		/// CurrentSequenceBlockID and CurrentSelectedElementID.
		/// </summary>
		public ITSubjectEntryReadOnly<UInt32> CurrentSequenceBlockID;
		public ITSubjectEntry<bool> CurrentSequenceEntryChanged;
		public ITSubjectEntryReadOnly<UInt32> CurrentSelectedElementID;
		public ITSubjectEntryReadOnly<int> ForceTriggerUpdate;
        public ITSubjectEntryReadOnly<UInt32> CurrentRunningElementID;

		#endregion

        #region Server nodes

        #endregion

		public static string StaticNodeName { get { return "CurrentSequenceList"; } }

        public ServerStateNode_ATL_SequenceList()
            : base(StaticNodeName)
        {
            // Children are connected under "SequenceBlockInfo" and built by CreateDynamicChildNode
            // as SequenceBlockInfo nodes.
            CreateDynamicChildrenConnection(ServerStateNode_ATL_SequenceBlockInfo.StaticNodeName);

			CurrentSequenceBlockID= CreateConnectedEntry<UInt32>("CurrentSequenceBlockID", 0);
			CurrentSelectedElementID = CreateConnectedEntry<UInt32>("CurrentSelectedElementID", 0);
			CurrentSequenceEntryChanged = CreateConnectedEntry<bool>("CurrentSequenceEntryChanged", false);
			ForceTriggerUpdate = CreateConnectedEntry<int>("ForceTriggerUpdate", 0);
            CurrentRunningElementID = CreateConnectedEntry<UInt32>("CurrentRunningElementID", 0);
        }

        public override ServerStateNode CreateDynamicChildNode()
        {
            // SelectedBlock casts every child to this type, so children must come from here.
            return new ServerStateNode_ATL_SequenceBlockInfo();
        }

        /// <summary>
        /// The block of the ATL block list that is the current sequence (CurrentSequenceBlockID);
        /// null while the list does not hold it.
        /// </summary>
        public ServerStateNode_ATL_BlockInfo CurrentSequence
        {
            get
            {
                // Scans the root's ATL block list again on every read and returns the first block
                // whose BlockID equals CurrentSequenceBlockID. With blocks 4 and 9 and a
                // CurrentSequenceBlockID of 9, it returns the second block. The foreach casts each
                // element to ServerStateNode_ATL_BlockInfo, so an element of another type throws
                // InvalidCastException.
                foreach (ServerStateNode_ATL_BlockInfo Block in ServerStateNode_Root.Instance.Acquire.ATL.BlockList)
                {
                    if (Block.BlockID.Value == CurrentSequenceBlockID.Value)
                    {
                        return (Block);
                    }
                }
                return (null);
            }
        }

        /// <summary>
        /// The element of this sequence that is selected (CurrentSelectedElementID); null when none
        /// is.
        /// </summary>
        public ServerStateNode_ATL_SequenceBlockInfo SelectedBlock
        {
            get
            {
                // Enumerates this node itself, casting each item to
                // ServerStateNode_ATL_SequenceBlockInfo, and returns the first whose ElementID
                // equals CurrentSelectedElementID. With elements 3 and 7 and a selected ID of 7,
                // the second is returned. Because the selected ID starts at 0, a child whose
                // ElementID is 0 matches until that entry changes.
                foreach (ServerStateNode_ATL_SequenceBlockInfo Block in this)
                {
                    if (Block.ElementID.Value == CurrentSelectedElementID.Value)
                    {
                        return (Block);
                    }
                }
                return (null);
            }
        }
    }
	#endregion

}
