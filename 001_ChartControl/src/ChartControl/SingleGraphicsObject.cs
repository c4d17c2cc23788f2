using System.Drawing;

namespace ChartControl
{
    public class SingleGraphicsObject : ChartGraphicsObjectBase 
    {
        /// <summary>
        /// Starts as a single point at the origin, so ValidData is true and the bounds are one
        /// point until other points are assigned.
        /// </summary>
        protected PointF[] m_DataPoints = new PointF[1] { new PointF(0, 0) };
        protected PointF[] m_PixelDataPoints;

        /// <summary>
        /// Are there any data points to work with?
        /// </summary>
        public bool ValidData { get { return m_DataPoints != null && m_DataPoints.GetLength(0) > 0;} }

        public override XYZBounds GetBounds()
        {
            XYZBounds rc = new XYZBounds();

            // With no points the box comes back as a default XYZBounds.
            if (!ValidData)
                return rc;

            // The first point seeds Min and Max on both axes, so the box never keeps the default
            // field values of a new XYZBounds.
            bool FirstTime = true; 

            foreach (PointF p in m_DataPoints)
            {
                if (FirstTime)
                {
                    rc.XBounds.Min = rc.XBounds.Max = p.X;
                    rc.YBounds.Min = rc.YBounds.Max = p.Y;
                    FirstTime = false;
                }
                else
                    rc.CheckBounds(p);
            }

            return rc;
        }
    }

    public struct XYBounds
    {
        public Bounds XBounds;
        public Bounds YBounds;

        /// <summary>
        /// Merges another box into this one, axis by axis.
        /// </summary>
        public void CheckBounds(XYBounds A)
        {
            XBounds.CheckBounds(A.XBounds);
            YBounds.CheckBounds(A.YBounds);
        }

        /// <summary>
        /// Checks the bounds.
        /// </summary>
        /// <param name="p">The p.</param>
        public void CheckBounds(PointF p)
        {
            XBounds.CheckBounds(p.X);
            YBounds.CheckBounds(p.Y);
        }

        /// <summary>
        /// Gets the center point of the bounds
        /// </summary>
        /// <value>The center.</value>
        public PointF Center
        {
            get { return new PointF(XBounds.Center, YBounds.Center); }
        }

        /// <summary>
        /// Corners run clockwise from Min/Min, which is the upper-left corner when y grows
        /// downward, as in screen pixels.
        /// </summary>
        public PointF[] BoundsRectPointArray
        {
            get
            {
                // upper-left, upper-right, lower-right, lower-left
                return new PointF[] {new PointF(XBounds.Min, YBounds.Min),
                                     new PointF(XBounds.Max, YBounds.Min),
                                     new PointF(XBounds.Max, YBounds.Max),
                                     new PointF(XBounds.Min, YBounds.Max)
                                     };
            }
        }
    }
}
