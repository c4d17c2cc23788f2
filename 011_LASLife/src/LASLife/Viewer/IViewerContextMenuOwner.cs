/*
 * Internal contract for a viewer part that exposes its custom context menu through a read-only
 * property.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;


using HWServerConnection;
using VelmeTro.GUI;

using LASLife.Viewer;
using MacroInterface;

namespace LASLife.Viewer {
    internal interface IViewerContextMenuOwner {
        RALVONOContextMenu CustomContextMenu {
            get;
        }
    }
}
