namespace ResLibrary {
    internal partial class Resources {
        
        internal static string ID_ConfigModuleStage_LabelStageOverlapY {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_LabelStageOverlapY", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleStage_LabelTileScanMapOrder {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_LabelTileScanMapOrder", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleStage_LabelTileScanOverlap {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_LabelTileScanOverlap", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleStage_MessageBox {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_MessageBox", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleStage_MessageRange {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_MessageRange", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleStage_PanelTileScanAxes {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_PanelTileScanAxes", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleStage_RadioButtonBiDir {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_RadioButtonBiDir", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleStage_RadioButtonUniDir {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_RadioButtonUniDir", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleSTED_Alignment_ButtonText {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSTED_Alignment_ButtonText", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleSTED_Alignment_Caption {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSTED_Alignment_Caption", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleSTED_BeamAlignment_ButtonText {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSTED_BeamAlignment_ButtonText", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleSTED_Caption {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSTED_Caption", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleSTED_DelayTime_ButtonText {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSTED_DelayTime_ButtonText", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleSTED_DelayTime_Caption {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSTED_DelayTime_Caption", resourceCulture);
            }
        }        

        internal static string ID_ConfigModuleSTED_DelayTime_Label {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSTED_DelayTime_Label", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleSTED_IncouplingFilter_Caption {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSTED_IncouplingFilter_Caption", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleSTED_IncouplingFilter_Label {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSTED_IncouplingFilter_Label", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleSTED_MessageBox1_Part1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSTED_MessageBox1_Part1", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleSTED_MessageBox1_Part2 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSTED_MessageBox1_Part2", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleSTED_MessageBox2 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSTED_MessageBox2", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleSTED_PixelSize_Caption {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSTED_PixelSize_Caption", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleSTED_PixelSize_LabelDesc {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSTED_PixelSize_LabelDesc", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleSTED_PixelSize_LabelUnit {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSTED_PixelSize_LabelUnit", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleSuperZ_Caption {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSuperZ_Caption", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleSuperZ_HWIdentifier {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSuperZ_HWIdentifier", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleSuperZ_MessageBox1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSuperZ_MessageBox1", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleSuperZ_ModuleSuperZ {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSuperZ_ModuleSuperZ", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleSuperZ_RadioButtonWholeRange {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSuperZ_RadioButtonWholeRange", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleSuperZ_RestrictedRange {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSuperZ_RestrictedRange", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleSuperZ_Unit {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSuperZ_Unit", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleSystem_ButtonExplorer {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSystem_ButtonExplorer", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleSystem_HWIdentifier {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSystem_HWIdentifier", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_ButtonAlignment {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_ButtonAlignment", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_ButtonEnableCollimator {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_ButtonEnableCollimator", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_Caption {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_Caption", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_FWDescription {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_FWDescription", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_HWIdentifier {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_HWIdentifier", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_LabelDescription1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_LabelDescription1", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_LabelDescription1_1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_LabelDescription1_1", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_LabelDescription1_2 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_LabelDescription1_2", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_LabelDescription1_3 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_LabelDescription1_3", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_LabelDescription1_4 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_LabelDescription1_4", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_LabelDescription1_5 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_LabelDescription1_5", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_LabelDescription2 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_LabelDescription2", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleTIRF_LabelDescription3 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_LabelDescription3", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_LabelDescription4 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_LabelDescription4", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_LabelDescription5 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_LabelDescription5", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleTIRF_LabelWorking1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_LabelWorking1", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_LabelWorking2 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_LabelWorking2", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_LabelWorking3 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_LabelWorking3", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleTIRF_LabelWorking4 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_LabelWorking4", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_LabelWorking5 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_LabelWorking5", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_PanelCollimator {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_PanelCollimator", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleTIRF_PanelDescription {
            get {
                return ResourceManager.GetString("ID_ConfigModuleTIRF_PanelDescription", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleUser_ButtonChangeUSBStick_Logoff {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_ButtonChangeUSBStick_Logoff", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleUser_ButtonChangeUSBStick_Logon {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_ButtonChangeUSBStick_Logon", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleUser_ButtonCreateUSBUser1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_ButtonCreateUSBUser1", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleUser_ButtonCreateUSBUser2 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_ButtonCreateUSBUser2", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleUser_ButtonLicense {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_ButtonLicense", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleUser_Caption {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_Caption", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleUser_FWIdentifier {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_FWIdentifier", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleUser_HWDescription {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_HWDescription", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleUser_HWIdentifier {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_HWIdentifier", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleUser_LabelLanguage {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_LabelLanguage", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleUser_LabelOptionalMessageBox {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_LabelOptionalMessageBox", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleUser_MessageBox1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_MessageBox1", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleUser_MessageBox2 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_MessageBox2", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleUser_MessageBox3 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_MessageBox3", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleUser_MessageBox4 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_MessageBox4", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleUser_PanelDiversion {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_PanelDiversion", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleUser_PanelLicense {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_PanelLicense", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleUser_PanelManualMicOptions {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_PanelManualMicOptions", resourceCulture);
            }
        }

        internal static string ID_ConfigModuleUser_RadioButtonDiversionFree {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_RadioButtonDiversionFree", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleUser_RadioButtonDiversionNone {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_RadioButtonDiversionNone", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleUser_RadioButtonDiversionUSB {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_RadioButtonDiversionUSB", resourceCulture);
            }
        }
        
        internal static string ID_ConfigModuleUser_RadioButtonDiversionWinNT {
            get {
                return ResourceManager.GetString("ID_ConfigModuleUser_RadioButtonDiversionWinNT", resourceCulture);
            }
        }
        
        internal static string ID_ConfirmSaveOnClose {
            get {
                return ResourceManager.GetString("ID_ConfirmSaveOnClose", resourceCulture);
            }
        }

        internal static string ID_COPYRIGHT {
            get {
                return ResourceManager.GetString("ID_COPYRIGHT", resourceCulture);
            }
        }
        
        internal static string ID_Crop {
            get {
                return ResourceManager.GetString("ID_Crop", resourceCulture);
            }
        }
        
        internal static string ID_CropTool_AnnFailed {
            get {
                return ResourceManager.GetString("ID_CropTool_AnnFailed", resourceCulture);
            }
        }

        internal static string ID_Deblur {
            get {
                return ResourceManager.GetString("ID_Deblur", resourceCulture);
            }
        }
        
        internal static string ID_Deblur_Batch {
            get {
                return ResourceManager.GetString("ID_Deblur_Batch", resourceCulture);
            }
        }
        
        internal static string ID_Deblur_Batch_List {
            get {
                return ResourceManager.GetString("ID_Deblur_Batch_List", resourceCulture);
            }
        }
        
        internal static string ID_Deblur_Batch_Submit {
            get {
                return ResourceManager.GetString("ID_Deblur_Batch_Submit", resourceCulture);
            }
        }

        internal static string ID_Deblur_Interactive_InverseFilter {
            get {
                return ResourceManager.GetString("ID_Deblur_Interactive_InverseFilter", resourceCulture);
            }
        }
        
        internal static string ID_Deblur_Method {
            get {
                return ResourceManager.GetString("ID_Deblur_Method", resourceCulture);
            }
        }
        
        internal static string ID_Deblur_PSF {
            get {
                return ResourceManager.GetString("ID_Deblur_PSF", resourceCulture);
            }
        }
        
        internal static string ID_Deblur_PSF_Generate {
            get {
                return ResourceManager.GetString("ID_Deblur_PSF_Generate", resourceCulture);
            }
        }
        
        internal static string ID_Deblur_PSF_Select {
            get {
                return ResourceManager.GetString("ID_Deblur_PSF_Select", resourceCulture);
            }
        }

        internal static string ID_DeblurSettings_CantLoad {
            get {
                return ResourceManager.GetString("ID_DeblurSettings_CantLoad", resourceCulture);
            }
        }

        internal static string ID_DeblurSettings_LoadError {
            get {
                return ResourceManager.GetString("ID_DeblurSettings_LoadError", resourceCulture);
            }
        }
        
        internal static string ID_Delete_Title {
            get {
                return ResourceManager.GetString("ID_Delete_Title", resourceCulture);
            }
        }
        
        internal static string ID_DeleteConfirm {
            get {
                return ResourceManager.GetString("ID_DeleteConfirm", resourceCulture);
            }
        }
        
        internal static string ID_Dialog_SelectPSFs_Cancel {
            get {
                return ResourceManager.GetString("ID_Dialog_SelectPSFs_Cancel", resourceCulture);
            }
        }
        
        internal static string ID_Dialog_SelectPSFs_OK {
            get {
                return ResourceManager.GetString("ID_Dialog_SelectPSFs_OK", resourceCulture);
            }
        }
        
        internal static string ID_Dialog_SelectPSFs_Title {
            get {
                return ResourceManager.GetString("ID_Dialog_SelectPSFs_Title", resourceCulture);
            }
        }
        
        internal static string ID_DlgDyeSepMatrix_Text {
            get {
                return ResourceManager.GetString("ID_DlgDyeSepMatrix_Text", resourceCulture);
            }
        }
        
        internal static string ID_DyeRepository_MessageBox_Caption {
            get {
                return ResourceManager.GetString("ID_DyeRepository_MessageBox_Caption", resourceCulture);
            }
        }
        
        internal static string ID_DyeRepository_MessageBox1_Part1 {
            get {
                return ResourceManager.GetString("ID_DyeRepository_MessageBox1_Part1", resourceCulture);
            }
        }
        
        internal static string ID_DyeRepository_MessageBox1_Part2 {
            get {
                return ResourceManager.GetString("ID_DyeRepository_MessageBox1_Part2", resourceCulture);
            }
        }
        
        internal static string ID_DyeRepository_MessageBox2 {
            get {
                return ResourceManager.GetString("ID_DyeRepository_MessageBox2", resourceCulture);
            }
        }
        
        internal static string ID_Error_Title {
            get {
                return ResourceManager.GetString("ID_Error_Title", resourceCulture);
            }
        }
        
        internal static string ID_Experiment_Rename_Error1 {
            get {
                return ResourceManager.GetString("ID_Experiment_Rename_Error1", resourceCulture);
            }
        }
        
        internal static string ID_Experiment_Rename_Error2 {
            get {
                return ResourceManager.GetString("ID_Experiment_Rename_Error2", resourceCulture);
            }
        }
        
        internal static string ID_Experiment_Rename_Title {
            get {
                return ResourceManager.GetString("ID_Experiment_Rename_Title", resourceCulture);
            }
        }
        
        internal static string ID_Export_Avi_Dlg_Name {
            get {
                return ResourceManager.GetString("ID_Export_Avi_Dlg_Name", resourceCulture);
            }
        }
        
        internal static string ID_Export_Browse {
            get {
                return ResourceManager.GetString("ID_Export_Browse", resourceCulture);
            }
        }

        internal static string ID_Export_Browse1 {
            get {
                return ResourceManager.GetString("ID_Export_Browse1", resourceCulture);
            }
        }

        internal static string ID_Export_Compression {
            get {
                return ResourceManager.GetString("ID_Export_Compression", resourceCulture);
            }
        }
        
        internal static string ID_Export_Destination_FileName {
            get {
                return ResourceManager.GetString("ID_Export_Destination_FileName", resourceCulture);
            }
        }
        
        internal static string ID_Export_Destination_Folder {
            get {
                return ResourceManager.GetString("ID_Export_Destination_Folder", resourceCulture);
            }
        }

        internal static string ID_Export_File_Error {
            get {
                return ResourceManager.GetString("ID_Export_File_Error", resourceCulture);
            }
        }
        
        internal static string ID_Export_File_Error_Title {
            get {
                return ResourceManager.GetString("ID_Export_File_Error_Title", resourceCulture);
            }
        }

        internal static string ID_Export_File_Error_Title1 {
            get {
                return ResourceManager.GetString("ID_Export_File_Error_Title1", resourceCulture);
            }
        }
        
        internal static string ID_Export_File_Open_Error {
            get {
                return ResourceManager.GetString("ID_Export_File_Open_Error", resourceCulture);
            }
        }
        
        internal static string ID_Export_File_Open_Error1 {
            get {
                return ResourceManager.GetString("ID_Export_File_Open_Error1", resourceCulture);
            }
        }
        
        internal static string ID_Export_File_Too_Large {
            get {
                return ResourceManager.GetString("ID_Export_File_Too_Large", resourceCulture);
            }
        }
        
        internal static string ID_Export_Frame_Rate {
            get {
                return ResourceManager.GetString("ID_Export_Frame_Rate", resourceCulture);
            }
        }
        
        internal static string ID_Export_Image_Dlg_Name {
            get {
                return ResourceManager.GetString("ID_Export_Image_Dlg_Name", resourceCulture);
            }
        }
        
        internal static string ID_Export_Image_Dlg_Name1 {
            get {
                return ResourceManager.GetString("ID_Export_Image_Dlg_Name1", resourceCulture);
            }
        }

        internal static string ID_Export_Image_Info {
            get {
                return ResourceManager.GetString("ID_Export_Image_Info", resourceCulture);
            }
        }
        
        internal static string ID_Export_Image_Overlay_Channels {
            get {
                return ResourceManager.GetString("ID_Export_Image_Overlay_Channels", resourceCulture);
            }
        }
        
        internal static string ID_Export_Image_Use_Directories {
            get {
                return ResourceManager.GetString("ID_Export_Image_Use_Directories", resourceCulture);
            }
        }
        
        internal static string ID_Export_Quality_Label {
            get {
                return ResourceManager.GetString("ID_Export_Quality_Label", resourceCulture);
            }
        }
        
        internal static string ID_Export_Source_Information {
            get {
                return ResourceManager.GetString("ID_Export_Source_Information", resourceCulture);
            }
        }
        
        internal static string ID_ExportAnnotateBotLeft {
            get {
                return ResourceManager.GetString("ID_ExportAnnotateBotLeft", resourceCulture);
            }
        }
        
        internal static string ID_ExportAnnotateBotMid {
            get {
                return ResourceManager.GetString("ID_ExportAnnotateBotMid", resourceCulture);
            }
        }
        
        internal static string ID_ExportAnnotateBotRight {
            get {
                return ResourceManager.GetString("ID_ExportAnnotateBotRight", resourceCulture);
            }
        }
        
        internal static string ID_ExportAnnotateConfigTitle {
            get {
                return ResourceManager.GetString("ID_ExportAnnotateConfigTitle", resourceCulture);
            }
        }
        
        internal static string ID_ExportAnnotateSelectPos {
            get {
                return ResourceManager.GetString("ID_ExportAnnotateSelectPos", resourceCulture);
            }
        }
        
        internal static string ID_ExportAnnotateSetColour {
            get {
                return ResourceManager.GetString("ID_ExportAnnotateSetColour", resourceCulture);
            }
        }
        
        internal static string ID_ExportAnnotateTopLeft {
            get {
                return ResourceManager.GetString("ID_ExportAnnotateTopLeft", resourceCulture);
            }
        }
        
        internal static string ID_ExportAnnotateTopMid {
            get {
                return ResourceManager.GetString("ID_ExportAnnotateTopMid", resourceCulture);
            }
        }
        
        internal static string ID_ExportAnnotateTopRight {
            get {
                return ResourceManager.GetString("ID_ExportAnnotateTopRight", resourceCulture);
            }
        }

        internal static string ID_ExportAviRateError {
            get {
                return ResourceManager.GetString("ID_ExportAviRateError", resourceCulture);
            }
        }
        
        internal static string ID_ExportDimension {
            get {
                return ResourceManager.GetString("ID_ExportDimension", resourceCulture);
            }
        }
        
        internal static string ID_ExportImageUseStoredAnnotations {
            get {
                return ResourceManager.GetString("ID_ExportImageUseStoredAnnotations", resourceCulture);
            }
        }
        
        internal static string ID_ExportMicronMarker {
            get {
                return ResourceManager.GetString("ID_ExportMicronMarker", resourceCulture);
            }
        }
        
        internal static string ID_ExportQuickAnnots {
            get {
                return ResourceManager.GetString("ID_ExportQuickAnnots", resourceCulture);
            }
        }
        
        internal static string ID_ExportRelativeTime {
            get {
                return ResourceManager.GetString("ID_ExportRelativeTime", resourceCulture);
            }
        }
        
        internal static string ID_ExportTimestamp {
            get {
                return ResourceManager.GetString("ID_ExportTimestamp", resourceCulture);
            }
        }
        
        internal static string ID_Fluorochrome_ContextMenu_Delete {
            get {
                return ResourceManager.GetString("ID_Fluorochrome_ContextMenu_Delete", resourceCulture);
            }
        }
        
        internal static string ID_Fluorochrome_ContextMenu_MoveTo {
            get {
                return ResourceManager.GetString("ID_Fluorochrome_ContextMenu_MoveTo", resourceCulture);
            }
        }

        internal static string ID_Fluorochrome_ContextMenu_Properties {
            get {
                return ResourceManager.GetString("ID_Fluorochrome_ContextMenu_Properties", resourceCulture);
            }
        }

        internal static string ID_Fluorochrome_ContextMenu_Remove {
            get {
                return ResourceManager.GetString("ID_Fluorochrome_ContextMenu_Remove", resourceCulture);
            }
        }
        
        internal static string ID_Fluorochrome_ContextMenu_RFCnotset {
            get {
                return ResourceManager.GetString("ID_Fluorochrome_ContextMenu_RFCnotset", resourceCulture);
            }
        }

        internal static string ID_Fluorochrome_ContextMenu_RFCset {
            get {
                return ResourceManager.GetString("ID_Fluorochrome_ContextMenu_RFCset", resourceCulture);
            }
        }

        internal static string ID_Fluorochrome_ContextMenu_Save {
            get {
                return ResourceManager.GetString("ID_Fluorochrome_ContextMenu_Save", resourceCulture);
            }
        }
        
        internal static string ID_Fluorochrome_ContextMenu_ZPos {
            get {
                return ResourceManager.GetString("ID_Fluorochrome_ContextMenu_ZPos", resourceCulture);
            }
        }
        
        internal static string ID_Form_DialogDyeSepMatrix_Caption {
            get {
                return ResourceManager.GetString("ID_Form_DialogDyeSepMatrix_Caption", resourceCulture);
            }
        }
        
        internal static string ID_Form_DialogDyeSepMatrix_ColumnHeader {
            get {
                return ResourceManager.GetString("ID_Form_DialogDyeSepMatrix_ColumnHeader", resourceCulture);
            }
        }
        
        internal static string ID_Form_DialogDyesepMatrix_ErrorCaption {
            get {
                return ResourceManager.GetString("ID_Form_DialogDyesepMatrix_ErrorCaption", resourceCulture);
            }
        }
        
        internal static string ID_Form_DialogDyeSepMatrix_ErrorMessage {
            get {
                return ResourceManager.GetString("ID_Form_DialogDyeSepMatrix_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string ID_Form_DialogDyesepMatrix_IncompaitbleError {
            get {
                return ResourceManager.GetString("ID_Form_DialogDyesepMatrix_IncompaitbleError", resourceCulture);
            }
        }

        internal static string ID_Form_DialogDyesepMatrix_InvalidFileError {
            get {
                return ResourceManager.GetString("ID_Form_DialogDyesepMatrix_InvalidFileError", resourceCulture);
            }
        }

        internal static string ID_Form_DialogDyeSepMatrix_Load {
            get {
                return ResourceManager.GetString("ID_Form_DialogDyeSepMatrix_Load", resourceCulture);
            }
        }
        
        internal static string ID_Form_DialogDyeSepMatrix_Matrix {
            get {
                return ResourceManager.GetString("ID_Form_DialogDyeSepMatrix_Matrix", resourceCulture);
            }
        }
        
        internal static string ID_Form_DialogDyeSepMatrix_ResetMatrix {
            get {
                return ResourceManager.GetString("ID_Form_DialogDyeSepMatrix_ResetMatrix", resourceCulture);
            }
        }
        
        internal static string ID_Form_DialogDyesepMatrix_RootNode {
            get {
                return ResourceManager.GetString("ID_Form_DialogDyesepMatrix_RootNode", resourceCulture);
            }
        }
        
        internal static string ID_Form_DialogDyeSepMatrix_RowHeader {
            get {
                return ResourceManager.GetString("ID_Form_DialogDyeSepMatrix_RowHeader", resourceCulture);
            }
        }
        
        internal static string ID_Form_DialogDyeSepMatrix_Save {
            get {
                return ResourceManager.GetString("ID_Form_DialogDyeSepMatrix_Save", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_Cancel {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_Cancel", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_Colour {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_Colour", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_Date {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_Date", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_DateFormat {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_DateFormat", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_DateOnly {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_DateOnly", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_DateTime {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_DateTime", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_DateTimeFormat {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_DateTimeFormat", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_ErrMsg1 {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_ErrMsg1", resourceCulture);
            }
        }
        
        internal static string ID_FormAnnDate_ErrMsg2 {
            get {
                return ResourceManager.GetString("ID_FormAnnDate_ErrMsg2", resourceCulture);
            }
        }
    }
}
