using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using Quantification.GraphicsObjects;
using TaldeVel;

using ROI = CommonDataStructures.ROIs.ROI;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// The edit tool of the ROI decorator: a left click selects the graphics object under the
	/// mouse (with Ctrl added to the selection), a click on empty space clears the selection.
	/// Dragging moves the selected ROIs, a scaling handle scales the ROI about the opposite side
	/// or corner, the rotation handle rotates it about its centre, and a vertex handle moves that
	/// vertex. The ROIs are changed through their transformation (or vertices) in world
	/// coordinates, so every view of them follows.
	/// </summary>
	public class DecoratorROITransformation : BDecorator
	{
		#region Members
		private ViewerControl.SubjectNode m_ViewerSubject;
		private ArrayList m_GraphicsObjectList;
		private GraphicsObjectBase m_ActiveObject = null;
		private EnumTransformType m_eTransform = EnumTransformType.None;
		private PointF m_LastWorldPoint;
		private int m_VertexIndex = -1;
		private const float m_fHitDistance = 8.0f;
		#endregion

		public DecoratorROITransformation(ViewerControl.SubjectNode viewerSubject, Control associatedControl, ArrayList graphicsObjectList)
			: base(associatedControl)
		{
			m_ViewerSubject = viewerSubject;
			m_GraphicsObjectList = graphicsObjectList;
		}

		#region Properties
		/// <summary>
		/// The graphics objects the tool works on, in drawing order.
		/// </summary>
		public ArrayList GraphicsObjectList
		{
			get { return m_GraphicsObjectList; }
			set
			{
				m_GraphicsObjectList = value;
				m_ActiveObject = null;
				m_eTransform = EnumTransformType.None;
			}
		}

		/// <summary>
		/// The selected graphics objects, in drawing order; a new list on every call.
		/// </summary>
		public ArrayList SelectedItems
		{
			get
			{
				ArrayList selected = new ArrayList();
				foreach (GraphicsObjectBase item in m_GraphicsObjectList)
				{
					if (item.Selected)
					{
						selected.Add(item);
					}
				}
				return selected;
			}
		}
		#endregion

		#region Event handlers
		public override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown(sender, e);
			if (e.Button != MouseButtons.Left || m_GraphicsObjectList == null)
				return;

			PointF mouse = new PointF(e.X, e.Y);
			m_ActiveObject = null;
			m_eTransform = EnumTransformType.None;

			// A handle of a selected object has priority over selecting another object.
			for (int i = m_GraphicsObjectList.Count - 1; i >= 0 && m_ActiveObject == null; i--)
			{
				GraphicsObjectBase item = (GraphicsObjectBase)m_GraphicsObjectList[i];
				if (item.Selected && item.Transformation != null)
				{
					EnumTransformType eTransform = item.CheckTransformType(mouse);
					if (eTransform != EnumTransformType.None)
					{
						m_ActiveObject = item;
						m_eTransform = eTransform;
					}
				}
			}

			if (m_ActiveObject == null)
			{
				GraphicsObjectBase hit = null;
				for (int i = m_GraphicsObjectList.Count - 1; i >= 0 && hit == null; i--)
				{
					GraphicsObjectBase item = (GraphicsObjectBase)m_GraphicsObjectList[i];
					if (item.Transformation != null && item.HitTest(mouse) != null)
					{
						hit = item;
					}
				}

				if ((Control.ModifierKeys & Keys.Control) == 0)
				{
					foreach (GraphicsObjectBase item in m_GraphicsObjectList)
					{
						item.Selected = false;
					}
				}
				if (hit != null)
				{
					hit.Selected = true;
					if (hit.EnableTranslation)
					{
						m_ActiveObject = hit;
						m_eTransform = EnumTransformType.Translation;
					}
				}
			}

			if (m_ActiveObject != null)
			{
				m_LastWorldPoint = m_ActiveObject.Transformation.TransScreenToWorld(mouse);
				m_VertexIndex = (m_eTransform == EnumTransformType.TranslateDataPoints) ? FindVertex(m_ActiveObject, mouse) : -1;
			}

			m_AssociatedControl.Invalidate();
			m_AssociatedControl.Update();
		}

		public override void OnMouseMove(object sender, MouseEventArgs e)
		{
			base.OnMouseMove(sender, e);
			if (e.Button != MouseButtons.Left || m_ActiveObject == null)
				return;

			PointF world = m_ActiveObject.Transformation.TransScreenToWorld(new PointF(e.X, e.Y));
			switch (m_eTransform)
			{
				case EnumTransformType.Translation:
					foreach (GraphicsObjectBase item in SelectedItems)
					{
						if (item.EnableTranslation)
						{
							Translate(item.ROI, world.X - m_LastWorldPoint.X, world.Y - m_LastWorldPoint.Y);
						}
					}
					break;
				case EnumTransformType.Rotate:
					Rotate(m_ActiveObject.ROI, m_LastWorldPoint, world);
					break;
				case EnumTransformType.TranslateDataPoints:
					MoveVertex(m_ActiveObject.ROI, m_VertexIndex, world);
					break;
				case EnumTransformType.None:
				case EnumTransformType.FixToPoint:
					break;
				default:
					Scale(m_ActiveObject.ROI, m_eTransform, m_LastWorldPoint, world);
					break;
			}
			m_LastWorldPoint = world;

			m_AssociatedControl.Invalidate();
			m_AssociatedControl.Update();
		}

		public override void OnMouseUp(object sender, MouseEventArgs e)
		{
			base.OnMouseUp(sender, e);
			if (e.Button != MouseButtons.Left)
				return;

			// Observers of the ROIs learn about the finished change once, not at every move.
			if (m_ActiveObject != null && m_eTransform != EnumTransformType.None)
			{
				SubjectManager.Update();
			}
			m_ActiveObject = null;
			m_eTransform = EnumTransformType.None;
			m_VertexIndex = -1;
		}

		/// <summary>
		/// A double click on one selected ROI opens its properties (name or length, colour, size);
		/// the ROI changes when the dialog closes with OK.
		/// </summary>
		public override void OnDoubleClick(object sender, EventArgs e)
		{
			base.OnDoubleClick(sender, e);
			ArrayList selected = SelectedItems;
			if (selected.Count != 1)
				return;
			using (LASLife.Forms.FormROIProperties dlg = new LASLife.Forms.FormROIProperties(((GraphicsObjectBase)selected[0]).ROI))
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					SubjectManager.Update();
					m_AssociatedControl.Invalidate();
				}
			}
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Moves the ROI by the world distance (dx, dy).
		/// </summary>
		private static void Translate(ROI roi, float dx, float dy)
		{
			ROITransformation transformation = roi.Transformation;
			transformation.Translation = new PointF(transformation.Translation.X + dx, transformation.Translation.Y + dy);
			roi.Transformation = transformation;
		}

		/// <summary>
		/// Rotates the ROI about the centre of its world bounds by the angle the mouse turned
		/// about that centre: p -> C + R(p - C), so the rotation adds up and the translation
		/// turns about C.
		/// </summary>
		private static void Rotate(ROI roi, PointF from, PointF to)
		{
			RectangleF bounds = WorldBounds(roi);
			PointF center = new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f);
			double angle = Math.Atan2(to.Y - center.Y, to.X - center.X) - Math.Atan2(from.Y - center.Y, from.X - center.X);
			float degrees = (float)(angle * 180.0 / Math.PI);

			ROITransformation transformation = roi.Transformation;
			PointF[] translation = new PointF[] { transformation.Translation };
			Matrix m = new Matrix();
			m.RotateAt(degrees, center);
			m.TransformPoints(translation);
			transformation.Translation = translation[0];
			transformation.Rotation += degrees;
			roi.Transformation = transformation;
		}

		/// <summary>
		/// Scales the ROI so that the dragged side or corner follows the mouse while the opposite
		/// one stays: p -> A + D(p - A) with the anchor A and the factors D. A rotated ROI is
		/// scaled alike in both axes, so the rotation is kept.
		/// </summary>
		private static void Scale(ROI roi, EnumTransformType eTransform, PointF from, PointF to)
		{
			RectangleF bounds = WorldBounds(roi);
			bool bLeft = eTransform == EnumTransformType.ScaleLeftX || eTransform == EnumTransformType.ScaleTopLeftXY || eTransform == EnumTransformType.ScaleBottomLeftXY;
			bool bRight = eTransform == EnumTransformType.ScaleRightX || eTransform == EnumTransformType.ScaleTopRightXY || eTransform == EnumTransformType.ScaleBottomRightXY;
			bool bTop = eTransform == EnumTransformType.ScaleTopY || eTransform == EnumTransformType.ScaleTopLeftXY || eTransform == EnumTransformType.ScaleTopRightXY;
			bool bBottom = eTransform == EnumTransformType.ScaleBottomY || eTransform == EnumTransformType.ScaleBottomLeftXY || eTransform == EnumTransformType.ScaleBottomRightXY;

			float anchorX = bLeft ? bounds.Right : bounds.Left;
			float anchorY = bTop ? bounds.Bottom : bounds.Top;
			float sx = 1f;
			float sy = 1f;
			if ((bLeft || bRight) && Math.Abs(from.X - anchorX) > float.Epsilon)
			{
				sx = (to.X - anchorX) / (from.X - anchorX);
			}
			if ((bTop || bBottom) && Math.Abs(from.Y - anchorY) > float.Epsilon)
			{
				sy = (to.Y - anchorY) / (from.Y - anchorY);
			}
			// A factor at or below zero would flip or collapse the ROI.
			if (sx <= 0f || sy <= 0f)
				return;

			ROITransformation transformation = roi.Transformation;
			if (transformation.Rotation != 0f)
			{
				float s = (bLeft || bRight) ? ((bTop || bBottom) ? (sx + sy) / 2f : sx) : sy;
				sx = sy = s;
			}
			transformation.Scaling.XScale *= sx;
			transformation.Scaling.YScale *= sy;
			transformation.Translation = new PointF(anchorX + sx * (transformation.Translation.X - anchorX),
			                                        anchorY + sy * (transformation.Translation.Y - anchorY));
			roi.Transformation = transformation;
		}

		/// <summary>
		/// Moves one vertex of a single ROI to the world point, taking the ROI's own
		/// transformation back out.
		/// </summary>
		private static void MoveVertex(ROI roi, int index, PointF world)
		{
			SingleROI single = roi as SingleROI;
			if (single == null || index < 0)
				return;

			PointF[] vertices = single.Vertices;
			if (index >= vertices.Length)
				return;

			Matrix m = roi.ResultantTransformation.CreateMatrix();
			if (!m.IsInvertible)
				return;
			m.Invert();
			PointF[] point = new PointF[] { world };
			m.TransformPoints(point);
			vertices[index] = point[0];
			single.Vertices = vertices;
		}

		/// <summary>
		/// The index of the vertex of a single ROI nearest to the screen point, or -1 when none
		/// lies within the hit distance.
		/// </summary>
		private static int FindVertex(GraphicsObjectBase item, PointF mouse)
		{
			SingleROI single = item.ROI as SingleROI;
			if (single == null)
				return -1;

			PointF[] points = single.Vertices;
			item.ROI.ResultantTransformation.CreateMatrix().TransformPoints(points);
			points = item.Transformation.TransWorldToScreen(points);

			int found = -1;
			float best = m_fHitDistance;
			for (int i = 0; i < points.Length; i++)
			{
				float dx = points[i].X - mouse.X;
				float dy = points[i].Y - mouse.Y;
				float distance = (float)Math.Sqrt(dx * dx + dy * dy);
				if (distance <= best)
				{
					best = distance;
					found = i;
				}
			}
			return found;
		}

		/// <summary>
		/// The ROI's bounds in the world, with its transformations applied.
		/// </summary>
		private static RectangleF WorldBounds(ROI roi)
		{
			PointF[] corners = roi.TransformedBounds.BoundsRectPointArray;
			float minX = corners[0].X, maxX = corners[0].X, minY = corners[0].Y, maxY = corners[0].Y;
			foreach (PointF p in corners)
			{
				minX = Math.Min(minX, p.X);
				maxX = Math.Max(maxX, p.X);
				minY = Math.Min(minY, p.Y);
				maxY = Math.Max(maxY, p.Y);
			}
			return RectangleF.FromLTRB(minX, minY, maxX, maxY);
		}
		#endregion
	}
}
