/*
 * Forms a local mirror of one server node as a tree of subject entries and child nodes. Subclass
 * constructors declare named entries (CreateConnectedEntry), fixed child nodes
 * (CreateChildConnection) and at most one name for repeated children
 * (CreateDynamicChildrenConnection). These declarations wait in m_Connections. ParseAndConnectNode
 * then walks the server node's children by name. It hands matched entries to
 * ServerInterface.Connect, recurses into matched child nodes, and builds a new child through
 * CreateDynamicChildNode for each child carrying the dynamic name. It returns false and traces
 * anything unmatched on either side. All declarations must therefore happen before parsing, which
 * binds the node ID.
 */
using System;
using System.Collections;
using SoftwarePatterns;

namespace HWServerConnection
{
    public class ServerStateNode : SubjectNodeArray, IServerStateNode
    {
        public int ServerNodeID { get { return m_ServerNodeID; } }

        /// <summary>
        /// Maps each declared name to its pending entry or child node. Items are removed as they
        /// are matched, so whatever remains after parsing is reported as not connected.
        /// </summary>
        private Hashtable m_Connections = new Hashtable();
        private string m_ChildrenTypeName = null;
        private string m_ServerStateNodeName;
        /// <summary>
        /// Zero means the node is not yet bound to a server node; once it is set, CheckNewName
        /// refuses every new name.
        /// </summary>
        private int m_ServerNodeID = 0;

        /// <summary>Protected constructor, only for derived classes</summary>
        protected ServerStateNode(string name) : base(name)
        {
            m_ServerStateNodeName = name;
        }

        public string GetServerNodeName()
        {
            return m_ServerStateNodeName;
        }

        /// <summary>
        /// Rejects a name that is null, empty, already pending, or equal to the dynamic child name,
        /// and rejects any name once the node is bound. For example, declaring "KeyName" twice
        /// makes the second call fail.
        /// </summary>
        private bool CheckNewName(string Name)
        {
            bool bOK = true;
            if (Name == null)
            {
                bOK = false;
            }
            else
            {
                if (m_ServerNodeID != 0)
                {
                    bOK = false;
                }
                else if (
                    (Name.Length <= 0) ||
                    m_Connections.Contains(Name) ||
                    ((m_ChildrenTypeName != null) && (m_ChildrenTypeName.Equals(Name)))
                    )
                {
                    bOK = false;
                }
            }
            return (bOK);
        }

        public new ServerStateNode this[int index]
        {
            get
            {
                // Yields null for an element that is not a ServerStateNode, because of the as
                // cast.
                return m_SubjectNodes[index] as ServerStateNode;
            }
        }

        protected ITSubjectEntry<Type> CreateConnectedEntry<Type>(string Name, Type InitalValue)
        {
            if (CheckNewName(Name) == false)
            {
                // Subclasses store this result in typed fields, so a rejected name leaves that
                // field null.
                return null;
            }
            ITSubjectEntry<Type> NewEntry = m_Subject.CreateEntry<Type>(Name, InitalValue);
            m_Connections.Add(Name, NewEntry);
            return (NewEntry);
        }

        protected void CreateChildConnection(IServerStateNode ChildStateNode)
        {
            string Name = ChildStateNode.GetServerNodeName();

            if (CheckNewName(Name) == false)
            {
                return;
            }
            m_Connections.Add(Name, ChildStateNode);
            return;
        }

        protected void CreateDynamicChildrenConnection(string Name)
        {
            // Only the first dynamic name is kept; later calls are ignored silently.
            if (m_ChildrenTypeName != null)
            {
                return;
            }
            if (CheckNewName(Name) == false)
            {
                return;
            }
            m_ChildrenTypeName = Name;
            return;
        }

        public bool ParseAndConnectNode(ServerNode Node)
        {
            bool bOK = true;
            if (m_ServerNodeID == 0) // if not defined already
            {
                // Only the first call binds the ID; later calls with other nodes keep the original
                // one.
                m_ServerNodeID = Node.NodeID;
            }

            if (m_ChildrenTypeName != null)
            {
                // Registered before the children are walked, so ServerInterface knows this node
                // handles dynamic children for Node.
                ServerInterface.RegisterStateNodeWithDynamicChildNodes(Node, this);
            }
            // Example: for children "KeyName", "PanelboxPanel" and "Foo" on a panel node, KeyName
            // is connected and removed, PanelboxPanel creates a new child node, and Foo is traced,
            // making the result false.
            foreach (int ChildID in Node.ChildIDs)
            {
                ServerNode ChildNode = ServerInterface.GetServerNode(ChildID);
                if (m_Connections.Contains(ChildNode.Name))
                {
                    object Connection = m_Connections[ChildNode.Name];
                    // Removing the match means that a second server child with the same name falls
                    // through to the dynamic or untraced branch.
                    m_Connections.Remove(ChildNode.Name);
                    if (Connection is ISubjectEntry)
                    {
                        ServerInterface.Connect(ChildNode, Connection as ISubjectEntry);
                    }
                    else if (Connection is IServerStateNode)
                    {
                        IServerStateNode ChildStateNode = (Connection as IServerStateNode);
                        bOK &= (ChildStateNode.ParseAndConnectNode(ChildNode));
                    }
                }
                else if ((ChildNode.Name.Length != 0) && (ChildNode.Name == m_ChildrenTypeName))
                {
                    bOK &= AddNewChildNode(ChildNode);
                }
                else
                {
                    DebugSystem.Trace("Server Node " + Node.Name + "/" + ChildNode.Name + " not connected!!");
                    bOK = false;
                }
            }
            // Declared names that the server never supplied also fail the parse, after all of them
            // have been listed in one trace.
            if (m_Connections.Count > 0)
            {
                DebugTracer Trace = new DebugTracer();
                Trace.WriteLine("Client Node: " + Node.Name + ". These nodes are not not connected:");
                foreach (DictionaryEntry e in m_Connections)
                {
                    Trace.WriteLine(e.Key.ToString());
                }
                Trace.Trace();
                bOK = false;
            }

            return (bOK);
        }

        public bool AddNewChildNode(ServerNode ChildNode)
        {
            // ServerInitializer receives Child Notification Events before the parent Init Events
            // => we have to check this to ensure that no unwanted child notifications are sent!
            if (ChildNode.Name != m_ChildrenTypeName)
            {
                return (false);
            }
            // The base implementation returns null, so only subclasses that override
            // CreateDynamicChildNode can accept dynamic children.
            ServerStateNode NewChildStateNode = CreateDynamicChildNode();
            // this should never occur!!
            if (NewChildStateNode == null)
            {
                return (false);
            }
            // The child is parsed before it is added and registered, so it is already bound to
            // ChildNode's ID when ServerInterface learns of it.
            bool bOk = NewChildStateNode.ParseAndConnectNode(ChildNode);
            AddNode(NewChildStateNode);
            ServerInterface.RegisterDynamicChildNode(ChildNode, this);
            return (bOk);
        }

        public void RemoveChildNode(int NodeID, ISubjectEntry Entry)
        {
            // Removes at most one child, the first whose ServerNodeID equals NodeID, and stops
            // enumerating right after removing it.
            foreach (ServerStateNode NextChildNode in this)
            {
                if (NextChildNode.ServerNodeID == NodeID)
                {
                    RemoveNode(NextChildNode);
                    break;
                }
            }
        }

        /// <summary>
        /// True once the node was disposed (removed from its list), as a node still watched may
        /// be.
        /// </summary>
        public bool Disposed()
        {
            return (m_SubjectNodes == null);
        }

        public virtual ServerStateNode CreateDynamicChildNode()
        {
            return (null);
        }
    }
}
