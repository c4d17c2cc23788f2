/*
 * Moves one ROI set to the front of the viewer's active ROI set list, keeping the other sets
 * behind it in their old order and dropping any earlier entry with the same ID. IsCommandNeeded
 * checks only whether that set is already first. DoCommand stores the rebuilt array and calls
 * SubjectManager.Update. For the confocal zoom-in set it also switches the ROI tool to rectangle
 * creation.
 */
using CommonDataStructures;
using CommonDataStructures.ROIs;
using SoftwarePatterns;
using So = SoftwarePatterns;
using System.Windows.Forms;
using LASLife.Viewer;

namespace LASLife.Commands
{
	public class Command_AddROISet : Command
	{
		public ulong	ROISetID;
		public bool		bShow = true;

		public Command_AddROISet() {}
		public override bool IsCommandNeeded()
		{
			ActiveROISetInfo[] active_roiset = (ActiveROISetInfo[])ViewerControlMultiple.SubjectNode.Instance.ActiveROISets.Get();
			if (active_roiset.Length == 0)
			{
				return true;
			}
			// Only position 0 counts, so a set that is active but not first still needs the
			// command.
			return active_roiset[0].ROISetID != ROISetID;
		}

		protected override bool DoCommand()
		{
			ActiveROISetInfo[] old = (ActiveROISetInfo[])ViewerControlMultiple.SubjectNode.Instance.ActiveROISets.Get();

			int count = old.Length;

			bool contained = false;
			for (int i = 0; i < count; i++)
			{
				if (old[i].ROISetID == ROISetID)
				{
					contained = true;
				}
			}

			int new_count = count;
			if (!contained)
			{
				new_count++;
			}

			// Example: old IDs [5, 7]. Adding 7 keeps the length at 2 and gives [7, 5]; adding 9
			// grows it to 3 and gives [9, 5, 7].
			ActiveROISetInfo[] new_roiset = new ActiveROISetInfo[new_count];
			new_roiset[0].ROISetID = ROISetID;
			new_roiset[0].bShow = bShow;

			int index = 1;
			for (int i = 0; i < count; i++)
			{
				if (old[i].ROISetID != ROISetID)
				{
					new_roiset[index] = old[i];
					index++;
				}
			}

			ViewerControlMultiple.SubjectNode.Instance.ActiveROISets.Set(new_roiset);
			So.SubjectManager.Update();

			if (ROISetID == ROIRepository.ROISetID_ConfocalZoomIn)
			{
				ViewerControlMultiple.SubjectNode.Instance.RoiButtons.CurrentRoiAction.Value = LASLife.Viewer.Decorator.EViewerROIMode.eCreateRectangle;

				So.SubjectManager.Update();
			}

			return true;
		}
	}
}
