/*
 * Runs a baseline-adjust filter on the selected image and previews the result. The nested
 * SubjectNode holds two settings, the increase-dynamics flag and the required correction as an
 * int, which are shared with the baseline settings panel. An observer watches both settings and
 * the experiment tree's selected element. A selection change clears the temporary result and
 * re-checks whether the control can operate, while a settings change clears the result and
 * rearranges the child controls. CreateTempResultImage copies the current settings into the filter
 * before the base class runs it. Cancel, Reset and Apply act on the same filter instance and
 * entries.
 */
using LASLife.Modules;
using ChartControl;
using VelmeTro.GUI;
using ResLibrary;
using TaldeVel;
using SoftwarePatterns;
using System;
using System.Windows.Forms;
using GUISubject.SubjectNodes;
using ImageProcessing;
using DoubleViewerSubjectNode = LASLife.Viewer.ViewerControlDouble.SubjectNode;

namespace LASLife.Process
{
    public class ProcessControlBaselineFilters : ProcessControlWithViewer
    {
        IObserver m_Observer;

        #region (private) subject

        private SubjectNode m_ControlBaselineFiltersSubject;
        #endregion

        #region (private) control elements

        /// <summary>
        /// The panel of baseline settings
        /// </summary>
        LASLife.Modules.ModuleBaselineFilterSettings  m_ModuleBaselineFilterSettings;

        #endregion

        #region (private) filter

        /// <summary>
        /// The filter object used for baseline filter purposes
        /// </summary>
        private AdjustBaselineFilter m_AdjustBaselineFilter;

        /// <summary>
        /// the progress adapter to display the progress bar in the control
        /// </summary>
        private ProcessFilterProgressAdapter m_ProgressAdapter;

        private System.Threading.Mutex m_Mutex_CurrentlyActiveFilter = new System.Threading.Mutex();

        #endregion
        /// <summary>
        /// The entries are created in the base node's m_Subject under the name passed to the base
        /// constructor, and the base also supplies the Progress entry that the constructor uses.
        /// </summary>
        public class SubjectNode : ProcessControl.SubjectNode
        {
            /// <summary>
            /// the subject entries of this control
            /// </summary>
            public ITSubjectEntry<bool> IncreaseDynamics;
            public ITSubjectEntry<int> RequiredCorrection;

            public SubjectNode() : base("ProcessControlBaselineFilters") 
            {
                InitializeEntries();
            }
            
            /// <summary>
            /// Initialize the entries. The entries are created in the respective parents subject
            /// </summary>
            private void InitializeEntries()
            {
                // These defaults, false and 0, are the same values that Reset writes back.
                IncreaseDynamics = m_Subject.CreateEntry<bool>("BaselineIncreaseDynamics", false);
                RequiredCorrection = m_Subject.CreateEntry<int>("BaselineRequiredCorrection", 0);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ProcessControlBaselineFilters()
        {
            this.Name = "ProcessControlBaselineFilters";

            // create the subject node
            m_ControlBaselineFiltersSubject = new SubjectNode();

            m_AdjustBaselineFilter = new AdjustBaselineFilter();
            // The adapter connects the filter to this node's Progress entry, so the filter and the
            // node have to exist before it is built.
            m_ProgressAdapter = new ProcessFilterProgressAdapter(m_AdjustBaselineFilter, m_ControlBaselineFiltersSubject.Progress);
            
            // initialize observer for subjects
            m_Observer = SubjectManager.CreateObserver("ProcessControlBaselineFilters");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_ControlBaselineFiltersSubject.IncreaseDynamics);
            m_Observer.Register(m_ControlBaselineFiltersSubject.RequiredCorrection);
            // The selection is registered so that picking a different image in the tree triggers
            // re-verification in OnUpdateObserver.
            m_Observer.Register(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID);

            // init child controls
            m_ModuleBaselineFilterSettings = new ModuleBaselineFilterSettings(m_ControlBaselineFiltersSubject.RequiredCorrection, m_ControlBaselineFiltersSubject.IncreaseDynamics);

            // init base class. pass subject node and setting panel
            Initialize("ID_Process_Baseline_Adjust", m_ControlBaselineFiltersSubject, m_ModuleBaselineFilterSettings, true, true);
            
            // at startup verify selected image
            Operational = VerifyCurrentlySelectedImage();
        }

        protected override void Dispose(bool disposing)
        {
            // After the base class is disposed, the handler is detached and the observer and the
            // node are released, and both fields are nulled so a repeated Dispose skips them.
            base.Dispose(disposing);

            if (m_Observer != null)
            {
                m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
                m_Observer.Dispose();
                m_Observer = null;
            }
            if (m_ControlBaselineFiltersSubject != null)
            {
                m_ControlBaselineFiltersSubject.Dispose();
                m_ControlBaselineFiltersSubject = null;
            }
        }

        /// <summary>
        /// checks if the currently selected image is suitable for the current process control
        /// </summary>
        /// <returns></returns>
        protected override bool VerifyCurrentlySelectedImage()
        {
            return VerifyCurrentlySelectedImage(2, 1);
        }

        protected override DMImage CreateTempResultImage()
        {
            AdjustBaselineFilter.ParameterSet filterParams = new AdjustBaselineFilter.ParameterSet();
            // The int is cast straight to the enum without a range check, so, for example, a
            // stored 2 becomes (EBaselineCorrectionMethod)2 and the default 0 becomes the enum's
            // zero value.
            filterParams.CorrectionMethod = (EBaselineCorrectionMethod)m_ControlBaselineFiltersSubject.RequiredCorrection.Get();
            filterParams.IncreaseDynamics = m_ControlBaselineFiltersSubject.IncreaseDynamics.Get();

            // The parameters are assigned before the base overload receives the filter, so the
            // preview always uses the current settings.
            m_AdjustBaselineFilter.Parameters = filterParams;
            return CreateTempResultImage(m_AdjustBaselineFilter);
        }

        protected override void Cancel()
        {
            // The flag is set on the same filter instance that CreateTempResultImage passed to the
            // base class.
            m_AdjustBaselineFilter.StopExecution = true;
        }

        protected override void Reset()
        {
            m_ControlBaselineFiltersSubject.IncreaseDynamics.Set(false);
            m_ControlBaselineFiltersSubject.RequiredCorrection.Set(0);
            // The right display's input image ID is cleared as well, and the following
            // SubjectManager.Update publishes all three changes together.
            DoubleViewerSubjectNode.Instance.RightDisplay.InputImageID.Set(0);
            SubjectManager.Update();
        }

        protected override void Apply()
        {
            Apply("ID_ImageSuffix_Baseline");
        }

        private void OnUpdateObserver(object sender, System.EventArgs e)
        {
            if (m_Observer.HasEntryChanged(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID))
            {
                // The old preview belongs to the previous image, so it is dropped before the new
                // selection is checked.
                ResetTempResultImage();
			    Operational = VerifyCurrentlySelectedImage();
            }

            // Either setting alone invalidates the preview, because each one feeds into the filter
            // parameters.
            if (m_Observer.HasEntryChanged(m_ControlBaselineFiltersSubject.IncreaseDynamics) 
                || m_Observer.HasEntryChanged(m_ControlBaselineFiltersSubject.RequiredCorrection))
            { 
                ResetTempResultImage();
                RearrangeChildControls();
            }
        }
    }
}
