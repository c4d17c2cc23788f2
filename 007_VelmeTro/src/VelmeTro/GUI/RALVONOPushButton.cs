using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.General;
using VelmeTro.Drawing;

namespace VelmeTro.GUI
{
	/// <summary>
	/// RALVONO Button on which the text and images can be easily aligned.
	/// </summary>
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(RALVONOPushButton), "RALVONOPushButton.bmp")]
	public class RALVONOPushButton : System.Windows.Forms.CheckBox
	{
		#region Member variables
		private ButtonSize m_RALVONOButtonStyle;

		private bool m_bMouseButtonDown;
		private bool m_bMouseOver;
		private System.Drawing.Size m_nButtonSize;
		private int m_nButtonRadius;
		private bool m_bFixAlignment;
		private bool m_bValid;
		private string m_sSecondLineText;

		private RALVONOContextMenu	m_ContextMenu;

		private int m_nWidth = 130;
		private int m_nSmallWidth = 30;
		private int m_nSmallHeight = 30;
		private int m_nStandardHeight = 20;
		private int m_nLargeHeight = 30;
		private int m_nMiniWidth = 18;
		private int m_nMiniHeight = 16;

		private RoundedCorner m_CornerType =  RoundedCorner.All;
		#endregion


		public RALVONOPushButton()
		{
			// Drawing depends on the width, so every resize repaints.
			this.ResizeRedraw = true;
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor,true);

			// The Resize handler is attached before FixButtonSize sets Size. SetStyleSettings
			// updates m_nButtonSize before the Size change, so the handler sees the new height.
			InitializeComponent();

			// set default colors
			this.BackColor = LMSColor.Black;
			this.ForeColor = LMSColor.White;

			FixButtonSize = ButtonSize.Standard;
			m_bMouseButtonDown = false;
			m_bMouseOver = false;
			m_bFixAlignment = true;
			m_bValid = false;
			m_sSecondLineText = string.Empty;

			// adapt the size according to the style
			this.Size = new Size(m_nButtonSize.Width+5, m_nButtonSize.Height+5);
		}


		private void InitializeComponent()
		{
			this.Resize += new System.EventHandler(RALVONOPushButton_Resize);
			this.Enter += new System.EventHandler(RALVONOPushButton_Enter);
			this.Leave += new System.EventHandler(RALVONOPushButton_Leave);
		}


		private void RALVONOPushButton_Resize(object sender, System.EventArgs e)
		{
			// Only the height is pinned to the style height plus 5 and the width stays free.
			// Setting Size here raises Resize again, but the second pass finds the height already
			// equal and stops.
			if (this.Size.Height != m_nButtonSize.Height+5)
			{
				this.Size = new Size(this.Width, m_nButtonSize.Height+5);
			}
		}

		/// <summary>
		/// Focus decides between the shadow and the focus ring, so gaining or losing it needs a
		/// repaint.
		/// </summary>
		private void RALVONOPushButton_Enter(object sender, System.EventArgs e)
		{
			this.Invalidate();
		}

		private void RALVONOPushButton_Leave(object sender, System.EventArgs e)
		{
			this.Invalidate();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// BackColor follows the parent so the area outside the rounded corners and the shadow
			// blends with it. The same copy happens on handle creation and when the parent's
			// colour changes.
			if(this.Parent != null)
			{
				this.BackColor = this.Parent.BackColor;
			}
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged(e);
			if (this.Parent != null)
			{
				this.BackColor = this.Parent.BackColor;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			LMSColor LMSColor = new LMSColor(this.Enabled);			// color management for disabled states

			Graphics g = e.Graphics;

			Rectangle rect = this.ClientRectangle;

			// compensate for the border width
			Rectangle rClient = new Rectangle(rect.X+2, this.ClientRectangle.Y+2, this.ClientRectangle.Width-5, this.ClientRectangle.Height-5);   

			// clear background, which has to be done by hand because of the button style setting
			Brush br = new SolidBrush(this.BackColor);
			g.FillRectangle(br, this.ClientRectangle);
			br.Dispose();

			// draw border and also fill it depending on the Checkstate (checked/unchecked)
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			// draw shadow for button if not focused		
			if (!this.Focused)
			{
				// draw outline background color until shadow is set
				System.Drawing.Drawing2D.GraphicsPath path =  Draw.OutlinedSpecialRoundedRect(g, BackColor, BackColor, rClient, new Size(m_nButtonRadius, m_nButtonRadius), m_CornerType);
				Shadow sw = new Shadow(path, Shadow.ShadowStyle.BottomRight);
				
				// draw shadow
				sw.Enabled = this.Enabled;
				sw.Render(g);
				path.Dispose();
			}
			else		// button is focused - draw a coralred rect behind the normal rect
			{
				Rectangle focusRect = rClient;
				// Inflating by 2 and growing the radius by 2 keeps the ring concentric with the
				// body. The body is drawn over it afterwards, leaving a 2 px ring that still fits
				// inside the control.
				focusRect.Inflate(2,2);
				Draw.SpecialFillRoundedRect(g, LMSColor.CoralRed, focusRect, new Size(m_nButtonRadius+2, m_nButtonRadius+2), m_CornerType);
			}

			// Set colors/border

			// Colors if unchecked and not mouse over and not pressed
			Color RALVONOClientColor = LMSColor.B05;
			Color RALVONOBorderColor = LMSColor.L_02;	
			Color RALVONOTextColor = LMSColor.T_02;	
			if (!this.Enabled)
			{
				RALVONOClientColor = LMSColor.B13;
				RALVONOBorderColor = LMSColor.L_13;
				RALVONOTextColor = LMSColor.T_12;	
			}
			float RALVONOBorderSize = 1;

			if(m_bValid && this.Enabled)
			{
				RALVONOClientColor = LMSColor.B15;
			}

			// Colors if checked
			if (this.CheckState == CheckState.Checked)
			{
				RALVONOClientColor = LMSColor.GetCoralRed();
			}

			// Colors if mouse over but not pressed
			if(m_bMouseOver)
			{
				RALVONOClientColor = LMSColor.B06;
				if (this.CheckState == CheckState.Checked)
				{	
					RALVONOClientColor = LMSColor.B07; 
				}
			}

			// Colors if mouse down
			if(m_bMouseButtonDown)
			{
				RALVONOClientColor = LMSColor.B06;
				if (this.CheckState == CheckState.Checked)
				{	
					RALVONOClientColor = LMSColor.B07; 
				}
				// Mouse down uses the same colours as mouse over and differs only by the thicker
				// border.
				RALVONOBorderSize = 2;
			}

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			Draw.OutlinedSpecialRoundedRect(g, RALVONOClientColor, RALVONOBorderColor, RALVONOBorderSize, rClient, new Size(m_nButtonRadius, m_nButtonRadius), m_CornerType);
			
			// draw image
			if (this.Image !=null)
			{
				Rectangle rImage = GetImageRectangle(rClient);
				if(this.Enabled)
				{
					g.DrawImage(this.Image, rImage);
				}
				else		// draw disabled image
				{
					// Only the position is passed, so the disabled image is drawn at its own size,
					// the same size rImage already has.
					ControlPaint.DrawImageDisabled(g, this.Image, rImage.X, rImage.Y, RALVONOClientColor);
				}
			}

			// Small and Mini draw only the image.
			if (m_RALVONOButtonStyle != ButtonSize.Small && m_RALVONOButtonStyle != ButtonSize.Mini)
			{
				// draw text; small and mini buttons don't have a text
				g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
				g.TextContrast = ResourceObjects.Instance.TextContrast;

				if (FixAlignment)	// fix alignment means image and text are always left and right aligned
				{
					// draw a single line text
					if (m_sSecondLineText == string.Empty)
					{
						g.DrawString(this.Text, this.Font, new SolidBrush(RALVONOTextColor), GetTextPoint(this.Text, rClient, this.Font));
					}
					else	// draw a two line text
					{
						Font f = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
						PointF pt1 = GetTextPoint(this.Text, rClient, f);
						SizeF sz = g.MeasureString(this.Text, f);
						// The height left over after two lines is split into thirds: top gap,
						// middle gap and bottom gap. With a client height of 30 and a measured
						// line height of 12, space is 6, so the first line starts 3 px below the
						// top and the second ends 3 px above the bottom. Space can go negative
						// when two lines do not fit.
						float space = rClient.Height - sz.Height*2;
						PointF pt21 = new PointF(pt1.X, rClient.Y+space/3 + 1);
						// The second line reuses the first line's X and the first line's measured
						// height.
						PointF pt22 = new PointF(pt1.X, rClient.Bottom-(space/3) - sz.Height- 1);
						g.DrawString(this.Text, f, new SolidBrush(RALVONOTextColor), pt21);
						g.DrawString(SecondTextLine, f, new SolidBrush(RALVONOTextColor), pt22);
					}
				}
				else	// full alignment of text inside button
				{
					// draw a single line text
					if (m_sSecondLineText == string.Empty)
					{
						// set the alignment for the string that will be drawn
						StringFormat strFormat = new StringFormat();
						strFormat.Alignment = StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(this.TextAlign);
						strFormat.LineAlignment = StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(this.TextAlign);
						
						// draw the text string
						g.DrawString(this.Text, this.Font, new SolidBrush(RALVONOTextColor), rClient, strFormat);
					}
					else	// draw a two line text
					{
						Font f = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
						SizeF textSize = g.MeasureString(this.Text, f);
						float space = rClient.Height - textSize.Height*2;

						PointF ptTemp = GetTextAlignmentPoint(this.Text, rClient, f);
						PointF TextFirstLineLocation = new PointF(ptTemp.X, rClient.Y+space/3 + 1);

						ptTemp = GetTextAlignmentPoint(SecondTextLine, rClient, f);
						PointF TextSecondLineLocation = new PointF(ptTemp.X, rClient.Bottom-(space/3) - textSize.Height- 1);

						// draw the text string
						g.DrawString(this.Text, f, new SolidBrush(RALVONOTextColor), TextFirstLineLocation);
						g.DrawString(SecondTextLine, f, new SolidBrush(RALVONOTextColor), TextSecondLineLocation);
					}
				}
			}
		}


		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (e.Button == MouseButtons.Left)
			{
				m_bMouseButtonDown = true;
				this.Invalidate();
				this.Update();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Base handling runs before the pressed flag is cleared, so anything it raises during
			// the release still sees the button drawn as pressed. The flag is reset and repainted
			// only afterwards.
			base.OnMouseUp(e);

			if (e.Button == MouseButtons.Right)
			{
				// show the context menu if existing
				if (m_ContextMenu != null)
				{
					// The point is in client coordinates, so the menu opens where the button was
					// released.
					m_ContextMenu.Show(this, new Point(e.X, e.Y));
				}
			}

			if (e.Button == MouseButtons.Left)
			{
				m_bMouseButtonDown = false; 
				this.Invalidate();
				this.Update();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			// Repaints only on the first move after entering, not on every move.
			if (!m_bMouseOver)
			{
				m_bMouseOver = true;
				this.Invalidate();
			}
		}

		protected override void OnMouseLeave(System.EventArgs e)
		{
			base.OnMouseLeave(e);

			if(m_bMouseOver)
			{
				m_bMouseOver = false;
				this.Invalidate();
			}
		}

		protected override void OnHandleCreated(System.EventArgs e)
		{
			base.OnHandleCreated(e);
			if (this.Parent != null)
			{
				this.BackColor = this.Parent.BackColor;
			}
		}

		#region Private Functions
		/// <summary>
		/// Gets the rectangle for drawing the image on the button.
		/// </summary>
		/// <param name="rClient">The client rectangle of the button.</param>
		/// <returns> <see cref="Rectangle"/> in which to draw the image. If no image is available empty rectangle is returned.</returns>
		private Rectangle GetImageRectangle(Rectangle rClient)
		{
			// compensate for the border width
			rClient.Inflate(-5, -5);
			Rectangle rReturn = new Rectangle(0,0,0,0);

			int middleX = rClient.X+(rClient.Width-this.Image.Width)/2;
			int middleY = rClient.Y+(rClient.Height-this.Image.Height)/2;

			// fix image alignment 
			if (FixAlignment)
			{
				rReturn = new Rectangle(rClient.X+5, middleY, this.Image.Width, this.Image.Height);
				if (m_RALVONOButtonStyle == ButtonSize.Small)
				{
					rReturn = new Rectangle(middleX, middleY, this.Image.Width, this.Image.Height);
				}
				if (m_RALVONOButtonStyle == ButtonSize.Mini)
				{
					// compensate for the border width
					rClient.Inflate(5, 5);
					rReturn = new Rectangle(rClient.X+2, rClient.Y+1, this.Image.Width, this.Image.Height);
				}
			}
			else	// free placing of the image
			{
				switch (this.ImageAlign)
				{
					case ContentAlignment.BottomCenter:
						rReturn = new Rectangle(middleX, rClient.Bottom-this.Image.Height, this.Image.Width, this.Image.Height);
						break;
					case ContentAlignment.BottomLeft:
						rReturn = new Rectangle(rClient.X, rClient.Bottom-this.Image.Height, this.Image.Width, this.Image.Height);
						break;
					case ContentAlignment.BottomRight:
						rReturn = new Rectangle(rClient.Right-this.Image.Width, rClient.Bottom-this.Image.Height, this.Image.Width, this.Image.Height);
						break;
					case ContentAlignment.MiddleCenter:
						rReturn = new Rectangle(middleX, middleY, this.Image.Width, this.Image.Height);
						break;
					case ContentAlignment.MiddleLeft:
						rReturn = new Rectangle (rClient.X, middleY, this.Image.Width, this.Image.Height);
						break;
					case ContentAlignment.MiddleRight:
						rReturn = new Rectangle(rClient.Right-this.Image.Width, middleY, this.Image.Width, this.Image.Height);
						break;	
					case ContentAlignment.TopCenter:
						rReturn = new Rectangle(middleX, rClient.Y, this.Image.Width, this.Image.Height);
						break;
					case ContentAlignment.TopLeft:
						rReturn = new Rectangle(rClient.X, rClient.Y, this.Image.Width, this.Image.Height);
						break;
					case ContentAlignment.TopRight:
						rReturn = new Rectangle(rClient.Right-this.Image.Width, rClient.Y, this.Image.Width, this.Image.Height);
						break;
					default:
						break;
				}
			}

			return rReturn;
		}

		
		private PointF GetTextPoint(string s, Rectangle rClient, Font f)
		{
			// compensate for the border width
			rClient.Inflate(-5,-5);

			PointF ptReturn = new PointF(0,0);

			Graphics g = Graphics.FromHwnd(this.Handle);
			SizeF textSize = g.MeasureString(s, f);
			g.Dispose();

			float middleX = rClient.X+(rClient.Width-textSize.Width)/2;
			float middleY = rClient.Y+(rClient.Height-textSize.Height)/2;

			if (this.Image != null)
			{
				// With an image, the text starts after the image at the 5 px inset plus the image
				// width plus a 3 px gap. This matches the image X in GetImageRectangle, which uses
				// the same inset. For example, a client X of 2 and a 16 px image give text at
				// 2+5+5+16+3 = 31.
				middleX = rClient.X+5+this.Image.Width+3;
			}

			ptReturn = new PointF(middleX, middleY);

			return ptReturn;
		}

		/// <summary>
		/// Uses the text alignment to calculate a point in a rounded rect.
		/// </summary>
		/// <param name="s">String with the text</param>
		/// <param name="rClient">Client Rectangle</param>
		/// <param name="f">Used font</param>
		/// <returns></returns>
		private PointF GetTextAlignmentPoint(string s, Rectangle rClient, Font f)
		{
			// compensate for the border width
			rClient.Inflate(-5,-5);

			PointF ptReturn = new PointF(0,0);

			Graphics g = Graphics.FromHwnd(this.Handle);
			SizeF textSize = g.MeasureString(s, f);
			g.Dispose();

			float middleX = rClient.X+(rClient.Width-textSize.Width)/2;
			float middleY = rClient.Y+(rClient.Height-textSize.Height)/2;

			switch (this.TextAlign)
			{
				case ContentAlignment.BottomCenter:
					ptReturn = new PointF(middleX, rClient.Bottom-textSize.Height);
					break;
				case ContentAlignment.BottomLeft:
					ptReturn = new PointF(rClient.X, rClient.Bottom-textSize.Height);
					break;
				case ContentAlignment.BottomRight:
					ptReturn = new PointF(rClient.Right-textSize.Width, rClient.Bottom-textSize.Height);
					break;
				case ContentAlignment.MiddleCenter:
					ptReturn = new PointF(middleX, middleY);
					break;
				case ContentAlignment.MiddleLeft:
					ptReturn = new PointF(rClient.X, middleY);
					break;
				case ContentAlignment.MiddleRight:
					ptReturn = new PointF(rClient.Right-textSize.Width, middleY);
					break;	
				case ContentAlignment.TopCenter:
					ptReturn = new PointF(middleX, rClient.Y);
					break;
				case ContentAlignment.TopLeft:
					ptReturn = new PointF(rClient.X, rClient.Y);
					break;
				case ContentAlignment.TopRight:
					ptReturn = new PointF(rClient.Right-textSize.Width, rClient.Y);
					break;
				default:
					break;
			}

			return ptReturn;
		}

		/// <summary>
		/// Sets the geometrical appearance and size of the button according to the value of m_RALVONOButtonStyle.
		/// </summary>
		private void SetStyleSettings()
		{
			switch(m_RALVONOButtonStyle)
			{
				case ButtonSize.Small:					
					m_nButtonSize = new Size(m_nSmallWidth, m_nSmallHeight);
					// Small uses half its height as radius, Standard and Large use their full
					// height, and Mini uses a fixed 5.
					m_nButtonRadius = m_nSmallHeight/2;
					this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
					break;
				case ButtonSize.Standard:
					m_nButtonSize = new Size(m_nWidth, m_nStandardHeight);
					m_nButtonRadius = m_nStandardHeight;
					this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
					break;
				case ButtonSize.Large:
					m_nButtonSize = new Size(m_nWidth, m_nLargeHeight);
					m_nButtonRadius = m_nLargeHeight;
					this.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
					break;
				case ButtonSize.Mini:
					m_nButtonSize = new Size(m_nMiniWidth, m_nMiniHeight);
					m_nButtonRadius = 5;
					this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
					break;
			}

			this.Size = new Size(m_nButtonSize.Width+5, m_nButtonSize.Height+5);
		}
		#endregion


		#region Properties

		/// <summary>
		/// Hide the property from the property grid and setting it to button to avoid that the RALVONOButton looks like a checkbox in the form designer.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Appearance Appearance
		{
			// These hiding properties have getters only and return fixed values. A reference typed
			// as the base class still reaches the base members.
			get
			{
				return Appearance.Button;
			}		
		}

		/// <summary>
		/// Hide the property from the property grid because the RALVONOButton does not use a background.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Image BackgroundImage
		{
			get
			{
				return null;
			}		
		}

		/// <summary>
		/// Hide the property from the property grid.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ContentAlignment CheckAlign
		{
			get
			{
				return ContentAlignment.MiddleCenter;
			}
		}

		/// <summary>
		/// Hide the property from the property grid.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new FlatStyle FlatStyle
		{
			get
			{
				return FlatStyle.Standard;
			}
		}

		/// <summary>
		/// Hide the property from the property grid.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ContextMenu ContextMenu
		{
			// Returning null hides the base menu. The right-click menu is RALVONOContextMenu,
			// shown on mouse up.
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets or sets the size and geometric shape of the button.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Set the size and style of the Alrinor Button")] 
		public ButtonSize FixButtonSize
		{
			get
			{
				return m_RALVONOButtonStyle;
			}
			set
			{
				// SetStyleSettings also replaces Font and Size, so a Font set before FixButtonSize
				// is overwritten.
				m_RALVONOButtonStyle = value;
				SetStyleSettings();
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the way the text and image is automatically arranged.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Toggle between fix and variable alignment of text and images.")] 
		public bool FixAlignment
		{
			get
			{
				return m_bFixAlignment; 
			}
			set
			{
				m_bFixAlignment = value; 
				this.Invalidate();
				this.Update();
			}
		}

		/// <summary>
		/// Gets or sets the valid status of this button.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Mark button as a valid button.")] 
		public bool Valid
		{
			get
			{
				return m_bValid; 
			}
			set
			{
				m_bValid = value; 
				this.Invalidate();
				this.Update();
			}
		}

		/// <summary>
		/// Gets or sets the text of the second line in the button.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Define a second line of text for the button.")] 
		public string SecondTextLine
		{
			get
			{
				return m_sSecondLineText; 
			}
			set
			{
				m_sSecondLineText = value;
				this.Invalidate();
				this.Update();
			}
		}
		
		/// <summary>
		/// Gets or sets the style of the rounded corner.
		/// </summary>
		/// <remarks>
		/// Standard setting is Round corner, otherwise the button looks different than standard buttons in the GUI. If a right angle is needed use the provided Squared paramater.
		/// </remarks>
		public RoundedCorner CornerType
		{
			get
			{
				return m_CornerType;
			}
			set
			{
				m_CornerType = value;	
				this.Invalidate();
				this.Update();
			}
		}


		/// <summary>
		/// Gets or sets the context menu for the control.
		/// </summary>
		[DefaultValue(""), Browsable(false), Description("Gets or sets the RALVONOContextMenu associated with the control."), Category("Behavior")]
		public RALVONOContextMenu RALVONOContextMenu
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
		/// The same menu as RALVONOContextMenu, under the library's second prefix.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RALVONOContextMenu LMSContextMenu
		{
			get { return RALVONOContextMenu; }
			set { RALVONOContextMenu = value; }
		}
		#endregion
	}
}
