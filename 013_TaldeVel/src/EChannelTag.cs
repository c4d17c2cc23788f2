/*
 * Numbers the colour channels: 0 for no channel, then 1, 2 and 3 for red, green and blue.
 */
namespace TaldeVel
{
	public enum EChannelTag
	{
		eChan_void	=	0x00,
		eChan_R		=	0x01,
		eChan_G		=	0x02,
		eChan_B		=	0x03,
		// Other spellings of the tags above; each means the same colour.
		eChan_Undefined = eChan_void,
		NONE = eChan_void,
		UNKNOWN = eChan_void,
		UNKONWN = eChan_void,
		/// <summary>
		/// The gray tag has the value 0 of the void tag, so code that compares values cannot tell
		/// gray from no channel.
		/// </summary>
		EChannelTagGray = eChan_void,
		RED = eChan_R,
		CHANNEL_TAG_RED = eChan_R,
		EChannelTagRed = eChan_R,
		rgb_red = eChan_R,
		GREEN = eChan_G,
		CHANNEL_TAG_GREEN = eChan_G,
		EChannelTagGreen = eChan_G,
		rgb_green = eChan_G,
		BLUE = eChan_B,
		CHANNEL_TAG_BLUE = eChan_B,
		EChannelTagBlue = eChan_B,
		rgb_blue = eChan_B
	} ;
}
