using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Alrinor.LMSSoftware;
using Alrinor.LMSSoftware.DllInterface;

using HWServerConnection;
using VelmeTro.EditableImage;
using VelmeTro.GUI;
using VelmeTro.ImageProcessing;
using VelmeTro.Quantification;

using LASLife.Loader;
using LASLife.Managed;
using LASLife.Tools;
using LASLife.Viewer;
using LASAF.Kernel;
using MacroInterface;

namespace LASLife.Viewer {
    /// <summary>
    /// Exposes a context menu through CustomContextMenu, which has only a getter.
    /// </summary>
    internal interface IViewerContextMenuOwner {
        RALVONOContextMenu CustomContextMenu {
            get;
        }
    }
}
