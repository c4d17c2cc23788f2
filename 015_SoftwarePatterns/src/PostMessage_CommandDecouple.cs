namespace SoftwarePatterns
{
	/// <summary>
	/// The decouple object used to post commands
	/// </summary>
	internal class PostMessage_CommandDecouple : IPostMessage
	{
		public	Command		TheCommand;
		
		public static PostMessageEvent	GetHandler()
		{
			// The handler is looked up by this type.
			return MessageDecoupler.GetHandler(typeof(PostMessage_CommandDecouple));
		}
		
		
		// Util
		public	void		Fire()
		{
			// Posts this object itself, so TheCommand must be set before Fire.
			MessageDecoupler.PostMessage(this);
		}
	}
}
