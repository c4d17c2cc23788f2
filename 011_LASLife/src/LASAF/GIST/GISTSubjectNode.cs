/*
 * Holds GIST state as one shared set of named, typed entries created in the node's subject,
 * together with an event filter, an image view filter and a GIST image filter. The static field
 * builds the single instance when the type is first used. The private constructor names the node
 * and creates every entry with its default, so all code reaching Instance reads and writes the
 * same entries.
 */
using SoftwarePatterns;
using ImageProcessing;

namespace GUISubject.SubjectNodes
{
    public class GISTSubjectNode : SubjectNode
    {
        /// <summary>
        /// The three filters are created with the node and, as public fields of the singleton, are
        /// shared by every user of Instance.
        /// </summary>
        public GISTEventFilter GISTEventFilter = new GISTEventFilter();
        public ImageViewFilter PreviewFilter = new ImageViewFilter();
        public GISTImageFilter GISTImageFilter = new GISTImageFilter();

        public ITSubjectEntry<int> PreviewImageID;
        public ITSubjectEntry<int> GISTImageID;
        public ITSubjectEntry<int> GISTEventsElementID;
        public ITSubjectEntry<int> GISTFrameCount;

        public ITSubjectEntry<double> AverageCrossCorrelation;
        public ITSubjectEntry<double> AverageAutoCorrelation;

        public ITSubjectEntry<double> ParticleIntensityBinsize;
        public ITSubjectEntry<int> TotalEventCount;
        public ITSubjectEntry<double> PhotonAverageInTotal;
        public ITSubjectEntry<int> RangeEventCount;
        public ITSubjectEntry<double> PhotonAverageInRange;
        public ITSubjectEntry<int> EventsPerFrameAverage;
        public ITSubjectEntry<double> AverageEventsPerFrame;
        public ITSubjectEntry<int> NrOfFramesInQueue;
        public ITSubjectEntry<bool> EvaluateSingleFrame;
        public ITSubjectEntry<bool> IsPumping;

        public ITSubjectEntry<int> ActivateGISTViews;

        /// <summary>
        /// The runtime sets this once, before Instance is first read, and the private constructor
        /// keeps any other code from creating a second node.
        /// </summary>
        static readonly GISTSubjectNode m_Instance = new GISTSubjectNode();
        private GISTSubjectNode() : base("GISTSubjectNode")
        {
            InitializeEntries();
        }
        public static GISTSubjectNode Instance
        {
            get
            {
                return m_Instance;
            }
        }

        /// <summary>
        /// Runs from the constructor, so every entry field is set before Instance can be reached;
        /// each entry's name string matches its field name, and the second argument is its starting
        /// value.
        /// </summary>
        private void InitializeEntries()
        {
            PreviewImageID = m_Subject.CreateEntry<int>("PreviewImageID", 0);
            GISTImageID = m_Subject.CreateEntry<int>("GISTImageID", 0);
            GISTEventsElementID = m_Subject.CreateEntry<int>("GISTEventsElementID", 0);
            GISTFrameCount = m_Subject.CreateEntry<int>("GISTFrameCount", 0);

            AverageCrossCorrelation = m_Subject.CreateEntry<double>("AverageCrossCorrelation", 0);
            AverageAutoCorrelation = m_Subject.CreateEntry<double>("AverageAutoCorrelation", 0);


            // The bin size is the only double entry with a nonzero start, 10.0.
            ParticleIntensityBinsize = m_Subject.CreateEntry<double>("ParticleIntensityBinsize", 10.0);
            TotalEventCount = m_Subject.CreateEntry<int>("TotalEventCount", 0);
            PhotonAverageInTotal = m_Subject.CreateEntry<double>("PhotonAverageInTotal", 0.0);
            RangeEventCount = m_Subject.CreateEntry<int>("RangeEventCount", 0);
            PhotonAverageInRange = m_Subject.CreateEntry<double>("PhotonAverageInRange", 0.0);
            // EventsPerFrameAverage is an int starting at 1, kept apart from the double
            // AverageEventsPerFrame below, which starts at 0.0.
            EventsPerFrameAverage = m_Subject.CreateEntry<int>("EventsPerFrameAverage", 1);
            // Measured values and run states start empty: no events, no queued frames, no
            // single-frame evaluation and no pumping until a run reports them.
            AverageEventsPerFrame = m_Subject.CreateEntry<double>("AverageEventsPerFrame", 0.0);
            NrOfFramesInQueue = m_Subject.CreateEntry<int>("NrOfFramesInQueue", 0);
            EvaluateSingleFrame = m_Subject.CreateEntry<bool>("EvaluateSingleFrame", false);
            IsPumping = m_Subject.CreateEntry<bool>("IsPumping", false);
            // ActivateGISTViews starts at 1, like EventsPerFrameAverage, while the other int
            // entries start at 0.
            ActivateGISTViews = m_Subject.CreateEntry<int>("ActivateGISTViews", 1);
        }
    }
}
