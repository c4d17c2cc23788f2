/*
 * Four grid offsets, where BottomRight (3) equals Bottom (1) and Right (2) combined as bits.
 */
namespace LASLife.Controls
{
    public enum ETileScanGridOffset
	{
		Origin	= 0x00,
		Bottom	= 0x01,
		Right	= 0x02,
		BottomRight = 0x03
	}
}
