using System;
using System.Windows.Forms;

using CommonDataStructures.MessageNotification;
using VelmeTro.GUI;

namespace LASAF.Common
{
	/// <summary>
	/// This class displays given messages with the .NET MessageBox
	/// Remarks: This class can be used whenever no user interface system is available.
	/// This can happen if this application is integrated into another application
	/// In such a case a different IMessageNotificator should be injected by the containing application.
	/// </summary>
	public class MessageBoxMessageNotificator : IMessageNotificator
	{
		#region IMessageNotificator Members

		/// <summary>
		/// This methods shows a given message on the screen in a MessageBox.
		/// </summary>
		/// <param name="message">the message which should be shown.</param>
		public void ShowMessage(string message)
		{
			// Defaults to a single OK button with an empty caption and no icon through the chained
			// overloads.
			ShowMessage(message, MessageConfirmationAction.Ok);
		}

		/// <summary>
		/// This methods shows a given message on the screen in a MessageBox.
		/// </summary>
		/// <param name="message">the message which should be shown.</param>
		/// <param name="caption">the caption displayed in the header of the message dialog.</param>
		public void ShowMessage(string message, string caption)
		{
			ShowMessage(message, caption, MessageConfirmationAction.Ok);
		}

		/// <summary>
		/// This methods shows a given message on the screen in the a MessageBox.
		/// </summary>
		/// <param name="message">the message which should be shown.</param>
		/// <param name="messageConfirmationActions">the message confirmation action.</param>
		/// <returns>the resulting message result.</returns>
		public MessageResult ShowMessage(string message, MessageConfirmationAction messageConfirmationActions)
		{
			return ShowMessage(message, string.Empty, messageConfirmationActions);
		}

		/// <summary>
		/// This methods shows a given message on the screen in a MessageBox.
		/// </summary>
		/// <param name="message">the message which should be shown.</param>
		/// <param name="caption">the caption displayed in the header of the message dialog.</param>
		/// <param name="messageConfirmationActions">the message confirmation </param>
		/// <returns>the resulting message result.</returns>
		public MessageResult ShowMessage(string message, string caption, MessageConfirmationAction messageConfirmationActions)
		{
            return ShowMessage(message, caption, messageConfirmationActions, MessageIcon.None);
		}

		/// <summary>
		/// This methods shows a given message on the screen in a MessageBox.
		/// </summary>
		/// <param name="message">the message which should be shown.</param>
		/// <param name="caption">the caption displayed in the header of the message dialog.</param>
		/// <param name="messageConfirmationActions">the message confirmation </param>
		/// <param name="messageIcon">the message icon.</param>
		/// <returns>the resulting message result.</returns>
		public MessageResult ShowMessage(string message, string caption, MessageConfirmationAction messageConfirmationActions, MessageIcon messageIcon)
		{
			// The call blocks until the user closes the dialog; the returned DialogResult is
			// mapped back to a MessageResult.
			return ConvertDialogResultToMessageResult(RALVONOMessageBox.Show(message, caption, ConvertMessageConfirmationActionToMessageBoxButtons(messageConfirmationActions), ConvertMessageIconToMessageBoxIcon(messageIcon)));
		}

		#region Implementation

		/// <summary>
		/// Any MessageIcon value not listed throws NotSupportedException instead of falling back to
		/// no icon.
		/// </summary>
		private MessageBoxIcon ConvertMessageIconToMessageBoxIcon(MessageIcon messageIcon)
		{
			switch (messageIcon)
			{
				case MessageIcon.None: return MessageBoxIcon.None;
				// Hand, Exclamation and Asterisk are the Windows Forms names for the stop, warning
				// and information symbols.
				case MessageIcon.Stop: return MessageBoxIcon.Hand;
				case MessageIcon.Question: return MessageBoxIcon.Question;
				case MessageIcon.Warning: return MessageBoxIcon.Exclamation;
				case MessageIcon.Information: return MessageBoxIcon.Asterisk;
				default: throw new NotSupportedException("This messageIcon is not supported!");
			}
		}

		private MessageBoxButtons ConvertMessageConfirmationActionToMessageBoxButtons(MessageConfirmationAction messageConfirmationAction)
		{
			switch (messageConfirmationAction)
			{
				// Confirm, Reject and Continue have no matching button set, so they all show a
				// single OK button and the result is Ok.
				case MessageConfirmationAction.Ok:
				case MessageConfirmationAction.Confirm:
				case MessageConfirmationAction.Reject:
				case MessageConfirmationAction.Continue: return MessageBoxButtons.OK;
				case MessageConfirmationAction.OkCancel: return MessageBoxButtons.OKCancel;
				case MessageConfirmationAction.YesNo: return MessageBoxButtons.YesNo;
				case MessageConfirmationAction.YesNoCancel: return MessageBoxButtons.YesNoCancel;
				case MessageConfirmationAction.AbortRetryIgnore: return MessageBoxButtons.AbortRetryIgnore;
				default: throw new NotSupportedException("This messageConfirmationAction is not supported!");
			}
		}

		/// <summary>
		/// Maps one-to-one; a DialogResult without a MessageResult counterpart throws
		/// NotSupportedException.
		/// </summary>
		private MessageResult ConvertDialogResultToMessageResult(DialogResult dialogResult)
		{
			switch (dialogResult)
			{
				case DialogResult.Cancel: return MessageResult.Cancel;
				case DialogResult.No: return MessageResult.No;
				case DialogResult.None: return MessageResult.None;
				case DialogResult.OK: return MessageResult.Ok;
				case DialogResult.Yes: return MessageResult.Yes;
				case DialogResult.Abort: return MessageResult.Abort;
				case DialogResult.Retry: return MessageResult.Retry;
				case DialogResult.Ignore: return MessageResult.Ignore;
				default: throw new NotSupportedException("This dialog result is not supported!");
			}
		}
		#endregion
		#endregion
	}
}
