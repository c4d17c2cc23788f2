/*
 * A panel that lays out CellElement controls in a single row (xHeader) or column (yHeader), with a
 * 1-pixel gap between cells. It relays their events to its own listeners through HeaderEventArgs.
 * The order of m_HeaderElementList sets each cell's HeaderIndex and position, and ItemSelected
 * tracks one selected cell. When a cell is dragged or resized, it first raises a save-location
 * event that records every cell's LocationSaved. The changing and changed events then shift the
 * following cells relative to those saved locations.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Quantification.GraphicsObjects
{
	internal class HeaderControl : Panel
	{
		#region Member Variables

		protected int m_nCellHeight;
		protected int m_nCellWidth;
		/// <summary>
		/// The order of this list is the display order, and Add and RemoveAt renumber every cell's
		/// HeaderIndex from it.
		/// </summary>
		protected ArrayList m_HeaderElementList;
		private CellElement ItemSelected;
		private EnumHeaderType eHeaderType;

		#endregion

		#region Events

		public event EventHandler HeaderTextChangedEventHandler;
		public event EventHandler HeaderItemUnSelectedEventHandler;
		public event EventHandler HeaderItemSelectedEventHandler;
		public event EventHandler HeaderChangingItemPositionEventHandler;
		public event EventHandler HeaderChangedItemPositionEventHandler;
		public event EventHandler HeaderItemDoubleClickedEventHandler;

		#endregion

		public HeaderControl(EnumHeaderType type)
		{
			eHeaderType = type;
			m_HeaderElementList = new ArrayList();
		}

		#region Public Methods

		/// <summary>
		/// Subscribes to seven cell events, appends the cell and lays out every cell again. For
		/// example, in an x header with widths 50 and 60 the cells land at X 0 and 51, and the
		/// panel becomes 112 wide and as tall as the last cell.
		/// </summary>
		internal void Add(CellElement NewElement)
		{
			NewElement.ItemSelectedEventHandler += new EventHandler(OnItemSelectedEventHandler);
			NewElement.ItemUnSelectedEventHandler += new EventHandler(OnItemUnSelectedEventHandler);
			NewElement.PositionOrSizeChangedEventHandler += new EventHandler(OnChangedPositionEventHandler);
			NewElement.PositionOrSizeChangingEventHandler += new EventHandler(OnChangingPositionEventHandler);
			NewElement.TextChanged += new EventHandler(OnTextChangedEventHandler);
			NewElement.ItemSaveLocationEventHandler += new EventHandler(OnItemSaveLocationEventHandler);
			NewElement.DoubleClick += new EventHandler(OnItemDoubleClickedEventHandler);
			NewElement.HeaderIndex = m_HeaderElementList.Count;
			NewElement.HeaderType = HeaderType;
			m_HeaderElementList.Add(NewElement);
			Controls.Add(NewElement);

			// place all cells one after another and adapt the size of the header
			int position = 0;
			for (int i = 0; i < m_HeaderElementList.Count; i++)
			{
				CellElement element = (CellElement)m_HeaderElementList[i];
				element.HeaderIndex = i;
				if (HeaderType == EnumHeaderType.xHeader)
				{
					element.Location = new Point(position, 0);
					position += element.Width + 1;
					Size = new Size(position, element.Height);
				}
				else
				{
					element.Location = new Point(0, position);
					position += element.Height + 1;
					Size = new Size(element.Width, position);
				}
			}
		}

		/// <summary>
		/// Unsubscribes with new delegate instances, which works because delegates compare equal
		/// when their target and method match. Returns null, and changes nothing, when the index is
		/// out of range.
		/// </summary>
		internal CellElement RemoveAt(int index)
		{
			CellElement removed = null;
			if (index < ElementList.Count && index >= 0)
			{
				CellElement element = (CellElement)m_HeaderElementList[index];
				element.ItemSelectedEventHandler -= new EventHandler(OnItemSelectedEventHandler);
				element.ItemUnSelectedEventHandler -= new EventHandler(OnItemUnSelectedEventHandler);
				element.PositionOrSizeChangedEventHandler -= new EventHandler(OnChangedPositionEventHandler);
				element.PositionOrSizeChangingEventHandler -= new EventHandler(OnChangingPositionEventHandler);
				element.TextChanged -= new EventHandler(OnTextChangedEventHandler);
				element.ItemSaveLocationEventHandler -= new EventHandler(OnItemSaveLocationEventHandler);
				element.DoubleClick -= new EventHandler(OnItemDoubleClickedEventHandler);
				removed = element;
				m_HeaderElementList.Remove(element);
				Controls.Remove(element);

				// place the remaining cells one after another
				int position = 0;
				for (int i = 0; i < m_HeaderElementList.Count; i++)
				{
					element = (CellElement)m_HeaderElementList[i];
					element.HeaderIndex = i;
					// The remaining cells are packed again from 0 so that no gap is left, but the
					// panel Size is not changed here.
					if (HeaderType == EnumHeaderType.xHeader)
					{
						element.Location = new Point(position, 0);
						position += element.Width + 1;
					}
					else
					{
						element.Location = new Point(0, position);
						position += element.Height + 1;
					}
				}
			}
			return removed;
		}

		/// <summary>
		/// Returns false for an out-of-range index. Invalidate makes the cell repaint with the new
		/// text.
		/// </summary>
		public bool SetTextAt(int index, string text)
		{
			bool success = true;
			CellElement cell = GetCellControl(index);
			if (cell != null)
			{
				cell.Text = text;
				cell.Invalidate();
			}
			else
			{
				success = false;
			}
			return success;
		}

		/// <summary>
		/// On failure, text is left as the caller passed it.
		/// </summary>
		public bool GetTextAt(int index, ref string text)
		{
			bool success = true;
			CellElement cell = GetCellControl(index);
			if (cell != null)
			{
				text = cell.Text;
			}
			else
			{
				success = false;
			}
			return success;
		}

		#endregion

		#region Support Methods

		/// <summary>
		/// Moves the cells starting at iStart by offset relative to their saved locations.
		/// </summary>
		private void ResizeHeaderElements(int iStart, int offset)
		{
			CellElement element;
			if (eHeaderType == EnumHeaderType.xHeader)
			{
				if (offset >= 0)
				{
					for (int i = iStart; i < m_HeaderElementList.Count; i++)
					{
						element = (CellElement)m_HeaderElementList[i];
						element.Location = new Point(element.LocationSaved.X + offset, element.Location.Y);
					}
				}
				if (offset < 0)
				{
					for (int i = m_HeaderElementList.Count - 1; i >= iStart; i--)
					{
						element = (CellElement)m_HeaderElementList[i];
						element.Location = new Point(element.LocationSaved.X + offset, element.Location.Y);
					}
				}
			}
			if (eHeaderType == EnumHeaderType.yHeader)
			{
				if (offset >= 0)
				{
					for (int i = iStart; i < m_HeaderElementList.Count; i++)
					{
						element = (CellElement)m_HeaderElementList[i];
						element.Location = new Point(element.Location.X, element.LocationSaved.Y + offset);
					}
				}
				if (offset < 0)
				{
					for (int i = m_HeaderElementList.Count - 1; i >= iStart; i--)
					{
						element = (CellElement)m_HeaderElementList[i];
						element.Location = new Point(element.Location.X, element.LocationSaved.Y + offset);
					}
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The hint is set after the base painting, so it only affects drawing done later with
			// this Graphics object.
			e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
		}

		private CellElement GetCellControl(int index)
		{
			CellElement cell = null;
			if (ElementList != null && index >= 0 && index < ElementList.Count)
			{
				cell = (CellElement)ElementList[index];
			}
			return cell;
		}

		private HeaderEventArgs CreateEventArgs(CellElement cell)
		{
			HeaderEventArgs args = new HeaderEventArgs();
			args.ItemIndex = cell.HeaderIndex;
			args.text = cell.Text;
			args.bSelected = cell.Selected;
			args.eHeaderType = eHeaderType;
			return args;
		}

		/// <summary>
		/// Clears the previous selection before raising the event. ItemSelected is updated only
		/// after the event, so handlers still see the earlier cell in SelectedItem.
		/// </summary>
		private void OnItemSelectedEventHandler(object sender, EventArgs e)
		{
			CellElement cell = (CellElement)sender;
			if (ItemSelected != null && ItemSelected != cell)
			{
				ItemSelected.Selected = false;
			}
			if (HeaderItemSelectedEventHandler != null)
			{
				HeaderItemSelectedEventHandler(this, CreateEventArgs(cell));
			}
			ItemSelected = cell;
		}

		private void OnItemUnSelectedEventHandler(object sender, EventArgs e)
		{
			CellElement cell = (CellElement)sender;
			if (HeaderItemUnSelectedEventHandler != null)
			{
				HeaderItemUnSelectedEventHandler(this, CreateEventArgs(cell));
			}
		}

		private void OnTextChangedEventHandler(object sender, EventArgs e)
		{
			if (HeaderTextChangedEventHandler != null)
			{
				CellElement cell = (CellElement)sender;
				HeaderTextChangedEventHandler(this, CreateEventArgs(cell));
			}
		}

		/// <summary>
		/// Shifts the cells after the sender and refreshes the parent during a drag, whether or not
		/// anyone subscribes, and then reports the offset and new width.
		/// </summary>
		private void OnChangingPositionEventHandler(object sender, EventArgs e)
		{
			CellElement cell = (CellElement)sender;
			HeaderEventArgs args = CreateEventArgs(cell);
			args.offset = cell.Offset;
			args.ResizedWidth = cell.Width;
			ResizeHeaderElements(cell.HeaderIndex + 1, cell.Offset);
			cell.Parent.Refresh();
			if (HeaderChangingItemPositionEventHandler != null)
			{
				HeaderChangingItemPositionEventHandler(this, args);
			}
		}

		/// <summary>
		/// The following cells are shifted only when a listener is attached.
		/// </summary>
		private void OnChangedPositionEventHandler(object sender, EventArgs e)
		{
			if (HeaderChangedItemPositionEventHandler != null)
			{
				CellElement cell = (CellElement)sender;
				HeaderEventArgs args = CreateEventArgs(cell);
				args.offset = cell.Offset;
				args.ResizedWidth = cell.Width;
				ResizeHeaderElements(cell.HeaderIndex + 1, cell.Offset);
				HeaderChangedItemPositionEventHandler(this, args);
			}
		}

		private void OnItemSaveLocationEventHandler(object sender, EventArgs e)
		{
			// Only a save request (bSaveState true) takes the snapshot of every cell's location
			// that ResizeHeaderElements works from.
			CellElement.ItemSaveStateArgs args = (CellElement.ItemSaveStateArgs)e;
			if (args.bSaveState)
			{
				for (int i = 0; i < ElementList.Count; i++)
				{
					CellElement cell = (CellElement)ElementList[i];
					cell.LocationSaved = cell.Location;
				}
			}
		}

		private void OnItemDoubleClickedEventHandler(object sender, EventArgs e)
		{
			CellElement cell = (CellElement)sender;
			if (HeaderItemDoubleClickedEventHandler != null)
			{
				HeaderItemDoubleClickedEventHandler(this, CreateEventArgs(cell));
			}
		}

		#endregion

		#region Properties

		[Browsable(false)]
		public int AllCellsWidth
		{
			get
			{
				int width = 0;
				for (int i = 0; i < ElementList.Count; i++)
				{
					CellElement cell = (CellElement)ElementList[i];
					width += cell.Width;
				}
				// Adds one pixel per gap between cells. For example, widths 50 and 60 give 111,
				// and an empty list gives -1.
				width += ElementList.Count - 1;
				return width;
			}
		}

		[Browsable(false)]
		public int AllCellsHeight
		{
			get
			{
				int height = 0;
				for (int i = 0; i < ElementList.Count; i++)
				{
					CellElement cell = (CellElement)ElementList[i];
					height += cell.Height;
				}
				// Adds one pixel per gap between cells, as in AllCellsWidth. An empty list gives
				// -1.
				height += ElementList.Count - 1;
				return height;
			}
		}

		[Browsable(false)]
		public CellElement SelectedItem
		{
			get { return ItemSelected; }
		}

		[Browsable(false)]
		public EnumHeaderType HeaderType
		{
			get { return eHeaderType; }
			set { eHeaderType = value; }
		}

		[Description(" The width of the cells in header")]
		[Category("Appearance")]
		[Browsable(true)]
		public int WidthCell
		{
			get { return m_nCellWidth; }
			set { m_nCellWidth = value; }
		}

		[Category("Appearance")]
		[Description(" The height of the cells in header")]
		[Browsable(true)]
		public int HeightCell
		{
			get { return m_nCellHeight; }
			set { m_nCellHeight = value; }
		}

		[Description("A list of header elements")]
		[Category("Data")]
		[Browsable(true)]
		public ArrayList ElementList
		{
			get { return m_HeaderElementList; }
			// A list assigned here skips Add, so its cells get no event handlers and no layout.
			set { m_HeaderElementList = value; }
		}

		#endregion

		/// <summary>
		/// offset and ResizedWidth are filled only for the position-changing and position-changed
		/// events, and are 0 in the others.
		/// </summary>
		public class HeaderEventArgs : EventArgs
		{
			public int ItemIndex;
			public EnumHeaderType eHeaderType;
			public bool bSelected;
			public string text;
			public int offset;
			public int ResizedWidth;

			public HeaderEventArgs()
			{
			}
		}
	}
}
