/*
 * Mirrors one panel node of the server as thirteen named subject entries describing its identity
 * and selectivity settings. The node also declares its own static name, "PanelboxPanel", as its
 * dynamic child type. Any child of that name under a panel therefore becomes a further
 * ServerStateNode_Panel, built through CreateDynamicChildNode and parsed recursively.
 * ServerStateNode_PanelBoxList creates its children with this class as well.
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection
{

    // Server State a Panel Node

    //#--------------------------------------------------------------------------
    public class ServerStateNode_Panel : ServerStateNode
    {
        public static string StaticNodeName { get { return "PanelboxPanel"; } }

        public ITSubjectEntryReadOnly<int> PanelID;
        public ITSubjectEntryReadOnly<string> TypeName;
        public ITSubjectEntry<string> KeyName;
        public ITSubjectEntryReadOnly<bool> CanDoSelectivity;
        public ITSubjectEntryReadOnly<int> UserSelectivityIndex;
        public ITSubjectEntry<double> UserSelectivityValue;      // if Selectivity is not used -> you can set the requested selectivity here
                                                                 // e.g. 0.1 (10% proc t,  0.05, 0.3, ...)
        public ITSubjectEntry<int> CurrentListIndex;

        public ITSubjectEntryReadOnly<string> SelectivityUnit;
        public ITSubjectEntryReadOnly<double> SelectivityMin;
        public ITSubjectEntryReadOnly<double> SelectivityMax;

        public ITSubjectEntryReadOnly<System.Array> SelectivityDescriptionList;
        public ITSubjectEntryReadOnly<System.Array> SelectivityValueList;

        public ServerStateNode_Panel() : base(StaticNodeName)
        {
            // Each name must equal a server child's name exactly, or parsing reports it as not
            // connected.
            PanelID = CreateConnectedEntry<int>("PanelID", 0);           // multiply
            TypeName = CreateConnectedEntry<string>("TypeName", "");       // multiply
            KeyName = CreateConnectedEntry<string>("KeyName", "");         // multiply
            CanDoSelectivity = CreateConnectedEntry<bool>("CanDoSelectivity", false);      // multiply
            UserSelectivityIndex = CreateConnectedEntry<int>("UserSelectivityIndex", 0);      // multiply
            UserSelectivityValue = CreateConnectedEntry<double>("UserSelectivityValue", 0);      // multiply
            CurrentListIndex = CreateConnectedEntry<int>("CurrentListIndex", 0);      // multiply
            SelectivityUnit = CreateConnectedEntry<string>("SelectivityUnit", "");      // multiply
            SelectivityMin = CreateConnectedEntry<double>("SelectivityMin", 0.0);      // multiply
            SelectivityMax = CreateConnectedEntry<double>("SelectivityMax", 0.0);   // multiply
            // The list entries start as one-element arrays, a string array holding null and an int
            // array holding 0, until the server connection supplies real lists.
            System.Array TheArray = System.Array.CreateInstance(typeof(string), 1);
            SelectivityDescriptionList = CreateConnectedEntry<System.Array>("SelectivityDescriptionList", TheArray);      // multiply
            System.Array IntArray = System.Array.CreateInstance(typeof(int), 1);
            SelectivityValueList = CreateConnectedEntry<System.Array>("SelectivityValueList", IntArray);      // multiply

            // Accepted because no entry above uses this name; from now on CheckNewName rejects any
            // entry named "PanelboxPanel" on this node.
            CreateDynamicChildrenConnection(StaticNodeName);
        }

        public override ServerStateNode CreateDynamicChildNode()
        {
            // A new panel node repeats the same declarations, so nested panel children can recurse
            // to any depth the server tree has.
            return (new ServerStateNode_Panel());
        }
    }
}
