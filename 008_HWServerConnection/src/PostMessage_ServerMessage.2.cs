/*
 * Post message argument that carries only a MessageType; the receiver switches on it to choose
 * between server tree changes and asynchronous server messages.
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// Summary description for PostMessage_ServerMessage.
	/// </summary>
	public class PostMessage_ServerMessage : PostMessageArgs
	{
		public enum MessageType
		{
			ServerTreeMessage			= 1,
			AsyncMessage				= 2
		}

		private MessageType m_Type;


		public PostMessage_ServerMessage(MessageType type)
		{

			m_Type = type;
		}


		public MessageType Type 
		{
			get {return m_Type; }
		}
	}
}
