using System;
using System.Xml;
using SoftwarePatterns;

namespace HWServerConnection
{
	internal class PostMessage_ServerMessage : IPostMessage
	{
		public enum MessageType { ServerTreeMessage = 0, AsyncMessage = 1 }
		public MessageType Type;

		public static PostMessageEvent GetHandler()
		{
			return MessageDecoupler.GetHandler(typeof(PostMessage_ServerMessage));
		}
		public PostMessage_ServerMessage(MessageType Type) { this.Type = Type; }
		/// <summary>
		/// Posts the message for delivery later, so the caller's thread does not wait for handlers.
		/// </summary>
		public void Fire()
		{
			// enough to send a empty event this way
			MessageDecoupler.PostMessage(this);
		}
	}

	public class PostMessage_ServerErrorMessage : IPostMessage
	{
		/// <summary>
		/// The Array and XMLDocument fields carry the error payload, which the caller fills in
		/// before firing.
		/// </summary>
		public System.Array Array;
		public static PostMessageEvent GetHandler()
		{
			return MessageDecoupler.GetHandler(typeof(PostMessage_ServerErrorMessage));
		}
		public void Fire()
		{
			// enough to send a empty event this way
			MessageDecoupler.PostMessage(this);
		}
		/// <summary>
		/// Unlike Fire, this delivers through SendMessage instead of PostMessage, so it does not
		/// wait in the queue.
		/// </summary>
		public void FireSync()
		{
			// enough to send a empty event this way
			MessageDecoupler.SendMessage(this);
		}
		public XmlDocument XMLDocument;
	}

	/// <summary>
	/// Message forwarding of scan state changes from the callback thread to the main thread
	/// </summary>
	internal class PostMessage_ServerMessage_Obsolete : IPostMessage
	{
		// ServerCallback -> EasyScan
		public static PostMessageEvent GetHandler()
		{
			return MessageDecoupler.GetHandler(typeof(PostMessage_ServerMessage_Obsolete));
		}
		public void Fire()
		{
			// enough to send a empty event this way
			MessageDecoupler.PostMessage(this);
		}


	}
}
