/*
 * Pairs an ROI set's ID with a flag for showing it.
 */
namespace LASLife.Viewer
{
    public struct ActiveROISetInfo
    {
        public ulong ROISetID;
        public bool bShow;
    }
}
