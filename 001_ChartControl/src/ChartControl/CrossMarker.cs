namespace ChartControl
{
	using System.Drawing;

	/// <summary>
	/// This CrossMarker class is used to create the
	/// Cross HairArray in the Chart
	/// </summary>
	public class CrossMarker : ChartItem
	{
		public CrossMarker()
		{
			//the width of the line
			m_LineWidth = 1;
			m_LineColor = Color.Red;
			m_LinePen = new Pen(m_LineColor, (float)m_LineWidth);
			// The 6×6 rectangle centred on the cross is its hit area. SetPos keeps it centred by
			// offsetting it 3 pixels.
			m_CrossRect = new Rectangle(0,0,6,6);
			MoveCross = false; // do  not move the cross by default
			HasToolTip = true; // the cross has tooltip by default
		}

		/// <summary>
		/// Positions outside the chart area, or any position before a transform is set, are
		/// rejected and return false without moving the cross.
		/// </summary>
		public bool SetPos( Point pos )
		{
			bool Result = false;
			if( m_TheTransform != null )
				if( IsValidPos( pos ) )
				{
					m_PixelPos = pos;
					m_CrossRect.X = m_PixelPos.X - 3;
					m_CrossRect.Y = m_PixelPos.Y - 3;
					m_CrossRect.Width = 6;
					m_CrossRect.Height = 6;
					Result = true;
				}
			return Result;
		}
		public Rectangle GetMarkerRect()
		{
			return m_CrossRect;
		}
		public override void Draw( Graphics grfx )
		{
			if( m_TheTransform == null )
				return;
			RectangleF ChartArea = m_TheTransform.ChartArea;
			// Draws a 5-pixel circle with four hair lines running from its rim to the edges of the
			// chart area.
			grfx.DrawEllipse( m_LinePen, m_PixelPos.X - 2.5f, m_PixelPos.Y - 2.5f, 5, 5);
			grfx.DrawLine(m_LinePen,m_PixelPos.X, m_PixelPos.Y - 2.5f, m_PixelPos.X, ChartArea.Top );
			grfx.DrawLine(m_LinePen,m_PixelPos.X, m_PixelPos.Y + 2.5f, m_PixelPos.X, ChartArea.Bottom );
			grfx.DrawLine(m_LinePen,m_PixelPos.X - 2.5f, m_PixelPos.Y, ChartArea.Left, m_PixelPos.Y );
			grfx.DrawLine(m_LinePen,m_PixelPos.X + 2.5f, m_PixelPos.Y, ChartArea.Right, m_PixelPos.Y );
		}

		protected override void UpdateDrawingTools()
		{
			// create the drawing tools (pen, brush) from the current
			// object drawing properites
			m_LinePen = new Pen( m_LineColor, (float) m_LineWidth );
		}

		private bool IsValidPos( Point pos )
		{
			// check validity of position
			bool Result = true;
			if( m_TheTransform != null )
			{
				Result &= pos.X >= m_TheTransform.ChartArea.Left &&
					pos.X <= m_TheTransform.ChartArea.Right &&
					pos.Y >= m_TheTransform.ChartArea.Top &&
					pos.Y <= m_TheTransform.ChartArea.Bottom;
			}
			else
				return false;
			return Result;
		}
		
		public int LineWidth
		{
			get {return m_LineWidth;}
			set	{ if( value != m_LineWidth )
				{
					m_LineWidth = value;
					UpdateDrawingTools();
				}
			}
		}
		public bool MoveCross
		{
			get { return m_bMove; }
			set { m_bMove = value; }
		}

		public bool HasToolTip
		{
			get { return m_bHasToolTip; }
			set { m_bHasToolTip = value; }

		}

		public Color LineColor
		{
			get {return m_LineColor;}
			set	{ if( value != m_LineColor ) 
				{
					m_LineColor = value;
					UpdateDrawingTools();
				}
			}
		}
		
		public Point Pos
		{
			get {	return m_PixelPos;}
		}
		
		/// <summary>
		/// Unlike SetPos, this does no range check; m_CrossRect is moved along with the cross.
		/// </summary>
		public void SetWorldPos( PointF position )
		{
			// given world-xy coords, set the crosshair center
			if( m_TheTransform != null )
			{
				m_PixelPos = new Point( (int)(m_TheTransform.TransWorldToScreen_X( position.X )),
					(int)(m_TheTransform.TransWorldToScreen_Y( position.Y )) );
				m_CrossRect.X = m_PixelPos.X - 3;
				m_CrossRect.Y = m_PixelPos.Y - 3;
			}
		}

		private Point m_PixelPos;
		private Pen m_LinePen;
		private Color m_LineColor;
		private int m_LineWidth;
		private Rectangle m_CrossRect; // the Trace Cross Hair
		private bool m_bMove;				// move the cross when mouse clicked
		private bool m_bHasToolTip; // false: tooltip is suppressed for this cross
	}
}
