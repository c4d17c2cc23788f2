/*
 * Draws a dashed white rectangle, given in image pixel coordinates, over a viewer control. An
 * observer watches the current image ID. Whenever that ID changes or the control is resized, the
 * image-to-screen transformation is rebuilt from the image dimensions and the client area.
 * Painting maps the stored rectangle through that transformation, and Dispose detaches the
 * observer.
 */
using System;
using System.Drawing;
using CommonDataStructures;
using TaldeVel;
using SoftwarePatterns;
using GUISubject;

namespace LASLife.Viewer.Decorator
{
    /// <summary>
    /// A decorator for drawing a rectangle into the image
    /// </summary>
    public class DecoratorRectangle : BDecorator
    {
        private SoftwarePatterns.IObserver         m_Observer;
        private SoftwarePatterns.ISubjectEntry     m_CurrentImageID;
        /// <summary>
        /// Keeps its default settings until InitializeTransformation finds a DMImage for the
        /// current ID.
        /// </summary>
        private CommonDataStructures.ScaleTransform m_ImageToScreenTransformation = new CommonDataStructures.ScaleTransform();


        /// <summary>
        /// Defaults to a one-pixel rectangle at the image origin until Rectangle is set.
        /// </summary>
        private System.Drawing.Rectangle            m_Rectangle = new System.Drawing.Rectangle(0,0,1,1);   

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="associatedControl"></param>
        /// <param name="currentImageID"></param>
        public DecoratorRectangle(System.Windows.Forms.Control associatedControl, SoftwarePatterns.ISubjectEntry currentImageID)
            :base(associatedControl)
        {
            m_CurrentImageID = currentImageID;

            m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("DecoratorRectangle");
            m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);
            // Update events arrive for any registered change; OnUpdateObserver reacts only when
            // the image ID entry changed.
            m_Observer.Register(m_CurrentImageID);

            InitializeTransformation();
        }

        /// <summary>
        /// Releases all resources used by this BDecorator.
        /// </summary>
        override public void Dispose()
        {
            base.Dispose ();

            if (m_Observer != null)
            {
                // A new delegate instance still removes the earlier subscription, because
                // delegates compare equal by target and method. The null check and reset let
                // Dispose run more than once.
                m_Observer.UpdateEvent -= new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);

                ((System.IDisposable)m_Observer).Dispose();
                m_Observer = null;
            }
        }

        /// <summary>
        /// The rectangle in image space, to be drawn.
        /// </summary>
        public System.Drawing.Rectangle Rectangle
        {
            get
            {
                return m_Rectangle;
            }
            set
            {
                m_Rectangle = value;
                m_AssociatedControl.Invalidate();
                m_AssociatedControl.Update();
            }
        }

        /// <summary>
        /// Inits the image to screen transformation.
        /// </summary>
        private void InitializeTransformation()
        {
            TaldeVel.DMObject rootobj = null;

            try
            {
                // A DMException leaves rootobj null, so the transformation keeps its previous
                // settings.
                rootobj = DataManager.Instance.Factory.GetElement( (int) m_CurrentImageID.Get() );
            } catch (TaldeVel.DMException e) 
            {
                (new SoftwarePatterns.DebugTracer()).Write(e);
                (new SoftwarePatterns.DebugTracer()).Trace();
            }

            if (rootobj != null && rootobj is TaldeVel.DMImage)
            {
                TaldeVel.DMImageDescription imdesc = ((TaldeVel.DMImage)rootobj).GetImageDescription();

                m_ImageToScreenTransformation.DrawingArea = (System.Drawing.RectangleF) m_AssociatedControl.ClientRectangle;
                m_ImageToScreenTransformation.YStart = CommonDataStructures.EnumYOrigin.Top;
                // World coordinates span the element counts of the first two image dimensions,
                // with y counted down from the top. For a 512 by 512 image, the default rectangle
                // (0,0,1,1) covers 1/512 of the client area in each direction.
                m_ImageToScreenTransformation.WorldCoordinates = new System.Drawing.RectangleF(0.0f, 0.0f, imdesc.GetDimDescription(0).NumberOfElements, imdesc.GetDimDescription(1).NumberOfElements);
            }
            if (rootobj != null)
            {
                // The fetched element is disposed whether or not it was an image.
                rootobj.Dispose();
            }
        }

        private void OnUpdateObserver(object sender, System.EventArgs e)
        {
            if (m_Observer.HasEntryChanged(m_CurrentImageID))
            {
                InitializeTransformation();
            }
        }

        /// <summary>
        /// Decorator draw callback.
        /// </summary>

        override public void OnDecoratorPaint(object sender, System.Drawing.Graphics g)
        {
            // The screen rectangle is recomputed on every paint, so a new Rectangle value or a
            // rebuilt transformation shows on the next repaint.
            System.Drawing.Rectangle screenrect = m_ImageToScreenTransformation.TransWorldToScreen(m_Rectangle);

            Pen pen = new Pen(Color.White, 1.0f);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            pen.DashCap = System.Drawing.Drawing2D.DashCap.Flat;
            g.DrawRectangle(pen, screenrect);
        }

        /// <summary>
        /// Needs special handling.
        /// </summary>
        override public void OnResize(object sender, System.EventArgs e)
        {
            // The drawing area is taken from the client rectangle, so a resize needs a rebuild
            // before the next paint.
            InitializeTransformation();
        }
    }
}
