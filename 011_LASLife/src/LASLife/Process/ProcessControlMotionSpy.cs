/*
 * Runs two filters in a chain for each preview. MotionFilter produces an image, which becomes the
 * MotionInputImage of MotionOverlayFilter, and the overlay's output is the preview. The control
 * owns a SubjectNode with one overlay parameter set; the settings module edits it, and the
 * observer watches it together with the tree selection. Both filters and the progress adapter are
 * created once and reused across previews.
 */
using System;
using System.Windows.Forms;
using CommonDataStructures;
using ImageProcessing;
using ImageConversion;
using SoftwarePatterns;
using GUISubject;
using LASLife.Modules;
using ResLibrary;

namespace LASLife.Process
{
    public class ProcessControlMotionSpy : ProcessControlWithViewer
    {
        private IObserver m_Observer;
        private SubjectNode m_ProcessControlMotionSpySubject;
        private ModuleMotionFilterSettings m_ModuleMotionFilterSettings;

        private MotionFilter m_MotionFilter;
        private MotionOverlayFilter m_MotionOverlayFilter;

        private ProcessFilterProgressAdapter m_ProgressAdapter;

        public ProcessControlMotionSpy()
        {
            Name = "ProcessControlMotionSpy";
            m_ProcessControlMotionSpySubject = new SubjectNode();
            m_MotionFilter = new MotionFilter();
            m_MotionOverlayFilter = new MotionOverlayFilter();
            // Progress is reported only from MotionFilter; the overlay stage has no adapter.
            m_ProgressAdapter = new ProcessFilterProgressAdapter(m_MotionFilter, m_ProcessControlMotionSpySubject.Progress);

            m_Observer = SubjectManager.CreateObserver("ProcessControlMotionSpy");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_ProcessControlMotionSpySubject.MotionOverlayFilterParameterSet);
            m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
            // The settings module gets the same entry the observer watches, so its edits clear the
            // preview.
            m_ModuleMotionFilterSettings = new ModuleMotionFilterSettings(m_ProcessControlMotionSpySubject.MotionOverlayFilterParameterSet);

            Initialize("ID_Process_MotionSpy", m_ProcessControlMotionSpySubject, m_ModuleMotionFilterSettings, true, true);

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
            if (m_ProcessControlMotionSpySubject != null)
            {
                m_ProcessControlMotionSpySubject.Dispose();
                m_ProcessControlMotionSpySubject = null;
            }
        }

        protected override bool VerifyCurrentlySelectedImage()
        {
            // Passes 3 and 1 to the base check, where the other process controls here pass 2 and
            // 1.
            return base.VerifyCurrentlySelectedImage( 3, 1 );
        }

        protected override TaldeVel.DMImage CreateTempResultImage()
        {
            // The first stage runs to a result before anything is set on the overlay filter,
            // because that result is its motion input.
            TaldeVel.DMImage motionImage = CreateTempResultImage( m_MotionFilter );
            m_MotionOverlayFilter.MotionInputImage = motionImage;
            // Overlay parameters are read again on each preview, so the latest settings always
            // apply.
            m_MotionOverlayFilter.Parameters = m_ProcessControlMotionSpySubject.MotionOverlayFilterParameterSet.Get();
            return CreateTempResultImage( m_MotionOverlayFilter );
        }

        protected override void Cancel()
        {
            // Stops only the motion stage; the overlay filter gets no stop flag.
            m_MotionFilter.StopExecution = true;
        }

        protected override void Reset()
        {
            // Restores default overlay parameters. Update then notifies observers, including this
            // control's own observer, which watches this entry.
            m_ProcessControlMotionSpySubject.MotionOverlayFilterParameterSet.Set( new MotionOverlayFilter.ParameterSet() );

            SubjectManager.Update();
        }

        protected override void Apply()
        {
            Apply( "ID_ImageSuffix_MotionSpy" );
        }

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // A selection change also re-checks whether the control can run; a parameter change
            // only drops the preview.
            if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
            {
                ResetTempResultImage();
                Operational = VerifyCurrentlySelectedImage();
            }
            if (m_Observer.HasEntryChanged(m_ProcessControlMotionSpySubject.MotionOverlayFilterParameterSet))
            {
                ResetTempResultImage();
            }
        }

        public class SubjectNode : ProcessControl.SubjectNode
        {
            public ITSubjectEntry<MotionOverlayFilter.ParameterSet> MotionOverlayFilterParameterSet;

            public SubjectNode()
                : base("ProcessControlMotionSpy")
            {
                InitializeEntries();
            }

            private void InitializeEntries()
            {
                MotionOverlayFilterParameterSet= m_Subject.CreateEntry<MotionOverlayFilter.ParameterSet>(
                  "MotionOverlayFilterParameterSet", new MotionOverlayFilter.ParameterSet());
            }
        }
    }
}
