/*
 * Draws a range ROI as two vertical lines that span the full visible height at the screen X of the
 * ROI's first two vertices. Draw builds the pen and calls CalcPointsG, which needs the Graphics
 * clip height, before DrawBounds and DrawLabel. When the object is selected and not grouped,
 * DrawBounds adds square handles at mid-height. DrawLabel writes RoiLut.ScaleMax times RangeBegin
 * and RangeEnd. HitTest uses the m_DataPoints left by the last Draw, so it returns null until the
 * object has been drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CommonDataStructures.LUTs;
using CommonDataStructures.ROIs;
using CommonDataStructures.SISystem;
using VelmeTro.General;
using TaldeVel;
using SoftwarePatterns;

namespace Quantification.GraphicsObjects
{
	public class GraphicsObjectRange : GraphicsObjectSingle
	{
		/// <summary>
		/// Rebuilt from the ROI colour and LineWidth on each Draw, before DrawBounds uses it.
		/// </summary>
		protected Pen PenLine;

		/// <summary>
		/// While null, DrawLabel draws nothing.
		/// </summary>
		public LUTSetting RoiLut;

		public GraphicsObjectRange(SingleROI roi) : base(roi)
		{
			LineStyle = DashStyle.Solid;
			m_BoundsRect = new PointF[4];
		}
		public override GraphicsObjectBase HitTest(PointF MousePos)
		{
			if (m_DataPoints == null)
			{
				return null;
			}

			// Only X is tested, and it may lie up to 8 pixels outside either line, whichever line
			// is on the left; lines at 100 and 200 accept 92 < X < 208.
			if ((MousePos.X > m_DataPoints[0].X - 8f && MousePos.X < m_DataPoints[1].X + 8f) ||
			    (MousePos.X < m_DataPoints[0].X + 8f && MousePos.X > m_DataPoints[1].X - 8f))
			{
				return this;
			}
			return null;
		}

		/// <summary>
		/// Does nothing because the geometry needs the clip height; Draw calls CalcPointsG instead.
		/// </summary>
		protected override bool CalcPoints()
		{
			return true;
		}
		protected bool CalcPointsG(Graphics g)
		{
			if (m_ROI == null)
			{
				return false;
			}

			PointF[] vertices = new PointF[4];
			PointF[] center = new PointF[1];
			center[0] = new PointF(0f, 0f);
			m_RotationPoints = new PointF[1];
			ROITransformation resultantTransformation = m_ROI.ResultantTransformation;
			float rotation = resultantTransformation.Rotation;
			System.Drawing.Drawing2D.Matrix matrix = resultantTransformation.CreateMatrix();
			vertices = (PointF[])((SingleROI)m_ROI).Vertices.Clone();
			m_DataPoints = new PointF[vertices.GetLength(0)];
			PointF[] corners = (PointF[])((SingleROI)m_ROI).InitialBounds.BoundsRectPointArray.Clone();
			// The bounds corners, vertices and origin go through the ROI's own transformation
			// matrix first and are only then mapped to screen coordinates.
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
			// Only the X of the first two data points matters for the lines; their Y is pinned to
			// the top and bottom of the visible area.
			m_DataPoints[0].Y = 0f;
			m_DataPoints[1].Y = g.VisibleClipBounds.Height;

			for (i = 0; i < m_BorderPoints.GetLength(0); i++)
			{
				if (i < corners.GetLength(0))
				{
					m_BoundsRect[i] = m_BorderPoints[i] = m_Transformation.TransWorldToScreen(corners[i]);

					// Corners 0 and 1 are pinned to Y=0 and the remaining corners to the clip
					// height, so the border covers the full visible height.
					if (i < 2)
					{
						m_BoundsRect[i].Y = 0f;
						m_BorderPoints[i] = m_BoundsRect[i];
					}
					else
					{
						m_BoundsRect[i].Y = g.VisibleClipBounds.Height;
						m_BorderPoints[i] = m_BoundsRect[i];
					}
				}
				else
				{
					// Indices 4 and up hold midpoints of successive corner pairs, and the last
					// index ends as the midpoint between corner 0 and the last corner used.
					int edgeStart = Math.Min(i - corners.GetLength(0), corners.GetLength(0) - 2);
					m_BorderPoints[i] = new PointF((m_BorderPoints[edgeStart].X + m_BorderPoints[edgeStart + 1].X) / 2f, (m_BorderPoints[edgeStart].Y + m_BorderPoints[edgeStart + 1].Y) / 2f);
					m_BorderPoints[m_BorderPoints.GetLength(0) - 1] = new PointF((m_BorderPoints[0].X + m_BorderPoints[edgeStart + 1].X) / 2f, (m_BorderPoints[0].Y + m_BorderPoints[edgeStart + 1].Y) / 2f);
				}
			}
			m_CenterPoint = m_Transformation.TransWorldToScreen(center[0]);
			float handleDistance = 16f;
			// The transformed centre is replaced by border point 5 shifted right by half the X
			// distance between border points 5 and 7.
			float boundsWidth = m_BorderPoints[5].X - m_BorderPoints[7].X;
			// Shifts the angle to a positive value and converts it to radians; for example, −90°
			// becomes 270°, about 4.71 rad, which has the same cosine and sine as −90°.
			rotation = (rotation % 360f + 360f);
			rotation = (float)(rotation / 180f * 3.1415926535897931);
			m_CenterPoint = new PointF(m_BorderPoints[5].X + boundsWidth / 2f, m_BorderPoints[5].Y);
			// The rotation handle sits 16 pixels from border point 5 in the rotation direction.
			m_RotationPoints[0].X = m_BorderPoints[5].X + handleDistance * (float)Math.Cos(rotation);
			m_RotationPoints[0].Y = m_BorderPoints[5].Y + handleDistance * (float)Math.Sin(rotation);
			return true;
		}

		protected override void DrawBounds(Graphics g)
		{
			LMSColor ralvonoColor = new LMSColor(true);

			if (m_DataPoints[0].X > 0f || m_DataPoints[0].X < g.VisibleClipBounds.Width)
			{
				g.DrawLine(PenLine, new PointF(m_DataPoints[0].X, 0f), new PointF(m_DataPoints[0].X, g.VisibleClipBounds.Height));
			}
			if (m_DataPoints[1].X > 0f || m_DataPoints[1].X < g.VisibleClipBounds.Width)
			{
				g.DrawLine(PenLine, new PointF(m_DataPoints[1].X, 0f), new PointF(m_DataPoints[1].X, g.VisibleClipBounds.Height));
			}

			// Handle paths are cleared on every draw so that handles from an earlier selection do
			// not remain.
			m_PathMiddleRightRect.Reset();
			m_PathMiddleLeftRect.Reset();

			if (!(Selected && !Grouped)) return;

			try
			{
				// The handle paths are built from the eight border points even when scaling is
				// disabled, but they are painted only when scaling is enabled.
				if (m_BorderPoints.GetLength(0) != 8) return;
			
				// 8×8 squares centred at mid-height on the X of corners 1 and 0.
				m_PathMiddleRightRect.AddRectangle(new Rectangle((int)m_BorderPoints[1].X - 4, (int)(g.VisibleClipBounds.Height / 2f - 4f), 8, 8));
				m_PathMiddleLeftRect.AddRectangle(new Rectangle((int)m_BorderPoints[0].X - 4, (int)(g.VisibleClipBounds.Height / 2f - 4f), 8, 8));
			
				if (!EnableScaling) return;

				g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleRightRect);
				g.DrawPath(new Pen(ralvonoColor.GetBlack()), m_PathMiddleRightRect);
				g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleLeftRect);
				g.DrawPath(new Pen(ralvonoColor.GetBlack()), m_PathMiddleLeftRect);
			}
			catch
			{
			}
		}

		public override void Draw(Graphics g) {
			try {
				PenLine = new Pen(m_ROI.ROIColor, (float)LineWidth);
				// DrawBounds runs only when CalcPointsG had an ROI and a screen transformation;
				// DrawLabel then checks its own preconditions.
				if (CalcPointsG(g)) {
					DrawBounds(g);
				}
				DrawLabel(g);
			} catch(Exception exc) {
				DebugTracer tracer = new DebugTracer();
				tracer.Write(exc);
				tracer.Trace();
			}
		}
		protected override void DrawLabel(Graphics g)
		{
			if (ROI == null || m_Transformation == null || RoiLut == null) return;

			try
			{
				SizeF labelSize = new SizeF(50f, 15f);
				ROIBounds transformedBounds = ROI.TransformedBounds;
				PointF[] screenCorners = m_Transformation.TransWorldToScreen(transformedBounds.BoundsRectPointArray);
				// Only the height of labelSize is used: the upper value sits one label height
				// above corner 0, and the lower value sits at corner 3's Y.
				PointF upperLabelPoint = new PointF(screenCorners[0].X, screenCorners[0].Y - labelSize.Height);
				PointF lowerLabelPoint = new PointF(screenCorners[0].X, screenCorners[3].Y);
				m_LabelTextFont = new Font("Arial", 10f, FontStyle.Bold);
				g.DrawString(new LMSQuantity(RoiLut.ScaleMax * RoiLut.RangeBegin, "").ToString(), FontLabelText, new SolidBrush(m_ROI.ROIColor), lowerLabelPoint);
				g.DrawString(new LMSQuantity(RoiLut.ScaleMax * RoiLut.RangeEnd, "").ToString(), FontLabelText, new SolidBrush(m_ROI.ROIColor), upperLabelPoint);
			}
			catch
			{
			}
		}
	}
}
