/*
 * Shows a single XY image as a 3D topography in an OpenGL window placed in the same display panel
 * as the standard 2D view, switching between the two. The constructor builds the OpenGL window
 * from the subject node's Topo3D input image, rotation, Z-stretch and 3D zoom entries. It then
 * wraps the window in an OpenGL decorator and registers an observer on the current image and the
 * Topo3D input image. Every observer update runs UpdateViewer. UpdateViewer shows the 3D window
 * only when the input image has X and Y and exactly two dimensions, no image is found under the
 * input element ID, and the license check passes. Otherwise the partition and the 2D display are
 * shown.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;

using VelmeTro.GUI;
using LASLife.Viewer.Decorator;
using LASLife.Process;
using CommonDataStructures.ROIs;
using CommonDataStructures.LUTs;
using SoftwarePatterns;
using TaldeVel;
using ImageProcessing;
using GUISubject;



namespace LASLife.Viewer
{
    /// <summary>
    /// Summary description for ViewerControlTopo3D.
    /// </summary>

    public class ViewerControlTopo3D : ViewerControlSingle
    {

        #region Subject Node

        // Viewer control subject node

        public class SubjectNode : ViewerControlSingle.SubjectNode
        {


            /// <summary>
            /// Extends the base viewer subject with two integer entries, both created with an
            /// initial value of 0.
            /// </summary>
            public SubjectNode() : base()
            {

                InitializeEntries();
            }

            private void InitializeEntries()
            {

                // The string passed to CreateEntry is the entry's name inside the subject.
                // Topo3DInputImageID is the image that UpdateViewer checks and UpdateDisplayLabel
                // names.
                Topo3DInputImageID = m_Subject.CreateEntry<int>("Topo3DInputImageID", 0);
                Topo3DInputChannelCount = m_Subject.CreateEntry<int>("Topo3DInputChannelCount", 0);
            }

            public ITSubjectEntry<int> Topo3DInputImageID;
            public ITSubjectEntry<int> Topo3DInputChannelCount;
        }

        #endregion

        // The observer
        private IObserver m_Observer;

        // The progress subject entry
        private ITSubjectEntry<double> m_EntryProgress;

        // OpenGL window
        private ViewerTopo3D m_Topo3D;

        // Decorator for the Topo3D window
        private LASLife.Viewer.Decorator.DecoratorOpenGL m_OpenGLDecorator;

        /// <summary>
        /// The base is built with no single-viewer flags. progress is kept in a field and also
        /// handed to the decorator together with the preview and cancel delegates.
        /// </summary>
        public ViewerControlTopo3D(ViewerControlTopo3D.SubjectNode viewerSubject,
                                    ProcessingActionDelegate invokePreview,
                                    ProcessingActionDelegate invokeCancel,
                                    ITSubjectEntry<double> progress)
            : base((ViewerControlSingle.SubjectNode)viewerSubject, EViewerControlSingleFlags.eNONE)
        {

            this.Name = "ViewerControlTopo3D";
            this.Text = "ViewerControlTopo3D";

            m_EntryProgress = progress;

            // OpenGL window init parameters

            Topo3DInitParams initParams = new Topo3DInitParams();
            // The cast always succeeds because the constructor parameter already has this
            // SubjectNode type. The entries themselves, not their current values, are handed to
            // the OpenGL window.
            initParams.Topo3DInputImageID = (m_ViewerSubject as ViewerControlTopo3D.SubjectNode).Topo3DInputImageID;
            initParams.Rotation = m_ViewerSubject.Rotation;
            initParams.StretchFactorZ = m_ViewerSubject.StretchFactorZ;
            initParams.Zoom = m_ViewerSubject.Zoom3D;


            // Create OpenGL window
            m_Topo3D = new ViewerTopo3D(initParams);
            m_Topo3D.Name = "OpenGLDisplay";

            // The decorator ties the OpenGL window to the 2D display and carries a command that
            // toggles the partition and the 3D window. It is created here but receives mouse
            // events only after UpdateViewer registers it.
            m_OpenGLDecorator = new DecoratorOpenGL(m_Topo3D, m_Display, m_ViewerSubject.Rotation,
                                        new CommandShowTopo3D(m_Partition, m_Topo3D),
                                        invokePreview, invokeCancel, progress);

            // The OpenGL window shares the display panel with the partition, so visibility alone
            // decides which view the user sees.
            m_DisplayAreaPanel.Controls.Add(m_Topo3D);

            // Standard observer
            m_Observer = SubjectManager.CreateObserver("ViewerControlTopo3D");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            // A change in either entry raises OnUpdateObserver. Only a change of the Topo3D input
            // also refreshes the title.
            m_Observer.Register(m_ViewerSubject.CurrentImageID);
            m_Observer.Register((m_ViewerSubject as ViewerControlTopo3D.SubjectNode).Topo3DInputImageID);

            // Check the image and the licence
            UpdateViewer();
        }

        /// <summary>
        /// Captures the OpenGL window only, whichever view is currently visible.
        /// </summary>
        public Bitmap GetBitmap()
        {
            return m_Topo3D.Snapshot();
        }

        /// <summary>
        /// Dispose resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            // Detaching the handler before disposing stops further OnUpdateObserver calls into
            // this control. Nulling each field makes a second Dispose call skip its block.
            if (m_Observer != null)
            {
                m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
                m_Observer.Dispose();
                m_Observer = null;
            }
            if (m_Topo3D != null)
            {
                m_Topo3D.Dispose();
                m_Topo3D = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Method to adjust viewer upon resizing
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The OpenGL window takes the partition's bounds so the 3D view covers the same area
            // as the 2D view. Invalidate followed by Update repaints it immediately instead of
            // waiting for the message queue.
            m_Topo3D.Bounds = m_Partition.Bounds;
            m_Topo3D.Invalidate();
            m_Topo3D.Update();
            m_DisplayAreaPanel.Refresh();
        }

        /// <summary>
        /// Update the Viewer title, so it shows the correct name of the image displayed there
        /// </summary>
        protected override void UpdateDisplayLabel()
        {
            // The title follows the Topo3D input image rather than the base class's current image.
            DisplayLabel = RetrieveImageName((m_ViewerSubject as ViewerControlTopo3D.SubjectNode).Topo3DInputImageID.Get());
        }

        /// <summary>
        /// Handle observer updates
        /// </summary>
        protected void OnUpdateObserver(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged((m_ViewerSubject as ViewerControlTopo3D.SubjectNode).Topo3DInputImageID))
            {
                UpdateDisplayLabel();
            }
            UpdateViewer();
        }

        /// <summary>
        /// Check the image and the licence
        /// </summary>
        private void UpdateViewer()
        {
            // Check if the image is 3-dimensional here
            bool bIs3D = false;
            // If no image is stored under the ID, ImgView is null and bIs3D stays false, so the 2D
            // view is shown.
            DMImage ImgView = DataManager.RetrieveImage((int)(m_ViewerSubject as ViewerControlTopo3D.SubjectNode).Topo3DInputImageID.Get());
            if (ImgView != null)
            {
                // For example, an image with DimX and DimY and two dimensions passes. An image
                // with X, Y and a third dimension fails the count check, and an image lacking X or
                // Y fails here.
                bIs3D = (ImgView.GetImageDescription().HasDimension(EDimIdentifier.DimX)
                    && ImgView.GetImageDescription().HasDimension(EDimIdentifier.DimY));
                bIs3D = bIs3D && (ImgView.GetImageDescription().NumberOfDimensions == 2);
            }

            //
            // If the mask is displayed in the side viewer, do not show the 3D viewer.
            //
            DMImage ImgMask = DataManager.RetrieveImage((int)m_ViewerSubject.InputElementID.Get());
            // Any one of three conditions falls back to 2D: not a plain XY image, an image present
            // under InputElementID, or a failed license. The decorator is unregistered from both
            // event sources only in the non-XY case.
            if (!bIs3D || ImgMask != null || !IsLicenseValid())
            {
                if (!bIs3D)
                {
                    m_Topo3D.EventProxy.Unregister(m_OpenGLDecorator);
                    m_Display.EventProxy.Unregister(m_OpenGLDecorator);
                }
                m_Topo3D.Hide();
                m_Partition.Show();
                m_Display.Show();
                return;
            }

            // The decorator receives mouse events from both the OpenGL window and the 2D display.
            // It is registered each time the 3D view is chosen.
            m_Topo3D.EventProxy.RegisterDecoratorWithEventSet(m_OpenGLDecorator, EDecoratorEventSet.eMouse);
            m_Display.EventProxy.RegisterDecoratorWithEventSet(m_OpenGLDecorator, EDecoratorEventSet.eMouse);


            // BringToFront keeps the OpenGL window above the other controls in the shared panel.
            m_Partition.Hide();
            m_Topo3D.Show();
            m_Topo3D.BringToFront();
        }

        /// <summary>
        /// Check the licence of the 3D module
        /// </summary>
        private bool IsLicenseValid()
        {
            // Returns true only after a full byte-for-byte match. Any exception is traced and
            // turns into false, including the ones thrown here for a failed decrypt or a mismatch.
            try
            {
                CommonDataStructures.License.LicenseHelper Helper = new CommonDataStructures.License.LicenseHelper();

                byte[] source = {
			        0x49, 0x6e, 0x20, 0x74, 0x68, 0x65, 0x20, 0x53,
			        0x68, 0x61, 0x64, 0x6f, 0x77, 0x20, 0x6f, 0x66,
			        0x20, 0x74, 0x68, 0x65, 0x20, 0x42, 0x6c, 0x61,
			        0x64, 0x65, 0x20, 0x62, 0x65, 0x67, 0x69, 0x6e,
			        0x73, 0x20, 0x68, 0x69, 0x73, 0x74, 0x6f, 0x72,
			        0x69, 0x63, 0x20, 0x64, 0x6f, 0x63, 0x75, 0x6d,
			        0x65, 0x6e, 0x74, 0x61, 0x72, 0x79, 0x20, 0x6a,
			        0x6f, 0x75, 0x72, 0x6e, 0x65, 0x79
			    };
                // dest has the reference buffer's length. The fixed bytes are copied into it, and
                // the license helper then decrypts it in place for the given module and version.
                byte[] dest = new byte[source.Length];
                dest.Initialize();
                byte[] src = {
			        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
			        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
			        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
			        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
			        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
			        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
			        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
			        0x00, 0x00, 0x00, 0x00, 0x00, 0x00
			    };
                Array.Copy(src, dest, src.Length);

                uint moduleId = 10030;
                uint versionId = 42;
                // A false return from Decrypt throws, so the catch block reports no license.
                if (!Helper.Decrypt(moduleId, versionId, dest, 0))
                {
                    throw new Exception("No License for 3D");
                }

                // The lengths match because dest was sized from source. The loop leaves by
                // throwing at the first differing byte.
                bool isValidLicense = (source.Length == dest.Length);
                for (int i = 0; i < source.Length && isValidLicense != false; ++i)
                {
                    isValidLicense = (source[i] == dest[i]);
                    if (!isValidLicense)
                        throw new Exception("Decrypted string is not same as source string!");
                }
            }
            catch (Exception exp)
            {
                DebugTracer trace = new DebugTracer();
                trace.Write(exp);
                trace.Trace();
                return false;
            }
            return true;
        }

        // Hide all images and show only topo
         public class CommandShowTopo3D : SoftwarePatterns.Command
        {
            private Control m_ControlToHide;		// Topo controls
            private Control m_ControlToShow;		// 'standard' view controls

            public CommandShowTopo3D(Control controlToHide, Control controlToShow)
            {
                m_ControlToHide = controlToHide;
                m_ControlToShow = controlToShow;
            }

            /// <summary>
            /// Hides the first control and shows the second if the first is visible or the second
            /// is hidden, then returns true. If either control is null, or the first is already
            /// hidden and the second already shown, nothing changes and it returns false.
            /// </summary>
            protected override bool DoCommand()
            {
                if (m_ControlToHide != null && m_ControlToShow != null)
                {
                    if (m_ControlToHide.Visible || !m_ControlToShow.Visible)
                    {
                        m_ControlToHide.Hide();
                        m_ControlToShow.Show();
                        return true;
                    }
                }
                return false;
            }
        }
    }

} // namespace LASLife.Viewer
