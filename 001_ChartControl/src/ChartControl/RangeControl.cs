using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using ResLibrary;
using CommonDataStructures;

namespace ChartControl
{
	/// <summary>
	/// The class with which range selections are performed. A range is defined
	/// by 2 markers currently displayed in the chart drawing area.
	/// </summary>
	public class RangeControl : ChartItem
	{
		#region Data

		#region Position data

		private PointF m_PixelPos1;
		private PointF m_PixelPos2;

		private PointF m_WorldPos1;
		private PointF m_WorldPos2;

		//helpers for moving operations
		private PointF m_OldWorldPos1;
		private PointF m_OldWorldPos2;

		private RectangleF m_Rect1;
		private RectangleF m_Rect2;

		#endregion

		#region Display data

		private int m_MarkerWidth;

		private Pen BorderPen;
		private SolidBrush InteriorBrush;

		private Color m_BorderColor;
		private Color m_InteriorColor;

		#endregion

		#region Control data

		private bool m_bMove1;
		private bool m_bMove2;
		private bool m_bMoveRange;

		#endregion

		#endregion

		#region Construction

		public RangeControl()
		{
			// Setting the colour properties does not rebuild the pen and brush. Only
			// UpdateDrawingTools and the lines below create them.
			MarkerWidth = 5;
			BorderColor = Color.Black;
			InteriorColor = Color.Gray;
			BorderPen = new Pen(BorderColor);
			// Both markers start at the origin in world and pixel space.
			m_WorldPos1 = m_PixelPos1 = new Point(0,0);
			m_WorldPos2 = m_PixelPos2 = new Point(0,0);
			m_Rect1 = new RectangleF(0,0,0,0);
			m_Rect2 = new RectangleF(0,0,0,0);
			InteriorBrush = new SolidBrush(m_InteriorColor);
		}

		#endregion

		#region IDrawable Members

		
		public override void Draw (Graphics grfx)
		{
			// Without a transform the clip stays an empty rectangle, so nothing drawn below is
			// visible.
			RectangleF rect = new Rectangle();
			if(m_TheTransform != null)
			{
				// Pixel positions are recomputed from world positions on every draw, so a pixel
				// value set by SetPos1 or SetPos2 lasts only until the next paint.
				m_PixelPos1   = m_TheTransform.TransWorldToScreen(m_WorldPos1);
				m_PixelPos2   = m_TheTransform.TransWorldToScreen(m_WorldPos2);
				//Set the marker rectangles accordingly
				m_Rect1.X     = m_PixelPos1.X - m_MarkerWidth/2;
				m_Rect1.Y     = m_TheTransform.ChartArea.Y;
				m_Rect1.Height= m_TheTransform.ChartArea.Height;
				m_Rect1.Width = MarkerWidth;

				m_Rect2.X     = m_PixelPos2.X - m_MarkerWidth/2;
				m_Rect2.Y     = m_TheTransform.ChartArea.Y;
				m_Rect2.Height= m_TheTransform.ChartArea.Height;
				m_Rect2.Width = MarkerWidth;

				rect = m_TheTransform.ChartArea;
			}
			
			// Drawing is clipped to the chart area, so markers outside the visible world range do
			// not paint over the axes.
			grfx.SetClip(rect);

			BorderPen.DashStyle = DashStyle.Solid;
			
			grfx.DrawRectangle(BorderPen, m_Rect1.X, m_Rect1.Y, m_Rect1.Width, m_Rect1.Height);
			grfx.DrawRectangle(BorderPen, m_Rect2.X, m_Rect2.Y, m_Rect2.Width, m_Rect2.Height);

			grfx.FillRectangle(InteriorBrush, m_Rect1);
			grfx.FillRectangle(InteriorBrush, m_Rect2);

			// The pen is shared, so the dashed style stays set after drawing. The solid style
			// above must be restored on each draw.
			BorderPen.DashStyle = DashStyle.Dash;
			
			// The dashed line runs down the marker's centre, matching the integer half-width
			// offset above.
			grfx.DrawLine(BorderPen,m_Rect1.X+MarkerWidth/2, m_Rect1.Bottom, 
				                   m_Rect1.X+MarkerWidth/2, m_Rect1.Top);
			grfx.DrawLine(BorderPen,m_Rect2.X+MarkerWidth/2, m_Rect2.Bottom, 
				                   m_Rect2.X+MarkerWidth/2, m_Rect2.Top);

			grfx.ResetClip();
		}

		#endregion

		#region Operations

		/// <summary>
		/// Sets the first marker's position.
		/// </summary>
		/// <param name="pos">A PointF (2 floats) that represent the x-y screen coordinates of the first marker</param>
		public void SetPos1(PointF pos)
		{

			// Only x is taken. Positions outside the chart area's left and right edges are
			// silently ignored.
			if(IsValidPos(pos.X))
			{
				//world position is not set here - meaning we only want input from mouse control
				m_PixelPos1.X = pos.X;
			}
		}

		/// <summary>
		/// Sets the second marker's position.
		/// </summary>
		/// <param name="pos">A PointF (2 floats) that represent the x-y screen coordinates of the second marker</param>
		public void SetPos2(PointF pos)
		{
			if(IsValidPos(pos.X))
			{
				//world position is not set here - meaning we only want input from mouse control
				m_PixelPos2.X = pos.X;
			}
		}

		/// <summary>
		/// Sets the first marker's position in world coordinates.
		/// </summary>
		/// <param name="pos">A PointF (2 floats) that represent the x-y world coordinates of the first marker</param>
		public void SetWorldPos1(PointF pos)
		{
			// Only x is stored. The y value of the argument is ignored.
			m_WorldPos1.X = pos.X;
		}
		
		/// <summary>
		/// Sets the second marker's position in world coordinates.
		/// </summary>
		/// <param name="pos">A PointF (2 floats) that represent the x-y world coordinates of the second marker</param>
		public void SetWorldPos2(PointF pos)
		{
			m_WorldPos2.X = pos.X;
		}
		
		/// <summary>
		/// Returns the first marker object.
		/// </summary>
		/// <returns>A RectangleF object that represents the current bounding box of the first marker</returns>
		public RectangleF GetMarkerRect1()
		{
			return m_Rect1;
		}

		/// <summary>
		/// Returns the second marker object.
		/// </summary>
		/// <returns>A RectangleF object that represents the current bounding box of the second marker</returns>
		public RectangleF GetMarkerRect2()
		{
			return m_Rect2;
		}

		protected override void UpdateDrawingTools()
		{
			// New pen and brush objects replace the old ones on each update.
			BorderPen = new Pen(BorderColor);
			InteriorBrush = new SolidBrush(InteriorColor);
		}

		/// <summary>
		/// Checks if a position of a marker is currently in a valid position.
		/// </summary>
		/// <param name="pos">Input position is screen coordinates.</param>
		/// <returns>True if position is valid, false if not (position obviously outside client area)</returns>
		private bool IsValidPos(float pos)
		{
			// The position is truncated before comparison, so 99.9 is tested as 99. Both chart
			// edges count as valid.
			int xpos = (int)pos;
			bool ret = true;
			//range checking for x inputs
			if(m_TheTransform != null)
			{
				ret &= xpos >= m_TheTransform.ChartArea.Left && xpos <= m_TheTransform.ChartArea.Right;
			}
			else
				return false;
		    return ret;
		}

		#endregion

		#region Properties

		public RectangleF RangeRect
		{
			get
			{
				float width = 0;
				float height = 0;
				float XPos = 0, YPos = 0;
				RectangleF RangeRect = new RectangleF(0,0,0,0);

				if(m_TheTransform != null)
				{
					m_PixelPos1   = m_TheTransform.TransWorldToScreen(m_WorldPos1);
					m_PixelPos2   = m_TheTransform.TransWorldToScreen(m_WorldPos2);

					RectangleF DrawArea = m_TheTransform.ChartArea;
				
					YPos   = DrawArea.Top + 1;
					height = m_TheTransform.ChartArea.Height;
					// The rectangle lies strictly between the two markers, without their widths.
					// With markers 100 px apart and width 5, the result is 90 px wide, starting 5
					// px right of the left marker.
					width  = Math.Abs(m_PixelPos1.X - m_PixelPos2.X) - 2 * MarkerWidth;
					// The markers may be in either order. The rectangle always starts from the
					// leftmost one.
					if(m_PixelPos1.X > m_PixelPos2.X)
						XPos = m_PixelPos2.X + MarkerWidth;
					else
						XPos = m_PixelPos1.X + MarkerWidth;
					
					RangeRect.Location = new PointF(XPos, YPos);
					RangeRect.Size     = new SizeF(width,height);
				}

				return RangeRect;
			}
		}

		public bool MoveMarker1
		{
			get
			{
				return m_bMove1;
			}

			set
			{
				// Setting one marker's flag clears the other. Setting false causes no cascade, so
				// this cannot recurse endlessly.
				m_bMove1 = value;
				if(value)
					MoveMarker2 = false;
			}
		}

		public bool MoveMarker2
		{
			get
			{
				return m_bMove2;
			}

			set
			{
				m_bMove2 = value;
				if(value)
					MoveMarker1 = false;
			}
		}

		public bool MoveRange
		{
			get
			{
				return m_bMoveRange;
			}

			set
			{
				m_bMoveRange = value;
				// The fields are written directly, so starting a range move clears both single
				// marker flags without going through their setters.
				if(value)
					m_bMove1 = m_bMove2 = false;
			}
		}
		
		/// <summary>
		/// Marker width property.
		/// </summary>
		public int MarkerWidth
		{
			get
			{
				return m_MarkerWidth;
			}
			set
			{
				m_MarkerWidth = value;
			}
		}

		/// <summary>
		/// The screen position of the first marker.
		/// </summary>
		public PointF Pos1
		{
			get
			{
				return m_PixelPos1; 
			}
		}

		/// <summary>
		/// The screen position of the second marker.
		/// </summary>
		public PointF Pos2
		{
			get
			{
				return m_PixelPos2; 
			}
		}

		/// <summary>
		/// Retrieves the current world position of the first marker.
		/// </summary>
		public PointF WorldPos1
		{
			get
			{
				return m_WorldPos1;
			}
		}
		
		/// <summary>
		/// Retrieves the current world position of the second marker.
		/// </summary>
		public PointF WorldPos2
		{
			get
			{
				return m_WorldPos2;
			}
		}
		
		/// <summary>
		/// Property for the world position of the first marker that was current
		/// when the mouse drag operation started.
		/// </summary>
		public PointF OldWorldPos1
		{
			get
			{
				return m_OldWorldPos1;
			}
			set
			{
				m_OldWorldPos1 = value;
			}
		}
		
		/// <summary>
		/// Property for the world position of the second marker that was current
		/// when the mouse drag operation started.
		/// </summary>
		public PointF OldWorldPos2
		{
			get
			{
				return m_OldWorldPos2;
			}
			set
			{
				m_OldWorldPos2 = value;
			}
		}
		
		/// <summary>
		/// The color of the markers' borders.
		/// </summary>
		public Color BorderColor
		{
			get
			{
				return m_BorderColor;
			}
			set
			{	
				m_BorderColor = value;
			}
		}
		/// <summary>
		/// The color of the markers' interiors.
		/// </summary>
		public Color InteriorColor
		{
			get
			{
				return m_InteriorColor;
			}
			set
			{	
				m_InteriorColor = value;
			}
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Saves positions in helper variables.
		/// </summary>
		public void SaveWorldPositions()
		{
			m_OldWorldPos1 = m_WorldPos1;
			m_OldWorldPos2 = m_WorldPos2;
		}

		/// <summary>
		/// Resets helper variables to initial values.
		/// </summary>
		public void ResetSavedPositions()
		{
			// Resetting stores the origin, so this cannot be told apart from a drag that genuinely
			// started at world (0,0).
			m_OldWorldPos1 = new PointF(0,0);
			m_OldWorldPos2 = new PointF(0,0);
		}

		#endregion
	}
}
