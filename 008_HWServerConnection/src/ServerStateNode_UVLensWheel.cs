using SoftwarePatterns;

namespace HWServerConnection
{
    /// <summary>
    /// Informations for the UV lens wheel.
    /// </summary>
    public class ServerStateNode_UVLensWheel : ServerStateNode
    {
        #region Class members

        /// <summary>
        /// Name of this node
        /// </summary>
        public static string StaticNodeName
        {
            // Fixed name of the wheel node under its parent.
            get
            {
                return ("UVLensWheel");
            }
        }

        #region Subject entries

        /// <summary>
        /// Stores information whether a UV lens wheel is available.
        /// </summary>
        public ITSubjectEntryReadOnly<bool> CanDoUVLensWheel;

        /// <summary>
        /// SlotIndexMin
        /// </summary>
        public ITSubjectEntryReadOnly<int> SlotIndexMin;

        /// <summary>
        /// SlotIndexMax
        /// </summary>
        public ITSubjectEntryReadOnly<int> SlotIndexMax;

        /// <summary>
        /// CurrentSlotPosition
        /// </summary>
        public ITSubjectEntry<int> CurrentSlotPosition;

        #endregion // Subject entries
        #endregion // Class members

        #region Constructor

        /// <summary>
        /// Only Constructor, feeds the SubjectEntries.
        /// </summary>
        public ServerStateNode_UVLensWheel() :
            base(StaticNodeName)
        {
            // The availability flag starts as false. The slot range and the current slot all start
            // at 0, so the only valid slot is 0.
            CanDoUVLensWheel = CreateConnectedEntry<bool>("CanDoUVLensWheel", false);
            SlotIndexMin = CreateConnectedEntry<int>("SlotIndexMin", 0);
            SlotIndexMax = CreateConnectedEntry<int>("SlotIndexMax", 0);
            // This is the only writable entry in the wheel. Its value is meant to lie between
            // SlotIndexMin and SlotIndexMax.
            CurrentSlotPosition = CreateConnectedEntry<int>("CurrentSlotPosition", 0);

            // Add dynamic child node
            CreateDynamicChildrenConnection(ServerStateNode_UVLens.StaticNodeName);
        }

        #endregion // Constructor

        /// <summary>
        /// Create empty UV lens node.
        /// </summary>
        /// <returns>Empty UV lens node</returns>
        public override ServerStateNode CreateDynamicChildNode()
        {
            // Each call returns a new lens node. Its name starts empty and is registered under
            // "UVLens".
            return new ServerStateNode_UVLens();
        }

    }
}
