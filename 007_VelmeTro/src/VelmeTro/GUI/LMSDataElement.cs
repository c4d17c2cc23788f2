using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using VelmeTro.General;
using VelmeTro.SubControls;


namespace VelmeTro.GUI
{
	/// <summary>
	/// Summary of the data element control.
	/// </summary>
	internal class LMSDataElement : Control, ILMSDataElement
	{

		#region stuff


		

		protected double m_Value;
		protected int m_iRow;
		protected int m_iColumn;
		/// <summary>
		/// -1 marks an element not used in a header.
		/// </summary>
		protected int m_HeaderIndex = -1;
		protected bool m_bHighlight;
		protected bool m_bSelected;
		protected bool m_bIsHeader;
		protected bool m_bMouseResizable;
		protected Color m_ColorText;
		protected Color m_ColorSelText;
		protected Color m_Color;
		protected Color m_ColorSelected;
		protected Color m_ColorHeader;
		protected Color m_ColorSelectedHeader;
		protected Rectangle rcSize;
		protected Rectangle rcSelection;
		protected Point m_OldMousePos;
		protected Point m_SavedLocation;
		protected int m_OldCellWidth;
		protected int m_OldCellHeight;
		private HorizontalAlignment m_ImageAlignment;
		private bool m_bWordWrap;
		private Bitmap m_Image;
		private static Font s_SaticFont8Reg = FontHelper.GetUnivers57Font(8f, FontStyle.Regular);
		/// <summary>
		/// A new element starts out as if last sorted descending.
		/// </summary>
		private SortDirections m_LastSortDirection = VelmeTro.SubControls.SortDirections.LMSSORT_DESCENDING;
		private bool m_bUseTooltip;
		private Rectangle m_rectText;
		private StringFormat m_TextFormat;
		private bool m_bResize;
		private int m_offset;
		private ContentAlignment m_TextAlignment = ContentAlignment.MiddleCenter;

		/// <summary>
		/// Tool tip to show text not visible
		/// </summary>
		protected ToolTip m_ToolTip;

		/// <summary>
		/// Data element header type
		/// </summary>
		private EnumHeaderType eHeaderType;

		

		#endregion

		#region Construction

		public LMSDataElement()
		{
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
		
			TextFormat = new StringFormat();
			// Reading Handle forces the window handle to be created here, so DPI can be read
			// before the control is shown.
			Graphics g = Graphics.FromHwnd(this.Handle);
			m_ToolTip = null;
			m_rectText = new Rectangle();
			m_Value = 0.0;
			// Sizes the cell to one inch wide and a quarter inch tall at the screen's DPI. At 96
			// DPI this gives 96 by 24 pixels.
			this.Width = (int)g.DpiX;
			this.Height = (int) (g.DpiY / 4);
			g.Dispose();
			// Text starts as the value 0.0 converted to a string.
			this.Text = m_Value.ToString();
			rcSize = new Rectangle(0, 0, 10, 10);
			rcSelection = new Rectangle();
			m_bHighlight = true;
			this.UseTooltip = false;

			this.IsHeaderElement = false;
			this.HeaderType = EnumHeaderType.None;
			this.Font = s_SaticFont8Reg;
			SetColorOptions();
			InstallStandardEvents();


		}

		public LMSDataElement(int iRow, int iCol, string strValue)
		{
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			Graphics g = Graphics.FromHwnd(this.Handle);
			m_rectText = new Rectangle();
			// This constructor sets the format field directly, while the other one goes through
			// the TextFormat property. Both leave a fresh StringFormat.
			m_TextFormat = new StringFormat();
			Width = (int)g.DpiX;
			Height = (int) (g.DpiY / 4);
			g.Dispose();
			Text = strValue;
		
			// This is overwritten when SetColorOptions runs below.
			BackColor = LMSColor.White;
			m_bHighlight = true;
			this.UseTooltip = false;

			this.IsHeaderElement = false;
			rcSize = new Rectangle(0, 0, 10, 10);
			rcSelection = new Rectangle();
			this.HeaderType = EnumHeaderType.None;
			m_iRow = iRow;
			m_iColumn = iCol;
			this.Font = s_SaticFont8Reg;
			SetColorOptions(); 
			InstallStandardEvents();
			

		}
		#endregion

		#region public events 


		/// <summary>
		/// Event handler that is invoked when the cell or the Row is selected by the user
		/// </summary>
		[Category("Action")]
		[Browsable(true)]
		[Description("Occurs when the control is selected")]
		public event EventHandler ItemSelectedEventHandler;

		/// <summary>
		/// event is invoked when the cell or the Row is deselected by the user
		/// </summary>
		[Category("Action")]
		[Browsable(true)]
		[Description("Occurs when the control is deselected")]
		public event EventHandler ItemUnSelectedEventHandler;
		

		/// <summary>
		/// Event is invoked when the position or the size of the control changes
		/// </summary>
		[Category("Action")]
		[Browsable(true)]
		[Description("Occurs when position or size is changing")]
		public event EventHandler PositionOrSizeChangingEventHandler;

		/// <summary>
		/// Event is invoked when the position or the size of the control has changed
		/// </summary>
		[Category("Action")]
		[Browsable(true)]
		[Description("Occurs when position or size changed")]
		public event EventHandler PositionOrSizeChangedEventHandler;
		
		
		/// <summary>
		/// Event is invoked when the position of the control is saved in a start drag & drop sequence
		/// </summary>
		[Browsable(false)]
		public event EventHandler ItemSaveLocationEventHandler;

		#endregion

		#region  protected methods



		/// <summary>
		/// Method to set the color options for the control
		/// </summary>
		private void SetColorOptions()
		{
			// Colours depend on Enabled, so this runs again whenever Enabled changes.
			LMSColor color = new LMSColor(Enabled);
			m_Color = color.GetWhite();
			BackColor = ColorBack;
			m_ColorSelected = color.GetCoralRed();
			m_ColorText = color.GetBlack();
			m_ColorHeader = color.GetGrayWhite();
			m_ColorSelectedHeader = color.GetAgateGray();
			m_ColorSelText = color.GetWhite();
		
			// The new colours only show after a repaint.
			Invalidate();
		}

		/// <summary>
		/// installs standard event handler
		/// </summary>
		private void InstallStandardEvents()
		{
			this.MouseDown += new MouseEventHandler(DataElement_MouseDown);
			this.MouseMove += new MouseEventHandler(LMSDataElement_MouseMove);
			this.MouseUp += new MouseEventHandler(LMSDataElement_MouseUp);
			this.MouseHover+=new EventHandler(LMSDataElement_MouseHover);
			this.ItemSaveLocationEventHandler+=new EventHandler(LMSDataElement_ItemSaveLocationEventHandler);

		}

		/// <summary>
		/// saves the state of the control in the state of it was not previously saved.
		/// </summary>
		/// <param name="bSave"></param>
		private void SaveLocation(bool bSave)
		{
			if (ItemSaveLocationEventHandler != null)
			{
				ItemSaveStateArgs args = new ItemSaveStateArgs();
				args.bSaveState = bSave;
				this.ItemSaveLocationEventHandler(this, args);
			}
		}

		/// <summary>
		/// tests if text is fully visible in the control rectangle
		/// </summary>
		/// <returns></returns>
		private bool IsTextVisible()
		{
			bool bRet = true;
			SizeF stringSize ;
			
			// Padding is removed on every side. A 100x24 text area leaves 96x20 for the text.
			SizeF containerSize = new SizeF( (float) (m_rectText.Width - this.CellPaddingSize *2), (float) (m_rectText.Height - this.CellPaddingSize *2));
			Graphics g = Graphics.FromHwnd(this.Handle);
         
			stringSize = g.MeasureString(this.Text, Font, new Point(this.CellPaddingSize, this.CellPaddingSize), TextFormat);
			g.Dispose();
			
			// Both comparisons are strict, so text that exactly fills the space counts as not
			// fully visible.
			if (!(containerSize.Width > stringSize.Width) || !(containerSize.Height > stringSize.Height))
			{
				
				bRet = false;
			}
			return bRet;
		}


		/// <summary>
		/// renders the image in an call;
		/// </summary>
		/// <param name="graphicsCell">Graphics objec where the image should be drawn</param>
		/// <param name="rectCell">The rectanlg inside this the image should be drawn</param>
		/// <param name="img">The image to render</param>
		/// <param name="alignment">alignment where the image should go</param>
		/// <returns>Returns remaning width area</returns>
		public virtual Rectangle DrawCellGraphic(Graphics graphicsCell, Rectangle rectCell, Image img,
			HorizontalAlignment alignment)
		{
			// Icon size plus padding on both sides. A 16x16 icon with padding 2 needs 20x20.
			int height = img.Height +(this.CellPaddingSize *2);
			int y= 0 ;
			int width = img.Width + this.CellPaddingSize * 2;
			// If the icon does not fit, nothing is drawn and the whole rectangle is left for the
			// text.
			if (width > rectCell.Width || height > rectCell.Height)
			{
				return rectCell;
			}
			int x = 0;
			if (alignment == HorizontalAlignment.Left)
			{
				y = rectCell.Y + CellPaddingSize + ((rectCell.Height - height)/2);
				x = rectCell.X + CellPaddingSize;
				graphicsCell.DrawImage(img, x, y);
				// Left alignment moves the text area past the icon. A 100 wide area at X 0 with a
				// 16 wide icon becomes X 20, width 80.
				rectCell.Width = rectCell.Width - (img.Width +CellPaddingSize *2);
				rectCell.X= rectCell.X + width;
				
			}
			else if (alignment == HorizontalAlignment.Center)
			{
				y = rectCell.Y + CellPaddingSize + ((rectCell.Height - height)/2);
				x = rectCell.X + CellPaddingSize + ((rectCell.Width - width) /2); 
				graphicsCell.DrawImage(img, x, y);
				// A centred icon takes up the whole width, so no horizontal space is left for
				// text.
				rectCell.Width = 0;
			}
			else if (alignment == HorizontalAlignment.Right)
			{
				y = rectCell.Y + CellPaddingSize + ((rectCell.Height - height)/2);
				x = rectCell.Right - width; 
				graphicsCell.DrawImage(img, x, y);
				// Right alignment keeps X and only reduces the width, so the text stays to the
				// left of the icon.
				rectCell.Width = rectCell.Width - width ;
			}
			return rectCell;
		}

		/// <summary>
		/// Draws the text in inside the data element cell
		/// </summary>
		/// <param name="graphicsCell">Graphics object where the text should be rendered</param>
		/// <param name="rectCell">The text retangle into this the text gets rendered</param>
		/// <param name="strCellText"> The callls text</param>
		/// <param name="alignment">alignmnet inside the rectangle</param>
		/// <param name="textColor">The color of the text</param>
		/// <param name="bSelected">indicates wether cell is in selected state or not</param>
		/// <param name="bWordWrap">indicates if word wrapping is on or off</param>
		public virtual void DrawCellText(Graphics graphicsCell, Rectangle rectCell, string strCellText, ContentAlignment alignment,
			Color textColor, bool bSelected, bool bWordWrap)
		{
			int maxWidth = rectCell.Width - (CellPaddingSize *2);
			int maxHeight = rectCell.Height - (CellPaddingSize * 2);
			SolidBrush brush = new SolidBrush(textColor);
			
			// TextFormat is shared and rewritten on every draw, so alignment and wrap flags set
			// from outside are overwritten here.
			TextFormat.Alignment = StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(alignment);
			TextFormat.LineAlignment = StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(alignment);
			if (bWordWrap)
			{
				//just word wrap
				TextFormat.FormatFlags = 0;
				SizeF stringSize = graphicsCell.MeasureString(strCellText, Font, new Point(CellPaddingSize, CellPaddingSize), TextFormat);
			
			}
			else
			{
				// no word wrap 
				TextFormat.FormatFlags = StringFormatFlags.NoWrap;
				SizeF stringSize = graphicsCell.MeasureString(strCellText, Font, new Point(CellPaddingSize, CellPaddingSize), TextFormat);
			
				// Text is shortened only in no-wrap mode. Wrapped text is drawn as it is and is
				// clipped by the rectangle.
				if (stringSize.Width > maxWidth)
				{
				
					strCellText = StringHelpers.TruncateString(strCellText, maxWidth, graphicsCell, Font);
				}
			
			}

			graphicsCell.DrawString(strCellText, Font, brush , rectCell, TextFormat);
			brush.Dispose();

		}
		#endregion

		#region overrides from control

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			LMSColor color = new LMSColor(this.Enabled);
			
			Graphics g = e.Graphics;
			g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
			// The text rectangle is reset to the full client area on every paint, because
			// DrawCellGraphic hands back a shrunken copy once an icon is drawn.
			m_rectText.Location = new Point(this.ClientRectangle.X,this.ClientRectangle.Y);
			m_rectText.Size = new Size(this.ClientRectangle.Width, this.ClientRectangle.Height);
			
			if (this.IconImage != null)
			{
				// The icon is always placed on the left here, whatever ImageAlignment holds. Text
				// then goes into the space the icon leaves.
				m_rectText = this.DrawCellGraphic(g ,m_rectText, this.IconImage, HorizontalAlignment.Left);
			}
			
			if (Selected)
			{
				this.DrawCellText(g, m_rectText, Text, this.TextAlignment, this.ColorSelText, false, this.WordWrap);
			}
			else
			{
				this.DrawCellText(g, m_rectText, Text, this.TextAlignment, this.ColorText, false, this.WordWrap);
			}
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			this.SetColorOptions(); 
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			if (HeaderType == EnumHeaderType.xHeader)
			{
				// Header cells get a 5 pixel grip strip. For column headers it runs down the right
				// edge, for row headers along the bottom. The selection area is shrunk by the
				// grip's width or height.
				rcSize.Location = new Point(this.ClientRectangle.Right - 5, this.ClientRectangle.Top);
				rcSize.Size = new Size(5, this.ClientRectangle.Height);
				rcSelection.Width = this.Width - rcSize.Width;
			}
			if (HeaderType == EnumHeaderType.yHeader)
			{
				rcSize.Location = new Point(this.ClientRectangle.Left , this.ClientRectangle.Bottom - 5);
				rcSize.Size = new Size(this.Width, 5);
				rcSelection.Height = this.Height - rcSize.Height;
			}
			if (HeaderType == EnumHeaderType.None)
			{
				// Ordinary cells use the whole client area for selection and have no working grip.
				this.rcSelection = this.ClientRectangle;
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
		}
		#endregion 

		#region public properties
		[Browsable(false)]
		public bool MouseResizeable
		{
			get {return m_bMouseResizable;}
			set{m_bMouseResizable = value; }
		}

		
		[Browsable(false)]
		public int WidthCell
		{
			get
			{
				return this.Width;
			}
			set
			{
				// Setting the same size does nothing and raises no event.
				if (value != this.Width)
				{
					SaveLocation(true);
					// Offset records the change before it is applied. Going from 80 to 100 gives
					// 20.
					Offset = value - this.Width;
					this.Width = value;
					if (this.PositionOrSizeChangedEventHandler != null)
					{
						this.PositionOrSizeChangedEventHandler(this, new EventArgs());
					}
				}
				
			}
			
		}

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
					SaveLocation(true);
					Offset = value - this.Height;
					this.Height = value;
					if (this.PositionOrSizeChangedEventHandler != null)
					{
						this.PositionOrSizeChangedEventHandler(this, new EventArgs());
					}
				}
			}
		}

		[Browsable(false)]
		[Description("Last time sort was done, which direction.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SortDirections LastSortState
		{
			get{return m_LastSortDirection;}
			set{m_LastSortDirection = value;}
		}
		[Browsable(false)]
		public string CellText
		{
			get
			{
				return this.Text;
			}
			set
			{
				 this.Text = value;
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
				eHeaderType = value;
				// These are the same rectangle rules as in OnResize. Changing the header type
				// without a resize still rebuilds the grip.
				if (HeaderType == EnumHeaderType.xHeader)
				{
					rcSize.Location = new Point(this.ClientRectangle.Right - 5, this.ClientRectangle.Top);
					rcSize.Size = new Size(5, this.ClientRectangle.Height);
					rcSelection.Width = this.Width - rcSize.Width;
				}
				if (HeaderType == EnumHeaderType.yHeader)
				{
					rcSize.Location = new Point(this.ClientRectangle.Left , this.ClientRectangle.Bottom - 5);
					rcSize.Size = new Size(this.Width, 5);
					rcSelection.Height = this.Height - rcSize.Height;
				}
				if (HeaderType == EnumHeaderType.None)
				{
					this.rcSelection = this.ClientRectangle;
				}
			}
		}

		/// <summary>
		/// gets/ sets the saved location for the control
		/// </summary>
		[Browsable(false)]
		public Point LocationSaved
		{
			get{return m_SavedLocation;}
			set{m_SavedLocation = value;}
		}
		/// <summary>
		/// gets/ sets the value of the control<br></br>
		/// </summary>
		[Category("LMSOptions")]
		[Description(" The value of the data element")]
		[Browsable(false)]
		public double Value
		{
			get{return m_Value;}
			set{m_Value = value;}
		}

		/// <summary>
		///gets/ sets the row index value of the control
		/// </summary>
		[Category("LMSOptions")]
		[Browsable(false)]
		[Description(" The row index in a matrix")]
		public int RowIndex
		{
			get{return m_iRow;}
			set{m_iRow = value;}
		}
		/// <summary>
		/// gets/ sets the column index value of the control
		///
		/// </summary>
		[Category("LMSOptions")]
		[Browsable(false)]
		[Description(" The column index in a matrix")]
		public int ColumnIndex
		{
			get{return m_iColumn;}
			set{m_iColumn = value;}
		}

		/// <summary>
		/// gets/ sets the index number of the data elemt if the element is used as a header element
		/// otherwise the value is undefined
		/// </summary>
		[Category("LMSOptions")]
		[Browsable(false)]
		[Description(" The index of the data element when used in a header control")]
		public int HeaderIndex
		{
			get{return m_HeaderIndex;}
			set{m_HeaderIndex = value;}
		}
		/// <summary>
		/// gets/ sets the highlight state for a control
		/// </summary>
		[Category("LMSOptions")]
		[Browsable(false)]
		[Description("Indicates wether the control is highlighted or not")]
		public bool Highlighted
		{
			get{return m_bHighlight;}
			set{m_bHighlight = value;}
		}
		
		/// <summary>
		/// gets/ sets if a control is part of a header control or not
		/// </summary>
		[Category("LMSOptions")]
		[Browsable(false)]
		[Description("Indicates wether the control is part of a header control")]
		public bool IsHeaderElement
		{
			get{return m_bIsHeader; }
			set{
				m_bIsHeader = value;
				// Turning the header flag off does not restore the normal background.
				if (value)
				{
					BackColor = ColorHeader;
				}
			}
		}

		/// <summary>
		/// gets/ sets the flag usToolTip
		/// </summary>
		[Category("LMSOptions")]
		[Browsable(false)]
		[Description("Indicates wether a tooltip is shown or not when text can not be displayed with its full size")]
		public bool UseTooltip
		{
			get{ return m_bUseTooltip; }
			set
			{
				m_bUseTooltip = value;
				if (value)
				{
					// The tooltip is created only once and reused on later enables.
					if (this.m_ToolTip == null)
					{
						m_ToolTip = new ToolTip();
						m_ToolTip.AutoPopDelay = 5000;
						m_ToolTip.InitialDelay = 300;
						m_ToolTip.ReshowDelay = 500;
					}
				}
				else
				{
					if (m_ToolTip != null)
					{
						m_ToolTip.Dispose();
						m_ToolTip = null;
					}
				}
			}
		}

		/// <summary>
		/// gets/ sets the ofset of the control if it is resized
		/// </summary>
		[Category("LMSOptions")]
		[Browsable(false)]
		[Description("The amount of pixel the control's size changed")]
		public int Offset
		{
			get{return m_offset;}
			set{m_offset = value;}
		}

		/// <summary>
		/// gwts/ sets the string format option
		/// </summary>
		[Category("LMSOptions")]
		[Browsable(false)]
		[Description("Sets the string format options")]
		public StringFormat TextFormat
		{
			get{return m_TextFormat;}
			set{m_TextFormat = value;}
		}
		/// <summary>
		/// gets/ sets the background color of the control
		/// </summary>
		[Category("LMSOptions")]
		[Browsable(false)]
		[Description("Backround color of control")]
		public Color ColorBack
		{
			get {return  m_Color;}
			set {
				m_Color = value;
				Invalidate();
			}
		}
		/// <summary>
		/// gets/ sets the selection color of the control
		/// </summary>
		[Category("LMSOptions")]
		[Browsable(false)]
		[Description("The color of the element when it is selected")]
		public Color ColorSelected
		{
			get {return  m_ColorSelected;}
			set {m_ColorSelected = value;}
		}
		/// <summary>
		/// gets/ sets the font color of the control
		/// </summary>
		[Category("LMSOptions")]
		[Browsable(false)]
		[Description("Sets the text color")]
		public Color ColorText
		{
			get {return  m_ColorText;}
			set {
				m_ColorText = value;
				Invalidate();
			}
		}

		/// <summary>
		/// gets/ sets the color of a eleemnt that is used in a header
		/// </summary>
		[Category("LMSOptions")]
		[Browsable(false)]
		[Description("Sets the color of the element which is used when the element is part of a header")]
		public Color ColorHeader
		{
			get {return  m_ColorHeader;}
			set 
			{
				m_ColorHeader = value;
				Invalidate();
			}
		}

		/// <summary>
		/// gets/ sets the color of the text when the element is in selected state
		/// </summary>
		[Category("LMSOptions")]
		[Browsable(false)]
		[Description("Sets the color of the text when element is in selected state")]
		public Color ColorSelText
		{
			get {return  m_ColorSelText;}
			set {
				m_ColorSelText = value;
				Invalidate();
			}
		}
		/// <summary>
		/// gets/ sets the selection color for elements which are part of a header (ie header elements)
		/// </summary>
		[Category("LMSOptions")]
		[Browsable(false)]
		[Description("Sets the selection color when the element is part of a header")]
		public Color ColorSelectedHeader
		{
			get {return  m_ColorSelectedHeader;}
			set {m_ColorSelectedHeader = value;}
		}
		/// <summary>
		/// gets/ sets the selected state
		/// </summary>
		[Browsable(false)]
		public bool Selected
		{
			get {return m_bSelected;} 
			set {
				m_bSelected = value;
				if (value)
				{
					// With Highlighted off, selecting changes the state but keeps the current
					// background.
					if (this.Highlighted)
					{
						
						if (this.IsHeaderElement)
						{
							this.BackColor = ColorSelectedHeader;
						}
						else
						{
							this.BackColor = ColorSelected;
						}
					}
				}
				else
				{
					if (this.IsHeaderElement)
					{
						this.BackColor = ColorHeader;
					}
					else
					{
						this.BackColor = ColorBack;
					}
				}
			}
		}
		[Browsable(false)]

		public Bitmap IconImage
		{
			get{return m_Image;}
			set
			{
				m_Image = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the image align for the sub item.
		/// </summary>
		[Category("LMSOptions")]
		[Browsable(true)]
		[Description("Image info for the sub item.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public HorizontalAlignment ImageAlignment
		{
			get{return m_ImageAlignment;}
			set
			{
				if (m_ImageAlignment != value)
				{
					m_ImageAlignment = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the text align in the column header.
		/// </summary>
		[Browsable(true)]
		[Description("Text alignment inside column header.")]
		public ContentAlignment TextAlignment
		{
			get{return m_TextAlignment;}
			set{m_TextAlignment = value;}
		}

		/// <summary>
		/// Gets CellPaddingSize
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Cell padding area")]
		public int CellPaddingSize
		{
			// Padding is fixed at 2 pixels. Text and icon layout both rely on it.
			get{return 2;}
		}
	
		/// <summary>
		/// Gets or sets word wrap option
		/// </summary>
		[Browsable(false)]
		public bool WordWrap
		{
			get{return m_bWordWrap;}
			set
			{
				m_bWordWrap = value;
			
				// At design time the parent is redrawn as well so the wrap change shows at once.
				if (this.DesignMode && this.Parent != null)
				{
					this.Parent.Invalidate(true);
				}
			}
		}
	


			#endregion
		
		#region Event handler functions
		private void DataElement_MouseDown(object sender, MouseEventArgs e)
		{

			LMSColor color = new LMSColor(Enabled);
			Point mouse = new Point(e.X, e.Y);
			// Capturing the mouse keeps move and up events arriving while a resize drag leaves the
			// control.
			this.Capture = true;
			
			this.Focus();
			// The drag start is kept in screen coordinates. Client coordinates would shift as the
			// control itself changes size under the cursor.
			this.m_OldMousePos = PointToScreen(new Point(e.X, e.Y));
			//check if left button is pressed
			if (e.Button == MouseButtons.Left)
			{
				//Test if resize is beeing dragged
				if (rcSize.Contains(mouse) && this.MouseResizeable)
				{
					if (eHeaderType == EnumHeaderType.xHeader)
					{
						this.m_OldCellWidth = this.Width;
						m_bResize = true;
					}
					if (eHeaderType == EnumHeaderType.yHeader && this.MouseResizeable)
					{
						this.m_OldCellHeight = this.Height;
						m_bResize = true;
					}
					// The location is stored before any resize, so LocationSaved holds the
					// position from before the drag.
					SaveLocation(true);


				}
				//Test if selection area is modified
				if (rcSelection.Contains(mouse))
				{
					// Each left click inside the selection area flips the selected state and
					// raises the event that matches the new state.
					if (Selected)
					{
						Selected = false;

						//ItemUnselected
						if (this.ItemUnSelectedEventHandler != null)
						{
							this.ItemUnSelectedEventHandler(this, null);
						}
					}
					else
					{
						Selected = true;
						//ItemSElected
						if (this.ItemSelectedEventHandler != null)
						{
							this.ItemSelectedEventHandler(this, null);
						}
					}
				}
			}
			
		}
		
		private void LMSDataElement_MouseMove(object sender, MouseEventArgs e)
		{
			Point mouse = new Point(e.X, e.Y);
			Point mouseMoveNew = PointToScreen(mouse);
			// check wether this element is part of a header or not
			if (this.IsHeaderElement)
			{
				// check if mouse is over the resize rectangle
				if (rcSize.Contains(new Point(e.X,e.Y)) && this.MouseResizeable)
				{
					// set cursor according to header type
					if (eHeaderType == EnumHeaderType.xHeader)
					{
						Cursor = Cursors.VSplit;
					}
					if (eHeaderType == EnumHeaderType.yHeader)
					{
						Cursor = Cursors.HSplit;
					}

				}
				else
				{
					Cursor = Cursors.Arrow;
				}
				//check if button left is pressed
				if (e.Button != MouseButtons.Left) return;

				//Check if resize rectangle
				if (m_bResize)
				{
					
					//check header type
					if (eHeaderType == EnumHeaderType.xHeader)
					{
						
						// The offset is the total mouse travel since the button went down, not the
						// step since the last move. It is added to the width saved at the start.
						this.Offset = mouseMoveNew.X - m_OldMousePos.X;
						int newWidth = this.m_OldCellWidth + Offset;
						// Widths below 5 pixels are refused. Example: start width 80 and a move of
						// -78 gives 2, so the width stays as it was.
						if (newWidth >=5 && newWidth != this.m_OldCellWidth)
						{
							this.Width = newWidth;
							// Reaching the 5 pixel minimum clears Offset.
							if (newWidth == 5)
							{
								Offset = 0;
							}
							if (this.PositionOrSizeChangingEventHandler != null)
							{
								this.PositionOrSizeChangingEventHandler(this, new EventArgs());
							}
						}
					}
					if (eHeaderType == EnumHeaderType.yHeader)
					{
						this.Offset = mouseMoveNew.Y - m_OldMousePos.Y;
						int newHeight = this.m_OldCellHeight + Offset;
						// Row height uses the same 5 pixel minimum, without the extra checks used
						// for width.
						if (newHeight >=5)
						{
							this.Height = newHeight;
							if (this.PositionOrSizeChangingEventHandler != null)
							{
								this.PositionOrSizeChangingEventHandler(this, new EventArgs());
							}
						}
					}

				}
			}
		}

		private void LMSDataElement_MouseUp(object sender, MouseEventArgs e)
		{
			// The drag start is cleared and capture released on every button release, whether or
			// not a resize happened.
			m_OldMousePos = new Point(0,0);
			this.Capture = false;

			if (m_bResize)
			{
				m_bResize = false;

				if (PositionOrSizeChangedEventHandler != null)
				{
					this.PositionOrSizeChangedEventHandler(this, new EventArgs());
				}
				// The parent is redrawn only after a resize ends. During the drag only the
				// Changing event is raised.
				this.Parent.Refresh();
			}
			// Offset is cleared after the Changed event, so handlers of that event still see the
			// last drag's offset.
			Offset = 0;
			
			
		}


		/// <summary>
		/// shows a tool tip with the text when the text is not fully visible
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LMSDataElement_MouseHover(object sender, EventArgs e)
		{
			// The tooltip exists only while UseTooltip is on. Each hover decides again whether to
			// show it, so a change in text or size takes effect on the next hover.
			if (m_ToolTip != null)
			{
				if (!this.IsTextVisible())
				{
					m_ToolTip.Active= true;
					// The tooltip takes the text as it is at hover time.
					m_ToolTip.SetToolTip(this, this.Text);
				}
				else
				{
					m_ToolTip.Active = false;
				}
			}
		}

		/// <summary>
		/// the the state of the control if the position is changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LMSDataElement_ItemSaveLocationEventHandler(object sender, EventArgs e)
		{
			// The cast expects ItemSaveStateArgs. SaveLocation always sends that type.
			ItemSaveStateArgs eArgs = (ItemSaveStateArgs)e;
			// Both branches store the current Location, so the flag does not change the outcome
			// here.
			if (eArgs.bSaveState)
			{
				m_SavedLocation = this.Location;
			}
			else
			{
				m_SavedLocation = this.Location;
			}
		}
		#endregion

		#region SubClasses
		/// <summary>
		/// Single Class to store state if the event ItemSaveLocationEventHandler is invoked
		/// </summary>
		public class ItemSaveStateArgs:EventArgs
		{
			/// <summary>
			/// Status wether the position is saved or not
			/// </summary>
			public bool bSaveState;

		}
		#endregion


	}
}
