using System.Collections.Generic;
using BRABETIX;
using CommonDataStructures;
using HWServerConnection;
using FSGUILibrary.ScanningTemplate;

namespace MacroInterface
{
	/// <summary>
	/// Finds, classifies and selects the jobs (blocks) of the LDM (ATL) of the hardware server:
	/// the block list, the current sequence (pattern) and its elements.
	/// It needs the server state nodes of HWServerConnection, so it lives with its callers in the
	/// application and not in the MacroInterface assembly.
	/// </summary>
	public static class LDMHelper
	{
		#region Fields

		/// <summary>
		/// When set, SelectBlock only selects the element in the sequence and does not load the
		/// job's settings.
		/// </summary>
		public static bool SelectWithoutActivating = false;

		#endregion Fields

		#region Properties

		private static ServerStateNode_ATL ATL
		{
			get { return ServerStateNode_Root.Instance.Acquire.ATL; }
		}

		/// <summary>
		/// True when the current sequence is the pattern of the matrix screener.
		/// </summary>
		public static bool IsMatrixPatternSelected
		{
			get
			{
				uint patternID = ServerStateNode_Root.Instance.Acquire.MatrixScreener.CollectionPatternID.Value;
				return patternID != 0 && ATL.CurrentSequenceList.CurrentSequenceBlockID.Value == patternID;
			}
		}

		#endregion Properties

		#region Finding blocks

		/// <summary>
		/// The block of the current sequence (pattern); null while the block list lacks it.
		/// </summary>
		public static ServerStateNode_ATL_BlockInfo GetCurrentSequence()
		{
			return ATL.CurrentSequenceList.CurrentSequence;
		}

		/// <summary>
		/// The selected element of the current sequence; null when none is selected.
		/// </summary>
		public static ServerStateNode_ATL_SequenceBlockInfo GetSelectedBlock()
		{
			return ATL.CurrentSequenceList.SelectedBlock;
		}

		/// <summary>
		/// The first element of the current sequence with the job's name; null when there is none.
		/// </summary>
		public static ServerStateNode_ATL_SequenceBlockInfo GetBlockByName(string Name)
		{
			foreach (ServerStateNode_ATL_SequenceBlockInfo block in ATL.CurrentSequenceList)
			{
				if (block.Name.Value == Name)
				{
					return block;
				}
			}
			return null;
		}

		/// <summary>
		/// The first element of the current sequence that holds the job; null when there is none.
		/// </summary>
		public static ServerStateNode_ATL_SequenceBlockInfo GetBlockByID(uint BlockID)
		{
			foreach (ServerStateNode_ATL_SequenceBlockInfo block in ATL.CurrentSequenceList)
			{
				if (block.BlockID.Value == BlockID)
				{
					return block;
				}
			}
			return null;
		}

		/// <summary>
		/// The ID of the job with the name in the current sequence; 0 when there is none.
		/// </summary>
		public static uint GetBlockIDByName(string Name)
		{
			ServerStateNode_ATL_SequenceBlockInfo block = GetBlockByName(Name);
			return (block == null) ? 0 : block.BlockID.Value;
		}

		/// <summary>
		/// The blocks of the LDM block list except the default block; only those shown to the user
		/// when OnlyVisible is set.
		/// </summary>
		public static List<ServerStateNode_ATL_BlockInfo> GetFilteredBlockList(bool OnlyVisible)
		{
			List<ServerStateNode_ATL_BlockInfo> blocks = new List<ServerStateNode_ATL_BlockInfo>();
			uint defaultBlockID = ATL.DefaultBlockID.Value;
			foreach (ServerStateNode_ATL_BlockInfo block in ATL.BlockList)
			{
				if (block.BlockID.Value == defaultBlockID)
				{
					continue;
				}
				if (OnlyVisible && !block.IsVisible.Value)
				{
					continue;
				}
				blocks.Add(block);
			}
			return blocks;
		}

		#endregion Finding blocks

		#region Kinds of blocks

		/// <summary>
		/// True for a sequence (pattern) of jobs.
		/// </summary>
		public static bool BlockIsSequence(ServerStateNode_ATL_BlockInfo Block)
		{
			return Block != null && Block.Type.Value == (int)EATLBlockType.eATLBlockSequence;
		}

		/// <summary>
		/// True for a job that focuses before it scans (an autofocus job), not a sequence.
		/// </summary>
		public static bool BlockIsAutoFocus(ServerStateNode_ATL_SequenceBlockInfo Block)
		{
			return Block != null && Block.IsAutoFocusOnStart.Value && !BlockIsSequence(Block);
		}

		/// <summary>
		/// True for a job that acquires images: neither a sequence nor a pause.
		/// </summary>
		public static bool BlockIsScanable(ServerStateNode_ATL_SequenceBlockInfo Block)
		{
			return Block != null && !BlockIsSequence(Block) && Block.Type.Value != (int)EATLBlockType.eATLBlockPause;
		}

		/// <summary>
		/// The kind of job for the matrix screener.
		/// </summary>
		public static EJOBTYPE GetMatrixJobType(ServerStateNode_ATL_SequenceBlockInfo Block)
		{
			if (BlockIsSequence(Block))
			{
				return EJOBTYPE.Pattern;
			}
			if (BlockIsAutoFocus(Block))
			{
				return EJOBTYPE.AutofocusJob;
			}
			if (BlockIsScanable(Block))
			{
				return EJOBTYPE.ScanJob;
			}
			return EJOBTYPE.Unknown;
		}

		/// <summary>
		/// True when the block is a sequence that can run: in electrophysiology mode the sequences
		/// are electrophysiology patterns, which need a system that can do electrophysiology.
		/// </summary>
		public static bool IsValidSequence(ServerStateNode_ATL_BlockInfo Block, bool CanDoEphys)
		{
			if (!BlockIsSequence(Block))
			{
				return false;
			}
			return CanDoEphys || (EATLUIMode)ATL.ATLMode.Value != EATLUIMode.eATLUIModeElectroPhysiology;
		}

		/// <summary>
		/// As IsValidSequence(Block, bool); any mode but EP_NOT_POSSIBLE can do electrophysiology.
		/// </summary>
		public static bool IsValidSequence(ServerStateNode_ATL_BlockInfo Block, ECanDoModeEP CanDoMode)
		{
			return IsValidSequence(Block, CanDoMode != ECanDoModeEP.EP_NOT_POSSIBLE);
		}

		/// <summary>
		/// The electrophysiology the system can do: recording and stimulation in the LDM, else
		/// trigger outputs only, else none.
		/// </summary>
		public static ECanDoModeEP CanDoEphys()
		{
			if (ATL.CanDoEP.Value)
			{
				return ECanDoModeEP.EP_ATL;
			}
			if (ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerOut.Value != (int)ServerDefines.TriggerOutList.TRIGGER_NONE)
			{
				return ECanDoModeEP.Only_Triggers;
			}
			return ECanDoModeEP.EP_NOT_POSSIBLE;
		}

		#endregion Kinds of blocks

		#region Selecting

		/// <summary>
		/// Selects the element of the current sequence that holds the job; unless
		/// SelectWithoutActivating is set, the job's settings are loaded. False for no block.
		/// </summary>
		public static bool SelectBlock(ServerStateNode_ATL_SequenceBlockInfo Block)
		{
			if (Block == null)
			{
				return false;
			}
			Command_ATL_Sequence_SetCurrentSelectedElementID cmd = new Command_ATL_Sequence_SetCurrentSelectedElementID();
			cmd.ElementID = Block.ElementID.Value;
			cmd.DoNotActivateBlockFromElement = SelectWithoutActivating;
			return cmd.Do();
		}

		/// <summary>
		/// Makes the job the autofocus job of the matrix screener: every job of the pattern focuses
		/// with it, at the job's focus offset.
		/// </summary>
		public static void PrepareJobAsMatrixAFJob(uint BlockID)
		{
			Command_ATL_MatrixScreener_SyncAllBlocksToAFJob cmd = new Command_ATL_MatrixScreener_SyncAllBlocksToAFJob();
			cmd.AFBlockID = BlockID;
			ServerStateNode_ATL_SequenceBlockInfo block = GetBlockByID(BlockID);
			if (block != null)
			{
				cmd.dblAFOffset = block.AF_Offset.Value;
			}
			cmd.Do();
		}

		#endregion Selecting
	}
}
