using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using CommonDataStructures.SISystem;

namespace ChartControl
{
	/// <summary>
	/// Diese Klasse implementiert die x-Achse der Knickdiagramme
	/// </summary>
	public class XAxis : ChartItem
	{
		internal RALVONOChartControl m_Container;
		//protected enum
		protected EScalingType	m_eScaling;
		protected EAxisFormat	m_eAxisFormat;

		//Variablen für Datenbereiche und Koordinaten
		protected double		m_wBegin;			//win
		protected double		m_wEnd;				//win
		protected PointF		m_StartPoint;		//vp
		protected PointF		m_EndPoint;			//vp
		protected RectangleF	m_ChartArea;		//vp

		//Zeichenbereiche
		protected RectangleF	m_DrawAxisRect;
		protected RectangleF	m_DrawLabelRect;
		protected RectangleF	m_DrawDescTextRect;
		
		//Anzahl der Stellen für die Ticks auf den Achsen
		protected int			m_nSmallTickCount;
		protected int			m_nLargeTickCount;
		protected int			m_nMaxMinorTicks;
		protected int			m_nMaxMajorTicks;

		//Anzahl Kästchen zwischen 2 Ticks
		protected double		m_nLargeSteps;
		protected double		m_nSmallSteps;
		protected double		m_dLargePixelInterval;
		protected double		m_dSmallPixelInterval;

		//Flags
		protected bool			m_bDrawMinorTicks;
		protected bool			m_bShowNiceTicks;
		
		//Achsenbeschriftung
		protected Pen			m_LinePen;
		protected Pen			m_TickPen;
		protected float			m_LineWidth;
		protected float			m_TickWidth;
		protected SolidBrush	m_LabelTextBrush;
		protected SolidBrush	m_UnitTextBrush;
		protected Color			m_LabelTextColor;
		protected Color			m_LineColor;
		protected Color			m_UnitTextColor;
		protected Color			m_TickColor;
		protected Font			m_UnitTextFont;
		protected Font			m_LabelTextFont;
		
		//TickLängen
		protected int			m_MajorTickLength;
		protected int			m_MinorTickLength;
		
		//Boolean parameter
		protected bool			m_bEnableZoom;

		//texts
		protected string m_Unit = "";
		protected string m_UnitText;
		protected string m_DescText;
		private StringAlignment m_TextAlignmentUnit = StringAlignment.Far;
		private StringAlignment m_TextAlignmentXDescription;

		// some math routines
		protected LMSQuantity m_Quantity;
		protected ChartAxisCalculator m_AxisCalculator;

		public XAxis()
		{
			m_eAxisFormat = EAxisFormat.eScientific; //(our new default setting for the chartcontrol form !)
			m_AxisCalculator = new ChartAxisCalculator();
			m_StartPoint  = new PointF(0, 0);
			m_EndPoint    = new PointF(0, 0);
			m_DrawDescTextRect = new RectangleF();
			m_DrawLabelRect = new RectangleF();
			m_eScaling = EScalingType.eNormal;
			m_wBegin=0;
			m_wEnd=0;
			// The calculator keeps its own copies of these limits; the MaxMinorTicks and
			// MaxMajorTicks setters update both sides.
			m_AxisCalculator.MaxMajorTicks=m_nMaxMajorTicks = 15; //dafault value
			m_AxisCalculator.MaxMinorTicks=m_nMaxMinorTicks = 4; //dafault value
			m_AxisCalculator.LargeTickCount=m_nLargeTickCount = 10;	//default value
			// Small ticks count 10 * 4 = 40 by default, so each large interval can hold up to 4
			// small ones.
			m_AxisCalculator.SmallTickCount=m_nLargeTickCount *m_nMaxMinorTicks; 
			m_MinorTickLength= 6;
			m_MajorTickLength= 10;
			m_ChartArea.Width = 400; //dafault
			m_ChartArea.Height = 300; //default
			DrawMinorTicks = true;
			m_bShowNiceTicks = false;
			LineWidth = 1.0f;
			TickWidth = 1.0f;
			DescTextColor = SystemColors.WindowText;
			LineColor = SystemColors.WindowText;
			TickColor = SystemColors.WindowText;
			LabelTextColor = SystemColors.WindowText;
			m_UnitTextBrush = new SolidBrush(DescTextColor);
			TextBrush = new SolidBrush(LabelTextColor);
			LinePen = new Pen(LineColor, LineWidth);
			TickPen = new Pen(TickColor, TickWidth);
			//default fonts
			m_UnitTextFont = new Font("Arial", 10, FontStyle.Regular);
			m_LabelTextFont = new Font ("Arial",7,FontStyle.Regular);
			m_Quantity = new LMSQuantity();
			UnitText = "";
		}

		/// <summary>
		/// Reads range and geometry from the shared transform on every call, so the axis follows
		/// zoom and panning without being notified. All exceptions are swallowed; after a failure
		/// the clip set here is not reset.
		/// </summary>
		public override void Draw (Graphics grfx) 
		{
			try 
			{
				if (m_TheTransform==null)
					return;
				WBegin = m_TheTransform.m_xmin;
				WEnd = m_TheTransform.m_xmax;
				StartPoint = m_TheTransform.Origin;
				EndPoint = m_TheTransform.EndPoint_X; //X-Achsen-Ende in U.K.-Koord ist 0
				
				// to be used in some scalings / reevaluated in appropriate cases
				m_Quantity.Value = m_wEnd - m_wBegin; // the width of the currently displayed value range. (e.g. to be 10^exp for the normed value !)

				double		labelValue, dx, dy;
				int exp = 0; //default value
				
				switch (this.m_eAxisFormat) 
				{
					case EAxisFormat.eScientific:
						double worldRatio = (this.EndPoint.X - this.StartPoint.X) / this.ChartArea.Width;

						// Labels are later divided by 10^exp, so the unit text must name the same
						// power; exp stays 0 in eNormal format.
						exp = m_Quantity.GetNiceExponent (m_wEnd - m_wBegin);
						if (this.m_Unit.CompareTo ("") == 0) // no unit specified
						{
							UnitText = m_Quantity.GetScientificNominator ((m_wEnd - m_wBegin));
						}
						else if (this.m_Unit.CompareTo ("s") == 0 && exp >= 3) 
						{
							UnitText = m_Quantity.GetScientificNominator ((m_wEnd - m_wBegin));
							UnitText += " s"; // unit specified
						}
						else 
						{
							UnitText = m_Quantity.GetPotentialBaseUnit ((m_wEnd - m_wBegin), m_Unit);
						}
						break;
					case EAxisFormat.eNormal:
						// no measurement unit specified
						break;
				}
			
				m_DrawAxisRect.X = ChartArea.Left-1;
				m_DrawAxisRect.Y = ChartArea.Bottom;
				m_DrawAxisRect.Width = ChartArea.Width+2;
				// The extra pixel keeps the ticks off the border line of the chart area.
				m_DrawAxisRect.Height = MajorTickLength/2+1; //+1 to avoid overlapping with the border of the chart area
				
				m_DrawLabelRect.X = m_DrawAxisRect.X-20;
				m_DrawLabelRect.Y = m_DrawAxisRect.Bottom ;
				// The label strip is 20 pixels wider on each side so centred labels at the axis
				// ends are not clipped.
				m_DrawLabelRect.Width = m_DrawAxisRect.Width + 40; // the margin to enlarge in left and right direction
				m_DrawLabelRect.Height = m_LabelTextFont.GetHeight(grfx)+2;

				m_DrawDescTextRect.Y = (int) m_DrawLabelRect.Bottom; 
				m_DrawDescTextRect.X = m_DrawAxisRect.Left;
				m_DrawDescTextRect.Width = m_DrawAxisRect.Width;
				m_DrawDescTextRect.Height = (int)(2*m_UnitTextFont.GetHeight(grfx));

				// The clip joins the axis, label, description and chart rectangles; anything drawn
				// outside them is cut.
				grfx.SetClip (m_DrawAxisRect);
				grfx.SetClip (m_DrawLabelRect, CombineMode.Union);
				grfx.SetClip (m_DrawDescTextRect,CombineMode.Union);
				grfx.SetClip (m_ChartArea,CombineMode.Union);
				
				CalculateXAxisDrawRectHeight(grfx);
				this.m_AxisCalculator.VisibleWidth = this.ChartArea.Width;
				// Tick intervals must be computed before the loops, which read
				// LargeWorldTickInterval and SmallWorldTickInterval.
				m_AxisCalculator.CalculateIntermediates(m_wBegin, m_wEnd, m_EndPoint.X-m_StartPoint.X);

				DrawDescriptionText (grfx);

				//-----------------------------------------------------------------------
				//Zeichnen der x- Achse
				//-----------------------------------------------------------------------
				//achse
				grfx.DrawLine (LinePen,StartPoint.X, m_DrawAxisRect.Top, EndPoint.X, m_DrawAxisRect.Top);

				//draw large and small ticks
				if (this.m_eScaling == EScalingType.eNormal) 
				{
					//labelValue for x= -50 will be used to calculate the N-th large tick before the
					//current window/viewport position
					double x_RCS = m_TheTransform.TransScreenToWorld_X(-50);
					//calc first numer of a must tick which have to set before the into the wiev window moved position
					int i = (int)((x_RCS-m_wBegin) / m_AxisCalculator.LargeWorldTickInterval);
					//set it back to 0 if i<0
					i = System.Math.Max( i,0);
					// i is now the number of Intervals * tickwidth

					for (int k=i; k<m_AxisCalculator.LargeTickCount; k++)
					{
						labelValue = m_wBegin + k * m_AxisCalculator.LargeWorldTickInterval;
						dx = m_TheTransform.TransWorldToScreen_X ( labelValue);
						// Example: value 2500 with exp 3 gives the label 2.5; rounding to two
						// decimals removes float noise.
						labelValue = labelValue / System.Math.Pow (10,exp);
						labelValue = System.Math.Round(labelValue,2);
						if (!this.m_bShowNiceTicks)
						{
							grfx.DrawLine (TickPen, (float)dx, m_DrawAxisRect.Y, (float) dx, m_DrawAxisRect.Y + m_MajorTickLength/2);
							DrawLabel (grfx, (float)labelValue, (float)dx, m_DrawLabelRect.Top);
						}
						else if (this.IsNiceNumber (labelValue))
						{
							grfx.DrawLine (TickPen, (float)dx, m_DrawAxisRect.Y, (float) dx, m_DrawAxisRect.Y + m_MajorTickLength/2);
							DrawLabel (grfx, (float)labelValue, (float)dx, m_DrawLabelRect.Top);
						}

						// Stops 50 pixels past the right edge; later ticks would be clipped
						// anyway.
						if (dx > m_DrawAxisRect.Right + 50 ) 
							break; // we are destroyed by clippings anyway

					}

					//small ticks
					if (DrawMinorTicks == true) 
					{
						double x_RYS = m_TheTransform.TransScreenToWorld_X (-50); 
						//calc first numer of a must tick which have to set before the into the wiev window moved position
						i = (int) ((x_RYS-m_wBegin) / m_AxisCalculator.SmallWorldTickInterval) ;
						if (i<0) //to avoid a negative tick number - we dont need to draw ticks that are left to the starting point
							i = 0;

						for (int k=i; k<m_AxisCalculator.SmallTickCount; k++)
						{
							labelValue = m_wBegin + k * m_AxisCalculator.SmallWorldTickInterval;				
							dx = m_TheTransform.TransWorldToScreen_X (labelValue);
							// Small ticks stop at the axis end point, while large ticks run on to
							// the 50 pixel margin.
							if (dx <= EndPoint.X) //otherwise do not draw (easier to cliping algorithm, but damn inefficient)
								grfx.DrawLine (TickPen,(float)dx, m_DrawAxisRect.Y, (float)dx, m_DrawAxisRect.Y + m_MinorTickLength/2);
							else
								break;

							if (dx > m_DrawAxisRect.Right + 50) 
								break; // we are destroyed by clippings anyway
						}
					}
				} 
				//draw large and small ticks
				//for logarithmic scaling of x-axis
				else if (m_eScaling == EScalingType.eLog) 
				{
					// wertebereich angeben
					double maxValue = 0, minValue = 0, value =0, dLog = 0;
					// Decades run from floor(log10 begin) to floor(log10 end): 5..2000 gives 0..3,
					// so three steps and four large ticks at 1, 10, 100, 1000.
					if (m_wEnd > 0 && m_wBegin > 0) 
					{
						maxValue = System.Math.Log10(m_wEnd);
						minValue = System.Math.Log10(m_wBegin);
						maxValue = System.Math.Floor (maxValue);
						minValue = System.Math.Floor (minValue);
						m_nLargeSteps = maxValue - minValue;	// Anzahl der Zehnerpotenzen
						if (m_nLargeSteps < 1)
							m_nLargeSteps = 1;
						m_nLargeTickCount = (int) this.m_nLargeSteps + 1;
					}
					else // set a default value
					{
						// With a nonpositive bound, five decades from 10^0 are drawn regardless of
						// the range.
						m_nLargeSteps = 5;
						m_nLargeTickCount = (int) m_nLargeSteps + 1;
					}

					//Zeichnen der Ticks
					for (int i = 0; i < m_nLargeTickCount; i++) 
					{
						dLog = (minValue + i);
						//for screen pixel place of large tick
						//screen postion = Startpoint + i * (Pixbreite / Anzahl der Zehnerpotenzen)
						dx = m_StartPoint.X + i * ChartArea.Width / m_nLargeSteps;
						grfx.DrawLine (TickPen,(float)dx, m_DrawAxisRect.Top - m_MajorTickLength/2,
							(float)dx, m_DrawAxisRect.Top + m_MajorTickLength/2);
						value = System.Math.Pow (10, dLog);
						DrawLabel (grfx, (float)value, (float)dx, m_DrawAxisRect.Top + m_MajorTickLength/2);

						//Zeichen der Zwischenlinien
						//10er-Logarithmus von 10 = 1, 10er-Logarithmus von 100 = 2, 10-Log v.1000 = 3..
						//--> Zeichenende bei 9 erreicht, da sonst wieder ein großer Tick gezeichnet wird (überflüssig)
						if (this.DrawMinorTicks && i < (m_nLargeTickCount-1))
						{
							// Minor ticks at log10(2..9) of a decade; 10 is left out because it is
							// the next large tick. The last decade gets none.
							for (double x = 2.0 ; x <= 9.0; x += 1.0)
							{
								//ist Verhältnis:
								//ChartAreaWidth(verfügbare Breite auf dem Bildschirm) / Anzahl der Zehnerpotenzen = 
								//Screen pixel breite / Anzahl der Zehnerpotenzen
								dy = dx + (ChartArea.Width/m_nLargeSteps) * System.Math.Log10(x);
								grfx.DrawLine (TickPen, (float)dy, m_DrawAxisRect.Top - m_MinorTickLength/2,
										(float)dy, m_DrawAxisRect.Top + m_MinorTickLength/2);
								dy = 0;
							}
						}
					}
				}
				grfx.ResetClip();
			} 
			catch 
			{

			}
		}

		/// <summary>
		/// Inquires if the passed number is a handy one, according to the recent calculations of the
		/// RALVONONumber class
		/// </summary>
		private bool IsNiceNumber (double val)
		{
			m_Quantity.Value = val;
			// A value counts as nice when its normed form has no fractional part.
			return (m_Quantity.NormedValue.FractionValue == 0);
		}
		public float CalculateXAxisDrawRectHeight(Graphics grfx) 
		{
			float	xAxisRectHeight = 0;

			// Must match the heights used in Draw: half the major tick, one label line and two
			// description lines.
			xAxisRectHeight += m_MajorTickLength / 2 ;		//Länge der Ticks
			xAxisRectHeight += m_LabelTextFont.GetHeight(grfx);	//Höhe der Achsenbeschriftung
			xAxisRectHeight += m_UnitTextFont.GetHeight(grfx)*2;	//2x Höhe der Einheitenbeschriftung
			return xAxisRectHeight;
		}

		public void DrawDescriptionText (Graphics grfx)
		{ 
			StringFormat	format = new StringFormat();
			string			UnitString;
			
			//X-Achseneinheit wird LinksUnten gezeichnet
			UnitString = "[" + m_UnitText + "]";
			
			format.Alignment = TextAlignmentUnit;
			// Both strings share the description rectangle and differ only in horizontal
			// alignment.
			format.LineAlignment = StringAlignment.Near; // muss so sein, sonst wird nichts gezeichnet

			grfx.DrawString (UnitString, m_UnitTextFont, m_UnitTextBrush, m_DrawDescTextRect, format);

			//Beschriftung... wird zentriert gezeichnet
			format.LineAlignment = StringAlignment.Near;
			format.Alignment = TextAlignmentDescription;

			grfx.DrawString (m_DescText, m_UnitTextFont, m_UnitTextBrush, m_DrawDescTextRect, format);
		}

		protected void DrawLabel (Graphics grfx, float xWorld, float xScreen, float y)
		{
			StringFormat	format = new StringFormat();
			String			LabeValue = xWorld.ToString();
			// Width is estimated at 2.7 pixels per character, excluding the decimal point.
			float ScreenPixelTextLength = 2.7f * LabeValue.Replace(".","").Length;
			
			// Labels closer than 45 pixels plus their estimated width to the left edge are
			// skipped, which keeps them off the vertical axis.
			if ((xScreen - 45.0f) > ScreenPixelTextLength)
			{
				if (m_Container!=null)
					if (m_Container.Width-xScreen<ScreenPixelTextLength)
						return; // we are out of bounds according
				
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Near; // zwingend so! wird nichts gezeichnet

				grfx.DrawString (LabeValue, m_LabelTextFont, m_LabelTextBrush, xScreen, y, format);
			}
		}

		/// <summary>
		/// Replaces brushes and pens on every colour or width change; the old objects are not
		/// disposed.
		/// </summary>
		protected override void UpdateDrawingTools() 
		{
			//Ticks & Schriftzüge
			m_UnitTextBrush = new SolidBrush (this.DescTextColor);
			this.TextBrush = new SolidBrush (this.LabelTextColor);

			//Achsenfarben
			this.LinePen = new Pen (this.LineColor, this.LineWidth);
			this.TickPen = new Pen (this.TickColor, this.TickWidth);
		}
		public bool ShowNiceTicks 
		{
			set
			{
				this.m_bShowNiceTicks = value;
				// Only the nice major ticks are drawn, so minor ticks are turned off with them;
				// turning nice ticks off does not restore them.
				if (value) 
					this.m_bDrawMinorTicks = false; // will confuse.-)
			}
		}
		/// <summary>
		/// x axis scale unit text
		/// </summary>
		public string Unit
		{
			get 
			{
				return m_Unit;
			}
			set 
			{
				m_Unit = value;
			}
		}
		/// <summary>
		/// x-Achsenbereich darf vergrößert- verkleinert werden
		/// </summary>
		public bool EnableZoom
		{
			set
			{
				this.m_bEnableZoom = value;
			}
			get
			{
				return this.m_bEnableZoom;
			}

		}

		#region Properties
		public PointF StartPoint
		{
			set
			{
				if (!m_StartPoint.Equals(value))
				{
					m_StartPoint = value;
				}
			}
			get
			{
				return m_StartPoint;
			}
		}

		public PointF EndPoint
		{
			set
			{
				if (!m_EndPoint.Equals(value))
				{
					m_EndPoint = value;
				}
			}
			get
			{
				return m_EndPoint;
			}
		}

		public double WBegin
		{
			set
			{
				if (value != m_wBegin)
				{
					m_wBegin = value;
				}
			}
			get
			{
				return m_wBegin;
			}
		}

		public double WEnd
		{
			set
			{
				if (value != m_wEnd)
				{
					m_wEnd = value;
				}
			}
			get
			{
				return m_wEnd;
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
				m_AxisCalculator.MaxMinorTicks=value;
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
				m_AxisCalculator.MaxMajorTicks=value;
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
				m_UnitTextColor = value;
				UpdateDrawingTools();
			}
			get
			{
				return m_UnitTextColor;
			}
		}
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
		public string UnitText
		{
			set
			{
				m_UnitText = value;
			}
			get
			{
				return m_UnitText;
			}
		}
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

		public StringAlignment TextAlignmentUnit 
		{
			set
			{
				m_TextAlignmentUnit = value;
			}
			get
			{
				return m_TextAlignmentUnit;
			}
		}

		public StringAlignment TextAlignmentDescription
		{
			set
			{
				m_TextAlignmentXDescription = value;
			}
			get
			{
				return m_TextAlignmentXDescription;
			}
		}

		public Font FontLabelText
		{
			set
			{
				m_LabelTextFont = value;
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
				m_UnitTextFont = value;
			}
			get
			{
				return m_UnitTextFont;
			}
		}
		/// <summary>
		/// gibt an, ob X-Achse eine Normal- oder logarithmische Skalierung
		/// darstellen soll
		/// -
		/// indicates a linear or logarithmic scaling of the x-axis
		/// </summary>
		public EScalingType XScaling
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
		/// <summary>
		/// gibt die Anzeigweise der Zahlenwerte an
		/// -
		/// indicates the labels display formatting (default: scientific formatting)
		/// </summary>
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
