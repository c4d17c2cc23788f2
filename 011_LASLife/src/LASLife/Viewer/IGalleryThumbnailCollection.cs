/*
 * Declares gallery and histogram enable delegates and an exposure-selection interface.
 */
using System.Windows.Forms;

namespace LASLife.Viewer {
    public delegate void GalleryEnabledHandler(object sender, bool bEnabled);
    public delegate void HistogramEnabledHandler(object sender, bool bEnabled);

    public interface IGalleryThumbnailCollection {
        /// <summary>
        /// Selects the exposure given by an image ID and a long frame number.
        /// </summary>
        void SetSelectedExposure(int imageId, long frameNumber);
    }
}
