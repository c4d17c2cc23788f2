/*
 * Draws and manages a grid control: a column collection and a row collection, where each row holds
 * one sub item per column, plus a row header strip on the left, a column header strip on top and a
 * corner cell. Every paint first runs RecalcScroll to size and place the scroll bars, then
 * FindDrawingDims to find which columns and rows overlap the visible cell area. The draw methods
 * then read the start index, start pixel and visible count fields that FindDrawingDims leaves
 * behind. Insert and remove methods keep each row's SubItems aligned with the column list. Mouse
 * clicks are mapped back to items through GetItemFromScreenPos to drive cell, row and column
 * selection. A double click places an embedded editing control over the cell's last drawn
 * rectangle; it is torn down on focus, scrolling, or Enter/Escape.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Resources;

using VelmeTro.GUI;
using VelmeTro.BaseControls;

using TableControl.Items;
using TableControl.Controls;
using TableControl.Events;

#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
namespace TableControl
{
    /// <summary>
    /// A custom-painted Control; everything visible except the two scroll bars, the corner panel
    /// and a short-lived embedded editor is drawn by hand in OnPaint.
    /// </summary>
    public class TableView : System.Windows.Forms.Control
    {
        // member vars
        GridStyle m_eGridStyle = GridStyle.eAll;
        /// <summary>
        /// Text for the corner cell; it is drawn only while at least one row or column exists.
        /// </summary>
        string m_TopLeftText = "";
        /// <summary>
        /// Pixel height of the column header strip; the HeightHeader_X setter also copies it into
        /// every column item's Height.
        /// </summary>
        int m_nHeightHeader_X = 25;
        /// <summary>
        /// Pixel width of the row header strip; it becomes each new row's Width and is pushed to
        /// all rows by WidthHeader_Y.
        /// </summary>
        int m_nWidthHeader_Y = 80;
        /// <summary>
        /// Offset of every region rectangle from the control's edges. The Padding property below
        /// returns it and hides the inherited Control.Padding, which is the member-hiding warning
        /// disabled above.
        /// </summary>
        int m_nBorderPadding = 1;
        /// <summary>
        /// Height given to rows created by InsertRow; GlobalCellHeight overwrites every existing
        /// row's Height with it.
        /// </summary>
        int m_nCellHeight = 25;
        /// <summary>
        /// Width given to columns created by InsertColumn; GlobalCellWidth overwrites every
        /// existing column's Width with it.
        /// </summary>
        int m_nCellWidth = 120;

        DashStyle m_GridLineStyle = DashStyle.Solid;

        Color m_ColorHeader_Y = SystemColors.ControlLight;
        Color m_ColorHeader_X = SystemColors.ControlLight;
        Color m_ColorCells = Color.White;
        Color m_ColorGridColor = Color.LightGray;
        Color m_ColorSelectedText = Color.White;
        Color m_ColorText = Color.Black;
        Color m_ColorSelectedCell = Color.Blue;
        Color m_ColorSelectedHeader = Color.DarkGray;
        bool m_bFullRowSelect = true;

        /// <summary>
        /// Scroll bar values are pixel offsets into the full content, whose size is AllCellsWidth
        /// and AllCellsHeight; FindDrawingDims and GetItemFromScreenPos subtract or add these
        /// offsets.
        /// </summary>
        protected LMSHScrollBar m_HScroll;
        protected LMSVScrollBar m_VScroll;
        /// <summary>
        /// Fills the square gap at the bottom right when both scroll bars are shown.
        /// </summary>
        Panel m_BottomRightPanel;
        /// <summary>
        /// At most one embedded editor exists at a time; every activation destroys the previous one
        /// first.
        /// </summary>
        Control m_ActivatedEmbeddedControl = null;
        ArrayList SelectedItemList = new ArrayList();
        CLSubItem m_FocusedItem = null;
        /// <summary>
        /// Extra gap between the header strips and the cell area, added into the X and Y of the
        /// region rectangles.
        /// </summary>
        int m_nSeparatorSpace = 0;
        /// <summary>
        /// Number of columns that overlap the cell area, partly cut columns at either end included;
        /// set by FindDrawingDims.
        /// </summary>
        int m_nVisibleItems_X = 0;
        int m_nVisibleItems_Y = 0;
        /// <summary>
        /// Index of the first column that reaches into the cell area; FindDrawingDims leaves it
        /// unchanged when no column does.
        /// </summary>
        int m_iStartIndex_X = 0;
        int m_iStartIndex_Y = 0;
        /// <summary>
        /// Client X of the first visible column's left edge. This can lie left of
        /// RectRowsClient.Left when that column is partly scrolled out; clipping hides the
        /// overhang.
        /// </summary>
        int m_nStartDrawLocation_X = 0;
        int m_nStartDrawLocation_Y = 0;
        bool m_bAllowColumnResize = false;
        bool m_MultiSelect = false;
        CLColumnCollection m_Columns;
        CLRowCollection m_Rows;
        /// <summary>
        /// Anchor cell for Shift range selection. Plain clicks and Ctrl clicks in OnMouseDown
        /// update it; both indexes start at 0.
        /// </summary>
        int m_nLastColumnIndex;
        int m_nLastRowIndex;

        public TableView()
        {
            // Lets the control receive keyboard focus, which OnGotFocus uses to close an open
            // editor.
            TabStop = true;
            // Double buffering avoids flicker on the full repaint. ResizeRedraw makes every resize
            // repaint, which in turn reruns RecalcScroll.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);

            m_Columns = new CLColumnCollection(this);
            // Any change reported by either collection invalidates the control through
            // Items_Changed.
            m_Columns.ChangedEvent += new Events.ChangedEventHandler(Items_Changed);

            m_Rows = new CLRowCollection(this);
            m_Rows.ChangedEvent += new Events.ChangedEventHandler(Items_Changed);

            m_eGridStyle = GridStyle.eAll;
            m_HScroll = new LMSHScrollBar();
            m_VScroll = new LMSVScrollBar();
            m_BottomRightPanel = new Panel();

            m_HScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.m_HScroll_Scroll);
            m_HScroll.ValueChanged += new System.EventHandler(this.m_HScroll_ValueChanged);
            // These initial bar sizes are reset to 0 and set back to 16 on every RecalcScroll.
            m_HScroll.Height = 16;

            m_VScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.m_VScroll_Scroll);
            m_VScroll.ValueChanged += new System.EventHandler(this.m_VScroll_ValueChanged);
            m_VScroll.Width = 16;

            m_BottomRightPanel.Size = new Size(16, 16);

            Controls.Add(m_HScroll);
            Controls.Add(m_VScroll);
            Controls.Add(m_BottomRightPanel);

            // DrawCell measures and draws all text with this font.
            Font = new System.Drawing.Font("Arial", 8f, FontStyle.Regular);
        }

        /// <summary>
        /// Adds columns before rows, so each AddRow already creates one sub item per column.
        /// Example: Create(3, 2) yields 2 columns and then 3 rows of 2 sub items each.
        /// </summary>
        public void Create(int nRows, int nColumns)
        {
            for (int i = 0; i < nColumns; i++)
                AddColumn();

            for (int i = 0; i < nRows; i++)
                AddRow();
        }

        /// <summary>
        /// Clears every row's sub items before the rows themselves are removed, so no row keeps
        /// cell objects after Clear.
        /// </summary>
        public void Clear()
        {
            m_Columns.Clear();

            foreach (CLRowItem row in m_Rows)
                row.SubItems.Clear();

            m_Rows.Clear();
        }

        /// <summary>
        /// Focus coming back to the table itself ends any open cell editor.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            DestroyActivatedEmbedded();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// The region rectangles depend on which scroll bars are visible, so RecalcScroll must run
        /// before FindDrawingDims and before any rectangle is read. The first SetClip intersects
        /// with the paint clip, and each later one replaces it, so each part draws only inside its
        /// own region.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;

            RecalcScroll();
            FindDrawingDims();
            g.SetClip(RectTopLeft, CombineMode.Intersect);
            DrawTopLeftRect(g);
            g.SetClip(RectHeader_X, CombineMode.Replace);
            DrawHeader_X(g);
            g.SetClip(RectHeader_Y, CombineMode.Replace);
            DrawHeader_Y(g);
            g.SetClip(RectRowsClient, CombineMode.Replace);
            // Grid lines are drawn after the cells, under the same clip, so they lie on top of the
            // cell backgrounds.
            DrawRows(g);
            DrawGridLines(g, Color.Gray);
            // The borders span all regions, so the clip is widened to the whole client area first.
            g.SetClip(ClientRectangle);
            DrawBorders(g);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            RecalcScroll();
        }

        //
        // Drawing
        //
        private void DrawBorders(Graphics g)
        {
            Pen BorderPen = new Pen(Color.Black);

            Rectangle ContentRect = new Rectangle(Padding, Padding,
                Math.Min(AllCellsWidth + RectHeader_Y.Width + m_VScroll.Width + 1, Math.Min(RectCells.Width, ClientRectangle.Width - 1)),
                Math.Min(AllCellsHeight + RectHeader_X.Height + m_HScroll.Height + 1, Math.Min(RectCells.Height, ClientRectangle.Height - 1)));

            // These two lines separate the header strips from the cells, running along the corner
            // cell's right and bottom edges.
            g.DrawLine(BorderPen, new Point(RectTopLeft.Right, ContentRect.Top), new Point(RectTopLeft.Right, ContentRect.Bottom));
            g.DrawLine(BorderPen, new Point(ContentRect.Left, RectTopLeft.Bottom), new Point(ContentRect.Right, RectTopLeft.Bottom));

            g.DrawRectangle(BorderPen, ContentRect);

            BorderPen.Dispose();
        }

        /// <summary>
        /// The first pass fills each visible row header, stacking rows from the start pixel found
        /// by FindDrawingDims; selected rows use the selected header colours.
        /// </summary>
        private void DrawHeader_Y(Graphics g)
        {
            int nLocationY = m_nStartDrawLocation_Y;

            for (int i = m_iStartIndex_Y; i < m_iStartIndex_Y + m_nVisibleItems_Y; i++)
            {
                if (i >= 0 && i < m_Rows.Count)
                {
                    CLRowItem oRow = m_Rows[i];
                    Rectangle TextRect = new Rectangle(RectHeader_Y.Left, nLocationY, m_nWidthHeader_Y, oRow.Height);

                        if (oRow.Selected)
                            DrawCell(g, TextRect, oRow.Text, m_ColorSelectedText, m_ColorSelectedHeader);
                        else
                            DrawCell(g, TextRect, oRow.Text, m_ColorText, m_ColorHeader_Y);

                    nLocationY += oRow.Height;
                }
            }

            // The second pass draws a black separator under each visible row. The Count - 1 bound
            // leaves out the line under the last row of the collection.
            nLocationY = m_nStartDrawLocation_Y;
            for (int i = m_iStartIndex_Y; i < m_iStartIndex_Y + m_nVisibleItems_Y; i++)
            {
                if (i >= 0 && i < m_Rows.Count - 1)
                {
                    CLRowItem oRow = m_Rows[i];
                    nLocationY += oRow.Height;
                    g.DrawLine(new Pen(Color.Black), new Point(RectHeader_Y.Left, nLocationY), new Point(RectHeader_Y.Right, nLocationY));
                }
            }
        }
		/// <summary>
		/// Column headers follow the same two passes as row headers. Here a separator is drawn
		/// after every visible column, the last column included.
		/// </summary>
		private void DrawHeader_X(Graphics g)
		{
			int nLocationX = m_nStartDrawLocation_X;

			for (int i = m_iStartIndex_X; i < m_iStartIndex_X + m_nVisibleItems_X; i++)
            {
                if (i >= 0 && i < m_Columns.Count)
                {
                    CLColumnItem oColumn = m_Columns[i];
                    Rectangle TextRect = new Rectangle(nLocationX, RectHeader_X.Top, oColumn.Width, m_nHeightHeader_X);

                        if (oColumn.Selected)
                            DrawCell(g, TextRect, oColumn.Text, m_ColorSelectedText, m_ColorSelectedHeader);
                        else
                            DrawCell(g, TextRect, oColumn.Text, m_ColorText, m_ColorHeader_X);

                    nLocationX += oColumn.Width;
                }
            }

            nLocationX = m_nStartDrawLocation_X;
            for (int i = m_iStartIndex_X; i < m_iStartIndex_X + m_nVisibleItems_X; i++)
            {
                if (i >= 0 && i < m_Columns.Count)
                {
                    CLColumnItem oColumn = m_Columns[i];

                    nLocationX += oColumn.Width;
                    g.DrawLine(new Pen(Color.Black), new Point(nLocationX, RectHeader_X.Top), new Point(nLocationX, RectHeader_X.Bottom));
                }
            }
		}

		/// <summary>
		/// Outlines a cell rectangle inset one pixel on the left and right and one pixel shorter at
		/// the bottom.
		/// </summary>
		private void DrawCellHeaderBorder_X(Graphics g, Rectangle CellRect, Color BorderColor)
		{
            Rectangle BorderRect = new Rectangle(CellRect.Left + 1, CellRect.Top, CellRect.Width - 2, CellRect.Height - 1);
            g.DrawRectangle(new Pen(BorderColor), BorderRect);
        }

		/// <summary>
		/// Outlines a cell rectangle inset one pixel at the top and bottom and one pixel narrower
		/// on the right.
		/// </summary>
		private void DrawCellHeaderBorder_Y(Graphics g, Rectangle CellRect, Color BorderColor)
		{
			Rectangle BorderRect = new Rectangle(CellRect.Left, CellRect.Top + 1, CellRect.Width - 1, CellRect.Height - 2);
			g.DrawRectangle(new Pen(BorderColor), BorderRect);
		}

		/// <summary>
		/// Fills the cell background, then centres the text by hand. The text size is measured
		/// within the cell's bounds, and half the leftover space is used as the offset. Example: a
		/// 120 px wide cell with 40 px of text starts the text 40 px from the cell's left edge.
		/// </summary>
		private void DrawCell(Graphics g, Rectangle CellRect, string text, Color ColorText, Color BackColor)
		{
            SolidBrush br = new SolidBrush(BackColor);
			g.FillRectangle(br, CellRect);

			Point PaintPoint = new Point(0, 0);
			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = StringAlignment.Center;
			strFormat.LineAlignment = StringAlignment.Center;

            // The StringFormat alignment only affects this measurement, because DrawString below
            // is given a point rather than a rectangle.
            SizeF size = g.MeasureString(text, Font, new SizeF(CellRect.Width, CellRect.Height), strFormat);
			PaintPoint.X = CellRect.Left + (CellRect.Width - (int)(size.Width)) / 2;
			PaintPoint.Y = CellRect.Top + (CellRect.Height - (int)(size.Height)) / 2;

			// The brush is reused for the text by changing its colour.
			br.Color = ColorText;
            g.DrawString(text, Font, br, PaintPoint);
            br.Dispose();
        }

        /// <summary>
        /// Walks the columns, accumulating right edges in client coordinates shifted left by the
        /// scroll value. The first column whose right edge reaches the cell area's left edge
        /// becomes the start. Counting continues up to and including the first column whose right
        /// edge passes the area's right edge. Example: 120 px columns, Left 81 and scroll 200:
        /// column 0 ends at 1, which is before 81, so it is skipped. Column 1 ends at 121, making
        /// it the start with a start pixel of 1.
        /// </summary>
        private void FindDrawingDims()
        {
            // compute start and end points for x direction

            int nLocation = RectRowsClient.Left - m_HScroll.Value;
            bool bFound = false;
            m_nVisibleItems_X = 0;

            for (int i = 0; i < m_Columns.Count; i++)
            {
                CLColumnItem oColumn = m_Columns[i];
                nLocation += oColumn.Width;

                if (RectRowsClient.Left <= nLocation)
                {
                    if (bFound == false)
                    {
                        m_iStartIndex_X = i;
                        bFound = true;
                        m_nStartDrawLocation_X = nLocation - oColumn.Width;
                    }

                    m_nVisibleItems_X++;

                    if (nLocation > RectRowsClient.Right)
                        break;
                }
            }

            // compute start and end points for y direction
            nLocation = RectRowsClient.Top - m_VScroll.Value;
            bFound = false;
            m_nVisibleItems_Y = 0;

            for (int i = 0; i < m_Rows.Count; i++)
            {
                CLRowItem oRow = m_Rows[i];
                nLocation += oRow.Height;

                if (RectRowsClient.Top <= nLocation)
                {
                    if (bFound == false)
                    {
                        m_iStartIndex_Y = i;
                        bFound = true;
                        m_nStartDrawLocation_Y = nLocation - oRow.Height;
                    }

                    m_nVisibleItems_Y++;

                    if (nLocation > RectRowsClient.Bottom)
                        break;
                }
            }
        }

        /// <summary>
        /// Paints cells column by column, walking the visible rows inside each column. Visible row
        /// indexes are not range checked here; this relies on FindDrawingDims, which counts only
        /// existing rows.
        /// </summary>
        private void DrawRows(Graphics g)
        {
            int nLocationX = m_nStartDrawLocation_X;
            int nLocationY = m_nStartDrawLocation_Y;

            for (int nColumnIndex = m_iStartIndex_X; nColumnIndex < m_iStartIndex_X + m_nVisibleItems_X; nColumnIndex++)
            {
                if (nColumnIndex >= 0 && nColumnIndex < m_Columns.Count)
                {
                    CLColumnItem CurColumn = m_Columns[nColumnIndex];

                    nLocationY = m_nStartDrawLocation_Y;

                    for (int nRowIndex = m_iStartIndex_Y; nRowIndex < m_iStartIndex_Y + m_nVisibleItems_Y; nRowIndex++)
                    {
                        CLRowItem CurRow = m_Rows[nRowIndex];
                        // A row with fewer sub items than the column index is skipped, and Y is
                        // not advanced for it.
                        if (nColumnIndex >= 0 && nColumnIndex < CurRow.SubItems.Count)
                        {
                            CLSubItem CurrSubItem = CurRow.SubItems[nColumnIndex];
                            Rectangle CellRect = new Rectangle(nLocationX, nLocationY, CurColumn.Width, CurrSubItem.Height);
                            // The rectangle is stored on the sub item so ActivateEmbeddedControl
                            // can later place an editor exactly over the painted cell.
                            CurrSubItem.LastRectangle = CellRect;
                            
                            if (CurrSubItem.Selected)
                                DrawCell(g, CellRect, CurrSubItem.Text, m_ColorSelectedText, m_ColorSelectedCell);
                            else
                                DrawCell(g, CellRect, CurrSubItem.Text, m_ColorText, m_ColorCells);

                            nLocationY += CurrSubItem.Height;
                        }
                    }
                    nLocationX += CurColumn.Width;
                }
            }
        }

        /// <summary>
        /// The corner cell is left undrawn for an empty table.
        /// </summary>
        private void DrawTopLeftRect(Graphics g)
        {
            if (m_Rows.Count > 0 || m_Columns.Count > 0)
            {
                DrawCell(g, RectTopLeft, m_TopLeftText, ColorText, m_ColorHeader_X);
            }
        }

        /// <summary>
        /// Draws dashed or solid lines in the grid colour. eAll is matched by equality; other
        /// styles are matched by their horizontal or vertical flag bits.
        /// </summary>
        private void DrawGridLines(Graphics g, Color LineColor)
        {
            int nLocationX = m_nStartDrawLocation_X;
            int nLocationY = m_nStartDrawLocation_Y;
            Pen p = new Pen(m_ColorGridColor);
            p.DashStyle = GridLineStyle;

            if (GridStyle == GridStyle.eAll || (GridStyle & GridStyle.eHorizontal) != 0)
            {
                for (int i = m_iStartIndex_Y; i < m_iStartIndex_Y + m_nVisibleItems_Y; i++)
                {
                    if (i >= 0 && i < m_Rows.Count)
                    {
                        CLRowItem oRow = m_Rows[i];
                        nLocationY += oRow.Height;
                        // Each horizontal line runs from the cell area's left edge to the scrolled
                        // end of the last column, so lines stop where the content ends.
                        g.DrawLine(p, new Point(RectRowsClient.X, nLocationY), new Point(RectRowsClient.Left + AllCellsWidth - m_HScroll.Value, nLocationY));
                    }
                }
            }

            if (GridStyle == GridStyle.eAll || (GridStyle & GridStyle.eVertical) != 0)
            {
                for (int i = m_iStartIndex_X; i < m_iStartIndex_X + m_nVisibleItems_X; i++)
                {
                    if (i >= 0 && i < m_Columns.Count)
                    {
                        CLColumnItem oColumn = m_Columns[i];
                        nLocationX += oColumn.Width;
                        // Each vertical line runs down only to the scrolled bottom of the last
                        // row.
                        g.DrawLine(p, new Point(nLocationX, RectRowsClient.Top), new Point(nLocationX, RectRowsClient.Y + AllCellsHeight - m_VScroll.Value));
                    }
                }
            }

            p.Dispose();
        }

        /// <summary>
        /// Both bars are hidden and set to zero size first so that RectRowsClient, which subtracts
        /// visible bar sizes, measures the area with no bars. Each bar is placed either at the
        /// control's edge or just past the content, whichever comes first.
        /// </summary>
        private void RecalcScroll()
        {
            m_HScroll.Visible = false;
            m_VScroll.Visible = false;
            m_BottomRightPanel.Visible = false;
            m_HScroll.Height = 0;
            m_VScroll.Width = 0;

            m_VScroll.Location = new Point(Math.Min(this.Width - 16 - Padding, RectRowsClient.Left + AllCellsWidth), RectCells.Top + 1);
            m_HScroll.Location = new Point(RectCells.X + 1, Math.Min(this.Height - 16 - Padding, RectRowsClient.Top + AllCellsHeight));

            // The horizontal bar is decided first. The nested vertical check then runs against
            // RectRowsClient, which already subtracts the now visible horizontal bar.
            if (AllCellsWidth > RectRowsClient.Width)
            {
                m_HScroll.Height = 16;
                m_HScroll.Visible = true;
                m_HScroll.Width = this.Width - 2 * Padding - 1;

                if (AllCellsHeight > RectRowsClient.Height)
                {
                    m_VScroll.Width = 16;
                    m_VScroll.Height = this.Height - 2 * Padding - m_HScroll.Height - 1;
                    m_VScroll.Visible = true;
                    m_HScroll.Width -= m_VScroll.Width;
                }
            }
            else if (AllCellsHeight > RectRowsClient.Height)
            {
                m_VScroll.Visible = true;
                m_VScroll.Width = 16;
                m_VScroll.Height = this.Height - 2 * Padding - 1;

                if (AllCellsWidth > RectRowsClient.Width)
                {
                    m_HScroll.Height = 16;
                    m_HScroll.Width = this.Width - 2 * Padding - m_VScroll.Width - 1;
                    m_HScroll.Visible = true;
                    m_VScroll.Height -= m_HScroll.Height;
                }
            }

            // With both bars shown, the panel covers the square where they would meet.
            if (m_HScroll.Visible && m_VScroll.Visible)
            {
                m_BottomRightPanel.Visible = true;
                m_BottomRightPanel.Location = new Point(m_HScroll.Right, m_VScroll.Bottom);
                m_BottomRightPanel.BackColor = Color.FromArgb(87, 91, 94);
            }

            if (m_HScroll.Visible)
            {
                // Maximum is the full content width and LargeChange is the visible width;
                // SmallChange is one twentieth of it, for example 400 / 20 = 20 px.
                m_HScroll.Maximum = AllCellsWidth;
                m_HScroll.Minimum = 0;
                m_HScroll.LargeChange = Math.Max(0, RectRowsClient.Width);
                m_HScroll.SmallChange = m_HScroll.LargeChange / 20;

                // Clamps the offset so the last page stays full after a resize. Example: Maximum
                // 600, LargeChange 400 and Value 300 reset Value to 200.
                if (m_HScroll.Value + m_HScroll.LargeChange > m_HScroll.Maximum)
                {
                    // user might have resized the form; there is room left over at the end; scroll it back
                    m_HScroll.Value = Math.Max(0, m_HScroll.Maximum - m_HScroll.LargeChange);
                }
            }
            else
                m_HScroll.Value = 0;

            if (m_VScroll.Visible)
            {
                m_VScroll.Maximum = AllCellsHeight;
                m_VScroll.Minimum = 0;
                m_VScroll.LargeChange = Math.Max(0, RectRowsClient.Height);
                m_VScroll.SmallChange = m_VScroll.LargeChange / 20;

                if (m_VScroll.Value + m_VScroll.LargeChange > m_VScroll.Maximum)
                {
                    // user might have resized the form; there is room left over at the end; scroll it back
                    m_VScroll.Value = Math.Max(0, m_VScroll.Maximum - m_VScroll.LargeChange);
                }
            }
            else
                m_VScroll.Value = 0;
        }

        //
        // Structure
        //

        public void SetHeaderText_X(int index, string text)
        {
            CLColumnItem oItem = GetHeaderItem_X(index);

            if (oItem != null)
                oItem.Text = text;
        }

        public void SetHeaderText_Y(int index, string text)
        {
            CLRowItem oItem = GetHeaderItem_Y(index);

            if (oItem != null)
                oItem.Text = text;
        }

        /// <summary>
        /// Returns null for any out-of-range index instead of throwing.
        /// </summary>
        public CLColumnItem GetHeaderItem_X(int index)
        {
            CLColumnItem oItem = null;

            if (index >= 0 && index < m_Columns.Count)
                oItem = m_Columns[index];

            return oItem;
        }

        public CLRowItem GetHeaderItem_Y(int index)
        {
            CLRowItem oItem = null;

            if (index >= 0 && index < m_Rows.Count)
                oItem = m_Rows[index];

            return oItem;
        }

        /// <summary>
        /// Returns null when either index is out of range or the row holds fewer sub items than the
        /// column index.
        /// </summary>
        public CLSubItem GetItem(int iRow, int iCol)
        {
            CLSubItem item = null;

            if (iCol >= 0 && iCol < m_Columns.Count && iRow >= 0 && iRow < m_Rows.Count)
            {
                CLRowItem row = m_Rows[iRow];
                if (iCol >= 0 && iCol < row.SubItems.Count)
                {
                    item = row.SubItems[iCol];
                }
            }

            return item;
        }

        /// <summary>
        /// Collects the sub item at this column from each row that is long enough, in row order; an
        /// out-of-range column yields an empty list.
        /// </summary>
        public ArrayList GetColumnItems(int iCol)
        {
            ArrayList arrItems = new ArrayList();
            

            if (iCol >= 0 && iCol < m_Columns.Count)
            {
                foreach (CLRowItem row in m_Rows)
                {
                    if (iCol >= 0 && iCol < row.SubItems.Count)
                    {
                        CLSubItem item = row.SubItems[iCol];
                        arrItems.Add(item);
                    }
                }
            }

            return arrItems;
        }

        /// <summary>
        /// Returns a new list of the row's sub items, or an empty list for a bad index.
        /// </summary>
        public ArrayList GetRow(int iRow)
        {
            ArrayList arrItems = new ArrayList();

            if (iRow >= 0 && iRow < m_Rows.Count)
            {
                CLRowItem row = m_Rows[iRow];
                foreach (CLSubItem item in row.SubItems)
                {
                    arrItems.Add(item);
                }
            }

            return arrItems;
        }

        public void SetItemText(int iRow, int iCol, string text)
        {
            CLSubItem item = GetItem(iRow, iCol);

            if (item != null)
            {
                item.Text = text;
            }
        }

        /// <summary>
        /// Takes the column before the row, the reverse of SetItemText; GetItem still receives them
        /// in row, column order.
        /// </summary>
        public void SetItemTag(int iCol, int iRow, object Tag)
        {
            CLSubItem item = GetItem(iRow, iCol);

            if (item != null)
                item.Tag = Tag;
        }

        /// <summary>
        /// -1 makes InsertRow append at the end.
        /// </summary>
        public CLRowItem AddRow()
        {
            return InsertRow(-1);
        }

        /// <summary>
        /// The new row takes the current default height and header width, and gets one new sub item
        /// for each existing column. A negative index appends; any other index is passed on to the
        /// collection's Insert.
        /// </summary>
        public CLRowItem InsertRow(int iRow)
        {
            CLRowItem item = new CLRowItem(this);
            item.Height = m_nCellHeight;
            item.Width = m_nWidthHeader_Y;

            for (int i = 0; i < m_Columns.Count; i++)
            {
                CLSubItem oSubItem = new CLSubItem(this);
                item.SubItems.Add(oSubItem);
            }

            if (iRow < 0)
                m_Rows.Add(item);
            else
                m_Rows.Insert(iRow, item);

            return item;
        }

        /// <summary>
        /// Inserts a row and sets its header text in one call.
        /// </summary>
        public void InsertRow(int iRow, string HeaderText)
        {
            CLRowItem Added = InsertRow(iRow);
            Added.Text = HeaderText;
        }

        /// <summary>
        /// Removes the last row, if there is one.
        /// </summary>
        public void RemoveRow()
        {
            RemoveRowAt(-1);
        }

        /// <summary>
        /// A negative index selects the last row; an index past the end leaves the table unchanged.
        /// </summary>
        public void RemoveRowAt(int iRow)
        {
            CLRowItem CurrentItem = null;

            if (iRow < 0)
            {
                if (m_Rows.Count > 0)
                    CurrentItem = m_Rows[m_Rows.Count - 1];
            }
            else if (iRow >= 0 && iRow < m_Rows.Count)
                CurrentItem = m_Rows[iRow];

            if (CurrentItem != null)
            {
                // Sub items are disposed only when the row's sub item count equals the column
                // count; the list is cleared in either case.
                if (CurrentItem.SubItems.Count == m_Columns.Count)
                {
                    foreach (CLSubItem oSubItem in CurrentItem.SubItems)
                        oSubItem.Dispose();
                }

                CurrentItem.SubItems.ClearAll();

                m_Rows.Remove(CurrentItem);
            }
        }

        /// <summary>
        /// -1 makes InsertColumn append at the end.
        /// </summary>
        public CLColumnItem AddColumn()
        {
            return InsertColumn(-1);
        }

        /// <summary>
        /// Add and Insert return the column's position, which is reused to insert a new sub item at
        /// the same position in every row. Example: with 3 columns, InsertColumn(1) inserts a sub
        /// item at index 1 in each row, and the old cells 1 and 2 shift to 2 and 3.
        /// </summary>
        public CLColumnItem InsertColumn(int iCol)
        {
            int index = iCol;

            CLColumnItem item = new CLColumnItem();
            item.Width = m_nCellWidth;
            item.Height = m_nHeightHeader_X;

            // An out-of-range positive iCol adds nothing, and the unattached item is returned.
            // Index is then set to -1, so no sub items are inserted into the rows.
            if (index < 0)
                index = m_Columns.Add(item);
            else if (iCol >= 0 && iCol < m_Columns.Count)
                index = m_Columns.Insert(iCol, item);
            else
                index = -1;

            if (index >= 0)
            {
                foreach (CLRowItem row in m_Rows)
                {
                    CLSubItem newItem = new CLSubItem();
                    row.SubItems.Insert(index, newItem);
                }
            }

            return item;
        }

        /// <summary>
        /// Inserts a column and sets its header text in one call.
        /// </summary>
        public void InsertColumn(int iCol, string HeaderText)
        {
            CLColumnItem added = InsertColumn(iCol);
            added.Text = HeaderText;
        }

        public void RemoveColumn()
        {
            RemoveColumnAt(-1);
        }

        /// <summary>
        /// A negative index targets the last column. The sub item at that index is removed from
        /// every row long enough to have it, and then the column item is removed.
        /// </summary>
        public void RemoveColumnAt(int iCol)
        {
            CLColumnItem CurrentItem = null;
            int iColuIndex = iCol;

            if (iCol < 0)
            {
                // Remove the last one
                iColuIndex = m_Columns.Count - 1;

                if (m_Columns.Count > 0)
                    CurrentItem = m_Columns[m_Columns.Count - 1];
            }
            else if (iCol >= 0 && iCol < m_Columns.Count)
                CurrentItem = m_Columns[iCol];

            if (CurrentItem != null)
            {
                foreach (CLRowItem row in m_Rows)
                {
                    if (iColuIndex >= 0 && iColuIndex < row.SubItems.Count)
                        row.SubItems.Remove(iColuIndex);
                }

                m_Columns.Remove(CurrentItem);
            }
        }

        //
        // Control functions of the table
        //
        private void SetRowSelection(int RowIndex, bool bSelected)
        {
            ArrayList arrRowItems = GetRow(RowIndex);
            foreach (CLSubItem item in arrRowItems)
            {
                item.Selected = bSelected;
            }
        }

        /// <summary>
        /// Marks only the sub items in that column; callers set the column header's Selected flag
        /// separately.
        /// </summary>
        private void SetColumnSelection(int ColumnIndex, bool bSelected)
        {
            ArrayList arrColumnItems = GetColumnItems(ColumnIndex);
            foreach (CLSubItem item in arrColumnItems)
            {
                item.Selected = bSelected;
            }
        }

        /// <summary>
        /// Resets the selection flag on every row, sub item and column header, and empties
        /// SelectedItemList.
        /// </summary>
        private void ClearSelection()
        {
            foreach (CLRowItem row in m_Rows)
            {
                row.Selected = false;
                foreach (CLSubItem item in row.SubItems)
                {
                    item.Selected = false;
                }
            }

            foreach (CLColumnItem item in m_Columns)
            {
                item.Selected = false;
            }

            SelectedItemList.Clear();
        }

        //
        // Properties
        //

        // table
        [Browsable(false)]
        [Description("Item that has currently the focus")]
        [Category("Data")]
        public CLSubItem FocusedItem
        {
            get { return m_FocusedItem; }
            set { m_FocusedItem = value; }
        }

        [Category("Data")]
        [Description("Get a list of currently selected items")]
        [Browsable(false)]
        public ArrayList SelectedItems
        {
            get
            {
                ArrayList selectedItemList = new ArrayList();

                foreach (CLRowItem row in m_Rows)
                {
                    foreach (CLSubItem item in row.SubItems)
                    {
                        if (item.Selected == true)
                            selectedItemList.Add(item);
                    }
                }

                return selectedItemList;
            }
        }

        [Browsable(true)]
        [Category("Header")]
        [Description("Row Collection")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public CLRowCollection RowCollection
        {
            get { return m_Rows; }
        }

        [Browsable(true)]
        [Category("Header")]
        [Description("Column Items Collection")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public CLColumnCollection ColumnCollection
        {
            get { return m_Columns; }
        }

        public int RowCount
        {
            get { return m_Rows.Count; }
        }

        public int ColumnCount
        {
            get { return m_Columns.Count; }
        }

        [Category("Header")]
        [Description("Allow resizing of columns")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool AllowColumnResize
        {
            get { return m_bAllowColumnResize; }
            set { m_bAllowColumnResize = value; }
        }

        [Category("Grid")]
        [Description("TopLeftText")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public string TopLeftText
        {
            get { return m_TopLeftText; }
            set
            {
                m_TopLeftText = value;
                if (DesignMode == true && Parent != null)
                    Parent.Invalidate(true);
            }
        }

        [Category("Grid")]
        [Description("Whether or not to draw gridlines")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public GridStyle GridStyle
        {
            get { return m_eGridStyle; }
            set
            {
                m_eGridStyle = value;
                if (DesignMode == true && Parent != null)
                    Parent.Invalidate(true);
            }
        }

        [Category("Grid")]
        [Description("Whether or not to draw gridlines")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public System.Drawing.Drawing2D.DashStyle GridLineStyle
        {
            get { return m_GridLineStyle; }
            set
            {
                m_GridLineStyle = value;
                if (DesignMode == true && Parent != null)
                    Parent.Invalidate(true);
            }
        }

        [Category("Grid")]
        [Description("Color of the grid if we draw it.")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Color GridColor
        {
            get { return m_ColorGridColor; }
            set
            {
                m_ColorGridColor = value;
                if (DesignMode == true && Parent != null)
                    Parent.Invalidate(true);
            }
        }

        // CLSubItem
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control ActivatedEmbeddedControl
        {
            get { return m_ActivatedEmbeddedControl; }
            set { m_ActivatedEmbeddedControl = value; }
        }

        [Category("Dimensions")]
        [Description("Unique cell width")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public int GlobalCellWidth
        {
            get { return m_nCellWidth; }
            set
            {
                if (m_nCellWidth != value)
                {
                    m_nCellWidth = value;

                    foreach (CLColumnItem item in m_Columns)
                    {
                        item.Width = m_nCellWidth;
                    }

                    if (DesignMode == true && Parent != null)
                        Parent.Invalidate(true);
                }
            }
        }

        [Category("Dimensions")]
        [Description("Unique cell height")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public int GlobalCellHeight
        {
            get { return m_nCellHeight; }
            set
            {
                if (m_nCellHeight != value)
                {
                    m_nCellHeight = value;

                    foreach (CLRowItem item in m_Rows)
                    {
                        item.Height = m_nCellHeight;
                    }

                    if (DesignMode == true && Parent != null)
                        Parent.Invalidate(true);
                }
            }
        }

        /// <summary>
        /// Summed on every read; RecalcScroll, DrawBorders and DrawGridLines all use this total
        /// content width.
        /// </summary>
        public int AllCellsWidth
        {
            get
            {
                int iWidth = 0;
                foreach (CLColumnItem item in m_Columns)
                {
                    iWidth += item.Width;
                }
                return iWidth;
            }
        }

        /// <summary>
        /// Summed on every read from row heights; this is the full content height that the vertical
        /// bar scrolls over.
        /// </summary>
        public int AllCellsHeight
        {
            get
            {
                int iHeight = 0;
                foreach (CLRowItem item in m_Rows)
                {
                    iHeight += item.Height;
                }
                return iHeight;
            }
        }

        /// <summary>
        /// Unlike the designer colour setters, this one also pushes the width to all rows and
        /// always invalidates.
        /// </summary>
        public int WidthHeader_Y
        {
            get { return m_nWidthHeader_Y; }
            set
            {
                m_nWidthHeader_Y = value;

                // update all the elements
                foreach (CLRowItem item in m_Rows)
                {
                    item.Width = m_nWidthHeader_Y;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Pushes the new header height to all columns and always invalidates.
        /// </summary>
        public int HeightHeader_X
        {
            get { return m_nHeightHeader_X; }
            set
            {
                m_nHeightHeader_X = value;

                // update all heights
                foreach (CLColumnItem item in m_Columns)
                {
                    item.Height = m_nHeightHeader_X;
                }

                Invalidate();
            }
        }

        /// <summary>
        /// Hides the inherited Padding; every region rectangle is offset by this value.
        /// </summary>
        public int Padding
        {
            get { return m_nBorderPadding; }
            set
            {
                m_nBorderPadding = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Starts below the column header strip and runs to the bottom padding; the horizontal bar
        /// does not shorten it.
        /// </summary>
        public Rectangle RectHeader_Y
        {
            get
            {
                Rectangle rect = new Rectangle();

                rect.Location = new Point(Padding, m_nHeightHeader_X + Padding + m_nSeparatorSpace);
                rect.Size = new Size(m_nWidthHeader_Y, ClientRectangle.Height - Padding - rect.Y);

                return rect;
            }
        }

        /// <summary>
        /// Starts right of the row header strip and runs to the right padding.
        /// </summary>
        public Rectangle RectHeader_X
        {
            get
            {
                Rectangle rect = new Rectangle();

                rect.Location = new Point(m_nWidthHeader_Y + Padding + m_nSeparatorSpace, Padding);
                rect.Size = new Size(ClientRectangle.Width - Padding - rect.X, m_nHeightHeader_X);

                return rect;
            }
        }

        /// <summary>
        /// Both its size and the region checks in hit testing change once scroll bars are shown.
        /// Example: a 500x300 client with padding 1 and headers of 80 and 25 gives location (81,26)
        /// and size 418x273; a visible vertical bar makes the width 402.
        /// </summary>
        public Rectangle RectRowsClient
        {
            get
            {
                Rectangle rect = new Rectangle();

                rect.Location = new Point(m_nWidthHeader_Y + Padding + m_nSeparatorSpace, m_nHeightHeader_X + Padding + m_nSeparatorSpace);
                rect.Size = new Size(ClientRectangle.Width - rect.X - Padding, ClientRectangle.Height - rect.Y - Padding);

                if (m_HScroll.Visible == true)
                    rect.Height -= m_HScroll.Height;

                if (m_VScroll.Visible == true)
                    rect.Width -= m_VScroll.Width;

                return rect;
            }
        }

        /// <summary>
        /// The corner cell, sized by the two header dimensions.
        /// </summary>
        public Rectangle RectTopLeft
        {
            get
            {
                return new Rectangle
                {
                    Location = new Point(Padding, Padding),
                    Size = new Size(m_nWidthHeader_Y, m_nHeightHeader_X)
                };
            }
        }

        /// <summary>
        /// The whole client area less the padding on each side.
        /// </summary>
        public Rectangle RectCells
        {
            get
            {
                Rectangle rect = new Rectangle();

                rect.Location = new Point(Padding, Padding);
                rect.Size = new Size(ClientRectangle.Width - (2 * Padding), ClientRectangle.Height - (2 * Padding));

                return rect;
            }
        }

        // Some colors
        [Category("Header")]
        [Description("Color of y header cells backround.")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Color ColorHeader_Y
        {
            get { return m_ColorHeader_Y; }
            set
            {
                m_ColorHeader_Y = value;

                if (DesignMode == true && Parent != null)
                    Parent.Invalidate(true);
            }
        }

        [Category("Header")]
        [Description("Color of y header cells backround.")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Color ColorHeader_X
        {
            get { return m_ColorHeader_X; }
            set
            {
                m_ColorHeader_X = value;

                if (DesignMode == true && Parent != null)
                    Parent.Invalidate(true);
            }
        }

        [Category("Header")]
        [Description("Color for text in boxes that are selected.")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Color ColorSelectedHeader
        {
            get { return m_ColorSelectedHeader; }
            set { m_ColorSelectedHeader = value; }
        }

        [Category("Item")]
        [Description("Color cells backround.")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Color ColorCells
        {
            get { return m_ColorCells; }
            set
            {
                m_ColorCells = value;

                if (DesignMode == true && Parent != null)
                    Parent.Invalidate(true);
            }
        }

        [Category("Item")]
        [Description("Unique text color of grid.")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Color ColorText
        {
            get { return m_ColorText; }
            set
            {
                m_ColorText = value;

                if (DesignMode == true && Parent != null)
                    Parent.Invalidate(true);
            }
        }

        [Category("Item")]
        [Description("Color selected cell's backround.")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Color ColorSelectedCell
        {
            get { return m_ColorSelectedCell; }
            set { m_ColorSelectedCell = value; }
        }

        [Category("Item")]
        [Description("Color for text in boxes that are selected.")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Color ColorSelectedText
        {
            get { return m_ColorSelectedText; }
            set { m_ColorSelectedText = value; }
        }

        [Category("Item")]
        [Description("Enable multiselection for cell items")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool AllowMultiselect
        {
            get { return m_MultiSelect; }
            set { m_MultiSelect = value; }
        }

        [Category("Header")]
        [Description("Enable full row/column selection for header items")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool AllowFullRowSelect
        {
            get { return m_bFullRowSelect; }
            set { m_bFullRowSelect = value; }
        }

        //
        // Embedded controls
        //
        void DestroyActivatedEmbedded()
        {
            if(null != m_ActivatedEmbeddedControl)
            {
                IEmbeddedControl eec = (IEmbeddedControl)m_ActivatedEmbeddedControl;
                eec.Unload();
                if (null != m_ActivatedEmbeddedControl)
                {
                    m_ActivatedEmbeddedControl.Dispose();
                    m_ActivatedEmbeddedControl = null;
                }
            }
        }

        /// <summary>
        /// Closes any open editor, records the focused cell, and builds a new control of the
        /// template's runtime type through its parameterless constructor. The template instance
        /// itself is never shown.
        /// </summary>
        protected void ActivateEmbeddedControl(int nColumn, int nRow, CLSubItem subItem)
        {
            DestroyActivatedEmbedded();
            FocusedItem = subItem;

            if (subItem.ActivatedEmbeddedControlTemplate != null)
            {
                Type t = subItem.ActivatedEmbeddedControlTemplate.GetType();
                Control oCurrEmbControl = (Control)Activator.CreateInstance(t);
                IEmbeddedControl eec = (IEmbeddedControl)oCurrEmbControl;
                if (eec == null)
                {
                    throw new System.Exception("Control does not implement the IEmbeddedControl interface, can't start");
                }
                // The Enter and Escape key hook is attached only when Load reports success; the
                // control is parented and shown either way.
                if (eec.Load(nRow, nColumn, subItem, this))
                    oCurrEmbControl.KeyPress += new KeyPressEventHandler(OnKeyPressEmbeddedControl);
                oCurrEmbControl.Parent = this;
                this.ActivatedEmbeddedControl = oCurrEmbControl;

                // calculate the respective rectangle relative to the activating item
                Rectangle oActEmbRect;
                if (GridStyle == GridStyle.eNone)
                    oActEmbRect = new Rectangle(subItem.LastRectangle.X + 1, subItem.LastRectangle.Y + 1, subItem.LastRectangle.Width - 3, subItem.LastRectangle.Height - 2);
                else
                    oActEmbRect = new Rectangle(subItem.LastRectangle.X + 1, subItem.LastRectangle.Y + 1, subItem.LastRectangle.Width - 1, subItem.LastRectangle.Height - 1);

                oCurrEmbControl.Bounds = oActEmbRect;
                oCurrEmbControl.Show();
                oCurrEmbControl.Focus();
            }
        }

        //
        // Events
        //
        private void OnKeyPressEmbeddedControl(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter || e.KeyChar == (char)Keys.Escape)
            {
                DestroyActivatedEmbedded();
            }
        }

        /// <summary>
        /// Handles only left clicks; a click that hits no item returns before the repaint. Cells
        /// are handled first, then row and column headers when full row selection is allowed. Each
        /// Ctrl or Shift branch returns early, and only plain clicks reach the anchor update at the
        /// end.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left)
            {
                int iRow = 0;
                int iCol = 0;
                ItemInterface item = GetItemFromScreenPos(new System.Drawing.Point(e.X, e.Y),out iRow, out iCol);

                if (item == null)
                {
                    return;
                }

                if (item is CLSubItem)
                {
                    // A Ctrl click toggles one cell without touching the rest of the selection and
                    // moves the anchor there.
                    if (((Control.ModifierKeys & Keys.Control) == Keys.Control) && AllowMultiselect == true)
                    {
                        m_nLastColumnIndex = iCol;
                        m_nLastRowIndex = iRow;

                        item.Selected = !item.Selected;
                        base.OnMouseDown(e);
                        return;
                    }
                    
                    // A Shift click selects the rectangle between the anchor and the clicked cell.
                    // Example: anchor (row 1, col 0) and a click on (3, 2): row 1 selects columns
                    // 0 to 2, then row 2 and row 3 do the same, giving the full 3x3 block.
                    if (((Control.ModifierKeys & Keys.Shift) == Keys.Shift) && AllowMultiselect == true)
                    {
                        ClearSelection();

                        // select all items from the last selected cell                    
                        bool firstIter = false;
                        if (m_nLastColumnIndex >= 0 && m_nLastRowIndex >= 0)
                        {
                            int nRowIndex = m_nLastRowIndex;
                            int nColumnIndex;
                            do
                            {
                                // select from 1st to icol item
                                nColumnIndex = m_nLastColumnIndex;
                                // After the first row, each pass steps one row toward the target
                                // before sweeping the columns again.
                                if (firstIter)
                                {
                                    if(nRowIndex > iRow)
                                        nRowIndex = nRowIndex - 1;

                                    if (nRowIndex < iRow)
                                        nRowIndex = nRowIndex + 1;
                                }
                                m_Rows[nRowIndex].SubItems[nColumnIndex].Selected = true;

                                // The inner loop always runs at least once; when the anchor and
                                // target columns are equal it only reselects the same cell.
                                do
                                {
                                    if (nColumnIndex > iCol)
                                        nColumnIndex = nColumnIndex - 1;

                                    if (nColumnIndex < iCol)
                                        nColumnIndex = nColumnIndex + 1;

                                    m_Rows[nRowIndex].SubItems[nColumnIndex].Selected = true;
                                }
                                while (nColumnIndex != iCol);

                                // next loop will be over the last row, before adding the last set of infomation.
                                firstIter = true;
                            }
                            while (nRowIndex != iRow);

                            // do the last row selection
                            m_Rows[nRowIndex].SubItems[nColumnIndex].Selected = true;
                        }

                        base.OnMouseDown(e);
                        return;
                    }

                    // A plain click clears the selection first, so the toggle always leaves the
                    // clicked cell selected.
                    ClearSelection();
                    item.Selected = !item.Selected;
                }

                if (AllowFullRowSelect == true)
                {
                    if (item is CLRowItem)
                    {
                        CLRowItem oRow = (item as CLRowItem);
                        // A Ctrl click on a row header toggles the whole row and moves only the
                        // anchor row.
                        if (((Control.ModifierKeys & Keys.Control) == Keys.Control) && AllowMultiselect == true)
                        {
                            m_nLastRowIndex = iRow;
                            oRow.Selected = !oRow.Selected;
                            SetRowSelection(iRow, oRow.Selected);
                            base.OnMouseDown(e);
                            return;
                        }
                        else if (((Control.ModifierKeys & Keys.Shift) == Keys.Shift) && AllowMultiselect == true)
                        {
                            ClearSelection();

                            // select all rows from the last selected row
                            if (m_nLastRowIndex >= 0)
                            {
                                int nRowIndex = m_nLastRowIndex;
                                do
                                {
                                    SetRowSelection(nRowIndex, true);
                                    m_Rows[nRowIndex].Selected = true;

                                    if (nRowIndex > iRow)
                                        nRowIndex = nRowIndex - 1;

                                    if (nRowIndex < iRow)
                                        nRowIndex = nRowIndex + 1;
                                }
                                while (nRowIndex != iRow);

                                // do the last row selection
                                SetRowSelection(nRowIndex, true);
                                m_Rows[nRowIndex].Selected = true;
                            }

                            base.OnMouseDown(e);
                            return;
                        }

                        ClearSelection();
                        oRow.Selected = !oRow.Selected;
                        SetRowSelection(iRow, oRow.Selected);
                    }

                    // Column headers mirror the row header handling, using the anchor column.
                    if (item is CLColumnItem)
                    {
                        CLColumnItem oColumn = (item as CLColumnItem);
                        if (((Control.ModifierKeys & Keys.Control) == Keys.Control) && AllowMultiselect == true)
                        {
                            // store the last column
                            this.m_nLastColumnIndex = iCol;

                            oColumn.Selected = !oColumn.Selected;
                            SetColumnSelection(iCol, oColumn.Selected);
                            base.OnMouseDown(e);
                            return;
                        }
                        else if (((Control.ModifierKeys & Keys.Shift) == Keys.Shift) && AllowMultiselect == true)
                        {
                            ClearSelection();

                            // select all columns from the last selected column
                            if (m_nLastColumnIndex >= 0)
                            {
                                int nColumnIndex = m_nLastColumnIndex;
                                do
                                {
                                    SetColumnSelection(nColumnIndex, true);                            
                                    m_Columns[nColumnIndex].Selected = true;

                                    if (nColumnIndex > iCol)
                                        nColumnIndex = nColumnIndex - 1;

                                    if (nColumnIndex < iCol)
                                        nColumnIndex = nColumnIndex + 1;
                                }
                                while (nColumnIndex != iCol);

                                // do the last column selection
                                SetColumnSelection(nColumnIndex, true);
                                m_Columns[nColumnIndex].Selected = true;
                            }

                            base.OnMouseDown(e);
                            return;
                        }

                        ClearSelection();
                        oColumn.Selected = !oColumn.Selected;
                        SetColumnSelection(iCol, oColumn.Selected);
                    }
                }

                // A plain click makes the clicked position the new anchor. A row header click
                // gives column 0 here, because its X lies left of the cell area.
                m_nLastColumnIndex = iCol;
                m_nLastRowIndex = iRow;

            }

            Invalidate();
            Update();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Hit tests at the current cursor position and opens an editor only when a cell, not a
        /// header, was double clicked.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            int iRow = 0;
            int iCol = 0;

            // We get the location from where, called in OnDoubleClick
            // this method doesn't modify the current location of the
            // mouse, so, it stills sending the mouse stored location
            // on DoubleClick.
            Console.WriteLine(Control.MousePosition.ToString());

            // convert the mouse point into client coordenates, which we
            // need for DrawingDims
            Point oPoint = PointToClient(Control.MousePosition);
            Console.WriteLine(oPoint.ToString());

            ItemInterface item = GetItemFromScreenPos(new Point(oPoint.X, oPoint.Y), out iRow, out iCol);
            if (item is CLSubItem)
            {
                // Ok, this is the DoubleClick'ed cell, or item, so use that
                ActivateEmbeddedControl(iCol, iRow, (CLSubItem)(item));
            }

            base.OnDoubleClick(e);
        }

        /// <summary>
        /// Despite its name, this expects client coordinates, as both callers supply. Adding the
        /// scroll offset turns the point into content coordinates; the column index is the number
        /// of columns whose right edge lies at or before it. Example: X 300, Left 81 and scroll 0
        /// give 219; column 0 ends at 120 and column 1 at 240, so the index is 1. A point past the
        /// last column yields Count, and GetItem then returns null.
        /// </summary>
        ItemInterface GetItemFromScreenPos(Point ScreenPos, out int CurRowIndex, out int CurColumnIndex)
        {
            int iRow = 0;
            int iCol = 0;
            int locationX = 0;
            int locationY = 0;

            // drawing origin x and y
            int originX = m_HScroll.Value + (ScreenPos.X - RectRowsClient.Left);
            int originY = m_VScroll.Value + (ScreenPos.Y - RectRowsClient.Top);

            foreach (CLColumnItem column in m_Columns)
            {
                locationX += column.Width;
                if (locationX > originX) break;
                iCol++;
            }

            foreach (CLRowItem row in m_Rows)
            {
                locationY += row.Height;
                if (locationY > originY) break;
                iRow++;
            }

            CLSubItem currentItem = null;
            CLRowItem currentRow = null;
            CLColumnItem currentColumn = null;

            // The output indexes are set even when no item is returned.
            CurColumnIndex = iCol;
            CurRowIndex = iRow;

            // Cell hits need to lie strictly inside the area's top-left edges. Header checks come
            // after this, so the corner cell, which lies in neither header rectangle, yields null.
            if (ScreenPos.X > RectRowsClient.Left && ScreenPos.Y > RectRowsClient.Top)
            {
                currentItem = GetItem(iRow, iCol);

                return currentItem;
            }
            else if (RectHeader_X.Contains(ScreenPos) && m_Columns.Count > iCol && iCol >= 0)
            {
                currentColumn = m_Columns[iCol];

                return currentColumn;
            }
            else if (RectHeader_Y.Contains(ScreenPos) && m_Rows.Count > iRow && iRow >= 0)
            {
                currentRow = m_Rows[iRow];

                return currentRow;
            }

            return null;
        }

        /// <summary>
        /// User scrolling closes the editor, because its bounds were fixed to the cell's old
        /// painted position.
        /// </summary>
        private void m_HScroll_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            DestroyActivatedEmbedded();

            Invalidate();
            Update();
        }

        private void m_VScroll_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            DestroyActivatedEmbedded();

            Invalidate();
            Update();
        }

        /// <summary>
        /// Value changes, including clamping done by RecalcScroll, repaint immediately.
        /// </summary>
        private void m_HScroll_ValueChanged(object sender, System.EventArgs e)
        {
            Invalidate();
            Update();
        }

        private void m_VScroll_ValueChanged(object sender, System.EventArgs e)
        {
            Invalidate();
            Update();
        }

        /// <summary>
        /// Repaints only when the change event carries an item.
        /// </summary>
        private void Items_Changed(Object source, TableControl.Events.ChangedEventArgs e)
        {
            if (e.Item != null)
            {
                Invalidate();
            }
        }
    }
}
