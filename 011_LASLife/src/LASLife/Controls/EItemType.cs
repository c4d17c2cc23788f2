/*
 * Two item kinds, a job or a pause, read through ItemInterface.ItemType.
 */
using System.Windows.Forms;

namespace LASLife.Controls {
    public enum EItemType {
        eJob,
        ePause
    }
}
