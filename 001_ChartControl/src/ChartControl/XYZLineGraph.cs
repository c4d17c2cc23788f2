/*
 * Stores its points as XYZPoint objects in an ArrayList instead of m_DataPoints. It overrides
 * CalcScreenPoints, ValidData and GetBounds so that drawing and scaling read that list. Each point
 * goes through the transform's TransWorldToScreen overload for XYZPoint, and the resulting pixels
 * are drawn by the inherited DrawCurve.
 */
namespace ChartControl
{
	using System;
	using System.Collections;
	using System.Drawing;
	/// <summary>
	/// Summary description for XYZLineGraph.
	/// </summary>
	public class XYZLineGraph : LineGraph, ILineGraph
	{
		public XYZLineGraph( int PointsCount ) : base()
		{
			// PointsCount sets only the list's initial capacity; the list starts empty and grows
			// through AddPoint.
			m_XYZDataPoints = new ArrayList( PointsCount );
			m_Count = PointsCount;
		}
		
		public void AddPoint( double x, double y, double z )
		{
			m_XYZDataPoints.Add( new XYZPoint(x, y, z) );
		}
		public XYZPoint this[int index]
		{
			get { return (XYZPoint)m_XYZDataPoints[index]; }
		}

		public override void Draw( Graphics grfx )
		{
			try
			{
				if( m_TheTransform == null )
					return;
				m_ChartArea = m_TheTransform.ChartArea;
				grfx.SetClip( m_ChartArea, System.Drawing.Drawing2D.CombineMode.Replace );
				// There is no ValidData check here; an empty list gives an empty pixel array,
				// which DrawCurve returns from at once.
				m_PixelDataPoints = CalcScreenPoints();
				DrawCurve( grfx, m_PixelDataPoints );
				grfx.ResetClip();
			}
			catch
			{
			}
		}

		/// <summary>
		/// This function takes an array of world points and transforms
		/// these into pixel points
		/// </summary>
		public override PointF[] CalcScreenPoints()
		{
			m_nCurrentVisiblePoints = 0;
			if( m_TheTransform == null )
				return null;
			PointF[] XYData =  new PointF[m_XYZDataPoints.Count];
			for(int j = 0; j < m_XYZDataPoints.Count; j++) 
			{
				XYData[j] = m_TheTransform.TransWorldToScreen( (XYZPoint)m_XYZDataPoints[j] );
				if( CheckPointVisibility( XYData[j] ) )  m_nCurrentVisiblePoints++;
 			}
			return XYData;
		}

		public override bool ValidData
		{
			get	
			{ 
				return (m_XYZDataPoints != null) && m_XYZDataPoints.Count > 0;
			}
		}
		public override XYZBounds GetBounds()
		{
			XYZBounds Bnds = new XYZBounds();
			if( !ValidData )
				return Bnds;
			bool First = true;
			foreach( XYZPoint pt in m_XYZDataPoints )
			{
				if( First )
				{
					// As in the base class, the first point seeds all three axes so that zero is
					// not pulled into the bounds.
					Bnds.XBounds.Min = Bnds.XBounds.Max = (float) pt.X;
					Bnds.YBounds.Min = Bnds.YBounds.Max = (float) pt.Y;
					Bnds.ZBounds.Min = Bnds.ZBounds.Max = (float) pt.Z;
					First = false;
					continue;
				}
				Bnds.CheckBounds( (float)pt.X, (float)pt.Y, (float) pt.Z );
			}
			return Bnds;
		}

		public override void PrivateCalcGraph()
		{
			// Appends 101 points for i = 0..100 with y = sin(πi/10), one period every 20 units of
			// x, all at the current ZValue. The list is not cleared first, so a second call adds
			// another 101 points.
			LineColor = Color.Red;
			for( int i=0; i<= 100; i++ )
			{
				float y = (float) Math.Sin( Math.PI*i/10 );
				AddPoint( (float) i, y, ZValue );
			}
		}

		public double ZValue
		{
			get	{ return m_ZValue; }
			set	{ m_ZValue = value; }
		}
		private int m_Count;
		private double m_ZValue;
		private ArrayList m_XYZDataPoints;
	}
}
