/*
 * Centres a marker horizontally and puts its top edge one margin above the bottom of the client
 * area.
 */
using System.Drawing;

namespace ImageConversion.Markers
{
    class BottomMiddleDocker : Docker, IExportMarkerLocation
    {
        #region Overrides

        public Point Calculate(SizeF stringSize, SizeF ClientArea)
        {
            // The difference is truncated before it is halved: width 101.5 with text 20 gives 81,
            // then 40.
            int x = ((int)((double)ClientArea.Width - (double)stringSize.Width)) / 2;
            int y = (int)((double)ClientArea.Height - (double)stringSize.Height - (double)m_margin);
            Point topLeft = new Point(x, y);
            return topLeft;
        }

        #endregion

    }
}
