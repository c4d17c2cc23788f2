using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

using VelmeTro.General;
using VelmeTro.Drawing;
using VelmeTro.SubControls;
using System.Drawing.Imaging;

namespace VelmeTro.GUI
{
	/// <summary>
	/// LMSForm is used as the basis for the connect realtime GUI. 
	/// </summary>
	[System.ComponentModel.ToolboxItem(true)]
	public class LMSForm : VelmeTro.SubControls.ShadowedWindow
	{
		/// The font of the title.
	    protected System.Drawing.Font m_Font;
		/// Caption height in case of no HelpIcon property is used.
		protected int m_CaptionHeight;
		/// Area of position and size of the caption.
		protected Region CaptionRegion = null;
		/// The radius of the rounded rectangle.
	    protected int m_nRadius = 20;
		/// Space between the three title buttons.
        protected int cxSpace;
		/// Sets the title, or caption.
        protected StringFormat sf;
		/// Sets the visibility color of the header.
		protected Color m_TransparentColor;
		/// Area of position and size of the title, or caption.
		protected Rectangle RectCaptionText;
		/// Creates an area allowing to resize the form; here at the bottom-right corner.
		protected Rectangle ResizeRect = new Rectangle();
		/// Sets padding for the mouse within the control boundaries.
	    protected Point mouseOffset = new Point(0, 0);
		/// Gets or sets and sets the caption header rectangle.
		protected Rectangle CaptionRect;
		/// Sets or gets wether the user is dragging the form across the screen.
		protected bool DragState = false;
		/// Sets or gets wether the user is using the resizing icon.
		protected bool ResizeState = false;
		/// Sets or gets wether the user just picked up or dropped the form.
		protected bool ResizeCaptured = false;
		/// Sets or gets wether the form is resizeable or not.
		protected bool m_bResize = true;
		/// The minimal size of the form.
		protected int MinWidth;
		///Sets wether the TransparentColor shall be ignored or not.
		private bool m_bUseBackColor = false;
		/// Sets wether the caption border line shall be visible or not.
		private bool m_bCaptionLine = true;
		/// Sets wether the LMSForm has a minimize button or not.
		protected PictureBox MinimizeBtnBox;
		/// Sets wether the LMSForm has a maximize button or not.
		protected PictureBox MaximizeBtnBox;
		/// Sets wether the LMSForm has a close button or not.
		protected PictureBox CloseBtnBox;
		/// Sets wether the caption text shall be centered.
		protected StringAlignment m_CaptionTextStringAlignment;
		/// Sets wether the caption text shall be vertically centered.
		protected StringAlignment m_CaptionTextLineAlignment;
		/// Sets or gets the font of the caption text.
		protected System.Drawing.Font FontCaptionText;
		/// Sets or gets the pen that draws the border of the form.
		private Pen BorderStyle;

		/// Gets or sets the ContextMenu that will be displayed when the panel is right clicked.
		private RALVONOContextMenu m_ContextMenu;
		/// Sets wether the LMSForm has a q-mark or not.
		private Image m_HelpImage;
		/// Sets wether if the user clicked on the q-mark of the LMSForm.
		private Rectangle m_HelpRect = new Rectangle();
		private bool m_bHelpIcon;
		private bool m_bMouseOver;
		private string m_HelpURL;
		private string m_HelpNavigator;

		/// <summary>
		/// Executes if the help icon was clicked. 
		/// </summary>
		/// <remarks>
		/// A questionmark icon appears in LMSForms when the HelpIcon property was
		/// TRUE.
		/// </remarks>
		[Category("Action")]
		[Description("Event fired if the help icon was clicked.")]
		[Browsable(true)]
		public event EventHandler HelpClicked;

		/// <summary>
		/// Required by the designer.
		/// </summary>
		private void InitializeComponent()
		{
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "LMSForm";
            this.Text = "LMSForm";
            this.Resize += new System.EventHandler(this.LMSForm_Resize);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LMSForm_MouseDown);
            this.Load += new System.EventHandler(this.LMSForm_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LMSForm_MouseUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LMSForm_MouseMove);
            this.MouseLeave += new System.EventHandler(this.LMSForm_MouseLeave);

		}
		
		/// <summary>
		/// Standard constructor for the LMSForm. 
		/// </summary>
		/// <remarks> 
		/// </remarks> 
		/// <example> 
		/// The LMSForm is used to implement a subwindow in connect realtime which has
		/// members like a caption bar, minimize and maximize knob, and a close knob.
		/// </example>
		public LMSForm() 
		{			
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);     

			// The button boxes must exist before InitializeComponent hooks the Resize handler, and
			// before the CloseButton, MaximizeButton and MinimizeButton setters below run. Both
			// dereference the boxes.
			CreateFormIcons();
			InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.None;

			// Set Buttons
			CloseButton = MaximizeButton = MinimizeButton = true;

			this.BackColor = LMSColor.GrayWhite;

			// Set Transparency of the whole control
			m_TransparentColor = System.Drawing.Color.Transparent;

			// Set caption header height
			m_CaptionHeight = 20;
			// This spacing is set after CreateFormIcons has already run. The first placement there
			// uses zero, and the Resize handler places the boxes again.
			cxSpace = 5;

			// Set caption header
			Text = ResourceObjects.Instance.GetString("Form");

			// Set caption header rectangle
			CaptionRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, 20);

			// Set Text in the middle of the caption header
			CaptionTextLineAlignment = StringAlignment.Center;

			// Set Text on the right position of the caption header
			CaptionTextStringAlignment = StringAlignment.Near;

			// Set Font
			FontCaptionText = FontHelper.GetUnivers57Font(8, FontStyle.Regular);

			// Set global Font 
			Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);

            // create Helper rectangle for resizing the form
            ResizeRect = new Rectangle(this.Width - 15, this.Height - 15, 15, 15);

			Resizeable = true;

			// For example, with 12-pixel buttons and an 8-point font this is 9 + 36 + 20 + 20 + 10
			// + 40 = 135 pixels. The minimum height is 20 + 10 = 30.
			MinWidth = 9 + 3 * CloseBtnBox.Width + 20 + 20 + 10 + (5 * (int)Font.Size);
			this.MinimumSize = new Size(MinWidth, m_CaptionHeight + 10);

			BorderStyle = new Pen(Color.Black);
		}

		/// <summary>
		/// Sets if a help icon shall be displayed and what the jump command will be if
		/// the user clicks on it. 
		/// </summary>
		/// <remarks> 
		/// A questionmark icon will be shown in the menu bar of the LMSForm class. The
		/// questionmark should open a howto or how it works section of a helpfile which
		/// should be included by the .chm-Extension. 
		/// To compile .chm helpfiles a special compiler has to be installed on the
		/// developing machine.
		/// </remarks> 
		/// <example> 
		/// LinkHelp("qa/w0agrqrj.chm","::/SampleControl.html"); 
		/// </example>
		/// 
		public void LinkHelp(string Navigator)
		{
			LinkHelp(LMSHelp.GetHelpPath(), Navigator);
		}

		public void LinkHelp(string URL, string Navigator)
		{
			m_HelpURL = URL;
			m_HelpNavigator = Navigator;
			// Turning the icon on repaints the form at once.
			HelpIcon = true;
		}

		/// <summary> 
		/// Gets the border style of the form; it is always none.
		/// </summary>
		[Bindable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public FormBorderStyle FormBorderStyle
		{
			// The getter always reports None, whatever was passed to the setter.
			get
			{
				// Don't allow other border style than none.
				return FormBorderStyle.None;
			}
			set
			{
				// The value is still forwarded to the base form.
				base.FormBorderStyle = value;
			}
		}

		#region Window
		/// <summary>
		/// Paints area of the complete panel slice.
		/// </summary>
		protected override GraphicsPath PreparePath()
		{
			return Regions.PathOfRoundedRect(ClientRectangle, new Size(m_nRadius, m_nRadius));
		}
		#endregion


		#region OnMouseMove
		/// <summary>
		/// Sets the mouse cursor while it is over the help icon.
		/// </summary>
		protected override void  OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			bool test = false;
			// watch over the help button
			if (m_HelpRect.Contains (e.X,e.Y))
			{
				test = true;
			}

			// The cursor changes only when the pointer crosses the icon boundary, not on every
			// move.
			if ((!m_bMouseOver))
			{
				if (test)
				{
					this.m_bMouseOver = true;
					Cursor = Cursors.Hand;
				}
			}

			if (m_bMouseOver && !test)
			{
				m_bMouseOver = false;
				Cursor = Cursors.Default;
			}
		}

				
		protected override void OnMouseDown(MouseEventArgs e) 
		{
			base.OnMouseDown (e);
			// The icon flag is checked as well, because the stored hit rectangle keeps its last
			// painted position after HelpIcon is turned off.
			if (m_bHelpIcon && m_HelpRect.Contains (e.X,e.Y) && e.Button == MouseButtons.Left) 
			{ 
				SendHelpClickedEvent();
			}

		}
		#endregion

		#region Private Methods
		private void CreateWindowRegion()
		{
			CaptionRegion = new Region();

			Rectangle r = this.ClientRectangle;

			// The same rounded path is kept for painting and also applied as the window region,
			// which clips everything outside it.
			SetPath(Regions.PathOfRoundedRect(r, new Size(m_nRadius, m_nRadius)));
			// Set the general region area
			this.Region = Regions.RegionOfRoundedRect(r, new Size(m_nRadius, m_nRadius));

			// Set the caption region area
			Rectangle rcCaption = new Rectangle(r.X + 1, r.Y + 1, r.Width - 2, m_CaptionHeight - 1);
			// Only the top corners are rounded. DrawHelpIcon measures the icon position from this
			// region's bounds.
			CaptionRegion = Regions.RegionOfSpecialRoundedRect(rcCaption, new Size(m_nRadius, m_nRadius), RoundedCorner.Top);
		}

		/// <summary>
		/// Creates the minimize, maximize and close button icon in OnLoad status.
		/// </summary>
		protected void CreateFormIcons()
		{
			// Create instances of the PictureBox
			MinimizeBtnBox = new PictureBox();
			MaximizeBtnBox = new PictureBox();
			CloseBtnBox = new PictureBox();

			// Set CloseButton position and properties
			CloseBtnBox.Anchor = System.Windows.Forms.AnchorStyles.Top  | System.Windows.Forms.AnchorStyles.Right;
			CloseBtnBox.Cursor = System.Windows.Forms.Cursors.Hand;
			CloseBtnBox.Location = new System.Drawing.Point(ClientRectangle.Width - cxSpace - 16, ClientRectangle.Top + 5);
			CloseBtnBox.Name = "CloseBtnBox";
			CloseBtnBox.Size = new System.Drawing.Size(12, 12);
			CloseBtnBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			CloseBtnBox.TabIndex = 6;
			CloseBtnBox.TabStop = false;

			// Add event handlers executed on clicking and moving the mouse over the button controls
			CloseBtnBox.Click +=new EventHandler(CloseBtnBox_Click);
			CloseBtnBox.MouseMove +=new MouseEventHandler(CloseBtnBox_MouseMove);
			CloseBtnBox.MouseLeave +=new EventHandler(CloseBtnBox_MouseLeave);
			CloseBtnBox.Paint +=new PaintEventHandler(CloseBtnBox_Paint);

			// Set MaximizeButton position and properties
			MaximizeBtnBox.Anchor = System.Windows.Forms.AnchorStyles.Top  | System.Windows.Forms.AnchorStyles.Right;
			// At this point MaximizeBtnBox still has its default width, because its size is set on
			// the next lines.
			MaximizeBtnBox.Location = new System.Drawing.Point(CloseBtnBox.Left - cxSpace -MaximizeBtnBox.Width, ClientRectangle.Top + 5);
			MaximizeBtnBox.Name = "MaximizeBtnBox";
			MaximizeBtnBox.Size = new System.Drawing.Size(12, 12);
			MaximizeBtnBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			MaximizeBtnBox.TabIndex = 5;
			MaximizeBtnBox.TabStop = false;

			// Add event handlers executed on clicking and moving the mouse over the button controls
			MaximizeBtnBox.Click +=new EventHandler(MaximizeBtnBox_Click);
			MaximizeBtnBox.MouseMove +=new MouseEventHandler(MaximizeBtnBox_MouseMove);
			MaximizeBtnBox.MouseLeave +=new EventHandler(MaximizeBtnBox_MouseLeave);
			MaximizeBtnBox.Paint +=new PaintEventHandler(MaximizeBtnBox_Paint);

			// Set MinimizeButton position and properties
			MinimizeBtnBox.Anchor = System.Windows.Forms.AnchorStyles.Top  | System.Windows.Forms.AnchorStyles.Right;
			MinimizeBtnBox.Location = new System.Drawing.Point(MaximizeBtnBox.Left - cxSpace - MinimizeBtnBox.Width, ClientRectangle.Top + 5);
			MinimizeBtnBox.Name = "MinimizeBtnBox";
			MinimizeBtnBox.Size = new System.Drawing.Size(12, 12);
			MinimizeBtnBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			MinimizeBtnBox.TabIndex = 4;
			MinimizeBtnBox.TabStop = false;

			// Add event handlers executed on clicking and moving the mouse over the button controls
			MinimizeBtnBox.Click +=new EventHandler(MinimizeBtnBox_Click);
			MinimizeBtnBox.MouseMove +=new MouseEventHandler(MinimizeBtnBox_MouseMove);
			MinimizeBtnBox.MouseLeave +=new EventHandler(MinimizeBtnBox_MouseLeave);
			MinimizeBtnBox.Paint +=new PaintEventHandler(MinimizeBtnBox_Paint);

			Controls.Add(CloseBtnBox);
			Controls.Add(MaximizeBtnBox);
			Controls.Add(MinimizeBtnBox);

			// Create the Help-Butten image
			m_HelpImage = VelmeTro.General.ResourceObjects.Instance.GetBitmap("Help");
		}

		private void SendHelpClickedEvent()
		{
			// A navigator set through LinkHelp opens the help file, and in that case HelpClicked
			// is not raised. The event fires only while the navigator is null.
			if ( m_HelpNavigator != null )
			{
				//Launch the HTML Help Window
				Help.ShowHelp (null,m_HelpURL, m_HelpNavigator);
			}
			else 
			{
				// Raise the HelpClicked event
				if (HelpClicked != null) 
				{
					HelpClicked(this, new EventArgs());
				}
			}
		}
		#endregion
	
		#region Form: mouse and position events
		private void LMSForm_Resize(object sender, System.EventArgs e)
		{
			CaptionRect = new Rectangle(ClientRectangle.X,ClientRectangle.Y,ClientRectangle.Width,20);

			// Width and Height equal the client size here, because the form has no border. The
			// grip is the bottom-right 15 by 15 square.
			ResizeRect = new Rectangle(this.Width - 15, this.Height - 15, 15, 15);

			// Each box is placed relative to the one on its right, so this order matters. With a
			// 200-pixel client width and cxSpace 5, close sits at x = 179, maximize at 162 and
			// minimize at 145.
			CloseBtnBox.Location = new System.Drawing.Point(ClientRectangle.Width - cxSpace - 16, ClientRectangle.Top + 5);
			MaximizeBtnBox.Location = new System.Drawing.Point(CloseBtnBox.Left - cxSpace -MaximizeBtnBox.Width, ClientRectangle.Top + 5);
			MinimizeBtnBox.Location = new System.Drawing.Point(MaximizeBtnBox.Left - cxSpace - MinimizeBtnBox.Width, ClientRectangle.Top + 5);

			// The boxes are forced back to 12 by 12 in case the resize changed them.
			if ((CloseBtnBox.Size.Width != 12) || (CloseBtnBox.Height != 12))
			{
				CloseBtnBox.Size = new Size(12, 12);
			}
			if ((MaximizeBtnBox.Size.Width != 12) || (MaximizeBtnBox.Height != 12))
			{
				MaximizeBtnBox.Size = new Size(12, 12);
			}
			if ((MinimizeBtnBox.Size.Width != 12) || (MinimizeBtnBox.Height != 12))
			{
				MinimizeBtnBox.Size = new Size(12, 12);
			}

			// The rounded window region and caption region are rebuilt after every resize, so the
			// clipped shape follows the new size.
			CreateWindowRegion();
  		}

		private void LMSForm_Load(object sender, System.EventArgs e)
		{			
			// Builds the regions once before the first paint. CaptionRegion has no real bounds
			// until then.
			CreateWindowRegion();
		}


		/// <summary>
		/// Sets MouseDown behavior of form
		/// </summary>
		private void LMSForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && CaptionRect.Contains(e.X, e.Y))
			{
				// The offset is stored negated. Adding it to the screen cursor position gives the
				// new form location, so the grab point stays under the cursor. This relies on the
				// client origin coinciding with the form origin, which holds with no border.
				mouseOffset.X = -e.X;
				mouseOffset.Y = -e.Y;
				DragState = true;
				Capture = true;				
				// The shadow is hidden while moving or resizing. It is shown again on left button
				// release.
				if (Shadow) { HideShadow(); }
			}

			// The resize grip only reacts when Resizeable is true. Capture keeps mouse messages
			// coming while the cursor leaves the form during the drag.
			if (e.Button == MouseButtons.Left && ResizeRect.Contains(e.X, e.Y) && m_bResize == true)
			{
				mouseOffset.X = -e.X;
				mouseOffset.Y = -e.Y;
				ResizeState = true;
				Cursor.Current = Cursors.SizeNWSE;
				Capture = true;
				if (Shadow) { HideShadow(); }
			}
		}
		
		/// <summary>
		/// Sets MouseMove behavior for the form
		/// </summary>
		private void LMSForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) 
        {
			// Set behavior if the mouse moves over the form and does not click on it
			if (e.Button != MouseButtons.Left && ResizeRect.Contains(e.X, e.Y) && m_bResize == true)
			{	
				Cursor.Current = Cursors.SizeNWSE;
				// This flag drives the white highlight of the grip triangle in OnPaint.
				ResizeCaptured = true;
			}
			else
			{
				// Otherwise keep it as it was
				ResizeCaptured = false;
			}

			// Behavior while dragging the form across the screen
			if (DragState == true)
			{
				Point tmpMouse = Control.MousePosition;
				// For example, grabbing at client (40, 8) with the cursor at screen (500, 300)
				// moves the form to (460, 292).
				tmpMouse.Offset(mouseOffset.X, mouseOffset.Y);
				ResizeCaptured = true;
				Location = tmpMouse;
			}

			// Behavior while resizing the form through the bottom-right corner
			if (ResizeState == true)
			{
				// The form grows or shrinks by how far the cursor is past the client edge. A
				// cursor at x = 310 with the right edge at 300 adds 10 pixels. MinimumSize clamps
				// the result.
				Width = Width + (e.X - this.ClientRectangle.Right); 
				Height = Height + (e.Y - this.ClientRectangle.Bottom); 
				ResizeCaptured = true;
				
				Invalidate();
				Update();
			}
		}


		/// <summary>
		/// Set OnLeave event; fired if the mouse leaves the form
		/// </summary>
		private void LMSForm_MouseLeave(object sender, System.EventArgs e)
		{
			ResizeCaptured = false;
		}


		/// <summary>
		/// Set mousebutton up behavior
		/// </summary>
		private void LMSForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{						
			// If the left button was released ...
			if (e.Button == MouseButtons.Left)
			{	
				// ... use default behavior of the mouse cursor
				Capture = false;
				DragState = false;
				ResizeState = false;
				Cursor.Current = Cursors.Default;

				if (Shadow) { ShowShadow(); }
			}

			// Show context menu
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
			{
				// The menu opens at the click point in client coordinates.
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
			}
		}
		#endregion

		#region Button: click events
		/// <summary>
		/// If the user clicks on the minimize button ...
		/// </summary>		
		private void MinimizeBtnBox_Click(object sender, System.EventArgs e)
		{
			WindowState = FormWindowState.Minimized;
		}


		/// <summary>
		/// If the user clicks on the maximize button ...
		/// </summary>		
		private void MaximizeBtnBox_Click(object sender, System.EventArgs e)
		{
			// When Resizeable is false the maximize button does nothing.
			if (Resizeable)
			{			
				// ... maximize form window or set it to normal size
				if (WindowState == FormWindowState.Normal)
				{
					WindowState = FormWindowState.Maximized;
					// Rebuilds the regions right after the state change so the rounded clip
					// matches the new bounds.
					CreateWindowRegion();
				}
				else
				{
					WindowState = FormWindowState.Normal;
					CreateWindowRegion();
				}
			}
		}


		/// <summary>
		/// If the user clicks on the close button ...
		/// </summary>		
		private void CloseBtnBox_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		#endregion

		#region Button: mouse over / out events
		/// <summary>
		/// If the mouse moves over the minimize button ...
		/// </summary>
		private void MinimizeBtnBox_MouseMove(object sender, MouseEventArgs e)
		{
			// set the border color to white
			LMSColor tmpColor = new LMSColor(Enabled);

			// Get the dimensions of the client area
			Rectangle rcBorder = MinimizeBtnBox.Bounds;

			// Extend the dimension
			rcBorder.Location = new Point(rcBorder.X - 2, rcBorder.Location.Y - 2);
			// The highlight frame is 2 pixels larger on the top and left and 1 pixel larger on the
			// right and bottom. It is drawn straight onto the form, and the matching MouseLeave
			// repaints the form to remove it.
			rcBorder.Size = new Size(rcBorder.Size.Width + 3, rcBorder.Size.Height + 3);

			// Create a graph object
			Graphics buttonGraphics = Graphics.FromHwnd(Handle);

			// Paint it
			Draw.RoundedRectangle(buttonGraphics, tmpColor.GetWhite(), 1, rcBorder, new Size(4,4));
			buttonGraphics.Dispose();
		}
		
		
		/// <summary>
		/// If the mouse moves over the maximize button ...
		/// </summary>
		private void MaximizeBtnBox_MouseMove(object sender, MouseEventArgs e)
		{
			LMSColor tmpColor = new LMSColor(Enabled);

			Rectangle rcBorder = MaximizeBtnBox.Bounds;

			rcBorder.Location = new Point(rcBorder.X - 2, rcBorder.Location.Y - 2);
			rcBorder.Size = new Size(rcBorder.Size.Width + 3, rcBorder.Size.Height + 3);

			Graphics buttonGraphics = Graphics.FromHwnd(Handle);

			Draw.RoundedRectangle(buttonGraphics, tmpColor.GetWhite(), 1, rcBorder, new Size(4,4));
			buttonGraphics.Dispose();
		}
		
		
		/// <summary>
		/// If the mouse moves over the close button ...
		/// </summary>
		private void CloseBtnBox_MouseMove(object sender, MouseEventArgs e)
		{
			LMSColor tmpColor = new LMSColor(Enabled);
			Rectangle rcBorder = CloseBtnBox.Bounds;

			rcBorder.Location = new Point(rcBorder.X - 2, rcBorder.Location.Y - 2);
			rcBorder.Size = new Size(rcBorder.Size.Width + 3, rcBorder.Size.Height + 3);

			Graphics buttonGraphics = Graphics.FromHwnd(Handle);

			Draw.RoundedRectangle(buttonGraphics, tmpColor.GetWhite(), 1, rcBorder, new Size(4,4));
			buttonGraphics.Dispose();
		}


		/// <summary>
		/// If the mouse moves over and leaves the enlarged border area of the minimize button ...
		/// </summary>
		private void MinimizeBtnBox_MouseLeave(object sender, EventArgs e)
		{
			// Invalidate followed by Update repaints immediately and erases the hover frame.
			Invalidate();
			Update();
		}
		
		
		/// <summary>
		/// If the mouse moves over the and leaves the enlarged border area of the maximize button ...
		/// </summary>
		private void MaximizeBtnBox_MouseLeave(object sender, EventArgs e)
		{
			Invalidate();
			Update();
		}
		
		
		/// <summary>
		/// If the mouse moves over and leaves the enlarged border area of the close button ...
		/// </summary>
		private void CloseBtnBox_MouseLeave(object sender, EventArgs e)
		{
			Invalidate();
			Update();
		}
		#endregion
	
		#region Properties
		/// <summary>
		/// Sets the caption text font. 
		/// </summary>
		/// <remarks> 
		/// </remarks> 
		/// <example> 
		/// Here the font type and style of the caption text is set.
		/// </example>
		public Font Font
		{
			get{ return m_Font; }
			set
			{
				m_Font = value;
				Invalidate();
			}
		}

		/// <summary> 
		/// Set panel resizable or not.
		/// </summary> 
		/// <remarks> 
		/// </remarks> 
		/// <example> 
		/// Sets wether the parent window of the LMSForm is resizeable or not.
		/// </example> 
		[DefaultValue(true)]
		[Browsable(true)]
		[Description("Sets panel resizable or not")]
		[Category("LMSProperties")]
		public bool Resizeable
		{
			get
			{
				return m_bResize;
			}
			set
			{
				m_bResize = value;
				Invalidate();
			}
		}


		/// <summary> 
		/// Set text is middle justified.
		/// </summary> 
		/// <remarks> 
		/// </remarks> 
		/// <example> 
		/// </example> 
		public StringAlignment CaptionTextStringAlignment
		{
			get
			{
				return m_CaptionTextStringAlignment;
			}
			set
			{
				m_CaptionTextStringAlignment = value;
			}
		}

		/// <summary> 
		/// Set text is vertically centered.
		/// </summary> 
		/// <remarks> 
		/// </remarks> 
		/// <example> 
		/// </example> 
		public StringAlignment CaptionTextLineAlignment
		{
			get
			{
				return m_CaptionTextLineAlignment;
			}
			set
			{
				m_CaptionTextLineAlignment = value;
			}
		}

		/// <summary>
		/// Sets the font of the caption text. 
		/// </summary>
		/// <remarks> 
		/// </remarks>
		/// <example> 
		/// </example>
		[Category("LMSProperties"),
		Description("Sets the font of the Caption Text"),
		Browsable(true)]
		public Font FontCaption
		{
			get
			{
				return FontCaptionText;
			}
			set
			{
				FontCaptionText = value;
				Invalidate();
			}
		}


		/// <summary> 
		/// Sets panel has a minimize button or not.
		/// </summary> 
		/// <remarks> 
		/// </remarks> 
		/// <example> 
		/// The user can minimize the LMSForn with the visible minimize button.
		/// </example> 
		[Category("LMSProperties")]
		[Description("Has a minimize button or not")]
		[Browsable(true)]
		public bool MinimizeButton
		{
			get
			{
				// Enabled and Visible are always set together, so Enabled reflects visibility.
				// DrawHelpIcon relies on this for its offset.
				return MinimizeBtnBox.Enabled;
			}
			set
			{
				 MinimizeBtnBox.Enabled = value;
				 MinimizeBtnBox.Visible = value;
				 MinimizeBtnBox.Invalidate();
			}
		}


		/// <summary> 
		/// Sets panel has a maximize button or not.
		/// </summary> 
		/// <remarks> 
		/// </remarks> 
		/// <example> 
		/// The user can maximize the LMSForn with the visible maximize button.
		/// </example> 
		[Description("Has a maximize button or not")]
		[Category("LMSProperties")]
		[Browsable(true)]
		public bool MaximizeButton
		{
			get
			{
				return MaximizeBtnBox.Enabled;
			}
			set
			{
				MaximizeBtnBox.Enabled = value;
				MaximizeBtnBox.Visible = value;
				MaximizeBtnBox.Invalidate();
			}
		}
		/// <summary>
		/// Sets color behavior; use the BackColor property, or default settings.
		/// </summary>
		/// <remarks> 
		/// If this property is set to true the the member "BackColor" of the parent
		/// class will be used to fill the area of the LMSParent window) else the 
		/// default global color will be used.
		/// </remarks> 
		/// <example> 
		/// </example>
		[Category("LMSProperties"),
		Description("Use the BackColor property, or use default settings."),
		Browsable(true)]
		public bool UseBackColor
		{
			get
			{
				return m_bUseBackColor;
			}
			set
			{
				m_bUseBackColor = value;
				Invalidate();
				Update();
			}
		}


		/// <summary>
		/// Draw the caption line, or not.
		/// </summary>
		/// <remarks> 
		/// The square caption border is used to visually prepare the edge of the caption
		/// bar.
		/// </remarks> 
		/// <example> 
		/// </example>
		[Category("LMSProperties"),
		Description("Draw the caption line, or not."),
		Browsable(true)]
		public bool DrawCaptionLine
		{
			get
			{
				return m_bCaptionLine;
			}
			set
			{
				m_bCaptionLine = value;
				Invalidate();
				Update();
			}
		}


		/// <summary> 
		/// Sets panel has a close button or not.
		/// </summary> 
		/// <remarks> 
		/// </remarks> 
		/// <example> 
		/// Close the LMSForm with the close button.
		/// </example> 
		[Description("Has a close button or not")]
		[Category("LMSProperties")]
		[Browsable(true)]
		public bool CloseButton
		{
			get
			{
				return CloseBtnBox.Enabled;
			}
			set
			{
				CloseBtnBox.Enabled = value;
				CloseBtnBox.Visible = value;
				CloseBtnBox.Invalidate();
			}
		}

		/// <summary>
		/// Used to set or get the HelpIcon.
		/// </summary>
		[Category("ControlPanel")]
		[Description("Determines wether the floating panel has a question mark symbol or not.")]
		[Browsable(true)]
		public bool HelpIcon
		{
			get
			{
				return m_bHelpIcon;
				
			}
			set
			{
				m_bHelpIcon = value;
				this.Invalidate();
				this.Update();
			}
		}
		/// <summary>
		/// Gets or sets the LMSContextMenu associated with the control.
		/// </summary>
		/// <value>Property associated with the LMSContextMenu control.</value>
		/// <remarks> 
		/// Property associated with the LMSContextMenu control. 
		/// </remarks>
		/// <example> 
		/// </example>
		[Description("Gets or sets the RALVONOContextMenu associated with the control."),
		Category("Behavior"),
		DefaultValue(""),
		Browsable(false)]
		public RALVONOContextMenu LMSContextMenu
		{
			get
			{
				return m_ContextMenu;
			}
			set
			{
				m_ContextMenu = value;
			}
		}


		/// <summary>
		/// Used to set or get the ContextMenu: Do NOT use this property, 
		/// use the LMSContextMenu property instead.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		new public ContextMenu ContextMenu
		{
			get
			{
				// Always returns null, so right-click menus go only through LMSContextMenu.
				return null;
			}
		}
		#endregion

		
		#region Painting
		/// <summary>
		/// Set the colors of the foreground objects like lines, captions and logos.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) 
		{
			try
			{
				LMSColor tmpColor = new LMSColor(Enabled);
				Graphics graph = e.Graphics;	
				//Get the GraphicsPath associated with this panel
				System.Drawing.Drawing2D.GraphicsPath path = GetPath();
				graph.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;

				// Create a rectangle including the dimension of the area where the window will be displayed
				Rectangle r = ClientRectangle;
                
				// Create the shadow behind the form
				Brush shadowBrush = new SolidBrush(Color.FromArgb(56, 75, 112));
				graph.FillPath(shadowBrush, path);

				Color borderColor = tmpColor.GetBlackBlue();

				// Fill the area where the controls will be worked on
				Color backColor = tmpColor.GetGrayWhite();
				Color borderColor2 = tmpColor.GetCoralRed();
				Color foreColor = tmpColor.GetColor(ForeColor);
				
				// BackColor only replaces the built-in gray-white fill when UseBackColor is true.
				if (m_bUseBackColor == true)
				{
					backColor = this.BackColor;
				}

				graph.SmoothingMode = SmoothingMode.AntiAlias;

				// Draw the border around control
				graph.DrawPath (BorderStyle, path);
				Draw.OutlinedRoundedRectangle(graph, backColor, borderColor, new Rectangle(r.X, r.Y, r.Width - 1, r.Height - 1), new Size(m_nRadius, m_nRadius));

				Pen thin = new Pen(borderColor);
				graph.DrawPath (thin, path);


				// Create brush which shall be used to draw the caption line
				if (m_bCaptionLine == true)
				{
					Pen captionline = new Pen(borderColor2);
					// The separator line is drawn at the caption height, right under the caption
					// bar.
					graph.DrawLine (captionline, r.X + 1, r.Y + m_CaptionHeight, r.Right -2, r.Y + m_CaptionHeight);
				}


                // Draw the caption text
				RectCaptionText = new Rectangle();
                Brush states = new SolidBrush(foreColor);
                sf = new StringFormat();
				sf.Trimming = StringTrimming.EllipsisCharacter;
				sf.FormatFlags = StringFormatFlags.LineLimit;

				// Define any formatting
				sf.LineAlignment = CaptionTextLineAlignment;
				sf.Alignment = CaptionTextStringAlignment;
				// Near and Far leave 68 pixels on the right so the text does not run under the
				// title buttons. The width never adapts to hidden buttons.
				if (CaptionTextStringAlignment == StringAlignment.Far || CaptionTextStringAlignment == StringAlignment.Near)
				{	// Set the caption text on the right/left side of the header
					RectCaptionText.Location = new Point(r.X + 10, r.Y + 3);
					RectCaptionText.Size = new Size(r.Width - 29 - 39, m_CaptionHeight-2);
				}
				// Else ...
				else if (CaptionTextStringAlignment == StringAlignment.Center)
				{	// ... set it in the middle of the header area			
					// Centered text is inset 15 pixels on both sides.
					RectCaptionText.Location = new Point(r.X + 15, r.Y + 3);
					RectCaptionText.Size = new Size(r.Width - 30, m_CaptionHeight-2);
				}

				// Define the region where the caption text shall be drawn
				graph.DrawString(Text, FontCaption, states , RectCaptionText, sf);


                // Create the resize knob on the right bottom corner if the form is resizeable
				if (Resizeable)
				{
					// Draw the arc above the corner
					graph.SmoothingMode = SmoothingMode.Default;
	                
					// The grip triangle has 6-pixel legs, inset 7 pixels from the corner, so it
					// lies inside the 15-pixel ResizeRect.
					Point p1 = new Point(this.ClientRectangle.Right - 7, this.ClientRectangle.Bottom - 7);
					Point p2 = new Point(p1.X, p1.Y - 6);
					Point p3 = new Point(p1.X - 6, p1.Y);
					Point[] curvePoints = {p1, p2, p3};


					// Draw a triangle
					graph.FillPolygon(new SolidBrush(tmpColor.GetBlackBlue()), curvePoints);

					// Frame the triangle ...
					Point draw1 = new Point(p2.X - 1, p2.Y - 1);
					Point draw2 = new Point(p3.X - 1, p3.Y - 1);
					graph.DrawLine(new Pen(tmpColor.GetBlackBlue()), draw1, draw2);


					// ... and highlight it if the cursor steps on it
					if (ResizeCaptured == true)
					{
						Point draw3 = new Point(p1.X + 1, p1.Y + 1);
						Point draw4 = new Point(draw1.X + 2, draw1.Y - 4);
						Point draw5 = new Point(draw2.X - 4, draw2.Y + 2);
						Point[] curveDraw = {draw3, draw4, draw5};

						// Draw the border of the triangle
						graph.DrawPolygon (new Pen(tmpColor.GetWhite(), 1), curveDraw); 
					}
				}


				// Draw the question mark symbol
				if (m_bHelpIcon == true)
				{
					DrawHelpIcon(graph);
				}
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#region Events
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			Graphics graph = pevent.Graphics;
			// The whole client rectangle is filled first. The rounded frame drawn in OnPaint lies
			// on top of it.
			graph.FillRectangle(new SolidBrush(BackColor), ClientRectangle);
		}


		// Used for the minimize button:
		/// <summary>
		/// Paints the minimze button
		/// </summary>
		private void MinimizeBtnBox_Paint(object sender, PaintEventArgs e)
		{
			Graphics graph = e.Graphics;
			LMSColor tmpColor = new LMSColor(Enabled);

			// Set the basic dimensions
			Rectangle rc = MinimizeBtnBox.ClientRectangle;
			Rectangle border = new Rectangle(rc.X, MinimizeBtnBox.ClientRectangle.Y, MinimizeBtnBox.ClientRectangle.Width - 1, MinimizeBtnBox.ClientRectangle.Height - 1);

			// Actually draw the button
			Draw.RoundedRectangle(graph, tmpColor.GetBlackBlue(), border, new Size(4,4));
			// A 2-pixel bar near the bottom forms the minimize mark.
			graph.DrawLine(new Pen(tmpColor.GetBlackBlue(), 2), new Point(border.Left + 2, border.Bottom - 2), new Point(border.Left + 8, border.Bottom - 2));
		}


		// Used for the maximize button
		/// <summary>
		/// Paints the maximize button.
		/// </summary>
		private void MaximizeBtnBox_Paint(object sender, PaintEventArgs e)
		{
			Graphics graph = e.Graphics;
			LMSColor tmpColor = new LMSColor(Enabled);
			GraphicsPath path = new GraphicsPath();

			// Set the basic dimensions
			Rectangle rc = MaximizeBtnBox.ClientRectangle;
			Rectangle border = new Rectangle(rc.X, MaximizeBtnBox.ClientRectangle.Y, MaximizeBtnBox.ClientRectangle.Width - 1, MaximizeBtnBox.ClientRectangle.Height - 1);

			// Actually draw the button
			Draw.RoundedRectangle(graph, tmpColor.GetBlackBlue(), border, new Size(4,4));
			
			// Frame the upper part:
			Rectangle rcUpper = new Rectangle(border.Location, border.Size);
			// A 3-pixel strip at the top of the maximize box is filled to form the window-bar
			// mark.
			rcUpper.Height = 3;
			path = Draw.SpecialFillRoundedRect(graph, tmpColor.GetBlackBlue(),rcUpper,new Size(4,4),RoundedCorner.Top);
			graph.DrawPath(new Pen(tmpColor.GetBlackBlue()), path);
		}
			

		// Used for the close button
		/// <summary>
		/// Paints the close button
		/// </summary>
		private void CloseBtnBox_Paint(object sender, PaintEventArgs e)
		{
			Graphics graph = e.Graphics;
			LMSColor tmpColor = new LMSColor(Enabled);
			new GraphicsPath();

			// Set the basic dimensions
			Rectangle rc = MaximizeBtnBox.ClientRectangle;
			Rectangle border = new Rectangle(rc.X, MaximizeBtnBox.ClientRectangle.Y, MaximizeBtnBox.ClientRectangle.Width - 1, MaximizeBtnBox.ClientRectangle.Height - 1);
			
			// Actually draw the button
			graph.DrawLine(new Pen(tmpColor.GetBlackBlue(),2), border.Left, border.Top, border.Right, border.Bottom);
			graph.DrawLine(new Pen(tmpColor.GetBlackBlue(), 2), border.Left, border.Bottom, border.Right, border.Top);
		}

		/// <summary>
		/// Draws the question mark symbol, if any.
		/// </summary>
		private void DrawHelpIcon(Graphics g) 
		{
			if ((m_HelpImage != null) && (m_bHelpIcon == true)) 
			{
				LMSColor tmpColor = new LMSColor(Enabled);

				RectangleF extents = CaptionRegion.GetBounds(g);
				// The icon sits 20 pixels plus 19 per visible title button left of the caption's
				// right edge. With all three buttons shown the offset is 77.
				int offset = 20;
				if (this.CloseButton) offset += 19;
				if (this.MaximizeButton) offset += 19;
				if (this.MinimizeButton) offset += 19;

				// The icon is 14 pixels wide and drawn 3 pixels below the caption top.
				Rectangle ellipse = new Rectangle((int)(extents.Right - offset), (int)(extents.Y + 3), 14, 14);
                
				// Draw the shadow behind the icon:
				GraphicsPath shadowBehindEllipse = new System.Drawing.Drawing2D.GraphicsPath();

				// Draw the help icon
				shadowBehindEllipse.AddEllipse(ellipse);
				// The shadow is rendered before the fill so the ellipse covers its inner part.
				VelmeTro.Drawing.Shadow shadowwindow = new VelmeTro.Drawing.Shadow(shadowBehindEllipse, VelmeTro.Drawing.Shadow.ShadowStyle.BottomRight);
				shadowwindow.Enabled = Enabled;
				shadowwindow.Render(g);

				Color fillColor = tmpColor.GetBlackBlue();
				Color borderColor3 = tmpColor.GetWhite();

				g.SmoothingMode = SmoothingMode.AntiAlias;
				Brush fill = new SolidBrush (fillColor);
				g.FillEllipse (fill, ellipse);

				Pen border = new Pen (borderColor3);
				g.DrawEllipse(border, ellipse);

				// The hit rectangle is only updated here during painting, so mouse handling uses
				// wherever the icon was last drawn. Before the first paint it is empty and matches
				// nothing.
				Rectangle rc = new Rectangle((int)(extents.Right - offset), (int)(extents.Y + 3), 15, 15);
				m_HelpRect = rc;
				g.DrawImage(m_HelpImage, rc.X, rc.Y);
			}
		}
		#endregion
	}
}
