using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.General;

namespace VelmeTro.Drawing
{
	/// <summary>
	/// A rectangle drawn as a control: filled with FillColor and framed by a LineStrength wide
	/// line in LineColor.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSRectangle : Control
	{
		private Color	m_FillColor = Color.Transparent;
		private Color	m_LineColor = LMSColor.Black;
		private float	m_fLineStrength = 1f;

		public LMSRectangle()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			LMSColor colors = new LMSColor(this.Enabled);
			int nLine = (int)Math.Ceiling(m_fLineStrength);
			int nHalf = nLine / 2;
			Rectangle r = new Rectangle(nHalf, nHalf, this.Width - nLine, this.Height - nLine);
			using (Brush fill = new SolidBrush(colors.GetColor(m_FillColor)))
			{
				e.Graphics.FillRectangle(fill, r);
			}
			if (m_fLineStrength > 0f)
			{
				using (Pen pen = new Pen(colors.GetColor(m_LineColor), m_fLineStrength))
				{
					e.Graphics.DrawRectangle(pen, r);
				}
			}
		}

		[Category("Appearance")]
		public Color FillColor
		{
			get { return m_FillColor; }
			set { m_FillColor = value; Invalidate(); }
		}

		[Category("Appearance")]
		public Color LineColor
		{
			get { return m_LineColor; }
			set { m_LineColor = value; Invalidate(); }
		}

		/// <summary>Width of the frame line in pixels; 0 draws no frame.</summary>
		[Category("Appearance"), DefaultValue(1f)]
		public float LineStrength
		{
			get { return m_fLineStrength; }
			set { m_fLineStrength = Math.Max(0f, value); Invalidate(); }
		}
	}

	/// <summary>
	/// Two triangles drawn as one control, One pointing left in the left half and Two pointing
	/// right in the right half; each has its own fill and line colour.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSTwinTriangle : Control
	{
		/// <summary>
		/// The colours of one triangle; a change repaints the control.
		/// </summary>
		public class Triangle
		{
			private Control	m_Owner;
			private Color	m_FillColor = LMSColor.CoralRed;
			private Color	m_LineColor = LMSColor.Black;

			public Triangle(Control owner)
			{
				m_Owner = owner;
			}

			public Color FillColor
			{
				get { return m_FillColor; }
				set { m_FillColor = value; m_Owner.Invalidate(); }
			}

			public Color LineColor
			{
				get { return m_LineColor; }
				set { m_LineColor = value; m_Owner.Invalidate(); }
			}
		}

		private Triangle m_One;
		private Triangle m_Two;

		public LMSTwinTriangle()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			m_One = new Triangle(this);
			m_Two = new Triangle(this);
		}

		/// <summary>
		/// Twin triangles filled with the two colours, left then right.
		/// </summary>
		public LMSTwinTriangle(Color colorOne, Color colorTwo) : this()
		{
			m_One.FillColor = colorOne;
			m_Two.FillColor = colorTwo;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			int nHalf = this.Width / 2;
			int h = this.Height - 1;
			PaintTriangle(g, m_One, new Point[] { new Point(nHalf - 1, 0), new Point(nHalf - 1, h), new Point(0, h / 2) });
			PaintTriangle(g, m_Two, new Point[] { new Point(nHalf + 1, 0), new Point(nHalf + 1, h), new Point(this.Width - 1, h / 2) });
		}

		private void PaintTriangle(Graphics g, Triangle triangle, Point[] points)
		{
			LMSColor colors = new LMSColor(this.Enabled);
			using (Brush fill = new SolidBrush(colors.GetColor(triangle.FillColor)))
			using (Pen line = new Pen(colors.GetColor(triangle.LineColor)))
			{
				g.FillPolygon(fill, points);
				g.DrawPolygon(line, points);
			}
		}

		/// <summary>The left triangle.</summary>
		[Browsable(false)]
		public Triangle One
		{
			get { return m_One; }
		}

		/// <summary>The right triangle.</summary>
		[Browsable(false)]
		public Triangle Two
		{
			get { return m_Two; }
		}

		[Category("Appearance")]
		public Color TriangleOneColor
		{
			get { return m_One.FillColor; }
			set { m_One.FillColor = value; }
		}

		[Category("Appearance")]
		public Color TriangleTwoColor
		{
			get { return m_Two.FillColor; }
			set { m_Two.FillColor = value; }
		}
	}
}
