/*
 * Saves, under their current paths, every experiment directly under element 1 that has recursive
 * changes and at least one child. It runs Command_SaveDMExperiment for each one and ignores each
 * save's result. The command always returns true, even when the root is missing or a DMException
 * occurs.
 */
using System.Collections;
using System.Windows.Forms;
using SoftwarePatterns;
using TaldeVel;
using ResLibrary;

namespace GUISubject.Commands
{
    /// <summary>
    /// Summary description for Command_SaveAllDMExperiments.
    /// </summary>
    class Command_SaveAllDMExperiments : Command
    {
        override protected bool DoCommand()
        {
            try
            {
                DMObject root = null;
                root = DataManager.Instance.Factory.GetElement(1);
                if(root==null) 
                {
                    return true;
                }
                ArrayList children = root.GetChildrenInfo();
                // The children are read from the info list taken before the loop. Each ID is
                // fetched again, and an ID that throws is skipped.
                foreach(DMObjectChildInfo child in children)
                {
                    DMObject childObject = null;
                    try
                    {
                        childObject = DataManager.Instance.Factory.GetElement(child.ElementID);
                    }
                    catch(DMException)
                    {}
                    if((childObject != null) && (childObject is DMExperiment) && (childObject.GetChangeFlagRecursive())
                            && (childObject.NumberOfChildren>0))
                    {
                        // bSaveAs is left false, so an experiment that has been saved before is
                        // written to its existing path with no dialog. One that has never been
                        // saved still gets a Save As dialog from the save command.
                        Command_SaveDMExperiment comSaveDM = new Command_SaveDMExperiment();
                        comSaveDM.ID = child.ElementID;
                        comSaveDM.Do();
                    }
                }
                return true;
            }
            catch(DMException)
            {}
            return true;
        }
    }
}
