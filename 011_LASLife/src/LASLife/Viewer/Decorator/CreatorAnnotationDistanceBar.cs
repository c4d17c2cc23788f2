using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using TaldeVel;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// Creates a distance line annotation from a left-button drag: a line labelled with the
	/// distance between its ends, in µm for sets in real-world units (metres) and in pixels
	/// otherwise.
	/// </summary>
	public class CreatorAnnotationDistanceBar : CreatorROILine
	{
		public CreatorAnnotationDistanceBar(Control associatedControl, ScaleTransform WorldTransformation, ulong AssociatedROISetID, ITSubjectEntry<EViewerROIMode> CurrentROIAction)
			: base(associatedControl, WorldTransformation, AssociatedROISetID, CurrentROIAction)
		{
		}

		/// <summary>
		/// The distance between the two vertices, e.g. a 25e-6 m line gives "25 µm".
		/// </summary>
		protected override string AnnotationName(SingleROI newROI)
		{
			PointF[] vertices = newROI.Vertices;
			double dx = vertices[1].X - vertices[0].X;
			double dy = vertices[1].Y - vertices[0].Y;
			double length = Math.Sqrt(dx * dx + dy * dy);
			if (m_RoiSet.TransformToRealWorld)
			{
				return (length * 1000000.0).ToString("0.##", CultureInfo.InvariantCulture) + " µm";
			}
			return length.ToString("0.##", CultureInfo.InvariantCulture) + " px";
		}
	}
}
