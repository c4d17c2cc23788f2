/*
 * Draws a line ROI as a scale bar: the base line drawing, a short perpendicular tick at each end,
 * and a text label giving the length. Draw runs the base drawing first and then DrawLeftRightEnds,
 * so the ticks are painted over the line. DrawLabel places the label from the ROI's bounds, mapped
 * through m_Transformation. It formats the bounds' length as a metre quantity whose number of
 * decimals drops as the number grows. Both drawing helpers take the endpoint coordinates from
 * m_DataPoints and catch any exception raised while drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using CommonDataStructures;
using TaldeVel;
using CommonDataStructures.ROIs;

namespace Quantification.GraphicsObjects
{
    /// <summary>
    /// Line graphics object drawn as a scale bar with end ticks and a length label.
    /// </summary>
    public class GraphicsObjectScaleBar : GraphicsObjectLine
    {
        /// <summary>
        /// Length of baseline SingleROI.
        /// </summary>
        protected double m_InitialLength;
        protected PointF m_StartPoint = new PointF(0,0);

        #region Constructors

        /// <summary>Constructor.</summary>
        public GraphicsObjectScaleBar(SingleROI roi) : base(roi)
        {
            LineStyle = DashStyle.Solid;
            ColorLine = Color.White;
            // Four points, one per rectangle corner; DrawLabel only replaces this array when the
            // transformed bounds have the same number of points, so this size decides that check.
            m_BoundsRect = new PointF[ 4 ];
        }
        #endregion

        #region Properties
        /// <summary>
        /// Length of baseline SingleROI.
        /// </summary>
        public double InitialLength
        {
            get{ return m_InitialLength; }
            set{ m_InitialLength = value; }
        }
        public PointF StartPoint
        {
            get{ return m_StartPoint; }
            set{ m_StartPoint = value; }
        }

        #endregion

        #region Drawing Methods
        /// <summary>
        /// Draw the graphic onto the supplied graphics surface
        /// </summary>
        /// <param name="g"></param>
        public override void Draw( Graphics g )
        {
            base.Draw( g );
            DrawLeftRightEnds( g );
        }
        /// <summary>
        /// Draws a distance label at the center of the line.
        /// </summary>
        /// <param name="g">System.Graphics object to draw with.</param>
        protected override void DrawLabel( Graphics g )
        {
            // Without a ROI or a transformation there is nothing to place the label against, so no
            // label is drawn.
            if( m_ROI != null && m_Transformation != null )
            {
                try
                {
                    SizeF textSize = new SizeF( 50f, 15f );
                    PointF textLocation = new PointF( 0f, 0f );
                    
                    ROIBounds bounds = ROI.TransformedBounds;
                    int len = bounds.BoundsRectPointArray.Length;
                    // The bounds corners are mapped from world to screen coordinates, and the
                    // label position below is taken from these screen points.
                    PointF[] currenttransformation = m_Transformation.TransWorldToScreen( bounds.BoundsRectPointArray );
                    if( len == m_BoundsRect.Length )
                    {
                        m_BoundsRect = currenttransformation;
                    }
                    // Label anchor: X is the midpoint of the first two corners and Y is the
                    // midpoint of the second and third.
                    PointF textBoxDiagPos = new PointF( (currenttransformation[ 0 ].X + currenttransformation[ 1 ].X ) / 2.0f, (currenttransformation[1].Y+currenttransformation[2].Y)/2.0f );

                    double lineAngle = 0.0;
                    // Direction of the line from its first to its second data point; the next line
                    // turns it into degrees between -180 and 180.
                    lineAngle = Math.Atan2( m_DataPoints[1].Y-m_DataPoints[0].Y, m_DataPoints[1].X-m_DataPoints[0].X );
                    lineAngle = lineAngle / Math.PI * 180.0;

                    PointF[] vertices = (PointF[])( (SingleROI)m_ROI ).Vertices.Clone();
                    float l = 0;

                    RectangleF rect = m_ROI.TransformedBounds.BoundingRect;
                    // For a horizontal or vertical line the non-zero side is the length; otherwise
                    // the diagonal is used, so a 3 by 4 bounding rectangle gives 5.
                    if( rect.Height == 0.0 )
                    {
                        l = rect.Width;
                    }
                    else if( rect.Width == 0.0 )
                    {
                        l = rect.Height;
                    }
                    else
                    {
                        l = (float)Math.Sqrt( Math.Pow( rect.Width, 2.0 ) + Math.Pow( rect.Height, 2.0 ) );
                    }
					// change in format of radius depending on value
					
					string stringdistance;
					CommonDataStructures.SISystem.LMSQuantity q = new CommonDataStructures.SISystem.LMSQuantity(l ,"m");
					// The number of decimals depends on the length of the zero-decimal text: under
					// 5 characters gives two decimals, under 6 gives one, and anything longer
					// gives none.
					if (q.ToStringPrecision(0).Length < 5)
					{
						stringdistance =  (new CommonDataStructures.SISystem.LMSQuantity(l ,"m").ToStringPrecision(2));
					}
					else 
						if (q.ToStringPrecision(0).Length < 6)
					{
						stringdistance =  (new CommonDataStructures.SISystem.LMSQuantity(l ,"m").ToStringPrecision(1));
					}
					else 
					{
						stringdistance =  (new CommonDataStructures.SISystem.LMSQuantity(l ,"m").ToStringPrecision(0));
					}
					 
					// Measured with a maximum width of 100, and the result sets the size of the
					// label rectangle.
					SizeF size = g.MeasureString( stringdistance, FontLabelText, 100 );
                    // display Radius value at correct position
                    if( ( lineAngle > 0.0 && lineAngle < 90.0 ) || (lineAngle < -90.0 && lineAngle > -180.0 )  )
                    {
                        // These angle ranges hold when both coordinate differences have the same
                        // sign, as for a line from (0,0) to (10,10) at 45 degrees. The label is
                        // then moved left by its width plus 5 so it sits left of the anchor.
                        textBoxDiagPos.X = textBoxDiagPos.X - size.Width-5.0f;
                    }

                    // store rectangle for repaint mode
                    m_LabelRect = new RectangleF( textBoxDiagPos, size );


                    // If measuring or drawing throws, the exception is caught and the label is
                    // skipped for this paint.
                    g.DrawString( stringdistance, FontLabelText, new SolidBrush( ColorLine ), m_LabelRect );
                }
                catch
                {
                    // do nothing
                }
            }
        }

        /// <summary>Draws objects left and right ends</summary>
        /// <param name="g">Graphics to draw with</param>
        /// <remarks>Use System.Drawing.Graphics.RotateTransform if
        /// you want this to work for labels.
        /// </remarks>
        protected void DrawLeftRightEnds( Graphics g )
        {
            PointF[] vertices = (PointF[])( (SingleROI)m_ROI ).Vertices.Clone();

            PointF vec          = new Point( 0, 0 );
            vec.X               = m_DataPoints[ 1 ].X - m_DataPoints[ 0 ].X;
            vec.Y               = m_DataPoints[ 1 ].Y - m_DataPoints[ 0 ].Y;
            PointF perpVec      = new Point( 0, 0 );
            double angle        = Math.PI;
            // This rotates vec by angle/2, which is 90 degrees, giving a perpendicular direction;
            // for example, vec (10,0) becomes roughly (0,10).
            perpVec.X           = (float)( vec.X*Math.Cos(angle/2)-vec.Y*Math.Sin(angle/2) );
            perpVec.Y           = (float)( vec.Y*Math.Cos(angle/2)+vec.X*Math.Sin(angle/2) );
            // Half the length of each tick, in the same coordinates as m_DataPoints.
            double m_len        = 7;
            Math.Sqrt( Math.Pow( perpVec.X, 2 )+Math.Pow( vec.Y, 2 ) );
            // Only the direction of the perpendicular is kept, so the tick size does not depend on
            // the line length.
            double angle2       = Math.Atan2( perpVec.Y, perpVec.X );
            PointF p1           = new Point( 0, 0 );
            PointF p2           = new Point( 0, 0 );
            PointF p3           = new Point( 0, 0 );
            PointF p4           = new Point( 0, 0 );
            // p1 and p2 lie either side of the first data point, and p3 and p4 either side of the
            // second. With vec (10,0) and a start at (0,0), p1 is about (0,7) and p2 about (0,-7).
            p1.X                = (float)( m_DataPoints[ 0 ].X +m_len*Math.Cos(angle2) );
            p1.Y                = (float)( m_DataPoints[ 0 ].Y +m_len*Math.Sin(angle2) );
            p2.X                = (float)( m_DataPoints[ 0 ].X -m_len*Math.Cos(angle2) );
            p2.Y                = (float)( m_DataPoints[ 0 ].Y -m_len*Math.Sin(angle2) );
            p3.X                = (float)( m_DataPoints[ 1 ].X +m_len*Math.Cos(angle2) );
            p3.Y                = (float)( m_DataPoints[ 1 ].Y +m_len*Math.Sin(angle2) );
            p4.X                = (float)( m_DataPoints[ 1 ].X -m_len*Math.Cos(angle2) );
            p4.Y                = (float)( m_DataPoints[ 1 ].Y -m_len*Math.Sin(angle2) );

            // Draw the end of the line
            try
            {
                // Both ticks use the line's own colour and width.
                g.DrawLine( new Pen( ColorLine, LineWidth ),p1,p2 );
                g.DrawLine( new Pen( ColorLine, LineWidth ),p3,p4 );
            }
            catch
            {
                // do nothing
            }
        }
        /// <summary>
        /// Draws a marker at the active ROI vertex.
        /// </summary>
        /// <param name="g">System.Graphics object to draw with.</param>
        /// <param name="path">No actual use.</param>
        protected override void DrawMarker( Graphics g, GraphicsPath path )
        {
            // Marker drawing is left entirely to the base class.
            base.DrawMarker( g, path );
        }
        #endregion
    }
}
