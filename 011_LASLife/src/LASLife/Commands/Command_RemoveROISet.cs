/*
 * Removes one ROI set, chosen by ID, from the viewer's shared list of active ROI sets, then puts
 * the ROI buttons into edit mode. IsCommandNeeded checks whether the ID is present. DoCommand
 * rebuilds the array without it, writes it back through the subject entry and calls
 * SubjectManager.Update after each change.
 */
using System;

namespace LASLife.Commands
{
    public class Command_RemoveROISet : SoftwarePatterns.Command
    {
        /// <summary>
        /// ID of the set to remove, matched against each ActiveROISetInfo.ROISetID.
        /// </summary>
        public UInt64 ROISetID;

        public Command_RemoveROISet()
        {

        }

        /// <summary>
        /// Returns true only if some active set carries ROISetID, so there is something to remove.
        /// </summary>
        public override bool IsCommandNeeded()
        {
            LASLife.Viewer.ActiveROISetInfo[] currentROISets = (LASLife.Viewer.ActiveROISetInfo[])((SoftwarePatterns.ISubjectEntryReadOnly)LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.ActiveROISets).Get();
            for(int i=0; i<currentROISets.Length; i++)
            {
                if(currentROISets[i].ROISetID == ROISetID)
                    return true;
            }
            return false;
        }

        protected override bool DoCommand()
        {
            LASLife.Viewer.ActiveROISetInfo[] allROISets = (LASLife.Viewer.ActiveROISetInfo[])((SoftwarePatterns.ISubjectEntryReadOnly)LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.ActiveROISets).Get();
            int NumOfROISets = allROISets.Length;

            //first find it
            bool found = false;
            for(int rs = 0; rs < NumOfROISets; rs++)
            {
                if(allROISets[rs].ROISetID == ROISetID)
                {
                    found = true;
                }
            }
            //return if not found
            if(!found) return true;
            //make a new array with 1 fewer member
            LASLife.Viewer.ActiveROISetInfo[] newSetOfROISets = new LASLife.Viewer.ActiveROISetInfo[NumOfROISets - 1];

            //fill the new array with all the old sets, except the one to remove
            int newSetIndex = 0;
            // Copies the entries in their original order, for example IDs [3, 7, 9] with ROISetID
            // 7 give [3, 9].
            for(int rs = 0; rs < NumOfROISets; rs++) {
                if(allROISets[rs].ROISetID != ROISetID) {
                    newSetOfROISets[newSetIndex] = allROISets[rs];
                    newSetIndex++;
                }
            }

            ((SoftwarePatterns.ISubjectEntry)LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.ActiveROISets).Set(newSetOfROISets);
            // Publishes the shortened list before the ROI mode is changed.
            SoftwarePatterns.SubjectManager.Update();

            // The second Update call below lets observers see this mode change as well.
            LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.RoiButtons.CurrentRoiAction.Value = LASLife.Viewer.Decorator.EViewerROIMode.eEdit;
            SoftwarePatterns.SubjectManager.Update();

            // Returns true whether or not a matching set was found.
            return true;
        }
    }
}
