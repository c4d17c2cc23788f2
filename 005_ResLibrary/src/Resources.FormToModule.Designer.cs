namespace ResLibrary {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {
        
        internal static string ID_FormAnnDate_Font {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_Font", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_ImDate {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_ImDate", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_InvalidDate {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_InvalidDate", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_InvalidTime {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_InvalidTime", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_LongDate {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_LongDate", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_Now {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_Now", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_OK {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_OK", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_Other {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_Other", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_ShortDate {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_ShortDate", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_Tab1Hdr {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_Tab1Hdr", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_Tab2Hdr {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_Tab2Hdr", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_Time {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_Time", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_TimeFormat {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_TimeFormat", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_TimeHrsMins {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_TimeHrsMins", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_TimeMs {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_TimeMs", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_TimeOnly {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_TimeOnly", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_TimeSec {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_TimeSec", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_Title {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_Title", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDistance_Default {
            get {
                return ResourceManager.GetString("ID_FormAnnDistance_Default", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDistance_Length {
            get {
                return ResourceManager.GetString("ID_FormAnnDistance_Length", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDistance_Microns {
            get {
                return ResourceManager.GetString("ID_FormAnnDistance_Microns", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDistance_MicronsLc {
            get {
                return ResourceManager.GetString("ID_FormAnnDistance_MicronsLc", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDistance_Mm {
            get {
                return ResourceManager.GetString("ID_FormAnnDistance_Mm", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDistance_MmLc {
            get {
                return ResourceManager.GetString("ID_FormAnnDistance_MmLc", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDistance_Nm {
            get {
                return ResourceManager.GetString("ID_FormAnnDistance_Nm", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDistance_NmLc {
            get {
                return ResourceManager.GetString("ID_FormAnnDistance_NmLc", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDistance_Preset {
            get {
                return ResourceManager.GetString("ID_FormAnnDistance_Preset", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDistance_Units {
            get {
                return ResourceManager.GetString("ID_FormAnnDistance_Units", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDistance_User {
            get {
                return ResourceManager.GetString("ID_FormAnnDistance_User", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnText_Title {
            get {
                return ResourceManager.GetString("ID_FormAnnText_Title", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnText_Title2 {
            get {
                return ResourceManager.GetString("ID_FormAnnText_Title2", resourceCulture);
            }
        }
        
        internal static string ID_FormHistogram_Histogram {
            get {
                return ResourceManager.GetString("ID_FormHistogram_Histogram", resourceCulture);
            }
        }
        
        internal static string ID_FormHistogram_Max {
            get {
                return ResourceManager.GetString("ID_FormHistogram_Max", resourceCulture);
            }
        }
        
        internal static string ID_FormHistogram_Min {
            get {
                return ResourceManager.GetString("ID_FormHistogram_Min", resourceCulture);
            }
        }
        
        internal static string ID_FormRelativeFocusCorrection_RFCIndicator {
            get {
                return ResourceManager.GetString("ID_FormRelativeFocusCorrection_RFCIndicator", resourceCulture);
            }
        }
        
        internal static string ID_FormRelativeFocusCorrection_RFCIsDoneForAll {
            get {
                return ResourceManager.GetString("ID_FormRelativeFocusCorrection_RFCIsDoneForAll", resourceCulture);
            }
        }
        
        internal static string ID_FormRelativeFocusCorrection_RFCIsNotDoneForAll {
            get {
                return ResourceManager.GetString("ID_FormRelativeFocusCorrection_RFCIsNotDoneForAll", resourceCulture);
            }
        }
        
        internal static string ID_FormROIProperties_Color {
            get {
                return ResourceManager.GetString("ID_FormROIProperties_Color", resourceCulture);
            }
        }
        
        internal static string ID_FormROIProperties_Font {
            get {
                return ResourceManager.GetString("ID_FormROIProperties_Font", resourceCulture);
            }
        }
        
        internal static string ID_FormROIProperties_Height {
            get {
                return ResourceManager.GetString("ID_FormROIProperties_Height", resourceCulture);
            }
        }
        
        internal static string ID_FormROIProperties_Length {
            get {
                return ResourceManager.GetString("ID_FormROIProperties_Length", resourceCulture);
            }
        }
        
        internal static string ID_FormROIProperties_Name {
            get {
                return ResourceManager.GetString("ID_FormROIProperties_Name", resourceCulture);
            }
        }
        
        internal static string ID_FormROIProperties_ROIProperties {
            get {
                return ResourceManager.GetString("ID_FormROIProperties_ROIProperties", resourceCulture);
            }
        }
        
        internal static string ID_FormROIProperties_ScalebarProperties {
            get {
                return ResourceManager.GetString("ID_FormROIProperties_ScalebarProperties", resourceCulture);
            }
        }
        
        internal static string ID_FormROIProperties_Unit {
            get {
                return ResourceManager.GetString("ID_FormROIProperties_Unit", resourceCulture);
            }
        }
        
        internal static string ID_FormROIProperties_Width {
            get {
                return ResourceManager.GetString("ID_FormROIProperties_Width", resourceCulture);
            }
        }
        
        internal static string ID_FRETCalcParams_CantSave {
            get {
                return ResourceManager.GetString("ID_FRETCalcParams_CantSave", resourceCulture);
            }
        }
        
        internal static string ID_FRETCalcParams_SaveError {
            get {
                return ResourceManager.GetString("ID_FRETCalcParams_SaveError", resourceCulture);
            }
        }
        
        internal static string ID_ImageExportFilter_MsgBox_ToLarge {
            get {
                return ResourceManager.GetString("ID_ImageExportFilter_MsgBox_ToLarge", resourceCulture);
            }
        }
        
        internal static string ID_ImagePropertiesApply {
            get {
                return ResourceManager.GetString("ID_ImagePropertiesApply", resourceCulture);
            }
        }
        
        internal static string ID_ImagePropertiesClose {
            get {
                return ResourceManager.GetString("ID_ImagePropertiesClose", resourceCulture);
            }
        }
        
        internal static string ID_ImagePropertiesError {
            get {
                return ResourceManager.GetString("ID_ImagePropertiesError", resourceCulture);
            }
        }
        
        internal static string ID_ImagePropertiesInsert {
            get {
                return ResourceManager.GetString("ID_ImagePropertiesInsert", resourceCulture);
            }
        }
        
        internal static string ID_ImagePropertiesPrint {
            get {
                return ResourceManager.GetString("ID_ImagePropertiesPrint", resourceCulture);
            }
        }
        
        internal static string ID_ImagePropertiesSaveAs {
            get {
                return ResourceManager.GetString("ID_ImagePropertiesSaveAs", resourceCulture);
            }
        }
        
        internal static string ID_ImagePropertiesSaveError {
            get {
                return ResourceManager.GetString("ID_ImagePropertiesSaveError", resourceCulture);
            }
        }
        
        internal static string ID_ImagePropertiesTitle {
            get {
                return ResourceManager.GetString("ID_ImagePropertiesTitle", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_3dProj {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_3dProj", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_3dProjAve {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_3dProjAve", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_3dProjHCC {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_3dProjHCC", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_3dProjMax {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_3dProjMax", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_3dProjTrans {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_3dProjTrans", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_4PIDeconv {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_4PIDeconv", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Baseline {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Baseline", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Blur {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Blur", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Close {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Close", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Combine {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Combine", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Crop {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Crop", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Deblur3D {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Deblur3D", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Deblur3D_0 {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Deblur3D_0", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Deblur3D_1 {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Deblur3D_1", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Deblur3D_2 {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Deblur3D_2", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Deblur3D_3 {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Deblur3D_3", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Dilation {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Dilation", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_DyeSepAuto {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_DyeSepAuto", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_DyeSepManual {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_DyeSepManual", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_DyeSepSpectral {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_DyeSepSpectral", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Erosion {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Erosion", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_FRET {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_FRET", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_HighPass {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_HighPass", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_ImageAlignment {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_ImageAlignment", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Median {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Median", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Merge {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Merge", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_MotionSpy {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_MotionSpy", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Open {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Open", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_PhaseCorrection {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_PhaseCorrection", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_PSFGenerator {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_PSFGenerator", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Resize {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Resize", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Sharpen {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Sharpen", resourceCulture);
            }
        }
        
        internal static string ID_ImageSuffix_Topo {
            get {
                return ResourceManager.GetString("ID_ImageSuffix_Topo", resourceCulture);
            }
        }
        
        internal static string ID_ItemCollection_Column {
            get {
                return ResourceManager.GetString("ID_ItemCollection_Column", resourceCulture);
            }
        }
        
        internal static string ID_ItemCollection_Row {
            get {
                return ResourceManager.GetString("ID_ItemCollection_Row", resourceCulture);
            }
        }
        
        internal static string ID_LicenseLiveTimeChecker_ErrorMsg {
            get {
                return ResourceManager.GetString("ID_LicenseLiveTimeChecker_ErrorMsg", resourceCulture);
            }
        }
        
        internal static string ID_LicenseLiveTimeChecker_ExpirationTime {
            get {
                return ResourceManager.GetString("ID_LicenseLiveTimeChecker_ExpirationTime", resourceCulture);
            }
        }
        
        internal static string ID_LMSLicense_StickNotWorking {
            get {
                return ResourceManager.GetString("ID_LMSLicense_StickNotWorking", resourceCulture);
            }
        }
        
        internal static string ID_MainLicenseChecker_DecryptedString {
            get {
                return ResourceManager.GetString("ID_MainLicenseChecker_DecryptedString", resourceCulture);
            }
        }
        
        internal static string ID_MainLicenseChecker_MessageBox1 {
            get {
                return ResourceManager.GetString("ID_MainLicenseChecker_MessageBox1", resourceCulture);
            }
        }
        
        internal static string ID_MainLicenseChecker_MessageBox2 {
            get {
                return ResourceManager.GetString("ID_MainLicenseChecker_MessageBox2", resourceCulture);
            }
        }
        
        internal static string ID_MainLicenseChecker_MessageBox3 {
            get {
                return ResourceManager.GetString("ID_MainLicenseChecker_MessageBox3", resourceCulture);
            }
        }
        
        internal static string ID_Merge_Title {
            get {
                return ResourceManager.GetString("ID_Merge_Title", resourceCulture);
            }
        }
        
        internal static string ID_MODUL_CAPTION_WIDEFIELD_TRIGGER {
            get {
                return ResourceManager.GetString("ID_MODUL_CAPTION_WIDEFIELD_TRIGGER", resourceCulture);
            }
        }
        
        internal static string ID_Module_AdjustColour_AutoContrast {
            get {
                return ResourceManager.GetString("ID_Module_AdjustColour_AutoContrast", resourceCulture);
            }
        }
        
        internal static string ID_Module_AdjustColour_Brightness {
            get {
                return ResourceManager.GetString("ID_Module_AdjustColour_Brightness", resourceCulture);
            }
        }
        
        internal static string ID_Module_AdjustColour_Channel {
            get {
                return ResourceManager.GetString("ID_Module_AdjustColour_Channel", resourceCulture);
            }
        }
        
        internal static string ID_Module_AdjustColour_Channel2 {
            get {
                return ResourceManager.GetString("ID_Module_AdjustColour_Channel2", resourceCulture);
            }
        }
        
        internal static string ID_Module_AdjustColour_Contrast {
            get {
                return ResourceManager.GetString("ID_Module_AdjustColour_Contrast", resourceCulture);
            }
        }
        
        internal static string ID_Module_AdjustColour_Gamma {
            get {
                return ResourceManager.GetString("ID_Module_AdjustColour_Gamma", resourceCulture);
            }
        }
        
        internal static string ID_Module_AdjustColour_InvertIntensity {
            get {
                return ResourceManager.GetString("ID_Module_AdjustColour_InvertIntensity", resourceCulture);
            }
        }
        
        internal static string ID_Module_BackgroundSub_Background {
            get {
                return ResourceManager.GetString("ID_Module_BackgroundSub_Background", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_Every {
            get {
                return ResourceManager.GetString("ID_Module_Crop_Every", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_From {
            get {
                return ResourceManager.GetString("ID_Module_Crop_From", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_LambdaSel {
            get {
                return ResourceManager.GetString("ID_Module_Crop_LambdaSel", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_OtherSel {
            get {
                return ResourceManager.GetString("ID_Module_Crop_OtherSel", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_Pixel {
            get {
                return ResourceManager.GetString("ID_Module_Crop_Pixel", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_Position {
            get {
                return ResourceManager.GetString("ID_Module_Crop_Position", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_ResultSize {
            get {
                return ResourceManager.GetString("ID_Module_Crop_ResultSize", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_ROIOnly {
            get {
                return ResourceManager.GetString("ID_Module_Crop_ROIOnly", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_ROIRange {
            get {
                return ResourceManager.GetString("ID_Module_Crop_ROIRange", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_ROIRangeZ {
            get {
                return ResourceManager.GetString("ID_Module_Crop_ROIRangeZ", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_RotationSel {
            get {
                return ResourceManager.GetString("ID_Module_Crop_RotationSel", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_Select {
            get {
                return ResourceManager.GetString("ID_Module_Crop_Select", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_SetEnd {
            get {
                return ResourceManager.GetString("ID_Module_Crop_SetEnd", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_SetStart {
            get {
                return ResourceManager.GetString("ID_Module_Crop_SetStart", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_Times {
            get {
                return ResourceManager.GetString("ID_Module_Crop_Times", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_TimeSel {
            get {
                return ResourceManager.GetString("ID_Module_Crop_TimeSel", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_To {
            get {
                return ResourceManager.GetString("ID_Module_Crop_To", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_XYEvery {
            get {
                return ResourceManager.GetString("ID_Module_Crop_XYEvery", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_XZEvery {
            get {
                return ResourceManager.GetString("ID_Module_Crop_XZEvery", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_YSel {
            get {
                return ResourceManager.GetString("ID_Module_Crop_YSel", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_ZEvery {
            get {
                return ResourceManager.GetString("ID_Module_Crop_ZEvery", resourceCulture);
            }
        }
        
        internal static string ID_Module_Crop_ZStackSel {
            get {
                return ResourceManager.GetString("ID_Module_Crop_ZStackSel", resourceCulture);
            }
        }
        
        internal static string ID_Module_Deblur3D_Blind {
            get {
                return ResourceManager.GetString("ID_Module_Deblur3D_Blind", resourceCulture);
            }
        }
        
        internal static string ID_Module_Deblur3D_FasterProc {
            get {
                return ResourceManager.GetString("ID_Module_Deblur3D_FasterProc", resourceCulture);
            }
        }
        
        internal static string ID_Module_Deblur3D_GeneratePSF {
            get {
                return ResourceManager.GetString("ID_Module_Deblur3D_GeneratePSF", resourceCulture);
            }
        }
        
        internal static string ID_Module_Deblur3D_Method {
            get {
                return ResourceManager.GetString("ID_Module_Deblur3D_Method", resourceCulture);
            }
        }
        
        internal static string ID_Module_Deblur3D_NonBlind1 {
            get {
                return ResourceManager.GetString("ID_Module_Deblur3D_NonBlind1", resourceCulture);
            }
        }
        
        internal static string ID_Module_Deblur3D_NonBlind2 {
            get {
                return ResourceManager.GetString("ID_Module_Deblur3D_NonBlind2", resourceCulture);
            }
        }
        
        internal static string ID_Module_Deblur3D_NonBlind3 {
            get {
                return ResourceManager.GetString("ID_Module_Deblur3D_NonBlind3", resourceCulture);
            }
        }
        
        internal static string ID_Module_Deblur3D_NumIterations {
            get {
                return ResourceManager.GetString("ID_Module_Deblur3D_NumIterations", resourceCulture);
            }
        }
        
        internal static string ID_Module_Deblur3D_PSF {
            get {
                return ResourceManager.GetString("ID_Module_Deblur3D_PSF", resourceCulture);
            }
        }
        
        internal static string ID_Module_Deblur3D_RefInd {
            get {
                return ResourceManager.GetString("ID_Module_Deblur3D_RefInd", resourceCulture);
            }
        }
        
        internal static string ID_Module_Deblur3D_SetPSF {
            get {
                return ResourceManager.GetString("ID_Module_Deblur3D_SetPSF", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSep_Add {
            get {
                return ResourceManager.GetString("ID_Module_DyeSep_Add", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSep_Clear {
            get {
                return ResourceManager.GetString("ID_Module_DyeSep_Clear", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSep_ClearAll {
            get {
                return ResourceManager.GetString("ID_Module_DyeSep_ClearAll", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSep_MeasArea {
            get {
                return ResourceManager.GetString("ID_Module_DyeSep_MeasArea", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSep_ROI {
            get {
                return ResourceManager.GetString("ID_Module_DyeSep_ROI", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSep_ROIs {
            get {
                return ResourceManager.GetString("ID_Module_DyeSep_ROIs", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSep_UseRef {
            get {
                return ResourceManager.GetString("ID_Module_DyeSep_UseRef", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSep_Voxels {
            get {
                return ResourceManager.GetString("ID_Module_DyeSep_Voxels", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepChannel_Add {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepChannel_Add", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepChannel_Clear {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepChannel_Clear", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepChannel_ClearAll {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepChannel_ClearAll", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepChannel_MeasurementArea {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepChannel_MeasurementArea", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepChannel_MeasurementROIs {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepChannel_MeasurementROIs", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepChannel_UseReferences {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepChannel_UseReferences", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepChannel_Voxels {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepChannel_Voxels", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepFunctions_AllChannels {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepFunctions_AllChannels", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepFunctions_Apply {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepFunctions_Apply", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepFunctions_Edit {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepFunctions_Edit", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepFunctions_PerChannel {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepFunctions_PerChannel", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepFunctions_Rescale {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepFunctions_Rescale", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepFunctions_Undo {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepFunctions_Undo", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepSpectral_Add {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepSpectral_Add", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepSpectral_Area {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepSpectral_Area", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepSpectral_Remove {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepSpectral_Remove", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepSpectral_Save {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepSpectral_Save", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepSpectral_Spectrum {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepSpectral_Spectrum", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepSpectral_Voxels {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepSpectral_Voxels", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepUserDef_Dyes {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepUserDef_Dyes", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepUserDef_Manual {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepUserDef_Manual", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepUserDef_Method {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepUserDef_Method", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepUserDef_Strong {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepUserDef_Strong", resourceCulture);
            }
        }
        
        internal static string ID_Module_DyeSepUserDef_Weak {
            get {
                return ResourceManager.GetString("ID_Module_DyeSepUserDef_Weak", resourceCulture);
            }
        }
        
        internal static string ID_Module_FluoWF_Lamp {
            get {
                return ResourceManager.GetString("ID_Module_FluoWF_Lamp", resourceCulture);
            }
        }
        
        internal static string ID_Module_FluoWF_LightSource {
            get {
                return ResourceManager.GetString("ID_Module_FluoWF_LightSource", resourceCulture);
            }
        }
        
        internal static string ID_Module_FluoWF_LinkTIRF {
            get {
                return ResourceManager.GetString("ID_Module_FluoWF_LinkTIRF", resourceCulture);
            }
        }
        
        internal static string ID_Module_FluoWF_TIRFLaser {
            get {
                return ResourceManager.GetString("ID_Module_FluoWF_TIRFLaser", resourceCulture);
            }
        }
        
        internal static string ID_Module_FRET_Accept {
            get {
                return ResourceManager.GetString("ID_Module_FRET_Accept", resourceCulture);
            }
        }
        
        internal static string ID_Module_FRETApp_MeanInt {
            get {
                return ResourceManager.GetString("ID_Module_FRETApp_MeanInt", resourceCulture);
            }
        }
        
        internal static string ID_Module_FRETCalc_AcceptorBG {
            get {
                return ResourceManager.GetString("ID_Module_FRETCalc_AcceptorBG", resourceCulture);
            }
        }
        
        internal static string ID_Module_FRETCalc_AcceptorSignal {
            get {
                return ResourceManager.GetString("ID_Module_FRETCalc_AcceptorSignal", resourceCulture);
            }
        }
    }
}
