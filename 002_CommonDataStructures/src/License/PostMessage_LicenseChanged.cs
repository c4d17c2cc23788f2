/*
 * Message with no payload: Fire posts it through MessageDecoupler, and GetHandler returns the
 * event registered for this message type.
 */
using SoftwarePatterns;

namespace CommonDataStructures.License
{
	public class PostMessage_LicenseChanged : SoftwarePatterns.IPostMessage
	{
		static public SoftwarePatterns.PostMessageEvent GetHandler()
		{
			return SoftwarePatterns.MessageDecoupler.GetHandler( typeof(CommonDataStructures.License.PostMessage_LicenseChanged) );
		}

		public void Fire()
		{
			SoftwarePatterns.MessageDecoupler.PostMessage( this );
		}

	}
}
