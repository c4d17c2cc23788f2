/*
 * Renames a data-manager element after checking that no sibling already has the new name and that
 * the name contains none of a set of forbidden characters. For an experiment the name also
 * determines its file path, so the file on disk is moved to match, and the old name is restored if
 * the new path is invalid, already taken or the move fails. Errors are shown in message boxes, and
 * unexpected exceptions restore the old name and go to a debug trace. The command returns false
 * only when the element is missing or the name is unchanged.
 */
using System;
using System.Text;
using TaldeVel;
using SoftwarePatterns;

namespace GUISubject.Commands
{
	class Command_RenameDMObject : Command
	{
		/// <summary>
		/// The new name and ID are both set before running.
		/// </summary>
		public string Name = "";
		public int ID=0;

		protected override bool DoCommand()
		{
			DMObject obj = null;
			string oldName = "Experiment";
			try
			{
				obj = DataManager.Instance.Factory.GetElement(ID);

				#region Testing Sections
				// Returning false here means nothing was changed.
				if ((obj == null) || (obj.Name == Name))
					return false;
				oldName = obj.Name;

				// Test new name
				bool bOK = true;
				System.Collections.ArrayList children;
				// A sibling match cannot be the object itself, because an equal name already
				// returned above.
				DMObject parent = obj.GetParentElement();
				children = parent.GetChildrenInfo();
                foreach (DMObjectChildInfo child in children)
                {
                    if (child.Name == Name)
                    {
                        string test = String.Format("{0} {1} {2}",
                            ResLibrary.ResObj.Instance.GetString("ID_Experiment_Rename_Error1"),
                            Name,
                            ResLibrary.ResObj.Instance.GetString("ID_Experiment_Rename_Error2"));
                        VelmeTro.GUI.RALVONOMessageBox.Show(
                            test,
                            ResLibrary.ResObj.Instance.GetString("ID_Experiment_Rename_Title"),
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                        bOK = false;
                        break;
                    }
                }
                // On a duplicate, the name is rewritten with its current value, leaving the object
                // as it was.
                if (bOK) 
                    RenameObject(obj, Name);
                else
                    obj.Name = oldName;
                #endregion
            }
            catch (Exception e)
            {
                // obj is still null if the lookup threw, so the restore is guarded.
                if (obj != null)
                    obj.Name = oldName;
                DebugTracer trace = new DebugTracer();
                trace.Write(e);
                trace.Trace();
            }
            return true;
        }

		private void RenameObject(DMObject obj, string newName)
		{
			bool ok = true;
			// Each test is ANDed into ok, so one forbidden character anywhere fails the name; for
			// example, "a:b" fails on the colon test.
			ok &= newName.IndexOf("/") < 0;
			ok &= newName.IndexOf("?") < 0;
			ok &= newName.IndexOf("*") < 0;
			ok &= newName.IndexOf("(") < 0;
			ok &= newName.IndexOf(")") < 0;
			ok &= newName.IndexOf("[") < 0;
			ok &= newName.IndexOf("]") < 0;
			ok &= newName.IndexOf(@"\") < 0;
			ok &= newName.IndexOf(":") < 0;
			ok &= newName.IndexOf("|") < 0;
			ok &= newName.IndexOf("\"") < 0;
			ok &= newName.IndexOf("&") < 0;
			if (!ok)
			{
				VelmeTro.GUI.RALVONOMessageBox.Show(
					"File name is not valid!\r\nDo not use: /, ?, *, (, ), [, ], \\, :, |, \" or &",
					"Error",
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}
            
			// Experiments carry a file path taken from their name, so they go through
			// RenameExperiment.
			if (obj is DMExperiment)
			{
				RenameExperiment((DMExperiment)obj, newName);
				return;
			}

			// If not Experiment just rename
			obj.Name = newName;
		}

		/// <summary>Rename Experiment and move file</summary>
		private void RenameExperiment(DMExperiment exp, string newName)
		{
			// Get old name
			string oldPath = exp.Path;
			string oldName = exp.Name;

			// Save changed flag status for the later restore because this property will be overwritten 
			// by the Name property
			bool bChangedFlag = exp.GetChangeFlagRecursive();

			// Path is read after setting Name because it follows the name; this assignment also
			// changes the flag saved above.
			exp.Name = newName;
			string newPath = exp.Path;

			bool ok = false;
			try
			{
				if (newName.IndexOf("/") >= 0) // This is not caught by GetFullPath.
				{
					throw new Exception("");
				}
				System.IO.Path.GetFullPath(newPath); // throws an exception if not valid
				// An existing file at the new path blocks the rename and brings back the old name.
				if (System.IO.File.Exists(newPath))
				{
					ok = false;
					exp.Name = oldName;
					VelmeTro.GUI.RALVONOMessageBox.Show(
						"Cannot rename Experiment - file already exists.\r\n" + newPath,
						"Error",
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			catch (Exception)
			{
				// An invalid path restores the old name and returns before any file is touched.
				exp.Name = oldName;
				VelmeTro.GUI.RALVONOMessageBox.Show(
					"File name is not valid!",
					"Error",
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			// Test if exists...
			try
			{
				System.IO.Path.GetFullPath(oldPath);
				// The file is moved only if one exists at the old path; otherwise the rename stays
				// in memory only.
				if (System.IO.File.Exists(oldPath))
				{
					ok = true;
				}
			}
			catch
			{
			}

			if (ok)
			{
				try
				{
					System.IO.File.Move(oldPath, newPath);
				}
				catch (System.IO.FileNotFoundException e)
				{
					// After FileNotFoundException the new name is kept; each other caught failure
					// restores the old name.
					VelmeTro.GUI.RALVONOMessageBox.Show(e.Message);
				}
				catch (System.IO.DirectoryNotFoundException e)
				{
					exp.Name = oldName;
					VelmeTro.GUI.RALVONOMessageBox.Show(e.Message);
				}
				catch (System.IO.PathTooLongException e)
				{
					exp.Name = oldName;
					VelmeTro.GUI.RALVONOMessageBox.Show(e.Message);
				}
				catch (System.IO.IOException e)
				{
					exp.Name = oldName;
					VelmeTro.GUI.RALVONOMessageBox.Show(e.Message);
				}
				catch (System.UnauthorizedAccessException e)
				{
					exp.Name = oldName;
					VelmeTro.GUI.RALVONOMessageBox.Show(e.Message);
                }
            }
            // If the experiment had no changes before, the flags set by renaming are cleared
            // again, so a rename alone does not mark it changed.
            if (!bChangedFlag)
            {
                exp.ResetChangeFlagRecursive();
            }
        }
	}
}
