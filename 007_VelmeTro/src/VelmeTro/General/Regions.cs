using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using VelmeTro.GUI;

namespace VelmeTro.General
{
	/// <summary>
	/// Outlines and regions of rounded shapes, used to clip controls and forms to their drawn
	/// shape. s is the size of the ellipse whose quarter forms a rounded corner.
	/// </summary>
	public class Regions
	{
		/// <summary>
		/// Outline of r with the corners named by type rounded and the others square.
		/// </summary>
		public static GraphicsPath PathOfSpecialRoundedRect(Rectangle r, Size s, RoundedCorner type)
		{
			GraphicsPath path = new GraphicsPath();
			// A corner larger than the rectangle cannot be drawn; such a shape stays square.
			if (r.Width < s.Width || r.Height < s.Height || s.Width <= 0 || s.Height <= 0)
				type = RoundedCorner.None;

			// Clockwise from the top left corner; each corner is an arc or the corner point itself.
			if ((type & RoundedCorner.TopLeft) != 0)
				path.AddArc(r.Left, r.Top, s.Width, s.Height, 180, 90);
			else
				path.AddLine(r.Left, r.Top, r.Left, r.Top);
			if ((type & RoundedCorner.TopRight) != 0)
				path.AddArc(r.Right - s.Width, r.Top, s.Width, s.Height, 270, 90);
			else
				path.AddLine(r.Right, r.Top, r.Right, r.Top);
			if ((type & RoundedCorner.BottomRight) != 0)
				path.AddArc(r.Right - s.Width, r.Bottom - s.Height, s.Width, s.Height, 0, 90);
			else
				path.AddLine(r.Right, r.Bottom, r.Right, r.Bottom);
			if ((type & RoundedCorner.BottomLeft) != 0)
				path.AddArc(r.Left, r.Bottom - s.Height, s.Width, s.Height, 90, 90);
			else
				path.AddLine(r.Left, r.Bottom, r.Left, r.Bottom);
			path.CloseFigure();
			return path;
		}

		/// <summary>
		/// Outline of r with all four corners rounded.
		/// </summary>
		public static GraphicsPath PathOfRoundedRect(Rectangle r, Size s)
		{
			return PathOfSpecialRoundedRect(r, s, RoundedCorner.All);
		}

		/// <summary>
		/// Region of r with the corners named by type rounded.
		/// </summary>
		public static Region RegionOfSpecialRoundedRect(Rectangle r, Size s, RoundedCorner type)
		{
			using (GraphicsPath path = PathOfSpecialRoundedRect(r, s, type))
			{
				return new Region(path);
			}
		}

		/// <summary>
		/// Region of r with all four corners rounded.
		/// </summary>
		public static Region RegionOfRoundedRect(Rectangle r, Size s)
		{
			return RegionOfSpecialRoundedRect(r, s, RoundedCorner.All);
		}

		/// <summary>
		/// Region of the plain rectangle r.
		/// </summary>
		public static Region RegionOfRectangle(Rectangle r)
		{
			return new Region(r);
		}
	}
}
