/*
 * Turns on SupportsTransparentBackColor, so this panel and its subclasses can use a transparent
 * BackColor.
 */
using System.Windows.Forms;

namespace LASLife.Modules
{
    public class TransparentBackgroundPanel : Panel
    {
        public TransparentBackgroundPanel()
            : base()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
