/*
 * Keeps an ellipse region of interest in the shared crosshair ROI set in step with the crosshair's
 * position and a diameter setting. An observer watches the position and diameter entries and moves
 * or rescales the ellipse when either changes. m_WorldToImageTransformation maps crosshair
 * coordinates into the image's physical extent, and it is rebuilt whenever the base class sets up
 * its world coordinates. After each rebuild, position and diameter are applied again.
 */
using System;
using TaldeVel;
using CommonDataStructures.ROIs;
using System.Drawing;
using CommonDataStructures;
using Quantification;
using Quantification.GraphicsObjects;
using System.Windows.Forms;
using GUISubject;

namespace LASLife.Viewer.Decorator
{
    public class DecoratorCrosshairROI : DecoratorCrosshair
    {
        /// <summary>
        /// Stays null when the repository has no crosshair ROI set, so every apply step checks it
        /// first.
        /// </summary>
        private SingleROI m_ROI;

        /// <summary>
        /// Uses a bottom-left Y origin, set in the constructor.
        /// </summary>
        ScaleTransform m_WorldToImageTransformation = new ScaleTransform();

        //Observerpattern
        private SoftwarePatterns.IObserver m_CrosshairObserver;
        /// <summary>
        /// Entry where the regions of interests diameter is stored
        /// </summary>
        private SoftwarePatterns.ITSubjectEntry<int> m_DiameterEntry;

        

        public DecoratorCrosshairROI(Control associatedControl, SoftwarePatterns.ITSubjectEntry<int> currentImageID, SoftwarePatterns.ITSubjectEntry<Point> positionEntry, SoftwarePatterns.ITSubjectEntry<int> ellipseDiameterEntry)
            : base(associatedControl, currentImageID, positionEntry)
        {
            m_DiameterEntry = ellipseDiameterEntry;

            m_WorldToImageTransformation.YStart = EnumYOrigin.Bottom;

            //Observerpattern
            m_CrosshairObserver = SoftwarePatterns.SubjectManager.CreateObserver("DecoratorCrosshairROI");
            m_CrosshairObserver.UpdateEvent += OnUpdateObserver;
            m_CrosshairObserver.Register(m_DiameterEntry);
            m_CrosshairObserver.Register(m_PositionEntry);


            ROISet roiSet;
            roiSet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Crosshair);
            if (roiSet != null)
            {
                // The first entry is reused only if it is a SingleROI. Otherwise a new, nearly
                // zero-sized ellipse at the origin is appended. Its non-zero width lets
                // ApplyDiameter divide by it.
                if ((roiSet.Count == 0) || (!(roiSet[0] is SingleROI)))
                {
                    m_ROI = new SingleROI(TaldeVel.EROIType.Ellipse, EROIAction.MOVE, EROITransformationType.SCALING_TRANSLATION);
                    m_ROI.Vertices = GraphicsObjectEllipse.CreateEllipse(new PointF(0, 0), 0.000001f, 0.000001f);
                    roiSet.Add(m_ROI);
                }
                else
                {
                    m_ROI = (SingleROI)roiSet[0];
                }

                //Initialize ROI
                ApplyDiameter();
                ApplyPosition();

            }

            

        }

        public override void Dispose()
        {
            base.Dispose();

            //Observerpattern
            if (m_CrosshairObserver != null)
            {
                // The handler is detached before disposal, and the field is nulled so a second
                // Dispose skips this block.
                m_CrosshairObserver.UpdateEvent-=OnUpdateObserver;
                m_CrosshairObserver.Dispose();
                m_CrosshairObserver = null;
            }

            
        }



        /// <summary>
        /// Called when one or more entrys of the observer were changed.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            //Position

            if (m_CrosshairObserver.HasEntryChanged(m_PositionEntry))
            {
                ApplyPosition();
            }

            //Ellipse Diameter
            if (m_CrosshairObserver.HasEntryChanged(m_DiameterEntry))
            {
                ApplyDiameter();
                // Invalidate followed by Update makes the control repaint at once instead of
                // waiting for the message queue.
                m_AssociatedControl.Invalidate();
                m_AssociatedControl.Update();
            }
        }


        private void ApplyPosition()
        {
            if (m_ROI!=null)
            {
                TaldeVel.ROITransformation currentTransfo = m_ROI.Transformation;
                
                // The entry's point is converted to world coordinates and becomes the ellipse's
                // translation.
                Point oldPosition = m_PositionEntry.Get();
                currentTransfo.Translation = m_WorldToImageTransformation.TransScreenToWorld(oldPosition);

                m_ROI.Transformation = currentTransfo;

            }
        }

        private void ApplyDiameter()
        {
            if (m_ROI != null)
            {
                TaldeVel.ROITransformation currentTransfo = m_ROI.Transformation;
                ROIBounds roiBounds = m_ROI.InitialBounds;

                RectangleF rect=roiBounds.BoundingRect;

                //Scaling is in image Coordinates, so take care of viewtransformation
               
                if (rect.Width != 0)
                {
                    // The scale is the diameter, converted as a horizontal length, divided by the
                    // initial width. For example, 10 world units over a width of 2 gives 5. With
                    // zero width, the previous XScale is kept.
                    currentTransfo.Scaling.XScale = (float)m_WorldToImageTransformation.TransScreenToWorldLenght_DX(m_DiameterEntry.Get()) / (float)m_ROI.InitialBounds.BoundingRect.Width;
                }

                // YScale copies XScale so the ellipse stays a circle.
                currentTransfo.Scaling.YScale = currentTransfo.Scaling.XScale;

                
                m_ROI.Transformation = currentTransfo;



            }
        }


        protected override void InitializeTransformationWorldCoords()
        {
            base.InitializeTransformationWorldCoords();

            DMImage image=DataManager.RetrieveImage(m_CurrentImageID.Get());
            if (image!=null)
            {
                DMImageDescription descr=image.GetImageDescription();
                // Each axis is centred on its length. For dimension 0 with Origin 0 and Length
                // 100, the rectangle starts at -50 and is 100 wide.
                m_WorldToImageTransformation.WorldCoordinates = new RectangleF((float)(-descr.GetDimDescription(0).Origin-descr.GetDimDescription(0).Length/2d),
                                                                                (float)(descr.GetDimDescription(1).Origin - descr.GetDimDescription(1).Length / 2d),
                                                                                (float)descr.GetDimDescription(0).Length,
                                                                                (float)descr.GetDimDescription(1).Length);
                // The drawing area is taken from m_ImageToScreenTransformation's world coordinates
                // as they stand after the base call.
                m_WorldToImageTransformation.DrawingArea=m_ImageToScreenTransformation.WorldCoordinates;
            }

            // The mapping has changed, so the stored position and diameter are converted again.
            ApplyPosition();
            ApplyDiameter();
               

        }



      


        
    }
}
