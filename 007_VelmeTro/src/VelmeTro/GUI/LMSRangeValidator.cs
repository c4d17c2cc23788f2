using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.Drawing;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Shows where a value lies in the range 0..MaxValue: the caption (Text), a bar coloured by
	/// BlendColors at BlendPositions (e.g. green for good values to red for bad ones), a marker at
	/// the value and a ruler below. A value outside the range puts the marker at the nearer end,
	/// drawn open, so the reader sees the value is out of range.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSRangeValidator : Control
	{
		#region Attributes
		private double		m_dValue = 0;
		private double		m_dMaxValue = 1;
		private Color[]		m_BlendColors = new Color[] { Color.GreenYellow, Color.OrangeRed };
		private float[]		m_BlendPositions = new float[] { 0f, 1f };
		private int			m_nRulerHeight = 10;
		private GUIUnit		m_RulerUnits = GUIUnit.Percent;
		private bool		m_bShowDigits = true;
		#endregion

		public LMSRangeValidator()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			this.Font = FontHelper.GetUnivers57Font(7, FontStyle.Regular);
		}

		/// <summary>Whether the value lies in 0..MaxValue.</summary>
		private bool InRange
		{
			get { return m_dValue >= 0 && m_dValue <= m_dMaxValue; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			LMSColor colors = new LMSColor(this.Enabled);
			Color fore = colors.GetColor(this.ForeColor);
			int nCaption = string.IsNullOrEmpty(this.Text) ? 0 : this.Font.Height + 2;
			int nBarHeight = Math.Max(4, this.ClientSize.Height - nCaption - m_nRulerHeight - this.Font.Height - 2);
			Rectangle rBar = new Rectangle(4, nCaption, Math.Max(1, this.ClientSize.Width - 9), nBarHeight);
			using (Brush text = new SolidBrush(fore))
			{
				g.DrawString(this.Text, this.Font, text, 0, 0);
			}
			Ruler.FillBlend(g, rBar, m_BlendColors, m_BlendPositions, LinearGradientMode.Horizontal);
			using (Pen frame = new Pen(fore))
			{
				g.DrawRectangle(frame, rBar);
			}
			Rectangle rRuler = new Rectangle(rBar.Left, rBar.Bottom + 1, rBar.Width, m_nRulerHeight);
			Ruler.Draw(g, rRuler, 0, m_dMaxValue, m_RulerUnits, false, m_bShowDigits, this.Font, fore);

			// The marker: a triangle pointing down onto the bar at the (clamped) value.
			double dFraction = m_dMaxValue > 0 ? Math.Max(0, Math.Min(1, m_dValue / m_dMaxValue)) : 0;
			int x = rBar.Left + (int)Math.Round(dFraction * rBar.Width);
			Point[] marker = new Point[] { new Point(x - 4, rBar.Top), new Point(x + 4, rBar.Top), new Point(x, rBar.Top + rBar.Height / 2) };
			g.SmoothingMode = SmoothingMode.AntiAlias;
			using (Brush b = new SolidBrush(fore))
			using (Pen p = new Pen(fore))
			{
				if (InRange)
					g.FillPolygon(b, marker);
				else
					g.DrawPolygon(p, marker);
				g.DrawLine(p, x, rBar.Top, x, rBar.Bottom);
			}
		}

		#region Properties
		/// <summary>The value shown.</summary>
		[Category("Behavior"), DefaultValue(0.0)]
		public double Value
		{
			get { return m_dValue; }
			set { m_dValue = value; Invalidate(); }
		}

		/// <summary>The upper end of the range; the lower end is 0.</summary>
		[Category("Behavior"), DefaultValue(1.0)]
		public double MaxValue
		{
			get { return m_dMaxValue; }
			set { m_dMaxValue = value; Invalidate(); }
		}

		[Category("Appearance")]
		public Color[] BlendColors
		{
			get { return m_BlendColors; }
			set { m_BlendColors = value; Invalidate(); }
		}

		/// <summary>Where along the bar (0..1) each of BlendColors lies.</summary>
		[Category("Appearance")]
		public float[] BlendPositions
		{
			get { return m_BlendPositions; }
			set { m_BlendPositions = value; Invalidate(); }
		}

		[Category("Appearance"), DefaultValue(10)]
		public int RulerHeight
		{
			get { return m_nRulerHeight; }
			set { m_nRulerHeight = Math.Max(0, value); Invalidate(); }
		}

		/// <summary>The unit the ruler's ticks are spaced in.</summary>
		[Category("Appearance"), DefaultValue(GUIUnit.Percent)]
		public GUIUnit RulerUnits
		{
			get { return m_RulerUnits; }
			set { m_RulerUnits = value; Invalidate(); }
		}

		/// <summary>Whether the large ticks of the ruler carry their value.</summary>
		[Category("Appearance"), DefaultValue(true)]
		public bool ShowDigits
		{
			get { return m_bShowDigits; }
			set { m_bShowDigits = value; Invalidate(); }
		}
		#endregion
	}
}
