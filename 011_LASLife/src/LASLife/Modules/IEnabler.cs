namespace LASLife.Modules
{
	/// <summary>
	/// Something that enables or disables the controls it looks after according to the current
	/// state, for example ScanDependentEnabler, which follows the hardware scan state.
	/// </summary>
	public interface IEnabler
	{
		/// <summary>
		/// Applies the enable state that the current state calls for to the controls.
		/// </summary>
		void SetEnableState();
	}
}
