using System;
using System.Xml;

namespace HWServerConnection
{
	/// <summary>
	/// Switches the ATL into the matrix screener mode.
	/// </summary>
	public class Command_ATL_ActivateMatrixScreener : Command_ATL
	{
		public Command_ATL_ActivateMatrixScreener() { }

		protected override bool DoCommand()
		{
			SendATLServerCmd("ATL_Activate_MatrixScreener", 1);
			return true;
		}
	}

	/// <summary>
	/// Starts the matrix screener job ID in the experiment of CurrentDCObjectID, as RunBlock starts
	/// a block.
	/// </summary>
	public class Command_ATL_Block_StartMatrixScreener : Command_ATL_Block_RunBlock
	{
		protected override bool DoCommand()
		{
			ScanStateChecker.Instance.SetNewWantedState((int)BRABETIX.EScanState.eScanSeries);
			SendATLServerCmd("ATL_Block_StartMatrixScreener", (int) ID);
			return true;
		}
	}

	/// <summary>
	/// Runs the autofocus job ID once as a test, with nAFSliceCount slices over dblScanRange
	/// (metres).
	/// </summary>
	public class Command_ATL_Block_StartMatrixScreenerTestAF : Command_ATL_Block_RunBlock
	{
		public int nAFSliceCount = 0;
		public double dblScanRange = 0.0;

		protected override bool DoCommand()
		{
			Set("AFSliceCount", nAFSliceCount.ToString());
			Set("ScanRange", dblScanRange.ToString(System.Globalization.CultureInfo.InvariantCulture));
			ScanStateChecker.Instance.SetNewWantedState((int)BRABETIX.EScanState.eScanSeries);
			SendATLServerCmd("ATL_Block_StartMatrixScreenerTestAF", (int) ID);
			return true;
		}
	}

	/// <summary>
	/// Hands a position definition (matrix, CAM list or focus map, as XML) to the block BlockID.
	/// </summary>
	public class Command_ATL_MatrixScreener_SetPositionsDefinition : Command_ATL
	{
		/// <summary>
		/// What the definition describes; sent as its number.
		/// </summary>
		public enum MatrixScreenerDefinitionMode
		{
			eMSDefinitionMode_XML = 0,
			eMSDefinitionMode_SetMatrixScreener,
			eMSDefinitionMode_SetCAM_1,
			eMSDefinitionMode_SetCAM_2,
			eMSDefinitionMode_CAM1,
			eMSDefinitionMode_CAM2,
			eMSDefinitionMode_SetAFMap,
			eMSDefinitionMode_Map_Fields
		}

		public Command_ATL_MatrixScreener_SetPositionsDefinition() { }

		protected override bool DoCommand()
		{
			Set("DefinitionMode", ((int)eMSDefinitionMode).ToString());
			// The definition travels as the text of its document element.
			Set("Definition", (Definition != null && Definition.DocumentElement != null) ? Definition.DocumentElement.OuterXml : "");
			SendATLServerCmd("ATL_MatrixScreener_SetPositionsDefinition", (int) BlockID);
			return true;
		}

		public MatrixScreenerDefinitionMode eMSDefinitionMode = MatrixScreenerDefinitionMode.eMSDefinitionMode_XML;
		public UInt32 BlockID = 0;
		public XmlDocument Definition;
	}

	/// <summary>
	/// Enables or disables one field (FieldX, FieldY in chamber ChamberU, ChamberV of Slide; all
	/// counted from 0) of the running matrix.
	/// </summary>
	public class Command_ATL_MatrixScreener_DisableFields : Command_ATL
	{
		public Command_ATL_MatrixScreener_DisableFields() { }

		protected override bool DoCommand()
		{
			Set("FieldX", FieldX.ToString());
			Set("FieldY", FieldY.ToString());
			Set("ChamberU", ChamberU.ToString());
			Set("ChamberV", ChamberV.ToString());
			Set("Slide", Slide.ToString());
			SendATLServerCmd("ATL_MatrixScreener_DisableFields", Enable ? 1 : 0);
			return true;
		}

		public int FieldX = 0;
		public int FieldY = 0;
		public int ChamberU = 0;
		public int ChamberV = 0;
		public int Slide = 0;
		public bool Enable = false;
	}

	/// <summary>
	/// Gives every block the autofocus settings of the job AFBlockID, shifted by dblAFOffset
	/// (metres).
	/// </summary>
	public class Command_ATL_MatrixScreener_SyncAllBlocksToAFJob : Command_ATL
	{
		public Command_ATL_MatrixScreener_SyncAllBlocksToAFJob() { }

		protected override bool DoCommand()
		{
			Set("AFOffset", dblAFOffset.ToString(System.Globalization.CultureInfo.InvariantCulture));
			SendATLServerCmd("ATL_MatrixScreener_SyncAllBlocksToAFJob", (int) AFBlockID);
			return true;
		}

		public UInt32 AFBlockID = 0;
		public double dblAFOffset = 0.0;
	}

	/// <summary>
	/// A CAM client's request to set the laser line nWaveLength of the light source
	/// nLightSourceQualifier to dblValue in sequence nSequence of block ID.
	/// </summary>
	public class Command_ATL_CAMRequestToChangeAOTFValue : Command_ATL
	{
		public Command_ATL_CAMRequestToChangeAOTFValue() { }

		protected override bool DoCommand()
		{
			Set("Sequence", nSequence.ToString());
			Set("LightSourceQualifier", nLightSourceQualifier.ToString());
			Set("WaveLength", nWaveLength.ToString());
			Set("Value", dblValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
			SendATLServerCmd("ATL_CAMRequestToChangeAOTFValue", (int) ID);
			return true;
		}

		public UInt32 ID = 0;
		public int nSequence = 0;
		public int nLightSourceQualifier = 0;
		public int nWaveLength = 0;
		public double dblValue = 0.0;
	}

	/// <summary>
	/// Lets a matrix screener paused for FCS bleaching go on; bSkipFCSPoints leaves out the FCS
	/// points of this position.
	/// </summary>
	public class Command_ATL_CAMRequestToContinueWithFCSBleaching : Command_ATL
	{
		public Command_ATL_CAMRequestToContinueWithFCSBleaching() { }

		protected override bool DoCommand()
		{
			SendATLServerCmd("ATL_CAMRequestToContinueWithFCSBleaching", bSkipFCSPoints ? 1 : 0);
			return true;
		}

		public bool bSkipFCSPoints = false;
	}

	/// <summary>
	/// Stops the running FCS bleaching at the user's request.
	/// </summary>
	public class Command_ATL_UserRequestToStopFCSBleaching : Command_ATL
	{
		public Command_ATL_UserRequestToStopFCSBleaching() { }

		protected override bool DoCommand()
		{
			SendATLServerCmd("ATL_UserRequestToStopFCSBleaching", 0);
			return true;
		}
	}

	/// <summary>
	/// Acquires the autofocus map of the matrix screener in the current experiment.
	/// </summary>
	public class Command_StartMatrixScreenerAutoFocusMap : Command_StartAcquiring_Base
	{
		protected override bool DoCommand()
		{
			int DCExperimentID = GetCurrentExperimentID();
			if (0 == DCExperimentID)
			{
				return false;
			}
			ScanStateChecker.Instance.SetNewWantedState((int)BRABETIX.EScanState.eScanSeries);
			SendAcquireControl("StartMatrixScreenerAutoFocusMap", (uint)DCExperimentID);
			return true;
		}
	}
}
