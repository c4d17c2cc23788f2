/*
 * Builds a channel-settings control and connects it to the server and GUI state. It prepares its
 * helper forms and drawing resources, then subscribes to many server-state and GUI subjects, so
 * changes to camera channels, filter wheels, lookup tables, acquisition state, TIRF, GIST, focus
 * stabilizer and online shading correction reach this control. Two observers split the work:
 * general changes go to OnUpdateObserver, and fast filter wheel changes go to
 * OnUpdateFilterWheels. A few server values are copied into fields only once, so they hold the
 * state from the moment of construction. InitControl and then CreateControls run only after all
 * registrations and cached reads are done.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using HWServerConnection;
using GUILogic;
using GUISubject;
using SoftwarePatterns;

using BRABETIX;

using VelmeTro.General;

using LASAF.Modules;

namespace LASLife.Modules
{
  /// <summary>
  /// Summary description for ModuleFluorochrome.
  /// </summary>
  /// 
  public partial class ModuleFluorochrome : System.Windows.Forms.Control
  {
    /// <summary>
    /// Maps strings to ints; it starts empty and nothing in this constructor adds to it.
    /// </summary>
    private Dictionary<string, int> m_DictonaryContrastMethods = new Dictionary<string, int>();
    /// <summary>
    /// Field initializers run before the constructor body, so this list and the next are fetched
    /// from the server-state singleton as soon as the control is created. The cast to Array throws
    /// InvalidCastException if Get() returns anything that is not an array.
    /// </summary>
    private Array m_ContrastMethodsNameList = (Array)ServerStateNode_Root.Instance.Microscope.ContrastingMethodNameList.Get();
    private Array ContrastmethodsList = (Array)ServerStateNode_Root.Instance.Microscope.ContrastingMethodList.Get();
    private bool m_bContrastIsFluo = true;
    private ArrayList m_ScanObservedControls = new ArrayList();
    private ArrayList m_ScanObservedLaserControls = new ArrayList();
    /// <summary>
    /// Starts at the raw value -1 cast to the enum, rather than at a named member.
    /// </summary>
    private EMicroscopeILLedLightMode m_eCodedLEDSliderMode = (EMicroscopeILLedLightMode)(-1);
    /// <summary>
    /// The line color and the arrow pen use the same RGB value (255, 174, 0); changing one without
    /// the other makes arrows and lines differ in color.
    /// </summary>
    private Color m_ColorLine = Color.FromArgb(255, 174, 0);
    private Pen m_PenArrow = new Pen(Color.FromArgb(255, 174, 0), 1f);
    /// <summary>
    /// Gray pen 2 pixels wide, twice the width of the 1-pixel arrow pen.
    /// </summary>
    private Pen m_penDottedGrayLine = new Pen(LMSColor.AgateGray, 2f);
    /// <summary>
    /// Extension panels keyed by int; the dictionary is empty at construction.
    /// </summary>
    private Dictionary<int, ContrastMethodExtensionPanel> m_dictCMExtPanels = new Dictionary<int, ContrastMethodExtensionPanel>();
    private int m_nActiveCMExtPanelContrastMethodID = -1;
    /// <summary>
    /// Starts empty; nothing in this constructor fills it.
    /// </summary>
    private List<SingleWFChannelControl> m_GISTSpecialChannelList = new List<SingleWFChannelControl>();

    /// <summary>
    /// By the time this body runs, the field initializers above have already queried
    /// ServerStateNode_Root.Instance, so the server-state singleton must be reachable before this
    /// control is constructed.
    /// </summary>
    public ModuleFluorochrome() : base()
    {
      // The info popup is created once for each control instance.
      m_formInfoPopupMessage = new LASLife.Forms.InfoMessageForm();

      // The setup form is created here and its VisibleChanged event is hooked right away, so
      // showing or hiding it calls back into this control from its first use.
      m_formModuleShadingCorrectionSetup = new ModuleShadingCorrectionSetup();
      this.m_formModuleShadingCorrectionSetup.VisibleChanged += new System.EventHandler(this.m_formModuleShadingCorrectionSetup_VisibleChanged);

      // UserPaint lets the control draw itself, AllPaintingInWmPaint skips the separate background
      // erase, and DoubleBuffer draws into an off-screen buffer first; together they reduce
      // flicker when the control repaints after an update.
      SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

      // Outside a debugger all six debug flags are forced off, so debug-only options stay hidden
      // in normal runs; with a debugger attached the flags keep whatever values they already have.
      if(Debugger.IsAttached == false)
      {
        DEBUGUSEOPTIONS = false;
        DEBUGSHOWTIRF = false;
        DEBUGSHOWSPINDISK = false;
        DEBUGSHOWFILTERWHEELS = false;
        DEBUGSHOWMONO = false;
        DEBUGSHOWASI = false; //ASI FWs, which will not be shown in the GUI yet
      }

      // Both capability flags are copied once. CanDoOnlineShadingCorrection is also registered
      // with the observer further down, but IsOnlineShadingCorrectionSupported is not, so this
      // constructor only gives it its construction-time value.
      m_bCanDoOnlineShadingCorrection = ServerStateNode_Root.Instance.Camera.CanDoOnlineShadingCorrection.Value;
      m_bIsOnlineShadingCorrectionSupported = ServerStateNode_Root.Instance.Camera.IsOnlineShadingCorrectionSupported.Value;

      // The handler is attached before any Register call, so it is in place before the first
      // subject is registered.
      m_Observer = SubjectManager.CreateObserver("ModuleFluorochromeWF");
      m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);
      m_Observer.Register(GUISubjectNode.Instance.WFChannels);
      m_Observer.Register(GUISubjectNode.Instance.ActiveWFChannelIndex);

      m_Observer.Register(GUISubjectNode.Instance.IsOneMonitorSolution);
      m_Observer.Register(GUISubjectNode.Instance.SplitterState);
      m_Observer.Register(GUISubjectNode.Instance.SplitterSize);
      m_Observer.Register(GUISubjectNode.Instance.IsProductCodeELF);
      m_Observer.Register(GUISubjectNode.Instance.IsAF6000EWithoutLicense);

      m_Observer.Register(GUISubjectNode.Instance.DebugFlagUseDebugLightOptions);
      m_Observer.Register(GUISubjectNode.Instance.DebugFlagShowFilterWheels);
      m_Observer.Register(GUISubjectNode.Instance.DebugFlagShowTIRF);
      m_Observer.Register(GUISubjectNode.Instance.DebugFlagShowCARV);
      m_Observer.Register(GUISubjectNode.Instance.DebugFlagShowMono);
      m_Observer.Register(GUISubjectNode.Instance.DebugFlagShowASI); //ASI FWs, which will not be shown in the GUI yet

      // Besides each channel's own properties below, the channel list itself and its active index
      // are registered, so changes to the list and to the active channel also notify
      // OnUpdateObserver.
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList);

      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.CanDoWaveLength);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel.CanDoASIFilterWheel); //ASI FWs
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel.ASIFilterWheelMaxPos);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel.ASIFilterWheelMinPos);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFLaserWavelengthList);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.CanDoRelFocusCorrection);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoTIRFSeqencer);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoOverlapMode);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.ReasonForCanNotDoOverlapMode);

      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.LUT);
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.IsAutoFocusHSActive);

      m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.FilterSet);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ChangeChannelConfFlag);

      m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFAppConditionContrastMethod);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFAppConditionObjective);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFAppConditionFiltercube);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.IsTIRFCalibrated);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoFastTIRFIlluminationSwitching);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.IsTIRFFastIlluminationSwitchingActive);

      m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoSynchronuosReadOut);
      m_Observer.Register(ServerStateNode_Root.Instance.Microscope.ILLEDIllumination.CodedSliderMode); //for coded LEDSlider and IllTLLamp, which is not shown in LAS2.15
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.CameraState);

      //add dic bias slider
      m_Observer.Register(ServerStateNode_Root.Instance.Microscope.DICShearingList);
      m_Observer.Register(ServerStateNode_Root.Instance.Microscope.DIC.BiasValue);

      m_Observer.Register(ServerStateNode_Root.Instance.Camera.MaxChannelCount);

      // The LUT collection is enumerated once, so only the entries present at this moment get
      // their LUTName registered by this constructor.
      foreach( ServerStateNode_LUT_Entry lutWFNode in ServerStateNode_Root.Instance.Acquire.LUT )
      {
        m_Observer.Register(lutWFNode.LUTName);
      }
      // Each camera channel present at construction gets its per-channel properties registered.
      // The same set, apart from DyeName, is repeated for the autofocus channel after the loop.
      foreach( ServerStateNode_CameraChannel channelNode in ServerStateNode_Root.Instance.Camera.ChannelList )
      {
        m_Observer.Register(channelNode.IsActive);
        m_Observer.Register(channelNode.Intensity);
        m_Observer.Register(channelNode.ExposureTime);
        m_Observer.Register(channelNode.FluoCubeName);
        m_Observer.Register(channelNode.FluoCubePos);
        m_Observer.Register(channelNode.Wavelength);
        m_Observer.Register(channelNode.ContrastingMethod);
        m_Observer.Register(channelNode.ASIFilterWheelPos);
        m_Observer.Register(channelNode.RelFocusZPosition);
        m_Observer.Register(channelNode.IsRFCSet);
        m_Observer.Register(channelNode.SpinDiskFilterSetPos);
        m_Observer.Register(channelNode.UseSpinDisk);
        m_Observer.Register(channelNode.IsSDContrastingMethod);

        m_Observer.Register(channelNode.TIRFLaserWavelength);

        m_Observer.Register(channelNode.ILLEDIntensityList);
        m_Observer.Register(channelNode.ILLEDActiveStateList);
        m_Observer.Register(channelNode.ILLEDValidStateList);

        m_Observer.Register(channelNode.TIRFFastIlluminationSwitchingMode);

        //add flag for original dye, now it is a channel configuration parameter not a 
        //hardware condition anymore
        m_Observer.Register(channelNode.DyeName);

        //support of GIST on channel level
        m_Observer.Register(channelNode.IsGISTBackpumpingEnabled);

        m_Observer.Register(channelNode.LightPathSettingsChanged);
      }
      // The autofocus WFChannel's properties are registered one by one, mirroring the channel
      // loop; DyeName is the only property from that loop not repeated here.
      // ChangeChannelConfFlag, registered earlier, and the Subsystem node are registered only for
      // this channel.
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.IsActive);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.Intensity);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ExposureTime);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.FluoCubeName);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.FluoCubePos);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.Wavelength);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ContrastingMethod);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ASIFilterWheelPos);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.RelFocusZPosition);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.IsRFCSet);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.SpinDiskFilterSetPos);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.UseSpinDisk);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.IsSDContrastingMethod);

      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.TIRFLaserWavelength);
      
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ILLEDIntensityList);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ILLEDActiveStateList);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ILLEDValidStateList);
      
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.TIRFFastIlluminationSwitchingMode);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.Subsystem);

      //support of GIST on channel level
      //registering to the property of the AFWFChannel will be sufficient...
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.IsGISTBackpumpingEnabled);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.LightPathSettingsChanged);

      // Names of the ASI filter positions present at construction are registered with
      // OnUpdateObserver's observer.
      foreach (ServerStateNode_ASIFilterPos ASIFilterPosNode in ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel.ASIFilterPosList)
      {
        m_Observer.Register(ASIFilterPosNode.Name); 
      }

      // A second observer keeps fast filter wheel changes apart: its updates go to
      // OnUpdateFilterWheels instead of OnUpdateObserver.
      m_FilterWheelObserver = SubjectManager.CreateObserver("FilterWheelObserverModuleFluorochromeWF");
      m_FilterWheelObserver.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateFilterWheels);
      m_FilterWheelObserver.Register(ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel1);
      m_FilterWheelObserver.Register(ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel2);
      m_FilterWheelObserver.Register(ServerStateNode_Root.Instance.Camera.ChannelList.FastEmissionFilterWheel1);
      // ChannelList and ActiveChannelIndex are registered with both observers, so both handlers
      // are subscribed to changes of the channel list and of the active channel.
      m_FilterWheelObserver.Register(ServerStateNode_Root.Instance.Camera.ChannelList);
      m_FilterWheelObserver.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
      // For each channel, only the three fast filter wheel positions go to this observer; the
      // channel's other properties were registered with m_Observer above.
      foreach (ServerStateNode_CameraChannel channelNode in ServerStateNode_Root.Instance.Camera.ChannelList)
      {
        m_FilterWheelObserver.Register(channelNode.FastFilterWheelExcitation1Position);
        m_FilterWheelObserver.Register(channelNode.FastFilterWheelExcitation2Position);
        m_FilterWheelObserver.Register(channelNode.FastFilterWheelEmission1Position);
      }
      // Each wheel property is cast to ServerStateNode_FastFilterWheel to reach its capability
      // flag and position range; the cast throws InvalidCastException if the node has another
      // type. All three wheels get the same three registrations: CanDoFastFilterWheel,
      // FastFilterWheelMaxPos and FastFilterWheelMinPos.
      m_FilterWheelObserver.Register(((ServerStateNode_FastFilterWheel)ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel1).CanDoFastFilterWheel);
      m_FilterWheelObserver.Register(((ServerStateNode_FastFilterWheel)ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel1).FastFilterWheelMaxPos);
      m_FilterWheelObserver.Register(((ServerStateNode_FastFilterWheel)ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel1).FastFilterWheelMinPos);

      m_FilterWheelObserver.Register(((ServerStateNode_FastFilterWheel)ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel2).CanDoFastFilterWheel);
      m_FilterWheelObserver.Register(((ServerStateNode_FastFilterWheel)ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel2).FastFilterWheelMaxPos);
      m_FilterWheelObserver.Register(((ServerStateNode_FastFilterWheel)ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel2).FastFilterWheelMinPos);

      m_FilterWheelObserver.Register(((ServerStateNode_FastFilterWheel)ServerStateNode_Root.Instance.Camera.ChannelList.FastEmissionFilterWheel1).CanDoFastFilterWheel);
      m_FilterWheelObserver.Register(((ServerStateNode_FastFilterWheel)ServerStateNode_Root.Instance.Camera.ChannelList.FastEmissionFilterWheel1).FastFilterWheelMaxPos);
      m_FilterWheelObserver.Register(((ServerStateNode_FastFilterWheel)ServerStateNode_Root.Instance.Camera.ChannelList.FastEmissionFilterWheel1).FastFilterWheelMinPos);

      // Enumerating a wheel yields its position entries; Name and Position are registered for each
      // entry present when the constructor runs.
      foreach (ServerStateNode_FastFilterWheelPos FFW in ((ServerStateNode_FastFilterWheel)ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel1))
      {
        m_FilterWheelObserver.Register(FFW.Name);
        m_FilterWheelObserver.Register(FFW.Position);
      }
      foreach (ServerStateNode_FastFilterWheelPos FFW in ((ServerStateNode_FastFilterWheel)ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel2))
      {
        m_FilterWheelObserver.Register(FFW.Name);
        m_FilterWheelObserver.Register(FFW.Position);
      }
      foreach (ServerStateNode_FastFilterWheelPos FFW in ((ServerStateNode_FastFilterWheel)ServerStateNode_Root.Instance.Camera.ChannelList.FastEmissionFilterWheel1))
      {
        m_FilterWheelObserver.Register(FFW.Name);
        m_FilterWheelObserver.Register(FFW.Position);
      }

      // Snapshot of the overlap-mode reason bits at construction. The same subject was registered
      // with m_Observer above, so change notifications for it go to OnUpdateObserver.
      m_nReasonBitForCanNotDoOverlapMode = (uint)ServerStateNode_Root.Instance.Camera.ReasonForCanNotDoOverlapMode.Get();

      //GIST: 
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.AutoEventControlIsActive);
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep);
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.AutomaticImageAcquisitionIsActive);
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.AutomaticImageAcquisitionStartAtFrameCorrelation);
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.AutomaticImageAcquisitionStopAtFrame);
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.CopyPumpSettingsIsActive);
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.AcquireBlockID);
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.SyncPumpLUT);
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.SyncAcquireLUT);
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.TStackInfo.RepeatCount);


      // GIST capability, ATL mode and GIST step are read into fields now, so they already hold the
      // server's current values when InitControl and CreateControls run. ATLMode and
      // CurrentGISTStep are registered for updates, but CanDoGIST is not registered here.
      m_bCanDoGIST = ServerStateNode_Root.Instance.Acquire.GIST.CanDoGIST.Value;
      // The raw values are cast straight to the enum types; a value with no named member still
      // casts without error.
      m_eCurrentATLMode = (BRABETIX.EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
      m_eCurrentGISTStep = (BRABETIX.EGIST_Step)ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value;

      // The two AFC status LEDs are registered, while IsAFCSupported is read only once and not
      // registered.
      m_Observer.Register(ServerStateNode_Root.Instance.Microscope.AFC.StatusLED1);
      m_Observer.Register(ServerStateNode_Root.Instance.Microscope.AFC.StatusLED2);
      m_bIsFocusStabilizerSupported = ServerStateNode_Root.Instance.Microscope.IsAFCSupported.Value;

      m_Observer.Register(ServerStateNode_Root.Instance.Camera.GISTAppConditionContrastMethod);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.GISTAppConditionObjective);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.GISTAppConditionFiltercube);

      m_Observer.Register(ServerStateNode_Root.Instance.Camera.InfoIPSLoadingFailed);

      // CurrentBlock is cast to ServerStateNode_ATL_BlockInfo, and this line registers only the
      // BlockID of the object CurrentBlock returns at this moment.
      m_Observer.Register(((ServerStateNode_ATL_BlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock).BlockID);

      //register to OSC Properties in Camera node
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentDefinitionState);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentActivationState);

      //register to the flag,that our wizard should be shown
      m_Observer.Register(GUISubjectNode.Instance.ShowOnlineShadingCorrectionReferenceWizard);

      // Registered so that changes to the shading-correction capability, first copied into
      // m_bCanDoOnlineShadingCorrection near the top, still produce notifications after
      // construction.
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoOnlineShadingCorrection);

      m_Observer.Register(ServerStateNode_Root.Instance.Camera.IsExperimentLightPathSettingChanged);

      // Called last, after every subject is registered and the cached state fields are set;
      // InitControl runs before CreateControls.
      InitControl();
      CreateControls();
    }
  }
}
