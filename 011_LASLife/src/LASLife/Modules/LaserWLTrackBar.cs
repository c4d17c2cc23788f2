/*
 * Paints a track bar's range area as three bands: red below the working range, green inside it and
 * red above it, sized from two settable bounds.
 */
using VelmeTro.GUI;

using LASAF.Modules;

using System.Windows.Forms;


namespace LASLife.Modules
{
	using System.Drawing;
	using VelmeTro.GUI;


	public class LaserWLTrackBar : RALVONOTrackBar
	{
		private Brush m_brBarLowerRange = new SolidBrush(Color.FromArgb(200, 80, 80));
		private Brush m_brBarWorkingRange = new SolidBrush(Color.FromArgb(127, 168, 128));
		private Brush m_brBarUpperRange = new SolidBrush(Color.FromArgb(200, 80, 80));

		/// <summary>
		/// Bounds are in track bar value units, not pixels; DrawRangeRect turns them into fractions
		/// of Maximum minus Minimum.
		/// </summary>
		private int m_nWorkingRangeBegin;
		private int m_nWorkingRangeEnd;

		public void SetWorkingRangeBegin(int nValue)
		{
			m_nWorkingRangeBegin = nValue;
		}

		public void SetWorkingRangeEnd(int nValue)
		{
			m_nWorkingRangeEnd = nValue;
		}

		protected override void DrawRangeRect(Graphics g, Brush brush, Pen pen)
		{
			// lower range
			double lowerRangeProportion = (double) (m_nWorkingRangeBegin - Minimum) / (Maximum - Minimum);
			double upperRangeProportion = (double) (m_nWorkingRangeEnd - Minimum) / (Maximum - Minimum);

			Rectangle rc = new Rectangle(m_RectRange.X+1, m_RectRange.Y, 
				(int)(lowerRangeProportion*m_RectRange.Width), m_RectRange.Height);
	
			g.FillRectangle(m_brBarLowerRange, rc);

			// working Rect
			rc.X = rc.Right;
			// Each band starts at the previous band's Right, so the bands sit end to end: with
			// Minimum 0, Maximum 100, begin 20, end 80 and width 200, the bands are 40, 120 and 40
			// pixels.
			rc.Width = (int)((upperRangeProportion - lowerRangeProportion)*m_RectRange.Width);
			g.FillRectangle(m_brBarWorkingRange, rc);

			// higher range
			rc.X = rc.Right;
			rc.Width = (int)((1-upperRangeProportion)*m_RectRange.Width);
			g.FillRectangle(m_brBarUpperRange, rc);  
	
			// The outline is drawn last so it lies over the band edges.
			g.DrawRectangle(Pens.Black, m_RectRange);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			m_brBarLowerRange.Dispose();
			m_brBarWorkingRange.Dispose();
			m_brBarUpperRange.Dispose();
		}
	}
}
