using SoftwarePatterns;

namespace GUISubject.PostMessages
{
	/// <summary>
	/// Tells that the hardware server initializes a device; Message is the line shown to the
	/// user, e.g. in the start-up dialog.
	/// </summary>
	public class PostMessage_HWMessageInitDevice : TPostMessage<PostMessage_HWMessageInitDevice>
	{
		public string Message;

		public PostMessage_HWMessageInitDevice(string Message)
		{
			this.Message = Message;
		}
	}
}
