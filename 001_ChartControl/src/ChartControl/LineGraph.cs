/*
 * Converts an array of world-coordinate points to screen pixels through the shared transform and
 * draws them as a polyline. The line is split into separate runs at the indices in Pauses, and
 * each point can carry a marker. Draw sets m_ChartArea from the transform, clips to it and calls
 * CalcScreenPoints, which also counts the points inside m_ChartArea. It then passes the pixel
 * array to DrawCurve, which draws the line and then the markers. Subclasses fill m_DataPoints in
 * PrivateCalcGraph or through XYWorldData, and pens and brushes are rebuilt by UpdateDrawingTools
 * whenever a colour, width or dash style property changes.
 */
namespace ChartControl
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using SoftwarePatterns;

	/// <summary>
	/// The LineGraph class draws a set of XY world points as a connected
	/// line, optionally interrupted at pause indices and decorated with
	/// data point markers.
	/// </summary>
	public class LineGraph : ChartItem, ILineGraph
	{
		public LineGraph()
		{
			m_eXScaling = EScalingType.eNormal;
			m_eYScaling = EScalingType.eNormal;
			m_eZScaling = EScalingType.eNormal;
			m_nCount = 0;
			m_LineColor = Color.Green;
			m_MarkerBoundsColor = Color.Green;
			m_MarkerColor = m_LineColor;
			m_LineWidth = 2f;
			m_LinePen = new Pen( m_LineColor, m_LineWidth );
			m_LinePenWithSolidStyle = new Pen( m_LineColor, m_LineWidth );
			m_DataPen = new Pen( Color.Black, 1f );
			m_FillerBrush = new SolidBrush( m_MarkerColor );
			m_bShowDataMarker = false;
			m_DataMarker = eDataPointMark.Square;
			m_ChartArea = new RectangleF();
			// With this default of 40, markers appear automatically whenever 40 or fewer points
			// fall inside the chart area, even when ShowDataMarkers is false.
			m_nMaxVisibleDataPoints = 40;
			m_nCurrentVisiblePoints = 0;
			m_bMarkActivePoint = false;
			m_nActivePoint = 0;
			m_cMarkActiveColor = Color.Black;
		}

		public override void Draw( Graphics grfx )
		{
			// Every exception raised while drawing is caught and dropped here, so none reaches the
			// caller.
			try
			{
				if( m_TheTransform == null )
					return;
				// m_ChartArea must be refreshed before CalcScreenPoints runs, because
				// CheckPointVisibility tests points against this field rather than against the
				// transform.
				m_ChartArea = m_TheTransform.ChartArea;
				grfx.SetClip( m_ChartArea, CombineMode.Replace );
				if( ValidData )
				{
					m_PixelDataPoints = CalcScreenPoints();
					DrawCurve( grfx, m_PixelDataPoints );
				}
				grfx.ResetClip();
			}
			catch
			{
			}
		}

		protected virtual void DrawCurve( Graphics grfx, PointF[] XYData )
		{
			try
			{
				int nPoints = XYData.GetLength(0);
				if( nPoints < 1 )
					return;
				// DrawLines needs at least two points, so a single point is drawn as a one-pixel
				// vertical stroke.
				if( nPoints == 1 )
				{
					// a single point is drawn as a tiny line
					grfx.DrawLine( m_LinePen, XYData[0], new PointF( XYData[0].X, XYData[0].Y + 1f ) );
				}
				else if( Pauses.Length > 0 )
				{
					// draw the curve in segments that end at the pause indices
					int start = 0;
					// Each pause index is the last point of a run, and the next run starts one
					// after it. Example: 10 points with Pauses {3, 6} give runs 0-3, 4-6 and 7-9;
					// the last run exists because once the pauses are used up, end becomes nPoints
					// - 1.
					int pauseIndex = 0;
					while( start < nPoints )
					{
						uint end = (uint)( nPoints - 1 );
						if( pauseIndex < m_Pauses.Length )
							end = m_Pauses[pauseIndex];
						// A pause index past the data is clamped to the last point, which ends the
						// loop after that run.
						if( end >= (uint)nPoints )
							end = (uint)( nPoints - 1 );
						// An index lower than start, as from unsorted or repeated pauses, yields
						// no run; only pauseIndex advances.
						if( end >= start )
						{
							PointF[] segment = new PointF[end - start + 1];
							int k = 0;
							for( int j = start; j <= end; j++ )
							{
								segment[k] = XYData[j];
								k++;
							}
							start = (int)end + 1;
							// A run of one point, e.g. run 4-4 from Pauses {3, 4}, is drawn as the
							// same one-pixel stroke used for a lone point.
							if( segment.Length == 1 )
								grfx.DrawLine( m_LinePen, segment[0], new PointF( segment[0].X, segment[0].Y + 1f ) );
							else
								grfx.DrawLines( m_LinePen, segment );
						}
						pauseIndex++;
					}
				}
				else
				{
					grfx.DrawLines( m_LinePen, XYData );
				}
				// Markers are drawn when ShowDataMarkers is set or when the visible count from
				// CalcScreenPoints is at most MaxVisibleDataPoints.
				if( m_bShowDataMarker || m_nCurrentVisiblePoints <= m_nMaxVisibleDataPoints )
					DrawMarkers( grfx, XYData );
			}
			catch( Exception e )
			{
				// Failures in curve drawing are written to a DebugTracer instead of being
				// rethrown.
				DebugTracer tracer = new DebugTracer();
				tracer.Write( e );
				tracer.Trace();
			}
			finally
			{
				for( int i = 0; i < m_PixelDataPoints.GetLength(0); i++, i++ )
					m_PixelDataPoints[i] = new PointF( 0f, 0f );
			}
		}

		protected virtual void DrawMarkers( Graphics grfx, PointF[] XYData )
		{
			PointF[] triangle = new PointF[3];
			// MarkerBoundsColor is read on every call, so its setter does not need
			// UpdateDrawingTools.
			Pen boundsPen = new Pen( m_MarkerBoundsColor );
			for( int i = 0; i < XYData.GetLength(0); i++ )
			{
				switch( m_DataMarker )
				{
					// Every shape is centred on the pixel point; the open and filled circles and
					// squares use a 4-pixel box offset by 2.
					case eDataPointMark.Circle:
						grfx.DrawEllipse( boundsPen, XYData[i].X - 2f, XYData[i].Y - 2f, 4f, 4f );
						break;
					case eDataPointMark.FilledCircle:
						grfx.FillEllipse( m_FillerBrush, XYData[i].X - 2f, XYData[i].Y - 2f, 4f, 4f );
						grfx.DrawEllipse( boundsPen, XYData[i].X - 2f, XYData[i].Y - 2f, 4f, 4f );
						break;
					case eDataPointMark.Square:
						grfx.DrawRectangle( boundsPen, XYData[i].X - 2f, XYData[i].Y - 2f, 4f, 4f );
						break;
					case eDataPointMark.FilledSquare:
						grfx.FillRectangle( m_FillerBrush, XYData[i].X - 2f, XYData[i].Y - 2f, 4f, 4f );
						// The outline is 5 pixels wide, half a pixel larger on each side than the
						// fill, so it stays visible around it.
						grfx.DrawRectangle( boundsPen, XYData[i].X - 2.5f, XYData[i].Y - 2.5f, 5f, 5f );
						break;
					case eDataPointMark.Cross:
						grfx.DrawLine( boundsPen, XYData[i].X - 2.5f, XYData[i].Y - 2.5f, XYData[i].X + 2.5f, XYData[i].Y + 2.5f );
						grfx.DrawLine( boundsPen, XYData[i].X - 2.5f, XYData[i].Y + 2.5f, XYData[i].X + 2.5f, XYData[i].Y - 2.5f );
						break;
					case eDataPointMark.Triangle:
						// The apex is 3 pixels above the point and the base is 3 pixels below and
						// 6 wide; one triangle array is reused for every point.
						triangle[0].X = XYData[i].X;
						triangle[0].Y = XYData[i].Y - 3f;
						triangle[1].X = XYData[i].X - 3f;
						triangle[1].Y = XYData[i].Y + 3f;
						triangle[2].X = XYData[i].X + 3f;
						triangle[2].Y = XYData[i].Y + 3f;
						grfx.DrawPolygon( boundsPen, triangle );
						break;
					case eDataPointMark.FilledTriangle:
						triangle[0].X = XYData[i].X;
						triangle[0].Y = XYData[i].Y - 3f;
						triangle[1].X = XYData[i].X - 3f;
						triangle[1].Y = XYData[i].Y + 3f;
						triangle[2].X = XYData[i].X + 3f;
						triangle[2].Y = XYData[i].Y + 3f;
						grfx.FillPolygon( m_FillerBrush, triangle, FillMode.Winding );
						grfx.DrawPolygon( boundsPen, triangle );
						break;
				}
				// ActivePoint is an index into the point array, not a pixel position; a 16-pixel
				// ring drawn with a 3-pixel pen circles that point.
				if( m_bMarkActivePoint && m_nActivePoint == i )
				{
					Pen activePen = new Pen( m_cMarkActiveColor, 3f );
					grfx.DrawEllipse( activePen, XYData[i].X - 8f, XYData[i].Y - 8f, 16f, 16f );
				}
			}
		}

		/// <summary>
		/// This function transforms the world data points into pixel points
		/// </summary>
		public virtual PointF[] CalcScreenPoints()
		{
			m_nCurrentVisiblePoints = 0;
			if( m_TheTransform == null )
				return null;
			// The result has one entry for each world point, including points outside the chart
			// area, so its indices match m_DataPoints and Pauses.
			PointF[] XYData = new PointF[m_DataPoints.GetLength(0)];
			for( int j = 0; j < m_DataPoints.Length; j++ )
			{
				// A scaling other than eNormal or eLog leaves that coordinate at 0.
				if( XScaling == EScalingType.eNormal )
					XYData[j].X = (float) m_TheTransform.TransWorldToScreen_X( m_DataPoints[j].X );
				else if( XScaling == EScalingType.eLog )
					XYData[j].X = (float) m_TheTransform.TransLogWorldToScreen_X( m_DataPoints[j].X );

				if( YScaling == EScalingType.eNormal )
					XYData[j].Y = (float) m_TheTransform.TransWorldToScreen_Y( m_DataPoints[j].Y );
				else if( YScaling == EScalingType.eLog )
					XYData[j].Y = (float) m_TheTransform.TransLogWorldToScreen_Y( m_DataPoints[j].Y );

				// This count feeds the marker threshold in DrawCurve.
				if( CheckPointVisibility( XYData[j] ) )
					m_nCurrentVisiblePoints++;
			}
			return XYData;
		}

		public override XYZBounds GetBounds()
		{
			XYZBounds Bnds = new XYZBounds();
			if( !ValidData )
				return Bnds;
			bool First = true;
			foreach( PointF pt in m_DataPoints )
			{
				if( First )
				{
					// The first point seeds both Min and Max; otherwise the default 0..0 bounds
					// would always be widened to include zero. Example: points (5,2) and (7,-1)
					// give X 5..7 and Y -1..2, with Z left at 0..0.
					Bnds.XBounds.Min = Bnds.XBounds.Max = pt.X;
					Bnds.YBounds.Min = Bnds.YBounds.Max = pt.Y;
					First = false;
					continue;
				}
				Bnds.CheckBounds( pt );
			}
			return Bnds;
		}

		protected bool CheckPointVisibility( PointF point )
		{
			bool Result = true;
			if( m_TheTransform != null )
			{
				// Screen Y grows downward, so Top is the smaller value and a visible point lies
				// between Top and Bottom.
				Result &= m_ChartArea.Left <= point.X && m_ChartArea.Right >= point.X;
				Result &= m_ChartArea.Bottom >= point.Y && m_ChartArea.Top <= point.Y;
			}
			else
				Result = false;
			return Result;
		}

		public override bool HasAutoScaleProperties()
		{
			return true;
		}

		protected override void UpdateDrawingTools()
		{
			// Only m_LinePen takes the dash style; m_LinePenWithSolidStyle keeps a solid line at
			// the same colour and width.
			m_LinePen = new Pen( m_LineColor, m_LineWidth );
			m_LinePenWithSolidStyle = new Pen( m_LineColor, m_LineWidth );
			m_LinePen.DashStyle = m_LineStyle;
			m_FillerBrush = new SolidBrush( m_MarkerColor );
		}

		/// <summary>
		/// Empty here; subclasses override it to fill m_DataPoints, and it must run before Draw for
		/// them to have data.
		/// </summary>
		public virtual void PrivateCalcGraph()
		{
		}

		public Color LineColor
		{
			get { return m_LineColor; }
			set
			{
				// Setting the line colour also overwrites the marker fill colour, so MarkerColor
				// must be set afterwards for the two to differ.
				m_LineColor = value;
				m_MarkerColor = value;
				UpdateDrawingTools();
			}
		}

		public Color MarkerBoundsColor
		{
			get { return m_MarkerBoundsColor; }
			set { m_MarkerBoundsColor = value; }
		}

		public DashStyle LineStyle
		{
			get { return m_LineStyle; }
			set
			{
				m_LineStyle = value;
				UpdateDrawingTools();
			}
		}

		public EScalingType XScaling
		{
			get { return m_eXScaling; }
			set { m_eXScaling = value; }
		}

		public EScalingType YScaling
		{
			get { return m_eYScaling; }
			set { m_eYScaling = value; }
		}

		public EScalingType ZScaling
		{
			get { return m_eZScaling; }
			set { m_eZScaling = value; }
		}

		public int MaxVisibleDataPoints
		{
			get { return m_nMaxVisibleDataPoints; }
			set { m_nMaxVisibleDataPoints = value; }
		}

		public bool ShowDataMarkers
		{
			get { return m_bShowDataMarker; }
			set { m_bShowDataMarker = value; }
		}

		public eDataPointMark DataMarker
		{
			get { return m_DataMarker; }
			set { m_DataMarker = value; }
		}

		public Color MarkerColor
		{
			get { return m_MarkerColor; }
			set
			{
				m_MarkerColor = value;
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

		public virtual PointF[] XYWorldData
		{
			get { return m_DataPoints; }
			set
			{
				// Assigning data also allocates a pixel buffer of the same length; a null array
				// throws here.
				m_nCount = value.GetLength(0);
				m_PixelDataPoints = new PointF[m_nCount];
				m_DataPoints = value;
			}
		}

		/// <summary>
		/// Indices into the point array that end each line run; an empty array draws one continuous
		/// line.
		/// </summary>
		public virtual uint[] Pauses
		{
			get { return m_Pauses; }
			set { m_Pauses = value; }
		}

		public bool MarkActivePoint
		{
			get { return m_bMarkActivePoint; }
			set { m_bMarkActivePoint = value; }
		}

		public int ActivePoint
		{
			get { return m_nActivePoint; }
			set { m_nActivePoint = value; }
		}

		public Color MarkActiveColor
		{
			get { return m_cMarkActiveColor; }
			set { m_cMarkActiveColor = value; }
		}

		public enum eDataPointMark
		{
			Circle = 0,
			Square = 1,
			Cross = 2,
			Triangle = 3,
			FilledCircle = 4,
			FilledSquare = 5,
			FilledCross = 6,
			FilledTriangle = 7,
		}

		protected Pen m_LinePen;
		protected Pen m_DataPen;
		protected Pen m_LinePenWithSolidStyle;
		protected int m_nCount;
		protected Color m_LineColor;
		protected Color m_MarkerColor;
		protected Color m_MarkerBoundsColor;
		protected DashStyle m_LineStyle;
		protected bool m_bShowDataMarker;
		protected SolidBrush m_FillerBrush;
		protected float m_LineWidth;
		protected RectangleF m_ChartArea;
		protected EScalingType m_eXScaling;
		protected EScalingType m_eYScaling;
		protected EScalingType m_eZScaling;
		protected int m_nMaxVisibleDataPoints;
		protected int m_nCurrentVisiblePoints;
		protected bool m_bMarkActivePoint;
		protected int m_nActivePoint;
		protected Color m_cMarkActiveColor;
		public eDataPointMark m_DataMarker;
		/// <summary>
		/// Starts empty rather than null so DrawCurve can read Pauses.Length without a check.
		/// </summary>
		protected uint[] m_Pauses = new uint[0];
	}
}
