/*
 * Lets the user draw a rectangular ROI on a viewer control by dragging with the left button. Mouse
 * down stores the screen anchor. Each move rebuilds the four screen corners, and their world-space
 * copies, from the anchor to the cursor, and the paint hook outlines those corners in green. On
 * release, a real drag becomes a rectangle ROI whose vertices are the world-space corners. It is
 * added to the associated ROI set with set-specific styling and a follow-up viewer mode, after
 * which the preview is collapsed and the subject node's annotation counter is bumped.
 */
using System;
using System.Text;
using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using TaldeVel;
using ResLibrary;

namespace LASLife.Viewer.Decorator
{
    public class CreatorROIRectangle : BCreator
    {
        /// <summary>
        /// Screen-space anchor of the current drag; it is reset to (-1,-1) after each left-button
        /// release.
        /// </summary>
        protected System.Drawing.PointF m_First;
        /// <summary>
        /// Last ROI built on release; the field still refers to it after it has been handed to the
        /// ROI set.
        /// </summary>
        protected SingleROI m_NewROI;

        public CreatorROIRectangle(System.Windows.Forms.Control associatedControl, ScaleTransform WorldTransformation,
                                   UInt64 AssociatedROISetID, ITSubjectEntry<EViewerROIMode> CurrentROIAction)
            :
            base(associatedControl, WorldTransformation, AssociatedROISetID, CurrentROIAction)
        {
            m_First = new System.Drawing.PointF(0, 0);
            // Both arrays hold exactly four corners, and CreateRectPoints overwrites them in place
            // on every call, so their length must stay 4.
            m_RoiPoints = new System.Drawing.PointF[4];
            m_WorldPoints = new System.Drawing.PointF[4];
        }

        #region IMouseInteraction Members

        public override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Only the left button starts a drag; Invalidate followed by Update repaints at
                // once instead of waiting for the message queue.
                m_First = new System.Drawing.PointF(e.X, e.Y);
                m_AssociatedControl.Invalidate();
                m_AssociatedControl.Update();
            }
        }

        public override void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Moves without the left button held leave the preview unchanged.
                CreateRectPoints(m_First, new System.Drawing.PointF(e.X, e.Y));
                m_AssociatedControl.Invalidate();
                m_AssociatedControl.Update();
            }
        }

        public override void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Releases of other buttons return here, before the base handler and the subject
                // update further down.
                if (e.Button != System.Windows.Forms.MouseButtons.Left) return;

                CreateRectPoints(m_First, new System.Drawing.PointF(e.X, e.Y));
                // A release at the press point (a click without drag) creates no ROI, and nothing
                // is created without an associated set; the cleanup and counter update below still
                // run in both cases.
                if (!m_First.Equals(new System.Drawing.PointF(e.X, e.Y)) && m_RoiSet != null)
                {

                    m_NewROI = new SingleROI(EROIType.eROIRect, EROIAction.eAll, m_RoiSet.ROITransformType);
                    m_NewROI.Vertices = m_WorldPoints;

                    // Bleaching sets collect any number of rectangles; any other set that holds
                    // exactly one ROI has it replaced, and sets with zero or several ROIs get the
                    // new one appended.
                    if (m_RoiSet.ROISetType.Equals(EROISetType.eBleaching))
                    {
                        m_RoiSet.Add(m_NewROI);
                    }
                    else if (m_RoiSet.Count == 1)
                    {
                        m_RoiSet.RemoveAt(0);
                        m_RoiSet.Add(m_NewROI);
                    }
                    else m_RoiSet.Add(m_NewROI);

                    // The set ID decides the styling and the next viewer mode: annotation and
                    // scaling sets keep the current mode, the confocal zoom-in set stays in
                    // rectangle creation so another one can be drawn, and every other set switches
                    // to edit mode.
                    if (m_RoiSet.ID == ROIRepository.ROISetID_Annotation)
                    {
                        m_NewROI.Name = "";
                        m_NewROI.ROIColor = SingleROI.DefaultAnnotationColour;
                    }
                    else if(m_RoiSet.ID == ROIRepository.ROISetID_ROIScaling)
                    {
                        m_NewROI.Name = ResObj.Instance.GetString("ID_ROIName_Scaling");
                        m_NewROI.ROIColor = System.Drawing.Color.LightSeaGreen;
                        m_NewROI.PenDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        m_NewROI.PenWidth = 1.5f;
                        // Scaling ROIs are tied to the partition that is active in the shared
                        // subject node at release time.
                        m_NewROI.Channel = ViewerControlMultiple.SubjectNode.Instance.ActivePartitionIndex.Get();
                    }
                    else if (m_RoiSet.ID == ROIRepository.ROISetID_ConfocalZoomIn)
                    {
                        m_CurrentROIAction.Set(EViewerROIMode.eCreateRectangle);
                    }
                    else m_CurrentROIAction.Set(EViewerROIMode.eEdit);
                }
                // Collapsing both corners onto (-1,-1) shrinks the green preview to a single
                // point.
                m_First = new System.Drawing.PointF(-1, -1);
                CreateRectPoints(m_First, m_First);
                m_AssociatedControl.Invalidate();
                m_AssociatedControl.Update();

                // update subject node
                ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus.Set(ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus.Get() + 1);
                // The annotation counter is bumped on every left release, including clicks that
                // made no ROI, and SubjectManager.Update is called only after both the ROI set and
                // the counter have changed.
                SubjectManager.Update();

                base.OnMouseUp(sender, e);
            }
            catch (Exception ex)
            {
                DebugTracer d = new DebugTracer();
                d.Write(ex);
                d.Trace();
            }
        }

        #endregion

        #region IPaintDecorator Members

        public override void OnDecoratorPaint(object sender, System.Drawing.Graphics g)
        {
            base.OnDecoratorPaint(sender, g);

            // Outlines the four screen corners last written by CreateRectPoints, using a 2-pixel
            // green pen.
            g.DrawPolygon(new System.Drawing.Pen(System.Drawing.Color.Green, 2), m_RoiPoints);
        }

        #endregion

        #region private interface

        /// <summary>
        /// Sorts the two points into min/max bounds so the corners run top-left, top-right,
        /// bottom-right, bottom-left in screen coordinates whatever the drag direction; e.g.
        /// p1=(30,40) and p2=(10,5) give (10,5), (30,5), (30,40), (10,40). Screen corners are
        /// always written; without a world transformation null is returned and m_WorldPoints keeps
        /// its previous contents.
        /// </summary>
        protected System.Drawing.PointF[] CreateRectPoints(System.Drawing.PointF p1, System.Drawing.PointF p2)
        {
            float minX, maxX, minY, maxY;
            
            minX = Math.Min(p1.X, p2.X);
            maxX = Math.Max(p1.X, p2.X);
            minY = Math.Min(p1.Y, p2.Y);
            maxY = Math.Max(p1.Y, p2.Y);

            float width = maxX - minX, height = maxY - minY;
            m_RoiPoints[0] = new System.Drawing.PointF(minX, minY);
            m_RoiPoints[1] = new System.Drawing.PointF(minX + width, minY);
            m_RoiPoints[2] = new System.Drawing.PointF(minX + width, minY + height);
            m_RoiPoints[3] = new System.Drawing.PointF(minX, minY + height);

            if (m_WorldTransformation == null)
                return null;
            else
            {
                int i = 0;

                foreach (System.Drawing.PointF vertex in m_RoiPoints)
                {
                    // Each screen corner is mapped in the same order, so world vertex i matches
                    // preview corner i.
                    m_WorldPoints[i] = m_WorldTransformation.TransScreenToWorld(vertex);
                    i++;
                }
                return m_WorldPoints;
            }
        }

        #endregion
    }
}
