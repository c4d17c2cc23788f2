/*
 * Draws a rows-by-columns grid of cells inside a rounded, shadowed frame, where clicking a cell
 * toggles its flag and raises FlagChanged. CalculateGridRectangle derives m_rGrid from the client
 * area and the offset setting. UpdateGridItems then rebuilds the cell list from m_rGrid, creating
 * each cell's region and rounded corner and carrying over flags by row and column. OnResize and
 * the GridOffset setter must run these two methods in that order, because the second one reads
 * m_rGrid. Painting and the mouse handlers both rely on the cell regions, for drawing and for hit
 * testing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using VelmeTro.General;
using VelmeTro.Drawing;
using VelmeTro.GUI;

namespace LASLife.Controls
{
	/// <summary>
	/// Control used to display a 'grid' containing can be used to select a specific part of the currently
	/// scanning area (e.g. a tile scan).
	/// </summary>
	public class TileScanGridControl : Control
	{
		#region Declarations
		/// <summary>
		/// Holds the client area inset by 10 pixels on every side, with a further 20 pixels cut
		/// from the left, the top, or both, depending on the offset.
		/// </summary>
		private Rectangle					m_rGrid;
		/// <summary>
		/// Cells are stored row by row, so a cell's list index is row * Columns + column; for
		/// example, with 3 columns, row 1 column 2 is at index 5.
		/// </summary>
		private ArrayList					m_lGridItems;
		private ETileScanGridOffset			m_eGridOffset;
		private int							m_nRows = 1;
		private int							m_nColumns = 1;
        			
		/// <summary>
		/// Carries the row, the column and the new flag value of a cell the user toggled.
		/// </summary>
		public class GridItemFlagChangedArgs : EventArgs { 
			private int m_nRowIndex;
			private int m_nColumnIndex;
			private bool m_bFlag;

			public GridItemFlagChangedArgs()
			{
				m_nRowIndex = 0;
				m_nColumnIndex = 0;
				m_bFlag = false;
			}

			public GridItemFlagChangedArgs(int RowIndex, int ColumnIndex, bool Flag)
			{
				m_nRowIndex = RowIndex;
				m_nColumnIndex = ColumnIndex;
				m_bFlag = Flag;
			}

			public int RowIndex
			{
				get	{ return m_nRowIndex; }
				set	{ m_nRowIndex = value; }
			}

			public int ColumnIndex
			{
				get	{ return m_nColumnIndex; }
				set	{ m_nColumnIndex = value; }
			}

			public bool Flag
			{
				get	{ return m_bFlag; }
				set	{ m_bFlag = value; }
			}
		}
		public delegate void GridItemFlagChanged(object source, GridItemFlagChangedArgs e);
		/// <summary>
		/// Raised only from OnMouseUp, after the cell's flag has been toggled; SetFlag and
		/// ClearAllFlags do not raise it.
		/// </summary>
		public event GridItemFlagChanged FlagChanged = null;
        #endregion

		#region Embedded Classes
		/// <summary>
		/// Region is the cell's rectangle in client coordinates. CornerType picks which corner to
		/// round, so the outer cells follow the grid's rounded outline.
		/// </summary>
		private class TSGridItem
		{
			public int RowIndex;
			public int ColumnIndex;
			public bool Flag;
			public bool MouseOver;
            public Region Region = new Region();
			public RoundedCorner CornerType = RoundedCorner.None;
		}
		#endregion

		#region Constructors
		public TileScanGridControl()
		{
			//style
			ResizeRedraw = true;
			// Double buffering matters here because the mouse handlers repaint synchronously on
			// every hover change.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			//init rect
			m_rGrid = new Rectangle(0, 0, 0, 0);
			//init grid item list
			m_lGridItems = new ArrayList();
			//update 'Flag' array
			UpdateGridItems();			
		}
		#endregion

		#region Overridden Methods
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			LMSColor ralvonoColor = new LMSColor(this.Enabled);
            Graphics g = e.Graphics;
			//set smoothing mode
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			//r: fill area
			Rectangle r = this.ClientRectangle;
			// The frame is inset 4 pixels, and nothing is drawn unless it stays larger than 10
			// pixels in both directions.
			r.Inflate(-4, -4);
			if(r.Width > 10 && r.Height > 10)
			{
                //draw whole control
                System.Drawing.Drawing2D.GraphicsPath gp = Regions.PathOfRoundedRect(r, new Size(8, 8));
                Shadow s = new Shadow(gp, Shadow.ShadowStyle.LightOffset);
                s.DarkOffset = 2.0F;
                s.LightOffset = 4.0F; 
                s.Enabled =this.Enabled;
                s.Render(g);

                Brush br = new SolidBrush(LMSColor.GrayWhite);
				g.FillPath(br, gp);
				g.DrawPath(new Pen(Color.White, 2), gp);				
				//draw grid rectangle
                Draw.FillRoundedRectangle(g, LMSColor.AgateGray, m_rGrid, new Size(8, 8));                
				//draw grid items
				Color c;
				foreach(TSGridItem gi in m_lGridItems)
				{
					// An unflagged cell is gray and a flagged cell is red; hovering overrides
					// both, using a translucent B06 when unflagged and B08 when flagged.
					c = ralvonoColor.GetAgateGray();
					//color if cell is flagged
					if(gi.Flag)
						c = ralvonoColor.GetCoralRed();
					//color if mouse is over cell
					if(gi.MouseOver)
					{
						c = Color.FromArgb(100, LMSColor.B06);
						if(gi.Flag)
							c = LMSColor.B08;
					}

                    Draw.SpecialFillRoundedRect(g, c, gi.Region, new Size(8, 8), gi.CornerType);
				}				
				//draw lines
				Draw.RoundedRectangle(g, LMSColor.SandYellow, 2, m_rGrid, new Size(8, 8));
                
				// For example, a 300 pixel wide grid with 3 columns gives 100 pixel cells, so
				// lines are drawn at X + 100 and X + 200. The loops start at 1, leaving the outer
				// edges to the rounded outline.
				float fCellWidth = (float)m_rGrid.Width / (float)m_nColumns;
				float fCellHeight = (float)m_rGrid.Height / (float)m_nRows;
				float fX = m_rGrid.X;
				float fY = m_rGrid.Y;
				Pen pen = new Pen(LMSColor.SandYellow, 2);
                for (int i = 1; i < m_nColumns; i++)
				   g.DrawLine(pen, fX + i*fCellWidth, (float)m_rGrid.Y, fX + i*fCellWidth, (float)m_rGrid.Bottom);

                for (int i = 1; i < m_nRows; i++)
                    g.DrawLine(pen, (float)m_rGrid.X, fY + i*fCellHeight, (float)m_rGrid.Right, fY + i*fCellHeight);

				//draw offset-dots
				if(m_eGridOffset != ETileScanGridOffset.Origin)
				{
					Brush brushOffset = new SolidBrush(LMSColor.DustyGray);
					Pen penOffset = new Pen(LMSColor.DustyGray, 2);
					r = this.ClientRectangle;
					r.Inflate(-10, -10);
					Point pCorner = new Point(r.X, r.Y);
					Point pGrid = new Point(m_rGrid.X, m_rGrid.Y);
					//source dot
					g.FillEllipse(brushOffset, pCorner.X - 3, pCorner.Y - 3, 6, 6);
					//target arrow
					if(m_eGridOffset == ETileScanGridOffset.Bottom)
						DrawArrow(g, LMSColor.DustyGray, new Point(pGrid.X, pGrid.Y - 3), 0);
					else if(m_eGridOffset == ETileScanGridOffset.Right)
						DrawArrow(g, LMSColor.DustyGray, new Point(pGrid.X - 3, pGrid.Y - 1), 270);
					else if(m_eGridOffset == ETileScanGridOffset.BottomRight)
						DrawArrow(g, LMSColor.DustyGray, new Point(pGrid.X - 1, pGrid.Y - 2), -45);					
					//line
					g.DrawLine(penOffset, pCorner, pGrid);
				}								
			}
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			//set cursor type
			if(m_rGrid.Contains(e.X, e.Y))
				base.Cursor = System.Windows.Forms.Cursors.Hand;
			else
				base.Cursor = System.Windows.Forms.Cursors.Default;
			// The control repaints only when some cell's hover state changes, so moving within one
			// cell causes no redraw.
			bool bRefresh = false;
			foreach(TSGridItem gi in m_lGridItems)
			{								
				if(gi.Region != null && gi.Region.IsVisible(new Point(e.X, e.Y)))
				{					
					if(!gi.MouseOver)
					{
						gi.MouseOver = true;
						bRefresh = true;
					}
				}
				else if(gi.MouseOver)
				{
					gi.MouseOver = false;
					bRefresh = true;
				}
			}
			if(bRefresh)
			{
				Invalidate();
				Update();
			}
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			bool bRefresh = false;
			foreach(TSGridItem gi in m_lGridItems)
			{				
				if(gi.Region != null && gi.Region.IsVisible(new Point(e.X, e.Y)))
				{					
					// Any mouse button toggles the cell, because the button is not checked.
					gi.Flag = !gi.Flag;
					//fire event					
					if(FlagChanged != null)
						FlagChanged(this, new GridItemFlagChangedArgs(gi.RowIndex, gi.ColumnIndex, gi.Flag));
					//flag to Refresh
					bRefresh = true;
				}				
			}
			if(bRefresh)
			{
				Invalidate();
				Update();
			}
		}		
		/// <summary>
		/// The rectangle is recomputed first because UpdateGridItems builds the cell regions from
		/// it.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			//update grid
			CalculateGridRectangle();
			//update grid items
			UpdateGridItems();
		}
		#endregion

		#region Methods
		/// <summary>
		/// The index follows row-major order. An index out of range is ignored, and no repaint
		/// happens in that case.
		/// </summary>
		public void SetFlag(int Index, bool Flag)
		{
			int nIndex = Index;
			if(nIndex >= 0 && nIndex < m_lGridItems.Count)
			{
				TSGridItem tsgi = (TSGridItem)m_lGridItems[nIndex];		
                if(tsgi != null)
				{
					tsgi.Flag = Flag;
					Refresh();
				}
			}
		}
		/// <summary>
		/// Every cell matching the row and column is set, and the control repaints even if nothing
		/// matched.
		/// </summary>
		public void SetFlag(int Row, int Column, bool Flag)
		{						
			foreach(TSGridItem tsgi in m_lGridItems)
			{
				if(tsgi.RowIndex == Row && tsgi.ColumnIndex == Column)
					tsgi.Flag = Flag;
			}						
			Refresh();
		}
		/// <summary>
		/// Returns false for an index out of range.
		/// </summary>
		public bool GetFlag(int Index)
		{
			bool isFlagged = false;
			int nIndex = Index;
			if(nIndex >= 0 && nIndex < m_lGridItems.Count)
			{
				TSGridItem tsgi = (TSGridItem)m_lGridItems[nIndex];				
				if(tsgi != null)
					isFlagged = tsgi.Flag;
			}
			return isFlagged;
		}
		/// <summary>
		/// Returns false when no cell matches the row and column.
		/// </summary>
		public bool GetFlag(int Row, int Column)
		{
			bool isFlagged = false;
			foreach(TSGridItem tsgi in m_lGridItems)
			{
				if(tsgi.RowIndex == Row && tsgi.ColumnIndex == Column)
					isFlagged = tsgi.Flag;
			}
			return isFlagged;
		}
		public void ClearAllFlags()
		{
			foreach(TSGridItem tsgi in m_lGridItems)
				tsgi.Flag = false;
			Refresh();
		}
		#endregion

		#region Private Methods
		private void CalculateGridRectangle()
		{
			//setup rectangle used to display grid
			Rectangle r = this.ClientRectangle;
			// For example, a 200x150 client area becomes (10,10,180,130). With BottomRight it then
			// becomes (30,30,160,110).
			r.Inflate(-10, -10);
			m_rGrid = r;
			//'cut off' to show grid offset
			int nCutOffX = 0;
			int nCutOffY = 0;
			if(m_eGridOffset == ETileScanGridOffset.BottomRight)
			{
				nCutOffX = 20;
				nCutOffY = 20;
			}
			else if(m_eGridOffset == ETileScanGridOffset.Bottom)
			{
				nCutOffX = 0;
				nCutOffY = 20;
			}
			else if(m_eGridOffset == ETileScanGridOffset.Right)
			{
				nCutOffX = 20;
				nCutOffY = 0;
			}			
			m_rGrid.X += nCutOffX;
			m_rGrid.Y += nCutOffY;
			m_rGrid.Width -= nCutOffX;
			m_rGrid.Height -= nCutOffY;
		}
		/// <summary>
		/// The old cells are copied out before Clear, so their flags can be matched by row and
		/// column. Shrinking from 3x3 to 2x2 drops the flags of row 2 and column 2, and cells added
		/// by growing start unflagged.
		/// </summary>
		private void UpdateGridItems()
		{			
			//keep 'flag' setting
			ArrayList l = new ArrayList();

			int i,m;
			foreach(TSGridItem gi in m_lGridItems)
				l.Add(gi);

			m_lGridItems.Clear();

			float fCW = (float)m_rGrid.Width / (float)m_nColumns;
			float fCH = (float)m_rGrid.Height / (float)m_nRows;
			float x = m_rGrid.X;
			float y = m_rGrid.Y;
			
			for(i=0; i<m_nRows; i++)
			{
				for(m=0; m<m_nColumns; m++)
				{
					TSGridItem gi = new TSGridItem();
					gi.RowIndex = i;
					gi.ColumnIndex = m;
					gi.Flag = false;
					foreach(TSGridItem tsgi in l)
					{
						if(tsgi.RowIndex == i && tsgi.ColumnIndex == m)
							gi.Flag = tsgi.Flag;
					}
					gi.MouseOver = false;

					// Cell sizes are computed as floats so the cells tile the grid exactly; for
					// example, a 100 pixel width with 3 columns gives cells 33.33 pixels wide.
					gi.Region = new Region(new RectangleF(x + (m*fCW), y + (i*fCH), fCW, fCH));
					gi.CornerType = RoundedCorner.None;
					//set corner types
					if(i==0)
					{
						//top					
						if(m==0)
							gi.CornerType = RoundedCorner.TopLeft;
						if(m==m_nColumns-1)
							gi.CornerType = RoundedCorner.TopRight;
					}
					// A later assignment overrides an earlier one. With a single column, TopRight
					// wins over TopLeft; with a single row, the bottom cases win; a 1x1 grid ends
					// up with BottomRight.
					if(i==m_nRows-1)
					{
						//bottom
						if(m==0)
							gi.CornerType = RoundedCorner.BottomLeft;
						if(m==m_nColumns-1)
							gi.CornerType = RoundedCorner.BottomRight;
					}
					m_lGridItems.Add(gi);    
				}
			}
			// Also runs from the constructor, when m_rGrid is still empty, so the first cell has a
			// zero-sized region until the first resize.
			Refresh();
		}
		/// <summary>
		/// Rotates the graphics by fAngle around startPoint and draws six short vertical strokes,
		/// three on each side of the point, staggered to form an arrowhead. The transform is
		/// replaced rather than combined, and is then reset to identity. Smoothing goes back to
		/// Default, so the connecting line that OnPaint draws afterward is not antialiased.
		/// </summary>
		private void DrawArrow(Graphics g, Color col, Point startPoint, float fAngle)
		{					
			//rotate graphic
			System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();
			m.RotateAt(fAngle, new PointF(startPoint.X, startPoint.Y));
			g.Transform = m;
			//draw graphic
			Pen p = new Pen(col, 1);
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			System.Drawing.Point p1 = new Point(startPoint.X - 2, startPoint.Y);
			System.Drawing.Point p2 = new Point(startPoint.X - 2, startPoint.Y - 6);
			g.DrawLine(p, p1, p2);
			p1 = new Point(startPoint.X - 3, startPoint.Y - 2);
			p2 = new Point(startPoint.X - 3, startPoint.Y - 7);
			g.DrawLine(p, p1, p2);
			p1 = new Point(startPoint.X - 4, startPoint.Y - 4);
			p2 = new Point(startPoint.X - 4, startPoint.Y - 8);
			g.DrawLine(p, p1, p2);
			p1 = new Point(startPoint.X + 1, startPoint.Y);
			p2 = new Point(startPoint.X + 1, startPoint.Y - 6);
			g.DrawLine(p, p1, p2);
			p1 = new Point(startPoint.X + 2, startPoint.Y - 2);
			p2 = new Point(startPoint.X + 2, startPoint.Y - 7);
			g.DrawLine(p, p1, p2);
			p1 = new Point(startPoint.X + 3, startPoint.Y - 4);
			p2 = new Point(startPoint.X + 3, startPoint.Y - 8);
			g.DrawLine(p, p1, p2);
			p.Dispose();
			
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			g.ResetTransform();            
		}
		#endregion

		#region Properties
		[Browsable(true)]
		public int Rows
		{
			get	{ return m_nRows; }
			set
			{
				// Only the cells are rebuilt here, because the grid rectangle does not depend on
				// the row or column count.
				if(m_nRows != value)
				{
					m_nRows = value;
					UpdateGridItems();
				}
			}
		}
		
		[Browsable(true)]
		public int Columns
		{
			get	{ return m_nColumns; }
			set
			{
				if(m_nColumns != value)
				{
					m_nColumns = value;
					UpdateGridItems();
				}
			}
		}

		[Browsable(true)]
		public ETileScanGridOffset GridOffset
		{
			get	{ return m_eGridOffset; }
			set
			{
				// Changing the offset moves the grid rectangle, so the rectangle is recomputed
				// before the cells are rebuilt.
				if(m_eGridOffset != value)
				{
					m_eGridOffset = value;
					CalculateGridRectangle();
					UpdateGridItems();
				}
			}
		}

		#endregion
    }
}
