using System.Collections;
using System.Xml;

using CommonDataStructures.MessageNotification;
using GUISubject.Interfaces;
using HWServerConnection;
using ResLibrary;
using SoftwarePatterns;
using TaldeVel;

namespace GUISubject.Commands
{
	/// <summary>
	/// Hands the elements selected in the experiment tree to the Data Exporter of the hardware
	/// server, one AutoExporter command each. The exporter writes them to the server's
	/// ExportDirectory and deletes the exported experiments when DeleteExportedExperiments is set;
	/// the path of the last image it wrote comes back in ScanUpdate.LastAutoExportedImagePath.
	/// </summary>
	internal class CommandExportWithDataExporter : CommandExport
	{
		#region Fields

		private IMessageNotificator m_Notificator;

		#endregion Fields

		/// <summary>
		/// Takes what the other export commands take. The Data Exporter needs no cursor, viewer or
		/// dialog: its settings are the server's own nodes.
		/// </summary>
		public CommandExportWithDataExporter(IMessageNotificator Notificator, ICursorChanger CursorChanger, IViewer Viewer, IDialogExportAviOpener DialogOpener)
		{
			m_Notificator = Notificator;
		}

		/// <summary>
		/// Queues the command and returns the entry in which the server reports the path of the
		/// last image the Data Exporter wrote.
		/// </summary>
		new public ISubjectEntryReadOnly PostDo()
		{
			base.PostDo();
			return ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastAutoExportedImagePath;
		}

		/// <summary>
		/// Without a selection only a hint is shown. Stops at the first command the server refuses.
		/// </summary>
		protected override bool DoCommand()
		{
			ArrayList SelectedObjects = GetSelectedElements();
			if (SelectedObjects.Count == 0)
			{
				m_Notificator.ShowMessage(ResObj.Instance.GetString("ID_Export_Source_Information"), ResObj.Instance.GetString("ID_Export_File_Error_Title"), MessageConfirmationAction.Ok, MessageIcon.Information);
				return false;
			}

			foreach (DMObject Element in SelectedObjects)
			{
				XmlDocument CommandDoc = new XmlDocument();
				XmlElement RootNode = CommandDoc.CreateElement("AutoExporter");
				CommandDoc.AppendChild(RootNode);
				RootNode.SetAttribute("Command", "ExportElement");
				RootNode.SetAttribute("DCElementID", Element.ElementID.ToString());

				if (!ServerInterface.SendCommand(CommandDoc.OuterXml))
				{
					return false;
				}
			}
			return true;
		}
	}
}
