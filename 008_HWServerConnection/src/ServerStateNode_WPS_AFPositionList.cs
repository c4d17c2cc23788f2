/*
 * Holds the list of autofocus positions from well plate screening. It connects dynamic children
 * under the name of ServerStateNode_WPS_AFPositionInfo and creates each one in
 * CreateDynamicChildNode. Its only entry of its own is the read-only UpdateFlag, which starts at
 * 0.
 */
using System;

using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// List of Autofocus positions as chosen during WellPlate screening
	/// </summary>

    #region ServerStateNode_WPS_AFPositionList
    public class ServerStateNode_WPS_AFPositionList : ServerStateNode
    {
        #region Server nodes
        public ITSubjectEntryReadOnly<UInt32> UpdateFlag;
        #endregion

        public static string StaticNodeName 
        { 
            get { return "WellPlateScreening_AFPositionList"; } 
        }

        public ServerStateNode_WPS_AFPositionList()
            : base(StaticNodeName)
        {
            UpdateFlag = CreateConnectedEntry<UInt32>("UpdateFlag", 0);

            CreateDynamicChildrenConnection(ServerStateNode_WPS_AFPositionInfo.StaticNodeName);
        }

        public override ServerStateNode CreateDynamicChildNode()
        {
            // Each call returns a fresh position node, with FoundFocus false, ID 0 and
            // ZFocusPosition 0.0.
            return new ServerStateNode_WPS_AFPositionInfo();
        }

    }
    #endregion


}
