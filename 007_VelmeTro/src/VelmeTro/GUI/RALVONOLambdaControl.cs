/*
 * Paints a lambda-lambda scan plane: X and Y map detection and excitation wavelengths linearly
 * onto the pixel area that Plane leaves beside the rulers. OnPaint fills the backdrop, draws both
 * rulers with their axis texts, fills the area where the excitation and detection bands cross,
 * then draws the excitation step lines, the items added through AddItem and the optional gap
 * diagonals. Each property stores its value and calls Invalidate, so the next paint reads it.
 * Setting an axis limit or attaching a slider goes through SetAxis, which copies the current axis
 * limits into the attached sliders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.Drawing;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// The plane of a lambda-lambda scan: detection wavelength to the right (DetectionMin..Max),
	/// excitation wavelength upwards (ExcitationMin..Max). It shows the excitation range with its
	/// steps and the detection range, the items of the scan (a detection range at an excitation
	/// range, each with its excitation steps) and, when shown, the lines of the minimum and
	/// maximum gap between excitation and detection. Rulers along the left and bottom edges
	/// carry the axis texts. The attached sliders take the axes' limits.
	/// </summary>
	[ToolboxItem(true)]
	public class RALVONOLambdaControl : Control
	{
		#region Nested types
		/// <summary>
		/// One scan entry in axis units; AddItem assigns every field, and OnPaint reads copies of
		/// it from m_Items.
		/// </summary>
		private struct LambdaItem
		{
			/// <summary>
			/// OnPaint treats an ExcitationSteps of 0 or less as 1, which draws a single line at
			/// ExcitationBegin.
			/// </summary>
			public int DetectionBegin, DetectionEnd, ExcitationBegin, ExcitationEnd, ExcitationSteps;
		}
		#endregion

		#region Attributes
		/// <summary>
		/// Axis limits; X maps DetectionMin..Max onto the plane's width, and Y maps
		/// ExcitationMin..Max onto its height.
		/// </summary>
		private int						m_nDetectionMin = 380;
		private int						m_nDetectionMax = 800;
		/// <summary>
		/// The detection band spans the plane's full height between these two values; either may be
		/// the larger.
		/// </summary>
		private int						m_nDetectionBegin = 500;
		private int						m_nDetectionEnd = 600;
		private int						m_nDetectionSteps = 1;
		private int						m_nDetectionStepSize = 10;
		private int						m_nExcitationMin = 470;
		private int						m_nExcitationMax = 670;
		/// <summary>
		/// The excitation band spans the full width; its step lines start at Begin and advance by
		/// StepSize.
		/// </summary>
		private int						m_nExcitationBegin = 500;
		private int						m_nExcitationEnd = 600;
		private int						m_nExcitationSteps = 1;
		private int						m_nExcitationStepSize = 10;
		/// <summary>
		/// A gap is drawn as the line where detection equals excitation plus the gap.
		/// </summary>
		private int						m_nMinimumGap = 10;
		private int						m_nMaximumGap = 100;
		private bool					m_bShowMinGap = false;
		private bool					m_bShowMaxGap = false;
		/// <summary>
		/// Colours and positions are passed in pairs to Ruler.FillBlend: the first pair for the
		/// crossing area, the secondary pair for the backdrop.
		/// </summary>
		private Color[]					m_BlendColors = new Color[] { Color.Blue, Color.Red };
		private float[]					m_BlendPositions = new float[] { 0f, 1f };
		private Color[]					m_BlendColorsSecondary = new Color[] { Color.Gray, Color.Black };
		private float[]					m_BlendPositionsSecondary = new float[] { 0f, 1f };
		private LinearGradientMode		m_GradientMode = LinearGradientMode.Vertical;
		/// <summary>
		/// Both rulers are this many pixels wide: the inner half holds the scale and the outer half
		/// the axis text.
		/// </summary>
		private int						m_nRulerHeight = 36;
		private float					m_fRulerFontSize = 8f;
		private string					m_RulerHorizontalAxisText = string.Empty;
		private string					m_RulerVerticalAxisText = string.Empty;
		private bool					m_bShowDigits = true;
		private RALVONOHorizontalSlider	m_HorizontalSlider = null;
		private RALVONOVerticalSlider	m_VerticalSlider = null;
		private List<LambdaItem>		m_Items = new List<LambdaItem>();
		#endregion

		public RALVONOLambdaControl()
		{
			// Double buffering with all painting in WM_PAINT avoids flicker; ResizeRedraw is
			// needed because Plane, and so every coordinate, depends on the client size.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
		}

		#region Items
		/// <summary>Removes the items of the scan.</summary>
		public void ClearItems()
		{
			// Invalidate makes the next paint drop the items.
			m_Items.Clear();
			Invalidate();
		}

		/// <summary>Adds an item: a detection range at an excitation range with its steps.</summary>
		public void AddItem(int nDetectionBegin, int nDetectionEnd, int nExcitationBegin, int nExcitationEnd, int nExcitationSteps)
		{
			// A struct local must have every field assigned before it is added, so each one is set
			// here.
			LambdaItem item;
			item.DetectionBegin = nDetectionBegin;
			item.DetectionEnd = nDetectionEnd;
			item.ExcitationBegin = nExcitationBegin;
			item.ExcitationEnd = nExcitationEnd;
			item.ExcitationSteps = nExcitationSteps;
			m_Items.Add(item);
			Invalidate();
		}
		#endregion

		#region Painting
		/// <summary>The area of the plane, right of and above the rulers.</summary>
		private Rectangle Plane
		{
			// For a 400x300 client and RulerHeight 36 this gives (36, 0, 363, 263); Math.Max(1, …)
			// keeps the size positive on a tiny control.
			get { return new Rectangle(m_nRulerHeight, 0, Math.Max(1, this.ClientSize.Width - m_nRulerHeight - 1), Math.Max(1, this.ClientSize.Height - m_nRulerHeight - 1)); }
		}

		/// <summary>
		/// Values outside DetectionMin..Max are not clamped and map outside the plane.
		/// </summary>
		private float X(Rectangle rPlane, double dDetection)
		{
			// Math.Max(1, …) avoids a division by zero when Min equals Max.
			int nRange = Math.Max(1, m_nDetectionMax - m_nDetectionMin);
			// Example: axis 380..800 with width 363 puts 590 at 36 + 210 * 363 / 420 = 217.5.
			return rPlane.Left + (float)((dDetection - m_nDetectionMin) * rPlane.Width / nRange);
		}

		private float Y(Rectangle rPlane, double dExcitation)
		{
			int nRange = Math.Max(1, m_nExcitationMax - m_nExcitationMin);
			// The value is subtracted from Bottom, so a larger excitation lies higher; with axis
			// 470..670 and height 263, 570 maps to 263 − 131.5 = 131.5.
			return rPlane.Bottom - (float)((dExcitation - m_nExcitationMin) * rPlane.Height / nRange);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			// Greys colours when the control is disabled; the constructor also sets LMSColor's
			// static state for static colours read afterwards.
			LMSColor colors = new LMSColor(this.Enabled);
			Color fore = colors.GetColor(this.ForeColor);
			Rectangle rPlane = Plane;
			// The backdrop is filled first so that everything drawn later lies over it.
			Ruler.FillBlend(g, rPlane, m_BlendColorsSecondary, m_BlendPositionsSecondary, m_GradientMode);

			// Pixel size is clamped to 1..RulerHeight/2; ruler 36 with size 8 gives 8, while ruler
			// 10 gives 5.
			using (Font font = new Font(this.Font.FontFamily, Math.Max(1f, Math.Min(m_fRulerFontSize, m_nRulerHeight / 2f)), GraphicsUnit.Pixel))
			{
				// The scale occupies the inner half of each ruler, next to the plane, and the axis
				// texts are drawn in the outer halves.
				Rectangle rBottom = new Rectangle(rPlane.Left, rPlane.Bottom + 1, rPlane.Width, m_nRulerHeight / 2);
				Rectangle rLeft = new Rectangle(m_nRulerHeight / 2, rPlane.Top, m_nRulerHeight / 2, rPlane.Height);
				Ruler.Draw(g, rBottom, m_nDetectionMin, m_nDetectionMax, GUIUnit.Percent, false, m_bShowDigits, font, fore);
				Ruler.Draw(g, rLeft, m_nExcitationMin, m_nExcitationMax, GUIUnit.Percent, true, m_bShowDigits, font, fore);
				using (Brush text = new SolidBrush(fore))
				using (StringFormat sf = new StringFormat())
				{
					sf.Alignment = StringAlignment.Center;
					g.DrawString(m_RulerHorizontalAxisText, font, text, new RectangleF(rPlane.Left, rBottom.Bottom, rPlane.Width, m_nRulerHeight / 2), sf);
					// Set after the horizontal text has been drawn, so only the excitation text
					// runs vertically along the left edge.
					sf.FormatFlags = StringFormatFlags.DirectionVertical;
					g.DrawString(m_RulerVerticalAxisText, font, text, new RectangleF(0, rPlane.Top, m_nRulerHeight / 2, rPlane.Height), sf);
				}
			}

			// The excitation range across the plane, its steps as lines.
			float yBegin = Y(rPlane, m_nExcitationBegin);
			float yEnd = Y(rPlane, m_nExcitationEnd);
			RectangleF rExcitation = new RectangleF(rPlane.Left, Math.Min(yBegin, yEnd), rPlane.Width, Math.Abs(yBegin - yEnd));
			float xBegin = X(rPlane, m_nDetectionBegin);
			float xEnd = X(rPlane, m_nDetectionEnd);
			RectangleF rDetection = new RectangleF(Math.Min(xBegin, xEnd), rPlane.Top, Math.Abs(xEnd - xBegin), rPlane.Height);
			// The filled area is where the two bands cross; bands that do not overlap intersect to
			// an empty rectangle.
			Ruler.FillBlend(g, Rectangle.Round(RectangleF.Intersect(rExcitation, rDetection)), m_BlendColors, m_BlendPositions, m_GradientMode);
			using (Pen pen = new Pen(fore))
			{
				pen.DashStyle = DashStyle.Dash;
				g.DrawRectangle(pen, rExcitation.X, rExcitation.Y, rExcitation.Width, rExcitation.Height);
				g.DrawRectangle(pen, rDetection.X, rDetection.Y, rDetection.Width, rDetection.Height);
				pen.DashStyle = DashStyle.Solid;
				// Draws at most ExcitationSteps lines and stops once a step passes End; a step
				// size of 0 or less draws none. Begin 500, End 600, 5 steps of 30 give lines at
				// 500, 530, 560 and 590 only.
				for (int i = 0; i < m_nExcitationSteps && m_nExcitationStepSize > 0; i++)
				{
					int nExcitation = m_nExcitationBegin + i * m_nExcitationStepSize;
					if (nExcitation > m_nExcitationEnd)
						break;
					float y = Y(rPlane, nExcitation);
					// Step lines span only the detection band's width.
					g.DrawLine(pen, rDetection.Left, y, rDetection.Right, y);
				}

				// The items: each detection range at each excitation step of its range.
				foreach (LambdaItem item in m_Items)
				{
					int nSteps = Math.Max(1, item.ExcitationSteps);
					// Steps are spread evenly with both ends included: 400..500 with 3 steps gives
					// 400, 450 and 500.
					double dStep = nSteps > 1 ? (double)(item.ExcitationEnd - item.ExcitationBegin) / (nSteps - 1) : 0;
					for (int i = 0; i < nSteps; i++)
					{
						float y = Y(rPlane, item.ExcitationBegin + i * dStep);
						g.DrawLine(pen, X(rPlane, item.DetectionBegin), y, X(rPlane, item.DetectionEnd), y);
					}
				}

				// The gaps: detection = excitation + gap, as diagonals over the plane.
				pen.DashStyle = DashStyle.Dot;
				// Joins ExcitationMin + gap at the bottom to ExcitationMax + gap at the top; with
				// axis 470..670 and gap 10, this goes from detection 480 to 680.
				if (m_bShowMinGap)
					g.DrawLine(pen, X(rPlane, m_nExcitationMin + m_nMinimumGap), rPlane.Bottom, X(rPlane, m_nExcitationMax + m_nMinimumGap), rPlane.Top);
				if (m_bShowMaxGap)
					g.DrawLine(pen, X(rPlane, m_nExcitationMin + m_nMaximumGap), rPlane.Bottom, X(rPlane, m_nExcitationMax + m_nMaximumGap), rPlane.Top);
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// All four limits are copied into the sliders whichever field changed; nothing checks that
		/// Min stays below Max.
		/// </summary>
		private void SetAxis(ref int nField, int nValue)
		{
			nField = nValue;
			if (m_HorizontalSlider != null)
			{
				m_HorizontalSlider.LimitLower = m_nDetectionMin;
				m_HorizontalSlider.LimitUpper = m_nDetectionMax;
			}
			if (m_VerticalSlider != null)
			{
				m_VerticalSlider.LimitLower = m_nExcitationMin;
				m_VerticalSlider.LimitUpper = m_nExcitationMax;
			}
			Invalidate();
		}

		/// <summary>
		/// Axis limits go through SetAxis so that attached sliders follow them.
		/// </summary>
		[Category("Behavior")]
		public int DetectionMin				{ get { return m_nDetectionMin; } set { SetAxis(ref m_nDetectionMin, value); } }
		[Category("Behavior")]
		public int DetectionMax				{ get { return m_nDetectionMax; } set { SetAxis(ref m_nDetectionMax, value); } }
		[Category("Behavior")]
		public int ExcitationMin			{ get { return m_nExcitationMin; } set { SetAxis(ref m_nExcitationMin, value); } }
		[Category("Behavior")]
		public int ExcitationMax			{ get { return m_nExcitationMax; } set { SetAxis(ref m_nExcitationMax, value); } }
		/// <summary>
		/// Range and step values only trigger a repaint; they are not clamped to the axis limits.
		/// </summary>
		[Category("Behavior")]
		public int DetectionBegin			{ get { return m_nDetectionBegin; } set { m_nDetectionBegin = value; Invalidate(); } }
		[Category("Behavior")]
		public int DetectionEnd				{ get { return m_nDetectionEnd; } set { m_nDetectionEnd = value; Invalidate(); } }
		[Category("Behavior")]
		public int DetectionSteps			{ get { return m_nDetectionSteps; } set { m_nDetectionSteps = value; Invalidate(); } }
		[Category("Behavior")]
		public int DetectionStepSize		{ get { return m_nDetectionStepSize; } set { m_nDetectionStepSize = value; Invalidate(); } }
		[Category("Behavior")]
		public int ExcitationBegin			{ get { return m_nExcitationBegin; } set { m_nExcitationBegin = value; Invalidate(); } }
		[Category("Behavior")]
		public int ExcitationEnd			{ get { return m_nExcitationEnd; } set { m_nExcitationEnd = value; Invalidate(); } }
		[Category("Behavior")]
		public int ExcitationSteps			{ get { return m_nExcitationSteps; } set { m_nExcitationSteps = value; Invalidate(); } }
		[Category("Behavior")]
		public int ExcitationStepSize		{ get { return m_nExcitationStepSize; } set { m_nExcitationStepSize = value; Invalidate(); } }
		/// <summary>The least distance from excitation to detection; negative when detection lies below.</summary>
		[Category("Behavior")]
		public int MinimumGap				{ get { return m_nMinimumGap; } set { m_nMinimumGap = value; Invalidate(); } }
		/// <summary>The largest distance from excitation to detection; negative when detection lies below.</summary>
		[Category("Behavior")]
		public int MaximumGap				{ get { return m_nMaximumGap; } set { m_nMaximumGap = value; Invalidate(); } }
		[Category("Appearance")]
		public bool ShowMinGap				{ get { return m_bShowMinGap; } set { m_bShowMinGap = value; Invalidate(); } }
		[Category("Appearance")]
		public bool ShowMaxGap				{ get { return m_bShowMaxGap; } set { m_bShowMaxGap = value; Invalidate(); } }
		/// <summary>The colours of the area scanned, where the two ranges cross.</summary>
		[Category("Appearance")]
		public Color[] BlendColors			{ get { return m_BlendColors; } set { m_BlendColors = value; Invalidate(); } }
		/// <summary>
		/// Must pair with BlendColors for the fill; the same applies to the secondary pair below.
		/// </summary>
		[Category("Appearance")]
		public float[] BlendPositions		{ get { return m_BlendPositions; } set { m_BlendPositions = value; Invalidate(); } }
		/// <summary>The colours of the plane behind.</summary>
		[Category("Appearance")]
		public Color[] BlendColorsSecondary	{ get { return m_BlendColorsSecondary; } set { m_BlendColorsSecondary = value; Invalidate(); } }
		[Category("Appearance")]
		public float[] BlendPositionsSecondary { get { return m_BlendPositionsSecondary; } set { m_BlendPositionsSecondary = value; Invalidate(); } }
		/// <summary>
		/// One mode is used for both the backdrop fill and the crossing-area fill.
		/// </summary>
		[Category("Appearance")]
		public LinearGradientMode GradientMode { get { return m_GradientMode; } set { m_GradientMode = value; Invalidate(); } }
		/// <summary>The width of the rulers along the left and bottom edges.</summary>
		[Category("Appearance")]
		public int RulerHeight				{ get { return m_nRulerHeight; } set { m_nRulerHeight = Math.Max(0, value); Invalidate(); } }
		/// <summary>The size of the rulers' text in pixels; it is drawn at most half the ruler high.</summary>
		[Category("Appearance")]
		public float RulerFontSize			{ get { return m_fRulerFontSize; } set { m_fRulerFontSize = value; Invalidate(); } }
		/// <summary>
		/// A null value becomes the empty string, so DrawString always receives a string.
		/// </summary>
		[Category("Appearance")]
		public string RulerHorizontalAxisText { get { return m_RulerHorizontalAxisText; } set { m_RulerHorizontalAxisText = value ?? string.Empty; Invalidate(); } }
		[Category("Appearance")]
		public string RulerVerticalAxisText	{ get { return m_RulerVerticalAxisText; } set { m_RulerVerticalAxisText = value ?? string.Empty; Invalidate(); } }
		/// <summary>
		/// Passed unchanged to both Ruler.Draw calls.
		/// </summary>
		[Category("Appearance")]
		public bool ShowDigits				{ get { return m_bShowDigits; } set { m_bShowDigits = value; Invalidate(); } }

		/// <summary>The slider of the detection axis; it takes DetectionMin..Max as its limits.</summary>
		[Category("Behavior")]
		public RALVONOHorizontalSlider HorizontalSlider
		{
			get { return m_HorizontalSlider; }
			// Calling SetAxis with the unchanged value copies the current limits into the new
			// slider and repaints; a slider that was replaced keeps the limits it last received.
			set { m_HorizontalSlider = value; SetAxis(ref m_nDetectionMin, m_nDetectionMin); }
		}

		/// <summary>The slider of the excitation axis; it takes ExcitationMin..Max as its limits.</summary>
		[Category("Behavior")]
		public RALVONOVerticalSlider VerticalSlider
		{
			get { return m_VerticalSlider; }
			// Works the same way for the excitation limits of the vertical slider.
			set { m_VerticalSlider = value; SetAxis(ref m_nExcitationMin, m_nExcitationMin); }
		}
		#endregion
	}
}
