/*
 * Draws a six-point chevron arrow that can point right, left, down or up. It fills the arrow with
 * a shadow and a white outline, inside a transparent control. OnPaint builds the polygon from the
 * client rectangle, the Direction and the Offset. Changing either property repaints the control at
 * once.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace LASLife.Controls
{
	/// <summary>
	/// Arrow direction
	/// </summary>
	public enum ArrowDirection
	{
		/// <summary>
		/// To the right
		/// </summary>
		Right,
		/// <summary>
		/// To the left
		/// </summary>
		Left,
		/// <summary>
		/// Down
		/// </summary>
		Bottom,
		/// <summary>
		/// Up
		/// </summary>
		Top
	};

	/// <summary>
	/// Summary description for ArrowControl.
	/// </summary>
	public class ArrowControl : Control
	{
		/// <summary>
		/// Starts as Right, the enum's first member, until Direction is set.
		/// </summary>
		private ArrowDirection m_eDirection;
		/// <summary>
		/// Pixel depth of the arrow tip and of the notch opposite it. OnPaint subtracts it from, or
		/// adds it to, the edges of the arrow's long axis.
		/// </summary>
		private int m_nOffset = 12;
		/// <summary>
		/// Initializes a new ArrowControl
		/// </summary>
		public ArrowControl()
		{
			// Redraws on every resize because the polygon is computed from the current client
			// size. Double buffering with all painting in WM_PAINT avoids flicker.
			this.ResizeRedraw = true;
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			// Lets the control accept the Transparent colour that BackColor reports.
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		#region Public Properties overridden

		/// <summary>
		/// Defines transparency
		/// </summary>
		public override Color BackColor
		{
			get
			{
				// Whatever value is assigned, reading BackColor always gives Transparent.
				return Color.Transparent;
			}
		}

		/// <summary>
		/// Gets the text color of the control
		/// </summary>
		public override Color ForeColor
		{
			get
			{
				return VelmeTro.General.LMSColor.TextColor;
			}
		}

		/// <summary>
		/// Gets the font of the control
		/// </summary>
		public override Font Font
		{
			get
			{
				return VelmeTro.GUI.GUIRender.GetFont(base.Font);
			}
		}
		#endregion Public Properties overridden

		#region Protected Methods overridden
		/// <summary>
		/// Renders the arrow
		/// </summary>
		/// <param name="e">Event argument</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			Graphics g = e.Graphics;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			Rectangle rect = this.ClientRectangle;
			// Shrinks the area by one pixel on each side so the 2-pixel outline, which is centred
			// on the path, stays inside the client area.
			rect.Inflate(-1, -1);
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
			switch(m_eDirection)
			{
				// Worked example for a 30×40 client: rect is Left 1, Top 1, Right 29, Bottom 39.
				// The points are (3,1), (3,27), (15,39), (27,27), (27,1) and (15,13), giving a
				// downward tip at the bottom centre and a V notch 12 deep at the top.
				case ArrowDirection.Bottom:
					Point p1 = new Point(rect.Left+2, rect.Top);
					Point p2 = new Point(rect.Left+2, rect.Bottom-m_nOffset);
					Point p3 = new Point(rect.Left+2 + (rect.Width-4)/2, rect.Bottom);
					Point p4 = new Point(rect.Right-2, rect.Bottom-m_nOffset);
					Point p5 = new Point(rect.Right-2, rect.Top);
					Point p6 = new Point(rect.Left+2 + (rect.Width-4)/2, rect.Top+m_nOffset);
					PointF[] pts = new PointF[]{p1, p2, p3, p4, p5, p6};
					path.AddPolygon(pts);
					break;
				
				// The same shape as Bottom, flipped vertically, with the tip at the top centre.
				case ArrowDirection.Top:
					Point p11 = new Point(rect.Left+2, rect.Top+m_nOffset);
					Point p22 = new Point(rect.Left+2, rect.Bottom);
					Point p33 = new Point(rect.Left+2 + (rect.Width-4)/2, rect.Bottom-m_nOffset);
					Point p44 = new Point(rect.Right-2, rect.Bottom);
					Point p55 = new Point(rect.Right-2, rect.Top+m_nOffset);
					Point p66 = new Point(rect.Left+2 + (rect.Width-4)/2, rect.Top);
					PointF[] pts2 = new PointF[]{p11, p22, p33, p44, p55, p66};
					path.AddPolygon(pts2);
					break;
				
				// The Bottom layout turned on its side: the x and y roles swap, the tip sits at
				// the right middle and the notch is Offset pixels in from the left.
				case ArrowDirection.Right:
					Point p111 = new Point(rect.Left, rect.Top+2);
					Point p222 = new Point(rect.Right-m_nOffset, rect.Top+2);
					Point p333 = new Point(rect.Right, rect.Top+2 + (rect.Height-4)/2);
					Point p444 = new Point(rect.Right-m_nOffset, rect.Bottom-2);
					Point p555 = new Point(rect.Left, rect.Bottom-2);
					Point p666 = new Point(rect.Left+m_nOffset, rect.Top+2 + (rect.Height-4)/2);
					PointF[] pts3 = new PointF[]{p111, p222, p333, p444, p555, p666};
					path.AddPolygon(pts3);
					break;
				
				case ArrowDirection.Left:
					Point p1111 = new Point(rect.Left+m_nOffset, rect.Top+2);
					Point p2222 = new Point(rect.Right, rect.Top+2);
					Point p3333 = new Point(rect.Right-m_nOffset, rect.Top+2 + (rect.Height-4)/2);
					Point p4444 = new Point(rect.Right, rect.Bottom-2);
					Point p5555 = new Point(rect.Left+m_nOffset, rect.Bottom-2);
					Point p6666 = new Point(rect.Left, rect.Top+2 + (rect.Height-4)/2);
					PointF[] pts4 = new PointF[]{p1111, p2222, p3333, p4444, p5555, p6666};
					path.AddPolygon(pts4);
					break;
			}

			// The shadow is rendered before the fill and outline so it lies beneath them. It
			// follows Enabled so a disabled arrow is shaded differently.
			VelmeTro.Drawing.Shadow shadow = new VelmeTro.Drawing.Shadow(path, VelmeTro.Drawing.Shadow.ShadowStyle.LargeFlat);
			shadow.Enabled = this.Enabled;
			shadow.Render(g);
			{					
				Brush b = new SolidBrush(VelmeTro.General.LMSColor.GrayWhite);
				g.FillPath(b, path);
				Pen p = new Pen(Color.White, 2);
				g.DrawPath(p, path);
				p.Dispose();
				b.Dispose();
			}
			// Both the shadow and the path it was built from are disposed at the end of each
			// paint, since OnPaint creates new ones every time.
			shadow.Dispose();
			path.Dispose();
		}
		#endregion Protected Methods overridden

		#region Public Properties

		/// <summary>
		/// Set the direction of the arrow
		/// </summary>
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Description("Set the direction of the arrow")]
		public ArrowDirection Direction
		{
			get
			{
				return m_eDirection;
			}
			set
			{
				m_eDirection = value;
				// Invalidate followed by Update repaints at once instead of waiting for the next
				// paint message.
				this.Invalidate();
				this.Update();
			}
		}

		/// <summary>
		/// Offset number which changes the degree of the arrow head.
		/// </summary>
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Description("Offset number which changes the degree of the arrow head.")]
		public int Offset
		{
			get
			{
				return m_nOffset;
			}
			set
			{
				// Takes effect on the next paint, as both the tip length and the notch depth.
				m_nOffset = value;
				this.Invalidate();
				this.Update();
			}
		}
		#endregion Public Properties
	}
}
