using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.General;

namespace VelmeTro.Drawing
{
	/// <summary>
	/// A range slider: two handles on a line that mark a lower and an upper value between
	/// LimitLower and LimitUpper. Both values stay within the limits and in order: a lower value
	/// set above the upper one pushes the upper one along, and the other way round. Each change
	/// of a value raises its change event with SliderEventArgs; the user drags the handles.
	/// RALVONOHorizontalSlider and RALVONOVerticalSlider name the two values by their side.
	/// </summary>
	public abstract class LMSSlider : Control
	{
		#region Nested types
		/// <summary>Sent with a change: the new value of the handle.</summary>
		public class SliderEventArgs : EventArgs
		{
			private int m_nValue;

			public SliderEventArgs(int nValue)
			{
				m_nValue = nValue;
			}

			public int Value { get { return m_nValue; } }
		}
		#endregion

		#region Attributes
		private int			m_nLimitLower = 0;
		private int			m_nLimitUpper = 100;
		private int			m_nLow = 0;
		private int			m_nHigh = 100;
		private Color		m_FillColor = Color.White;
		private Color		m_LineColor = Color.Black;
		private float		m_fLineStrength = 1f;
		private bool		m_bVertical;
		private int			m_nDragHandle = 0;
		#endregion

		protected LMSSlider(bool bVertical)
		{
			m_bVertical = bVertical;
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
		}

		#region Values
		/// <summary>Raised after the lower value changed.</summary>
		protected abstract void OnLowChanged(SliderEventArgs e);
		/// <summary>Raised after the upper value changed.</summary>
		protected abstract void OnHighChanged(SliderEventArgs e);

		/// <summary>The lower value.</summary>
		protected int Low
		{
			get { return m_nLow; }
			set { SetValues(Clamp(value), Math.Max(m_nHigh, Clamp(value))); }
		}

		/// <summary>The upper value.</summary>
		protected int High
		{
			get { return m_nHigh; }
			set { SetValues(Math.Min(m_nLow, Clamp(value)), Clamp(value)); }
		}

		private int Clamp(int nValue)
		{
			return Math.Max(m_nLimitLower, Math.Min(m_nLimitUpper, nValue));
		}

		/// <summary>Takes both values and raises the event of each that changed.</summary>
		private void SetValues(int nLow, int nHigh)
		{
			bool bLow = nLow != m_nLow;
			bool bHigh = nHigh != m_nHigh;
			m_nLow = nLow;
			m_nHigh = nHigh;
			if (bLow || bHigh)
				Invalidate();
			if (bLow)
				OnLowChanged(new SliderEventArgs(m_nLow));
			if (bHigh)
				OnHighChanged(new SliderEventArgs(m_nHigh));
		}

		/// <summary>The lowest value; a higher limit than LimitUpper raises LimitUpper to it.</summary>
		[Category("Behavior"), DefaultValue(0)]
		public int LimitLower
		{
			get { return m_nLimitLower; }
			set
			{
				m_nLimitLower = value;
				m_nLimitUpper = Math.Max(m_nLimitUpper, value);
				SetValues(Clamp(m_nLow), Clamp(m_nHigh));
			}
		}

		/// <summary>The highest value; a lower limit than LimitLower lowers LimitLower to it.</summary>
		[Category("Behavior"), DefaultValue(100)]
		public int LimitUpper
		{
			get { return m_nLimitUpper; }
			set
			{
				m_nLimitUpper = value;
				m_nLimitLower = Math.Min(m_nLimitLower, value);
				SetValues(Clamp(m_nLow), Clamp(m_nHigh));
			}
		}
		#endregion

		#region Geometry and mouse
		private int Length
		{
			get { return Math.Max(1, (m_bVertical ? this.ClientSize.Height : this.ClientSize.Width) - 1); }
		}

		/// <summary>The position of a value along the slider; upwards for a vertical one.</summary>
		private int PositionOf(int nValue)
		{
			int nRange = m_nLimitUpper - m_nLimitLower;
			int nPos = nRange == 0 ? 0 : (int)Math.Round((double)(nValue - m_nLimitLower) * Length / nRange);
			return m_bVertical ? Length - nPos : nPos;
		}

		private int ValueAt(Point pt)
		{
			int nPos = m_bVertical ? Length - pt.Y : pt.X;
			return Clamp(m_nLimitLower + (int)Math.Round((double)nPos * (m_nLimitUpper - m_nLimitLower) / Length));
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			// The handle nearer to the click is dragged; on a tie the one on the click's side.
			int nValue = ValueAt(e.Location);
			m_nDragHandle = Math.Abs(nValue - m_nLow) < Math.Abs(nValue - m_nHigh) || (m_nLow == m_nHigh && nValue < m_nLow) ? 1 : 2;
			DragTo(nValue);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (m_nDragHandle != 0 && e.Button == MouseButtons.Left)
				DragTo(ValueAt(e.Location));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			m_nDragHandle = 0;
		}

		/// <summary>A dragged handle stops at the other one.</summary>
		private void DragTo(int nValue)
		{
			if (m_nDragHandle == 1)
				SetValues(Math.Min(nValue, m_nHigh), m_nHigh);
			else if (m_nDragHandle == 2)
				SetValues(m_nLow, Math.Max(nValue, m_nLow));
		}
		#endregion

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			LMSColor colors = new LMSColor(this.Enabled);
			int nDepth = (m_bVertical ? this.ClientSize.Width : this.ClientSize.Height) - 1;
			using (Pen line = new Pen(colors.GetColor(m_LineColor), m_fLineStrength))
			using (Brush fill = new SolidBrush(colors.GetColor(m_FillColor)))
			{
				int nLow = PositionOf(m_nLow);
				int nHigh = PositionOf(m_nHigh);
				// The range between the handles as a bar, the handles as triangles facing it.
				Rectangle rRange = m_bVertical
					? new Rectangle(nDepth / 3, Math.Min(nLow, nHigh), nDepth / 3, Math.Abs(nLow - nHigh))
					: new Rectangle(Math.Min(nLow, nHigh), nDepth / 3, Math.Abs(nLow - nHigh), nDepth / 3);
				g.FillRectangle(fill, rRange);
				g.DrawRectangle(line, rRange);
				foreach (int nPos in new int[] { nLow, nHigh })
				{
					Point[] handle = m_bVertical
						? new Point[] { new Point(0, nPos - nDepth / 2), new Point(0, nPos + nDepth / 2), new Point(nDepth, nPos) }
						: new Point[] { new Point(nPos - nDepth / 2, 0), new Point(nPos + nDepth / 2, 0), new Point(nPos, nDepth) };
					g.FillPolygon(fill, handle);
					g.DrawPolygon(line, handle);
				}
			}
		}

		#region Appearance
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

		[Category("Appearance"), DefaultValue(1f)]
		public float LineStrength
		{
			get { return m_fLineStrength; }
			set { m_fLineStrength = Math.Max(0.1f, value); Invalidate(); }
		}
		#endregion
	}

	/// <summary>
	/// A horizontal range slider: ValueLeft is the lower, ValueRight the upper value.
	/// </summary>
	[ToolboxItem(true)]
	public class RALVONOHorizontalSlider : LMSSlider
	{
		/// <summary>Raised after ValueLeft changed; sends SliderEventArgs.</summary>
		public event EventHandler ValueChangedLeft;
		/// <summary>Raised after ValueRight changed; sends SliderEventArgs.</summary>
		public event EventHandler ValueChangedRight;

		public RALVONOHorizontalSlider() : base(false)
		{
		}

		protected override void OnLowChanged(SliderEventArgs e)
		{
			if (ValueChangedLeft != null)
				ValueChangedLeft(this, e);
		}

		protected override void OnHighChanged(SliderEventArgs e)
		{
			if (ValueChangedRight != null)
				ValueChangedRight(this, e);
		}

		[Category("Behavior"), DefaultValue(0)]
		public int ValueLeft
		{
			get { return Low; }
			set { Low = value; }
		}

		[Category("Behavior"), DefaultValue(100)]
		public int ValueRight
		{
			get { return High; }
			set { High = value; }
		}
	}

	/// <summary>
	/// A vertical range slider: ValueBottom is the lower, ValueTop the upper value.
	/// </summary>
	[ToolboxItem(true)]
	public class RALVONOVerticalSlider : LMSSlider
	{
		/// <summary>Raised after ValueBottom changed; sends SliderEventArgs.</summary>
		public event EventHandler ValueChangedBottom;
		/// <summary>Raised after ValueTop changed; sends SliderEventArgs.</summary>
		public event EventHandler ValueChangedTop;

		public RALVONOVerticalSlider() : base(true)
		{
		}

		protected override void OnLowChanged(SliderEventArgs e)
		{
			if (ValueChangedBottom != null)
				ValueChangedBottom(this, e);
		}

		protected override void OnHighChanged(SliderEventArgs e)
		{
			if (ValueChangedTop != null)
				ValueChangedTop(this, e);
		}

		[Category("Behavior"), DefaultValue(0)]
		public int ValueBottom
		{
			get { return Low; }
			set { Low = value; }
		}

		[Category("Behavior"), DefaultValue(100)]
		public int ValueTop
		{
			get { return High; }
			set { High = value; }
		}
	}
}
