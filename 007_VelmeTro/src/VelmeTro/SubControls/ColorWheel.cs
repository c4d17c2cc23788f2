using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// Colour conversions between RGB and HSV; all parts of both run from 0 to 255 (hue 255 is a
	/// full turn).
	/// </summary>
	public class ColorHandler
	{
		public struct RGB
		{
			public int Red;
			public int Green;
			public int Blue;

			public RGB(int R, int G, int B)
			{
				Red = R;
				Green = G;
				Blue = B;
			}
		}

		public struct HSV
		{
			public int Hue;
			public int Saturation;
			public int value;

			public HSV(int H, int S, int V)
			{
				Hue = H;
				Saturation = S;
				value = V;
			}
		}

		/// <summary>
		/// HSV of an RGB colour; grey has hue 0 and saturation 0.
		/// </summary>
		public static HSV RGBtoHSV(RGB rgb)
		{
			int nMax = Math.Max(rgb.Red, Math.Max(rgb.Green, rgb.Blue));
			int nMin = Math.Min(rgb.Red, Math.Min(rgb.Green, rgb.Blue));
			int nDelta = nMax - nMin;
			double dHue = 0;
			if (nDelta > 0)
			{
				if (nMax == rgb.Red)
					dHue = (double)(rgb.Green - rgb.Blue) / nDelta;
				else if (nMax == rgb.Green)
					dHue = 2.0 + (double)(rgb.Blue - rgb.Red) / nDelta;
				else
					dHue = 4.0 + (double)(rgb.Red - rgb.Green) / nDelta;
				dHue *= 60.0;
				if (dHue < 0)
					dHue += 360.0;
			}
			int nSat = nMax == 0 ? 0 : (int)Math.Round(255.0 * nDelta / nMax);
			return new HSV((int)Math.Round(dHue * 255.0 / 360.0) % 256, nSat, nMax);
		}

		/// <summary>
		/// RGB of an HSV colour.
		/// </summary>
		public static RGB HSVtoRGB(HSV hsv)
		{
			double h = hsv.Hue * 360.0 / 255.0;
			double s = hsv.Saturation / 255.0;
			double v = hsv.value / 255.0;
			double r = v, g = v, b = v;
			if (s > 0)
			{
				double sector = (h >= 360.0 ? 0.0 : h) / 60.0;
				int i = (int)Math.Floor(sector);
				double f = sector - i;
				double p = v * (1 - s);
				double q = v * (1 - s * f);
				double t = v * (1 - s * (1 - f));
				switch (i)
				{
					case 0:  r = v; g = t; b = p; break;
					case 1:  r = q; g = v; b = p; break;
					case 2:  r = p; g = v; b = t; break;
					case 3:  r = p; g = q; b = v; break;
					case 4:  r = t; g = p; b = v; break;
					default: r = v; g = p; b = q; break;
				}
			}
			return new RGB((int)Math.Round(r * 255), (int)Math.Round(g * 255), (int)Math.Round(b * 255));
		}
	}

	/// <summary>
	/// Sent when the colour of a ColorWheel changes.
	/// </summary>
	public class ColorChangedEventArgs : EventArgs
	{
		private ColorHandler.RGB m_RGB;
		private ColorHandler.HSV m_HSV;

		public ColorChangedEventArgs(ColorHandler.RGB RGB, ColorHandler.HSV HSV)
		{
			m_RGB = RGB;
			m_HSV = HSV;
		}

		public ColorHandler.RGB RGB { get { return m_RGB; } }
		public ColorHandler.HSV HSV { get { return m_HSV; } }
	}

	/// <summary>
	/// Colour wheel drawn by its owner in OnPaint: hue runs around the circle and saturation out
	/// from its centre, and a strip beside it sets the brightness. Drawing with a point (the
	/// mouse while a button is held) picks a colour in the part the point is in; drawing with an
	/// RGB or HSV colour moves the markers there.
	/// </summary>
	public class ColorWheel : IDisposable
	{
		public delegate void ColorChangedEventHandler(object sender, ColorChangedEventArgs e);
		public event ColorChangedEventHandler ColorChanged;

		private enum TrackRegion { None, Wheel, Brightness }

		#region Attributes
		private Rectangle		m_ColorRect;
		private Rectangle		m_BrightnessRect;
		private Rectangle		m_SelectedColorRect;
		private ColorHandler.HSV m_HSV = new ColorHandler.HSV(0, 0, 255);
		private TrackRegion		m_Tracking = TrackRegion.None;
		#endregion

		/// <summary>
		/// A wheel in colorRect with its brightness strip in brightnessRect; selectedColorRect,
		/// if not empty, is filled with the chosen colour.
		/// </summary>
		public ColorWheel(Rectangle colorRect, Rectangle brightnessRect, Rectangle selectedColorRect)
		{
			m_ColorRect = colorRect;
			m_BrightnessRect = brightnessRect;
			m_SelectedColorRect = selectedColorRect;
		}

		public void Dispose()
		{
		}

		/// <summary>The chosen colour.</summary>
		public Color Color
		{
			get
			{
				ColorHandler.RGB rgb = ColorHandler.HSVtoRGB(m_HSV);
				return Color.FromArgb(rgb.Red, rgb.Green, rgb.Blue);
			}
		}

		/// <summary>
		/// Ends a mouse drag; the next point starts a new one.
		/// </summary>
		public void SetMouseUp()
		{
			m_Tracking = TrackRegion.None;
		}

		/// <summary>
		/// Picks the colour at the point - hue and saturation in the wheel, brightness in the
		/// strip - and draws the wheel.
		/// </summary>
		public void Draw(Graphics g, Point pt)
		{
			if (m_Tracking == TrackRegion.None)
			{
				if (InWheel(pt))
					m_Tracking = TrackRegion.Wheel;
				else if (m_BrightnessRect.Contains(pt))
					m_Tracking = TrackRegion.Brightness;
			}
			ColorHandler.HSV hsv = m_HSV;
			if (m_Tracking == TrackRegion.Wheel)
			{
				float radius = m_ColorRect.Width / 2f;
				float dx = pt.X - (m_ColorRect.X + radius);
				float dy = (m_ColorRect.Y + radius) - pt.Y;
				double angle = Math.Atan2(dy, dx) * 180.0 / Math.PI;
				if (angle < 0)
					angle += 360.0;
				double distance = Math.Min(1.0, Math.Sqrt(dx * dx + dy * dy) / radius);
				hsv.Hue = (int)Math.Round(angle * 255.0 / 360.0) % 256;
				hsv.Saturation = (int)Math.Round(distance * 255.0);
			}
			else if (m_Tracking == TrackRegion.Brightness)
			{
				int y = Math.Max(m_BrightnessRect.Top, Math.Min(m_BrightnessRect.Bottom, pt.Y));
				hsv.value = (int)Math.Round(255.0 * (m_BrightnessRect.Bottom - y) / Math.Max(1, m_BrightnessRect.Height));
			}
			SetHSV(hsv, true);
			Paint(g);
		}

		/// <summary>
		/// Moves the markers to the RGB colour and draws the wheel.
		/// </summary>
		public void Draw(Graphics g, ColorHandler.RGB rgb)
		{
			SetHSV(ColorHandler.RGBtoHSV(rgb), false);
			Paint(g);
		}

		/// <summary>
		/// Moves the markers to the HSV colour and draws the wheel.
		/// </summary>
		public void Draw(Graphics g, ColorHandler.HSV hsv)
		{
			SetHSV(hsv, false);
			Paint(g);
		}

		private bool InWheel(Point pt)
		{
			float radius = m_ColorRect.Width / 2f;
			float dx = pt.X - (m_ColorRect.X + radius);
			float dy = pt.Y - (m_ColorRect.Y + m_ColorRect.Height / 2f);
			return dx * dx + dy * dy <= radius * radius;
		}

		private void SetHSV(ColorHandler.HSV hsv, bool bNotify)
		{
			bool bChanged = hsv.Hue != m_HSV.Hue || hsv.Saturation != m_HSV.Saturation || hsv.value != m_HSV.value;
			m_HSV = hsv;
			if (bChanged && bNotify && ColorChanged != null)
				ColorChanged(this, new ColorChangedEventArgs(ColorHandler.HSVtoRGB(m_HSV), m_HSV));
		}

		/// <summary>
		/// Draws wheel, strip, markers and the chosen colour.
		/// </summary>
		private void Paint(Graphics g)
		{
			if (m_ColorRect.Width <= 0 || m_ColorRect.Height <= 0)
				return;
			// Wheel: the rim runs through the hues at full saturation, the centre is grey, both at
			// the chosen brightness.
			const int nPoints = 60;
			PointF[] rim = new PointF[nPoints];
			Color[] colors = new Color[nPoints];
			float radius = m_ColorRect.Width / 2f;
			PointF centre = new PointF(m_ColorRect.X + radius, m_ColorRect.Y + m_ColorRect.Height / 2f);
			for (int i = 0; i < nPoints; i++)
			{
				double angle = 2 * Math.PI * i / nPoints;
				rim[i] = new PointF(centre.X + (float)(radius * Math.Cos(angle)), centre.Y - (float)(radius * Math.Sin(angle)));
				ColorHandler.RGB rgb = ColorHandler.HSVtoRGB(new ColorHandler.HSV(i * 255 / nPoints, 255, m_HSV.value));
				colors[i] = Color.FromArgb(rgb.Red, rgb.Green, rgb.Blue);
			}
			using (PathGradientBrush brush = new PathGradientBrush(rim))
			{
				brush.CenterPoint = centre;
				brush.CenterColor = Color.FromArgb(m_HSV.value, m_HSV.value, m_HSV.value);
				brush.SurroundColors = colors;
				g.FillEllipse(brush, m_ColorRect);
			}

			// Brightness strip: from the chosen hue and saturation at full brightness down to black.
			if (m_BrightnessRect.Width > 0 && m_BrightnessRect.Height > 0)
			{
				ColorHandler.RGB top = ColorHandler.HSVtoRGB(new ColorHandler.HSV(m_HSV.Hue, m_HSV.Saturation, 255));
				using (LinearGradientBrush brush = new LinearGradientBrush(m_BrightnessRect,
					Color.FromArgb(top.Red, top.Green, top.Blue), Color.Black, LinearGradientMode.Vertical))
				{
					g.FillRectangle(brush, m_BrightnessRect);
				}
				int y = m_BrightnessRect.Bottom - m_HSV.value * m_BrightnessRect.Height / 255;
				g.DrawLine(Pens.White, m_BrightnessRect.Left - 3, y, m_BrightnessRect.Right + 3, y);
			}

			// Marker of the chosen hue and saturation.
			double markAngle = m_HSV.Hue * 2 * Math.PI / 255.0;
			float markRadius = radius * m_HSV.Saturation / 255f;
			PointF mark = new PointF(centre.X + (float)(markRadius * Math.Cos(markAngle)), centre.Y - (float)(markRadius * Math.Sin(markAngle)));
			g.DrawEllipse(Pens.Black, mark.X - 4, mark.Y - 4, 8, 8);
			g.DrawEllipse(Pens.White, mark.X - 3, mark.Y - 3, 6, 6);

			if (m_SelectedColorRect.Width > 0 && m_SelectedColorRect.Height > 0)
			{
				using (Brush brush = new SolidBrush(this.Color))
				{
					g.FillRectangle(brush, m_SelectedColorRect);
				}
			}
		}
	}

	/// <summary>
	/// A grid of colour boxes, Rows by Columns, filled with AddColor one after another; a click on
	/// a filled box makes its colour the tablet's Color and raises Click.
	/// </summary>
	public class ColorPickerTablet : Control
	{
		#region Attributes
		private int			m_nRows = 1;
		private int			m_nColumns = 1;
		private ArrayList	m_Colors = new ArrayList();
		private Rectangle[]	m_Boxes = new Rectangle[0];
		private int			m_nSelected = -1;
		#endregion

		public ColorPickerTablet()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public int Rows
		{
			get { return m_nRows; }
			set { m_nRows = Math.Max(1, value); }
		}

		public int Columns
		{
			get { return m_nColumns; }
			set { m_nColumns = Math.Max(1, value); }
		}

		/// <summary>
		/// The colour of the box clicked last; Empty before any click.
		/// </summary>
		public Color Color
		{
			get { return m_nSelected >= 0 && m_nSelected < m_Colors.Count ? (Color)m_Colors[m_nSelected] : Color.Empty; }
		}

		/// <summary>
		/// Lays out Rows by Columns boxes over the control.
		/// </summary>
		public void UpdateBoxes()
		{
			m_Boxes = new Rectangle[m_nRows * m_nColumns];
			int nWidth = this.ClientSize.Width / m_nColumns;
			int nHeight = this.ClientSize.Height / m_nRows;
			for (int row = 0; row < m_nRows; row++)
			{
				for (int col = 0; col < m_nColumns; col++)
				{
					m_Boxes[row * m_nColumns + col] = new Rectangle(col * nWidth + 1, row * nHeight + 1, nWidth - 3, nHeight - 3);
				}
			}
			this.Invalidate();
		}

		/// <summary>
		/// Puts the colour into the next free box; when all are filled, the oldest colour makes
		/// room.
		/// </summary>
		public void AddColor(Color color)
		{
			if (m_Boxes.Length > 0 && m_Colors.Count >= m_Boxes.Length)
				m_Colors.RemoveAt(0);
			m_Colors.Add(color);
			this.Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			UpdateBoxes();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			for (int i = 0; i < m_Boxes.Length && i < m_Colors.Count; i++)
			{
				if (m_Boxes[i].Contains(e.X, e.Y))
				{
					m_nSelected = i;
					this.Invalidate();
					break;
				}
			}
			base.OnMouseDown(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			using (Brush back = new SolidBrush(this.BackColor))
			{
				g.FillRectangle(back, this.ClientRectangle);
			}
			for (int i = 0; i < m_Boxes.Length; i++)
			{
				if (i < m_Colors.Count)
				{
					using (Brush b = new SolidBrush((Color)m_Colors[i]))
					{
						g.FillRectangle(b, m_Boxes[i]);
					}
				}
				g.DrawRectangle(i == m_nSelected ? Pens.White : Pens.Gray, m_Boxes[i]);
			}
		}
	}
}
