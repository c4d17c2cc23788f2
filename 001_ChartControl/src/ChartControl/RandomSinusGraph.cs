/*
 * Generates evenly spaced samples of amplitude * sin(x * frequency) + offset across [begin, end]
 * into m_DataPoints, which the inherited Draw then transforms and plots. PrivateCalcGraph must run
 * before drawing for the curve to hold data.
 */
namespace ChartControl
{
	using System;
	using System.Drawing;

	/// <summary>
	/// Summary description for RandomSinusGraph.
	/// </summary>
	public class RandomSinusGraph : LineGraph
	{
		public RandomSinusGraph( double amplitude, double frequency, double begin, double end, double offset, int nPoints ) : base()
		{
			ampl = amplitude;
			f = frequency;
			m_xmin = begin;
			m_xmax = end;
			m_offset = offset;
			m_nCount = nPoints;
			m_DataPoints = new PointF[m_nCount];		// x and y data
			m_PixelDataPoints = new PointF[m_nCount];	// x and y data in pixels after tranformation
		}
		public RandomSinusGraph() : base()
		{
			ampl = 20;
			f = 1;
			m_xmin = 1;
			m_xmax = 100;
			m_offset = 0;
		}
		
		public override void PrivateCalcGraph()
		{
			// Both ends are included. Example: begin 0, end 10 and 6 points give deltax 2 and x =
			// 0, 2, 4, 6, 8, 10.
			double deltax = (m_xmax - m_xmin)/( m_nCount - 1);
			for(int i=0; i<m_nCount; i++)
			{
				m_DataPoints[i].X = (float) (m_xmin + i*deltax);
				double x = m_xmin + i*deltax;
				// x multiplies the frequency directly as radians, with no factor of 2π.
				m_DataPoints[i].Y = (float)( ampl*Math.Sin(x*f)+ m_offset);
			}
		}
		public override void Draw( Graphics grfx )
		{
			base.Draw( grfx );
		}

		private double ampl;
		private double f;
		private double m_xmin;
		private double m_xmax;
		private double m_offset;
	}
}
