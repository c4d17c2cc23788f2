// Stands in for the node tree of the hardware server (its ServerNodes interface): every setting
// and state of the microscope is a node with a name, an access right and, for leaves, a value. The
// tree is read from ServerNodes.xml; clients walk it with GetNode, register leaves with
// RegisterNode, write them with ChangeNodes, and hear of server-side changes of registered leaves
// through OnServerNodes_ValueChanges.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;
using BRABETIX;

namespace HWServer
{
    /// <summary>
    /// One node of the tree. A folder has no value; a leaf keeps its value with the type it was
    /// declared with.
    /// </summary>
    internal class ServerNodeEntry
    {
        public int ID;
        public string Name;
        public int ParentID;
        public List<int> ChildIDs = new List<int>();
        public EServerNodeUIAccess Access;
        public object Value;
        public bool Registered;
        public string Path;
    }

    /// <summary>
    /// The node tree. Node 1 is the root; IDs follow the order of ServerNodes.xml. All access is
    /// locked, since the scan thread writes while clients read.
    /// </summary>
    public class ServerNodeTree : ServerNodes
    {
        #region Members
        private const int E_INVALIDARG = unchecked((int)0x80070057);
        private const int DISP_E_TYPEMISMATCH = unchecked((int)0x80020005);

        private Dictionary<int, ServerNodeEntry> m_Nodes = new Dictionary<int, ServerNodeEntry>();
        private Dictionary<string, int> m_IDsByPath = new Dictionary<string, int>();
        private LCSServer m_Server;
        private int m_SyncCookie = -1;
        private int m_NextID = 0;
        #endregion

        /// <summary>
        /// Builds the tree from the Node (folder) and Value (leaf) elements below Description's
        /// document element.
        /// </summary>
        public ServerNodeTree(LCSServer Server, XmlDocument Description)
        {
            m_Server = Server;
            foreach (XmlNode Child in Description.DocumentElement.ChildNodes)
            {
                if (Child is XmlElement)
                {
                    AddNode((XmlElement)Child, 0, "");
                }
            }
        }

        #region Building
        private void AddNode(XmlElement Element, int ParentID, string ParentPath)
        {
            ServerNodeEntry Node = new ServerNodeEntry();
            Node.ID = m_Nodes.Count + 1;
            Node.Name = Element.GetAttribute("Name");
            Node.ParentID = ParentID;
            Node.Access = ParseAccess(Element.GetAttribute("Access"));
            m_Nodes.Add(Node.ID, Node);
            if (ParentID != 0)
            {
                m_Nodes[ParentID].ChildIDs.Add(Node.ID);
            }
            // Paths leave out the root's name: "Acquire/AcquisitionState". Of equally named
            // siblings (dynamic children) the first keeps the path.
            string Path = (ParentID == 0) ? "" : (ParentPath.Length == 0 ? Node.Name : ParentPath + "/" + Node.Name);
            Node.Path = Path;
            if (!m_IDsByPath.ContainsKey(Path))
            {
                m_IDsByPath.Add(Path, Node.ID);
            }

            if (Element.Name == "Value")
            {
                Node.Value = ParseValue(Element);
                return;
            }
            foreach (XmlNode Child in Element.ChildNodes)
            {
                if (Child is XmlElement)
                {
                    AddNode((XmlElement)Child, Node.ID, Path);
                }
            }
        }

        private static EServerNodeUIAccess ParseAccess(string Access)
        {
            switch (Access)
            {
                case "ReadOnly": return EServerNodeUIAccess.eServerNodeUIReadOnly;
                case "Const": return EServerNodeUIAccess.eServerNodeConst;
                default: return EServerNodeUIAccess.eServerNodeUIReadWrite;
            }
        }

        /// <summary>
        /// Type is a framework type name ("System.UInt32", "System.String[]"); an array lists its
        /// elements as Item children.
        /// </summary>
        private static object ParseValue(XmlElement Element)
        {
            Type ValueType = Type.GetType(Element.GetAttribute("Type"), true);
            if (!ValueType.IsArray)
            {
                return Convert.ChangeType(Element.InnerText, ValueType, CultureInfo.InvariantCulture);
            }
            Type ItemType = ValueType.GetElementType();
            XmlNodeList Items = Element.SelectNodes("Item");
            Array Value = Array.CreateInstance(ItemType, Items.Count);
            for (int i = 0; i < Items.Count; ++i)
            {
                Value.SetValue(Convert.ChangeType(Items[i].InnerText, ItemType, CultureInfo.InvariantCulture), i);
            }
            return Value;
        }
        #endregion

        #region ServerNodes
        public void GetNode(int NodeID, out int TypeID, out string Name, out EServerNodeUIAccess eUIAccess, out int ParentID, out Array ChildIDs)
        {
            lock (this)
            {
                ServerNodeEntry Node = Find(NodeID);
                TypeID = VariantType(Node.Value);
                Name = Node.Name;
                eUIAccess = Node.Access;
                ParentID = Node.ParentID;
                ChildIDs = Node.ChildIDs.ToArray();
            }
        }

        /// <summary>
        /// Registers a leaf, so its server-side changes are reported; a folder gives null.
        /// </summary>
        public void RegisterNode(int NodeID, out object Value)
        {
            lock (this)
            {
                ServerNodeEntry Node = Find(NodeID);
                Node.Registered = (Node.Value != null);
                Value = Copy(Node.Value);
            }
        }

        /// <summary>
        /// Takes the values of a batch of UDT_SERVERNODE_CHANGE. NodeID -1 carries the client's
        /// sync cookie. Each value is converted to the node's type; a node that is not a writable
        /// leaf or a value that does not convert refuses the whole batch before anything changes.
        /// The server holds what its hardware can take (see Limit); the registered nodes of the
        /// batch are reported back with the values held, as the server's answer, and the server
        /// then works out what follows from them.
        /// </summary>
        public void ChangeNodes(ref Array ChildIDs)
        {
            List<UDT_SERVERNODE_CHANGE> Reported = new List<UDT_SERVERNODE_CHANGE>();
            List<string> Paths = new List<string>();
            lock (this)
            {
                List<KeyValuePair<ServerNodeEntry, object>> Changes = new List<KeyValuePair<ServerNodeEntry, object>>();
                foreach (UDT_SERVERNODE_CHANGE Change in ChildIDs)
                {
                    if (Change.NodeID == -1)
                    {
                        m_SyncCookie = Convert.ToInt32(Change.Value, CultureInfo.InvariantCulture);
                        continue;
                    }
                    ServerNodeEntry Node = Find(Change.NodeID);
                    if (Node.Value == null || Node.Access != EServerNodeUIAccess.eServerNodeUIReadWrite)
                    {
                        throw Error("Node " + Node.Name + " cannot be written.", E_INVALIDARG);
                    }
                    Changes.Add(new KeyValuePair<ServerNodeEntry, object>(Node, ConvertTo(Node, Change.Value)));
                }
                foreach (KeyValuePair<ServerNodeEntry, object> Change in Changes)
                {
                    Change.Key.Value = Limit(Change.Key, Change.Value);
                    Paths.Add(Change.Key.Path);
                    if (Change.Key.Registered)
                    {
                        UDT_SERVERNODE_CHANGE Answer;
                        Answer.NodeID = Change.Key.ID;
                        Answer.Value = Copy(Change.Key.Value);
                        Reported.Add(Answer);
                    }
                }
            }
            if (Reported.Count > 0)
            {
                m_Server.RaiseValueChanges(Reported.ToArray());
            }
            m_Server.NodesChanged(Paths);
        }

        /// <summary>
        /// The value a leaf takes: a number outside the range that its siblings NameMin and NameMax
        /// give (when Max is above Min) is clipped into it; a value that its sibling NameList (not
        /// empty) does not offer is refused, and the leaf keeps its value.
        /// </summary>
        private object Limit(ServerNodeEntry Node, object Value)
        {
            ServerNodeEntry Min = Sibling(Node, "Min"), Max = Sibling(Node, "Max"), List = Sibling(Node, "List");
            if (Min != null && Max != null && Value is IComparable && !(Value is string))
            {
                double Low = Convert.ToDouble(Min.Value, CultureInfo.InvariantCulture);
                double High = Convert.ToDouble(Max.Value, CultureInfo.InvariantCulture);
                double Number = Convert.ToDouble(Value, CultureInfo.InvariantCulture);
                if (High > Low && (Number < Low || Number > High))
                {
                    return Convert.ChangeType(Math.Min(High, Math.Max(Low, Number)), Value.GetType(), CultureInfo.InvariantCulture);
                }
            }
            Array Offered = (List != null) ? List.Value as Array : null;
            // A scanner that can do free speeds takes any speed of its range, not only those of its list.
            bool FreeSpeed = (Node.Path == "Confocal/ScanningParameter/Speed") && (bool)FindPath("Confocal/ScanningParameter/CanDoFreeSpeeds").Value;
            if (Offered != null && Offered.Length > 0 && !FreeSpeed && !Offers(Offered, Value))
            {
                return Node.Value;
            }
            return Value;
        }

        /// <summary>
        /// A list of items that are no values of the leaf's type (names for a number) says nothing
        /// of the value.
        /// </summary>
        private static bool Offers(Array Offered, object Value)
        {
            foreach (object Item in Offered)
            {
                try
                {
                    if (Equals(Convert.ChangeType(Item, Value.GetType(), CultureInfo.InvariantCulture), Value))
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                    return true;
                }
            }
            return false;
        }

        private ServerNodeEntry Sibling(ServerNodeEntry Node, string Suffix)
        {
            if (Node.ParentID == 0)
            {
                return null;
            }
            foreach (int ID in m_Nodes[Node.ParentID].ChildIDs)
            {
                if (m_Nodes[ID].Name == Node.Name + Suffix && m_Nodes[ID].Value != null)
                {
                    return m_Nodes[ID];
                }
            }
            return null;
        }

        /// <summary>
        /// Only lists the server's enums in its type library; there is nothing to do.
        /// </summary>
        public void Unsinn(UDT_ALL_ENUMS Gedoens)
        {
        }
        #endregion

        #region Server side
        /// <summary>
        /// The sync cookie of the last batch a client sent; -1 before any.
        /// </summary>
        public int SyncCookie
        {
            get { lock (this) { return m_SyncCookie; } }
        }

        /// <summary>
        /// The value of the leaf at Path ("Confocal/ScanningParameter/FormatX").
        /// </summary>
        public object GetValue(string Path)
        {
            lock (this)
            {
                return Copy(FindPath(Path).Value);
            }
        }

        /// <summary>
        /// Sets leaves on the server side, Paths[i] to Values[i] converted to the node's type, and
        /// reports the registered ones to the clients in one OnServerNodes_ValueChanges.
        /// </summary>
        public void SetValues(string[] Paths, object[] Values)
        {
            List<UDT_SERVERNODE_CHANGE> Reported = new List<UDT_SERVERNODE_CHANGE>();
            lock (this)
            {
                for (int i = 0; i < Paths.Length; ++i)
                {
                    ServerNodeEntry Node = FindPath(Paths[i]);
                    Node.Value = ConvertTo(Node, Values[i]);
                    if (Node.Registered)
                    {
                        UDT_SERVERNODE_CHANGE Change;
                        Change.NodeID = Node.ID;
                        Change.Value = Copy(Node.Value);
                        Reported.Add(Change);
                    }
                }
            }
            // Raised outside the lock: a client may call back into the tree from its handler.
            if (Reported.Count > 0)
            {
                m_Server.RaiseValueChanges(Reported.ToArray());
            }
        }

        public void SetValue(string Path, object Value)
        {
            SetValues(new string[] { Path }, new object[] { Value });
        }

        /// <summary>
        /// The paths of the writable leaves below Branch that hold one value (no list), in the
        /// order of the tree.
        /// </summary>
        public List<string> WritableLeaves(string Branch)
        {
            List<string> Paths = new List<string>();
            lock (this)
            {
                foreach (ServerNodeEntry Node in m_Nodes.Values)
                {
                    if (Node.Path.StartsWith(Branch + "/", StringComparison.Ordinal) && Node.Value != null && !(Node.Value is Array) && Node.Access == EServerNodeUIAccess.eServerNodeUIReadWrite)
                    {
                        Paths.Add(Node.Path);
                    }
                }
            }
            return Paths;
        }
        #endregion

        #region Dynamic children
        /// <summary>
        /// The ID of the node at Path (of equally named siblings, the first).
        /// </summary>
        public int NodeID(string Path)
        {
            lock (this)
            {
                return m_IDsByPath[Path];
            }
        }

        /// <summary>
        /// Adds a copy of the folder FolderID, with all below it, as the last child of its parent;
        /// the copy's leaf Leaf takes Value. The clients hear of the new nodes through OnNewNodes.
        /// Gives the copy's ID.
        /// </summary>
        public int CopyFolder(int FolderID, string Leaf, object Value)
        {
            List<int> Added = new List<int>();
            lock (this)
            {
                ServerNodeEntry Folder = Find(FolderID);
                AddCopy(Folder, Folder.ParentID, Added);
                foreach (int ID in m_Nodes[Added[0]].ChildIDs)
                {
                    if (m_Nodes[ID].Name == Leaf)
                    {
                        m_Nodes[ID].Value = ConvertTo(m_Nodes[ID], Value);
                    }
                }
            }
            m_Server.RaiseNodes(Added.ToArray(), true);
            return Added[0];
        }

        private void AddCopy(ServerNodeEntry Node, int ParentID, List<int> Added)
        {
            ServerNodeEntry NewNode = new ServerNodeEntry();
            NewNode.ID = NewID();
            NewNode.Name = Node.Name;
            NewNode.ParentID = ParentID;
            NewNode.Access = Node.Access;
            NewNode.Value = Copy(Node.Value);
            NewNode.Path = Node.Path;
            m_Nodes.Add(NewNode.ID, NewNode);
            m_Nodes[ParentID].ChildIDs.Add(NewNode.ID);
            Added.Add(NewNode.ID);
            foreach (int ID in Node.ChildIDs)
            {
                AddCopy(m_Nodes[ID], NewNode.ID, Added);
            }
        }

        /// <summary>
        /// Adds a folder Name below the folder at ParentPath, holding the read-only leaves
        /// LeafNames with Values, and tells the clients of it (OnNewNodes); gives the folder's ID.
        /// IDs are never used twice; the new nodes have no path of their own.
        /// </summary>
        public int AddFolder(string ParentPath, string Name, string[] LeafNames, object[] Values)
        {
            int FolderID;
            lock (this)
            {
                FolderID = NewEntry(m_IDsByPath[ParentPath], Name, null);
                for (int i = 0; i < LeafNames.Length; ++i)
                {
                    NewEntry(FolderID, LeafNames[i], Values[i]);
                }
            }
            m_Server.RaiseNodes(new int[] { FolderID }, true);
            return FolderID;
        }

        /// <summary>
        /// Removes the folder FolderID with all below it; the clients hear of it through
        /// OnRemoveNodes.
        /// </summary>
        public void RemoveFolder(int FolderID)
        {
            List<int> Removed = new List<int>();
            lock (this)
            {
                ServerNodeEntry Folder = Find(FolderID);
                m_Nodes[Folder.ParentID].ChildIDs.Remove(FolderID);
                RemoveNode(Folder, Removed);
            }
            m_Server.RaiseNodes(Removed.ToArray(), false);
        }

        private void RemoveNode(ServerNodeEntry Node, List<int> Removed)
        {
            foreach (int ID in Node.ChildIDs)
            {
                RemoveNode(m_Nodes[ID], Removed);
            }
            m_Nodes.Remove(Node.ID);
            int PathID;
            if (m_IDsByPath.TryGetValue(Node.Path, out PathID) && PathID == Node.ID)
            {
                m_IDsByPath.Remove(Node.Path);
            }
            Removed.Add(Node.ID);
        }

        private int NewEntry(int ParentID, string Name, object Value)
        {
            ServerNodeEntry Node = new ServerNodeEntry();
            Node.ID = NewID();
            Node.Name = Name;
            Node.ParentID = ParentID;
            Node.Access = (Value == null) ? EServerNodeUIAccess.eServerNodeUIReadWrite : EServerNodeUIAccess.eServerNodeUIReadOnly;
            Node.Value = Value;
            Node.Path = "";
            m_Nodes.Add(Node.ID, Node);
            m_Nodes[ParentID].ChildIDs.Add(Node.ID);
            return Node.ID;
        }

        /// <summary>
        /// An ID no node has had.
        /// </summary>
        private int NewID()
        {
            foreach (int ID in m_Nodes.Keys)
            {
                m_NextID = Math.Max(m_NextID, ID + 1);
            }
            return m_NextID++;
        }

        /// <summary>
        /// Moves, of the folder FolderID and its equally named siblings, the one at OldIndex to
        /// NewIndex. The clients keep such children in the order they heard of them, so they hear
        /// the siblings from the first changed place on removed (OnRemoveNodes) and added again in
        /// their new order (OnNewNodes).
        /// </summary>
        public void MoveFolder(int FolderID, int OldIndex, int NewIndex)
        {
            List<int> Moved = new List<int>();
            lock (this)
            {
                ServerNodeEntry Folder = Find(FolderID);
                List<int> Children = m_Nodes[Folder.ParentID].ChildIDs;
                List<int> Siblings = Children.FindAll(ID => m_Nodes[ID].Name == Folder.Name);
                int First = Children.IndexOf(Siblings[0]);
                Children.RemoveAll(ID => m_Nodes[ID].Name == Folder.Name);
                int Moving = Siblings[OldIndex];
                Siblings.RemoveAt(OldIndex);
                Siblings.Insert(NewIndex, Moving);
                Children.InsertRange(First, Siblings);
                Siblings.RemoveRange(0, Math.Min(OldIndex, NewIndex));
                foreach (int ID in Siblings)
                {
                    AddIDs(m_Nodes[ID], Moved);
                }
            }
            m_Server.RaiseNodes(Moved.ToArray(), false);
            m_Server.RaiseNodes(Moved.ToArray(), true);
        }

        private void AddIDs(ServerNodeEntry Node, List<int> IDs)
        {
            foreach (int ID in Node.ChildIDs)
            {
                AddIDs(m_Nodes[ID], IDs);
            }
            IDs.Add(Node.ID);
        }
        #endregion

        #region Helpers
        private ServerNodeEntry Find(int NodeID)
        {
            ServerNodeEntry Node;
            if (!m_Nodes.TryGetValue(NodeID, out Node))
            {
                throw Error("There is no node " + NodeID + ".", E_INVALIDARG);
            }
            return Node;
        }

        private ServerNodeEntry FindPath(string Path)
        {
            int NodeID;
            if (!m_IDsByPath.TryGetValue(Path, out NodeID) || m_Nodes[NodeID].Value == null)
            {
                throw Error("There is no value node " + Path + ".", E_INVALIDARG);
            }
            return m_Nodes[NodeID];
        }

        private COMException Error(string Text, int HResult)
        {
            m_Server.SetLastError(Text);
            return new COMException(Text, HResult);
        }

        /// <summary>
        /// A value of the node's own type is taken as it is; other convertible values are
        /// converted as a VARIANT would be.
        /// </summary>
        private object ConvertTo(ServerNodeEntry Node, object Value)
        {
            Type NodeType = Node.Value.GetType();
            if (Value != null && Value.GetType() == NodeType)
            {
                return Copy(Value);
            }
            try
            {
                if (Value is IConvertible && !NodeType.IsArray)
                {
                    return Convert.ChangeType(Value, NodeType, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                throw Error("Node " + Node.Name + ": " + ex.Message, DISP_E_TYPEMISMATCH);
            }
            throw Error("Node " + Node.Name + " takes no " + (Value == null ? "empty value" : Value.GetType().Name) + ".", DISP_E_TYPEMISMATCH);
        }

        /// <summary>
        /// Arrays are copied, so the tree never shares one with a client.
        /// </summary>
        private static object Copy(object Value)
        {
            Array ArrayValue = Value as Array;
            return (ArrayValue != null) ? ArrayValue.Clone() : Value;
        }

        /// <summary>
        /// The VARIANT type of a leaf's value (VT_ARRAY combined with the item type for arrays); 0
        /// (VT_EMPTY) for a folder.
        /// </summary>
        private static int VariantType(object Value)
        {
            if (Value == null)
            {
                return (int)VarEnum.VT_EMPTY;
            }
            Type ValueType = Value.GetType();
            int Array = 0;
            if (ValueType.IsArray)
            {
                Array = (int)VarEnum.VT_ARRAY;
                ValueType = ValueType.GetElementType();
            }
            switch (Type.GetTypeCode(ValueType))
            {
                case TypeCode.Boolean: return Array | (int)VarEnum.VT_BOOL;
                case TypeCode.Int32: return Array | (int)VarEnum.VT_I4;
                case TypeCode.UInt32: return Array | (int)VarEnum.VT_UI4;
                case TypeCode.Int64: return Array | (int)VarEnum.VT_I8;
                case TypeCode.UInt64: return Array | (int)VarEnum.VT_UI8;
                case TypeCode.Single: return Array | (int)VarEnum.VT_R4;
                case TypeCode.Double: return Array | (int)VarEnum.VT_R8;
                case TypeCode.String: return Array | (int)VarEnum.VT_BSTR;
                default: return Array | (int)VarEnum.VT_VARIANT;
            }
        }
        #endregion
    }
}
