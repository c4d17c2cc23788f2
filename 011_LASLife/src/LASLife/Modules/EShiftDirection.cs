/*
 * Four shift directions numbered 0 to 3: left, right, up and down.
 */
namespace LASLife.Modules
{
	public enum EShiftDirection
	{
		eLeft	= 0,
		eRight	= 1,
		eUp		= 2,
		eDown	= 3
	}
}
