/*
 * Lets the user drag out an ellipse ROI with the left mouse button on a viewer control. Mouse down
 * stores the anchor point. Mouse move rebuilds the four shared corner points of the bounding box
 * and repaints, so OnDecoratorPaint draws a green rubber-band ellipse. Mouse up turns the final
 * box into ellipse vertices, maps them to world coordinates and adds a SingleROI to the associated
 * ROI set. After a completed drag the anchor and corners are reset, the annotation counter in the
 * viewer subject node goes up by one, and all subjects are updated.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures;
using Quantification.GraphicsObjects;
using CommonDataStructures.ROIs;
using TaldeVel;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// Creator Ellipse-constructionlines
	/// </summary>
	public class CreatorROIEllipse : BCreator
	{
		//point for first mouse position
		private PointF m_First;

		/// <summary>
		/// Constructor of class.
		/// </summary>
	    public CreatorROIEllipse(System.Windows.Forms.Control associatedControl, CommonDataStructures.ScaleTransform WorldTransformation, ulong AssociatedROISetID, ITSubjectEntry<EViewerROIMode> CurrentROIAction)
			: base(associatedControl, WorldTransformation, AssociatedROISetID, CurrentROIAction)
		{
			m_First = new PointF (0,0);
			// m_RoiPoints needs four entries because CreateRectPoints writes indices 0 to 3 and
			// OnDecoratorPaint reads them, even before the first drag.
			m_RoiPoints = new PointF[4];
			m_WorldPoints = new PointF[4];
		}

		/// <summary>
		/// OnEvent-Methods.
		/// </summary>
		public override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown (sender, e);
			if ( e.Button == System.Windows.Forms.MouseButtons.Left )
			{
				m_First = new PointF(e.X, e.Y);
				m_AssociatedControl.Invalidate(); 
				m_AssociatedControl.Update(); 
			}
		}

		/// <summary>
		/// OnEvent-Methods.
		/// </summary>
		public override void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove (sender, e);
			if ( e.Button == System.Windows.Forms.MouseButtons.Left )
			{
				// Dragging to any side of the anchor works because CreateRectPoints sorts the
				// corners by min and max.
				CreateRectPoints(m_First, new PointF(e.X, e.Y));
				m_AssociatedControl.Invalidate(); 
				m_AssociatedControl.Update(); 
			}
		}

        /// <summary>
        /// OnMouseUp
        /// </summary>
        public override void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // A release with another button, or at the exact anchor pixel (a click without a
                // drag), creates nothing and also skips the base handler.
                if( (e.Button != System.Windows.Forms.MouseButtons.Left) || (m_First.Equals( new PointF(e.X, e.Y))))
                    return;
                
                if (m_RoiSet == null)
                {
                    DebugSystem.Trace("No RoiSet in CreatorROIEllipse defined");
                    return;
                }

                //use rectangle method
                PointF[] pts = CreateRectPoints(m_First, new PointF(e.X, e.Y));

                // With corners (10,20),(50,20),(50,80),(10,80) this gives len 40, hwidth 60 and
                // middle (30,50), which are handed to the ellipse helper.
                float len = Math.Abs(pts[1].X - pts[0].X);
                float hwidth = Math.Abs(pts[3].Y - pts[0].Y);
                PointF middle = new PointF((pts[1].X + pts[0].X)/2, (pts[3].Y + pts[0].Y)/2);

                // TransformToWorldPoints returns null when no world transformation is set, and the
                // new ROI then gets those null vertices.
                m_WorldPoints = TransformToWorldPoints (GraphicsObjectEllipse.CreateEllipse(middle, len, hwidth));

                //Ellipse in die RoiList
                //create new single roi object
                if( !m_First.Equals( new PointF(e.X, e.Y) ) )
                {
                    SingleROI aSingleROI = null;

                    aSingleROI = new SingleROI(EROIType.eEllipse, EROIAction.eUnDefined, m_RoiSet.ROITransformType);
                    aSingleROI.Vertices = m_WorldPoints;

                    //add element
                    if (m_RoiSet.ROISetType.Equals(EROISetType.eFreehand))
                    {
                        m_RoiSet.Add (aSingleROI);
                    }
                    else
                    {
                        if (m_RoiSet.Count == 1)
                        {
                            // delete existing ROI, only one single ROI is allowed
                            m_RoiSet.RemoveAt (0);
                            m_RoiSet.Add (aSingleROI);
                        }
                        else
                            m_RoiSet.Add (aSingleROI);
                    }

                    //Annotation anders als normale ROIs:
                    if (m_RoiSet.ID == ROIRepository.ROISetID_Annotation)
                    {
                        aSingleROI.Name = "";
                        aSingleROI.ROIColor = SingleROI.DefaultAnnotationColour;
                    }
                    else
                    {
                        //Umswitchen in den Edit-Mode
                        m_CurrentROIAction.Set(EViewerROIMode.eEdit);
                    }
                }

                //establish background color / transparent
                m_First = new PointF (-1,-1);
                // Passing (-1,-1) twice collapses all four corners onto that point, so the next
                // paint draws an ellipse of zero width and height.
                CreateRectPoints (m_First, m_First);
                m_AssociatedControl.Invalidate(); 
                m_AssociatedControl.Update(); 

                //Tell parent control to update
                ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus.Set(ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus.Get()+1); //increment ann. # by one

                SoftwarePatterns.SubjectManager.Update( );

                // Reached only after a completed drag; every early return above bypasses the base
                // handler.
                base.OnMouseUp (sender, e);
            } catch (System.Exception x) {
                (new SoftwarePatterns.DebugTracer()).Write( x);
                (new SoftwarePatterns.DebugTracer()).Trace();
            }

        }	

		/// <summary>
		/// RoiRectCreator - DecoratorOnPaint.
		/// </summary>
		public override void OnDecoratorPaint(object sender, System.Drawing.Graphics g)
		{
			base.OnDecoratorPaint (sender, g);

			// The ellipse fills the box whose top-left is corner 0. Its width comes from corners 0
			// and 1 and its height from corners 0 and 3.
			float len = (float) Math.Abs(m_RoiPoints[1].X - m_RoiPoints[0].X);
			float hwidth = (float) Math.Abs(m_RoiPoints[3].Y - m_RoiPoints[0].Y);
			g.DrawEllipse(new Pen(Color.Green, 2), m_RoiPoints[0].X, m_RoiPoints[0].Y, len, hwidth);
		}
		
        /// <summary>
		/// Create the vertices for a rectangle, defines the 4 points 
		/// of the rubber rectangle (spannt den Rechteck auf, bzw. erzeugt ihn)
		/// </summary>
        protected PointF[] CreateRectPoints (PointF p1, PointF p2)
        {

            // Example: p1 (50,80) and p2 (10,20) give x 10, X 50, y 20 and Y 80. The corners
            // become (10,20),(50,20),(50,80),(10,80), starting top-left and running clockwise on
            // screen.
            float x = Math.Min(p1.X, p2.X);
            float X = Math.Max (p1.X, p2.X);
            float y = Math.Min(p1.Y, p2.Y);
            float Y = Math.Max (p1.Y, p2.Y);
            float width = X-x;
            float height = Y-y;
            m_RoiPoints[0] = new PointF(x     , y);
            m_RoiPoints[1] = new PointF(x+width , y);
            m_RoiPoints[2] = new PointF(x+width , y+height);
            m_RoiPoints[3] = new PointF(x       , y+height);

            // The shared field array itself is returned, so the caller and OnDecoratorPaint see
            // the same points, and the next call overwrites them.
            return m_RoiPoints;
        }


		/// <summary>
		/// Method for transform the roi vertices back to the world coordinates
		/// </summary>
		private PointF [] TransformToWorldPoints (PointF[] PixelData)
		{
			PointF [] WorldPointData = new PointF [PixelData.GetLength(0)];
			if (m_WorldTransformation != null)
			{
				int idx = 0;
				foreach (PointF p in PixelData)
					WorldPointData [idx++] = m_WorldTransformation.TransScreenToWorld(p);
                
				return WorldPointData;
			}
			else 
				return null;
		}

	} // class CreatorROIEllipse

}
