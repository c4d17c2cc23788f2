/*
 * Draws a vertical axis to the left of the chart area: an axis line, major and minor ticks,
 * numeric labels and a rotated description text, with linear or base-10 logarithmic scaling. On
 * each call, Draw reads the visible Y range and end points from the ScaleTransform and picks a
 * label exponent and a description from LMSQuantity. It then lays out three side-by-side strips
 * left of ChartArea (description, labels, axis). In linear mode it takes tick intervals from
 * ChartAxisCalculator, while log mode spaces whole decades itself. The color and width setters
 * rebuild the pens and brushes through UpdateDrawingTools.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonDataStructures.SISystem;
using System.Drawing.Drawing2D;

namespace ChartControl
{
	/// <summary>
	/// Summary description for YAxis.
	/// </summary>
	public class YAxis : ChartItem
	{
		#region Member Fields
		/// <summary>
		/// World range drawn by the axis; Draw overwrites both values from the transform's m_ymin
		/// and m_ymax on every call, so values set through WBegin and WEnd last only until the next
		/// Draw.
		/// </summary>
		private double		m_wBegin;
		private double		m_wEnd;
		protected EAxisFormat	m_eAxisFormat;
		protected PointF		m_StartPoint;		
		protected PointF		m_EndPoint;
		protected RectangleF	m_ChartArea;
		protected RectangleF	m_DrawAxisRect;			
		protected RectangleF	m_DrawLabelRect;			
		protected RectangleF	m_DrawDescTextRect;			
		protected int			m_nSmallTickCount;		
		/// <summary>
		/// Log mode overwrites this with its decade count plus one; linear mode uses the
		/// calculator's LargeTickCount instead.
		/// </summary>
		protected int			m_nLargeTickCount;		
		protected int			m_nMaxMinorTicks;			
		protected int			m_nMaxMajorTicks;			
		/// <summary>
		/// Number of whole decades spanned in log mode, at least 1; the chart height is divided by
		/// it to get the height of one decade.
		/// </summary>
		protected double		m_nLargeSteps;		
		protected double		m_nSmallSteps;		
		protected double		m_dLargePixelInterval;
		protected double		m_dSmallPixelInterval;
		protected bool			m_bDrawMinorTicks;
		/// <summary>
		/// When false, the linear axis skips the label of the first tick at the range start; log
		/// mode labels every decade regardless.
		/// </summary>
		protected bool			m_bDrawFirstLabel;
		protected Pen			m_LinePen;
		protected Pen			m_TickPen;
		protected float			m_LineWidth;
		protected float			m_TickWidth;
		protected SolidBrush	m_LabelTextBrush;
		protected SolidBrush	m_DescTextBrush;		
		protected Color			m_LabelTextColor;
		protected Color			m_DescTextColor;
		protected Color			m_LineColor;
		protected Color			m_TickColor;
		protected int			m_nMaxLabelDigits = 6;			
		protected int			m_nMaxLabelLength = 10;		
		protected Font			m_DescTextFont;		
		protected Font			m_LabelTextFont;
		protected int			m_MajorTickLength;
		protected int			m_MinorTickLength;
		protected EScalingType		m_eScaling;		
		protected bool			m_bEnableZoom;
		protected string		m_DescText;		
		protected string		m_MagnificationText = "";
		protected string		m_Unit = "";
		private bool			m_normalize = false;
		/// <summary>
		/// When true, each label value is divided by the transform's m_ymax before display in both
		/// scalings; with ymax 1000, a tick at 500 shows 0.5.
		/// </summary>
		public bool Normalize
		{
			get
			{
				return m_normalize;
			}
			set
			{
				m_normalize = value;
			}

		}

		protected LMSQuantity	m_Quantity;
		/// <summary>
		/// Supplies tick counts and world intervals for linear mode; the constructor and the
		/// Max*Ticks setters keep its maxima equal to the fields above.
		/// </summary>
		protected ChartAxisCalculator m_AxisCalculator;

		#endregion

		#region Constructors and Destructor

		public YAxis()
		{			
			m_eAxisFormat = EAxisFormat.eScientific;			
			m_Quantity    = new LMSQuantity();	
			m_AxisCalculator = new ChartAxisCalculator();

			//Start and Endpointsform 
			m_StartPoint		= new PointF(0,0);
			m_EndPoint			= new PointF(0,0);			

			m_DrawDescTextRect = new RectangleF();
			m_DrawLabelRect = new RectangleF();

			m_eScaling = EScalingType.eNormal;
			
			m_wBegin			= 0.0;   //Smallest Y Value
			m_wEnd				= 1000;  //Largest  Y Value

			//Set Some initial values for tick markers----------------------------------------
			m_AxisCalculator.MaxMajorTicks = m_nMaxMajorTicks	= 15;
			m_AxisCalculator.MaxMinorTicks = m_nMaxMinorTicks	= 5;
			
			m_AxisCalculator.LargeTickCount = m_nLargeTickCount =  10;
			m_AxisCalculator.SmallTickCount = m_nSmallTickCount =  m_nLargeTickCount * m_nMaxMinorTicks;			
						
			m_MinorTickLength	= 6;
			m_MajorTickLength	= 10;

			DrawMinorTicks		= true;	
			m_bDrawFirstLabel	= true;

			// Each of these setters calls UpdateDrawingTools while later colors are still unset;
			// the explicit pen and brush creation that follows then builds the tools from the
			// final values.
			LineWidth			= 1.0f;
			TickWidth			= 1.0f;
			DescTextColor		= System.Drawing.SystemColors.WindowText;
			LineColor			= System.Drawing.SystemColors.WindowText;
			TickColor			= System.Drawing.SystemColors.WindowText;  
			LabelTextColor		= System.Drawing.SystemColors.WindowText;
			m_DescTextBrush		= new SolidBrush(DescTextColor);
			m_LabelTextBrush	= new SolidBrush(LabelTextColor);
			m_LinePen			= new Pen(LineColor, LineWidth);
			m_TickPen			= new Pen(TickColor, TickWidth);
			m_DescTextFont		= new Font("Arial", 10.0f, FontStyle.Regular);
			m_LabelTextFont		= new Font("Arial", 7.0f, FontStyle.Regular);
			DescText			= "";
			m_DrawDescTextRect	= new Rectangle(0, 0, 0, 0);
		}

		#endregion
		//-----------
		#region Public Methods

#region Drawing Functions
		/// <summary>
		/// This is our main drawing function which performs all required drawing, except clipping.
		/// All other definitions in this class are for internal use by this function.  Usually this 
		/// class is used (like all other graphics classes) by the CGraphicsChart class.
		/// </summary>
		/// <param name="grfx">The graphics object for drawing </param>
		public override void Draw(Graphics grfx)
		{
			try
			{
				// Without a transform there is neither a range nor a position, so nothing is drawn
				// and the clip is left as it was.
				if(m_TheTransform == null)
					return;
				//Get these locally for convenience
				// The range is taken as a pair, not through WBegin and WEnd, which check each end
				// against the old other end: old 0..1000 and new 2000..3000 would give 0..3000.
				m_wBegin = m_TheTransform.m_ymin;
				m_wEnd	 = m_TheTransform.m_ymax;
				// StartPoint anchors the first log decade; together with EndPoint it gives the
				// calculator the axis length in pixels.
				StartPoint = m_TheTransform.Origin;
				EndPoint   = m_TheTransform.EndPoint_Y;
				m_MagnificationText ="";
				double screenPos, minorPos, tempWorld;
				int nExponent = 0;
				// The span is also stored in m_Quantity.Value before the quantity helpers are
				// called.
				double wSpan= m_Quantity.Value = m_wEnd - m_wBegin;

				//Just some locally used variables
				int nWorldDecimal = 2;
				switch(this.m_eAxisFormat)
				{				
					case EAxisFormat.eScientific:					
						nExponent = m_Quantity.GetNiceExponent(m_wEnd - m_wBegin); 						
						// In this unit case the exponent is kept as found, so labels are divided
						// by it while DescText carries the unit prefix.
						if(m_Unit.CompareTo("") != 0)//Unit dependent, display DC, AC, DC+AC mVrms
						{
							//Make a compromise between scientific notation and engineering notation
							DescText =  m_Quantity.GetPotentialBaseUnit(wSpan,m_Unit);
						}	
						else //not unit dependent, use 'x 10' scientific notation
						{
							// Only exponents beyond ±3 get an 'x 10' description. For example,
							// exponent 5 divides every label by 100000 and rounds to 2 decimals,
							// while exponent 2 is reset to 0 and labels keep their values with 3
							// decimals.
							if(nExponent > 3 || nExponent < -3)
								DescText = m_Quantity.GetScientificNominator(wSpan);
							else
							{
								nExponent = 0;
								nWorldDecimal = 3;
							}
						}
						break;
					// The exponent stays 0, so the labels show their values, and DescText is left
					// unchanged.
					case EAxisFormat.eNormal:
						break;					
				}
				// The axis strip sits just left of ChartArea and is MajorTickLength/2 + 4 pixels
				// wide by integer division, which is 9 for the default length 10; its right edge
				// carries the axis line.
				m_DrawAxisRect.X = ChartArea.Left - (m_MajorTickLength/2+4);
				m_DrawAxisRect.Y = ChartArea.Top;
				m_DrawAxisRect.Width = (m_MajorTickLength/2+4);
				m_DrawAxisRect.Height = ChartArea.Height; 

				// The label column is as wide as the sample "0000.00" in the label font. It
				// reaches half a text height above and below the chart so that labels on the end
				// ticks are not clipped.
				float xw = grfx.MeasureString("0000.00",m_LabelTextFont).Width;
				m_DrawLabelRect.X = m_DrawAxisRect.X-xw;
				m_DrawLabelRect.Y = ChartArea.Top - m_LabelTextFont.GetHeight(grfx)/2;
				m_DrawLabelRect.Width = xw;
				m_DrawLabelRect.Height = ChartArea.Height + m_LabelTextFont.GetHeight(grfx);

				// The description column is one description-font height wide, because its text is
				// drawn rotated.
				m_DrawDescTextRect.X = (int)m_DrawLabelRect.Left -(int)m_DescTextFont.GetHeight(grfx);
				m_DrawDescTextRect.Y = m_DrawAxisRect.Top;
				m_DrawDescTextRect.Width = m_DescTextFont.GetHeight(grfx);
				m_DrawDescTextRect.Height = m_DrawAxisRect.Height;

				// Each strip is unioned into the existing clip, so ticks and text outside
				// ChartArea can still be drawn; ResetClip at the end clears the clip.
				grfx.SetClip(this.m_DrawAxisRect,CombineMode.Union);
				grfx.SetClip(this.m_DrawLabelRect,CombineMode.Union);
				grfx.SetClip(this.m_DrawDescTextRect,CombineMode.Union);
				grfx.SetClip(ChartArea,System.Drawing.Drawing2D.CombineMode.Union);


				CalculateYAxisDrawRectWidth(grfx);

				// Fills the calculator's tick counts and world intervals from the world range and
				// the pixel distance between the end points.
				m_AxisCalculator.CalculateIntermediates(m_wBegin,m_wEnd,m_EndPoint.Y-m_StartPoint.Y);

				DrawDescriptionText(grfx);
				grfx.DrawLine(LinePen, new PointF(m_DrawAxisRect.Right,m_DrawAxisRect.Bottom), new PointF(m_DrawAxisRect.Right,m_DrawAxisRect.Top));
				
				//draw Y-Axis now----------------------------------------------------------

				int x;
				double y;
				int z;
				int index;
				double index2;
				if(m_eScaling == EScalingType.eNormal)
				{					
					// Major ticks start exactly at the range start, not at a rounded value, and
					// stop at the first one above m_ymax; begin 0, interval 200 and ymax 1000 give
					// ticks 0 to 1000.
					for(x=0;x<m_AxisCalculator.LargeTickCount;x++)
					{
						y = (float)(m_wBegin + x*m_AxisCalculator.LargeWorldTickInterval);							
						screenPos = this.m_TheTransform.TransWorldToScreen_Y(y);
						if(y>m_TheTransform.m_ymax)
							break;
						// Major ticks run inward from the axis line for half their length; the
						// world value is scaled only afterwards, for the label.
						grfx.DrawLine(TickPen, new PointF(m_DrawAxisRect.Right - m_MajorTickLength/2, (float)screenPos), new PointF(m_DrawAxisRect.Right,(float)(screenPos)));
						if(m_normalize)
							y = y/this.m_TheTransform.m_ymax;
						// Divides by the exponent chosen above, then rounds: with begin 0,
						// interval 200000 and exponent 5, the fourth tick is labelled 6.
						y/=Math.Pow(10,(double)nExponent);
						y = Math.Round(y,nWorldDecimal);
						if(m_bDrawFirstLabel)
							DrawLabel(grfx, (float)(y), m_DrawLabelRect.Right, (float)(screenPos));
						else
						{
							if(x>0)
								DrawLabel(grfx, (float)(y), m_DrawLabelRect.Right, (float)(screenPos));
						}
					}
					if(m_bDrawMinorTicks)
					{
						// Minor ticks also start at the range start, so some fall on major
						// positions; each is half of MinorTickLength long.
						for(z=0;z<m_AxisCalculator.SmallTickCount;z++)
						{
							tempWorld = (float)(m_wBegin + z*m_AxisCalculator.SmallWorldTickInterval);
							screenPos = this.m_TheTransform.TransWorldToScreen_Y(tempWorld);
							if(tempWorld > this.m_TheTransform.m_ymax)
								break;
							grfx.DrawLine(TickPen, new PointF(m_DrawAxisRect.Right - m_MinorTickLength/2, (float)screenPos), new PointF(m_DrawAxisRect.Right,(float)(screenPos)));
						}
					}					
				}				
				else if(this.m_eScaling == EScalingType.eLog)
				{  
					// Logarithms need both ends to be positive; otherwise the method returns
					// before drawing any ticks.
					if(m_wEnd <=0 || m_wBegin <=0)
						return;

					double logMax,logMin;
					logMax = Math.Log10(m_wEnd);
					logMin = Math.Log10(m_wBegin);
					// Both ends are floored to whole decades: a range of 3 to 4500 gives logMin 0
					// and logMax 3, so three steps and four major ticks labelled 1, 10, 100 and
					// 1000.
					logMax = Math.Floor(logMax);
					logMin = Math.Floor(logMin);

					m_nLargeSteps = logMax-logMin;
					if (m_nLargeSteps < 1)
						m_nLargeSteps = 1;
					m_nLargeTickCount = (int)m_nLargeSteps+1;
					for (index=0;index<m_nLargeTickCount;index++)
					{
						y = logMin+index;
						// Decades are spaced evenly over the chart height upward from StartPoint,
						// not through the transform. If both ends share a decade, one decade is drawn.
						screenPos = StartPoint.Y-index*(ChartArea.Height/m_nLargeSteps);
						// Unlike linear mode, log major ticks cross the axis line and extend half
						// their length to each side.
						grfx.DrawLine(TickPen, new PointF(m_DrawAxisRect.Right - m_MajorTickLength/2, (float)(screenPos)), new PointF(m_DrawAxisRect.Right + m_MajorTickLength/2,(float)(screenPos)));
						tempWorld = Math.Pow(10,y);
						
						// Log labels are neither divided by the exponent nor rounded; they are
						// only normalised when that is enabled.
						if(m_normalize)
							tempWorld = tempWorld/this.m_TheTransform.m_ymax;
						
						// With far alignment, the label text ends at the right edge of the label
						// column, as the linear labels do.
						DrawLabel(grfx, (float)(tempWorld),m_DrawLabelRect.Right,(float)(screenPos));
						// Minor ticks for 2 to 9 are drawn in every decade except the last, at
						// log10(k) of one decade's height above its major tick; with height 300
						// and 3 steps, tick 2 sits about 30 pixels up.
						if(m_bDrawMinorTicks && index<m_nLargeTickCount-1)
						{
							for(index2=2;index2<=9;index2++)
							{
								minorPos = screenPos - ChartArea.Height/(m_nLargeSteps)*Math.Log10(index2);
								grfx.DrawLine(TickPen, new PointF(m_DrawAxisRect.Right - m_MinorTickLength/2, (float)(minorPos)), new PointF(m_DrawAxisRect.Right,(float)(minorPos)));
								minorPos = 0;
							}
						}
					}
				}

				grfx.ResetClip();
			}
			catch(Exception){}
		}

		#endregion

#region DrawText-Y Axis & Tick Labels
		/// <summary>
		/// Draws DescText rotated vertically inside the description column, centred along its
		/// height; Draw must have laid out that column first.
		/// </summary>
		public void DrawDescriptionText(Graphics grfx)
		{
			//Draw the Description Text first
			StringFormat titleFormat	= new StringFormat();
			titleFormat.Alignment		= StringAlignment.Center;   //Horizontal Center
			titleFormat.LineAlignment	= StringAlignment.Far;
			titleFormat.FormatFlags		= StringFormatFlags.DirectionVertical;

			grfx.DrawString(m_DescText, this.m_DescTextFont, m_DescTextBrush, m_DrawDescTextRect, titleFormat);
		}	

		/// <summary>
		/// Formats the value with float.ToString, so the current culture's decimal separator
		/// applies; the text is drawn with TextBrush, right-aligned to xPos and centred vertically
		/// on yPos.
		/// </summary>
		public void DrawLabel(Graphics grfx,float yWorld,float xPos, float yPos)
		{
			//Draw the tick mark Text
			SolidBrush txtBrush = new SolidBrush(Color.Black);
			StringFormat format	= new StringFormat();
			format.Alignment		= StringAlignment.Far;
			format.LineAlignment	= StringAlignment.Center;			

			string sLabel;
			sLabel = yWorld.ToString();

			grfx.DrawString(sLabel, this.m_LabelTextFont, this.TextBrush, xPos,yPos, format);
		}

		#endregion

		#region Map World & Screen

		#endregion 

		#region YAxis Calculations
		/// <summary>
		/// Sums half a major tick plus 1, the width of "0000.00", one description-font height, and
		/// 1 more; with the default tick length, that is 7 pixels plus the two text sizes.
		/// </summary>
		public float CalculateYAxisDrawRectWidth(Graphics grfx)
			{
				float retVal = 0;
				retVal+= this.m_MajorTickLength/2+1; //The ticks + Some gap between axis and text
				retVal += grfx.MeasureString("0000.00",this.m_LabelTextFont).Width;
				//We have to flip the normal width of the font because of vertical text: 
				retVal += this.m_DescTextFont.GetHeight(grfx);
				retVal ++; //extra to be safe

				return retVal;
			}

		#endregion

		
		#endregion

		#region Protected and Internal Methods

		/// <summary>
		/// Updates the internal drawing tools based on the current
		/// setting of graph colors etc. 
		/// </summary>
		protected override void UpdateDrawingTools() 
		{  
			// Rebuilds all four tools from the current colors and widths; every color and width
			// setter calls this, so changing one value replaces all four tools.
			m_DescTextBrush = new SolidBrush(DescTextColor);
			TextBrush = new SolidBrush(LabelTextColor);
			LinePen = new Pen(LineColor, LineWidth);
			TickPen = new Pen(TickColor, TickWidth);
		}

		#endregion

		#region Public Properties
		public string Unit
		{
			set
			{
				m_Unit = value;
			}
			get
			{
				return m_Unit;
			}
		}
		public EScalingType EScaling
		{
			set
			{
				m_eScaling = value;
			}
			get
			{
				return m_eScaling;
			}
		}
		public bool EnableZoom
		{
			set
			{
				m_bEnableZoom = value;
			}
			get
			{
				return m_bEnableZoom;
			}
		}
		
		/// <summary>
		/// Assigns only when the value differs; a change triggers nothing else.
		/// </summary>
		public PointF StartPoint
		{
			get{return m_StartPoint;}
			set
			{
				if(!m_StartPoint.Equals(value))
				{
					m_StartPoint = value;				
				}
			}
		}
		public PointF EndPoint
		{
			get{return m_EndPoint;}
			set
			{
				if(! m_EndPoint.Equals(value))
				{
					m_EndPoint = value;				
				}
			}
		}		

		/// <summary>
		/// Write-only; a value that is not below the current end resets the start to 0, so with end
		/// 1000, setting 1500 gives 0.
		/// </summary>
		public double WBegin
		{
			set
			{
				if(value<m_wEnd)
				{
					m_wBegin = value;
				}
				else
					m_wBegin = 0.0;
			}
		}
		/// <summary>
		/// Accepts only values above the current start; otherwise the end becomes 0, which can
		/// leave it below a positive start.
		/// </summary>
		public double WEnd
		{
			set
			{
				if(value>m_wBegin)
					m_wEnd = value;	
				else
					m_wEnd = 0.0;
			}
		}
		public RectangleF ChartArea
		{
			set
			{
				m_ChartArea = value;
			}
			get
			{
				return m_ChartArea;
			}
		}
		
		public int MaxMinorTicks
		{
			set
			{
				m_nMaxMinorTicks = value;
				this.m_AxisCalculator.MaxMinorTicks = value;
			}
			get
			{
				return m_nMaxMinorTicks;
			}
		}
		public int MaxMajorTicks
		{
			set
			{
				m_nMaxMajorTicks = value;
				this.m_AxisCalculator.MaxMajorTicks = value;
			}
			get
			{
				return m_nMaxMajorTicks;
			}
		}
		public bool DrawMinorTicks
		{
			set
			{
				m_bDrawMinorTicks = value;
			}
			get
			{
				return m_bDrawMinorTicks;
			}
		}
		//************************
		//Color
		//************************
		public Pen TickPen
		{
			set
			{
				m_TickPen = value;
			}
			get
			{
				return m_TickPen;
			}
		}
		public Pen LinePen
		{
			set
			{
				m_LinePen = value;
			}
			get
			{
				return m_LinePen;
			}
		}
		public Color LineColor
		{
			set
			{
				m_LineColor = value;				
				UpdateDrawingTools();
			}
			get
			{
				return m_LineColor;
			}
		}
		public Color TickColor
		{
			set
			{
				m_TickColor = value;
				UpdateDrawingTools();
			}
			get
			{
				return m_TickColor;
			}
		}
		public Color LabelTextColor
		{
			set
			{
				m_LabelTextColor = value;
				UpdateDrawingTools();
			}
			get
			{
				return m_LabelTextColor;
			}
		}
		public Color DescTextColor
		{
			set
			{
				m_DescTextColor = value;
				UpdateDrawingTools();
			}
			get
			{
				return m_DescTextColor;
			}
		}
		//************************
		
		public float LineWidth
		{
			set
			{
				m_LineWidth = value;
				UpdateDrawingTools();
			}
			get
			{
				return m_LineWidth;
			}
		}
		public float TickWidth
		{
			set
			{
				m_TickWidth = value;
				UpdateDrawingTools();
			}
			get
			{
				return m_TickWidth;
			}
		}


		/// <summary>
		/// The brush DrawLabel uses for tick labels; UpdateDrawingTools replaces it with one built
		/// from LabelTextColor.
		/// </summary>
		public SolidBrush TextBrush
		{
			set
			{
				m_LabelTextBrush = value;
			}
			get
			{
				return m_LabelTextBrush;
			}
		}
		public int MajorTickLength
		{
			set
			{
				m_MajorTickLength = value;
			}
			get
			{
				return m_MajorTickLength;
			}
		}
		public int MinorTickLength
		{
			set
			{
				m_MinorTickLength = value;
			}
			get
			{
				return m_MinorTickLength;
			}
		}
		public RectangleF DrawAxisRect
		{
			set
			{
				m_DrawAxisRect = value;			
			}
			get
			{
				return m_DrawAxisRect;
			}
		}
		//*********************
		public string DescText
		{
			set
			{
				m_DescText = value;
			}
			get
			{
				return m_DescText;
			}
		}
		//*********************
		public Font FontLabelText
		{
			// Draw and CalculateYAxisDrawRectWidth also measure this font to size the label
			// column.
			set
			{
				m_LabelTextFont = value;				
				UpdateDrawingTools();
			}
			get
			{
				return m_LabelTextFont;
			}
		}
		public Font FontDescText
		{
			set
			{
				m_DescTextFont = value;
			}
			get
			{
				return m_DescTextFont;
			}
		}
		/// <summary>
		/// Shares its field with EScaling; either property switches Draw between linear and log
		/// ticks.
		/// </summary>
		public EScalingType YScaling
		{
			set
			{
				m_eScaling	= value;
			}
			get
			{
				return m_eScaling;
			}
		}
		public EAxisFormat AxisFormat
		{
			set
			{
				m_eAxisFormat = value;
			}
			get
			{
				return m_eAxisFormat;
			}
		}

		#endregion
	}	
}
