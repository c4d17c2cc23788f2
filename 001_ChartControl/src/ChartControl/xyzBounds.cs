namespace ChartControl
{
	using System.Drawing;

	/// <summary>
	/// basic data structure that describes the bounds of a data
	/// set or the drawing bound of an object.
	/// </summary>
	public struct Bounds
	{
		public Bounds( float min, float max )
		{
			Min = min;
			Max = max;
		}

		/// <summary>
		/// Widens this range so it covers A. The range never shrinks.
		/// </summary>
		public void CheckBounds( Bounds A )
		{
			if( A.Min < Min ) Min = A.Min;
			if( A.Max > Max ) Max = A.Max;
		}

		public void CheckBounds( float val )
		{
			// update bounds using 'val'
			if( val < Min ) Min = val;
			if( val > Max ) Max = val;
		}

		/// <summary>
		/// this method returns the center of the bounds
		/// </summary>
		public float Center
		{
			get
			{
				return ( Min + Max ) / 2.0f;
			}
		}
		public float Min;
		public float Max;
	}

	/// <summary>
	/// basic data structure that describes the bounds of a data
	/// set or the drawing bound of an object.
	/// summary.
	/// </summary>
	public struct XYZBounds
	{
		/// <summary>
		/// Merges per axis. Bounds that were never seeded start at 0, so merging into a fresh value
		/// always includes zero.
		/// </summary>
		public void CheckBounds( XYZBounds A )
		{
			XBounds.CheckBounds( A.XBounds );
			YBounds.CheckBounds( A.YBounds );
			ZBounds.CheckBounds( A.ZBounds );
		}

		/// <summary>
		/// Only X and Y are widened, and Z stays unchanged.
		/// </summary>
		public void CheckBounds( PointF p )
		{
			XBounds.CheckBounds( p.X );
			YBounds.CheckBounds( p.Y );
		}

		public void CheckBounds( float x, float y, float z )
		{
			XBounds.CheckBounds( (float) x );
			YBounds.CheckBounds( (float) y );
			ZBounds.CheckBounds( (float) z );
		}

		/// <summary>
		/// this method returns the center of the bounds
		/// </summary>
		public PointF Center
		{
			get
			{
				return new PointF( XBounds.Center, YBounds.Center );
			}
		}

		/// <summary>
		/// The corners are in order (min,min), (max,min), (max,max), (min,max), which forms a
		/// closed quad for polygon drawing.
		/// </summary>
		public PointF[] BoundsRectPointArray
		{
			get
			{
				PointF[] rectPoints = new PointF[4] ;
				rectPoints[0] = new PointF( XBounds.Min, YBounds.Min );
				rectPoints[1] = new PointF( XBounds.Max, YBounds.Min );
				rectPoints[2] = new PointF( XBounds.Max, YBounds.Max );
				rectPoints[3] = new PointF( XBounds.Min, YBounds.Max );
				return rectPoints;
			}
		}
		public Bounds XBounds;
		public Bounds YBounds;
		public Bounds ZBounds;
	}
}
