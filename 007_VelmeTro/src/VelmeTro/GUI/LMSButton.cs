/*
 * Draws a custom push button from scratch. Each paint fills the control with its back colour,
 * draws a shadow or a focus halo, then a rounded outline whose colour and thickness follow the
 * enabled, valid, hover and pressed states, then an optional image and one or two lines of text.
 * FixButtonSize runs SetStyleSettings, which picks the inner size, corner radius and font and
 * makes the control 5 pixels larger than that inner size; the Resize handler then pins the height
 * while leaving the width free. The mouse overrides set flags that OnPaint reads, and FixAlignment
 * chooses which positioning helpers place the text and the image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.Drawing;
using VelmeTro.General;

namespace VelmeTro.GUI
{
    /// <summary>
    /// Alrinor Style Button
    /// </summary>
    [ToolboxItem(true)]
	[ToolboxBitmap(typeof(LMSButton), "LMSButton.bmp")]
	public class LMSButton : Button
	{
		#region Construction, Destruction and Initialization

		/// <summary>
		/// Setting FixButtonSize inside the constructor runs SetStyleSettings, so the size, radius
		/// and font are already in place before the last line sets Size.
		/// </summary>
		public LMSButton()
		{
            this.ResizeRedraw = true;
            // UserPaint and AllPaintingInWmPaint hand all drawing, background included, to
            // OnPaint. DoubleBuffer composes each frame off-screen, and ResizeRedraw makes every
            // resize repaint the whole control.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // Lets BackColor hold a colour with alpha, which matters because the parent's colour
            // is copied into BackColor once a parent exists.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Only a starting value: OnParentChanged, OnParentBackColorChanged and OnHandleCreated
			// replace it with the parent's BackColor whenever a parent is set.
			this.BackColor = LMSColor.Black;
            this.ForeColor = LMSColor.White;
			// For Standard, the setter gives an inner size of 130x20, a radius of 20 and an 8
			// point font, and sets Size to 135x25.
			FixButtonSize = ButtonSize.Standard;
			m_bMouseButtonDown = false;
			m_bMouseOver = false;
			m_bFixAlignment = true;
			m_bValid = false;

			// OnPaint compares against string.Empty to choose between one normal-size line and two
			// smaller lines, so empty here means a single line.
			m_sSecondLineText = string.Empty;
			
			// Repeats the sizing that SetStyleSettings just did, with the inner size plus 5 on
			// each axis (135x25 for Standard).
			this.Size = new Size(m_nButtonSize.Width + 5, m_nButtonSize.Height + 5);
		}

        private void InitializeComponent()
        {
            this.Resize += new EventHandler(LMSButton_Resize);
            this.Enter += new EventHandler(LMSButton_Enter);
            this.Leave += new EventHandler(LMSButton_Leave);
        }
        #endregion

        #region Event Handling

        private void LMSButton_Resize(object sender, EventArgs e)
        {
            // Only the height is fixed. With Standard, a resize to 200x40 becomes 200x25 and the
            // width stays. Setting Size here raises Resize again, but the height then matches, so
            // this check ends the recursion.
            if (this.Size.Height != m_nButtonSize.Height + 5)
                this.Size = new Size(this.Width, m_nButtonSize.Height + 5);
        }

        private void LMSButton_Enter(object sender, EventArgs e)
        {
            // Gaining focus swaps the shadow for the coral halo in OnPaint, so the control must
            // repaint.
            this.Invalidate();
        }

        private void LMSButton_Leave(object sender, EventArgs e)
        {
            // Losing focus brings the shadow back in place of the halo, which needs a repaint.
            this.Invalidate();
        }

		/// <summary>
		/// Raises the ParentChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			// Parent is null when the button is removed from its container; the current colour is
			// kept then.
			if (Parent != null)
			{
				this.BackColor = Parent.BackColor;
			}
		}

		/// <summary>
		/// Raises the ParentBackColorChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged (e);
			// Keeps the button blended with its container when the container's colour changes
			// later.
			if (Parent != null)
			{
				this.BackColor = Parent.BackColor;
			}
		}

		/// <summary>
		/// Raises the Paint event. 
		/// </summary>
		/// <param name="e">A PaintEventArgs that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
            new LMSColor(Enabled);

            // Graphics of control
            Graphics g = e.Graphics;

            // Client rectangle
            Rectangle rClient = new Rectangle(ClientRectangle.X + 2, ClientRectangle.Y + 2, ClientRectangle.Width - 5, ClientRectangle.Height - 5);

            // Background brush
            Brush backBrush = new SolidBrush(this.BackColor);
            // The whole client area is filled, not just rClient, so the margin around the outline
            // shows the back colour. rClient is inset 2 pixels at left and top and 3 at right and
            // bottom: a 135x25 control gives (2,2,130,20), exactly the inner button size.
            g.FillRectangle(backBrush, ClientRectangle);
            backBrush.Dispose();

            g.SmoothingMode = SmoothingMode.AntiAlias;

            if (!Focused)
            {
                // This outline is drawn in the back colour on both edges, so it only supplies the
                // shape that the bottom-right shadow is cast from. The path is disposed once the
                // shadow is rendered.
                GraphicsPath shadowArea = Draw.OutlinedSpecialRoundedRect(g, BackColor, BackColor, rClient, new Size(m_nButtonRadius, m_nButtonRadius), m_CornerType);
                Shadow shadow = new Shadow(shadowArea, Shadow.ShadowStyle.BottomRight);
                shadow.Enabled = Enabled;
                shadow.Render(g);
                shadowArea.Dispose();
            }
            else
            {
                Rectangle rFocused = rClient;
                rFocused.Inflate(2, 2);
                // The focus halo is rClient grown by 2 pixels on every side, with the radius grown
                // by 2 to match. It is filled before the outline so the outline sits on top.
                Draw.SpecialFillRoundedRect(g, LMSColor.CoralRed, rFocused, new Size(m_nButtonRadius + 2, m_nButtonRadius + 2), m_CornerType);
            }

            // These are the normal colours. The checks below override them in order, so the last
            // one that matches wins: disabled, then valid (only while enabled), then hover, then
            // pressed.
            Color cBorderColor = LMSColor.B05;
            Color cLineColor = LMSColor.L_02;
            Color cFontColor = LMSColor.T_02;

            if (!Enabled)
            {
                cBorderColor = LMSColor.B13;
                cLineColor = LMSColor.L_13;
                cFontColor = LMSColor.T_12;
            }

            float fTickness = 1f;

            if (m_bValid && Enabled)
            {
                cBorderColor = LMSColor.B15;
            }

            if (m_bMouseOver)
            {
                cBorderColor = LMSColor.B06;
            }

            if (m_bMouseButtonDown)
            {
                cBorderColor = LMSColor.B06;
                // Pressed uses the same border colour as hover and is told apart only by the
                // doubled line thickness.
                fTickness = 2f;
            }

            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The outline is drawn after the shadow or halo so it covers their inner edge.
            Draw.OutlinedSpecialRoundedRect(g, cBorderColor, cLineColor, fTickness, rClient, new Size(m_nButtonRadius, m_nButtonRadius), m_CornerType);

            if (Image != null)
            {
                Rectangle rImage = GetImageRectangle(rClient);

                if (Enabled)
                {
                    g.DrawImage(Image, rImage);
                }
                else
                {
                    // A disabled button draws a greyed copy of the image at the same top-left
                    // corner, with the current border colour passed as the background.
                    ControlPaint.DrawImageDisabled(g, Image, rImage.X, rImage.Y, cBorderColor);
                }
            }


            // Text is skipped only for Small or Mini buttons that have an image; those show the
            // image alone.
            if ((m_ButtonSize != ButtonSize.Small && m_ButtonSize != ButtonSize.Mini) || Image == null)
            {
                // The text rendering settings come from the shared ResourceObjects instance, so
                // every button draws text the same way.
                g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
                g.TextContrast = ResourceObjects.Instance.TextContrast;
                StringFormat stringFormat = new StringFormat();
                stringFormat.FormatFlags = StringFormatFlags.NoWrap;

                SizeF textSize = g.MeasureString(Text, Font);

                string s = Text;
                // Text wider than rClient is cut by StringHelpers to rClient.Width - 2 (128 pixels
                // for Standard). The positioning helpers below still measure the full Text, not
                // the shortened s.
                if (rClient.Width < textSize.Width)
                {
                    s = StringHelpers.TruncateString(Text, (rClient.Width - 2), g, Font);
                }                

                // Fixed alignment uses GetTextPoint: centred when there is no image, otherwise
                // just right of the image.
                if (FixAlignment)
                {
                    if (m_sSecondLineText == string.Empty)
                    {
                        g.DrawString(s, Font, new SolidBrush(cFontColor), GetTextPoint(Text, rClient, Font));
                    }
                    else
                    {
                        // Calculate the first line text
                        Font smalltextFont = FontHelper.GetUnivers57Font(8f, FontStyle.Regular);
                        PointF pFirstLine = GetTextPoint(Text, rClient, smalltextFont);

                        SizeF firstLineSize = g.MeasureString(Text, smalltextFont);
                        // The height left after two lines is split into thirds. If rClient is 30
                        // high and a line measures 12, the free height is 6, the first line starts
                        // 3 below the top and the second line ends 3 above the bottom. Both lines
                        // use the first line's measured height.
                        float fFreeHeight = rClient.Height - firstLineSize.Height * 2;
                        PointF pFirst = new PointF(pFirstLine.X, rClient.Y + fFreeHeight / 3f + 1f);
                        // The second line reuses the first line's X, so in fixed mode both lines
                        // share a left edge.
                        PointF pSecond = new PointF(pFirstLine.X, rClient.Bottom - fFreeHeight / 3f - firstLineSize.Height - 1f);

                        g.DrawString(s, smalltextFont, new SolidBrush(cFontColor), pFirst);
                        g.DrawString(SecondTextLine, smalltextFont, new SolidBrush(cFontColor), pSecond);
                    }
                }
                else
                {
                    // New calculation of the text alignment points

                    if (m_sSecondLineText == string.Empty)
                    {
                        // TextAlign is split into horizontal and vertical StringAlignment values,
                        // so DrawString places s inside rClient by itself.
                        stringFormat.Alignment = StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(TextAlign);
                        stringFormat.LineAlignment = StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(TextAlign);

                        g.DrawString(s, Font, new SolidBrush(cFontColor), rClient, stringFormat);
                    }
                    else
                    {
                        // Calculate the first line text
                        Font smalltextFont = FontHelper.GetUnivers57Font(8f, FontStyle.Regular);
                        SizeF firstLineSize = g.MeasureString(Text, smalltextFont);
                        float fFreeHeight = rClient.Height - firstLineSize.Height * 2;

                        // New calculation of the first and second line of text

                        PointF pFirstLine = GetTextAlignmentPoint(Text, rClient, smalltextFont);
                        // Here each line gets its own X from TextAlign. The Y values still come
                        // from the thirds split below, so the vertical part of TextAlign has no
                        // effect on two-line text.
                        PointF pSecondLine = GetTextAlignmentPoint(SecondTextLine, rClient, smalltextFont);

                        PointF pFirst = new PointF(pFirstLine.X, rClient.Y + fFreeHeight / 3f + 1f);
                        PointF pSecond = new PointF(pSecondLine.X, rClient.Bottom - fFreeHeight / 3f - firstLineSize.Height - 1f);

                        g.DrawString(s, smalltextFont, new SolidBrush(cFontColor), pFirst);
                        g.DrawString(SecondTextLine, smalltextFont, new SolidBrush(cFontColor), pSecond);
                    }
                }
            }
        }

		/// <summary>
		/// Raises the MouseDown event.
		/// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// OnPaint reads this flag to draw the border in B06 at a thickness of 2.
			m_bMouseButtonDown = true;
			base.OnMouseDown (e);
		}

		/// <summary>
		/// Raises the MouseUp event.
		/// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// The flag is cleared before the base call, so any repaint or click handling that the
			// base triggers sees the released state.
			m_bMouseButtonDown = false;
			base.OnMouseUp (e);

            if (e.Button == MouseButtons.Right)
            {
                // The menu opens at the cursor in control coordinates. The inherited ContextMenu
                // property is hidden and returns null, so this menu is the one shown here.
                if (m_ContextMenu != null)
                {
                    m_ContextMenu.Show(this, new Point(e.X, e.Y));
                }
            }
		}

		/// <summary>
		/// Raises the MouseMove event.
		/// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			// Repaints only on the first move after the pointer enters, not on every move.
			if (!m_bMouseOver)
			{
				m_bMouseOver = true;
				Invalidate();
			}
		}

		/// <summary>
		/// Raises the MouseLeave event.
		/// </summary>
        /// <param name="e">A EventArgs that contains the event data.</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			// The hover border is removed only if it was showing, which avoids needless repaints.
			if (m_bMouseOver)
			{
				m_bMouseOver = false;
				Invalidate();
			}
		}

		/// <summary>
		/// Raises the <see cref="Control.HandleCreated"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated (e);
			// The handle can be created after the parent is set, so the parent colour is copied
			// here as well.
			if (Parent != null)
			{
				this.BackColor = Parent.BackColor;
			}
		}

		#endregion
		/// <summary>
		/// The button state will by get to default.
		/// </summary>
		public void Reset()
		{
			// Clears the hover and pressed states. Refresh repaints at once rather than waiting
			// for the next paint cycle.
			this.m_bMouseOver = false;
			this.m_bMouseButtonDown = false;

			Refresh();
		}

		#region Calculation
		private Rectangle GetImageRectangle(Rectangle rClient)
		{
			// The image area is rClient shrunk by 5 on each side. For Standard, (2,2,130,20)
			// becomes (7,7,120,10), and a 16x16 image centres at Y = 7 + (10-16)/2 = 4.
			rClient.Inflate(-5,-5);
			Rectangle rImage = new Rectangle(0,0, 0,0);
			int nImageX = rClient.X + (rClient.Width - Image.Width) / 2;
			int nImageY = rClient.Y + (rClient.Height - Image.Height) / 2;

			if (FixAlignment)
			{
				// In fixed mode the image sits 5 pixels in from the shrunk left edge and is
				// centred vertically. Small centres it both ways instead.
				rImage = new Rectangle(rClient.X + 5, nImageY, Image.Width, Image.Height);
				if (m_ButtonSize == ButtonSize.Small)
				{
					rImage = new Rectangle(nImageX, nImageY, Image.Width, Image.Height);
				}

				if (m_ButtonSize == ButtonSize.Mini)
				{
					// Inflate(5, 5) undoes the earlier shrink, so a Mini image is placed 2 pixels
					// right of and 1 pixel below rClient's own corner.
					rClient.Inflate(5, 5);
					rImage = new Rectangle(rClient.X + 2, rClient.Y + 1, Image.Width, Image.Height);
				}
			}
			else
			{
				// Each of the nine ContentAlignment values pins the image to the matching edge or
				// centre of the shrunk area.
				switch(ImageAlign)
				{
					case ContentAlignment.BottomCenter:
						rImage = new Rectangle(nImageX, rClient.Bottom - Image.Height, Image.Width, Image.Height);
						break;
					case ContentAlignment.BottomLeft:
						rImage = new Rectangle(rClient.X, rClient.Bottom - Image.Height, Image.Width, Image.Height);
						break;
					case ContentAlignment.BottomRight:
						rImage = new Rectangle(rClient.Right - Image.Width, rClient.Bottom - Image.Height, Image.Width, Image.Height);
						break;
					case ContentAlignment.MiddleCenter:
						rImage = new Rectangle(nImageX, nImageY, Image.Width, Image.Height);
						break;
					case ContentAlignment.MiddleLeft:
						rImage = new Rectangle(rClient.X, nImageY, Image.Width, Image.Height);
						break;
					case ContentAlignment.MiddleRight:
						rImage = new Rectangle(rClient.Right - Image.Width, nImageY, Image.Width, Image.Height);
						break;
					case ContentAlignment.TopCenter:
						rImage = new Rectangle(nImageX, rClient.Y, Image.Width, Image.Height);
						break;
					case ContentAlignment.TopLeft:
						rImage = new Rectangle(rClient.X, rClient.Y, Image.Width, Image.Height);
						break;
					case ContentAlignment.TopRight:
						rImage = new Rectangle(rClient.Right - Image.Width, rClient.Y, Image.Width, Image.Height);
						break;
				}
			}
			return rImage;						
		}

		private PointF GetTextPoint(string s,Rectangle rClient, Font f)
		{
			// Same 5-pixel inset as the image area, so centred text and a centred image line up.
			rClient.Inflate(-5,-5);

			PointF p = new PointF(0,0);
			// The measuring Graphics comes from the window handle, not the paint Graphics, and is
			// disposed straight after the measurement.
			Graphics g = Graphics.FromHwnd(Handle);

			SizeF size = g.MeasureString(s,f);
			g.Dispose();
			float nTextX = rClient.X + (rClient.Width - size.Width) / 2;
			float nTextY = rClient.Y + (rClient.Height - size.Height) / 2;

			if (Image != null)
			{
				// With an image, the text starts 3 pixels after the image's right edge. On the
				// shrunk area at X 7 with a 16-pixel-wide image: 7 + 5 + 16 + 3 = 31. Y stays
				// centred.
				nTextX = rClient.X + 5 + Image.Width + 3;
			}

			
			p = new PointF(nTextX, nTextY);

			return p;
		}

		private PointF GetTextAlignmentPoint(string s,Rectangle rClient, Font f)
		{
			rClient.Inflate(-5,-5);

			PointF p = new PointF(0,0);
			Graphics g = Graphics.FromHwnd(Handle);

			SizeF size = g.MeasureString(s, f);
			g.Dispose();
			// The centred X and Y computed here are used for the Center columns and Middle rows of
			// the switch below.
			float nTextX = rClient.X + (rClient.Width - size.Width) / 2;
			float nTextY = rClient.Y + (rClient.Height - size.Height) / 2;

            switch (TextAlign)
            {
                case ContentAlignment.BottomCenter:
                    p = new PointF(nTextX, rClient.Bottom - size.Height);
                    break;
                case ContentAlignment.BottomLeft:
                    p = new PointF(rClient.X, rClient.Bottom - size.Height);
                    break;
                case ContentAlignment.BottomRight:
                    // Right and bottom placements subtract the measured text size, so the text
                    // ends at the shrunk area's edge.
                    p = new PointF(rClient.Right - size.Width, rClient.Bottom - size.Height);
                    break;
                case ContentAlignment.MiddleCenter:
                    p = new PointF(nTextX, nTextY);
                    break;
                case ContentAlignment.MiddleLeft:
                    p = new PointF(rClient.X, nTextY);
                    break;
                case ContentAlignment.MiddleRight:
                    p = new PointF(rClient.Right - size.Width, nTextY);
                    break;
                case ContentAlignment.TopCenter:
                    p = new PointF(nTextX, rClient.Y);
                    break;
                case ContentAlignment.TopLeft:
                    p = new PointF(rClient.X, rClient.Y);
                    break;
                case ContentAlignment.TopRight:
                    p = new PointF(rClient.Right - size.Width, rClient.Y);
                    break;
            }

			return p;
		}		
		#endregion

		#region Calculate Style Settings

		/// <summary>
		/// Maps each size to inner size, radius and font: Small 30x30 with radius 15, Standard
		/// 130x20 with radius 20, Large 130x30 with radius 30 and a 10 point font, and Mini 18x16
		/// with radius 5. All but Large use 8 point.
		/// </summary>
		private void SetStyleSettings()
		{
            switch (m_ButtonSize)
            {
                case ButtonSize.Small:
                    m_nButtonSize = new Size(m_nSmallWidth, m_nSmallHeight);
                    this.m_nButtonRadius = m_nSmallHeight / 2;
                    this.Font = FontHelper.GetUnivers57Font(8f, FontStyle.Regular);
                    break;
                case ButtonSize.Standard:
                    m_nButtonSize = new Size(m_nWidth, m_nStandardHeight);
                    this.m_nButtonRadius = m_nStandardHeight;
                    this.Font = FontHelper.GetUnivers57Font(8f, FontStyle.Regular);
                    break;
                case ButtonSize.Large:
                    m_nButtonSize = new Size(m_nWidth, m_nLargeHeight);
                    this.m_nButtonRadius = m_nLargeHeight;
                    this.Font = FontHelper.GetUnivers57Font(10f, FontStyle.Regular);
                    break;
                case ButtonSize.Mini:
                    m_nButtonSize = new Size(m_nMiniWidth, m_nMiniHeight);
                    this.m_nButtonRadius = 5;
                    this.Font = FontHelper.GetUnivers57Font(8f, FontStyle.Regular);
                    break;
            }

			// The extra 5 pixels are the 2-pixel left/top and 3-pixel right/bottom margins that
			// OnPaint removes to get rClient.
			this.Size = new Size(m_nButtonSize.Width + 5, m_nButtonSize.Height + 5);
		}

		#endregion

		#region Properties
        /// <summary>
        /// Is not supported in the LMSButton.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Image BackgroundImage
        {
            get
            {
                // There is only a getter, so the inherited background image can't be set through
                // this type and always reads as null.
                return null;
            }
        }

        /// <summary>
        /// Is not supported in the LMSButton.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new FlatStyle FlatStyle
        {
            get
            {
                // Always reports Standard, whatever the base control holds.
                return FlatStyle.Standard;
            }
        }

        /// <summary>
        /// Is not supported in the LMSButton.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new ContextMenu ContextMenu
        {
            get
            {
                // Always null. Right-click menus go through LMSContextMenu instead.
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the size of the Alrinor Button
        /// </summary>
        [Browsable(true), Category("Behavior"), Description("Set the size and style of the Alrinor Button"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ButtonSize FixButtonSize
        {
            get
            {
                return m_ButtonSize;
            }
            set
            {
                // The field is stored before SetStyleSettings, which reads it to resize the
                // control and change its font.
                m_ButtonSize = value;
                SetStyleSettings();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets whether the button is marked as a valid button.
        /// </summary>
        [Browsable(true), Category("Behavior"), Description("Mark button as a valid button."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Valid
        {
            get
            {
                return m_bValid;
            }
            set
            {
                m_bValid = value;
                // Invalidate followed by Update repaints the button at once with the valid border
                // colour.
                Invalidate();
                Update();
            }
        }

        /// <summary>
        /// Gets or sets a second text line under the button text.
        /// </summary>
        [Browsable(true), Category("Behavior"), Description("Define a second line of text for the button."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string SecondTextLine
        {
            get
            {
                return m_sSecondLineText;
            }
            set
            {
                // Switching between empty and non-empty text changes the paint between one line
                // and two lines.
                m_sSecondLineText = value;
                Invalidate();
                Update();
            }
        }


        /// <summary>
        /// Gets or sets bool value for fixing alignment.
        /// </summary>
        [Browsable(true), Category("Behavior"), Description("Toggle between fix and variable alignment of text and images."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool FixAlignment
        {
            get
            {
                return m_bFixAlignment;
            }
            set
            {
                // This switches between the fixed helpers (GetTextPoint and the fixed image rules)
                // and the TextAlign- and ImageAlign-driven layout.
                m_bFixAlignment = value;
                Invalidate();
                Update();
            }
        }


        /// <summary>
        /// Gets or sets the type of the rounded corner.
        /// </summary>
        public RoundedCorner CornerType
        {
            get
            {
                return m_CornerType;
            }
            set
            {
                // The corner type is passed to every rounded shape in OnPaint: shadow, halo and
                // outline.
                m_CornerType = value;
                Invalidate();
                Update();
            }
        }


        /// <summary>
        /// Gets or sets the LMSContextMenu associated with the control.
        /// </summary>
        /// <value>The LMSContextMenu for the control. The default is a null reference (<c>Nothing</c> in Visual Basic).</value>
        [DefaultValue(""),
        Category("Behavior"),
        Description("Gets or sets the RALVONOContextMenu associated with the control."),
        Browsable(false)]
        public RALVONOContextMenu LMSContextMenu
        {
            get
            {
                return m_ContextMenu;
            }
            set
            {
                // OnMouseUp reads this field on a right-button release; null means no menu
                // appears.
                m_ContextMenu = value;
            }
        }

        /// <summary>
        /// The same menu as LMSContextMenu, under the library's second prefix.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RALVONOContextMenu RALVONOContextMenu
        {
        	// This property forwards to LMSContextMenu, so both names share the same m_ContextMenu
        	// field.
        	get { return LMSContextMenu; }
        	set { LMSContextMenu = value; }
        }

		#endregion

		#region Member Variables

		/// <summary>
		/// The default matches the size the constructor sets through FixButtonSize.
		/// </summary>
		private ButtonSize			m_ButtonSize = ButtonSize.Standard;

		/// <summary>
		/// This is the inner button size, without the 5-pixel margin; OnPaint and the Resize
		/// handler both depend on it.
		/// </summary>
		private Size				m_nButtonSize;
		private int					m_nButtonRadius;

		private bool				m_bFixAlignment;
		private bool				m_bValid;
		private bool				m_bMouseButtonDown, m_bMouseOver;

        private string				m_sSecondLineText;

        // Sizes of the button
        private int m_nWidth = 130;
        /// <summary>
        /// These are inner pixel sizes read by SetStyleSettings. The 130-pixel m_nWidth is shared
        /// by Standard and Large.
        /// </summary>
        private int m_nSmallWidth = 30;
        private int m_nSmallHeight = 30;
		private int m_nStandardHeight = 20;
		private int m_nLargeHeight = 30;
        private int m_nMiniWidth = 18;
        private int m_nMiniHeight = 16;

		/// <summary>
		/// By default all four corners are rounded.
		/// </summary>
		private RoundedCorner m_CornerType = RoundedCorner.All;		
		private RALVONOContextMenu m_ContextMenu;
		
		#endregion
	}
}
