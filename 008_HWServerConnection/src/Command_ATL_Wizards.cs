using System;

namespace HWServerConnection
{
	/// <summary>
	/// Switches the GIST wizard on or off.
	/// </summary>
	public class Command_ActivateGISTWizard : Command_ATL
	{
		public Command_ActivateGISTWizard() { }

		protected override bool DoCommand()
		{
			SendATLServerCmd("ATL_Activate_GIST_Wizard", bActivate ? 1 : 0);
			return true;
		}

		public bool bActivate = false;
	}

	/// <summary>
	/// Makes Step (BRABETIX.EGIST_Step) the active definition step of the GIST wizard's block.
	/// </summary>
	public class Command_ATL_GIST_ActivateDefinitionStep : Command_ATL
	{
		public Command_ATL_GIST_ActivateDefinitionStep() { }

		protected override bool DoCommand()
		{
			Set("Step", Step.ToString());
			SendATLServerCmd("ATL_GIST_ActivateDefinitionStep", (int) BlockID);
			return true;
		}

		public UInt32 BlockID = 0;
		public int Step = 0;
	}

	/// <summary>
	/// Runs the GIST preview block ID, over the ROI scan when bUseROIScan is set.
	/// </summary>
	public class Command_ATL_Block_StartGISTPreview : Command_ATL_Block_RunBlock
	{
		public bool bUseROIScan = false;

		protected override bool DoCommand()
		{
			Set("UseROIScan", (bUseROIScan ? 1 : 0).ToString());
			ScanStateChecker.Instance.SetNewWantedState((int)BRABETIX.EScanState.eScanSeries);
			SendATLServerCmd("ATL_Block_StartGISTPreview", (int) ID);
			return true;
		}
	}

	/// <summary>
	/// Switches the cell manipulation wizard on or off.
	/// </summary>
	public class Command_ActivateCellManipulation : Command_ATL
	{
		public Command_ActivateCellManipulation() { }

		protected override bool DoCommand()
		{
			SendATLServerCmd("ATL_Activate_CellManipulation", bActivate ? 1 : 0);
			return true;
		}

		public bool bActivate = false;
	}

	/// <summary>
	/// Switches the live image of the TIRF alignment on or off.
	/// </summary>
	public class Command_ActivateTIRFAlignmentLiveImage : Command_ATL
	{
		public Command_ActivateTIRFAlignmentLiveImage() { }

		protected override bool DoCommand()
		{
			SendATLServerCmd("ATL_Activate_TIRFAlignmentLiveImage", bActivate ? 1 : 0);
			return true;
		}

		public bool bActivate = false;
	}

	/// <summary>
	/// Switches the micro FLIM mode of the FLIM wizard on or off.
	/// </summary>
	public class Command_ATL_FLIM_ActivateMicroFLIM : Command_ATL
	{
		public Command_ATL_FLIM_ActivateMicroFLIM() { }

		protected override bool DoCommand()
		{
			SendATLServerCmd("ATL_FLIM_ActivateMicroFLIM", bActivate ? 1 : 0);
			return true;
		}

		public bool bActivate = false;
	}

	/// <summary>
	/// Sets the sub mode of the active ATL mode.
	/// </summary>
	public class Command_ATL_SetSubMode : Command_ATL
	{
		public Command_ATL_SetSubMode() { }

		protected override bool DoCommand()
		{
			SendATLServerCmd("ATL_SetSubMode", (int) eATLSubMode);
			return true;
		}

		public BRABETIX.EATLUIMode eATLSubMode = BRABETIX.EATLUIMode.eATLUIModeOff;
	}

	/// <summary>
	/// Moves the sequential setting at OldIndex of block BlockID to NewIndex.
	/// </summary>
	public class Command_ATL_Setting_MoveSequence : Command_ATL
	{
		public Command_ATL_Setting_MoveSequence() { }

		protected override bool DoCommand()
		{
			Set("OldIndex", OldIndex.ToString());
			Set("NewIndex", NewIndex.ToString());
			SendATLServerCmd("ATL_Setting_MoveSequence", (int) BlockID);
			return true;
		}

		public UInt32 BlockID = 0;
		public int OldIndex = 0;
		public int NewIndex = 0;
	}
}
