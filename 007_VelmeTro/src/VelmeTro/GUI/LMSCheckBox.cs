/*
 * Two Windows Forms controls that replace the system look with their own painting. Each fills its
 * background and places a 13-pixel box or circle on the left or right according to CheckAlign. It
 * draws the mark for the current state, then draws the text in the rest of the width. Colors come
 * from an LMSColor built on Enabled. A right-button release opens an optional RALVONOContextMenu,
 * which two properties read and write through the same field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Check box in the scheme's style: a rounded box with a CoralRed tick (a bar for the
	/// indeterminate state) and the text beside it, both greyed while disabled.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSCheckBox : CheckBox
	{
		/// <summary>
		/// Side length of the check box in pixels. The text begins 4 pixels past it.
		/// </summary>
		private const int			m_nBox = 13;
		private RALVONOContextMenu	m_ContextMenu = null;

		public LMSCheckBox()
		{
			// ResizeRedraw repaints the whole control on resize, which the vertically centered box
			// depends on.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			// Allows a transparent BackColor, which OnPaint then uses to fill the background.
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			LMSColor colors = new LMSColor(this.Enabled);
			using (Brush back = new SolidBrush(this.BackColor))
			{
				g.FillRectangle(back, this.ClientRectangle);
			}
			// Only the three right-hand alignments put the box on the right. Left and center
			// alignments all put it on the left.
			bool bRight = this.CheckAlign == ContentAlignment.MiddleRight || this.CheckAlign == ContentAlignment.TopRight || this.CheckAlign == ContentAlignment.BottomRight;
			// Worked example: in a 100 by 17 control with the box on the right, x = 100 - 13 - 1 =
			// 86 and y = (17 - 13) / 2 = 2.
			Rectangle rBox = new Rectangle(bRight ? this.Width - m_nBox - 1 : 0, (this.Height - m_nBox) / 2, m_nBox, m_nBox);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			VelmeTro.Drawing.Draw.OutlinedRoundedRectangle(g, colors.GetWhite(), colors.GetColor(LMSColor.DustyGray), rBox, new Size(4, 4));
			if (this.CheckState == CheckState.Checked)
			{
				using (Pen tick = new Pen(colors.GetCoralRed(), 2))
				{
					// The tick is a two-segment line inside the box, from (3,6) down to (5,9) and
					// up to (10,3), relative to the box's top-left corner.
					g.DrawLines(tick, new Point[] { new Point(rBox.Left + 3, rBox.Top + 6), new Point(rBox.Left + 5, rBox.Top + 9), new Point(rBox.Left + 10, rBox.Top + 3) });
				}
			}
			else if (this.CheckState == CheckState.Indeterminate)
			{
				using (Brush bar = new SolidBrush(colors.GetCoralRed()))
				{
					// The indeterminate bar is 13 - 6 = 7 pixels wide and 3 pixels high, inset 3
					// pixels from each side.
					g.FillRectangle(bar, rBox.Left + 3, rBox.Top + 5, m_nBox - 6, 3);
				}
			}
			// In both layouts the text gets Width - 17 pixels. On the left layout it starts at x =
			// 17, so it clears the box and its gap.
			Rectangle rText = bRight ? new Rectangle(0, 0, this.Width - m_nBox - 4, this.Height)
				: new Rectangle(m_nBox + 4, 0, this.Width - m_nBox - 4, this.Height);
			using (Brush text = new SolidBrush(colors.GetColor(this.ForeColor)))
			using (StringFormat sf = new StringFormat())
			{
				// Only the horizontal part of TextAlign is used. The text is always centered
				// vertically, whatever TextAlign says.
				sf.Alignment = VelmeTro.General.StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(this.TextAlign);
				sf.LineAlignment = StringAlignment.Center;
				// With UseMnemonic an ampersand underlines the next character; otherwise it is
				// drawn literally.
				sf.HotkeyPrefix = this.UseMnemonic ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None;
				g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
				g.DrawString(this.Text, this.Font, text, rText, sf);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// The base handler runs first, so normal click handling is unchanged. The menu opens
			// at the pointer, in control coordinates, only for the right button and only if a menu
			// was set.
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
		}

		/// <summary>
		/// LMSContextMenu and RALVONOContextMenu read and write the same field, so setting one
		/// replaces the other. Only this one can be serialized by the designer; the other is marked
		/// Hidden.
		/// </summary>
		[Browsable(false), DefaultValue(null)]
		public RALVONOContextMenu LMSContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}
	}

	/// <summary>
	/// Radio button in the scheme's style: a round button with a CoralRed dot when checked and
	/// the text beside it, both greyed while disabled.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSRadioButton : RadioButton
	{
		/// <summary>
		/// Diameter of the radio circle in pixels. The text begins 4 pixels past it.
		/// </summary>
		private const int			m_nCircle = 13;
		private RALVONOContextMenu	m_ContextMenu = null;

		public LMSRadioButton()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			LMSColor colors = new LMSColor(this.Enabled);
			using (Brush back = new SolidBrush(this.BackColor))
			{
				g.FillRectangle(back, this.ClientRectangle);
			}
			bool bRight = this.CheckAlign == ContentAlignment.MiddleRight || this.CheckAlign == ContentAlignment.TopRight || this.CheckAlign == ContentAlignment.BottomRight;
			// Placement follows the same CheckAlign rule and vertical centering as the check box
			// above.
			Rectangle rCircle = new Rectangle(bRight ? this.Width - m_nCircle - 1 : 0, (this.Height - m_nCircle) / 2, m_nCircle, m_nCircle);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			using (Brush white = new SolidBrush(colors.GetWhite()))
			using (Pen frame = new Pen(colors.GetColor(LMSColor.DustyGray)))
			{
				g.FillEllipse(white, rCircle);
				g.DrawEllipse(frame, rCircle);
			}
			if (this.Checked)
			{
				Rectangle rDot = rCircle;
				// Shrinking by 3 pixels on every side turns the 13-pixel circle into a 7-pixel
				// dot.
				rDot.Inflate(-3, -3);
				using (Brush dot = new SolidBrush(colors.GetCoralRed()))
				{
					g.FillEllipse(dot, rDot);
				}
			}
			Rectangle rText = bRight ? new Rectangle(0, 0, this.Width - m_nCircle - 4, this.Height)
				: new Rectangle(m_nCircle + 4, 0, this.Width - m_nCircle - 4, this.Height);
			using (Brush text = new SolidBrush(colors.GetColor(this.ForeColor)))
			using (StringFormat sf = new StringFormat())
			{
				sf.Alignment = VelmeTro.General.StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(this.TextAlign);
				sf.LineAlignment = StringAlignment.Center;
				// Unlike the check box, this control does not consult UseMnemonic, and its
				// StringFormat leaves HotkeyPrefix at its default.
				g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
				g.DrawString(this.Text, this.Font, text, rText, sf);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// The same right-button rule applies as for the check box; both properties below share
			// m_ContextMenu.
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
		}

		[Browsable(false), DefaultValue(null)]
		public RALVONOContextMenu LMSContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}
	}
}
