/*
 * Holds the scan settings of a node named "ScanningParameter": speed, format, zoom, pane
 * percentage, resolution, scan direction, line and frame averaging, accumulation, sequential mode
 * and a few status flags. Settings a client can change are writable entries; their limits, choice
 * lists, capability flags and progress flags are read-only. The constructor creates each entry
 * with a start value and keeps value and range consistent, for example speed 400 in a 400 to 400
 * range and zoom 1.0 in a 1.0 to 1.0 range. ServerStateNode_Confocal creates this node and
 * connects it as a child.
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection
{
    /// <summary>
    /// Informations for the scan parameters speed, format, ...
    /// Belongs to ScanningParameter
    /// </summary>
    public class ServerStateNode_ScanningParameter : ServerStateNode
    {
        #region Class members

        /// <summary>
        /// Name of this node
        /// </summary>
        public static string StaticNodeName
        {
            get
            {
                // Handed to the base constructor as the node name.
                return ("ScanningParameter");
            }
        }


        #region Subject entries
        /// <summary>
        /// Speed and Limitations
        /// </summary>
        public ITSubjectEntry<int> Speed;
        public ITSubjectEntryReadOnly<int> SpeedMin;
        public ITSubjectEntryReadOnly<int> SpeedMax;
        /// <summary>
        /// SpeedList is a System.Array; the constructor fills it with a UInt32 array even though
        /// Speed itself is an int.
        /// </summary>
        public ITSubjectEntryReadOnly<System.Array> SpeedList;
        public ITSubjectEntryReadOnly<bool> CanDoFreeSpeeds;
        public ITSubjectEntryReadOnly<string> SpeedUnit;

        /// <summary>
        /// Format and Limitations
        /// </summary>
        public ITSubjectEntry<uint> FormatX;
        /// <summary>
        /// FormatX and FormatY are uint entries, created with UInt32 as the type argument to match,
        /// and both start at 512.
        /// </summary>
        public ITSubjectEntry<uint> FormatY;
        /// <summary>
        /// FormatList carries strings, unlike the numeric speed and resolution lists.
        /// </summary>
        public ITSubjectEntryReadOnly<System.Array> FormatList;
        public ITSubjectEntryReadOnly<bool> CanDoFreeFormats;
        public ITSubjectEntryReadOnly<bool> CanDoVerticalFormats;
        public ITSubjectEntryReadOnly<bool> CanDoFreeLines;
        public ITSubjectEntryReadOnly<bool> CanDoFreeColumns;
        public ITSubjectEntryReadOnly<int> ColumnAlignment;

        /// <summary>
        /// Zoom and Limitations
        /// </summary>
        public ITSubjectEntry<double> Zoom;
        public ITSubjectEntryReadOnly<double> ZoomMin;
        public ITSubjectEntryReadOnly<double> ZoomMax;
        /// <summary>
        /// A read-only progress flag that starts false, as does HyDVoltageStabilizationInProgress.
        /// </summary>
        public ITSubjectEntryReadOnly<bool> ZoomStabilizationInProgress;
        public ITSubjectEntryReadOnly<bool> CanDoContZoom;

        /// <summary>
        /// Pane Percentage
        /// </summary>
        public ITSubjectEntry<int> PanePercentage;

        /// <summary>
        /// Resolution and Limitations
        /// </summary>
        public ITSubjectEntry<int> Resolution;
        /// <summary>
        /// Like the other lists, this is a System.Array, so the array the constructor creates sets
        /// the element type.
        /// </summary>
        public ITSubjectEntryReadOnly<System.Array> ResolutionList;

        /// <summary>
        /// ScanDirectionX and Limitations
        /// </summary>
        public ITSubjectEntry<int> ScanDirectionX;
        public ITSubjectEntryReadOnly<bool> CanDoScanDirectionX;

        /// <summary>
        /// AverageLine and Limitations
        /// </summary>
        public ITSubjectEntry<int> AverageLine;
        public ITSubjectEntryReadOnly<System.Array> AverageLineList;
        public ITSubjectEntryReadOnly<bool> CanDoAverageLine;
        /// <summary>
        /// LiveLineAveraging is a writable bool, separate from the AverageLine count.
        /// </summary>
        public ITSubjectEntry<bool> LiveLineAveraging;

        /// <summary>
        /// AverageFrame and Limitations
        /// </summary>
        public ITSubjectEntry<int> AverageFrame;
        public ITSubjectEntryReadOnly<System.Array> AverageFrameList;
        public ITSubjectEntryReadOnly<bool> CanDoAverageFrame;

        /// <summary>
        /// FramAccu and Limitations
        /// </summary>
        public ITSubjectEntryReadOnly<bool> CanDoFrameAccu;
        public ITSubjectEntry<int> Accumulation;
        public ITSubjectEntryReadOnly<System.Array> AccumulationList;
        /// <summary>
        /// CanDoLineAccu sits in the frame accumulation group but is created next to Accumulation
        /// in the constructor.
        /// </summary>
        public ITSubjectEntryReadOnly<bool> CanDoLineAccu;

        /// <summary>
        /// LineAccu and Limitations
        /// </summary>
        public ITSubjectEntry<int> LineAccu;
        public ITSubjectEntryReadOnly<int> MinLineAccu;
        public ITSubjectEntryReadOnly<int> MaxLineAccu;
        /// <summary>
        /// Read-only and starts at 1, not at 0 like the other line accumulation entries.
        /// </summary>
        public ITSubjectEntryReadOnly<int> SequenceLineByLineCountLimit;

        /// <summary>
        /// SequentialMode and Limitations
        /// </summary>
        public ITSubjectEntry<int> SequentialMode;
        public ITSubjectEntryReadOnly<bool> CanDoSequential;
        public ITSubjectEntryReadOnly<bool> CanDoSeqLineByLine;
        public ITSubjectEntryReadOnly<bool> CanDoSeqFrameByFrame;
        public ITSubjectEntryReadOnly<bool> CanDoSeqStackByStack;

        /// <summary>
        /// AutoGain and Limitations
        /// </summary>
        public ITSubjectEntryReadOnly<bool> CanDoAutoGain;
        /// <summary>
        /// Writable, and the only entry in this node that starts true.
        /// </summary>
        public ITSubjectEntry<bool> IsXZFreeWorkingDistanceLimitation;

        #endregion // Subject entries
        #endregion // Class members

        #region Constructor

        /// <summary>
        /// These three entries are declared in the constructor region, apart from the others; only
        /// IsConstantIntegrationTimeActive is writable.
        /// </summary>
        public ITSubjectEntry<bool> IsConstantIntegrationTimeActive;
        public ITSubjectEntryReadOnly<bool> IsSequentialEnabled;
        public ITSubjectEntryReadOnly<bool> HyDVoltageStabilizationInProgress;

        /// <summary>
        /// Only Constructor, feeds the SubjectEntries.
        /// </summary>
        public ServerStateNode_ScanningParameter() :
            base(StaticNodeName)
        {
            // Speed, SpeedMin and SpeedMax all start at 400, so the start value lies inside its
            // own range.
            Speed = CreateConnectedEntry<int>("Speed", 400);
            SpeedMin = CreateConnectedEntry<int>("SpeedMin", 400);
            SpeedMax = CreateConnectedEntry<int>("SpeedMax", 400);

            // A one-element UInt32 array whose element is 0, the default CreateInstance fills in.
            Array speedArray = Array.CreateInstance(typeof(UInt32), 1);
            SpeedList = CreateConnectedEntry<System.Array>("SpeedList", speedArray);

            CanDoFreeSpeeds = CreateConnectedEntry<bool>("CanDoFreeSpeeds", false);
            SpeedUnit = CreateConnectedEntry<string>("SpeedUnit", "Hz");

            FormatX = CreateConnectedEntry<UInt32>("FormatX", 512);
            FormatY = CreateConnectedEntry<UInt32>("FormatY", 512);
            Array formatArray = Array.CreateInstance(typeof(string), 1);
            // Unlike the other seeded arrays, the format list gets an explicit element, the string
            // "Dummy", so its only entry is not null.
            formatArray.SetValue("Dummy", 0);
            FormatList = CreateConnectedEntry<System.Array>("FormatList", formatArray);
            CanDoFreeFormats = CreateConnectedEntry<bool>("CanDoFreeFormats", false);
            CanDoVerticalFormats = CreateConnectedEntry<bool>("CanDoVerticalFormats", false);
            CanDoFreeLines = CreateConnectedEntry<bool>("CanDoFreeLines", false);
            CanDoFreeColumns = CreateConnectedEntry<bool>("CanDoFreeColumns", false);
            ColumnAlignment = CreateConnectedEntry<int>("ColumnAlignment", 1);

            // Zoom and its range all start at 1.0, so the starting zoom sits inside a one-point
            // range.
            Zoom = CreateConnectedEntry<double>("Zoom", 1.0);
            ZoomMin = CreateConnectedEntry<double>("ZoomMin", 1.0);
            ZoomMax = CreateConnectedEntry<double>("ZoomMax", 1.0);
            ZoomStabilizationInProgress = CreateConnectedEntry<bool>("ZoomStabilizationInProgress", false);
            CanDoContZoom = CreateConnectedEntry<bool>("CanDoContZoom", false);

            // PanePercentage starts at 30 and has no min, max or list entry in this node.
            PanePercentage = CreateConnectedEntry<int>("PanePercentage", 30);

            // Resolution starts at 8, and ResolutionList, like SpeedList, gets a one-element
            // UInt32 array.
            Resolution = CreateConnectedEntry<int>("Resolution", 8);
            Array resolutionList = Array.CreateInstance(typeof(UInt32), 1);
            ResolutionList = CreateConnectedEntry<System.Array>("ResolutionList", resolutionList);

            ScanDirectionX = CreateConnectedEntry<int>("ScanDirectionX", 0);
            CanDoScanDirectionX = CreateConnectedEntry<bool>("CanDoScanDirectionX", false);

            AverageLine = CreateConnectedEntry<int>("AverageLine", 0);
            // The averaging and accumulation lists start as zero-length Int32 arrays, unlike the
            // one-element speed, format and resolution lists.
            AverageLineList = CreateConnectedEntry<System.Array>("AverageLineList", Array.CreateInstance(typeof(Int32), 0));
            CanDoAverageLine = CreateConnectedEntry<bool>("CanDoAverageLine", false);
            LiveLineAveraging = CreateConnectedEntry<bool>("LiveLineAveraging", false);

            AverageFrame = CreateConnectedEntry<int>("AverageFrame", 0);
            AverageFrameList = CreateConnectedEntry<System.Array>("AverageFrameList", Array.CreateInstance(typeof(Int32), 0));
            CanDoAverageFrame = CreateConnectedEntry<bool>("CanDoAverageFrame", false);
            // CanDoFrameAccu is created with the frame averaging entries, before Accumulation.
            CanDoFrameAccu = CreateConnectedEntry<bool>("CanDoFrameAccu", false);

            Accumulation = CreateConnectedEntry<int>("Accumulation", 0);
            AccumulationList = CreateConnectedEntry<System.Array>("AccumulationList", Array.CreateInstance(typeof(Int32), 0));
            CanDoLineAccu = CreateConnectedEntry<bool>("CanDoLineAccu", false);

            // LineAccu and its min and max start at 0, a one-point range.
            LineAccu = CreateConnectedEntry<int>("LineAccu", 0);
            MinLineAccu = CreateConnectedEntry<int>("MinLineAccu", 0);
            MaxLineAccu = CreateConnectedEntry<int>("MaxLineAccu", 0);
            SequenceLineByLineCountLimit = CreateConnectedEntry<int>("SequenceLineByLineCountLimit", 1);

            // The enum value is cast because SequentialMode holds an int; SEQUENTIAL_OFF is the
            // start mode, and all sequential capability flags start false.
            SequentialMode = CreateConnectedEntry<int>("SequentialMode", (int)ServerDefines.SequentialMode.SEQUENTIAL_OFF);
            CanDoSequential = CreateConnectedEntry<bool>("CanDoSequential", false);
            CanDoSeqLineByLine = CreateConnectedEntry<bool>("CanDoSeqLineByLine", false);
            CanDoSeqFrameByFrame = CreateConnectedEntry<bool>("CanDoSeqFrameByFrame", false);
            CanDoSeqStackByStack = CreateConnectedEntry<bool>("CanDoSeqStackByStack", false);

            CanDoAutoGain = CreateConnectedEntry<bool>("CanDoAutoGain", false);

            IsXZFreeWorkingDistanceLimitation = CreateConnectedEntry<bool>("IsXZFreeWorkingDistanceLimitation", true);
            IsConstantIntegrationTimeActive = CreateConnectedEntry<bool>("IsConstantIntegrationTimeActive", false);
            IsSequentialEnabled = CreateConnectedEntry<bool>("IsSequentialEnabled", false);
            HyDVoltageStabilizationInProgress = CreateConnectedEntry<bool>("HyDVoltageStabilizationInProgress", false);
        }
        #endregion // Constructor
    }
}
