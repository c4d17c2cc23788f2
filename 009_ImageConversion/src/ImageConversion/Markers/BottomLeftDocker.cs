/*
 * Places a marker at the bottom-left: a fixed 5-pixel left offset, with its top edge one margin
 * above the bottom of the client area.
 */
using System.Drawing;

namespace ImageConversion.Markers 
{
    class BottomLeftDocker:Docker,IExportMarkerLocation 
    {
        #region Overrides

        public Point Calculate(SizeF stringSize, SizeF ClientArea)
        {
            int y = (int)((double)ClientArea.Height - (double)stringSize.Height - (double)m_margin);
            Point topLeft = new Point(5, y);
            return topLeft;
        }

        #endregion

    }
}
