/*
 * Draws an x/y chart, with an optional isometric z axis, inside a WinForms control and handles the
 * mouse tools that act on it. On each paint, DrawChart copies m_ChartArea into the transform, axes
 * and grid. It then picks the axis bounds from the auto-scale values or the set values, passes
 * them to the transform as world coordinates, and paints the background, range tint, title, grid,
 * axes and the objects held by the ChartView. A zoom rectangle, a two-marker range control and a
 * cross marker are each created once; a tool is live only while it sits in the ChartView's object
 * list, and every mouse handler tests this with IsContained. Optional scroll bars drive
 * ChartScrollManager instances, whose events move the transform's origin and end points. A scaling
 * dialog edits bounds, auto-scaling flags and scaling types live, and restores a snapshot when
 * cancelled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace ChartControl
{
	/// <summary>
	/// Derived classes customise behaviour by overriding DrawChart, DoScaling and SetScaling, and
	/// the empty hooks ScalingChanged, OnRangeValuesChanged, OnHScrollPositionChanged and
	/// OnGraphicsObjectAdded/Removed.
	/// </summary>
	[ToolboxItem(true)]
	public class RALVONOChartControl : System.Windows.Forms.Control
	{
		//events
		/// <summary>
		/// in case the user had changed the range control positions this event is raised
		/// </summary>
		public event EventHandler RangeValuesChanged;

		/// <summary>
		/// Raised only from OnResize, after m_ChartArea has been recomputed for the new client
		/// size; DrawChartBitmap changes m_ChartArea without raising it.
		/// </summary>
		public event EventHandler ChartAreaChanged;
        #region "Members and Properties"

		//members for xy axis
		protected ChartView	m_Chart;

		private bool	m_bScalingDialog = true;
		
		
		/// <summary>
		/// Bounds that become the transform's world coordinates. DrawChart overwrites them with the
		/// auto bounds for any axis whose auto flag is set, widens them under OutOfRangeValues, and
		/// passes them by ref to GetNiceLogScaling, so whatever that call writes persists in these
		/// fields.
		/// </summary>
		protected double m_XAxisMin							= 0;
		protected double m_XAxisMax							= 0;
		protected double m_YAxisMin							= 0;
		protected double m_YAxisMax							= 0;
		protected double m_ZAxisMin							= 0;
		protected double m_ZAxisMax							= 0;
        /// <summary>
        /// X and y window picked in the scaling dialog. When the x window lies inside the auto
        /// range, InitZoom_X hands it to the scroll manager, and SetScaling reports the x pair as
        /// ViewXMin/ViewXMax.
        /// </summary>
        protected double m_ZoomXAxisMin                     = 0;
        protected double m_ZoomXAxisMax                     = 0;
        protected double m_ZoomYAxisMin                     = 0;
        protected double m_ZoomYAxisMax                     = 0;



		/// <summary>
		/// Data extents of all line graphs, refreshed by ChartView.GetAutoScaleParameters whenever
		/// a line graph is added or removed. The constructor starts every pair at 0..10 until the
		/// first graph arrives.
		/// </summary>
		protected double m_AutoXMin	                        = 0;
		protected double m_AutoXMax	                        = 0;
		protected double m_AutoYMin	                        = 0;
		protected double m_AutoYMax	                        = 0;
		protected double m_AutoZMin	                        = 0;
		protected double m_AutoZMax	                        = 0;
		/// <summary>
		/// When true, adding or removing a line graph leaves the auto bounds as they are, so a
		/// derived class can set them itself.
		/// </summary>
		protected bool  m_bPreventDeterminateAutoScaleValues= false;
		
		
		/// <summary>
		/// Drawn centred in the chart area in 20-point Arial before the grid, so the grid and
		/// graphs paint over it.
		/// </summary>
		private string	m_ChartName								= "";
		private string  m_XUnit									= "";
		private string	m_YUnit									= "";

		//members for x axis
		private Font	m_AxisDescTextFont						= null;
		private Font	m_AxisLabelTextFont						= null;
		private Color	m_AxisLineColor							= Color.Empty;
		private Color	m_AxisLabelColor						= Color.Empty;
		private Color	m_AxisTickColor							= Color.Empty;
		private Color	m_AxisDescTextColor						= Color.Empty;
		/// <summary>
		/// These flags also feed the layout: a hidden y axis reserves a fixed 10 px in
		/// CalculateOptimalChartArea, and a hidden x axis keeps the default 10 px height.
		/// </summary>
		protected bool	m_bDrawXAxis							= true;
		protected bool	m_bDrawYAxis							= true;

		//members for Chart
		private Color			m_ChartBackColor				= Color.Empty;
		private Color			m_ChartNameTextColor			= Color.Empty;

		//members for grid
		private Color			m_GridColor						= Color.Empty;
		/// <summary>
		/// World positions of the two range markers, copied from m_RangeControl by
		/// RangeValueChanged and exposed through RangePos1/RangePos2.
		/// </summary>
		private PointF	m_wRangePos1						    = new PointF(0,0);
		private PointF	m_wRangePos2						    = new PointF(0,0);
		/// <summary>
		/// World position of the cross marker, recomputed from its screen position on every
		/// DrawChart; the mouse-up tooltip shows it rounded to two decimals.
		/// </summary>
		private PointF	m_wCrossMarkerPos						= new PointF(0,0);

        // members for RangeControl
        private bool    m_ActivRangeControl						= false;
        /// <summary>
        /// Zoom bit flags. Where eZoom_x or eZoom_y is set, DrawChart leaves that axis's span of
        /// the transform alone, so the span set by InitZoom_X or the scroll handlers stays in
        /// effect.
        /// </summary>
        protected EChartZoom  m_eZoom                           = EChartZoom.eNone;
        /// <summary>
        /// Only stored and returned by ActivZoom; the mouse handlers decide on zoom from m_eZoom.
        /// </summary>
        private bool    m_bActiveZoom 					        = false;

        // members for Cross Marker
        private bool    m_bHasCrossMarkerTooltip				= false;
        ToolTip         m_ToolTip;

		// members for synconus Scrolling
		protected LMSHScrollBar		m_HScroll = null;
        protected LMSVScrollBar     m_VScroll = null;


        /// <summary>
        /// Decides if you want to show or not the z-Axis for 3D Scaling
        /// </summary>
        protected bool m_bDrawZAxis = false;

        /// <summary>
        /// Map between a world range and a screen span for one axis. Each stays null until a scroll
        /// bar is assigned, and every use is guarded by a null check.
        /// </summary>
        private ChartScrollManager m_XScrollManager;
		private ChartScrollManager m_YScrollManager;


		/// <summary>
		/// Bit flags tested with '&amp;' in DrawChart. The default eAuto_y takes y from the data
		/// extents and x from the set bounds.
		/// </summary>
		protected EAutoScalingType  m_eAutoScalingType          = EAutoScalingType.eAuto_y;
		protected EScalingType      m_eXScaling                 = EScalingType.eNormal;
		protected EScalingType      m_eYScaling                 = EScalingType.eNormal;
		protected EScalingType      m_eZScaling                 = EScalingType.eNormal;
		
		// axis, grid and chart
		protected XAxis				m_XAxis;
		protected YAxis				m_YAxis;
		protected ZAxis				m_ZAxis;
		protected Grid				m_Grid;

		/// <summary>
		/// Created once in the constructor and reused; SetTool, RemoveTool and the mouse handlers
		/// only add them to or remove them from m_Chart, so their state carries over between uses.
		/// </summary>
		protected RangeControl		m_RangeControl;
		protected CrossMarker		m_CrossMark;
		protected Zoom				m_Zoom;

		
		/// <summary>
		/// Screen rectangle of the plot, excluding the margins for axis labels and the scroll bar.
		/// OnResize sets it, and every screen-to-world mapping is anchored to it.
		/// </summary>
		protected Rectangle			m_ChartArea;

		/// <summary>
		/// m_ChartMenu is the built-in menu that CreateContextMenu builds on demand. m_ContextMenu
		/// is supplied from outside through RALVONOContextMenu, and a right-click shows it in
		/// preference to the built-in one.
		/// </summary>
		private RALVONOContextMenu      m_ChartMenu                 = null;
        private RALVONOContextMenu      m_ContextMenu               = null;

		/// <summary>
		/// Screen point where a drag of the whole range began; OnMouseMove measures the shift from
		/// here rather than from the previous move.
		/// </summary>
		PointF					m_FirstPos = new PointF(0,0);

		public DateTime			CurTime;
		
		
		#endregion
        #region CChartControl Orthodox Canonical Coplan Implementation (OCCF)

		/// <summary>
		/// Instanziiert den ChartView, Achsenobjekte der Klasse ZeichnungAchseArt
		/// Link zum Diagrammfenster, die Zeichnungsfarbe und Schriftart
		/// </summary>
		public RALVONOChartControl()
		{
			// UserPaint routes all drawing through OnPaint. AllPaintingInWmPaint together with
			// DoubleBuffer avoids a separate background erase and flicker during the frequent
			// Invalidate/Update pairs.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            Text = ResLibrary.ResObj.Instance.GetString("ID_ChartControl_Chart");

			BackColor = SystemColors.Window;
			ForeColor = SystemColors.WindowText;
			m_ToolTip = new System.Windows.Forms.ToolTip();

			m_ChartArea = new Rectangle();

			// create the objects
			m_Chart			= new ChartView();
			m_XAxis			= new XAxis();
			m_YAxis			= new YAxis();
			m_ZAxis         = new ZAxis();
			m_Grid			= new Grid();

			m_RangeControl		= new RangeControl();
			m_CrossMark			= new CrossMarker();
			m_Zoom				= new Zoom();

			//add eventhandler to inform of added/removed line graphs
			m_Chart.EventLineGraphAdded += new EventHandler(OnLineGraphAdded);
			m_Chart.EventLineGraphRemoved += new EventHandler(OnLineGraphRemoved);
            // Forward additions and removals of any graphics object to the overridable
            // OnGraphicsObjectAdded/OnGraphicsObjectRemoved hooks.
            m_Chart.EventGraphicsObjectAdded += new ChartView.EventGraphicsObjectListChanged(m_Chart_EventGraphicsObjectAdded);
            m_Chart.EventGraphicsObjectRemoved += new ChartView.EventGraphicsObjectListChanged(m_Chart_EventGraphicsObjectRemoved);
			
			// set the Properties to the Axis Objects
			m_eXScaling         = EScalingType.eNormal;
			m_eYScaling         = EScalingType.eNormal;

			// font
			m_AxisDescTextFont      = new Font("Arial", 10, System.Drawing.FontStyle.Regular);
			m_AxisLabelTextFont     = new Font("Arial", 7,  System.Drawing.FontStyle.Regular);

			// color
			m_ChartBackColor        = System.Drawing.Color.White;
			m_ChartNameTextColor    = System.Drawing.SystemColors.Control;
			m_AxisLineColor         = System.Drawing.Color.Black;
			m_AxisLabelColor        = System.Drawing.Color.Black;
			m_AxisTickColor         = System.Drawing.Color.Black;
			m_AxisDescTextColor     = System.Drawing.Color.Black;
			m_GridColor             = System.Drawing.Color.Black;
			// Only the x axis is given a reference back to this control.
			m_XAxis.m_Container     = this;

			// text
			m_XAxis.DescText = ResLibrary.ResObj.Instance.GetString("ID_ChartControl_XDescription");
			m_YAxis.DescText = ResLibrary.ResObj.Instance.GetString("ID_ChartControl_YDescription");
			
			// set minimum and maximum for scaling
			m_AutoXMin = m_XAxisMin = 0;
			m_AutoXMax = m_XAxisMax = 10;
			m_AutoYMin = m_YAxisMin = 0;
			m_AutoYMax = m_YAxisMax = 10;
			m_AutoZMin = m_ZAxisMin = 0;
			m_AutoZMax = m_ZAxisMax = 10;
			
			
			// show a tooltip at the crossMark
			HasCrossMarkerTooltip = true;

			// scaling
			m_eAutoScalingType = EAutoScalingType.eAuto_y;

			// RangeControl
			m_wRangePos1    = new PointF(0,0);
			m_wRangePos2    = new PointF(0, 0);
			// Cross Marker
			m_wCrossMarkerPos = new PointF(0,0);

			// current time ticks
			CurTime = new DateTime();
		}
        #endregion

		//
		protected override void OnResize(EventArgs ea)
		{
			// Measuring axis labels needs a Graphics, so a temporary one is created for the layout
			// and disposed straight away.
			Graphics  grfx			= CreateGraphics();
			m_ChartArea = CalculateOptimalChartArea(grfx, ClientRectangle);
			grfx.Dispose();

			if(ChartAreaChanged != null)
				ChartAreaChanged(this, new EventArgs());
			
			
			// Update after Invalidate repaints synchronously with the new area instead of waiting
			// for the message queue.
			Invalidate();
			Update();
		}
		
		// add or remove the graphics objects with this functions

		#region "public members functions (Chart, Axis, Graph)"
		//
		public bool AddLineGraph(ChartGraphicsObjectBase Graph)
		{
			// Only objects that implement ILineGraph are added; anything else returns false and
			// the chart is unchanged. No repaint is requested here.
			bool ret = true;

			ret &= Graph is ILineGraph;
			
			if(ret)
				m_Chart.AddObject(Graph);
			
			return ret;
		}
	
		//
		public void RemoveLineGraph(ChartGraphicsObjectBase Graph)
		{
			// Objects that are not line graphs are ignored, but the control still repaints.
			if(Graph is ILineGraph)
				m_Chart.RemoveObject(Graph);
			Invalidate();
			Update();
		}


		/// <summary>
		/// This method distribute the chart on the given graphic.
		/// </summary>
		public virtual void DrawChart(Graphics grfx, Rectangle ChartRect)
		{

			// All drawing runs inside one try block. An exception is handed to DebugTracer and
			// ends the paint at that point, so a partly drawn chart can remain on screen.
			try
			{
			    // Every part receives the same chart area before the bounds and the transform are
			    // worked out.
			    m_Chart.TheTransform.ChartArea = m_ChartArea;

                m_XAxis.ChartArea = m_ChartArea;
			    m_YAxis.ChartArea = m_ChartArea;
			    m_ZAxis.ChartArea = m_ChartArea;
                m_Grid.ChartArea = m_ChartArea;            


                // An axis whose auto bit is set takes the data extents. Example: with only eAuto_y
                // set, auto y 2..8 and set y 0..10, the y bounds become 2..8 and the x bounds stay
                // as set.
                if (EAutoScalingType.eAuto_x == (m_eAutoScalingType & EAutoScalingType.eAuto_x))
                {
                    m_XAxisMin = m_AutoXMin;
                    m_XAxisMax = m_AutoXMax;
                }

                if (EAutoScalingType.eAuto_y == (m_eAutoScalingType & EAutoScalingType.eAuto_y))
                {
                    m_YAxisMin = m_AutoYMin;
                    m_YAxisMax = m_AutoYMax;
                }

                if (EAutoScalingType.eAuto_z == (m_eAutoScalingType & EAutoScalingType.eAuto_z))
                {
                    m_ZAxisMin = m_AutoZMin;
                    m_ZAxisMax = m_AutoZMax;
                }

                // Values outside the set x and y ranges widen them to the auto bounds of the
                // data; values inside leave the set ranges as they are.
                if (EAutoScalingType.OutOfRangeValues == (m_eAutoScalingType & EAutoScalingType.OutOfRangeValues))
                {
                    // Example: set x 0..10 with data spanning -2..5 gives x -2..10.
                    m_XAxisMin = Math.Min(m_XAxisMin, m_AutoXMin);
                    m_XAxisMax = Math.Max(m_XAxisMax, m_AutoXMax);
                    m_YAxisMin = Math.Min(m_YAxisMin, m_AutoYMin);
                    m_YAxisMax = Math.Max(m_YAxisMax, m_AutoYMax);
                }

                // Passed by ref on the fields themselves, so any rounding done here is kept by
                // XAxisMin and the other getters and carried into the next paint.
                m_Chart.GetNiceLogScaling(ref m_XAxisMin, ref m_XAxisMax, ref m_YAxisMin, ref m_YAxisMax );

                // The z bounds go in unchanged, because the nice-scaling call only sees x and y.
                m_Chart.TheTransform.SetWorldCoordinates(XAxisMin, XAxisMax, YAxisMin, YAxisMax, ZAxisMin, ZAxisMax);


                // change size and position 
			    if(m_HScroll != null)
                {
			        // Fixed 14 px bar at the bottom edge of the control, aligned to the chart
			        // area's left edge and width.
			        m_HScroll.Height = 14;
			        m_HScroll.Location = new Point(m_ChartArea.Left, Height - m_HScroll.Height);
			        m_HScroll.Width = m_ChartArea.Width;
			    }

			    // y-Achse immer langem
			    if( (m_eZoom & EChartZoom.eZoomAll) == 0 )
				    m_Chart.TheTransform.Origin = new PointF(m_ChartArea.Left, m_ChartArea.Bottom);

			    // x-Achse : zoomen, dann wird x-Achse festgehalten; kein zoom dann scollen
			    if( (m_eZoom & EChartZoom.eZoom_x) == 0 )
			    {
			        m_Chart.TheTransform.Origin = new PointF(m_ChartArea.Left, m_Chart.TheTransform.Origin.Y);
			        m_Chart.TheTransform.EndPoint_X = new PointF(m_ChartArea.Right, m_ChartArea.Bottom);
			        InitHScroll(false);
			    }

			    // Same for y: the span runs from the chart area's bottom to its top. In screen
			    // space the y end point lies above the origin.
			    if( (m_eZoom & EChartZoom.eZoom_y) == 0 )
			    {
			        m_Chart.TheTransform.Origin = new PointF(m_Chart.TheTransform.Origin.X, m_ChartArea.Bottom);
			        m_Chart.TheTransform.EndPoint_Y = new PointF(m_ChartArea.Left, m_ChartArea.Top);
			        InitVScroll(false);
			    }

                // iso metric drawing
                double zLength = (double)1.0f;
                float alpha = (float)0.75;
                float zPositionY = ChartArea.Bottom - ChartArea.Height*alpha;

                if(m_ChartArea.Width > m_ChartArea.Height)
                {
                    m_Chart.TheTransform.AlphaZ = Math.PI/3.0;
                    zLength = (double)m_ChartArea.Height*alpha/Math.Tan(m_Chart.TheTransform.AlphaZ);
				}
			    else
			    {
			        zLength = (double)m_ChartArea.Width/2;
			        m_Chart.TheTransform.AlphaZ = Math.Atan2(m_ChartArea.Height*alpha, zLength);
				}
			    m_Chart.TheTransform.EndPoint_Z = new PointF((float)zLength + m_Chart.TheTransform.Origin.X, zPositionY);

				// scale the cross mark marker too
				if( m_Chart.IsContained(m_CrossMark) )
				{
					m_wCrossMarkerPos.X = (float)m_Chart.ScaleScreenToWorld_X(m_CrossMark.Pos.X);
					m_wCrossMarkerPos.Y = (float)m_Chart.ScaleScreenToWorld_Y(m_CrossMark.Pos.Y);
				}
			
				// Example: area left 50, width 400, text width 100 gives x_pos = 50 + 300/2 = 200.
				SizeF chartSize = grfx.MeasureString(ChartName, new Font("Arial", 20));
				int  x_pos = m_ChartArea.Left + (m_ChartArea.Width - (int)chartSize.Width)/2;
				int  y_pos = m_ChartArea.Top  + (m_ChartArea.Height - (int)chartSize.Height)/2;

				// clear the background, clip to RangeControl
				grfx.FillRectangle(new SolidBrush(m_ChartBackColor), m_ChartArea);
				if( m_Chart.IsContained(m_RangeControl) )
				{
					grfx.SetClip(m_ChartArea);
					try
					{
						grfx.FillRectangle(new SolidBrush(Color.FromArgb(250, 249, 238)), m_RangeControl.RangeRect);
					}
					catch(System.Exception ex)
					{
						SoftwarePatterns.DebugTracer t = new SoftwarePatterns.DebugTracer();
						t.WriteLine("FillRectangle Rect: " + m_RangeControl.RangeRect.ToString());
						t.Write(ex);
						t.Trace();
					}
					grfx.ResetClip();
				}
			
				// draw the ChartName, first get font size
				grfx.DrawString(ChartName, new Font("Arial", 20),
					new SolidBrush(m_ChartNameTextColor), x_pos, y_pos);

				// Handed out only after origin and end points are final, so grid, axes and graphs
				// all draw with the same mapping.
				m_ZAxis.TheTransform	= m_Chart.TheTransform;
			    m_YAxis.TheTransform    = m_Chart.TheTransform;
                m_XAxis.TheTransform    = m_Chart.TheTransform;
				m_Grid.TheTransform		= m_Chart.TheTransform;

				// Drawing order is grid, then axes, then m_Chart's objects, which include the
				// active tools; curves and tools therefore appear on top.
				m_Grid.Draw(grfx);

			    // y drawing direction goes downward in drawing canvas
			    if(m_bDrawXAxis) m_XAxis.Draw(grfx);
			    if(m_bDrawYAxis) m_YAxis.Draw(grfx);
                if (m_bDrawZAxis) m_ZAxis.Draw(grfx);

				m_Chart.Draw(grfx);				
			}
			catch(System.Exception ex)
			{
				SoftwarePatterns.DebugTracer t = new SoftwarePatterns.DebugTracer();
				t.Write(ex);
				t.Trace();
			}

		}
		

		protected override void OnPaint(PaintEventArgs pea)
		{
			// The layout comes from m_ChartArea as computed in OnResize, not from the rectangle
			// passed here.
			DrawChart(pea.Graphics, ClientRectangle);
		}

		/// <summary>
		/// Create a bitmap with the RALVONOChartControl and return it
		/// </summary>
		/// <param name="Backround">Background of the Chart</param>
		/// <param name="BitmapSize">Size of the bitmap</param>
		/// <returns>Bitmap</returns>
		protected virtual System.Drawing.Bitmap DrawChartBitmap(Color Backround, Size BitmapSize)
		{
            // The bitmap is filled with the background colour first, so the margins outside the
            // chart area take that colour.
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(BitmapSize.Width, BitmapSize.Height);
			Graphics chartGraph	= Graphics.FromImage(bmp);
			chartGraph.FillRectangle(new SolidBrush(Backround), 0, 0, BitmapSize.Width, BitmapSize.Height);

			m_ChartArea = CalculateOptimalChartArea(chartGraph, new Rectangle(new Point(0, 0), BitmapSize));
			using (Graphics grfx = CreateGraphics()) m_ChartArea = CalculateOptimalChartArea(grfx, this.ClientRectangle);
            
			// m_ChartArea is switched to a layout computed for the bitmap size, so DrawChart
			// positions everything for the bitmap rather than for the control.
			m_ChartArea = CalculateOptimalChartArea(chartGraph,  new Rectangle(new Point(0, 0), BitmapSize));
			DrawChart(chartGraph, new Rectangle(new Point(0, 0), BitmapSize));

            // Restores the on-screen layout so the next OnPaint uses the control's own area;
            // ChartAreaChanged is not raised for this swap.
            using (Graphics grfx = CreateGraphics()) m_ChartArea = CalculateOptimalChartArea(grfx, this.ClientRectangle);
			
			chartGraph.Dispose();
		
			return bmp;
		}
	

		/// <summary>
		/// Calculate the optimal size of chart, depending on the visible scale, font, etc.
		/// </summary>
		public Rectangle CalculateOptimalChartArea(Graphics grfx, Rectangle ClientArea)
		{
			// Returns an empty rectangle until both axis objects exist.
			if(m_XAxis == null || m_YAxis == null)
				return new Rectangle(0,0,0,0);

            float YAxisDescTextWidth    = 40;
            // Fallback height for x labels when the x axis is hidden; the y width falls back
            // explicitly to 10 just below.
            float XAxisDescTextHeigth    = 10;

            Rectangle Chart             = new Rectangle();

            // modifizy the ChartRect with some free space
            Rectangle ChartClientArea   = new Rectangle(2+0, 5+0, ClientArea.Width-10, ClientArea.Height-5);

			//
            if(m_bDrawYAxis)
            {
                YAxisDescTextWidth          = m_YAxis.CalculateYAxisDrawRectWidth(grfx);
            }else
            {
                YAxisDescTextWidth          = 10;
            }

            if(m_bDrawXAxis)
            {
                XAxisDescTextHeigth         = m_XAxis.CalculateXAxisDrawRectHeight(grfx);
            }


			// add freespace for control elements
			if(m_HScroll != null)
				XAxisDescTextHeigth += m_HScroll.Height;
			
			// draw and position the chart
			Chart.Y                     = ChartClientArea.Top;
			// Example: y label width 40, x label height 30 and a 14 px bar give X = 42, Y = 5,
			// Width = 450 and Height = 300 - 44 = 256.
			Chart.X                     = (int)(ChartClientArea.X + YAxisDescTextWidth);
			Chart.Width                 = (int)(ChartClientArea.Width - YAxisDescTextWidth);
			Chart.Height                = (int)(ChartClientArea.Bottom - XAxisDescTextHeigth);


            return Chart;
		}
	

		public bool IsValidPos(PointF pos)
		{
			// Inclusive on all four edges, so a point on the border counts as inside. The Point
			// overload below applies the same test to integer coordinates.
			bool ret = true;
			ret &= pos.X >= m_ChartArea.Left && pos.X <= m_ChartArea.Right 
				&& pos.Y >= m_ChartArea.Top && pos.Y <= m_ChartArea.Bottom;
			return ret;
		}
	
	
		public bool IsValidPos(Point pos)
		{
			bool ret = true;
			ret &= pos.X >= m_ChartArea.Left && pos.X <= m_ChartArea.Right 
				&& pos.Y >= m_ChartArea.Top && pos.Y <= m_ChartArea.Bottom;
			return ret;
		}
	
		#endregion
		#region "private functions"

		//
        private void InitHScroll(bool bZoomEnable)
        {

            // Seeds the manager with the full auto x range mapped onto the chart area's
            // left..right. DrawChart calls this with false on every paint without x zoom.
            if (m_XScrollManager != null)
            {
                m_XScrollManager.EnableZoom = bZoomEnable;
                m_XScrollManager.InitialMin = m_AutoXMin;
                m_XScrollManager.InitialMax = m_AutoXMax;

                m_XScrollManager.InitialStartPoint = m_ChartArea.Left;
                m_XScrollManager.InitialEndPoint = m_ChartArea.Right;

                m_XScrollManager.InitScrollbar();
            }
		}

		//
        private void InitVScroll(bool bZoomEnable)
        {
      
			if(m_YScrollManager != null)
			{
				//
				m_YScrollManager.EnableZoom			= bZoomEnable;
				m_YScrollManager.InitialMin			= m_AutoYMin;
				m_YScrollManager.InitialMax			= m_AutoYMax;

				// Start is Bottom and end is Top because screen y grows downward while world y
				// grows upward.
				m_YScrollManager.InitialStartPoint  = m_ChartArea.Bottom;
				m_YScrollManager.InitialEndPoint	= m_ChartArea.Top;

				m_YScrollManager.InitScrollbar();
			}
		}

		private void SetZoomMinMax()
		{
			// With an exact e_all or eAuto_x, the zoom rectangle's bounds become the axis bounds.
			// Otherwise they go to the scroll manager as the visible window, with zooming enabled.
			// Y is handled the same way.
			XYZBounds bounds = m_Zoom.GetBounds();
			
			// set zoom to the axis
			if( (EAutoScalingType.e_all == m_eAutoScalingType ) || (EAutoScalingType.eAuto_x == m_eAutoScalingType) )
			{
				XAxisMin = bounds.XBounds.Min;
				XAxisMax = bounds.XBounds.Max;
			}else
			{
				if(m_XScrollManager != null)
				{
					m_XScrollManager.EnableZoom		= true;
					m_XScrollManager.VisibleMin		= bounds.XBounds.Min;
					m_XScrollManager.VisibleMax		= bounds.XBounds.Max;
					m_XScrollManager.InitScrollbar();
				}
			}
			
			// vertical
			if( (EAutoScalingType.e_all == m_eAutoScalingType ) || (EAutoScalingType.eAuto_y == m_eAutoScalingType) )
			{
				YAxisMin = bounds.YBounds.Min;
				YAxisMax = bounds.YBounds.Max;
			}else
			{
				if(m_YScrollManager != null)
				{				
					m_YScrollManager.EnableZoom		= true;
					m_YScrollManager.VisibleMin		= bounds.YBounds.Min;
					m_YScrollManager.VisibleMax		= bounds.YBounds.Max;
					m_YScrollManager.InitScrollbar();				
				}
			}
		}
	

		/// <summary>
		/// True only when the window lies inside [min, max), with max excluded, and is strictly
		/// narrower than the full range. Example: 2..8 in 0..10 gives a ratio of 0.6, so true;
		/// 0..10 fails because 10 &lt; 10 is false. Any exception counts as false.
		/// </summary>
		protected bool CheckZoom(double WZoomMin, double WZoomMax, double min, double max)
		{
			bool	ret = true;
		
			try
			{
                ret &= WZoomMin >= min && WZoomMax < max;

				// check for valid data
                ret &= (WZoomMax - WZoomMin) / (max - min) < 1;
			}
			catch
			{
                ret = false;
			}
			return ret;
		}


		protected void InitZoom_X(double WZoomMin, double WZoomMax)
		{
			// The manager turns the visible world window into screen Start/End points, which can
			// lie outside the chart area. Making them the transform's x span stretches the zoomed
			// window across the plot, and OnHScroll later shifts it.
			if(m_XScrollManager != null)
			{
				m_XScrollManager.EnableZoom		= true;
				m_XScrollManager.VisibleMin		= WZoomMin;
				m_XScrollManager.VisibleMax		= WZoomMax;
				m_XScrollManager.InitScrollbar();

				float start = m_XScrollManager.Start;
				float end = m_XScrollManager.End;
				
				m_Chart.TheTransform.Origin = new PointF(start, m_Chart.TheTransform.Origin.Y);
				m_Chart.TheTransform.EndPoint_X = new PointF(end, m_Chart.TheTransform.Origin.Y);
					
					
				// The x axis is stretched to the same screen span so its labels line up with the
				// stretched data.
				m_XAxis.StartPoint = new PointF(start, m_ChartArea.Bottom);
				m_XAxis.EndPoint   = new PointF(end, m_ChartArea.Bottom);

			}
		}
		
		
		protected void InitZoom_Y(double WZoomMin, double WZoomMax)
		{
			// Unlike InitZoom_X, this changes only the manager; the transform's y span is set by
			// DrawChart or OnVScroll.
			if(m_YScrollManager != null)
			{
				m_YScrollManager.EnableZoom = true;
				m_YScrollManager.VisibleMin = WZoomMin;
				m_YScrollManager.VisibleMax = WZoomMax;
				m_YScrollManager.InitScrollbar();
			}
			
		}


		private void CreateContextMenu()
		{
            // Built only on the first call, with two commands: Scaling and Properties.
            if (m_ChartMenu == null)
            {
			    // menu items
                m_ChartMenu = new RALVONOContextMenu();

                VelmeTro.SubControls.MenuCommand miScaling = new VelmeTro.SubControls.MenuCommand();
                miScaling.Text = ResLibrary.ResObj.Instance.GetString("ID_ChartControl_Menu_Scaling");
                miScaling.Click += new EventHandler(OnMCScaling);
                m_ChartMenu.MenuCommands.Add(miScaling);

                VelmeTro.SubControls.MenuCommand miProperties = new VelmeTro.SubControls.MenuCommand();
                miProperties.Text = ResLibrary.ResObj.Instance.GetString("ID_ChartControl_Menu_Properties");
                miProperties.Click += new EventHandler(OnMCProperties);
                m_ChartMenu.MenuCommands.Add(miProperties);
		    }

		}
		

		//
		private void OnMCScaling(Object sender, EventArgs e)
		{
			DoScaling();
		}
        /// <summary>
        /// Snapshots the current scaling state and seeds the dialog with it. While the dialog is
        /// open its events apply changes live, so OK reapplies the final values and Cancel restores
        /// the snapshot.
        /// </summary>
        protected virtual void DoScaling()
        {
            CommonDataStructures.SISystem.LMSQuantity q = new CommonDataStructures.SISystem.LMSQuantity();

            int ev;
            ev = q.GetNiceExponent(XAxisMax - XAxisMin);
            ev = q.GetNiceExponent(YAxisMax - YAxisMin);

            double xmin = XAxisMin;
            double xmax = XAxisMax;
            double ymin = YAxisMin;
            double ymax = YAxisMax;

            // The snapshot is needed because the dialog's event handlers rewrite these fields
            // while the dialog is still open.
            double xminOld = XAxisMin;
            double xmaxOld = XAxisMax;
            EChartZoom eZoomOld = m_eZoom;
            double zoomXMinOld = ZoomXAxisMin;
            double zoomXMaxOld = ZoomXAxisMax;
            double zoomYMinOld = ZoomYAxisMin;
            double zoomYMaxOld = ZoomYAxisMax;

            // With x zoom active, the dialog edits the zoom window instead of the full axis
            // bounds.
            if ((m_eZoom & EChartZoom.eZoom_x) != 0)
            {
                xmin = ZoomXAxisMin;
                xmax = ZoomXAxisMax;
            }

            EAutoScalingType eXAutoScalingOld;
            EAutoScalingType eYAutoScalingOld;

            if ((EAutoScalingType.eAuto_x & AutoScalingType) != 0)
                eXAutoScalingOld = EAutoScalingType.eAuto_x;
            else
                eXAutoScalingOld = EAutoScalingType.eNone;

            if ((EAutoScalingType.eAuto_y & AutoScalingType) != 0)
                eYAutoScalingOld = EAutoScalingType.eAuto_y;
            else
                eYAutoScalingOld = EAutoScalingType.eNone;


            EScalingType xScaleTypeOld = XScaling;
            EScalingType yScaleTypeOld = YScaling;

            ChartScalingDialog dlg = new ChartScalingDialog(true);
            dlg.EventMinMaxSettingsChanged += new EventHandler(ScalingDialog_EventMinMaxSettingsChanged);
            dlg.EventAutoScalingState += new EventHandler(ScalingDialog_EventAutoScalingState);
            dlg.EventScalingTypeChanged += new EventHandler(ScalingDialog_EventScalingTypeChanged);
            dlg.EventTimerUpdate += new EventHandler(ScalingDialog_EventTimerUpdate);
            dlg.Init(xmin, xmax, ymin, ymax, eXAutoScalingOld, eYAutoScalingOld, xScaleTypeOld, yScaleTypeOld);
			dlg.BringToFront();
            // PointToScreen converts the control-relative centre position into screen coordinates,
            // which the dialog's Location needs.
            dlg.Location = PointToScreen(new Point((Width - dlg.Width) / 2, (Height - dlg.Height) / 2 ));

			DialogResult ret = dlg.ShowDialog();
            if (ret == DialogResult.OK)
            {
                // A non-auto x range that lies inside the auto range becomes an x zoom; any other
                // range becomes the set bounds. Example: auto x 0..100 with dialog 10..20 zooms,
                // while dialog -5..20 sets XAxisMin/XAxisMax.
                m_eAutoScalingType = dlg.YAutoScaling | dlg.XAutoScaling;

                m_eZoom = EChartZoom.eNone;
		        if ((AutoScalingType & EAutoScalingType.eAuto_x) == 0)
		        {
			        if(CheckZoom(dlg.Xmin, dlg.Xmax, m_AutoXMin, m_AutoXMax))
			        {
				        m_eZoom			    = EChartZoom.eZoom_x;
                        ZoomXAxisMin        = dlg.Xmin;
                        ZoomXAxisMax        = dlg.Xmax;
				        InitZoom_X(ZoomXAxisMin, ZoomXAxisMax);
			        }else
			        {
				        XAxisMin = dlg.Xmin;
                        XAxisMax = dlg.Xmax;
			        }
		        }

                // Y always takes the dialog values; if eAuto_y is set, DrawChart replaces them
                // with the auto bounds at the next paint.
                YAxisMin = dlg.Ymin;
                YAxisMax = dlg.Ymax;
                // Runs before the scaling types are assigned, so EventScalingChanged handlers see
                // the new bounds together with the old XScaling/YScaling.
                SetScaling();


                XScaling = dlg.XScalingType;
                YScaling = dlg.YScalingType;
            }else
            {
                // Cancel puts back the snapshot. ymin/ymax hold the y bounds as they were when the
                // dialog opened.
                XAxisMin = xminOld;
                XAxisMax = xmaxOld;
                YAxisMin = ymin;
                YAxisMax = ymax;
                XScaling = xScaleTypeOld;
                YScaling = yScaleTypeOld;
                m_eAutoScalingType = eXAutoScalingOld | eYAutoScalingOld;
                ZoomXAxisMin = zoomXMinOld;
                ZoomXAxisMax = zoomXMaxOld;
                ZoomYAxisMin = zoomYMinOld;
                ZoomYAxisMax = zoomYMaxOld;
                m_eZoom = eZoomOld;
                // Reapplies the old zoom window so the scroll manager matches the restored state
                // again.
                if ((m_eZoom & EChartZoom.eZoom_x) != 0)
                    InitZoom_X(ZoomXAxisMin, ZoomXAxisMax);
            }

            dlg.EventMinMaxSettingsChanged -= new EventHandler(ScalingDialog_EventMinMaxSettingsChanged);
            dlg.EventScalingTypeChanged -= new EventHandler(ScalingDialog_EventScalingTypeChanged);
            dlg.EventAutoScalingState -= new EventHandler(ScalingDialog_EventAutoScalingState);
            dlg.Dispose();
            Invalidate();
            Update();
		}

		//
        private void OnMCProperties(Object sender, EventArgs e)
		{
			VelmeTro.SubControls.MenuCommand item = (VelmeTro.SubControls.MenuCommand) sender;
		}

		#endregion
        #region Event-Handler - OnMouse(...)

		//
		protected override void OnMouseDown(MouseEventArgs e)
		{
		    // Focus moves keyboard focus to the chart whenever it is clicked.
		    base.OnMouseDown (e);


		    // show in case of activated flag 
		    bool bAnyObjectChanged = false;

		    Cursor = Cursors.Default;

		    Focus();


		    Point mousePos				= new Point(e.X, e.Y);

			// check for valid chart
			if(m_Chart.TheTransform == null)
				return;

		    // zoom object active?
			if(m_eZoom != EChartZoom.eNone && e.Button == MouseButtons.Left)
			{
				// -- Zoom --
				if( m_Chart.IsContained(m_Zoom) == false )
				{
					// add cross marker if not already
					m_CrossMark.TheTransform = m_Chart.TheTransform;
					
					// add a zoom object
					m_Zoom.Reset();
					if(IsValidPos(mousePos))
						m_Zoom.SetPos1(mousePos);
	
					m_Chart.AddObject(m_Zoom);

					bAnyObjectChanged = true;
				}else
				{
					m_Zoom.Reset();
					if( IsValidPos(mousePos) )
						m_Zoom.SetPos1(mousePos);
					bAnyObjectChanged = false;
				}
				m_Zoom.Visible = true;
			}


	        // Range Control ?
	        if(ActivRanger)
	        {
				if(e.Button == MouseButtons.Left)
				{
	
					if( m_Chart.IsContained(m_RangeControl) == false )
					{
						// create a new RangeControl
						double xMin				=  m_Chart.TheTransform.m_xmin;
						double xMax				=  m_Chart.TheTransform.m_xmax;

						// get point
						PointF newMousePos	= m_Chart.TheTransform.TransScreenToWorld(mousePos);
						newMousePos.X = (float)Math.Max(Math.Min(newMousePos.X, xMax), xMin);
                    
						// initialze the range control
						m_RangeControl.SetWorldPos1(newMousePos);
						m_RangeControl.SetWorldPos2(newMousePos);
						m_RangeControl.MoveMarker1	= true;

						// tell about the new values
						RangeValueChanged(EMouseAction.eMouseDown);

						// add this control to the list
						m_Chart.AddObject(m_RangeControl);

						bAnyObjectChanged = true;
					}else
					{
						// Hit tests run in order: marker 1, then marker 2, then the body. Dragging
						// the body saves the current world positions and the press point, so
						// OnMouseMove can shift both markers from them.
						RectangleF markerRect1	= m_RangeControl.GetMarkerRect1();
						RectangleF markerRect2	= m_RangeControl.GetMarkerRect2();
						RectangleF rangeRect	= m_RangeControl.RangeRect;
						
						// got no tooltip possible, so do it here
						if(markerRect1.Contains(mousePos))
						{
							m_RangeControl.MoveMarker1 = true;
							Cursor = Cursors.Hand;
						}else if(markerRect2.Contains(mousePos))
						{
							m_RangeControl.MoveMarker2 = true;
							Cursor = Cursors.Hand;
						}else if(rangeRect.Contains(mousePos))
						{
							m_RangeControl.MoveRange = true;
							m_FirstPos = new PointF(e.X, e.Y);
							m_RangeControl.SaveWorldPositions();
							Cursor = Cursors.SizeAll;
						}
					}
				}
			}			

			// Cross Marker ?
			if((e.Button == MouseButtons.Left) && m_Chart.IsContained(m_CrossMark))
			{
				bAnyObjectChanged = true;

				RectangleF markerRect	= m_CrossMark.GetMarkerRect();
				if(markerRect.Contains(mousePos))
				{					
                    m_CrossMark.MoveCross		= true;
				}
			}

			if(bAnyObjectChanged)
			{
				Invalidate();
				Update();
			}
		}
		

		//
		protected override void OnMouseMove(MouseEventArgs e)
		{
		    base.OnMouseMove(e);
		    
		    // default cursor
	        Cursor = Cursors.Default;

			Point mousePos	= new Point(e.X, e.Y);


			// show a tooltip for tools
	        if(ActivRanger && m_Chart.IsContained(m_RangeControl))
	        {
				RectangleF markerRect1			= m_RangeControl.GetMarkerRect1();
				RectangleF markerRect2			= m_RangeControl.GetMarkerRect2();
				RectangleF rangeRect			= m_RangeControl.RangeRect;

				if(markerRect1.Contains(mousePos))
					Cursor = Cursors.Hand;
				
				if(markerRect2.Contains(mousePos))
				{
					Cursor = Cursors.Hand;
                }else if(rangeRect.Contains(mousePos))
				{
					Cursor = Cursors.SizeAll;
				}

				// With the left button held, only the element armed in OnMouseDown moves, and
				// every new world x is clamped to the transform's x bounds.
				if(e.Button == MouseButtons.Left)
				{
					// get the x bound
					double xMin				=  m_Chart.TheTransform.m_xmin;
					double xMax				=  m_Chart.TheTransform.m_xmax;
					
					if(m_RangeControl.MoveMarker1)
					{
						Cursor				= Cursors.Hand;
						PointF newMousePos	= m_Chart.TheTransform.TransScreenToWorld(mousePos);
						newMousePos.X		= (float)Math.Max(Math.Min(newMousePos.X, xMax), xMin);
                    
						m_RangeControl.SetWorldPos1(newMousePos);
						RangeValueChanged(EMouseAction.eMouseMove);

						Invalidate();
						Update();
				
					}else if(m_RangeControl.MoveMarker2)
					{
						Cursor				= Cursors.Hand;
						PointF newMousePos	= m_Chart.TheTransform.TransScreenToWorld(mousePos);
						newMousePos.X		= (float) Math.Max(Math.Min(newMousePos.X, xMax), xMin);

						m_RangeControl.SetWorldPos2(newMousePos);
						RangeValueChanged(EMouseAction.eMouseMove);

						Invalidate();
						Update();
					}else if(m_RangeControl.MoveRange)
					{
						Cursor = Cursors.SizeAll;

						// The shift is measured from the press point and applied to the saved
						// positions, so it does not accumulate across moves. Example: press at
						// x=200, now at 230, 20 px per world unit: a shift of 1.5 moves a saved
						// range 3..5 to 4.5..6.5.
						bool moveRight	= e.X - m_FirstPos.X >= 0;
						double xRangeLength		= Math.Abs(e.X - m_FirstPos.X);
						double wRangeLength		= m_Chart.TheTransform.TransScreenToWorldLenght_DX(xRangeLength);

						// change the gap
						PointF savedPos1		= m_RangeControl.OldWorldPos1;
						PointF savedPos2		= m_RangeControl.OldWorldPos2;
						
						if(moveRight)
						{
							savedPos1.X += (float)wRangeLength;
							savedPos2.X += (float)wRangeLength;
						}else
						{
							savedPos1.X -= (float)wRangeLength;
							savedPos2.X -= (float)wRangeLength;
						}

						// check for inversion
						PointF diff				= m_RangeControl.OldWorldPos2;
						double posRangeX		= Math.Abs(diff.X - m_RangeControl.OldWorldPos1.X);

						// move position1 and position2
						if(m_RangeControl.OldWorldPos2.X >= m_RangeControl.OldWorldPos1.X)
						{
							// position 1 to smaller und position 2 to bigger
							savedPos1.X				= (float)Math.Max(Math.Min(savedPos1.X, xMax - posRangeX), xMin);
							savedPos2.X				= (float)Math.Max(Math.Min(savedPos2.X, xMax), xMin + posRangeX);
						}else
						{
							// position 2 to smaller und position 1 to bigger
							savedPos2.X				= (float)Math.Max(Math.Min(savedPos2.X, xMax - posRangeX), xMin);
							savedPos1.X				= (float)Math.Max(Math.Min(savedPos1.X, xMax), xMin + posRangeX);
						}
						
						// set and draw
						m_RangeControl.SetWorldPos1(savedPos1);
						m_RangeControl.SetWorldPos2(savedPos2);
						// Calls the hook directly instead of RangeValueChanged. During a body
						// drag, m_wRangePos1/2 and the RangeValuesChanged event are therefore
						// updated only on mouse up.
						OnRangeValuesChanged(savedPos1, savedPos2, EMouseAction.eMouseMove);

						Invalidate();
						Update();
					}
						
			    }
			}

			// check for Curser marker
			if( m_Chart.IsContained(m_CrossMark) && e.Button == MouseButtons.Left )
			{
				
				// Invalidate without Update leaves the repaint to the message queue during
				// cross-marker drags.
				if(m_CrossMark.MoveCross)
					m_CrossMark.SetPos(mousePos);
			
				// set curser
				Invalidate();
			}
		}
		

		//
		protected override void OnMouseUp(MouseEventArgs e)
        {
		
		    base.OnMouseUp(e);

		    Cursor = Cursors.Default;
		    Rectangle rect;
		    Point mousePos	= new Point(e.X, e.Y);


            // right button
            if(e.Button == MouseButtons.Right)
            {
			   // A supplied RALVONOContextMenu is preferred. When none is set, CreateContextMenu
			   // builds the internal menu and the else branch shows it.
			   if(RALVONOContextMenu == null)
				   CreateContextMenu();
			   if(RALVONOContextMenu != null)
				{
					RALVONOContextMenu.Show(this, mousePos);
				}else if(m_ChartMenu != null)
				{
					m_ChartMenu.Show(this, mousePos);
				}
					
				Invalidate();
		    }

			// range control
	        if(ActivRanger)
	        {
				if(e.Button == MouseButtons.Left)
				{
					if( m_Chart.IsContained(m_RangeControl) )
					{
						// Clears every drag mode and the saved positions, then sends the final
						// values with eMouseUp, which also updates m_wRangePos1/2 and raises
						// RangeValuesChanged.
						m_RangeControl.MoveMarker1	= false;
						m_RangeControl.MoveMarker2	= false;
						m_RangeControl.MoveRange	= false;
						m_RangeControl.ResetSavedPositions();


						// tell about the new values
						RangeValueChanged(EMouseAction.eMouseUp);
					}
				}
			}			

			// Marker for cross

			if(e.Button == MouseButtons.Left)
			{
				// Releasing the left button ends a cross drag. If the release is over the marker
				// and tooltips are on, a tooltip shows the world position rounded to two decimals,
				// for example (3.14159, 2.71828) as {X=3.14, Y=2.72}, and stays for 2000 ms.
				m_CrossMark.MoveCross	= false;
				
				// check for tooltip to show
				rect	= m_CrossMark.GetMarkerRect();
				if( (rect.Contains(mousePos)) && (m_CrossMark.HasToolTip) )
				{
					String tp;
					PointF roundPointf = new PointF((float)Math.Round(m_wCrossMarkerPos.X, 2), (float)Math.Round(m_wCrossMarkerPos.Y, 2) );
					tp = roundPointf.ToString();

					m_ToolTip.AutoPopDelay = 2000;
					m_ToolTip.SetToolTip((Control) this, tp);
				}				
			}

			Invalidate();
	    }
        #endregion

        #region "public properties"

        [Browsable(false)]
        public string XUnit
		{
			get {return m_XUnit;}
			set 
			{ 
				// Stored here and forwarded to the axis, which draws the unit.
				m_XUnit = value;
				if(m_XAxis != null)
					m_XAxis.Unit = value;
			}
		}
		
    
		[Browsable(false)]
		public string YUnit
		{
			get {return m_YUnit;}
			set 
			{ 
				m_YUnit = value;
				if(m_YAxis != null)
					m_YAxis.Unit = value;
			}
		}
		
		[Browsable(false)]
		public string ChartName
		{
			get {return m_ChartName;}
			set
			{
				// No Invalidate here, so the new title appears at the next repaint.
				m_ChartName = value;
			}
		}


		[Category("Behavior")]
		[DefaultValue("")]
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		[Browsable(false)]
        public virtual RALVONOContextMenu RALVONOContextMenu 
			{
				// When non-null, a right-click shows this menu instead of the built-in one.
				get {return m_ContextMenu;}
				set {m_ContextMenu = value;}
			}

		/// <summary>
		/// The same menu as RALVONOContextMenu, under the library's second prefix.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RALVONOContextMenu LMSContextMenu
		{
			get { return RALVONOContextMenu; }
			set { RALVONOContextMenu = value; }
		}

		[Browsable(false)]
		public bool ScalingDialog
		{
			get {return m_bScalingDialog;}
			set {m_bScalingDialog = value;}
		}

		[Browsable(false)]
		public ChartView ChartDisplay
		{
			get {return m_Chart;}
		}


		//
		[Browsable(false)]
		public LMSHScrollBar HScroll
		{
			get {return m_HScroll;}
			set 
			{
				// A null value is ignored. Each non-null value adds the bar to Controls and
				// replaces m_XScrollManager with a new manager wired to OnHScroll.
				if(value != null)
				{
					m_HScroll = value;
					Controls.Add(m_HScroll);
					m_XScrollManager = new ChartScrollManager(value, this);
					m_XScrollManager.EventScrollDataChanged += new EventHandler( OnHScroll );
				}
			}
		}

		[Browsable(false)]
        public LMSVScrollBar VScroll
        {
            // Write-only. The bar is not added to Controls here, and the new manager is wired to
            // OnVScroll.
            set
            {
				
				if(value != null)
				{
					m_VScroll = value;
					m_YScrollManager = new ChartScrollManager(value, this);
					m_YScrollManager.EventScrollDataChanged += new EventHandler( OnVScroll );
				}
			}
		}

		/// <summary>
		/// properties for setting the visiblity of the tools
		/// </summary>
		/// <param name="eTool"></param>
        public void SetTool(EChartTools eTool)
        {
            // Shows a tool by adding its object to the view; a tool that is already shown is left
            // unchanged.
            switch (eTool)
            {
                case EChartTools.eCross:
                    {
                        // crossMarker
                        if (m_Chart.IsContained(m_CrossMark) == false)
                        {
                            m_CrossMark.TheTransform = m_Chart.TheTransform;
                            // The position comes from the chart area's width and height alone,
                            // without its Left/Top offset. The marker is added only if SetPos
                            // accepts the point, while MoveCross is set either way.
                            if (m_CrossMark.SetPos(new Point(m_ChartArea.Width / 2 - 10, m_ChartArea.Height / 2)))
                                m_Chart.AddObject(m_CrossMark);
                            m_CrossMark.MoveCross = true;
                        }

                        break;
                    }
                case EChartTools.eRange:
                    {
						// create a new RangeControl
						if(m_Chart.IsContained(m_RangeControl) == false)
						{
							m_RangeControl.TheTransform	= m_Chart.TheTransform;
							// Both markers start at the same point and marker 1 is armed, so the
							// next drag opens the range.
							m_RangeControl.SetPos1(new Point(m_ChartArea.Width/2, m_ChartArea.Height/2));
							m_RangeControl.SetPos2(new Point(m_ChartArea.Width/2, m_ChartArea.Height/2));
						
							// now move it
							m_RangeControl.MoveMarker1 = true;

							// set the visibility
							m_Chart.AddObject(m_RangeControl);
						}
                    break;
                    }
                case EChartTools.eZoom:
                    {
                        if (m_Chart.IsContained(m_Zoom) == false)
                        {
                            // create zoom
                            m_Zoom.Reset();
                            m_Chart.AddObject(m_Zoom);

                            // disable auto scaling
                            AutoScalingType = EAutoScalingType.eNone;
                        }
                        break;
                    }
                default: break;
            }
		}


        public void RemoveTool(EChartTools eTool)
        {
            switch (eTool)
            {
                case EChartTools.eCross:
                    {
                        m_Chart.RemoveObject(m_CrossMark);
                        break;
                    }
                case EChartTools.eRange:
                    {
                        m_Chart.RemoveObject(m_RangeControl);
                        break;
                    }
                case EChartTools.eZoom:
                    {
                        // Removing the zoom clears every zoom bit and sets auto scaling to eAuto_x
                        // alone, which clears eAuto_y.
                        m_Chart.RemoveObject(m_Zoom);
                        // reset it
                        m_eZoom = EChartZoom.eNone;

                        AutoScalingType = EAutoScalingType.eAuto_x;
                        break;
                    }
                default: break;
            }
			Invalidate();
			Update();
		}


		[Category("Chart Options")]
		[Description("Activate Zoom")]
		[Browsable(true)]
		[DefaultValue("false")]
		public bool ActivZoom
		{
			get {return m_bActiveZoom;}
			set
			{
				if(value != m_bActiveZoom)
				{
					m_bActiveZoom = value;
				}
			}
		}

		[Category("Chart Options")]
		[Description("Activate RangeControl")]
		[Browsable(true)]
		[DefaultValue("0")]
		public bool ActivRanger
		{
			// Gates all range-control handling in the three mouse handlers.
			get {return m_ActivRangeControl;}
			set
			{
				m_ActivRangeControl = value;
			}
		}
		
		[Browsable(false)]
		[Category("Chart Options")]
		[Description("Zoom Modus")]
		[DefaultValue(EChartZoom.eNone)]
		public EChartZoom ZoomStyle
		{
			get {return m_eZoom;}
			set
			{
				// Stored without a repaint; it takes effect at the next DrawChart or mouse press.
				m_eZoom = value;
			}
		}

        [Category("Chart Options")]
		[Description("Auto Scaling Modus")]
		[DefaultValue("true")]
        [Browsable(true)]
        public EAutoScalingType AutoScalingType
        {
            get { return m_eAutoScalingType; }
            set 
            { 
                // Repaints only when the value actually changes.
                if(value != m_eAutoScalingType)
                { 
                    m_eAutoScalingType = value;
                    Invalidate();
                    Update();
                }
            }
        }


		[Category("Chart Options")]
		[Description("Background color of the chart")]
		[DefaultValue("White")]
		[Browsable(true)]
		public Color ChartBackColor
		{
			get {return m_ChartBackColor;}
			set	{ 
				m_ChartBackColor	= value; 
				// Also passed to the ChartView; DrawChart itself fills the chart area with
				// m_ChartBackColor.
				m_Chart.BackColor	= m_ChartBackColor;
				Invalidate();}
		}


        
		[Category("Chart Options")]
		[Description("Color of the chart background text")]
		[DefaultValue("White")]
		[Browsable(true)]
		public Color ChartNameTextColor
		{
			get {return m_ChartNameTextColor;}
			set	{ 
				m_ChartNameTextColor = value; 
				Invalidate();}
		}

		[Browsable(false)]
		public Rectangle ChartArea
		{
			get {return m_ChartArea;}
		}

		[Category("Chart Options")]
		[Description("Scaling mode of the x-axis normal or logarithm")]
		[Browsable(true)]
		public EScalingType XScaling
		{
			get {return m_eXScaling;}
			set	
			{
				// Pushed to the view, grid and axis so that data, grid lines and labels use the
				// same mapping; no repaint is requested.
				m_eXScaling			= value; 
				m_Chart.XScaling	= value;
				m_Grid.XScaling		= value;
                m_XAxis.XScaling    = value;
            }		
		}

		[Category("Chart Options")]
		[Description("Scaling mode of the y-axis normal or logarithm")]
		[Browsable(true)]
		public EScalingType YScaling
		{
			get {return m_eYScaling;}
			set	
			{
				m_eYScaling			= value; 
				m_Chart.YScaling	= value;
				m_Grid.YScaling		= value;
                m_YAxis.YScaling    = value;
			}		
		}


        [Category("Chart Options")]
        [Description("Scaling mode of the z-axis normal or logarithm")]
        [Browsable(true)]
        public EScalingType ZScaling
        {
            get { return m_eZScaling; }
            set
            {
                // Reaches the view and the z axis only; the grid takes no z scaling.
                m_eZScaling             = value;
                m_Chart.ZScaling        = value;
                m_ZAxis.ZScaling        = value;
            }
        }

		[Description("Decides if datapoints of a line graph are shown")]
		[Category("Chart Options")]
		[Browsable(true)]
		public bool ShowLineGraphPoints
		{
			set{m_Chart.ShowLineGraphPoints = value;}
			get{return m_Chart.ShowLineGraphPoints;}
		}

		#region axis properties

		/// <summary>
		/// Properties for the Grid
		/// </summary>
		[Category("Grid Options")]
		[Description("Color of the grid")]
		[DefaultValue("Black")]
		[Browsable(true)]
		public Color GridColor
		{
			get {return m_GridColor;}
			set	{ 
				m_GridColor			= value; 
				m_Grid.LineColor	= value;
				Invalidate();
            }
		}




		/// <summary>
		/// Properties for the axis
		/// </summary>
		[Category("Axis Common Options")]
		[Description("Color of the axis")]
		[DefaultValue("Black")]
		[Browsable(true)]
		public Color AxisLineColor
		{
			get {return m_AxisLineColor;}
			set	{ 	
				m_AxisLineColor			= value; 
				// Applied to the x and y axes only; the z axis keeps its own colour.
				m_XAxis.LineColor		= m_AxisLineColor;
				m_YAxis.LineColor		= m_AxisLineColor;
				Invalidate();
			}
		}


		[Category("Axis Common Options")]
		[Description("Color of the axis tick marks")]
		[DefaultValue("Black")]
		[Browsable(true)]
		public Color TickColor
		{
			get {return m_AxisTickColor;}
			set	{ 	
				m_AxisTickColor			= value; 
				m_YAxis.TickColor		= value;
				m_XAxis.TickColor		= value;
				Invalidate();
			}
		}
		
		[Category("Axis Common Options")]
		[Description("Color of the axis labels")]
		[DefaultValue("Black")]
		[Browsable(true)]
		public Color LabelTextColor
		{
			get {return m_AxisLabelColor;}
			set	{ 	
				m_AxisLabelColor		= value; 
				m_YAxis.LabelTextColor	= value;
				m_XAxis.LabelTextColor	= value;
				Invalidate();
			}
		}

		[Category("Axis Common Options")]
		[Description("Color of the axis description text")]
		[DefaultValue("Black")]
		[Browsable(true)]
		public Color DescTextColor
		{
			get {return m_AxisDescTextColor;}
			set	{ 
				m_AxisDescTextColor		= value;
				m_YAxis.DescTextColor	= value;
				m_XAxis.DescTextColor	= value;
				Invalidate();
			}
		}

		[Category("Axis Common Options")]
		[Description("Font of the axis labels")]
		[DefaultValue("Arial")]
		[Browsable(true)]
		public Font FontLabelText
		{
			get {return m_AxisLabelTextFont;}
			set	{ 
				m_AxisLabelTextFont		= value;
				m_XAxis.FontLabelText	= value;
				m_YAxis.FontLabelText	= value;
				Invalidate();
			}
		}

		[Category("Axis Common Options")]
		[Description("Font of the description text")]
		[DefaultValue("Arial")]
		[Browsable(true)]
		public Font FontDescText
		{
			get {return m_AxisDescTextFont;}
			set	{ 
				m_AxisDescTextFont		= value; 
				m_XAxis.FontDescText	= value;
				m_YAxis.FontDescText	= value;
				Invalidate();
			}
		}

		[Category("Axis Common Options")]
		[Description("y-axis description text")]
		[DefaultValue("x-Description")]
		[Browsable(true)]
		public string XUnitText
		{
			get {return m_XAxis.UnitText;}
			set	{ 
				m_XAxis.UnitText = value;
				Invalidate();
			}
		}

		[Category("Axis Common Options")]
		[Description("Text alignment of x-axis unit text")]
		[DefaultValue(StringAlignment.Far)]
		[Browsable(true)]
		public StringAlignment AlignmentXUnitText
		{
			get {return m_XAxis.TextAlignmentUnit;}
			set	{ 
				m_XAxis.TextAlignmentUnit = value;
				Invalidate();
			}
		}

		[Category("Axis Common Options")]
		[Description("x-axis description text")]
		[DefaultValue("x-Description")]
		[Browsable(true)]
		public string XDescriptionText
		{
			get {return m_XAxis.DescText;}
			set	{ 
				m_XAxis.DescText = value;
				Invalidate();
			}
		}

		[Category("Axis Common Options")]
		[Description("Text alignment of x-axis description text")]
		[DefaultValue(StringAlignment.Near)]
		[Browsable(true)]
		public StringAlignment AlignmentXDescriptionText
		{
			get {return m_XAxis.TextAlignmentDescription;}
			set	{ 
				m_XAxis.TextAlignmentDescription = value;
				Invalidate();
			}
		}

		[Category("Axis Common Options")]
		[Description("Decide if you want to draw the x axis")]
		[DefaultValue(true)]
		[Browsable(true)]
		public bool DrawXAxis 
		{
			get {return m_bDrawXAxis;}
			set{
				m_bDrawXAxis = value;
				Invalidate();		
			}
		}


		[Category("Axis Common Options")]
		[Description("Decide if you want to draw the y axis")]
		[DefaultValue(true)]
		[Browsable(true)]
		public bool DrawYAxis 
		{
			get {return m_bDrawYAxis;}
			set{
				m_bDrawYAxis = value;
				Invalidate();		
			}
		}

        [Category("Axis Common Options")]
        [Description("Decide if you want to draw the y axis")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool DrawZAxis
        {
            get { return m_bDrawZAxis; }
            set
            {
                m_bDrawZAxis = value;
                Invalidate();
            }
        }




		[Category("Axis Common Options")]
		[Description("x-axis description text")]
		[DefaultValue("y-Description")]
		[Browsable(true)]
		public string YDescriptionText
		{
			get {return m_YAxis.DescText;}
			set	{ 
				m_YAxis.DescText = value; 
				Invalidate();}
		}
		#endregion

		#region Axis Scaling

		/// <summary>
		/// Properties for the axes scaling
		/// </summary>
		[Category("Axis Common Options")]
		[Description("Xmin")]
		[DefaultValue("0")]
		[Browsable(true)]
		public double XAxisMin
		{
			// Effective only while the x auto bit is clear, because DrawChart otherwise replaces
			// it with the auto bound; under OutOfRangeValues the data extents can still widen it.
			get {return m_XAxisMin;}
			set	{ 
				m_XAxisMin = value; 
				Invalidate();}
		}

		[Category("Axis Common Options")]
		[Description("Xmax")]
		[DefaultValue("100.0")]
        [Browsable(true)]
		public double XAxisMax
		{
			get {return m_XAxisMax;}
			set	{ 
				m_XAxisMax = value; 
				Invalidate();
			}
		}

		[Category("Axis Common Options")]
		[Description("Ymin")]
		[DefaultValue("0")]
		[Browsable(true)]
		public double YAxisMin
		{
			get {return m_YAxisMin;}
			set	{ 
				m_YAxisMin = value; 
				Invalidate();
			}
		}

		[Category("Axis Common Options")]
		[Description("Ymax")]
		[DefaultValue("100.0")]
		[Browsable(true)]
		public double YAxisMax
		{
			get {return m_YAxisMax;}
			set	{ 
				m_YAxisMax = value; 
				Invalidate();
			}
		}

        [Category("Axis Common Options")]
        [Description("Zmin")]
        [DefaultValue("0")]
        [Browsable(true)]
        public double ZAxisMin
        {
            get { return m_ZAxisMin; }
            set
            {
                m_ZAxisMin = value;
                Invalidate();
            }
        }

        [Category("Axis Common Options")]
        [Description("Zmax")]
        [DefaultValue("100.0")]
        [Browsable(true)]
        public double ZAxisMax
        {
            get { return m_ZAxisMax; }
            set
            {
                m_ZAxisMax = value;
                Invalidate();
            }
        }


		/// <summary>
		/// Zoom Positions
		/// </summary>
        [Category("Axis Common Options")]
        [Description("Xmin")]
        [DefaultValue("0")]
        [Browsable(true)]
        public double ZoomXAxisMin
        {
            // Saved and restored by the scaling dialog code. SetScaling reports only the x pair to
            // listeners.
            get { return m_ZoomXAxisMin; }
            set
            {
                m_ZoomXAxisMin = value;
                Invalidate();
            }
        }

        [Category("Axis Common Options")]
        [Description("Xmax")]
        [DefaultValue("100.0")]
        [Browsable(true)]
        public double ZoomXAxisMax
        {
            get { return m_ZoomXAxisMax; }
            set
            {
                m_ZoomXAxisMax = value;
                Invalidate();
            }
        }

        [Category("Axis Common Options")]
        [Description("Ymin")]
        [DefaultValue("0")]
        [Browsable(true)]
        public double ZoomYAxisMin
        {
            get { return m_ZoomYAxisMin; }
            set
            {
                m_ZoomYAxisMin = value;
                Invalidate();
            }
        }

        [Category("Axis Common Options")]
        [Description("Ymax")]
        [DefaultValue("100.0")]
        [Browsable(true)]
        public double ZoomYAxisMax
        {
            get { return m_ZoomYAxisMax; }
            set
            {
                m_ZoomYAxisMax = value;
                Invalidate();
            }
        }
		#endregion
		

		#region RangeControl

		[Category("Range Control")]
		[Description("X1,Y1 Position of RangeControl")]
		[DefaultValue("0")]
		[Browsable(true)]
		public PointF RangePos1
		{
			// Reports the last position copied by RangeValueChanged; the setter does not move the
			// control, which is what PositionRangeControl does.
			get {return m_wRangePos1;}
			set
			{
				m_wRangePos1 = value;
			}
		}

		[Category("Range Control")]
		[Description("X2,Y2 Position of RangeControl")]
		[DefaultValue("0")]
		[Browsable(true)]
		public PointF RangePos2
		{
			get {return m_wRangePos2;}
			set
			{
				m_wRangePos2 = value;
			}
		}
		#endregion


		#region CrossMarker
		/// <summary>
		/// Cross Marker properties
		/// </summary>
		[Category("Marker Options")]
		[Description("Activates or deactivates tooltip of the cross marker")]
		[DefaultValue("true")]
		[Browsable(true)]
		public bool HasCrossMarkerTooltip
		{
			get {return m_bHasCrossMarkerTooltip;}
			set
			{
				// Forwarded because OnMouseUp reads m_CrossMark.HasToolTip, not this field.
				m_bHasCrossMarkerTooltip	= value;
				m_CrossMark.HasToolTip		= value;
			}
		}


		public PointF CrossPoint
		{
			// The getter returns the position computed at the last paint. The setter moves the
			// marker only while it is shown and is otherwise ignored.
			get {return m_wCrossMarkerPos;}
			set 
            {
                if (m_Chart.IsContained(m_CrossMark))
			    {
				    m_CrossMark.SetWorldPos(value);
                    Invalidate();
				}
			}
		}

		#endregion


        #endregion

        #region "private functions"

        void ScalingDialog_EventTimerUpdate(object sender, EventArgs e)
        {
            // Repaints so the chart follows the dialog's timer while it is open.
            Invalidate();
            Update();
        }


        /// <summary>
        /// Applies the dialog's x range with the same zoom-or-bounds rule as the OK path of
        /// DoScaling. The zoom fields are loaded first, so they hold the dialog's x range even when
        /// no zoom results.
        /// </summary>
        void ScalingDialog_EventMinMaxSettingsChanged(object sender, EventArgs e)
        {
            ChartScalingDialog dlg = (ChartScalingDialog)sender;
            m_eAutoScalingType = dlg.XAutoScaling | dlg.YAutoScaling;
            XScaling = dlg.XScalingType;
            YScaling = dlg.YScalingType;

            ZoomXAxisMin = dlg.Xmin;
            ZoomXAxisMax = dlg.Xmax;

            m_eZoom = EChartZoom.eNone;
            if ((AutoScalingType & EAutoScalingType.eAuto_x) == 0)
            {
                if (CheckZoom(dlg.Xmin, dlg.Xmax, m_AutoXMin, m_AutoXMax))
                {
                    m_eZoom = EChartZoom.eZoom_x;
                    ZoomXAxisMin = dlg.Xmin;
                    ZoomXAxisMax = dlg.Xmax;
                    InitZoom_X(ZoomXAxisMin, ZoomXAxisMax);
                }
                else
                {
                    XAxisMin = dlg.Xmin;
                    XAxisMax = dlg.Xmax;
                }



            }

            YAxisMin = dlg.Ymin;
            YAxisMax = dlg.Ymax;
			SetScaling();
            Invalidate();
            Update();

        }

        /// <summary>
        /// Like the min/max handler, but it also copies the y range into the zoom fields and leaves
        /// the scaling types untouched.
        /// </summary>
        void ScalingDialog_EventAutoScalingState(object sender, EventArgs e)
        {
            ChartScalingDialog dlg = (ChartScalingDialog)sender;

            m_eAutoScalingType = dlg.XAutoScaling | dlg.YAutoScaling;

            ZoomXAxisMin = dlg.Xmin;
            ZoomXAxisMax = dlg.Xmax;

            ZoomYAxisMin = dlg.Ymin;
            ZoomYAxisMax = dlg.Ymax;

            m_eZoom = EChartZoom.eNone;



            if ((AutoScalingType & EAutoScalingType.eAuto_x) == 0)
            {
                if (CheckZoom(dlg.Xmin, dlg.Xmax, m_AutoXMin, m_AutoXMax))
                {
                    m_eZoom = EChartZoom.eZoom_x;
                    ZoomXAxisMin = dlg.Xmin;
                    ZoomXAxisMax = dlg.Xmax;
                    InitZoom_X(ZoomXAxisMin, ZoomXAxisMax);
                }
                else
                {
                    XAxisMin = dlg.Xmin;
                    XAxisMax = dlg.Xmax;
                }




            }

            YAxisMin = dlg.Ymin;
            YAxisMax = dlg.Ymax;
            SetScaling();

            Invalidate();
            Update();
        }

        /// <summary>
        /// Combines the two handlers above: it copies the scaling types and both zoom ranges, then
        /// applies the x zoom-or-bounds rule.
        /// </summary>
        void ScalingDialog_EventScalingTypeChanged(object sender, EventArgs e)
        {
            ChartScalingDialog dlg = (ChartScalingDialog)sender;
            m_eAutoScalingType = dlg.XAutoScaling | dlg.YAutoScaling;
            XScaling = dlg.XScalingType;
            YScaling = dlg.YScalingType;
            ZoomXAxisMin = dlg.Xmin;
            ZoomXAxisMax = dlg.Xmax;
            ZoomYAxisMin = dlg.Ymin;
            ZoomYAxisMax = dlg.Ymax;


            m_eZoom = EChartZoom.eNone;
            if ((AutoScalingType & EAutoScalingType.eAuto_x) == 0)
            {
                if (CheckZoom(dlg.Xmin, dlg.Xmax, m_AutoXMin, m_AutoXMax))
                {
                    m_eZoom = EChartZoom.eZoom_x;
                    ZoomXAxisMin = dlg.Xmin;
                    ZoomXAxisMax = dlg.Xmax;
                    InitZoom_X(ZoomXAxisMin, ZoomXAxisMax);
                }
                else
                {
                    XAxisMin = dlg.Xmin;
                    XAxisMax = dlg.Xmax;
                }
            }

            YAxisMin = dlg.Ymin;
            YAxisMax = dlg.Ymax;

            SetScaling();
            Invalidate();
            Update();
        }

        //
		private void OnHScroll(Object sender, EventArgs e)
		{
			// The EventArgs are cast to ScrollData. The new start and end screen points become the
			// transform's x origin and x end, the y origin stays, and the position goes to the
			// overridable hook.
			ScrollData scrollData = (ScrollData)e;
			m_Chart.TheTransform.Origin		= new PointF(scrollData.NewStartDrawingPoint, m_Chart.TheTransform.Origin.Y);
			m_Chart.TheTransform.EndPoint_X	= new PointF(scrollData.NewEndDrawingPoint, m_Chart.TheTransform.Origin.Y);
            OnHScrollPositionChanged(scrollData.HScrollPos);

			Invalidate();
			Update();
		}


        // need the chart area, but all done in oninit;
        private void OnVScroll(Object sender, EventArgs e)
        {
            ScrollData scrollData = (ScrollData)e;
		    // Moves the y origin; EndPoint_Y reuses the origin's X so the y axis stays vertical.
		    m_Chart.TheTransform.Origin = new PointF(m_Chart.TheTransform.Origin.X, scrollData.NewStartDrawingPoint);
		    m_Chart.TheTransform.EndPoint_Y = new PointF(m_Chart.TheTransform.Origin.X, scrollData.NewEndDrawingPoint);
			

			Invalidate();
			Update();
		}
		#endregion

        #region public functions

        //
        public virtual void SetHScrollPos(Int32 pos)
        {
            // Does nothing until a horizontal bar and its manager exist.
            if (m_XScrollManager != null)
                m_XScrollManager.SetScrollPos(pos);
        }

		public virtual void OnHScrollPositionChanged(Int32 pos)
		{

		}
		#endregion

		#region class ScalingEventArgs

		public class ScalingEventArgs : System.EventArgs
		{
			/// <summary>
			/// Filled by SetScaling, which sets only ViewXMin/ViewXMax.
			/// </summary>
			public ChartScalingParams m_ScaleParams;
			
			public ScalingEventArgs()
			{
				this.m_ScaleParams = new ChartScalingParams();
			}
		}


        #endregion

        #region dispose
        protected override void Dispose(bool disposing)
        {
            // The base control is disposed first, then the owned parts. Scroll handlers are
            // unhooked before their managers are disposed, so a late scroll event cannot reach
            // this control.
            base.Dispose(disposing);
            if (disposing)
            {
                if (m_XScrollManager != null)
                {
                    m_XScrollManager.EventScrollDataChanged -= new EventHandler(OnHScroll);
                    m_XScrollManager.Dispose();
                }

                if (m_YScrollManager != null)
                {
                    m_YScrollManager.EventScrollDataChanged -= new EventHandler(OnVScroll);
                    m_YScrollManager.Dispose();
                }
                if (m_ChartMenu != null)
                {
                    m_ChartMenu.Dispose();
                }

                if (m_Zoom != null)
                {
                    m_Zoom.Dispose();
                }

                if (m_RangeControl != null)
                {
                    m_RangeControl.Dispose();
                }

                if (m_CrossMark != null)
                {
                    m_CrossMark.Dispose();
                }

               
                
                if (m_HScroll != null)
                {
                    m_HScroll.Dispose();
                }

                if (m_VScroll != null)
                {
                    m_VScroll.Dispose();
                }
                
            if (m_Chart != null)
                {
                    m_Chart.Dispose();
                }

                if (m_XAxis != null)
                {
                    m_XAxis.Dispose();
                }

                if (m_YAxis != null)
                {
                    m_YAxis.Dispose();
                }

                if (m_Grid != null)
                {
                    m_Grid.Dispose();
                }
            }
        }
        #endregion


        /// <summary>
        /// This is an event that is send after a new scaling has been set
        /// </summary>
        public event EventHandler EventScalingChanged;
		
		/// <summary>
		/// This is an overridable method that is called after a new scaling is set
		/// </summary>
		protected virtual void SetScaling()
		{
			// Builds the event arguments from the x zoom window, runs the overridable
			// ScalingChanged hook, and then raises EventScalingChanged.
			ScalingEventArgs e = new ScalingEventArgs();

				e.m_ScaleParams.ViewXMin    = ZoomXAxisMin;
                e.m_ScaleParams.ViewXMax    = ZoomXAxisMax;
				

			bool XAutoScaling  = (((int)AutoScalingType) & (int)EAutoScalingType.eAuto_x) != 0;
			bool YAutoScaling  = (((int)AutoScalingType) & (int)EAutoScalingType.eAuto_y) != 0;

			ScalingChanged(e);


            if (EventScalingChanged != null)
            {
                EventScalingChanged(this, e);
		    }

		}

		/// <summary>
		/// This is an overridable method that is called if a new scaling has been
		/// set.
		/// </summary>
		public virtual void ScalingChanged(ScalingEventArgs ScalingArgs)
		{
			
		}

		#region private events
		/// <summary>
		///  Updates the maximum and the minimum value for the axis
		/// </summary>
		private void OnLineGraphAdded(Object sender, EventArgs e)
		{
			// Recomputes the extents over all line graphs; the result shows at the next paint for
			// any axis whose auto bit is set.
			if(false == m_bPreventDeterminateAutoScaleValues)
			{
				m_Chart.GetAutoScaleParameters(ref m_AutoXMin, ref m_AutoXMax, ref m_AutoYMin, ref m_AutoYMax, ref m_AutoZMin, ref m_AutoZMax );
			}
		}

		/// <summary>
		///  Updates the maximum and the minimum value for the axis
		/// </summary>
		private void OnLineGraphRemoved(Object sender, EventArgs e)
		{
			if(false == m_bPreventDeterminateAutoScaleValues)
			{

                
				m_Chart.GetAutoScaleParameters(ref m_AutoXMin, ref m_AutoXMax, ref m_AutoYMin, ref m_AutoYMax, ref m_AutoZMin, ref m_AutoZMax );
			}
		}
		#endregion
		
		public void SetRangeControl(Point ScreenPos1, Point ScreenPos2)
		{
			// Places the markers at screen positions through the current transform and arms marker
			// 1; without a transform nothing happens.
			if( m_Chart.TheTransform != null )
			{
				m_RangeControl.TheTransform = m_Chart.TheTransform;
				m_RangeControl.SetPos1(ScreenPos1);
				m_RangeControl.SetPos2(ScreenPos2);

				// now move it
				m_RangeControl.MoveMarker1 = true;
				m_Chart.AddObject(m_RangeControl);
				Invalidate();
			}
		}
		

		public void SetRangeControl(PointF WorldPos1, PointF WorldPos2)
		{
			// Converts world positions to screen points with the current transform and adds the
			// range only if it is not already shown; to move a shown range, use
			// PositionRangeControl.
			if(m_Chart.TheTransform != null && m_RangeControl != null)
			{
				if( m_Chart.IsContained(m_RangeControl) == false )
				{
					PointF newScreenPos1	= m_Chart.TheTransform.TransWorldToScreen(WorldPos1);
					PointF newScreenPos2	= m_Chart.TheTransform.TransWorldToScreen(WorldPos2);

					m_RangeControl.TheTransform = m_Chart.TheTransform;
					m_RangeControl.SetPos1(newScreenPos1);
					m_RangeControl.SetPos2(newScreenPos2);

					// now move it
					m_RangeControl.MoveMarker1 = true;
					m_Chart.AddObject(m_RangeControl);
					Invalidate();
				}
			}
		}
		

		/// <summary>
		/// This function pinpoints the range control to new given world coordinates
		/// </summary>
		/// <param name="WorldPos1">x1, y1 of the range control</param>
		/// <param name="WorldPos2">x2, y2 of the range control</param>
		public void PositionRangeControl(PointF WorldPos1, PointF WorldPos2)
		{
			// Moves an existing range in world coordinates without adding it, repainting or
			// raising range events.
			if( m_Chart.TheTransform != null && m_RangeControl != null )
			{
				m_RangeControl.MoveMarker1	= true;
				m_RangeControl.SetWorldPos1(WorldPos1);
				m_RangeControl.SetWorldPos2(WorldPos2);
			}
		}

		/// <summary>
		/// This function resets the visiblity of the range controls
		/// </summary>
		public void RemoveRangeControl()
		{
			if(m_RangeControl != null)
			{
				// Clears the marker-1 drag flag before removal, so a later SetTool starts from a
				// known state.
				if( m_Chart.IsContained(m_RangeControl) )
				{
					// remove it
					m_RangeControl.MoveMarker1  = false;
					m_Chart.RemoveObject(m_RangeControl);
					Invalidate();
				}
			}
		}


		/// <summary>
		/// this function is called in the case if any range value changed
		/// </summary>
		/// <param name="eAction">indicates the action mode</param>
		protected void RangeValueChanged(EMouseAction eAction)
		{
			// Copies the markers' world positions into m_wRangePos1/2, then calls the overridable
			// hook, and raises the public event last.
			if(m_RangeControl != null)
			{
				m_wRangePos1.X = (float)m_RangeControl.WorldPos1.X;
				m_wRangePos1.Y = (float)m_RangeControl.WorldPos1.Y;

				m_wRangePos2.X = (float)m_RangeControl.WorldPos2.X;
				m_wRangePos2.Y = (float)m_RangeControl.WorldPos2.Y;
			}
			OnRangeValuesChanged(m_wRangePos1, m_wRangePos2, eAction);
			
			// call user defined event
			if(RangeValuesChanged != null)
				RangeValuesChanged(this, new EventArgs());
		}


		public virtual void OnRangeValuesChanged(PointF pos1, PointF pos2, EMouseAction eAction)
		{

		}


        /// <summary>
        /// Forwards to the overridable hook, passing the object that was added.
        /// </summary>
        private void m_Chart_EventGraphicsObjectAdded(object sender, ChartGraphicsObjectBase GraphicsObject)
        {
            OnGraphicsObjectAdded(GraphicsObject);
        }


        private void m_Chart_EventGraphicsObjectRemoved(object sender, ChartGraphicsObjectBase GraphicsObject)
        {
            OnGraphicsObjectRemoved(GraphicsObject);
        }


		/// <summary>
		/// This is an overridable method that is called when a user defined graphics object is added.
		/// </summary>
		/// <param name="GraphicsObject">Added User Graphics Object</param>
		public virtual void OnGraphicsObjectAdded(ChartGraphicsObjectBase GraphicsObject)
		{

		}


		/// <summary>
		/// This is an overridable method that is called when a user defined graphics object is removed.
		/// </summary>
		/// <param name="GraphicsObject">Removed User Graphics Object</param>
		public virtual void OnGraphicsObjectRemoved(ChartGraphicsObjectBase GraphicsObject)
		{

		}
		
		
	}

}
