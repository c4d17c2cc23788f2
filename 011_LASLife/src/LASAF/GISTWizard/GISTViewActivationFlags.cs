using System;

namespace LASAF.GISTWizard
{
    /// <summary>
    /// Bits of GISTSubjectNode.ActivateGISTViews: each bit shows one of the three GSD displays
    /// (event markers, preview image, reconstructed GSD image) in the viewer.
    /// </summary>
    [Flags]
    public enum GISTViewActivationFlags
    {
        /// <summary>No GSD display.</summary>
        None = 0,
        /// <summary>The detected events of the current frame.</summary>
        GISTEvents = 1,
        /// <summary>The preview image.</summary>
        GISTPreview = 2,
        /// <summary>The reconstructed GSD image.</summary>
        GISTImage = 4
    }
}
