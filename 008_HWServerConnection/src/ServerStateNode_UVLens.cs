using SoftwarePatterns;

namespace HWServerConnection
{
    /// <summary>
    /// Informations one a UV Lens
    /// </summary>
    public class ServerStateNode_UVLens : ServerStateNode
    {
        #region Class members

        /// <summary>
        /// Name of this node
        /// </summary>
        public static string StaticNodeName
        {
            get
            {
                return ("UVLens");
            }
        }

        #region Subject entries

        /// <summary>
        /// Stores the name of the UV Lens
        /// </summary>
        public ITSubjectEntryReadOnly<string> LensName;

        #endregion // Subject entries
        #endregion // Class members

        #region Constructor

        /// <summary>
        /// Only Constructor, feeds the SubjectEntries.
        /// </summary>
        public ServerStateNode_UVLens() :
            base(StaticNodeName)
        {
            // The lens name starts as an empty string until the server reports it.
            LensName = CreateConnectedEntry<string>("LensName", "");
        }

        #endregion // Constructor

    }
}
