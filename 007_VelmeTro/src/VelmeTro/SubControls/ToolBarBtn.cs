using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.General;
using VelmeTro.Drawing;
using VelmeTro.GUI;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// The enumeration of the toolbar button styles.
	/// </summary>
	public enum ToolBarBtnStyle
	{
		/// <summary>
		/// Indicates that the control should sustain it's state.
		/// </summary>
		ToggleButton,
		/// <summary>
		/// Indicates that the control keeps down only while pressed.
		/// </summary>
		PushButton,
		/// <summary>
		/// TriState Button
		/// </summary>
		TriStateButton,
		// Other spellings. A check button keeps its state as a PushButton does (its check flips
		// on each click, see OnMouseUp); a ToggleButton only clicks, repeatedly while held.
		Toggle = ToggleButton,
		ToggleUp = ToggleButton,
		TwoState = PushButton,
		Check = PushButton,
		CheckBox = PushButton,
		CheckBtn = PushButton,
		CheckButton = PushButton,
		checkstate = PushButton,
		Button = PushButton,
		Normal = PushButton,
		Standard = PushButton,
		eDefault = PushButton,
		PushButton2 = PushButton,
		ToolBarButton = PushButton,
		WindowsStandard = PushButton,
		FlatImage = PushButton,
		Symbol = PushButton,
		DropDownButton = PushButton
	}

	/// <summary>
	/// The enumeration of the toolbar button border styles.
	/// </summary>
	public enum ToolBarBtnBorder
	{
		/// <summary>
		/// The button has a rectangular border.
		/// </summary>
		Rectangle,
		/// <summary>
		/// The button has a rounded border.
		/// </summary>
		Round,
		/// <summary>
		/// The button has a half rounded border. Only the top is rounded.
		/// </summary>
		TopRound,
		/// <summary>
		/// The button has a half rounded border. Only the bottom is rounded.
		/// </summary>
		BottomRound,
		/// <summary>
		/// The button has a half rounded border. Only the left is rounded.
		/// </summary>
		LeftRound,
		/// <summary>
		/// The button has a half rounded border. Only the right is rounded.
		/// </summary>
		RightRound,
		/// <summary>
		/// The button has a one quater rounded border. Only the top left is rounded.
		/// </summary>
		TopLeftRound,
		/// <summary>
		/// The button has a one quater rounded border. Only the top right is rounded.
		/// </summary>
		TopRightRound,
		/// <summary>
		/// The button has a one quater rounded border. Only the bottom left is rounded.
		/// </summary>
		BottomLeftRound,
		/// <summary>
		/// The button has a one quater rounded border. Only the bottom ride is rounded.
		/// </summary>
		BottomRightRound,
		/// <summary>
		/// Buttons merged into one row: each keeps a rectangular border.
		/// </summary>
		VektorMerge = Rectangle
	}


	/// <summary>
	/// The enumeration of the toolbar button sizes.
	/// </summary>
	public enum ToolBarBtnSize
	{
		/// <summary>
		/// The standard button size
		/// </summary>
		Standard,
		/// <summary>
		/// The regular button size.
		/// </summary>
		Regular,
		/// <summary>
		/// a member of the Small size.
		/// </summary>
		Small,
		/// <summary>
		/// a note member of the medium size.
		/// </summary>
		Middle,
		/// <summary>
		/// a member of the mini size.
		/// </summary>
		Mini,
		// Other spellings (Regular is 34x31, Middle 25x24, Small 18x16, Mini 14x12).
		Normal = Standard,
		Big = Regular,
		Large = Regular,
		Larger = Regular,
		Medium = Middle,
		_25x24 = Middle,
		Size22 = Middle,
		_20 = Small,
		eSmall = Small
	}

	/// <summary>
	/// Handles ToolBarBtn.PreContext.
	/// </summary>
	public delegate void PreContextEventHandler(object sender);

	/// <summary>
	/// Summary description for ToolBarBtn.
	/// </summary>
	[DesignTimeVisible(false), ToolboxItem(false)]
	public class ToolBarBtn : Button
	{
		#region private members

		private int m_nButtonRadius = 15;
		private int m_nWidth        = 34;
		private int m_nHeight       = 31;
		private int m_Index         = -1;

		#endregion

		#region private members

		private ToolBarBtnBorder  m_Border;
		private ToolBarBtnStyle   m_Style;
		private ToolBarBtnSize	  m_Size;
		private bool              m_bMouseButtonDown;
		private bool              m_bMouseOver;
		private bool              m_bChecked;
		private string			  m_sDataString;
		private Color			  m_cBtnFace;
		private Image			  m_DisabledImage;
		private bool			  m_bUserColor;
		private RALVONOContextMenu    m_ContextMenu;
		private bool                  m_bLeftMouseContext = false;
		private Image                 m_CheckedImage = null;

		/// <summary>
		/// Raised just before the context menu opens, so its entries can be set up.
		/// </summary>
		public event PreContextEventHandler PreContext;
		private System.Windows.Forms.Timer m_Timer;
		private bool              m_bPermanentClick;

		#endregion

		#region constructor
		/// <summary>
		/// Initializes a new instance of the ToolBarBtn class.
		/// </summary>
		public ToolBarBtn() : base()
		{
			this.ResizeRedraw = true;
			this.SetStyle(ControlStyles.UserPaint |                 
							ControlStyles.AllPaintingInWmPaint |
							ControlStyles.DoubleBuffer, true);
			// Transparent back colours are allowed, but the face fill always covers the whole
			// client area.
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			this.BackColor = LMSColor.Black;
			this.ForeColor = LMSColor.White;
			this.ButtonColor = LMSColor.Black;
			m_bMouseButtonDown = false;
			m_bMouseOver = false;
			m_bChecked = false;

			this.Size = new System.Drawing.Size(m_nWidth, m_nHeight);
			this.Font = FontHelper.GetUnivers57Font(8.0F, FontStyle.Regular);
			m_Timer = new System.Windows.Forms.Timer();
			m_Timer.Tick += new EventHandler(m_Timer_Tick);
			m_Timer.Interval = 100;
		}

		private void m_Timer_Tick(object sender, EventArgs e)
		{
			// Each tick while the left button is still held raises Click again, giving repeated
			// clicks. Once the button is up, the next tick stops the timer.
			if (m_bMouseButtonDown)
			{
				this.OnClick(new EventArgs());
			}
			else
			{
				m_Timer.Stop();
			}
		}
		#endregion

		#region public methods


		/// <summary>
		/// Called then the control is painted.
		/// </summary>
        /// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Under Mono a button taken off its tool bar can still be sent a paint; its face
			// colours come from the parent, so there is nothing to paint it with.
			if (this.Parent == null)
				return;
			LMSColor cColor = new LMSColor(this.Enabled);
			Graphics g = e.Graphics;
			Color cBtnFace;

			// The face is painted first, and the colour it returns is used as the background for
			// the disabled image drawing. TriStateButton falls to the default case and is painted
			// like a push button.
			switch (Style)
			{
				case ToolBarBtnStyle.ToggleButton:
				{
					cBtnFace = DrawToggleButton(g);
					break;
				}
				case ToolBarBtnStyle.PushButton:
				{
					cBtnFace = DrawPushButton(g);
					break;
				}
				default:
				{
					cBtnFace = DrawPushButton(g);
					break;
				}
			}

			if (this.Image != null)
			{
				Rectangle rImage = GetImageRectangle(this.ClientRectangle);

				if (this.Enabled == true)
				{
					// paint image; a checked button shows its CheckedImage if it has one
					g.DrawImage(CheckState && m_CheckedImage != null ? m_CheckedImage : this.Image, rImage);
				}

				if (DisabledImage != null)
				{
					// This depends on Parent, so the button must be placed in a container before
					// it is painted.
					if (this.Enabled == false || this.Parent.Enabled == false)
					{
						g.DrawImage(DisabledImage, rImage);
					}
				}

				// Without a DisabledImage, a self-disabled button inside an enabled parent uses
				// the custom disabled drawing, while a disabled parent uses the standard Windows
				// Forms disabled drawing.
				if (DisabledImage == null)
				{
					if (this.Enabled == false && this.Parent.Enabled == true)
					{
						// Draw a disabled image
						Draw.DisabledImage(g, this.Image, new Point(rImage.X, rImage.Y), cBtnFace);
					}

					if (this.Parent.Enabled == false)
					{
						ControlPaint.DrawImageDisabled(g, this.Image, rImage.X, rImage.Y, cBtnFace);
					}
				}
			}

			// paint text
			Color cText = cColor.GetColor(this.ForeColor);

			g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
			g.TextContrast = ResourceObjects.Instance.TextContrast;

			g.DrawString(this.Text, this.Font,
				new SolidBrush(cText), GetTextPoint(this.ClientRectangle));
		}

        /// <summary>
        /// Called whenever the primary mouse has been pressed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Only the left button reaches the base handler and the pressed state. The right
				// button is left to OnMouseUp for the context menu.
				base.OnMouseDown (e);

				m_bMouseButtonDown = true;
				this.Invalidate();
				// Update paints at once, so the pressed look shows before any Click handlers run.
				this.Update();

				// Repeating clicks apply only to ToggleButton style with PermanentClick set. The
				// first repeat comes one Interval after the press, 100 ms unless
				// PermanentClickInterval is changed.
				if (m_bPermanentClick && this.Style == ToolBarBtnStyle.ToggleButton)
				{
					m_Timer.Start();
				}
			}

		}

        /// <summary>
        /// Called whenever the primary mouse button has been released.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
		{
			// Releasing outside the control cancels the press without changing CheckState,
			// whichever mouse button was used. The base call still runs so the underlying Button
			// clears its own capture state.
			if (!ClientRectangle.Contains(new Point(e.X, e.Y)))
			{
				m_bMouseButtonDown = false;
				this.Invalidate();
				this.Update();
				base.OnMouseUp(e);
				return;
			}

			// The right-click menu opens at the cursor position. Returning before the base call
			// means no MouseUp is passed on for this release. With LeftMouseContext the left
			// button opens it too, after PreContext.
			if ((e.Button == MouseButtons.Right || (e.Button == MouseButtons.Left && m_bLeftMouseContext)) && m_ContextMenu != null)
			{
				m_bMouseButtonDown = false;
				if (PreContext != null)
					PreContext(this);
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
				return;
			}

			if (e.Button == MouseButtons.Left)
			{

				m_bMouseButtonDown = false;

				if (m_bPermanentClick && this.Style == ToolBarBtnStyle.ToggleButton)
				{
					m_Timer.Stop();
				}

				// PushButton flips its checked state on each release inside the control.
				// TriStateButton only ever sets it to true, and ToggleButton never changes it
				// here.
				if (Style == ToolBarBtnStyle.PushButton)
				{
					m_bChecked = !m_bChecked;
				}

				if (Style == ToolBarBtnStyle.TriStateButton)
				{
					m_bChecked = true;
				}
				
				this.Invalidate();
			}

			base.OnMouseUp (e);
		}

        /// <summary>
        /// Called whenever the mouse has been moved.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			if (!m_bMouseOver)
			{
				m_bMouseOver = true;
				this.Invalidate();
			}
		}

        /// <summary>
        /// Raises the MouseLeave event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);

			if (m_bMouseOver)
			{
				m_bMouseOver = false;
				this.Invalidate();
			}
		}

        /// <summary>
        /// Raises the Resize event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
		{
			// reset size
			base.OnResize (e);


			Size newSize = this.Size;
			// OnResize snaps any new size back to m_nWidth by m_nHeight, so setting Size or
			// docking cannot change the button's dimensions. Only SetSizeSettings changes those
			// fields, and so only BtnSize resizes the button.
			if (newSize.Width != m_nWidth || this.Size.Height != m_nHeight)
			{
				// Assigning Size here raises OnResize again. That second pass finds the size
				// already matching and stops, so there is no loop.
				this.Size = new Size(m_nWidth, m_nHeight);
			}

		}

        /// <summary>
        /// Sets the style of the border.
        /// </summary>
        /// <param name="style"></param>
        /// <seealso cref="ToolBarBtnBorder"/>
		public void SetButtonBorder( ToolBarBtnBorder style )
		{
			m_Border = style;
			SetNewRegion();
			this.Invalidate();
		}

        /// <summary>
        /// Returns the current border style.
        /// </summary>
        /// <returns></returns>
		public ToolBarBtnBorder GetBorder()
		{
			return m_Border;
		}

		#endregion

		#region private methods

		private Color DrawToggleButton(Graphics g)
		{
			LMSColor cColor = new LMSColor(this.Parent.Enabled);
			Rectangle rClient = this.ClientRectangle ;

			Color cBtnFace;
			// UserColor selects ButtonColor as the resting face colour. Otherwise the palette
			// colour is used, and that palette reflects the parent's enabled state.
			if (UserColor == true)
			{
				cBtnFace = m_cBtnFace;
			}
			else
			{
				cBtnFace = cColor.GetBlackBlue();
			}
            Color cWhite = cColor.GetWhite();

			// Pressed and hover both override any user colour with RedBrown. A toggle button's
			// look never depends on CheckState.
			if (m_bMouseOver == true)
			{
				cBtnFace = LMSColor.RedBrown;
			}

			if (m_bMouseButtonDown == true)
			{
				cBtnFace = LMSColor.RedBrown;
			}

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;

			Brush bButtonFace = new SolidBrush(cBtnFace);

			// While pressed, the client area is first filled white, and then the shaped selection
			// is drawn over it. The white shows only outside the rounded corners.
			if (m_bMouseButtonDown == true)
			{
				// reverse button color
				g.FillRectangle(new SolidBrush(LMSColor.White), rClient);
				DrawSelection(g, cBtnFace);
			}
			else
			{
				g.FillRectangle(bButtonFace, rClient);
			}

			bButtonFace.Dispose();

			return cBtnFace;
		}

		private Color DrawPushButton(Graphics g)
		{
			LMSColor cColor = new LMSColor(this.Parent.Enabled);
			Rectangle rClient = this.ClientRectangle ;

			Color cBtnFace;
			if (UserColor == true)
			{
				cBtnFace = m_cBtnFace;
			}
			else
			{
				cBtnFace = cColor.GetBlackBlue();
			}
			Color cWhite = cColor.GetWhite();
			
			// The checked state gives CoralRed. Hover or press then override it: RedBrown when
			// unchecked, Vermillion when checked.
			if (CheckState == true)
			{
				cBtnFace = cColor.GetCoralRed();
			}
	
			if (m_bMouseOver == true)
			{
				cBtnFace = LMSColor.RedBrown;

				if (CheckState == true)
				{
					cBtnFace = LMSColor.Vermillion;
				}
			}
	
			if (m_bMouseButtonDown == true)
			{
				cBtnFace = LMSColor.RedBrown;

				if (CheckState == true)
				{
					cBtnFace = LMSColor.Vermillion;
				}
			}

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;

			Brush bButtonFace = new SolidBrush(cBtnFace);

			if (m_bMouseButtonDown == true)
			{
				// reverse button color
				g.FillRectangle(new SolidBrush(LMSColor.White), rClient);
				DrawSelection(g, cBtnFace);
			}
			else
			{
				g.FillRectangle(bButtonFace, rClient);
			}

			bButtonFace.Dispose();

			return cBtnFace;
		}

		private Rectangle GetImageRectangle(Rectangle rClient)
		{
			// The image is centred within the client area inset by 5 pixels on each side. For
			// example, a 34x31 button with a 16x16 image places it at (9, 7).
			rClient.Inflate(-5, -5);
			Rectangle rImage = new Rectangle(0, 0, 0, 0);

			int nX = rClient.X + (rClient.Width-this.Image.Width)/2;
			int nY = rClient.Y + (rClient.Height-this.Image.Height)/2;

			rImage = new Rectangle(nX, nY, this.Image.Width, this.Image.Height);

			return rImage;
		}

		private PointF GetTextPoint(Rectangle rClient)
		{
			rClient.Inflate(-5, -5);
			PointF pText = new PointF(0, 0);

			Graphics g = Graphics.FromHwnd(this.Handle);
			// ToSize truncates the measured text size to whole pixels before the centring
			// calculation.
			SizeF sSize = g.MeasureString(this.Text, this.Font).ToSize();
			g.Dispose();

			float x = rClient.X + (rClient.Width- sSize.Width)/2.0F;
			float y = rClient.Y + (rClient.Height- sSize.Height)/2.0F;

			// Only the nine ContentAlignment values are handled. Anything else leaves the text at
			// (0, 0).
			switch(this.TextAlign)
			{
				case ContentAlignment.BottomCenter:
				{
					pText = new PointF(x, rClient.Bottom - sSize.Height);
					break;
				}
				case ContentAlignment.BottomLeft:
				{
					pText = new PointF(rClient.X, rClient.Bottom - sSize.Height);
					break;
				}
				case ContentAlignment.BottomRight:
				{
					pText = new PointF(rClient.Right - sSize.Width, rClient.Bottom - sSize.Height);
					break;
				}
				case ContentAlignment.MiddleCenter:
				{
					pText = new PointF(x, y);
					break;
				}
				case ContentAlignment.MiddleLeft:
				{
					pText = new PointF(rClient.X, y);
					break;
				}
				case ContentAlignment.MiddleRight:
				{
					pText = new PointF(rClient.Right - sSize.Width, y);
					break;
				}
				case ContentAlignment.TopCenter:
				{
					pText = new PointF(x, rClient.Y);
					break;
				}
				case ContentAlignment.TopLeft:
				{
					pText = new PointF(rClient.X, rClient.Y);
					break;
				}
				case ContentAlignment.TopRight:
				{
					pText = new PointF(rClient.Right - sSize.Width, rClient.Y);
					break;
				}
			}

			return pText;
		}

		/// <summary>
		/// This clips the control to the border shape, so clicks and painting outside the rounded
		/// corners do not reach the button. It works from the current ClientRectangle, so it must
		/// run after the size is settled.
		/// </summary>
		private void SetNewRegion()
		{
			// The corner size is one less than the radius. For example, Regular with radius 15
			// gives a 14x14 corner.
			Size roundSize = new Size((m_nButtonRadius-1), (m_nButtonRadius-1));

			switch(m_Border)
			{
				case ToolBarBtnBorder.Rectangle:
				{
					// Rectangle gets an explicit region, so a previously set rounded region is
					// replaced when switching back.
					this.Region = Regions.RegionOfRectangle(this.ClientRectangle);
					break;
				}
				case ToolBarBtnBorder.Round:
				{
					this.Region = VelmeTro.General.Regions.RegionOfRoundedRect(this.ClientRectangle, roundSize);
					break; 
				}
				case ToolBarBtnBorder.TopRound:
				{
					this.Region = VelmeTro.General.Regions.RegionOfSpecialRoundedRect(this.ClientRectangle, roundSize, RoundedCorner.Top);
					break;
				}
				case ToolBarBtnBorder.BottomRound:
				{
					this.Region = VelmeTro.General.Regions.RegionOfSpecialRoundedRect(this.ClientRectangle, roundSize, RoundedCorner.Bottom);
					break;
				}
				case ToolBarBtnBorder.LeftRound:
				{
					this.Region = VelmeTro.General.Regions.RegionOfSpecialRoundedRect(this.ClientRectangle, roundSize, RoundedCorner.Left);
					break;
				}
				case ToolBarBtnBorder.RightRound:
				{
					this.Region = VelmeTro.General.Regions.RegionOfSpecialRoundedRect(this.ClientRectangle, roundSize, RoundedCorner.Right);
					break;
				}
				case ToolBarBtnBorder.TopLeftRound:
				{
					this.Region = VelmeTro.General.Regions.RegionOfSpecialRoundedRect(this.ClientRectangle, roundSize, RoundedCorner.TopLeft);
					break;
				}
				case ToolBarBtnBorder.TopRightRound:
				{
					this.Region = VelmeTro.General.Regions.RegionOfSpecialRoundedRect(this.ClientRectangle, roundSize, RoundedCorner.TopRight);
					break;
				}
				case ToolBarBtnBorder.BottomLeftRound:
				{
					this.Region = VelmeTro.General.Regions.RegionOfSpecialRoundedRect(this.ClientRectangle, roundSize, RoundedCorner.BottomLeft);
					break;
				}
				case ToolBarBtnBorder.BottomRightRound:
				{
					this.Region = VelmeTro.General.Regions.RegionOfSpecialRoundedRect(this.ClientRectangle, roundSize, RoundedCorner.BottomRight);
					break;
				}
			}
		}

		private void DrawSelection(Graphics g, Color cBtnFace)
		{

			Size roundSize = new Size((m_nButtonRadius-1),(m_nButtonRadius-1));

			switch(m_Border)
			{
				case ToolBarBtnBorder.Rectangle:
				{
					// The rectangle is one pixel smaller than the control, so the right and bottom
					// edges of the one-pixel outline stay inside the client area.
					Rectangle r = new Rectangle(0,0,Width-1,Height-1);
					Brush b = new SolidBrush(cBtnFace);
					g.FillRectangle(b, r);
					g.DrawRectangle(new Pen(LMSColor.White), r);
					break;
				}
				case ToolBarBtnBorder.Round:
				{
					Rectangle r = new Rectangle(0, 0, Width-1, Height-1);
					
					// Anti-aliasing is switched on only for the rounded outline and reset to
					// Default afterwards, because the face fills and the later image and text
					// drawing expect Default.
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					Draw.OutlinedRoundedRectangle(g, cBtnFace, LMSColor.White, r, roundSize, true);
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
					break;
				}
				case ToolBarBtnBorder.TopRound:
				{
					Rectangle r = new Rectangle(0,0,Width-1,Height-1);
	
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					Draw.OutlinedSpecialRoundedRect(g, cBtnFace, LMSColor.White, r, roundSize, RoundedCorner.Top, true);
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;

					break;
				}
				case ToolBarBtnBorder.BottomRound:
				{
					Rectangle r = new Rectangle(0,0,Width-1,Height-1);

					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					Draw.OutlinedSpecialRoundedRect(g, cBtnFace, LMSColor.White, r, roundSize, RoundedCorner.Bottom, true);
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
					break;
				}
				case ToolBarBtnBorder.LeftRound:
				{
					Rectangle r = new Rectangle(0,0,Width-1,Height-1);
	
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					Draw.OutlinedSpecialRoundedRect(g, cBtnFace, LMSColor.White, r, roundSize, RoundedCorner.Left, true);
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
					break;
				}
				case ToolBarBtnBorder.RightRound:
				{
					Rectangle r = new Rectangle(0,0,Width-1,Height-1);

					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					Draw.OutlinedSpecialRoundedRect(g, cBtnFace, LMSColor.White, r, roundSize, RoundedCorner.Right, true);
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
					break;
				}
				case ToolBarBtnBorder.TopLeftRound:
				{
					Rectangle r = new Rectangle(0,0,Width-1,Height-1);

					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					Draw.OutlinedSpecialRoundedRect(g, cBtnFace, LMSColor.White, r, roundSize, RoundedCorner.TopLeft, true);
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
					break;
				}
				case ToolBarBtnBorder.TopRightRound:
				{
					Rectangle r = new Rectangle(0,0,Width-1,Height-1);

					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					Draw.OutlinedSpecialRoundedRect(g, cBtnFace, LMSColor.White, r, roundSize, RoundedCorner.TopRight, true);
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
					break;
				}
				case ToolBarBtnBorder.BottomLeftRound:
				{
					Rectangle r = new Rectangle(0,0,Width-1,Height-1);

					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					Draw.OutlinedSpecialRoundedRect(g, cBtnFace, LMSColor.White, r, roundSize, RoundedCorner.BottomLeft, true);
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
					break;
				}
				case ToolBarBtnBorder.BottomRightRound:
				{
					Rectangle r = new Rectangle(0,0,Width-1,Height-1);

					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					Draw.OutlinedSpecialRoundedRect(g, cBtnFace, LMSColor.White, r, roundSize, RoundedCorner.BottomRight, true);
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
					break;
				}
			}
		}

		/// <summary>
		/// This sets width, height and corner radius per size. For example, Small gives 18x16 with
		/// radius 5 and Mini gives 14x12 with radius 4. Standard matches no case and keeps whatever
		/// values are already in the fields.
		/// </summary>
		private Size SetSizeSettings()
		{
			switch(m_Size)
			{
				case ToolBarBtnSize.Small:
				{
					m_nWidth	=	18;
					m_nHeight	=   16;
					m_nButtonRadius = 5;
					break;
				}
				case ToolBarBtnSize.Regular:
				{
					m_nWidth	=	34;
					m_nHeight	=   31;
					m_nButtonRadius = 15;
					break;
				}
				case ToolBarBtnSize.Middle:
				{
					m_nWidth    =	25;
					m_nHeight	=   	24;
					m_nButtonRadius = 12;
					break;
				}
				case ToolBarBtnSize.Mini:
				{
					m_nWidth	=	14;
					m_nHeight	=   12;
					m_nButtonRadius = 4;
					break;
				}
			}

			// The fields are set before Size, so OnResize accepts this size and does not snap it
			// back to the old one.
			this.Size = new System.Drawing.Size(m_nWidth, m_nHeight);
			SetNewRegion();
			return this.Size;
		}

		#endregion

		#region public properties

        [
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)
        ]
        public new int TabIndex
        {
            // The tab order is fixed at 1000 and the button never takes a tab stop. Both
            // properties are hidden from the designer and have no setter.
            get
            {
                return 1000;
            }
        }

        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public new bool TabStop
        {
            get
            {
                return false;
            }
        }

		[
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		new public ContextMenu ContextMenu
		{
			// This always returns null. The right-click menu is handled through LMSContextMenu
			// instead, which is shown in OnMouseUp.
			get{ return null;}
		}

		[
		Browsable(false)
		]
		public bool UserColor
		{
			get
			{
				return m_bUserColor;
			}
			set
			{
				m_bUserColor = value;
			}
		}

		[
		Browsable(false)
		]
		public Color ButtonColor
		{
			get
			{
				return m_cBtnFace;
			}
			set
			{
				m_cBtnFace = value;
				this.Invalidate();
				this.Update();
			}
		}

		/// <summary>
		/// Gets the style of the toolbar button. 
		/// </summary>
		/// <seealso cref="ToolBarBtnStyle"/>
		[
		Category("Behavior"),
		Browsable(true),
		Description("The style of the toolbar button.")
		]
		public ToolBarBtnStyle Style
		{
			get	{ return m_Style; }
			set { m_Style = value; }
		}

		[
		Category("Behavior"),
		Browsable(true),
		Description("The current state of the button.")
		]
		public bool CheckState
		{
			get{ return m_bChecked; }
			set 
			{ 
				m_bChecked = value; 
				this.Invalidate();

			}
		}


		/// <summary>
		/// Window size
		/// </summary>
		[
		Description("The current size of the button."),
		Category("Behavior"),
		Browsable(true)
		]
		public ToolBarBtnSize BtnSize
		{
			get { return m_Size; }
			set
			{
				// Setting BtnSize to its current value does nothing. The initial value is
				// Standard, and the size settings for it are the values the fields already start
				// with.
				if (m_Size != value)
				{
					m_Size = value;
					SetSizeSettings();
				}
			}
		}

		[
		Category("Behavior"),
		Description("The disabled image."),
		Browsable(true)
		]
		public Image DisabledImage
		{
			get { return m_DisabledImage; }
			set
			{
					m_DisabledImage = value;

				this.Invalidate();
				this.Update();
			}
		}

		public bool PermanentClick
		{
			get
			{
				return m_bPermanentClick;
			}
			set
			{
				m_bPermanentClick = value;
			}
		}

		public int PermanentClickInterval
		{
			get
			{
				return m_Timer.Interval;
			}
			set
			{
				m_Timer.Interval = value;
			}
		}

		public int Index
		{
			get { return m_Index; }
			set { m_Index = value; }
		}

		public string DataString
		{
			get { return m_sDataString; }
			set { m_sDataString = value;}
		}


		/// <summary>
		/// Gets or sets a LMSContextMenu object associated with the control.
		/// </summary>
		[
		Browsable(false),
		DefaultValue(""),
		Description("Gets or sets the RALVONOContextMenu associated with the control."),
		Category("Behavior")
		]
		public RALVONOContextMenu LMSContextMenu
		{
			get{ return m_ContextMenu;}
			set{ m_ContextMenu = value;}
		}

		/// <summary>
		/// The same menu as LMSContextMenu, under the library's second prefix.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get{ return m_ContextMenu;}
			set{ m_ContextMenu = value;}
		}

		/// <summary>
		/// Gets or sets whether the left button opens the context menu instead of clicking.
		/// </summary>
		[Category("Behavior"), DefaultValue(false)]
		public bool LeftMouseContext
		{
			get { return m_bLeftMouseContext; }
			set { m_bLeftMouseContext = value; }
		}

		/// <summary>
		/// Gets or sets the picture shown instead of Image while the button is checked.
		/// </summary>
		[Category("Appearance"), DefaultValue(null)]
		public Image CheckedImage
		{
			get { return m_CheckedImage; }
			set { m_CheckedImage = value; this.Invalidate(); }
		}

		#endregion

		#region public statics
		/// <summary>
		/// Gets the Size value of the Size.
		/// </summary>
		/// <param name="eToolBarBtnSize">The Size</param>
        /// <returns></returns>
		public static Size GetSize(ToolBarBtnSize eToolBarBtnSize)
		{
			// A whole control is built and disposed only to read the pixel size that
			// SetSizeSettings assigns to the given size value.
			ToolBarBtn btn = new ToolBarBtn();
			btn.BtnSize = eToolBarBtnSize;
			// BtnSize already ran SetSizeSettings when the size differed; this second call returns
			// the Size for every value. For Standard no case matches, so the control's starting
			// 34x31 with radius 15 is returned.
			Size size = btn.SetSizeSettings();
			btn.Dispose();

			return size;
		}
		#endregion
	}
}
