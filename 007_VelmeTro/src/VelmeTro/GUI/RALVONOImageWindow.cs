/*
 * Shows a borderless, custom-shaped popup window that hosts an image viewer control inside a black
 * buffered panel. CreateWindowRegion turns the current client size into the window outline, the
 * caption strip and the viewer and toolbar rectangles, and it runs on Load and on every size
 * change. The paint handler and the mouse handlers read those rectangles. Dragging by the top
 * strip or resizing from the lower right corner hides the viewer panel until the left button is
 * released, and the panel is then placed back into ViewerControlRect. The Live caption and the
 * description text are drawn into the caption region on each paint.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.Drawing;
using VelmeTro.General;

namespace VelmeTro.GUI {
	public class RALVONOImageWindow : System.Windows.Forms.Form {
        /// <summary>
        /// Win32 style bit that stops the form from painting over its child controls; CreateParams
        /// adds it to the popup style.
        /// </summary>
        private const int WS_CLIPCHILDREN = 0x02000000;

        /// <summary>
        /// Top 20 pixels of the client area; a left press inside it starts a window drag.
        /// </summary>
        protected Rectangle ToolBarRect;
		/// <summary>
		/// Lower right 20 by 20 square that acts as the resize grip; Resize and Move rebuild it
		/// from Width and Height.
		/// </summary>
		protected Rectangle ResizeRect;
        /// <summary>
        /// Like ToolBarRectBottom, it is computed in CreateWindowRegion from ViewerControlRect, so
        /// it only holds a value after that method has run.
        /// </summary>
        protected Rectangle ToolBarRectRight;	// toolbar rectangle cutout of left lower corner
        protected Rectangle ToolBarRectBottom;	// toolbar rectangle cutout of right upper corner
        protected Rectangle ViewerControlRect;
   		private System.Windows.Forms.Button CloseButton;
        /// <summary>
        /// True from a left press in ToolBarRect until the left button is released; while it is
        /// set, MouseMove moves the form and Paint draws the viewer backing in black.
        /// </summary>
        bool DragState;
        /// <summary>
        /// Holds the negated client position of the press, so adding it to the screen mouse
        /// position gives the new form location.
        /// </summary>
        private System.Drawing.Point mouseOffset = new Point(0, 0);
        bool ResizeState;

		protected bool m_bLiveModeOn;
		protected bool m_bShowImageDescriptionText;
        protected LMSBufferedPanel panelViewer;
        protected System.Windows.Forms.Control ViewerControl;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.Container components = null;
		/// <summary>
		/// Built in CreateWindowRegion; Paint and PositionImageDescription read its bounds, so they
		/// depend on that method having run first.
		/// </summary>
		protected Region m_CaptionRegion;
        protected String  m_szImageDescription;
        private RALVONOContextMenu m_ContextMenu;

        /// <summary>
        /// IDE constructed default GUI creator.
        /// </summary>
        public RALVONOImageWindow() {
   			ResizeRedraw = true;
			SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            //
            // Required for Windows Form Designer support
            //
			InitializeComponent();
            InstallControls();

            //
            // userDefined
            //
            CloseButton.BackColor = LMSColor.DustyGray;
            panelViewer.BackColor = Color.Black;

            // The same rectangles are rebuilt in the Resize and Move handlers; without a window
            // border, Width and Height equal the client size, so ResizeRect sits in the client's
            // lower right corner.
            ToolBarRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width , 20);
            ResizeRect = new Rectangle(Width - 20, Height - 20, 20, 20);
            // The field already defaults to false and the setter repaints only on a change, so
            // this line triggers no repaint.
            LiveModeOn = false;
            
            Font = FontHelper.GetUnivers57Font(9f, FontStyle.Regular);
            ImageDescriptionText = "No image Description available !";    
            ShowImageDescriptionText = true;  
        }

        
        /// <summary>
        /// Destructor
        /// </summary>
        ~RALVONOImageWindow()
        {
        }

        /// <summary>
        /// Setting a control reparents it into panelViewer and docks it to fill, so the viewer
        /// follows the panel's size and position.
        /// </summary>
        public Control Viewer
        {
            get { return ViewerControl; }
            set 
            { 
                ViewerControl = value;
                ViewerControl.Parent = (Control)panelViewer;
                ViewerControl.Dock = DockStyle.Fill;
            }
        }

		/// <summary>
		/// Invalidate followed by Update repaints at once, so the Live caption appears or
		/// disappears without waiting for the message loop.
		/// </summary>
		public bool LiveModeOn  {
			get { return  m_bLiveModeOn; }
			set	{
					if ( m_bLiveModeOn != value)  {
						m_bLiveModeOn = value; 
						this.Invalidate();
						this.Update();
                    }
				}
		}

        public String ImageDescriptionText {
            get { return m_szImageDescription; }
            set
            {
                if (m_szImageDescription != value)
                {
                    m_szImageDescription = value;
                    this.Invalidate();
                    this.Update();
                }
            }
        }

        public bool ShowImageDescriptionText {
            get { return m_bShowImageDescriptionText; }
            set
            {
                if (m_bShowImageDescriptionText != value)
                {
                    m_bShowImageDescriptionText = value;
                    this.Invalidate();
                    this.Update();
                }
            }
        }
        
        [DefaultValue(""), 
        Description("Gets or sets the RALVONOContextMenu associated with the control."),
        Category("Behavior"),
        Browsable(false)]
        public RALVONOContextMenu RALVONOContextMenu 
        {
            get { return m_ContextMenu; }
            set 
            {
                m_ContextMenu = value;
            }
        }

        /// <summary>
        /// Hides the inherited ContextMenu, so the standard menu is never shown.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new System.Windows.Forms.ContextMenu ContextMenu
        {
            get { return null; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent() {
    		this.CloseButton = new System.Windows.Forms.Button();
			this.panelViewer = new VelmeTro.Drawing.LMSBufferedPanel();
			this.SuspendLayout();
			// 
			// CloseButton
			// 
			this.CloseButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.CloseButton.BackColor = System.Drawing.Color.WhiteSmoke;
			this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.CloseButton.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CloseButton.ForeColor = System.Drawing.Color.Black;
			this.CloseButton.Location = new System.Drawing.Point(600, 8);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(16, 17);
			this.CloseButton.TabIndex = 0;
			this.CloseButton.Text = "X";
			this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
			// 
			// panelViewer
			// 
			this.panelViewer.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.panelViewer.BackColor = System.Drawing.Color.Black;
			this.panelViewer.Location = new System.Drawing.Point(7, 28);
			this.panelViewer.Name = "panelViewer";
			this.panelViewer.Size = new System.Drawing.Size(566, 547);
			this.panelViewer.TabIndex = 1;
			// 
			// RALVONOImageWindow
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(625, 594);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panelViewer,
																		  this.CloseButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "RALVONOImageWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TransparencyKey = System.Drawing.Color.Transparent;
			this.Resize += new System.EventHandler(this.RALVONOImageWindow_Resize);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RALVONOImageWindow_MouseDown);
			this.Load += new System.EventHandler(this.RALVONOImageWindow_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RALVONOImageWindow_MouseUp);
			this.Move += new System.EventHandler(this.RALVONOImageWindow_Move);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.RALVONOImageWindow_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RALVONOImageWindow_MouseMove);
			this.ResumeLayout(false);
		}
		#endregion
        
        private void InstallControls() {
        }

        
        private void CreateWindowRegion() {

		    Rectangle clientRectangle = ClientRectangle;
            // Caption slant start at 30 percent of the width; for a width of 625, 187.5 goes
            // through Convert.ToInt32 with banker's rounding and gives 188.
            int captionPosX = clientRectangle.X + Convert.ToInt32(clientRectangle.Width * 0.3);

            System.Drawing.Drawing2D.GraphicsPath region = new System.Drawing.Drawing2D.GraphicsPath();
            // Outline runs clockwise: in at y 20 on the left, a 20 pixel slant up to the top edge
            // at captionPosX, and along the top.
            region.AddLine(clientRectangle.X + 2, clientRectangle.Y + 20, captionPosX, clientRectangle.Y + 20);
			region.AddLine(captionPosX, clientRectangle.Y + 20, captionPosX + 20, clientRectangle.Y);
			region.AddLine(captionPosX + 20, clientRectangle.Y, clientRectangle.Right - 12, clientRectangle.Y);
			// The two 24 by 24 arcs round the right corners with a radius of 12, which is why the
			// straight edges stop 12 pixels short.
			region.AddArc(clientRectangle.Right - 24, clientRectangle.Top, 24, 24, 270.0f, 90.0f);
            region.AddLine(clientRectangle.Right, clientRectangle.Y + 12, clientRectangle.Right, clientRectangle.Bottom - 12);
            region.AddArc(clientRectangle.Right - 24, clientRectangle.Bottom - 24, 24, 24, 0f, 90.0f);
			
			// Along the bottom back to captionPosX + 20, then a slant up to Bottom - 40, which
			// cuts a notch out of the lower left 30 percent of the window.
			region.AddLine(clientRectangle.Right, clientRectangle.Bottom, captionPosX + 20, clientRectangle.Bottom);
			region.AddLine(captionPosX + 20, clientRectangle.Bottom, captionPosX, clientRectangle.Bottom - 40);
			region.AddLine(captionPosX, clientRectangle.Bottom - 40, clientRectangle.X + 2, clientRectangle.Bottom - 40);
			// This segment starts at Bottom - 20, but AddLine joins it to the previous end point
			// at Bottom - 40, so the left edge stays closed.
			region.AddLine(clientRectangle.X + 2, clientRectangle.Bottom - 20 , clientRectangle.X + 2, clientRectangle.Y + 20);
			region.CloseFigure();
			this.Region = new Region(region);
			region.Dispose();
			
			System.Drawing.Drawing2D.GraphicsPath captionRegion = new System.Drawing.Drawing2D.GraphicsPath();
			// Caption strip is a slanted band from y 2 to 18 running from captionPosX + 4 to 80
			// pixels short of the right edge; for a width of 625 its bounds are x 192 to 545.
			captionRegion.AddLine(captionPosX + 4, clientRectangle.Y + 18, captionPosX + 20, clientRectangle.Y + 2);
			captionRegion.AddLine(captionPosX + 20, clientRectangle.Y + 2, clientRectangle.Right - 80, clientRectangle.Y + 2);
			captionRegion.AddLine(clientRectangle.Right - 80, clientRectangle.Y + 2 , clientRectangle.Right - 80, clientRectangle.Y + 18);
			captionRegion.AddLine(clientRectangle.Right - 80, clientRectangle.Y + 18, captionPosX + 4, clientRectangle.Y + 18);
			m_CaptionRegion = new Region(captionRegion);
			captionRegion.Dispose();

			
			// Viewer area keeps 5 pixels on the left, 23 at the top, 47 on the right and 44 at the
			// bottom; for 625 by 594 this gives (5, 23, 573, 527).
			ViewerControlRect = new Rectangle(clientRectangle.X + 5,clientRectangle.Y + 23,clientRectangle.Width - 52,clientRectangle.Height - 67 );

            // Leftover width right of the viewer; for 625 it is 625 - 578 - 3 = 44.
            int ToolBarRect_RightWidth = this.ClientRectangle.Right - ViewerControlRect.Right - 3;

            ToolBarRectRight = new Rectangle(ViewerControlRect.Right + 3, ViewerControlRect.Top + 40,
                ToolBarRect_RightWidth, ViewerControlRect.Height - 40);

            // Bottom strip spans from 40 pixels past the caption slant to the viewer's right edge;
            // for 625 by 594 it is (228, 553, 350, 41).
            ToolBarRectBottom = new Rectangle(captionPosX + 40, ViewerControlRect.Bottom + 3,
                (ViewerControlRect.Right - (captionPosX + 40)), (clientRectangle.Bottom - ViewerControlRect.Bottom) - 3);
        }       

        #region Common Eventhandler
        private void CloseButton_Click(object sender, System.EventArgs e) {
            this.Close();
        }
        #endregion

		#region EventHandlers
		private void RALVONOImageWindow_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			// The drag and resize checks are separate ifs, so a press where both rectangles
			// overlap would start both modes.
			if((e.Button == System.Windows.Forms.MouseButtons.Left) && (ToolBarRect.Contains(e.X, e.Y))) {
                mouseOffset.X = - e.X;
                mouseOffset.Y = - e.Y;
				DragState = true;
				// The viewer panel is hidden during the drag so it does not repaint on each move;
				// MouseUp shows it again.
				panelViewer.Visible = false;
				Capture = true;
			}
			if((e.Button == System.Windows.Forms.MouseButtons.Left) && (ResizeRect .Contains(e.X, e.Y))) {
                mouseOffset.X =  - e.X;
                mouseOffset.Y =  - e.Y;
				ResizeState = true;
				Cursor.Current = Cursors.SizeNWSE;
				panelViewer.Visible = false;
				Capture = true;
			}
		}

        private void RALVONOImageWindow_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			// Shows the resize cursor while the mouse hovers over the grip without the left button
			// held.
			if((e.Button != System.Windows.Forms.MouseButtons.Left) && (ResizeRect .Contains(e.X, e.Y))) {
				Cursor.Current = Cursors.SizeNWSE;
			}
			if(DragState) {
                // Screen position plus the negated press offset keeps the grabbed point under the
                // cursor; a press at (50, 10) with the mouse at (350, 210) puts the form at (300,
                // 200).
                System.Drawing.Point p = System.Windows.Forms.Control.MousePosition;
                p.Offset(mouseOffset.X, mouseOffset.Y);
				Location = p;
			}
			if(ResizeState) {
				// Grows or shrinks the form by the distance between the mouse and the client edge;
				// at Width 625 with the mouse at x 640, Width becomes 640.
				Width = (Width + (e.X - ClientRectangle.Right));
				Height = (Height + (e.Y - ClientRectangle.Bottom));
				CreateWindowRegion();
			}
		}

        private void RALVONOImageWindow_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			if(e.Button == System.Windows.Forms.MouseButtons.Left)  {
				Capture = false;
				DragState = false;
				ResizeState = false;
				Cursor.Current = Cursors.Default;
				// Puts the panel back into the rectangle computed during the resize, since the
				// panel stayed hidden while the size changed.
				panelViewer.Size = ViewerControlRect.Size;
				panelViewer.Location = new Point(ViewerControlRect.X,ViewerControlRect.Y);
				panelViewer.Visible = true;
			}
			if (e.Button == System.Windows.Forms.MouseButtons.Right && m_ContextMenu != null) 
			{
				// Right-click opens only the RALVONOContextMenu. The standard ContextMenu
				// property is hidden and always returns null here.
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
			}
		}

        private void RALVONOImageWindow_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			Graphics    g = e.Graphics;
			LMSColor c   = new LMSColor(Enabled);
		
			Brush brush1CaptionBack = new SolidBrush(c.GetGrayWhite());
			Brush brush2TabBack     = new SolidBrush(c.GetBlackBlue());

			Brush brush3SolidBack = new SolidBrush(Color.Black);

			const int iSticknoteCornerSize	= 30;

			System.Drawing.Drawing2D.LinearGradientBrush  linedientBrushTitle = new System.Drawing.Drawing2D.LinearGradientBrush(m_CaptionRegion.GetBounds(g),c.GetCoralRed(), c.GetBlackBlue(),System.Drawing.Drawing2D.LinearGradientMode.Horizontal);


			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			// The whole window region gets the dark fill first; the caption gradient and the
			// viewer backing are painted over it.
			g.FillRegion(brush2TabBack,Region);

			if (LiveModeOn) {
				System.Drawing.Font underlinedFont = new Font(Font.Name ,9, FontStyle.Italic|FontStyle.Bold);
				string	szLive		= ResourceObjects.Instance.GetString("Live");
				SizeF	szFSizeLive = g.MeasureString(szLive, underlinedFont);
				g.FillRegion(linedientBrushTitle,m_CaptionRegion);
				RectangleF	rectCaption	= m_CaptionRegion.GetBounds(g);
				// The Live text starts 30 pixels into the caption bounds and is only as wide as
				// the measured string.
				rectCaption.Location	= new PointF(rectCaption.X + iSticknoteCornerSize, rectCaption.Y);
				rectCaption.Size		= new SizeF(szFSizeLive.Width,rectCaption.Height);
				g.TextRenderingHint		= ResourceObjects.Instance.TextRenderingHint;

				StringFormat centeredLeftLine = new StringFormat();
				centeredLeftLine.LineAlignment	= StringAlignment.Center;
				centeredLeftLine.Alignment		= StringAlignment.Near;
				g.DrawString(szLive, underlinedFont, new SolidBrush(c.GetWhite()), rectCaption, centeredLeftLine);
			}

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;

			// Set rectangle for solid backing surface
			Rectangle Border = ViewerControlRect;
			// One pixel larger on each side, so a thin frame shows around the viewer panel.
			Border.Inflate(1, 1);

			// While the panel is hidden during a drag or resize, the viewer area is painted solid
			// black.
			if(ResizeState || DragState) {
				g.FillRectangle(brush3SolidBack, Border);
			}else {
				g.FillRectangle(brush1CaptionBack, Border);
			}
            if (ShowImageDescriptionText) {
			    PositionImageDescription(g);
            }
		}

        
        private void RALVONOImageWindow_Resize(object sender, System.EventArgs e) {
            ToolBarRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width , 20);
            ResizeRect = new Rectangle(Width - 20, Height - 20, 20, 20);
		}

        private void RALVONOImageWindow_Move(object sender, System.EventArgs e) {
            ToolBarRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width , 20);
            ResizeRect = new Rectangle(Width - 20, Height - 20, 20, 20);
        }

		private void RALVONOImageWindow_Load(object sender, System.EventArgs e) {
            CreateWindowRegion();
			panelViewer.Size = ViewerControlRect.Size;
			panelViewer.Location = new Point(ViewerControlRect.X, ViewerControlRect.Y);
			panelViewer.Visible = true;
		}
		#endregion

		#region overwritten public/protected methods

		/// <summary>
		/// Get the Creation parameters - used to make the window a popup that clips its children
		/// </summary>
		protected override CreateParams CreateParams {
			get  {
					CreateParams cp = base.CreateParams;
                    // Assignment replaces every style bit from the base class, so only the popup
                    // bit and WS_CLIPCHILDREN stay set.
                    cp.Style = unchecked((int)0x80000000L);
                    cp.Style += WS_CLIPCHILDREN;
                    return cp;
				}
		}

		/// <summary>
		/// Overridden to re-create the windows region when the size changes
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSizeChanged(EventArgs e) {
            // The region is rebuilt before the base raises SizeChanged, so the Resize handlers and
            // the next paint see the new shape.
            CreateWindowRegion();
			base.OnSizeChanged(e);
		}
		#endregion

		#region overwritten private/protected methods
		private void PositionImageDescription(Graphics g) {
			const int		iConstFrameOffsetLeft	= 100;
			const int		iFrameOffsetTop			= 0;
			const int		iImageOffset			= 1;
			
			const bool      bWrapText				= false;


			LMSColor		colors					= new LMSColor(Enabled);

		    RectangleF tmpRect	    = m_CaptionRegion.GetBounds(g);
            Rectangle captionRect   = new Rectangle((int)tmpRect.X, (int)tmpRect.Y, (int)tmpRect.Width, (int)tmpRect.Height);

            // Text box is the caption bounds minus their first 100 pixels; for a caption width of
            // 353 it is 253 wide, and the text fits in 251.
            Rectangle destinationRect					= new Rectangle(captionRect.X + iConstFrameOffsetLeft, captionRect.Y+iFrameOffsetTop,
														    captionRect.Width-iConstFrameOffsetLeft, captionRect.Height);

			// Calculate content area of sticknote
		    int iDestinationWidth			= destinationRect.Width - iImageOffset * 2;

			// Prepare a brush for text rendering and a format for text allignment

			SolidBrush	valueBrush			= new SolidBrush(colors.GetWhite());
			StringFormat format				= new StringFormat();

			// Right-aligned and vertically centred, so the text ends at the caption's right end.
			format.Alignment				= StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(ContentAlignment.MiddleRight);
			format.LineAlignment			= StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(ContentAlignment.MiddleCenter);

		    g.TextRenderingHint				= ResourceObjects.Instance.TextRenderingHint;


			SizeF		szTextSize;
			string		szDisplayText = m_szImageDescription;
			// bWrapText is a constant false, so the no-wrap branch with truncation is the one that
			// runs.
			if (bWrapText) {
                format.FormatFlags			= 0;
			    szTextSize					= g.MeasureString(m_szImageDescription,Font,new Point(iImageOffset,iImageOffset),format);
			} else {
			    format.FormatFlags			= StringFormatFlags.NoWrap;
			    szTextSize					= g.MeasureString(m_szImageDescription,Font,new Point(iImageOffset,iImageOffset),format);
				
				// Truncation happens only when the single-line width exceeds the box minus the
				// one-pixel margin on each side.
				if  (szTextSize.Width > iDestinationWidth) {
					// Only the drawn text is truncated; the stored text stays whole.
					szDisplayText = StringHelpers.TruncateString( m_szImageDescription, iDestinationWidth, g, Font );
				}
			}

			g.DrawString(szDisplayText, Font, valueBrush, destinationRect, format);
		}

		#endregion

	} // End class RALVONOImageWindow

} // End namespace
