using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using TaldeVel;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// Creates a scale bar from a left-button drag; the bar is drawn with its length in world
	/// units, so its creator works with the real-world transformation of the image.
	/// </summary>
	public class CreatorROIScalebar : CreatorROILine
	{
		public CreatorROIScalebar(Control associatedControl, ScaleTransform WorldTransformation, ulong AssociatedROISetID, ITSubjectEntry<EViewerROIMode> CurrentROIAction)
			: base(associatedControl, WorldTransformation, AssociatedROISetID, CurrentROIAction)
		{
		}

		protected override SingleROI NewROI(PointF[] worldPoints)
		{
			SingleROI newROI = new SingleROI(EROIType.eScaleBar, EROIAction.eUnDefined, m_RoiSet.ROITransformType);
			newROI.Vertices = worldPoints;
			return newROI;
		}
	}
}
