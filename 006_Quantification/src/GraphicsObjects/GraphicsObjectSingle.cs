/*
 * Extends the base with line, marker and border styling for an object drawn from a single ROI, and
 * takes the line colour from the ROI's colour at construction. It narrows SelectedIndex so a
 * vertex is reported only when the displayed points match the ROI's vertices, and draws the label
 * only for ungrouped objects.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using TaldeVel;
using CommonDataStructures.ROIs;

namespace Quantification.GraphicsObjects
{
	public abstract class GraphicsObjectSingle : GraphicsObjectBase
	{
		#region PublicMembers:

		public Color ColorLine;
		public Color ColorMarker;
		public Color ColorBorder;
		public DashStyle LineStyle;
		public DashStyle LineStyleBorder;

		public int LineWidth = 2;

		#endregion PublicMembers:

		#region ContructionDestruction:

        public GraphicsObjectSingle(ROI roi) : 
			base(roi)
		{
			ColorMarker = Color.White;
			ColorBorder = Color.White;
			LineStyle = DashStyle.Solid;
			LineStyleBorder = DashStyle.Dot;
			ColorLine = roi.ROIColor;

		}

		public override int SelectedIndex
		{
			get
			{
				int nIndex = base.SelectedIndex;

				// The marker index is returned only when the on-screen point count equals the
				// SingleROI vertex count, for example 4 and 4. With 5 points against 4 vertices it
				// returns -1. The cast requires m_ROI to be a SingleROI.
				if (DataPoints.GetLength(0) == ((SingleROI)m_ROI).Vertices.GetLength(0))
					return nIndex;
				else
					return -1;
			}
		}

        /// <summary>
        /// Unlike the base version, a grouped object here neither draws the label nor updates
        /// m_LabelRect.
        /// </summary>
        protected override void DrawLabel(Graphics g)
        {
            if (ROI != null && m_Transformation != null && !m_bGrouped)
            {
                try
                {
                    SizeF size = new SizeF(100.0F, 15.0F);
                    PointF startPoint = new PointF(0.0F, 0.0F);

                    ROIBounds boundsROI = ROI.TransformedBounds;
                    PointF[] boundsPoints = m_Transformation.TransWorldToScreen(boundsROI.BoundsRectPointArray);
                    PointF middlePoint = new PointF((boundsPoints[0].X + boundsPoints[1].X) / 2, (boundsPoints[1].Y + boundsPoints[2].Y) / 2);

                    m_LabelRect = new RectangleF(middlePoint, size);

                    g.DrawString(ROI.Name, FontLabelText, new SolidBrush(m_ROI.ROIColor), m_LabelRect);

                }
                catch
                {
                }
                
            }

        }

		#endregion ContructionDestruction:

		#region Methods:
		public override void Dispose()
		{
			base.Dispose();
		}
		#endregion Methods:
	}
}
