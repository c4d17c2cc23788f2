/*
 * Closes one experiment, chosen by ID, and asks the user to save it first if it has unsaved
 * changes and at least one child. It runs Command_SaveDMExperiment on a Yes answer. Before
 * deleting the element it clears the tree selection.
 */
using System.Windows.Forms;
using SoftwarePatterns;
using TaldeVel;
using CommonDataStructures;
using ResLibrary;
using VelmeTro.Win32;

namespace GUISubject.Commands
{
    /// <summary>
    /// Summary description for Command_CloseDMExperiment.
    /// </summary>
    class Command_CloseDMExperiment : Command
    {
        /// <summary>
        /// Element ID of the experiment to close; it must be set before Do is called.
        /// </summary>
        public int ID;

        override protected bool DoCommand()
        {
        	bool breturn = false;
        	DMObject obj = null;
            try
            {
                obj =DataManager.Instance.Factory.GetElement(ID);
            }
            catch(DMException)
            {}
            // An ID that cannot be fetched or is not a DMExperiment gives false, with no message
            // shown.
            if ((obj != null) && (obj is DMExperiment))
            {
                // if there has been a change the user should be asked for save
                if(obj.GetChangeFlagRecursive() && (obj.NumberOfChildren>0))
                {
                    DialogResult dr = VelmeTro.GUI.RALVONOMessageBox.Show(
                        ResObj.Instance.GetString("ID_ConfirmSaveOnClose") + " \"" + obj.Name + "\"?", 
                        ResObj.Instance.GetString("ID_CloseTitle"), 
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    // Cancel leaves the experiment open, and the caller sees false.
                    if(dr == DialogResult.Cancel)
                    {
                        return false;
                    }
                    if(dr == DialogResult.Yes)
                    {
                        Command_SaveDMExperiment comSaveDM = new Command_SaveDMExperiment();
                        comSaveDM.ID = ID;
                        // A save that fails or is cancelled leaves the experiment open.
                        if(!comSaveDM.Do())
                        {
                            return false;
                        }
                    }
                }
                try
                {
                    // The selection is set to 0 and the subjects are updated before Delete, so the
                    // views let go of the element before it is removed.
                    ExpTreeSubjectNode.Instance.SelectedElementID.Set(0);
                    SubjectManager.Update();
                    obj.Delete();
                }
                catch(DMException)
                {
                    VelmeTro.GUI.RALVONOMessageBox.Show(
                        ResObj.Instance.GetString("ID_CannotClose"), 
                        ResObj.Instance.GetString("ID_CloseTitle"), 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Reached even when Delete threw and its error box was shown, so a failed delete
                // still returns true.
                breturn = true;
            }
            return breturn;
        }
    }
}
