/*
 * Holds the AOBS capabilities and limits in a node named "AOBSLineList", plus a dynamic set of
 * AOBS line children. The constructor creates every entry as read-only with a false, zero or empty
 * start value. It then registers the "AOBSLine" name for dynamic children, and
 * CreateDynamicChildNode supplies a fresh ServerStateNode_AOBSChannel for each one.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
    public class ServerStateNode_AOBSList : ServerStateNode
    {
        #region Class members

        /// <summary>
        /// Name of this node
        /// </summary>
        public static string StaticNodeName
        {
            get
            {
                return ("AOBSLineList");
            }
        }

        #region Subject entries

        /// <summary>
        /// Contains informations about the AOBS lines, which are supported (like 3 channels).
        /// </summary>
        public ITSubjectEntryReadOnly<int> MaxNumLines;
        /// <summary>
        /// The intensity minimum and maximum both start at 0.0, so the range is a single point
        /// until set.
        /// </summary>
        public ITSubjectEntryReadOnly<double> IntensityMin;
        public ITSubjectEntryReadOnly<double> IntensityMax;
        public ITSubjectEntryReadOnly<string> LaserLineUnit;
        public ITSubjectEntryReadOnly<bool> CanDoAOBS;
        public ITSubjectEntryReadOnly<bool> Is2ndCrystalEnabled;
        public ITSubjectEntryReadOnly<bool> IsDoublingPossible;

        #endregion // Subject entries
        #endregion // Class Members

        #region Constructor

        /// <summary>
        /// Declared in the constructor region, apart from the other entries, and created last,
        /// after the dynamic child connection.
        /// </summary>
        public ITSubjectEntryReadOnly<bool> CandoEnhancedDynamics;

        /// <summary>
        /// Only Constructor, feeds the SubjectEntries.
        /// </summary>
        public ServerStateNode_AOBSList() :
            base(StaticNodeName)
        {
            MaxNumLines = CreateConnectedEntry<int>("MaxNumLines", 0);
            IntensityMin = CreateConnectedEntry<double>("IntensityMin", 0.0);
            IntensityMax = CreateConnectedEntry<double>("IntensityMax", 0.0);
            LaserLineUnit = CreateConnectedEntry<string>("LaserLineUnit", "");
            CanDoAOBS = CreateConnectedEntry<bool>("CanDoAOBS", false);
            Is2ndCrystalEnabled = CreateConnectedEntry<bool>("Is2ndCrystalEnabled", false);
            IsDoublingPossible = CreateConnectedEntry<bool>("IsDoublingPossible", false);

            // Add dynamic child node
            CreateDynamicChildrenConnection(ServerStateNode_AOBSChannel.StaticNodeName);
            CandoEnhancedDynamics = CreateConnectedEntry<bool>("CandoEnhancedDynamics", false);
        }

        #endregion // Constructor

        /// <summary>
        /// Create empty AOBS line node.
        /// </summary>
        /// <returns>AOBS Node</returns>
        public override ServerStateNode CreateDynamicChildNode()
        {
            // Each call returns a new channel holding only its start values; this method takes no
            // server data itself.
            return new ServerStateNode_AOBSChannel();
        }

    }
}
