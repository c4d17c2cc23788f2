namespace LASLife.GlobalHelper
{
	/// <summary>
	/// Camera channel indices with a meaning of their own.
	/// </summary>
	public enum CamChannelCombiner
	{
		/// <summary>
		/// Active channel index of the combined view of all channels. It lies outside the channel
		/// list, so a setting made there goes to that view's own channel.
		/// </summary>
		ALLINDEX = 3000
	}
}
