using System;

namespace LASLife.Viewer
{
    /// <summary>
    /// Bit flags; eCenter is zero, so it means no bit set, and HasFlag(eCenter) is true for every
    /// value. eLeft | eTop gives 5.
    /// </summary>
    [Flags]
    public enum EChildControlAlignment : uint
    {
        /// <summary>
        /// Default horizontal and vertical alignment.
        /// </summary>
        eCenter = 0,
        /// <summary>
        /// Left horizontal alignment for the child control.
        /// </summary>
        eLeft = 1,
        /// <summary>
        /// Right horizontal alignment for the child control.
        /// </summary>
        eRight = 2,
        /// <summary>
        /// Top vertical alignment for the child control.
        /// </summary>
        eTop = 4,
        /// <summary>
        /// Bottom vertical alignment for the child control.
        /// </summary>
        eBottom = 8
    }

    /// <summary>
    /// Defines the kinds of mouse events to be propagated to the viewer host.
    /// </summary>
    [Flags]
    public enum EDecoratorEventSet : byte
    {
        /// <summary>
        /// All mouse events are defined
        /// </summary>
        eMouse = 1,
        /// <summary>
        /// All keyboard-related events are defined.
        /// </summary>
        eKeyboard = 2,
        /// <summary>
        /// All focus-related events are defined.
        /// </summary>
        eFocus = 4,
        /// <summary>
        /// All events related to the decorator painting are defined,
        /// these are the Paint event and the resize event.
        /// </summary>
        ePainting = 8
    }

    /// <summary>
    /// One bit per event in a signed 16-bit value; 0x4000 is the highest bit that fits, as 0x8000
    /// exceeds short. 0x0004 is not assigned.
    /// </summary>
    [Flags]
    public enum EDecoratorEvent : short
    {
        eClick = 0x0001,
        eDoubleClick = 0x0002,
        eEnter = 0x0008,
        eLeave = 0x0010,
        eResize = 0x0020,
        eDecoratorPaint = 0x0040,
        eMouseDown = 0x0080,
        eMouseMove = 0x0100,
        eMouseUp = 0x0200,
        eKeyDown = 0x0400,
        eKeyUp = 0x0800,
        eVisibleRectChanged = 0x1000,
        eVirtualRectChanged = 0x2000,
        eContextMenu = 0x4000
    }

    /// <summary>
    /// eZoomEnabled is 0x08 here and in EProcessViewerFlags but 0x0002 in
    /// EViewerControlSingleFlags, so a plain cast between these enums does not carry the zoom bit.
    /// </summary>
    [Flags]
    public enum EDisplayFlags : uint
    {
        eAllowActiveChannelUpdates = 0x01,
        eAllowQLUT = 0x02,
        eAllowScatterplotLookup = 0x04,
        eZoomEnabled = 0x08,
        /// <summary>
        /// The display shows its image in gray levels (through the gray LUT).
        /// </summary>
        epGrayscale = 0x10
    }

    [Flags]
    public enum EProcessViewerFlags : int
    {
        /// <summary>
        /// No flag set.
        /// </summary>
        None = 0,
        /// <summary>
        /// Scan button is activated.
        /// </summary>
        eScanEnabled = 0x01,
        /// <summary>
        /// Live preview is activated.
        /// </summary>
        eLivePreview = 0x02,
        /// <summary>
        /// Frame navigator shows right image.
        /// </summary>
        eFrameNavigatorRightImage = 0x04,
        /// <summary>
        /// Zoom is enabled.
        /// </summary>
        eZoomEnabled = 0x08
    }

    /// <summary>
    /// Underlying type is int.
    /// </summary>
    [Flags]
    public enum EViewerControlSingleFlags
    {
        /// <summary>
        /// No flag set; eNONE is another spelling.
        /// </summary>
        eNone = 0,
        eNONE = eNone,
        /// <summary>
        /// Scan button enabled.
        /// </summary>
        eScanEnabled = 0x0001,
        /// <summary>
        /// Zoom enabled.
        /// </summary>
        eZoomEnabled = 0x0002,
        /// <summary>
        /// Show ROI buttons in the detail panel.
        /// </summary>
        eShowROIButtons = 0x0004,
        /// <summary>
        /// If active, the viewer host loads the ortho sections.
        /// </summary>
        eOrthoSectioning = 0x0008
    }

    /// <summary>
    /// Viewer modes.
    /// </summary>
    public enum EViewMode
    {
        /// <summary>
        /// Split channels are displayed.
        /// </summary>
        eChannel,
        /// <summary>
        /// Only one image is displayed which can contain multiple channels.
        /// </summary>
        eSingle
    }

    /// <summary>
    /// Buttons combine as bits; eOverlay | eGallery gives 3.
    /// </summary>
    [Flags]
    public enum EAvailableButtons : uint
    {
        /// <summary>
        /// No optional button.
        /// </summary>
        eNone = 0,
        eOverlay = 1,
        eGallery = 2,
        eMaxProjection = 4,
        eOrthoSectioning = 8
    }

    /// <summary>
    /// Horizontal is zero and the default.
    /// </summary>
    public enum eButtonOrientation
    {
        Horizontal,
        Vertical
    }
}
