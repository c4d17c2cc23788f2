/*
 * Draws a region of interest as a polyline and finds out whether the mouse is on it. Each Draw
 * call rebuilds the pens, then CalcPoints maps the ROI's vertices and initial bounds through the
 * ROI's own transformation matrix and then to screen coordinates, storing the results in the
 * inherited point arrays. DrawBounds draws from those arrays, and HitTest reads them, so HitTest
 * reflects the positions from the most recent Draw. A selected, ungrouped object also gets a
 * bounding box, eight border handles and a rotation handle.
 */
using System;
using System.Drawing;
using CommonDataStructures.ROIs;
using VelmeTro.General;
using SoftwarePatterns;

namespace Quantification.GraphicsObjects
{
	public class GraphicsObjectPolyline : GraphicsObjectSingle
	{
		#region Member Variables

		/// <summary>
		/// Both pens are recreated on every Draw call from the current ROI color, line width and
		/// border style.
		/// </summary>
		protected Pen PenLine = null;
		protected Pen PenBorder = null;

		#endregion

		public GraphicsObjectPolyline(SingleROI roi):base(roi)
		{
			LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			// Holds the four screen-space corners of the transformed bounding box, which
			// CalcPoints fills and DrawBounds and HitTest read.
			m_BoundsRect = new PointF[4];	
		}

		#region Public Methods

		/// <summary>
		/// Returns this object when the three-argument HitTest succeeds on any edge. If the object
		/// is selected, the bounding box edges are tested as well; otherwise the result is null.
		/// </summary>
		public override GraphicsObjectBase HitTest(PointF MousePos)
		{
			PointF p1 = new PointF(0, 0);
			PointF p2 = new PointF(0, 0);

			if (m_DataPoints == null)
			{
				return null;
			}
			
			//check polyline
			for(int i = 0; i < m_DataPoints.GetLength(0); i++)
			{
				// The last vertex is paired with vertex 0, so the closing edge from the end back
				// to the start is also hit-tested.
				if (i < m_DataPoints.GetLength(0) - 1)
				{
					p1 = m_DataPoints[i];
					p2 = m_DataPoints[i+1];
				}
				else
				{
					p1 = m_DataPoints[i];
					p2 = m_DataPoints[0];
				}
				if (HitTest(MousePos, p1, p2))
				{
					return this;
				}
			}

			// Box edges only count when selected, because the box is only drawn in that state.
			if (Selected)
			{
				//check boundary box
				for(int i = 0; i < m_BoundsRect.GetLength(0); i++)
				{
					if (i < m_BoundsRect.GetLength(0) - 1)
					{
						p1 = m_BoundsRect[i];
						p2 = m_BoundsRect[i+1];
					}
					else
					{
						p1 = m_BoundsRect[i];
						p2 = m_BoundsRect[0];
					}
					if (HitTest(MousePos, p1, p2) )
					{
						return this;
					}				
				}
			}
			return null;

		}
		#endregion

		#region Support Methods

		
		/// <summary>
		/// Calculates the screen positions of the polyline vertices, the bounding box,
		/// the border markers, the center point and the rotation marker.
		/// </summary>
		/// <returns>Success boolean</returns>
		protected override bool CalcPoints()
		{
			// Without an ROI nothing is computed and the caller skips DrawBounds.
			if ( m_ROI != null )
			{
				PointF[] vertices = new PointF[4];
				PointF[] axisCenterPoint = new PointF[1];
				// The local origin, once passed through the ROI matrix, becomes the screen center
				// point.
				axisCenterPoint[ 0 ] = new PointF(0,0);
				m_RotationPoints = new PointF[ 1 ];

				float angle = 0;
				TaldeVel.ROITransformation ralvonoTfm = m_ROI.ResultantTransformation;
				angle = ralvonoTfm.Rotation;
				System.Drawing.Drawing2D.Matrix transform = ralvonoTfm.CreateMatrix();
			
				// Vertices and bounds are cloned so that TransformPoints, which works in place,
				// leaves the ROI's own arrays unchanged.
				vertices = (PointF[])((SingleROI)m_ROI).Vertices.Clone();
				m_DataPoints = new PointF[vertices.GetLength( 0 )];

				PointF[] bounds = (PointF[])m_ROI.InitialBounds.BoundsRectPointArray.Clone();

				transform.TransformPoints(bounds);
				transform.TransformPoints(vertices);
				transform.TransformPoints(axisCenterPoint);
				
				m_BorderPoints = new PointF[bounds.GetLength( 0 ) * 2 ];

				// Returns false if no world-to-screen transformation is set, even though
				// m_DataPoints was already reallocated above.
				if (m_Transformation == null )
				{
					return false; 
				}
				int i = 0;
				// Transform positions of edges to screen.
				for ( i = 0; i < vertices.GetLength( 0 ); i++ )
				{				
					m_DataPoints[i] = m_Transformation.TransWorldToScreen( vertices[i] );
				}	
			
				int k;
				// Transform positions of edges and intermediate markers to screen.
				for ( i = 0; i < m_BorderPoints.GetLength( 0 ); i++ )
				{
					// With four bounds corners, indices 0 to 3 are the corners and 4 to 7 are edge
					// midpoints. For example, i=4 gives k=0 (middle of corners 0 and 1), i=5 gives
					// k=1, and i=6 gives k=2. For i=7, k is capped at 2.
					if ( i < bounds.GetLength( 0 ) )
					{
						m_BoundsRect[i] = m_BorderPoints[i] = m_Transformation.TransWorldToScreen( bounds[i] );
					}
					else
					{
						k = System.Math.Min((i - bounds.GetLength(0)), bounds.GetLength( 0 ) - 2);
						m_BorderPoints[i] = new PointF( (m_BorderPoints[k].X + m_BorderPoints[k + 1].X ) / 2,
													    (m_BorderPoints[k].Y + m_BorderPoints[k + 1].Y ) / 2 );
						// Index 7 is rewritten on every pass, and its final value is the midpoint
						// of corners 0 and 3, which closes the box.
						m_BorderPoints[m_BorderPoints.GetLength( 0 ) - 1] = new PointF(
							(m_BorderPoints[0].X + m_BorderPoints[k + 1].X ) / 2, 
							(m_BorderPoints[0].Y + m_BorderPoints[k + 1].Y ) / 2 );
					}
				}
				m_CenterPoint = m_Transformation.TransWorldToScreen( axisCenterPoint[0] );
				float Offset = 16;
				
				// The 360 degrees added keeps the angle non-negative and does not change its sine
				// or cosine.
				angle = angle % 360 + 360;
				angle = (float)(angle / 180.0 * Math.PI);

				// The rotation handle sits 16 pixels from the right-edge midpoint (index 5) in the
				// direction of the ROI rotation. At 0 degrees it is 16 pixels to the right, and at
				// 90 degrees it is 16 pixels down, since screen Y grows downward.
				m_RotationPoints[0].X = (float)(m_BorderPoints[5].X + Offset * (float)Math.Cos(angle));
				m_RotationPoints[0].Y = (float)(m_BorderPoints[5].Y + Offset * (float)Math.Sin(angle));

				return true;
			}
			else
			{
				return false;
			}
		}

		protected override void DrawBounds(Graphics g)
		{
			LMSColor cols = new LMSColor(true);
			// DrawLines draws an open polyline, so no closing segment is drawn here.
			g.DrawLines(PenLine, m_DataPoints );

			// All handle paths are cleared on every draw, so they stay empty unless this pass adds
			// figures to them.
			m_PathTopLeftRect.Reset();
			m_PathTopRightRect.Reset();
			m_PathBottomRightRect.Reset();
			m_PathBottomLeftRect.Reset();
			m_PathMiddleRightRect.Reset();
			m_PathMiddleLeftRect.Reset();
			m_PathMiddleTopRect.Reset();
			m_PathMiddleBottomRect.Reset();
			m_PathRotationCircle.Reset();

			if (Selected && ! Grouped )
			{
				g.DrawPolygon(PenBorder, m_BoundsRect);
				if (m_BorderPoints.GetLength(0)==8)
				{
					// Each handle is an 8 by 8 circle centred on its border point. The rotation
					// circle is 10 by 10.
					m_PathTopLeftRect.AddEllipse((int)m_BorderPoints[0].X-4, (int)m_BorderPoints[0].Y-4, 8,8);
					m_PathTopRightRect.AddEllipse((int)m_BorderPoints[1].X-4, (int)m_BorderPoints[1].Y-4, 8,8);
					m_PathBottomRightRect.AddEllipse((int)m_BorderPoints[2].X-4, (int)m_BorderPoints[2].Y-4, 8,8);
					m_PathBottomLeftRect.AddEllipse((int)m_BorderPoints[3].X-4, (int)m_BorderPoints[3].Y-4, 8,8);
					m_PathMiddleTopRect.AddEllipse((int)m_BorderPoints[4].X-4, (int)m_BorderPoints[4].Y-4, 8,8);
					m_PathMiddleRightRect.AddEllipse((int)m_BorderPoints[5].X-4, (int)m_BorderPoints[5].Y-4, 8,8);
					m_PathMiddleBottomRect.AddEllipse((int)m_BorderPoints[6].X-4, (int)m_BorderPoints[6].Y-4, 8,8);
					m_PathMiddleLeftRect.AddEllipse((int)m_BorderPoints[7].X-4, (int)m_BorderPoints[7].Y-4, 8,8);
					m_PathRotationCircle.AddEllipse((int)m_RotationPoints[0].X-5, (int)m_RotationPoints[0].Y-5, 10,10);
					if (EnableRotatation)
					{
						g.DrawLine(new Pen(Color.YellowGreen), m_BorderPoints[5], m_RotationPoints[0]);
						g.FillPath(new SolidBrush(Color.YellowGreen), m_PathRotationCircle);
						g.DrawPath(new Pen(cols.GetBlack()), m_PathRotationCircle);
					}

					if (EnableScaling)
					{
						g.FillPath(new SolidBrush(ColorMarker), m_PathTopLeftRect);
						g.DrawPath(new Pen(cols.GetBlack()), m_PathTopLeftRect);
						g.FillPath(new SolidBrush(ColorMarker), m_PathTopRightRect);
						g.DrawPath(new Pen(cols.GetBlack()), m_PathTopRightRect);
						g.FillPath(new SolidBrush(ColorMarker), m_PathBottomRightRect);
						g.DrawPath(new Pen(cols.GetBlack()), m_PathBottomRightRect);
						g.FillPath(new SolidBrush(ColorMarker), m_PathBottomLeftRect);
						g.DrawPath(new Pen(cols.GetBlack()), m_PathBottomLeftRect);
						g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleRightRect);
						g.DrawPath(new Pen(cols.GetBlack()), m_PathMiddleRightRect);
						g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleLeftRect);
						g.DrawPath(new Pen(cols.GetBlack()), m_PathMiddleLeftRect);
						g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleTopRect);
						g.DrawPath(new Pen(cols.GetBlack()), m_PathMiddleTopRect);
						g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleBottomRect);
						g.DrawPath(new Pen(cols.GetBlack()), m_PathMiddleBottomRect);
					}
				}
			}
		}

		/// <summary>
		/// Overridden function from base class: Performs graphics output.
		/// </summary>
		/// <param name="g">Device to paint on.</param>
		public override void Draw(Graphics g)
		{
			// Any exception is written to the debug tracer instead of escaping the paint call.
			try
			{
				ColorLine = m_ROI.ROIColor;
				PenLine = new Pen(ColorLine, LineWidth );

				PenBorder = new Pen(ColorBorder,1);
				PenBorder.DashStyle = LineStyleBorder;

				if (CalcPoints())
				{
					DrawBounds( g );
				}
				// The label is drawn even when CalcPoints fails.
				DrawLabel(g);
			}
			catch (Exception e)
			{
				DebugTracer trace = new DebugTracer();
				trace.Write( e );
				trace.Trace();
			}
		}


		#endregion

	}
}
