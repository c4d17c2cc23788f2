/*
 * Variant of the rectangle ROI creator that produces a dotted light-sea-green scaling rectangle.
 * On a left-button release after a drag, it builds a rectangle SingleROI named from the
 * "ID_ROIName_Scaling" resource string. It limits the ROI to one channel through the channel mask,
 * adds it to the ROI set and then resets the rubber band. Unlike the ellipse creator, it adds
 * without removing existing ROIs and does not switch the viewer into edit mode.
 */
using System;
using System.Drawing;
using CommonDataStructures;

using CommonDataStructures.ROIs;
using TaldeVel;
using ResLibrary;

namespace LASLife.Viewer.Decorator
{
    /// <summary>
    /// Summary description for CreatorScalingROIRectangle.
    /// </summary>
    internal class CreatorScalingROIRectangle : CreatorROIRectangle
    {
        public CreatorScalingROIRectangle(System.Windows.Forms.Control associatedControl, CommonDataStructures.ScaleTransform WorldTransformation, ulong AssociatedROISetID, SoftwarePatterns.ITSubjectEntry<EViewerROIMode> CurrentROIAction)
            :base(associatedControl, WorldTransformation, AssociatedROISetID, CurrentROIAction)
        {
            m_First = new PointF (0,0);
            m_RoiPoints = new PointF[4];
            m_WorldPoints = new PointF[4];
        }

        /// <summary>
        /// ROIRectCreator - DecoratorOnPaint.
        /// </summary>
	    public override void OnDecoratorPaint(object sender, System.Drawing.Graphics g)
	    {
		    base.OnDecoratorPaint (sender, g);

            // The preview uses the same colour, dot style and pen width that the finished ROI gets
            // below, so the rubber band matches the result.
            Pen pen = new Pen(Color.LightSeaGreen, 1.5f);
            pen.DashStyle=System.Drawing.Drawing2D.DashStyle.Dot;
		    g.DrawPolygon(pen, m_RoiPoints);
	    }

        ///<summary>
        ///virtual method OnMouseUp
        ///</summary>
        public override void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (e.Button != System.Windows.Forms.MouseButtons.Left)
                    return;

                //create rect
                CreateRectPoints (m_First, new PointF(e.X, e.Y));

                // A release at the anchor pixel, or with no ROI set, skips creation but still
                // resets the rubber band, repaints and updates the subjects.
                if( !m_First.Equals( new PointF(e.X, e.Y) ) && m_RoiSet != null)
                {
                    //create new single roi object
                    m_NewROI = new SingleROI(EROIType.eRect, EROIAction.eUnDefined, m_RoiSet.ROITransformType);
                    m_NewROI.Vertices = m_WorldPoints;
                    m_NewROI.Name = ResObj.Instance.GetString("ID_ROIName_Scaling");
                    m_NewROI.ROIColor = Color.LightSeaGreen;
                    m_NewROI.PenDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    m_NewROI.PenWidth = 1.5f;
                    m_NewROI.UseChannelMask = true;

                    //decide which channel to set in the channel offset
                    //if a live channel is active then we have to set the live channel
                    int liveChannel = -1;
                    int channelsInColorO = ViewerControlMultiple.SubjectNode.Instance.ChannelCount.Get();
                    int activeOffsetPartition = ViewerControlMultiple.SubjectNode.Instance.ActivePartitionIndex.Get();
                    int liveChannelOffset = (int)ViewerControlMultiple.SubjectNode.Instance.LiveAcquisitionChannelOffset.Get();
                    // Offsets at or beyond the channel count select the live acquisition channel,
                    // and smaller offsets fall back to the active partition. Example: with 3
                    // channels, an offset of 4 gives channel 4, while an offset of 1 gives the
                    // active partition index.
                    if ( liveChannelOffset >= channelsInColorO )
                        liveChannel = liveChannelOffset;
                    else
                        liveChannel = activeOffsetPartition;

                    m_NewROI.Channel = liveChannel;

                    m_RoiSet.Add (m_NewROI);
                }

                //establish background color / transparent
                m_First = new PointF (-1,-1);
                // Collapsing all corners onto (-1,-1) leaves a zero-size polygon for the next
                // paint.
                CreateRectPoints (m_First, m_First);
                m_AssociatedControl.Invalidate(); 
                m_AssociatedControl.Update(); 

                SoftwarePatterns.SubjectManager.Update();
            } catch (System.Exception x) {
                (new SoftwarePatterns.DebugTracer()).Write( x);
                (new SoftwarePatterns.DebugTracer()).Trace();
            }
        }	
    } // class CreatorScalingROIRectangle
} // namespace LASLife.Viewer.Decorator
