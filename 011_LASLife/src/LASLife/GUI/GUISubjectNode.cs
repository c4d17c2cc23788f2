/*
 * Holds application-wide GUI state as named, typed entries on the subject of the base SubjectNode,
 * registered under the node name "GUI". The single instance is built by the static field
 * initializer, and its private constructor calls InitializeEntries to create each public entry
 * with its start value. Other code reads and sets these entries through the public fields.
 * WorkflowBar and ConfigID also write their changes to the log file. HelpURL builds the help file
 * path from the current HelpLanguageID each time it is read.
 */
using System;
using System.Collections;
using SoftwarePatterns;
using CommonDataStructures;
using HWServerConnection;
using System.Drawing;
using VelmeTro.GUI;
using RALVONOMessageBox = VelmeTro.GUI.RALVONOMessageBox;

namespace GUISubject
{
	/// <summary>
	/// Summary for GUISubjectNode.
	/// </summary>
	public sealed class GUISubjectNode : SubjectNode
	{
        #region enums

        /// <summary>
        /// Values of the SplitterState entry, in the numbering of the collapsible splitter's own
        /// state: collapsed hides the tool panel, both shows the tool panel and the viewer.
        /// </summary>
        public enum SplitterStateType
        {
            /// <summary>
            /// Each member takes the numeric value of the library's splitter state, so an int held
            /// in the SplitterState entry converts to either enum by a plain cast.
            /// </summary>
            eCollapsed = (int)VelmeTro.GUI.SplitterState.Collapsed,
            eBoth = (int)VelmeTro.GUI.SplitterState.Expanded
        }

        #endregion enums

        #region singleton

        /// <summary>
        /// Static readonly and initialised inline, so the private constructor runs once and the
        /// field is never reassigned.
        /// </summary>
        private static readonly GUISubjectNode m_Instance = new GUISubjectNode();
        public static GUISubjectNode Instance { get { return m_Instance; } }

        #endregion

        #region public variable

        // control bar states
        public ITSubjectEntry<EWorkflowBar> WorkflowBar;
        /// <summary>
        /// Each Hashtable and ArrayList entry gets its own new empty collection in
        /// InitializeEntries, so no two entries start out sharing one instance.
        /// </summary>
        public ITSubjectEntry<Hashtable> WorkflowBarItems;
        public ITSubjectEntry<int> AppDropDownIndex;
        public ITSubjectEntry<ArrayList> AquisitionMode;
        public ITSubjectEntry<ArrayList> AquisitionModeWF;
        /// <summary>
        /// Sequences and WFChannels are counts, each paired with an index entry,
        /// ActiveSequenceIndex and ActiveWFChannelIndex.
        /// </summary>
        public ITSubjectEntry<int> Sequences;
        public ITSubjectEntry<int> ActiveSequenceIndex;
        public ITSubjectEntry<int> WFChannels;
        public ITSubjectEntry<int> ActiveWFChannelIndex;
        public ITSubjectEntry<double> Progress;
        public ITSubjectEntry<double> RemainingTime;
        public ITSubjectEntry<string> RemainingTimeString;
        public ITSubjectEntry<bool> SecondMonitorSystem;
        public ITSubjectEntry<bool> IsOneMonitorSolution;
        
        // paste point for a workflow
        public ITSubjectEntry<Point> WorkflowConnectionPoint;
        
        // key is used form ConfigModuleName
        public ITSubjectEntry<Hashtable> ConfigModuleDataList;
        public ITSubjectEntry<Hashtable> AvailableConfigIcons;
        public ITSubjectEntry<string> ConfigID;
        public ITSubjectEntry<bool> DisableAllFrames;
        public ITSubjectEntry<bool> DisableMainFrame;
        public ITSubjectEntry<bool> DisableImageWindow;
        public ITSubjectEntry<bool> DisableFormCreated;
        public ITSubjectEntry<int> EnableAOTFline;
        public ITSubjectEntry<int> DisableAOTFline;
        public ITSubjectEntry<string> HelpID; 
        /// <summary>
        /// HelpURL reads this entry on every get.
        /// </summary>
        public ITSubjectEntry<int> HelpLanguageID;
        public ITSubjectEntry<int> CurrSelObjectiveID;

        public ITSubjectEntry<bool> NeedSplitterControl;
        /// <summary>
        /// Kept as an int; the SplitterStateType enum names its values.
        /// </summary>
        public ITSubjectEntry<int> SplitterState;
        public ITSubjectEntry<int> SplitterSize;
        public ITSubjectEntry<bool> MarkAndFindState;
        public ITSubjectEntry<bool> BioMappingState;
        public ITSubjectEntry<bool> SequentialState;
        public ITSubjectEntry<bool> ATLMinusButtonState;
        public ITSubjectEntry<bool> ConfocalShowBackgroundAOTFValues;
        public ITSubjectEntry<LASLife.TabPages.ETabControlQuantify> QuantifyTabControlType;
        public ITSubjectEntry<bool> IsLambdaMode;
        public ITSubjectEntry<bool> IsLambdaModeLarge;

        public ITSubjectEntry<ArrayList> NotAvailableModules;
        
        public ITSubjectEntry<ArrayList> DyeDisplayList;
        public ITSubjectEntry<ArrayList> NiceDyeNameDisplayList;
        public ITSubjectEntry<bool> IsQuasar;
		public ITSubjectEntry<bool> IsFCSwizard;
        public ITSubjectEntry<bool> IsFFLIMwizard;
        public ITSubjectEntry<bool> IsFRAPwizard;
        public ITSubjectEntry<bool> IsFRAPXTwizard;
        public ITSubjectEntry<bool> IsFRETSEwizard;
        public ITSubjectEntry<bool> IsFRETABwizard;
        public ITSubjectEntry<ELoadSaveMode> LoadSaveMode;

        public ITSubjectEntry<bool> UnidirectionalState;
        public ITSubjectEntry<bool> XaxesFlipState;
        public ITSubjectEntry<bool> YaxesFlipState;

        public ITSubjectEntry<bool> IsUserDataStage;

        public ITSubjectEntry<bool> EnableDetectorMethods;
        public ITSubjectEntry<bool> EnableFcsFW;

        public ITSubjectEntry<string> SelectedRoiName;

        public ITSubjectEntry<bool> ManualMicOptionShowMessageBox;

        public ITSubjectEntry<bool> IsProductCodeELF;
        public ITSubjectEntry<bool> IsAF6000EWithoutLicense;
        public ITSubjectEntry<bool> SingleImageCapture;
        public ITSubjectEntry<bool> IsFlimDetActive;
        public ITSubjectEntry<bool> IsWhiteLaserActive;
        public ITSubjectEntry<bool> IsSTEDActive;

        public ITSubjectEntry<int> UniformRandomIntervalRows;
        public ITSubjectEntry<int> UniformRandomIntervalColumns;

        // Beampath settings of the configuration dialog
        public ITSubjectEntry<bool> DebugFlagUseDebugLightOptions;
        public ITSubjectEntry<bool> DebugFlagShowTIRF;
        public ITSubjectEntry<bool> DebugFlagShowCARV;
        public ITSubjectEntry<bool> DebugFlagShowMono;
        public ITSubjectEntry<bool> DebugFlagShowASI;
        public ITSubjectEntry<bool> DebugFlagShowFilterWheels;
        public ITSubjectEntry<int> SelectedIndexTabBeamPath;

        // multiphoton
        public ITSubjectEntry<bool> MPDedicated;
        public ITSubjectEntry<bool> MPLaserDlg;
        public ITSubjectEntry<int> CARSLaserCalculationMethod;
        public ITSubjectEntry<ECanDoModeEP> ElectroPhysiologyCanDoMode;

        // dialogs and wizards that are open or requested
        public ITSubjectEntry<bool> ZCompensationDialogVisible;
        public ITSubjectEntry<bool> ShowOnlineShadingCorrectionReferenceWizard;
        public ITSubjectEntry<bool> GraphicalDefinitionActive;
        public ITSubjectEntry<bool> FormLicencesActive;
        public ITSubjectEntry<bool> TIRFAutoAlignmentStarted;
        public ITSubjectEntry<bool> IsGISTRegionEnabled;
        public ITSubjectEntry<bool> IsFRAPtargetEnabled;
        public ITSubjectEntry<bool> IsMergeImagesCanceled;
        public ITSubjectEntry<string> ProgressStatusAppendMsg;
        /// <summary>
        /// A string array entry; it starts as an empty array and not as null.
        /// </summary>
        public ITSubjectEntry<string[]> HelpLanguageList;

        // toggled to make their observers refresh
        public ITSubjectEntry<bool> RefreshCanDoChangeOnLive;
        public ITSubjectEntry<bool> DebugUpdate;
        public ITSubjectEntry<bool> GUITestEntryZoomStabilizationInProgress;

        // lambda scan and light path
        public ITSubjectEntry<bool> IsLambdaModeSquare;
        public ITSubjectEntry<bool> AOTFHasChildren;
        public ITSubjectEntry<ArrayList> FilterWheelLaserLines;
        public ITSubjectEntry<ServerStateNode_SetOfInstrumentSettingMasks.EIPSType> CurrentIPSMaskType;

        // optical section thickness of a z-stack
        public ITSubjectEntry<double> SectionThickness;
        public ITSubjectEntry<double> SectionThicknessDefraction;
        public ITSubjectEntry<double> SectionThicknessLambdaEM;

        // tile scan of the stage: overlap of neighbouring tiles and merging of the tiles
        public ITSubjectEntry<bool> AutoStiching;
        public ITSubjectEntry<bool> MultiFrameSearch;
        public ITSubjectEntry<double> OverlapAbsX;
        public ITSubjectEntry<double> OverlapAbsY;
        public ITSubjectEntry<double> OverlapPercX;
        public ITSubjectEntry<double> OverlapPercY;
        public ITSubjectEntry<double> OverlapPercMax;
        public ITSubjectEntry<bool> MergeSettingsXaxes;
        public ITSubjectEntry<bool> MergeSettingsYaxes;
        public ITSubjectEntry<bool> MergeSettingsSwapXYaxes;

        // matrix screener
        public ITSubjectEntry<Rectangle> MatrixRoi;

        #endregion public variable                   

        /// <summary>
        /// Private, so the static field holds the only instance. InitializeEntries must run here
        /// because every public entry field stays null until it has run.
        /// </summary>
        private GUISubjectNode() : base("GUI")
		{
            InitializeEntries();

		}

        /// <summary>
        /// Each CreateEntry call registers one entry on the inherited m_Subject under a string name
        /// with a start value, and stores the returned typed entry in the field of the same name.
        /// The one exception to matching names is SingleImageCapture. Code that looks an entry up
        /// by its string must use these exact names.
        /// </summary>
        private void InitializeEntries()
        {            
            // Acquire is the starting workflow; changes to this entry are written to the log
            // file.
            WorkflowBar = m_Subject.CreateEntry<EWorkflowBar>("WorkflowBar", EWorkflowBar.eWFB_Acquire);
            (WorkflowBar as ISubjectEntryReadOnly).TraceChangesInLogFile = true;
            WorkflowBarItems = m_Subject.CreateEntry<Hashtable>("WorkflowBarItems", new Hashtable());
            AppDropDownIndex = m_Subject.CreateEntry<int>("AppDropDownIndex", 0);            
            AquisitionMode = m_Subject.CreateEntry<ArrayList>("AquisitionMode", new ArrayList());
            AquisitionModeWF = m_Subject.CreateEntry<ArrayList>("AquisitionModeWF", new ArrayList());
            // One sequence and one WF channel at start, each with index 0 active, so each index
            // starts inside its count.
            Sequences = m_Subject.CreateEntry<int>("Sequences", 1);
            ActiveSequenceIndex = m_Subject.CreateEntry<int>("ActiveSequenceIndex", 0);
            WFChannels = m_Subject.CreateEntry<int>("WFChannels", 1);
            ActiveWFChannelIndex = m_Subject.CreateEntry<int>("ActiveWFChannelIndex", 0);
            SecondMonitorSystem = m_Subject.CreateEntry<bool>("SecondMonitorSystem", true); // true if no 2. monitor is connected to the system, ist the default 
            // IsOneMonitorSolution also starts true.
            IsOneMonitorSolution = m_Subject.CreateEntry<bool>("IsOneMonitorSolution", true);

            // The workflow paste point starts at the origin.
            WorkflowConnectionPoint = m_Subject.CreateEntry<Point>("WorkflowConnectionPoint", new Point(0,0));

            ConfigModuleDataList = m_Subject.CreateEntry<Hashtable>("ConfigModuleDataList", new Hashtable());
            AvailableConfigIcons = m_Subject.CreateEntry<Hashtable>("AvailableConfigIcons", new Hashtable());
			ConfigID = m_Subject.CreateEntry<string>("ConfigID", "");
            (ConfigID as ISubjectEntryReadOnly).TraceChangesInLogFile = true;
            DisableAllFrames = m_Subject.CreateEntry<bool>("DisableAllFrames", false);
            DisableMainFrame = m_Subject.CreateEntry<bool>("DisableMainFrame", false);
            DisableImageWindow = m_Subject.CreateEntry<bool>("DisableImageWindow", false);
            DisableFormCreated = m_Subject.CreateEntry<bool>("DisableFormCreated", false);
            // HelpID starts as the literal text given here. HelpLanguageID starts at 0, so until
            // it is set HelpURL asks GetUserHelpFileName for language 0.
            HelpID = m_Subject.CreateEntry<string>("HelpID", "don't care");
            CurrSelObjectiveID = m_Subject.CreateEntry<int>("CurrSelObjectiveID", 0);
            HelpLanguageID = m_Subject.CreateEntry<int>("HelpLanguageID", 0);

            // No splitter control is needed at start, and SplitterState and SplitterSize both
            // start at 0.
            NeedSplitterControl = m_Subject.CreateEntry<bool>("NeedSplitterControl", false);
            SplitterState = m_Subject.CreateEntry<int>("SplitterState", 0);
            SplitterSize = m_Subject.CreateEntry<int>("SplitterSize", 0);
            MarkAndFindState = m_Subject.CreateEntry<bool>("MarkAndFindState", false);
            BioMappingState = m_Subject.CreateEntry<bool>("BioMappingState", false);
            SequentialState = m_Subject.CreateEntry<bool>("SequentialState", false); 
            ATLMinusButtonState = m_Subject.CreateEntry<bool>("ATLMinusButtonState", false);
            ConfocalShowBackgroundAOTFValues = m_Subject.CreateEntry<bool>("ConfocalShowBackgroundAOTFValues", false);

            // Progress starts at 1, not 0; RemainingTime starts at 0 with an empty
            // RemainingTimeString.
            Progress = m_Subject.CreateEntry<double>("Progress", 1);
            RemainingTime = m_Subject.CreateEntry<double>("RemainingTime", 0);
            RemainingTimeString = m_Subject.CreateEntry<string>("RemainingTimeString", "");

            // The quantify tab control starts on eTools, and both lambda mode flags start false.
            QuantifyTabControlType = m_Subject.CreateEntry<LASLife.TabPages.ETabControlQuantify>("QuantifyTabControlType", LASLife.TabPages.ETabControlQuantify.eTools);
            IsLambdaMode = m_Subject.CreateEntry<bool>("IsLambdaMode", false);
            IsLambdaModeLarge = m_Subject.CreateEntry<bool>("IsLambdaModeLarge", false);

            NotAvailableModules = m_Subject.CreateEntry<ArrayList>("NotAvailableModules", new ArrayList());

            DyeDisplayList = m_Subject.CreateEntry<ArrayList>("DyeDisplayList", new ArrayList());
            NiceDyeNameDisplayList = m_Subject.CreateEntry<ArrayList>("NiceDyeNameDisplayList", new ArrayList());
            // IsQuasar starts true, unlike the wizard flags below, which all start false.
            IsQuasar = m_Subject.CreateEntry<bool>("IsQuasar", true);
         
            // Loading and saving default to a single setting.
            LoadSaveMode = m_Subject.CreateEntry<ELoadSaveMode>("LoadSaveMode", ELoadSaveMode.eLoadSaveSingleSetting);
            IsFCSwizard = m_Subject.CreateEntry<bool>("IsFCSwizard", false);
            IsFFLIMwizard = m_Subject.CreateEntry<bool>("IsFFLIMwizard", false);
            IsFRAPwizard = m_Subject.CreateEntry<bool>("IsFRAPwizard", false);
            IsFRAPXTwizard = m_Subject.CreateEntry<bool>("IsFRAPXTwizard", false);
            IsFRETSEwizard = m_Subject.CreateEntry<bool>("IsFRETSEwizard", false);
            IsFRETABwizard = m_Subject.CreateEntry<bool>("IsFRETABwizard", false);

            // Both AOTF line entries are ints starting at 0.
            DisableAOTFline = m_Subject.CreateEntry<int>("DisableAOTFline", 0);
            EnableAOTFline = m_Subject.CreateEntry<int>("EnableAOTFline", 0);

            // Unidirectional starts true, and both axis flips start false.
            UnidirectionalState = m_Subject.CreateEntry<bool>("UnidirectionalState", true);
            XaxesFlipState = m_Subject.CreateEntry<bool>("XaxesFlipState", false);
            YaxesFlipState = m_Subject.CreateEntry<bool>("YaxesFlipState", false);

            IsUserDataStage = m_Subject.CreateEntry<bool>("IsUserDataStage", false);

            (WorkflowBar as ISubjectEntryReadOnly).TraceChangesInLogFile = true;
            (ConfigID as ISubjectEntryReadOnly).TraceChangesInLogFile = true;

            // Detector methods start enabled, while EnableFcsFW starts disabled.
            EnableDetectorMethods = m_Subject.CreateEntry<bool>("EnableDetectorMethods", true);
            EnableFcsFW = m_Subject.CreateEntry<bool>("EnableFcsFW", false);

            SelectedRoiName = m_Subject.CreateEntry<string>("SelectedRoiName", "");

            // Starts true, so this message box is shown until the entry is cleared.
            ManualMicOptionShowMessageBox = m_Subject.CreateEntry<bool>("ManualMicOptionShowMessageBox", true);

            IsProductCodeELF = m_Subject.CreateEntry<bool>("IsProductCodeELF", false);
            IsAF6000EWithoutLicense = m_Subject.CreateEntry<bool>("IsAF6000EWithoutLicense", false);

            // Registered as "IsSingleImageCapture" although the field is SingleImageCapture; a
            // lookup by the field name would not find it.
            SingleImageCapture = m_Subject.CreateEntry<bool>("IsSingleImageCapture", false);
            IsFlimDetActive = m_Subject.CreateEntry<bool>("IsFlimDetActive", false);
            IsWhiteLaserActive = m_Subject.CreateEntry<bool>("IsWhiteLaserActive", false);
            IsSTEDActive = m_Subject.CreateEntry<bool>("IsSTEDActive", false);

            // Rows and columns both start at 2.
            UniformRandomIntervalRows = m_Subject.CreateEntry<int>("UniformRandomIntervalRows", 2);
            UniformRandomIntervalColumns = m_Subject.CreateEntry<int>("UniformRandomIntervalColumns", 2);

            // Every debug light option flag starts off, and the beam path tab index starts at 0.
            DebugFlagUseDebugLightOptions = m_Subject.CreateEntry<bool>("DebugFlagUseDebugLightOptions", false);
            DebugFlagShowTIRF = m_Subject.CreateEntry<bool>("DebugFlagShowTIRF", false);
            DebugFlagShowCARV = m_Subject.CreateEntry<bool>("DebugFlagShowCARV", false);
            DebugFlagShowMono = m_Subject.CreateEntry<bool>("DebugFlagShowMono", false);
            DebugFlagShowASI = m_Subject.CreateEntry<bool>("DebugFlagShowASI", false);
            DebugFlagShowFilterWheels = m_Subject.CreateEntry<bool>("DebugFlagShowFilterWheels", false);

            SelectedIndexTabBeamPath = m_Subject.CreateEntry<int>("SelectedIndexTabBeamPath", 0);

            // No multiphoton-only system and no open multiphoton laser dialog until the hardware
            // tells otherwise; electrophysiology is not possible until the system reports it.
            MPDedicated = m_Subject.CreateEntry<bool>("MPDedicated", false);
            MPLaserDlg = m_Subject.CreateEntry<bool>("MPLaserDlg", false);
            CARSLaserCalculationMethod = m_Subject.CreateEntry<int>("CARSLaserCalculationMethod", 0);
            ElectroPhysiologyCanDoMode = m_Subject.CreateEntry<ECanDoModeEP>("ElectroPhysiologyCanDoMode", ECanDoModeEP.EP_NOT_POSSIBLE);

            // No dialog or wizard is open at start.
            ZCompensationDialogVisible = m_Subject.CreateEntry<bool>("ZCompensationDialogVisible", false);
            ShowOnlineShadingCorrectionReferenceWizard = m_Subject.CreateEntry<bool>("ShowOnlineShadingCorrectionReferenceWizard", false);
            GraphicalDefinitionActive = m_Subject.CreateEntry<bool>("GraphicalDefinitionActive", false);
            FormLicencesActive = m_Subject.CreateEntry<bool>("FormLicencesActive", false);
            TIRFAutoAlignmentStarted = m_Subject.CreateEntry<bool>("TIRFAutoAlignmentStarted", false);
            IsGISTRegionEnabled = m_Subject.CreateEntry<bool>("IsGISTRegionEnabled", false);
            IsFRAPtargetEnabled = m_Subject.CreateEntry<bool>("IsFRAPtargetEnabled", false);
            IsMergeImagesCanceled = m_Subject.CreateEntry<bool>("IsMergeImagesCanceled", false);
            ProgressStatusAppendMsg = m_Subject.CreateEntry<string>("ProgressStatusAppendMsg", "");
            // An empty array, not null, so readers can take Length or loop over it before any list
            // is set.
            HelpLanguageList = m_Subject.CreateEntry<string[]>("HelpLanguageList", new string[0]);

            // Only the change of these entries counts, not their value.
            RefreshCanDoChangeOnLive = m_Subject.CreateEntry<bool>("RefreshCanDoChangeOnLive", false);
            DebugUpdate = m_Subject.CreateEntry<bool>("DebugUpdate", false);
            GUITestEntryZoomStabilizationInProgress = m_Subject.CreateEntry<bool>("GUITestEntryZoomStabilizationInProgress", false);

            IsLambdaModeSquare = m_Subject.CreateEntry<bool>("IsLambdaModeSquare", false);
            AOTFHasChildren = m_Subject.CreateEntry<bool>("AOTFHasChildren", false);
            // Laser lines (nm) that a filter wheel takes over from the AOTF; none at start.
            FilterWheelLaserLines = m_Subject.CreateEntry<ArrayList>("FilterWheelLaserLines", new ArrayList());
            // The instrument setting mask type starts at EIPSType.Camera.
            CurrentIPSMaskType = m_Subject.CreateEntry<ServerStateNode_SetOfInstrumentSettingMasks.EIPSType>("CurrentIPSMaskType", ServerStateNode_SetOfInstrumentSettingMasks.EIPSType.Camera);

            // Thickness in micrometres, refraction index of the medium, emission wavelength in
            // micrometres; all zero until the z-stack control computes them.
            SectionThickness = m_Subject.CreateEntry<double>("SectionThickness", 0.0);
            SectionThicknessDefraction = m_Subject.CreateEntry<double>("SectionThicknessDefraction", 0.0);
            SectionThicknessLambdaEM = m_Subject.CreateEntry<double>("SectionThicknessLambdaEM", 0.0);

            // Tiles are stitched automatically and do not overlap until the stage setup says so;
            // at most half of a tile may overlap its neighbour.
            AutoStiching = m_Subject.CreateEntry<bool>("AutoStiching", true);
            MultiFrameSearch = m_Subject.CreateEntry<bool>("MultiFrameSearch", false);
            OverlapAbsX = m_Subject.CreateEntry<double>("OverlapAbsX", 0.0);
            OverlapAbsY = m_Subject.CreateEntry<double>("OverlapAbsY", 0.0);
            OverlapPercX = m_Subject.CreateEntry<double>("OverlapPercX", 0.0);
            OverlapPercY = m_Subject.CreateEntry<double>("OverlapPercY", 0.0);
            OverlapPercMax = m_Subject.CreateEntry<double>("OverlapPercMax", 50.0);
            MergeSettingsXaxes = m_Subject.CreateEntry<bool>("MergeSettingsXaxes", false);
            MergeSettingsYaxes = m_Subject.CreateEntry<bool>("MergeSettingsYaxes", false);
            MergeSettingsSwapXYaxes = m_Subject.CreateEntry<bool>("MergeSettingsSwapXYaxes", false);

            // Rectangle.Empty has position and size all zero.
            MatrixRoi = m_Subject.CreateEntry<Rectangle>("MatrixRoi", Rectangle.Empty);
        }

		/// <summary>
		/// Get Index of the Help html file in AF 4000 / AF 5100 directory
		/// </summary>
		public string HelpURL
		{
			get
			{
				// Joins GetHelpDataPath and GetUserHelpFileName(HelpLanguageID.Value) with one
				// backslash. The language entry is read on each get, so a later language change
				// shows in the next result without any separate update. With the default language
				// 0 the path ends in whatever file name GetUserHelpFileName returns for 0.
				return CommonDataStructures.AppEnvironment.GetHelpDataPath()+"\\"+CommonDataStructures.AppEnvironment.GetUserHelpFileName(HelpLanguageID.Value);
			}
		}
	}
}
