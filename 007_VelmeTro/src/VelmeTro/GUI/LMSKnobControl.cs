using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// A rotary knob for a value between Minimum and Maximum: the knob turns over 270 degrees,
	/// from the lower left (Minimum) clockwise to the lower right (Maximum). The user turns it
	/// by dragging, by the mouse wheel or the arrow keys (SmallChange) and Page Up / Page Down
	/// (LargeChange). The value stays in its range; each change raises ValueChanged. InnerText
	/// is written in the middle of the knob.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSKnobControl : Control
	{
		#region Attributes
		private const float	StartAngle = 135f;
		private const float	SweepAngle = 270f;

		private int			m_nMinimum = 0;
		private int			m_nMaximum = 100;
		private int			m_nValue = 0;
		private int			m_nSmallChange = 1;
		private int			m_nLargeChange = 10;
		private string		m_InnerText = string.Empty;
		private KnobDesign	m_Design = KnobDesign.Black;
		private bool		m_bShowLargeScale = true;
		private bool		m_bShowSmallScale = false;
		private bool		m_bShowLinearScale = true;
		private bool		m_bShowProgressiveScale = false;
		private bool		m_bDragging = false;
		#endregion

		/// <summary>Raised after the value changed.</summary>
		public event ValueChangedEventHandler ValueChanged;

		public LMSKnobControl()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor, true);
			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
		}

		#region Value
		private void SetValue(int nValue)
		{
			nValue = Math.Max(m_nMinimum, Math.Min(m_nMaximum, nValue));
			if (nValue == m_nValue)
				return;
			m_nValue = nValue;
			Invalidate();
			if (ValueChanged != null)
				ValueChanged(this);
		}

		/// <summary>The angle, clockwise from the x axis, of a value on the knob.</summary>
		private float AngleOf(int nValue)
		{
			int nRange = Math.Max(1, m_nMaximum - m_nMinimum);
			return StartAngle + SweepAngle * (nValue - m_nMinimum) / nRange;
		}

		/// <summary>The value the knob points to when turned towards the point.</summary>
		private int ValueAt(Point pt)
		{
			double dAngle = Math.Atan2(pt.Y - this.Height / 2.0, pt.X - this.Width / 2.0) * 180 / Math.PI;
			double dFromStart = (dAngle - StartAngle + 720) % 360;
			// The gap below the knob belongs to the nearer end.
			if (dFromStart > SweepAngle)
				dFromStart = dFromStart - SweepAngle < (360 - SweepAngle) / 2 ? SweepAngle : 0;
			return m_nMinimum + (int)Math.Round(dFromStart / SweepAngle * (m_nMaximum - m_nMinimum));
		}
		#endregion

		#region Mouse and keys
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			this.Focus();
			if (e.Button != MouseButtons.Left)
				return;
			m_bDragging = true;
			SetValue(ValueAt(e.Location));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (m_bDragging && e.Button == MouseButtons.Left)
				SetValue(ValueAt(e.Location));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			m_bDragging = false;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			SetValue(m_nValue + Math.Sign(e.Delta) * m_nSmallChange);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			switch (e.KeyCode)
			{
				case Keys.Up:
				case Keys.Right:	SetValue(m_nValue + m_nSmallChange); break;
				case Keys.Down:
				case Keys.Left:		SetValue(m_nValue - m_nSmallChange); break;
				case Keys.PageUp:	SetValue(m_nValue + m_nLargeChange); break;
				case Keys.PageDown:	SetValue(m_nValue - m_nLargeChange); break;
			}
		}
		#endregion

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			LMSColor colors = new LMSColor(this.Enabled);
			int nSize = Math.Min(this.Width, this.Height) - 1;
			if (nSize < 8)
				return;
			Rectangle rScale = new Rectangle((this.Width - nSize) / 2, (this.Height - nSize) / 2, nSize, nSize);
			Rectangle rKnob = Rectangle.Inflate(rScale, -nSize / 6, -nSize / 6);
			PointF center = new PointF(rScale.Left + nSize / 2f, rScale.Top + nSize / 2f);
			Color scale = colors.GetColor(this.ForeColor);

			using (Pen pen = new Pen(scale))
			{
				if (m_bShowLinearScale)
					g.DrawArc(pen, Rectangle.Inflate(rScale, -2, -2), StartAngle, SweepAngle);
				if (m_bShowProgressiveScale && m_nValue > m_nMinimum)
				{
					using (Pen progress = new Pen(colors.GetColor(LMSColor.CoralRed), 3f))
					{
						g.DrawArc(progress, Rectangle.Inflate(rScale, -3, -3), StartAngle, AngleOf(m_nValue) - StartAngle);
					}
				}
				DrawTicks(g, pen, center, nSize / 2f, m_bShowLargeScale ? m_nLargeChange : 0, nSize / 10f);
				DrawTicks(g, pen, center, nSize / 2f, m_bShowSmallScale ? m_nSmallChange : 0, nSize / 20f);
			}

			Color knob = m_Design == KnobDesign.AgateGray ? LMSColor.AgateGray : (m_Design == KnobDesign.Sharp ? LMSColor.DustyGray : LMSColor.BlackGray);
			using (Brush fill = new SolidBrush(colors.GetColor(knob)))
			using (Pen border = new Pen(colors.GetColor(LMSColor.Black), m_Design == KnobDesign.Sharp ? 2f : 1f))
			{
				g.FillEllipse(fill, rKnob);
				g.DrawEllipse(border, rKnob);
			}
			// The mark of the knob points to the value.
			double dRad = AngleOf(m_nValue) * Math.PI / 180;
			float r = rKnob.Width / 2f;
			using (Pen mark = new Pen(colors.GetColor(LMSColor.White), 2f))
			{
				g.DrawLine(mark, center.X + (float)Math.Cos(dRad) * r * 0.5f, center.Y + (float)Math.Sin(dRad) * r * 0.5f,
					center.X + (float)Math.Cos(dRad) * r * 0.9f, center.Y + (float)Math.Sin(dRad) * r * 0.9f);
			}
			using (Brush text = new SolidBrush(colors.GetColor(LMSColor.White)))
			using (StringFormat sf = new StringFormat())
			{
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				g.DrawString(m_InnerText, this.Font, text, new RectangleF(rKnob.Left, rKnob.Top, rKnob.Width, rKnob.Height), sf);
			}
		}

		/// <summary>Draws a tick every nStep values, fLength long, inward from the radius.</summary>
		private void DrawTicks(Graphics g, Pen pen, PointF center, float fRadius, int nStep, float fLength)
		{
			if (nStep <= 0 || m_nMaximum <= m_nMinimum || (m_nMaximum - m_nMinimum) / nStep > 200)
				return;
			for (int nValue = m_nMinimum; nValue <= m_nMaximum; nValue += nStep)
			{
				double dRad = AngleOf(nValue) * Math.PI / 180;
				float cos = (float)Math.Cos(dRad);
				float sin = (float)Math.Sin(dRad);
				g.DrawLine(pen, center.X + cos * fRadius, center.Y + sin * fRadius, center.X + cos * (fRadius - fLength), center.Y + sin * (fRadius - fLength));
			}
		}

		#region Properties
		[Category("Behavior"), DefaultValue(0)]
		public int Minimum
		{
			get { return m_nMinimum; }
			set
			{
				m_nMinimum = value;
				m_nMaximum = Math.Max(m_nMaximum, value);
				SetValue(m_nValue);
				Invalidate();
			}
		}

		[Category("Behavior"), DefaultValue(100)]
		public int Maximum
		{
			get { return m_nMaximum; }
			set
			{
				m_nMaximum = value;
				m_nMinimum = Math.Min(m_nMinimum, value);
				SetValue(m_nValue);
				Invalidate();
			}
		}

		/// <summary>The value; one outside Minimum..Maximum is set to the nearer end.</summary>
		[Category("Behavior"), DefaultValue(0)]
		public int Value
		{
			get { return m_nValue; }
			set { SetValue(value); }
		}

		[Category("Behavior"), DefaultValue(1)]
		public int SmallChange
		{
			get { return m_nSmallChange; }
			set { m_nSmallChange = Math.Max(1, value); Invalidate(); }
		}

		[Category("Behavior"), DefaultValue(10)]
		public int LargeChange
		{
			get { return m_nLargeChange; }
			set { m_nLargeChange = Math.Max(1, value); Invalidate(); }
		}

		/// <summary>The text in the middle of the knob.</summary>
		[Category("Appearance"), DefaultValue("")]
		public string InnerText
		{
			get { return m_InnerText; }
			set { m_InnerText = value ?? string.Empty; Invalidate(); }
		}

		[Category("Appearance")]
		public KnobDesign Design
		{
			get { return m_Design; }
			set { m_Design = value; Invalidate(); }
		}

		/// <summary>Whether a long tick marks every LargeChange.</summary>
		[Category("Appearance"), DefaultValue(true)]
		public bool ShowLargeScale
		{
			get { return m_bShowLargeScale; }
			set { m_bShowLargeScale = value; Invalidate(); }
		}

		/// <summary>Whether a short tick marks every SmallChange.</summary>
		[Category("Appearance"), DefaultValue(false)]
		public bool ShowSmallScale
		{
			get { return m_bShowSmallScale; }
			set { m_bShowSmallScale = value; Invalidate(); }
		}

		/// <summary>Whether an arc runs along the whole turn of the knob.</summary>
		[Category("Appearance"), DefaultValue(true)]
		public bool ShowLinearScale
		{
			get { return m_bShowLinearScale; }
			set { m_bShowLinearScale = value; Invalidate(); }
		}

		/// <summary>Whether a red arc grows from Minimum to the value.</summary>
		[Category("Appearance"), DefaultValue(false)]
		public bool ShowProgressiveScale
		{
			get { return m_bShowProgressiveScale; }
			set { m_bShowProgressiveScale = value; Invalidate(); }
		}
		#endregion
	}
}
