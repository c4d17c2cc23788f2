/*
 * Defines how an export marker's text is placed: an IExportMarkerLocation turns the measured text
 * size and the client area size into a drawing point, and MarkerEntryDockingLocations names the
 * places to dock.
 */
using System.Drawing;
using System.Windows.Forms;
using SoftwarePatterns;

namespace ImageConversion.Markers
{
    #region Drawing Location in Client Area
    public interface IExportMarkerLocation
    {
        Point Calculate(SizeF stringSize, SizeF ClientArea);
    }

    public enum MarkerEntryDockingLocations
    {
        None,
        TopLeft,
        TopMiddle,
        TopRight,
        BottomLeft,
        BottomMiddle,
        BottomRight,
        /// <summary>
        /// Spellings of the stored export settings for the same places.
        /// </summary>
        TOP_LEFT = TopLeft,
        /// <summary>
        /// Each alias shares the value of its counterpart, so converting a value to text may give
        /// either spelling.
        /// </summary>
        TOP_RIGHT = TopRight,
        BOTTOM_LEFT = BottomLeft,
        BOTTOM_RIGHT = BottomRight
    }
    #endregion
}
