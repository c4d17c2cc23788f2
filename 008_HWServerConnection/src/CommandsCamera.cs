using System;

namespace HWServerConnection
{
	// Camera commands

	//#--------------------------------------------------------------------------
	public class CommandsCamera : CommandHWServer
	{
		public CommandsCamera()
			: base("Camera")
		{
			m_bInit = true;
		}

		protected override bool DoCommand()
		{
			return Send();
		}
	}

	//#--------------------------------------------------------------------------
	/// <summary>
	/// Sets every advanced feature of the active camera back to its default.
	/// </summary>
	public class CommandCamera_ResetAdvancedFeatures : CommandsCamera
	{
		protected override bool DoCommand()
		{
			Set("Command", "ResetAdvancedFeatures");
			return base.DoCommand();
		}
	}

	//#--------------------------------------------------------------------------
	/// <summary>
	/// Switches the EM gain calibration of the camera on (1) or off (0).
	/// </summary>
	public class CommandCamera_SetEMGainCalibration : CommandsCamera
	{
		public int nValue = 0;

		protected override bool DoCommand()
		{
			Set("Command", "SetEMGainCalibration");
			Set("Value", nValue.ToString());
			return base.DoCommand();
		}
	}

	//#--------------------------------------------------------------------------
	/// <summary>
	/// Calibrates the advanced camera feature eFeature with images in the current experiment.
	/// </summary>
	public class Command_StartAdvancedCameraFeatureCalibration : Command_StartAcquiring_Base
	{
		public BRABETIX.ECameraAdvancedFeature eFeature;

		protected override bool DoCommand()
		{
			int DCExperimentID = GetCurrentExperimentID();
			if (0 == DCExperimentID)
			{
				return false;
			}
			ScanStateChecker.Instance.SetNewWantedState((int)BRABETIX.EScanState.eScanSingle);
			SendAcquireControl2("StartAdvancedCameraFeatureCalibration", (uint)DCExperimentID, 0.0, (int)eFeature);
			return true;
		}
	}

	//#--------------------------------------------------------------------------
	/// <summary>
	/// Records (bRecord) or drops the shading reference of camera channel nChannelID.
	/// </summary>
	public class Command_StartShadingReferenceRecording : Command_StartAcquiring_Base
	{
		public bool bRecord = true;
		public int nChannelID = 0;

		protected override bool DoCommand()
		{
			int DCExperimentID = GetCurrentExperimentID();
			if (0 == DCExperimentID)
			{
				return false;
			}
			if (bRecord)
			{
				ScanStateChecker.Instance.SetNewWantedState((int)BRABETIX.EScanState.eScanSingle);
			}
			SendAcquireControl2("StartShadingReferenceRecording", (uint)DCExperimentID, bRecord ? 1.0 : 0.0, nChannelID);
			return true;
		}
	}

	//#--------------------------------------------------------------------------
	/// <summary>
	/// Prepares the gain calibration. Its threshold, maximum grey value and EM gain step size are
	/// the InScanImageProcessing/GainCalibration entries, written before the command goes out.
	/// </summary>
	public class Command_StartPrepareGainCalibration : Command_StartAcquiring_Base
	{
		public int nGainCalibrationThreshold = 0;
		public int nGainCalibrationMaxGreyValue = 0;
		public int nGainCalibrationEMGainStepSize = 0;

		protected override bool DoCommand()
		{
			int DCExperimentID = GetCurrentExperimentID();
			if (0 == DCExperimentID)
			{
				return false;
			}
			ServerStateNode_GainCalibration GainCalibration = ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GainCalibration;
			GainCalibration.GainCalContolGreyvalueThreshold.Set(nGainCalibrationThreshold);
			GainCalibration.GainCalContolGreyvalueMax.Set(nGainCalibrationMaxGreyValue);
			GainCalibration.GainCalControlEMGainStepSize.Set(nGainCalibrationEMGainStepSize);
			SoftwarePatterns.SubjectManager.Update();

			ScanStateChecker.Instance.SetNewWantedState((int)BRABETIX.EScanState.eScanContinuous);
			SendAcquireControl("StartPrepareGainCalibration", (uint)DCExperimentID);
			return true;
		}
	}

	//#--------------------------------------------------------------------------
	/// <summary>
	/// Runs the prepared gain calibration in the current experiment.
	/// </summary>
	public class Command_StartGainCalibration : Command_StartAcquiring_Base
	{
		protected override bool DoCommand()
		{
			int DCExperimentID = GetCurrentExperimentID();
			if (0 == DCExperimentID)
			{
				return false;
			}
			ScanStateChecker.Instance.SetNewWantedState((int)BRABETIX.EScanState.eScanContinuous);
			SendAcquireControl("StartGainCalibration", (uint)DCExperimentID);
			return true;
		}
	}

	//#--------------------------------------------------------------------------
	/// <summary>
	/// Ends the gain calibration (prepared or running).
	/// </summary>
	public class Command_StopGainCalibration : Command_StartAcquiring_Base
	{
		protected override bool DoCommand()
		{
			ScanStateChecker.Instance.SetNewWantedState((int)BRABETIX.EScanState.eScanIdle);
			SendAcquireControl("StopGainCalibration", 0);
			return true;
		}
	}
}
