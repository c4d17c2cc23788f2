/*
 * Static GDI+ helpers that build, stroke and fill rounded, concave-cornered and partly rounded
 * rectangles, center text, dim images and colors, and map a wavelength to an RGB color. Each shape
 * method builds a GraphicsPath, draws or fills it on the caller's Graphics and returns the path
 * without disposing it. Overloads taking bOnlyArcAntiAliasing draw the whole shape through the
 * plain overload under Default smoothing, then switch g to AntiAlias and repaint only the corner
 * arcs. The Outlined methods fill in the background color before stroking in the foreground color,
 * so the outline ends up on top.
 */
using System;
using System.Drawing;
using VelmeTro.GUI;
using System.Drawing.Drawing2D;
using VelmeTro.General;
using System.Drawing.Text;

namespace VelmeTro.Drawing
{
	/// <summary>
	/// VelmeTro.Drawing
	/// </summary>
	public class Draw
	{
		/// <summary>
		/// All members are static, so an instance carries no state.
		/// </summary>
		public Draw()
		{
		}
		/// <summary>
		/// Draws a gradient form colorlight to colordark
		/// </summary>
		public static void GradientRectangle(Graphics g, Rectangle r,Color cDark,Color cLight,LinearGradientMode Mode)
		{
			// Gradientrectangle
			LinearGradientBrush myBrush = new LinearGradientBrush(r,cDark,cLight,Mode);
			// The brush is built on the same rectangle it fills, so the gradient spans r exactly,
			// from cDark at one side to cLight at the other in the direction Mode gives.
			g.FillRectangle(myBrush,r);
		}

		/// <summary>
		/// Draws a Roundet Rectangle given by a Rectangle and a size which is used to create the round corners.
		/// </summary>
		public static GraphicsPath RoundedRectangle(Graphics g,Color color,Rectangle r,Size s)
		{
			// s is the bounding size of the ellipse each corner arc is a quarter of, so the corner
			// radius is s.Width/2 by s.Height/2. With r = (0, 0, 100, 40) and s = (20, 10) the top
			// line runs from x = 10 to x = 90 and each corner curve is 10 wide and 5 tall.
			Pen p = new Pen(color);
			GraphicsPath path = new GraphicsPath();

			// If r is narrower or shorter than s, no segment is added and nothing is drawn, but
			// the empty path is still returned.
			if ((r.Width >= s.Width)&& (r.Height >= s.Height))
			{
				// Create round Rectangle
				// Top
				path.AddLine(r.Left+s.Width/2,r.Top,r.Right-s.Width/2,r.Top);
				// Angles are degrees measured clockwise from the positive x axis, since y grows
				// downward. 270 is the top of the ellipse, so a 90 sweep ends at its right point,
				// where the right line starts. Within an open figure GraphicsPath joins each new
				// segment to the previous end point, so the half-pixel gaps left by integer
				// halving of s are bridged by short lines.
				path.AddArc(r.Right-s.Width,r.Top,s.Width,s.Height,270,90);

				// Right
				path.AddLine(r.Right,r.Top+s.Height/2,r.Right,r.Bottom-s.Height/2);
				path.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
				
				// Bottom
				path.AddLine(r.Right-s.Width/2,r.Bottom,r.Left+s.Width/2,r.Bottom);
				path.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
								
				// Left
				path.AddLine(r.Left,r.Bottom-s.Height/2,r.Left,r.Top+s.Height/2);
				path.AddArc(r.Left, r.Top, s.Width, s.Height, 180,90);

				// Closing joins the end of the last arc back to the start of the top line.
				path.CloseFigure();

				// Drawn with a one-pixel pen under whatever smoothing mode g already has.
				g.DrawPath(p, path);
			}
			p.Dispose();
			// The caller receives the path and is responsible for it.
			return path;
		}

		/// <summary>
		/// Draws a RoundetRectangle given by a Rectangle and a size which is used to create the round corners.
		/// It uses Antialiasing outside of the Rectangle to "smootht" the corners.
		/// </summary>
		public static GraphicsPath InversRoundedRectangle(Graphics g,Color color,Rectangle r,Size s)
		{
			// Builds a shape whose corners curve inward instead of outward. It is stroked with a
			// one-pixel pen in the given color.
			Pen p = new Pen(color);
			GraphicsPath path = new GraphicsPath();

			// Same size check as the outward version: a too-small r yields an empty, undrawn path.
			if ((r.Width >= s.Width)&& (r.Height >= s.Height))
			{
				// Create round Rectangle
				// Top
				path.AddArc(r.Left,r.Top - s.Height/2,s.Width,s.Height,-180,-90);
				path.AddLine(r.Left +s.Width/2,r.Top + s.Height/2,r.Right - s.Width/2,r.Top+ s.Height/2);
				// Starts at the ellipse's bottom point and sweeps back to its right point, (Right,
				// Top), where the straight right side begins.
				path.AddArc(r.Right-s.Width,r.Top - s.Height/2,s.Width,s.Height,90,-90);
				
				// Right
				path.AddLine(r.Right,r.Top,r.Right,r.Bottom);
				// Start 0 is (Right, Bottom). Sweeping back to 270 lifts the curve to (Right -
				// s.Width/2, Bottom - s.Height/2).
				path.AddArc(r.Right-s.Width, r.Bottom-s.Height/2, s.Width, s.Height, 0,-90);
				
				// Bottom
				path.AddLine(r.Right - s.Width/2,r.Bottom-s.Height/2,r.Left + s.Width/2,r.Bottom-s.Height/2);
				// Runs from (Left + s.Width/2, Bottom - s.Height/2) out to (Left, Bottom), where
				// the left side rises back to the starting corner.
				path.AddArc(r.Left, r.Bottom-s.Height/2, s.Width, s.Height, 270,-90);

				// Left
				path.AddLine(r.Left,r.Bottom,r.Left,r.Top);
				
				path.CloseFigure();

				g.DrawPath(p, path);
			}
			p.Dispose();
			return path;
		}

		/// <summary>
		/// Draws a Roundet Rectangle given by a Rectangle and a size which is used to create the round corners.
		/// It may calculate the normal rect with or without anti aliasing.
		/// </summary>
        public static GraphicsPath RoundedRectangle(Graphics g, Color color, Rectangle r, Size s, bool bOnlyArcAntiAliasing)
		{
			// With the flag false this simply delegates and leaves g's smoothing mode untouched.
			if (!bOnlyArcAntiAliasing)
			{
				return (RoundedRectangle(g, color, r, s));	
			}

			Pen p = new Pen(color);
			
			// set smoothing mode
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			// The full outline, straight edges included, is stroked here under Default smoothing,
			// and this is the path returned.
			GraphicsPath path =	RoundedRectangle(g, color, r, s);
			
			if ((r.Width >= s.Width)&& (r.Height >= s.Height))
			{

				// Only the four corner arcs are stroked again over the same pixels with
				// anti-aliasing, so curves get soft edges while straight edges stay aliased. g is
				// left in AntiAlias mode when r fits s, and in Default mode when it does not.
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				
				// These arcs repeat the path's corner arcs exactly (same bounds, start and sweep),
				// so a geometry change in the path needs the same change here.
				g.DrawArc(p, r.Right-s.Width, r.Top, s.Width, s.Height, 270,90);					
				g.DrawArc(p, r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
				g.DrawArc(p, r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
				g.DrawArc(p, r.Left, r.Top, s.Width, s.Height, 180,90);						
			}
			p.Dispose();
			return path;
		}

		/// <summary>
		/// Draws a RoundetRectangle given by a Rectangle and a size which is used to create the round corners.
		/// It may calculate the normal rect with or without anti aliasing.
		/// </summary>
        public static GraphicsPath InversRoundedRectangle(Graphics g, Color color, Rectangle r, Size s, bool bOnlyArcAntiAliasing)
		{
			if (!bOnlyArcAntiAliasing)
			{
				// Delegating keeps the caller's smoothing mode for the whole concave shape.
				return (InversRoundedRectangle(g, color, r, s));	
			}

			Pen p = new Pen(color);
			
			// set smoothing mode
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			// Strokes the concave outline under Default smoothing; the arcs below are then
			// restroked.
			GraphicsPath path = InversRoundedRectangle(g, color, r, s);

			if ((r.Width >= s.Width)&& (r.Height >= s.Height))
			{
				// The four arcs below use the same bounds and negative sweeps as the path's arcs,
				// so only the curved ends are smoothed.
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				// Create round Rectangle
				g.DrawArc(p, r.Left,r.Top - s.Height/2,s.Width, s.Height, -180,-90);
				g.DrawArc(p, r.Right-s.Width,r.Top - s.Height/2,s.Width,s.Height,90,-90);
				g.DrawArc(p, r.Right-s.Width, r.Bottom-s.Height/2, s.Width, s.Height, 0,-90);
				g.DrawArc(p, r.Left, r.Bottom-s.Height/2, s.Width, s.Height, 270,-90);
			}
			p.Dispose();
			return path;
		}

		/// <summary>
		/// Draws a Roundet Rectangle given by a Rectangle and a size which is used to create the round corners.
		/// With given penWidth
		/// </summary>
		public static GraphicsPath RoundedRectangle(Graphics g, Color color, float penWidth, Rectangle r, Size s)
		{
			// Same geometry as the one-pixel overload, but the pen has penWidth. The stroke is
			// centered on the path, so half of a wide stroke falls outside r.
			Pen p = new Pen(color, penWidth);
			GraphicsPath path = new GraphicsPath();

			if ((r.Width >= s.Width)&& (r.Height >= s.Height))
			{
				// Create round Rectangle
				// Top
				path.AddLine(r.Left+s.Width/2,r.Top,r.Right-s.Width/2,r.Top);
				path.AddArc(r.Right-s.Width,r.Top,s.Width,s.Height,270,90);

				// Right
				path.AddLine(r.Right,r.Top+s.Height/2,r.Right,r.Bottom-s.Height/2);
				path.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
				
				// Bottom
				path.AddLine(r.Right-s.Width/2,r.Bottom,r.Left+s.Width/2,r.Bottom);
				path.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
								
				// Left
				path.AddLine(r.Left,r.Bottom-s.Height/2,r.Left,r.Top+s.Height/2);
				path.AddArc(r.Left, r.Top, s.Width, s.Height, 180,90);
			}
			// Unlike the one-pixel overload, closing and drawing happen outside the size check;
			// with r smaller than s the path is empty.
			path.CloseFigure();
			g.DrawPath(p,path);
			p.Dispose();
			return path;
		}

		/// <summary>
		/// Draws a RoundetRectangle given by a Rectangle and a size which is used to create the round corners.
		/// It uses Antialiasing outside of the Rectangle to "smootht" the corners.
		/// With given penWidth
		/// </summary>
		public static GraphicsPath InversRoundedRectangle(Graphics g, Color color, float penWidth, Rectangle r, Size s)
		{
			// Same concave geometry as the one-pixel overload, stroked with a pen of penWidth.
			Pen p = new Pen(color, penWidth);
			GraphicsPath path = new GraphicsPath();

			if ((r.Width >= s.Width)&& (r.Height >= s.Height))
			{
				// Create round Rectangle
				// Top
				path.AddArc(r.Left,r.Top - s.Height/2,s.Width,s.Height,-180,-90);
				path.AddLine(r.Left +s.Width/2,r.Top + s.Height/2,r.Right - s.Width/2,r.Top+ s.Height/2);
				path.AddArc(r.Right-s.Width,r.Top - s.Height/2,s.Width,s.Height,90,-90);
				
				// Right
				path.AddLine(r.Right,r.Top,r.Right,r.Bottom);
				path.AddArc(r.Right-s.Width, r.Bottom-s.Height/2, s.Width, s.Height, 0,-90);
				
				// Bottom
				path.AddLine(r.Right - s.Width/2,r.Bottom-s.Height/2,r.Left + s.Width/2,r.Bottom-s.Height/2);
				path.AddArc(r.Left, r.Bottom-s.Height/2, s.Width, s.Height, 270,-90);

				// Left
				path.AddLine(r.Left,r.Bottom,r.Left,r.Top);
				
				path.CloseFigure();

				g.DrawPath(p, path);
			}
			p.Dispose();
			return path;
		}

		/// <summary>
		/// Draws a Roundet Rectangle given by a Rectangle and a size which is used to create the round corners.
		/// may caluclates the normal rect with anti aliasing
		/// With given penWidth
		/// </summary>
        public static GraphicsPath RoundedRectangle(Graphics g, Color color, float penWidth, Rectangle r, Size s, bool bOnlyArcAntiAliasing)
		{
			if (!bOnlyArcAntiAliasing)
			{
				// With the flag false, the wide outline is drawn under the caller's current
				// smoothing mode.
				return RoundedRectangle(g, color, penWidth, r, s);	
			}

			Pen p = new Pen(color, penWidth);
			
			// set smoothing mode
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			// The outline is stroked under Default smoothing; the arcs below reuse the same wide
			// pen, so the smoothed corners match the stroke width.
			GraphicsPath path =	RoundedRectangle(g, color, penWidth, r, s);
			
			if ((r.Width >= s.Width)&& (r.Height >= s.Height))
			{
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				
				g.DrawArc(p, r.Right-s.Width, r.Top, s.Width, s.Height, 270,90);					
				g.DrawArc(p, r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
				g.DrawArc(p, r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
				g.DrawArc(p, r.Left, r.Top, s.Width, s.Height, 180,90);						
			}
			return path;
		}

		/// <summary>
		/// Draws a RoundetRectangle given by a Rectangle and a size which is used to create the round corners.
		/// may caluclates the normal rect with anti aliasing
		/// With given penWidth
		/// </summary>
        public static GraphicsPath InversRoundedRectangle(Graphics g, Color color, float penWidth, Rectangle r, Size s, bool bOnlyArcAntiAliasing)
		{
			if (!bOnlyArcAntiAliasing)
			{
				return InversRoundedRectangle(g, color, penWidth, r, s);	
			}

			Pen p = new Pen(color, penWidth);
			
			// set smoothing mode
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			// Strokes the concave shape with the wide pen under Default smoothing before the arcs
			// are smoothed.
			GraphicsPath path = InversRoundedRectangle(g, color, penWidth, r, s);

			if ((r.Width >= s.Width)&& (r.Height >= s.Height))
			{
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				// Create round Rectangle
				g.DrawArc(p, r.Left,r.Top - s.Height/2,s.Width, s.Height, -180,-90);
				g.DrawArc(p, r.Right-s.Width,r.Top - s.Height/2,s.Width,s.Height,90,-90);
				g.DrawArc(p, r.Right-s.Width, r.Bottom-s.Height/2, s.Width, s.Height, 0,-90);
				g.DrawArc(p, r.Left, r.Bottom-s.Height/2, s.Width, s.Height, 270,-90);
			}
			p.Dispose();
			return path;
		}

		/// <summary>
		/// Filles in a RoundedRect
		/// </summary>
		public static GraphicsPath FillRoundedRectangle(Graphics g, Color color, Rectangle r, Size s)
		{
			// Same outline as RoundedRectangle, filled with a solid brush and not stroked.
			Brush Brush = new SolidBrush(color);
			GraphicsPath path = new GraphicsPath();

			if ((r.Width >= s.Width)&& (r.Height >= s.Height))
			{
				// Create round Rectangle
				// Top
				path.AddLine(r.Left+s.Width/2,r.Top,r.Right-s.Width/2,r.Top);
				path.AddArc(r.Right-s.Width,r.Top,s.Width,s.Height,270,90);

				// Right
				path.AddLine(r.Right,r.Top+s.Height/2,r.Right,r.Bottom-s.Height/2);
				path.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
				
				// Bottom
				path.AddLine(r.Right-s.Width/2,r.Bottom,r.Left+s.Width/2,r.Bottom);
				path.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
								
				// Left
				path.AddLine(r.Left,r.Bottom-s.Height/2,r.Left,r.Top+s.Height/2);
				path.AddArc(r.Left, r.Top, s.Width, s.Height, 180,90);
			}
			// Closing and filling happen outside the size check, so an r smaller than s fills an
			// empty path and paints nothing.
			path.CloseFigure();
			g.FillPath(Brush, path);
			Brush.Dispose();
			return path;				
		}

		/// <summary>
		/// Filles in a InversRoundedRect
		/// </summary>
		public static GraphicsPath FillInversRoundedRectangle(Graphics g, Color color, Rectangle r, Size s)
		{
			Brush brush = new SolidBrush(color);
			Pen pen = new Pen(color);
			GraphicsPath path = new GraphicsPath();
			
			if ((r.Width >= s.Width)&& (r.Height >= s.Height))
			{
				// Create round Rectangle
				// Top
				path.AddArc(r.Left,r.Top - s.Height/2,s.Width,s.Height,-180,-90);
				path.AddLine(r.Left +s.Width/2,r.Top + s.Height/2,r.Right - s.Width/2,r.Top+ s.Height/2);
				path.AddArc(r.Right-s.Width,r.Top - s.Height/2,s.Width,s.Height,90,-90);
				
				// Right
				path.AddLine(r.Right,r.Top,r.Right,r.Bottom);
				path.AddArc(r.Right-s.Width, r.Bottom-s.Height/2, s.Width, s.Height, 0,-90);
				
				// Bottom
				path.AddLine(r.Right - s.Width/2,r.Bottom-s.Height/2,r.Left + s.Width/2,r.Bottom-s.Height/2);
				path.AddArc(r.Left, r.Bottom-s.Height/2, s.Width, s.Height, 270,-90);

				// Left
				path.AddLine(r.Left,r.Bottom,r.Left,r.Top);
				
				path.CloseFigure();
			
				// The interior is filled, then stroked with a pen of the same color, so the
				// concave edge itself is painted too.
				g.FillPath(brush, path);	
				g.DrawPath(pen, path);
			}
			brush.Dispose();
			return path;
		}

		/// <summary>
		/// Filles in a RoundedRect, with or without normal antialiasing
		/// </summary>
        public static GraphicsPath FillRoundedRectangle(Graphics g, Color color, Rectangle r, Size s, bool bOnlyArcAntiAliasing)
		{
			if (!bOnlyArcAntiAliasing)
			{
				return FillRoundedRectangle(g, color, r, s);	
			}			
			Brush brush = new SolidBrush(color);
			Pen p = new Pen(color);
			
			// set smoothing mode
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			// The fill is painted under Default smoothing. The corner arcs below are stroked in
			// the fill color with anti-aliasing to soften the curved edge of the fill.
			GraphicsPath path = FillRoundedRectangle(g, color, r, s);
			
			if ((r.Width >= s.Width)&& (r.Height >= s.Height))
			{
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				
				g.DrawArc(p, r.Right-s.Width, r.Top, s.Width, s.Height, 270,90);					
				g.DrawArc(p, r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
				g.DrawArc(p, r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
				g.DrawArc(p, r.Left, r.Top, s.Width, s.Height, 180,90);						
			}

			brush.Dispose();
			p.Dispose();
			return path;	
		}

		/// <summary>
		/// Filles in a RoundetRect
		/// </summary>
        public static GraphicsPath FillInversRoundedRectangle(Graphics g, Color color, Rectangle r, Size s, bool bOnlyArcAntiAliasing)
		{
			if (!bOnlyArcAntiAliasing)
			{
				return FillInversRoundedRectangle(g, color, r, s);	
			}

			Brush brush = new SolidBrush(color);
			Pen p = new Pen(color);
			
			// set smoothing mode
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			// Fills and edge-strokes the concave shape under Default smoothing; the curved ends
			// are then smoothed in the fill color.
			GraphicsPath path =	FillInversRoundedRectangle(g, color, r, s);
			
			if ((r.Width >= s.Width)&& (r.Height >= s.Height))
			{
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				// Create round Rectangle
				g.DrawArc(p, r.Left,r.Top - s.Height/2,s.Width, s.Height, -180,-90);
				g.DrawArc(p, r.Right-s.Width,r.Top - s.Height/2,s.Width,s.Height,90,-90);
				g.DrawArc(p, r.Right-s.Width, r.Bottom-s.Height/2, s.Width, s.Height, 0,-90);
				g.DrawArc(p, r.Left, r.Bottom-s.Height/2, s.Width, s.Height, 270,-90);
			}
			brush.Dispose();	
		    p.Dispose();
			return path;
		}

		public static GraphicsPath OutlinedRoundedRectangle(Graphics g, Color colorBG, Color colorFG, Rectangle r, Size s)
		{
			// The fill goes first so the colorFG outline lands on top of it; only the outline's
			// path is returned.
			FillRoundedRectangle(g,colorBG,r,s);
			return RoundedRectangle(g,colorFG,r,s);
		}

		public static GraphicsPath OutlinedRoundedRectangle(Graphics g, Color colorBG, Color colorFG, Rectangle r, Size s, bool bOnlyArcAntiAliasing)
		{
			// Both calls carry the flag, so each runs its own Default-then-AntiAlias pass; g ends
			// in the mode left by the outline call.
			FillRoundedRectangle(g,colorBG,r,s, bOnlyArcAntiAliasing);
			return RoundedRectangle(g,colorFG,r,s, bOnlyArcAntiAliasing);
		}

		public static GraphicsPath OutlinedRoundedRectangle(Graphics g, Color colorBG, Color colorFG, float penWidth, Rectangle r, Size s)
		{
			// The fill takes no pen width, so a wide outline covers half its width inside the fill
			// and reaches as far outside r.
			FillRoundedRectangle(g,colorBG,r,s);
			return RoundedRectangle(g,colorFG,penWidth,r,s);

		}

		/// <summary>
		/// Special RoundetRectangle
		/// </summary>
		public static GraphicsPath SpecialRoundedRect(Graphics g, Color color, float penWidth, Rectangle r, Size s, RoundedCorner type)
		{
			// All reuses the fully rounded shape, including its size check. Every other type is
			// built below without checking r against s.
			if(type == RoundedCorner.All)
			{
				return RoundedRectangle(g,color,penWidth,r,s);
			}

			Pen p = new Pen(color, penWidth);
			GraphicsPath path = new GraphicsPath();
			// Each case walks clockwise from the top edge and adds an arc only at the corners the
			// type rounds; a square corner is two lines meeting at a corner of r. TopLeft, for
			// example, starts the top line at Left + s.Width/2, goes straight around the other
			// three corners, and ends with the single top-left arc. A type matching no case leaves
			// the path empty.
			switch(type)
			{
				case RoundedCorner.Top:
					path.AddLine(r.Left + s.Width/2,r.Top,r.Right - s.Width/2,r.Top);
					path.AddArc(r.Right-s.Width,r.Top,s.Width,s.Height,270,90);
					path.AddLine(r.Right,r.Top + s.Height/2, r.Right,r.Bottom);
					path.AddLine(r.Right,r.Bottom, r.Left,r.Bottom);
					path.AddLine(r.Left, r.Bottom, r.Left, r.Top + s.Height/2);
					path.AddArc(r.Left, r.Top, s.Width, s.Height, 180,90);		
					break;

				case RoundedCorner.Bottom:
					path.AddLine(r.Left,r.Top, r.Right, r.Top);
					path.AddLine(r.Right, r.Top,r.Right, r.Bottom - s.Height/2);
					path.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					path.AddLine(r.Right-s.Width/2,r.Bottom,r.Left+s.Width/2,r.Bottom);
					path.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
					path.AddLine(r.Left, r.Bottom - s.Height/2,r.Left,r.Top);
					break;

				case RoundedCorner.Left:
					path.AddLine(r.Left + s.Width/2, r.Top, r.Right, r.Top);
					path.AddLine(r.Right, r.Top,r.Right,r.Bottom);
					path.AddLine(r.Right,r.Bottom,r.Left+s.Width/2, r.Bottom);
					path.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
					path.AddLine(r.Left, r.Bottom-s.Height/2, r.Left, r.Top+s.Height/2);
					path.AddArc(r.Left, r.Top, s.Width, s.Height, 180,90);		
					break;

				case RoundedCorner.Right:
					path.AddLine(r.Left, r.Top, r.Right-s.Width/2, r.Top);
					path.AddArc(r.Right-s.Width,r.Top,s.Width,s.Height,270,90);
					path.AddLine(r.Right, r.Top + s.Height/2, r.Right, r.Bottom-s.Height/2);
					path.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					path.AddLine(r.Right-s.Width/2, r.Bottom, r.Left, r.Bottom);
					path.AddLine(r.Left,r.Bottom, r.Left, r.Top);
					break;

				case RoundedCorner.TopLeft:
					path.AddLine(r.Left + s.Width/2,r.Top,r.Right,r.Top);
					path.AddLine(r.Right,r.Top,r.Right,r.Bottom);
					path.AddLine(r.Right,r.Bottom, r.Left,r.Bottom);
					path.AddLine(r.Left, r.Bottom, r.Left, r.Top + s.Height/2);
					path.AddArc(r.Left, r.Top, s.Width, s.Height, 180,90);		
					break;

				case RoundedCorner.TopRight:
					path.AddLine(r.Left,r.Top, r.Right-s.Width/2, r.Top);
					path.AddArc(r.Right-s.Width,r.Top,s.Width,s.Height,270,90);
					path.AddLine(r.Right,r.Top + s.Height/2, r.Right,r.Bottom);
					path.AddLine(r.Right,r.Bottom, r.Left,r.Bottom);
					path.AddLine(r.Left, r.Bottom, r.Left,r.Top);
					break;

				case RoundedCorner.BottomLeft:
					path.AddLine(r.Left,r.Top, r.Right, r.Top);
					path.AddLine(r.Right, r.Top,r.Right, r.Bottom);
					path.AddLine(r.Right,r.Bottom,r.Left+s.Width/2, r.Bottom);
					path.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
					path.AddLine(r.Left, r.Bottom - s.Height/2,r.Left,r.Top);
					break;

				case RoundedCorner.BottomRight:
					path.AddLine(r.Left,r.Top, r.Right, r.Top);
					path.AddLine(r.Right, r.Top, r.Right, r.Bottom - s.Height/2);
					path.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					path.AddLine(r.Right-s.Width/2,r.Bottom,r.Left,r.Bottom);
					path.AddLine(r.Left, r.Bottom, r.Left,r.Top);
					break;

				// Rounds the two opposite corners, bottom-right and top-left; the other two stay
				// square.
				case RoundedCorner.TopLeftBottomRight:
					path.AddLine(r.Left + s.Width/2,r.Top, r.Right, r.Top);
					path.AddLine(r.Right, r.Top, r.Right, r.Bottom - s.Height/2);
					path.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					path.AddLine(r.Right-s.Width/2,r.Bottom,r.Left,r.Bottom);
					path.AddLine(r.Left, r.Bottom, r.Left, r.Top + s.Height/2);
					path.AddArc(r.Left, r.Top, s.Width, s.Height, 180,90);
					break;
				// None draws r as a plain rectangle and ignores s.
				case RoundedCorner.None:
					path.AddRectangle(r);
					break;
			}
			// Every case ends at its start point, so closing turns that point into a proper joint
			// rather than two loose line ends.
			path.CloseFigure();
			g.DrawPath(p,path);
			p.Dispose();
			return path;
				
		}

		public static GraphicsPath SpecialRoundedRect(Graphics g, Color color, Rectangle r, Size s, RoundedCorner type)
		{
			// A pen width of 1 matches the one-pixel overloads.
			return(SpecialRoundedRect(g,color,1,r,s,type));
		}

		public static GraphicsPath SpecialRoundedRect(Graphics g, Color color, Rectangle r, Size s, RoundedCorner type, bool bOnlyArcAntiAliasing)
		{
			if (!bOnlyArcAntiAliasing)
			{
					return(SpecialRoundedRect(g,color,r,s,type));
			}
			// As in the fill, a fully rounded outline with smoothing goes to the fully rounded
			// outline with the same flag.
			if(type == RoundedCorner.All)
			{
				return RoundedRectangle(g,color,r,s,bOnlyArcAntiAliasing);
			}

			Pen p = new Pen(color);
			
			// set smoothing mode
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			// The shape is stroked once under Default smoothing. The switch then restrokes only
			// the rounded corners this type has, with the same arc bounds used when the path was
			// built.
			GraphicsPath path = SpecialRoundedRect(g,color,r,s,type);

			// TopLeftBottomRight and None have no case here, so for them no arc is restroked and g
			// stays in Default mode.
			switch(type)
			{
				case RoundedCorner.Top:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawArc(p, r.Right-s.Width, r.Top, s.Width, s.Height, 270,90);					
					g.DrawArc(p, r.Left, r.Top, s.Width, s.Height, 180,90);						
					break;

				case RoundedCorner.Bottom:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawArc(p, r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					g.DrawArc(p, r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
					break;

				case RoundedCorner.Left:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawArc(p, r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
					g.DrawArc(p, r.Left, r.Top, s.Width, s.Height, 180,90);						
					break;

				case RoundedCorner.Right:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawArc(p, r.Right-s.Width, r.Top, s.Width, s.Height, 270,90);					
					g.DrawArc(p, r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					break;

				case RoundedCorner.TopLeft:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawArc(p, r.Left, r.Top, s.Width, s.Height, 180,90);						
					break;

				case RoundedCorner.TopRight:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawArc(p, r.Right-s.Width, r.Top, s.Width, s.Height, 270,90);					
					break;

				case RoundedCorner.BottomLeft:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawArc(p, r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
					break;

				case RoundedCorner.BottomRight:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawArc(p, r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					break;
			}
			p.Dispose();
			return path;
				
		}

		/// <summary>
		/// special fille
		/// </summary>
		public static GraphicsPath SpecialFillRoundedRect(Graphics g, Color color, Rectangle r, Size s, RoundedCorner type)
		{
			// All is filled by the fully rounded fill, with its size check; the other types are
			// built with no check.
			if(type == RoundedCorner.All)
			{
				return FillRoundedRectangle(g,color,r,s);
			}
			Brush Brush = new SolidBrush(color);
			Pen p = new Pen(color);
			GraphicsPath path = new GraphicsPath();
			// The geometry matches SpecialRoundedRect case for case, so a fill and an outline of
			// the same type line up.
			switch(type)
			{
				case RoundedCorner.Top:
					path.AddLine(r.Left + s.Width/2,r.Top,r.Right - s.Width/2,r.Top);
					path.AddArc(r.Right-s.Width,r.Top,s.Width,s.Height,270,90);
					path.AddLine(r.Right,r.Top + s.Height/2, r.Right,r.Bottom);
					path.AddLine(r.Right,r.Bottom, r.Left,r.Bottom);
					path.AddLine(r.Left, r.Bottom, r.Left, r.Top + s.Height/2);
					path.AddArc(r.Left, r.Top, s.Width, s.Height, 180,90);		
					break;

				case RoundedCorner.Bottom:
					path.AddLine(r.Left,r.Top, r.Right, r.Top);
					path.AddLine(r.Right, r.Top,r.Right, r.Bottom - s.Height/2);
					path.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					path.AddLine(r.Right-s.Width/2,r.Bottom,r.Left+s.Width/2,r.Bottom);
					path.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
					path.AddLine(r.Left, r.Bottom - s.Height/2,r.Left,r.Top);
					break;

				case RoundedCorner.Left:
					path.AddLine(r.Left + s.Width/2, r.Top, r.Right, r.Top);
					path.AddLine(r.Right, r.Top,r.Right,r.Bottom);
					path.AddLine(r.Right,r.Bottom,r.Left+s.Width/2, r.Bottom);
					path.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
					path.AddLine(r.Left, r.Bottom-s.Height/2, r.Left, r.Top+s.Height/2);
					path.AddArc(r.Left, r.Top, s.Width, s.Height, 180,90);		
					break;

				case RoundedCorner.Right:
					path.AddLine(r.Left, r.Top, r.Right-s.Width/2, r.Top);
					path.AddArc(r.Right-s.Width,r.Top,s.Width,s.Height,270,90);
					path.AddLine(r.Right, r.Top + s.Height/2, r.Right, r.Bottom-s.Height/2);
					path.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					path.AddLine(r.Right-s.Width/2, r.Bottom, r.Left, r.Bottom);
					path.AddLine(r.Left,r.Bottom, r.Left, r.Top);
					break;

				case RoundedCorner.TopLeft:
					path.AddLine(r.Left + s.Width/2,r.Top,r.Right,r.Top);
					path.AddLine(r.Right,r.Top,r.Right,r.Bottom);
					path.AddLine(r.Right,r.Bottom, r.Left,r.Bottom);
					path.AddLine(r.Left, r.Bottom, r.Left, r.Top + s.Height/2);
					path.AddArc(r.Left, r.Top, s.Width, s.Height, 180,90);		
					break;

				case RoundedCorner.TopRight:
					path.AddLine(r.Left,r.Top, r.Right-s.Width/2, r.Top);
					path.AddArc(r.Right-s.Width,r.Top,s.Width,s.Height,270,90);
					path.AddLine(r.Right,r.Top + s.Height/2, r.Right,r.Bottom);
					path.AddLine(r.Right,r.Bottom, r.Left,r.Bottom);
					path.AddLine(r.Left, r.Bottom, r.Left,r.Top);
					break;

				case RoundedCorner.BottomLeft:
					path.AddLine(r.Left,r.Top, r.Right, r.Top);
					path.AddLine(r.Right, r.Top,r.Right, r.Bottom);
					path.AddLine(r.Right,r.Bottom,r.Left+s.Width/2, r.Bottom);
					path.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
					path.AddLine(r.Left, r.Bottom - s.Height/2,r.Left,r.Top);
					break;

				case RoundedCorner.BottomRight:
					path.AddLine(r.Left,r.Top, r.Right, r.Top);
					path.AddLine(r.Right, r.Top, r.Right, r.Bottom - s.Height/2);
					path.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					path.AddLine(r.Right-s.Width/2,r.Bottom,r.Left,r.Bottom);
					path.AddLine(r.Left, r.Bottom, r.Left,r.Top);
					break;

				case RoundedCorner.TopLeftBottomRight:
					path.AddLine(r.Left + s.Width/2,r.Top, r.Right, r.Top);
					path.AddLine(r.Right, r.Top, r.Right, r.Bottom - s.Height/2);
					path.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					path.AddLine(r.Right-s.Width/2,r.Bottom,r.Left,r.Bottom);
					path.AddLine(r.Left, r.Bottom, r.Left, r.Top + s.Height/2);
					path.AddArc(r.Left, r.Top, s.Width, s.Height, 180,90);
					break;
				case RoundedCorner.None:
					path.AddRectangle(r);
					break;
			}

			path.CloseFigure();
			// Only the brush paints; the interior is filled without a stroke.
			g.FillPath(Brush, path);
			Brush.Dispose();
			p.Dispose();
			return path;	
		}

		public static GraphicsPath SpecialFillRoundedRect(Graphics g, Color color, Rectangle r, Size s, RoundedCorner type, bool bOnlyArcAntiAliasing)
		{
			if (!bOnlyArcAntiAliasing)
			{
				return SpecialFillRoundedRect(g,color,r,s,type);
			} 
			if(type == RoundedCorner.All)
			{
				// A fully rounded smoothed fill goes to the fully rounded fill with the same flag.
				return FillRoundedRectangle(g,color,r,s, bOnlyArcAntiAliasing);
			}
			Pen p = new Pen(color);
			
			// set smoothing mode
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			// Fills once under Default smoothing, then restrokes the rounded corners in the fill
			// color with anti-aliasing, as the outline version does.
			GraphicsPath path = SpecialFillRoundedRect(g,color,r,s,type);

			// As in the outline version, TopLeftBottomRight and None get no smoothed arcs here and
			// leave g in Default mode.
			switch(type)
			{
				case RoundedCorner.Top:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawArc(p, r.Right-s.Width, r.Top, s.Width, s.Height, 270,90);					
					g.DrawArc(p, r.Left, r.Top, s.Width, s.Height, 180,90);						
					break;

				case RoundedCorner.Bottom:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawArc(p, r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					g.DrawArc(p, r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
					break;

				case RoundedCorner.Left:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawArc(p, r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
					g.DrawArc(p, r.Left, r.Top, s.Width, s.Height, 180,90);						
					break;

				case RoundedCorner.Right:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawArc(p, r.Right-s.Width, r.Top, s.Width, s.Height, 270,90);					
					g.DrawArc(p, r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					break;

				case RoundedCorner.TopLeft:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawArc(p, r.Left, r.Top, s.Width, s.Height, 180,90);						
					break;

				case RoundedCorner.TopRight:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawArc(p, r.Right-s.Width, r.Top, s.Width, s.Height, 270,90);					
					break;

				case RoundedCorner.BottomLeft:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawArc(p, r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
					break;

				case RoundedCorner.BottomRight:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					g.DrawArc(p, r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					break;
			}
			p.Dispose();
			return path;
		}

		/// <summary>
		/// special fill with region
		/// </summary>		
		public static GraphicsPath SpecialFillRoundedRect(Graphics g, Color color, Region region, Size s, RoundedCorner type)
		{
			Brush Brush = new SolidBrush(color);
			Pen p = new Pen(color);
			// Only the region's bounding rectangle in g's coordinates is used, as floats. The
			// shape therefore follows the region's outer bounds, not its exact outline, and s
			// applies in those same units.
			RectangleF r = region.GetBounds(g);
			GraphicsPath path = new GraphicsPath();
			// Unlike the Rectangle overloads, All is handled inside the switch with the same fully
			// rounded path, and no size check is made.
			switch(type)
			{
				case RoundedCorner.Top:
					path.AddLine(r.Left + s.Width/2,r.Top,r.Right - s.Width/2,r.Top);
					path.AddArc(r.Right-s.Width,r.Top,s.Width,s.Height,270,90);
					path.AddLine(r.Right,r.Top + s.Height/2, r.Right,r.Bottom);
					path.AddLine(r.Right,r.Bottom, r.Left,r.Bottom);
					path.AddLine(r.Left, r.Bottom, r.Left, r.Top + s.Height/2);
					path.AddArc(r.Left, r.Top, s.Width, s.Height, 180,90);		
					break;

				case RoundedCorner.Bottom:
					path.AddLine(r.Left,r.Top, r.Right, r.Top);
					path.AddLine(r.Right, r.Top,r.Right, r.Bottom - s.Height/2);
					path.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					path.AddLine(r.Right-s.Width/2,r.Bottom,r.Left+s.Width/2,r.Bottom);
					path.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
					path.AddLine(r.Left, r.Bottom - s.Height/2,r.Left,r.Top);
					break;

				case RoundedCorner.Left:
					path.AddLine(r.Left + s.Width/2, r.Top, r.Right, r.Top);
					path.AddLine(r.Right, r.Top,r.Right,r.Bottom);
					path.AddLine(r.Right,r.Bottom,r.Left+s.Width/2, r.Bottom);
					path.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
					path.AddLine(r.Left, r.Bottom-s.Height/2, r.Left, r.Top+s.Height/2);
					path.AddArc(r.Left, r.Top, s.Width, s.Height, 180,90);		
					break;

				case RoundedCorner.Right:
					path.AddLine(r.Left, r.Top, r.Right-s.Width/2, r.Top);
					path.AddArc(r.Right-s.Width,r.Top,s.Width,s.Height,270,90);
					path.AddLine(r.Right, r.Top + s.Height/2, r.Right, r.Bottom-s.Height/2);
					path.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					path.AddLine(r.Right-s.Width/2, r.Bottom, r.Left, r.Bottom);
					path.AddLine(r.Left,r.Bottom, r.Left, r.Top);
					break;

				case RoundedCorner.TopLeft:
					path.AddLine(r.Left + s.Width/2,r.Top,r.Right,r.Top);
					path.AddLine(r.Right,r.Top,r.Right,r.Bottom);
					path.AddLine(r.Right,r.Bottom, r.Left,r.Bottom);
					path.AddLine(r.Left, r.Bottom, r.Left, r.Top + s.Height/2);
					path.AddArc(r.Left, r.Top, s.Width, s.Height, 180,90);		
					break;

				case RoundedCorner.TopRight:
					path.AddLine(r.Left,r.Top, r.Right-s.Width/2, r.Top);
					path.AddArc(r.Right-s.Width,r.Top,s.Width,s.Height,270,90);
					path.AddLine(r.Right,r.Top + s.Height/2, r.Right,r.Bottom);
					path.AddLine(r.Right,r.Bottom, r.Left,r.Bottom);
					path.AddLine(r.Left, r.Bottom, r.Left,r.Top);
					break;

				case RoundedCorner.BottomLeft:
					path.AddLine(r.Left,r.Top, r.Right, r.Top);
					path.AddLine(r.Right, r.Top,r.Right, r.Bottom);
					path.AddLine(r.Right,r.Bottom,r.Left+s.Width/2, r.Bottom);
					path.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
					path.AddLine(r.Left, r.Bottom - s.Height/2,r.Left,r.Top);
					break;

				case RoundedCorner.BottomRight:
					path.AddLine(r.Left,r.Top, r.Right, r.Top);
					path.AddLine(r.Right, r.Top, r.Right, r.Bottom - s.Height/2);
					path.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					path.AddLine(r.Right-s.Width/2,r.Bottom,r.Left,r.Bottom);
					path.AddLine(r.Left, r.Bottom, r.Left,r.Top);
					break;
				case RoundedCorner.All:
					path.AddLine(r.Left + s.Width/2,r.Top,r.Right - s.Width/2,r.Top);
					path.AddArc(r.Right-s.Width,r.Top,s.Width,s.Height,270,90);
					path.AddLine(r.Right,r.Top + s.Height/2, r.Right,r.Bottom-s.Height/2);
					path.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0,90);
					path.AddLine(r.Right-s.Width/2,r.Bottom,r.Left+s.Width/2,r.Bottom);
					path.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90,90);
					path.AddLine(r.Left, r.Bottom - s.Height/2,r.Left,r.Top+s.Height/2);
					path.AddArc(r.Left, r.Top, s.Width, s.Height, 180,90);		
					break;
				// None fills the bounding rectangle, ignoring s.
				case RoundedCorner.None:
					path.AddRectangle(r);
					break;
			}

			path.CloseFigure();
			g.FillPath(Brush, path);
			Brush.Dispose();
			p.Dispose();
			return path;	
		}		

		/// <summary>
		/// Outlined with special shape
		/// </summary>
        public static GraphicsPath OutlinedSpecialRoundedRect(Graphics g, Color colorBG, Color colorFG, Rectangle r, Size s, RoundedCorner type, bool bOnlyArcAntiAliasing)
		{
			// The fill runs first and its path is dropped; the returned path is the outline's.
			SpecialFillRoundedRect(g,colorBG,r,s,type,bOnlyArcAntiAliasing);

			return	(SpecialRoundedRect(g,colorFG,r,s,type,bOnlyArcAntiAliasing));
		}

		/// <summary>
		/// Outlined with special shape
		/// </summary>
		public static GraphicsPath OutlinedSpecialRoundedRect(Graphics g, Color colorBG, Color colorFG, Rectangle r, Size s, RoundedCorner type)
		{
			// All is drawn here by the fully rounded shapes, as SpecialRoundedRect also does.
			if(type == RoundedCorner.All)
			{
				FillRoundedRectangle(g,colorBG,r,s);
				return RoundedRectangle(g,colorFG,r,s);
			}	
			// Every other type goes through the partly rounded fill and outline, which share one
			// geometry.
			SpecialFillRoundedRect(g,colorBG,r,s,type);

			return	(SpecialRoundedRect(g,colorFG,r,s,type));
		}

		/// <summary>
		/// Outlined with special shape
		/// </summary>
		public static GraphicsPath OutlinedSpecialRoundedRect(Graphics g, Color colorBG, Color colorFG, float penWidth, Rectangle r, Size s, RoundedCorner type)
		{
			// All routes both calls to the fully rounded shapes; the fill keeps one-pixel geometry
			// while the outline uses penWidth.
			if(type == RoundedCorner.All)
			{
				FillRoundedRectangle(g,colorBG,r,s);
				return RoundedRectangle(g,colorFG,penWidth,r,s);
			}
			SpecialFillRoundedRect(g,colorBG,r,s,type);

			return	(SpecialRoundedRect(g,colorFG,penWidth,r,s,type));
		}


		/// <summary>
		/// Senters the String in a given Rectangle
		/// </summary>
		public static void CenterString(Graphics g, string str, Color color, Font font, Rectangle r)
		{	
			// Color
			Brush Brush = new SolidBrush(color);
			// The integer box becomes the float layout rectangle within which DrawString aligns
			// the text.
			RectangleF r1 =  new RectangleF(r.X, r.Y, r.Width, r.Height);
			

			// FormatString
			StringFormat sF = new StringFormat();
			// The text is centered on both axes and kept to one line.
			sF.LineAlignment = StringAlignment.Center;
			sF.Alignment = StringAlignment.Center;
			sF.FormatFlags = StringFormatFlags.NoWrap;

			// test if string is to long
			SizeF textsize = g.MeasureString(str,font);
			// The text is measured without the format. Only when that width exceeds the box is it
			// passed to StringHelpers.TruncateString with a width two pixels less than the box;
			// text that fits is drawn as given.
			string truncatet = str;
			if(r1.Width < textsize.Width)
				truncatet = StringHelpers.TruncateString(str,(int)(r1.Width-2),g,font);

			// The hint comes from the shared ResourceObjects instance and stays set on g after the
			// call.
			g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
			g.DrawString(truncatet,font,Brush,r1,sF);
		}		

		/// <summary>
		/// Draws a disabled Image in the given Bitmap object starting from the given Point
		/// </summary>
		public static void DisabledImage(Graphics g, Image image, Point pt, Color bgColor)
		{
			// The caller's smoothing mode is saved here and restored after drawing.
			SmoothingMode oldSmoothing = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			// Convert Image into Bitmap in order to SetPixel
			Bitmap bb = new Bitmap(image);
			
            // Pixels equal to fully transparent black are left alone; every other pixel, including
            // partly transparent ones, is darkened.
            Color   TransparentColor = Color.FromArgb(0, 0, 0, 0);

            // The loop walks the image's size and reads and writes the bitmap one pixel at a time
            // with GetPixel and SetPixel, so cost grows with the pixel count.
            for (int x = 0; x < image.Width ; x++)
			{
				for(int y = 0 ; y < image.Height; y++)
				{
					Color c = bb.GetPixel(x,y);
					if(c != TransparentColor)
					{
						// Each channel drops by its band amount from GetDisableScale, floored at
						// 0, and alpha is kept. For (255, 200, 100) the drops are 120, 90 and 30,
						// giving (135, 110, 70). A channel of 5 drops by 10 to -5 and is clamped
						// to 0.
						int r = Math.Max(c.R - GetDisableScale(c.R),0);
						int gg = Math.Max(c.G - GetDisableScale(c.G),0);
						int bl = Math.Max(c.B - GetDisableScale(c.B),0);
						Color newColor = Color.FromArgb(c.A,r,gg,bl);
						bb.SetPixel(x,y,newColor);
					}
				}
			}
			// The darkened bitmap is drawn with its top-left corner at pt.
			g.DrawImage(bb,pt.X,pt.Y);
			g.SmoothingMode = oldSmoothing;
		}

		/// <summary>
		/// Maps a channel value to the amount it is darkened by, in bands: above 200 gives 120, 151
		/// to 200 gives 90, 101 to 150 gives 60, 51 to 100 gives 30, 1 to 50 gives 10, and 0 or
		/// below gives 0. The bands do not overlap, so at most one assignment applies.
		/// </summary>
		private static int GetDisableScale(int ColorValue)
		{
			int factor = 0;
			if (ColorValue > 200)
				{factor = 120;}
			if(ColorValue <= 200 && ColorValue > 150 )  
				{factor = 90;}
			if(ColorValue <= 150 && ColorValue > 100 )  
				{factor = 60;}
			if(ColorValue <= 100 && ColorValue > 50 )   
				{factor = 30;}
			if(ColorValue <= 50 && ColorValue > 0 )	
				{factor = 10;}
		    return factor;
		}

		public static Color GetDiasabledColor(Color color)
		{
			// Unlike DisabledImage, which subtracts the band amounts, this returns an opaque color
			// made of the band amounts themselves. For example, (255, 128, 0) gives (120, 60, 0).
			return Color.FromArgb((GetDisableScale(color.R)), (GetDisableScale(color.G)),(GetDisableScale(color.B)));
		}

		/// <summary>
		/// make a color darker
		/// </summary>
		public static Color getDarkColor(Color c, byte d)
		{
			// Each channel drops by d and stops at 0; a channel equal to d also becomes 0. Alpha
			// is not carried over, so the result is opaque. For example, (100, 30, 255) with d =
			// 50 gives (50, 0, 205).
			byte r = 0x00, g = 0x00, b = 0x00;
			if (c.R > d) r  = (byte)(c.R-d);
			if (c.G > d) g  = (byte)(c.G-d);
			if (c.B > d) b  = (byte)(c.B-d);
			
			return Color.FromArgb(r, g, b);
		}

		/// <summary>
		/// make a color lighter
		/// </summary>
		public static Color getLightColor(Color c, byte d)
		{
			// Each channel rises by d and stops at 255. The byte sum is computed as int, so it
			// cannot wrap before the test. For example, (100, 230, 0) with d = 50 gives (150, 255,
			// 50), and the result is opaque.
			byte r = 0xff, g = 0xff, b = 0xff;
			if (c.R+d < 255) r  = (byte)(c.R+d);
			if (c.G+d < 255) g  = (byte)(c.G+d);
			if (c.B+d < 255) b  = (byte)(c.B+d);
			
			return Color.FromArgb(r, g, b);
		}

		public static bool isPointinRectangle(Point p,Rectangle r)
		{
			bool hit = false;
			
			// The strict comparisons make all four edges count as outside. With r = (10, 10, 20,
			// 20), x and y from 11 to 29 hit, while x = 10 or x = 30 miss.
			if (p.X > r.X && p.X < r.X + r.Width &&
				p.Y > r.Y && p.Y < r.Y + r.Height)
			{
				hit = true;
			}
			return hit;
		}

		/// <summary>
		/// Draws a circle with a inset
		/// </summary>
		public static void DrawInsetCircle(ref Graphics g, Rectangle r, Pen p, Color colArrow)
		{
			// Only p's color and width are used; p itself never draws. The pen named Highlight is
			// 50 darker and the one named Shadow is 50 lighter.
			Pen Highlight = new Pen(getDarkColor(p.Color, 50));
			Pen Shadow = new Pen(getLightColor(p.Color, 50));
			// There is one pass per whole unit of p.Width, each ring one pixel further in on every
			// side; a width of 2.5 gives passes i = 0, 1 and 2.
			for (int i=0; i<p.Width; i++)
			{
				Rectangle rPen = new Rectangle(r.X+i, r.Y+i, r.Width-(i*2), r.Height-(i*2));
				// Angles run clockwise from the positive x axis. So -45 with a 180 sweep covers
				// the lower-right half, and 135 with 180 covers the upper-left half: lighter at
				// the lower right, darker at the upper left.
				g.DrawArc(Shadow, rPen, -45, 180);
				g.DrawArc(Highlight, rPen, 135, 180);

				rPen.Inflate(-1,-1);

				// Each fill sits one pixel inside its ring and is overdrawn by the next pass's
				// ring, so all rings stay visible and the center ends in colArrow.
				g.FillEllipse(new SolidBrush(colArrow), rPen);
			}
			
		}

		/// <summary>
		/// Draws a circle with a outset
		/// </summary>
		public static void DrawOutsetCircle(ref Graphics g, Rectangle r, Pen p)
		{
			// Uses the same ring loop and arc halves as DrawInsetCircle, with 40 darker and 30
			// lighter pens and no fill, so the interior is left as it was.
			Pen Highlight = new Pen(getDarkColor(p.Color, 40));
			Pen Shadow = new Pen(getLightColor(p.Color, 30));
			Pen Arrow = new Pen(Color.Black);
			for (int i=0; i<p.Width; i++)
			{
				Rectangle rPen = new Rectangle(r.X+i, r.Y+i, r.Width-(i*2), r.Height-(i*2));
                Rectangle rHighlight = rPen;
                rHighlight.Inflate(new Size(1,1));

				g.DrawArc(Shadow, rPen, -45, 180);
				g.DrawArc(Highlight, rPen, 135, 180);
			}			
		}

		/// <summary>
		/// 350 <= integer input value <= 800 - All other values will return a blank color
		/// 350-380 nm (Violet/UV A) No color receptor in human eye, but still transmitted to the eye
		/// This function simulates the human retina, a gamma of 1 and brightness of 255
		/// are used.
		/// </summary>
		public static Color GetColorFromWaveLength(int Wavelength)
		{
			// With Gamma 1 and IntensityMax 255, each channel is 255 times its level times the
			// edge factor, rounded.
			double Gamma = 1;
			int IntensityMax = 255;
			double green, red, blue, factor;
			
			// Integer bands split 350 to 800 into six piecewise-linear ramps. For example, 465
			// falls in 440 to 489, giving red 0, green (465 - 440) / 50 = 0.5 and blue 1.
			if (Wavelength >= 350 && Wavelength <= 439)
			{
				// Red falls from 1 at 350 to 1/90 at 439; at 380 it is 60 / 90, about 0.67.
				red = -(Wavelength - 440d) / (440d - 350d);
				green = 0;
				blue = 1;
			}
			else if (Wavelength >= 440 && Wavelength <= 489)
			{
				red = 0;
				green = (Wavelength - 440d) / (490d - 440d);
				blue = 1;
			}
			else if (Wavelength >= 490 && Wavelength <= 509)
			{
				red = 0;
				green = 1;
				blue = -(Wavelength - 510d) / (510d - 490d);
			}
			else if (Wavelength >= 510 && Wavelength <= 579)
			{
				red = (Wavelength - 510d) / (580d - 510d);
				green = 1;
				blue = 0;
			}
			else if (Wavelength >= 580 && Wavelength <= 644)
			{
				red = 1;
				green = -(Wavelength - 645d) / (645d - 580d);
				blue = 0;
			}
			else if (Wavelength >= 645 && Wavelength <= 800)
			{
				red = 1;
				green = 0;
				blue = 0;
			}
			else 
			{
				// Outside 350 to 800 all levels are 0, so the result is black.
				red = 0;
				green = 0;
				blue = 0;
			}

			// The factor dims both ends of the range. It rises from 0.3 at 350 to 0.99 at 419, is
			// 1 from 420 to 700, and falls from 0.993 at 701 to 0.3 at 800. At 380 it is 0.3 + 0.7
			// * 30 / 70 = 0.6, so red 0.67 and blue 1 become 102 and 153.
			if (Wavelength >= 350 && Wavelength <= 419)
				factor = 0.30 + 0.70*(Wavelength - 350d)/(420d - 350d);
            
			else if (Wavelength >= 420 && Wavelength <= 700)
				factor = 1;
			
			else if (Wavelength >= 701 && Wavelength <= 800)
				factor = 0.3 + 0.7*(800d - Wavelength)/(800d - 700d);
			else
				factor = 0;

			// For example, 465 gives (0, 128, 255): 255 * 0.5 = 127.5 rounds to the even value 128
			// under Math.Round's default.
			int R = factorAdjust(red, factor, IntensityMax, Gamma);
			int G = factorAdjust(green, factor, IntensityMax, Gamma);
			int B = factorAdjust(blue, factor, IntensityMax, Gamma);

			return Color.FromArgb(R, G, B);
		}

		private static int factorAdjust(double Color, double Factor, int IntensityMax, double Gamma)
		{
			// A zero level returns 0 without calling Math.Pow. Levels and factors both stay within
			// 0 to 1, so the result stays within 0 to IntensityMax.
			if (Color == 0) return 0;
			else return (int) Math.Round(IntensityMax * Math.Pow(Color * Factor, Gamma));
		}

	}
}
