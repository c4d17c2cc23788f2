/*
 * Draws a polygon ROI as a closed outline with a box of selection handles, and hit-tests it by its
 * edges. CalcPoints maps the ROI vertices and initial bounding box through the ROI's resultant
 * matrix, then into screen space. It fills m_DataPoints, m_BoundsRect, m_BorderPoints,
 * m_RotationPoints and m_CenterPoint. Draw builds the pens, runs CalcPoints and then DrawBounds,
 * which draws both the outline and, when the object is selected, the handles. HitTest reads the
 * points left by the latest CalcPoints and returns null while m_DataPoints is still null.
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
	// GraphicsObjectPolygon class
	public class GraphicsObjectPolygon: GraphicsObjectSingle
	{
		//Graphics tools
		protected Pen PenLine;
		/// <summary>
		/// Draw recreates both pens on every call; DrawBounds uses PenLine for the outline and
		/// PenBorder for the selection box.
		/// </summary>
		protected Pen PenBorder;

		/// <summary>
		/// GraphicsObjectPolygon constructor
		/// </summary>
		/// <param name="roi">Underlying ROI</param>
		public GraphicsObjectPolygon(SingleROI roi) : base(roi)
		{
			LineStyle = DashStyle.Solid;

			// CalcPoints fills these four slots with the screen corners of the transformed bounds.
			m_BoundsRect = new PointF[4];

			ShowDataPoints = true;
		}

		/// <summary>
		/// Test if the specified mouse position is near the ROI bounds
		/// </summary>
		/// <param name="MousePos">Mouse coordinate in screen coordinates</param>
		/// <returns>Pointer to object if test is true, otherwise null</returns>
		public override GraphicsObjectBase HitTest(PointF MousePos)
		{
			PointF Pt1 = new PointF(0,0);
			PointF Pt2 = new PointF(0,0);

			// points coordinate of ROI
			if (m_DataPoints == null)
			{
				return null;
			}

			// Each edge is tested, including the closing edge from the last vertex back to the
			// first, through the two-point HitTest overload.
			for (Int32 Pos = 0; Pos < m_DataPoints.GetLength(0); Pos++)
			{
				if (Pos < m_DataPoints.GetLength(0) - 1)
				{
					Pt1 = m_DataPoints[Pos]; 
					Pt2 = m_DataPoints[Pos + 1]; 
				}
				else
				{
					Pt1 = m_DataPoints[Pos];
					Pt2 = m_DataPoints[0]; 
				}
				if (HitTest(MousePos, Pt1, Pt2))
				{
					return this;
				}
			}

			// points coordinate of bounds rect
			if (Selected)
			{
				// The bounding box edges count as hits only while the object is selected, which is
				// when that box is drawn.
				for (Int32 Pos = 0; Pos < m_BoundsRect.GetLength(0); Pos++)
				{
					if (Pos < m_BoundsRect.GetLength(0) - 1)
					{
						Pt1 = m_BoundsRect[Pos]; 
						Pt2 = m_BoundsRect[Pos + 1]; 
					}
					else
					{
						Pt1 = m_BoundsRect[Pos]; 
						Pt2 = m_BoundsRect[0]; 
					}
					if (HitTest(MousePos, Pt1, Pt2))
					{
						return this;
					}
				}
			}

			// No hit on any edge returns null; a point inside the polygon but away from every edge
			// is not a hit.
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

				// The rotation point array is replaced on each call, so a false return leaves it
				// at (0,0).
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
				// The box corners are transformed by the ROI's matrix, so a rotated polygon gets a
				// rotated box instead of an axis-aligned one.
				Mat.TransformPoints(matPo);

				//Apply the transformation matrix to the vertices of the original shape
				Mat.TransformPoints (Points);
				// The origin (0,0) is transformed to find where the ROI's local origin lands; that
				// point becomes m_CenterPoint.
				Mat.TransformPoints (Center);

				//bounds around the ROI: the bounding box vertices followed by their midpoints
				m_BorderPoints = new PointF[matPo.GetLength(0) * 2];

				// By this point m_DataPoints and m_BorderPoints are already reallocated, so a
				// false return leaves them zero-filled.
				if (m_Transformation == null)
				{
					return false;
				}

				for (Int32 Pos = 0; Pos < Points.GetLength(0); Pos++)
				{
					m_DataPoints[Pos] = m_Transformation.TransWorldToScreen(Points[Pos]);
				}

				//here the bounds are calculated
				Int32 PosYto0;
				// Slots below the corner count hold screen corners and also fill m_BoundsRect; the
				// remaining slots hold edge midpoints.
				for (Int32 Pos = 0; Pos < m_BorderPoints.GetLength(0); Pos++)
				{
					if (Pos < matPo.GetLength(0))
					{
						m_BoundsRect[Pos] = m_BorderPoints[Pos] = m_Transformation.TransWorldToScreen(matPo[Pos]);
					}
					else
					{
						// With four corners, Pos 4..7 give PosYto0 = 0, 1, 2, 2; the Min stops
						// PosYto0+1 from going past corner 3.
						PosYto0=Math.Min(Pos-matPo.GetLength(0),matPo.GetLength(0)-2);

						m_BorderPoints[Pos] = new PointF ((m_BorderPoints[PosYto0].X + m_BorderPoints[PosYto0+1].X)/2,
							(m_BorderPoints[PosYto0].Y + m_BorderPoints[PosYto0+1].Y)/2);
						// Every pass overwrites the last slot, and the last pass leaves mid(0,3).
						// The result is [4]=mid(0,1), [5]=mid(1,2), [6]=mid(2,3), [7]=mid(3,0).
						m_BorderPoints[m_BorderPoints.GetLength(0)-1] = new PointF ((m_BorderPoints[0].X + m_BorderPoints[PosYto0+1].X)/2,
							(m_BorderPoints[0].Y + m_BorderPoints[PosYto0+1].Y)/2);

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
				// The rotation is turned into radians after a shift by a full turn: -90 becomes
				// 270, which has the same sine and cosine.
				Angle = (Single)((Angle / 180) * Math.PI);

				// The rotation handle sits 16 pixels from the right-edge midpoint, in the
				// direction of the ROI's rotation.
				m_RotationPoints[0].X = m_BorderPoints[5].X + RotationOffset * (Single)Math.Cos (Angle);
				m_RotationPoints[0].Y = m_BorderPoints[5].Y + RotationOffset * (Single)Math.Sin (Angle);

				return true;
			}
			return false;
		}

		/// <summary>
		/// Overriden draw routine for polygons
		/// </summary>
		/// <param name="g">Graphics object to draw upon</param>
		protected override void DrawBounds(Graphics g)
		{
			LMSColor tmpLMScolor = new LMSColor (true);
			// The polygon outline is drawn here, not in Draw, so it appears whenever CalcPoints
			// succeeds, even when the object is unselected. DrawPolygon closes the shape back to
			// the first vertex.
			g.DrawPolygon (this.PenLine, m_DataPoints);

			// The handle paths are cleared on every call, so no handle shapes from an earlier
			// selected paint remain.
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

				// The handles are built only for a four-corner bounds box, matching the fixed
				// indices 0..7.
				if (m_BorderPoints.GetLength(0) == 8)
				{
					// Each handle is an 8×8 circle centred on its border point; the rotation
					// handle is a 10×10 circle.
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
						// The connector joins the right-edge midpoint to the rotation handle
						// anchored there by CalcPoints.
						g.DrawLine (new System.Drawing.Pen (System.Drawing.Color.YellowGreen), m_BorderPoints[5], m_RotationPoints[0]);
						g.FillPath(new SolidBrush(System.Drawing.Color.YellowGreen), m_PathRotationCircle);
						g.DrawPath(new Pen(tmpLMScolor.GetBlack()), m_PathRotationCircle);
					}

					if (EnableScaling)
					{
						// Each of the eight scaling handles is filled with ColorMarker, then
						// outlined in black.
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
		/// Overriden draw routine for polygons
		/// </summary>
		/// <param name="g">Graphics object to draw upon</param>
		public override void Draw(Graphics g)
		{
			try
			{
				ColorLine = m_ROI.ROIColor;
				PenLine = new Pen(ColorLine, (Single)LineWidth);
				// A dashed outline appears only when the ROI is inverted and this object is
				// grouped; every other case is solid.
				if (m_ROI.Inverted && Grouped)
				{
					PenLine.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				}
				else
				{
					PenLine.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
				}
				PenBorder = new Pen(ColorBorder, 1);
				PenBorder.DashStyle = LineStyleBorder;

				// DrawBounds runs only after a successful CalcPoints, because it reads the fresh
				// screen points and the arrays it indexes.
				if (CalcPoints())
				{
					DrawBounds(g);
				}
				
				base.Draw(g);

				DrawLabel(g);
			}
			catch(Exception Ex)
			{
				// An exception is logged and not rethrown, so the caller keeps painting other
				// objects.
				DebugTracer tempLogger = new DebugTracer ();
				tempLogger.Write (Ex);
				tempLogger.Trace();
			}
		}


	}
}
