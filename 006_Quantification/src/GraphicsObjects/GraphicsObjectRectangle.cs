/*
 * Draws a single ROI as its transformed vertex outline plus a red bounding box. Draw takes colour,
 * pen width and dash style from the ROI and builds PenLine, which DrawBounds then uses, so Draw
 * must run first. CalcPoints maps the vertices, the initial bounds corners and the origin through
 * the ROI's resultant matrix and then to screen space; DrawBounds runs only when that succeeds.
 * Handles appear only for a selected object that is not grouped, and HitTest reacts to the vertex
 * outline alone.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CommonDataStructures;
using CommonDataStructures.ROIs;

namespace Quantification.GraphicsObjects
{   
	public class GraphicsObjectRectangle : GraphicsObjectSingle
	{
		protected Pen PenLine;
		
		public GraphicsObjectRectangle(SingleROI roi):
			base(roi)
		{
			// Holds four corners; CalcPoints copies the screen bounds corners into it for the red
			// outline.
			m_BoundsRect= new PointF[4];
		}

		/// <summary>
		/// Only outline edges count, including the closing edge from the last vertex back to the
		/// first. A point well inside the shape is not a hit.
		/// </summary>
		public override GraphicsObjectBase HitTest(PointF MousePos)
		{			
			PointF from = new PointF(0, 0);
			PointF to = new PointF(0, 0);
			if (m_DataPoints == null) return null;
			
			for(int i=0; i<m_DataPoints.GetLength(0); i++)
			{
				if(i < m_DataPoints.GetLength(0)-1)
				{
					from = m_DataPoints[i];
					to = m_DataPoints[i+1];
				}
				else
				{
					from = m_DataPoints[i];
					to = m_DataPoints[0];
				}

				if (HitTest(MousePos, from, to))
					return this;
			}
			return null;
		}

		protected override bool CalcPoints()
		{
			if (m_ROI != null)
			{
				PointF[] arrayPoints = new PointF[4];
				PointF[] centerPoint = new PointF[1];
				centerPoint[0] = new PointF(0, 0);
				m_RotationPoints = new PointF[1];

				TaldeVel.ROITransformation transl;
				float rotation = 0;
				transl = m_ROI.ResultantTransformation;
				rotation = transl.Rotation;
				Matrix matrix = transl.CreateMatrix();

				//Calc Data Points
				arrayPoints = (PointF[])((SingleROI)m_ROI).Vertices.Clone();
				// The vertices and bounds are cloned because TransformPoints rewrites its array in
				// place, which would otherwise alter the ROI's stored geometry.
				m_DataPoints = new PointF[arrayPoints.GetLength(0)];

				//Calc Bounds
				PointF[] boundsRect = (PointF[])((SingleROI)m_ROI).InitialBounds.BoundsRectPointArray.Clone();
			
				matrix.TransformPoints(boundsRect);
				matrix.TransformPoints(arrayPoints);
				matrix.TransformPoints(centerPoint);
				
				// With four bounds corners this gives eight slots: 0 to 3 for screen corners and 4
				// to 7 for edge midpoints used as handles.
				m_BorderPoints =  new PointF[(boundsRect.GetLength(0)*2)];

				if (m_Transformation == null) return false;

				for(int i=0; i<arrayPoints.GetLength(0); i++)
					m_DataPoints[i] = m_Transformation.TransWorldToScreen(arrayPoints[i]);

				for(int i = 0; i < m_BorderPoints.GetLength(0);i++)
				{
					if( i < boundsRect.GetLength(0) )
					{
						m_BorderPoints[i] = m_Transformation.TransWorldToScreen(boundsRect[i]);
						m_BoundsRect[i] = m_BorderPoints[i];
					}
					else
					{
						// Indices 4, 5 and 6 get the midpoints of corners 0-1, 1-2 and 2-3. At i=7
						// shift is capped at 2, and the last slot, rewritten on every pass, ends
						// as the midpoint of corners 3 and 0.
						int shift = Math.Min(i-boundsRect.GetLength(0), boundsRect.GetLength(0)-2);
						m_BorderPoints[i] = new PointF((m_BorderPoints[shift].X + m_BorderPoints[shift+1].X)/2, 
							(m_BorderPoints[shift].Y + m_BorderPoints[shift+1].Y)/2);
						m_BorderPoints[m_BorderPoints.GetLength(0)-1] = new PointF((m_BorderPoints[0].X + m_BorderPoints[shift+1].X)/2, 
							(m_BorderPoints[0].Y + m_BorderPoints[shift+1].Y)/2);
					}
				}

				m_CenterPoint = m_Transformation.TransWorldToScreen(centerPoint[0]);
				int rotationOffset = 16;

				// Adding 360 leaves cosine and sine unchanged. A rotation of 0 puts the rotation
				// handle 16 pixels to the right of border point 5.
				rotation = rotation % 360 + 360;
				rotation = (float)(rotation/180 * Math.PI );

				m_RotationPoints[0].X = m_BorderPoints[5].X + rotationOffset * (float)Math.Cos(rotation);
				m_RotationPoints[0].Y = m_BorderPoints[5].Y + rotationOffset * (float)Math.Sin(rotation);
				return true;
			}
			else
			{
				return false;
			}
		}

		protected override void DrawBounds(Graphics g)
		{
			VelmeTro.General.LMSColor colors = new VelmeTro.General.LMSColor(true);
			// Both outlines are drawn whether or not the object is selected, using the PenLine
			// that Draw has already set.
			g.DrawPolygon(new Pen(Color.Red), m_BoundsRect);
			g.DrawPolygon(PenLine, m_DataPoints);
			// Handle paths are cleared on every call, so a deselected or grouped object keeps no
			// stale handle shapes.
			m_PathTopLeftRect.Reset();
			m_PathTopRightRect.Reset();
			m_PathBottomRightRect.Reset();
			m_PathBottomLeftRect.Reset();
			m_PathMiddleRightRect.Reset();
			m_PathMiddleLeftRect.Reset();
			m_PathMiddleTopRect.Reset();
			m_PathMiddleBottomRect.Reset();
			m_PathRotationCircle.Reset();

			if(Selected && !Grouped)
			{
				// Any exception while building or painting the handles is caught and dropped, so
				// the outlines drawn above still show.
				try
				{
					if (m_BorderPoints.GetLength(0) == 8)
					{
						m_PathTopLeftRect.AddEllipse((int)m_BorderPoints[0].X-4, (int)m_BorderPoints[0].Y-4, 8, 8);
						m_PathTopRightRect.AddEllipse((int)m_BorderPoints[1].X-4, (int)m_BorderPoints[1].Y-4, 8, 8);
						m_PathBottomRightRect.AddEllipse((int)m_BorderPoints[2].X-4, (int)m_BorderPoints[2].Y-4, 8, 8);
						m_PathBottomLeftRect.AddEllipse((int)m_BorderPoints[3].X -4, (int)m_BorderPoints[3].Y-4, 8, 8);
						m_PathMiddleTopRect.AddEllipse((int)m_BorderPoints[4].X-4, (int)m_BorderPoints[4].Y-4, 8, 8);
						m_PathMiddleRightRect.AddEllipse((int)m_BorderPoints[5].X-4, (int)m_BorderPoints[5].Y-4, 8, 8);
						m_PathMiddleBottomRect.AddEllipse((int)m_BorderPoints[6].X-4, (int)m_BorderPoints[6].Y-4, 8, 8);
						m_PathMiddleLeftRect.AddEllipse((int)m_BorderPoints[7].X-4, (int)m_BorderPoints[7].Y-4, 8, 8);
						m_PathRotationCircle.AddEllipse((int)m_RotationPoints[0].X-5,(int)m_RotationPoints[0].Y-5,10,10);

						if(EnableRotatation)
						{
							g.DrawLine(new Pen(Color.YellowGreen), m_BorderPoints[5], m_RotationPoints[0]);
							g.FillPath(new SolidBrush(Color.YellowGreen), m_PathRotationCircle);
							g.DrawPath(new Pen(colors.GetBlack()), m_PathRotationCircle);
						}

						if(EnableScaling)
						{
							g.FillPath(new SolidBrush(ColorMarker), m_PathTopLeftRect);
							g.DrawPath(new Pen(colors.GetBlack()), m_PathTopLeftRect);
							g.FillPath(new SolidBrush(ColorMarker), m_PathTopRightRect);
							g.DrawPath(new Pen(colors.GetBlack()), m_PathTopRightRect);
							g.FillPath(new SolidBrush(ColorMarker), m_PathBottomRightRect);
							g.DrawPath(new Pen(colors.GetBlack()), m_PathBottomRightRect);
							g.FillPath(new SolidBrush(ColorMarker), m_PathBottomLeftRect);
							g.DrawPath(new Pen(colors.GetBlack()), m_PathBottomLeftRect);
							g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleRightRect);
							g.DrawPath(new Pen(colors.GetBlack()), m_PathMiddleRightRect);
							g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleLeftRect);
							g.DrawPath(new Pen(colors.GetBlack()), m_PathMiddleLeftRect);
							g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleTopRect);
							g.DrawPath(new Pen(colors.GetBlack()), m_PathMiddleTopRect);
							g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleBottomRect);
							g.DrawPath(new Pen(colors.GetBlack()), m_PathMiddleBottomRect);
						}
					}
				}
				catch
				{
				}
			}
		}

		public override void Draw(Graphics g)
		{
			try
			{
				this.ColorLine = m_ROI.ROIColor;
				PenLine = new Pen(ColorLine, (float)m_ROI.PenWidth);				
				
				// A grouped, inverted ROI is drawn dashed in place of its own dash style.
				if(m_ROI.Inverted && Grouped)
				{
					PenLine.DashStyle = DashStyle.Dash;
				}
				else
				{
					PenLine.DashStyle = m_ROI.PenDashStyle;
				}

				// Bounds and handles are drawn only when CalcPoints succeeds, which needs both a
				// ROI and a screen transformation. The label is drawn either way.
				if(CalcPoints())
					DrawBounds(g);

				DrawLabel(g);
			}
			catch(Exception ex)
			{
				// Errors go to a debug trace and are not rethrown, so Draw returns normally to its
				// caller.
				SoftwarePatterns.DebugTracer Tracer = new SoftwarePatterns.DebugTracer();
				Tracer.Write(ex);
				Tracer.Trace();
			}
		}
	}
}
