using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using CommonDataStructures;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// Receives the image area selected with the mosaic rubber band, in image pixels.
	/// </summary>
	public delegate void MosaicRubberbandUpdateHandler(Rectangle selection);

	/// <summary>
	/// Receives the image pixel clicked to add a scan field.
	/// </summary>
	public delegate void MatrixScanFieldUpdateHandler(Point pixel);

	/// <summary>
	/// Tells whether the stage tracks one way (an axis reverted, the axes flipped).
	/// </summary>
	public delegate bool StageTrackingQuery();

	/// <summary>
	/// Lets the user pick mosaic parts in a live image: a left-button drag draws a rubber band
	/// and reports the framed area to MosaicRubberbandUpdate, a click without drag reports the
	/// clicked pixel to MatrixScanFieldUpdate. Positions are image pixels, mirrored and swapped as
	/// the stage tracking queries answer when a position is reported, so they run in the
	/// directions of the stage. The receivers and queries are shared by all mosaic decorators; no
	/// receiver, no report; no query, no mirroring.
	/// </summary>
	public class DecoratorMosaic : BDecorator
	{
		#region Shared settings
		public static StageTrackingQuery IsTrackXRevert = null;
		public static StageTrackingQuery IsTrackYRevert = null;
		public static StageTrackingQuery IsTrackXYFlipped = null;
		public static MosaicRubberbandUpdateHandler MosaicRubberbandUpdate = null;
		public static MatrixScanFieldUpdateHandler MatrixScanFieldUpdate = null;
		#endregion

		#region Members
		private Point m_First;
		private Point m_Current;
		private bool m_bDragging = false;
		#endregion

		public DecoratorMosaic(Control associatedControl)
			: base(associatedControl)
		{
		}

		#region Event handlers
		public override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown(sender, e);
			if (e.Button == MouseButtons.Left && (MosaicRubberbandUpdate != null || MatrixScanFieldUpdate != null))
			{
				m_First = m_Current = new Point(e.X, e.Y);
				m_bDragging = true;
			}
		}

		public override void OnMouseMove(object sender, MouseEventArgs e)
		{
			base.OnMouseMove(sender, e);
			if (m_bDragging && e.Button == MouseButtons.Left)
			{
				m_Current = new Point(e.X, e.Y);
				m_AssociatedControl.Invalidate();
				m_AssociatedControl.Update();
			}
		}

		public override void OnMouseUp(object sender, MouseEventArgs e)
		{
			base.OnMouseUp(sender, e);
			if (!m_bDragging || e.Button != MouseButtons.Left)
				return;

			m_bDragging = false;
			m_Current = new Point(e.X, e.Y);
			Point first = ToStagePixel(m_First);
			Point last = ToStagePixel(m_Current);
			if (m_First == m_Current)
			{
				if (MatrixScanFieldUpdate != null)
				{
					MatrixScanFieldUpdate(last);
				}
			}
			else if (MosaicRubberbandUpdate != null)
			{
				MosaicRubberbandUpdate(Rectangle.FromLTRB(Math.Min(first.X, last.X), Math.Min(first.Y, last.Y), Math.Max(first.X, last.X), Math.Max(first.Y, last.Y)));
			}
			m_AssociatedControl.Invalidate();
			m_AssociatedControl.Update();
		}

		/// <summary>
		/// Draws the rubber band while it is dragged.
		/// </summary>
		public override void OnDecoratorPaint(object sender, Graphics g)
		{
			base.OnDecoratorPaint(sender, g);
			if (m_bDragging && m_First != m_Current)
			{
				using (Pen pen = new Pen(Color.Yellow, 1))
				{
					pen.DashStyle = DashStyle.Dash;
					g.DrawRectangle(pen, Rectangle.FromLTRB(Math.Min(m_First.X, m_Current.X), Math.Min(m_First.Y, m_Current.Y), Math.Max(m_First.X, m_Current.X), Math.Max(m_First.Y, m_Current.Y)));
				}
			}
		}
		#endregion

		#region Private methods
		/// <summary>
		/// The image pixel under a screen point of the display, mirrored along x and y when the
		/// stage tracks reverted and with x and y swapped when its axes are flipped; e.g. on a 512
		/// pixel wide image x 10 becomes 501 with IsTrackXRevert.
		/// </summary>
		private Point ToStagePixel(Point screen)
		{
			Size imageSize = m_AssociatedControl.ClientSize;
			PointF pixel = screen;
			ViewerDisplayImage display = m_AssociatedControl as ViewerDisplayImage;
			if (display != null)
			{
				imageSize = display.NaturalSize;
				Rectangle drawingArea = display.VirtualRectangle;
				drawingArea.Location = display.VisibleRectangle.Location;
				drawingArea.X = -drawingArea.X;
				drawingArea.Y = -drawingArea.Y;

				ScaleTransform transformation = new ScaleTransform();
				transformation.YStart = EnumYOrigin.Top;
				transformation.WorldCoordinates = new RectangleF(0, 0, imageSize.Width, imageSize.Height);
				transformation.DrawingArea = drawingArea;
				pixel = transformation.TransScreenToWorld(new PointF(screen.X, screen.Y));
			}

			int x = (int)Math.Floor(pixel.X);
			int y = (int)Math.Floor(pixel.Y);
			if (IsTrackXRevert != null && IsTrackXRevert())
			{
				x = imageSize.Width - 1 - x;
			}
			if (IsTrackYRevert != null && IsTrackYRevert())
			{
				y = imageSize.Height - 1 - y;
			}
			return (IsTrackXYFlipped != null && IsTrackXYFlipped()) ? new Point(y, x) : new Point(x, y);
		}
		#endregion
	}
}
