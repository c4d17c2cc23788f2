/*
 * Widefield image-acquisition control panel (partial class): the constructor takes the
 * ConfigSubjectNode singleton, creates an observer named "ModuleImageWF" and attaches
 * OnUpdateObserver to its UpdateEvent. It then registers a long list of server state nodes,
 * covering camera format, exposure, gain, brightness, color, gamma, channel settings, the
 * autofocus channel, ATL mode, GIST step, shading correction and advanced features. Three
 * capability flags are read once as plain values, and only after that are InitControl,
 * CreateControls and UpdateZoomControls called in that order. The fields hold the panel's
 * controls, value lists, scale factors, state flags and scan-dependent enablers; Dispose releases
 * the observer before the base panel.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using HWServerConnection;
using SoftwarePatterns;
using VelmeTro;
using VelmeTro.GUI;
using VelmeTro.SubControls;

using LASLife.Forms;

namespace LASLife.Modules
{
	public partial class ModuleImageWF : LMSControlPanel
	{
		/// <summary>
		/// Observer built in the constructor; each Register call adds one server state node to the
		/// set it watches, and Dispose releases it.
		/// </summary>
		private IObserver					m_Observer;
		/// <summary>
		/// Taken from the ConfigSubjectNode singleton when the panel is constructed, not created
		/// per panel.
		/// </summary>
		private ConfigSubjectNode			m_ConfigSubject;

		/// <summary>
		/// Positions of the buttons in m_ToolBar, in the order CreateToolBarButtons adds them.
		/// </summary>
		private enum ToolbarButtonIndex
		{
			/// <summary>
			/// Only this one position has a name here, so code that uses it depends on the order in
			/// which the toolbar buttons are added.
			/// </summary>
			HistoToggle = 2
		}

		#region protected GUI elements

		/*managed GUI elements*/
		protected LMSLabel					m_LabelBinning;
		protected LMSComboBox				m_ComboBoxBinning;

		/// <summary>
		/// Toolbar whose button positions ToolbarButtonIndex refers to.
		/// </summary>
		protected LMSToolBar				m_ToolBar;
		protected LMSLabel					m_LabelExposure;
		protected RALVONOTrackBar				m_TrackBarExposure;
		protected RALVONOTextBox				m_TextBoxExposure;
		protected LMSLabel					m_LabelExposureTimeUnit;

		protected LMSLabel					m_LabelFluorochromes;
		protected LMSComboBox				m_ComboBoxFluorochromes;

		protected LMSLabel					m_LabelBrightness;
		protected RALVONOTrackBar				m_TrackBarBrightness;
		protected RALVONOTextBox				m_TextBoxBrightness;

		protected LMSLabel					m_LabelGain;
		protected RALVONOTrackBar				m_TrackBarGain;
		protected RALVONOTextBox				m_TextBoxGain;

		protected LMSLabel					m_LabelEMGain;
		protected RALVONOTrackBar				m_TrackBarEMGain;
		protected RALVONOTextBox				m_TextBoxEMGain ;

		protected LMSLabel					m_LabelLightMode;
		protected LMSToolBar				m_ToolBarIntensity;

		protected RALVONOTrackBar				m_TrackbarZoom;
		protected LMSLabel					m_LabelZoom;
		protected RALVONOTextBox				m_TextBoxZoom;

		protected LMSLabel					m_LabelIntensity;
		protected RALVONOTrackBar				m_TrackBarIntensity;
		protected RALVONOTextBox				m_TextBoxIntensity;
		protected LMSLabel					m_LabelIntensityUnit;
		protected LMSLabel					m_LabelIntensityA;
		protected LMSLabel					m_LabelIntensityB;
		protected LMSLabel					m_LabelIntensityC;

		protected LMSLabel					m_LabelColor;
		protected RALVONOTrackBar				m_TrackBarColor;
		protected RALVONOTextBox				m_TextBoxColor;

		protected MultipleScaledTrackBar	m_MultipleTrackBarGamma;
		protected LMSLabel					m_LabelBlack;
		protected LMSLabel					m_LabelWhite;
		protected LMSLabel					m_LabelGamma;

		protected LMSCheckBox				m_CheckBoxOverlapMode;

		protected LMSComboBox				m_ComboBoxGain;

		protected LASLife.Forms.FormHistogram				m_formHistogram;
		protected ModuleImageHistogram		m_Histogram;

		protected ToolBarBtn				btnHistogram;

		protected RALVONOPanel					m_PanelRGBControls;

		protected LMSButton					m_btnWBExecute;
		protected LMSButton					m_btnColorGainReset;

		protected RALVONOTrackBar				m_tbGainR;
		protected RALVONOTrackBar				m_tbGainG;
		protected RALVONOTrackBar				m_tbGainB;

		protected LMSRadioButton			m_rbGainOptionNone;
		protected LMSRadioButton			m_rbGainOptionWB;
		protected LMSRadioButton			m_rbGainOptionRGBGain;

		protected LMSComboBox				m_cbColorCaptureMode;
		protected LMSLabel					m_lblColorCaptureMode;

		protected RALVONOTextBox				m_txtboxGainR;
		protected RALVONOTextBox				m_txtboxGainG;
		protected RALVONOTextBox				m_txtboxGainB;

		protected LMSLabel					m_lblGainR;
		protected LMSLabel					m_lblGainG;
		protected LMSLabel					m_lblGainB;

		protected ToolBarBtn				m_btnRGBControls;

		protected ToolBarBtn				m_btnShadingCorrectionControls;

		/// <summary>
		/// These three lists are typed as System.Array, so each element must be cast to its actual
		/// type when read.
		/// </summary>
		private Array				m_ExposureTimeList;
		private Array				m_BinningList;
		private Array				m_GainList;

		private float				m_fGainFactor;
		private float				m_fColorFactor;
		private float				m_fGammaFactor;

		/// <summary>
		/// Integer factor kept beside the exposure lists; it is separate from the float factors
		/// below.
		/// </summary>
		private int					m_ExposureTimeUnitFactor;
		private bool				m_GainSlider;

		private bool				m_bExposureValid;
		private bool				m_GainValid;

		private bool				m_bTypeGainInt;
		private bool				m_bCanDoOverlapMode;
		private bool				m_bOverlapModeActive;

		private bool				m_bShowRGBControls;

		private	bool				m_bDoAutoWhiteBalanceAfterSingleCapture;
		private bool				m_bLiveBeforeWB;

		private bool				m_bShowGISTPanel;

		private bool				m_bCanDoGIST;

		private LMSControlPanel		m_panelAdvancedFeatures;

		/// <summary>
		/// Built by its field initializer, which runs before the constructor body, so it is already
		/// non-null when InitControl and CreateControls run.
		/// </summary>
		private ArrayList			m_ScanObserverdControlList = new ArrayList();

		private LASLife.Forms.FormRelativeFocusCorrection m_formRFCDialog;

		private ColorCameraWBRunningForm	m_ColorCameraWBRunningForm;

		/// <summary>
		/// Stores an earlier Enabled value of the RGB panel so that it can be put back later.
		/// </summary>
		private bool				m_bPrevPanelRGBEnabledState;

		private bool				m_bCanDoOnlineShadingCorrection;
		private bool				m_bIsOnlineShadingCorrectionSupported;

		/// <summary>
		/// Enablers declared without an access modifier are private by C# default, unlike the
		/// protected ones below, so derived classes can reach only the protected ones.
		/// </summary>
		ScanDependentEnabler		m_MyScanDependentEnabler;

		protected ScanDependentEnabler				m_ColorCaptureModeScanDependentEnabler;
		protected ScanDependentEnabler		m_TrackBarEMGainScanDependentEnabler;
		protected ScanDependentEnabler		m_TextBoxEMGainScanDependentEnabler;
		ScanDependentEnabler		enablerBinning;
		ScanDependentEnabler		enablerFluorochromes;
		ScanDependentEnabler		enablerRGB;
		ScanDependentEnabler		enablerIntensity;
		ScanDependentEnabler		enablerOverlap;
		#endregion protected GUI elements

		/// <summary>
		/// Builds the panel in a fixed order: help link, config subject, observer with its handler,
		/// node registrations, capability snapshots, then control setup. The observer and its
		/// handler therefore exist before any control is created.
		/// </summary>
		public ModuleImageWF()
		{
			// Ties the panel to the named help page.
			LinkHelp("DLG_acquire_image.html");
			m_ConfigSubject = ConfigSubjectNode.Instance;

			// The name passed here identifies this panel's observer within SubjectManager.
			m_Observer = SubjectManager.CreateObserver("ModuleImageWF");
			// The handler is attached before any node is registered, so every node registered
			// afterwards reports through OnUpdateObserver.
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			// Register state nodes needed for iterative enabling / disabling
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.ImageSizeX);
			// The camera-format and acquire image sizes are both watched, so a change on either
			// side is observed.
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.ImageSizeY);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeX);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeY);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.UnitImageSizeX);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.UnitImageSizeY);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.Resolution);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.ResolutionList);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.Binning);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.BinningList);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.IsColor);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ExposureTimeList);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.IsAutoExposure);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoAutoExposure);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Brightness);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.BrightnessMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.BrightnessMin);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.GainValueMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.GainValueMin);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoEMGainValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.EMGainValueMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.EMGainValueMin);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.EMGainValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ColorSatValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ColorSatValueMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ColorSatValueMin);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Gamma);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.GammaMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.GammaMin);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.BlackValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.BlackValueMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.BlackValueMin);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.WhiteValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.WhiteValueMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.WhiteValueMin);
			// Same-exposure-for-all-channels state: the flag, the shared time and its index are
			// all watched, since any of them can change the exposure shown.
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.IsSameExposureTimeForAllChannelsActive);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.SameExposureTime);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.SameExposureTimeIndex);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.CanDoIntensity);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.IntensityMin);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.IntensityMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.CanDoFluoMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.CanDoFluoModeExtended);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.Resolution);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ZoomMin);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ZoomMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.CanDoZoom);
			// Scan state is watched here next to the camera nodes; the ScanDependentEnabler fields
			// are the controls' counterpart for scan-dependent enabling.
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.HighSpeedModeActive);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.CanDoRelFocusCorrection);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.IsRelFocusCorrectionPossible);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoCCDnormalMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CCDnormalMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.IsSequencerUseEnabled);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoOverlapMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.OverlapModeActive);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoSynchronuosReadOut);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CameraState);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoColorGain);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoAutoWhiteBalance);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoColour);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.IsColor);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ColorCaptureMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
			// Registers per-channel nodes for the channels in the list at construction time only;
			// the loop adds the same eleven nodes for every channel, from exposure index through
			// the three color gain values.
			foreach( ServerStateNode_CameraChannel oChannel in ServerStateNode_Root.Instance.Camera.ChannelList )
			{
				m_Observer.Register(oChannel.ExposureTimeIndex);
				m_Observer.Register(oChannel.Intensity);
				m_Observer.Register(oChannel.IntensityMode);
				m_Observer.Register(oChannel.UserDefName);
				m_Observer.Register(oChannel.GainValue);
				m_Observer.Register(oChannel.EMGainValue);
				m_Observer.Register(oChannel.MicMotorZoom);
				m_Observer.Register(oChannel.ColorGainMode);
				m_Observer.Register(oChannel.ColorGainValueR);
				m_Observer.Register(oChannel.ColorGainValueG);
				m_Observer.Register(oChannel.ColorGainValueB);
			}
			// The autofocus high-speed channel's WF channel is not part of the channel list loop,
			// so its same eleven nodes are registered one by one here.
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ExposureTimeIndex);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.Intensity);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.IntensityMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.UserDefName);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.GainValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.EMGainValue);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.MicMotorZoom);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ColorGainMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ColorGainValueR);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ColorGainValueG);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ColorGainValueB);
			// ATL mode and the current GIST step come from the Acquire branch, not the Camera
			// branch.
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoOnlineShadingCorrection);
			// GIST capability is read once into a field and not registered, so a later server
			// change to it is not observed by this panel.
			m_bCanDoGIST =	ServerStateNode_Root.Instance.Acquire.GIST.CanDoGIST.Value;
			// CanDoOnlineShadingCorrection is registered on the line above, but this field stores
			// only its value at construction time.
			m_bCanDoOnlineShadingCorrection =	ServerStateNode_Root.Instance.Camera.CanDoOnlineShadingCorrection.Value;
			// The shading-correction support flag is only read here and never registered, so the
			// field keeps its construction-time value.
			m_bIsOnlineShadingCorrectionSupported =	ServerStateNode_Root.Instance.Camera.IsOnlineShadingCorrectionSupported.Value;
			// Advanced-feature and FREE-illumination nodes are registered last, after the
			// capability snapshots.
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.IsCameraAdvancedFeaturesActive);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CameraAdvancedFeaturesUpdate);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.IsFREEIlluminationSupported);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoFREEIllumination);
			#region C O D E
			// InitControl runs before CreateControls; both run after all registrations, so the
			// observer already watches every node when the controls are built.
			InitControl();
			CreateControls();

			// Update of Zoom control (Enable/disable) is not captured by observer because other
			// user interfaces change the zoom factor. Zoom control exists in ModuleImageWF and ModuleScanMode.
			// Connection to enabling/disabling events and connecting to slider position updates exist in both user interfaces.
			UpdateZoomControls();

			#endregion C O D E
		}

		/// <summary>
		/// Disposes the observer whether disposing is true or false, and always before
		/// base.Dispose.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The null check covers an instance whose constructor ended before m_Observer was
			// assigned.
			if( m_Observer != null )
				m_Observer.Dispose();

			// The base panel is disposed last, after the observer no longer holds OnUpdateObserver
			// on this panel.
			base.Dispose( disposing );
		}
	}
}
