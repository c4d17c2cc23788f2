using System;
using SoftwarePatterns;
using CommonDataStructures.MessageNotification;

namespace GUISubject.Commands
{
	/// <summary>
	/// Warns when the drive of the data container's temporary folder, where acquired images are
	/// kept until they are saved, runs out of space.
	/// </summary>
	public class Command_CheckDataContainerDiskSize : Command
	{
		#region Fields

		/// <summary>
		/// Below this many free bytes (1 GB) the user is warned.
		/// </summary>
		public const ulong MinimumFreeDiskSpace = 1024UL * 1024UL * 1024UL;

		private IMessageNotificator m_Notificator;

		#endregion Fields

		/// <summary>
		/// The warning is shown through the given notificator.
		/// </summary>
		public Command_CheckDataContainerDiskSize(IMessageNotificator Notificator)
		{
			m_Notificator = Notificator;
		}

		/// <summary>
		/// True when there is enough space; false after a warning.
		/// </summary>
		protected override bool DoCommand()
		{
			ulong freeBytes = DataManager.Instance.DataContainer.GetFreeDiskSpace();
			if (freeBytes >= MinimumFreeDiskSpace)
			{
				return true;
			}
			string message = string.Format(
				"Low disk space for the data container: only {0} MB are free in\r\n{1}.\r\nImages acquired now may be lost. Please choose another folder or free disk space.",
				freeBytes / (1024UL * 1024UL),
				DataManager.Instance.DataContainer.GetTempDirPath());
			m_Notificator.ShowMessage(message, DataManager.DCApplicationName, MessageConfirmationAction.Ok, MessageIcon.Warning);
			return false;
		}
	}
}
