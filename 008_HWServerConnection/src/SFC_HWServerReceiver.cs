/*
 * Shared types for taking in server state. They cover the kinds of decoupled update message, the
 * result of starting the server, the contract each state node implements, and ServerNode, which
 * describes a node by ID, name, type, access rights, parent and child IDs.
 */
using System;
using BRABETIX;
using System.ServiceProcess;
using System.Windows.Forms;
using SoftwarePatterns;

namespace HWServerConnection
{
	internal enum EDecoupledMessage
	{
		/// <summary>
		/// eNone is 0, so a default SServerUpdateMessage carries eNone.
		/// </summary>
		eNone = 0, 
		eOnNodeChange,
		eOnRemoveNodes,
		eOnNewNodes
	}
	
	/// <summary>
	/// eISR_Error is 0, so an uninitialized result reads as an error rather than as success.
	/// </summary>
	public enum EInitServerResult 
	{
		eISR_Error = 0,
		eISR_FoundRunning,
		eISR_StartedServer
	}
	
	public interface IServerStateNode : IDisposable
	{
		bool ParseAndConnectNode(ServerNode Node);
		bool AddNewChildNode(ServerNode ChildNode);
		void RemoveChildNode(int NodeID, ISubjectEntry Entry);
		string GetServerNodeName();
		int ServerNodeID
		{
			get;
		}
	}

	struct	SServerUpdateMessage	
	{
		public EDecoupledMessage Message;
		/// <summary>
		/// Untyped payload; its element type is not fixed here.
		/// </summary>
		public Array Array;		
	}
	
	public  struct ServerNode
	{
		public int NodeID;
		public string Name;
		public int TypeID;
		public EServerNodeUIAccess UIAccessRights;
		public int ParentID;
		public Array ChildIDs;
	}
}
