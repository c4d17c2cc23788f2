using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Label in the scheme's style: draws its image and text at their alignments in the scheme
	/// font, greys them while disabled, can draw a one-pixel border and shows a
	/// RALVONOContextMenu on a right click.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSLabel : Label
	{
		#region Attributes
		private bool				m_bBorderVisible = false;
		private Color				m_BorderColor = LMSColor.DustyGray;
		private RALVONOContextMenu	m_ContextMenu = null;
		private bool				m_bVisibleForce = true;
		#endregion

		#region Construction
		public LMSLabel()
		{
			this.ResizeRedraw = true;
			// All painting is done in OnPaint and double buffered, so text changes do not flicker.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
		}
		#endregion

		#region Size
		/// <summary>
		/// An auto-sized label takes the size of its text at once, as on Windows, when its text,
		/// font or AutoSize change; Mono sizes it only at its parent's next layout, so a control
		/// placed from the label's edge right after its text was set lay over the label.
		/// </summary>
		private void AdjustSize()
		{
			if (this.AutoSize)
				this.Size = this.PreferredSize;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			AdjustSize();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			AdjustSize();
		}

		protected override void OnAutoSizeChanged(EventArgs e)
		{
			base.OnAutoSizeChanged(e);
			AdjustSize();
		}
		#endregion

		#region Painting
		/// <summary>
		/// Fills the background, then draws image, text and border.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			LMSColor colors = new LMSColor(this.Enabled);
			Rectangle r = this.ClientRectangle;

			using (Brush back = new SolidBrush(this.BackColor))
			{
				g.FillRectangle(back, r);
			}

			if (this.Image != null)
			{
				Rectangle rImage = CalcImageRenderBounds(this.Image, r, this.ImageAlign);
				if (this.Enabled)
					g.DrawImage(this.Image, rImage);
				else
					ControlPaint.DrawImageDisabled(g, this.Image, rImage.X, rImage.Y, this.BackColor);
			}

			if (!string.IsNullOrEmpty(this.Text))
			{
				using (StringFormat sf = new StringFormat())
				using (Brush fore = new SolidBrush(colors.GetColor(this.ForeColor)))
				{
					sf.Alignment = StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(this.TextAlign);
					sf.LineAlignment = StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(this.TextAlign);
					if (this.AutoEllipsis)
						sf.Trimming = StringTrimming.EllipsisCharacter;
					if (!this.UseMnemonic)
						sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
					else
						sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
					g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
					Rectangle rText = new Rectangle(r.X + this.Padding.Left, r.Y + this.Padding.Top,
						r.Width - this.Padding.Horizontal, r.Height - this.Padding.Vertical);
					g.DrawString(this.Text, this.Font, fore, rText, sf);
				}
			}

			if (m_bBorderVisible)
			{
				using (Pen pen = new Pen(colors.GetColor(m_BorderColor)))
				{
					g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
				}
			}
		}

		/// <summary>
		/// Shows the RALVONOContextMenu at the cursor when the right button is released.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
			{
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the label's own visibility, whatever the visibility of its parents: Visible
		/// reads false while a parent is hidden, VisibleForce reads what was set.
		/// </summary>
		[Browsable(false)]
		public bool VisibleForce
		{
			get { return m_bVisibleForce; }
			set
			{
				m_bVisibleForce = value;
				this.Visible = value;
			}
		}

		/// <summary>
		/// Gets or sets whether a one-pixel border in BorderColor is drawn around the label.
		/// </summary>
		[Browsable(true), Category("Appearance"), DefaultValue(false)]
		[Description("Determines whether a border is drawn around the label.")]
		public bool BorderVisible
		{
			get { return m_bBorderVisible; }
			set
			{
				m_bBorderVisible = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the colour of the border drawn when BorderVisible is set.
		/// </summary>
		[Browsable(true), Category("Appearance")]
		[Description("The colour of the border.")]
		public Color BorderColor
		{
			get { return m_BorderColor; }
			set
			{
				m_BorderColor = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the RALVONOContextMenu associated with the control.
		/// </summary>
		[Browsable(false), Category("Behavior"), DefaultValue(null)]
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		public RALVONOContextMenu LMSContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}

		/// <summary>
		/// The same menu as LMSContextMenu, under the library's second prefix.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}
		#endregion
	}
}
