using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.ROIs;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// Base of the ROI creators: a decorator that draws a new ROI with the mouse in screen
	/// coordinates and stores it, in world coordinates, in one ROI set.
	/// </summary>
	public class BCreator : BDecorator
	{
		#region Members
		/// <summary>
		/// The ROI set the new ROIs go to; null when the repository has no set of the given ID.
		/// </summary>
		protected ROISet m_RoiSet;
		/// <summary>
		/// Maps screen points of the associated control to world coordinates of the image.
		/// </summary>
		protected ScaleTransform m_WorldTransformation;
		/// <summary>
		/// The viewer's ROI tool; a creator sets it (e.g. to edit mode) when its ROI is done.
		/// </summary>
		protected ITSubjectEntry<EViewerROIMode> m_CurrentROIAction;
		/// <summary>
		/// Vertices of the ROI being drawn, in screen coordinates.
		/// </summary>
		protected PointF[] m_RoiPoints;
		/// <summary>
		/// Vertices of the ROI being drawn, in world coordinates.
		/// </summary>
		protected PointF[] m_WorldPoints;
		#endregion

		/// <summary>
		/// Creates a creator for the ROI set of the given ID.
		/// </summary>
		public BCreator(Control associatedControl, ScaleTransform WorldTransformation, ulong AssociatedROISetID, ITSubjectEntry<EViewerROIMode> CurrentROIAction)
			: base(associatedControl)
		{
			m_WorldTransformation = WorldTransformation;
			m_CurrentROIAction = CurrentROIAction;
			m_RoiSet = ROIRepository.Instance.GetROISet(AssociatedROISetID);
		}

		#region Protected methods
		/// <summary>
		/// The four world corners of a box of the given screen size whose top-left corner is at
		/// the given screen point, clockwise from the top-left; m_RoiPoints must hold four points.
		/// </summary>
		protected PointF[] CreateBoxPoints(PointF topLeft, int width, int height)
		{
			m_RoiPoints[0] = topLeft;
			m_RoiPoints[1] = new PointF(topLeft.X + width, topLeft.Y);
			m_RoiPoints[2] = new PointF(topLeft.X + width, topLeft.Y + height);
			m_RoiPoints[3] = new PointF(topLeft.X, topLeft.Y + height);
			m_WorldPoints = m_WorldTransformation.TransScreenToWorld(m_RoiPoints);
			return m_WorldPoints;
		}
		#endregion
	}
}
