/*
 * Defines the docking spots for an export marker, and an interface that turns a text size and a
 * client area into a point.
 */
using System.Drawing;

namespace LASLife.Commands
{
	#region Enums

	public enum MarkerEntryDockingLocations
	{
		None = 0,
		TopLeft,
		TopMiddle,
		TopRight,
		BottomLeft,
		BottomMiddle,
		BottomRight
	}
	#endregion

	public interface IExportMarkerLocation
	{
		System.Drawing.Point Calculate(System.Drawing.SizeF stringSize, System.Drawing.SizeF ClientArea);
	}
}
