namespace ResLibrary {
    internal partial class Resources {
        
        internal static string ID_ModulStage_TileScan_Pagingfiles_Merge {
            get {
                return ResourceManager.GetString("ID_ModulStage_TileScan_Pagingfiles_Merge", resourceCulture);
            }
        }
        
        internal static string ID_ModulStage_TileScan_VM_Merge {
            get {
                return ResourceManager.GetString("ID_ModulStage_TileScan_VM_Merge", resourceCulture);
            }
        }
        
        internal static string ID_MultipleDeleteConfirm {
            get {
                return ResourceManager.GetString("ID_MultipleDeleteConfirm", resourceCulture);
            }
        }
        
        internal static string ID_Open_Title {
            get {
                return ResourceManager.GetString("ID_Open_Title", resourceCulture);
            }
        }
        
        internal static string ID_OpenUnnecessary {
            get {
                return ResourceManager.GetString("ID_OpenUnnecessary", resourceCulture);
            }
        }
        
        internal static string ID_Overlay_Title {
            get {
                return ResourceManager.GetString("ID_Overlay_Title", resourceCulture);
            }
        }
        
        internal static string ID_Process_ {
            get {
                return ResourceManager.GetString("ID_Process_", resourceCulture);
            }
        }
        
        internal static string ID_Process_3DProjection {
            get {
                return ResourceManager.GetString("ID_Process_3DProjection", resourceCulture);
            }
        }
        
        internal static string ID_Process_4PIDeconv {
            get {
                return ResourceManager.GetString("ID_Process_4PIDeconv", resourceCulture);
            }
        }
        
        internal static string ID_Process_4PIDeconvSetting {
            get {
                return ResourceManager.GetString("ID_Process_4PIDeconvSetting", resourceCulture);
            }
        }
        
        internal static string ID_Process_Adjust {
            get {
                return ResourceManager.GetString("ID_Process_Adjust", resourceCulture);
            }
        }
        
        internal static string ID_Process_AdjustColour {
            get {
                return ResourceManager.GetString("ID_Process_AdjustColour", resourceCulture);
            }
        }
        
        internal static string ID_Process_AdjustColour_Suffix {
            get {
                return ResourceManager.GetString("ID_Process_AdjustColour_Suffix", resourceCulture);
            }
        }
        
        internal static string ID_Process_AdjustColours {
            get {
                return ResourceManager.GetString("ID_Process_AdjustColours", resourceCulture);
            }
        }
        
        internal static string ID_Process_AdjustPhase {
            get {
                return ResourceManager.GetString("ID_Process_AdjustPhase", resourceCulture);
            }
        }
        
        internal static string ID_Process_AdjustSharpness {
            get {
                return ResourceManager.GetString("ID_Process_AdjustSharpness", resourceCulture);
            }
        }
        
        internal static string ID_Process_Apply {
            get {
                return ResourceManager.GetString("ID_Process_Apply", resourceCulture);
            }
        }
        
        internal static string ID_Process_Arithmetic {
            get {
                return ResourceManager.GetString("ID_Process_Arithmetic", resourceCulture);
            }
        }
        
        internal static string ID_Process_Auto {
            get {
                return ResourceManager.GetString("ID_Process_Auto", resourceCulture);
            }
        }
        
        internal static string ID_Process_Background {
            get {
                return ResourceManager.GetString("ID_Process_Background", resourceCulture);
            }
        }
        
        internal static string ID_Process_Background_Suffix {
            get {
                return ResourceManager.GetString("ID_Process_Background_Suffix", resourceCulture);
            }
        }
        
        internal static string ID_Process_BackgroundSub {
            get {
                return ResourceManager.GetString("ID_Process_BackgroundSub", resourceCulture);
            }
        }
        
        internal static string ID_Process_Baseline {
            get {
                return ResourceManager.GetString("ID_Process_Baseline", resourceCulture);
            }
        }
        
        internal static string ID_Process_Baseline_Adjust {
            get {
                return ResourceManager.GetString("ID_Process_Baseline_Adjust", resourceCulture);
            }
        }
        
        internal static string ID_Process_Blur {
            get {
                return ResourceManager.GetString("ID_Process_Blur", resourceCulture);
            }
        }
        
        internal static string ID_Process_BorderStyle {
            get {
                return ResourceManager.GetString("ID_Process_BorderStyle", resourceCulture);
            }
        }
        
        internal static string ID_Process_BottomHat {
            get {
                return ResourceManager.GetString("ID_Process_BottomHat", resourceCulture);
            }
        }
        
        internal static string ID_Process_Cancel {
            get {
                return ResourceManager.GetString("ID_Process_Cancel", resourceCulture);
            }
        }
        
        internal static string ID_Process_Close {
            get {
                return ResourceManager.GetString("ID_Process_Close", resourceCulture);
            }
        }
        
        internal static string ID_Process_Colors {
            get {
                return ResourceManager.GetString("ID_Process_Colors", resourceCulture);
            }
        }
        
        internal static string ID_Process_Combine {
            get {
                return ResourceManager.GetString("ID_Process_Combine", resourceCulture);
            }
        }
        
        internal static string ID_Process_Correlation {
            get {
                return ResourceManager.GetString("ID_Process_Correlation", resourceCulture);
            }
        }
        
        internal static string ID_Process_Correlation_Suffix {
            get {
                return ResourceManager.GetString("ID_Process_Correlation_Suffix", resourceCulture);
            }
        }
        
        internal static string ID_Process_Crop {
            get {
                return ResourceManager.GetString("ID_Process_Crop", resourceCulture);
            }
        }
        
        internal static string ID_Process_CropTool {
            get {
                return ResourceManager.GetString("ID_Process_CropTool", resourceCulture);
            }
        }
        
        internal static string ID_Process_Deblur3D_MissingPSF {
            get {
                return ResourceManager.GetString("ID_Process_Deblur3D_MissingPSF", resourceCulture);
            }
        }
        
        internal static string ID_Process_Dilation {
            get {
                return ResourceManager.GetString("ID_Process_Dilation", resourceCulture);
            }
        }
        
        internal static string ID_Process_DyeSep {
            get {
                return ResourceManager.GetString("ID_Process_DyeSep", resourceCulture);
            }
        }
        
        internal static string ID_Process_DyeSep_Auto {
            get {
                return ResourceManager.GetString("ID_Process_DyeSep_Auto", resourceCulture);
            }
        }
        
        internal static string ID_Process_DyeSep_Automatic {
            get {
                return ResourceManager.GetString("ID_Process_DyeSep_Automatic", resourceCulture);
            }
        }
        
        internal static string ID_Process_DyeSep_Manual {
            get {
                return ResourceManager.GetString("ID_Process_DyeSep_Manual", resourceCulture);
            }
        }
        
        internal static string ID_Process_DyeSep_ManualDyeSep {
            get {
                return ResourceManager.GetString("ID_Process_DyeSep_ManualDyeSep", resourceCulture);
            }
        }
        
        internal static string ID_Process_DyeSep_Spectral {
            get {
                return ResourceManager.GetString("ID_Process_DyeSep_Spectral", resourceCulture);
            }
        }
        
        internal static string ID_Process_DyeSep_SpectralDyeSep {
            get {
                return ResourceManager.GetString("ID_Process_DyeSep_SpectralDyeSep", resourceCulture);
            }
        }
        
        internal static string ID_Process_DyeSepAuto_InvalidSeries {
            get {
                return ResourceManager.GetString("ID_Process_DyeSepAuto_InvalidSeries", resourceCulture);
            }
        }
        
        internal static string ID_Process_DyeSepChannel_WrongImageDims {
            get {
                return ResourceManager.GetString("ID_Process_DyeSepChannel_WrongImageDims", resourceCulture);
            }
        }
        
        internal static string ID_Process_DyeSepManual_ChannelInts {
            get {
                return ResourceManager.GetString("ID_Process_DyeSepManual_ChannelInts", resourceCulture);
            }
        }
        
        internal static string ID_Process_DyeSepSpectral {
            get {
                return ResourceManager.GetString("ID_Process_DyeSepSpectral", resourceCulture);
            }
        }
        
        internal static string ID_Process_Edit {
            get {
                return ResourceManager.GetString("ID_Process_Edit", resourceCulture);
            }
        }
        
        internal static string ID_Process_EliminateAutoFlu {
            get {
                return ResourceManager.GetString("ID_Process_EliminateAutoFlu", resourceCulture);
            }
        }
        
        internal static string ID_Process_Erosion {
            get {
                return ResourceManager.GetString("ID_Process_Erosion", resourceCulture);
            }
        }
        
        internal static string ID_Process_FilterSettings {
            get {
                return ResourceManager.GetString("ID_Process_FilterSettings", resourceCulture);
            }
        }
        
        internal static string ID_Process_FRET {
            get {
                return ResourceManager.GetString("ID_Process_FRET", resourceCulture);
            }
        }
        
        internal static string ID_Process_FRET_Calibration {
            get {
                return ResourceManager.GetString("ID_Process_FRET_Calibration", resourceCulture);
            }
        }
        
        internal static string ID_Process_FRET_Efficiency {
            get {
                return ResourceManager.GetString("ID_Process_FRET_Efficiency", resourceCulture);
            }
        }
        
        internal static string ID_Process_FRETCalc_LoadFailed {
            get {
                return ResourceManager.GetString("ID_Process_FRETCalc_LoadFailed", resourceCulture);
            }
        }
        
        internal static string ID_Process_FRETCalc_SaveFailed {
            get {
                return ResourceManager.GetString("ID_Process_FRETCalc_SaveFailed", resourceCulture);
            }
        }
        
        internal static string ID_Process_HighPass {
            get {
                return ResourceManager.GetString("ID_Process_HighPass", resourceCulture);
            }
        }
        
        internal static string ID_Process_ImageAlignment {
            get {
                return ResourceManager.GetString("ID_Process_ImageAlignment", resourceCulture);
            }
        }
        
        internal static string ID_Process_Interpolate {
            get {
                return ResourceManager.GetString("ID_Process_Interpolate", resourceCulture);
            }
        }
        
        internal static string ID_Process_KernelFilter_3D {
            get {
                return ResourceManager.GetString("ID_Process_KernelFilter_3D", resourceCulture);
            }
        }
        
        internal static string ID_Process_KernelFilter_Iterations {
            get {
                return ResourceManager.GetString("ID_Process_KernelFilter_Iterations", resourceCulture);
            }
        }
        
        internal static string ID_Process_KernelFilter_Radius {
            get {
                return ResourceManager.GetString("ID_Process_KernelFilter_Radius", resourceCulture);
            }
        }
        
        internal static string ID_Process_LUT {
            get {
                return ResourceManager.GetString("ID_Process_LUT", resourceCulture);
            }
        }
        
        internal static string ID_Process_Mean {
            get {
                return ResourceManager.GetString("ID_Process_Mean", resourceCulture);
            }
        }
        
        internal static string ID_Process_Median {
            get {
                return ResourceManager.GetString("ID_Process_Median", resourceCulture);
            }
        }
        
        internal static string ID_Process_Merge {
            get {
                return ResourceManager.GetString("ID_Process_Merge", resourceCulture);
            }
        }
        
        internal static string ID_Process_MergeChannel {
            get {
                return ResourceManager.GetString("ID_Process_MergeChannel", resourceCulture);
            }
        }
        
        internal static string ID_Process_MergeDimensions {
            get {
                return ResourceManager.GetString("ID_Process_MergeDimensions", resourceCulture);
            }
        }
        
        internal static string ID_Process_MergeFirstImages {
            get {
                return ResourceManager.GetString("ID_Process_MergeFirstImages", resourceCulture);
            }
        }
        
        internal static string ID_Process_MergeImages {
            get {
                return ResourceManager.GetString("ID_Process_MergeImages", resourceCulture);
            }
        }
        
        internal static string ID_Process_MergeOptions {
            get {
                return ResourceManager.GetString("ID_Process_MergeOptions", resourceCulture);
            }
        }
        
        internal static string ID_Process_MergeRealWorldPos {
            get {
                return ResourceManager.GetString("ID_Process_MergeRealWorldPos", resourceCulture);
            }
        }
        
        internal static string ID_Process_MergeSecondImages {
            get {
                return ResourceManager.GetString("ID_Process_MergeSecondImages", resourceCulture);
            }
        }
        
        internal static string ID_Process_MergeSourceImages {
            get {
                return ResourceManager.GetString("ID_Process_MergeSourceImages", resourceCulture);
            }
        }
        
        internal static string ID_Process_Minimum {
            get {
                return ResourceManager.GetString("ID_Process_Minimum", resourceCulture);
            }
        }
        
        internal static string ID_Process_Morphological_Filters {
            get {
                return ResourceManager.GetString("ID_Process_Morphological_Filters", resourceCulture);
            }
        }
        
        internal static string ID_Process_MotionSpy {
            get {
                return ResourceManager.GetString("ID_Process_MotionSpy", resourceCulture);
            }
        }
        
        internal static string ID_Process_NoiseReduction {
            get {
                return ResourceManager.GetString("ID_Process_NoiseReduction", resourceCulture);
            }
        }
        
        internal static string ID_Process_Open {
            get {
                return ResourceManager.GetString("ID_Process_Open", resourceCulture);
            }
        }
        
        internal static string ID_Process_Original {
            get {
                return ResourceManager.GetString("ID_Process_Original", resourceCulture);
            }
        }
        
        internal static string ID_Process_Phase {
            get {
                return ResourceManager.GetString("ID_Process_Phase", resourceCulture);
            }
        }
        
        internal static string ID_Process_PixelDisplacement {
            get {
                return ResourceManager.GetString("ID_Process_PixelDisplacement", resourceCulture);
            }
        }
        
        internal static string ID_Process_Preview {
            get {
                return ResourceManager.GetString("ID_Process_Preview", resourceCulture);
            }
        }
        
        internal static string ID_Process_PSFGenerator {
            get {
                return ResourceManager.GetString("ID_Process_PSFGenerator", resourceCulture);
            }
        }
        
        internal static string ID_Process_Reset {
            get {
                return ResourceManager.GetString("ID_Process_Reset", resourceCulture);
            }
        }
        
        internal static string ID_Process_ResizeFilter {
            get {
                return ResourceManager.GetString("ID_Process_ResizeFilter", resourceCulture);
            }
        }
        
        internal static string ID_Process_ResizeTool {
            get {
                return ResourceManager.GetString("ID_Process_ResizeTool", resourceCulture);
            }
        }
        
        internal static string ID_Process_Seeding {
            get {
                return ResourceManager.GetString("ID_Process_Seeding", resourceCulture);
            }
        }
        
        internal static string ID_Process_Segmentation {
            get {
                return ResourceManager.GetString("ID_Process_Segmentation", resourceCulture);
            }
        }
        
        internal static string ID_Process_Sharpness {
            get {
                return ResourceManager.GetString("ID_Process_Sharpness", resourceCulture);
            }
        }
        
        internal static string ID_Process_Threshold_Suffix {
            get {
                return ResourceManager.GetString("ID_Process_Threshold_Suffix", resourceCulture);
            }
        }
        
        internal static string ID_Process_Thresholding {
            get {
                return ResourceManager.GetString("ID_Process_Thresholding", resourceCulture);
            }
        }
        
        internal static string ID_Process_TopHat {
            get {
                return ResourceManager.GetString("ID_Process_TopHat", resourceCulture);
            }
        }
        
        internal static string ID_Process_Topo {
            get {
                return ResourceManager.GetString("ID_Process_Topo", resourceCulture);
            }
        }
        
        internal static string ID_Process_Topo3D {
            get {
                return ResourceManager.GetString("ID_Process_Topo3D", resourceCulture);
            }
        }
        
        internal static string ID_Process_TopoFilter {
            get {
                return ResourceManager.GetString("ID_Process_TopoFilter", resourceCulture);
            }
        }
        
        internal static string ID_Process_Trim {
            get {
                return ResourceManager.GetString("ID_Process_Trim", resourceCulture);
            }
        }
        
        internal static string ID_Process_Visualization {
            get {
                return ResourceManager.GetString("ID_Process_Visualization", resourceCulture);
            }
        }
        
        internal static string ID_ProcessDyeSepAuto_AllZeros {
            get {
                return ResourceManager.GetString("ID_ProcessDyeSepAuto_AllZeros", resourceCulture);
            }
        }
        
        internal static string ID_ProcessResize_ImageTooBig {
            get {
                return ResourceManager.GetString("ID_ProcessResize_ImageTooBig", resourceCulture);
            }
        }
        
        internal static string ID_ProcessResize_SizeCheckFailed {
            get {
                return ResourceManager.GetString("ID_ProcessResize_SizeCheckFailed", resourceCulture);
            }
        }
        
        internal static string ID_PRODUCT {
            get {
                return ResourceManager.GetString("ID_PRODUCT", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationChartContextMenu_MenuBarGraph {
            get {
                return ResourceManager.GetString("ID_QuantificationChartContextMenu_MenuBarGraph", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationChartContextMenu_MenuDataPicker {
            get {
                return ResourceManager.GetString("ID_QuantificationChartContextMenu_MenuDataPicker", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationChartContextMenu_MenuDelete {
            get {
                return ResourceManager.GetString("ID_QuantificationChartContextMenu_MenuDelete", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationChartContextMenu_MenuExport {
            get {
                return ResourceManager.GetString("ID_QuantificationChartContextMenu_MenuExport", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationChartContextMenu_MenuExportToDyeDB {
            get {
                return ResourceManager.GetString("ID_QuantificationChartContextMenu_MenuExportToDyeDB", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationChartContextMenu_MenuGraphView {
            get {
                return ResourceManager.GetString("ID_QuantificationChartContextMenu_MenuGraphView", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationChartContextMenu_MenuLineGraph {
            get {
                return ResourceManager.GetString("ID_QuantificationChartContextMenu_MenuLineGraph", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationChartContextMenu_MenuRangeMarker {
            get {
                return ResourceManager.GetString("ID_QuantificationChartContextMenu_MenuRangeMarker", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationChartContextMenu_MenuScaling {
            get {
                return ResourceManager.GetString("ID_QuantificationChartContextMenu_MenuScaling", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationChartContextMenu_MenuShowData {
            get {
                return ResourceManager.GetString("ID_QuantificationChartContextMenu_MenuShowData", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationChartContextMenu_MenuZoom {
            get {
                return ResourceManager.GetString("ID_QuantificationChartContextMenu_MenuZoom", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationComputers_FreeCalc {
            get {
                return ResourceManager.GetString("ID_QuantificationComputers_FreeCalc", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationComputers_Label {
            get {
                return ResourceManager.GetString("ID_QuantificationComputers_Label", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_BleachPointLightOff {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_BleachPointLightOff", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_BleachPointLightOn {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_BleachPointLightOn", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_ChangeRequest {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_ChangeRequest", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_FinishPause {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_FinishPause", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_PrepareScan {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_PrepareScan", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_StartPause {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_StartPause", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_StartScan {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_StartScan", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_SwitchJob {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_SwitchJob", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_SwitchJobEnd {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_SwitchJobEnd", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_TriggerIn {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_TriggerIn", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_TriggerOut {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_TriggerOut", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_TriggerOutOnEnd {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_TriggerOutOnEnd", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_TriggerOutOnFrame {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_TriggerOutOnFrame", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_TriggerOutOnStart {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_TriggerOutOnStart", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_Unspecific {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_Unspecific", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_UserComment {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_UserComment", resourceCulture);
            }
        }
        
        internal static string ID_QuantificationSingleChartObserver_WaitTriggerIn {
            get {
                return ResourceManager.GetString("ID_QuantificationSingleChartObserver_WaitTriggerIn", resourceCulture);
            }
        }
        
        internal static string ID_ResizeTool_BitmapFailure {
            get {
                return ResourceManager.GetString("ID_ResizeTool_BitmapFailure", resourceCulture);
            }
        }
        
        internal static string ID_ResizeTool_Failed {
            get {
                return ResourceManager.GetString("ID_ResizeTool_Failed", resourceCulture);
            }
        }
        
        internal static string ID_ResizeTool_MemoryError {
            get {
                return ResourceManager.GetString("ID_ResizeTool_MemoryError", resourceCulture);
            }
        }
        
        internal static string ID_ResizeTool_ResizeFailure {
            get {
                return ResourceManager.GetString("ID_ResizeTool_ResizeFailure", resourceCulture);
            }
        }
        
        internal static string ID_ROIName_Scaling {
            get {
                return ResourceManager.GetString("ID_ROIName_Scaling", resourceCulture);
            }
        }
        
        internal static string ID_Save_Title {
            get {
                return ResourceManager.GetString("ID_Save_Title", resourceCulture);
            }
        }
        
        internal static string ID_SaveUnnecessary {
            get {
                return ResourceManager.GetString("ID_SaveUnnecessary", resourceCulture);
            }
        }
        
        internal static string ID_SelectUSBUserForm_Caption {
            get {
                return ResourceManager.GetString("ID_SelectUSBUserForm_Caption", resourceCulture);
            }
        }
        
        internal static string ID_SelectUSBUserForm_SelectUSBDrive {
            get {
                return ResourceManager.GetString("ID_SelectUSBUserForm_SelectUSBDrive", resourceCulture);
            }
        }
        
        internal static string ID_SendErrorReportForm1_Caption {
            get {
                return ResourceManager.GetString("ID_SendErrorReportForm1_Caption", resourceCulture);
            }
        }
        
        internal static string ID_SendErrorReportForm1_Label1 {
            get {
                return ResourceManager.GetString("ID_SendErrorReportForm1_Label1", resourceCulture);
            }
        }
        
        internal static string ID_SendErrorReportForm1_Label2 {
            get {
                return ResourceManager.GetString("ID_SendErrorReportForm1_Label2", resourceCulture);
            }
        }
        
        internal static string ID_SendErrorReportWaitWindow_Caption {
            get {
                return ResourceManager.GetString("ID_SendErrorReportWaitWindow_Caption", resourceCulture);
            }
        }
        
        internal static string ID_SendErrorReportWaitWindow_Label {
            get {
                return ResourceManager.GetString("ID_SendErrorReportWaitWindow_Label", resourceCulture);
            }
        }
        
        internal static string ID_ServerInterface_InfoText_CreateNewHWServer {
            get {
                return ResourceManager.GetString("ID_ServerInterface_InfoText_CreateNewHWServer", resourceCulture);
            }
        }
        
        internal static string ID_ServerInterface_InfoText_FoundHWServer {
            get {
                return ResourceManager.GetString("ID_ServerInterface_InfoText_FoundHWServer", resourceCulture);
            }
        }
        
        internal static string ID_ServerInterface_MsgBox_HWServerCmdError {
            get {
                return ResourceManager.GetString("ID_ServerInterface_MsgBox_HWServerCmdError", resourceCulture);
            }
        }
        
        internal static string ID_ServerInterface_MsgBox_HWServerError {
            get {
                return ResourceManager.GetString("ID_ServerInterface_MsgBox_HWServerError", resourceCulture);
            }
        }
        
        internal static string ID_ServerInterface_MsgBox_HWServerNoConnection {
            get {
                return ResourceManager.GetString("ID_ServerInterface_MsgBox_HWServerNoConnection", resourceCulture);
            }
        }
        
        internal static string ID_ServerInterface_MsgBox_HWServerUpdateError {
            get {
                return ResourceManager.GetString("ID_ServerInterface_MsgBox_HWServerUpdateError", resourceCulture);
            }
        }
        
        internal static string ID_STRING_Abort {
            get {
                return ResourceManager.GetString("ID_STRING_Abort", resourceCulture);
            }
        }
        
        internal static string ID_STRING_Cancel {
            get {
                return ResourceManager.GetString("ID_STRING_Cancel", resourceCulture);
            }
        }
        
        internal static string ID_STRING_Error {
            get {
                return ResourceManager.GetString("ID_STRING_Error", resourceCulture);
            }
        }
        
        internal static string ID_STRING_Information {
            get {
                return ResourceManager.GetString("ID_STRING_Information", resourceCulture);
            }
        }
        
        internal static string ID_STRING_No {
            get {
                return ResourceManager.GetString("ID_STRING_No", resourceCulture);
            }
        }
        
        internal static string ID_STRING_Ok {
            get {
                return ResourceManager.GetString("ID_STRING_Ok", resourceCulture);
            }
        }
        
        internal static string ID_STRING_Question {
            get {
                return ResourceManager.GetString("ID_STRING_Question", resourceCulture);
            }
        }
        
        internal static string ID_STRING_Save {
            get {
                return ResourceManager.GetString("ID_STRING_Save", resourceCulture);
            }
        }
        
        internal static string ID_STRING_Warning {
            get {
                return ResourceManager.GetString("ID_STRING_Warning", resourceCulture);
            }
        }
        
        internal static string ID_STRING_Yes {
            get {
                return ResourceManager.GetString("ID_STRING_Yes", resourceCulture);
            }
        }
        
        internal static string ID_TabControl_QuantifyMain_TabPageCalulators {
            get {
                return ResourceManager.GetString("ID_TabControl_QuantifyMain_TabPageCalulators", resourceCulture);
            }
        }
        
        internal static string ID_TabControl_QuantifyMain_TabPageCharts {
            get {
                return ResourceManager.GetString("ID_TabControl_QuantifyMain_TabPageCharts", resourceCulture);
            }
        }
        
        internal static string ID_TabControl_QuantifyMain_TabPageColocalizationCytoflurogram {
            get {
                return ResourceManager.GetString("ID_TabControl_QuantifyMain_TabPageColocalizationCytoflurogram", resourceCulture);
            }
        }
        
        internal static string ID_TabControl_QuantifyMain_TabPageColocalizationMask {
            get {
                return ResourceManager.GetString("ID_TabControl_QuantifyMain_TabPageColocalizationMask", resourceCulture);
            }
        }
        
        internal static string ID_TabControl_QuantifyMain_TabPageColocalizationVisualization {
            get {
                return ResourceManager.GetString("ID_TabControl_QuantifyMain_TabPageColocalizationVisualization", resourceCulture);
            }
        }
        
        internal static string ID_TabControl_QuantifyMain_TabPageMotionCharts {
            get {
                return ResourceManager.GetString("ID_TabControl_QuantifyMain_TabPageMotionCharts", resourceCulture);
            }
        }
        
        internal static string ID_TabControl_QuantifyMain_TabPageMotionStatistics {
            get {
                return ResourceManager.GetString("ID_TabControl_QuantifyMain_TabPageMotionStatistics", resourceCulture);
            }
        }
        
        internal static string ID_TabControl_QuantifyMain_TabPageStatistics {
            get {
                return ResourceManager.GetString("ID_TabControl_QuantifyMain_TabPageStatistics", resourceCulture);
            }
        }
        
        internal static string ID_TabControl_QuantifyTools_TabPageExperiment {
            get {
                return ResourceManager.GetString("ID_TabControl_QuantifyTools_TabPageExperiment", resourceCulture);
            }
        }
        
        internal static string ID_TabControl_QuantifyTools_TabPageMotionSpy {
            get {
                return ResourceManager.GetString("ID_TabControl_QuantifyTools_TabPageMotionSpy", resourceCulture);
            }
        }
        
        internal static string ID_TabControl_QuantifyTools_TabPageTools {
            get {
                return ResourceManager.GetString("ID_TabControl_QuantifyTools_TabPageTools", resourceCulture);
            }
        }
        
        internal static string ID_TabControlAcquire_BeamPath {
            get {
                return ResourceManager.GetString("ID_TabControlAcquire_BeamPath", resourceCulture);
            }
        }
        
        internal static string ID_TabControlAcquire_LightPath {
            get {
                return ResourceManager.GetString("ID_TabControlAcquire_LightPath", resourceCulture);
            }
        }
        
        internal static string ID_TabControlBeamPath_BeamPath {
            get {
                return ResourceManager.GetString("ID_TabControlBeamPath_BeamPath", resourceCulture);
            }
        }
        
        internal static string ID_TabControlBeamPath_LightPath {
            get {
                return ResourceManager.GetString("ID_TabControlBeamPath_LightPath", resourceCulture);
            }
        }
        
        internal static string ID_Tool_Tip_Enable_Smartmove {
            get {
                return ResourceManager.GetString("ID_Tool_Tip_Enable_Smartmove", resourceCulture);
            }
        }
        
        internal static string ID_ToolTip_AutoExposure {
            get {
                return ResourceManager.GetString("ID_ToolTip_AutoExposure", resourceCulture);
            }
        }
        
        internal static string ID_ToolTip_BestFocus {
            get {
                return ResourceManager.GetString("ID_ToolTip_BestFocus", resourceCulture);
            }
        }
        
        internal static string ID_ToolTip_ClickToGetOverlapInfo {
            get {
                return ResourceManager.GetString("ID_ToolTip_ClickToGetOverlapInfo", resourceCulture);
            }
        }
        
        internal static string ID_ToolTip_ClickToGetSequencerInfo {
            get {
                return ResourceManager.GetString("ID_ToolTip_ClickToGetSequencerInfo", resourceCulture);
            }
        }
        
        internal static string ID_ToolTip_ConfigureCamera {
            get {
                return ResourceManager.GetString("ID_ToolTip_ConfigureCamera", resourceCulture);
            }
        }
        
        internal static string ID_ToolTip_LightModeFFIM {
            get {
                return ResourceManager.GetString("ID_ToolTip_LightModeFFIM", resourceCulture);
            }
        }
    }
}
