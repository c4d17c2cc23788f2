using System;

namespace CommonDataStructures.MessageNotification
{
	/// <summary>
	/// The buttons a message offers for confirming it.
	/// </summary>
	public enum MessageConfirmationAction
	{
		Ok,
		Confirm,
		Reject,
		Continue,
		OkCancel,
		YesNo,
		YesNoCancel,
		AbortRetryIgnore
	}

	/// <summary>
	/// The button the user chose; None while no choice was made.
	/// </summary>
	public enum MessageResult
	{
		None,
		Ok,
		Cancel,
		Yes,
		No,
		Abort,
		Retry,
		Ignore
	}

	public enum MessageIcon
	{
		None,
		Stop,
		Question,
		Warning,
		Information
	}

	/// <summary>
	/// Shows messages to the user, in whatever way the hosting application does it; injected where
	/// a message may be needed.
	/// </summary>
	public interface IMessageNotificator
	{
		void ShowMessage(string message);
		void ShowMessage(string message, string caption);
		MessageResult ShowMessage(string message, MessageConfirmationAction messageConfirmationActions);
		MessageResult ShowMessage(string message, string caption, MessageConfirmationAction messageConfirmationActions);
		MessageResult ShowMessage(string message, string caption, MessageConfirmationAction messageConfirmationActions, MessageIcon messageIcon);
	}
}
