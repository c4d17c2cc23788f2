using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// A small round button that switches a channel on and off: a click toggles Checked, and the
	/// button is lit red while checked, dark otherwise.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSColoredCheckButton : CheckBox
	{
		public LMSColoredCheckButton()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			this.Size = new Size(28, 16);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			LMSColor colors = new LMSColor(this.Enabled);
			using (Brush back = new SolidBrush(this.Parent != null ? this.Parent.BackColor : this.BackColor))
			{
				g.FillRectangle(back, this.ClientRectangle);
			}
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Rectangle r = new Rectangle(1, 1, this.Width - 3, this.Height - 3);
			using (GraphicsPath path = Regions.PathOfRoundedRect(r, new Size(r.Height, r.Height)))
			using (Brush fill = new SolidBrush(colors.GetColor(this.Checked ? LMSColor.CoralRed : LMSColor.BlackGray)))
			using (Pen border = new Pen(colors.GetColor(LMSColor.DustyGray)))
			{
				g.FillPath(fill, path);
				g.DrawPath(border, path);
			}
		}
	}
}
