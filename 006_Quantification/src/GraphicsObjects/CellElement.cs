using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using VelmeTro.SubControls;

namespace Quantification.GraphicsObjects
{

	/// <summary>
	/// This class represents a single cell of a table. It draws an optional
	/// image and its text, toggles its selection state when clicked and, when
	/// used as part of a header, may be resized with the mouse.
	/// </summary>
	internal class CellElement : System.Windows.Forms.Control, ICellElement
	{
		protected int m_HeaderIndex = -1;
		protected double m_Value;
		protected int m_iRow;
		protected int m_iColumn;
		protected bool m_bHighlight;
		protected bool m_bSelected;
		protected bool m_bIsHeader;
		protected bool m_bMouseResizable;
		private VelmeTro.SubControls.SortDirections
			m_LastSortDirection = VelmeTro.SubControls.SortDirections.LMSSORT_DESCENDING;

		public class ItemSaveStateArgs : EventArgs
		{
			public bool bSaveState;
		}

		protected System.Drawing.Color m_ColorText;
		protected System.Drawing.Color m_ColorSelText;
		protected System.Drawing.Color m_Color;
		protected System.Drawing.Color m_ColorSelected;
		protected System.Drawing.Color m_ColorHeader;
		protected System.Drawing.Color m_ColorSelectedHeader;
		protected System.Drawing.Rectangle rcSize;
		protected System.Drawing.Rectangle rcSelection;
		protected System.Drawing.Point m_OldMousePos;
		protected System.Drawing.Point m_SavedLocation;
		protected int m_OldCellWidth;
		protected int m_OldCellHeight;

		private System.Windows.Forms.HorizontalAlignment
			m_ImageAlignment = System.Windows.Forms.HorizontalAlignment.Left;
		private bool m_bWordWrap;
		private ContentAlignment m_TextAlignment
			= System.Drawing.ContentAlignment.MiddleCenter;
		private System.Drawing.Bitmap m_Image;
		private bool m_bUseTooltip;
		private System.Drawing.Rectangle m_rectText;
		private System.Drawing.StringFormat m_TextFormat;
		private bool m_bResize;
		private int m_offset;
		protected ToolTip m_ToolTip;
		private EnumHeaderType eHeaderType;
		private EventHandler m_ItemSelected; private EventHandler m_ItemUnSelected; private EventHandler m_PositionOrSizeChanging; private EventHandler m_PositionOrSizeChanged; private EventHandler m_ItemSaveLocation;
		private static Font s_SaticFont8Reg = VelmeTro.General.FontHelper.
				GetUnivers57Font(8.0f, FontStyle.Regular);

		//****************
		// Constructors
		//****************

		/// <summary>
		/// The constructor of the <strong>CellElement</strong> class.
		/// </summary>
		public CellElement()
		{
			// should be true when using DoubleBuffer and True
			this.SetStyle(
				System.Windows.Forms.ControlStyles.DoubleBuffer, true);

			// should be true when using DoubleBuffer and UserPaint
			this.SetStyle(
				System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);

			this.TextFormat = new System.Drawing.StringFormat();

			// Reading Handle creates the window handle now, in the constructor. The default size
			// is one inch by a quarter inch at the screen DPI: 96 by 24 at 96 DPI.
			System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(
				Handle);
			m_ToolTip = null;
			m_rectText = new Rectangle(0, 0, 0, 0);
			m_Value = 0;
			this.Width = (int)g.DpiX;
			this.Height = (int)(g.DpiY / 4);
			g.Dispose();
			// Text starts as the formatted Value. Setting Value later does not update Text.
			this.Text = m_Value.ToString();
			this.rcSize = new Rectangle(0, 0, 10, 10);
			this.rcSelection = new Rectangle(0, 0, 0, 0);
			this.m_bHighlight = true;
			this.UseTooltip = false;
			this.m_bIsHeader = false;
			this.HeaderType = EnumHeaderType.None;
			this.Font = CellElement.s_SaticFont8Reg;
			SetColorOptions();

			InstallStandardEvents();
		}

		/// <summary>
		/// The constructor of the <strong>CellElement</strong> class.
		/// </summary>
		/// <overloads>
		/// Overload List of the CellElement Constructor.
		/// </overloads>
		/// <param name="iRow">The row of the cell.</param>
		/// <param name="iCol">The column of the cell.</param>
		/// <param name="strValue">The text value of the cell like it is displayed in the cell.</param>
		public CellElement(int iRow, int iCol, string strValue)
		{
			// should be true when using DoubleBuffer and True
			this.SetStyle(
				System.Windows.Forms.ControlStyles.DoubleBuffer, true);

			// should be true when using DoubleBuffer and UserPaint
			this.SetStyle(
				System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(Handle);
			m_rectText = new Rectangle(0, 0, 0, 0);

			// DrawCellText uses TextFormat, so it is assigned here before the cell is painted.
			System.Drawing.StringFormat f = new System.Drawing.StringFormat();
			this.TextFormat = f;



			this.Width = (int)g.DpiX;
			this.Height = (int)(g.DpiY / 4);
			g.Dispose();
			this.Text = strValue;
			this.BackColor = VelmeTro.General.LMSColor.White;
			this.m_bHighlight = true;
			this.UseTooltip = false;
			this.m_bIsHeader = false;
			this.rcSize = new Rectangle(0, 0, 10, 10);
			this.rcSelection = new Rectangle(0, 0, 0, 0);
			this.HeaderType = EnumHeaderType.None;
			m_iRow = iRow;
			m_iColumn = iCol;
			this.Font = CellElement.s_SaticFont8Reg;
			SetColorOptions();

			InstallStandardEvents();
		}

		private void SetColorOptions()
		{
			// Colors depend on Enabled, so this runs again on every enabled change and replaces
			// any custom colors.
			VelmeTro.General.LMSColor col = new
				VelmeTro.General.LMSColor(Enabled);
			m_Color = col.GetWhite();
			// m_Color must be assigned before this line, because ColorBack reads it. BackColor
			// returns to ColorBack even if the cell is selected or a header.
			BackColor = ColorBack;
			m_ColorSelected = col.GetCoralRed();
			m_ColorText = col.GetBlack();
			m_ColorHeader = col.GetGrayWhite();
			m_ColorSelectedHeader = col.GetAgateGray();
			m_ColorSelText = col.GetWhite();
			Invalidate();
		}

		/// <summary>
		/// This method wires the control events with appropriate event handlers
		/// </summary>
		private void InstallStandardEvents()
		{
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(
				DataElement_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(
				CellElement_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(
				CellElement_MouseUp);
			this.MouseHover += new System.EventHandler(
				CellElement_MouseHover);
			this.ItemSaveLocationEventHandler += new EventHandler(CellElement_ItemSaveLocationEventHandler);
		}

		/// <summary>
		/// This method raises the event to notify the parent container control to
		/// save and restore location and size
		/// </summary>
		private void SaveLocation(bool bSave)
		{
			// The save and restore request only reaches listeners; with none attached, nothing is
			// recorded.
			if (m_ItemSaveLocation != null)
			{
				ItemSaveStateArgs e = new ItemSaveStateArgs();
				e.bSaveState = bSave;
				m_ItemSaveLocation(this, e);
			}
		}

		/// <summary>
		/// This method checks if the current text will fit into its bounds
		/// </summary>
		/// <returns></returns>
		private bool IsTextVisible()
		{
			bool bVisisble = true;
			SizeF sizeText;
			// m_rectText is the text area from the last paint, after any image space was removed.
			// This check is only meaningful after the cell has been painted at least once.
			SizeF size = new SizeF(m_rectText.Width - CellPaddingSize * 2, m_rectText.Height - CellPaddingSize * 2);
			Graphics g = Graphics.FromHwnd(Handle);
			sizeText = g.MeasureString(Text, Font, new PointF(CellPaddingSize, CellPaddingSize), TextFormat);
			g.Dispose();
			// The text counts as visible only if it is strictly smaller than the padded area in
			// both directions. An exact fit still shows the tooltip.
			if (!(size.Width > sizeText.Width) || !(size.Height > sizeText.Height))
			{
				bVisisble = false;
			}
			return bVisisble;
		}

		#region events

        [Category("Action"),
        Description("Occurs when the control is selected"),
        Browsable(true)]
        public event System.EventHandler ItemSelectedEventHandler
		{
			// The add and remove accessors lock on the instance, so changes to the handler lists
			// from different threads do not interfere.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_ItemSelected += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_ItemSelected -= value;
			}
		}

		[Category("Action"),
		Description("Occurs when the control is deselected"),
		Browsable(true)]
		public event System.EventHandler ItemUnSelectedEventHandler
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_ItemUnSelected += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_ItemUnSelected -= value;
			}
		}

		[Category("Action"),
		Description("Occurs when position or size is changing"),
		Browsable(true)]
		public event System.EventHandler PositionOrSizeChangingEventHandler
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_PositionOrSizeChanging += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_PositionOrSizeChanging -= value;
			}
		}

		[Category("Action"),
		Description("Occurs when position or size changed"),
		Browsable(true)]
		public event System.EventHandler PositionOrSizeChangedEventHandler
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_PositionOrSizeChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_PositionOrSizeChanged -= value;
			}
		}

		[Browsable(false)]
		public event System.EventHandler ItemSaveLocationEventHandler
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_ItemSaveLocation += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_ItemSaveLocation -= value;
			}
		}

		#endregion

		#region drawing

		/// <summary>
		/// Draws the image if it is set to the cell
		/// </summary>
		/// <param name="graphicsCell"></param>
		/// <param name="rectCell"></param>
		/// <param name="img"></param>
		/// <param name="alignment"></param>
		/// <returns></returns>
		public virtual System.Drawing.Rectangle DrawCellGraphic(
			System.Drawing.Graphics graphicsCell,
			System.Drawing.Rectangle rectCell,
			System.Drawing.Image img,
			HorizontalAlignment alignment)
		{
			// The image is kept inside a CellPaddingSize margin on every side, so a 16x16 image
			// needs a 20x20 area.
			int iImageHeight = img.Height + CellPaddingSize * 2;
			int iImageWidth = img.Width + CellPaddingSize * 2;
			int iPositionX, iPositionY;
			// If the padded image does not fit, nothing is drawn and the whole rectangle stays
			// available for the text.
			if (iImageWidth > rectCell.Width || iImageHeight > rectCell.Height)
			{
				return rectCell;
			}
			switch (alignment)
			{
				case HorizontalAlignment.Left:
					// The image is centred vertically. For a 24 pixel high cell and a 16 pixel
					// image: Y = 0 + 2 + (24 - 20) / 2 = 4.
					iPositionY = rectCell.Y + CellPaddingSize
						+ (rectCell.Height - iImageHeight) / 2;
					iPositionX = rectCell.X + CellPaddingSize;
					graphicsCell.DrawImage(img, iPositionX, iPositionY);
					// The returned rectangle is the space left for the text. With a 100 pixel wide
					// cell and a 20 pixel padded image, the text area starts at X = 20 and is 80
					// pixels wide.
					rectCell.Width -= img.Width + CellPaddingSize * 2;
					rectCell.X += iImageWidth;
					break;
				case HorizontalAlignment.Center:
					iPositionY = rectCell.Y + CellPaddingSize
						+ (rectCell.Height - iImageHeight) / 2;
					iPositionX = rectCell.X + CellPaddingSize
						+ (rectCell.Width - iImageWidth) / 2;
					graphicsCell.DrawImage(img, iPositionX, iPositionY);
					// A centred image takes the full width, so DrawCell and OnPaint leave no
					// usable text area.
					rectCell.Width = 0;
					break;
				case HorizontalAlignment.Right:
					iPositionY = rectCell.Y + CellPaddingSize
						+ (rectCell.Height - iImageHeight) / 2;
					// A right-aligned image keeps X and only narrows the width, so the text stays
					// to the left of the image.
					iPositionX = rectCell.Right - iImageWidth;
					graphicsCell.DrawImage(img, iPositionX, iPositionY);
					rectCell.Width -= iImageWidth;
					break;
				default:
					break;
			}
			return rectCell;
		}

		/// <summary>
		/// Draws the text if it is set to the cell
		/// </summary>
		/// <param name="graphicsCell"></param>
		/// <param name="rectCell"></param>
		/// <param name="strCellText"></param>
		/// <param name="textColor"></param>
		/// <param name="bSelected"></param>
		/// <param name="bWordWrap"></param>
		public virtual void DrawCellText(
			System.Drawing.Graphics graphicsCell,
			System.Drawing.Rectangle rectCell,
			string strCellText,
			ContentAlignment alignment,
			System.Drawing.Color textColor,
			bool bSelected,
			bool bWordWrap)
		{
			int iWidth = rectCell.Width - CellPaddingSize * 2;
			System.Drawing.SolidBrush br = new System.Drawing.SolidBrush(textColor);
			SizeF size;
			// TextFormat is one shared object that each draw changes. Alignment and wrap flags are
			// set again on every call so that no earlier setting carries over.
			TextFormat.Alignment =
	VelmeTro.General.StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(alignment);
			TextFormat.LineAlignment =
				VelmeTro.General.StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(alignment);



			if (bWordWrap)
			{
				TextFormat.FormatFlags = 0;
				size = graphicsCell.MeasureString(strCellText, Font, new PointF(CellPaddingSize, CellPaddingSize), TextFormat);
			}
			else
			{
				// Only single-line text is shortened to the padded width. Wrapped text is drawn as
				// it is and is clipped by the rectangle.
				TextFormat.FormatFlags = StringFormatFlags.NoWrap;
				size = graphicsCell.MeasureString(strCellText, Font, new PointF(CellPaddingSize, CellPaddingSize), TextFormat);
				if (size.Width > iWidth)
				{
					strCellText = VelmeTro.General.StringHelpers.TruncateString(strCellText,
						iWidth, graphicsCell, Font);
				}
			}
			graphicsCell.DrawString(strCellText, Font, br, rectCell, TextFormat);
			br.Dispose();
		}

		/// <summary>
		/// Draws the complete cell
		/// </summary>
		/// <param name="graphicsCell"></param>
		public virtual void DrawCell(
			System.Drawing.Graphics graphicsCell)
		{
			VelmeTro.General.LMSColor col = new VelmeTro.General.LMSColor(Enabled);
			Graphics g = graphicsCell;

			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			m_rectText.Location = new Point(ClientRectangle.X, ClientRectangle.Y);
			m_rectText.Size = new System.Drawing.Size(ClientRectangle.Width,
				 ClientRectangle.Height);
			if (IconImage != null)
			{
				m_rectText = DrawCellGraphic(g, m_rectText, IconImage,
					ImageAlignment);
			}
			if (Text != "")
			{
				if (Selected)
				{
					DrawCellText(g, m_rectText, Text, TextAlignment, ColorSelText, false, WordWrap);
				}
				else
				{
					DrawCellText(g, m_rectText, Text, TextAlignment, ColorText, false, WordWrap);
				}
			}


		}

		#endregion

		#region overrides

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			VelmeTro.General.LMSColor col = new VelmeTro.General.LMSColor(Enabled);
			Graphics g = e.Graphics;

			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			m_rectText.Location = new Point(ClientRectangle.X, ClientRectangle.Y);
			m_rectText.Size = new System.Drawing.Size(ClientRectangle.Width,
				 ClientRectangle.Height);
			if (IconImage != null)
			{
				m_rectText = DrawCellGraphic(g, m_rectText, IconImage,
					ImageAlignment);
			}
			if (Text != "")
			{
				if (Selected)
				{
					DrawCellText(g, m_rectText, Text, TextAlignment, ColorSelText, false, WordWrap);
				}
				else
				{
					DrawCellText(g, m_rectText, Text, TextAlignment, ColorText, false, WordWrap);
				}
			}
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			SetColorOptions();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (HeaderType == EnumHeaderType.xHeader)
			{
				// For a column header, a 5 pixel wide strip at the right edge is the resize grip.
				// The rest is the click area for selection. At width 100 the grip covers x 95 to
				// 99 and the selection area is 95 wide.
				rcSize.Location = new Point(
					ClientRectangle.Right - 5, ClientRectangle.Top);
				rcSize.Size = new Size(5, ClientRectangle.Height);
				rcSelection.Location = new Point(0, 0);
				rcSelection.Width = ClientRectangle.Width - rcSize.Width;
				rcSelection.Height = ClientRectangle.Height;
			}
			if (HeaderType == EnumHeaderType.yHeader)
			{
				// For a row header, the grip is a 5 pixel high strip along the bottom edge.
				rcSize.Location = new Point(
					ClientRectangle.Left,
					ClientRectangle.Bottom - 5);
				rcSize.Size = new Size(Width, 5);
				rcSelection.Location = new Point(0, 0);
				rcSelection.Height = Height - rcSize.Height;
				rcSelection.Width = ClientRectangle.Width;
			}
			if (HeaderType == EnumHeaderType.None)
			{
				// A plain cell has no grip area; the whole client area toggles selection.
				rcSelection = ClientRectangle;
			}
		}
		#endregion

		#region properties

		/// <summary>
		/// Indicates if the cell may be resized using the mouse
		/// </summary>
		[Browsable(false)]
		public bool MouseResizeable
		{
			get
			{
				return m_bMouseResizable;
			}
			set
			{
				m_bMouseResizable = value;
			}
		}

		[Browsable(false)]
		public int WidthCell
		{
			get
			{
				return Width;
			}
			set
			{
				if (value != Width)
				{
					// The save notification is raised before the width changes, so the saved
					// location belongs to the old layout. Offset is the difference: going from 80
					// to 100 gives 20.
					SaveLocation(true);
					Offset = value - Width;
					Width = value;
					if (m_PositionOrSizeChanged != null)
					{
						m_PositionOrSizeChanged(this, new EventArgs());
					}
				}
			}
		}

		[Browsable(false)]
		public int HeightCell
		{
			get
			{
				return Height;
			}
			set
			{
				if (value != Height)
				{
					// Like WidthCell: the location is saved first, then Offset holds the height
					// difference.
					SaveLocation(true);
					Offset = value - Height;
					Height = value;
					if (m_PositionOrSizeChanged != null)
					{
						m_PositionOrSizeChanged(this, new EventArgs());
					}
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false),
		Description("Last time sort was done, which direction.")]
		public VelmeTro.SubControls.SortDirections LastSortState
		{
			get
			{
				return m_LastSortDirection;
			}
			set
			{
				m_LastSortDirection = value;
			}
		}

		/// <summary>
		/// Gets or sets the cell text
		/// </summary>
		[Browsable(false)]
		public string CellText
		{
			get
			{
				return Text;
			}
			set
			{
				Text = value;
			}
		}

		[Browsable(false)]
		public EnumHeaderType HeaderType
		{
			get
			{
				return eHeaderType;
			}
			set
			{
				// These steps repeat the OnResize layout, because the type can change without a
				// resize. They use the size the control has at the time it is set.
				eHeaderType = value;
				if (eHeaderType == EnumHeaderType.xHeader)
				{
					rcSize.Location = new Point(
						ClientRectangle.Right - 5, ClientRectangle.Top);
					rcSize.Size = new Size(5, ClientRectangle.Height);
					rcSelection.Location = new Point(0, 0);
					rcSelection.Width = ClientRectangle.Width - rcSize.Width;
					rcSelection.Height = ClientRectangle.Height;
				}
				if (eHeaderType == EnumHeaderType.yHeader)
				{
					rcSize.Location = new Point(
						ClientRectangle.Left,
						ClientRectangle.Bottom - 5);
					rcSize.Size = new Size(Width, 5);
					rcSelection.Location = new Point(0, 0);
					rcSelection.Height = Height - rcSize.Height;
					rcSelection.Width = ClientRectangle.Width;
				}
				if (eHeaderType == EnumHeaderType.None)
				{
					rcSelection = ClientRectangle;
				}
			}
		}

		/// <summary>
		/// Gets or sets the location before it was modified
		/// </summary>
		[Browsable(false)]
		public System.Drawing.Point LocationSaved
		{
			get
			{
				return m_SavedLocation;
			}
			set
			{
				m_SavedLocation = value;
			}
		}

		/// <summary>
		/// Sets or gets the value (the value may or may not be part
		/// of the Text shown)
		/// </summary>
		[Browsable(false),
		Category("RALVONOOptions"),
		Description(
			" The value of the data element")]
		public double Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
			}
		}

		/// <summary>
		/// Sets or gets the corresponding row in a rectangular matrix.
		/// </summary>
		[Browsable(false),
		Category("RALVONOOptions"),
		Description(
			" The row index in a matrix")]
		public int RowIndex
		{
			get
			{
				return m_iRow;
			}
			set
			{
				m_iRow = value;
			}
		}

		/// <summary>
		/// Sets or gets the corresponding column in a rectangular matrix.
		/// </summary>
		[Browsable(false),
		Category("RALVONOOptions"),
		Description(
			" The column index in a matrix")]
		public int ColumnIndex
		{
			get
			{
				return m_iColumn;
			}
			set
			{
				m_iColumn = value;
			}
		}

		/// <summary>
		/// Gets or sets the header index in case the control is part of a
		/// header
		/// </summary>
		[Browsable(false),
		Category("RALVONOOptions"),
		Description(
			" The index of the data element when used in a header control")]
		public int HeaderIndex
		{
			get
			{
				return m_HeaderIndex;
			}
			set
			{
				m_HeaderIndex = value;
			}
		}

		/// <summary>
		/// Sets or gets if the DataElement is highlightable or not
		/// </summary>
		[Browsable(false),
		Category("RALVONOOptions"),
		Description(
			"Indicates wether the control is highlighted or not")]
		public bool Highlighted
		{
			get
			{
				return m_bHighlight;
			}
			set
			{
				m_bHighlight = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating wether the control is treated
		/// as headerelement
		/// </summary>
		[Browsable(false),
		Category("RALVONOOptions"),
		Description("Indicates wether the control is part of a header control")
		]
		public bool IsHeaderElement
		{
			get
			{
				return m_bIsHeader;
			}
			set
			{
				m_bIsHeader = value;
				// Only switching on sets the header background. Switching off leaves BackColor as
				// it is.
				if (value)
				{
					BackColor = ColorHeader;
				}
			}
		}

		/// <summary>
		/// Sets or gets if the tooltip is used or not
		/// </summary>
		[Browsable(false),
		Category("RALVONOOptions"),
		Description(
			"Indicates wether a tooltip is shown or not when text can not be displayed with its full size")]
		public bool UseTooltip
		{
			get
			{
				return m_bUseTooltip;
			}
			set
			{
				m_bUseTooltip = value;
				if (value)
				{
					if (m_ToolTip == null)
					{

						m_ToolTip = new ToolTip();

						// Delays are in milliseconds: the tip shows after 300 ms, stays for 5 s,
						// and 500 ms pass before it shows again.
						m_ToolTip.AutoPopDelay = 5000;
						m_ToolTip.InitialDelay = 300;
						m_ToolTip.ReshowDelay = 500;
					}
				}
				else
				{
					// Turning the tooltip off disposes it, so a later switch back on creates a new
					// one with the same delays.
					if (m_ToolTip != null)
					{
						m_ToolTip.Dispose();
						m_ToolTip = null;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the amount of pixels the size has been increased or decreased
		/// </summary>
		[Browsable(false),
		Category("RALVONOOptions"),
		Description(
			"The amount of pixel the control's size changed")]
		public int Offset
		{
			get
			{
				return m_offset;
			}
			set
			{
				m_offset = value;
			}
		}

		/// <summary>
		/// Gets or sets the StringFormat used when painting the cell text
		/// </summary>
		[Browsable(false),
		Category("RALVONOOptions"),
		Description("Sets the string format options")]
		public System.Drawing.StringFormat TextFormat
		{
			get
			{
				return m_TextFormat;
			}
			set
			{
				m_TextFormat = value;
			}
		}

		/// <summary>
		/// Sets or gets the BackColor of the DataElement
		/// </summary>
		[Browsable(false),
		Category("RALVONOOptions"),
		Description("Backround color of control")]
		public System.Drawing.Color ColorBack
		{
			get
			{
				return m_Color;
			}
			set
			{
				m_Color = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Sets or Gets the BackColor of the element when it is selected
		/// </summary>
		[Browsable(false),
		Category("RALVONOOptions"),
		Description("The color of the element when it is selected")]
		public System.Drawing.Color ColorSelected
		{
			get
			{
				return m_ColorSelected;
			}
			set
			{
				m_ColorSelected = value;
			}
		}

		/// <summary>
		/// Sets or gets the text color
		/// </summary>
		[Browsable(false),
		Category("RALVONOOptions"),
		Description("Sets the text color")]
		public System.Drawing.Color ColorText
		{
			get
			{
				return m_ColorText;
			}
			set
			{
				m_ColorText = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Sets or gets the main color used when the element is part of a header control
		/// </summary>
		[Browsable(false),
		Category("RALVONOOptions"),
		Description("Sets the color of the element which is used when the element is part of a header")]
		public System.Drawing.Color ColorHeader
		{
			get
			{
				return m_ColorHeader;
			}
			set
			{
				m_ColorHeader = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Sets or gets the color of the Text in selected state
		/// </summary>
		[Browsable(false),
		Category("RALVONOOptions"),
		Description("Sets the color of the text when element is in selected state")]
		public System.Drawing.Color ColorSelText
		{
			get
			{
				return m_ColorSelText;
			}
			set
			{
				m_ColorSelText = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Sets or gets the color of the element which is used when the element
		/// is in selected state and part of a header
		/// </summary>
		[Browsable(false),
		Category("RALVONOOptions"),
		Description("Sets the selection color when the element is part of a header")]
		public System.Drawing.Color ColorSelectedHeader
		{
			get
			{
				return m_ColorSelectedHeader;
			}
			set
			{
				m_ColorSelectedHeader = value;
			}
		}

		/// <summary>
		/// Gets or sets if the element was selected or not
		/// </summary>
		[Browsable(false)]
		public bool Selected
		{
			get
			{
				return m_bSelected;
			}
			set
			{
				m_bSelected = value;
				// When Highlighted is false, selecting keeps the current background. Deselecting
				// always restores the header or normal background.
				if (value == true)
				{
					if (Highlighted)
					{
						if (IsHeaderElement)
						{
							BackColor = ColorSelectedHeader;
						}
						else
						{
							BackColor = ColorSelected;
						}
					}
				}
				else
				{
					if (IsHeaderElement)
					{
						BackColor = ColorHeader;
					}
					else
					{
						BackColor = ColorBack;
					}
				}
			}
		}

		/// <summary>
		/// Sets or gets the iamge shown in the cell
		/// </summary>
		[Browsable(false)]
		public System.Drawing.Bitmap IconImage
		{
			get
			{
				return m_Image;
			}
			set
			{
				m_Image = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Sets or gets what side of the cell the image should be placed on.
		/// </summary>
		[Browsable(true),
		Category("RALVONOOptions"),
		Description("Image info for the sub item."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public System.Windows.Forms.HorizontalAlignment ImageAlignment
		{
			get
			{
				return m_ImageAlignment;
			}
			set
			{
				if (m_ImageAlignment != value)
				{
					m_ImageAlignment = value;
				}
			}
		}

		/// <summary>
		/// Sets or gets the text alignment.
		/// </summary>
		[Browsable(true),
		Description("Text alignment inside column header.")]
		public System.Drawing.ContentAlignment TextAlignment
		{
			get
			{
				return m_TextAlignment;
			}
			set
			{
				m_TextAlignment = value;
			}
		}

		/// <summary>
		/// Gets the padding
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false),
		Description("Cell padding area")]
		public int CellPaddingSize
		{
			get
			{
				// This is a fixed padding used both for measuring and for drawing, so both always
				// agree.
				return 2;
			}
		}

        /// <summary>
        /// Sets and gets if the cell may use word wrap
        /// </summary>
        [Browsable(false)]
        public bool WordWrap
        {
            set
            { 
                m_bWordWrap = value;
                // Only in the designer does a change repaint the parent. At run time the new
                // setting shows at the next paint.
                if (this.DesignMode && this.Parent != null)
                {
                    Parent.Invalidate(true);
                }
            }
            get { return m_bWordWrap; }
        }

		#endregion

		#region event handling

		private void DataElement_MouseDown(
			object sender,
			System.Windows.Forms.MouseEventArgs e)
		{
			VelmeTro.General.LMSColor col = new VelmeTro.General.LMSColor(Enabled);

			Point pos = new Point(e.X, e.Y);
			// The mouse is captured so that move and up events still arrive when a resize drag
			// leaves the control.
			Capture = true;
			Focus();
			m_OldMousePos = PointToScreen(new System.Drawing.Point(e.X, e.Y));
			if (e.Button == MouseButtons.Left)
			{
				// The grip is tested before the selection area. For headers, rcSelection leaves
				// out the grip, so pressing on the edge starts a resize without toggling
				// selection.
				if (rcSize.Contains(pos) && MouseResizeable)
				{
					if (eHeaderType == EnumHeaderType.xHeader)
					{
						m_OldCellWidth = Width;
						m_bResize = true;
					}
					if (eHeaderType == EnumHeaderType.yHeader && MouseResizeable)
					{
						m_OldCellHeight = Height;
						m_bResize = true;
					}
					// Listeners record the location before any size change, so the container can
					// lay out neighbouring cells relative to it.
					SaveLocation(true);
				}
				if (rcSelection.Contains(pos))
				{
					if (Selected)
					{
						Selected = false;
						if (m_ItemUnSelected != null)
						{
							// These events are raised with null arguments, so handlers must not
							// read e.
							m_ItemUnSelected(this, null);
						}
					}
					else
					{
						Selected = true;
						if (m_ItemSelected != null)
						{
							m_ItemSelected(this, null);
						}
					}
				}
			}
		}

		private void CellElement_MouseMove(object sender,
			System.Windows.Forms.MouseEventArgs e)
		{
			Point pos_src = new Point(e.X, e.Y);
			Point pos_dest = PointToScreen(pos_src);
			if (IsHeaderElement == true)
			{
				if (rcSize.Contains(new Point(e.X, e.Y)) && MouseResizeable)
				{
					if (eHeaderType == EnumHeaderType.xHeader)
					{

						// The split cursor appears only over the grip of a resizable header.
						// Anywhere else on a header the cursor is reset to the arrow.
						Cursor = Cursors.VSplit;
					}
					else if (eHeaderType == EnumHeaderType.yHeader)
					{
						Cursor = Cursors.HSplit;
					}
				}
				else
				{
					Cursor = Cursors.Arrow;
				}
				if (e.Button == MouseButtons.Left)
				{
					if (m_bResize)
					{
						if (eHeaderType == EnumHeaderType.xHeader)
						{
							// The offset is measured in screen coordinates from the mouse-down
							// point. The control moves and resizes while dragging, so client
							// coordinates would drift.
							Offset = pos_dest.X - m_OldMousePos.X;
							// The new size is always based on the width at mouse-down, not on the
							// current width, so small moves do not add up errors. Dragging 15
							// pixels right from 80 gives 95.
							int newWidth = m_OldCellWidth + Offset;
							// Widths below 5 pixels are refused, so the 5 pixel resize grip never
							// disappears. Moves that would leave the width unchanged raise no
							// Changing event.
							if (newWidth >= 5 && newWidth != m_OldCellWidth)
							{
								Width = newWidth;
								if (newWidth == 5)
								{
									Offset = 0;
								}
								if (m_PositionOrSizeChanging != null)
								{
									m_PositionOrSizeChanging(this,
										new EventArgs());
								}
							}
						}
						else if (eHeaderType == EnumHeaderType.yHeader)
						{
							Offset = pos_dest.Y - m_OldMousePos.Y;
							int newHeight = m_OldCellHeight + Offset;
							// Heights have the same 5 pixel minimum, but the Changing event is
							// raised even when the height does not change.
							if (newHeight >= 5)
							{
								Height = newHeight;
								if (m_PositionOrSizeChanging != null)
								{
									m_PositionOrSizeChanging(this,
										new EventArgs());
								}
							}
						}
					}
				}
			}
		}

		private void CellElement_MouseUp(object sender,
			System.Windows.Forms.MouseEventArgs e)
		{
			m_OldMousePos = new Point(0, 0);
			Capture = false;
			// Changed is raised once when the drag ends. During the drag only Changing is raised.
			if (m_bResize)
			{
				m_bResize = false;
				if (m_PositionOrSizeChanged != null)
				{
					m_PositionOrSizeChanged(this, new EventArgs());
				}
				// Parent is refreshed so the neighbouring cells are redrawn to match the final
				// size. This requires the cell to have a parent.
				Parent.Refresh();
			}
			// Offset is cleared after every release, whether a resize happened or not.
			Offset = 0;
		}

		private void CellElement_MouseHover(object sender,
			System.EventArgs e)
		{
			if (m_ToolTip != null)
			{
				// The tip text is set again on every hover, so it always shows the current Text.
				if (IsTextVisible() == false)
				{
					m_ToolTip.Active = true;
					m_ToolTip.SetToolTip(this, Text);
				}
				else
				{
					m_ToolTip.Active = false;
				}
			}
		}

		/// <summary>
		/// Event Handler which is fired when the container control wants
		/// to save / restore location and size
		/// </summary>
		private void CellElement_ItemSaveLocationEventHandler(object sender,
			System.EventArgs e)
		{
			// Only SaveLocation raises this event, so e is always an ItemSaveStateArgs here.
			// Either flag value stores the current Location.
			ItemSaveStateArgs iE = (ItemSaveStateArgs)e;
			if (iE.bSaveState)
			{
				m_SavedLocation = this.Location;
			}
			else
			{
				m_SavedLocation = this.Location;
			}
		}

		#endregion
	}
}
