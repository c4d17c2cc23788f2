/*
 * Sets the main frame's cursor to the wait cursor or back to the default cursor for the
 * cursor-changer interface.
 */
using System.Windows.Forms;
using LASLife;

namespace LASAF.Common
{
    class MainFrameCursorChanger : GUISubject.Interfaces.ICursorChanger
    {
        #region ICursorChanger Members

        public void ShowWaitCursor()
        {
            MainFrame.Instance.Cursor = Cursors.WaitCursor;
        }

        public void ShowDefaultCursor()
        {
            MainFrame.Instance.Cursor = Cursors.Default;
        }

        #endregion
    }
}
