/*
 * Switches the personal user data between the default path and a USB stick through a chain of
 * message boxes. It first looks under data manager element 1 for an experiment owned by this
 * application and, if there is one, offers to close all experiments. When a stick path is active
 * it offers to save personal data, then tells the user to plug in or remove the stick. It re-reads
 * the user path until the user stops creating new users, and Cancel at either question ends the
 * command.
 */
using System;
using System.Diagnostics;

using VelmeTro.GUI;
using TaldeVel;
using CommonDataStructures;
using System.Windows.Forms;

using SoftwarePatterns;
using ResLibrary;
using LASLife.Forms;
using LASLife;

///////////////////////////////////////////////////////////////////////////////
// Summary: A Command is a implementation of the COmmand design pattern. 
//          It's usually implemented with the SoftwarePatterns.Command class
//          to allow pushing of the event to the command manager.
///////////////////////////////////////////////////////////////////////////////

namespace GUISubject.Commands
{
	/// <summary>
	/// Changes the personal user data path between the default path and a USB stick.
	/// </summary>	
	internal class CommandChangeUSBStick : SoftwarePatterns.Command
	{
		protected override bool DoCommand()
		{
			try
			{
				bool bExperimentExists = false;

				try
				{
					DMObject data = null;
					data = DataManager.Instance.Factory.GetElement(1);
					// Without element 1 the command ends at once, before any dialog is shown.
					if ( data == null )
					{
						return true;
					}

					int numberOfChildren = data.GetNumberOfChildren();
					// Children are visited from last to first, and a child whose GetChild throws
					// DMException is skipped.
					for ( int i = numberOfChildren - 1 ; i >= 0 ; --i )
					{
						DMObject child = null;
						try
						{
							child = data.GetChild(i);
						}
						catch ( TaldeVel.DMException )
						{
							continue;
						}

						string sOwnerName = child.GetOwnerApplicationName();
						if ( DataManager.DCApplicationName == sOwnerName 
							&& child is DMExperiment )
						{
							bExperimentExists = true;
							break;
						}
					}
				}
				catch ( TaldeVel.DMException )
				{					
				}

				// A DMException raised during the search keeps the value found so far.
				DialogResult result;
				if (bExperimentExists)
				{
				result = RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ComandsUserPath_CloseExperiments"), 
					ResObj.Instance.GetString("ID_ComandsUserPath_Head_ChangeUser"), 
					MessageBoxButtons.YesNoCancel);

				// No leaves the experiments open and goes on; after Yes, a failed close ends the
				// command.
				if (result == DialogResult.Cancel) 
				{
					return true;
				}
				else if (result == DialogResult.Yes )
				{
						Command_CloseAllDMExperiments closeCmd = new Command_CloseAllDMExperiments();
						bool hasSucceeded = closeCmd.Do();
						if ( !hasSucceeded )
						{
							return true; // User allready made a choice
						}
					}
				}

				// Preset to Yes so that on the default path, where no save question is asked,
				// PersistentDataManager.Exit still runs.
				result = DialogResult.Yes;
				if (!AppEnvironment.IsCurrentPathDefaultPath())
				{
					result = RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ComandsUserPath_SavePersonalData"), 
						ResObj.Instance.GetString("ID_ComandsUserPath_Head_LogoffUSBUser"), 
						MessageBoxButtons.YesNoCancel);
				}

				if (result == DialogResult.Cancel) 
				{
					return true;
				}
				if (result == DialogResult.Yes)
				{
					PersistentDataManager.Exit();
				}

				// Read before InitUserPath runs. True means the user is asked to plug a stick in,
				// false that the user is asked to remove it, and the loop below uses it again.
				bool bDefaultPath = AppEnvironment.IsCurrentPathDefaultPath();
				if (bDefaultPath == true)
				{
					RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ComandsUserPath_PlugInUSBStick"), ResObj.Instance.GetString("ID_ComandsUserPath_Head_LogonUSBUser"),	MessageBoxButtons.OK);
				}
				else
				{
					RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ComandsUserPath_RemoveUSBStick"), ResObj.Instance.GetString("ID_ComandsUserPath_Head_LogoffUSBUser"),  MessageBoxButtons.OK);
				}

				bool bTryingToConnectAgain = false;
				do
				{
					bTryingToConnectAgain = false;

					//show messages now before the login to window is shown
					AppEnvironment.InitUserPath();

					//check if USBStick exists
					if (!AppEnvironment.IsCurrentPathDefaultPath())
					{
						string sName = string.Format("\r\nUser Name: {0}", AppEnvironment.GetUserName());
						RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ComandsUserPath_UsbStickFound") + sName, ResObj.Instance.GetString("ID_ComandsUserPath_Head_LogonUSBUser"), MessageBoxButtons.OK);
					}
					else if (bDefaultPath)
					{
						// Reached only when the command started on the default path and no stick
						// was found. After a request to remove the stick, finding the default path
						// shows no message.
						result = RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ComandsUserPath_NoUsbStickFound"), ResObj.Instance.GetString("ID_ComandsUserPath_Head_LogonUSBUser"), MessageBoxButtons.YesNo);
						if (result == DialogResult.Yes)
						{
							CreateUserForm createUserDialog = new CreateUserForm();
							createUserDialog.Owner = MainFrame.Instance;
							createUserDialog.ShowDialog();
							// Yes repeats the loop, so InitUserPath looks again after the
							// create-user dialog closes.
							bTryingToConnectAgain = true;
						}
					}
				}
				while (bTryingToConnectAgain);
			}
			catch (System.Exception ex)
			{
                // Exceptions are traced and not passed on; like every other exit of this method,
                // this one returns true.
                DebugTracer debugTracer = new DebugTracer();
				debugTracer.Write(ex);
				debugTracer.Trace();
			}

			return true;
		}
	}
}
