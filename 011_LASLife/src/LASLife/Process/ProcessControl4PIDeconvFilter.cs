/*
 * Builds a filter from user-set distances and percentage ratios, runs it on the selected image as
 * a preview, and applies it with its own image suffix. All settings live in one static SubjectNode
 * shared by every instance, and both the settings module and the observer work on that node. Any
 * change to the tree selection or to a watched entry clears the preview and re-checks whether the
 * control can run. The next preview then rebuilds the filter pairs from the current values.
 */
using System;
using CommonDataStructures;
using ImageProcessing;
using ImageConversion;
using ResLibrary;
using SoftwarePatterns;
using GUISubject;
using LASLife.Modules;

namespace LASLife.Process
{
    class ProcessControl4PIDeconvFilter : ProcessControlWithViewer
    {
        private IObserver m_Observer;
        /// <summary>
        /// Static, so every instance of this control reads and writes the same settings node;
        /// Dispose does not touch it.
        /// </summary>
        static private SubjectNode m_ProcessControl4PIDeconvFilterSubject;
        private Module4PIDeconvFilterSettings m_Module4PIDeconvFilterSettings;

        /// <summary>
        /// One filter object is kept for the control's life; each preview resets it and adds its
        /// pairs again.
        /// </summary>
        private FourPIDeconvFilter m_4PIDeconvFilter;

        private ProcessFilterProgressAdapter m_ProgressAdapter;


        /// <summary>
        /// Creates the shared node on first access and returns that same node afterwards; the
        /// constructor's first use of Parameters creates it.
        /// </summary>
        static public SubjectNode Parameters
        {
            get
            {
                if (m_ProcessControl4PIDeconvFilterSubject == null)
                {
                    m_ProcessControl4PIDeconvFilterSubject = new SubjectNode();
                }
                return m_ProcessControl4PIDeconvFilterSubject;
            }
        }

        public ProcessControl4PIDeconvFilter()
            : base()
        {
            Name = "ProcessControl4PIDeconvFilter";

            m_4PIDeconvFilter = new FourPIDeconvFilter();
            // The adapter ties the filter's progress to the Progress entry of the shared node, so
            // it is built after the filter exists.
            m_ProgressAdapter = new ProcessFilterProgressAdapter(m_4PIDeconvFilter, Parameters.Progress);

            m_Observer = SubjectManager.CreateObserver("ProcessControl4PIDeconvFilter");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            // All ten ratio and distance entries are watched, so editing any of them, or changing
            // the selected tree element, triggers OnUpdateObserver.
            m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
            m_Observer.Register(Parameters.m_ISERatio1);
            m_Observer.Register(Parameters.m_ISERatio2);
            m_Observer.Register(Parameters.m_ISERatio3);
            m_Observer.Register(Parameters.m_ISERatio4);
            m_Observer.Register(Parameters.m_ISERatio5);
            m_Observer.Register(Parameters.m_ISEDistance1);
            m_Observer.Register(Parameters.m_ISEDistance2);
            m_Observer.Register(Parameters.m_ISEDistance3);
            m_Observer.Register(Parameters.m_ISEDistance4);
            m_Observer.Register(Parameters.m_ISEDistance5);

            m_Module4PIDeconvFilterSettings = new Module4PIDeconvFilterSettings(Parameters);

            Initialize("ID_Process_4PIDeconv", Parameters, m_Module4PIDeconvFilterSettings, true, true);

            // Sets the initial run state before any observer update arrives.
            Operational = VerifyCurrentlySelectedImage();
        }

        protected override void Dispose( bool disposing )
        {
            base.Dispose(disposing);

            // The handler is removed before the observer is disposed; nulling the field makes a
            // second Dispose call skip this block.
            if( m_Observer != null )
            {
                m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
                m_Observer.Dispose();
                m_Observer = null;
            }
        }

        protected override bool VerifyCurrentlySelectedImage()
        {
            return base.VerifyCurrentlySelectedImage(2, 1);
        }

        protected override TaldeVel.DMImage CreateTempResultImage()
        {
            // Reset comes first, so the five pairs below go onto a freshly reset filter on every
            // preview.
            m_4PIDeconvFilter.Reset();

            // Ratios are stored as percentages and divided by 100, so a Ratio1 of 25 gives 0.25.
            // Only entries 1 and 2 feed the filter here.
            double ratio1 = (double)(Parameters.m_ISERatio1.Value / 100.0);
            double ratio2 = (double)(Parameters.m_ISERatio2.Value / 100.0);
            int distance1 = Parameters.m_ISEDistance1.Value;
            int distance2 = Parameters.m_ISEDistance2.Value;

            // The pairs are symmetric about the centre, which has weight 1, while each side pair
            // subtracts. With Distance1 = 2, Ratio1 = 25, Distance2 = 4 and Ratio2 = 10, the pairs
            // are (-4, -0.1), (-2, -0.25), (0, 1), (2, -0.25) and (4, -0.1). With the default
            // zeros, all four side pairs sit at distance 0 with weight 0.
            m_4PIDeconvFilter.AddFilterPair(-distance2, -ratio2);
            m_4PIDeconvFilter.AddFilterPair(-distance1, -ratio1);
            m_4PIDeconvFilter.AddFilterPair(0, 1);
            m_4PIDeconvFilter.AddFilterPair(distance1, -ratio1);
            m_4PIDeconvFilter.AddFilterPair(distance2, -ratio2);

            return CreateTempResultImage(m_4PIDeconvFilter);
        }

        protected override void Cancel()
        {
            // Only sets a stop flag on the filter; nothing here waits for it to take effect.
            m_4PIDeconvFilter.StopExecution = true;
        }

        protected override void Reset()
        {
            // Restores no ratio or distance; it only calls SubjectManager.Update.
            SubjectManager.Update();
        }

        protected override void Apply()
        {
            Apply("ID_ImageSuffix_4PIDeconv");
        }

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // Every watched change, not only a selection change, clears the preview and re-checks
            // the selected image.
            ResetTempResultImage();
            Operational = VerifyCurrentlySelectedImage();
        }

        /// <summary>
        /// Holds the ten entries under the name ProcessControl4PIDeconvFilter; all of them start at
        /// 0.
        /// </summary>
        public class SubjectNode : ProcessControl.SubjectNode
        {
            #region Public data members

            public ITSubjectEntry<double> m_ISERatio1;
            public ITSubjectEntry<int> m_ISEDistance1;
            public ITSubjectEntry<double> m_ISERatio2;
            public ITSubjectEntry<int> m_ISEDistance2;
            public ITSubjectEntry<double> m_ISERatio3;
            public ITSubjectEntry<int> m_ISEDistance3;
            public ITSubjectEntry<double> m_ISERatio4;
            public ITSubjectEntry<int> m_ISEDistance4;
            public ITSubjectEntry<double> m_ISERatio5;
            public ITSubjectEntry<int> m_ISEDistance5;

            #endregion

            public SubjectNode() : base("ProcessControl4PIDeconvFilter")
            {
                this.InitializeEntries();
            }

            private void InitializeEntries()
            {
                this.m_ISERatio1 = m_Subject.CreateEntry<double>("Ratio1", 0);
                this.m_ISEDistance1 = m_Subject.CreateEntry<int>("Distance1", 0);
                this.m_ISERatio2 = m_Subject.CreateEntry<double>("Ratio2", 0);
                this.m_ISEDistance2 = m_Subject.CreateEntry<int>("Distance2", 0);
                this.m_ISERatio3 = m_Subject.CreateEntry<double>("Ratio3", 0);
                this.m_ISEDistance3 = m_Subject.CreateEntry<int>("Distance3", 0);
                this.m_ISERatio4 = m_Subject.CreateEntry<double>("Ratio4", 0);
                this.m_ISEDistance4 = m_Subject.CreateEntry<int>("Distance4", 0);
                this.m_ISERatio5 = m_Subject.CreateEntry<double>("Ratio5", 0);
                this.m_ISEDistance5 = m_Subject.CreateEntry<int>("Distance5", 0);
            }
        }
    }
}
