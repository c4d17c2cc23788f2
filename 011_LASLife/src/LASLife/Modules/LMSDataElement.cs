using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.General;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using System.ComponentModel;


namespace LASLife.Modules
{
	/// <summary>
	/// A control used like a subparent
	/// </summary>
	internal class LMSDataElement : System.Windows.Forms.Control, VelmeTro.GUI.ILMSDataElement
	{


		#region init

		static private System.Drawing.Font s_SaticFont8Reg = VelmeTro.General.FontHelper.GetUnivers57Font(8, System.Drawing.FontStyle.Regular);

		//double value which is used if this object should be part of a matrix
		protected double m_Value;
		//index of the row this object is located in
		protected int m_iRow;
		//index of the column this object is located in
		protected int m_iColumn;
		//indicates wether the control is highlighted or not
		protected bool m_bHighlight;
		//indicates wether the control is selected or not
		protected bool m_bSelected;
		//indicates wether the control represents a header element or not
		protected bool m_bIsHeader;
		//indicates wether element can be resized with mouse or not
		protected bool m_bMouseResizable;
		//color of the string
		protected System.Drawing.Color m_ColorText;
		//color of the string if the element is selected
		protected System.Drawing.Color m_ColorSelText;
		//color of the element
		protected System.Drawing.Color m_Color;
		//color of the element if it is selected
		protected System.Drawing.Color m_ColorSelected;
		//color of the element if it represents a header control
		protected System.Drawing.Color m_ColorHeader;
		//color of the element if it is selected and when it rpresents a header control 
		protected System.Drawing.Color m_ColorSelectedHeader;
		//the area where the element can be resized with the mouse
		protected Rectangle rcSize;
		//the area where the element can be selected
		protected Rectangle rcSelection;
		protected System.Drawing.Point m_OldMousePos;
		protected int m_HeaderIndex = -1;
		protected Point m_SavedLocation;
		protected int m_OldCellWidth;
		private VelmeTro.SubControls.SortDirections m_LastSortDirection = SortDirections.Undefined;
		protected int m_OldCellHeight;
		/// <summary>
		/// Alignment for the cell image.
		/// </summary>
		private HorizontalAlignment m_ImageAlignment;
		private bool m_bWordWrap;
		private System.Drawing.Bitmap m_Image;
		private bool m_bUseTooltip;
		private ContentAlignment m_TextAlignment = ContentAlignment.MiddleCenter;
		private Rectangle m_rectText;
		private System.Drawing.StringFormat m_TextFormat;
		private bool m_bResize;
		private int m_offset;
		protected ToolTip m_ToolTip;
		private VelmeTro.GUI.EnumHeaderType eHeaderType;

		/// <summary>
		/// Constructor
		/// </summary>
		public LMSDataElement()
		{
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			this.TextFormat = new StringFormat();

			// Reading the Handle creates the window handle now, inside the constructor, so DPI can
			// be taken from it.
			Graphics grp = Graphics.FromHwnd(this.Handle);
			//tooltip object for control
			this.m_ToolTip = null;
			//size of the area where the string can be drawn
			this.m_rectText = new Rectangle(); ;
			//standard value
			this.m_Value = 0;
			//take current screen resolution into account
			//by setting the size of the control
			this.Width = (int)grp.DpiX;
			this.Height = (int)(grp.DpiY / 4);
			grp.Dispose();

			// The default text is the starting value of 0 as a string.
			this.Text = this.m_Value.ToString();
			//set the size of the area where the element can be resized
			//with the mouse
			this.rcSize = new Rectangle(0, 0, 10, 10);
			//set the selection size which is total size of the control
			this.rcSelection = new Rectangle();
			//highlight the element by default
			this.m_bHighlight = true;
			//do not use the tooltip by default
			this.UseTooltip = false;
			//independently this element is not part of a header control
			this.m_bIsHeader = false;
			this.HeaderType = EnumHeaderType.MHeaderNone;
			//the static font can be shared between all instances of this object
			//==> less memory need
			this.Font = s_SaticFont8Reg;
			//set color options for control
			this.SetColorOptions();
			//install standard events
			this.InstallStandardEvents();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public LMSDataElement(int iRow, int iCol, System.String strValue)
		{
			//for good drawing the element use the windows functionality
			//when drawing the controls.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);

			Graphics grp = Graphics.FromHwnd(this.Handle);

			//size of the area where the string can be drawn
			this.m_rectText = new Rectangle();

			this.TextFormat = new StringFormat();

			//take current screen resolution into account
			//by setting the size of the control
			this.Width = (int)grp.DpiX;
			this.Height = (int)(grp.DpiY / 4);
			grp.Dispose();
			this.Text = strValue;
			this.BackColor = LMSColor.White;

			this.m_bHighlight = true;
			//do not use the tooltip by default
			this.UseTooltip = false;
			//independently this element is not part of a header control
			this.m_bIsHeader = false;

			this.rcSize = new Rectangle(0, 0, 10, 10);
			this.rcSelection = new Rectangle();
			this.HeaderType = EnumHeaderType.MHeaderNone;

			this.m_iRow = iRow;
			this.m_iColumn = iCol;

			//the static font can be shared between all instances of this object
			//==> less memory need
			this.Font = s_SaticFont8Reg;
			//set color options for control
			this.SetColorOptions();
			this.InstallStandardEvents();
		}

		private void SetColorOptions()
		{
			// Colors depend on the enabled state, so this is run again from OnEnabledChanged.
			LMSColor Color = new LMSColor(this.Enabled);

			this.m_Color = Color.GetWhite();
			// Back color is set from the normal color here, even if the element is selected or a
			// header.
			this.BackColor = this.ColorBack;
			this.m_ColorSelected = Color.GetCoralRed();
			this.m_ColorText = Color.GetBlack();
			this.m_ColorHeader = Color.GetGrayWhite();
			this.m_ColorSelectedHeader = Color.GetAgateGray();
			this.m_ColorSelText = Color.GetWhite();

			this.Invalidate();
		}

		private void InstallStandardEvents()
		{
			this.MouseDown += new MouseEventHandler(this.DataElement_MouseDown);
			this.MouseMove += new MouseEventHandler(this.LMSDataElement_MouseMove);
			this.MouseUp += new MouseEventHandler(this.LMSDataElement_MouseUp);
			this.MouseHover += new EventHandler(LMSDataElement_MouseHover);
			// The element listens to its own save location event, so SaveLocation always updates
			// LocationSaved.
			this.ItemSaveLocationEventHandler += new EventHandler(this.LMSDataElement_ItemSaveLocationEventHandler);
		}

		private void SaveLocation(bool bSave)
		{
			if (this.ItemSaveLocationEventHandler != null)
			{
				LMSDataElement.ItemSaveStateArgs args = new LMSDataElement.ItemSaveStateArgs();
				args.bSaveState = bSave;
				this.ItemSaveLocationEventHandler(this, args);
			}
		}

		private bool IsTextVisible()
		{
			bool bVisible = true;

			//size of the area available for the text
			SizeF sizeArea = new SizeF(this.m_rectText.Width - CellPaddingSize * 2, this.m_rectText.Height - CellPaddingSize * 2);
			// Text is measured with the same font and format used for drawing, so the result
			// matches what OnPaint shows.
			Graphics grp = Graphics.FromHwnd(this.Handle);

			//dimensions of the string in the current font
			SizeF sizeText = grp.MeasureString(this.Text, this.Font, new Point(CellPaddingSize, CellPaddingSize), this.TextFormat);
			grp.Dispose();

			// Text counts as visible only if it fits with room to spare on both axes after
			// padding; an exact fit counts as not visible.
			if (!(sizeArea.Width > sizeText.Width) || !(sizeArea.Height > sizeText.Height))
			{
				bVisible = false;
			}

			return bVisible;
		}

		#endregion init

		#region events

		/// <summary>
		/// Occurs when control is selecetd
		/// </summary>
		[Category("Action"),
		Description("Occurs when the control is selected"),
		Browsable(true)]
		public event System.EventHandler ItemSelectedEventHandler;

		/// <summary>
		/// Occurs when control is unselecetd
		/// </summary>
		[Category("Action"),
		Description("Occurs when the control is deselected"),
		Browsable(true)]
		public event System.EventHandler ItemUnSelectedEventHandler;

		/// <summary>
		/// Occurs when position or size changing
		/// </summary>
		[Category("Action"),
		Description("Occurs when position or size is changing"),
		Browsable(true)]
		public event System.EventHandler PositionOrSizeChangingEventHandler;

		/// <summary>
		/// Occurs when position or size changed
		/// </summary>
		[Category("Action"),
		Description("Occurs when position or size changed"),
		Browsable(true)]
		public event System.EventHandler PositionOrSizeChangedEventHandler;

		/// <summary>
		/// Saves the current location 
		/// </summary>
		[Browsable(false)]
		public event System.EventHandler ItemSaveLocationEventHandler;

		#endregion events

		#region methods

		// The next two functions provide base implementations to
		// draw the cell items. They are provided here in case
		// a LMSDataElement-derived class is created that doesn't
		// need to override these.

		/// <summary>
		/// Draws the image in the provided cell bounds.
		/// </summary>
		public virtual Rectangle DrawCellGraphic(Graphics graphicsCell,
			Rectangle rectCell, System.Drawing.Image img, HorizontalAlignment alignment)
		{
			// The image needs its own size plus padding on both sides. Example: a 16x16 icon with
			// padding 2 needs 20x20.
			int height = img.Height + CellPaddingSize * 2;
			int width = img.Width + CellPaddingSize * 2;

			if (width > rectCell.Width || height > rectCell.Height)
			{
				// Not enough room for graphic - just don't draw it
				return rectCell;
			}

			int top;
			int left;

			if (alignment == HorizontalAlignment.Left)
			{
				top = rectCell.Y + CellPaddingSize +
					((rectCell.Height - height) / 2);
				left = rectCell.X + CellPaddingSize;

				graphicsCell.DrawImage(img, left, top);

				// Shift remaining cell area
				rectCell.Width -= img.Width + CellPaddingSize * 2;
				rectCell.X += width;
			}
			else if (alignment == HorizontalAlignment.Center)
			{
				top = rectCell.Y + CellPaddingSize +
					((rectCell.Height - height) / 2);
				left = rectCell.X + CellPaddingSize +
					((rectCell.Width - width) / 2);

				graphicsCell.DrawImage(img, left, top);

				// Make remaining cell area empty
				rectCell.Width = 0;
			}
			else if (alignment == HorizontalAlignment.Right)
			{
				top = rectCell.Y + CellPaddingSize +
					((rectCell.Height - height) / 2);
				left = rectCell.Right - width;

				graphicsCell.DrawImage(img, left, top);

				// Shrink remaining cell area
				rectCell.Width -= width;
			}

			return rectCell;
		}

		/// <summary>
		/// Draws the string in the provided cell bounds.
		/// </summary>
		public virtual void DrawCellText(Graphics graphicsCell, Rectangle rectCell,
			string strCellText, ContentAlignment alignment, Color textColor, bool bSelected, bool bWordWrap)
		{

			int width = rectCell.Width - CellPaddingSize * 2;
			int height = rectCell.Height;
			SolidBrush myBrush = new SolidBrush(textColor);

			// Alignment is written into the shared TextFormat, so any later measuring through
			// TextFormat uses the alignment of the last painted text.
			this.TextFormat.Alignment = StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(alignment);
			this.TextFormat.LineAlignment = StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(alignment);

			//for word wrap
			if (bWordWrap)
			{
				// Clearing the flags allows wrapping within the cell rectangle.
				this.TextFormat.FormatFlags = 0;

				//dimensions of the string in the current font
				SizeF sizeText = graphicsCell.MeasureString(strCellText, this.Font, new Point(CellPaddingSize, CellPaddingSize), this.TextFormat);

			}
			//if the text is too long truncate it and add ...
			else
			{
				this.TextFormat.FormatFlags = StringFormatFlags.NoWrap;

				//dimensions of the string in the current font
				SizeF sizeText = graphicsCell.MeasureString(strCellText, this.Font, new Point(CellPaddingSize, CellPaddingSize), this.TextFormat);
				// Without word wrap, text wider than the padded width is shortened to fit.
				if (sizeText.Width > width)
				{
					// Need to truncate the string
					strCellText = StringHelpers.TruncateString(strCellText,
						width, graphicsCell, this.Font);
				}
			}

			graphicsCell.DrawString(strCellText, this.Font, myBrush,
				rectCell, this.TextFormat);

			myBrush.Dispose();
		}

		/// <summary>
		/// Draws the element in the provided bounds.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			LMSColor color = new LMSColor(this.Enabled);

			// Shortcut to graphics object
			Graphics grp = e.Graphics;
			grp.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			//set the size of the text area
			this.m_rectText.Location = new Point(this.ClientRectangle.X, this.ClientRectangle.Y);
			this.m_rectText.Size = new Size(this.ClientRectangle.Width, this.ClientRectangle.Height);

			// Draw image to left of cell text, and set the cell text area after
			if (this.IconImage != null)
			{
				// DrawCellGraphic returns the area left after the icon, so the text is drawn to
				// the right of it; if the icon does not fit, the full area is kept.
				this.m_rectText = DrawCellGraphic(grp, this.m_rectText, this.IconImage, HorizontalAlignment.Left);
			}

			if (this.Selected == true)
			{
				DrawCellText(grp, this.m_rectText, this.Text, this.TextAlignment, this.ColorSelText, false, this.WordWrap);
			}
			else
			{
				DrawCellText(grp, this.m_rectText, this.Text, this.TextAlignment, this.ColorText, false, this.WordWrap);
			}
		}

		/// <summary>
		/// Handler for enabled state
		/// </summary>
		/// <param name="e"></param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			this.SetColorOptions();
		}

		/// <summary>
		/// Handler for resize event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			//if element is part of a header control
			if (this.HeaderType == EnumHeaderType.MHeaderColumn)
			{
				//set the area in where the element can be resized with the mouse
				this.rcSize.Location = new Point(this.ClientRectangle.Right - 5, this.ClientRectangle.Top);
				this.rcSize.Size = new Size(5, this.ClientRectangle.Height);

				//set the area where the element can be selected
				this.rcSelection.Width = this.Width - this.rcSize.Width;
			}

			if (this.HeaderType == EnumHeaderType.MHEaderRow)
			{
				//set the area in where the element can be resized with the mouse
				this.rcSize.Location = new Point(this.ClientRectangle.Left, this.ClientRectangle.Bottom - 5);
				this.rcSize.Size = new Size(this.Width, 5);

				//set the area where the element can be selected
				this.rcSelection.Height = this.Height - this.rcSize.Height;
			}

			if (this.HeaderType == EnumHeaderType.MHeaderNone)
			{
				//set the area where the element can be selected
				this.rcSelection = this.ClientRectangle;
			}
		}

		/// <summary>
		/// Handler for size changing event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
		}

		#endregion methods

		#region properties

		/// <summary>
		/// Indicates wether the object can be resize with the mouse or not
		/// </summary>
		[Browsable(false)]
		public bool MouseResizeable
		{
			get { return this.m_bMouseResizable; }
			set { this.m_bMouseResizable = value; }
		}

		/// <summary>
		/// width of the cell
		/// </summary>
		[Browsable(false)]
		public int WidthCell
		{
			get
			{
				return this.Width;
			}
			set
			{
				if (value != this.Width)
				{
					// The location is saved before the size changes so listeners can compare old
					// and new placement.
					this.SaveLocation(true);
					// Offset holds the signed change in pixels. Example: width 80 set to 100 gives
					// Offset 20.
					this.Offset = value - this.Width;
					this.Width = value;

					if (this.PositionOrSizeChangedEventHandler != null)
					{
						this.PositionOrSizeChangedEventHandler(this, new EventArgs());
					}
				}
			}
		}

		/// <summary>
		/// height of the cell
		/// </summary>
		[Browsable(false)]
		public int HeightCell
		{
			get
			{
				return this.Height;
			}
			set
			{
				if (value != this.Height)
				{
					this.SaveLocation(true);
					this.Offset = value - this.Height;
					this.Height = value;

					if (this.PositionOrSizeChangedEventHandler != null)
					{
						this.PositionOrSizeChangedEventHandler(this, new EventArgs());
					}
				}
			}
		}

		/// <summary>Last time sort was done, which direction.</summary>
		[Browsable(false), Description("Last time sort was done, which direction."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
		/// The cell's text.
		/// </summary>
		[Browsable(false)]
		public string CellText
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		/// <summary>
		/// The element's header type
		/// </summary>
		[Browsable(false)]
		public VelmeTro.GUI.EnumHeaderType HeaderType
		{
			get { return this.eHeaderType; }
			set
			{
				// The resize and selection areas are recomputed here as in OnResize, so a type
				// change takes effect without waiting for a resize.
				this.eHeaderType = value;

				//if element is part of a header control
				if (this.HeaderType == VelmeTro.GUI.EnumHeaderType.MHeaderColumn)
				{
					//set the size of the area where the element can be resized
					this.rcSize.Location = new Point(this.ClientRectangle.Right - 5, this.ClientRectangle.Top);
					this.rcSize.Size = new Size(5, this.ClientRectangle.Height);

					//set the area where the element can be selected
					this.rcSelection.Width = this.Width - this.rcSize.Width;
				}

				if (this.HeaderType == VelmeTro.GUI.EnumHeaderType.MHEaderRow)
				{
					//set the size of the area where the element can be resized
					this.rcSize.Location = new Point(this.ClientRectangle.Left, this.ClientRectangle.Bottom - 5);
					this.rcSize.Size = new Size(this.Width, 5);

					//set the area where the element can be selected
					this.rcSelection.Height = this.Height - this.rcSize.Height;
				}

				if (this.HeaderType == VelmeTro.GUI.EnumHeaderType.MHeaderNone)
				{
					//set the selection size which is total size of the control
					this.rcSelection = this.ClientRectangle;
				}
			}
		}

		/// <summary>
		/// Accesses the control's location
		/// </summary>
		[Browsable(false)]
		public System.Drawing.Point LocationSaved
		{
			get { return this.m_SavedLocation; }
			set { m_SavedLocation = value; }

		}

		/// <summary>
		/// double value used for the caption if element is part of a matrix
		/// </summary>
		[Browsable(false), Description(" The value of the data element"), Category("LMSOptions")]
		public double Value
		{
			get { return this.m_Value; }
			set { this.m_Value = value; }
		}

		/// <summary>
		/// index of the row the element is palced in (if elemnt is part of a matrix control)
		/// </summary>
		[Browsable(false), Description(" The row index in a matrix"), Category("LMSOptions")]
		public int RowIndex
		{
			get { return this.m_iRow; }
			set { this.m_iRow = value; }
		}

		/// <summary>
		/// index of the column the element is placed in (if element is part of a matrix control)
		/// </summary>
		[Browsable(false), Description(" The column index in a matrix"), Category("LMSOptions")]
		public int ColumnIndex
		{
			get { return this.m_iColumn; }
			set { this.m_iColumn = value; }
		}

		/// <summary>
		/// index of the element if it is part of a header control
		/// </summary>
		[Browsable(false), Description(" The index of the data element when used in a header control"), Category("LMSOptions")]
		public int HeaderIndex
		{
			get { return this.m_HeaderIndex; }
			set { this.m_HeaderIndex = value; }
		}

		/// <summary>
		/// indicates wether the element should be highlighted or not
		/// </summary>
		[Browsable(false), Description("Indicates wether the control is highlighted or not"), Category("LMSOptions")]
		public bool Highlighted
		{
			get { return this.m_bHighlight; }
			set { this.m_bHighlight = value; }
		}

		/// <summary>
		/// indicates wether the element is part of a header control
		/// </summary>
		[Browsable(false), Description("Indicates wether the control is part of a header control"), Category("LMSOptions")]
		public bool IsHeaderElement
		{
			get { return this.m_bIsHeader; }
			set
			{
				this.m_bIsHeader = value;

				//is header so reset the color to stnadard header color
				if (value == true)
					this.BackColor = this.ColorHeader;
			}
		}

		/// <summary>
		/// indicates wether the element should use windows tooltips or not when the stirng cannot be displayed with its full size
		/// </summary>
		[Browsable(false), Description("Indicates wether a tooltip is shown or not when text can not be displayed with its full size"), Category("LMSOptions")]
		public bool UseTooltip
		{
			get { return this.m_bUseTooltip; }
			set
			{
				this.m_bUseTooltip = value;

				// The tooltip object exists only while tooltips are on; turning them off disposes
				// it, and MouseHover checks for null.
				if (value == true)
				{
					//create the tooltip object
					if (this.m_ToolTip == null)
					{
						this.m_ToolTip = new ToolTip();
						this.m_ToolTip.AutoPopDelay = 5000;
						this.m_ToolTip.InitialDelay = 300;
						this.m_ToolTip.ReshowDelay = 500;
					}
				}
				else
				{
					//destroy the tooltip object if it does not need anymore
					if (this.m_ToolTip != null)
					{
						this.m_ToolTip.Dispose();
						this.m_ToolTip = null;
					}
				}
			}
		}

		/// <summary>
		/// The amount of pixel the control's position or size changed
		/// </summary>
		[Browsable(false), Description("The amount of pixel the control's size changed"), Category("LMSOptions")]
		public int Offset
		{
			get { return this.m_offset; }
			set { this.m_offset = value; }
		}

		/// <summary>
		/// stringformat options for string drawing
		/// </summary>
		[Browsable(false), Description("Sets the string format options"), Category("LMSOptions")]
		public System.Drawing.StringFormat TextFormat
		{
			get { return this.m_TextFormat; }
			set { this.m_TextFormat = value; }
		}

		/// <summary>
		/// the control backgound color
		/// </summary>
		[Browsable(false), Description("Backround color of control"), Category("LMSOptions")]
		public System.Drawing.Color ColorBack
		{
			get { return this.m_Color; }
			set
			{
				this.m_Color = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// the control backgound color if control is selected
		/// </summary>
		[Browsable(false), Description("The color of the element when it is selected"), Category("LMSOptions")]
		public System.Drawing.Color ColorSelected
		{
			get { return this.m_ColorSelected; }
			set { this.m_ColorSelected = value; }
		}

		/// <summary>
		/// the color of the text
		/// </summary>
		[Browsable(false), Description("Sets the text color"), Category("LMSOptions")]
		public System.Drawing.Color ColorText
		{
			get { return this.m_ColorText; }
			set
			{
				this.m_ColorText = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// the color of the element if it is part of a header control
		/// </summary>
		[Browsable(false), Description("Sets the color of the element which is used when the element is part of a header"), Category("LMSOptions")]
		public System.Drawing.Color ColorHeader
		{
			get { return this.m_ColorHeader; }
			set
			{
				this.m_ColorHeader = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// the color of the string if control is selected
		/// </summary>
		[Browsable(false), Description("Sets the color of the text when element is in selected state"), Category("LMSOptions")]
		public System.Drawing.Color ColorSelText
		{
			get { return this.m_ColorSelText; }
			set
			{
				this.m_ColorSelText = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// the color of the selected element when element is part of a header control
		/// </summary>
		[Browsable(false), Description("Sets the selection color when the element is part of a header"), Category("LMSOptions")]
		public System.Drawing.Color ColorSelectedHeader
		{
			get { return this.m_ColorSelectedHeader; }
			set { this.m_ColorSelectedHeader = value; }
		}

		/// <summary>
		/// is element selected or not
		/// </summary>
		[Browsable(false)]
		public bool Selected
		{
			get { return this.m_bSelected; }
			set
			{
				this.m_bSelected = value;

				//take care to highlighted states and other options
				if (value == true)
				{
					if (this.Highlighted == true)
					{
						if (this.IsHeaderElement == true)
						{
							this.BackColor = this.ColorSelectedHeader;
						}
						else
						{
							this.BackColor = this.ColorSelected;
						}
					}

				}
				else
				{
					// Deselecting always restores the header or normal back color, whatever
					// Highlighted says.
					if (this.IsHeaderElement == true)
					{
						this.BackColor = this.ColorHeader;
					}
					else
					{
						this.BackColor = this.ColorBack;
					}
				}

			}
		}

		[Browsable(false)]
		public System.Drawing.Bitmap IconImage
		{
			get { return this.m_Image; }
			set
			{
				this.m_Image = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Alignment for the cell image.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true), Category("LMSOptions"), Description("Image info for the sub item.")]
		public System.Windows.Forms.HorizontalAlignment ImageAlignment
		{
			get { return m_ImageAlignment; }
			set
			{
				if (m_ImageAlignment != value)
				{
					m_ImageAlignment = value;
				}
			}
		}

		/// <summary>
		/// align text
		/// </summary>
		[Browsable(true), Description("Text alignment inside column header.")]
		public ContentAlignment TextAlignment
		{
			get
			{
				return this.m_TextAlignment;
			}

			set
			{
				this.m_TextAlignment = value;
			}
		}

		/// <summary>
		/// Cell padding area
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), Description("Cell padding area")]
		public int CellPaddingSize
		{
			// Padding is fixed at 2 pixels on each side for drawing, measuring and fit checks.
			get { return 2; }
		}

		[Browsable(false)]
		public bool WordWrap
		{
			get { return this.m_bWordWrap; }
			set
			{
				this.m_bWordWrap = value;

				//if the element is placed on a DataTable control

				if (this.DesignMode == true && this.Parent != null)
				{
					this.Parent.Invalidate(true);
				}
			}
		}

		#endregion properties

		#region handler

		private void DataElement_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			LMSColor Color = new LMSColor(this.Enabled);
			Point Pt = new Point(e.X, e.Y);

			//give the focus to the control and capture he mouse
			this.Capture = true;
			this.Focus();

			//save old mouse pos
			this.m_OldMousePos = this.PointToScreen(new Point(e.X, e.Y));

			//if left mouse button is pressed
			if (e.Button == MouseButtons.Left)
			{
				//if mouse cursor is placed over the area that indictaes that element should be resized
				if (this.rcSize.Contains(Pt)
					&& this.MouseResizeable == true)
				{
					if (this.eHeaderType == EnumHeaderType.MHeaderColumn)
					{
						//save old size
						this.m_OldCellWidth = this.Width;
						this.m_bResize = true;
					}

					if (this.eHeaderType == EnumHeaderType.MHEaderRow)
					{
						if (this.MouseResizeable == true)
						{
							//save old size
							this.m_OldCellHeight = this.Height;
							this.m_bResize = true;
						}
					}
					this.SaveLocation(true);
				}

				//if mouse cursor is over the place where the element can be selected
				if (this.rcSelection.Contains(Pt))
				{
					//change state of selection
					if (this.Selected == true)
					{
						this.Selected = false;

						if (this.ItemUnSelectedEventHandler != null)
						{
							this.ItemUnSelectedEventHandler(this, null);
						}
					}
					else
					{
						this.Selected = true;

						if (this.ItemSelectedEventHandler != null)
						{
							this.ItemSelectedEventHandler(this, null);
						}
					}
				}
			}
		}

		private void LMSDataElement_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Point Pt = new Point(e.X, e.Y);
			Point NewPoint = this.PointToScreen(Pt);

			//if element is part of a header control
			if (this.IsHeaderElement == true)
			{
				//check wether mouse cursor is above element or not 
				if (this.rcSize.Contains(new Point(e.X, e.Y))
					&& this.MouseResizeable == true)
				{
					//set new cursor
					if (this.eHeaderType == EnumHeaderType.MHeaderColumn)
					{
						this.Cursor = Cursors.VSplit;
					}

					if (this.eHeaderType == EnumHeaderType.MHEaderRow)
					{
						this.Cursor = Cursors.HSplit;
					}
				}
				else
				{
					//set default cursor
					this.Cursor = Cursors.Arrow;
				}

				//if left  mouse button pressed and cursor is over element 
				if (e.Button == MouseButtons.Left)
				{
					//if mouse button left was pressed and startupoint is in resize area
					if (this.m_bResize == true)
					{
						if (this.eHeaderType == EnumHeaderType.MHeaderColumn)
						{
							//calculate difference between old point and new point
							this.Offset = NewPoint.X - this.m_OldMousePos.X;

							//calculate new size
							int newsize = this.m_OldCellWidth + this.Offset;

							//check size and set new size = new cell width
							if (newsize >= 5 && newsize != this.m_OldCellWidth)
							{
								this.Width = newsize;

								// At the minimum width the offset is reported as 0 to the changing
								// listeners.
								if (newsize == 5)
								{
									this.Offset = 0;
								}

								//some one wants to set size of all other cells
								if (this.PositionOrSizeChangingEventHandler != null)
								{
									this.PositionOrSizeChangingEventHandler(this, new EventArgs());
								}
							}
						}
						if (this.eHeaderType == EnumHeaderType.MHEaderRow)
						{
							//calculate difference between old point and new point
							this.Offset = NewPoint.Y - this.m_OldMousePos.Y;

							//calculate new size
							int newsize = this.m_OldCellHeight + this.Offset;

							//check size and set new size = new row height
							if (newsize >= 5)
							{
								this.Height = newsize;

								//some one wants to set size of all other cells
								if (this.PositionOrSizeChangingEventHandler != null)
								{
									this.PositionOrSizeChangingEventHandler(this, new EventArgs());
								}
							}
						}
					}
				}
			}
		}

		private void LMSDataElement_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//reset old mouse pos
			this.m_OldMousePos = new Point(0, 0);
			//release mouse capture
			this.Capture = false;

			// Only a drag that started in the resize strip raises the changed event; a plain click
			// does not.
			if (this.m_bResize == true)
			{
				this.m_bResize = false;

				if (this.PositionOrSizeChangedEventHandler != null)
				{
					this.PositionOrSizeChangedEventHandler(this, new EventArgs());
				}
				// Only runs after a drag that started in the resize strip; assumes the element has
				// a parent, since Parent is dereferenced without a check.
				this.Parent.Refresh();
			}

			// Offset is cleared after the changed event has fired, so listeners of that event
			// still see the last drag delta.
			this.Offset = 0;
		}

		private void LMSDataElement_MouseHover(object sender, System.EventArgs e)
		{
			//show tooltip if wanted and string cannot be displayed with its full size
			if (this.m_ToolTip != null)
			{
				if (this.IsTextVisible() == false)
				{
					// The tooltip is switched off when the full text fits, so it only appears for
					// cut-off text.
					this.m_ToolTip.Active = true;
					this.m_ToolTip.SetToolTip(this, this.Text);
				}
				else
				{
					this.m_ToolTip.Active = false;
				}
			}
		}

		private void LMSDataElement_ItemSaveLocationEventHandler(object sender, System.EventArgs e)
		{
			LMSDataElement.ItemSaveStateArgs args = (LMSDataElement.ItemSaveStateArgs)e;

			//save location if wanted
			if (args.bSaveState == true)
			{
				this.m_SavedLocation = this.Location;
			}
			else
			{
				this.m_SavedLocation = this.Location;
			}
		}

		#endregion handler

		/// <summary>
		/// used to send user defined custom data to the ItemSaveLocationEventHandler
		/// </summary>
		public class ItemSaveStateArgs : System.EventArgs
		{
			public bool bSaveState;
		}
	}
}
