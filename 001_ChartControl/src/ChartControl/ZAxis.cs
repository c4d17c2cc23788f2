/*
 * Draws a chart's Z axis with its tick marks and numeric labels. On every Draw call it takes its
 * world range and screen end points from the inherited transform, so those properties are
 * overwritten each time. Normal scaling asks ChartAxisCalculator for tick intervals along the axis
 * length and maps each tick value to the screen through the transform. Log scaling instead spaces
 * whole decades evenly across the chart area width. The colour and width setters rebuild the pens
 * and brushes through UpdateDrawingTools, and m_Quantity is shared between Draw and IsNiceNumber.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CommonDataStructures.SISystem;

namespace ChartControl
{
	public class ZAxis:ChartItem
	{
		#region member
		protected EScalingType m_eScaling ;
		protected EAxisFormat m_eAxisFormat;
		/// <summary>
		/// World-coordinate range of the axis; Draw refreshes both ends from the transform's z
		/// limits.
		/// </summary>
		protected double  m_wBegin = 0;
		protected double  m_wEnd = 0;
		protected PointF  m_StartPoint  = new PointF(0, 0);
		protected PointF  m_EndPoint    = new PointF(0, 0);
		/// <summary>
		/// Region added to the clip while drawing, and the width over which log decades are spread;
		/// the constructor sets it to 400 by 300.
		/// </summary>
		protected RectangleF m_ChartArea;
		protected RectangleF m_DrawAxisRect;
		protected RectangleF m_DrawLabelRect= new RectangleF();
		protected RectangleF m_DrawDescTextRect= new RectangleF();
		protected int m_nSmallTickCount;
		protected int m_nLargeTickCount;
		protected int m_nMaxMinorTicks;
		protected int m_nMaxMajorTicks;
		/// <summary>
		/// Number of decades between the first and last log tick; it divides ChartArea.Width to
		/// give the pixel width of one decade.
		/// </summary>
		protected double m_nLargeSteps;
		protected double m_nSmallSteps;
		protected double m_dLargePixelInterval;
		protected double m_dSmallPixelInterval;
		protected bool m_bDrawMinorTicks;
		protected bool m_bShowNiceTicks;
		protected Pen           m_LinePen;
		protected Pen           m_TickPen;
		protected float         m_LineWidth;
		protected float         m_TickWidth;
		protected SolidBrush    m_LabelTextBrush;
		protected SolidBrush    m_UnitTextBrush;
		protected Color         m_LabelTextColor;
		protected Color         m_LineColor;
		protected Color         m_UnitTextColor;
		protected Color         m_TickColor;
		protected  Font  m_UnitTextFont;
		protected  Font  m_LabelTextFont;
		protected  int   m_MajorTickLength;
		protected  int   m_MinorTickLength;
		protected bool m_bEnableZoom;
		protected string m_Unit = "";
		protected string    m_UnitText;
		protected string    m_DescText;
		private StringAlignment m_TextAlignmentUnit = StringAlignment.Far;
		private StringAlignment m_TextAlignmentXDescription;
		/// <summary>
		/// Shared scratch quantity: Draw loads the axis range into it, and IsNiceNumber overwrites
		/// its Value.
		/// </summary>
		protected LMSQuantity m_Quantity;
		protected ChartAxisCalculator m_AxisCalculator;
		#endregion

		#region constructor / destructor
		public ZAxis()
		{
			m_eAxisFormat = EAxisFormat.eScientific;
			m_AxisCalculator = new ChartAxisCalculator();
			m_StartPoint.X = 0;
			m_StartPoint.Y = 0;
			m_EndPoint.X = 0;
			m_EndPoint.Y = 0;
			m_DrawDescTextRect = new RectangleF();
			m_DrawLabelRect = new RectangleF();
			m_eScaling = EScalingType.eNormal;
			m_wBegin = 0.0;
			m_wEnd = 0;
			// The chained assignments keep the local limits and the calculator in step; the small
			// tick count becomes 10 * 4 = 40.
			m_AxisCalculator.MaxMajorTicks = m_nMaxMajorTicks = 15;
			m_AxisCalculator.MaxMinorTicks = m_nMaxMinorTicks = 4;
			m_AxisCalculator.LargeTickCount = m_nLargeTickCount = 10;
			m_AxisCalculator.SmallTickCount = m_nLargeTickCount * m_nMaxMinorTicks;
			m_MinorTickLength = 8;
			m_MajorTickLength = 16;
			m_ChartArea.Width = 400;
			m_ChartArea.Height = 300;
			DrawMinorTicks = true;
			m_bShowNiceTicks = false;
			LineWidth = 1;
			TickWidth = 1;
			DescTextColor = SystemColors.WindowText;
			LineColor = SystemColors.WindowText;
			TickColor = SystemColors.WindowText;
			LabelTextColor = SystemColors.WindowText;
			// These are built again here so that they reflect the final colours and widths; the
			// setters above already rebuilt them while some values were still unset.
			m_UnitTextBrush = new SolidBrush(DescTextColor);
			TextBrush = new SolidBrush(LabelTextColor);
			LinePen = new Pen(LineColor, LineWidth);
			TickPen = new Pen(TickColor, TickWidth);
			m_UnitTextFont = new Font("Arial", 10.0f, FontStyle.Regular);
			m_LabelTextFont = new Font("Arial", 7.0f, FontStyle.Regular);
			m_Quantity = new LMSQuantity();
			UnitText = "";
		}

		#endregion // Construction/Destruction

		#region Drawing functions

		override public void Draw(Graphics grfx)
		{
			// Any exception while drawing is caught and discarded below, so Draw never throws to
			// its caller, and on that path the clip reset at the end is not reached.
			try
			{
				// check parents
				if (m_TheTransform == null) return;
				// get parent's z axis range values
				WBegin = m_TheTransform.m_zmin;
				WEnd = m_TheTransform.m_zmax;
				// get parent's origin
				StartPoint = m_TheTransform.Origin;
				// get parent's z axis end point's coordinate
				EndPoint = m_TheTransform.EndPoint_Z;			
				// Labels are divided by ten to this exponent; with an exponent of 2, a world value
				// of 250 is labelled 2.5.
				int nExpVal = m_Quantity.GetNiceExponent(m_wEnd - m_wBegin);
				m_Quantity.Value = m_wEnd - m_wBegin;
				// Union widens the caller's current clip by the chart area rather than narrowing
				// it.
				grfx.SetClip(m_ChartArea, CombineMode.Union);
				// This must run before the tick loops, which read the tick counts and world
				// intervals it produces.
				m_AxisCalculator.CalculateIntermediates
					(m_wBegin,		// world minimum
					m_wEnd,			// world maximum
					(float)m_TheTransform.Length_Z);	// axis length in pixels
				grfx.DrawLine(LinePen, StartPoint, EndPoint);
				if (m_eScaling == EScalingType.eNormal)
				{   
					for (int i = 0; i < m_AxisCalculator.LargeTickCount; ++i)
					{
						double nWorldVal = m_wBegin + i * m_AxisCalculator.LargeWorldTickInterval;
						PointF coordScreen;
						coordScreen = m_TheTransform.TransWorldToScreen_Z(nWorldVal);
						nWorldVal = nWorldVal / Math.Pow(10, nExpVal);
						nWorldVal = Math.Round(nWorldVal, 2);
						// Values that round to zero, including a tick at a world begin of 0, get
						// neither a tick nor a label.
						if (nWorldVal != 0)
						{
							if (!m_bShowNiceTicks)
							{
								// Ticks extend downward from the axis point by half the major
								// length; integer division gives 8 pixels for the default 16, and
								// 7 for 15.
								grfx.DrawLine(TickPen, (float)coordScreen.X, coordScreen.Y, (float)coordScreen.X, coordScreen.Y+ m_MajorTickLength/2);
								DrawLabel(grfx, (float)nWorldVal, (float)coordScreen.X, (float)coordScreen.Y);								
							}
							else
							{
								IsNiceNumber(nWorldVal);
							}
						}
					}
					if (DrawMinorTicks)
					{
						// Minor ticks start again at the world begin, are spaced by the small
						// world interval, and carry no label.
						for (int i = 0; i < m_AxisCalculator.SmallTickCount; ++i)
						{

							double nWorldVal = m_wBegin + i * m_AxisCalculator.SmallWorldTickInterval;
							PointF coordScreen;
							coordScreen = m_TheTransform.TransWorldToScreen_Z(nWorldVal);							
							grfx.DrawLine(TickPen, (float)coordScreen.X, coordScreen.Y, 
								(float)coordScreen.X, coordScreen.Y+ m_MinorTickLength/2);
						}
					}
				}
				else if (m_eScaling == EScalingType.eLog)
				{
					double ylog, ystep;
					double dLogMax = 0, dLogMin = 0;
					// Logarithms need positive bounds; otherwise five decades starting at 10^0 are
					// drawn.
					if (m_wEnd > 0 && m_wBegin > 0)
					{
						dLogMax = Math.Log10(m_wEnd);
						dLogMin = Math.Log10(m_wBegin);
						dLogMax = Math.Floor(dLogMax);
						dLogMin = Math.Floor(dLogMin);
						// The decade span comes from the floored logs and is kept at least 1, so
						// the width division below never divides by zero. For a range of 3 to
						// 2000, the floors are 0 and 3, giving three steps and four ticks labelled
						// 1, 10, 100 and 1000.
						m_nLargeSteps = (dLogMax == dLogMin) ? 1 : dLogMax - dLogMin;
						m_nLargeTickCount = ((int)m_nLargeSteps) + 1;
					}
					else
					{
						m_nLargeSteps = 5;
						m_nLargeTickCount = ((int)m_nLargeSteps) + 1;
					}
					for (int i = 0; i < m_nLargeTickCount; ++i)
					{
						double tickLogVal = dLogMin + i;
						// Decades are spaced evenly across the chart area width from the start
						// point's X, not through the transform, and the tick height comes from
						// DrawAxisRect.
						ylog = m_StartPoint.X + i * ChartArea.Width / m_nLargeSteps;
						grfx.DrawLine(TickPen, (float)ylog, this.m_DrawAxisRect.Top-m_MajorTickLength/2, (float)ylog,this.m_DrawAxisRect.Top +m_MajorTickLength/2);
						double val = Math.Pow(10, tickLogVal);
						DrawLabel(grfx, (float)val, (float)ylog, (float)this.m_DrawAxisRect.Top+m_MajorTickLength/2);
						if (DrawMinorTicks)
						{
							if (i < m_nLargeTickCount - 1)
							{
								// Minor ticks for 2 through 9 fall at log10(v) of a decade's
								// width, about 30% of the way along for 2. The last major tick has
								// no decade after it, so it gets none.
								for (double v = 2; v <= 9; v++)
								{
									ystep = ylog + ChartArea.Width / m_nLargeSteps * Math.Log10(v);

									grfx.DrawLine(TickPen, (float)ystep, this.m_DrawAxisRect.Top-m_MinorTickLength/2, (float)ystep, this.m_DrawAxisRect.Top+m_MinorTickLength/2);
									ystep = 0;
								}
							}
						}
					}
				}
				// This clears the whole clip, including any clip the caller set before Draw.
				grfx.ResetClip();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Loads val into the shared m_Quantity and returns true when its normed form has a zero
		/// FractionValue. This replaces the Value that Draw set earlier.
		/// </summary>
		private bool IsNiceNumber(double val)
		{   
			NormedDouble val_Normalized;
			this.m_Quantity.Value = val;
			val_Normalized = this.m_Quantity.NormedValue;
			if (val_Normalized.FractionValue != 0)
				return false;
			return true;
		}

		/// <summary>
		/// Draws the bracketed unit and the description into the same rectangle with the same font
		/// and brush, told apart only by horizontal alignment. A UnitText of "m" is drawn as "[m]",
		/// and an empty unit still draws "[]".
		/// </summary>
		public void DrawDescriptionText(Graphics grfx)
		{
			StringFormat stringformat = new StringFormat();			
			string strUnit = "[" + UnitText + "]";
			stringformat.Alignment = m_TextAlignmentUnit;
			stringformat.LineAlignment = StringAlignment.Near;
			grfx.DrawString(strUnit, m_UnitTextFont, m_UnitTextBrush, m_DrawDescTextRect, stringformat);
			stringformat.LineAlignment = StringAlignment.Near;
			stringformat.Alignment = m_TextAlignmentXDescription;
			grfx.DrawString(m_DescText, m_UnitTextFont, m_UnitTextBrush, m_DrawDescTextRect, stringformat);
		}

		/// <summary>
		/// Prints the value in its default ToString form, centred vertically on y and shifted left
		/// by its measured width so that the text ends at xScreen.
		/// </summary>
		protected void DrawLabel(Graphics grfx, float xWorld ,float xScreen, float y)
		{
			StringFormat stringformat = new StringFormat();
			stringformat.Alignment = StringAlignment.Near;
			stringformat.LineAlignment = StringAlignment.Center;
			String strText = xWorld.ToString();
			SizeF txtSize = grfx.MeasureString(strText, m_LabelTextFont);
			xScreen -=txtSize.Width;
			
			grfx.DrawString(strText, m_LabelTextFont, m_LabelTextBrush, xScreen, y, stringformat);
		}
		#endregion

		#region Changed events
		/// <summary>
		/// Replaces all four pens and brushes from the current colours and widths; every colour and
		/// width setter calls this, so changing one value rebuilds all of them.
		/// </summary>
		override protected void UpdateDrawingTools()
		{
			m_UnitTextBrush = new SolidBrush(DescTextColor);
			TextBrush = new SolidBrush(LabelTextColor);
			LinePen = new Pen(LineColor, LineWidth);
			TickPen = new Pen(TickColor, TickWidth);
		}

		#endregion
		#region other
		/// <summary>
		/// Straight-line distance between two points, for example 5 for (0,0) and (3,4).
		/// </summary>
		private float CalcLength(PointF p1, PointF p2)
		{
			return (float)Math.Sqrt(Math.Pow(p2.X - p1.X, 2.0f) + Math.Pow(p2.Y - p1.Y, 2.0f));
		}	
		#endregion


		/// <summary>
		/// Write-only; turning nice ticks on also turns minor ticks off, while turning it off
		/// leaves the minor-tick setting unchanged.
		/// </summary>
		public bool ShowNiceTicks
		{set{m_bShowNiceTicks = value;if (value) m_bDrawMinorTicks = false;}}


		#region properties
		public string Unit
		{
			get{return m_Unit;}
			set{m_Unit = value;}
		}
		
		public bool EnableZoom
		{
			get{return m_bEnableZoom;}
			set{m_bEnableZoom = value;}
		}

		/// <summary>
		/// Draw overwrites this with the transform's origin on each call, so a value set from
		/// outside lasts only until the next draw.
		/// </summary>
		public PointF StartPoint
		{
			get{return m_StartPoint;}
			set{if (!m_StartPoint.Equals(value))m_StartPoint = value;}
		}

		public PointF EndPoint
		{
			get{return m_EndPoint;}
			set{if (!m_EndPoint.Equals(value))m_EndPoint = value;}
		}

		/// <summary>
		/// Like WEnd, this is replaced from the transform's z limit on every Draw.
		/// </summary>
		public double WBegin
		{
			get{return m_wBegin;}
			set{if (value != m_wBegin)m_wBegin = value;}
		}

		public double WEnd
		{
			get{return m_wEnd;}
			set{if (value != m_wEnd)m_wEnd = value;}
		}


		public RectangleF ChartArea
		{
			get{return m_ChartArea;}
			set{m_ChartArea = value;}
		}

		/// <summary>
		/// Forwarded to the axis calculator so that its tick computation uses the same limit.
		/// </summary>
		public int MaxMinorTicks
		{
			get{return m_nMaxMinorTicks;}
			set{m_nMaxMinorTicks = value;m_AxisCalculator.MaxMinorTicks = value;}
		}

		public int MaxMajorTicks
		{
			get{return m_nMaxMajorTicks;}
			set{m_nMaxMajorTicks = value;m_AxisCalculator.MaxMajorTicks = value;}
		}


		public bool DrawMinorTicks 
		{
			get{return m_bDrawMinorTicks;}
			set{m_bDrawMinorTicks = value;}
		}

		public Pen LinePen
		{
			get{return m_LinePen;}
			set{m_LinePen = value;}
		}

		public Pen TickPen
		{
			get{return m_TickPen;}
			set{m_TickPen = value;}
		}

		public Color LineColor
		{
			get { return m_LineColor; }
			set 
			{ 
				m_LineColor = value; 
				UpdateDrawingTools(); 
			}
		}

		public Color TickColor
		{
			get { return m_TickColor; }
			set 
			{ 
				m_TickColor = value; 
				UpdateDrawingTools(); 
			}
		}

		public Color LabelTextColor
		{
			get { return m_LabelTextColor; }
			set 
			{ 
				m_LabelTextColor = value; 
				UpdateDrawingTools(); 
			}
		}

		/// <summary>
		/// Colour for the unit and description text brush, stored in m_UnitTextColor.
		/// </summary>
		public Color DescTextColor
		{
			get { return m_UnitTextColor; }
			set 
			{ 
				m_UnitTextColor = value; 
				UpdateDrawingTools(); 
			}
		}

		public float LineWidth
		{
			get { return m_LineWidth; }
			set 
			{ 
				m_LineWidth = value; 
				UpdateDrawingTools(); 
			}
		}

		public float TickWidth
		{
			get { return m_TickWidth; }
			set 
			{ 
				m_TickWidth = value; 
				UpdateDrawingTools(); 
			}
		}

		/// <summary>
		/// Brush for tick labels; UpdateDrawingTools replaces it whenever a colour or width
		/// changes, so a brush set here lasts only until then.
		/// </summary>
		public SolidBrush TextBrush
		{
			set{m_LabelTextBrush = value;}
			get{return m_LabelTextBrush;}
		}		

		/// <summary>
		/// Only the log branch of Draw reads this, using its Top as the tick baseline.
		/// </summary>
		public RectangleF DrawAxisRect
		{
			get{return m_DrawAxisRect;}
			set{m_DrawAxisRect = value;}
		}

		public int MajorTickLength
		{
			get{return m_MajorTickLength;}
			set{m_MajorTickLength = value;}
		}
		
		public int MinorTickLength
		{
			get{return m_MinorTickLength;}
			set{m_MinorTickLength = value;}
		}

		public string UnitText
		{
			set{m_UnitText = value;} 
			get{return m_UnitText;}
		}

		public string DescText
		{
			set{m_DescText = value;} 
			get{return m_DescText;}
		}
 
		public StringAlignment TextAlignmentUnit
		{
			set{m_TextAlignmentUnit = value;}
			get{return m_TextAlignmentUnit;} 
		}

		public StringAlignment TextAlignmentDescription
		{
			set{m_TextAlignmentXDescription = value;}
			get{return m_TextAlignmentXDescription;} 
		}

		public Font FontLabelText
		{
			get{return this.m_LabelTextFont;}
			set{m_LabelTextFont = value;}
		}

		public Font FontDescText
		{
			get{return this.m_UnitTextFont;}
			set{m_UnitTextFont = value;}
		}

		/// <summary>
		/// Selects the normal or the log branch in Draw; any other value draws only the axis line.
		/// </summary>
		public EScalingType ZScaling
		{
			set{m_eScaling = value;} 
			get{return m_eScaling;}
		}

		public EAxisFormat AxisFormat
		{
			set{m_eAxisFormat = value;} 
			get{return m_eAxisFormat;}
		}
		#endregion
	}
}
