using System;
using BRABETIX;
using HWServerConnection;
using SoftwarePatterns;

namespace MacroInterface
{
	/// <summary>
	/// Settings a remote (macro/CAM) client may change on a job of the LDM: the job is selected by
	/// its name, then the detector gain and offset or the pinhole are written to the hardware
	/// server. Each operation tells whether it could be done.
	/// It needs the server state nodes of HWServerConnection, so it lives with its callers in the
	/// application and not in the MacroInterface assembly.
	/// </summary>
	public class MacroOperations
	{
		#region Jobs

		/// <summary>
		/// Selects the job with the name in the current sequence and loads its settings; false
		/// when there is no such job.
		/// </summary>
		public bool LDMSelectJob(string JobName)
		{
			return LDMHelper.SelectBlock(LDMHelper.GetBlockByName(JobName));
		}

		#endregion Jobs

		#region Detection units

		/// <summary>
		/// Sets the gain (high voltage) of the detection unit of the channel ("eChannel1", ...);
		/// false for an unknown channel.
		/// </summary>
		public bool SetDetectionUnitGain(string ChannelName, double Value)
		{
			ServerStateNode_Detector detector = GetDetectionUnit(ChannelName);
			if (detector == null)
			{
				return false;
			}
			detector.HighVoltage.Set(Value);
			SubjectManager.Update();
			return true;
		}

		/// <summary>
		/// Sets the offset of the detection unit of the channel ("eChannel1", ...); false for an
		/// unknown channel.
		/// </summary>
		public bool SetDetectionUnitOffset(string ChannelName, double Value)
		{
			ServerStateNode_Detector detector = GetDetectionUnit(ChannelName);
			if (detector == null)
			{
				return false;
			}
			detector.Offset.Set(Value);
			SubjectManager.Update();
			return true;
		}

		#endregion Detection units

		#region Pinhole

		/// <summary>
		/// Sets the pinhole (in the unit of the server's pinhole entry); false when the system has
		/// no adjustable pinhole.
		/// </summary>
		public bool SetPinhole(double Value)
		{
			ServerStateNode_HWParameter hw = ServerStateNode_Root.Instance.Confocal.HWParameter;
			if (!hw.CanDoPinhole.Value)
			{
				return false;
			}
			hw.Pinhole.Set(Value);
			SubjectManager.Update();
			return true;
		}

		#endregion Pinhole

		#region Private Methods

		/// <summary>
		/// The detection unit of the channel named like the EChannel member; null when the name
		/// is no channel or the system has no unit for it.
		/// </summary>
		private static ServerStateNode_Detector GetDetectionUnit(string ChannelName)
		{
			EChannel channel;
			if (!Enum.TryParse(ChannelName, out channel) || !Enum.IsDefined(typeof(EChannel), channel))
			{
				return null;
			}
			foreach (ServerStateNode_Detector detector in ServerStateNode_Root.Instance.Confocal.DetectorList)
			{
				if (detector.Channel.Value == (int)channel)
				{
					return detector;
				}
			}
			return null;
		}

		#endregion Private Methods
	}
}
