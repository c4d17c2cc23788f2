/*
 * Closes every experiment that the data manager's own application owns and that hangs directly
 * under the data manager's element 1. It runs Command_CloseDMExperiment for each one and stops at
 * the first close that fails, for example when the user cancels its save prompt. A missing root
 * element or a DMException while walking the children counts as success.
 */
using System.Windows.Forms;
using SoftwarePatterns;
using TaldeVel;
using CommonDataStructures;
using ResLibrary;

namespace GUISubject.Commands
{
    /// <summary>
    /// Summary description for Command_CloseAllDMExperiments.
    /// </summary>
    class Command_CloseAllDMExperiments : Command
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
                int numberOfChildren = root.GetNumberOfChildren();
                // The loop walks from the last index down, so the indices still to visit stay the
                // same if closing an experiment removes it from the root's children.
                for(int i=numberOfChildren-1;i>=0; i--)
                {
                    DMObject child = null;
                    try
                    {
                        child = root.GetChild(i);
                    }
                    catch(DMException)
                    {
                        // A child that cannot be fetched is skipped and does not stop the closing
                        // of the others.
                        continue;
                    }
                    string owner = child.GetOwnerApplicationName();
                    // Only DMExperiment children owned by DataManager.DCApplicationName are
                    // closed; children owned by any other application stay open.
                    if((DataManager.DCApplicationName==owner)&&(child is DMExperiment))
                    {
                        Command_CloseDMExperiment comCloseDM = new Command_CloseDMExperiment();
                        comCloseDM.ID = child.GetElementID();
                        if(!comCloseDM.Do())
                        {
                            // Returns false at once, so the experiments before this index stay
                            // open when a close is cancelled or fails.
                            return false;
                        }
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
