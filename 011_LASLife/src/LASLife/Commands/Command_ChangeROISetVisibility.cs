/*
 * Sets the show flag of one active ROI set, matched by ID, writes the edited array back and
 * notifies observers through SubjectManager.Update.
 */
using SoftwarePatterns;
using System.Windows.Forms;
using CommonDataStructures;
using LASLife.Viewer;

namespace LASLife.Commands
{
	public class Command_ChangeROISetVisibility : Command
	{
		public ulong	ROISetID;
		public bool		bShow = true;

		public override bool IsCommandNeeded()
		{
			ActiveROISetInfo[] active_roiset = (ActiveROISetInfo[])ViewerControlMultiple.SubjectNode.Instance.ActiveROISets.Get();
			for (int i = 0; i < active_roiset.Length; i++)
			{
				if (active_roiset[i].ROISetID == ROISetID)
				{
					// The first entry with the ID decides. The command is needed only when its
					// flag differs from the requested one.
					return active_roiset[i].bShow != bShow;
				}
			}
			// not found
			return false;
		}

		protected override bool DoCommand()
		{
			ActiveROISetInfo[] selected_roiset = (ActiveROISetInfo[])ViewerControlMultiple.SubjectNode.Instance.ActiveROISets.Get();

			int count = selected_roiset.Length;
			for (int i = 0; i < count; i++)
			{
				// Every entry with the ID is updated. An ID that is not in the list leaves the
				// array unchanged, but it is still stored and Update is still called.
				if (selected_roiset[i].ROISetID == ROISetID)
				{
					selected_roiset[i].bShow = bShow;
				}
 			}

			ViewerControlMultiple.SubjectNode.Instance.ActiveROISets.Set(selected_roiset);
			SoftwarePatterns.SubjectManager.Update();

			return true;
		}
	}
}
