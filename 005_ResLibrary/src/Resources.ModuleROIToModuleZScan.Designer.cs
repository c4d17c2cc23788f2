namespace ResLibrary {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {
        
        /// <summary>
        ///   Sortierungen
        /// </summary>
        internal static string ID_ModuleROISortSelection {
            get {
                return ResourceManager.GetString("ID_ModuleROISortSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Scharf
        /// </summary>
        internal static string ID_ModuleScanButtons_BestFocus {
            get {
                return ResourceManager.GetString("ID_ModuleScanButtons_BestFocus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Caption of Capture-Button
        /// </summary>
        internal static string ID_ModuleScanButtons_Capture {
            get {
                return ResourceManager.GetString("ID_ModuleScanButtons_Capture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Caption of Live-Mode-Button
        /// </summary>
        internal static string ID_ModuleScanButtons_Live {
            get {
                return ResourceManager.GetString("ID_ModuleScanButtons_Live", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Caption of Captrue-Button
        /// </summary>
        internal static string ID_ModuleScanButtons_Start {
            get {
                return ResourceManager.GetString("ID_ModuleScanButtons_Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Caption of Captrue-Button
        /// </summary>
        internal static string ID_ModuleScanButtons_Stop {
            get {
                return ResourceManager.GetString("ID_ModuleScanButtons_Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Header for the control.
        /// </summary>
        internal static string ID_ModuleScanMode_Caption {
            get {
                return ResourceManager.GetString("ID_ModuleScanMode_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Caption of the Module.
        /// </summary>
        internal static string ID_ModuleScanProgress_Caption {
            get {
                return ResourceManager.GetString("ID_ModuleScanProgress_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Binäre Ausgabe:
        /// </summary>
        internal static string ID_ModuleSeedingFilterSettings_BinaryOutput {
            get {
                return ResourceManager.GetString("ID_ModuleSeedingFilterSettings_BinaryOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Optionen
        /// </summary>
        internal static string ID_ModuleSeedingFilterSettings_Options {
            get {
                return ResourceManager.GetString("ID_ModuleSeedingFilterSettings_Options", resourceCulture);
            }
        }
        
        /// <summary>
        ///   SeedingPunkt
        /// </summary>
        internal static string ID_ModuleSeedingFilterSettings_SeedingPoint {
            get {
                return ResourceManager.GetString("ID_ModuleSeedingFilterSettings_SeedingPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Frames.
        /// </summary>
        internal static string ID_ModuleSequentialScan_BetweenFrames {
            get {
                return ResourceManager.GetString("ID_ModuleSequentialScan_BetweenFrames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lines.
        /// </summary>
        internal static string ID_ModuleSequentialScan_BetweenLines {
            get {
                return ResourceManager.GetString("ID_ModuleSequentialScan_BetweenLines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Stacks.
        /// </summary>
        internal static string ID_ModuleSequentialScan_BetweenStacks {
            get {
                return ResourceManager.GetString("ID_ModuleSequentialScan_BetweenStacks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sequential Scan Parameters
        /// </summary>
        internal static string ID_ModuleSequentialScan_Caption {
            get {
                return ResourceManager.GetString("ID_ModuleSequentialScan_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Scanning between
        /// </summary>
        internal static string ID_ModuleSequentialScan_Parameter {
            get {
                return ResourceManager.GetString("ID_ModuleSequentialScan_Parameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   On
        /// </summary>
        internal static string ID_ModuleSetupBeampath_AOBS {
            get {
                return ResourceManager.GetString("ID_ModuleSetupBeampath_AOBS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Reflector Module
        /// </summary>
        internal static string ID_ModuleSetupBeampath_Caption {
            get {
                return ResourceManager.GetString("ID_ModuleSetupBeampath_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Filter-Wheel
        /// </summary>
        internal static string ID_ModuleSetupBeampath_ExtDetWheel {
            get {
                return ResourceManager.GetString("ID_ModuleSetupBeampath_ExtDetWheel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FCS FW-Cube
        /// </summary>
        internal static string ID_ModuleSetupBeampath_FcsFW {
            get {
                return ResourceManager.GetString("ID_ModuleSetupBeampath_FcsFW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Aux ControlDevice
        /// </summary>
        internal static string ID_ModuleSetupBeampath_MicCtrl {
            get {
                return ResourceManager.GetString("ID_ModuleSetupBeampath_MicCtrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Multi-Ports
        /// </summary>
        internal static string ID_ModuleSetupBeampath_MultiPort {
            get {
                return ResourceManager.GetString("ID_ModuleSetupBeampath_MultiPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Objectives
        /// </summary>
        internal static string ID_ModuleSetupBeampath_Objectives {
            get {
                return ResourceManager.GetString("ID_ModuleSetupBeampath_Objectives", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Polarisation-Wheel
        /// </summary>
        internal static string ID_ModuleSetupBeampath_PolWheel {
            get {
                return ResourceManager.GetString("ID_ModuleSetupBeampath_PolWheel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UV-Lens
        /// </summary>
        internal static string ID_ModuleSetupBeampath_UVLens {
            get {
                return ResourceManager.GetString("ID_ModuleSetupBeampath_UVLens", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FRET
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_ActivateFretMode {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_ActivateFretMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Activate FocusCorrection
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_ActivateRFC {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_ActivateRFC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sensor and Shutter combinations allow for simultaneous acquisition.
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_CanDoOverlap {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_CanDoOverlap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Simultaneous acquisition is not possible because there are no suitable Sensor/Shutter combinations available.
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_CanNotDoOverlap {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_CanNotDoOverlap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Widefield Settings
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Caption {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Close shutter
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_CloseShutter {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_CloseShutter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Each image
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Each_Image {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Each_Image", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Each sequence
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Each_Sequence {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Each_Sequence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Exposure
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Exposure {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Exposure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Focus Correction
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_FocusCorrection {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_FocusCorrection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lambda-Z Map: [{0}]
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_LambdaZ {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_LambdaZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lamp Unit
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_LampUnit {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_LampUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Scan across multiple focal positions and combine sections in Z
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_MultiFocus {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_MultiFocus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [no]
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_No_Shutter {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_No_Shutter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   A channel in the "at same time" group is exposed to external light.
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_OverlapModeReason1 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_OverlapModeReason1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Channel acquisition is defined sequentially.
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_OverlapModeReason2 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_OverlapModeReason2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Change of light intensity possible in between channels prevents overlap.
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_OverlapModeReason3 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_OverlapModeReason3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Change Magnification in between channels prevents overlap.
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_OverlapModeReason4 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_OverlapModeReason4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No suitable sensor/shutter/mode combination available
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_OverlapModeReason5 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_OverlapModeReason5", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - FRAP device is not recognized or inaccessible.
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason1 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason1", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - confocal scan devices are active
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason10 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason10", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - operation with more than one channel requested
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason11 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason11", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - high dynamic range is desired
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason12 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason12", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - the sensor does not support external light control
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason13 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason13", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - the sensor does not support acquiring a sequence
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason14 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason14", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - channels are used in an unsuitable order
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason15 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason15", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - Focus Correction ist activated and no puddle has been recognized
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason17 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason17", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - LSM ist used for scan activation
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason18 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason18", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - some modules with higher priority want widefield off
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason2 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason2", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - this is a TIRF setup, but not in TIRF mode
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason3 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason3", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - fluorescence and YFP Crosstalk are both checked in the detection settings   
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason4 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason4", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - acquisition is in multi-focus mode
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason5 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason5", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - ExperimentSetting FRET is activated
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason6 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason6", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - widefield is used for photomanipulation
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason7 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason7", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - the lamp is off
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason8 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason8", resourceCulture);
            }
        }
        
        /// <summary>
        ///    - simultanaeous acquisition is desired
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Reason9 {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Reason9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   A channel in the "at same time" group has tunable light intensity.
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_SameIntensity {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_SameIntensity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   A channel in the "at same time" group has a tunable zoom setting.
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_SameZoom {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_SameZoom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sequencer can control acquisition of an image sequence.
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_SequencerCanControl {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_SequencerCanControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sequencer cannot control acquisition of an image sequence.
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_SequencerCannotControl {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_SequencerCannotControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Shutter
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_Shutter {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_Shutter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Scan across multiple focal positions and deliver Z stack
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_StackFlow {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_StackFlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   TIRF Config
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_TIRFConfig {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_TIRFConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Auto
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_TIRFModeAuto {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_TIRFModeAuto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Expert
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_TIRFModeExpert {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_TIRFModeExpert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Turn off lamp
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_TurnOffLamp {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_TurnOffLamp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Use sequencer board and LVDS in
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_UseSequencerBoard {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_UseSequencerBoard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Use sequencer board timestamps
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_UseSequencerTimestamps {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_UseSequencerTimestamps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Z-Lambda Map: [{0}]
        /// </summary>
        internal static string ID_ModuleSetupExpSettingsWF_ZLambda {
            get {
                return ResourceManager.GetString("ID_ModuleSetupExpSettingsWF_ZLambda", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lines bidirectional
        /// </summary>
        internal static string ID_ModuleSetupImageParams_BiDirX {
            get {
                return ResourceManager.GetString("ID_ModuleSetupImageParams_BiDirX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Frames bidirectional
        /// </summary>
        internal static string ID_ModuleSetupImageParams_BiDirY {
            get {
                return ResourceManager.GetString("ID_ModuleSetupImageParams_BiDirY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Burst Mode
        /// </summary>
        internal static string ID_ModuleSetupImageParams_BurstMode {
            get {
                return ResourceManager.GetString("ID_ModuleSetupImageParams_BurstMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Imaging Parameters
        /// </summary>
        internal static string ID_ModuleSetupImageParams_Caption {
            get {
                return ResourceManager.GetString("ID_ModuleSetupImageParams_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lines shift
        /// </summary>
        internal static string ID_ModuleSetupImageParams_PhaseCorX {
            get {
                return ResourceManager.GetString("ID_ModuleSetupImageParams_PhaseCorX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Frames shift
        /// </summary>
        internal static string ID_ModuleSetupImageParams_PhaseCorY {
            get {
                return ResourceManager.GetString("ID_ModuleSetupImageParams_PhaseCorY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BF-Lamp
        /// </summary>
        internal static string ID_ModuleSetupMicSettings_BFLamp {
            get {
                return ResourceManager.GetString("ID_ModuleSetupMicSettings_BFLamp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Diaphragm(s)
        /// </summary>
        internal static string ID_ModuleSetupMicSettings_Diaphragms {
            get {
                return ResourceManager.GetString("ID_ModuleSetupMicSettings_Diaphragms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Magn (Underview)
        /// </summary>
        internal static string ID_ModuleSetupMicSettings_Magnification {
            get {
                return ResourceManager.GetString("ID_ModuleSetupMicSettings_Magnification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Objective
        /// </summary>
        internal static string ID_ModuleSetupMicSettings_Objectives {
            get {
                return ResourceManager.GetString("ID_ModuleSetupMicSettings_Objectives", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Widefield Microscope Settings
        /// </summary>
        internal static string ID_ModuleSetupMicSettingsWF_Caption {
            get {
                return ResourceManager.GetString("ID_ModuleSetupMicSettingsWF_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Airy
        /// </summary>
        internal static string ID_ModuleSetupQuality_Airy {
            get {
                return ResourceManager.GetString("ID_ModuleSetupQuality_Airy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Auto Gain
        /// </summary>
        internal static string ID_ModuleSetupQuality_AutoGain {
            get {
                return ResourceManager.GetString("ID_ModuleSetupQuality_AutoGain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Bit Depth
        /// </summary>
        internal static string ID_ModuleSetupQuality_Bit {
            get {
                return ResourceManager.GetString("ID_ModuleSetupQuality_Bit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Imaging Setup
        /// </summary>
        internal static string ID_ModuleSetupQuality_Caption {
            get {
                return ResourceManager.GetString("ID_ModuleSetupQuality_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Frames
        /// </summary>
        internal static string ID_ModuleSetupQuality_FrameAccu {
            get {
                return ResourceManager.GetString("ID_ModuleSetupQuality_FrameAccu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Frame Averaging
        /// </summary>
        internal static string ID_ModuleSetupQuality_FrameAverage {
            get {
                return ResourceManager.GetString("ID_ModuleSetupQuality_FrameAverage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lines
        /// </summary>
        internal static string ID_ModuleSetupQuality_LineAccu {
            get {
                return ResourceManager.GetString("ID_ModuleSetupQuality_LineAccu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Line Averaging
        /// </summary>
        internal static string ID_ModuleSetupQuality_LineAverage {
            get {
                return ResourceManager.GetString("ID_ModuleSetupQuality_LineAverage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Mode
        /// </summary>
        internal static string ID_ModuleSetupQuality_LiveLineAveraging {
            get {
                return ResourceManager.GetString("ID_ModuleSetupQuality_LiveLineAveraging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pinhole
        /// </summary>
        internal static string ID_ModuleSetupQuality_Pinhole {
            get {
                return ResourceManager.GetString("ID_ModuleSetupQuality_Pinhole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AU
        /// </summary>
        internal static string ID_ModuleSetupQuality_PinholeUnit {
            get {
                return ResourceManager.GetString("ID_ModuleSetupQuality_PinholeUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Signal to Noise
        /// </summary>
        internal static string ID_ModuleSetupQuality_Signal {
            get {
                return ResourceManager.GetString("ID_ModuleSetupQuality_Signal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Apply Z Stack
        /// </summary>
        internal static string ID_ModuleStage_MF_ApplyZStack {
            get {
                return ResourceManager.GetString("ID_ModuleStage_MF_ApplyZStack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Clear All Positions
        /// </summary>
        internal static string ID_ModuleStage_MF_CLEAR_ALL_POS {
            get {
                return ResourceManager.GetString("ID_ModuleStage_MF_CLEAR_ALL_POS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Clear Position
        /// </summary>
        internal static string ID_ModuleStage_MF_CLEAR_POS {
            get {
                return ResourceManager.GetString("ID_ModuleStage_MF_CLEAR_POS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Load Positions
        /// </summary>
        internal static string ID_ModuleStage_MF_LOAD_POS {
            get {
                return ResourceManager.GetString("ID_ModuleStage_MF_LOAD_POS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Mark Position
        /// </summary>
        internal static string ID_ModuleStage_MF_MARK_POS {
            get {
                return ResourceManager.GetString("ID_ModuleStage_MF_MARK_POS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   More Options
        /// </summary>
        internal static string ID_ModuleStage_MF_MORE_POS {
            get {
                return ResourceManager.GetString("ID_ModuleStage_MF_MORE_POS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Replace Position
        /// </summary>
        internal static string ID_ModuleStage_MF_REPLACE_POS {
            get {
                return ResourceManager.GetString("ID_ModuleStage_MF_REPLACE_POS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Create Same Z-Stack
        /// </summary>
        internal static string ID_ModuleStage_MF_SameZStack {
            get {
                return ResourceManager.GetString("ID_ModuleStage_MF_SameZStack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Save Positions
        /// </summary>
        internal static string ID_ModuleStage_MF_SAVE_POS {
            get {
                return ResourceManager.GetString("ID_ModuleStage_MF_SAVE_POS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Show All Positions
        /// </summary>
        internal static string ID_ModuleStage_MF_SHOW_ALL_POS {
            get {
                return ResourceManager.GetString("ID_ModuleStage_MF_SHOW_ALL_POS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoom In All
        /// </summary>
        internal static string ID_ModuleStage_MF_ZOOM_IN {
            get {
                return ResourceManager.GetString("ID_ModuleStage_MF_ZOOM_IN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Reset Zoom All
        /// </summary>
        internal static string ID_ModuleStage_MF_ZOOM_OUT {
            get {
                return ResourceManager.GetString("ID_ModuleStage_MF_ZOOM_OUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Generate RAW data set in addition to resampled merge image
        /// </summary>
        internal static string ID_ModuleStage_TileScan_KeepRawImages {
            get {
                return ResourceManager.GetString("ID_ModuleStage_TileScan_KeepRawImages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Merged image size will exceed the allowed maximum size (4 Gigapixels).
        /// </summary>
        internal static string ID_ModuleStage_TileScan_MergedMaxSizeWarning {
            get {
                return ResourceManager.GetString("ID_ModuleStage_TileScan_MergedMaxSizeWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Merge images
        /// </summary>
        internal static string ID_ModuleStage_TileScan_MergeImages {
            get {
                return ResourceManager.GetString("ID_ModuleStage_TileScan_MergeImages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   MarkAndFind
        /// </summary>
        internal static string ID_ModuleStageMarkandFind {
            get {
                return ResourceManager.GetString("ID_ModuleStageMarkandFind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Tile Scan Module
        /// </summary>
        internal static string ID_ModuleStageTileScan {
            get {
                return ResourceManager.GetString("ID_ModuleStageTileScan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AutoCorrection activated
        /// </summary>
        internal static string ID_ModuleTIRF_AutoCorrectionActivated {
            get {
                return ResourceManager.GetString("ID_ModuleTIRF_AutoCorrectionActivated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AutoCorrection activated for Manual
        /// </summary>
        internal static string ID_ModuleTIRF_AutoCorrectionActivatedForManual {
            get {
                return ResourceManager.GetString("ID_ModuleTIRF_AutoCorrectionActivatedForManual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AutoCorrection Not activated
        /// </summary>
        internal static string ID_ModuleTIRF_AutoCorrectionDeactivated {
            get {
                return ResourceManager.GetString("ID_ModuleTIRF_AutoCorrectionDeactivated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AutoCorrection Not activated for Manual
        /// </summary>
        internal static string ID_ModuleTIRF_AutoCorrectionDeactivatedForManual {
            get {
                return ResourceManager.GetString("ID_ModuleTIRF_AutoCorrectionDeactivatedForManual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Fast
        /// </summary>
        internal static string ID_ModuleTIRF_FastMode {
            get {
                return ResourceManager.GetString("ID_ModuleTIRF_FastMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Tooltip_SensorGauge
        /// </summary>
        internal static string ID_ModuleTIRF_Tooltip_SensorGauge {
            get {
                return ResourceManager.GetString("ID_ModuleTIRF_Tooltip_SensorGauge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Select if PhotoDiode should be used for all positions
        /// </summary>
        internal static string ID_ModuleTIRF_UsePDForAll {
            get {
                return ResourceManager.GetString("ID_ModuleTIRF_UsePDForAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Select if PhotoDiode should be used for all positions for manual
        /// </summary>
        internal static string ID_ModuleTIRF_UsePDForAllForManual {
            get {
                return ResourceManager.GetString("ID_ModuleTIRF_UsePDForAllForManual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   TimeSeries that acquires one frame after another (non stop)?
        /// </summary>
        internal static string ID_ModuleTScan_AcquireNonStop {
            get {
                return ResourceManager.GetString("ID_ModuleTScan_AcquireNonStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Time Series
        /// </summary>
        internal static string ID_ModuleTScan_Caption {
            get {
                return ResourceManager.GetString("ID_ModuleTScan_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ProgressBar_ModuleTScan_Complete_Time_Label.Text
        /// </summary>
        internal static string ID_ModuleTScan_CompleteTime {
            get {
                return ResourceManager.GetString("ID_ModuleTScan_CompleteTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cycle:
        /// </summary>
        internal static string ID_ModuleTScan_Cycle {
            get {
                return ResourceManager.GetString("ID_ModuleTScan_Cycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DELTA T
        /// </summary>
        internal static string ID_ModuleTScan_DeltaT {
            get {
                return ResourceManager.GetString("ID_ModuleTScan_DeltaT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Duration
        /// </summary>
        internal static string ID_ModuleTScan_Duration {
            get {
                return ResourceManager.GetString("ID_ModuleTScan_Duration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Frames
        /// </summary>
        internal static string ID_ModuleTScan_Frames {
            get {
                return ResourceManager.GetString("ID_ModuleTScan_Frames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lines
        /// </summary>
        internal static string ID_ModuleTScan_Lines {
            get {
                return ResourceManager.GetString("ID_ModuleTScan_Lines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Minimize
        /// </summary>
        internal static string ID_ModuleTScan_Minimize {
            get {
                return ResourceManager.GetString("ID_ModuleTScan_Minimize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PageTimeInterval_Label.Text
        /// </summary>
        internal static string ID_ModuleTScan_PageTimeInterval_Label {
            get {
                return ResourceManager.GetString("ID_ModuleTScan_PageTimeInterval_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Reset
        /// </summary>
        internal static string ID_ModuleTScan_Reset {
            get {
                return ResourceManager.GetString("ID_ModuleTScan_Reset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Stacks
        /// </summary>
        internal static string ID_ModuleTScan_Stacks {
            get {
                return ResourceManager.GetString("ID_ModuleTScan_Stacks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Submit
        /// </summary>
        internal static string ID_ModuleTScan_Submit {
            get {
                return ResourceManager.GetString("ID_ModuleTScan_Submit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   External Trigger Required
        /// </summary>
        internal static string ID_ModuleTScan_TriggerIN {
            get {
                return ResourceManager.GetString("ID_ModuleTScan_TriggerIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Trigger Output
        /// </summary>
        internal static string ID_ModuleTScan_TriggerOUT {
            get {
                return ResourceManager.GetString("ID_ModuleTScan_TriggerOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AutoApply (Triggers "ZoomIn" after setting changes)
        /// </summary>
        internal static string ID_ModuleXYScan_AutoApply {
            get {
                return ResourceManager.GetString("ID_ModuleXYScan_AutoApply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   XY
        /// </summary>
        internal static string ID_ModuleXYScan_Caption {
            get {
                return ResourceManager.GetString("ID_ModuleXYScan_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Format
        /// </summary>
        internal static string ID_ModuleXYScan_Format {
            get {
                return ResourceManager.GetString("ID_ModuleXYScan_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ResultFormat
        /// </summary>
        internal static string ID_ModuleXYScan_ImageDimensions {
            get {
                return ResourceManager.GetString("ID_ModuleXYScan_ImageDimensions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Max. Scan Resolution
        /// </summary>
        internal static string ID_ModuleXYScan_MaxResolution {
            get {
                return ResourceManager.GetString("ID_ModuleXYScan_MaxResolution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pixel Size
        /// </summary>
        internal static string ID_ModuleXYScan_PixelSize {
            get {
                return ResourceManager.GetString("ID_ModuleXYScan_PixelSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Scan Field Rotation
        /// </summary>
        internal static string ID_ModuleXYScan_ScanFieldRotation {
            get {
                return ResourceManager.GetString("ID_ModuleXYScan_ScanFieldRotation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Speed
        /// </summary>
        internal static string ID_ModuleXYScan_Speed {
            get {
                return ResourceManager.GetString("ID_ModuleXYScan_Speed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Visualize
        /// </summary>
        internal static string ID_ModuleXYScan_Visualize {
            get {
                return ResourceManager.GetString("ID_ModuleXYScan_Visualize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoom Factor
        /// </summary>
        internal static string ID_ModuleXYScan_ZoomFactor {
            get {
                return ResourceManager.GetString("ID_ModuleXYScan_ZoomFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Apply
        /// </summary>
        internal static string ID_ModuleXYScan_ZoomIn {
            get {
                return ResourceManager.GetString("ID_ModuleXYScan_ZoomIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoom Pane Size
        /// </summary>
        internal static string ID_ModuleXYScan_ZoomPanePercentage {
            get {
                return ResourceManager.GetString("ID_ModuleXYScan_ZoomPanePercentage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Begin
        /// </summary>
        internal static string ID_ModuleZScan_Begin {
            get {
                return ResourceManager.GetString("ID_ModuleZScan_Begin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Z-Scan
        /// </summary>
        internal static string ID_ModuleZScan_Caption {
            get {
                return ResourceManager.GetString("ID_ModuleZScan_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ConstantMode
        /// </summary>
        internal static string ID_ModuleZScan_ConstantMode {
            get {
                return ResourceManager.GetString("ID_ModuleZScan_ConstantMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   End
        /// </summary>
        internal static string ID_ModuleZScan_End {
            get {
                return ResourceManager.GetString("ID_ModuleZScan_End", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Focus
        /// </summary>
        internal static string ID_ModuleZScan_Focus {
            get {
                return ResourceManager.GetString("ID_ModuleZScan_Focus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Goto
        /// </summary>
        internal static string ID_ModuleZScan_Goto {
            get {
                return ResourceManager.GetString("ID_ModuleZScan_Goto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Number of Steps
        /// </summary>
        internal static string ID_ModuleZScan_NoOfSteps {
            get {
                return ResourceManager.GetString("ID_ModuleZScan_NoOfSteps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Optimized
        /// </summary>
        internal static string ID_ModuleZScan_Optimized {
            get {
                return ResourceManager.GetString("ID_ModuleZScan_Optimized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Plane
        /// </summary>
        internal static string ID_ModuleZScan_Plane {
            get {
                return ResourceManager.GetString("ID_ModuleZScan_Plane", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Stacks
        /// </summary>
        internal static string ID_ModuleZScan_Steps {
            get {
                return ResourceManager.GetString("ID_ModuleZScan_Steps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Travel Range
        /// </summary>
        internal static string ID_ModuleZScan_TravelRange {
            get {
                return ResourceManager.GetString("ID_ModuleZScan_TravelRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [wp]
        /// </summary>
        internal static string ID_ModuleZScan_ySteps {
            get {
                return ResourceManager.GetString("ID_ModuleZScan_ySteps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Y-Volume:
        /// </summary>
        internal static string ID_ModuleZScan_YVolume {
            get {
                return ResourceManager.GetString("ID_ModuleZScan_YVolume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [lp]
        /// </summary>
        internal static string ID_ModuleZScan_zSteps {
            get {
                return ResourceManager.GetString("ID_ModuleZScan_zSteps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Z-Volume:
        /// </summary>
        internal static string ID_ModuleZScan_ZVolume {
            get {
                return ResourceManager.GetString("ID_ModuleZScan_ZVolume", resourceCulture);
            }
        }
    }
}
