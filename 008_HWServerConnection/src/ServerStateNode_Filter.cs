using SoftwarePatterns;

namespace HWServerConnection
{
    /// <summary>
    /// Informations on a filter
    /// </summary>
    public class ServerStateNode_Filter : ServerStateNode
    {
        #region Class members

        /// <summary>
        /// Name of this node
        /// </summary>
        public static string StaticNodeName
        {
            get
            {
                return ("Filter");
            }
        }

        #region Subject entries

        /// <summary>
        /// Stores the name of the filter
        /// </summary>
        public ITSubjectEntryReadOnly<string> FilterName;

        #endregion // Subject entries
        #endregion // Class members

        #region Constructor

        /// <summary>
        /// Only Constructor, feeds the SubjectEntries.
        /// </summary>
        public ServerStateNode_Filter() :
            base(StaticNodeName)
        {
            // The filter name starts as an empty string until the server reports it.
            FilterName = CreateConnectedEntry<string>("FilterName", "");
        }

        #endregion // Constructor

    }
}
