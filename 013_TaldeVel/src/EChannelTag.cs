namespace TaldeVel
{
	/// <summary>
	/// Colour channels; these are plain values, not bits, so do not OR them.
	/// </summary>
	public enum EChannelTag
	{
		eChan_void	=	0x00,
		eChan_R		=	0x01,
		eChan_G		=	0x02,
		eChan_B		=	0x03	
	} ;
}
