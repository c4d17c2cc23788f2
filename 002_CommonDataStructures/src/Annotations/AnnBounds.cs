namespace CommonDataStructures.Annotations
{
    using System.Drawing;
    using TaldeVel;

    /// <summary>
    /// Axis-aligned box for an annotation, held as one independent Bounds per axis. Every derived
    /// value below is read from the current Min, Max and Center of those two fields.
    /// </summary>
    public struct AnnBounds
    {

        #region Local internal functions that don't need to be public
        /// <summary>
        /// Checks to see if the bounds need to be updated based on the verticies in the givin ROIBounds structure
        /// </summary>
        /// <param name="A">ROI structure to have its bounds checked</param>
        private void CheckBounds(ROIBounds A)
        {
            // Each axis is checked on its own, so X and Y can each widen independently.
            XBounds.CheckBounds(A.XBounds);
            YBounds.CheckBounds(A.YBounds);
        }

        /// <summary>
        /// Checks to see if this ROIBounds structurre needs to be updated based on the gived point
        /// </summary>
        /// <param name="p">Point to check bounds against</param>
        private void CheckBounds(PointF p)
        {
            XBounds.CheckBounds(p.X);
            YBounds.CheckBounds(p.Y);
        }
        #endregion
        #region Public Properties/Methods

        /// <summary>
        /// Central point of the ROI
        /// </summary>
        public PointF Center
        {
            get
            {
                // The centre is taken per axis, so it is the middle of the box rather than the
                // average of any vertices.
                return new PointF(XBounds.Center, YBounds.Center);
            }
        }

        /// <summary>
        /// The corners go round the rectangle in order, so each pair of neighbours shares an edge.
        /// For X 2..10 and Y 1..5 the order is (2,1), (10,1), (10,5), (2,5).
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
                return (retVal);
            }
        }

        public RectangleF BoundingRect
        {
            get
            {
                // Width and height are Max minus Min. For X 2..10 the width is 8.
                return (new RectangleF(XBounds.Min, YBounds.Min, XBounds.Max - XBounds.Min, YBounds.Max - YBounds.Min));
            }
        }
        #endregion

        #region Public Data members
        /// <summary>
        /// X coordinate Bounds of the ROI
        /// </summary>
        public Bounds XBounds;
        /// <summary>
        /// Y coordinate Bounds of the ROI
        /// </summary>
        public Bounds YBounds;
        #endregion		
    }
}
