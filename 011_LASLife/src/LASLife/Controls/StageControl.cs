/*
 * Draws a stage's travel range as a scaled rectangle with rulers, plus a movable scan-field
 * rectangle that marks the current position, an optional grid of map tiles and optional outlines
 * of saved positions. World coordinates are mapped to pixels through m_rArea and the displayed
 * range in m_fMinX..m_fMaxY. CalculateAreaRect sizes the drawing area from the stage range and the
 * client size, and CalculateScanFieldRect then derives the field from Position and the image size.
 * Because the field's pixel size depends on m_rArea, the setters recalculate the area before the
 * field. Mouse drags, right-clicks and arrow keys move m_rScanField in pixels; AdjustScanFieldRect
 * clamps it, UpdatePosition converts it back to world coordinates and raises PositionChanged, and
 * FinishedMove marks the end of a move.
 */
#region

using System;
using System.Timers;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;


using SoftwarePatterns;

#endregion

namespace LASLife.Controls
{
	/// <summary>
	/// Zusammenfassung für StageControl.
	/// </summary>
	public class StageControl : Control
	{
		#region

        /// <summary>
        /// Event data holding one index. The parameterless form uses -1 to mean no index; the
        /// right-click handler fills it with either a PositionList index or a drawn map-tile index.
        /// </summary>
        public class PositionChangedFlagArgs:EventArgs
        {
            int m_PosIndex;

            public PositionChangedFlagArgs()
            {
                m_PosIndex = -1;
            }

            public PositionChangedFlagArgs(int nIndex)
            {
                m_PosIndex = nIndex;

            }

            public int PosIndex
            {
                get{return m_PosIndex;}
                set{m_PosIndex = value;}
            }

        }

        /// <summary>
        /// PosIndexChanged is raised from OnMouseUp. It carries the PositionList index when a saved
        /// position is hit, or the map-tile index when a tile is hit and no saved position was
        /// selected.
        /// </summary>
        public delegate void PositionChangedFlag(object source, PositionChangedFlagArgs e);

        public event PositionChangedFlag PosIndexChanged;

        /// <summary>
        /// PositionChanged is raised by UpdatePosition after every move of the field. FinishedMove
        /// is raised when a drag or key move ends, or when a left click relocates the field.
        /// </summary>
        public event EventHandler PositionChanged;
        public event EventHandler FinishedMove;

		#endregion

		#region
        /// <summary>
        /// Used by ValueWorldToUnit. Only NANOMETER, MILLIMETER and CENTIMETER change the value;
        /// the other members return it unchanged.
        /// </summary>
        public enum EUnit
        {
            NANOMETER,
            MICROMETER,
            MILLIMETER,
            CENTIMETER,
            METER
        }



		#endregion

		#region

        /// <summary>
        /// World coordinate of the scan field's top-left corner. UpdatePosition recomputes it from
        /// m_rScanField after every pixel move.
        /// </summary>
        private PointF m_Position;
        /// <summary>
        /// Displayed world range. The conversion methods map it linearly onto m_rArea.
        /// </summary>
        private float  m_fMaxX    ;
        private float  m_fMinX    ;
        private float  m_fMaxY    ;
        private float  m_fMinY    ;
        /// <summary>
        /// Stage range. Only CalculateAreaRect (for the area's proportions) and
        /// GetVirtualRangeZoomFactor read it.
        /// </summary>
        private float  m_fStageMaxX    ;
        private float  m_fStageMinX    ;
        private float  m_fStageMaxY    ;
        private float  m_fStageMinY    ;

        /// <summary>
        /// Overwritten by CalculateAreaRect with one twentieth of the displayed range on each axis.
        /// </summary>
        private SizeF  m_ScanArea ;
        private SizeF  m_ScanAreaImSize;

        /// <summary>
        /// m_rArea is the pixel drawing area inside the ruler border. m_rScanField is the field in
        /// pixels, and its top-left corner corresponds to m_Position.
        /// </summary>
        private Rectangle m_rArea ;
        private Rectangle m_rScanField;
        /// <summary>
        /// True while the control has focus. It enables left-button dragging and switches the
        /// crosshair colour.
        /// </summary>
        private bool   m_bPosActive;
        /// <summary>
        /// Set by a drag or a key move, and cleared once FinishedMove has been raised.
        /// </summary>
        private bool   m_bMove     ;
        /// <summary>
        /// Set when a right-click hits a map tile. DrawCrossHair then fills tile m_nMapListIndex.
        /// </summary>
        private bool   m_bMouseRight     ;
        private bool   m_bShowAll  ;
        /// <summary>
        /// Saved positions in world units. m_PositionNameList is read by index alongside it, so
        /// both lists must stay index-aligned.
        /// </summary>
        private ArrayList m_PositionList;
        private ArrayList m_PositionNameList;
        /// <summary>
        /// World points of the map; element 0 is the grid origin. m_PositionMapListPoint holds the
        /// pixel top-left corners of the tiles drawn in the last paint.
        /// </summary>
        private ArrayList m_PositionMapList;
        private ArrayList m_PositionMapListPoint;
        private int m_MapSizeX;
        private int m_MapSizeY;
        private int m_nBorderSize;
        private int m_IndexSelectedPos;
        private float m_ImageSizeX;
        private float m_ImageSizeY;
        /// <summary>
        /// Only accumulated by SetOffset.
        /// </summary>
        private double m_nOffsetX;
        private double m_nOffsetY;
        /// <summary>
        /// Fractions of the field size removed in CalculateScanFieldRect; for example, 0.1 shrinks
        /// the field by 10%.
        /// </summary>
        private double m_dOverlapX;
        private double m_dOverlapY;

        /// <summary>
        /// The mirror flags affect the coordinate conversion and the rulers only while
        /// m_CanDoMirror is true.
        /// </summary>
        private bool m_IsMirrorX;
        private bool m_IsMirrorY;
        private bool m_CanDoMirror;
        private bool m_bDashStyle;
        private bool m_bIsLabel;

        //members for Label string on the graph area
        protected Font m_DescTextFont;
        protected Font m_LabelTextFont;
        protected SolidBrush m_LabelTextBrush;
        private Color m_LabelTextColor;

        /// <summary>
        /// Index into m_PositionMapListPoint of the right-clicked tile.
        /// </summary>
        private int m_nMapListIndex;
        /// <summary>
        /// Reset at the start of each grid pass in DrawMapPositions, and set when any tile does not
        /// fit inside the area.
        /// </summary>
        private bool m_bIsOutrange;

		#endregion

		#region ctors

		/// <summary>
		/// OnPaint repaints every layer, so double-buffered user painting avoids flicker, and
		/// ResizeRedraw repaints the whole control on resize.
		/// </summary>
		public StageControl()
		{                      
			ResizeRedraw = true;
			SetStyle(ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);


			InitControl();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Recalculates the field rectangle only. PositionChanged is not raised here, because only
		/// UpdatePosition raises it.
		/// </summary>
		[Browsable(true)] public PointF Position
		{
			get { return m_Position; }
			set
			{
				if (m_Position != value)
				{
					m_Position = value;
					CalculateScanFieldRect();
				}
			}
		}

		/// <summary>
		/// Assigning calls CalculateAreaRect, which rebuilds the area and sets m_ScanArea from the
		/// displayed range.
		/// </summary>
		[Browsable(true)] public SizeF ScanArea
		{
			get { return m_ScanArea; }
			set
			{
				if (m_ScanArea != value)
				{
					m_ScanArea = value;
					CalculateAreaRect();
				}
			}
		}


		[Browsable(true)] public bool ShowAll
		{
			get { return m_bShowAll; }
			set
			{
				if(m_bShowAll != value)
				{
					m_bShowAll = value;
					Invalidate();
					Update();
				}
			}
		}


		/// <summary>
		/// Snapshotting value first keeps the loop working even when the control's own list is
		/// passed back, since Clear would otherwise empty it before the copy. Each element must be
		/// a PointF or the cast throws.
		/// </summary>
		[Browsable(true)] public ArrayList PositionList
		{
			get { return m_PositionList; }
			set
			{
				ArrayList source = new ArrayList(value);
				m_PositionList.Clear();
				foreach(PointF pt in source)
				{
					PointF ptNew = new PointF(pt.X, pt.Y);
					m_PositionList.Add(ptNew);
				}
				if(m_bShowAll) 
				{
					Invalidate();
					Update();
				}
			}
		}

        /// <summary>
        /// LabelPositions looks names up by PositionList index, so this list must have an entry for
        /// every saved position.
        /// </summary>
        [Browsable(true)]
        public ArrayList PositionNameList
        {
            get { return m_PositionNameList; }
            set
            {
                m_PositionNameList.Clear();
                foreach (string name in value)
                {
                    m_PositionNameList.Add(name);
                }
                Invalidate();
                Update();
            }
        }


		/// <summary>
		/// After copying, clears any right-click tile highlight, clamps the field, recomputes
		/// Position (which raises PositionChanged) and repaints.
		/// </summary>
		[Browsable(true)] public ArrayList PositionMapList
		{
			get { return m_PositionMapList; }
			set
			{
				m_PositionMapList.Clear();
				foreach(PointF pt in value)
				{
					PointF ptNew = new PointF(pt.X, pt.Y);
					m_PositionMapList.Add(ptNew);
				}
                m_bMouseRight = false;
				AdjustScanFieldRect();
				UpdatePosition();
				Invalidate();						
				Update();
			}
		}


		/// <summary>
		/// Grid columns and rows used by DrawMapPositions and IdentifyPositionInMap. Setting them
		/// does not repaint.
		/// </summary>
		[Browsable(true)] public int MapSizeX
		{
			get { return m_MapSizeX; }
			set { m_MapSizeX = value; }
		}


		[Browsable(true)] public int MapSizeY
		{
			get { return m_MapSizeY; }
			set { m_MapSizeY = value; }
		}

		/// <summary>
		/// Both rectangles depend on the border, because the area starts at BorderSize+1 pixels
		/// from the client edge.
		/// </summary>
		[Browsable(true)] public int BorderSize
		{
			get { return m_nBorderSize; }
			set	
			{
				if (m_nBorderSize != value)
				{
					m_nBorderSize = value;
					CalculateAreaRect();
					CalculateScanFieldRect();
					Invalidate();
					Update();
				}
			}
		}


		/// <summary>
		/// -1 means no saved position is selected. It is set by a right-click in OnMouseUp.
		/// </summary>
		[Browsable(true)] public int IndexSelectedPos
		{
			get { return m_IndexSelectedPos; }
			set { m_IndexSelectedPos = value; }
		}

		[Browsable(true)] public Rectangle DrawingAreaSize
		{
			get{ return m_rArea;}
			
		}

		/// <summary>
		/// Reflects the last DrawMapPositions pass, so it is only current after a paint.
		/// </summary>
		public bool IsOutRange
		{
			get{ return m_bIsOutrange;}			
		}


		/// <summary>
		/// Field width in world units. The area is recalculated first because the field's pixel
		/// size is scaled from it.
		/// </summary>
		[Browsable(true)] public float ImageSizeX
		{
			get{ return m_ImageSizeX;}
			set
			{
				m_ImageSizeX = value;
				CalculateAreaRect();
				CalculateScanFieldRect();
			}
		}

		[Browsable(true)] public float ImageSizeY
		{
			get{ return m_ImageSizeY;}
			set
			{
				m_ImageSizeY = value;
				CalculateAreaRect();
				CalculateScanFieldRect();
			}
		}


		/// <summary>
		/// Has a visible effect only while CanDoMirror is true.
		/// </summary>
		[Browsable(true)] public bool IsMirrorX
		{
			get{return m_IsMirrorX;}
			set
			{
				m_IsMirrorX = value;
				CalculateAreaRect();
				Invalidate();						
				Update();
			}
		}

		public bool IsMirrorY
		{
			get{return m_IsMirrorY;}
			set
			{
				m_IsMirrorY = value;
				Invalidate();						
				Update();
			}
		}		


		public bool CanDoMirror
		{
			get{return m_CanDoMirror;}
			set
			{
				m_CanDoMirror = value;
			}
		}		

		/// <summary>
		/// Write-only. When false, IdentifyPositionInMap treats the map as serpentine.
		/// </summary>
		public bool UniDirectionMode
		{
			set{m_UniDirectionMode = value;}
		}		
		#endregion

		#region methods

		/// <summary>
		/// Marks the control active and repaints in the active colour without taking keyboard
		/// focus.
		/// </summary>
		public void SetFocus()
		{
			m_bPosActive = true;
			Invalidate();
			Update();
		}

		public bool SetDashStyle
		{
			set
			{
				m_bDashStyle = value;
			}
		}



		public bool EnableLabelling
		{
			set
			{
				m_bIsLabel = value;
			}
		}			


        public double OverlapX
        {
            set
            {
                m_dOverlapX = value;
                CalculateScanFieldRect();
                Invalidate();
                Update();
            }
        }

        public double OverlapY
        {
            set
            {
                m_dOverlapY = value;
                CalculateScanFieldRect();
                Invalidate();
                Update();
            }
        }


		public void SetStageRangeX(float Min, float Max)
		{
			m_fStageMaxX = Max;
			m_fStageMinX = Min;
			CalculateAreaRect();
			CalculateScanFieldRect();			
			Invalidate();
			Update();
		}

		public void SetStageRangeY(float Min, float Max)
		{
			m_fStageMaxY = Max;
			m_fStageMinY = Min;
			CalculateAreaRect();
			CalculateScanFieldRect();			
			Invalidate();
			Update();
		}

		public void SetRangeX(float Min, float Max)
		{
			m_fMaxX = Max;
			m_fMinX = Min;
			CalculateAreaRect();
			CalculateScanFieldRect();			
			Invalidate();
			Update();
		}

		public void SetRangeY(float Min, float Max)
		{
			m_fMaxY = Max;
			m_fMinY = Min;
			CalculateAreaRect();
			CalculateScanFieldRect();			
			Invalidate();			
			Update();
		}


		/// <summary>
		/// Divides the stage range by factors 2 to 99 until the image, drawn at that virtual range,
		/// would be at least 1/20 of the area width. As an alternative, the height may reach that
		/// size while the width reaches m_FieldDefSize. Example: a 400 px area gives a threshold of
		/// 20; stage 0..10000 with image 250 at factor 2 gives 400/5000*250 = 20, so the method
		/// returns 2. It returns 1 when no factor qualifies or on an exception.
		/// </summary>
		public int GetVirtualRangeZoomFactor()
		{
            int nret = 1;
            try
            {
                m_ScanAreaImSize = new SizeF(m_ImageSizeX,m_ImageSizeY);
                PointF ImSize = m_ScanAreaImSize.ToPointF();

                float VirtualMaxX,VirtualMaxY,VirtualMinX , VirtualMinY;
			    
                float MinX = m_fStageMinX;
                float MinY = m_fStageMinY;
                float MaxX = m_fStageMaxX;
                float MaxY = m_fStageMaxY;

                VirtualMaxX = MaxX;				
                int iterVirtField = 2;
                int maxSizeScanField = (m_rArea.Right- m_rArea.Left)/20;

                // The loop stops once the virtual maximum X no longer exceeds the image size, or
                // after factor 99.
                for(;VirtualMaxX > m_ImageSizeX && iterVirtField<100 ; iterVirtField++)
                {
                    VirtualMaxX = MaxX/iterVirtField ;				
					VirtualMaxY = MaxY/iterVirtField ;				
					VirtualMinX = MinX/iterVirtField ;				
					VirtualMinY = MinY/iterVirtField ;				


                    // Pixel length the image would occupy if the area showed only the virtual
                    // range.
                    double LenghtX = ((double)m_rArea.Right - (double)m_rArea.Left)/((double)VirtualMaxX - (double)VirtualMinX)*(double)ImSize.X;

                    double LenghtY = ((double)m_rArea.Bottom - (double)m_rArea.Top)/((double)VirtualMaxY - (double)VirtualMinY)*(double)ImSize.Y;

                    Point CheckSize= new Point((int)(LenghtX+0.5),(int)(LenghtY+0.5));				

                    if( CheckSize.X >= maxSizeScanField || (CheckSize.Y >= maxSizeScanField
                        &&CheckSize.X >= m_FieldDefSize))
                    {					
                        nret = iterVirtField;
                        break;
                    }				
                }
            }
            catch(Exception e)
            {
                DebugSystem.Trace(e.ToString());
            }
            return nret;

		}		

		/// <summary>
		/// The map's pixel extent is the image size converted to pixels. Returns true when both its
		/// width and height exceed the given values, or when there is no map at all, and false
		/// otherwise.
		/// </summary>
		public bool IsScanFieldWidthToSmall(int nWidth, int nHeight)
		{
			if(m_PositionMapList.Count>0)
			{
				PointF ctrReferencePt = (PointF)m_PositionMapList[m_PositionMapList.Count-1];
				Point ptStartOfMap       = ConvertCoorToWindow(ctrReferencePt);
			
				PointF ctrLastPoint= (PointF)m_PositionMapList[0];
				Point ptEndOfMap    = ConvertCoorToWindow(ctrLastPoint);

				m_ScanAreaImSize = new SizeF(m_ImageSizeX,m_ImageSizeY);
				Point ptImSizeCalc = ConvertRangeToWindow(m_ScanAreaImSize.ToPointF());

				Rectangle rcCalcMapDimension = new Rectangle(ptEndOfMap.X,ptEndOfMap.Y,ptImSizeCalc.X,ptImSizeCalc.Y);

				if( rcCalcMapDimension.Width > nWidth &&rcCalcMapDimension.Height > nHeight )
				{
					return true;
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Sets defaults: displayed range 0..150, image size 250, border 18, and Position (30,30)
		/// as the first saved position. The stage range starts at zero, so CalculateAreaRect keeps
		/// fDelta at 1 and the area stays 0x0 pixels until SetStageRangeX/Y are called.
		/// </summary>
		protected void InitControl()
		{
			m_bDashStyle = false;
			m_bIsLabel = false;            
			m_PositionList = new ArrayList();
			m_PositionMapList = new ArrayList();
			m_PositionMapListPoint = new ArrayList();
            m_PositionNameList = new ArrayList();
            
            m_nBorderSize = 18;

			m_Position = new PointF(30, 30);
			m_ScanArea = new SizeF(100, 100);

			m_rArea = new Rectangle(0, 0, 0, 0);
			m_rScanField  = new Rectangle(0, 0, 0, 0);

			m_fMaxX = 150.0F;
			m_fMinX = 0.0F;
			m_fMaxY = 150.0F;
			m_fMinY = 0.0F;

			m_IndexSelectedPos = -1;
			m_LabelTextFont = new Font("Arial", 7.0f, FontStyle.Regular);
			m_LabelTextColor = SystemColors.WindowText;
			m_LabelTextBrush = new SolidBrush(m_LabelTextColor);

			m_ImageSizeX = 250.0f;
			m_ImageSizeY = 250.0f;
			m_nOffsetX = 0.0;
			m_nOffsetY = 0.0;

			m_MapSizeX = 0;
			m_MapSizeY = 0;

			m_dOverlapX= 0.0;
            m_dOverlapY = 0.0;

			m_IsMirrorX = false;
			m_IsMirrorY = false;
			m_CanDoMirror = false;
			m_PositionList.Add(m_Position);

            
			CalculateAreaRect();
			CalculateScanFieldRect();
		}


		/// <summary>
		/// Outlines each saved position at the current field size. Points whose whole field would
		/// not fit inside the area are skipped.
		/// </summary>
		protected void DrawAllPositions(Graphics g)
		{
			try
			{
				if(m_PositionList.Count > 0)
				{
					Pen aPen = new Pen(VelmeTro.General.LMSColor.BlackBlue, 1);
					
					foreach(PointF pt in m_PositionList)
					{
						Point ptwnd = ConvertCoorToWindow(pt);
						if(ptwnd != m_Position &&  ValidateListPoint(ptwnd) )
						{
							g.DrawRectangle(aPen, ptwnd.X, ptwnd.Y, m_rScanField.Width, m_rScanField.Height);
                            if (m_bIsLabel)
                            {
                                LabelPositions(g, pt);
                            }
						}
					}
					aPen.Dispose();
				}
			}
			catch(Exception e)
			{
				DebugSystem.Trace(e.ToString());
			}
		}
   

        /// <summary>
        /// Places a 30x10 text box whose corner is at the field's centre. The name is found by the
        /// first PositionList entry equal to pt. If the numbers filtered from the name are all
        /// digits, only they are drawn; otherwise the full name is drawn, trimmed with an ellipsis.
        /// Example: "Pos 12" draws "12", and "A1.5" draws "A1.5". Exceptions, such as a missing
        /// name entry, are traced.
        /// </summary>
        protected void LabelPositions (Graphics g,PointF pt)
        {
            try
            {
                SizeF textSize = new SizeF(30.0f, 10.0f);
                PointF textLocation = new PointF(0.0f,0.0f);
                Point ptwnd = ConvertCoorToWindow(pt);
                PointF[] RectangleCornerPoints= new PointF[2];
                RectangleCornerPoints[0] = new PointF(ptwnd.X,ptwnd.Y);
                RectangleCornerPoints[1] = new PointF(ptwnd.X+m_rScanField.Width,ptwnd.Y+m_rScanField.Height);
                PointF ptCenterofRectangle=new PointF();

                float xCoord = (RectangleCornerPoints[0].X+RectangleCornerPoints[1].X)/2.0f;
                float yCoord = (RectangleCornerPoints[0].Y+RectangleCornerPoints[1].Y)/2.0f;
                
                ptCenterofRectangle = new PointF(xCoord,yCoord);

                RectangleF rect = new RectangleF(ptCenterofRectangle, textSize);
                
                Color colout = VelmeTro.General.LMSColor.BlackBlue;

                int nIndex = m_PositionList.IndexOf(pt);
                string strlbl = (string)PositionNameList[nIndex];
                string strFiltered = FilterNumbers(strlbl);
                if(IsInteger(strFiltered) == true)
                {                    
                    g.DrawString(strFiltered, m_LabelTextFont,new SolidBrush(colout),rect);
                }
                else
                {
                    StringFormat ft = new StringFormat();
                    ft.Trimming = StringTrimming.EllipsisCharacter;
                    g.DrawString(strlbl, m_LabelTextFont,new SolidBrush(colout),rect,ft);            
                }
            }
            catch(Exception e)
            {
                DebugSystem.Trace(e.ToString());
            }
        }

        /// <summary>
        /// Matches one or more digits spanning the whole string, so an empty string or one
        /// containing a dot fails.
        /// </summary>
        static Regex _isNumber = new Regex(@"^\d+$");


        /// <summary>
        /// Test if string contain only numbers, no alphabets
        /// </summary>
        public static bool IsInteger(string theValue)
        {
            Match m = _isNumber.Match(theValue);
            return m.Success;
        }

        /// <summary>
        /// Concatenates every numeric run, including decimals. Example: "x3y45" becomes "345", and
        /// "p1.5q" becomes "1.5".
        /// </summary>
        protected string FilterNumbers(string unformattedNumber)
        {
            string pattern = @"(\d+\.?\d*|\.\d+)";
            MatchCollection alpha = Regex.Matches(unformattedNumber, pattern);
            StringBuilder result = new StringBuilder();

            for (int i = 0; i != alpha.Count; i++)
                result.Append(alpha[i].Value);
            return result.ToString();
        }


		/// <summary>
		/// Lays a MapSizeX by MapSizeY grid from the first map point, stepping one field size per
		/// tile; mirroring reverses the step direction. Tiles that fit are stored in drawing order
		/// for hit-testing. Example: 3x2 tiles of 20x20 px from (50,40) put i=1, j=1 at (70,60).
		/// </summary>
		protected void DrawMapPositions(Graphics g)
		{
			try
			{
				if(m_PositionMapList.Count > 0)
				{
					m_PositionMapListPoint.Clear();
					int nMirrorX = m_IsMirrorX ? -1 : 1;
					int nMirrorY = m_IsMirrorY ? -1 : 1;


					Pen aPen = new Pen(VelmeTro.General.LMSColor.SandYellow, 1);
					PointF ptAbs = (PointF)m_PositionMapList[0];
								        
					Point ptRel = ConvertCoorToWindow(ptAbs);
                    // Fields narrower or shorter than 2 px cannot be outlined usefully, so the
                    // else branch marks each tile with a dotted 1-pixel line instead.
                    if (m_rScanField.Width >= 2 && m_rScanField.Height >= 2)
                    {
                        Point ptDrawPoint = new Point();

                        if (m_MapSizeX > 0 && m_MapSizeY > 0)
                        {
                            m_bIsOutrange = false;
                            // Rows vary fastest, so a tile's list index is i*MapSizeY+j, but only
                            // while no earlier tile was skipped as out of range.
                            for (int i = 0; i < m_MapSizeX; i++)
                            {
                                for (int j = 0; j < m_MapSizeY; j++)
                                {
                                    ptDrawPoint.X = ptRel.X + i * (nMirrorX*m_rScanField.Width);
                                    ptDrawPoint.Y = ptRel.Y + j * (nMirrorY*m_rScanField.Height);

                                    if (ValidateListPoint(ptDrawPoint))
                                    {
                                        g.DrawRectangle(aPen, ptDrawPoint.X, ptDrawPoint.Y, m_rScanField.Width, m_rScanField.Height);

                                        m_PositionMapListPoint.Add(ptDrawPoint);
                                    }
                                    else
                                    {
                                        m_bIsOutrange = true;
                                    }
                                }
                            }
                        }                        
					}
                    else
                    {
                        Point ptDrawPoint = new Point();

                        if (m_MapSizeX > 0 && m_MapSizeY > 0)
                        {
                            aPen.DashStyle = DashStyle.Dot;
                            m_bIsOutrange = false;
                            for (int i = 0; i < m_MapSizeX; i++)
                            {
                                for (int j = 0; j < m_MapSizeY; j++)
                                {
                                    ptDrawPoint.X = ptRel.X + i * (nMirrorX * m_rScanField.Width);
                                    ptDrawPoint.Y = ptRel.Y + j * (nMirrorY * m_rScanField.Height);

                                    if (ValidateListPoint(ptDrawPoint))
                                    {
                                        g.DrawLine(aPen, ptDrawPoint.X, ptDrawPoint.Y, ptDrawPoint.X + 1, ptDrawPoint.Y + 1);
                                        m_PositionMapListPoint.Add(ptDrawPoint);
                                    }
                                    else
                                    {
                                        m_bIsOutrange = true;
                                    }
                                }
                            }
                        }
                        aPen.Dispose();
                    }
				}
			}
			catch(Exception e)
			{
				DebugSystem.Trace(e.ToString());
			}
		}


		/// <summary>
		/// Drawing order: the right-click fills, then dashed crosshair lines through the field's
		/// top-left, then a fill of the map tile matching Position, or else the field outline. Tile
		/// pixels come from m_PositionMapListPoint, which was filled by the previous paint, because
		/// OnPaint calls DrawMapPositions after this method.
		/// </summary>
		protected void DrawCrossHair(Graphics g)
		{
			try
			{
				Color clPen = VelmeTro.General.LMSColor.BlackBlue;
				Color clMapPen = VelmeTro.General.LMSColor.CoralRed;
				if(m_bPosActive)
				{
					clPen = VelmeTro.General.LMSColor.CoralRed;
				}

				if (m_bMouseRight)
				{
                    Brush MouseBrush = new SolidBrush(VelmeTro.General.LMSColor.CoralRed);
					if(m_nMapListIndex >= 0 && m_nMapListIndex <m_PositionMapListPoint.Count)
					{
						Point ptMap = new Point();
						ptMap = (Point)m_PositionMapListPoint[m_nMapListIndex];
						g.FillRectangle(MouseBrush, ptMap.X, ptMap.Y, m_rScanField.Width, m_rScanField.Height);
						// Moving the field onto the selected tile here makes the crosshair below
						// pass through that tile.
						m_rScanField.X=ptMap.X;
						m_rScanField.Y=ptMap.Y;
					}

					if (m_bShowAll && m_IndexSelectedPos >= 0 && m_IndexSelectedPos <m_PositionList.Count)
					{
						MouseBrush = new SolidBrush(VelmeTro.General.LMSColor.SignalGray);

						PointF ptMapAbs = new PointF();
						ptMapAbs = (PointF)m_PositionList[m_IndexSelectedPos];
						Point ptMap = ConvertCoorToWindow(ptMapAbs);
						g.FillRectangle(MouseBrush, ptMap.X, ptMap.Y, m_rScanField.Width, m_rScanField.Height);
					}
				}

				// draw axis
				Pen aPen = new Pen(clPen);
				aPen.DashStyle = DashStyle.Dash;

				g.DrawLine(aPen, m_rScanField.X, m_rArea.Y+1, m_rScanField.X, m_rArea.Bottom - 1);
				g.DrawLine(aPen, m_rArea.X+1, m_rScanField.Y, m_rArea.Right - 1, m_rScanField.Y);
			
				// -1 means Position is not an exact map point, in which case the plain field
				// outline is drawn below.
				int nMapPointIndex = -1;
				if(m_PositionMapList.Count > 0)
				{
					nMapPointIndex = IdentifyPositionInMap();
					if(nMapPointIndex >= 0 && nMapPointIndex <m_PositionMapListPoint.Count)
					{
						aPen = new Pen(clMapPen);
						Brush fillBrush = new SolidBrush(clMapPen);
						Point ptMap = new Point();
						ptMap = (Point)m_PositionMapListPoint[nMapPointIndex];
						g.FillRectangle(fillBrush, ptMap.X, ptMap.Y, m_rScanField.Width, m_rScanField.Height);
						g.DrawRectangle(aPen, ptMap.X, ptMap.Y, m_rScanField.Width, m_rScanField.Height);
						fillBrush.Dispose();
					}
				}

				if(nMapPointIndex<0)
				{
					aPen.DashStyle = DashStyle.Solid;
					g.DrawRectangle(aPen, m_rScanField);					
				}

				aPen.Dispose();
			}
			catch(Exception e)
			{
				DebugSystem.Trace(e.ToString());
			}
		}


		/// <summary>
		/// Draws the corner marker and both rulers. There is a tick every 10 px and a label every
		/// 50 px. Each label steps by the world range per 50 px divided by 1000. Example: default
		/// range 0..150 on a 500 px area gives 15 units per label, a step of 0.015. Mirroring
		/// starts the labels from the maximum and counts down.
		/// </summary>
		protected void DrawAxis(Graphics g)
		{
			try
			{

				// Pens	
				Pen	aPen			= new Pen(VelmeTro.General.LMSColor.Black);
				Pen xAxisPen		= new Pen(VelmeTro.General.LMSColor.SandYellow,2);
				Pen aDashPen		= new Pen(VelmeTro.General.LMSColor.Black);
				aDashPen.DashStyle	= System.Drawing.Drawing2D.DashStyle.Dash;


				g.FillRectangle(Brushes.Black, 0, 0, m_nBorderSize,m_nBorderSize);
				g.DrawLine(xAxisPen, 0, (m_nBorderSize/2+1), m_nBorderSize, (m_nBorderSize/2+1));
				g.DrawLine(xAxisPen, m_nBorderSize/2+1, 0, m_nBorderSize/2+1, m_nBorderSize);
				g.DrawRectangle(aPen, 0, 0, m_nBorderSize,m_nBorderSize);
	
				StringFormat strFmt = new StringFormat();
				strFmt.Alignment = StringAlignment.Near;

				float fSizeInPoints = m_LabelTextFont.SizeInPoints;

                double nXMaxPosition = m_rArea.Width / 50.0;
                double dNextWidth = (m_fMaxX - m_fMinX) / nXMaxPosition;
                double dXTmp = m_fMinX;

                if (m_CanDoMirror && m_IsMirrorX)
                {
                    dNextWidth = -dNextWidth;
                    dXTmp = m_fMaxX;
                }

                double nCalcmmXStart = ValueWorldToUnit(dXTmp, EUnit.MILLIMETER);
                double nCalcmmXEnd = ValueWorldToUnit(dXTmp + dNextWidth, EUnit.MILLIMETER);               
                

                double nCalcSliderPos = Math.Abs(nCalcmmXStart - nCalcmmXEnd);
                if (m_CanDoMirror && m_IsMirrorX)
                {
                    nCalcSliderPos = -nCalcSliderPos;
                }
                
                
                // Truncates the step to three decimals; for example, 0.0159 becomes 0.015.
                int nAuxvalue = (int)(nCalcSliderPos*1000);                
                float fFirstValueX = nAuxvalue/1000.0f;
				int nX;
                for (nX = m_nBorderSize; nX < m_rArea.Width + m_nBorderSize; nX += 10)
				{
					g.DrawLine(aPen, nX+1, m_nBorderSize, nX+1, (m_nBorderSize-4));
					if ((nX - m_nBorderSize) % 50 == 0)
					{
						g.DrawLine(aPen, nX+1, m_nBorderSize, nX+1, 0);
						// With format "#.00", zero prints as ".00" because "#" drops the leading
						// zero.
						string strFirstX = nCalcmmXStart.ToString("#.00");
						g.DrawString(strFirstX, m_LabelTextFont, m_LabelTextBrush, (nX+2), 1, strFmt);
                        nCalcmmXStart += fFirstValueX;
                    }
				}


                double nYMaxPosition = m_rArea.Height / 50.0;
                dNextWidth = (m_fMaxY - m_fMinY) / nYMaxPosition;
                dXTmp = m_fMinY;

                if (m_CanDoMirror && m_IsMirrorY)
                {
                    dNextWidth = -dNextWidth;
                    dXTmp = m_fMaxY;
                }
                
                double nCalcmmYStart = ValueWorldToUnit(dXTmp, EUnit.MILLIMETER);
                double nCalcmmYEnd = ValueWorldToUnit(dXTmp + dNextWidth, EUnit.MILLIMETER);

                nCalcSliderPos = Math.Abs(nCalcmmYStart - nCalcmmYEnd);
                if (m_CanDoMirror && m_IsMirrorY)
                {
                    nCalcSliderPos = -nCalcSliderPos;
                }
                
                
                float fFirstValueY;
                nAuxvalue = (int)(nCalcSliderPos*1000);                
                fFirstValueY = nAuxvalue/1000.0f;

                StringFormat strFmtY = new StringFormat();
                strFmtY.FormatFlags = StringFormatFlags.DirectionVertical;
                for (int nY = m_nBorderSize; nY < m_rArea.Height + m_nBorderSize; nY += 10)
                    {
                        g.DrawLine(aPen, m_nBorderSize, nY + 1, m_nBorderSize - 4,nY+1);
                        if ((nY - m_nBorderSize) % 50 == 0)
                        {
                            g.DrawLine(aPen, m_nBorderSize, nY+1, 0, nY+1);
                            string strYAxis = nCalcmmYStart.ToString("#.00");
                            SizeF nMaxSize=g.MeasureString(strYAxis, m_LabelTextFont);
                            int nMaxWidth =(int)(nMaxSize.Height+0.5);
                            // Vertical labels are skipped when they would extend past the bottom
                            // of the area.
                            if(nY +2 + nMaxWidth < m_rArea.Height + m_nBorderSize )
                            {
                                g.DrawString(strYAxis, m_LabelTextFont, m_LabelTextBrush, -1, (nY + 2), strFmtY);
                            }
                            nCalcmmYStart += fFirstValueY;
                        }
                    }
                    
				aPen.Dispose();
				xAxisPen.Dispose();
				aDashPen.Dispose();
			}
			catch(Exception e)
			{
				DebugSystem.Trace(e.ToString());
			}
		}


		/// <summary>
		/// MILLIMETER divides by 1000, NANOMETER multiplies by 1000, and CENTIMETER divides by
		/// 100000.
		/// </summary>
		protected double ValueWorldToUnit(double Value, EUnit Unit)
		{
			switch (Unit)
			{
				case EUnit.NANOMETER:
					Value = Value * 1000 ;
					break;
				case EUnit.MILLIMETER:				
					Value = Value / 1000.0;
					break;
				case EUnit.CENTIMETER:				
					Value = Value / 1000.0 / 100.0;
					break;
			}

			return Value;
		}		
		#endregion

		#region eventhandler

		/// <summary>
		/// Only messages with the checked id sent to this control's own handle are handled. A plain
		/// arrow moves the field 1 px. With Shift, keyData includes the modifier, so the plain
		/// checks fail and the keyCode checks move by a full field size. Example: Shift+Right moves
		/// by m_rScanField.Width.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
            Console.WriteLine(msg.Msg);

			bool bRet = false;
			if(msg.Msg == 256 && msg.HWnd == Handle)
			{
				Keys keyCode = (Keys)(int)msg.WParam;
							
				if(keyData == Keys.Down)
				{
					m_rScanField.Y+=1;
					bRet = true;
				}
				if(keyData == Keys.Up)
				{
					m_rScanField.Y -= 1;
					bRet = true;
				}
				if(keyData == Keys.Right)
				{
					m_rScanField.X+=1;
					bRet = true;
				}
				if(keyData == Keys.Left)
				{
					m_rScanField.X-=1;
					bRet = true;
				}
				if(keyCode == Keys.Down && (ModifierKeys & Keys.Shift) == Keys.Shift  )
				{
					m_rScanField.Y+= m_rScanField.Height;
					bRet = true;
				}
				if(keyCode == Keys.Up && (ModifierKeys & Keys.Shift) == Keys.Shift   )
				{
					m_rScanField.Y-= m_rScanField.Height;
					bRet = true;
				}
				if(keyCode == Keys.Right && (ModifierKeys & Keys.Shift) == Keys.Shift  )
				{
					m_rScanField.X+=m_rScanField.Width;
					bRet = true;
				}
				if(keyCode == Keys.Left && (ModifierKeys & Keys.Shift) == Keys.Shift  )
				{
					m_rScanField.X-=m_rScanField.Width;
					bRet = true;
				}

				// The field is clamped and Position recomputed here; FinishedMove follows in
				// OnKeyUp.
				if(bRet)
				{
					m_bMove = true;
					AdjustScanFieldRect();
					UpdatePosition();
					Invalidate();						
					Update();
				}
			}

			// Keys not used for moving the field go on to base processing and parent dialogs.
			return bRet || base.ProcessCmdKey(ref msg, keyData);
		}


		/// <summary>
		/// Layers are painted back to front, so saved-position outlines end up on top of the map
		/// and crosshair.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;

			Brush bWhite = new SolidBrush(VelmeTro.General.LMSColor.GrayWhite);
			Brush bGray  = new SolidBrush(VelmeTro.General.LMSColor.AgateGray);
			Pen pBorder  = new Pen(Color.Black, 1);
			Pen pDashed  = new Pen(VelmeTro.General.LMSColor.DustyGray, 1);

			g.FillRectangle(bWhite, this.ClientRectangle);
			// The fill is one pixel larger and the border is inflated by one, so the outline sits
			// just outside the grey area.
			Rectangle rFill = m_rArea;
			rFill.Width += 1;
			rFill.Height += 1;
			g.FillRectangle(bGray, rFill);
			Rectangle rBorder = m_rArea;
			rBorder.Inflate(1, 1);
			g.DrawRectangle(pBorder, rBorder);
			g.DrawRectangle(pBorder, new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top,
												   rBorder.Width+m_nBorderSize, rBorder.Height+m_nBorderSize));

			DrawAxis(g);
			DrawCrossHair(g);
			DrawMapPositions(g);
			if (m_bShowAll)
			{
				DrawAllPositions(g);
			}

			bWhite.Dispose();
			bGray.Dispose();
			pBorder.Dispose();						
			pDashed.Dispose();
		}

		/// <summary>
		/// Taking focus runs OnGotFocus, which sets m_bPosActive and so enables dragging.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			if (e.Button == MouseButtons.Left)
			{
				Focus();
				Invalidate();					
				Update();	
			}
		}


		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			// Ignores moves without an active left drag, and repeated events at the last recorded
			// point.
			if (m_bPosActive && e.Button == MouseButtons.Left && m_MovePoint != new Point(e.X, e.Y) )
			{
				m_bMove				= true;

				// With Shift, the field moves along the dominant axis of the change since the last
				// mouse point. Without it, the field's corner jumps to the cursor when the cursor
				// is inside the area.
				if(ModifierKeys == Keys.Shift)
				{
					int nAbsMoveX			= Math.Abs(e.X - m_MovePoint.X);
					int nAbsMoveY			= Math.Abs(e.Y - m_MovePoint.Y);

					if ( nAbsMoveX > nAbsMoveY )
					{
						m_rScanField.X += e.X - m_MovePoint.X;
					}
					else
					{
						m_rScanField.Y += e.Y - m_MovePoint.Y;
					}
				}
				else
				{
					if (e.X >= m_rArea.Left && e.X <= m_rArea.Right && e.Y >= m_rArea.Top && e.Y <= m_rArea.Bottom)
					{
						m_rScanField.X   = e.X   ;
						m_rScanField.Y   = e.Y   ;
					}					
				}


				// Shows a hand cursor over any saved position's outline, and otherwise a cross
				// while moving.
				if(m_bShowAll)
				{
					bool bHandCursor = false;


					foreach(PointF pt in m_PositionList)
					{
						Rectangle rCop =new Rectangle((int)pt.X, (int)pt.Y, (int)m_ScanArea.Width, (int)m_ScanArea.Height);
						Point ptMouse =  ConvertCoorToWindow(pt);
						Rectangle rcMap = new Rectangle(0 ,0 ,0, 0);
                        rcMap.X = ptMouse.X;
                        rcMap.Y = ptMouse.Y;
						rcMap.Width  = m_rScanField.Width;
						rcMap.Height = m_rScanField.Height ;
						if (rcMap.Contains(new Point(e.X, e.Y)))
							bHandCursor = true;
					}

					if (bHandCursor)
						Cursor = Cursors.Hand;
					else
					{
						if (m_bMove)
							Cursor = Cursors.Cross;
						else
							Cursor = Cursors.Default;
					}
				}

				AdjustScanFieldRect();
				UpdatePosition();
				Invalidate();
				Update();

				// Stored so the next event can compute its delta and skip duplicate points.
				m_MovePoint = new Point(e.X, e.Y);
			}

		}


		/// <summary>
		/// A finished drag only raises FinishedMove. Otherwise, a right-click first searches saved
		/// positions and then map tiles, and a left click inside the area relocates the field. The
		/// cursor is reset in every case.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

			m_bMouseRight = false;

			if(m_bMove)
			{
				if( FinishedMove != null ) 
				{
					FinishedMove(this,new EventArgs());
				}
				m_bMove				= false;			
			}
			else
			{
				if(e.Button == MouseButtons.Right )
				{
					if(m_bShowAll)
					{
						Rectangle rcMap = new Rectangle(0 ,0 ,0, 0);
						// Reset before the search so that a miss leaves no selection.
						m_IndexSelectedPos = -1;
						foreach(PointF pt in m_PositionList)
						{
							Rectangle rCop =new Rectangle((int)pt.X, (int)pt.Y, (int)m_ScanArea.Width, (int)m_ScanArea.Height);
							Point ptMouse =  ConvertCoorToWindow(pt);
							rcMap.X = ptMouse.X;
							rcMap.Y = ptMouse.Y;
							rcMap.Width  = m_rScanField.Width;
							rcMap.Height = m_rScanField.Height ;
							if (rcMap.Contains(new Point(e.X, e.Y)))
							{
								m_IndexSelectedPos = m_PositionList.IndexOf(pt);
								m_rScanField.X  = ptMouse.X;
								m_rScanField.Y  = ptMouse.Y;
								AdjustScanFieldRect();
								UpdatePosition();
								Invalidate();
								Update();
                                if (PosIndexChanged != null)
                                {
                                    PosIndexChanged(this, new PositionChangedFlagArgs(m_IndexSelectedPos));       
                                }
								break;
							}
						}
					}
					{
						// Runs after the saved-position search, so a tile hit overrides the field
						// placement. It reports the tile index only when no saved position was
						// selected.
						Rectangle rcMap = new Rectangle(0 ,0 ,0, 0);
						if(m_PositionMapListPoint.Count > 0)
						{
							m_nMapListIndex = 0;
							foreach(Point pt in m_PositionMapListPoint)
							{
								rcMap.X = pt.X;
								rcMap.Y = pt.Y;
								rcMap.Width  = m_rScanField.Width;
								rcMap.Height = m_rScanField.Height ;
								if (rcMap.Contains(new Point(e.X, e.Y)))
								{
									m_nMapListIndex = m_PositionMapListPoint.IndexOf(pt);
									m_rScanField.X  = pt.X;
									m_rScanField.Y  = pt.Y;
									m_bMouseRight = true;
									AdjustScanFieldRect();
									UpdatePosition();
									Invalidate();
									Update();
                                    if (PosIndexChanged != null && m_IndexSelectedPos==-1)
                                    {
                                        PosIndexChanged(this, new PositionChangedFlagArgs(m_nMapListIndex));
                                    }
									break;
								}
							}
						}
					}					
				
				}

				// Not applied while the hand cursor shows over a saved position, or when the click
				// is at the last drag point.
				if (m_bPosActive && e.Button == MouseButtons.Left && m_MovePoint != new Point(e.X, e.Y) && Cursor != Cursors.Hand )
				{
					if (e.X >= m_rArea.Left && e.X <= m_rArea.Right && e.Y >= m_rArea.Top && e.Y <= m_rArea.Bottom)
					{
						m_rScanField.X  = e.X ;
						m_rScanField.Y  = e.Y ;
						AdjustScanFieldRect();
						UpdatePosition();
						Invalidate();
						Update();
						if( FinishedMove != null ) 
						{
							FinishedMove(this,new EventArgs());
						}
					}				
				}				
			}                  		
			Cursor = Cursors.Default;
		}


		/// <summary>
		/// The area must be recalculated before the field, because the field is scaled from it.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			CalculateAreaRect();
			CalculateScanFieldRect();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			m_bPosActive = true;
			Invalidate();							
			Update();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			m_bPosActive = false;
			Invalidate();							
			Update();
		}			

		/// <summary>
		/// Ends a key move started in ProcessCmdKey.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if(m_bMove)
			{
				if( FinishedMove != null ) 
				{
					FinishedMove(this,new EventArgs());
				}
				m_bMove = false;
			}

			base.OnKeyUp (e);
		}
		#endregion


		#region Privat methods

		/// <summary>
		/// The client area minus the border and 3 px is compared by world units per pixel. When X
		/// is coarser, the width is filled and the height keeps the aspect ratio; for example, a
		/// 400x300 client with X 0..200 and Y 0..100 gives 400x200. Otherwise each axis is scaled
		/// to fill its own side, so X 0..100 and Y 0..200 give 400x300.
		/// </summary>
		private void CalculateAreaRect()
		{
			try
			{
				Rectangle rclient =  new Rectangle(ClientRectangle.Left+m_nBorderSize+1, ClientRectangle.Top+m_nBorderSize+1 , Width-m_nBorderSize-3, Height-m_nBorderSize-3);

				if((m_fStageMaxX - m_fStageMinX) / rclient.Width >= (m_fStageMaxY - m_fStageMinY) / rclient.Height)
				{
					double fDelta = 1;
					if ((m_fStageMaxX - m_fStageMinX) != 0)
						fDelta = (double)rclient.Width / (m_fStageMaxX - m_fStageMinX);
					double fDesiredHeight = .5 + (m_fStageMaxY - m_fStageMinY) * fDelta;
					double fDesiredWidth  = .5 + (m_fStageMaxX - m_fStageMinX) * fDelta;
					m_rArea = new Rectangle(rclient.Left, rclient.Top, (int)fDesiredWidth, (int)fDesiredHeight);
				}
				else
				{
					double fDelta = 1;
					double fDelta2 = 1;
					if ((m_fStageMaxX - m_fStageMinX) != 0) 
					{
						fDelta = (double)rclient.Height / (m_fStageMaxY - m_fStageMinY);
						fDelta2 = (double)rclient.Width / (m_fStageMaxX - m_fStageMinX);
					}

					double fDesiredWidth    = .5 + (m_fStageMaxX - m_fStageMinX) * fDelta2;
					double fDesiredHeight  = .5 + (m_fStageMaxY - m_fStageMinY) * fDelta;

					m_rArea = new Rectangle(rclient.Left, rclient.Top, (int)fDesiredWidth , (int)fDesiredHeight) ;
				}

				m_ScanArea = new SizeF((m_fMaxX - m_fMinX) / 20, (m_fMaxY - m_fMinY) / 20);
			}
			catch(Exception e)
			{
				DebugSystem.Trace(e.ToString());
				// On failure, the area collapses to empty so later conversions work on a zero-size
				// rectangle.
				m_rArea = new Rectangle(0, 0, 0, 0);
			}
			Invalidate();
			Update();
		}


		/// <summary>
		/// The corner comes from Position, and the size is the image size in pixels minus the
		/// overlap. Example: 300 px over 0..150 is 2 px per unit, so image 25 gives 50 px, and
		/// overlap 0.1 reduces it to 45. When both image sizes are equal, the height is copied from
		/// the width.
		/// </summary>
		private void CalculateScanFieldRect()
		{
			Point ptScanArea = ConvertCoorToWindow(m_Position);
			
			m_ScanAreaImSize = new SizeF(m_ImageSizeX,m_ImageSizeY);
			Point ptImSizeCalc = ConvertRangeToWindow(m_ScanAreaImSize.ToPointF());
			m_rScanField = new Rectangle(ptScanArea.X, ptScanArea.Y, ptImSizeCalc.X, ptImSizeCalc.Y);

			int nAuxWidth = (int)(m_rScanField.Width*m_dOverlapX);
			int nAuxHeight = (int)(m_rScanField.Height*m_dOverlapY);	

			m_rScanField.Width  = m_rScanField.Width - nAuxWidth;
			m_rScanField.Height = m_rScanField.Height - nAuxHeight;

            if(m_ImageSizeX==m_ImageSizeY)
            {
                m_rScanField.Height=m_rScanField.Width;
            }

			AdjustScanFieldRect();

			Invalidate();						
			Update();
		}

		/// <summary>
		/// Linear mapping with rounding; mirroring reflects the result within the area. Example:
		/// with area 19..319 and range 0..150, x=30 maps to 2*30+19 = 79, and mirrored to 319-79+19
		/// = 259.
		/// </summary>
		private Point ConvertCoorToWindow(PointF pfCoor)
		{
			try
			{
				double x = ((double)m_rArea.Right - (double)m_rArea.Left)/((double)m_fMaxX - (double)m_fMinX)*((double)pfCoor.X -  (double)m_fMinX)+ (double)m_rArea.Left;
				double y = ((double)m_rArea.Bottom - (double)m_rArea.Top)/((double)m_fMaxY - (double)m_fMinY)*((double)pfCoor.Y -  (double)m_fMinY)+ (double)m_rArea.Top;
				Point pWindow = new Point((int)(x + 0.5), (int)(y + 0.5));

				if (m_CanDoMirror)
				{
					if (m_IsMirrorX)
						pWindow.X = m_rArea.Right - pWindow.X + m_rArea.Left;
					if (m_IsMirrorY)
						pWindow.Y = m_rArea.Bottom - pWindow.Y + m_rArea.Top;
				}

				return pWindow;
			}
			catch(Exception e)
			{
				DebugSystem.Trace(e.ToString());
				return new Point(0,0);
			}
		}

		/// <summary>
		/// Inverse of ConvertCoorToWindow: the mirror is undone first, then pixels are scaled to
		/// world units. Rounding in the forward direction means a round trip can shift by under one
		/// pixel's worth.
		/// </summary>
		private PointF ConvertWindowToCoor(Point pCoor)
		{
			try
			{
				int nX = pCoor.X;
				int nY = pCoor.Y;
				if (m_CanDoMirror) 
				{
					if (m_IsMirrorX)
						nX = m_rArea.Right-pCoor.X + m_rArea.Left;
					if (m_IsMirrorY)
						nY = m_rArea.Bottom-pCoor.Y + m_rArea.Top;
				}

				double x = ((double)m_fMaxX - (double)m_fMinX) / ((double)m_rArea.Right - (double)m_rArea.Left) * ((double)nX - (double)m_rArea.Left) + m_fMinX;
				double y = ((double)m_fMaxY - (double)m_fMinY) / ((double)m_rArea.Bottom - (double)m_rArea.Top) * ((double)nY - (double)m_rArea.Top) + m_fMinY;
				PointF pCoor2 = new PointF((float)x,(float)y);

				return pCoor2;				
			}
			catch(Exception e)
			{
				DebugSystem.Trace(e.ToString());
				return new PointF(0.0f, 0.0f);
			}
		}

		/// <summary>
		/// Scales a length only, with no offset or mirroring; it is used for field sizes.
		/// </summary>
		private Point ConvertRangeToWindow(PointF Range)
		{
			try
			{
				double x = ((double)m_rArea.Right - (double)m_rArea.Left)/((double)m_fMaxX - (double)m_fMinX)*((double)Range.X) ;
				double y = ((double)m_rArea.Bottom - (double)m_rArea.Top)/((double)m_fMaxY - (double)m_fMinY)*((double)Range.Y) ;
				Point pWindow = new Point((int)(x + 0.5), (int)(y + 0.5));
				return pWindow;
			}
			catch(Exception e)
			{
				DebugSystem.Trace(e.ToString());
				return new Point(0, 0);
			}
		}




		/// <summary>
		/// The right and bottom edges are clamped first and the left and top edges after, so a
		/// field larger than the area is pinned to its top-left corner.
		/// </summary>
		private void AdjustScanFieldRect()
		{
			if (this.m_rScanField.Right > m_rArea.Right)
				m_rScanField.X = m_rArea.Right - m_rScanField.Width;
			if (this.m_rScanField.Bottom > m_rArea.Bottom)
				m_rScanField.Y = m_rArea.Bottom - m_rScanField.Height;

			if (this.m_rScanField.X < m_rArea.X)
				m_rScanField.X = m_rArea.X;
			if (this.m_rScanField.Y < m_rArea.Y)
				m_rScanField.Y = m_rArea.Y;
		}


		/// <summary>
		/// True only when the whole field placed at p lies inside the area.
		/// </summary>
		private bool ValidateListPoint(Point p)
		{
			if(p.X < m_rArea.X)
				return false;

			if(p.Y < m_rArea.Y)
				return false;

			if(p.X > m_rArea.Right)
				return false;

			if(p.X+m_rScanField.Width > m_rArea.Right)
				return false;

			if(p.Y > m_rArea.Bottom)
				return false;

			if(p.Y+m_rScanField.Height > m_rArea.Bottom)
				return false;

			return true;
		}

		/// <summary>
		/// The pixel field is the source of truth: Position is recomputed from it and
		/// PositionChanged is raised on every call.
		/// </summary>
		private void UpdatePosition()
		{
			m_Position = ConvertWindowToCoor(new Point(m_rScanField.X, m_rScanField.Y));			
			if(PositionChanged != null)
				PositionChanged(this, new EventArgs());							
		}


		private void SetOffset(double nOffsetX, double nOffsetY)
		{
			m_nOffsetX += nOffsetX;
			m_nOffsetY += nOffsetY;
		}



		/// <summary>
		/// Finds Position by exact PointF equality in the map list. In serpentine mode, indices in
		/// even-numbered columns are reversed. Example: with MapSizeY 4, index 5 is in column 2, so
		/// it becomes 4*2-1-(5%4) = 6.
		/// </summary>
		private int IdentifyPositionInMap()
		{
			int nRet = -1;
			if(m_PositionMapList.Contains(m_Position)) 
			{
				if(m_UniDirectionMode == true)
				{
					nRet = m_PositionMapList.IndexOf(m_Position);
				}
				else
				{
					nRet = m_PositionMapList.IndexOf(m_Position);

					if(m_MapSizeX > 1 && m_MapSizeY > 1)
					{
						int nRelativeCol = 1+(nRet/ m_MapSizeY);						
						int nAux3=nRelativeCol % 2;

						if(nAux3 == 0)
						{
							int nAux1 = nRet%m_MapSizeY;
							int nStartElem = m_MapSizeY*nRelativeCol -1;
							nRet = nStartElem - nAux1;
						}
					}
				}
			} 

			return nRet;
		}
		#endregion

        #region members
        /// <summary>
        /// m_FieldDefSize is the minimum pixel width used by GetVirtualRangeZoomFactor. m_MovePoint
        /// holds the last mouse point seen while dragging.
        /// </summary>
        private int m_FieldDefSize = 5;
        private Point m_MovePoint = new Point(0, 0);
        private bool m_UniDirectionMode=true;
        #endregion public members

	} //Stage Control
}
