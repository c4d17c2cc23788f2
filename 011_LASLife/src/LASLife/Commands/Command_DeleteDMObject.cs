/*
 * Deletes the elements listed in IDs after one Yes/No confirmation. Experiments are handled apart
 * from other elements: for an experiment that is stored as an existing .lif file, the user can
 * also choose to delete the file from disk. When a deleted element was the selected one in the
 * experiment tree, the selection moves to the parent's last remaining child, or to the parent
 * itself, or to 0. Any exception stops the loop, shows an error box and returns false; the IDs
 * already handled stay deleted.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using SoftwarePatterns;
using TaldeVel;
using CommonDataStructures;
using ResLibrary;

namespace GUISubject.Commands
{
    /// <summary>
    /// Summary description for Command_DeleteDMObject.
    /// </summary>
    class Command_DeleteDMObject : Command
    {
        /// <summary>
        /// Element IDs to delete, handled in array order; the array must be set before Do is
        /// called.
        /// </summary>
        public int[] IDs;
        override protected bool DoCommand()
        {
            bool return_value = true;
            DMObject parentDMObject = null;
            DMObject holdDMObject = null;
            DMObject obj = null;
            bool doDelete = false;
            try
            {
                foreach(int id in IDs)
                {
                    obj = DataManager.Instance.Factory.GetElement(id);
                    if(obj == null)
                    {
                        // A missing element is turned into a DMException so the outer catch
                        // reports it and ends the whole command.
                        throw new DMException(0);
                    }
        
                    DMExperiment exp = obj as DMExperiment;

                    // The confirmation is asked until the user answers Yes. After that, the
                    // remaining IDs are deleted without asking again.
                    if(!doDelete)
                    {
                        string MessageString = "";

                        if (IDs.Length == 1)
                        {
                            MessageString= ResObj.Instance.GetString("ID_DeleteConfirm");
                        }
                        else
                        {
                            MessageString= ResObj.Instance.GetString("ID_MultipleDeleteConfirm");
                        }

                        DialogResult res = VelmeTro.GUI.RALVONOMessageBox.Show(
                            MessageString, ResObj.Instance.GetString("ID_Delete_Title"), 
                            MessageBoxButtons.YesNo, 
                            MessageBoxIcon.Question);
                        doDelete = res == DialogResult.Yes;
                    }

                    if(doDelete)
                    {
                        if(exp == null)
                        {
                            try
                            {
                                // parentDMObject is set only here, for elements that are not
                                // experiments. It is used later to pick the new selection. The
                                // loop climbs the parents until it reaches a DMExperiment or runs
                                // out, and leaves that ancestor in holdDMObject.
                                parentDMObject = holdDMObject = obj.GetParentElement();
                                while(holdDMObject != null)
                                {
                                    if(holdDMObject is DMExperiment)
                                    {
                                        break;
                                    }
                                    holdDMObject = holdDMObject.GetParentElement();
                                }
                                obj.Delete();
                            }
                            catch(DMException e)
                            {
                                // might happen if we deleted the parent item already
                                holdDMObject = null;
                                DebugTracer dt = new DebugTracer();
                                dt.Write(e);
                                dt.Trace();
                            }
                        }
                        else
                        {
                            // No is the default, so when no disk prompt is shown the experiment
                            // element is removed and its file is left alone.
                            DialogResult deleteExpResult = DialogResult.No;
                            bool alreadyInList = false;
                            FileInfo info = null;
                            try
                            {
                                info = new FileInfo(exp.GetPath());
                                // alreadyInList is true only if the experiment's path names an
                                // existing file; a path that FileInfo rejects counts as no file.
                                alreadyInList= info.Exists;
                            }
                            catch
                            {
                                alreadyInList = false;
                            }

                            int lifIndex = exp.GetPath().Length;
                            string lifCStr = exp.GetPath().ToLower();
                            int extIndex = lifCStr.LastIndexOf(".lif");

                            // The name ends in ".lif" when the extension's index is four less than
                            // the length. For example, "a.lif" has length 5 and ".lif" at index 1,
                            // so 5 - 1 = 4.
                            bool isLifFile = (lifIndex-extIndex)==4;

                            if (alreadyInList && isLifFile) 
                            {
                                deleteExpResult = VelmeTro.GUI.RALVONOMessageBox.Show(
                                    "Shall the experiment be deleted permanently from Hard Disk?", 
                                    ResObj.Instance.GetString("ID_Delete_Title"), 
                                    MessageBoxButtons.YesNoCancel, 
                                    MessageBoxIcon.Question);
                            }

                            // Yes deletes the file and the element, No deletes only the element,
                            // and Cancel keeps both.
                            if (deleteExpResult == DialogResult.Yes)
                            {
                                info.Delete();
                            }
                            if (deleteExpResult != DialogResult.Cancel)
                            {
                                exp.Delete();
                            }
                        }

                        // The selection is changed only when the element just deleted was the
                        // selected one; any other selection is left as it is.
                        int newID = (int) ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                        if(newID == id)
                        {
                            newID = 0;
                            if(parentDMObject != null)
                            {
                                try
                                {
                                    newID = parentDMObject.ElementID;
                                    ArrayList list = parentDMObject.GetChildrenInfo();
                                    if(list.Count>0)
                                    {
                                        DMObjectChildInfo childInfo = (DMObjectChildInfo) 
                                            list[list.Count-1];
                                        // The last remaining child is preferred over the parent.
                                        // For example, if the parent still has children 5 and 7,
                                        // element 7 becomes selected; with no children left, the
                                        // parent's own ID is used.
                                        newID = childInfo.ElementID;
                                    }
                                }
                                catch
                                {}
                            }
                            ExpTreeSubjectNode.Instance.SelectedElementID.Set(newID);
                            SubjectManager.Update();
                        }

                    }
                }
            }
            catch(System.Exception e)
            {
                // Catches any exception, including the DMException thrown for a missing ID, and
                // turns it into a traced error, a message box and a false result.
                DebugTracer dt = new DebugTracer();
                dt.Write(e);
                dt.Trace();
                // if during delete an unknown error occured exit cleanly
                VelmeTro.GUI.RALVONOMessageBox.Show(
                    ResObj.Instance.GetString("ID_UnableToDeleteImage"), 
                    ResObj.Instance.GetString("ID_Delete_Title"), 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Hand);
                return_value = false;
            }
            return return_value;
        }
    }
}
