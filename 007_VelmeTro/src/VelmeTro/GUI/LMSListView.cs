using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using VelmeTro.Collections;
using VelmeTro.General;
using VelmeTro.SubControls;

namespace VelmeTro.GUI
{
	/// <summary>
	/// What a click on a column header of an LMSListView does to the rows.
	/// </summary>
	public enum SortTypes
	{
		/// <summary>The rows keep the order they were added in.</summary>
		None,
		/// <summary>The rows sort by the clicked column, ascending first; a second click on the
		/// same column reverses the order.</summary>
		Ascending,
		/// <summary>As Ascending, but descending first.</summary>
		Descending,
		// Other spellings: sorting by the user's header click, ascending or descending first.
		Manual = Ascending,
		SortOnIndex1 = Ascending,
		gl_Desc = Descending
	}

	/// <summary>
	/// Table of rows (GLItem) with cells (GLSubItem) under a header of columns (GLColumn). A click
	/// selects a row, a click on a header sorts the rows by that column when SortType allows it
	/// (numerically for a column with NumericSort), and a click on a cell of a column with an
	/// embedded text box lets the user edit the cell in place. Changes of the rows reach
	/// ItemChangedEvent, a click on a row SelectedIndexChanged.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSListView : Control
	{
		#region Nested types
		/// <summary>Handles SelectedIndexChanged.</summary>
		public delegate void ClickedEventHandler(object source, ClickEventArgs e);
		#endregion

		#region Attributes
		private GLColumnCollection		m_Columns;
		private GLItemCollection		m_Items;
		private SortTypes				m_SortType = SortTypes.None;
		private int						m_nSortColumn = -1;
		private SortDirections			m_SortDirection = SortDirections.Undefined;
		private int						m_nItemHeight = 18;
		private int						m_nHeaderHeight = 22;
		private bool					m_bHeaderVisible = true;
		private bool					m_bHeaderWordWrap = false;
		private bool					m_bItemWordWrap = false;
		private bool					m_bFullRowSelect = true;
		private bool					m_bAllowMultiselect = false;
		private bool					m_bAllowColumnResize = true;
		private bool					m_bSelectable = true;
		private bool					m_bAutoHeight = true;
		private bool					m_bAlternatingColors = false;
		private Color					m_AlternateBackground = Color.DarkGreen;
		private Color					m_SelectionColor = Color.DarkBlue;
		private Color					m_SelectedTextColor = Color.White;
		private Color					m_GridColor = Color.LightGray;
		private GLGridLines				m_GridLines = GLGridLines.gridBoth;
		private GLGridLineStyles		m_GridLineStyle = GLGridLineStyles.gridSolid;
		private GLGridTypes				m_GridTypes = GLGridTypes.gridNormal;
		private Color					m_SuperFlatHeaderColor = Color.White;
		private bool					m_bShowBorder = true;
		private bool					m_bShowFocusRect = false;
		private bool					m_bHotColumnTracking = false;
		private bool					m_bHotItemTracking = false;
		private Color					m_HotTrackingColor = Color.LightGray;
		private bool					m_bHoverEvents = false;
		private int						m_nHoverTime = 1;
		private bool					m_bBackgroundStretchToFit = true;
		private bool					m_bToolTipsEnabled = false;
		private ImageList				m_ImageList = null;
		private RALVONOContextMenu		m_ContextMenu = null;
		private VScrollBar				m_VScroll;
		private TextBox					m_Editor = null;
		private GLSubItem				m_EditedSubItem = null;
		private ToolTip					m_ToolTip = null;
		private int						m_nHotItem = -1;
		private int						m_nHotColumn = -1;
		private int						m_nFocusedItem = -1;
		private int						m_nResizeColumn = -1;
		private int						m_nResizeStartX = 0;
		private int						m_nResizeStartWidth = 0;
		#endregion

		#region Events
		/// <summary>Raised when a row, a cell or the rows of the list change.</summary>
		public event ChangedEventHandler ItemChangedEvent;
		/// <summary>Raised when the user clicks a row.</summary>
		public event ClickedEventHandler SelectedIndexChanged;
		#endregion

		#region Construction
		public LMSListView()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			m_Columns = new GLColumnCollection(this);
			m_Items = new GLItemCollection(this);
			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
			this.BackColor = Color.White;
			m_VScroll = new VScrollBar();
			m_VScroll.Dock = DockStyle.Right;
			m_VScroll.Visible = false;
			m_VScroll.ValueChanged += new EventHandler(VScroll_ValueChanged);
			this.Controls.Add(m_VScroll);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_ToolTip != null)
				m_ToolTip.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The text stands out from the field, dark on a light one and light on a dark one, not in
		/// the colour of the panel around the list.
		/// </summary>
		protected override void OnBackColorChanged(EventArgs e)
		{
			this.ForeColor = (this.BackColor.GetBrightness() < 0.5f) ? Color.White : Color.Black;
			base.OnBackColorChanged(e);
		}
		#endregion

		#region Changes
		/// <summary>
		/// A row, cell or the rows changed: passed on as ItemChangedEvent, and shown.
		/// </summary>
		internal void OnItemChanged(ChangedEventArgs e)
		{
			bool bCollection = e.ChangedType == ChangedTypes.ItemCollectionChanged;
			if (!bCollection && e.Item != null && m_Items.FindItemIndex(e.Item) < 0)
				return;
			if (bCollection)
				UpdateScrollBar();
			if (ItemChangedEvent != null)
				ItemChangedEvent(this, e);
			this.Invalidate();
		}
		#endregion

		#region Sorting
		/// <summary>
		/// Sorts the rows by the column, in the direction SortType and the last sort of that
		/// column give: a repeated sort by the same column reverses the order. Cells of a
		/// NumericSort column compare by their number; cells that are no number come last.
		/// Rows of equal cells keep their order.
		/// </summary>
		private void SortColumn(int nColumn)
		{
			if (m_SortType == SortTypes.None || nColumn < 0 || nColumn >= m_Columns.Count)
				return;
			if (nColumn == m_nSortColumn && m_SortDirection != SortDirections.Undefined)
				m_SortDirection = m_SortDirection == SortDirections.LMSSORT_ASCENDING ? SortDirections.LMSSORT_DESCENDING : SortDirections.LMSSORT_ASCENDING;
			else
				m_SortDirection = m_SortType == SortTypes.Descending ? SortDirections.LMSSORT_DESCENDING : SortDirections.LMSSORT_ASCENDING;
			m_nSortColumn = nColumn;

			bool bNumeric = m_Columns[nColumn].NumericSort;
			GLItem[] rows = new GLItem[m_Items.Count];
			for (int i = 0; i < rows.Length; i++)
				rows[i] = m_Items[i];
			Comparison<GLItem> compare = delegate(GLItem a, GLItem b)
			{
				string strA = CellText(a, nColumn);
				string strB = CellText(b, nColumn);
				if (!bNumeric)
					return string.Compare(strA, strB, StringComparison.CurrentCultureIgnoreCase);
				double dA, dB;
				bool bA = double.TryParse(strA, NumberStyles.Float, CultureInfo.CurrentCulture, out dA);
				bool bB = double.TryParse(strB, NumberStyles.Float, CultureInfo.CurrentCulture, out dB);
				if (bA && bB)
					return dA.CompareTo(dB);
				return bA == bB ? 0 : (bA ? -1 : 1);
			};
			GLItem[] sorted = m_SortDirection == SortDirections.LMSSORT_ASCENDING
				? rows.OrderBy(r => r, Comparer<GLItem>.Create(compare)).ToArray()
				: rows.OrderByDescending(r => r, Comparer<GLItem>.Create(compare)).ToArray();
			m_Items.Reorder(sorted);
			OnItemChanged(new ChangedEventArgs(ChangedTypes.ItemCollectionChanged, m_Columns[nColumn], null, null));
		}

		private static string CellText(GLItem item, int nColumn)
		{
			return nColumn < item.SubItems.Count ? item.SubItems[nColumn].Text : string.Empty;
		}
		#endregion

		#region Geometry
		private int HeaderBottom
		{
			get { return m_bHeaderVisible ? m_nHeaderHeight : 0; }
		}

		private int RowHeight
		{
			get { return m_bAutoHeight ? Math.Max(m_nItemHeight, this.Font.Height + 4) : m_nItemHeight; }
		}

		private int VisibleRows
		{
			get { return Math.Max(1, (this.ClientSize.Height - HeaderBottom) / RowHeight); }
		}

		private int FirstRow
		{
			get { return m_VScroll.Visible ? m_VScroll.Value : 0; }
		}

		/// <summary>The row at the point; -1 above, below or outside the rows.</summary>
		private int RowAt(int y)
		{
			if (y < HeaderBottom)
				return -1;
			int nRow = FirstRow + (y - HeaderBottom) / RowHeight;
			return nRow < m_Items.Count ? nRow : -1;
		}

		/// <summary>The column at the x position; -1 right of the last column.</summary>
		private int ColumnAt(int x)
		{
			int nLeft = 0;
			for (int c = 0; c < m_Columns.Count; c++)
			{
				nLeft += m_Columns[c].Width;
				if (x < nLeft)
					return c;
			}
			return -1;
		}

		/// <summary>The column whose right edge lies at the x position, for resizing; -1 for none.</summary>
		private int ColumnEdgeAt(int x)
		{
			int nLeft = 0;
			for (int c = 0; c < m_Columns.Count; c++)
			{
				nLeft += m_Columns[c].Width;
				if (Math.Abs(x - nLeft) <= 2)
					return c;
			}
			return -1;
		}

		private Rectangle CellBounds(int nRow, int nColumn)
		{
			int nLeft = 0;
			for (int c = 0; c < nColumn; c++)
				nLeft += m_Columns[c].Width;
			int nTop = HeaderBottom + (nRow - FirstRow) * RowHeight;
			return new Rectangle(nLeft, nTop, m_Columns[nColumn].Width, RowHeight);
		}

		private void UpdateScrollBar()
		{
			int nVisible = VisibleRows;
			bool bScroll = m_Items.Count > nVisible;
			m_VScroll.Visible = bScroll;
			if (bScroll)
			{
				m_VScroll.Minimum = 0;
				m_VScroll.LargeChange = nVisible;
				m_VScroll.Maximum = m_Items.Count - 1;
				if (m_VScroll.Value > m_Items.Count - nVisible)
					m_VScroll.Value = Math.Max(0, m_Items.Count - nVisible);
			}
		}

		private void VScroll_ValueChanged(object sender, EventArgs e)
		{
			EndEdit(true);
			this.Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			UpdateScrollBar();
		}
		#endregion

		#region Mouse
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			this.Focus();
			EndEdit(true);
			if (e.Button != MouseButtons.Left)
				return;
			if (e.Y < HeaderBottom && m_bAllowColumnResize)
			{
				m_nResizeColumn = ColumnEdgeAt(e.X);
				if (m_nResizeColumn >= 0)
				{
					m_nResizeStartX = e.X;
					m_nResizeStartWidth = m_Columns[m_nResizeColumn].Width;
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
			{
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
				return;
			}
			if (e.Button != MouseButtons.Left)
				return;
			if (m_nResizeColumn >= 0)
			{
				m_nResizeColumn = -1;
				return;
			}
			int nColumn = ColumnAt(e.X);
			if (e.Y < HeaderBottom)
			{
				SortColumn(nColumn);
				return;
			}
			int nRow = RowAt(e.Y);
			if (nRow < 0 || !m_bSelectable)
				return;
			ClickRow(nRow, nColumn, (Control.ModifierKeys & Keys.Control) != 0);
		}

		/// <summary>
		/// A click on a row: selects it (only it, unless multi selection adds it with Ctrl),
		/// selects the clicked cell, and opens the column's editor on a row that was selected
		/// already.
		/// </summary>
		private void ClickRow(int nRow, int nColumn, bool bControl)
		{
			GLItem item = m_Items[nRow];
			bool bWasSelected = item.Selected;
			if (m_bAllowMultiselect && bControl)
			{
				item.Selected = !item.Selected;
			}
			else
			{
				foreach (GLItem other in m_Items)
				{
					if (other != item)
						other.Selected = false;
				}
				item.Selected = true;
			}
			m_nFocusedItem = nRow;
			if (nColumn >= 0 && nColumn < item.SubItems.Count)
				item.SubItems[nColumn].OnChanged(ChangedTypes.SelectionChanged);
			if (SelectedIndexChanged != null)
				SelectedIndexChanged(this, new ClickEventArgs(nRow, nColumn));
			if (bWasSelected && nColumn >= 0 && nColumn < item.SubItems.Count)
				BeginEdit(nRow, nColumn);
			this.Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (m_nResizeColumn >= 0 && e.Button == MouseButtons.Left)
			{
				m_Columns[m_nResizeColumn].Width = Math.Max(5, m_nResizeStartWidth + e.X - m_nResizeStartX);
				return;
			}
			this.Cursor = (e.Y < HeaderBottom && m_bAllowColumnResize && ColumnEdgeAt(e.X) >= 0) ? Cursors.VSplit : Cursors.Default;
			int nHotItem = m_bHotItemTracking ? RowAt(e.Y) : -1;
			int nHotColumn = m_bHotColumnTracking && e.Y < HeaderBottom ? ColumnAt(e.X) : -1;
			if (nHotItem != m_nHotItem || nHotColumn != m_nHotColumn)
			{
				m_nHotItem = nHotItem;
				m_nHotColumn = nHotColumn;
				this.Invalidate();
			}
			if (m_bToolTipsEnabled)
				UpdateToolTip(e.Location);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (m_nHotItem >= 0 || m_nHotColumn >= 0)
			{
				m_nHotItem = -1;
				m_nHotColumn = -1;
				this.Invalidate();
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (!m_VScroll.Visible)
				return;
			int nValue = m_VScroll.Value - Math.Sign(e.Delta) * 3;
			m_VScroll.Value = Math.Max(0, Math.Min(nValue, m_Items.Count - VisibleRows));
		}

		/// <summary>Shows the full text of the cell under the mouse as tip.</summary>
		private void UpdateToolTip(Point pt)
		{
			if (m_ToolTip == null)
				m_ToolTip = new ToolTip();
			int nRow = RowAt(pt.Y);
			int nColumn = ColumnAt(pt.X);
			string strTip = nRow >= 0 && nColumn >= 0 ? CellText(m_Items[nRow], nColumn) : string.Empty;
			if (m_ToolTip.GetToolTip(this) != strTip)
				m_ToolTip.SetToolTip(this, strTip);
		}
		#endregion

		#region Editing
		/// <summary>
		/// Opens a text box over the cell when its column edits in place.
		/// </summary>
		private void BeginEdit(int nRow, int nColumn)
		{
			GLActivatedEmbeddedTypes type = m_Columns.Count > nColumn ? m_Columns[nColumn].ActivatedEmbeddedType : GLActivatedEmbeddedTypes.None;
			if (type != GLActivatedEmbeddedTypes.TextBox && type != GLActivatedEmbeddedTypes.eRALVONOTextBox)
				return;
			if (m_Editor == null)
			{
				m_Editor = new TextBox();
				m_Editor.BorderStyle = BorderStyle.FixedSingle;
				m_Editor.KeyDown += new KeyEventHandler(Editor_KeyDown);
				m_Editor.LostFocus += new EventHandler(Editor_LostFocus);
				this.Controls.Add(m_Editor);
			}
			m_EditedSubItem = m_Items[nRow].SubItems[nColumn];
			m_Editor.Font = this.Font;
			m_Editor.Bounds = CellBounds(nRow, nColumn);
			m_Editor.Text = m_EditedSubItem.Text;
			m_Editor.Visible = true;
			m_Editor.Focus();
			m_Editor.SelectAll();
		}

		/// <summary>
		/// Closes the editor; with bCommit a changed text goes into the cell as TextInput.
		/// </summary>
		private void EndEdit(bool bCommit)
		{
			if (m_EditedSubItem == null)
				return;
			GLSubItem subItem = m_EditedSubItem;
			m_EditedSubItem = null;
			m_Editor.Visible = false;
			if (bCommit && m_Editor.Text != subItem.Text)
				subItem.SetTextInput(m_Editor.Text);
		}

		private void Editor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				EndEdit(true);
			else if (e.KeyCode == Keys.Escape)
				EndEdit(false);
		}

		private void Editor_LostFocus(object sender, EventArgs e)
		{
			EndEdit(true);
		}
		#endregion

		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			LMSColor colors = new LMSColor(this.Enabled);
			Rectangle rClient = this.ClientRectangle;
			int nRight = m_VScroll.Visible ? rClient.Width - m_VScroll.Width : rClient.Width;
			if (this.BackgroundImage != null && m_bBackgroundStretchToFit)
				g.DrawImage(this.BackgroundImage, rClient);
			else
			{
				using (Brush back = new SolidBrush(this.BackColor))
				{
					g.FillRectangle(back, rClient);
				}
			}

			int nRowHeight = RowHeight;
			int nLast = Math.Min(m_Items.Count, FirstRow + VisibleRows + 1);
			for (int nRow = FirstRow; nRow < nLast; nRow++)
				PaintRow(g, colors, nRow, nRight);

			PaintGrid(g, nRight, nLast);
			if (m_bHeaderVisible)
				PaintHeader(g, colors, nRight);
			if (m_bShowBorder)
			{
				using (Pen border = new Pen(colors.GetColor(LMSColor.DustyGray)))
				{
					g.DrawRectangle(border, 0, 0, rClient.Width - 1, rClient.Height - 1);
				}
			}
		}

		private StringFormat CellFormat(ContentAlignment alignment, bool bWrap)
		{
			StringFormat sf = new StringFormat();
			sf.Alignment = StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(alignment);
			sf.LineAlignment = StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(alignment);
			sf.Trimming = StringTrimming.EllipsisCharacter;
			if (!bWrap)
				sf.FormatFlags |= StringFormatFlags.NoWrap;
			return sf;
		}

		private void PaintRow(Graphics g, LMSColor colors, int nRow, int nRight)
		{
			GLItem item = m_Items[nRow];
			int nTop = HeaderBottom + (nRow - FirstRow) * RowHeight;
			Rectangle rRow = new Rectangle(0, nTop, nRight, RowHeight);
			Color rowBack = item.BackColor != Color.Empty ? item.BackColor
				: (m_bAlternatingColors && nRow % 2 == 1 ? m_AlternateBackground : this.BackColor);
			if (nRow == m_nHotItem)
				rowBack = m_HotTrackingColor;
			using (Brush b = new SolidBrush(colors.GetColor(rowBack)))
			{
				g.FillRectangle(b, rRow);
			}
			int nLeft = 0;
			for (int c = 0; c < m_Columns.Count && nLeft < nRight; c++)
			{
				GLColumn column = m_Columns[c];
				Rectangle rCell = new Rectangle(nLeft, nTop, Math.Min(column.Width, nRight - nLeft), RowHeight);
				nLeft += column.Width;
				if (c >= item.SubItems.Count)
					continue;
				GLSubItem subItem = item.SubItems[c];
				bool bSelected = item.Selected && (m_bFullRowSelect || c == 0);
				Color back = bSelected ? m_SelectionColor : subItem.BackColor;
				if (back != Color.Empty)
				{
					using (Brush b = new SolidBrush(colors.GetColor(back)))
					{
						g.FillRectangle(b, rCell);
					}
				}
				Rectangle rText = rCell;
				if (column.CheckBoxes)
				{
					Rectangle rCheck = new Rectangle(rCell.X + 2, rCell.Y + (rCell.Height - 11) / 2, 11, 11);
					ControlPaint.DrawCheckBox(g, rCheck, subItem.Checked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
					rText = new Rectangle(rCheck.Right + 2, rCell.Y, Math.Max(0, rCell.Right - rCheck.Right - 2), rCell.Height);
				}
				rText.Inflate(-2, 0);
				using (Brush text = new SolidBrush(colors.GetColor(bSelected ? m_SelectedTextColor : this.ForeColor)))
				using (StringFormat sf = CellFormat(column.TextAlignment, m_bItemWordWrap))
				{
					g.DrawString(subItem.Text, this.Font, text, rText, sf);
				}
			}
			if (m_bShowFocusRect && nRow == m_nFocusedItem && this.Focused)
				ControlPaint.DrawFocusRectangle(g, rRow);
		}

		private void PaintGrid(Graphics g, int nRight, int nLastRow)
		{
			if (m_GridLines == GLGridLines.gridNone || m_GridLineStyle == GLGridLineStyles.gridNone)
				return;
			using (Pen pen = new Pen(m_GridColor))
			{
				if (m_GridLineStyle == GLGridLineStyles.gridDashed)
					pen.DashStyle = DashStyle.Dash;
				int nBottom = m_GridTypes == GLGridTypes.gridOnExists
					? HeaderBottom + (nLastRow - FirstRow) * RowHeight
					: this.ClientSize.Height;
				if (m_GridLines != GLGridLines.gridVertical)
				{
					for (int y = HeaderBottom + RowHeight; y <= nBottom; y += RowHeight)
						g.DrawLine(pen, 0, y - 1, nRight, y - 1);
				}
				if (m_GridLines != GLGridLines.gridHorizontal)
				{
					int x = 0;
					foreach (GLColumn column in m_Columns)
					{
						x += column.Width;
						if (x < nRight)
							g.DrawLine(pen, x - 1, HeaderBottom, x - 1, nBottom);
					}
				}
			}
		}

		private void PaintHeader(Graphics g, LMSColor colors, int nRight)
		{
			Rectangle rHeader = new Rectangle(0, 0, nRight, m_nHeaderHeight);
			using (Brush b = new SolidBrush(colors.GetColor(m_SuperFlatHeaderColor)))
			{
				g.FillRectangle(b, rHeader);
			}
			int nLeft = 0;
			using (Pen line = new Pen(colors.GetColor(LMSColor.DustyGray)))
			{
				for (int c = 0; c < m_Columns.Count && nLeft < nRight; c++)
				{
					GLColumn column = m_Columns[c];
					Rectangle rCell = new Rectangle(nLeft, 0, Math.Min(column.Width, nRight - nLeft), m_nHeaderHeight);
					nLeft += column.Width;
					if (c == m_nHotColumn)
					{
						using (Brush hot = new SolidBrush(m_HotTrackingColor))
						{
							g.FillRectangle(hot, rCell);
						}
					}
					Rectangle rText = rCell;
					if (m_ImageList != null && column.ImageIndex >= 0 && column.ImageIndex < m_ImageList.Images.Count)
					{
						m_ImageList.Draw(g, rCell.X + 2, rCell.Y + (rCell.Height - m_ImageList.ImageSize.Height) / 2, column.ImageIndex);
						rText = new Rectangle(rCell.X + m_ImageList.ImageSize.Width + 4, rCell.Y, Math.Max(0, rCell.Width - m_ImageList.ImageSize.Width - 4), rCell.Height);
					}
					rText.Inflate(-2, 0);
					using (Brush text = new SolidBrush(colors.GetColor(this.ForeColor)))
					using (StringFormat sf = CellFormat(column.TextAlignment, m_bHeaderWordWrap))
					{
						g.DrawString(column.Text, this.Font, text, rText, sf);
					}
					// The sort direction of the sorted column as a small triangle at its right.
					if (c == m_nSortColumn && m_SortDirection != SortDirections.Undefined && rCell.Width > 12)
					{
						int cx = rCell.Right - 8;
						int cy = rCell.Top + rCell.Height / 2;
						Point[] arrow = m_SortDirection == SortDirections.LMSSORT_ASCENDING
							? new Point[] { new Point(cx - 3, cy + 2), new Point(cx + 3, cy + 2), new Point(cx, cy - 2) }
							: new Point[] { new Point(cx - 3, cy - 2), new Point(cx + 3, cy - 2), new Point(cx, cy + 2) };
						using (Brush b = new SolidBrush(colors.GetColor(this.ForeColor)))
						{
							g.FillPolygon(b, arrow);
						}
					}
					g.DrawLine(line, rCell.Right - 1, 2, rCell.Right - 1, m_nHeaderHeight - 3);
				}
				g.DrawLine(line, 0, m_nHeaderHeight - 1, nRight, m_nHeaderHeight - 1);
			}
		}
		#endregion

		#region Properties
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GLColumnCollection Columns
		{
			get { return m_Columns; }
		}

		[Browsable(false)]
		public GLItemCollection Items
		{
			get { return m_Items; }
		}

		/// <summary>The number of rows.</summary>
		[Browsable(false)]
		public int Count
		{
			get { return m_Items.Count; }
		}

		[Category("Behavior"), DefaultValue(SortTypes.None)]
		public SortTypes SortType
		{
			get { return m_SortType; }
			set { m_SortType = value; }
		}

		[Category("Appearance"), DefaultValue(18)]
		public int ItemHeight
		{
			get { return m_nItemHeight; }
			set { m_nItemHeight = Math.Max(1, value); UpdateScrollBar(); Invalidate(); }
		}

		[Category("Appearance"), DefaultValue(22)]
		public int HeaderHeight
		{
			get { return m_nHeaderHeight; }
			set { m_nHeaderHeight = Math.Max(0, value); UpdateScrollBar(); Invalidate(); }
		}

		[Category("Appearance"), DefaultValue(true)]
		public bool HeaderVisible
		{
			get { return m_bHeaderVisible; }
			set { m_bHeaderVisible = value; UpdateScrollBar(); Invalidate(); }
		}

		[Category("Appearance"), DefaultValue(false)]
		public bool HeaderWordWrap
		{
			get { return m_bHeaderWordWrap; }
			set { m_bHeaderWordWrap = value; Invalidate(); }
		}

		[Category("Appearance"), DefaultValue(false)]
		public bool ItemWordWrap
		{
			get { return m_bItemWordWrap; }
			set { m_bItemWordWrap = value; Invalidate(); }
		}

		/// <summary>Whether the rows grow to the font's height when it is taller than ItemHeight.</summary>
		[Category("Appearance"), DefaultValue(true)]
		public bool AutoHeight
		{
			get { return m_bAutoHeight; }
			set { m_bAutoHeight = value; UpdateScrollBar(); Invalidate(); }
		}

		/// <summary>Whether a selected row is highlighted over all its cells, or only its first.</summary>
		[Category("Behavior"), DefaultValue(true)]
		public bool FullRowSelect
		{
			get { return m_bFullRowSelect; }
			set { m_bFullRowSelect = value; Invalidate(); }
		}

		/// <summary>Whether Ctrl with a click adds rows to the selection.</summary>
		[Category("Behavior"), DefaultValue(false)]
		public bool AllowMultiselect
		{
			get { return m_bAllowMultiselect; }
			set { m_bAllowMultiselect = value; }
		}

		/// <summary>Whether the columns can be made wider or narrower by dragging their header edge.</summary>
		[Category("Behavior"), DefaultValue(true)]
		public bool AllowColumnResize
		{
			get { return m_bAllowColumnResize; }
			set { m_bAllowColumnResize = value; }
		}

		/// <summary>Whether a click selects rows.</summary>
		[Category("Behavior"), DefaultValue(true)]
		public bool Selectable
		{
			get { return m_bSelectable; }
			set { m_bSelectable = value; }
		}

		[Category("Appearance"), DefaultValue(false)]
		public bool AlternatingColors
		{
			get { return m_bAlternatingColors; }
			set { m_bAlternatingColors = value; Invalidate(); }
		}

		/// <summary>The back colour of every second row when AlternatingColors is set.</summary>
		[Category("Appearance")]
		public Color AlternateBackground
		{
			get { return m_AlternateBackground; }
			set { m_AlternateBackground = value; Invalidate(); }
		}

		[Category("Appearance")]
		public Color SelectionColor
		{
			get { return m_SelectionColor; }
			set { m_SelectionColor = value; Invalidate(); }
		}

		[Category("Appearance")]
		public Color SelectedTextColor
		{
			get { return m_SelectedTextColor; }
			set { m_SelectedTextColor = value; Invalidate(); }
		}

		[Category("Appearance")]
		public Color GridColor
		{
			get { return m_GridColor; }
			set { m_GridColor = value; Invalidate(); }
		}

		[Category("Appearance")]
		public GLGridLines GridLines
		{
			get { return m_GridLines; }
			set { m_GridLines = value; Invalidate(); }
		}

		[Category("Appearance")]
		public GLGridLineStyles GridLineStyle
		{
			get { return m_GridLineStyle; }
			set { m_GridLineStyle = value; Invalidate(); }
		}

		[Category("Appearance")]
		public GLGridTypes GridTypes
		{
			get { return m_GridTypes; }
			set { m_GridTypes = value; Invalidate(); }
		}

		/// <summary>The back colour of the header.</summary>
		[Category("Appearance")]
		public Color SuperFlatHeaderColor
		{
			get { return m_SuperFlatHeaderColor; }
			set { m_SuperFlatHeaderColor = value; Invalidate(); }
		}

		[Category("Appearance"), DefaultValue(true)]
		public bool ShowBorder
		{
			get { return m_bShowBorder; }
			set { m_bShowBorder = value; Invalidate(); }
		}

		/// <summary>Whether the row clicked last is framed while the list has the focus.</summary>
		[Category("Appearance"), DefaultValue(false)]
		public bool ShowFocusRect
		{
			get { return m_bShowFocusRect; }
			set { m_bShowFocusRect = value; Invalidate(); }
		}

		/// <summary>Whether the header of the column under the mouse is highlighted.</summary>
		[Category("Behavior"), DefaultValue(false)]
		public bool HotColumnTracking
		{
			get { return m_bHotColumnTracking; }
			set { m_bHotColumnTracking = value; }
		}

		/// <summary>Whether the row under the mouse is highlighted.</summary>
		[Category("Behavior"), DefaultValue(false)]
		public bool HotItemTracking
		{
			get { return m_bHotItemTracking; }
			set { m_bHotItemTracking = value; }
		}

		[Category("Appearance")]
		public Color HotTrackingColor
		{
			get { return m_HotTrackingColor; }
			set { m_HotTrackingColor = value; }
		}

		/// <summary>Whether the list raises MouseHover after HoverTime.</summary>
		[Category("Behavior"), DefaultValue(false)]
		public bool HoverEvents
		{
			get { return m_bHoverEvents; }
			set { m_bHoverEvents = value; }
		}

		/// <summary>The time, in seconds, the mouse rests before MouseHover.</summary>
		[Category("Behavior"), DefaultValue(1)]
		public int HoverTime
		{
			get { return m_nHoverTime; }
			set { m_nHoverTime = Math.Max(0, value); }
		}

		protected override void OnMouseHover(EventArgs e)
		{
			if (m_bHoverEvents)
				base.OnMouseHover(e);
		}

		/// <summary>Whether a background image is stretched over the whole list.</summary>
		[Category("Appearance"), DefaultValue(true)]
		public bool BackgroundStretchToFit
		{
			get { return m_bBackgroundStretchToFit; }
			set { m_bBackgroundStretchToFit = value; Invalidate(); }
		}

		/// <summary>Whether the text of the cell under the mouse shows as tip.</summary>
		[Category("Behavior"), DefaultValue(false)]
		public bool ToolTipsEnabled
		{
			get { return m_bToolTipsEnabled; }
			set { m_bToolTipsEnabled = value; }
		}

		/// <summary>The pictures the columns' ImageIndex refers to.</summary>
		[Category("Appearance"), DefaultValue(null)]
		public ImageList ImageList
		{
			get { return m_ImageList; }
			set { m_ImageList = value; Invalidate(); }
		}

		[Browsable(false), DefaultValue(null)]
		public RALVONOContextMenu LMSContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}

		/// <summary>The same menu as LMSContextMenu, under the library's second prefix.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}
		#endregion
	}
}
