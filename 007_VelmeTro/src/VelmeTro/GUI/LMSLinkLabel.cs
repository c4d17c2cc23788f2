using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Displays a sunken-style label that behaves like a Web browser link.
	/// </summary>
	public class LMSLinkLabel : LMSLabel
	{
		#region [Events]
		/// <summary>
		/// Occurs when the link is clicked.
		/// </summary>
		[Browsable(true), Category("Action"), Description("Occurs when the link is clicked.")]
		public event LinkLabelLinkClickedEventHandler LinkClicked;
		#endregion

		#region [Members]
		private bool m_bMouseOver;

		private RALVONOContextMenu m_ContextMenu;
		private LinkLabel m_LinkLabel;
		private RectangleF m_LinkRectangle = new Rectangle(0, 0, 0, 0);
		#endregion

		#region [Construction]
		/// <summary>
		/// Initializes a new instance of the <see cref="LMSLinkLabel"/> class.
		/// </summary>
		public LMSLinkLabel()
		{
			this.ResizeRedraw = true;
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			this.Font = General.FontHelper.GetUnivers57Font(8, FontStyle.Regular);
			this.Cursor = Cursors.Hand;
			m_LinkLabel = new LinkLabel();
		}
		#endregion

		#region [Overriden Members]
		/// <summary>
		/// Paints the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Graphics g = e.Graphics;
			Brush bkBrush = new SolidBrush(this.BackColor);
			Brush foreBrush = new SolidBrush(this.ForeColor);
			g.FillRectangle(bkBrush, this.ClientRectangle);

			g.TextRenderingHint = General.ResourceObjects.Instance.TextRenderingHint;
			g.DrawString(this.Text, this.Font, foreBrush, GetTextPoint(this.ClientRectangle));

			Font font = new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Underline);
			// Recomputed on every paint and read by OnMouseMove for hit testing, so the hover area
			// stays empty until the control has painted once.
			m_LinkRectangle = this.GetSelectionRectangle(g, font);
			// Blanks the link area before the text is drawn again, so the plain text drawn above
			// is covered by the coloured, underlined copy.
			g.FillRectangle(bkBrush, m_LinkRectangle);

			Color textColor = this.LinkColor;

			if (m_LinkLabel.LinkVisited)
				textColor = this.VisitedLinkColor;

			// Hover colour wins over the visited colour because it is assigned last.
			if (m_bMouseOver == true)
				textColor = this.ActiveLinkColor;

			Brush brush = new SolidBrush(textColor);

			// Throws ArgumentOutOfRangeException if LinkArea reaches past the end of the text,
			// which can happen when LinkArea is set and the text later shortens without
			// OnTextChanged resetting it.
			string textLink = m_LinkLabel.Text.Substring(m_LinkLabel.LinkArea.Start, m_LinkLabel.LinkArea.Length);

			g.TextRenderingHint = General.ResourceObjects.Instance.TextRenderingHint;
			g.DrawString(textLink, font, brush, m_LinkRectangle);

			if (this.Image != null)
			{
				Rectangle imageRectangle = GetImageRectangle(this.ClientRectangle);
				if (this.Enabled == true)
				{
					g.DrawImage(this.Image, imageRectangle);
				}
				else
				{
					ControlPaint.DrawImageDisabled(g, this.Image, imageRectangle.X, imageRectangle.Y, this.BackColor);
				}
			}

			#region ///// Dispose all GDI ressources /////
			brush.Dispose();
			font.Dispose();
			foreBrush.Dispose();
			bkBrush.Dispose();
			#endregion
		}

		/// <summary>
		/// Scans to the mouse cursor position whether it is over the 
		/// text element and then stores the result.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			bool bMouseOver = false;

			if (m_LinkRectangle.Contains(e.X, e.Y) == true)
				bMouseOver = true;

			// Stored value is different to the scanned value
			if (bMouseOver != m_bMouseOver)
			{
				m_bMouseOver = bMouseOver;
				// Refreshes only when the hover state flips, so moving inside the link area does
				// not repaint on every mouse event.
				this.Refresh();
			}
		}

		/// <summary>
		/// Handles the mouse release events and triggers a link clicked event on left click and 
		/// opens the context menu on right click.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

			// Reports only the first link of the inner LinkLabel; nothing is raised when the text
			// is empty and no link exists.
			if ((e.Button == MouseButtons.Left) && (LinkClicked != null) && (m_LinkLabel.Links.Count > 0))
			{
				LinkLabelLinkClickedEventArgs arg = new LinkLabelLinkClickedEventArgs(m_LinkLabel.Links[0]);
				LinkClicked(this, arg);
			}
			// The right button only shows a menu when m_ContextMenu has been assigned.
			if ((e.Button == MouseButtons.Right) && (m_ContextMenu != null))
			{
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
			}
		}

		/// <summary>
		///  Handles the textChanged event and assigns the new text to the internal label and 
		/// calculates the designated link layout position.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged (e);

			m_LinkLabel.AutoSize = this.AutoSize;
			m_LinkLabel.Text = this.Text;
			// Every text change makes the whole new text the link, replacing any LinkArea set
			// earlier.
			m_LinkLabel.LinkArea = new LinkArea(0, m_LinkLabel.Text.Length);
			this.Refresh();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);
		}
		#endregion

		#region [Methods]
		/// <summary>
		/// Calculates the origin position of the displayed text.
		/// </summary>
		/// <param name="rClient"></param>
		/// <returns></returns>
		private PointF GetTextPoint(Rectangle rClient)
		{
			PointF ptTextPoint = new PointF(0, 0);
			// Measures on a Graphics made from the window handle, so this needs the handle to
			// exist.
			Graphics g = Graphics.FromHwnd(this.Handle);
			// ToSize truncates the measured size to whole pixels, so the positions below are
			// whole-pixel offsets.
			SizeF stextSize = g.MeasureString(m_LinkLabel.Text, this.Font).ToSize();
			g.Dispose();

			// Move top-left point to the center position
			float fXMiddle = rClient.X + (rClient.Width - stextSize.Width) / 2;
			float fYMiddle = rClient.Y + (rClient.Height - stextSize.Height) / 2;
			
			// An alignment outside these nine cases leaves the origin at (0, 0).
			switch (this.TextAlign)
			{
				case ContentAlignment.BottomCenter:
					// Calculate the bottom center point about the delta height
					ptTextPoint = new PointF(fXMiddle, rClient.Bottom - stextSize.Height);
					break;
				case ContentAlignment.BottomLeft:
					// Calculate the bottom left point about the delta height
					ptTextPoint = new PointF(rClient.X, rClient.Bottom - stextSize.Height);
					break;
				case ContentAlignment.BottomRight:
					// Calculate the bottom right point about the delta height/delta width
					ptTextPoint = new PointF(rClient.Right - stextSize.Width, rClient.Bottom - stextSize.Height);
					break;
				case ContentAlignment.MiddleCenter:
					// Calculate the middle point
					ptTextPoint = new PointF(fXMiddle, fYMiddle);
					break;
				case ContentAlignment.MiddleLeft:
					// Calculate the middle left point
					ptTextPoint = new PointF(rClient.X, fYMiddle);
					break;
				case ContentAlignment.MiddleRight:
					// Calculate the middle point about the delta width
					ptTextPoint = new PointF(rClient.Right - stextSize.Width, fYMiddle);
					break;
				case ContentAlignment.TopCenter:
					// Calculate the top center point about the delta width
					ptTextPoint = new PointF(fXMiddle, rClient.Y);
					break;
				case ContentAlignment.TopLeft:
					// Calculate the top left point
					ptTextPoint = new PointF(rClient.X, rClient.Y);
					break;
				case ContentAlignment.TopRight:
					// Calculate the top right point about the delta width
					ptTextPoint = new PointF(rClient.Right - stextSize.Width, rClient.Y);
					break;
			}
			
			return ptTextPoint;
		}

		/// <summary>
		/// Gets the bounds of the image with respect to the image alignment and the bounds of 
		/// the client rectangle.
		/// </summary>
		/// <param name="rClient"></param>
		/// <returns></returns>
		private Rectangle GetImageRectangle(Rectangle rClient)
		{
			Rectangle ptImageRectangle = new Rectangle(0, 0, 0, 0); 
			// The centre can go negative when the image is wider than the client area; for example
			// a 40-wide image in a 30-wide client gives X = -5.
			int iMiddleX = rClient.X + ((rClient.Width - this.Image.Width) / 2);
			int iMiddleY = rClient.Y + ((rClient.Height - this.Image.Height) / 2);

			// An alignment outside these nine cases returns an empty rectangle, so nothing is
			// drawn.
			switch (ImageAlign)
			{
				case ContentAlignment.BottomCenter:
					ptImageRectangle = new Rectangle(iMiddleX, rClient.Bottom - this.Image.Height, this.Image.Width, this.Image.Height);
					break;
				case ContentAlignment.BottomLeft:
					ptImageRectangle = new Rectangle(rClient.X, rClient.Bottom - this.Image.Height, this.Image.Width, this.Image.Height);
					break;
				case ContentAlignment.BottomRight:
					ptImageRectangle = new Rectangle(rClient.Right - this.Image.Width, rClient.Bottom - this.Image.Height, this.Image.Width, this.Image.Height);
					break;
				case ContentAlignment.MiddleCenter:
					// Calculate the middle point
					ptImageRectangle = new Rectangle(iMiddleX, iMiddleY, this.Image.Width, this.Image.Height);
					break;
				case ContentAlignment.MiddleLeft:
					// Calculate the middle left point
					ptImageRectangle = new Rectangle(rClient.X, iMiddleY, this.Image.Width, this.Image.Height);
					break;
				case ContentAlignment.MiddleRight:
					ptImageRectangle = new Rectangle(rClient.Right - this.Image.Width, iMiddleY, this.Image.Width, this.Image.Height);
					break;
				case ContentAlignment.TopCenter:
					// Calculate the top center point about the delta width
					ptImageRectangle = new Rectangle(iMiddleX, rClient.Y, this.Image.Width, this.Image.Height);
					break;
				case ContentAlignment.TopLeft:
					ptImageRectangle = new Rectangle(rClient.X, rClient.Y, this.Image.Width, this.Image.Height);
					break;
				case ContentAlignment.TopRight:
					ptImageRectangle = new Rectangle(rClient.Right - this.Image.Width, rClient.Y, this.Image.Width, this.Image.Height);
					break;
			}
			
			return ptImageRectangle;
		}

		/// <summary>
		/// Returns the bounds of the link area, widened by 2 pixels on the left 
		/// and by 8 pixels on the right side.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="font"></param>
		/// <returns></returns>
		private RectangleF GetSelectionRectangle(Graphics g, Font font)
		{
			RectangleF rectSelection = new RectangleF(0, 0, 0, 0);
			// Empty text returns an empty rectangle, which makes the hover test in OnMouseMove
			// always false.
			if (m_LinkLabel.Text != string.Empty)
			{
				// The width is given by the dimensions of the entire string
				SizeF size = g.MeasureString(m_LinkLabel.Text, font);

				// The height and the start point of the text are given by the bounds of the label
				PointF ptStartPoint = GetTextPoint(this.ClientRectangle);
				RectangleF rectLabelBounds = new RectangleF(ptStartPoint, size);

				// Caclulate the size of the string which is only underlined
				CharacterRange[] chrRanges = {new CharacterRange(m_LinkLabel.LinkArea.Start, m_LinkLabel.LinkArea.Length)};
				StringFormat stringFormat = new StringFormat();
				stringFormat.SetMeasurableCharacterRanges(chrRanges);
				Region[] underlinedStringRegion = new Region[1];
				// One character range yields exactly one region, so only index 0 is read.
				underlinedStringRegion = g.MeasureCharacterRanges(m_LinkLabel.Text, font, rectLabelBounds, stringFormat);
				
				// Now we need the bounds of the selected area
				rectSelection = underlinedStringRegion[0].GetBounds(g);

				// Get a nicer output by increasing the width
				rectSelection.Width = rectSelection.Width + 10;
				// Together with the +10 width this gives 2 extra pixels on the left and 8 on the
				// right; for example bounds at X 10, width 50 become X 8, width 60.
				rectSelection.X = rectSelection.X - 2;
			}

			return rectSelection;
		}
		#endregion

		#region [Properties]
		/// <summary>
		/// Get or sets the area of text within the System.Windows.Forms.LMSLinkLabel to 
		/// treat as a Windows hyperlink.
		/// </summary>
		[Browsable(true)]
		public LinkArea LinkArea
		{
			get
			{ 
				// Forwards to the inner LinkLabel, which also supplies the link that OnMouseUp
				// reports.
				return m_LinkLabel.LinkArea;
			}
			set
			{
				m_LinkLabel.LinkArea = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Gets the color of the links embedded in the contents of the System.Windows.Forms.LinkLabel control.
		/// </summary>
		[Browsable(true)]
		public Color LinkColor
		{
			get
			{
				// The colour depends on Enabled and is read again on every paint, so it follows
				// enabled changes without being stored.
				General.LMSColor color = new General.LMSColor(this.Enabled);
				return color.GetCoralRed();
			}
		}

		/// <summary>
		/// Gets the color of the links embedded in the contents System.Windows.Forms.LinkLabel control 
		/// that the user has previously visited.
		/// </summary>
		[Browsable(true)]
		public Color VisitedLinkColor
		{
			get
			{
				General.LMSColor color = new General.LMSColor(this.Enabled);
				return color.GetColor(General.LMSColor.RedBrown);
			}
		}		

		/// <summary>
		/// Gets the color that the links in the System.Windows.Forms.LinkLabel control are 
		/// when the link is clicked and becomes the active link.
		/// </summary>
		[Browsable(true)]
		public Color ActiveLinkColor
		{
			get
			{
				General.LMSColor color = new General.LMSColor(this.Enabled);
				return color.GetColor(General.LMSColor.Vermillion);
			}
		}

		/// <summary>
		/// Gets the disabled color in the links of this System.Windows.Forms.LinkLabel control.
		/// </summary>
		[Browsable(true)]
		public Color DisabledLinkColor
		{
			get
			{
				return Color.Black;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the behavior of the links when the Web page referenced by 
		/// the link is shown in the target window.
		/// </summary>
		[Browsable(true)]
		public LinkBehavior LinkBehavior
		{ 
			get
			{
				return LinkBehavior.AlwaysUnderline;
			}
		}

		/// <summary>
		/// As context menu is not supported, but needed by the designer.
		/// </summary>
		[Browsable(false), EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public new ContextMenu ContextMenu
		{
			get
			{
				// Always null, which hides the inherited menu; right-click uses m_ContextMenu
				// instead.
				return null;
			}
		}
		#endregion
    }

}
