/*
 * Draws a point ROI as a small crosshair with an optional box of selection handles, and hit-tests
 * it. CalcPoints maps the ROI vertices and its initial bounding box through the ROI's resultant
 * matrix and then into screen space. It stores the results in the shared fields: m_DataPoints,
 * m_BoundsRect, m_BorderPoints, m_RotationPoints and m_CenterPoint. Draw runs CalcPoints on every
 * paint before drawing. HitTest only reads the m_DataPoints left by the latest CalcPoints, so it
 * reports no hit while that field is still null.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Drawing.Drawing2D;

using VelmeTro.General;
using SoftwarePatterns;

using TaldeVel;

using CommonDataStructures.ROIs;

namespace Quantification.GraphicsObjects
{
	// GraphicsObjectPoint class
	public class GraphicsObjectPoint:GraphicsObjectSingle
	{
		//Graphics tools
		protected Pen PenLine;
		/// <summary>
		/// Both pens are rebuilt in every Draw call, so DrawBounds always sees the current ROI
		/// colour and border dash style.
		/// </summary>
		protected Pen PenBorder;

		/// <summary>
		/// GraphicsObjectPoint constructor
		/// </summary>
		/// <param name="roi">Underlying ROI</param>
		public GraphicsObjectPoint(SingleROI roi) : base(roi)
		{
			LineStyle = DashStyle.Solid;

			// CalcPoints fills these four slots with the screen corners of the bounds, and
			// DrawBounds draws them as a closed polygon.
			m_BoundsRect = new PointF[4];

			ShowDataPoints = true;
		}

		/// <summary>
		/// Test if the specified mouse position is near the ROI bounds
		/// </summary>
		/// <param name="MousePos">Mouse coordinate in screen space</param>
		/// <returns>Pointer to object if test is true, otherwise null</returns>
		public override GraphicsObjectBase HitTest(PointF MousePos)
		{
			// points coordinate of ROI
			if (m_DataPoints == null)
			{
				return null;
			}
			// Only the first data point matters for a point ROI; an empty vertex array gives no
			// hit.
			if (m_DataPoints.Length > 0)
			{
				PointF Pt1 = m_DataPoints[0];
				// The hit zone is a square, not a circle: with HitDist 3, a mouse offset of (2,
				// -3) hits, but (4, 0) misses.
				if (Math.Abs(MousePos.X - Pt1.X) <= HitDist &&
					Math.Abs(MousePos.Y - Pt1.Y) <= HitDist)
				{
					return this;
				}
			}

			return null;
		}

		/// <summary>
		/// Calculate transformation to screen space for all needed points and vectors
		/// </summary>
		/// <returns>True if success, otherwise false</returns>
		protected override bool CalcPoints()
		{
			if (m_ROI != null)
			{
				//only used in this method
				PointF[] Points = new PointF[4];
				PointF[] Center = new PointF[1] { new PointF(0,0)};

				// The rotation point array is replaced on each call, so a failed transformation
				// leaves it at (0,0) rather than at a stale position.
				m_RotationPoints = new PointF [1];

				//measure the angle for rotation
				ROITransformation ResTrans;
				Single Angle=0;

				ResTrans = m_ROI.ResultantTransformation;
				Angle = ResTrans.Rotation;
				Matrix Mat = ResTrans.CreateMatrix ();
				Points = (PointF[])((SingleROI)m_ROI).Vertices.Clone();
				m_DataPoints = new PointF[Points.GetLength(0)];

				//Getting the vertices of the bounding box
				PointF[] matPo = (PointF[])((SingleROI)m_ROI).InitialBounds.BoundsRectPointArray.Clone();
				// The box corners are transformed by the same matrix as the vertices, so the box
				// follows the ROI's rotation and scale instead of staying axis-aligned.
				Mat.TransformPoints(matPo);
				//Apply the transformation matrix to the vertices of the original shape
				Mat.TransformPoints (Points);
				// Mapping the origin (0,0) gives the world position of the ROI's local origin,
				// which becomes m_CenterPoint.
				Mat.TransformPoints (Center);

				//bounds around the ROI: the bounding box vertices followed by their midpoints
				m_BorderPoints = new PointF[matPo.GetLength(0) * 2];

				// At this point m_DataPoints and m_BorderPoints have already been reallocated, so
				// a false return leaves them zero-filled.
				if (m_Transformation == null)
				{
					return false;
				}

				for (Int32 Pos = 0; Pos < Points.GetLength(0); Pos++)
				{
					m_DataPoints[Pos] = m_Transformation.TransWorldToScreen(Points[Pos]);
				}

				//here the borders are calculated
				Int32 PosYto0;
				// The first half of m_BorderPoints holds the box corners in screen space; the
				// second half holds edge midpoints.
				for (Int32 Pos = 0; Pos < m_BorderPoints.GetLength(0); Pos++)
				{
					if (Pos < matPo.GetLength(0))
					{
						m_BoundsRect[Pos] = m_BorderPoints[Pos] = m_Transformation.TransWorldToScreen(matPo[Pos]);
					}
					else
					{
						// With four corners the Min clamps the index so PosYto0+1 never passes
						// corner 3: Pos 4..7 give 0, 1, 2, 2.
						PosYto0=System.Math.Min(Pos-matPo.GetLength(0),matPo.GetLength(0)-2);

						m_BorderPoints[Pos] = new PointF ((m_BorderPoints[PosYto0].X + m_BorderPoints[PosYto0+1].X) / 2,
							(m_BorderPoints[PosYto0].Y + m_BorderPoints[PosYto0+1].Y) / 2);
						// The last slot is rewritten on every pass, and the last pass leaves it as
						// the midpoint of corners 3 and 0. The final layout is [4]=mid(0,1),
						// [5]=mid(1,2), [6]=mid(2,3), [7]=mid(3,0).
						m_BorderPoints[m_BorderPoints.GetLength(0)-1] = new PointF ((m_BorderPoints[0].X + m_BorderPoints[PosYto0+1].X) / 2,
							(m_BorderPoints[0].Y + m_BorderPoints[PosYto0+1].Y) / 2);

					}
				}

				m_CenterPoint = m_Transformation.TransWorldToScreen(Center[0]);

				Single RotationOffset = 16; //pixel

				Single xmid = m_BorderPoints[5].X;
				Single xbot = m_BorderPoints[7].X;
				Single ymid = m_BorderPoints[5].Y;
				Single ybot = m_BorderPoints[7].Y;

				//calculate angle
				Angle = (Angle % 360) + 360;
				// The modulo keeps the sign of the rotation, and adding 360 only shifts it by a
				// full turn: -90 becomes 270 and 90 becomes 450, and both have the same sine and
				// cosine as before.
				Angle = (Single)((Angle / 180) * Math.PI);

				// The rotation handle sits 16 pixels from the right-edge midpoint, pointing along
				// the ROI's rotation angle; at 0 degrees it lies 16 pixels to the right.
				m_RotationPoints[0].X = m_BorderPoints[5].X + RotationOffset * (Single)Math.Cos (Angle);
				m_RotationPoints[0].Y = m_BorderPoints[5].Y + RotationOffset * (Single)Math.Sin (Angle);

				return true;
			}
			return false;
		}

		/// <summary>
		/// Overriden draw routine for point
		/// </summary>
		/// <param name="g">Graphics object to draw upon</param>
		protected override void DrawBounds(Graphics g)
		{
			LMSColor tmpLMScolor = new LMSColor (true);

			// The handle paths are cleared first, so an unselected or grouped object keeps no
			// handle shapes from an earlier selected paint.
			m_PathTopLeftRect.Reset();
			m_PathTopRightRect.Reset();
			m_PathBottomRightRect.Reset();
			m_PathBottomLeftRect.Reset();
			m_PathMiddleRightRect.Reset();
			m_PathMiddleLeftRect.Reset();
			m_PathMiddleTopRect.Reset();
			m_PathMiddleBottomRect.Reset();
			m_PathRotationCircle.Reset();

			if (Selected && !Grouped)
			{
				g.DrawPolygon(PenBorder, m_BoundsRect);

				// The handles are built only when the bounds had exactly four corners, matching
				// the fixed indices 0..7 used below.
				if (m_BorderPoints.GetLength(0) == 8)
				{
					// Each handle is an 8×8 circle centred on its border point; the -4 offset
					// moves the circle's top-left corner back by half its size.
					m_PathTopLeftRect.AddEllipse((int)m_BorderPoints[0].X-4, (int)m_BorderPoints[0].Y-4, 8, 8);
					m_PathTopRightRect.AddEllipse((int)m_BorderPoints[1].X-4, (int)m_BorderPoints[1].Y-4, 8, 8);
					m_PathBottomRightRect.AddEllipse((int)m_BorderPoints[2].X-4, (int)m_BorderPoints[2].Y-4, 8, 8);
					m_PathBottomLeftRect.AddEllipse((int)m_BorderPoints[3].X-4, (int)m_BorderPoints[3].Y-4, 8, 8);

					m_PathMiddleTopRect.AddEllipse((int)m_BorderPoints[4].X-4, (int)m_BorderPoints[4].Y-4, 8, 8);
					m_PathMiddleRightRect.AddEllipse((int)m_BorderPoints[5].X-4, (int)m_BorderPoints[5].Y-4, 8, 8);
					m_PathMiddleBottomRect.AddEllipse((int)m_BorderPoints[6].X-4, (int)m_BorderPoints[6].Y-4, 8, 8);
					m_PathMiddleLeftRect.AddEllipse((int)m_BorderPoints[7].X-4, (int)m_BorderPoints[7].Y-4, 8, 8);

					m_PathRotationCircle.AddEllipse ((int)m_RotationPoints[0].X - 5, (int)m_RotationPoints[0].Y - 5, 10, 10);

					//draw line between rectangle and rotation point
					if (EnableRotatation)
					{
						// The connector runs from the right-edge midpoint, which is where
						// CalcPoints anchored the rotation handle.
						g.DrawLine (new System.Drawing.Pen (System.Drawing.Color.YellowGreen), m_BorderPoints[5], m_RotationPoints[0]);
						g.FillPath(new SolidBrush(System.Drawing.Color.YellowGreen), m_PathRotationCircle);
						g.DrawPath(new Pen(tmpLMScolor.GetBlack()), m_PathRotationCircle);
					}

					if (EnableScaling)
					{
						// Each scaling handle is filled with ColorMarker and then outlined in
						// black.
						g.FillPath(new SolidBrush(ColorMarker), m_PathTopLeftRect);
						g.DrawPath(new Pen(tmpLMScolor.GetBlack()), m_PathTopLeftRect);
					
						g.FillPath(new SolidBrush(ColorMarker), m_PathTopRightRect);
						g.DrawPath(new Pen(tmpLMScolor.GetBlack()), m_PathTopRightRect);
					
						g.FillPath(new SolidBrush(ColorMarker), m_PathBottomRightRect);
						g.DrawPath(new Pen(tmpLMScolor.GetBlack()), m_PathBottomRightRect);
					
						g.FillPath(new SolidBrush(ColorMarker), m_PathBottomLeftRect);
						g.DrawPath(new Pen(tmpLMScolor.GetBlack()), m_PathBottomLeftRect);

						g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleRightRect);
						g.DrawPath(new Pen(tmpLMScolor.GetBlack()), m_PathMiddleRightRect);
					
						g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleLeftRect);
						g.DrawPath(new Pen(tmpLMScolor.GetBlack()), m_PathMiddleLeftRect);
					
						g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleTopRect);
						g.DrawPath(new Pen(tmpLMScolor.GetBlack()), m_PathMiddleTopRect);
					
						g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleBottomRect);
						g.DrawPath(new Pen(tmpLMScolor.GetBlack()), m_PathMiddleBottomRect);
					}
				}
			}
		}
		
		/// <summary>
		/// Overriden draw routine for point
		/// </summary>
		/// <param name="g">Graphics object to draw upon</param>
		public override void Draw(Graphics g)
		{
			try
			{
				ColorLine = m_ROI.ROIColor;
				// The pen width comes from this object's LineWidth rather than from the ROI's
				// PenWidth.
				PenLine = new Pen(ColorLine, (Single)LineWidth);

				PenBorder = new Pen(ColorBorder, 1);
				PenBorder.DashStyle = LineStyleBorder;

				// The crosshair arms reach 5 pixels on each side of the point, giving a 10-pixel
				// cross.
				Single PointRadius = 5F;

				if (CalcPoints())
				{
					if (m_DataPoints.Length > 0)
					{
						PointF Pt = m_DataPoints[0];
						// A hidden ROI draws no cross, but base.Draw and the label below still
						// run.
						if (m_ROI.Visible)
						{
							g.DrawLine (this.PenLine, Pt.X-PointRadius, Pt.Y, Pt.X+PointRadius, Pt.Y);
							g.DrawLine (this.PenLine, Pt.X, Pt.Y-PointRadius, Pt.X, Pt.Y+PointRadius);
						}
					}		
				}
				
				base.Draw(g);

				DrawLabel(g);
			}
			catch(Exception Ex)
			{
				// An exception is logged and not rethrown, so one failing object does not stop the
				// caller's paint.
				DebugTracer m_Logger = new DebugTracer ();
				m_Logger.Write (Ex);
				m_Logger.Trace();
			}
        }


	}
}
