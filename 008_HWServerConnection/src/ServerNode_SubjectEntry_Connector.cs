/*
 * Links one local subject entry to a server node ID. The constructor counts the connection,
 * creates a "ServerChangeTester" validator with priority 1, hooks OnUpdateValidator to its
 * UpdateEvent, and registers the entry by calling Enable. Each validator update compares the
 * entry's Status with the snapshot taken in Enable. For read-write connections, a difference is
 * reported through m_Server.OnRegisterServerNodeUpdate. Disable and Enable unregister and
 * re-register the entry on the same validator, and Dispose disposes only the validator.
 */
using System;
using SoftwarePatterns;
using BRABETIX;

namespace HWServerConnection
{
    /// <summary>
    /// Watches one local entry through a validator and notifies the server when its Status changes.
    /// Only eServerNodeUIReadWrite connections report.
    /// </summary>
    class ServerNode_SubjectEntry_Connector : IDisposable
    {
        private ISubjectEntry m_Entry = null;
        private IValidator m_Validator = null;
        private ServerInterface m_Server = null;
        private int m_NodeID = 0;
        private EServerNodeUIAccess m_UIAccessRights = EServerNodeUIAccess.eServerNodeUIReadWrite;
        private UInt64 m_LastEntryStatus;

        /// <summary>
        /// Shared by all instances: counts every connector constructed and, in the second counter,
        /// those built with read-write rights.
        /// </summary>
        static private uint s_NumberOfConnections = 0;
        static private uint s_NumberOfWriteAccess = 0;

        public ServerNode_SubjectEntry_Connector(ServerInterface Server, ISubjectEntry Entry, int NodeID, EServerNodeUIAccess UIAccessRights)
        {
            m_Entry = Entry;
            m_NodeID = NodeID;
            m_UIAccessRights = UIAccessRights;
            ++s_NumberOfConnections;
            if (m_UIAccessRights == EServerNodeUIAccess.eServerNodeUIReadWrite)
            {
                ++s_NumberOfWriteAccess;
            }
            m_Server = Server;
            m_Validator = SubjectManager.CreateValidator("ServerChangeTester");
            m_Validator.Priority = 1;
            m_Validator.UpdateEvent += OnUpdateValidator;
            Enable();
        }

        public int NodeID
        {
            get { return (m_NodeID); }
        }
        public ISubjectEntry Entry
        {
            get { return m_Entry; }
        }

        public void Disable()
        {
            m_Validator.UnRegister(m_Entry);
        }

        public void Enable()
        {
            // The snapshot is taken before registering, so any later update is judged against the
            // Status at the moment of enabling.
            m_LastEntryStatus = m_Entry.Status;
            m_Validator.Register(m_Entry);
        }

        private void OnUpdateValidator(object sender, EventArgs e)
        {
            // m_LastEntryStatus is not refreshed here. Once Status differs from the Enable
            // snapshot, every further update reports again until Enable is called again.
            if (m_LastEntryStatus == Entry.Status)
            {
                return;
            }
            // Entry has changed!
            if (m_UIAccessRights == EServerNodeUIAccess.eServerNodeUIReadWrite)
            {
                m_Server.OnRegisterServerNodeUpdate(m_NodeID);
            }
        }

        public void Dispose()
        {
            // Does not unregister the entry or detach the handler explicitly; it relies on
            // disposing the validator.
            m_Validator.Dispose();
        }
    }
}
