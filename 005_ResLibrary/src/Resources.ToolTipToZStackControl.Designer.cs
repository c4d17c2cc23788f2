namespace ResLibrary {


    internal partial class Resources {

        /// <summary>
        ///   Looks up a localized string similar to Toggle Magic Wand Selection..
        /// </summary>
        internal static string ID_ToolTip_LightModeFIM {
            get {
                return ResourceManager.GetString("ID_ToolTip_LightModeFIM", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Toggle Lightmode Infinity Wand Selection.
        /// </summary>
        internal static string ID_ToolTip_LightModeIFW {
            get {
                return ResourceManager.GetString("ID_ToolTip_LightModeIFW", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Toggle Lightmode Content Wand Selection.
        /// </summary>
        internal static string ID_ToolTip_LightModeXMAN {
            get {
                return ResourceManager.GetString("ID_ToolTip_LightModeXMAN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Overlap multi-ROIs. Deleting ROIs individually might be problematic.
        /// </summary>
        internal static string ID_ToolTip_OverlapModeCheckbox {
            get {
                return ResourceManager.GetString("ID_ToolTip_OverlapModeCheckbox", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reset Display Settings.
        /// </summary>
        internal static string ID_ToolTip_ResetImageValues {
            get {
                return ResourceManager.GetString("ID_ToolTip_ResetImageValues", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Use same exposure.
        /// </summary>
        internal static string ID_ToolTip_SameExposure {
            get {
                return ResourceManager.GetString("ID_ToolTip_SameExposure", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Show Histogram.
        /// </summary>
        internal static string ID_ToolTip_ShowHistogram {
            get {
                return ResourceManager.GetString("ID_ToolTip_ShowHistogram", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Show RFC.
        /// </summary>
        internal static string ID_ToolTip_ShowRFCDialog {
            get {
                return ResourceManager.GetString("ID_ToolTip_ShowRFCDialog", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start Biomapping.
        /// </summary>
        internal static string ID_ToolTip_StartBiomapping {
            get {
                return ResourceManager.GetString("ID_ToolTip_StartBiomapping", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start Mark and Find.
        /// </summary>
        internal static string ID_ToolTip_StartMarkAndFind {
            get {
                return ResourceManager.GetString("ID_ToolTip_StartMarkAndFind", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Deleting the image &apos;{0}&apos; is not possible. This image is required in the current acquisition..
        /// </summary>
        internal static string ID_UnableToDeleteImage {
            get {
                return ResourceManager.GetString("ID_UnableToDeleteImage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to merge image &apos;{0}&apos;: Not enough memory available..
        /// </summary>
        internal static string ID_UnableToMergeImage {
            get {
                return ResourceManager.GetString("ID_UnableToMergeImage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to save image &apos;{0}&apos; to location &apos;{1}&apos;. If the destination folder is write protected, select a different location..
        /// </summary>
        internal static string ID_UnableToSave {
            get {
                return ResourceManager.GetString("ID_UnableToSave", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown file extension.
        /// </summary>
        internal static string ID_UnknownFileExtension {
            get {
                return ResourceManager.GetString("ID_UnknownFileExtension", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Annotation panel.
        /// </summary>
        internal static string ID_Viewer_AnnButton_MouseOver {
            get {
                return ResourceManager.GetString("ID_Viewer_AnnButton_MouseOver", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Display settings of the first ROI will be readjusted..
        /// </summary>
        internal static string ID_ViewerButtonsLUT_MsgBox_ROIScaling {
            get {
                return ResourceManager.GetString("ID_ViewerButtonsLUT_MsgBox_ROIScaling", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to attach the Viewer to the Application. Please try to open the Viewer again from the menu..
        /// </summary>
        internal static string ID_ViewerWindow_AttachFailed {
            get {
                return ResourceManager.GetString("ID_ViewerWindow_AttachFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Number on left side indicates the current Z index. Max Z is shown on right side, if data set has more than 1 Z level..
        /// </summary>
        internal static string ID_ZStackControl_ToolTip {
            get {
                return ResourceManager.GetString("ID_ZStackControl_ToolTip", resourceCulture);
            }
        }
    }
}
