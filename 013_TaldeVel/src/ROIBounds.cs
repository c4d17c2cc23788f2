using System;
using System.Drawing;

namespace TaldeVel
{
	/// <summary>
	/// Range of one axis. A new Bounds is 0..0; CheckBounds only widens it.
	/// </summary>
	public struct Bounds
	{
		public float Min;
		public float Max;

		public float Center
		{
			get { return (Min + Max) / 2; }
		}

		public void CheckBounds(float Value)
		{
			if (Value < Min)
				Min = Value;
			if (Value > Max)
				Max = Value;
		}

		public void CheckBounds(Bounds Other)
		{
			CheckBounds(Other.Min);
			CheckBounds(Other.Max);
		}
	}

	/// <summary>
	/// Axis-aligned box of a ROI, one Bounds per axis. Every derived value is read from the
	/// current Min and Max of the two axes.
	/// </summary>
	public struct ROIBounds
	{
		#region Public Data members
		public Bounds XBounds;
		public Bounds YBounds;
		#endregion

		#region Public Properties/Methods
		/// <summary>
		/// Widens the box so that it also holds the given box.
		/// </summary>
		public void CheckBounds(ROIBounds A)
		{
			XBounds.CheckBounds(A.XBounds);
			YBounds.CheckBounds(A.YBounds);
		}

		/// <summary>
		/// Widens the box so that it also holds the given point.
		/// </summary>
		public void CheckBounds(PointF p)
		{
			XBounds.CheckBounds(p.X);
			YBounds.CheckBounds(p.Y);
		}

		public PointF Center
		{
			get { return new PointF(XBounds.Center, YBounds.Center); }
		}

		/// <summary>
		/// The four corners in order round the box: (Min,Min), (Max,Min), (Max,Max), (Min,Max).
		/// </summary>
		public PointF[] BoundsRectPointArray
		{
			get
			{
				PointF[] retVal = new PointF[4];
				retVal[0] = new PointF(XBounds.Min, YBounds.Min);
				retVal[1] = new PointF(XBounds.Max, YBounds.Min);
				retVal[2] = new PointF(XBounds.Max, YBounds.Max);
				retVal[3] = new PointF(XBounds.Min, YBounds.Max);
				return retVal;
			}
		}

		public RectangleF BoundingRect
		{
			get { return new RectangleF(XBounds.Min, YBounds.Min, XBounds.Max - XBounds.Min, YBounds.Max - YBounds.Min); }
		}
		#endregion
	}
}
