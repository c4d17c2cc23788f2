/*
 * Plots the transformed points as separate 2-pixel dots in the line colour instead of a connected
 * line, reusing LineGraph's point calculation and marker drawing. Unlike the base class, markers
 * are drawn only when ShowDataMarkers is set.
 */
namespace ChartControl
{
	using System;
	using System.Drawing;

	/// <summary>
	/// The XYDataPointGraph class implements simple 2-dimentional point plotting
	/// on a XY plane.
	/// </summary>
	public class XYDataPointGraph : LineGraph
	{
		public XYDataPointGraph() : base()
		{}

		public override void Draw( Graphics grfx )
		{
			try
			{
				if( m_TheTransform == null )
					return;
				// calculate pixel points
				m_ChartArea = m_TheTransform.ChartArea;
				grfx.SetClip( m_ChartArea, System.Drawing.Drawing2D.CombineMode.Replace );
				if( ValidData )	
				{
					m_PixelDataPoints = CalcScreenPoints();
					DrawXYPlot( grfx, m_PixelDataPoints );
				}
				grfx.ResetClip();
			}
			catch
			{}
		}

		private void DrawXYPlot( Graphics g, PointF[] XYData )
		{
			try
			{
				// The brush is created and disposed on each draw, so it always uses the current
				// m_LineColor.
				using(SolidBrush pointBrush = new SolidBrush(m_LineColor))
					for(int i = 0; i < XYData.GetLength(0); i++)
						g.FillEllipse(pointBrush, XYData[i].X-1, XYData[i].Y-1, 2, 2); 

				if(ShowDataMarkers)
					DrawMarkers(g,XYData);
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message + "Draw failed in DrawXYPlot() of XYDataPointGraph instance !");
			}
		}
		/// <summary>
		/// This setter bypasses UpdateDrawingTools, so only the dots follow the new colour; the
		/// marker fill brush keeps the earlier one.
		/// </summary>
		public Color PointColor
		{
			get {return m_LineColor;}
			set {m_LineColor = value;}
		}
	}
}
