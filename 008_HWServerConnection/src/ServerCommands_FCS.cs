/*
 * Builds FCS commands and sends them to the hardware server. Each subclass of Command_FCS writes
 * its own "Command" value, plus any parameters, with Set, and then calls Command_FCS.DoCommand,
 * which sends everything written so far. Parameters exposed as write-only properties call Set the
 * moment they are assigned, so a caller assigns them before the command runs.
 */
using System;

namespace HWServerConnection
{
	/// <summary>
	/// All Command Classes used to send commands to the server.
	/// Commands inside of this class are concerning the FCS.
	/// </summary>
	#region Command class

	public class Command_FCS : CommandHWServer 
	{
		#region Constructor
		public Command_FCS() : base("FCS")
		{
			m_bInit = true;
		}
	
		#endregion 

		#region IBaseCommand methods

		/// <summary>
		/// Sends the keys that have been Set up to now and returns true whatever Send does.
		/// Subclasses must Set their values before they call this, because nothing is written after
		/// the send.
		/// </summary>
		protected override bool DoCommand() 
		{
			Send();			
			return true;
		}
		#endregion

	} 
	#endregion
	
	public class Command_FCS_EnterFCS		: Command_FCS
	{
		protected override  bool DoCommand()
		{
			Set("Command", "EnterFCS");
			return base.DoCommand();
		}
	}

	
	public class Command_FCS_ExitFCS		: Command_FCS
	{
		protected override  bool DoCommand()
		{
			Set("Command", "ExitFCS");
			return base.DoCommand();
		}
	}
	

	public class Command_FCS_StartExperiment		: Command_FCS
	{
		protected override  bool DoCommand()
		{
			Set("Command", "StartExperiment");
			return base.DoCommand();
		}
	}

	
	public class Command_FCS_Stop		: Command_FCS
	{
		protected override  bool DoCommand()
		{
			Set("Command", "Stop");
			return base.DoCommand();
		}
	}
	
	public class Command_FCS_SetStep		: Command_FCS
	{
		public int nStep;

		protected override  bool DoCommand()
		{
			// Step is written as decimal text, so nStep 3 gives "3". The public field is read only
			// here, so it must be assigned before the command runs, or the default 0 is sent.
			Set("Step", nStep.ToString());
			Set("Command", "SetStep");
			return base.DoCommand();
		}
	}


	public class Command_FCS_StartCalibration	: Command_FCS
	{
		public UInt32 ID;
	
		protected override  bool DoCommand()
		{
			Set("Command", "StartCalibration");
			return base.DoCommand();
		}
		/// <summary>
		/// Write-only. Assigning it writes DCParentElementID into the command at once, so it must
		/// happen before the command runs.
		/// </summary>
		public int CurrentDCObjectID
		{
			set 
			{
				// The value given is not sent as is. It is passed to
				// Command_StartAcquiring_Base.GetCurrentExperimentID, and that result becomes
				// DCParentElementID.
				int currentExperimentID = Command_StartAcquiring_Base.GetCurrentExperimentID(value);							
				Set("DCParentElementID", currentExperimentID.ToString());
			}
		}
	}


	public class Command_FCS_Image	: Command_FCS
	{
		public UInt32 ID;
	
		protected override  bool DoCommand()
		{
			Set("Command", "StartImage");
			return base.DoCommand();
		}
		public int CurrentDCObjectID
		{
			set 
			{
				int currentExperimentID = Command_StartAcquiring_Base.GetCurrentExperimentID(value);							
				Set("DCParentElementID", currentExperimentID.ToString());
			}
		}
		/// <summary>
		/// Write-only. The int is sent unchanged as decimal text under "ScanMode", so mode 2 gives
		/// "2".
		/// </summary>
		public int SetScanMode
		{
			set 
			{
				int mode = value;
				Set("ScanMode", mode.ToString());
			}
		}
	}


	public class Command_FCS_StartTest	: Command_FCS
	{
		protected override  bool DoCommand()
		{
			Set("Command", "StartTest");
			return base.DoCommand();
		}
	}



}
