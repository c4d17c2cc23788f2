/*
 * Places a marker at the bottom-right corner, inset by one margin from both the right and the
 * bottom edge of the client area.
 */
using System.Drawing;

namespace ImageConversion.Markers
{
    class BottomRightDocker : Docker, IExportMarkerLocation
    {

        #region Overrides

        public Point Calculate(SizeF stringSize, SizeF ClientArea)
        {
            // The difference is truncated to int before the margin is taken off.
            int x = (int)((double)ClientArea.Width - (double)stringSize.Width) - m_margin;
            int y = (int)((double)ClientArea.Height - (double)stringSize.Height - (double)m_margin);
            Point topLeft = new Point(x, y);
            return topLeft;
        }

        #endregion

    }
}
