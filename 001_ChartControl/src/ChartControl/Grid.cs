/*
 * Draws the chart's background grid per axis, linear or logarithmic as XScaling and YScaling
 * choose, then a black frame around the chart area. When a transform is set, the linear methods
 * copy its world range, chart area, origin and axis end point into this object before drawing, so
 * a scrolled view moves the grid with it; the two ChartAxisCalculator instances choose the tick
 * spacing. The log methods draw a line at every whole decade plus lines at log10(k) positions
 * inside each decade. Exceptions thrown while drawing are swallowed by Draw.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace ChartControl
{
	public class Grid : ChartItem
	{
		protected PointF m_StartPoint;
		protected PointF m_EndPoint;
		protected Color	m_LineColor;
		protected Color m_IntermediateLineColor;
		protected Pen m_LinePen;
		protected Pen m_IntermediateLinePen;
		protected float m_LineWidth;
		protected RectangleF m_ChartArea;
		/// <summary>
		/// Width of the range in decades for log drawing; the default of 10 is replaced on each log
		/// draw.
		/// </summary>
		protected double m_YMajorSteps;
		protected double m_XMajorSteps;
		protected EScalingType m_eXScaling;
		protected EScalingType m_eYScaling;
		
		/// <summary>
		/// Number of decade lines for log drawing, recomputed on each log draw.
		/// </summary>
		protected int m_nLargeTickCount_Y;
		protected int m_nLargeTickCount_X;
		
		public double Xmin;
		public double Ymin;
		public double Ymax=10;
		public double Xmax=10;
		public Color BackColor;

		/// <summary>
		/// Each calculator is limited to 15 major and 5 minor ticks in the constructor.
		/// </summary>
		protected ChartAxisCalculator m_AxisCalculator_X = new ChartAxisCalculator();
		protected ChartAxisCalculator m_AxisCalculator_Y = new ChartAxisCalculator();

		public Grid()
		{
			m_StartPoint=new PointF(0,0);
			m_EndPoint=new PointF(0,0);
			m_AxisCalculator_X.MaxMajorTicks=15;
			m_AxisCalculator_X.MaxMinorTicks=5;
			m_AxisCalculator_Y.MaxMajorTicks=15;
			m_AxisCalculator_Y.MaxMinorTicks=5;

			m_YMajorSteps=10;
			m_XMajorSteps=10;
			m_nLargeTickCount_Y=11;
			m_nLargeTickCount_X=11;

			// This setter rebuilds the pen from LineColor, which is not set yet; the pen is built
			// again after LineColor is assigned.
			LineWidth=1;

			LineColor=Color.Black;
			m_IntermediateLineColor=Color.DarkGreen;

			LinePen=new Pen(LineColor,LineWidth);
			// The intermediate pen is half the main width and is not rebuilt by
			// UpdateDrawingTools.
			m_IntermediateLinePen=new Pen(m_IntermediateLineColor,LineWidth/2);
			m_eXScaling=EScalingType.eNormal;
			m_eYScaling=EScalingType.eNormal;
			BackColor=Color.White;
		}
		
		public EScalingType XScaling
		{
			get {return m_eXScaling;}
			set {m_eXScaling=value;}
		}
		public EScalingType YScaling
		{
			get {return m_eYScaling;}
			set {m_eYScaling=value;}
		}
		public PointF StartPoint
		{
			get {return m_StartPoint;}
			set {if (!m_StartPoint.Equals(value)) m_StartPoint=value;}
		}

		public PointF EndPoint
		{
			get {return m_EndPoint;}
			set {if (!m_EndPoint.Equals(value)) m_EndPoint=value;}
		}

		public RectangleF ChartArea
		{
			get {return m_ChartArea;}
			set {m_ChartArea=value;}
		}

		public Color LineColor
		{
			get {return m_LineColor;}
			set 
			{
				m_LineColor=value;
				UpdateDrawingTools();
			}
		}
		public Pen LinePen
		{
			get {return m_LinePen;}
			set {m_LinePen=value;}
		}

		public float LineWidth
		{
			get {return m_LineWidth;}
			set 
			{
				m_LineWidth=value;
				UpdateDrawingTools();
			}
		}

		public override void Draw(System.Drawing.Graphics grfx)
		{
			try
			{
				// The clip is one pixel larger than the area so lines on the Right and Bottom
				// edges survive, and Intersect keeps any clip already set.
				grfx.SetClip(new RectangleF(ChartArea.X,ChartArea.Y,ChartArea.Width+1,ChartArea.Height+1),CombineMode.Intersect);
				if (XScaling==EScalingType.eNormal) DrawXGridLines(grfx);
				else if (XScaling==EScalingType.eLog) DrawXLogGridLines(grfx);

				if (YScaling==EScalingType.eNormal) DrawYGridLines(grfx);
				else if (YScaling==EScalingType.eLog) DrawYLogGridLines(grfx);
			
				grfx.DrawRectangle(new Pen(Color.Black),ChartArea.X,ChartArea.Y,ChartArea.Width,ChartArea.Height);

			
				grfx.ResetClip();
			}
			catch{}
		}


		private void DrawXGridLines(Graphics grfx)
		{
			if (m_TheTransform!=null)
			{
				Xmin=TheTransform.m_xmin;
				Xmax=TheTransform.m_xmax;
				// We are trying to add the scrolling feature which changes the displayed region:
				ChartArea=TheTransform.ChartArea;
				m_StartPoint = TheTransform.Origin;
				m_EndPoint = TheTransform.EndPoint_X;

			}
			
			m_AxisCalculator_X.VisibleWidth = ChartArea.Width;
			// When the calculator reports failure no vertical lines are drawn, but horizontal
			// lines still are.
			if (!m_AxisCalculator_X.CalculateIntermediates(Xmin,Xmax, EndPoint.X-StartPoint.X)) return;
			
			double x_pickel;
			// World x at 50 pixels left of the screen origin; ticks left of it are skipped, with
			// i_start clamped to 0 so it never indexes before Xmin.
			double xmin=TheTransform.TransScreenToWorld_X(-50);
			int i_start = (int) ((xmin-Xmin)/m_AxisCalculator_X.LargeWorldTickInterval);
			i_start = System.Math.Max(i_start,0);
			for (int i=i_start;i<m_AxisCalculator_X.LargeTickCount;i++)
			{
				double x_wor = Xmin + i*m_AxisCalculator_X.LargeWorldTickInterval;
				x_pickel=TheTransform.TransWorldToScreen_X(x_wor);
				grfx.DrawLine(LinePen,(float)x_pickel,ChartArea.Bottom,(float)x_pickel,ChartArea.Top);
					
				// Stops once a line lies more than 50 pixels past the right edge, so a wide
				// scrolled range does not draw every tick.
				if (x_pickel > m_ChartArea.Right + 50) return;
			}

		}


		private void DrawYGridLines(Graphics grfx)
		{
			if (m_TheTransform!=null)
			{
				Ymin=TheTransform.m_ymin;
				Ymax=TheTransform.m_ymax;
				// We are trying to add the scrolling feature which changes the displayed region:
				ChartArea=TheTransform.ChartArea;
				m_StartPoint = TheTransform.Origin;
				m_EndPoint = TheTransform.EndPoint_Y;
			}
			
			m_AxisCalculator_Y.CalculateIntermediates(Ymin,Ymax, EndPoint.Y-StartPoint.Y);
			double y_pickel;
			// Unlike the X path, every tick from index 0 is drawn without trimming to the visible
			// window.
			for (int i=0;i<m_AxisCalculator_Y.LargeTickCount;i++)
			{
				double y_wor=(Ymin+i*m_AxisCalculator_Y.LargeWorldTickInterval);
				y_pickel=TheTransform.TransWorldToScreen_Y((float)y_wor);
				grfx.DrawLine(LinePen,ChartArea.Left,(float)y_pickel,ChartArea.Right,(float)y_pickel);
			}
			grfx.DrawRectangle(LinePen,ChartArea.X,ChartArea.Y,ChartArea.Width,ChartArea.Height);
		}


		private void DrawXLogGridLines(Graphics grfx)
		{
			double xmax = 1;
			double xmin = 10;
			if (m_TheTransform!=null)
			{
				xmax = m_TheTransform.m_xmax;
				xmin = m_TheTransform.m_xmin;
			}
			else
			{xmax=Xmax;xmin=Xmin;}
			
			// Determine how many major steps we have:
			double xStart = 0;
			// Example: xmin 2, xmax 1000 gives log10 values 0.301 and 3, so 2.699 decades per
			// width and xStart = -0.301 of a decade in pixels, which puts the first line at x = 1
			// just left of the area; the count is 3 - 0 + 1 = 4 lines for 1, 10, 100 and 1000.
			if ((xmax>0)&&(xmin>0))
			{
				double xmax10=System.Math.Log10(xmax);
				double xmin10 = System.Math.Log10(xmin);
				m_XMajorSteps = xmax10-xmin10;
				xStart = (System.Math.Floor(xmin10)-xmin10)*(ChartArea.Width/m_XMajorSteps);
				m_nLargeTickCount_X = (int)(System.Math.Ceiling(xmax10)-System.Math.Floor(xmin10)) + 1;
			}
			else 
			{
				// Without a positive range, five evenly spaced decades and six lines are drawn
				// starting at StartPoint.X.
				m_XMajorSteps = 5;
				m_nLargeTickCount_X =(int)m_XMajorSteps + 1;
			}
		
			for (int x=0;x<m_nLargeTickCount_X;x++)
			{
				// Each decade gets an equal share of the width; lines start at the whole decade at
				// or below the range start, measured from StartPoint.X, not from ChartArea.Left.
				double x_pickel=StartPoint.X+xStart+x*(ChartArea.Width/m_XMajorSteps);
				grfx.DrawLine(LinePen,(float)x_pickel,ChartArea.Bottom,(float)x_pickel,ChartArea.Top);
				double x_temp;
				// The last decade line gets no sub-lines; the others get lines at log10(1) to
				// log10(10), so k=1 and k=10 repeat decade lines.
				if (x<m_nLargeTickCount_X-1)
				{
					
					for (double k=1;k<=10;k++)
					{
						x_temp=x_pickel+(ChartArea.Width/m_XMajorSteps)*System.Math.Log10(k);
						grfx.DrawLine(LinePen,(float)x_temp,ChartArea.Bottom,(float)x_temp,ChartArea.Top);
						x_temp = 0;
					}
				}
			}
		}




		private void DrawYLogGridLines(Graphics grfx)
		{
			double ymax=1;
			double ymin=10;
			if (m_TheTransform!=null) 
			{
				ymax = m_TheTransform.m_ymax;
				ymin = m_TheTransform.m_ymin;
				
			}
			else
			{
				ymax = Ymax;ymin=Ymin;
			}
			
			// A non-positive range cannot be logged, so no horizontal lines are drawn.
			if ((ymax<=0)||(ymin<=0)) return;
			
			double ymax10=System.Math.Log10(ymax);
			double ymin10 = System.Math.Log10(ymin);
			
			m_YMajorSteps = ymax10-ymin10;
			double yStart = (System.Math.Floor(ymin10)-ymin10)*(ChartArea.Height/m_YMajorSteps);
			m_nLargeTickCount_Y = (int)(System.Math.Ceiling(ymax10)-System.Math.Floor(ymin10)) + 1;

			
			for (int x=0;x<m_nLargeTickCount_Y;x++)
			{
				// Screen y grows downward, so decades are stepped upward by subtracting from
				// StartPoint.Y.
				double y_pickel=StartPoint.Y-yStart-x*(ChartArea.Height/m_YMajorSteps);
				grfx.DrawLine(LinePen,ChartArea.Left,(float)y_pickel,ChartArea.Right,(float)y_pickel);
				double y_temp;
				if (x<m_nLargeTickCount_Y-1)
				{
					
					for (double k=1;k<=10;k++)
					{
						y_temp=y_pickel-(ChartArea.Height/m_YMajorSteps)*System.Math.Log10(k);
						grfx.DrawLine(LinePen,ChartArea.Left,(float)y_temp,ChartArea.Right,(float)y_temp);
						y_temp = 0;
					}
				}
			}
		}
		/// <summary>
		/// Only the main pen is rebuilt; the intermediate pen keeps its constructor colour and
		/// width.
		/// </summary>
		protected override void UpdateDrawingTools()
		{
			LinePen=new Pen(LineColor,LineWidth);
		}
	}
}
