/*
 * Holds the state of a WinForms Control subclass declared as a partial class: bit-flag reason
 * constants, enabler objects, child controls for camera, filter, lamp, LED, TIRF and GIST panels,
 * debug switches, feature flags and a ContentChanged event. No methods appear here, so every
 * member is declared with its default or explicit starting value only. Non-constant fields are
 * instance state, and the private ones are reachable from any declaration of this partial class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using VelmeTro.GUI;
using VelmeTro.Drawing;
using SoftwarePatterns;
using LASLife.Forms;


namespace LASLife.Modules
{
    public partial class ModuleFluorochrome : Control
    {
        #region Attributes for Backing up the enabling state
        // Enumeration of reasons 
        private const int REASON1 = 1;
        /// <summary>
        /// Each reason constant is a distinct power of two, from REASON1 = 1 (bit 0) up to REASON19
        /// = 262144 (bit 18). Each one therefore owns a single bit, and several can be OR-ed into
        /// one int mask. For example, REASON2 | REASON3 gives 2 | 4 = 6, and testing mask &amp;
        /// REASON3 against zero shows whether bit 2 is set. All nineteen bits fit within the
        /// positive range of an int.
        /// </summary>
        private const int REASON2 = 2;
        private const int REASON3 = 4;
        private const int REASON4 = 8;
        private const int REASON5 = 16;
        private const int REASON6 = 32;
        private const int REASON7 = 64;
        private const int REASON8 = 128;
        private const int REASON9 = 256;
        private const int REASON10 = 512;
        private const int REASON11 = 1024;
        private const int REASON12 = 2048;
        private const int REASON13 = 4096;
        private const int REASON14 = 8192;
        private const int REASON15 = 16384;
        private const int REASON16 = 32768;
        private const int REASON17 = 65536;
        private const int REASON18 = 131072;
        private const int REASON19 = 262144;
        #endregion

        /// <summary>
        /// Starts null, so nothing may assume the popup form exists before it is assigned.
        /// </summary>
        private InfoMessageForm m_formInfoPopupMessage = null;

       
        /// <summary>
        /// Neither enabler is initialised here, so both start null until assigned.
        /// </summary>
        private ScanDependentEnabler m_arEnabler;
        private ScanDependentEnabler m_TIRFLaserScanDependentEnabler;


        /// <summary>
        /// These four panel enablers have no initialiser and start null.
        /// </summary>
        private ScanDependentEnabler enablerEmptyPanel;
        private ScanDependentEnabler enablerCMExtDICPanel;
        private ScanDependentEnabler enablerCMExtTIRFPanel;
        private ScanDependentEnabler enablerCameraPanel;
        /// <summary>
        /// Typed from the LASAF.Modules namespace rather than LASLife.Modules, hence the fully
        /// qualified name. It starts null.
        /// </summary>
        private LASAF.Modules.ModuleFocusStabilizerStatusDisplay m_ModuleAdaptiveFocusControlStatusDisplay = null;
        /// <summary>
        /// This flag and the GIST flag below start false, so the matching features count as
        /// unavailable until something sets them.
        /// </summary>
        private bool m_bIsFocusStabilizerSupported = false;
        private bool m_bCanDoGIST = false;
        /// <summary>
        /// Enum fields without an initialiser hold the enum's zero value, whatever member that is,
        /// until assigned.
        /// </summary>
        private BRABETIX.EATLUIMode m_eCurrentATLMode;
        private BRABETIX.EGIST_Step m_eCurrentGISTStep;
        /// <summary>
        /// Starts null by default, the same as the filter wheel observer that is explicitly set to
        /// null on the next line.
        /// </summary>
        private IObserver m_Observer;
        private IObserver m_FilterWheelObserver = null;
        /// <summary>
        /// Starts true, unlike most other bool flags in this class, which start false.
        /// </summary>
        private bool m_bRegisterAtGUIManager = true;
        #region Designer Stufff
        //Panels
        private LMSLabel m_LabelFluoName;
        private LMSToolBar m_ToolBarChannels;
        private LMSLinkLabel m_LLabelCamera;
        private LMSLinkLabel m_LLabelCameraCalibration;
        private LMSLinkLabel m_LabelCameraShadingState;
        private LMSPictureBox m_PictureBoxCamera;
        private LMSPictureBox m_PictureBoxCameraShading;
        private LMSControlPanel m_CameraPanel;
        private TransparentBackgroundPanel m_BackgroundCameraPanel;
        private TransparentBackgroundPanel m_BackGroundMonochromatorPanel;
        private TransparentBackgroundPanel m_BackGroundFilterCubesPanel;
        private TransparentBackgroundPanel m_BackGroundTIRFLaserPanel;
        private TransparentBackgroundPanel m_BackGroundTIRFModulePanel;
        private TransparentBackgroundPanel m_BackgroundSpinDiskModulePanel;
        private LMSControlPanel m_SpinDiskPanel;
        private LMSComboBox m_SpinDiskComboBox;
        private LMSCheckBox m_CheckBoxUseSpinDisk;
        private LMSBufferedPanel m_BackGroundFluoNames;
        private LMSControlPanel m_FilterCubePanel;
        private LMSComboBox m_FilterCubesComboBox;
        private System.Windows.Forms.Panel m_PanelSpecimen;
        private System.Windows.Forms.Label m_LabelSpecimen;
        private LMSLinkLabel m_LinkLabelGISTDye;
        private TransparentBackgroundPanel m_BackGroundContrastMethodPanel;
        private ContrastMethodControlPanel m_ContrastMethodPanel;
        private LMSControlPanel m_TIRFLaserSettingPanel;
        private LMSComboBox m_ComboBoxTIRFLaser;
        private LMSComboBox m_ContrastMethodComboBox;
        private LMSComboBox m_ComboBoxASIFilter;
        private TransparentBackgroundPanel m_BackGroundASIFilterPanel;
        private LMSControlPanel m_ASIFilterPanel;
        private ModuleMonochromator m_Monochromator;
        private ModuleIPSFileHandling m_IPSFileHandling;
        private LMSLinkLabel m_LinkLabelLamp;
        private LMSLabel m_LabelTIRF;
        private LMSLinkLabel m_LinkLabelTIRF;
        private LMSControlPanel m_LampPanel;
        private TransparentBackgroundPanel m_BackgroundLampPanel;
        private LMSControlPanel m_TIRFControlPanel;
        private ModuleTIRFLaserSlider m_TIRFLaserSlider;
        private LMSButton m_ButtonAutoFocusHSLUTSelection;
        private LMSPictureBox m_PictureBoxAutoFocusHSLUT;

        // SP8IR emission and excitation filters
        private TransparentBackgroundPanel m_BackGroundEmissionFilterPanel;
        private TransparentBackgroundPanel m_BackGroundExictationFilter1Panel;
        private TransparentBackgroundPanel m_BackGroundExictationFilter2Panel;

        private LMSControlPanel m_ControlPanelEmissionFilter;
        private LMSControlPanel m_ControlPanelExictationFilter_1;
        private LMSControlPanel m_ControlPanelExictationFilter_2;

        private LMSComboBox m_ComboBox_EmissionFilter;
        private LMSComboBox m_ComboBox_ExictationFilter1;
        private LMSComboBox m_ComboBox_ExictationFilter2;

        private LMSControlPanel m_BackpanelGISTAutomaticImageAcquistion;

        private LMSCheckBox m_chkboxGISTAutomaticImageAcquistionIsActive;
        private RALVONOTextBox m_tbGISTAutomaticImageAcquisitionStartCorrelation;
        private RALVONOTextBox m_tbGISTAutomaticImageAcquisitionStopAtFrame;
        private LMSLabel m_lblGISTAutomaticImageAcquisition1;
        private LMSLabel m_lblGISTAutomaticImageAcquisition2;
        private LMSLabel m_lblGISTAutomaticImageAcquisition3;
        private LMSLabel m_lblGISTAutomaticImageAcquisition4;
        private LMSCheckBox m_chkboxGISTCopyPumpSettings;
        #endregion

        /// <summary>
        /// Row counter starts at zero.
        /// </summary>
        private int m_Rows = 0;

        


        /// <summary>
        /// These four sequencer and overlap mode fields are protected, so derived classes can reach
        /// them as well as this class.
        /// </summary>
        protected System.Windows.Forms.PictureBox m_PictureBoxSequencerMode;
        protected LMSLabel m_LabelSequencerMode;
        protected System.Windows.Forms.PictureBox m_PictureBoxOverlapMode;
        protected LMSLabel m_LabelOverlapMode;


        #region Debug parameter
        /// <summary>
        /// Every debug switch in this region starts false, so none of them has any effect unless
        /// code sets it.
        /// </summary>
        private bool DEBUGUSEOPTIONS = false;



        private bool DEBUGSHOWTIRF = false;
        private bool DEBUGSHOWSPINDISK = false;
        private bool DEBUGSHOWFILTERWHEELS = false;
        private bool DEBUGSHOWMONO = false;
        private bool DEBUGSHOWASI = false;
        private bool DEBUGSHOWLED = false;
        #endregion

        #region Opticalrelease supported
        /// <summary>
        /// Unsigned, so it can hold a reason bit up to bit 31. It has no initialiser and starts at
        /// 0, meaning no bit is recorded.
        /// </summary>
        private uint m_nReasonBitForCanNotDoOverlapMode;
        #endregion

        #region Channel Enabler
        // Enabler for the fluo channels
        private ScanDependentEnabler m_ChannelButtonsEnabler;
        #endregion

        #region AutoFocus HS definitions

        // Enabler for the AFHS channels.
        private ScanDependentEnabler m_AutoFocusHSControlEnabler;
        /// <summary>
        /// The auto-focus HS channel control and its image start null, and both flags start false.
        /// </summary>
        private SingleWFChannelControl m_AFHSChannelControl = null;
        private bool m_bAutoFocusHSActive = false;
        private Image m_imgAFHS = null;        
        private bool m_bShowAFHSIcon = false;
        
        #endregion

        #region LED Channel attributes
        private TransparentBackgroundPanel m_BackGroundLEDChannelsPanel;
        private TransparentBackgroundPanel m_BackGroundLEDCodedSliderPanel;

        /// <summary>
        /// These LED panels have no initialiser and start null.
        /// </summary>
        private LMSControlPanel m_LEDChannelsControlPanel;        
        private LMSControlPanel m_LEDCodedSliderControlPanel;

        /// <summary>
        /// Starts null until the coded slider control is created and assigned.
        /// </summary>
        private ModuleLEDCodedSlider m_LEDCodedSliderControl = null;

        /// <summary>
        /// Null until assigned, not an empty list, so enumerating it before assignment would throw.
        /// </summary>
        private List<ModuleSingleLEDChannel> m_ListOfSingleLEDChannels = null;

        private LMSLinkLabel m_LinkLabelLED;
        /// <summary>
        /// Unlike the LED link label above it, this field holds a control panel and is explicitly
        /// null at start.
        /// </summary>
        private LMSControlPanel m_LinkLabelLEDControl = null;
        private TransparentBackgroundPanel m_BackgroundLinkLabelLEDPanel;
        #endregion

        /// <summary>
        /// These two fields have no access modifier, so they are private by default. Both GIST
        /// flags start false.
        /// </summary>
        bool m_bGISTShowExtensions = false;
        bool m_bGISTAutomaticImageAcquisitionIsActive = false;

        #region Scan Dependent Channel Control
        /// <summary>
        /// Enabling Controll for the GIST pump Laser, so it could not change for the DYE settings
        /// </summary>
        private ScanDependentEnabler m_GISTChannelScanDependentEnabler;

        #endregion

        #region GIST Backpumping Laser Definitions

        /// <summary>
        /// None of the GIST backpumping laser fields has an initialiser, so the panel, slider and
        /// checkbox start null.
        /// </summary>
        private TransparentBackgroundPanel m_BackGroundGISTBackpumpingLaserPanel;
        private LMSControlPanel m_GISTBackpumpingLaserSettingPanel;
        private ModuleGISTBackpumpingLaserSlider m_GISTBackpumpingLaserSlider;
        private LMSCheckBox m_GISTBackpumpingCheckBoxEnable;
        #endregion

        #region Online Shading Correction stuff
        /// <summary>
        /// These shading flags also default to private and start false, so online shading
        /// correction counts as neither possible nor supported at first.
        /// </summary>
        bool m_bCanDoOnlineShadingCorrection = false;
        bool m_bIsOnlineShadingCorrectionSupported = false;
        private System.Windows.Forms.ToolTip m_tooltipOnlineShadingCorrection;
        /// <summary>
        /// Setup form for shading correction, taken from LASAF.Modules. It starts null.
        /// </summary>
        private LASAF.Modules.ModuleShadingCorrectionSetup m_formModuleShadingCorrectionSetup;
        bool m_bShowOnlineShadingCorrectionWizard = false;
        #endregion

        /// <summary>
        /// Field-like event that stays null until a handler subscribes. Raising it from inside the
        /// class needs a null check or ?.Invoke, or it throws NullReferenceException when nothing
        /// is subscribed.
        /// </summary>
        public event EventHandler ContentChanged;
    }
}
