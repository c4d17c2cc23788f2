/*
 * Previews and applies one of four morphological operations (erode, dilate, open or close), chosen
 * by an integer entry and driven by a kernel parameter set. Each control owns its own SubjectNode
 * holding those two entries. The settings module edits them, and the observer watches them
 * together with the tree selection. Every preview builds a new MorphologicalFilter for the chosen
 * type, wires a new progress adapter to it, copies in the kernel parameters and runs it. Apply
 * picks the output image suffix from the same type value.
 */
using System;
using System.Windows.Forms;
using CommonDataStructures;
using ImageProcessing;
using ImageConversion;
using SoftwarePatterns;
using LASLife.GUI;
using GUISubject;
using LASLife.Modules;
using ResLibrary;

namespace LASLife.Process
{
    public class ProcessControlMorphFilters : ProcessControlWithViewer
    {
        private IObserver m_Observer;
        /// <summary>
        /// A per-instance node, created in the constructor and disposed in Dispose.
        /// </summary>
        private SubjectNode m_ProcessControlMorphFiltersSubject;
        private ModuleMorphologicalFilterSettings m_ModuleMorphFilterSettings;

        /// <summary>
        /// Replaced on every preview, so Cancel acts on whichever filter was built last.
        /// </summary>
        private MorphologicalFilter m_MorphFilter;

        /// <summary>
        /// Rebuilt with each new filter so that progress reports come from the current one.
        /// </summary>
        private ProcessFilterProgressAdapter m_ProgressAdapter;

        public ProcessControlMorphFilters()
        {
            Name = "ProcessControlMorphFilters";
            m_ProcessControlMorphFiltersSubject = new SubjectNode();

            m_Observer = SubjectManager.CreateObserver("ProcessControlMorphFilters");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_ProcessControlMorphFiltersSubject.KernelFilterParameterSet);
            m_Observer.Register(m_ProcessControlMorphFiltersSubject.RequiredFilter);
            m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

            // The settings module receives the same two entries the observer watches, so edits
            // made there reach OnUpdateObserver.
            m_ModuleMorphFilterSettings = new ModuleMorphologicalFilterSettings(
                m_ProcessControlMorphFiltersSubject.RequiredFilter, m_ProcessControlMorphFiltersSubject.KernelFilterParameterSet);

            Initialize("ID_Process_Morphological_Filters", m_ProcessControlMorphFiltersSubject, m_ModuleMorphFilterSettings, true, true);

            Operational = VerifyCurrentlySelectedImage();
        }

        protected override void Dispose( bool disposing )
        {
            base.Dispose(disposing);

            if( m_Observer != null )
            {
                m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
                m_Observer.Dispose();
                m_Observer = null;
            }
            // The node is owned by this control, so it is disposed and cleared after the observer
            // that watched it.
            if (m_ProcessControlMorphFiltersSubject != null)
            {
                m_ProcessControlMorphFiltersSubject.Dispose();
                m_ProcessControlMorphFiltersSubject = null;
            }
        }

        protected override bool VerifyCurrentlySelectedImage()
        {
            return base.VerifyCurrentlySelectedImage( 2, 1 );
        }

        protected override TaldeVel.DMImage CreateTempResultImage()
        {
            // The stored int is cast to EMorphTransformationType. A value matching none of the
            // four cases leaves m_MorphFilter as it was before this call.
            switch ((EMorphTransformationType)m_ProcessControlMorphFiltersSubject.RequiredFilter.Get())
            {
                case EMorphTransformationType.Erode:
                    m_MorphFilter = new MorphologicalFilter(EMorphTransformationType.Erode);
                    break;
                case EMorphTransformationType.Dilate:
                    m_MorphFilter = new MorphologicalFilter(EMorphTransformationType.Dilate);
                    break;
                case EMorphTransformationType.Open:
                    m_MorphFilter = new MorphologicalFilter(EMorphTransformationType.Open);
                    break;
                case EMorphTransformationType.Close:
                    m_MorphFilter = new MorphologicalFilter(EMorphTransformationType.Close);
                    break;
            }
            // Created after the switch because it must wrap the filter that was just built.
            m_ProgressAdapter = new ProcessFilterProgressAdapter(m_MorphFilter, m_ProcessControlMorphFiltersSubject.Progress);
            // Kernel parameters are copied in at run time, so edits made after a preview only take
            // effect on the next one.
            m_MorphFilter.Parameters = m_ProcessControlMorphFiltersSubject.KernelFilterParameterSet.Get();
            return CreateTempResultImage(m_MorphFilter);
        }

        protected override void Cancel()
        {
            m_MorphFilter.StopExecution = true;
        }

        protected override void Reset()
        {
            // Restores a default kernel parameter set but keeps the chosen operation type. It then
            // clears the preview and pushes the change to observers.
            m_ProcessControlMorphFiltersSubject.KernelFilterParameterSet.Set(new KernelFilter.ParameterSet());
            ResetTempResultImage();
            SubjectManager.Update();
        }

        protected override void Apply()
        {
            // Each operation type has its own suffix resource; a value outside the four cases
            // applies nothing.
            switch ((EMorphTransformationType)m_ProcessControlMorphFiltersSubject.RequiredFilter.Get())
            {
                case EMorphTransformationType.Erode:
                    Apply("ID_ImageSuffix_Erosion");
                    break;
                case EMorphTransformationType.Dilate:
                    Apply("ID_ImageSuffix_Dilation");
                    break;
                case EMorphTransformationType.Open:
                    Apply("ID_ImageSuffix_Open");
                    break;
                case EMorphTransformationType.Close:
                    Apply("ID_ImageSuffix_Close");
                    break;
            }
        }

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // A selection change clears the preview and re-checks the image. A parameter or type
            // change only clears the preview.
            if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
            {
                ResetTempResultImage();
                Operational = VerifyCurrentlySelectedImage();
            }
            if ( m_Observer.HasEntryChanged( m_ProcessControlMorphFiltersSubject.KernelFilterParameterSet ) ||
                 m_Observer.HasEntryChanged( m_ProcessControlMorphFiltersSubject.RequiredFilter ) )
            {
                ResetTempResultImage();
            }
        }

        public class SubjectNode : ProcessControl.SubjectNode
        {
            public ITSubjectEntry<KernelFilter.ParameterSet> KernelFilterParameterSet;

            public ITSubjectEntry<int> RequiredFilter;

            public SubjectNode()
                : base("ProcessControlMorphFilters")
            {
                InitializeEntries();
            }

            private void InitializeEntries()
            {
                // Both entries start from defaults: a new parameter set, and filter type 0.
                KernelFilterParameterSet = m_Subject.CreateEntry<KernelFilter.ParameterSet>(
                   "KernelFilterParameterSet", new KernelFilter.ParameterSet());

                RequiredFilter = m_Subject.CreateEntry<int>("MorphologicalFilterRequiredFilter", 0);
            }
        }
    }
}
