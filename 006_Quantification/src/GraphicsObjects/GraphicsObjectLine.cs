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
	// GraphicsObjectLine class
	public class GraphicsObjectLine:GraphicsObjectSingle
	{
		protected Pen PenLine;
		protected Pen PenBorder;

		/// <summary>
		/// GraphicsObjectLine constructor
		/// </summary>
		/// <param name="roi">Underlying ROI</param>
		public GraphicsObjectLine(SingleROI roi) : base(roi)
		{
			LineStyle = DashStyle.Solid;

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

			// The last vertex pairs with vertex 0. For a two-point line, the same segment is
			// therefore tested twice.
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
				PointF[] Points = new PointF[4];

				//only used in this method
				PointF[] Center = new PointF[1] { new PointF(0,0)};

				m_RotationPoints = new PointF [1];

				ROITransformation ResTrans;
				System.Drawing.Drawing2D.Matrix Mat;

				ResTrans = m_ROI.ResultantTransformation;
				Mat = ResTrans.CreateMatrix ();
				// The vertices are cloned because TransformPoints changes the array in place.
				Points = (PointF[])((SingleROI)m_ROI).Vertices.Clone();
				m_DataPoints = new PointF[Points.GetLength(0)];

				//Getting the vertices of the bounding box
				PointF[] matPo = (PointF[])((SingleROI)m_ROI).InitialBounds.BoundsRectPointArray.Clone();
				Mat.TransformPoints(matPo);
				//Apply the transformation matrix to the vertices of the original shape
				Mat.TransformPoints (Points);
				Mat.TransformPoints (Center);

				//bounds around the ROI
				m_BorderPoints = new PointF[m_DataPoints.GetLength(0) * 2];

				// This check comes after m_DataPoints has been reallocated, so on a false return
				// it holds default points.
				if (m_Transformation == null)
				{
					return false;
				}

				for (Int32 Pos = 0; Pos < Points.GetLength(0); Pos++)
				{
					m_DataPoints[Pos] = m_Transformation.TransWorldToScreen(Points[Pos]);
				}

				for (Int32 i = 0; i < m_BorderPoints.GetLength(0); i++)
				{
					// The first half holds the end points themselves.
					if (i < Points.GetLength(0))
						m_BorderPoints[i] = m_Transformation.TransWorldToScreen(Points[i]);
					else
					{
						Int32 PointLine = i - Points.GetLength(0);
						// The direction comes from the first two vertices only, so the line needs
						// at least two distinct points. If they coincide, Len is zero.
						PointF P1P2 = PointF.Subtract(Points[1], new SizeF(Points[0]));
						Single Len = (Single)(Math.Sqrt (P1P2.X*P1P2.X + P1P2.Y*P1P2.Y));

						// The offset is applied in world space, before the screen transform, using
						// the unit normal (dy, -dx)/Len scaled by LineWidth. For (0,0)-(10,0) with
						// width 2, the end points are offset to (0,-2) and (10,-2).
						m_BorderPoints[i] = Points[PointLine];
						m_BorderPoints[i].X += ((P1P2.Y/Len) * (Single)m_ROI.LineWidth);
						m_BorderPoints[i].Y -= ((P1P2.X/Len) * (Single)m_ROI.LineWidth);
					
						m_BorderPoints[i] = m_Transformation.TransWorldToScreen(m_BorderPoints[i]);
				
					}
				}

				m_CenterPoint = m_Transformation.TransWorldToScreen(Center[0]);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Draws the border showing the width of the line
		/// </summary>
		/// <param name="g">Graphics object to draw upon</param>
		protected void DrawWidth(Graphics g)
		{
			// This assumes a two-point line. Each end is joined to its offset point, and the two
			// offset points are joined to each other, which shows the measured width.
			g.DrawLine(PenBorder, m_BorderPoints[0], m_BorderPoints[2]);
			g.DrawLine(PenBorder, m_BorderPoints[1], m_BorderPoints[3]);
			g.DrawLine(PenBorder, m_BorderPoints[2], m_BorderPoints[3]);
		}
		
		/// <summary>
		/// Overriden draw routine for lines
		/// </summary>
		/// <param name="g">Graphics object to draw upon</param>
		public override void Draw(Graphics g)
		{
			try
			{
				ColorLine = m_ROI.ROIColor;
				// Unlike polygons, the line pen uses the ROI's PenWidth rather than LineWidth.
				PenLine = new Pen(ColorLine, m_ROI.PenWidth);

				PenBorder = new Pen(ColorBorder, 1);
				PenBorder.DashStyle = LineStyleBorder;

				if (CalcPoints())
				{
					// The width border is drawn first so that the line itself is painted over it.
					DrawWidth(g);
			
					g.DrawLines(PenLine, m_DataPoints);	
				}
				
				base.Draw(g);

				DrawLabel(g);
			}
			catch(Exception Ex)
			{
				// The exception is logged and not rethrown.
				DebugTracer Logger = new DebugTracer();
				Logger.Write(Ex);
				Logger.Trace();
			}
		}


	}
}
