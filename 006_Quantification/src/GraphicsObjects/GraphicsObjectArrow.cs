/*
 * Draws a region of interest as an arrow. The ROI's vertices pass through the ROI's own
 * transformation matrix and then the world-to-screen mapping, and are drawn as an open polyline
 * with an arrowhead cap on its last point. Draw builds the pens and calls CalcPoints, which
 * refreshes the screen arrays m_DataPoints, m_BoundsRect, m_BorderPoints, m_RotationPoints and
 * m_CenterPoint, then hands over to the base class. HitTest and DrawBounds read those arrays, so
 * they reflect the last CalcPoints call. While the object is selected and not grouped, DrawBounds
 * adds the bounding polygon, eight scaling handles and a rotation handle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using TaldeVel;
using CommonDataStructures;
using CommonDataStructures.ROIs;

namespace Quantification.GraphicsObjects
{	
    public class GraphicsObjectArrow : GraphicsObjectSingle
    {
        /// <summary>
        /// Arrow pen, rebuilt on every Draw from the ROI colour and LineWidth, with an unfilled 10
        /// by 10 AdjustableArrowCap on the line's end.
        /// </summary>
        protected Pen PenLine = null;
        /// <summary>
        /// One-pixel pen for the bounding polygon, dashed per LineStyleBorder; it is assigned only
        /// in Draw, so it stays null until Draw has run once.
        /// </summary>
        protected Pen PenBorder = null;
        /// <summary>
        /// Diameter in pixels of the eight scaling handles, the 8 px the other graphics objects use.
        /// </summary>
        protected int m_RectSize = 8;
        
        /// <summary>
        /// Allocates m_BoundsRect with four slots, which CalcPoints fills in place, so the ROI's
        /// bounds rectangle is expected to yield four corners.
        /// </summary>
        public GraphicsObjectArrow(SingleROI roi): base(roi)
        {
            LineStyle = DashStyle.Solid;
            m_BoundsRect = new PointF[4];
            ShowDataPoints = true;
            LineWidth = 2;
        }

        /// <summary>
        /// Treats m_DataPoints as a closed ring, testing each segment plus the one from the last
        /// point back to the first; with two vertices, both passes test the same segment. While
        /// selected, the four bounding-rectangle edges count as hits too. Returns this on the first
        /// hit, and null on no hit or before any points exist.
        /// </summary>
        public override GraphicsObjectBase HitTest(PointF MousePos)
        {
            PointF pt1 = new PointF(0,0);
            PointF pt2 = new PointF(0,0);

            if(m_DataPoints == null)
            {
                return null;
            }

            // Check if there was a hit at the curves line.
            for(int i = 0; i < m_DataPoints.GetLength(0); i++)
            {
                if(i < m_DataPoints.GetLength(0) - 1)
                {
                    pt1 = m_DataPoints[i];
                    pt2 = m_DataPoints[i+1];
                }
                else
                {
                    pt1 = m_DataPoints[i];
                    pt2 = m_DataPoints[0];
                }

                if ( HitTest( MousePos, pt1, pt2 ) )
                {
                    return this;
                }
            }	

            // Check if there was a hit at the curve's border.
            if(Selected)
            {
                for(int i = 0; i < m_BoundsRect.GetLength(0); i++)
                {
                    if(i < m_BoundsRect.GetLength(0) - 1)
                    {
                        pt1 = m_BoundsRect[i];
                        pt2 = m_BoundsRect[i+1];
                    }
                    else
                    {
                        pt1 = m_BoundsRect[i];
                        pt2 = m_BoundsRect[0];
                    }

                    if ( HitTest( MousePos, pt1, pt2 ) )
                    {
                        return this;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Recomputes every screen-space array from the ROI. Vertices, the initial bounds rectangle
        /// and the origin are run through the ROI's resultant matrix, then through m_Transformation
        /// into screen pixels. The matrix transforms the cloned arrays, not the ones the ROI
        /// returned. Returns false without an ROI or a world-to-screen mapping, and true once all
        /// arrays are filled.
        /// </summary>
        protected override bool CalcPoints()
        {
            if(m_ROI != null)
            {
                PointF[] pts;
                float angle = 0.0f;
                // Holds the world origin (0,0); after the matrix it is the point stored as
                // m_CenterPoint.
                PointF[] centerPt = new PointF[1];
                centerPt[0] = new PointF(0,0);

                // Setup rotation point.
                m_RotationPoints = new PointF[1];

                // Retrieving rotation, shear and move for ROI.
                ROITransformation transformation = m_ROI.ResultantTransformation;
                angle = transformation.Rotation;

                // Calc matrix for transformation.
                Matrix matrix = transformation.CreateMatrix();

                // Retrieve ROI's vertices.
                pts = (PointF[])((SingleROI)m_ROI).Vertices.Clone();

                m_DataPoints = new PointF[pts.GetLength(0)];

                // Retrieve ROI's bounds rectangle.
                PointF[] boundsRect = (PointF[])((ROI)((SingleROI)m_ROI)).InitialBounds.BoundsRectPointArray.Clone();

                // Transform rect and vertices.
                matrix.TransformPoints(boundsRect);
                matrix.TransformPoints(pts);
                matrix.TransformPoints(centerPt);

                // Calc complete border polygon (4 corners + 4 edge centers).
                m_BorderPoints = new PointF[boundsRect.GetLength(0)*2];

                // m_BorderPoints has twice the corner count: indices 0-3 hold corners and 4-7 hold
                // edge midpoints. At this return, m_DataPoints and m_BorderPoints are already new
                // arrays of (0,0).
                if(m_Transformation == null)
                {
                    return false;
                }

                // Calc screen polygon.
                for(int i = 0; i < pts.GetLength(0); i++)
                {
                    m_DataPoints[i] = m_Transformation.TransWorldToScreen(pts[i]);
                }

                // Calc screen bounds rect.
                for(int i = 0; i < m_BorderPoints.GetLength(0); i++)
                {
                    // The first four passes write each screen corner into both m_BoundsRect and
                    // m_BorderPoints.
                    if(i < boundsRect.GetLength(0))
                    {
                        m_BoundsRect[i] = m_BorderPoints[i] = m_Transformation.TransWorldToScreen(boundsRect[i]);
                    }
                    else
                    {
                        // Min keeps j+1 on a corner. Traced: i=4 gives the midpoint of corners 0
                        // and 1, i=5 of 1 and 2, and i=6 of 2 and 3. i=7 first writes 2 and 3
                        // again. The statement below overwrites index 7 on every pass and ends,
                        // with j+1 = 3, as the midpoint of corners 3 and 0.
                        int j = System.Math.Min((i - boundsRect.GetLength(0)), boundsRect.GetLength(0) - 2);

                        m_BorderPoints[i] = new PointF((m_BorderPoints[j].X + m_BorderPoints[j+1].X) / 2.0f,
                            (m_BorderPoints[j].Y + m_BorderPoints[j+1].Y) / 2.0f);

                        m_BorderPoints[m_BorderPoints.GetLength(0) - 1] = new PointF((m_BorderPoints[0].X + m_BorderPoints[j+1].X) / 2.0f,
                            (m_BorderPoints[0].Y + m_BorderPoints[j+1].Y) / 2.0f);
                    }
                }

                // Calc center point.
                m_CenterPoint = m_Transformation.TransWorldToScreen(centerPt[0]);

                // Calc rotation handle.
                float rotationDistance = 16.0f;

                // C# % keeps the dividend's sign, so a rotation in (-360, 360) lands in (0, 720),
                // and the added 360 degrees leaves sine and cosine unchanged. For example, 0
                // degrees becomes 360, which is 2π radians.
                angle = angle % 360.0f + 360.0f;
                angle = ( float )( angle / 180.0f * System.Math.PI );

                // Puts the rotation handle 16 px from the right-edge midpoint (index 5) along the
                // rotation angle; at 0 degrees it sits 16 px straight to the right.
                m_RotationPoints[0].X = m_BorderPoints[5].X+ rotationDistance * (float)System.Math.Cos(angle);
                m_RotationPoints[0].Y = m_BorderPoints[5].Y + rotationDistance * (float)System.Math.Sin(angle);
                
                return true;

            }
            return false;
        }
        

        /// <summary>
        /// Clears all nine handle paths on every call, so they stay empty while the object is
        /// unselected or grouped instead of keeping old positions.
        /// </summary>
        protected override void DrawBounds(Graphics g)
        {
            VelmeTro.General.LMSColor color = new VelmeTro.General.LMSColor(true);
            System.Drawing.Color black = color.GetBlack();

            m_PathTopLeftRect.Reset();
            m_PathTopRightRect.Reset();
            m_PathBottomRightRect.Reset();
            m_PathBottomLeftRect.Reset();
            m_PathMiddleRightRect.Reset();
            m_PathMiddleLeftRect.Reset();
            m_PathMiddleTopRect.Reset();
            m_PathMiddleBottomRect.Reset();

            m_PathRotationCircle.Reset();


            // The bounding polygon is drawn whenever this holds; handles need the eight border
            // points, which exist only when the bounds rectangle had four corners.
            if((Selected)&&!Grouped)
            {
                // Always draw polygon
                g.DrawPolygon(PenBorder, m_BoundsRect);

                // Only draw scaling/rotating handles if points are present 
                if(m_BorderPoints.GetLength(0) == 8)
                {
                    // Each handle is an m_RectSize circle centred on the truncated point; for
                    // example, border point (100.7, 50.2) gives an 8 px circle at (96, 46).
                    m_PathTopLeftRect.AddEllipse((int)m_BorderPoints[0].X-(m_RectSize/2), (int)m_BorderPoints[0].Y-(m_RectSize/2), m_RectSize, m_RectSize);
                    m_PathTopRightRect.AddEllipse((int)m_BorderPoints[1].X-(m_RectSize/2), (int)m_BorderPoints[1].Y-(m_RectSize/2), m_RectSize, m_RectSize); 
                    m_PathBottomRightRect.AddEllipse((int)m_BorderPoints[2].X-(m_RectSize/2), (int)m_BorderPoints[2].Y-(m_RectSize/2), m_RectSize, m_RectSize);
                    m_PathBottomLeftRect.AddEllipse((int)m_BorderPoints[3].X-(m_RectSize/2), (int)m_BorderPoints[3].Y-(m_RectSize/2), m_RectSize, m_RectSize);
                    m_PathMiddleTopRect.AddEllipse((int)m_BorderPoints[4].X-(m_RectSize/2), (int)m_BorderPoints[4].Y-(m_RectSize/2), m_RectSize, m_RectSize);
                    m_PathMiddleRightRect.AddEllipse((int)m_BorderPoints[5].X-(m_RectSize/2), (int)m_BorderPoints[5].Y-(m_RectSize/2), m_RectSize, m_RectSize);
                    m_PathMiddleBottomRect.AddEllipse((int)m_BorderPoints[6].X-(m_RectSize/2), (int)m_BorderPoints[6].Y-(m_RectSize/2), m_RectSize, m_RectSize);
                    m_PathMiddleLeftRect.AddEllipse((int)m_BorderPoints[7].X-(m_RectSize/2), (int)m_BorderPoints[7].Y-(m_RectSize/2), m_RectSize, m_RectSize);

                    // The 10 px rotation circle around m_RotationPoints[0] is built regardless of
                    // EnableRotatation; only its drawing depends on it.
                    m_PathRotationCircle.AddEllipse((int)m_RotationPoints[0].X - 5, (int)m_RotationPoints[0].Y - 5, 10, 10);

                    // The connector from the right-edge midpoint is drawn before the handle, so
                    // the filled circle covers its end.
                    if(EnableRotatation)
                    {
                        g.DrawLine(new Pen(System.Drawing.Color.YellowGreen), m_BorderPoints[5], m_RotationPoints[0]);

                        g.FillPath(new SolidBrush(System.Drawing.Color.YellowGreen), m_PathRotationCircle);
                        g.DrawPath(new Pen(black), m_PathRotationCircle);
                    }
		
                    if(EnableScaling)
                    {
                        g.FillPath(new SolidBrush(ColorMarker), m_PathTopLeftRect);
                        g.DrawPath(new Pen(black), m_PathTopLeftRect);

                        g.FillPath(new SolidBrush(ColorMarker), m_PathTopRightRect);
                        g.DrawPath(new Pen(black), m_PathTopRightRect);

                        g.FillPath(new SolidBrush(ColorMarker), m_PathBottomRightRect);
                        g.DrawPath(new Pen(black), m_PathBottomRightRect);

                        g.FillPath(new SolidBrush(ColorMarker), m_PathBottomLeftRect);
                        g.DrawPath(new Pen(black), m_PathBottomLeftRect);

                        g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleRightRect);
                        g.DrawPath(new Pen(black), m_PathMiddleRightRect);

                        g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleLeftRect);
                        g.DrawPath(new Pen(black), m_PathMiddleLeftRect);

                        g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleTopRect);
                        g.DrawPath(new Pen(black), m_PathMiddleTopRect);

                        g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleBottomRect);
                        g.DrawPath(new Pen(black), m_PathMiddleBottomRect);
                    }
                }

            }
        }

        /// <summary>
        /// Pens are rebuilt on each call from the current ROI colour before CalcPoints runs. Any
        /// exception, such as one from a null ROI here, goes to DebugTracer instead of propagating.
        /// </summary>
        public override void Draw(Graphics g)
        {
            try
            {
                ColorLine = m_ROI.ROIColor;
                PenLine = new Pen(ColorLine,LineWidth);
                PenLine.EndCap = System.Drawing.Drawing2D.LineCap.Custom;
                PenLine.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(10, 10, false);

                PenBorder = new Pen(ColorBorder,1);
                PenBorder.DashStyle = LineStyleBorder;

                if(CalcPoints())
                {
                    // DrawLines needs at least two points; fewer raise an ArgumentException that
                    // the catch below logs.
                    g.DrawLines(PenLine, m_DataPoints);
                }

                base.Draw(g);
            }
            catch(System.Exception exc)
            {
                SoftwarePatterns.DebugTracer tracer = new SoftwarePatterns.DebugTracer();
                tracer.Write(exc);
                tracer.Trace();
            }
        }
    }
}
