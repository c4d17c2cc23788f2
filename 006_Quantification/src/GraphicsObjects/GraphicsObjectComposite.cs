/*
 * Draws a group of child drawables as one selectable shape. Draw paints every child with the
 * group's colour, then CalcPoints builds a screen-space box from the composite ROI's initial
 * bounds and resultant transformation. DrawBounds outlines that box with handles when the group is
 * selected and not itself grouped. Setting Transformation passes the same screen transformation to
 * every child and marks each as grouped under this parent. HitTest checks the box edges and then
 * the children, and returns the group in both cases.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using CommonDataStructures.ROIs;

namespace Quantification.GraphicsObjects
{
	public class GraphicsObjectComposite : GraphicsObjectBase
	{
		/// <summary>
		/// Child drawables from the caller. The reference is stored, not copied, so later changes
		/// to that list show up in drawing and hit testing.
		/// </summary>
		private ArrayList m_GraphicsList = null;
		protected Pen PenBorder;
		public Color ColorLine;
		public Color ColorMarker;
		public DashStyle LineStyle;
		public int LineWidth = 1;

		public GraphicsObjectComposite(ROI roi, ArrayList Children):base(roi)
		{
			m_GraphicsList = Children;
			LineStyle = DashStyle.Dot;
			ColorMarker = Color.White;
			ColorLine = Color.White;
			Selected = true;
		}

		public override CommonDataStructures.ScaleTransform Transformation
		{
			get{return m_Transformation;}
			// Each child gets the same transformation instance, this group as Parent and the
			// Grouped flag, so children convert world to screen coordinates the same way as the
			// group's box.
			set{
				m_Transformation = value;
				foreach (GraphicsObjectBase graphicsItem in m_GraphicsList)
				{
					graphicsItem.Parent = this;
					graphicsItem.Transformation = m_Transformation;
					graphicsItem.Grouped = true;
				}
			}
		}
		public override void Draw(Graphics g)
		{
			PenBorder = new Pen(ColorLine, (float)LineWidth);
			PenBorder.DashStyle = LineStyle;
			
			if (m_GraphicsList.Count > 0)
			{
				for(int i=0; i<m_GraphicsList.Count; i++)
				{
					GraphicsObjectBase go = (GraphicsObjectBase)m_GraphicsList[i];
					// Children are drawn before the box so the outline and handles land on top.
					// The group's ROI colour is written into each child's ROI, not just used for
					// this draw.
					go.Grouped = true;
					go.ROI.ROIColor = m_ROI.ROIColor;
					go.Draw(g);
				}
			}


			CalcPoints();
			DrawBounds(g);
			DrawLabel(g);
		}
		protected  override bool CalcPoints()
		{
			// Corners are built in the order (minX,minY), (maxX,minY), (maxX,maxY), (minX,maxY),
			// passed through the ROI's matrix, then mapped to screen space. Returns false without
			// a ROI or without a screen transformation.
			if (m_ROI != null)
			{
				PointF[] boundsRect = new PointF[4];
				PointF[] centerPoint = new PointF[1];
				centerPoint[0] = new PointF(0, 0);
				m_RotationPoints = new PointF[1];

				TaldeVel.ROITransformation transl;
				float rotation = 0;
				CompositeROI r = (CompositeROI)m_ROI;

				TaldeVel.ROIBounds roiBounds = r.InitialBounds;
				
				boundsRect[0] = new PointF(roiBounds.XBounds.Min, roiBounds.YBounds.Min);
				boundsRect[1] = new PointF(roiBounds.XBounds.Max, roiBounds.YBounds.Min);
				boundsRect[2] = new PointF(roiBounds.XBounds.Max, roiBounds.YBounds.Max);
				boundsRect[3] = new PointF(roiBounds.XBounds.Min, roiBounds.YBounds.Max);


				transl = r.ResultantTransformation;
				rotation = transl.Rotation;

				Matrix matrix = r.ResultantTransformation.CreateMatrix();

				// TransformPoints rewrites both arrays in place. The centre starts at the origin,
				// so it ends up where the matrix sends (0,0).
				matrix.TransformPoints(boundsRect);
				matrix.TransformPoints(centerPoint);
				
				m_DataPoints =  new PointF[(boundsRect.GetLength(0))];
				m_BorderPoints =  new PointF[(boundsRect.GetLength(0)*2)];

				if (m_Transformation == null) return false;
	
				for(int i = 0; i < m_BorderPoints.GetLength(0);i++)
				{
					if( i < boundsRect.GetLength(0) )
					{
						PointF p = boundsRect[i];
				
						if (m_Transformation != null)
						{
							m_DataPoints[i].X = (float)m_Transformation.TransWorldToScreen_X((double)p.X );
							m_DataPoints[i].Y= (float)m_Transformation.TransWorldToScreen_Y((double)p.Y);					
							m_BorderPoints[i] = m_DataPoints[i];
						}
					}
					else
					{
						// Worked through: i=4 gives shift 0, the midpoint of corners 0 and 1; i=5
						// gives 1, corners 1 and 2; i=6 gives 2, corners 2 and 3. At i=7 shift is
						// capped at 2, and the last-slot assignment below, rerun on every pass,
						// finally leaves index 7 as the midpoint of corners 3 and 0.
						int shift = Math.Min(i-boundsRect.GetLength(0), boundsRect.GetLength(0)-2);
						m_BorderPoints[i] = new PointF((m_DataPoints[shift].X + m_DataPoints[shift+1].X)/2, 
							(m_DataPoints[shift].Y + m_DataPoints[shift+1].Y)/2);
						m_BorderPoints[m_BorderPoints.GetLength(0)-1] = new PointF((m_DataPoints[0].X + m_DataPoints[shift+1].X)/2, 
							(m_DataPoints[0].Y + m_DataPoints[shift+1].Y)/2);

					}
				}

				m_CenterPoint.X = (float)m_Transformation.TransWorldToScreen_X((double)centerPoint[0].X);
				m_CenterPoint.Y = (float)m_Transformation.TransWorldToScreen_Y((double)centerPoint[0].Y);				

				int rotationOffset = 16;

				// Adding 360 degrees leaves cosine and sine unchanged. A rotation of 90 becomes
				// 450 degrees, or 2.5π, so the rotation handle lands 16 pixels along +Y from
				// border point 5, the midpoint of corners 1 and 2.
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
			// A composite nested inside another group draws no box or handles here.
			if(Selected && !Grouped)
			{
				g.DrawPolygon(PenBorder, m_DataPoints);
				// Each path is cleared first because AddEllipse appends a figure. Without Reset,
				// every redraw would stack another ellipse into each handle path.
				m_PathTopLeftRect.Reset();
				m_PathTopRightRect.Reset();
				m_PathBottomRightRect.Reset();
				m_PathBottomLeftRect.Reset();
				m_PathMiddleRightRect.Reset();
				m_PathMiddleLeftRect.Reset();
				m_PathMiddleTopRect.Reset();
				m_PathMiddleBottomRect.Reset();
				m_PathRotationCircle.Reset();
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
		}		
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
			// A hit on any child returns the group rather than the child, so pointing at a member
			// selects the whole group.
			for (int i=0; i< m_GraphicsList.Count; i++)
			{
				GraphicsObjectBase tempGO = (GraphicsObjectBase)m_GraphicsList[i];
				GraphicsObjectBase gO = tempGO.HitTest(MousePos);
				if (gO != null)
				{
					return this;
				}
			}
			return null;
		}
	}
}
