using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using TaldeVel;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// Creates a range ROI from a left-button drag: the range lies between the x positions of the
	/// press and the release point and spans the full height.
	/// </summary>
	public class CreatorROIRange : CreatorROILine
	{
		public CreatorROIRange(Control associatedControl, ScaleTransform WorldTransformation, ulong AssociatedROISetID, ITSubjectEntry<EViewerROIMode> CurrentROIAction)
			: base(associatedControl, WorldTransformation, AssociatedROISetID, CurrentROIAction)
		{
		}

		protected override SingleROI NewROI(PointF[] worldPoints)
		{
			SingleROI newROI = new SingleROI(EROIType.eRange, EROIAction.eUnDefined, m_RoiSet.ROITransformType);
			newROI.Vertices = worldPoints;
			return newROI;
		}

		/// <summary>
		/// Draws the two bounding vertical lines while the left button is down.
		/// </summary>
		public override void OnDecoratorPaint(object sender, Graphics g)
		{
			if (m_bDragging)
			{
				Pen pen = new Pen(Color.Green, 2);
				int height = m_AssociatedControl.ClientSize.Height;
				g.DrawLine(pen, m_First.X, 0, m_First.X, height);
				g.DrawLine(pen, m_Current.X, 0, m_Current.X, height);
			}
		}
	}
}
