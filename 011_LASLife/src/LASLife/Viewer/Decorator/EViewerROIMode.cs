/*
 * Lists the viewer ROI modes: editing, selecting all, creating one kind of shape or annotation
 * each, or none.
 */
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Imaging;


using VelmeTro.GUI;



namespace LASLife.Viewer.Decorator {
    public enum EViewerROIMode {
        eEdit,
        eSelectAll,
        eCreateRectangle,
        eCreateEllipse,
        eCreatePolygon,
        eCreatePolyline,
        eCreateLine,
        eCreatePoint,
        eCreateScaleBar,
        eCreateCrossHair,
        eCreateDate,
        eCreateText,
        eCreateArrow,
        eCreateDistanceLine,
        eCreateCount,
        eCreateRange,
        eCreateScalingRectangle,
        /// <summary>
        /// eNone comes last, so its value is 17, not 0; default(EViewerROIMode) is eEdit.
        /// </summary>
        eNone
    }
}
