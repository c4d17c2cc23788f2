/*
 * Mirrors the server's panel box list node. It holds sixteen named entries for the box's
 * capabilities, display intensity and contrast with their limits, panel type and name lists,
 * execution-blocking state, and template paths. Every child named "PanelboxPanel" is declared as a
 * dynamic child. During ParseAndConnectNode, each such server child becomes a
 * ServerStateNode_Panel that is parsed and then added to this node's list. The panels can later be
 * read through the ServerStateNode indexer or removed by node ID.
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection
{
    // Server State as a List of Panels

    //#--------------------------------------------------------------------------
    public class ServerStateNode_PanelBoxList : ServerStateNode
    {
        public static string StaticNodeName { get { return "PanelBoxList"; } }

        public ITSubjectEntryReadOnly<bool> CanDoPanelBox;
        public ITSubjectEntryReadOnly<bool> IsPanelboxUSB;
        public ITSubjectEntry<int> DisplayIntensity;
        public ITSubjectEntryReadOnly<int> DisplayIntensityMax;
        public ITSubjectEntryReadOnly<int> DisplayIntensityMin;
        public ITSubjectEntry<int> DisplayContrast;
        public ITSubjectEntryReadOnly<int> DisplayContrastMax;
        public ITSubjectEntryReadOnly<int> DisplayContrastMin;

        public ITSubjectEntryReadOnly<Array> PanelTypeList; // of strings
        public ITSubjectEntryReadOnly<Array> PanelNameList; // of strings

        public ITSubjectEntry<uint> SmartChannelMask;
        public ITSubjectEntry<bool> PanelBoxExecutionPrevented;
        public ITSubjectEntryReadOnly<int> PanelBoxExecutionPreventedInfo;  // see TCSLIB EServerNodeErrorCode
        public ITSubjectEntryReadOnly<string> PanelBoxTemplate;
        public ITSubjectEntryReadOnly<string> ActualUserTemplatePath;

        public ITSubjectEntryReadOnly<string> TemplatePath;
        public ITSubjectEntryReadOnly<string> TemplateDotExtension;

        public ServerStateNode_PanelBoxList() : base(StaticNodeName)
        {
            CanDoPanelBox = CreateConnectedEntry<bool>("CanDoPanelBox", false);
            IsPanelboxUSB = CreateConnectedEntry<bool>("IsPanelboxUSB", false);
            DisplayIntensity = CreateConnectedEntry<int>("DisplayIntensity", 0);
            DisplayIntensityMax = CreateConnectedEntry<int>("DisplayIntensityMax", 0);
            DisplayIntensityMin = CreateConnectedEntry<int>("DisplayIntensityMin", 0);
            DisplayContrast = CreateConnectedEntry<int>("DisplayContrast", 0);
            DisplayContrastMax = CreateConnectedEntry<int>("DisplayContrastMax", 0);
            DisplayContrastMin = CreateConnectedEntry<int>("DisplayContrastMin", 0);
            // Two separate one-element string arrays are created, so the two list entries do not
            // start out sharing an array instance.
            System.Array PanelTypeArray = System.Array.CreateInstance(typeof(string), 1);
            PanelTypeList = CreateConnectedEntry<System.Array>("PanelTypeList", PanelTypeArray);
            System.Array PanelNameArray = System.Array.CreateInstance(typeof(string), 1);
            PanelNameList = CreateConnectedEntry<System.Array>("PanelNameList", PanelNameArray);
            SmartChannelMask = CreateConnectedEntry<uint>("SmartChannelMask", 0);
            // Only this entry has TraceChangesInLogFile switched on; changes to the other entries
            // are not flagged for the log here.
            SmartChannelMask.TraceChangesInLogFile = true;
            PanelBoxExecutionPrevented = CreateConnectedEntry<bool>("PanelBoxExecutionPrevented", false);
            PanelBoxExecutionPreventedInfo = CreateConnectedEntry<int>("PanelBoxExecutionPreventedInfo", 0);
            PanelBoxTemplate = CreateConnectedEntry<string>("PanelBoxTemplate", "");
            ActualUserTemplatePath = CreateConnectedEntry<string>("ActualUserTemplatePath", "");
            TemplatePath = CreateConnectedEntry<string>("TemplatePath", "");
            TemplateDotExtension = CreateConnectedEntry<string>("TemplateDotExtension", "");

            // Uses the panel's name constant, so renaming ServerStateNode_Panel.StaticNodeName
            // changes which server children count as dynamic here.
            CreateDynamicChildrenConnection(ServerStateNode_Panel.StaticNodeName);
        }

        public override ServerStateNode CreateDynamicChildNode()
        {
            // Builds the same type as the panel's own override, so panels directly under the list
            // and panels nested inside panels are treated the same way.
            return (new ServerStateNode_Panel());
        }
    }
}
