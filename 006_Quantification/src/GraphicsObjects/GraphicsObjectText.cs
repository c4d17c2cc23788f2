/*
 * Draws an annotation ROI as its text inside a box. Draw first calls CalcPoints, which maps the
 * ROI's vertices and bounds corners to screen space and derives eight border points and a rotation
 * handle. CalculateRectangleSize then overwrites the bounds and border points with the measured
 * text box and stores the font that DrawLabel will use. DrawBounds draws an optional border and,
 * when the object is selected and not grouped, a red outline and handles. HitTest checks the
 * axis-aligned box from the last draw.
 */
using System;
using System.Drawing;
using VelmeTro.General;

namespace Quantification.GraphicsObjects
{
	public class GraphicsObjectText : GraphicsObjectRectangle
	{
		/// <summary>
		/// Replaced on every Draw by CalculateRectangleSize; DrawLabel measures and draws the text
		/// with it.
		/// </summary>
		private Font m_FontToUse = new Font("Arial", 12f);

		public GraphicsObjectText(CommonDataStructures.ROIs.SingleROI roi) : base(roi)
		{
			// Only annotation ROIs supply a text colour; any other ROI keeps the base line colour.
			if (roi is CommonDataStructures.ROIs.AnnotationROI)
			{
				ColorLine = ((CommonDataStructures.ROIs.AnnotationROI)roi).AnnTextColour;
			}
		}

		protected override void DrawBounds(Graphics g)
		{
			LMSColor ralvonoColor = new LMSColor(true);
			if (m_ROI is CommonDataStructures.ROIs.AnnotationROI)
			{
				CommonDataStructures.ROIs.AnnotationROI annotationROI = (CommonDataStructures.ROIs.AnnotationROI)m_ROI;
				// The border uses ColorLine and is drawn only when the annotation shows it always
				// or while it is being changed.
				if (annotationROI.ShowBorder || annotationROI.ShowBorderWhileChanging)
				{
					Pen pen = new Pen(ColorLine);
					g.DrawPolygon(pen, m_BoundsRect);
					pen.Dispose();
				}
			}
			// All nine handle paths are cleared every draw, so an unselected object keeps none
			// from before.
			m_PathTopLeftRect.Reset();
			m_PathTopRightRect.Reset();
			m_PathBottomRightRect.Reset();
			m_PathBottomLeftRect.Reset();
			m_PathMiddleRightRect.Reset();
			m_PathMiddleLeftRect.Reset();
			m_PathMiddleTopRect.Reset();
			m_PathMiddleBottomRect.Reset();
			m_PathRotationCircle.Reset();

			if (!(Selected && !Grouped)) return;

			try
			{
				// Handles need the eight border points (corners 0-3, then edge midpoints 4-7).
				if (m_BorderPoints.GetLength(0) != 8) return;

				Pen p = new Pen(Color.Red);
				g.DrawPolygon(p, m_BoundsRect);
				p.Dispose();

				// Each handle is an 8-pixel circle centred on its border point, and the rotation
				// handle is a 10-pixel circle; the fill below is skipped when scaling is disabled,
				// and the rotation circle is never painted here.
				m_PathTopLeftRect.AddEllipse((int)m_BorderPoints[0].X - 4, (int)m_BorderPoints[0].Y - 4, 8, 8);
				m_PathTopRightRect.AddEllipse((int)m_BorderPoints[1].X - 4, (int)m_BorderPoints[1].Y - 4, 8, 8);
				m_PathBottomRightRect.AddEllipse((int)m_BorderPoints[2].X - 4, (int)m_BorderPoints[2].Y - 4, 8, 8);
				m_PathBottomLeftRect.AddEllipse((int)m_BorderPoints[3].X - 4, (int)m_BorderPoints[3].Y - 4, 8, 8);
				m_PathMiddleTopRect.AddEllipse((int)m_BorderPoints[4].X - 4, (int)m_BorderPoints[4].Y - 4, 8, 8);
				m_PathMiddleRightRect.AddEllipse((int)m_BorderPoints[5].X - 4, (int)m_BorderPoints[5].Y - 4, 8, 8);
				m_PathMiddleBottomRect.AddEllipse((int)m_BorderPoints[6].X - 4, (int)m_BorderPoints[6].Y - 4, 8, 8);
				m_PathMiddleLeftRect.AddEllipse((int)m_BorderPoints[7].X - 4, (int)m_BorderPoints[7].Y - 4, 8, 8);
				m_PathRotationCircle.AddEllipse((int)m_RotationPoints[0].X - 5, (int)m_RotationPoints[0].Y - 5, 10, 10);

				if (!EnableScaling) return;

				SolidBrush pBrush = new SolidBrush(ColorMarker);
				p = new Pen(ralvonoColor.GetBlack());
				g.FillPath(pBrush, m_PathTopLeftRect);
				g.DrawPath(p, m_PathTopLeftRect);
				g.FillPath(pBrush, m_PathTopRightRect);
				g.DrawPath(p, m_PathTopRightRect);
				g.FillPath(pBrush, m_PathBottomRightRect);
				g.DrawPath(p, m_PathBottomRightRect);
				g.FillPath(pBrush, m_PathBottomLeftRect);
				g.DrawPath(p, m_PathBottomLeftRect);
				g.FillPath(pBrush, m_PathMiddleRightRect);
				g.DrawPath(p, m_PathMiddleRightRect);
				g.FillPath(pBrush, m_PathMiddleLeftRect);
				g.DrawPath(p, m_PathMiddleLeftRect);
				g.FillPath(pBrush, m_PathMiddleTopRect);
				g.DrawPath(p, m_PathMiddleTopRect);
				g.FillPath(pBrush, m_PathMiddleBottomRect);
				g.DrawPath(p, m_PathMiddleBottomRect);
				pBrush.Dispose();
				p.Dispose();
			}
			catch
			{
			}
		}

		public override void Draw(Graphics g)
		{
			try {
				// The first successful pass uses the existing LineWidth, which is then forced to
				// 1, so every later pen has width 1.
				PenLine = new Pen(ColorLine, (float)LineWidth);
				if (CalcPoints()) {
					// Must run after CalcPoints because it overwrites the bounds and border points
					// that CalcPoints produced with the measured text box.
					CalculateRectangleSize(g);
					LineWidth = 1;
					DrawBounds(g);
				}
				DrawLabel(g);
				PenLine.Dispose();
			} catch (Exception exc) {
				SoftwarePatterns.DebugTracer tracer = new SoftwarePatterns.DebugTracer();
				tracer.Write(exc);
				tracer.Trace();
			}
		}
		protected override void DrawLabel(Graphics g)
		{
			if (ROI == null || m_Transformation == null) return;

			try
			{
				// The text starts at the top-left bounds point set by CalculateRectangleSize and
				// is drawn in the annotation's text colour.
				PointF labelOrigin = new PointF(m_BoundsRect[0].X, m_BoundsRect[0].Y);
				string label = ((CommonDataStructures.ROIs.AnnotationROI)ROI).AnnText;
				SizeF labelSize = g.MeasureString(label, m_FontToUse);
				m_LabelRect = new RectangleF(labelOrigin, labelSize);
				g.DrawString(label, m_FontToUse, new SolidBrush(((CommonDataStructures.ROIs.AnnotationROI)ROI).AnnTextColour), m_LabelRect);
			}
			catch
			{
			}
		}
		public override GraphicsObjectBase HitTest(PointF MousePos)
		{
			// Inclusive axis-aligned box from corner 0 to corner 1 in X and from corner 0 to
			// corner 2 in Y, in screen pixels; rotation is not considered.
			float left = m_BorderPoints[0].X;
			float right = m_BorderPoints[1].X;
			float top = m_BorderPoints[0].Y;
			float bottom = m_BorderPoints[2].Y;

			if (m_DataPoints == null)
			{
				return null;
			}

			GraphicsObjectBase result = null;
			if (MousePos.X >= left && MousePos.X <= right && MousePos.Y >= top && MousePos.Y <= bottom)
			{
				result = this;
			}
			return result;
		}

		private void CalculateRectangleSize(Graphics g)
		{
			TaldeVel.ROIBounds transformedBounds = ROI.TransformedBounds;
			PointF[] screenCorners = m_Transformation.TransWorldToScreen(transformedBounds.BoundsRectPointArray);
			// Box size comes from the transformed ROI bounds; height is the Y distance between
			// corners 1 and 2.
			float width = screenCorners[1].X - screenCorners[0].X;
			float height = screenCorners[2].Y - screenCorners[1].Y;
			SizeF boxSize = new SizeF(width, height);

			PointF labelOrigin = new PointF(screenCorners[0].X, screenCorners[0].Y);
			m_LabelRect = new RectangleF(labelOrigin, boxSize);
			Font fontInROI = ((CommonDataStructures.ROIs.AnnotationROI)ROI).AnnFont;
			Font fontToUse = fontInROI;

			// Shrinks the font in proportion to the box height, with a floor of 8; size 12, font
			// height 20 px and box height 10 px give 6, which is raised to 8.
			if (fontInROI.Height > height)
			{
				float fontSize = fontInROI.Size * height / fontInROI.Height;
				if (fontSize < 8f) fontSize = 8f;
				fontToUse = new Font(fontInROI.Name, fontSize);
			}

			m_FontToUse = fontToUse;
			string text = ((CommonDataStructures.ROIs.AnnotationROI)ROI).AnnText;
			SizeF textSize = g.MeasureString(text, fontToUse);
			// The box is then resized to the measured text, so the border follows the text rather
			// than the ROI bounds.
			m_LabelRect = new RectangleF(labelOrigin, textSize);
			m_BoundsRect[0] = new PointF(m_LabelRect.Left, m_LabelRect.Top);
			m_BoundsRect[1] = new PointF(m_LabelRect.Right, m_LabelRect.Top);
			m_BoundsRect[2] = new PointF(m_LabelRect.Right, m_LabelRect.Bottom);
			m_BoundsRect[3] = new PointF(m_LabelRect.Left, m_LabelRect.Bottom);
			// The middle values give border points 4 to 7 as the top, right, bottom and left edge
			// midpoints.
			float y = m_BoundsRect[0].Y;
			float y2 = m_BoundsRect[2].Y;
			float y3 = y + (y2 - y) / 2f;
			float x = m_BoundsRect[0].X;
			float x2 = m_BoundsRect[1].X;
			float x3 = x + (x2 - x) / 2f;
			m_BorderPoints[0] = m_BoundsRect[0];
			m_BorderPoints[1] = m_BoundsRect[1];
			m_BorderPoints[2] = m_BoundsRect[2];
			m_BorderPoints[3] = m_BoundsRect[3];
			m_BorderPoints[4] = new PointF(x3, y);
			m_BorderPoints[5] = new PointF(x2, y3);
			m_BorderPoints[6] = new PointF(x3, y2);
			m_BorderPoints[7] = new PointF(x, y3);
		}
		protected override bool CalcPoints()
		{
			if (m_ROI == null)
			{
				return false;
			}

			PointF[] vertices = new PointF[4];
			PointF[] center = new PointF[1];
			center[0] = new PointF(0f, 0f);
			m_RotationPoints = new PointF[1];
			TaldeVel.ROITransformation resultantTransformation = m_ROI.ResultantTransformation;
			float rotation = resultantTransformation.Rotation;
			// The ROI's own rotation matrix is applied to the corners, vertices and origin before
			// the world-to-screen mapping.
			System.Drawing.Drawing2D.Matrix matrix = resultantTransformation.CreateMatrix();
			vertices = (PointF[])((CommonDataStructures.ROIs.SingleROI)m_ROI).Vertices.Clone();
			m_DataPoints = new PointF[vertices.GetLength(0)];
			PointF[] corners = (PointF[])((CommonDataStructures.ROIs.SingleROI)m_ROI).InitialBounds.BoundsRectPointArray.Clone();
			matrix.TransformPoints(corners);
			matrix.TransformPoints(vertices);
			matrix.TransformPoints(center);
			m_BorderPoints = new PointF[corners.GetLength(0) * 2];

			if (m_Transformation == null)
			{
				return false;
			}
			int i;
			for (i = 0; i < vertices.GetLength(0); i++)
			{
				m_DataPoints[i] = m_Transformation.TransWorldToScreen(vertices[i]);
			}

			for (i = 0; i < m_BorderPoints.GetLength(0); i++)
			{
				if (i < corners.GetLength(0))
				{
					// Corners are stored both as bounds points and as the first border points.
					m_BoundsRect[i] = m_BorderPoints[i] = m_Transformation.TransWorldToScreen(corners[i]);
				}
				else
				{
					// With four corners, i = 4..7 gives edgeStart = 0,1,2,2, so index 7 is first set to
					// the 2-3 midpoint and then overwritten by the corner 0/corner 3 midpoint.
					int edgeStart = Math.Min(i - corners.GetLength(0), corners.GetLength(0) - 2);
					m_BorderPoints[i] = new PointF((m_BorderPoints[edgeStart].X + m_BorderPoints[edgeStart + 1].X) / 2f, (m_BorderPoints[edgeStart].Y + m_BorderPoints[edgeStart + 1].Y) / 2f);
					m_BorderPoints[m_BorderPoints.GetLength(0) - 1] = new PointF((m_BorderPoints[0].X + m_BorderPoints[edgeStart + 1].X) / 2f, (m_BorderPoints[0].Y + m_BorderPoints[edgeStart + 1].Y) / 2f);
				}
			}
			m_CenterPoint = m_Transformation.TransWorldToScreen(center[0]);
			float handleDistance = 16f;
			// Shifts the angle to a positive value and converts it to radians; for example, 30°
			// becomes 390°, about 6.81 rad, which places the handle 16 pixels from border point 5
			// at 30°.
			rotation = (rotation % 360f + 360f);
			rotation = (float)(rotation / 180f * 3.1415926535897931);
			m_RotationPoints[0].X = m_BorderPoints[5].X + handleDistance * (float)Math.Cos(rotation);
			m_RotationPoints[0].Y = m_BorderPoints[5].Y + handleDistance * (float)Math.Sin(rotation);
			return true;
		}
	}
}
