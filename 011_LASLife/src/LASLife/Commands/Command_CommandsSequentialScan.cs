/*
 * Loads or saves the sequential scan of the current ATL block through a file dialog. Each command
 * only picks the file and hands it, with the block ID read from server state, to the matching ATL
 * block XML command. Its result is returned. Cancelling the dialog or an exception returns false,
 * and the exception is traced.
 */
using System;
using System.Windows.Forms;

using CommonDataStructures;
using SoftwarePatterns;
using TaldeVel;
using HWServerConnection;


namespace GUISubject.Commands
{
	#region Load Method Commands
	class Command_CommandsSequentialScan_Load : Command
	{
		protected override bool DoCommand()
		{
			OpenFileDialog OpenControl1 = new OpenFileDialog();
			OpenControl1.CheckPathExists = true;
			OpenControl1.FilterIndex = 1;
			OpenControl1.RestoreDirectory = true;
			// The dialog opens in the user settings folder, and RestoreDirectory puts the process
			// working directory back after it closes.
			OpenControl1.InitialDirectory = AppEnvironment.GetUserSettingsPath();
			OpenControl1.Filter = "Sequentail files(*.seq & *.xml)|*.seq;*.xml";
			bool result = false;
			try
			{
				if (OpenControl1.ShowDialog() == DialogResult.OK)
				{
					Command_ATL_Block_Load_From_XML Command = new Command_ATL_Block_Load_From_XML();
					// The block ID is read only after the user confirms, so it names the block
					// that is current at that moment.
					Command.ID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
					Command.FileName = OpenControl1.FileName;
					result = Command.Do();
				}   
			}
			catch (Exception x)
			{
				DebugTracer Tracer = new DebugTracer();
				Tracer.Write(x);
				Tracer.Trace();
			}
			// Stays false when the dialog is cancelled or the load throws.
			return result;
		}
	}
	#endregion
	#region Save Methods
	class Command_CommandsSequentialScan_Save : Command
	{
		protected override bool DoCommand()
		{
			SaveFileDialog SaveControl = new SaveFileDialog();
			SaveControl.CheckPathExists = true;
			// Save starts in the same user settings folder as Load but offers only *.seq.
			SaveControl.InitialDirectory = CommonDataStructures.AppEnvironment.GetUserSettingsPath();
			SaveControl.Filter = "Sequential files (*.seq)|*.seq";
			bool result = false;
			try
			{
				if (SaveControl.ShowDialog() == DialogResult.OK)
				{
					Command_ATL_Block_Save_From_XML Command = new Command_ATL_Block_Save_From_XML();
					// Same block ID source as Load, so a save and a later load refer to the block
					// that was current each time.
					Command.ID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
					Command.FileName = SaveControl.FileName;
					result = Command.Do();
				}
			}
			catch (Exception x)
			{
				DebugTracer Tracer = new DebugTracer();
				Tracer.Write(x);
				Tracer.Trace();
			}
			return result;
		}
	}
	#endregion
}
