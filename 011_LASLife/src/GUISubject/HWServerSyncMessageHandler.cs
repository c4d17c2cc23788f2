using System;
using System.Collections.Generic;
using System.Xml;

using GUISubject.Interfaces;
using GUISubject.HWServerSyncMessageProcessors;
using HWServerConnection;

namespace GUISubject
{
	/// <summary>
	/// Receives the synchronous messages of the hardware server (the server waits for the answer,
	/// e.g. for an error the user has to confirm) and hands each to the first processor that
	/// takes it.
	/// </summary>
	public class HWServerSyncMessageHandler
	{
		#region fields

		private static HWServerSyncMessageHandler m_Instance;

		private List<IHWServerSyncMessageProcessor> m_HWServerSyncMessageProcessors = new List<IHWServerSyncMessageProcessor>();

		#endregion fields

		#region construction

		private HWServerSyncMessageHandler()
		{
			m_HWServerSyncMessageProcessors.Add(new HWServerSyncMessageErrorProcessor());
		}

		/// <summary>
		/// Creates the handler on the first call; later calls return the same instance.
		/// </summary>
		public static HWServerSyncMessageHandler CreateInstance()
		{
			if (m_Instance == null)
			{
				m_Instance = new HWServerSyncMessageHandler();
			}
			return m_Instance;
		}

		/// <summary>
		/// Null until CreateInstance has run.
		/// </summary>
		public static HWServerSyncMessageHandler Instance
		{
			get { return m_Instance; }
		}

		#endregion construction

		#region properties

		/// <summary>
		/// The processors in the order they are asked.
		/// </summary>
		public IEnumerable<IHWServerSyncMessageProcessor> HWServerSyncMessageProcessors
		{
			get { return m_HWServerSyncMessageProcessors; }
		}

		#endregion properties

		#region methods

		/// <summary>
		/// Makes this handler the receiver of the sync messages of the connected server.
		/// </summary>
		public void Attach()
		{
			ServerInterface.SetShowMessageDelegate(new ServerInterface.ShowMessageDelegate(OnSyncMessage));
		}

		/// <summary>
		/// The answer of the first processor that takes the message goes back to the server; 0
		/// when no processor takes it.
		/// </summary>
		private int OnSyncMessage(XmlNode XMLMessage)
		{
			foreach (IHWServerSyncMessageProcessor processor in m_HWServerSyncMessageProcessors)
			{
				if (processor.CanProcess(XMLMessage))
				{
					return processor.Process(XMLMessage);
				}
			}
			return 0;
		}

		#endregion methods
	}
}

namespace GUISubject.Interfaces
{
	/// <summary>
	/// One kind of synchronous hardware server message and how it is answered.
	/// </summary>
	public interface IHWServerSyncMessageProcessor
	{
		/// <summary>
		/// True when this processor answers the message.
		/// </summary>
		bool CanProcess(XmlNode XMLMessage);

		/// <summary>
		/// Handles the message; the result goes back to the server.
		/// </summary>
		int Process(XmlNode XMLMessage);
	}
}

namespace GUISubject.HWServerSyncMessageProcessors
{
	using System.Windows.Forms;
	using VelmeTro.GUI;

	/// <summary>
	/// Shows the error messages the server diverts to the sync event in a message box; the button
	/// the user pressed is the answer to the server.
	/// </summary>
	public class HWServerSyncMessageErrorProcessor : IHWServerSyncMessageProcessor
	{
		/// <summary>
		/// Raised when the message box has been closed, so forms hidden behind it can repaint.
		/// </summary>
		public event EventHandler AfterShowingMessageBox;

		/// <summary>
		/// Every server message is an error message once the server diverts its error output.
		/// </summary>
		public bool CanProcess(XmlNode XMLMessage)
		{
			return XMLMessage != null;
		}

		/// <summary>
		/// The text is the "Text" attribute, or the inner text of the message when it has none.
		/// </summary>
		public int Process(XmlNode XMLMessage)
		{
			string text = XMLMessage.InnerText;
			XmlElement element = XMLMessage as XmlElement;
			if (element != null && element.HasAttribute("Text"))
			{
				text = element.GetAttribute("Text");
			}
			DialogResult result = RALVONOMessageBox.Show(text,
				ResLibrary.ResObj.Instance.GetString("ID_ServerInterface_MsgBox_HWServerError"),
				MessageBoxButtons.OK, MessageBoxIcon.Error);
			if (AfterShowingMessageBox != null)
			{
				AfterShowingMessageBox(this, EventArgs.Empty);
			}
			return (int)result;
		}
	}
}
