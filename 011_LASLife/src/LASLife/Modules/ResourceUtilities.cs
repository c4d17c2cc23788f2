namespace LASLife.Modules
{
	/// <summary>
	/// Sizes the panels lay their controls out with.
	/// </summary>
	internal static class ResourceUtilities
	{
		/// <summary>
		/// Height in pixels of a button of the normal (Standard) size, as LMSButton draws it.
		/// </summary>
		public const int ButtonSizeNormal = 20;
	}
}
