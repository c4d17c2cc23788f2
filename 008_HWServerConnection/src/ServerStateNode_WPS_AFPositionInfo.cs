/*
 * Mirrors one autofocus position from well plate screening: whether focus was found, the
 * position's ID and its Z focus position. Nodes of this type are built as dynamic children of
 * ServerStateNode_WPS_AFPositionList. All three entries are read-only and start false, 0 and 0.0.
 */
using System;

using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// Holds informations about Autofocus positions as chosen during WellPlate screening
	/// </summary>

    #region Subnode for ServerStateNode_WPS_AFPositionList
    public class ServerStateNode_WPS_AFPositionInfo : ServerStateNode
    {
        #region Server nodes
        public ITSubjectEntryReadOnly<bool> FoundFocus;
        public ITSubjectEntryReadOnly<UInt32> ID;
        public ITSubjectEntryReadOnly<double> ZFocusPosition;
        #endregion

        public static string StaticNodeName { get { return "WellPlateScreening_AFPositionInfo"; } }

        public ServerStateNode_WPS_AFPositionInfo()
            : base(StaticNodeName)
        {
            FoundFocus = CreateConnectedEntry<bool>("FoundFocus", false);
            ID = CreateConnectedEntry<UInt32>("ID", 0);
            ZFocusPosition = CreateConnectedEntry<double>("ZFocusPosition", 0.0);
        }
    }
    #endregion

}
