/*
 * Describes one AOBS line as a node named "AOBSLine" that has five entries, each created with a
 * false or zero start value; ServerStateNode_AOBSList builds its dynamic children from this type.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
    public class ServerStateNode_AOBSChannel : ServerStateNode
    {
        #region Class members

        /// <summary>
        /// Name of this node
        /// </summary>
        public static string StaticNodeName
        {
            get
            {
                // ServerStateNode_AOBSList reads this name when it sets up its dynamic children,
                // so changing it here changes both sides.
                return ("AOBSLine");
            }
        }

        #region Subject entries

        /// <summary>
        /// Contains the informations for a definitive AOBS line.
        /// </summary>
        public ITSubjectEntryReadOnly<bool> IsUsed;
        public ITSubjectEntryReadOnly<int> LaserLine;
        public ITSubjectEntryReadOnly<double> Intensity;
        /// <summary>
        /// The two mode flags use the writable entry type, while the line's usage, laser line and
        /// intensity are read-only.
        /// </summary>
        public ITSubjectEntry<bool> IsDoubleModeEnabled;
        public ITSubjectEntry<bool> IsReflection;

        #endregion // Subject entries
        #endregion // Class Members

        #region Constructor

        /// <summary>
        /// Only Constructor, feeds the SubjectEntries.
        /// </summary>
        public ServerStateNode_AOBSChannel() :
            base(StaticNodeName)
        {
            IsUsed = CreateConnectedEntry<bool>("IsUsed", false);
            LaserLine = CreateConnectedEntry<int>("LaserLine", 0);
            Intensity = CreateConnectedEntry<double>("Intensity", 0.0);
            IsDoubleModeEnabled = CreateConnectedEntry<bool>("IsDoubleModeEnabled", false);
            IsReflection = CreateConnectedEntry<bool>("IsReflection", false);
        }

        #endregion // Constructor
    }
}
