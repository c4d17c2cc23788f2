/*
 * Offers a distance transform of the image selected in the experiment tree, as a processing tool
 * with a single viewer. A nested subject node holds the parameter entry that the settings module
 * edits. An observer watches that entry and the tree selection, and on either change it clears the
 * preview so the viewer shows the current input again. When the base class asks for a temporary
 * result, CreateTempResultImage runs a newly made filter on the viewer's current image and returns
 * its output, or null after a failure. Apply names the result after the last image name read in
 * the observer, or by suffix alone while none was read.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SoftwarePatterns;
using GUISubject;
using GUISubject.SubjectNodes;
using TaldeVel;
using ImageProcessing;
using ImageConversion;
using VelmeTro.GUI;
using CommonDataStructures.License;
using LASLife.Modules;

namespace LASLife.Process
{
    /// <summary>
    /// Summary description for ProcessControlDistanceTransform.
    /// </summary>
    public class ProcessControlDistanceTransform : ProcessControlWithSingleViewer
    {
        #region Members

        /// <summary>
        /// Raises OnUpdateObserver when TopoParameters or the tree selection changes; Dispose
        /// unhooks and disposes it.
        /// </summary>
        private IObserver m_Observer;
        private SubjectNode m_ProcessControlDistanceTransformSubject;
        /// <summary>
        /// Settings module bound to the TopoParameters entry, so edits made in it reach the
        /// observer.
        /// </summary>
        private ModuleTopoControl m_ModuleTopoControl;
        /// <summary>
        /// Holds the filter made by the latest CreateTempResultImage call; Cancel sets the stop
        /// flag on this one.
        /// </summary>
        private DistanceTransformFilter m_DistanceTransformFilter;
        /// <summary>
        /// Links the running filter's progress to the subject's Progress entry; a new adapter is
        /// made for each run.
        /// </summary>
        private ProcessFilterProgressAdapter m_ProgressAdapter;
        /// <summary>
        /// Stays empty until OnUpdateObserver sees a nonzero current image id; while empty, Apply
        /// uses the overload that takes only the suffix.
        /// </summary>
        private String mImageName = "";

        #endregion
        #region Subject structure

        /// <summary>
        /// Adds the TopoParameters entry to the base process subject, under the node name given to
        /// the base constructor.
        /// </summary>
        public class SubjectNode : ProcessControl.SubjectNode
        {
            public ITSubjectEntry<TopoFilter.ParameterSet> TopoParameters;

            public SubjectNode()
                : base("ProcessControlDistanceTransform")
            {
                InitializeEntries();
            }

            private void InitializeEntries()
            {
                TopoParameters = m_Subject.CreateEntry<TopoFilter.ParameterSet>("TopoParameters", new TopoFilter.ParameterSet());
            }
        }

        #endregion

        #region Constructor

        public ProcessControlDistanceTransform()
        {
            this.Name = "ProcessControlDistanceTransform";

            // The subject must exist before the observer registers its entry and before the module
            // binds to it.
            m_ProcessControlDistanceTransformSubject = new SubjectNode();

            m_Observer = SubjectManager.CreateObserver("ProcessControlDistanceTransform");
            m_Observer.Register(m_ProcessControlDistanceTransformSubject.TopoParameters);
            m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
            // The handler is hooked only after both entries are registered.
            m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);

            m_ModuleTopoControl = new ModuleTopoControl(m_ProcessControlDistanceTransformSubject.TopoParameters);

            // Passes true for the preview button and false for cancellation, the same parameter
            // order as the Initialize override in the 3D tool.
            Initialize("ID_Process_DistanceTransformFilter", m_ProcessControlDistanceTransformSubject, m_ModuleTopoControl, true, false);

            // The tool is enabled only if the currently selected image passes the check.
            Operational = Operational = VerifyCurrentlySelectedImage();

        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (m_Observer != null)
            {
                m_Observer.UpdateEvent -= new ObserverUpdateHandler(this.OnUpdateObserver);
                m_Observer.Dispose();
                m_Observer = null;
            }

            if (m_ProcessControlDistanceTransformSubject != null)
            {
                m_ProcessControlDistanceTransformSubject.Dispose();
                m_ProcessControlDistanceTransformSubject = null;
            }
        }

        #endregion

        #region Initialization

        protected override bool VerifyCurrentlySelectedImage()
        {
            // Delegates to the base check with the arguments 2 and 1.
            return VerifyCurrentlySelectedImage(2, 1);

        }

        #endregion

        #region Operations

        protected override DMImage CreateTempResultImage()
        {
            DMImage tempResultImage = null;
            // The filter gets a newly made parameter set; the TopoParameters entry is not read
            // here.
            DistanceTransformFilter.ParameterSet distTransfFilterParameterSet = new DistanceTransformFilter.ParameterSet();

            try
            {
                m_DistanceTransformFilter = new DistanceTransformFilter();
                m_DistanceTransformFilter.Parameters = distTransfFilterParameterSet;

                // Retrieve the current image for the processing
                DMObject element = DataManager.Instance.Factory.GetElement(m_ViewerSubject.CurrentImageID.Get());
                // If the current element is missing or is not an image, no input is set before the
                // filter runs.
                if (element != null && element is DMImage)
                {
                    m_DistanceTransformFilter.InputImage = (IImage)(element as DMImage);
                }

                // The adapter is created before GenerateOutputData so progress is reported during
                // the run.
                m_ProgressAdapter = new ProcessFilterProgressAdapter(m_DistanceTransformFilter, m_ProcessControlDistanceTransformSubject.Progress);

                m_DistanceTransformFilter.GenerateOutputData();
                tempResultImage = (DMImage)m_DistanceTransformFilter.OutputImage;
            }
            catch (DMException dmException)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(dmException);
                tracer.Trace();
            }
            catch (Exception ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();

                RALVONOMessageBox.Show("Image processing failed." + Environment.NewLine + "Details: " + ex.Message);
            }

            // Null whenever the run threw before an output image was read.
            return tempResultImage;
        }

        protected override void Cancel()
        {
            m_DistanceTransformFilter.StopExecution = true;
            // Pushes pending subject changes after the stop flag is set.
            SubjectManager.Update();
        }

        protected override void Reset()
        {
            // Set default function parameters
            m_ProcessControlDistanceTransformSubject.TopoParameters.Set(new DistanceTransformFilter.ParameterSet());
            // Parameters are reset first, so the cleared preview and the update that follows see
            // the defaults.
            ResetTempResultImage();
            SubjectManager.Update();
        }

        protected override void ResetTempResultImage()
        {
            base.ResetTempResultImage();
            // Points the display back at the unprocessed current image.
            m_ViewerSubject.Display.InputImageID.Set(m_ViewerSubject.CurrentImageID.Get());
            // Incrementing the status counter marks the display as changed even when the image id
            // is the same as before.
            m_ViewerSubject.Display.InputImageStatus.Set(m_ViewerSubject.Display.InputImageStatus.Get() + 1);
            SubjectManager.Update();
        }

        protected override void Apply()
        {
            // Uses the cached name when one was read; otherwise only the suffix resource is
            // passed.
            if (0 != mImageName.Length)
            {
                Apply(mImageName, "ID_ImageSuffix_Topo");
            }
            else
            {
                Apply("ID_ImageSuffix_Topo");
            }
        }

        #endregion

        #region Events

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // Any parameter change makes the existing preview stale.
            if (m_Observer.HasEntryChanged(m_ProcessControlDistanceTransformSubject.TopoParameters))
            {
                ResetTempResultImage();
            }
            
            if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
            {
                // A new selection clears the preview, and the following line decides again whether
                // the tool can run.
                ResetTempResultImage();

                Operational = VerifyCurrentlySelectedImage();
            }

			// Check if image id is 0, prevent possible exception in DMObject.Query()
            int iCurrentSelectedNode = m_ViewerSubject.CurrentImageID.Get();
			if( iCurrentSelectedNode != 0)
            {                    
                DMImage image = DataManager.RetrieveImage(iCurrentSelectedNode);
                // Caches the name for Apply; it is refreshed on every observer update while the id
                // is nonzero.
                mImageName = image.GetName();
            }
        }

        #endregion
    }
}
