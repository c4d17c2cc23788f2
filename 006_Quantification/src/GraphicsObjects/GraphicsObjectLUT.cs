/*
 * Draws a rectangular ROI as a lookup-table colour bar. The LUT bitmap is stretched into the ROI's
 * screen bounds, and the range ends are printed as quantities above and below the bar. When the
 * ROI is selected, handles are drawn at its corners and edge midpoints. Draw first calls
 * CalcPoints, which rotates the ROI vertices, initial bounds and center by the ROI's resultant
 * transformation and maps them to screen. DrawBounds and HitTest then read those point arrays, so
 * they reflect the last CalcPoints. The bar and labels need RoiLut; the handles need a screen
 * transformation.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SoftwarePatterns;
using ChartControl;
using Quantification;
using TaldeVel;
using CommonDataStructures.ROIs;
using CommonDataStructures.SISystem;
using CommonDataStructures.LUTs;

namespace Quantification.GraphicsObjects
{
	public class GraphicsObjectLUT : GraphicsObjectSingle
	{
		#region members

		protected Pen				PenLine;
		/// <summary>
		/// ImageLUT names the table to paint; ScaleMax, RangeBegin and RangeEnd give the label
		/// values. When it is null, no bar or labels are drawn.
		/// </summary>
		public LUTSetting RoiLut = null;

		#endregion
		public GraphicsObjectLUT(CommonDataStructures.ROIs.SingleROI roi): base (roi)
		{
			this.LineStyle = DashStyle.Solid;
			// Four screen corners of the rotated bounds, filled by CalcPoints and used as the bar
			// rectangle.
			m_BoundsRect = new PointF[4];
		}
		/// <summary>
		/// Tests every edge of the closed polygon, with the last edge joining the final vertex back
		/// to the first, then falls back to a box test.
		/// </summary>
		public override GraphicsObjectBase HitTest(PointF MousePos)
		{
			PointF p1 = new PointF(0, 0);
			PointF p2 = new PointF(0, 0);
			if (this.m_DataPoints == null)
				return null;
			for(int i=0; i<this.m_DataPoints.GetLength(0); i++)
			{
				if (i < this.m_DataPoints.GetLength(0)-1)
				{
					p1 = this.m_DataPoints[i];
					p2 = this.m_DataPoints[i+1];
				}
				else
				{
					p1 = this.m_DataPoints[i];
					p2 = this.m_DataPoints[0];
				}
				if (this.HitTest(MousePos, p1, p2))
					return this;
			}
			// The box runs from vertex 0 to vertex 1's X and vertex 3's Y, so four vertices are
			// read.
			if((MousePos.X > this.m_DataPoints[0].X && MousePos.X < this.m_DataPoints[1].X && MousePos.Y > this.m_DataPoints[0].Y && MousePos.Y < this.m_DataPoints[3].Y))
			{
				return this;
			}
			return null;
		}
		/// <summary>
		/// Returns false with no ROI or no screen transformation; in that case Draw skips
		/// DrawBounds.
		/// </summary>
		protected override bool CalcPoints()
		{
			if (m_ROI != null)
			{
				PointF[]	tmpRoiPixel	= new PointF[4];
				PointF[]	tmpCenter	= new PointF[1];
				tmpCenter[0] = new PointF(0, 0);
				m_RotationPoints = new PointF[1];
				ROITransformation TransROI;
				float rotation = 0;
				TransROI = m_ROI.ResultantTransformation;
				rotation = TransROI.Rotation;
				Matrix RotationMatrix = TransROI.CreateMatrix();
				tmpRoiPixel = (PointF[])((SingleROI)m_ROI).Vertices.Clone();
				m_DataPoints = new PointF[tmpRoiPixel.GetLength(0)];
				// Cloned so that TransformPoints rotates copies rather than the ROI's own arrays.
				PointF[] tmpRotatedBoundsPixel = (PointF[])(((SingleROI)m_ROI).InitialBounds.BoundsRectPointArray).Clone();
				RotationMatrix.TransformPoints(tmpRotatedBoundsPixel);
				RotationMatrix.TransformPoints(tmpRoiPixel);
				RotationMatrix.TransformPoints(tmpCenter);
				// Twice the corner count: the first half holds corners and the second half holds
				// edge midpoints.
				m_BorderPoints = new PointF[tmpRotatedBoundsPixel.GetLength(0)*2];
				if(m_Transformation == null)
				{
					return false;
				}
				else
				{
					for(int i=0; i < tmpRoiPixel.GetLength(0); i++)
					{
						m_DataPoints[i] = this.m_Transformation.TransWorldToScreen(tmpRoiPixel[i]);
					}
					for(int i=0; i < m_BorderPoints.GetLength(0); i++)
					{
						if(i < tmpRotatedBoundsPixel.GetLength(0))
							m_BoundsRect[i] = m_BorderPoints[i] = m_Transformation.TransWorldToScreen(tmpRotatedBoundsPixel[i]);
						else
						{
							// With four corners, i=4..6 take j=0..2, giving the midpoints of 0-1,
							// 1-2 and 2-3. At i=7, j is clamped to 2 and writes 2-3 again, but the
							// next line then sets the last slot to the midpoint of corners 0 and
							// 3.
							int j = Math.Min(i-tmpRotatedBoundsPixel.GetLength(0), tmpRotatedBoundsPixel.GetLength(0)-2);
							m_BorderPoints[i] = new PointF((m_BorderPoints[j].X+m_BorderPoints[j+1].X)/2,(m_BorderPoints[j].Y+m_BorderPoints[j+1].Y)/2);
							m_BorderPoints[m_BorderPoints.GetLength(0)-1] = new PointF((m_BorderPoints[0].X+m_BorderPoints[j+1].X)/2,(m_BorderPoints[0].Y+m_BorderPoints[j+1].Y)/2);
						}
					}
					m_CenterPoint = this.m_Transformation.TransWorldToScreen(tmpCenter[0]);
					// The rotation handle sits 16 pixels from border point 5, the midpoint of
					// corners 1 and 2.
					float radius = 16;
					// Adding 360 leaves cos and sin unchanged; for example, -30 becomes 330 before
					// conversion to radians.
					rotation = rotation % 360 + 360;
					rotation = (float)(rotation/180 * System.Math.PI);
					m_RotationPoints[0].X = m_BorderPoints[5].X + radius*(float)Math.Cos(rotation);
					m_RotationPoints[0].Y = m_BorderPoints[5].Y + radius*(float)Math.Sin(rotation);
					return true;
				}
			}
			return false;
		}

		protected override void DrawBounds(Graphics g)
		{
			VelmeTro.General.LMSColor		ColorFactory = new VelmeTro.General.LMSColor(true);
			if(RoiLut != null)
			{
				// The rectangle spans corner 0 to corner 2, with width and height truncated to
				// whole pixels.
				Rectangle Rect =  new Rectangle((int)m_BoundsRect[0].X, (int)m_BoundsRect[0].Y, (int)(m_BoundsRect[2].X - m_BoundsRect[0].X) , (int)(m_BoundsRect[2].Y -m_BoundsRect[0].Y));
				LUT lut;
				lut = LUTRepository.Instance.GetLUT(RoiLut.ImageLUT);
				Size	bitmapSize = new Size(2,255);
				// A 1×254 source strip of the 2×255 LUT bitmap is stretched into Rect, so the
				// colours run along the bar's height.
				g.DrawImage(lut.GetBitmap(bitmapSize,true), Rect, new Rectangle(0,0,1,254),GraphicsUnit.Pixel);
				g.DrawRectangle(new Pen(m_ROI.ROIColor,1),Rect);
			}

			// Paths are cleared every call, so handles disappear once the ROI is deselected or
			// grouped.
			m_PathTopLeftRect.Reset();
			m_PathTopRightRect.Reset();
			m_PathBottomRightRect.Reset();
			m_PathBottomLeftRect.Reset();
			m_PathMiddleRightRect.Reset();
			m_PathMiddleLeftRect.Reset();
			m_PathMiddleTopRect.Reset();
			m_PathMiddleBottomRect.Reset();
			m_PathRotationCircle.Reset();
			if (this.Selected && !Grouped)
				try
				{
					// Eight border points come from four bound corners. The rotation circle path
					// is built but not painted here, and the eight handles are filled only when
					// EnableScaling is set.
					if(m_BorderPoints.GetLength(0)==8)
					{
						m_PathTopLeftRect.AddEllipse((int)m_BorderPoints[0].X-4,(int)m_BorderPoints[0].Y-4,8,8);
						m_PathTopRightRect.AddEllipse((int)m_BorderPoints[1].X-4,(int)m_BorderPoints[1].Y-4,8,8);
						m_PathBottomRightRect.AddEllipse((int)m_BorderPoints[2].X-4,(int)m_BorderPoints[2].Y-4,8,8);
						m_PathBottomLeftRect.AddEllipse((int)m_BorderPoints[3].X-4,(int)m_BorderPoints[3].Y-4,8,8);
						m_PathMiddleTopRect.AddEllipse((int)m_BorderPoints[4].X-4,(int)m_BorderPoints[4].Y-4,8,8);
						m_PathMiddleRightRect.AddEllipse((int)m_BorderPoints[5].X-4,(int)m_BorderPoints[5].Y-4,8,8);
						m_PathMiddleBottomRect.AddEllipse((int)m_BorderPoints[6].X-4,(int)m_BorderPoints[6].Y-4,8,8);
						m_PathMiddleLeftRect.AddEllipse((int)m_BorderPoints[7].X-4,(int)m_BorderPoints[7].Y-4,8,8);
						m_PathRotationCircle.AddEllipse((int)m_RotationPoints[0].X-5,(int)m_RotationPoints[0].Y-5,10,10);
						if(EnableScaling)
						{
							g.FillPath(new SolidBrush(ColorMarker), m_PathTopLeftRect);
							g.DrawPath(new Pen(ColorFactory.GetBlack()), m_PathTopLeftRect);
							g.FillPath(new SolidBrush(ColorMarker), m_PathTopRightRect);
							g.DrawPath(new Pen(ColorFactory.GetBlack()), m_PathTopRightRect);
							g.FillPath(new SolidBrush(ColorMarker), m_PathBottomRightRect);
							g.DrawPath(new Pen(ColorFactory.GetBlack()), m_PathBottomRightRect);
							g.FillPath(new SolidBrush(ColorMarker), m_PathBottomLeftRect);
							g.DrawPath(new Pen(ColorFactory.GetBlack()), m_PathBottomLeftRect);
							g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleRightRect);
							g.DrawPath(new Pen(ColorFactory.GetBlack()), m_PathMiddleRightRect);
							g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleLeftRect);
							g.DrawPath(new Pen(ColorFactory.GetBlack()), m_PathMiddleLeftRect);
							g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleTopRect);
							g.DrawPath(new Pen(ColorFactory.GetBlack()), m_PathMiddleTopRect);
							g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleBottomRect);
							g.DrawPath(new Pen(ColorFactory.GetBlack()), m_PathMiddleBottomRect);
						}
					}
				}
				catch{}
		}

		/// <summary>
		/// The pen is rebuilt on every draw from the current ROI colour and LineWidth. The label is
		/// drawn even when CalcPoints fails, and any exception is traced instead of thrown.
		/// </summary>
		public override void Draw(Graphics g)
		{
			try
			{
				this.PenLine = new Pen(this.m_ROI.ROIColor, LineWidth);

				if (CalcPoints())
					DrawBounds(g);

				DrawLabel(g);
			}
			catch(Exception tmp)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(tmp);
				tracer.Trace();
			}
		}
		protected override void DrawLabel(Graphics g)
		{
			if(ROI != null)
			{
				if(m_Transformation != null)
				{
					if(RoiLut != null)
					{
						try
						{
							SizeF TextSize = new SizeF(100,20);
							PointF BeginValuePos = new PointF(0,0);
							PointF EndValuePos = new PointF(0,0);
							ROIBounds Bounds = ROI.TransformedBounds;
							PointF[] BoundsPoints = m_Transformation.TransWorldToScreen(Bounds.BoundsRectPointArray);
							// Centres a 100-pixel box on the top edge: left 200 and right 260 give
							// X = 200 - (50 - 30) = 180, so the box spans 180 to 280 around 230.
							EndValuePos.X =(float)(BoundsPoints[0].X - (int)(TextSize.Width/2 - (BoundsPoints[1].X - BoundsPoints[0].X)/2));
							// The end value sits one text height above the top edge; the begin
							// value sits at corner 3's Y.
							EndValuePos.Y =(float)(BoundsPoints[0].Y - TextSize.Height);
							BeginValuePos.X =(float)(BoundsPoints[0].X - (int)(TextSize.Width/2 - (BoundsPoints[1].X - BoundsPoints[0].X)/2));
							BeginValuePos.Y = BoundsPoints[3].Y;
							m_LabelTextFont = new Font("Arial", 10, FontStyle.Bold);
							// The unit comes from channel 0 of the viewer's current image and
							// stays empty when that element is not a DMImage.
							int ct = (int)QuanificationLogic.Instance.SourceData.ViewerCurrentImage.Get();
							DMObject ImageObject = DataContainerClient.Instance().GetFactory().GetElement(ct);
							string ChUnit = "";
							if(ImageObject is DMImage)
							{
								ChUnit = ((DMImage)ImageObject).GetImageDescription().GetChannelDescription(0).Unit;
							}
							StringFormat sf = new StringFormat();
							sf.Alignment = StringAlignment.Center;
							// Each label is ScaleMax times the fractional range end, shown with
							// the unit.
							g.DrawString(
								new LMSQuantity(RoiLut.ScaleMax*RoiLut.RangeBegin,ChUnit).ToString(), 
								this.FontLabelText,
								new SolidBrush(m_ROI.ROIColor), 
								new RectangleF(BeginValuePos,TextSize),
								sf
								);
							g.DrawString(
								new LMSQuantity(RoiLut.ScaleMax*RoiLut.RangeEnd, ChUnit).ToString(), 
								this.FontLabelText, 
								new SolidBrush(m_ROI.ROIColor), 
								new RectangleF(EndValuePos,TextSize),
								sf);
						}
						catch
						{}
					}
				}
			}
		}	
	}
}
