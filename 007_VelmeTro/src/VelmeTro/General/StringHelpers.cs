using System;
using System.Drawing;

namespace VelmeTro.General
{
	/// <summary>
	/// Text helpers for painting: fitting a string into a width and turning a ContentAlignment
	/// into the alignments of a StringFormat.
	/// </summary>
	public class StringHelpers
	{
		/// <summary>
		/// Returns the text cut so that it fits into nWidth pixels when drawn with the font; a cut
		/// text ends with "...". A text that fits is returned as it is.
		/// </summary>
		public static string TruncateString(string strText, int nWidth, Graphics g, Font font)
		{
			if (strText == null || strText.Length == 0)
				return string.Empty;
			if (g.MeasureString(strText, font).Width <= nWidth)
				return strText;

			const string strDots = "...";
			// Binary search for the longest head that still fits together with the dots.
			int nLow = 0;
			int nHigh = strText.Length;
			while (nLow < nHigh)
			{
				int nMid = (nLow + nHigh + 1) / 2;
				if (g.MeasureString(strText.Substring(0, nMid) + strDots, font).Width <= nWidth)
					nLow = nMid;
				else
					nHigh = nMid - 1;
			}
			return strText.Substring(0, nLow) + strDots;
		}

		/// <summary>
		/// The horizontal part of a ContentAlignment: Left gives Near, Center gives Center, Right
		/// gives Far.
		/// </summary>
		public static StringAlignment ConvertContentAlignmentToHorizontalStringAlignment(ContentAlignment alignment)
		{
			switch (alignment)
			{
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					return StringAlignment.Center;
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					return StringAlignment.Far;
				default:
					return StringAlignment.Near;
			}
		}

		/// <summary>
		/// The vertical part of a ContentAlignment: Top gives Near, Middle gives Center, Bottom
		/// gives Far.
		/// </summary>
		public static StringAlignment ConvertContentAlignmentToVerticalStringAlignment(ContentAlignment alignment)
		{
			switch (alignment)
			{
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.MiddleRight:
					return StringAlignment.Center;
				case ContentAlignment.BottomLeft:
				case ContentAlignment.BottomCenter:
				case ContentAlignment.BottomRight:
					return StringAlignment.Far;
				default:
					return StringAlignment.Near;
			}
		}
	}
}
