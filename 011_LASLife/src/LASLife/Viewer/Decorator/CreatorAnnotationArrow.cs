using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using TaldeVel;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// Creates an arrow annotation from a left-button drag: the arrow runs from the press to the
	/// release point and its head sits at the release point.
	/// </summary>
	public class CreatorAnnotationArrow : CreatorROILine
	{
		public CreatorAnnotationArrow(Control associatedControl, ScaleTransform WorldTransformation, ulong AssociatedROISetID, ITSubjectEntry<EViewerROIMode> CurrentROIAction)
			: base(associatedControl, WorldTransformation, AssociatedROISetID, CurrentROIAction)
		{
		}

		protected override SingleROI NewROI(PointF[] worldPoints)
		{
			SingleROI newROI = new SingleROI(EROIType.eArrow, EROIAction.eUnDefined, m_RoiSet.ROITransformType);
			newROI.Vertices = worldPoints;
			return newROI;
		}

		/// <summary>
		/// Draws the rubber band with an arrow head while the left button is down.
		/// </summary>
		public override void OnDecoratorPaint(object sender, Graphics g)
		{
			if (m_bDragging)
			{
				Pen pen = new Pen(Color.Green, 2);
				pen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(4, 4);
				g.DrawLine(pen, m_First, m_Current);
			}
		}
	}
}
