using System;
using CommonTools;
using GUILibrary;
using BRABETIX;
using System.ServiceProcess;
using System.Windows.Forms;
using HWCommon;
using ResourcesLib;
using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// eNone is 0, so a default message value means that no message is set.
	/// </summary>
	internal enum EDecoupledMessage
	{
		eNone = 0, 
		eOnNodeChange,
		eOnRemoveNodes,
		eOnNewNodes
	}
	
	/// <summary>
	/// eError is 0, so an uninitialized result reads as an error rather than as success.
	/// </summary>
	public enum EInitServerResult 
	{
		eError = 0,
		eFoundRunningServer,
		eStartedNewServer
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
		public Array Array;		
	}
	
	/// <summary>
	/// Describes one server node; ParentID and ChildIDs link nodes by NodeID, and ChildIDs is an
	/// untyped Array.
	/// </summary>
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
