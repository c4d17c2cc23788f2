/*
 * Keeps one process-wide connection to the hardware server. Init takes a server from the COM
 * running object table or creates one, reads its node tree and hooks five server event callbacks;
 * DeInit disposes the connection. Connectors pair node IDs with subject entries. Server callbacks
 * queue changes in m_MessageList and fire a post message, and OnDecoupledChange then writes them
 * into the entries. Local entry changes are batched by node ID under lock(this) and sent by a
 * background thread that m_Event wakes; Flush waits on m_EventAllDataSend until that batch is
 * drained. Asynchronous XML messages are merged into one document and delivered the same way.
 */
using System;
using System.Collections;
using System.Xml;
using BRABETIX;
using System.Runtime.InteropServices;
using System.Threading;
using SoftwarePatterns;
using ResLibrary;
using CommonDataStructures;
using System.Windows.Forms;

using VelmeTro.GUI;

namespace HWServerConnection
{
    // HWServerConnection
    //
    public partial class ServerInterface : IDisposable
    {
        // Events & Delegates
        public delegate int ShowMessageDelegate( XmlNode XMLMessage );

        /// <summary>
        /// Receives the root element of the merged async document, whose children are every message
        /// collected since the last delivery.
        /// </summary>
        public delegate void AsyncMessageHandler( XmlElement XMLMessages );

        #region DynamicNodes
        /// <summary>
        /// Maps a dynamic child node ID to the state node that owns it. Private_NewNode skips IDs
        /// found here. Private_Disconnect tells the owner to remove the child and then drops the
        /// ID.
        /// </summary>
        System.Collections.Hashtable m_ServerStateNodesByDynamicChildNodes = new System.Collections.Hashtable();
        #endregion

        #region Construction/Destruction

        //
        // Private construction
        //
        private ServerInterface()
        {
            MessageDecoupler message = MessageDecoupler.Instance;

            m_ConnectorByNodeID = new Hashtable();
            m_ChangedServerNodes = new System.Collections.Hashtable();
            m_ConnectorBySubjectEntry = new Hashtable();
            m_MessageList = new ArrayList();

            // The observer's UpdateEvent is wired to OnUpdateObserver, which pushes node IDs
            // queued by OnRegisterServerNodeUpdate towards the send thread.
            m_Observer = SoftwarePatterns.SubjectManager.CreateObserver( "ServerInterface",
                EObserverUpdate.eInstant );

            m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler( OnUpdateObserver );

            // Both ServerTreeMessage and AsyncMessage posts fired from server callbacks come back
            // through OnDecoupledChange, where the queued data is processed.
            PostMessage_ServerMessage.GetHandler().Event += new PostMessageChangeHandler( OnDecoupledChange );

            // The send thread starts before PrivateInit has fetched the node tree, but it only
            // blocks on m_Event until ForwardChangedNodes or Dispose sets it.
            m_Thread = new Thread( new ThreadStart( SendChangendNodesToHWServerThreadProc ) );
            m_Thread.Start();

			PostMessage_ChangeUserPath.GetHandler().Event += new PostMessageChangeHandler(UserPathChanged);
        }

        ~ServerInterface()
        {
            // Dispose(false) does nothing, because all cleanup sits in the disposing branch.
            Dispose( false );
        }

        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// The send thread is stopped before the server reference is released, so it no longer
        /// calls into the server once m_LCS is cleared.
        /// </summary>
        private void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( m_Observer != null )
                    ((IDisposable)m_Observer).Dispose();

                PostMessage_ChangeUserPath.GetHandler().Event -= new PostMessageChangeHandler( UserPathChanged );

                if ( m_LCSEvent != null )
                    m_LCSEvent.Dispose();

                m_LCSEvent = null;

                // The flag must be set before m_Event wakes the thread; the thread checks it right
                // after waking and leaves its loop.
                m_bShutdown = true;
                m_Event.Set();

                // The thread gets 3000 ms to finish a running send before it is aborted. Its
                // thread proc catches the ThreadAbortException and traces it.
                if ( !m_Thread.Join( 3000 ) )
                    m_Thread.Abort();

                m_LCSServerNodes = null;

                // The stand-in of the hardware server is no COM object and is not released.
                if ( m_LCS != null && Marshal.IsComObject( m_LCS ) )
                    Marshal.ReleaseComObject( m_LCS );

                m_LCS = null;
            }
        }
        #endregion Construction/Destruction
		/// <summary>
		/// Any user path change posted through PostMessage_ChangeUserPath resets the user
		/// environment with the same command that InitServerTree runs.
		/// </summary>
		private void UserPathChanged( object source, PostMessageArgs e )
		{
			CommandResetUserEnvironment command = new CommandResetUserEnvironment() ;
			command.Do();
		}

        #region LCS Handling
        [DllImport( "ole32.dll" )]
        public static extern int GetRunningObjectTable( int reserved, out UCOMIRunningObjectTable prot );

        [DllImport( "ole32.dll" )]
        public static extern int CreateBindCtx( int reserved, out UCOMIBindCtx ppbc );

        //
        // Find the LCS Object (LAS is perhaps already running)
        //
        private void FindLCSObject()
        {
            try
            {
                while( __bTest )
                {
                    __bTest = true;
                }

                UCOMIRunningObjectTable table;

                GetRunningObjectTable( 0, out table );

                UCOMIEnumMoniker moniker;

                // Walks every moniker in the running object table, binds to its object and stops
                // at the first one that is a TCS.
                table.EnumRunning( out moniker );

                moniker.Reset();

                int res;
                UCOMIMoniker[] names = new UCOMIMoniker[1];

                // Next returns 0 while it fetched an element; any other value ends the
                // enumeration.
                while( moniker.Next( 1, names, out res ) == 0 )
                {
                    UCOMIBindCtx pbindctx;
                    CreateBindCtx( 0, out pbindctx );
                    string name;

                    names[0].GetDisplayName( pbindctx, null, out name );

                    object runningObject;
                    table.GetObject( names[0], out runningObject );

                    if( runningObject is TCS )
                    {
                        m_LCSFromFind = (TCS)runningObject;
                        break;
                    }
                }
            }
            catch( Exception ex )
            {
                SoftwarePatterns.DebugSystem.Trace( ex.ToString() );
            }
        }

        //
        // Creates a new LCS Object if it does not exist.
        //
        private void CreateLCSObject()
        {
            try
            {
                // A server made by an earlier call is reused instead of creating another.
                if( m_LCSFromCreate == null )
                {
                    Object tcsClassType = new TCSClass();
                    m_LCSFromCreate = tcsClassType as TCS;
                }

                // Reading Path touches the new server once. If that throws, the catch below only
                // traces it and keeps the object already assigned; only a null object is replaced.
                string path = m_LCSFromCreate.Path;
            }
            catch( Exception ex )
            {
                SoftwarePatterns.DebugSystem.Trace( ex.Message );

                // No COM server could be made (none registered, or no COM at all as under Mono):
                // the stand-in of the hardware server takes its place.
                if( m_LCSFromCreate == null )
                    m_LCSFromCreate = new HWServer.LCSServer();
            }
        }

        /// <summary>
        /// A server found in the running object table is taken first, else one is created. Its node
        /// tree is taken and its events are advised; eISR_Error when no server is had, its node
        /// tree is missing or the event sink could not be advised.
        /// </summary>
        private EInitServerResult PrivateInit()
        {
            // Starts as eISR_Error and becomes eISR_FoundRunning or eISR_StartedServer depending
            // on which branch supplies m_LCS.
            EInitServerResult Result = EInitServerResult.eISR_Error;

            FindLCSObject();

            // A server already running takes precedence; CreateLCSObject is only tried when the
            // table yields none.
            if( m_LCSFromFind != null )
            {
                m_LCS = m_LCSFromFind;
                Result = EInitServerResult.eISR_FoundRunning;
            }
            else
            {
                CreateLCSObject();

                if( m_LCSFromCreate != null )
                {
                    m_LCS = m_LCSFromCreate;
                    Result = EInitServerResult.eISR_StartedServer;
                }
            }

            if( m_LCS == null )
                return EInitServerResult.eISR_Error;

            try
            {
                // Any exception from reading ServerNodes or hooking the handlers returns
                // eISR_Error, even though m_LCS stays set.
                m_LCSServerNodes = ((ITCS)m_LCS).ServerNodes;

                // The handlers are set before any change is sent, so no server event is lost.
                m_LCSEvent = new ServerEventHandler( m_LCS );
                m_LCSEvent.OnValueChangesEventHandler = new _ITCSEvents_OnServerNodes_ValueChangesEventHandler( OnServerNodes_ValueChanges );
                m_LCSEvent.OnRemoveNodesEventHandler = new _ITCSEvents_OnRemoveNodesEventHandler( OnRemoveNodes );
                m_LCSEvent.OnNewNodesEventHandler = new _ITCSEvents_OnNewNodesEventHandler( OnNewNodes );
                m_LCSEvent.OnSyncServerEventEventHandler = new _ITCSEvents_OnSyncServerEventEventHandler( OnSyncServerEvent );
                m_LCSEvent.OnAsyncServerEventsEventHandler = new _ITCSEvents_OnAsyncServerEventsEventHandler( OnAsyncServerEvent );
            }
            catch( Exception ex )
            {
                DebugSystem.Trace( ex.ToString() );
                return EInitServerResult.eISR_Error;
            }

            // Without the node tree nothing can be connected, and without the sink no change
            // comes back.
            if( m_LCSServerNodes == null || m_LCSEvent.Cookie == -1 )
                return EInitServerResult.eISR_Error;

            return Result;
        }

        /// <summary>
        /// Runs a fixed command sequence on the server before the node tree is built, then hands
        /// node 1 to the root state node to parse and connect. It returns true whatever the
        /// commands did.
        /// </summary>
        public bool InitServerTree()
        {
            CommandResetForUIInit resetForUIInit = new CommandResetForUIInit();
            resetForUIInit.Do();

            Command_StopAcquiring stopAcquiring = new Command_StopAcquiring();
            stopAcquiring.Do();

            Command_ATL_Disable comAtlDisable = new Command_ATL_Disable();
            comAtlDisable.Do();

            // This must precede CommandInitServerNodeTree, since the server reads the setting
            // while initializing.
            CommandSettings_EnablePixelShiftCalibration pixelShiftCalibration = new CommandSettings_EnablePixelShiftCalibration();
            pixelShiftCalibration.Enable = false; // This is a default value. The HW-Server needs it during initialization.
            pixelShiftCalibration.Do();

            CommandInitServerNodeTree initServerNodeTree = new CommandInitServerNodeTree();
            initServerNodeTree.Do();

			// Funktion ist weiter oben auch noch verfügbar
			CommandResetUserEnvironment resetUserEnvironment = new CommandResetUserEnvironment();
			resetUserEnvironment.Do();

            // Private_GetServerNode never throws; on failure it returns a node with only NodeID
            // set.
            ServerNode node = Private_GetServerNode( 1 );

            ServerStateNode_Root.Instance.ParseAndConnectNode( node );

            return true;
        }
        #endregion LCS Handling
        #region Instance Handling
        //
        // Official Instance
        //
        public static ServerInterface Instance()
        {
            // Before Init or after DeInit this returns null and only writes a debug line.
            // SendCommand checks for that; the other static wrappers call through the result
            // directly.
            if ( instance == null )
            {
                System.Diagnostics.Debug.WriteLine( "A try to access an unitialized hw-server detected." );
            }

            return instance;
        }

        //
        // DeInit must be called before application terminates
        //
        public static void DeInit()
        {
            // After DeInit the instance is null, so Init can create a fresh connection.
            if( instance != null )
                instance.Dispose();

            instance = null;
        }

        //
        // Init must be called on application startup
        //
        public static EInitServerResult Init()
        {
            // Only the first call creates an instance. The instance stays set even when
            // PrivateInit fails, so later Init calls return eISR_Error until DeInit clears it.
            if ( instance == null )
            {
                instance = new ServerInterface();
                return instance.PrivateInit();
            }

            return EInitServerResult.eISR_Error;
        }
        #endregion Instance Handling

        #region interface
        /// <summary>
        /// Setting the delegate also makes the server divert its error messages, which then arrive
        /// through OnSyncServerEvent.
        /// </summary>
        public static void SetShowMessageDelegate( ServerInterface.ShowMessageDelegate Delegate )
        {
            Instance().Private_SetShowMessageDelegate( Delegate );
        }

        //
        // Get access informations to the servertree
        //
        public static ServerNode GetServerNode( int NodeID )
        {
            return Instance().Private_GetServerNode( NodeID );
        }

        //
        // Connect a node to a subject entry
        //
        public static void Connect( ServerNode Node, ISubjectEntry Entry )
        {
            Instance().Private_Connect( Node, Entry );
        }

        public static void RegisterDynamicChildNode( ServerNode Node, IServerStateNode ParentObject )
        {
            Instance().Private_RegisterDynamicChildNode( Node, ParentObject );
        }

        public static void RegisterStateNodeWithDynamicChildNodes( ServerNode Node, IServerStateNode Object )
        {
            Instance().Private_RegisterStateNodeWithDynamicChildNodes( Node, Object );
        }

        //
        // Disconnect a node from a subject entry
        //
        public static void Disconnect( int NodeID )
        {
            Instance().Private_Disconnect( NodeID );
        }

        public static void Disconnect( ISubjectEntry Entry )
        {
            Instance().Private_Disconnect( Entry );
        }

        /// <summary>
        /// This is the only wrapper that turns a missing instance into a result (false) instead of
        /// a NullReferenceException.
        /// </summary>
        public static bool SendCommand( string XMLString )
        {
            if ( Instance() == null )
                return false;

            return Instance().Private_SendCommand( XMLString );
        }



        public static void ShowServer( bool bVisible )
        {
            Instance().Private_ShowServer( bVisible );
        }

        /// <summary>
        /// Forwards pending local changes and waits up to the timeout for the send thread to drain
        /// them; false means the wait timed out.
        /// </summary>
        public static bool Flush( int millisecondsTimeout )
        {
            return Instance().Private_Flush( millisecondsTimeout );
        }
        #endregion interface


        #region Tcs-Lib callbacks
        //
        // This event function is called from TCSLIB when some error messages are send to the
        // hw-server.
        //
        private int OnSyncServerEvent( string XMLString )
        {
            // Stores the raw XML for GetCurMessage. The int returned from the show delegate goes
            // back to the server; it is 0 when no delegate is set or when parsing or showing
            // throws.
            m_sSyncMessage = XMLString;

            DebugTracer Trace = new DebugTracer();
            Trace.Write( "Sync Server Message: " );
            Trace.Write( XMLString );
            Trace.Trace();

            int result = 0;
            try
            {
                if ( m_ShowMessageDelegate != null )
                {
                    XmlDocument document = new XmlDocument();
                    // With no resolver, LoadXml resolves no external DTDs or entities referenced
                    // by the server's XML.
                    document.XmlResolver = null;
                    document.LoadXml( XMLString );
                    XmlNode node = document.DocumentElement;
                    result = m_ShowMessageDelegate( node );
                }

                // This is reached after every message that parsed and was shown, and also when no
                // delegate is set; a parse failure skips it.
                ScanStateChecker.Instance.SendStopped();
            }
            catch ( Exception ex )
            {
                DebugSystem.Trace( ex.ToString() );
            }

            Trace.Write( "Sync Message Return: " + result.ToString() );
            Trace.Trace();

            return result;
        }

        /// <summary>
        /// Called on the server's event thread. Each call parses one XML message and merges it into
        /// m_AsyncMessages for ProcessAsynMessages.
        /// </summary>
        private void
        OnAsyncServerEvent( string XMLString )
        {
            System.Diagnostics.Debug.WriteLine( "OnAsyncServerMessage: " + XMLString );

            try
            {
                DebugTracer Trace = new DebugTracer();
                Trace.Write( "Async Server Message: " );
                Trace.Write( XMLString );
                Trace.Trace();

                XmlDocument messageDocument = new XmlDocument();
                messageDocument.XmlResolver = null;
                messageDocument.LoadXml( XMLString );

                // lock(this) guards m_AsyncMessages and m_bAsyncMessageDelivery, which
                // ProcessAsynMessages swaps and clears under the same lock.
                lock ( this )
                {
                    // The first message's document becomes the accumulator. Later ones must be
                    // imported into it before they can be appended. For example, <M><a/></M> then
                    // <M><b/></M> yields <M><a/><b/></M>.
                    if ( m_AsyncMessages == null )
                    {
                        m_AsyncMessages = messageDocument;
                    }
                    else
                    {
                        foreach ( XmlElement element in messageDocument.DocumentElement )
                        {
                            XmlNode importedNode = m_AsyncMessages.ImportNode( element, true );
                            m_AsyncMessages.DocumentElement.AppendChild( importedNode );
                        }
                    }

                    // Only one post is fired until ProcessAsynMessages clears the flag, so a burst
                    // of events leads to a single delivery of the merged document.
                    if ( !m_bAsyncMessageDelivery )
                    {
                        PostMessage_ServerMessage post =
                            new PostMessage_ServerMessage( PostMessage_ServerMessage.MessageType.AsyncMessage );

                        post.Fire();

                        m_bAsyncMessageDelivery = true;
                    }
                }
            }
            catch ( Exception ex )
            {
                DebugSystem.Trace( ex.ToString() );
            }
        }

        private void ProcessAsynMessages()
        {
            XmlDocument messages = null;

            lock ( this )
            {
                // The flag is cleared while the document is taken, so an event arriving afterwards
                // starts a new document and fires a new post. The handler runs outside the lock.
                m_bAsyncMessageDelivery = false;
                messages = m_AsyncMessages;
                m_AsyncMessages = null;
            }

            if ( messages != null && m_AsyncMessage != null && messages.DocumentElement != null )
            {
                m_AsyncMessage( messages.DocumentElement );
            }
        }

        #endregion Tcs-Lib callbacks


        #region Servertree changes
        /// Server Changes
        private void SendMessageToMainThread( SServerUpdateMessage Message )
        {
            // Same pattern as the async path: each message is appended, but a post is fired only
            // when none is outstanding. TransfereServerChangesToSubjectEntries clears
            // m_bMessageDelivery when it takes the list.
            lock ( this )
            {
                m_MessageList.Add( Message );
                if ( !m_bMessageDelivery )
                {
                    PostMessage_ServerMessage post =
                        new PostMessage_ServerMessage( PostMessage_ServerMessage.MessageType.ServerTreeMessage );

                    post.Fire();

                    m_bMessageDelivery = true;
                }
            }
        }

        /// <summary>
        /// Runs on the server's event thread. It only queues the changed-node array; entries are
        /// updated later in TransfereServerChangesToSubjectEntries.
        /// </summary>
        private void
        OnServerNodes_ValueChanges( ref Array ChangedNodes )
        {
            try
            {
                HiResTimer timer = new HiResTimer();

                SServerUpdateMessage message = new SServerUpdateMessage();
                message.Message = EDecoupledMessage.eOnNodeChange;
                message.Array = ChangedNodes;

                SendMessageToMainThread( message );

                timer.CurrentTime();
            }
            catch ( Exception ex )
            {
                DebugTracer Trace = new DebugTracer();
                Trace.Write( ex );
                Trace.Trace();
            }
        }

        /// <summary>
        /// Sends CommandForceUIUpdate, then applies all queued server changes at once with
        /// bCallUpdate false, so SubjectManager.Update is not called here.
        /// </summary>
        public static void ForceServerUpdateCall()
        {
            // Following to commands force server mechanism to update getter methods
            uint forceUIUpdateValue = (uint)ServerStateNode_Root.Instance.ForceUIUpdate.Get();

            // Force update
            CommandForceUIUpdate commUpdate = new CommandForceUIUpdate();
            commUpdate.Do();
            ServerInterface.Instance().TransfereServerChangesToSubjectEntries( false );

            // Following to commands force server mechanism to update getter methods
            forceUIUpdateValue = (uint)ServerStateNode_Root.Instance.ForceUIUpdate.Get();
        }

        private void
        OnDecoupledChange( object source, PostMessageArgs Args )
        {
            // Args.Information must be a PostMessage_ServerMessage, or the cast throws. Types not
            // listed in the switch are ignored.
            PostMessage_ServerMessage serverMessage = (PostMessage_ServerMessage)Args.Information;

            switch ( serverMessage.Type )
            {
                case PostMessage_ServerMessage.MessageType.ServerTreeMessage:
                    TransfereServerChangesToSubjectEntries( true );
                    break;
                case PostMessage_ServerMessage.MessageType.AsyncMessage:
                    ProcessAsynMessages();
                    break;
            }
        }

        private void
        TransfereServerChangesToSubjectEntries( bool bCallUpdate )
        {
            HiResTimer timer = new HiResTimer();


            ArrayList messages = null;

            // The list is swapped and the flag cleared under the lock before processing. Server
            // changes queued during the loop below therefore go to a new list and fire a new post.
            lock ( this )
            {
                messages = m_MessageList;
                m_bMessageDelivery = false;

                m_MessageList = new ArrayList();
            }
            foreach ( SServerUpdateMessage updateMessage in messages )
            {
                switch ( updateMessage.Message )
                {
                    case EDecoupledMessage.eOnNodeChange:
                        // Changes for node IDs without a connector are skipped. For connected
                        // nodes, the entry is set while its connector is disabled and is enabled
                        // again afterwards.
                        foreach ( UDT_SERVERNODE_CHANGE nodeChange in updateMessage.Array )
                        {
                            if ( m_ConnectorByNodeID.Contains( nodeChange.NodeID ) )
                            {
                                ServerNode_SubjectEntry_Connector Connector = (ServerNode_SubjectEntry_Connector)m_ConnectorByNodeID[ nodeChange.NodeID ];
                                Connector.Disable();
                                Connector.Entry.Set( nodeChange.Value );
                                Connector.Enable();
                            }
                        }
                        break;

                    case EDecoupledMessage.eOnRemoveNodes:
                        // Removed node IDs go through the same disconnect as Disconnect(int), so
                        // their dynamic child owners are informed too.
                        foreach ( int id in updateMessage.Array )
                        {
                            Private_Disconnect( id );
                        }
                        break;
                    case EDecoupledMessage.eOnNewNodes:
                        foreach ( int id in updateMessage.Array )
                        {
                            Private_NewNode( id );
                        }

                        break;
                }
            }

            // SubjectManager.Update runs once after the whole batch, not once per change.
            if( bCallUpdate )
            {
                SubjectManager.Update();
            }

            timer.CurrentTime();
        }

        /// <summary>
        /// Runs on the server's event thread and queues the removed IDs like value changes; an
        /// exception is only traced.
        /// </summary>
        private void
        OnRemoveNodes( ref Array RemovedNodes )
        {
            try
            {
                SServerUpdateMessage message = new SServerUpdateMessage();
                message.Message = EDecoupledMessage.eOnRemoveNodes;
                message.Array = RemovedNodes;

                SendMessageToMainThread( message );
            }
            catch ( Exception ex )
            {
                DebugTracer Trace = new DebugTracer();

                Trace.Write( ex );
                Trace.Trace();
            }
        }

        /// <summary>
        /// Queues the new node IDs for Private_NewNode on the processing side; an exception is only
        /// traced.
        /// </summary>
        private void
        OnNewNodes( ref Array NewNodes )
        {
            try
            {
                SServerUpdateMessage message = new SServerUpdateMessage();
                message.Message = EDecoupledMessage.eOnNewNodes;
                message.Array = NewNodes;

                SendMessageToMainThread( message );
            }
            catch ( Exception ex )
            {
                DebugTracer Trace = new DebugTracer();

                Trace.Write( ex );
                Trace.Trace();
            }
        }

        #endregion Servertree changes

        #region Private Interface

        private void
        Private_SetShowMessageDelegate( ServerInterface.ShowMessageDelegate Delegate )
        {
            // The delegate is set before diverting, so the first diverted message already finds
            // it.
            m_ShowMessageDelegate = Delegate;

            ServerCommands.DivertServerErrorMessages();
        }

        /// <summary>
        /// If GetNode throws (also when m_LCSServerNodes is null), the failure is traced. The
        /// returned node then keeps only NodeID, and every other field has its default.
        /// </summary>
        private ServerNode
        Private_GetServerNode( int NodeID )
        {
            ServerNode node = new ServerNode();

            node.NodeID = NodeID;

            try 
            { 
                m_LCSServerNodes.GetNode( node.NodeID,
                                          out node.TypeID,
                                          out node.Name,
                                          out node.UIAccessRights,
                                          out node.ParentID,
                                          out node.ChildIDs );
            }
            catch (Exception ex)
            {
                DebugSystem.Trace( "Exception on m_LCSServerNodes.GetNode" + ex.ToString() );
            }

            return node;
        }

        /// <summary>
        /// RegisterNode yields the node's current value. Only a non-null value connects: the entry
        /// gets that value, is observed, and its connector goes into both maps. A failed or null
        /// registration leaves the entry unconnected without notice.
        /// </summary>
        public void
        Private_Connect( ServerNode Node, ISubjectEntry Entry )
        {
            object value = null;

            try
            {
                m_LCSServerNodes.RegisterNode( Node.NodeID,
                                               out value );
            }
            catch( System.Exception Ex )
            {
                DebugSystem.Trace("Exception On RegisterNode: " + Ex.ToString());

            }
            if ( value != null )
            {
                Entry.Set( value );

                m_Observer.Register( Entry );

                ServerNode_SubjectEntry_Connector Connector =
                    new ServerNode_SubjectEntry_Connector( this, Entry, Node.NodeID, Node.UIAccessRights );

                // Hashtable.Add throws ArgumentException when the node ID or entry is already
                // connected; by then the entry has already been set and registered.
                m_ConnectorByNodeID.Add( Node.NodeID, Connector );
                m_ConnectorBySubjectEntry.Add( Entry, Connector );
            }
        }

        public void
        Private_RegisterDynamicChildNode( ServerNode Node, IServerStateNode ParentObject )
        {
            // Add throws when the same node ID is registered twice.
            m_ServerStateNodesByDynamicChildNodes.Add( Node.NodeID, ParentObject );
        }

        public void
        Private_RegisterStateNodeWithDynamicChildNodes( ServerNode Node, IServerStateNode Object )
        {
            // Add throws when the same node ID is registered twice.
            m_DynamicServerStateNodesByNodeID.Add( Node.NodeID, Object );
        }

        /// <summary>
        /// Reads the new node's record and acts only when its parent was registered as having
        /// dynamic children; the owning state node then receives the node.
        /// </summary>
        public void Private_NewNode( int NodeID )
        {
			ServerNode Node = Private_GetServerNode( NodeID );

            if ( m_DynamicServerStateNodesByNodeID.Contains( Node.ParentID ) )
            {
                // Skip configuration items
                if ( m_ServerStateNodesByDynamicChildNodes.Contains( NodeID ) )
                {
                    return;
                }

                IServerStateNode Object = (IServerStateNode)m_DynamicServerStateNodesByNodeID[ Node.ParentID ];
                Object.AddNewChildNode( Node );
            }
        }

        /// <summary>
        /// Clears the connector from both maps and unregisters its entry. It keeps the entry so the
        /// dynamic child owner can be told which one went away; that entry is null if the node had
        /// no connector.
        /// </summary>
        public void
        Private_Disconnect( int NodeID )
        {
            SoftwarePatterns.ISubjectEntry entry = null;
            if ( m_ConnectorByNodeID.Contains( NodeID ) )
            {
                ServerNode_SubjectEntry_Connector Connector = (ServerNode_SubjectEntry_Connector)m_ConnectorByNodeID[ NodeID ];

                m_ConnectorBySubjectEntry.Remove( Connector.Entry );
                m_ConnectorByNodeID.Remove( NodeID );

                m_Observer.UnRegister( Connector.Entry );
                entry = Connector.Entry;
                Connector.Dispose();
            }

            if ( m_ServerStateNodesByDynamicChildNodes.Contains( NodeID ) )
            {
                IServerStateNode Object = (IServerStateNode)m_ServerStateNodesByDynamicChildNodes[ NodeID ];

                Object.RemoveChildNode( NodeID, entry );

                m_ServerStateNodesByDynamicChildNodes.Remove( NodeID );
            }
        }

        /// <summary>
        /// Entries without a connector are ignored. Unlike the NodeID overload, this leaves the
        /// dynamic child registration untouched.
        /// </summary>
        public void
        Private_Disconnect( SoftwarePatterns.ISubjectEntry Entry )
        {
            if ( m_ConnectorBySubjectEntry.Contains( Entry ) )
            {
                ServerNode_SubjectEntry_Connector Connector = (ServerNode_SubjectEntry_Connector)m_ConnectorBySubjectEntry[ Entry ];

                m_ConnectorBySubjectEntry.Remove( Entry );
                m_ConnectorByNodeID.Remove( Connector.NodeID );

                Connector.Dispose();

                m_Observer.UnRegister( Entry );
            }
        }

		/// <summary>
		/// Returns text for the error. A COMException is translated through the server's LastError.
		/// An InvalidCastException, or a LastError read that throws, is treated as a lost server: a
		/// crash report or the trace file is opened and an error box is shown.
		/// </summary>
		public string
		EvaluateAndTraceCOMException( Exception ex )
		{
			DebugTracer Trace = new DebugTracer();

			Trace.Write( ex ) ;

			string strError = ex.Message;

			bool isComException = ex is System.Runtime.InteropServices.COMException;
			bool isInvalidCastException = ex is System.InvalidCastException;

			if ( isComException || isInvalidCastException )
			{// A server process crash throws always a COM exception
				try
				{
					if ( isInvalidCastException )//force casting error
						throw new Exception(); //handle it as hw-server error
	

					// If the server process is gone this call throws, which leads to the catch
					// below.
					strError = m_LCS.LastError;

					Trace.WriteLine( "" ) ;
					Trace.WriteLine( "Translated Error to: {0}", strError ) ;
				}
				catch
				{// Whoops... hw-server has crashed.
                    string createCrashReportProgram = AppEnvironment.GetCreateErrorReportProgramName();

                    // The crash report program is preferred; the trace file is opened only when
                    // that program is missing.
                    if (System.IO.File.Exists(createCrashReportProgram))
                    {
                        System.Diagnostics.Process.Start(createCrashReportProgram);
                    }
                    else if (System.IO.File.Exists(DebugSystem.FileName))
                    {
                        System.Diagnostics.Process.Start(DebugSystem.FileName);
                    }

                    try
                    {
                        // Send error message maximum every ten seconds
                        TimeSpan timeDiff = System.DateTime.Now - m_LastCriticalError;
                        // For example, an error at 0 s shows the box, a second at 4 s shows none,
                        // and a third at 12 s shows it again, since more than 10 s have passed
                        // since the last shown box.
                        if (timeDiff.TotalSeconds > 10)
                        {
                            m_LastCriticalError = System.DateTime.Now;

                            string message;
                            message = "An error occurred please contact your adminstrator.\n\n";
                            message += "Hardware Server is unavailable\n\n";
                            RALVONOMessageBox.Show(message, "LAS AF - Hardware Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch
                    {
                        // If the message box does not show during a critical error we try to show a native windows message box
                        // because if the program must exit a message would not be visible
                        try
                        {
                            // The finally runs even if this box throws, so the abort flag is set
                            // and Exit called either way.
                            MessageBox.Show("Fatal Error", "Fatal Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            // Exit the app
                            AppEnvironment.ApplicationAborted = true;
                            Application.Exit();
                        }
                    }
                }
			}
				
			Trace.Trace() ;

			return strError ;
		}

        /// <summary>
        /// MinValue makes the first critical error always pass the ten-second check.
        /// </summary>
        private DateTime m_LastCriticalError = DateTime.MinValue;

        public bool
        Private_SendCommand(string XMLCommand)
        {
            DebugTracer Trace = new DebugTracer();

            Trace.WriteLine("Send LCS Command:");
            Trace.Write(XMLCommand);
            Trace.Trace();

            // Pending node changes are flushed for up to 10 s so they reach the server before the
            // command. The command is sent even if the flush times out.
            Private_Flush(10000);

            try
            {
                m_LCS.SendCommand(XMLCommand);
            }
            catch (Exception ex)
            {
                // On failure the translated error is shown, the scan state is reported as stopped,
                // and false is returned.
                RALVONOMessageBox.Show(EvaluateAndTraceCOMException(ex), ResObj.Instance.GetString("ID_ServerInterface_MsgBox_HWServerUpdateError"));
                ScanStateChecker.Instance.SendStopped();
                return false;
            }

            return true;
        }

        //
        // Register a LHW Node to be reflected on the client.
        //
        public void OnRegisterServerNodeUpdate(int NodeID)
        {
            if (!m_ChangedServerNodes.Contains(NodeID))
            {
                m_ChangedServerNodes.Add(NodeID, NodeID);
            }
        }


        #region Configuration File specialities
        private bool
        CheckValidHWConfigFile( string Name )
        {
            // Lower-casing makes the comparison case-insensitive, so "Dummy.LHW" is excluded as
            // well.
            Name = Name.ToLower();

            if ( Name.CompareTo( "dummy.lhw" ) == 0 )
                return false;

            if ( Name.CompareTo( "repository.lhw" ) == 0 )
                return false;

            if ( Name.CompareTo( "template.lhw" ) == 0 )
                return false;

            return true;
        }

        /// <summary>
        /// The server's calibration folder, the one GetConfigFileNames lists; an empty string when
        /// Path cannot be read.
        /// </summary>
        public string
        GetCalibrationDataPath()
        {
            try
            {
                // Path is concatenated directly with the relative folder; no separator is
                // inserted. If Path throws, the error goes through EvaluateAndTraceCOMException
                // and "" is returned.
                return ((ITCS)m_LCS).Path + @"..\Calibration Data";
            }
            catch ( Exception e )
            {
                DebugTracer Trace = new DebugTracer();

                Trace.Write( EvaluateAndTraceCOMException( e ) );
                Trace.Trace();
            }

            return "";
        }

        /// <summary>
        /// Returns bare file names, without folder, of the .lhw files that CheckValidHWConfigFile
        /// accepts. A missing folder gives an empty list, and an exception returns what was
        /// collected so far.
        /// </summary>
        public System.Collections.ArrayList
        GetConfigFileNames()
        {
            System.Collections.ArrayList ret = new ArrayList();

            try
            {
                string Folder = ((ITCS)m_LCS).Path + @"..\Calibration Data";

                bool bDirectoryExists = System.IO.Directory.Exists( Folder );
                if( !bDirectoryExists )
                    return ret;

                // On Windows, a three-letter extension pattern also matches longer extensions
                // starting with it, such as ".lhwx".
                string[] Names = System.IO.Directory.GetFiles( Folder, "*.lhw" );

                foreach ( string sName in Names )
                {
                    string ConfigFileName = System.IO.Path.GetFileName( sName );

                    bool RealConfigFile = CheckValidHWConfigFile( ConfigFileName );

                    if ( RealConfigFile )
                        ret.Add( ConfigFileName );
                }
            }
            catch ( Exception e )
            {
                DebugTracer Trace = new DebugTracer();
                
                Trace.Write( e );
                Trace.Trace();
            }

            return ret;
        }

        #endregion Configuration File specialities

        #region Settings file (lcf) stuff

        /// <summary>
        /// Same construction as GetCalibrationDataPath, for the parameter settings folder; "" when
        /// Path cannot be read.
        /// </summary>
        public string
        GetSettingPath()
        {
            try
            {
                return ((ITCS)m_LCS).Path + @"..\Instrument Parameter Settings";
            }
            catch ( Exception e )
            {
                DebugTracer Trace = new DebugTracer();

                Trace.Write( EvaluateAndTraceCOMException( e ) );
                Trace.Trace();
            }

            return "";
        }

        /// <summary>
        /// sDotExtension includes the dot: ".lcf" yields the pattern "*.lcf". An empty string from
        /// GetSettingPath fails the existence check, so the list comes back empty.
        /// </summary>
        public System.Collections.ArrayList
        GetSettingFileNames( string sDotExtension )
        {
            System.Collections.ArrayList ret = new ArrayList();

            try
            {
                string Folder = this.GetSettingPath();

                bool bDirectoryExists = System.IO.Directory.Exists( Folder );
                if( !bDirectoryExists )
                    return ret;

                string[] Names = System.IO.Directory.GetFiles( Folder, "*" + sDotExtension );

                foreach ( string sName in Names )
                {
                    string ConfigFileName = System.IO.Path.GetFileName( sName );

                    ret.Add( ConfigFileName );
                }
            }
            catch ( Exception e )
            {
                DebugTracer Trace = new DebugTracer();
                
                Trace.Write( e );
                Trace.Trace();
            }

            return ret;
        }

        /// <summary>
        /// Same as the overload above, but for a folder given by the caller.
        /// </summary>
        public System.Collections.ArrayList
        GetSettingFileNames( string path, string sDotExtension )
        {
            System.Collections.ArrayList ret = new ArrayList();

            try
            {
                string Folder = path;

                bool bDirectoryExists = System.IO.Directory.Exists( Folder );
                if( !bDirectoryExists )
                    return ret;

                string[] Names = System.IO.Directory.GetFiles( Folder, "*" + sDotExtension );

                foreach ( string sName in Names )
                {
                    string ConfigFileName = System.IO.Path.GetFileName( sName );

                    ret.Add( ConfigFileName );
                }
            }
            catch ( Exception e )
            {
                DebugTracer Trace = new DebugTracer();
                
                Trace.Write( e );
                Trace.Trace();
            }

            return ret;
        }
        #endregion Settings file (lcf) stuff


        #region Forwarding Changes
        private void
        OnUpdateObserver( object sender, System.EventArgs e )
        {
            ForwardChangedNodes();
        }

        /// <summary>
        /// When nothing is pending, m_EventAllDataSend is still set and the wait returns at once.
        /// Otherwise it blocks until the send thread finds its queue empty after a send.
        /// </summary>
        private bool
        Private_Flush( int millisecondsTimeout )
        {
            ForwardChangedNodes();

            if ( !m_EventAllDataSend.WaitOne( millisecondsTimeout, false ) )
            {
                DebugTracer Trace = new DebugTracer();
                Trace.Write( "ServerInterface - Flush Timeout!" );
                Trace.Trace();

                return false;
            }

            return true;
        }

        private void
        ForwardChangedNodes()
        {
            // An empty set leaves m_EventAllDataSend untouched, so Flush does not wait.
            if ( m_ChangedServerNodes.Count == 0 )
                return;

            // The queued ID set is swapped for a new one, so IDs registered from now on go into
            // the next forward.
            Hashtable Nodes = m_ChangedServerNodes;
            m_ChangedServerNodes = new Hashtable();

            lock ( this )
            {
                // Resetting under the same lock the send thread uses to set it keeps Flush from
                // seeing "all sent" while new values are pending.
                m_EventAllDataSend.Reset();

                foreach ( DictionaryEntry changedNode in Nodes )
                {
                    int NodeID = (int)changedNode.Value;

                    ServerNode_SubjectEntry_Connector Connector =
                        (ServerNode_SubjectEntry_Connector)m_ConnectorByNodeID[ NodeID ];

                    UDT_SERVERNODE_CHANGE change;

                    change.NodeID = Connector.NodeID;
                    change.Value = Connector.Entry.Get();

                    // Pending values are keyed by node ID, and a newer value replaces one not yet
                    // sent. If node 5 changes to 3 and then to 7 before the thread runs, only 7 is
                    // sent.
                    if ( m_NextSendToServerValues.Contains( Connector.NodeID ) )
                    {
                        m_NextSendToServerValues[ Connector.NodeID ] = change;
                    }
                    else
                    {
                        m_NextSendToServerValues.Add( Connector.NodeID, change );
                    }
                }
            }

            m_Event.Set();
        }

        /// <summary>
        /// Waits for m_Event, takes the whole pending batch under the lock and sends it outside the
        /// lock, so forwarding is not blocked during the COM call.
        /// </summary>
        private void
        SendChangendNodesToHWServerThreadProc()
        {
            try
            {
                while ( !m_bShutdown )
                {
                    m_Event.WaitOne();
                    // m_Event is a ManualResetEvent and must be reset by hand, otherwise the loop
                    // would spin.
                    m_Event.Reset();

                    if ( m_bShutdown )
                        break;

                    Hashtable SendValues = null;

                    lock ( this )
                    {
                        SendValues = m_NextSendToServerValues;
                        m_NextSendToServerValues = new Hashtable();
                    }

                    if ( m_bShutdown )
                        break;

                    SendNodeChangeToServer( SendValues );

                    lock ( this )
                    {
                        // All-sent is signalled only if nothing arrived during the send. Otherwise
                        // ForwardChangedNodes has set m_Event again and the loop sends the next
                        // batch.
                        if ( m_NextSendToServerValues.Count == 0 )
                        {
                            m_EventAllDataSend.Set();
                        }
                    }
                }
            }
            catch( ThreadAbortException Ex )
            {
                DebugTracer Trace = new DebugTracer();
                Trace.Write(Ex);
                Trace.Trace();
            }
        }

        private void
        SendNodeChangeToServer( Hashtable SendValues )
        {
            if ( SendValues.Count == 0 )
                return;

            Array aChanging = null;

            // Send SyncCookie used for SyncMessages
            aChanging = Array.CreateInstance( typeof( UDT_SERVERNODE_CHANGE ), SendValues.Count + 1 );
            UDT_SERVERNODE_CHANGE SyncCookieChange;
            SyncCookieChange.NodeID = -1;
            SyncCookieChange.Value = m_LCSEvent.Cookie;
            aChanging.SetValue( SyncCookieChange, 0 );

            int Index = 1;
            foreach ( UDT_SERVERNODE_CHANGE Change in SendValues.Values )
            {
                aChanging.SetValue( Change, Index );
                Index++;
            }

            try
            {
                m_LCSServerNodes.ChangeNodes( ref aChanging );

                if ( __JN_Trace_ServerChnages )
                {
                    DebugTracer Trace = new DebugTracer();
                    Trace.WriteLine( "Dump changed nodes:" );

                    foreach ( int i in SendValues.Keys )
                    {
                        ServerNode_SubjectEntry_Connector Node =
                            (ServerNode_SubjectEntry_Connector)m_ConnectorByNodeID[ i ];

                        Trace.WriteLine( "ID:" + i.ToString() + " " + Node.Entry.Name + " = " + Node.Entry.Get().ToString() );
                    }

                    Trace.Trace();
                }

            }
            catch ( Exception Ex )
            {
				// An abort from Dispose is rethrown, so it skips the dump and the message box and
				// ends the thread proc.
				if( Ex is ThreadAbortException )
					throw;

                DebugTracer Trace = new DebugTracer();
                Trace.Write(Ex);
                Trace.WriteLine("Dump changed nodes:" );

                foreach ( int i in SendValues.Keys )
                {
                    ServerNode_SubjectEntry_Connector Node =
                        (ServerNode_SubjectEntry_Connector)m_ConnectorByNodeID[ i ];

                    Trace.WriteLine( "ID:" + i.ToString() + " " + Node.Entry.Name + " = " + Node.Entry.Get().ToString() );
                }

                Trace.Trace();

                // A failed batch is not retried. Its values are only dumped, and the error is
                // shown.
                RALVONOMessageBox.Show( EvaluateAndTraceCOMException( Ex ), ResObj.Instance.GetString("ID_ServerInterface_MsgBox_HWServerUpdateError") );
                ScanStateChecker.Instance.SendStopped();
            }
        }
        #endregion Forwarding Changes

        private void
        Private_ShowServer( bool bVisible )
        {
            try
            {
                // The server's Visible property takes 1 for shown and 0 for hidden; failures are
                // only traced.
                if ( bVisible )
                {
                    ((ITCS)m_LCS).Visible = 1;
                }
                else
                {
                    ((ITCS)m_LCS).Visible = 0;
                }
            }
            catch ( Exception ex )
            {
                DebugTracer Trace = new DebugTracer();

                Trace.Write( ex );
                Trace.Trace();
            }
        }
        #endregion Private Interface
        #region Properties

        public BRABETIX.TCS TcsLib { get { return m_LCS; } }
        /// <summary>
        /// The XML of the last sync message, or "" before any arrived.
        /// </summary>
        public string GetCurMessage { get { return m_sSyncMessage; } }

        #endregion Properties
        #region Members

        /// <summary>
        /// Backing delegate for AsyncMessages; add and remove lock the same object as the message
        /// queues.
        /// </summary>
        private event AsyncMessageHandler m_AsyncMessage ;

        public event AsyncMessageHandler AsyncMessages
        {
            add
            {
                lock ( this )
                    m_AsyncMessage += value;
            }
            remove
            {
                lock ( this )
                    m_AsyncMessage -= value;
            }
        }

        #region Singleton
        static ServerInterface instance ;

        #endregion Singleton

        // LCS Object
        TCS m_LCS ;
        /// <summary>
        /// Kept apart from m_LCS so CreateLCSObject can reuse a server it already made.
        /// </summary>
        TCS m_LCSFromFind ;
        TCS m_LCSFromCreate ;

        // If the LCS object is retrieved from the running object table
        // it is available in ServerNodes aswell
        ServerNodes m_LCSServerNodes ;

        /// <summary>
        /// Its Cookie is checked in PrivateInit and sent as slot 0 of every change batch.
        /// </summary>
        ServerEventHandler m_LCSEvent ;
        SoftwarePatterns.IObserver m_Observer;

        // Server connections
        Hashtable m_ConnectorByNodeID ;
        /// <summary>
        /// Mirror of m_ConnectorByNodeID keyed by entry; both maps are always updated together.
        /// </summary>
        Hashtable m_ConnectorBySubjectEntry ;

        // ServerNodes changes
        // Should be read by a changeset mechanism only
        volatile Hashtable m_ChangedServerNodes;

        // Wait for all data to send
        private ManualResetEvent m_Event = new ManualResetEvent( false );
        /// <summary>
        /// Starts set, so a Flush before any change returns true at once.
        /// </summary>
        private ManualResetEvent m_EventAllDataSend = new ManualResetEvent( true );

        // Send Service Thread
        Thread m_Thread ;
        /// <summary>
        /// Set by Dispose and checked by the send thread before and after it takes a batch.
        /// </summary>
        bool m_bShutdown = false ;

        /// <summary>
        /// Written by ForwardChangedNodes and swapped by the send thread, both under lock(this).
        /// </summary>
        volatile Hashtable m_NextSendToServerValues = new Hashtable();

        // Messages between threads
        bool m_bMessageDelivery;
        /// <summary>
        /// Replaced by a new list each time TransfereServerChangesToSubjectEntries takes it.
        /// </summary>
        ArrayList m_MessageList;

        // Server message from hw-server
        XmlDocument m_AsyncMessages = null;
        /// <summary>
        /// True while an AsyncMessage post is outstanding, so no further post is fired.
        /// </summary>
        bool m_bAsyncMessageDelivery = false;

        // Delegate to process sync message by the width
        ShowMessageDelegate m_ShowMessageDelegate;

        // Dynamic nodes support
        System.Collections.Hashtable m_DynamicServerStateNodesByNodeID = new System.Collections.Hashtable();

        // sync message
        string m_sSyncMessage = "";

        // Only for testing
        bool __bTest = false;

        /// <summary>
        /// When true, each successfully sent batch is also dumped to the trace.
        /// </summary>
        private bool __JN_Trace_ServerChnages = false;

        #endregion Members
    }
}
