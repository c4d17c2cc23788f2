using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using VelmeTro.GUI;

namespace VelmeTro.Drawing
{
	/// <summary>
	/// Painting shared by the scaled controls (range validator, lambda control): a colour blend
	/// and a ruler whose ticks follow a GUIUnit.
	/// </summary>
	internal static class Ruler
	{
		/// <summary>
		/// Fills the rectangle with the colours blended at the positions (0..1) in the mode's
		/// direction; with fewer than two colours, or a position list of another length, the
		/// first colour (or nothing) fills it.
		/// </summary>
		public static void FillBlend(Graphics g, Rectangle r, Color[] colors, float[] positions, LinearGradientMode mode)
		{
			if (r.Width <= 0 || r.Height <= 0 || colors == null || colors.Length == 0)
				return;
			if (colors.Length < 2 || positions == null || positions.Length != colors.Length)
			{
				using (Brush b = new SolidBrush(colors[0]))
				{
					g.FillRectangle(b, r);
				}
				return;
			}
			using (LinearGradientBrush b = new LinearGradientBrush(r, colors[0], colors[colors.Length - 1], mode))
			{
				ColorBlend blend = new ColorBlend(colors.Length);
				blend.Colors = colors;
				blend.Positions = positions;
				b.InterpolationColors = blend;
				g.FillRectangle(b, r);
			}
		}

		/// <summary>
		/// The distance of two small ticks, in pixels, for the unit and the ruler's length; every
		/// fifth tick is a large one that carries the value.
		/// </summary>
		public static float TickDistance(Graphics g, GUIUnit unit, int nLength)
		{
			switch (unit)
			{
				case GUIUnit.Millimeter:	return g.DpiX / 25.4f;
				case GUIUnit.Centimeter:	return g.DpiX / 2.54f / 5f;
				case GUIUnit.Inch:			return g.DpiX / 10f;
				case GUIUnit.Percent:		return nLength / 20f;
				default:					return 10f;
			}
		}

		/// <summary>
		/// Draws a ruler along the rectangle (left to right, or bottom to top when bVertical) for
		/// the values dMin..dMax; with bDigits the large ticks carry their value.
		/// </summary>
		public static void Draw(Graphics g, Rectangle r, double dMin, double dMax, GUIUnit unit, bool bVertical, bool bDigits, Font font, Color color)
		{
			int nLength = bVertical ? r.Height : r.Width;
			if (nLength <= 1)
				return;
			float fTick = Math.Max(2f, TickDistance(g, unit, nLength));
			int nDepth = bVertical ? r.Width : r.Height;
			using (Pen pen = new Pen(color))
			using (Brush text = new SolidBrush(color))
			{
				int i = 0;
				for (float f = 0; f <= nLength; f += fTick, i++)
				{
					bool bLarge = i % 5 == 0;
					int nTick = bLarge ? nDepth : nDepth / 2;
					if (bVertical)
						g.DrawLine(pen, r.Right, r.Bottom - f, r.Right - nTick, r.Bottom - f);
					else
						g.DrawLine(pen, r.Left + f, r.Top, r.Left + f, r.Top + nTick);
					if (bLarge && bDigits)
					{
						double dValue = dMin + (dMax - dMin) * f / nLength;
						string strValue = unit == GUIUnit.Percent && dMax - dMin <= 1.0
							? (dValue * 100).ToString("0") + "%"
							: dValue.ToString("0.##");
						if (bVertical)
							g.DrawString(strValue, font, text, r.Left, r.Bottom - f - font.Height);
						else
							g.DrawString(strValue, font, text, r.Left + f + 1, r.Top + nDepth / 2);
					}
				}
			}
		}
	}
}
