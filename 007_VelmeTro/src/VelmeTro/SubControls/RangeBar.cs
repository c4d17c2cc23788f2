using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.General;
using VelmeTro.GUI;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// What the user does with a range bar of an LMSMultipleRangeBar.
	/// </summary>
	public enum ERangeBarAction
	{
		/// <summary>Nothing is dragged.</summary>
		raNoAction,
		/// <summary>The bar, or one of its edges, is being dragged along the axis.</summary>
		raLinearAction,
		/// <summary>The drag along the axis has ended.</summary>
		raEndLinearAction
	}

	/// <summary>
	/// One range of an LMSMultipleRangeBar: the interval X1..X2 in world units, kept inside
	/// MinX..MaxX (the room its neighbours leave it). The bar is a child control of the range
	/// bar control, which places it and takes its mouse drags.
	/// </summary>
	public class RangeBar : Control
	{
		#region Attributes
		private int		m_nIndex;
		private double	m_dX1;
		private double	m_dX2;
		private double	m_dMinX = double.NegativeInfinity;
		private double	m_dMaxX = double.PositiveInfinity;
		#endregion

		public RangeBar(int nIndex, double dX1, double dX2)
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			m_nIndex = nIndex;
			m_dX1 = Math.Min(dX1, dX2);
			m_dX2 = Math.Max(dX1, dX2);
		}

		#region Properties
		/// <summary>The position of the bar among the bars of its control, left to right.</summary>
		public int Index
		{
			get { return m_nIndex; }
			set { m_nIndex = value; }
		}

		/// <summary>The left end, in world units.</summary>
		public double X1
		{
			get { return m_dX1; }
			set { m_dX1 = value; }
		}

		/// <summary>The right end, in world units.</summary>
		public double X2
		{
			get { return m_dX2; }
			set { m_dX2 = value; }
		}

		/// <summary>The leftmost world value the bar may reach.</summary>
		public double MinX
		{
			get { return m_dMinX; }
			set { m_dMinX = value; }
		}

		/// <summary>The rightmost world value the bar may reach.</summary>
		public double MaxX
		{
			get { return m_dMaxX; }
			set { m_dMaxX = value; }
		}
		#endregion

		#region Mouse: passed to the owning control in its coordinates
		private LMSMultipleRangeBar Owner
		{
			get { return this.Parent as LMSMultipleRangeBar; }
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (Owner != null)
				Owner.BarMouseDown(this, e.X, e.Button);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (Owner != null)
				Owner.BarMouseMove(this, e.X, e.Button);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (Owner != null)
				Owner.BarMouseUp(this, e.Button, new Point(e.X, e.Y));
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (Owner != null)
				Owner.BarDoubleClick(this);
		}
		#endregion

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			LMSColor colors = new LMSColor(this.Enabled);
			Rectangle r = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
			if (r.Width <= 0 || r.Height <= 0)
				return;
			using (Brush b = new SolidBrush(colors.GetColor(LMSColor.CoralRed)))
			using (Pen p = new Pen(colors.GetColor(LMSColor.BlackGray)))
			{
				g.FillRectangle(b, r);
				g.DrawRectangle(p, r);
				// Grips at both ends where a sizable bar is dragged wider or narrower.
				g.DrawLine(p, 2, 3, 2, r.Height - 3);
				g.DrawLine(p, r.Width - 2, 3, r.Width - 2, r.Height - 3);
			}
		}
	}
}
