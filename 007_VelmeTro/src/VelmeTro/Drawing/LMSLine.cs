using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.General;

namespace VelmeTro.Drawing
{
	/// <summary>
	/// A separator line through the middle of the control: horizontal in a wide control, vertical
	/// in a tall one.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSLine : Control
	{
		private Color	m_LineColor = Color.Black;
		private float	m_fLineStrength = 1f;

		public LMSLine()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			LMSColor colors = new LMSColor(this.Enabled);
			using (Pen pen = new Pen(colors.GetColor(m_LineColor), m_fLineStrength))
			{
				if (this.Width >= this.Height)
					e.Graphics.DrawLine(pen, 0, this.Height / 2, this.Width, this.Height / 2);
				else
					e.Graphics.DrawLine(pen, this.Width / 2, 0, this.Width / 2, this.Height);
			}
		}

		[Category("Appearance")]
		public Color LineColor
		{
			get { return m_LineColor; }
			set { m_LineColor = value; Invalidate(); }
		}

		[Category("Appearance"), DefaultValue(1f)]
		public float LineStrength
		{
			get { return m_fLineStrength; }
			set { m_fLineStrength = Math.Max(0.1f, value); Invalidate(); }
		}
	}

	/// <summary>
	/// Trapezoids that join ranges on a line above (xTopLeft..xTopRight) to ranges on a line
	/// below (xBottomLeft..xBottomRight), one per index, e.g. from the ranges of a range bar to
	/// the area they stand for. Only indices present in all four lists are drawn.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSMultipleTrapezoid : LMSLine
	{
		private Color		m_FillColor = Color.White;
		private List<int>	m_xTopLeft = new List<int>();
		private List<int>	m_xTopRight = new List<int>();
		private List<int>	m_xBottomLeft = new List<int>();
		private List<int>	m_xBottomRight = new List<int>();

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			LMSColor colors = new LMSColor(this.Enabled);
			int nCount = Math.Min(Math.Min(m_xTopLeft.Count, m_xTopRight.Count), Math.Min(m_xBottomLeft.Count, m_xBottomRight.Count));
			int nBottom = this.Height - 1;
			using (Brush fill = new SolidBrush(colors.GetColor(m_FillColor)))
			using (Pen line = new Pen(colors.GetColor(this.LineColor), this.LineStrength))
			{
				for (int i = 0; i < nCount; i++)
				{
					Point[] trapezoid = new Point[] {
						new Point(m_xTopLeft[i], 0), new Point(m_xTopRight[i], 0),
						new Point(m_xBottomRight[i], nBottom), new Point(m_xBottomLeft[i], nBottom) };
					g.FillPolygon(fill, trapezoid);
					g.DrawPolygon(line, trapezoid);
				}
			}
		}

		[Category("Appearance")]
		public Color FillColor
		{
			get { return m_FillColor; }
			set { m_FillColor = value; Invalidate(); }
		}

		public List<int> xTopLeft
		{
			get { return m_xTopLeft; }
			set { m_xTopLeft = value ?? new List<int>(); Invalidate(); }
		}

		public List<int> xTopRight
		{
			get { return m_xTopRight; }
			set { m_xTopRight = value ?? new List<int>(); Invalidate(); }
		}

		public List<int> xBottomLeft
		{
			get { return m_xBottomLeft; }
			set { m_xBottomLeft = value ?? new List<int>(); Invalidate(); }
		}

		public List<int> xBottomRight
		{
			get { return m_xBottomRight; }
			set { m_xBottomRight = value ?? new List<int>(); Invalidate(); }
		}
	}
}
