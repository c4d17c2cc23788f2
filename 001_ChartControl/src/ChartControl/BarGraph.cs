/*
 * Draws each data point as a vertical bar from the point's screen position down to the bottom of
 * the chart area, mapping world values through the base class's m_TheTransform. Setting
 * XYWorldData records the point count and allocates the pixel array, and each style setter
 * rebuilds the pen and brush through UpdateDrawingTools. Draw clips to the transform's chart area,
 * works out one bar half-width for all bars from the point spacing and x-range, converts it to
 * pixels, maps the points to screen and draws each bar. Without a transform nothing is drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace ChartControl
{
	public class BarGraph : ChartItem
	{
		protected Pen m_LinePen;
		/// <summary>
		/// Number of points from the last XYWorldData assignment; the width and pixel loops run to
		/// this, not to the array length.
		/// </summary>
		protected int m_nCount;
		
		protected Color m_ColorBorder;
		protected Color m_ColorBar;
		protected SolidBrush m_FillerBrush;
		protected float m_LineWidth;
        protected DashStyle m_BorderDashStyle;

		protected RectangleF m_ChartArea;
		protected float m_Width;
		
		public BarGraph()
		{
			m_FillerBrush = new SolidBrush(m_ColorBar);
			m_ColorBorder = Color.Black;
			m_ColorBar = Color.Gray;
			m_LineWidth = 1;
			m_LinePen = new Pen(m_ColorBorder,m_LineWidth);
			m_FillerBrush = new SolidBrush(m_ColorBar);
			m_ChartArea = new RectangleF();
		}
		
		/// <summary>
		/// Called by every style setter, so pen and brush always match the current fields.
		/// </summary>
		protected override void UpdateDrawingTools()
		{
			m_LinePen = new Pen(m_ColorBorder,m_LineWidth);
            m_LinePen.DashStyle = m_BorderDashStyle;
			m_FillerBrush = new SolidBrush(m_ColorBar);
		}

		public override XYZBounds GetBounds()
		{
			return new XYZBounds();
		}

		public System.Drawing.PointF[] XYWorldData
		{
			get {return m_DataPoints;}
			set 
			{
				// GetLength(0) on the assigned array, so assigning null throws here.
				m_nCount=value.GetLength(0);
				m_PixelDataPoints=new PointF[m_nCount];
				m_DataPoints=value;
			}
		}
		
		public Color BorderColor
		{
			get {return m_ColorBorder;}
			set 
			{m_ColorBorder=value;
				UpdateDrawingTools();}
		}

		public Color BarColor
		{
			get {return m_ColorBar;}
			set 
			{m_ColorBar=value;
				UpdateDrawingTools();}
		}

		public float LineWidth
		{
			get {return m_LineWidth;}
			set 
			{m_LineWidth=value;
				UpdateDrawingTools();}
		}

        public DashStyle BorderDashStyle
        {
            get { return m_BorderDashStyle; }
            set
            {
                m_BorderDashStyle = value;
                UpdateDrawingTools();
            }
        }


		
		public override void Draw(System.Drawing.Graphics grfx)
		{
			if (m_TheTransform == null) return;

			m_ChartArea = m_TheTransform.ChartArea;
			// Replace discards any clip already set on the Graphics; ResetClip at the end clears
			// it again.
			grfx.SetClip(m_ChartArea,CombineMode.Replace);
			if (ValidData)
			{
				double dx = CalcRelativeBarWidth();
				// Converts the world half-width into a pixel length for DrawBar.
				dx = m_TheTransform.TransWorldToScreenLenght_DX(dx);

				m_PixelDataPoints =  CalcPixelPoints(m_DataPoints,grfx);
				try
				{
					// Any exception while drawing bars is swallowed and the remaining bars are
					// skipped.
					foreach (PointF p in m_PixelDataPoints)
						DrawBar(grfx,p,(float)dx);
				}
				catch {}
			}
			grfx.ResetClip();
		}

		
		/// <summary>
		/// Returns a world-unit half-width: 0.4 times the smaller of the closest neighbour spacing
		/// and the range divided by (count-1), or by 10 when there are fewer than 10 points.
		/// Example: x from 0 to 10 with points at 0,1,2,3,4 gives min_distance 1 and range share
		/// 10/10 = 1, so 0.4, leaving a 0.2 gap between bars. With fewer than two points
		/// min_distance stays 0, so bars have zero width.
		/// </summary>
		private double CalcRelativeBarWidth()
		{
			// this is total bullshit, but it looks right for most cases.
			double bar_width=0;
			
			if (m_TheTransform!=null)
			{
				double xmin=m_TheTransform.m_xmin;
				double xmax=m_TheTransform.m_xmax;
				double length_x=xmax-xmin;
				double min_distance=0;
				bool first_time=true;
				for (int index=0; index< m_nCount-1;index++)
				{
					if (first_time)
					{
						min_distance=m_DataPoints[index+1].X-m_DataPoints[index].X;
						first_time=false;
					}
					else
					{
						min_distance=System.Math.Min(m_DataPoints[index+1].X-m_DataPoints[index].X,min_distance);
					}
				}

				if (m_nCount>=10)
				{ bar_width=length_x/(m_nCount-1); }
				else
				{ bar_width=length_x/10; }
				bar_width=System.Math.Min(min_distance,bar_width);
				bar_width *=0.4;
			}
			return bar_width;
		}


		protected void DrawBar(Graphics g, PointF point, float dx)
		{
			// dx is half the beam width.
			PointF p0=new PointF(point.X-dx,point.Y);
			PointF p1=new PointF(point.X+dx,point.Y);
			PointF p2=new PointF(point.X+dx,m_ChartArea.Bottom);
			PointF p3=new PointF(point.X-dx,m_ChartArea.Bottom);

			PointF[] points={p0,p1,p2,p3};
			GraphicsPath polygon=new GraphicsPath();
			polygon.AddPolygon(points);
			// Note it would be easier to call g.DrawRectangle except that such a command
			// does not permit the desired gap between bars (for the smaller horizontal
			// least count) to be obtained.		
			g.FillPath(m_FillerBrush,polygon);
			
			// Only the left, top and right edges are stroked; the bottom edge along the chart
			// floor is left to the fill.
			g.DrawLine(m_LinePen,p3,p0);
			g.DrawLine(m_LinePen,p0,p1);
			g.DrawLine(m_LinePen,p1,p2);
			polygon.Dispose();
		}
		
		/// <summary>
		/// The result has one slot per input point; each mapped slot gets screen X and Y from the
		/// transform, and it is left all zero when there is no transform.
		/// </summary>
		protected PointF[] CalcPixelPoints(PointF[] points, Graphics grfx)
		{
			PointF[] screenpoints;
			int n=points.GetLength(0);
			screenpoints= new PointF[n];

			if (m_TheTransform!=null)
			{			
				for (int i=0; i<m_nCount;i++)
				{
					screenpoints[i].X=(float)m_TheTransform.TransWorldToScreen_X(points[i].X);
					screenpoints[i].Y=(float)m_TheTransform.TransWorldToScreen_Y(points[i].Y);
				}
			}
			
			
			
			return screenpoints;
		}

      	public override bool HasAutoScaleProperties() {return true;}
	}
}
