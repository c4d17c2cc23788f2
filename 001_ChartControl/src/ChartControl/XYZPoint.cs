/*
 * Plain mutable holder for one point's X, Y and Z coordinates.
 */
namespace ChartControl
{
	public class XYZPoint
	{
		public double X;
		public double Y;
		public double Z;
		public XYZPoint(double _x, double _y, double _z)
		{
			this.X = _x;
			this.Y = _y;
			this.Z = _z;
		}
	}
}
