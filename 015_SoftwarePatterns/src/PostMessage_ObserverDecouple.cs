using SoftwarePatterns;

namespace SoftwarePatterns
{
	/// <summary>
	/// The ObserverDecoupleObject used for post messages
	/// </summary>
	internal class PostMessage_ObserverDecouple:IPostMessage
	{
		public Observer	TheObserver;
		
		public static PostMessageEvent	GetHandler()
		{
			return MessageDecoupler.GetHandler(typeof(PostMessage_ObserverDecouple));
		}
		
		// Util
		public	void		Fire()
		{
			// Posts this object itself, so TheObserver must be set before Fire.
			MessageDecoupler.PostMessage(this);
		}
	}
}
