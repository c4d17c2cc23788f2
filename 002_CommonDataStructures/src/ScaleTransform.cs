/*
 * Maps coordinates between a screen drawing rectangle and a world coordinate range, on linear or
 * base-10 logarithmic axes, for single values, lengths, points, sizes and rectangles. Every
 * conversion first recomputes its scaling factors from the current world range and DrawingArea, so
 * a change to either takes effect on the next call. Linear conversions need both axes to be valid
 * at once; log conversions need only their own axis, with positive bounds. When the factors can't
 * be computed, the single-value and length conversions return 1. XStart and YStart pick the edges
 * for linear conversions; log conversions always measure x from the left edge and y from the
 * bottom.
 */
using System;
using System.Drawing;

namespace CommonDataStructures
{
    // class used to convert points from/to screen coordinates into/from
    // world coordiantes.

    public class ScaleTransform : ICloneable
    {
        // protected members

        protected EnumXOrigin m_eXOrigin;
        /// <summary>
        /// Linear conversions compare these origins to decide which drawing-area edge corresponds
        /// to the world minimum.
        /// </summary>
        protected EnumYOrigin m_eYOrigin;

        // Members
        public double m_xmin; // lower margin value of World Coordiantes
        public double m_xmax; // upper margin value of World Coordiantes
        public double m_ymin; // lower margin value of World Coordiantes
        public double m_ymax; // upper margin value of World Coordiantes

        /// <summary>
        /// Both linear factors are world units per screen pixel, recomputed on every linear
        /// conversion; for example, an x range of 0..100 over a width of 200 gives 0.5.
        /// </summary>
        private double m_dYScaleFactor;	// scaling factor for y axis
        private double m_dXScaleFactor;	// scaling factor for x axis

        /// <summary>
        /// Log factors are decades per pixel; for example, an x range of 1..1000 over a width of
        /// 300 gives 3 / 300 = 0.01.
        /// </summary>
        private double m_dXLogScaleFactor;	// scaling factor for x axis
        private double m_dYLogScaleFactor;	// scaling factor for y axis

        /// <summary>
        /// The same storage the DrawingArea property reads and writes; an empty rectangle makes
        /// every conversion fall back to its default.
        /// </summary>
        public RectangleF m_DrawingArea; // rectangle in screen coordinates defining the drawing area, in which world coordinates are shown


        /// <summary>
        /// Constructor for a ScaleTransform structure. 
        /// Initializes all parts of a ScaleTransform with the chosen world coordinates, drawing area, 
        /// starting points for the x and y axis in screen coordinates.
        /// </summary>
        public ScaleTransform()
        {
            // default

            m_xmin = 0.0;
            m_xmax = 100.0;
            m_ymin = 0.0;
            m_ymax = 100.0;

            XStart = EnumXOrigin.Left;
            YStart = EnumYOrigin.Bottom;

            // With a zero-size area, conversions return their fallback until DrawingArea gets a
            // positive width and height.
            m_DrawingArea = new RectangleF(0f, 0f, 0f, 0f);
        }

        /// <summary>
        /// Each axis is updated only when its min is strictly below its max; otherwise that axis
        /// keeps its previous range, so (0, 10, 5, 5) changes x only.
        /// </summary>
        public void SetWorldCoordinates(double xmin, double xmax, double ymin, double ymax)
        {
            if (xmin < xmax)
            {
                m_xmin = xmin;
                m_xmax = xmax;
            }
            if (ymin < ymax)
            {
                m_ymin = ymin;
                m_ymax = ymax;
            }
        }
        /// <summary>
        /// Same per-axis rule with lengths: a zero or negative length leaves that axis unchanged,
        /// and max is computed as min plus length.
        /// </summary>
        public void SetWorldCoordinatesWithLengths(double xmin, double xlength, double ymin, double ylength)
        {
            if (xlength > 0)
            {
                m_xmin = xmin;
                m_xmax = xmin + xlength;
            }
            if (ylength > 0)
            {
                m_ymin = ymin;
                m_ymax = ymin + ylength;
            }
        }


        // Protected member functions

        //
        // Calculation of scaling factors
        //
        protected bool CalculateScalingFactor()
        {
            // Both factors are reset first, so no factor from an earlier range survives a failed
            // check.
            m_dXScaleFactor = 0.0;
            m_dYScaleFactor = 0.0;

            // x is checked first and a failure returns before y is computed, so a linear
            // conversion on either axis needs both axes to be valid.
            if (m_xmax - m_xmin > 0.0 && DrawingArea.Width > 0f)
            {
                m_dXScaleFactor = (m_xmax - m_xmin) / DrawingArea.Width;
            }
            else
            {
                return false;
            }
            if (m_ymax - m_ymin > 0.0 && DrawingArea.Height > 0f)
            {
                m_dYScaleFactor = (m_ymax - m_ymin) / (DrawingArea.Height);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires strictly positive bounds because Log10 of zero or a negative value is not
        /// finite; when the check fails, the previous log factor is left in place.
        /// </summary>
        protected bool CalculateLogXScalingFactor()
        {
            double diffDrawingArea;
            if(DrawingArea.Width > 0f && m_xmax > 0 && m_xmin > 0 )
            {

                // The range expressed in decades, for example log10(1000) - log10(1) = 3.
                diffDrawingArea = Math.Log10(m_xmax) - Math.Log10(m_xmin);
                m_dXLogScaleFactor = diffDrawingArea / m_DrawingArea.Width;
                return true;
            }
            return false;
        }

        protected bool CalculateLogYScalingFactor()
        {
            double diffDrawingArea;
            if(DrawingArea.Height > 0f && m_ymax > 0 && m_ymin > 0 )
            {

                    diffDrawingArea = Math.Log10(m_ymax) - Math.Log10(m_ymin);
                    m_dYLogScaleFactor = diffDrawingArea / m_DrawingArea.Height;
                    return true;
            }
            return false;
        }
        
        //
        // Transformation functions
        //

        public double TransScreenToWorld_X(float Xs)
        {
            // converts x coordinate given in screen coordinates into a x coordinate in 
            // curren world cooridante system

            if (CalculateScalingFactor())
            {
                double Xw = 1.0;
                // With a Left origin, the world minimum sits at DrawingArea.Left and values grow
                // to the right; otherwise it sits at Right and values grow to the left.
                if ((int)XStart == (int)EnumXOrigin.Left)
                { // left to right
                    // Example: Left 10, width 200, range 0..100 gives factor 0.5, so Xs 60 becomes
                    // 0 + 50 * 0.5 = 25.
                    Xw = m_xmin + (Xs - DrawingArea.Left) * m_dXScaleFactor;
                }
                else
                { // right to left
                    // With a right origin, Right 210 and Xs 60 give 0 + 150 * 0.5 = 75.
                    Xw = m_xmin + (DrawingArea.Right - Xs) * m_dXScaleFactor;
                }
                return Xw;
            }
            else
            {
                return 1;
            }
        }

        public double TransLogScreenToWorld_X(float Xs)
        {
            // converts x coordinate given in screen coordinates into a x coordinate in 
            // curren world cooridante system

            double Xw = 1.0;
            if ( CalculateLogXScalingFactor() )
            {
                double tmp;
                // Linear in log space from the left edge: with range 1..1000, width 300 and Left
                // 0, Xs 100 gives 0 + 100 * 0.01 = 1, so Xw = 10.
                tmp = Math.Log10(m_xmin) + (Xs - DrawingArea.Left) * m_dXLogScaleFactor;
                Xw = Math.Pow(10,tmp);
                return Xw;
            }
 
            return Xw;
        }

        public double TransScreenToWorld_Y(float Ys)
        {
            // converts y coordinate given in screen coordinates into a y coordinate in 
            // curren world cooridante system
            
            if ( CalculateScalingFactor() )
            {
                double Yw = 1.0;
                // A Top origin puts the world minimum at DrawingArea.Top with values growing
                // downward; the default Bottom origin measures upward from DrawingArea.Bottom,
                // because screen y grows downward.
                if ((int)m_eYOrigin == (int)EnumYOrigin.Top)
                { // up to down
                    Yw = m_ymin + (Ys - DrawingArea.Top) * m_dYScaleFactor;
                }
                else
                { // down to up
                    // Example: Bottom 100, height 100, range 0..100 gives factor 1, so Ys 30
                    // becomes 70.
                    Yw = m_ymin + (DrawingArea.Bottom - Ys) * m_dYScaleFactor;
                }
                return Yw;
            }
            else
            {
                return 1;
            }
        }

        public double TransLogScreenToWorld_Y(float Ys)
        {
            // converts y coordinate given in screen coordinates into a y coordinate in 
            // curren world cooridante system

            double Yw = 1.0;
            if (CalculateLogYScalingFactor())
            {
                // Measured from the bottom edge whatever YStart is.
                double tmp = Math.Log10(m_ymin) + (DrawingArea.Bottom - Ys) * m_dYLogScaleFactor;
                Yw = Math.Pow(10, tmp);
            }
            return Yw;
        }

        public double TransWorldToScreen_X(double Xw)
        {
            // converts x coordinate given in world coordinates into a x coordinate in 
            // screen coordiantes
            
            if ( CalculateScalingFactor() )
            {
                double Xs = 1.0;
                if ((int)XStart == (int)EnumXOrigin.Left)
                { // left to right
                    // The inverse of the screen-to-world case: world 25 with Left 10 and factor
                    // 0.5 gives 10 + 25 / 0.5 = 60.
                    Xs = DrawingArea.Left + (Xw - m_xmin) / m_dXScaleFactor;
                }
                else
                { // right to left
                    Xs = DrawingArea.Right - (Xw - m_xmin) / m_dXScaleFactor;
                }
                return Xs;
            }
            else
            {
                return 1;
            }
        }

        public double TransLogWorldToScreen_X(double Xw)
        {
            // converts x coordinate given in world coordinates into a x coordinate in 
            // screen coordiantes
            
            if ( CalculateLogXScalingFactor() )
            {
                // A zero or negative world value has no logarithm and maps to 0, which differs
                // from the 1 returned when the factors can't be computed.
                if(Xw > 0)
                {
                    // Example: range 1..1000, width 300, Left 0; Xw 10 gives (1 - 0) / 0.01 = 100.
                    double Xs = DrawingArea.Left + (Math.Log10(Xw) - Math.Log10(m_xmin)) / m_dXLogScaleFactor;
                    return Xs;
                }
                else 
                {
                    return 0.0;
                }
            }
            else
            {
                return 1;
            }
        }

        public double TransWorldToScreen_Y(double Yw)
        {
            // converts y coordinate given in world coordinates into a y coordinate in 
            // screen coordiantes
            
            if ( CalculateScalingFactor() )
            {
                double Ys = 1.0;
                if ((int)m_eYOrigin == (int)EnumYOrigin.Top)
                { // up to down
                    Ys = DrawingArea.Top + (Yw - m_ymin) / m_dYScaleFactor;
                }
                else
                { // down to up
                    // World 70 with Bottom 100 and factor 1 lands at 30, the inverse of the
                    // screen-to-world example.
                    Ys = DrawingArea.Bottom - (Yw - m_ymin) / m_dYScaleFactor;
                }
                return Ys;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// A zero or negative Yw also returns 1.0, the same value as a failed factor computation.
        /// </summary>
        public double TransLogWorldToScreen_Y(double Yw)
        {
            // converts y coordinate given in world coordinates into a y coordinate in 
            // screen coordiantes
            if ( CalculateLogYScalingFactor() && Yw > 0)
            {
                double Ys = DrawingArea.Bottom - (Math.Log10(Yw) - Math.Log10(m_ymin)) / m_dYLogScaleFactor;
                return Ys;
            }
            else
            {
                return 1.0;
            }
        }
        //
        // Point-/RectangleTransformations
        //
        public Point TransScreenToWorld(Point point)
        {
            // The integer overloads add 0.5 and cast; the cast truncates toward zero, so 24.6
            // becomes 25 while -24.6 becomes -24.
            Point dest = new Point();

            dest.X = (int)(0.5 + TransScreenToWorld_X(point.X));
            dest.Y = (int)(0.5 + TransScreenToWorld_Y(point.Y));

            return dest;
        }

        public PointF TransScreenToWorld(PointF point)
        {
            PointF dest = new PointF(0f, 0f);

            dest.X = (float)TransScreenToWorld_X(point.X);
            dest.Y = (float)TransScreenToWorld_Y(point.Y);

            return dest;
        }

        /// <summary>
        /// Returns a new array of the same length; an empty input gives an empty result, and the
        /// input is not modified.
        /// </summary>
        public PointF[] TransScreenToWorld(PointF[] points)
        {
            PointF[] result = new PointF[points.Length];

            for (int i = 0; i < points.Length; i++)
            {
                result[i] = TransScreenToWorld(points[i]);
            }

            return result;
        }

        public RectangleF TransScreenToWorld(RectangleF rect)
        {
            // The position goes through the point transforms and the size through the length
            // transforms, which ignore origin, so with a Bottom y origin the result's Y is the
            // world value of rect.Y and its height is still positive.
            RectangleF tmp = new RectangleF((float)TransScreenToWorld_X(rect.X),
                (float)TransScreenToWorld_Y(rect.Y),
                (float)TransScreenToWorldLenght_DX(rect.Width),
                (float)TransScreenToWorldLenght_DY(rect.Height));
            return tmp;
        }

        public Rectangle TransScreenToWorld(Rectangle rect)
        {
            // Same mapping as the RectangleF overload, with each component rounded as in the Point
            // overload.
            Rectangle tmp = new Rectangle((int)(0.5 + TransScreenToWorld_X(rect.X)),
                (int)(0.5 + TransScreenToWorld_Y(rect.Y)),
                (int)(0.5 + TransScreenToWorldLenght_DX(rect.Width)),
                (int)(0.5 + TransScreenToWorldLenght_DY(rect.Height)));
            return tmp;
        }

        public Size TransScreenToWorld(Size size)
        {
            // A size has no position, so only the length transforms apply; 200x100 pixels with
            // factors 0.5 and 1 gives 100x100.
            Size tmp = new Size((int)(0.5 + TransScreenToWorldLenght_DX(size.Width)), (int)(0.5 + TransScreenToWorldLenght_DY(size.Height)));
            return tmp;
        }

        public Point TransWorldToScreen(Point point)
        {
            Point dest = new Point();

            dest.X = (int)(0.5 + TransWorldToScreen_X(point.X));
            dest.Y = (int)(0.5 + TransWorldToScreen_Y(point.Y));

            return dest;
        }

        public PointF TransWorldToScreen(PointF point)
        {
            PointF dest = new PointF(0f, 0f);

            dest.X = (float)TransWorldToScreen_X(point.X);
            dest.Y = (float)TransWorldToScreen_Y(point.Y);

            return dest;
        }

        public PointF[] TransWorldToScreen(PointF[] points)
        {
            PointF[] result = new PointF[points.Length];

            for (int i = 0; i < points.Length; i++)
            {
                result[i] = TransWorldToScreen(points[i]);
            }

            return result;
        }

        public RectangleF TransWorldToScreen(RectangleF rect)
        {
            // Width and height are divided by the factors with no origin handling, so zero or
            // positive world lengths stay zero or positive on screen.
            RectangleF tmp = new RectangleF((float)TransWorldToScreen_X(rect.X),
                (float)TransWorldToScreen_Y(rect.Y),
                (float)TransWorldToScreenLenght_DX(rect.Width),
                (float)TransWorldToScreenLenght_DY(rect.Height));
            return tmp;
        }

        public Rectangle TransWorldToScreen(Rectangle rect)
        {
            Rectangle tmp = new Rectangle((int)(0.5 + TransWorldToScreen_X(rect.X)),
                (int)(0.5 + TransWorldToScreen_Y(rect.Y)),
                (int)(0.5 + TransWorldToScreenLenght_DX(rect.Width)),
                (int)(0.5 + TransWorldToScreenLenght_DY(rect.Height)));
            return tmp;
        }

        public Size TransWorldToScreen(Size size)
        {
            Size tmp = new Size((int)(0.5 + TransWorldToScreenLenght_DX(size.Width)), (int)(0.5 + TransWorldToScreenLenght_DY(size.Height)));
            return tmp;
        }

        /// <summary>
        /// A length ignores origin and offset and uses only the scale: 25 world units at 0.5 per
        /// pixel is 50 pixels.
        /// </summary>
        public double TransWorldToScreenLenght_DX(double dXw)
        {
            if ( CalculateScalingFactor() )
            {
                double dXs = dXw / m_dXScaleFactor;
                return dXs;
            }
            else
            {
                return 1;
            }
        }
        /// <summary>
        /// Takes the log of the input, so the input is treated as a ratio: 10 spans one decade,
        /// which at 0.01 decades per pixel is 100 pixels, and 1 gives 0.
        /// </summary>
        public double TransLogWorldToScreenLenght_DX(double dXw)
        {
            if ( CalculateLogXScalingFactor() )
            {
                double tmp = Math.Log10(dXw);
                double dXs = tmp / m_dXLogScaleFactor;
                return dXs;
            }
            else
            {
                return 1;
            }
        }

        public double TransWorldToScreenLenght_DY(double dYw)
        {
            if ( CalculateScalingFactor() )
            {
                double dYs = dYw / m_dYScaleFactor;
                return dYs;
            }
            else
            {
                return 1;
            }
        }
        public double TransLogWorldToScreenLenght_DY(double dYw)
        {
            if ( CalculateLogYScalingFactor() )
            {
                double tmp = Math.Log10(dYw);
                double dYs = tmp / m_dYLogScaleFactor;
                return dYs;
            }
            else
            {
                return 1;
            }
        }

        public double TransScreenToWorldLenght_DX(double dXs)
        {
            if ( CalculateScalingFactor() )
            {
                double dXw = dXs * m_dXScaleFactor;
                return dXw;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Returns decades, not world units: 100 pixels at 0.01 gives 1, meaning a factor of 10.
        /// </summary>
        public double TransLogScreenToWorldLenght_DX(double dXs)
        {
            if (CalculateLogXScalingFactor())
            {
                double dXw = dXs * m_dXLogScaleFactor;
                return dXw;
            }
            else
            {
                return 1;
            }
        }

        public double TransScreenToWorldLenght_DY(double dYs)
        {
            if ( CalculateScalingFactor() )
            {
                double dYw = dYs * m_dYScaleFactor;
                return dYw;
            }
            else
            {
                return 1;
            }
        }
        public double TransLogScreenToWorldLenght_DY(double dYs)
        {
            if ( CalculateLogYScalingFactor() )
            {
                double dYw = dYs * m_dYLogScaleFactor;
                return dYw;
            }
            else
            {
                return 1;
            }
        }


        // Gets/Sets

        public RectangleF WorldCoordinates
        {
            get {
                // X and Y are the minima and Width and Height are the spans, narrowed to float.
                RectangleF rect = new RectangleF((float)m_xmin, (float)m_ymin, (float)(m_xmax-m_xmin), (float)(m_ymax-m_ymin));
                return rect;
            }
            set
            {
                // Goes through SetWorldCoordinatesWithLengths, so a zero or negative width leaves
                // the x range unchanged.
                SetWorldCoordinatesWithLengths(value.X, value.Width, value.Y, value.Height);
            }
        }

        /// <summary>
        /// Setting this alone changes later conversions, because the factors are recomputed on each
        /// call.
        /// </summary>
        public RectangleF DrawingArea
        {
            get { return m_DrawingArea; }
            set { m_DrawingArea = value; }
        }

        public EnumXOrigin XStart
        {
            get { return m_eXOrigin; }
            set { m_eXOrigin = value; }
        }

        public EnumYOrigin YStart
        {
            get { return m_eYOrigin; }
            set { m_eYOrigin = value; }
        }

        #region ICloneable Members

        public object Clone()
        {
            ScaleTransform r = new ScaleTransform();
            // RectangleF is a struct, so copying its four components gives the clone the same area
            // without shared state.
            r.m_DrawingArea.Height = this.m_DrawingArea.Height;
            r.m_DrawingArea.Width = this.m_DrawingArea.Width;
            r.m_DrawingArea.X = this.m_DrawingArea.X;
            r.m_DrawingArea.Y = this.m_DrawingArea.Y;
            // The factors are copied as well, but linear conversions recompute them, and log
            // conversions recompute theirs whenever the bounds check passes.
            r.m_dXLogScaleFactor = this.m_dXLogScaleFactor;
            r.m_dXScaleFactor = this.m_dXScaleFactor;
            r.m_dYLogScaleFactor = this.m_dYLogScaleFactor;
            r.m_dYScaleFactor = this.m_dYScaleFactor;
            r.m_xmax = this.m_xmax;
            r.m_xmin = this.m_xmin;
            r.m_ymax = this.m_ymax;
            r.m_ymin = this.m_ymin;
            r.m_eXOrigin = this.m_eXOrigin;
            r.m_eYOrigin = this.m_eYOrigin;

            return r;
        }

        #endregion
    }
}
