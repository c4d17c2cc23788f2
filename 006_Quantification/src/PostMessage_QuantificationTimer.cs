/*
 * Owns one shared QuantificationTimer. GetHandler starts it on first use, SwitchTimerOff disposes
 * it, Fire posts this message through the decoupler, and OnEventFired signals the timer that it
 * may post again.
 */
using SoftwarePatterns;

namespace Quantification
{
	//
	//PostMessage
	//
	public class PostMessage_QuantificationTimer : IPostMessage, IPostMessageFireControl
	{
		private static QuantificationTimer s_Timer = null;
		//
		//GetHandler
		//
		public static PostMessageEvent GetHandler()
		{
			if (s_Timer == null)
				s_Timer = new QuantificationTimer();

			return MessageDecoupler.GetHandler(typeof(PostMessage_QuantificationTimer));
		}
		//
		//SwitchTimerOff
		//
		public static void SwitchTimerOff()
		{
			if (s_Timer != null)
				s_Timer.Dispose();
			
			s_Timer = null;
		}
		//
		//Fire
		//
		public void Fire()
		{
			MessageDecoupler.PostMessage(this);
		}
		//
		//OnEventFired
		//
		public void OnEventFired()
		{
			if (s_Timer != null)
				s_Timer.OnMessageFired();
		}

	}
}
