/*
 * Provides a collapsible TIRF control panel with these parts: an auto-align button with a status
 * message, penetration-depth selection (a preset toolbar or an aperture track bar), checkboxes for
 * shared depth and fast mode, four azimuth arrow buttons and a sensor intensity gauge. The
 * constructor reads capability flags and builds and lays out the controls in Init. It registers
 * its observer for server and GUI state nodes only when TIRF is available. Server changes arrive
 * in OnUpdateObserver, which dispatches to small update methods, and user actions write to state
 * nodes and publish them with m_Observer.Update. RelocateControls derives all positions from the
 * four Show flags and returns the content height that OnResize applies, while the nested
 * TIRFTrackBar maps aperture values onto a two-segment display scale.
 */
#region Using Directives

using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using VelmeTro;
using VelmeTro.GUI;
using VelmeTro.General;
using VelmeTro.SubControls;

using GUISubject;
using HWServerConnection;
using SoftwarePatterns;
using CommonDataStructures;
using LASLife.Forms;
using ResLibrary;

using BRABETIX;

#endregion

namespace LASLife.Modules
{
    /// <summary>
    /// Inherits from LMSControlPanel; this class fills the panel caption through UpdateText and
    /// adjusts the panel height to its content in OnResize.
    /// </summary>
    public class ModuleTIRF : LMSControlPanel
    {
        #region Variables

        /// <summary>
        /// Receives change notifications for every node added in Register and also publishes this
        /// panel's own writes through Update; it is released in Dispose.
        /// </summary>
        protected IObserver m_Observer;

        protected RALVONOFrameLabel m_FrameLabelShutter;
        protected LMSCheckBox m_CheckBoxShutter;

        protected RALVONOFrameLabel m_FrameLabelInit;

        protected RALVONOTrackBar m_RangeControlCollimator;
        protected RALVONOTextBox m_TBCollimator;
        protected LMSButton m_BtnAutoAlignment;
        protected LMSButton m_BtnEnableCollimator;
        protected LMSButton m_BtnTirfConfig;


        protected RALVONOFrameLabel m_FrameLabelTIRFControl;

        protected LMSToolBar m_ToolBarAzimuth;
        protected RALVONOPushButton m_BtnShiftLeft;
        protected RALVONOPushButton m_BtnShiftRight;
        protected RALVONOPushButton m_BtnShiftUp;
        protected RALVONOPushButton m_BtnShiftDown;

        protected RALVONOTrackBar m_RangeControl;
        protected LMSLabel labelSouth;
        protected LMSLabel labelNorth;
        protected LMSLabel labelWest;
        protected LMSLabel labelEast;
        protected LMSLabel lmslabelAzimuthValue;

        protected LMSLabel m_labelPenetrationDepth;
        protected LMSLabel m_LabelPenetrationValue;
        protected LMSLabel m_labelAutoCorrectionState;
        protected LMSCheckBox m_cbUsePDForAll;
        protected LMSCheckBox m_cbFastMode;
          
        protected RALVONOTextBox m_TBLaser;

        protected System.Windows.Forms.Panel m_BackgroundPanelPenetration;

        protected LMSLabel labelLaser;

        protected LMSToolBar m_ToolBarPenetrationDepth;

        /// <summary>
        /// Manual-mode counterpart of the preset toolbar; it sits at the same origin inside
        /// m_BackgroundPanelPenetration and only one of the two is shown at a time.
        /// </summary>
        private TIRFTrackBar m_TrackBarPenetrationDepth;

        protected LMSLabel m_labelTIRFMessage;

        /// <summary>
        /// Shows TIRFSensorIntensity on a scale with MaxValue 100; it is visible only in manual
        /// mode and is reset to 0 whenever AdjustIntensityUpdates switches readout off.
        /// </summary>
        private RALVONOGauge m_GaugeSensor;
        private LMSLabel m_GaugeSensorLabel;

        /// <summary>
        /// Last azimuth read from the active channel in SetAzimuthValues; the values 0, 90, 180 and
        /// 270 each select one arrow button.
        /// </summary>
        protected int m_AzimuthDev;
        protected int m_ApertureDev;
        protected int m_ApertureDevMin;
        protected int m_ApertureDevMax;
        protected int m_ApertureRecMin;
        protected int m_ApertureRecMax;
        protected double m_AperturePenetration;
        protected double m_ApertureRefracIndex;
        protected int m_WaveLength;
        protected int m_CollimatorDevMin;
        protected int m_CollimatorDevMax;
        protected int m_CollimatorDev;

        /// <summary>
        /// Layout flags set through the public properties; RelocateControls,
        /// SetVisibleStateOfControls and OnPaint read them to decide which groups take space, are
        /// visible and get separator lines.
        /// </summary>
        bool m_bShowAutoAlignment = true;
        bool m_bShowPenetrationDepth = true;
        bool m_bShowPenetrationModes = true;
        bool m_bShowAzimuthControls = true;

        /// <summary>
        /// Shared tooltip instance; only the sensor gauge is given a text in CreateSensorControls.
        /// </summary>
        ToolTip m_Tip = new ToolTip();

        /// <summary>
        /// Mirrors the server's TIRFManualMode: true selects the aperture track bar and sensor
        /// gauge, false the preset toolbar. It is refreshed in Init and whenever TIRFManualMode
        /// changes, before any method that branches on it runs.
        /// </summary>
        private bool m_bTIRFManualMode = false;
        /// <summary>
        /// Holds the result of the most recent IsLiveState call.
        /// </summary>
        private bool m_bLiveState = false;
        private bool m_bPrepareForTIRFValidation = false;

        /// <summary>
        /// Read once in the constructor; when false, Register is skipped, so no notifications
        /// arrive, and Init builds the controls without loading any TIRF data into them.
        /// </summary>
        private bool m_bCanDoTIRF;
        private bool m_bCanDoGIST;
        /// <summary>
        /// Created in Init and later disposed or recreated by UpdateScanDependentEnabler depending
        /// on ATL mode and GIST step; this panel is passed to its constructor.
        /// </summary>
        private ScanDependentEnabler m_MyScanDependentEnabler;
        /// <summary>
        /// Popup shown while the alignment camera initializes; the auto-align click opens it and
        /// OnUpdateObserver closes it once TIRFAutoAlignmentStarted turns true.
        /// </summary>
        private InitAlignmentCameraNotificationForm m_myInitAlignmentCameraNotificationForm;

        #endregion

        #region Events


        /// <summary>
        /// Each event is raised by OnButtonClicked for its arrow before the new azimuth is written
        /// to the active channel.
        /// </summary>
        public event System.EventHandler EventShiftLeft;
        public event System.EventHandler EventShiftUp;
        public event System.EventHandler EventShiftRight;
        public event System.EventHandler EventShiftDown;

        #endregion

        #region Properties

        /// <summary>
        /// Each Show setter stores its flag and calls RelocateControls at once, which dereferences
        /// the controls built in Init, so these setters need Init to have found an active channel.
        /// </summary>
        public bool ShowAutoAlignment
        {
            get { return m_bShowAutoAlignment; }
            set
            {
                m_bShowAutoAlignment = value;
                RelocateControls();
            }
        }

        public bool ShowPenetrationDepth
        {
            get { return m_bShowPenetrationDepth; }
            set
            {
                m_bShowPenetrationDepth = value;
                RelocateControls();
            }
        }

        /// <summary>
        /// The stored value is ANDed with the server's CanDoTIRFSeqencer, so setting true has no
        /// effect on hardware without the sequencer, and the getter returns the combined value.
        /// </summary>
        public bool ShowPenetrationModes
        {
            get { return m_bShowPenetrationModes; }
            set
            {
                bool bState = false;

                bState = value;

                // The node value is unboxed to bool, so the node must hold a boxed bool or the
                // cast throws.
                bool bCanDoTIRF2 = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoTIRFSeqencer.Get();

                m_bShowPenetrationModes = bState && bCanDoTIRF2;
                RelocateControls();
            }
        }

        public bool ShowAzimuthControls
        {
            get { return m_bShowAzimuthControls; }
            set
            {
                m_bShowAzimuthControls = value;
                RelocateControls();
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The capability flags are read before Init because Init branches on m_bCanDoTIRF, and the
        /// observer is created first so Register can attach nodes to it. UpdateText runs last and
        /// unconditionally, so the caption shows angle and refraction index even without TIRF.
        /// </summary>
        public ModuleTIRF()
        {
            m_Observer = SubjectManager.CreateObserver("ModuleTIRF");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            m_bCanDoTIRF = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoTIRF.Value;
            m_bCanDoGIST = HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CanDoGIST.Value;

            this.Init();
            this.InitModule();
            if (m_bCanDoTIRF)
            {
                this.Register();
            }

            this.UpdateText();
        }

        #endregion

        protected override void Dispose(bool disposing)  // dispose resources
        {
            // Only the observer is released here; setting the field to null makes a repeated
            // Dispose skip it.
            if (disposing && m_Observer != null)
            {
                m_Observer.Dispose();
                m_Observer = null;
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Name also serves as the help key: OnHelpClicked publishes this.Name to HelpID.
        /// </summary>
        private void InitModule()
        {
            this.Name = "ModuleTIRF";
            this.HelpIcon = true;

            this.HelpClicked += new EventHandler(this.OnHelpClicked);
        }


        /// <summary>
        /// Every node that OnUpdateObserver tests with HasEntryChanged is registered here, or that
        /// test never reports a change. The loop registers the per-channel TIRF nodes of the
        /// channels in ChannelList when this runs, and the wide-field channel of the autofocus node
        /// is registered separately because GetChannelFromIndex reaches it outside ChannelList.
        /// </summary>
        private void Register()
        {
            m_Observer.Register(GUISubjectNode.Instance.WorkflowBar);
            m_Observer.Register(GUISubjectNode.Instance.TIRFAutoAlignmentStarted);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFRefractionIndex);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFCalibration);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFCollimatorDevMin);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFCollimatorDevMax);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFCollimatorDev);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFPenetrationDepthList);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFAngle);

            m_Observer.Register(ServerStateNode_Root.Instance.Camera.IsTIRFCalibrated);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFIsSamePenetrationDepth);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFIsFastMode);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoTIRFFastMode);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoTIRFSeqencer);

            m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);

            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFAzimuthDevMax);

            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFManualMode);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFIntensityReadout);

            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFApertureDevMin);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFApertureDevMax);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFApertureDevStartTR);

            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFSensorIntensity);

            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFAppConditionContrastMethod);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFAppConditionObjective);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFAppConditionFiltercube);

            m_Observer.Register(ServerStateNode_Root.Instance.Camera.GISTAppConditionContrastMethod);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.GISTAppConditionObjective);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.GISTAppConditionFiltercube);

            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep);

            m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.SameTIRFPenetrationDepthIndex);

            foreach (ServerStateNode_CameraChannel cameraChannel in ServerStateNode_Root.Instance.Camera.ChannelList)
            {
                m_Observer.Register(cameraChannel.TIRFAzimuthDev);
                m_Observer.Register(cameraChannel.TIRFLaserWavelength);
                m_Observer.Register(cameraChannel.TIRFPenetrationDepthIndex);
                m_Observer.Register(cameraChannel.TIRFApertureDev);
                m_Observer.Register(cameraChannel.TIRFPenetrationDepthFromAperture);

                m_Observer.Register(cameraChannel.ContrastingMethod);
            }

            m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.TIRFAzimuthDev);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.TIRFLaserWavelength);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.TIRFPenetrationDepthIndex);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.TIRFApertureDev);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.TIRFPenetrationDepthFromAperture);
        }


        /// <summary>
        /// Creation order matters: CreateConfigButton builds m_labelTIRFMessage, which the
        /// penetration and sensor controls are positioned under, and CreateAzimuthControls reads
        /// the penetration panel's bottom. If the active index resolves to no channel, no control
        /// is created at all.
        /// </summary>
        private void Init()
        {
            // (int)(uint) unboxes the node's uint and reinterprets it as int; values above
            // int.MaxValue become negative, which GetChannelFromIndex turns into null.
            int iActiveIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
            ServerStateNode_CameraChannel channel = GetChannelFromIndex(iActiveIndex);
            if (channel != null)
            {
                m_bTIRFManualMode = ServerStateNode_Root.Instance.Camera.TIRFManualMode.Value;
                bool bCanDoTIRF2 = (bool)ServerStateNode_Root.Instance.Camera.CanDoTIRFSeqencer.Get();

                // Penetration-mode widgets stay hidden on hardware without the TIRF sequencer,
                // whatever the initial flag was.
                m_bShowPenetrationModes &= bCanDoTIRF2;

                CreateConfigButton();
                this.CreatePenetrationDepthControls();
                this.CreateAzimuthControls();
                CreateSensorControls();

                this.RelocateControls();

                if (m_bCanDoTIRF)
                {
                    SetTrackBarApertureRange();
                    this.SetAzimuthValues();

                    // Manual mode shows the aperture track bar and intensity gauge and fills them
                    // from the active channel; preset mode builds the toolbar buttons from
                    // TIRFPenetrationDepthList and hides the track bar and gauge.
                    if (m_bTIRFManualMode)
                    {
                        m_TrackBarPenetrationDepth.Show();
                        ShowIntensityControls(true);
                        UpdateApertureTrackBarSelection();
                        this.UpdateLabelPentrationDepthFromAperture();

                        m_ToolBarPenetrationDepth.Hide();
                    }
                    else
                    {
                        this.UpdateToolBarList();
                        m_ToolBarPenetrationDepth.Show();

                        m_TrackBarPenetrationDepth.Hide();
                        ShowIntensityControls(false);
                    }

                    m_MyScanDependentEnabler = new ScanDependentEnabler(this);
                    m_MyScanDependentEnabler.Continuous = false;

                    // These rely on m_bTIRFManualMode read above. CheckTIRFCalibrationState runs
                    // last because it overrides the visibility and enable states set earlier.
                    this.UpdatePenetrationDepthModes();
                    this.UpdatePenetrationDepthModesCheckboxCaption();

                    this.CheckTIRFCalibrationState();
                }
            }
        }

        /// <summary>
        /// Places the sensor label at x=248 below the message label and the 20x60 gauge two pixels
        /// under it. SetChildIndex with 0 moves the gauge to the front of the z-order among the
        /// panel's children. The gauge starts hidden and ShowIntensityControls decides its
        /// visibility later.
        /// </summary>
        private void CreateSensorControls()
        {
            m_GaugeSensorLabel = new LMSLabel();
            m_GaugeSensorLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_GaugeSensorLabel.Text = "Sensor";
            m_GaugeSensorLabel.TextAlign = ContentAlignment.MiddleLeft;
            m_GaugeSensorLabel.Location = new Point(248, m_labelTIRFMessage.Bottom + 12);
            m_GaugeSensorLabel.AutoSize = true;
            this.Controls.Add(m_GaugeSensorLabel);


            m_GaugeSensor = new RALVONOGauge();
            m_GaugeSensor.MaxValue = 100;
            m_GaugeSensor.Size = new Size(20, 60);
            m_GaugeSensor.Visible = false;
            this.Controls.Add(m_GaugeSensor);
            this.Controls.SetChildIndex(m_GaugeSensor, 0);
            m_GaugeSensor.Location = new Point(265, m_GaugeSensorLabel.Bottom + 2);

            m_Tip.SetToolTip(m_GaugeSensor, ResObj.Instance.GetString("ID_ModuleTIRF_Tooltip_SensorGauge"));
		    m_Tip.Active = true;
        }

        /// <summary>
        /// The message text set here is the default shown until CheckTIRFCalibrationState decides
        /// otherwise; both positions are provisional because RelocateControls moves the button and
        /// label.
        /// </summary>
        private void CreateConfigButton()
        {
            int nPosY = 30;


            m_BtnTirfConfig = new LMSButton();
            m_BtnTirfConfig.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_BtnTirfConfig.Location = new Point(10, nPosY);
            m_BtnTirfConfig.Width = 80;
            m_BtnTirfConfig.Text = "Autoalign";
            m_BtnTirfConfig.Click += new EventHandler(this.m_BtnTirfConfig_Click);

            this.Controls.Add(m_BtnTirfConfig);

            m_labelTIRFMessage = new LMSLabel();
            m_labelTIRFMessage.BorderStyle = BorderStyle.None;
            m_labelTIRFMessage.Text = "No valid Auto-Alignment;\nPlease start Autoalignment process first.";
            m_labelTIRFMessage.Size = new Size(190, 30);
            m_labelTIRFMessage.TextAlign = ContentAlignment.MiddleLeft;
            m_labelTIRFMessage.Location = new Point(m_BtnTirfConfig.Right + 6, nPosY + 2);
            this.Controls.Add(m_labelTIRFMessage);
        }

        /// <summary>
        /// Builds the penetration-depth group: caption and bold value labels, a background panel
        /// hosting both the preset toolbar and the track bar at the same origin, and the
        /// auto-correction label with two checkboxes whose handlers write straight to server nodes.
        /// All positions here are provisional and RelocateControls recomputes them.
        /// </summary>
        private void CreatePenetrationDepthControls()
        {
            m_labelPenetrationDepth = new LMSLabel();
            m_labelPenetrationDepth.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_labelPenetrationDepth.Text = "Penetration Depth:";
            m_labelPenetrationDepth.TextAlign = ContentAlignment.MiddleLeft;
            m_labelPenetrationDepth.Location = new Point(10, m_labelTIRFMessage.Bottom + 18);
            m_labelPenetrationDepth.AutoSize = true;

            m_LabelPenetrationValue = new LMSLabel();
            m_LabelPenetrationValue.AutoSize = true;
            m_LabelPenetrationValue.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelPenetrationValue.Location = new Point(m_labelPenetrationDepth.Right + 5, m_labelPenetrationDepth.Top);
            m_LabelPenetrationValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelPenetrationValue.Font = FontHelper.GetUnivers57Font(8, System.Drawing.FontStyle.Bold); ;

            int nPos = m_labelPenetrationDepth.Bottom + 5;
            m_BackgroundPanelPenetration = new System.Windows.Forms.Panel();
            m_BackgroundPanelPenetration.BackColor = this.BackColor;
            m_BackgroundPanelPenetration.Location = new Point(10, nPos);
            // Width is taken from the module width at creation time, and the Right anchor keeps
            // the panel stretched when the module is later resized.
            m_BackgroundPanelPenetration.Size = new Size(this.Width - 20, 30);
            m_BackgroundPanelPenetration.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

            // Toolbar with different penetration modes
            m_ToolBarPenetrationDepth = new LMSToolBar();
            m_ToolBarPenetrationDepth.Name = "m_ToolBarPenetrationDepth";
            m_ToolBarPenetrationDepth.ButtonSize = ToolBarBtnSize.Larger;
            m_ToolBarPenetrationDepth.Font = FontHelper.GetUnivers57Font(8, FontStyle.Bold);
            m_ToolBarPenetrationDepth.Location = new Point(0, 0);
            m_ToolBarPenetrationDepth.Size = new Size(m_BackgroundPanelPenetration.Width, 24);
            m_ToolBarPenetrationDepth.ButtonClick += new EventHandler(this.OnToolBarPenetrationDepthClicked);

            m_TrackBarPenetrationDepth = new TIRFTrackBar();
            m_TrackBarPenetrationDepth.ValueChanged += new EventHandler(this.TrackBarPenetrationDepth_ValueChanged);
            m_TrackBarPenetrationDepth.Location = m_ToolBarPenetrationDepth.Location;
            m_TrackBarPenetrationDepth.Width = 240;
            m_TrackBarPenetrationDepth.Visible = false;
            m_TrackBarPenetrationDepth.ShowTicks = false;

            // fast mode etc.
            m_labelAutoCorrectionState = new LMSLabel();
            m_labelAutoCorrectionState.Name = "m_labelAutoCorrectionState";
            m_labelAutoCorrectionState.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_labelAutoCorrectionState.Text = "";
            m_labelAutoCorrectionState.TextAlign = ContentAlignment.MiddleLeft;
            m_labelAutoCorrectionState.Location = new Point(10, m_ToolBarPenetrationDepth.Bottom + 10);
            m_labelAutoCorrectionState.AutoSize = false;

            // Its CheckedChanged handler writes the checked state to TIRFIsSamePenetrationDepth
            // and calls SubjectManager.Update.
            m_cbUsePDForAll = new LMSCheckBox();
            m_cbUsePDForAll.Name = "m_cbUsePDForAll";
            m_cbUsePDForAll.Location = new Point(10, m_labelAutoCorrectionState.Bottom + 10);
            m_cbUsePDForAll.Text = ResObj.Instance.GetString("ID_ModuleTIRF_UsePDForAll");
            m_cbUsePDForAll.CheckedChanged += new EventHandler(m_cbUsePDForAll_CheckedChanged);

            m_cbFastMode = new LMSCheckBox();
            m_cbFastMode.Name = "m_cbFastMode";
            m_cbFastMode.Location = new Point(10, m_cbUsePDForAll.Bottom + 10);
            m_cbFastMode.Text = ResObj.Instance.GetString("ID_ModuleTIRF_FastMode");
            m_cbFastMode.CheckedChanged += new EventHandler(m_cbFastMode_CheckedChanged);


            // Insert the controls into the page
            this.Controls.Add(m_LabelPenetrationValue);
            this.Controls.Add(m_labelPenetrationDepth);
            m_BackgroundPanelPenetration.Controls.Add(m_ToolBarPenetrationDepth);
            m_BackgroundPanelPenetration.Controls.Add(m_TrackBarPenetrationDepth);
            this.Controls.Add(m_BackgroundPanelPenetration);
            this.Controls.Add(m_labelAutoCorrectionState);
            this.Controls.Add(m_cbUsePDForAll);
            this.Controls.Add(m_cbFastMode);
        }


        /// <summary>
        /// Each arrow carries its EShiftDirection in Tag, which OnButtonClicked maps to 0, 90, 180
        /// or 270 degrees. The corner styles and sizes are set here, while the final placement
        /// around the up/down pair comes from PositionShiftButtons.
        /// </summary>
        private void CreateAzimuthControls()
        {

            int nPos = this.m_BackgroundPanelPenetration.Bottom;

            m_BtnShiftLeft = new RALVONOPushButton();
            m_BtnShiftLeft.CornerType = RoundedCorner.BottomLeft;
            m_BtnShiftLeft.FixButtonSize = ButtonSize.Small;
            m_BtnShiftLeft.Click += new EventHandler(OnButtonClicked);
            m_BtnShiftLeft.Tag = EShiftDirection.eLeft;
            m_BtnShiftLeft.Image = ResObj.Instance.GetBitmap("ID_ICON_ARROWLEFT_24x24");

            m_BtnShiftUp = new RALVONOPushButton();
            m_BtnShiftUp.CornerType = RoundedCorner.TopRight;
            m_BtnShiftUp.FixButtonSize = ButtonSize.Small;
            m_BtnShiftUp.Click += new EventHandler(OnButtonClicked);
            m_BtnShiftUp.Tag = EShiftDirection.eUp;
            m_BtnShiftUp.Image = ResObj.Instance.GetBitmap("ID_ICON_ARROWUP_24x24");

            m_BtnShiftRight = new RALVONOPushButton();
            m_BtnShiftRight.CornerType = RoundedCorner.BottomRight;
            m_BtnShiftRight.FixButtonSize = ButtonSize.Small;
            m_BtnShiftRight.Click += new EventHandler(OnButtonClicked);
            m_BtnShiftRight.Tag = EShiftDirection.eRight;
            m_BtnShiftRight.Image = ResObj.Instance.GetBitmap("ID_ICON_ARROWRIGHT_24x24");

            m_BtnShiftDown = new RALVONOPushButton();
            m_BtnShiftDown.CornerType = RoundedCorner.TopLeft;
            m_BtnShiftDown.FixButtonSize = ButtonSize.Small;
            m_BtnShiftDown.Click += new EventHandler(OnButtonClicked);
            m_BtnShiftDown.Tag = EShiftDirection.eDown;
            m_BtnShiftDown.Image = ResObj.Instance.GetBitmap("ID_ICON_ARROWDOWN_24x24");

            lmslabelAzimuthValue = new LMSLabel();
            lmslabelAzimuthValue.Text = "Value: 0";
            lmslabelAzimuthValue.TextAlign = ContentAlignment.MiddleLeft;
            lmslabelAzimuthValue.Location = new Point(10, m_BtnShiftDown.Bottom + 15);
            lmslabelAzimuthValue.Size = new Size(150, 12);


            this.Controls.Add(m_BtnShiftLeft);
            this.Controls.Add(m_BtnShiftUp);
            this.Controls.Add(m_BtnShiftRight);
            this.Controls.Add(m_BtnShiftDown);
            this.Controls.Add(lmslabelAzimuthValue);
        }

        /// <summary>
        /// Lays the groups out top to bottom starting at y=20, moving nPos past each visible group
        /// with an 8-pixel gap. It returns nPos - 8, the bottom of the last placed group, which
        /// OnResize uses as the content height. Visibility is applied first, so a hidden group is
        /// both invisible and skipped.
        /// </summary>
        private int RelocateControls()
        {
            this.SetVisibleStateOfControls();

            int nPos = 20;

            // Positions of controls on TIRF Penetration Depth Tabpage
            if (m_bShowAutoAlignment)
            {
                m_BtnTirfConfig.Location = new Point(10, nPos + 10);
                m_labelTIRFMessage.Location = new Point(m_BtnTirfConfig.Right + 6, nPos + 12);
                nPos = m_BtnTirfConfig.Bottom + 8;
            }

            if (m_bShowPenetrationDepth)
            {


                m_labelPenetrationDepth.Location = new Point(10, nPos + 10);
                m_LabelPenetrationValue.Location = new Point(m_labelPenetrationDepth.Right + 5, m_labelPenetrationDepth.Top);

                // locate area to show toolbar and trackbar (only one of these controls are visible at the same time)

                if (m_bShowPenetrationModes)
                {
                    m_BackgroundPanelPenetration.Location = new Point(10, m_labelPenetrationDepth.Bottom + 5);
                }
                else
                {
                    m_BackgroundPanelPenetration.Location = new Point(10, m_labelPenetrationDepth.Bottom + 24);
                }

                nPos = m_BackgroundPanelPenetration.Bottom + 8;
            }

            if (m_bShowPenetrationModes)
            {
                if (m_bShowPenetrationDepth)
                {
                    // When the depth group precedes, the label is pulled 6 px up into the 8 px
                    // gap, leaving 2 px; otherwise it starts 10 px below the previous group.
                    m_labelAutoCorrectionState.Location = new Point(10, nPos - 6);
                }
                else
                {
                    m_labelAutoCorrectionState.Location = new Point(10, nPos + 10);
                }
                m_labelAutoCorrectionState.Size = new Size(Width - 20, 23);
                m_cbUsePDForAll.Location = new Point(10, m_labelAutoCorrectionState.Bottom + 8);
                m_cbUsePDForAll.Size = new Size(Width - 20, 23);
                m_cbFastMode.Location = new Point(10, m_cbUsePDForAll.Bottom + 6);
                m_cbFastMode.Size = new Size(Width - 20, 23);

                nPos = m_cbFastMode.Bottom + 8;
            }

            // Azimuth group: Arrows for evanescent field direction.

            nPos = this.PositionShiftButtons(nPos);

            return (nPos - 8);
        }

        /// <summary>
        /// Arranges the arrows as a cross: left at x=15, up one pixel right of it and raised by
        /// half a button height plus 4, right beside up at the left button's height, and down under
        /// up. The value label follows 10 px lower. Returns the y below the label plus 8, or Starty
        /// unchanged when azimuth controls are hidden.
        /// </summary>
        private int PositionShiftButtons(int Starty)
        {
            // Azimuth group: Arrows for evanescent field direction.

            if (m_bShowAzimuthControls)
            {
                // A start of exactly 30 is reset to 0, so the left button lands at y=32 instead of
                // y=62.
                if (Starty == 30) Starty = 0;

                m_BtnShiftLeft.Location = new System.Drawing.Point(15, Starty + 32);
                m_BtnShiftUp.Location = new System.Drawing.Point(m_BtnShiftLeft.Right + 1, m_BtnShiftLeft.Top - (m_BtnShiftLeft.Height / 2) - 4);
                m_BtnShiftRight.Location = new System.Drawing.Point(m_BtnShiftUp.Right, m_BtnShiftLeft.Top);
                m_BtnShiftDown.Location = new System.Drawing.Point(m_BtnShiftUp.Left, m_BtnShiftUp.Bottom + 4);

                // Azimuth group: show actual value for evanescent field direction.
                lmslabelAzimuthValue.Location = new Point(10, m_BtnShiftDown.Bottom + 10);
                lmslabelAzimuthValue.Size = new Size(150, 12);

                Starty = lmslabelAzimuthValue.Bottom + 8;
            }
            return Starty;
        }

        /// <summary>
        /// In SUOA ATL mode the auto-correction label and both checkboxes are hidden whatever the
        /// flags say. Outside it only the label and the same-depth checkbox follow
        /// m_bShowPenetrationModes, and the fast-mode checkbox's visibility is left to
        /// UpdatePenetrationDepthModes. The message label and sensor gauge are not touched here.
        /// </summary>
        private void SetVisibleStateOfControls()
        {
            EATLUIMode suoamode = (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
            bool bIsSUOAMMode = suoamode == EATLUIMode.Suoa;

            m_BtnTirfConfig.Visible = m_bShowAutoAlignment;

            m_LabelPenetrationValue.Visible = m_bShowPenetrationDepth;
            m_labelPenetrationDepth.Visible = m_bShowPenetrationDepth;
            m_BackgroundPanelPenetration.Visible = m_bShowPenetrationDepth;

            if (bIsSUOAMMode)
            {
                m_labelAutoCorrectionState.Visible = false;
                m_cbUsePDForAll.Visible = false;
                m_cbFastMode.Visible = false;
            }
            else
            {
                m_labelAutoCorrectionState.Visible = m_bShowPenetrationModes;
                m_cbUsePDForAll.Visible = m_bShowPenetrationModes;
            }

            m_BtnShiftLeft.Visible = m_bShowAzimuthControls;
            m_BtnShiftUp.Visible = m_bShowAzimuthControls;
            m_BtnShiftRight.Visible = m_bShowAzimuthControls;
            m_BtnShiftDown.Visible = m_bShowAzimuthControls;
            lmslabelAzimuthValue.Visible = m_bShowAzimuthControls;
        }

        /// <summary>
        /// Intensity readout is requested only while live and in manual mode; otherwise it is
        /// switched off and the gauge reset to 0. The decision is written to TIRFIntensityReadout
        /// and published at once with m_Observer.Update.
        /// </summary>
        private void AdjustIntensityUpdates()
        {
            bool bState = false;
            if (IsLiveState() && m_bTIRFManualMode)
            {
                bState = true;
                // The node value is unboxed to int and shown against the gauge's MaxValue of 100.
                m_GaugeSensor.Value = (int)ServerStateNode_Root.Instance.Camera.TIRFSensorIntensity.Get();
            }
            else
            {
                bState = false;
                m_GaugeSensor.Value = 0;
            }
            
            ServerStateNode_Root.Instance.Camera.TIRFIntensityReadout.Set(bState);
            m_Observer.Update();
        }
        /// <summary>
        /// Returns true only when CanDoChangeOnLive is true and CanDoChangeOnIdleOrPrepare is
        /// false. Example: live=true and idle=false give true, live=true and idle=true give false,
        /// and live=false always gives false. The result is also cached in m_bLiveState.
        /// </summary>
        private bool IsLiveState()
        {
            bool bIsLiveState = false;

            bool bCanChangeStateOnLive = (bool)ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive.Get();
            bool bCanChangeStateOnIdleOPrepare = (bool)ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare.Get();

            if (bCanChangeStateOnLive)
            {
                // if can do change on Live
                bIsLiveState = !bCanChangeStateOnLive || !bCanChangeStateOnIdleOPrepare;
            }

            m_bLiveState = bIsLiveState;

            return m_bLiveState;
        }

        private void ShowIntensityControls(bool bState)
        {
            m_GaugeSensor.Visible = bState;
            m_GaugeSensorLabel.Visible = bState;
        }

        /// <summary>
        /// Copies the aperture limits and the TIRF start value into the track bar, then rescales
        /// it. CalcDrawingSizes must follow the three assignments because it derives Maximum and
        /// GreenRangeMaximum from them. This runs in Init and whenever one of the three nodes
        /// changes.
        /// </summary>
        private void SetTrackBarApertureRange()
        {
            m_TrackBarPenetrationDepth.iApertureMax = ServerStateNode_Root.Instance.Camera.TIRFApertureDevMax.Value;
            m_TrackBarPenetrationDepth.iApertureMin = ServerStateNode_Root.Instance.Camera.TIRFApertureDevMin.Value;
            m_TrackBarPenetrationDepth.iApertureStartTR = ServerStateNode_Root.Instance.Camera.TIRFApertureDevStartTR.Value;
            m_TrackBarPenetrationDepth.CalcDrawingSizes();
        }


        /// <summary>
        /// Returns a tenth of the distance between the bounds, rounded half up, whatever their
        /// order. Example: 0 and 125 give 12 with remainder 5, hence 13, and 125 and 0 give the
        /// same 13.
        /// </summary>
        private int GetTickFrequency(int Minimum, int Maximum)
        {
            int tickFreq = 0;

            if (Maximum >= Minimum)
            {
                tickFreq = (Maximum - Minimum) / 10;
                long longVal = (Maximum - Minimum) % 10;
                if (longVal >= 5)
                    tickFreq++;
            }
            else
            {
                tickFreq = (Minimum - Maximum) / 10;
                long longVal = (Minimum - Maximum) % 10;
                if (longVal >= 5)
                    tickFreq++;
            }

            return tickFreq;
        }

        /// <summary>
        /// Reads the active channel's azimuth, shows it in the label and checks the one arrow
        /// matching 0, 90, 180 or 270; any other value leaves all four unchecked. It ends with
        /// UpdateText, so the caption is refreshed as well.
        /// </summary>
        private void SetAzimuthValues()
        {
            int iActiveIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
            ServerStateNode_CameraChannel channel = GetChannelFromIndex(iActiveIndex);
            if (channel != null)
            {
                m_AzimuthDev = (int)channel.TIRFAzimuthDev.Get();
                lmslabelAzimuthValue.Text = "Evanescent Field Direction: " + m_AzimuthDev.ToString();
                m_BtnShiftDown.Checked = false;
                m_BtnShiftLeft.Checked = false;
                m_BtnShiftRight.Checked = false;
                m_BtnShiftUp.Checked = false;
                switch (m_AzimuthDev)
                {
                    case (0):
                        m_BtnShiftLeft.Checked = true;
                        break;
                    case (90):
                        m_BtnShiftUp.Checked = true;
                        break;
                    case (180):
                        m_BtnShiftRight.Checked = true;
                        break;
                    case (270):
                        m_BtnShiftDown.Checked = true;
                        break;
                }

                UpdateText();
            }
        }

        /// <summary>
        /// Decides whether the TIRF controls are usable and what the message label says. Because
        /// &amp;&amp; binds tighter than ||, controls are enabled when the calibrated flag and all
        /// three TIRF conditions hold, or when all three GIST conditions hold regardless of
        /// calibration. Example: calibrated=false, TIRF conditions true and GIST conditions false
        /// give disabled controls and the auto-align prompt.
        /// </summary>
        private void CheckTIRFCalibrationState()
        {
            int iActiveIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
            ServerStateNode_CameraChannel channel = GetChannelFromIndex(iActiveIndex);
            if (channel != null)
            {
                bool bManual = (bool)ServerStateNode_Root.Instance.Camera.TIRFManualMode.Get();
                // conditions:
                bool bIsChannelCorrectContrastMethod = (bool)ServerStateNode_Root.Instance.Camera.TIRFAppConditionContrastMethod.Get();
                bool bIsChannelCorrectObjective = (bool)ServerStateNode_Root.Instance.Camera.TIRFAppConditionObjective.Get();
                bool bIsChannelCorrectFiltercube = (bool)ServerStateNode_Root.Instance.Camera.TIRFAppConditionFiltercube.Get();
                bool bIsTIRFCalibrated = (bool)ServerStateNode_Root.Instance.Camera.IsTIRFCalibrated.Get();

                bool bCorrectGISTContrastMethod = (bool)ServerStateNode_Root.Instance.Camera.GISTAppConditionContrastMethod.Get();
                bool bCorrectGISTObjective = (bool)ServerStateNode_Root.Instance.Camera.GISTAppConditionObjective.Get();
                bool bCorrectGISTFiltercube = (bool)ServerStateNode_Root.Instance.Camera.GISTAppConditionFiltercube.Get();

                bool bEnableControls =
                    (bIsTIRFCalibrated) && (bIsChannelCorrectContrastMethod && bIsChannelCorrectObjective && bIsChannelCorrectFiltercube) ||
                    (bCorrectGISTContrastMethod && bCorrectGISTObjective && bCorrectGISTFiltercube);
                this.UpdateTIRFEnableState(bEnableControls);

                // The message control must be visible in all cases!
                m_labelTIRFMessage.Visible = true;
                // Penetration controls are shown first and hidden again below when conditions or
                // calibration are missing; only the widget belonging to the current mode is
                // affected.
                this.ShowPenetrationControls(bManual, true);

                // Auto-align stays available whenever either condition set holds, even before
                // calibration, so calibration can be started; the message hides only once
                // calibrated.
                if ((bIsChannelCorrectContrastMethod && bIsChannelCorrectObjective && bIsChannelCorrectFiltercube) ||
                    (bCorrectGISTContrastMethod && bCorrectGISTObjective && bCorrectGISTFiltercube))
                {
                    m_BtnTirfConfig.Enabled = true;

                    if (!bIsTIRFCalibrated)
                    {
                        m_labelTIRFMessage.Text = "No valid Auto-Alignment;\nPlease start Autoalignment process first.";
                        this.ShowPenetrationControls(bManual, false);
                    }
                    else
                    { 
                        m_labelTIRFMessage.Visible = false;
                    }
                }
                else
                {
                    // conditions not true
                    m_BtnTirfConfig.Enabled = false;
                    m_labelTIRFMessage.Text = "Current channel-settings are not TIRF compliant.";
                    this.ShowPenetrationControls(bManual, false);
                }
            }
        }

        /// <summary>
        /// Shows or hides the caption and value labels together with the track bar in manual mode,
        /// or with the toolbar otherwise; the other widget keeps its current visibility.
        /// </summary>
        private void ShowPenetrationControls(bool bManualMode, bool bState)
        {
            if (bManualMode)
            {
                m_TrackBarPenetrationDepth.Visible = bState;
                m_labelPenetrationDepth.Visible = bState;
                m_LabelPenetrationValue.Visible = bState;
            }
            else
            {
                m_ToolBarPenetrationDepth.Visible = bState;
                m_labelPenetrationDepth.Visible = bState;
                m_LabelPenetrationValue.Visible = bState;
            }
        }

        /// <summary>
        /// In preset mode this checks the button whose Tag equals the current index and unchecks
        /// all others. An index outside the button range leaves the check marks as they are. The
        /// value label is refreshed in either case. Tags are unboxed to int, which matches what
        /// UpdateToolBarList stores.
        /// </summary>
        private void UpdatePenetrationDepthToolBarSelection()
        {
            if (!m_bTIRFManualMode)
            {
                int nIndex = GetCurrentPenetrationDepthIndexByMode();

                if (nIndex >= 0 && nIndex < m_ToolBarPenetrationDepth.Buttons.Count)
                {
                    for (int i = 0; i < m_ToolBarPenetrationDepth.Buttons.Count; i++)
                    {
                        ToolBarBtn btn = m_ToolBarPenetrationDepth.Buttons[i] as ToolBarBtn;
                        if (nIndex == (int)btn.Tag)
                        {
                            btn.CheckState = true;
                        }
                        else
                        {
                            btn.CheckState = false;
                        }
                    }
                }

                this.UpdateLabelPenetrationDepth();
            }
        }

        /// <summary>
        /// Rebuilds the preset toolbar from TIRFPenetrationDepthList. Both the Buttons collection
        /// and the child controls are cleared, so no old button stays drawn, and then one button is
        /// created per non-null entry, with Tag holding a counter starting at 0. The foreach casts
        /// each array element to string, so the node must hold strings.
        /// </summary>
        private void UpdateToolBarList()
        {
            Array penetrationModeList = (Array)ServerStateNode_Root.Instance.Camera.TIRFPenetrationDepthList.Get();

            m_ToolBarPenetrationDepth.Buttons.Clear();
            m_ToolBarPenetrationDepth.Controls.Clear();

            m_ToolBarPenetrationDepth.Columns = 10;
            m_ToolBarPenetrationDepth.Rows = 1;
            m_ToolBarPenetrationDepth.MaxColumnCount = 9;

            int j = 0;
            foreach (string str in penetrationModeList)
            {
                if (str != null)
                {
                    ToolBarBtn BtnNew = new ToolBarBtn();
                    BtnNew.Style = ToolBarBtnStyle.Standard;
                    BtnNew.BtnSize = ToolBarBtnSize.Larger;
                    BtnNew.Text = str;
                    BtnNew.Index = 0;
                    BtnNew.CheckState = false;
                    BtnNew.Enabled = true;
                    BtnNew.Tag = j;
                    j++;

                    m_ToolBarPenetrationDepth.Buttons.Add(BtnNew);
                    m_ToolBarPenetrationDepth.Controls.Add(BtnNew);
                }
            }

            // The panel is sized to the toolbar plus 5 px before RelocateControls, which places
            // the following groups below the panel's new bottom.
            m_BackgroundPanelPenetration.Height = m_ToolBarPenetrationDepth.Height + 5;

            this.RelocateControls();

            this.UpdatePenetrationDepthToolBarSelection();
        }


        /// <summary>
        /// Enables or disables the interactive TIRF controls together, and the fast-mode checkbox
        /// additionally needs CanDoTIRFFastMode. Disabling the background panel also disables the
        /// toolbar and track bar inside it. The auto-align button and message label are not changed
        /// here.
        /// </summary>
        private void UpdateTIRFEnableState(bool bEnable)
        {
            bool bCanDoTIRF2Features = (bool)ServerStateNode_Root.Instance.Camera.CanDoTIRFFastMode.Get();

            m_BackgroundPanelPenetration.Enabled = bEnable;
            m_labelAutoCorrectionState.Enabled = bEnable;
            m_cbUsePDForAll.Enabled = bEnable;
            m_cbFastMode.Enabled = bEnable && bCanDoTIRF2Features;

            // Azimuth group: Arrows for evanescent field direction.
            m_BtnShiftLeft.Enabled = bEnable;
            m_BtnShiftUp.Enabled = bEnable;
            m_BtnShiftRight.Enabled = bEnable;
            m_BtnShiftDown.Enabled = bEnable;
            lmslabelAzimuthValue.Enabled = bEnable;

            m_labelPenetrationDepth.Enabled = bEnable;
            m_LabelPenetrationValue.Enabled = bEnable;

            m_GaugeSensor.Enabled = bEnable;
        }

        /// <summary>
        /// Acts only with the TIRF sequencer: it syncs the same-depth checkbox and, outside manual
        /// mode, the fast-mode checkbox and the auto-correction text. Same depth together with fast
        /// mode shows the deactivated string, same depth alone the activated one, and anything else
        /// an empty text. The last line can only clear m_bShowPenetrationModes, never set it, and
        /// it does not relayout.
        /// </summary>
        private void UpdatePenetrationDepthModes()
        {
            bool bCanDoTIRF2 = (bool)ServerStateNode_Root.Instance.Camera.CanDoTIRFSeqencer.Get();
            bool bIsSamePenetrationDepth = (bool)ServerStateNode_Root.Instance.Camera.TIRFIsSamePenetrationDepth.Get();
            bool bIsFastMode = (bool)ServerStateNode_Root.Instance.Camera.TIRFIsFastMode.Get();
            bool bIsFastModeOn = (bool)ServerStateNode_Root.Instance.Camera.CanDoTIRFFastMode.Get();

            if (bCanDoTIRF2)
            {
                m_cbUsePDForAll.Checked = bIsSamePenetrationDepth;
                // in manual mode: no auto corrections
                if (m_bTIRFManualMode)
                {
                    m_cbFastMode.Visible = false;
                    m_labelAutoCorrectionState.Text = "";
                }
                else
                {
                    m_cbFastMode.Visible = true;
                    m_cbFastMode.Checked = bIsFastMode;
                    m_cbFastMode.Enabled = bIsFastModeOn;

                    if (bIsSamePenetrationDepth && bIsFastMode)
                    {
                        m_labelAutoCorrectionState.Text = ResObj.Instance.GetString("ID_ModuleTIRF_AutoCorrectionDeactivated");
                    }
                    else if (bIsSamePenetrationDepth)
                    {
                        m_labelAutoCorrectionState.Text = ResObj.Instance.GetString("ID_ModuleTIRF_AutoCorrectionActivated");
                    }
                    else
                    {
                        m_labelAutoCorrectionState.Text = "";
                    }
                }
            }

            m_bShowPenetrationModes &= bCanDoTIRF2;
        }

        /// <summary>
        /// The same-depth checkbox uses a different resource text in manual mode than in preset
        /// mode.
        /// </summary>
        private void UpdatePenetrationDepthModesCheckboxCaption()
        {
            if (m_bTIRFManualMode)
            {
                m_cbUsePDForAll.Text = ResObj.Instance.GetString("ID_ModuleTIRF_UsePDForAllForManual");
            }
            else
            {
                m_cbUsePDForAll.Text = ResObj.Instance.GetString("ID_ModuleTIRF_UsePDForAll");
            }
        }

        /// <summary>
        /// Manual mode only: shows the active channel's computed penetration depth in whole
        /// nanometres, so 123.6 becomes "124 nm". The node must hold a boxed double.
        /// </summary>
        private void UpdateLabelPentrationDepthFromAperture()
        {
            if (m_bTIRFManualMode)
            {
                int iActiveIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
                ServerStateNode_CameraChannel channel = GetChannelFromIndex(iActiveIndex);
                if (channel != null)
                {
                    double dPenetration = (double)channel.TIRFPenetrationDepthFromAperture.Get();

                    m_LabelPenetrationValue.Text = dPenetration.ToString("f0") + " nm";
                }
            }
        }

        /// <summary>
        /// Preset mode only: looks up the current index in TIRFPenetrationDepthList and shows that
        /// entry. Splitting on the ten digit characters gives an empty first piece exactly when the
        /// entry starts with a digit, and only then is " nm" appended: "100" becomes "100 nm",
        /// while an entry starting with a letter is shown as it is. An out-of-range index or a null
        /// entry leaves the label unchanged.
        /// </summary>
        private void UpdateLabelPenetrationDepth()
        {
            if (!m_bTIRFManualMode)
            {
                int nIndex = this.GetCurrentPenetrationDepthIndexByMode();
                Array penetrationModeList = (Array)ServerStateNode_Root.Instance.Camera.TIRFPenetrationDepthList.Get();
                string sWavelength = "0123456789";
                char[] spliter = sWavelength.ToCharArray();
                if (nIndex >= 0 && nIndex < penetrationModeList.Length)
                {
                    string str = penetrationModeList.GetValue(nIndex) as string;
                    if (str != null)
                    {
                        string[] words = str.Split(spliter);
                        if (words != null && words[0].Equals(String.Empty))
                        {
                            str += " nm";
                        }

                        m_LabelPenetrationValue.Text = str;
                    }
                }
            }
        }

        /// <summary>
        /// Manual mode only: hands the current aperture value to the track bar, which maps it onto
        /// its display scale; negative values are ignored.
        /// </summary>
        private void UpdateApertureTrackBarSelection()
        {
            if (m_bTIRFManualMode)
            {
                int nApertureDev = GetCurrentApertureValueByMode();

                if (nApertureDev > -1)
                {
                    m_TrackBarPenetrationDepth.DisplayApertureValue(nApertureDev);
                }
            }
        }

        /// Update the current TIRF-parameter-values and show them in the panel caption
        private void UpdateText()
        {
            // Builds the caption from angle and refraction index; angle 65.5 and index 1.3333 give
            // "TIRF: Angle: 65.5° Ref.Index: 1.33". Both nodes must hold boxed doubles, and the
            // decimal separator follows the current culture.
            string text = "TIRF:";

            double dAngle = (double)ServerStateNode_Root.Instance.Camera.TIRFAngle.Get();
            double dRefracIndex = (double)ServerStateNode_Root.Instance.Camera.TIRFRefractionIndex.Get();

            text += " Angle: ";
            text += dAngle.ToString();
            text += "°";

            text += " Ref.Index: ";
            text += dRefracIndex.ToString("f2");

            this.Text = text;
        }

        private void UnSelectToolBar()
        {
            foreach (ToolBarBtn btn in m_ToolBarPenetrationDepth.Buttons)
            {
                btn.CheckState = false;
            }
        }

        private ToolBarBtn GetButton(string sID)
        {
            ToolBarBtn foundBtn = null;
            foreach (ToolBarBtn btn in m_ToolBarPenetrationDepth.Buttons)
            {
                if (btn.Tag != null)
                {
                    string str = btn.Tag as string;
                    if (str == sID)
                    {
                        foundBtn = btn;
                    }
                }
            }

            return foundBtn;
        }

        /// <summary>
        /// Indices 0 to Count-1 select that ChannelList entry and negative indices give null. Any
        /// index at or above Count gives the autofocus wide-field channel when it is active, or
        /// null otherwise. Example with 4 channels: 2 gives entry 2, 3000 gives the wide-field
        /// channel if active, and -1 gives null.
        /// </summary>
        private ServerStateNode_CameraChannel GetChannelFromIndex(int nActiveIndex)
        {
            bool bHasWideField = (bool)ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get();
            ServerStateNode_CameraChannel channel = null;
            if (nActiveIndex < ServerStateNode_Root.Instance.Camera.ChannelList.Count)
            {
                if (nActiveIndex >= 0)
                {
                    channel = (ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[nActiveIndex];
                }
            }
            else if (bHasWideField)
            {
                channel = ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel;
            }

            return channel;
        }

        /// <summary>
        /// With the same-depth setting on, every channel uses the shared index; otherwise the
        /// active channel's own index is used, falling back to 0 when no channel resolves.
        /// </summary>
        private int GetCurrentPenetrationDepthIndexByMode()
        {
            int index = 0;
            bool bSamePenetrationDepth = (bool)ServerStateNode_Root.Instance.Camera.TIRFIsSamePenetrationDepth.Get();
            if (bSamePenetrationDepth)
            {
                index = (int)ServerStateNode_Root.Instance.Camera.ChannelList.SameTIRFPenetrationDepthIndex.Get();
            }
            else
            {
                // ActiveChannelIndex can contain values from 0 to 3000 where 3000 stands for WF channel.
                int iActiveChannelIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
                ServerStateNode_CameraChannel channel = GetChannelFromIndex(iActiveChannelIndex);
                if (channel != null)
                {
                    index = (int)channel.TIRFPenetrationDepthIndex.Get();
                }
            }

            return index;
        }

        /// <summary>
        /// Aperture counterpart of GetCurrentPenetrationDepthIndexByMode: it returns the shared
        /// aperture value, or the active channel's TIRFApertureDev, or 0 when no channel resolves.
        /// </summary>
        private int GetCurrentApertureValueByMode()
        {
            int index = 0;
            bool bSamePenetrationDepth = (bool)ServerStateNode_Root.Instance.Camera.TIRFIsSamePenetrationDepth.Get();
            if (bSamePenetrationDepth)
            {
                index = (int)ServerStateNode_Root.Instance.Camera.ChannelList.SameTIRFApertureValue.Get();
            }
            else
            {
                // ActiveChannelIndex can contain values from 0 to 3000 where 3000 stands for WF channel.
                int iActiveChannelIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
                ServerStateNode_CameraChannel channel = GetChannelFromIndex(iActiveChannelIndex);
                if (channel != null)
                {
                    index = (int)channel.TIRFApertureDev.Get();
                }
            }

            return index;
        }

        /// <summary>
        /// Applies changes of the active channel's nodes, each guarded by the current mode:
        /// aperture changes matter in manual mode and index changes in preset mode, while computed
        /// depth and azimuth are refreshed in both. Any exception is written to the debug trace and
        /// swallowed, so the rest of OnUpdateObserver still runs. The value returned is nIndex in
        /// every path.
        /// </summary>
        private int UpdateChannelTIRFData(ServerStateNode_CameraChannel channel, int nIndex)
        {
            try
            {
                if (channel == null)
                {
                    return nIndex;
                }

                if (m_Observer.HasEntryChanged(channel.TIRFApertureDev) && m_bTIRFManualMode)
                {
                    this.UpdateApertureTrackBarSelection();
                    this.UpdateLabelPentrationDepthFromAperture();
                }

                if (m_Observer.HasEntryChanged(channel.TIRFPenetrationDepthIndex) && !m_bTIRFManualMode)
                {
                    this.UpdatePenetrationDepthToolBarSelection();
                    this.UpdateLabelPenetrationDepth();
                }

                if (m_Observer.HasEntryChanged(channel.TIRFPenetrationDepthFromAperture))
                {
                    this.UpdateLabelPentrationDepthFromAperture();
                }
                if (m_Observer.HasEntryChanged(channel.TIRFAzimuthDev))
                {
                    this.SetAzimuthValues();
                }

                return nIndex;
            }
            catch (Exception ex)
            {
                DebugTracer debugTracer = new DebugTracer();
                debugTracer.Write(ex);
                debugTracer.Trace();
            }

            return nIndex;
        }

        /// <summary>
        /// Locks the auto-correction label and both checkboxes during SUOA GIST steps two and
        /// three; a later UpdateTIRFEnableState or UpdatePenetrationDepthModes can enable them
        /// again.
        /// </summary>
        private void EnableTIRF2Controls(bool bEnable)
        {
            m_labelAutoCorrectionState.Enabled = bEnable;
            m_cbUsePDForAll.Enabled = bEnable;
            m_cbFastMode.Enabled = bEnable;
        }

        #region ScanDependentEnabler

        /// <summary>
        /// In SUOA mode at GIST step two or three, the enabler's control list is cleared before it
        /// is disposed and the field is nulled. In every other state one is created if missing, so
        /// repeated calls keep at most one instance.
        /// </summary>
        private void UpdateScanDependentEnabler()
        {
            EATLUIMode nATLMode = (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
            EGIST_Step currentStep = (EGIST_Step)ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value;
            bool bDisable = (nATLMode == EATLUIMode.Suoa &&
                (currentStep == EGIST_Step.Second || currentStep == EGIST_Step.Third));

            if (bDisable)
            {
                if (m_MyScanDependentEnabler != null)
                {
                    m_MyScanDependentEnabler.ControlList.Clear();
                    m_MyScanDependentEnabler.Dispose();
                    m_MyScanDependentEnabler = null;
                }
            }
            else
            {
                if (m_MyScanDependentEnabler == null)
                {
                    m_MyScanDependentEnabler = new ScanDependentEnabler(this);
                    m_MyScanDependentEnabler.Continuous = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// True creates and shows the notification form, and Invalidate plus Update force it to
        /// paint right away instead of on a later message-loop pass; false closes the form and
        /// clears the field if one exists.
        /// </summary>
        private void ShowInitAlignmentCameraNotificationForm(bool bState)
        {
            if (bState)
            {
                m_myInitAlignmentCameraNotificationForm = new InitAlignmentCameraNotificationForm();
                m_myInitAlignmentCameraNotificationForm.DisplayText = "Initializing Alignment-Camera...";
                m_myInitAlignmentCameraNotificationForm.Show();
                m_myInitAlignmentCameraNotificationForm.BringToFront();
                m_myInitAlignmentCameraNotificationForm.Invalidate();
                m_myInitAlignmentCameraNotificationForm.Update();
            }
            else
            {
                if (m_myInitAlignmentCameraNotificationForm != null)
                {
                    m_myInitAlignmentCameraNotificationForm.Close();
                    m_myInitAlignmentCameraNotificationForm = null;
                }
            }
        }

        #region Overrides
        /// Overrides the onpaint-method to show the horizontal separator lines.
        protected override void OnPaint(PaintEventArgs e)   // paint the control
        {
            // Draws separators 10 px below the message label and 10 px below either the fast-mode
            // checkbox or, when only the depth group is shown, the penetration panel; each line
            // spans the client width minus 10 px on both sides. The positions come from the last
            // RelocateControls run.
            base.OnPaint(e);
            System.Drawing.Graphics g = e.Graphics;
            Pen p = new Pen(LMSColor.DustyGray);

            if (m_bShowAutoAlignment)
            {
                g.DrawLine(p,
                    this.ClientRectangle.Left + 10,
                    m_labelTIRFMessage.Bottom + 10,
                    this.ClientRectangle.Right - 10,
                    m_labelTIRFMessage.Bottom + 10);
            }

            if (m_bShowPenetrationModes)
            {
                g.DrawLine(p,
                    this.ClientRectangle.Left + 10,
                    m_cbFastMode.Bottom + 10,
                    this.ClientRectangle.Right - 10,
                    m_cbFastMode.Bottom + 10);
            }
            else if (!m_bShowPenetrationModes && m_bShowPenetrationDepth)
            {
                g.DrawLine(p,
                    this.ClientRectangle.Left + 10,
                    m_BackgroundPanelPenetration.Bottom + 10,
                    this.ClientRectangle.Right - 10,
                    m_BackgroundPanelPenetration.Bottom + 10);
            }
        }

        /// <summary>
        /// Every resize relays out the controls. When the panel is expanded and not animating, its
        /// height is forced to the content height plus 10 and SendSizeChangedEvent is raised.
        /// Setting Height re-enters OnResize, but then the height already equals nHeight + 10
        /// because the layout depends on width only, so it stops there.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            int nHeight = this.RelocateControls();

            if (!m_bDoAnimation)
            {
                if (PanelState == ControlPanelState.Expanded && this.Height != nHeight + 10)
                {
                    Height = nHeight + 10;
                    this.SendSizeChangedEvent();
                }
            }

        }
        #endregion

        //////////////////////////////////////////////////////////////////////
		#region Eventhandler

        private void OnHelpClicked(object sender, EventArgs e)
        {
            // Publishes the panel's Name as HelpID and pushes it with m_Observer.Update.
            GUISubjectNode.Instance.HelpID.Set(this.Name);
            m_Observer.Update();
        }

        /// <summary>
        /// Single dispatcher for all registered nodes. Each block tests its own nodes, so several
        /// blocks can run in one notification and some update methods run more than once.
        /// bStateChanged records that the active channel changed, in which case a full refresh
        /// already ran and the per-channel pass near the end is skipped.
        /// </summary>
        private void OnUpdateObserver(Object source, EventArgs e)
        {
            bool bStateChanged = false;

            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.WorkflowBar))
            {
                EWorkflowBar nWorkflowBar = (EWorkflowBar)GUISubjectNode.Instance.WorkflowBar.Get();
                // Validation is deferred: leaving for eWFB_Acquire arms a flag, and the calibration
                // state is rechecked only on the next return to eWFB_Configuration.
                if (nWorkflowBar == EWorkflowBar.eWFB_Acquire)
                {
                    m_bPrepareForTIRFValidation = true;
                }
                else if (nWorkflowBar == EWorkflowBar.eWFB_Configuration && m_bPrepareForTIRFValidation)
                {
                    m_bPrepareForTIRFValidation = false;
                    this.CheckTIRFCalibrationState();
                }
            }

            // Live state depends on both acquisition flags, so a change of either re-evaluates
            // intensity readout.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive))
            {
                AdjustIntensityUpdates();
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex))
            {
                this.SetAzimuthValues();

                if (ServerStateNode_Root.Instance.Camera.TIRFManualMode.Value)
                {
                    UpdateApertureTrackBarSelection();
                    this.UpdateLabelPentrationDepthFromAperture();
                }
                else
                {
                    this.UpdatePenetrationDepthToolBarSelection();
                    this.UpdateLabelPenetrationDepth();
                }

                this.CheckTIRFCalibrationState();

                bStateChanged = true;
            }

            // A contrasting-method change on any listed channel refreshes the caption.
            foreach (ServerStateNode_CameraChannel channel in ServerStateNode_Root.Instance.Camera.ChannelList)
            {
                if (m_Observer.HasEntryChanged(channel.ContrastingMethod))
                {
                    this.UpdateText();
                }
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFPenetrationDepthList))
            {
                this.UpdateToolBarList();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFAngle))
            {
                this.UpdateText();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFRefractionIndex))
            {
                this.UpdateText();
            }

            // now adapt the TIRF-State (= state of controls) on base of condition changes
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.IsTIRFCalibrated))
            {
                this.CheckTIRFCalibrationState();
            }

            // Any of these four nodes affects the checkbox states or the auto-correction text, so
            // all of them lead to the same refresh.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFIsSamePenetrationDepth) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFIsFastMode) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.CanDoTIRFFastMode) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.CanDoTIRFSeqencer))
            {
                this.UpdatePenetrationDepthModes();
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.SameTIRFPenetrationDepthIndex))
            {
                this.UpdatePenetrationDepthToolBarSelection();
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFManualMode))
            {
                // The mode flag is refreshed first because every method called below branches on
                // it. The two widgets then swap: manual mode shows the track bar and gauge and
                // fills them, and preset mode shows the toolbar and reselects the current preset.
                m_bTIRFManualMode = ServerStateNode_Root.Instance.Camera.TIRFManualMode.Value;
                this.UpdatePenetrationDepthModes();
                this.UpdatePenetrationDepthModesCheckboxCaption();

                this.AdjustIntensityUpdates();

                if (m_bTIRFManualMode)
                {
                    m_TrackBarPenetrationDepth.Show();
                    ShowIntensityControls(true);
                    this.UpdateLabelPentrationDepthFromAperture();

                    m_ToolBarPenetrationDepth.Hide();
                    UpdateApertureTrackBarSelection();
                }
                else
                {
                    m_ToolBarPenetrationDepth.Show();
                    m_TrackBarPenetrationDepth.Hide();
                    ShowIntensityControls(false);
                    this.UpdatePenetrationDepthToolBarSelection();
                }
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFApertureDevMin) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFApertureDevStartTR) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFApertureDevMax))
            {
                SetTrackBarApertureRange();
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFSensorIntensity))
            {
                // The gauge follows the sensor node directly, without the cast used in
                // AdjustIntensityUpdates.
                m_GaugeSensor.Value = ServerStateNode_Root.Instance.Camera.TIRFSensorIntensity.Value;
            }

            // Adapt controls accordingly
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFAppConditionContrastMethod) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFAppConditionObjective) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFAppConditionFiltercube) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.GISTAppConditionContrastMethod) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.GISTAppConditionObjective) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.GISTAppConditionFiltercube))
            {
                this.CheckTIRFCalibrationState();
            }

            // Scan-Dependent-Enabling
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode)
                || m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep))
            {
                // In SUOA mode auto-align is enabled only at GIST step one, and the
                // auto-correction controls are locked at steps two and three. Other ATL modes
                // rerun the calibration check and the mode update. The scan-dependent enabler is
                // managed only when GIST was available at construction.
                EATLUIMode nATLMode = (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
                bool bHasTIRF = (nATLMode != EATLUIMode.Suoa);
                bool bIsfirstGISTStep = ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value == (int)EGIST_Step.First;
                EGIST_Step currentStep = (EGIST_Step)ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value;

                //we don't have the autoalign button in suoa-mode
                if (!bHasTIRF)
                {
                    m_BtnTirfConfig.Enabled = bIsfirstGISTStep;
                    if (currentStep == EGIST_Step.Second || currentStep == EGIST_Step.Third)
                    {
                        this.EnableTIRF2Controls(false);
                    }
                }
                else
                {
                    this.CheckTIRFCalibrationState();
                    this.UpdatePenetrationDepthModes();
                }

                if (m_bCanDoGIST)
                {
                    UpdateScanDependentEnabler();
                }
            }


            // Per-channel pass, skipped when the active channel changed above. Indices of 3000 and
            // above are passed as 3000, the wide-field index, and the value only comes back as the
            // ignored return value.
            if (!bStateChanged)
            {
                // get active channel only; get data and update controls
                int iActiveIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
                ServerStateNode_CameraChannel channel = GetChannelFromIndex(iActiveIndex);
                if (channel != null)
                {
                    if (iActiveIndex >= 3000)
                    {
                        UpdateChannelTIRFData(channel, 3000);
                    }
                    else
                    {
                        UpdateChannelTIRFData(channel, iActiveIndex);
                    }
                }
            }
            {
                // This block is a plain scope and runs on every notification. Once auto-alignment
                // reports it has started, the init notification closes and the flag is reset to
                // false and published, so the next start is seen as a fresh change.
                if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.TIRFAutoAlignmentStarted))
                {
                    bool bAligmentStarted = GUISubjectNode.Instance.TIRFAutoAlignmentStarted.Value;
                    if (bAligmentStarted)
                    {
                        this.ShowInitAlignmentCameraNotificationForm(false);
                        GUISubjectNode.Instance.TIRFAutoAlignmentStarted.Value = false;
                        m_Observer.Update();
                    }
                }
            }
        }

        /// <summary>
        /// Maps the arrow's Tag to an azimuth (left 0, up 90, right 180, down 270) and raises the
        /// matching public event. It then writes the azimuth to the active channel, publishes it
        /// and re-reads it through SetAzimuthValues, so the checked arrow and label show the stored
        /// value. Without an active channel nothing happens, not even the event.
        /// </summary>
        private void OnButtonClicked(object sender, System.EventArgs e)
        {
            // Azimuth group: Arrows for evanescent field direction.
            int iActiveIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
            ServerStateNode_CameraChannel channel = GetChannelFromIndex(iActiveIndex);
            if (channel != null)
            {
                RALVONOPushButton btn = (RALVONOPushButton)sender;

                EShiftDirection nDirection = (EShiftDirection)btn.Tag;
                int nAzimuthDev = 0;

                switch (nDirection)
                {
                    case EShiftDirection.eLeft:
                        nAzimuthDev = 0;
                        if (EventShiftLeft != null)
                        {
                            EventShiftLeft(this, e);
                        }
                        break;
                    case EShiftDirection.eUp:
                        nAzimuthDev = 90;
                        if (EventShiftUp != null)
                        {
                            EventShiftUp(this, e);
                        }
                        break;
                    case EShiftDirection.eRight:
                        nAzimuthDev = 180;
                        if (EventShiftRight != null)
                        {
                            EventShiftRight(this, e);
                        }
                        break;
                    case EShiftDirection.eDown:
                        nAzimuthDev = 270;
                        if (EventShiftDown != null)
                        {
                            EventShiftDown(this, e);
                        }
                        break;
                }
                channel.TIRFAzimuthDev.Set(nAzimuthDev);
                m_Observer.Update();
                this.SetAzimuthValues();
            }
        }

        /// <summary>
        /// The clicked button's Tag is the preset index written to the active channel's
        /// TIRFPenetrationDepthIndex; the label is refreshed before the change is published.
        /// </summary>
        private void OnToolBarPenetrationDepthClicked(object sender, System.EventArgs e)
        {
            LMSToolBar.ToolBarBtnClickEventArgs Txe = e as LMSToolBar.ToolBarBtnClickEventArgs;

            int iActiveIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
            ServerStateNode_CameraChannel channel = GetChannelFromIndex(iActiveIndex);
            if (channel != null)
            {
                ToolBarBtn btn = Txe.Button as ToolBarBtn;

                int nTag = (int)btn.Tag;
                channel.TIRFPenetrationDepthIndex.Set(nTag);

                this.UpdateLabelPenetrationDepth();

                m_Observer.Update();
            }
        }

        private void OnValueCollimatorChanged(object sender, System.EventArgs e)
        {
            m_TBCollimator.Text = m_RangeControlCollimator.Value.ToString();

            m_CollimatorDev = m_RangeControlCollimator.Value;
            ServerStateNode_Root.Instance.Camera.TIRFCollimatorDev.Set(m_RangeControlCollimator.Value);
            m_Observer.Update();
        }

        private void OnAutoAlignment(object sender, System.EventArgs e)
        {
            CommandsMicroscope_TIRFAutoAlignment cmd = new CommandsMicroscope_TIRFAutoAlignment();

            MainFrame.Instance.Cursor = Cursors.WaitCursor;
            cmd.Do();
            MainFrame.Instance.Cursor = Cursors.Default;

            m_Observer.Update();
        }

        /// <summary>
        /// Text that does not parse is ignored. A parsed number is clamped into
        /// m_CollimatorDevMin..m_CollimatorDevMax, the text box is corrected when clamping changed
        /// it, and the value goes to the server and the slider. Example: range 0 to 500 and input
        /// 650 give 500.
        /// </summary>
        private void OnCollimatorValueTextSubmitted(object sender, System.EventArgs e)
        {
            bool bParameterError = false;
            int iCollimatorDev = 0;
            try
            {
                iCollimatorDev = System.Convert.ToInt32(m_TBCollimator.Text);
            }
            catch (Exception)
            {
                bParameterError = true;
            }
            finally
            {
                if (!bParameterError)
                {
                    m_CollimatorDev = Math.Min(Math.Max(m_CollimatorDevMin, iCollimatorDev), m_CollimatorDevMax);
                    if (m_CollimatorDev != iCollimatorDev)
                    {
                        m_TBCollimator.Text = m_CollimatorDev.ToString();
                    }
                    ServerStateNode_Root.Instance.Camera.TIRFCollimatorDev.Set(m_CollimatorDev);
                    m_RangeControlCollimator.Value = m_CollimatorDev;
                    m_Observer.Update();
                }
            }
        }

        private void OnColimmatorEnable(object sender, System.EventArgs e)
        {
            // Slider and text box are disabled while the enable-collimator command runs and
            // re-enabled after Do returns.
            m_RangeControlCollimator.Enabled = false;
            m_TBCollimator.Enabled = false;

            CommandsMicroscope_TIRFEnableCollimator cmd = new CommandsMicroscope_TIRFEnableCollimator();

            MainFrame.Instance.Cursor = Cursors.WaitCursor;
            cmd.Do();
            MainFrame.Instance.Cursor = Cursors.Default;

            m_RangeControlCollimator.Enabled = true;
            m_TBCollimator.Enabled = true;
        }

        /// <summary>
        /// When the microscope reports GIST support, this shows the init notification, turns off
        /// advanced camera features and publishes that, then activates the mixed alignment live
        /// image; OnUpdateObserver closes the notification later. In every case ConfigID is set to
        /// "TIRF-Floating" and published. GIST support here comes from the microscope node, not
        /// from the flag read in the constructor.
        /// </summary>
        private void m_BtnTirfConfig_Click(object sender, System.EventArgs e)
        {
            bool bCanDoGIST = ServerStateNode_Root.Instance.Microscope.IsGISTSupported.Value;
            if (bCanDoGIST)
            { 
                // hide current feature-live image and show mixed Live-Image of Alignment-Camera and Live-Image.
                this.ShowInitAlignmentCameraNotificationForm(true);
                ServerStateNode_Root.Instance.Camera.IsCameraAdvancedFeaturesActive.Value = false;

                m_Observer.Update();

                // activate mixed preview Live-Image of Alignment-Camera and Live-Image
                Command_ActivateTIRFAlignmentLiveImage cmdTIRFAlignmentLiveImage = new Command_ActivateTIRFAlignmentLiveImage();
                cmdTIRFAlignmentLiveImage.bActivate = true;
                cmdTIRFAlignmentLiveImage.Do();
            }

            GUISubjectNode.Instance.ConfigID.Set("TIRF-Floating");
            m_Observer.Update();
        }

        /// <summary>
        /// Converts the slider position back into an aperture value, clamped to the aperture range
        /// by GetApertureFromDisplay, and writes it to the active channel before publishing.
        /// </summary>
        private void TrackBarPenetrationDepth_ValueChanged(object sender, System.EventArgs e)
        {
            int nApertureDev = 0;

            int iActiveIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
            ServerStateNode_CameraChannel channel = GetChannelFromIndex(iActiveIndex);
            if (channel != null)
            {
                nApertureDev = m_TrackBarPenetrationDepth.GetApertureFromDisplay();

                channel.TIRFApertureDev.Set(nApertureDev);
                m_Observer.Update();
            }
        }

        /// <summary>
        /// Writes the checkbox state to TIRFIsFastMode and pushes it through SubjectManager.Update
        /// rather than through this panel's observer.
        /// </summary>
        private void m_cbFastMode_CheckedChanged(object sender, System.EventArgs e)
        {
            ServerStateNode_Root.Instance.Camera.TIRFIsFastMode.Set(m_cbFastMode.Checked);
            SubjectManager.Update();
        }

        private void m_cbUsePDForAll_CheckedChanged(object sender, System.EventArgs e)
        {
            ServerStateNode_Root.Instance.Camera.TIRFIsSamePenetrationDepth.Set(m_cbUsePDForAll.Checked);
            SubjectManager.Update();
        }
        #endregion

        //////////////////////////////////////////////////////////////////////
        #region SubClasses

        // this is for showing adapted aperture value on trackbar.
        private class TIRFTrackBar : RALVONOTrackBar
        {
            // this is the detctor-value. If device value or calculated value is smaller, show it in red color
            public int iApertureStartTR;
            public int iApertureMax;
            public int iApertureMin;
            /// <summary>
            /// Width of the green segment in display units, iApertureMax - iApertureStartTR, or 0
            /// without a start value; the red segment gets the same width above it.
            /// </summary>
            public int GreenRangeMaximum;

            /// <summary>
            /// Aperture values at or above iApertureStartTR belong to the green segment.
            /// </summary>
            public bool IsInsideTIRFRange(int nApertureDev)
            {
                if (nApertureDev >= this.iApertureStartTR)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// With a positive start value the scale runs from iApertureMin to twice the green
            /// width: the lower half maps green apertures and the upper half compresses 0 to
            /// iApertureStartTR. Example: max 1000, start 600 and min 0 give a green width of 400
            /// and a Maximum of 800. Without a start value the scale is simply min to max with no
            /// green segment.
            /// </summary>
            public void CalcDrawingSizes()
            {
                if (this.iApertureStartTR > 0)
                {
                    this.GreenRangeMaximum = this.iApertureMax - this.iApertureStartTR;
                    this.Maximum = this.GreenRangeMaximum * 2;
                    this.Minimum = this.iApertureMin;
                }
                else
                {
                    this.GreenRangeMaximum = 0;
                    this.Maximum = this.iApertureMax;
                    this.Minimum = this.iApertureMin;
                }
            }

            /// <summary>
            /// Green apertures map inverted as iApertureMax - value, so with max 1000 the value
            /// 1000 shows at 0 and 600 at 400. Red apertures are scaled linearly into the upper
            /// half: with green width 400 and start 600, the value 300 gives temp 400 + 400*300/600
            /// = 600 and display 400 + (800 - 600) = 600, while 0 gives 800. Results above Maximum
            /// are pinned to the green edge, and results at or below the green edge to Maximum.
            /// </summary>
            public void DisplayApertureValue(int nApertureDev)
            {
                int displayValue = 0;
                if (IsInsideTIRFRange(nApertureDev))
                {
                    displayValue = this.iApertureMax - nApertureDev;
                    this.ValueWithoutEvent = displayValue;
                }
                else
                {
                    if (this.iApertureStartTR > 0)
                    {
                        // slope is defined by "2 * GreenRangeMaximum"; got startpoint 0 and endpoint GreenRangeMaximum on trackbar for red range.
                        int nTempValue = (this.GreenRangeMaximum) + (this.GreenRangeMaximum * nApertureDev) / this.iApertureStartTR;
                        displayValue = this.GreenRangeMaximum + (this.Maximum - nTempValue);
                        if (displayValue > this.Maximum)
                        {
                            this.ValueWithoutEvent = this.GreenRangeMaximum;
                        }
                        else if (displayValue <= this.GreenRangeMaximum)
                        {
                            this.ValueWithoutEvent = this.Maximum;
                        }
                        else
                        {
                            this.ValueWithoutEvent = displayValue;
                        }
                    }
                    else
                    {
                        this.ValueWithoutEvent = this.Maximum;
                    }
                }
            }

            /// <summary>
            /// Inverse of DisplayApertureValue. Positions up to the green edge give iApertureMax -
            /// position. Further positions are scaled back: with green width 400 and start 600,
            /// position 600 gives red 200, temp 200*600/400 = 300 and aperture 600 - 300 = 300.
            /// Integer division truncates, so 598 displays at 402 and reads back as 597. Without a
            /// green segment, any position above 0 yields iApertureMax, and the result is clamped
            /// to the aperture range.
            /// </summary>
            public int GetApertureFromDisplay()
            {
                int nApertureDev = 0;
                if (this.Value <= this.GreenRangeMaximum)
                {
                    nApertureDev = this.iApertureMax - this.Value;
                }
                else if (this.GreenRangeMaximum > 0)
                {
                    int nDisplayedValueForRed = this.Value - this.GreenRangeMaximum;
                    int nTempValue = (nDisplayedValueForRed * this.iApertureStartTR) / this.GreenRangeMaximum;
                    // Treat Y-Start as the TIRFAppetureDev Value, since this what we need.
                    nApertureDev = this.iApertureStartTR - nTempValue;
                }
                else
                {
                    // we are too far left
                    nApertureDev = this.iApertureMax;
                }

                if (nApertureDev < this.iApertureMin)
                {
                    return this.iApertureMin;
                }
                else if (nApertureDev > this.iApertureMax)
                {
                    return this.iApertureMax;
                }

                return nApertureDev;
            }

            /// <summary>
            /// Fills the share of the range rectangle that corresponds to Minimum up to
            /// GreenRangeMaximum in lime and the rest with the given brush, then outlines it.
            /// Example: Minimum 0, green 400 and Maximum 800 on a 200 px rectangle give 100 px of
            /// lime and 100 px of brush. When Maximum does not exceed Minimum, only the outline is
            /// drawn.
            /// </summary>
            protected override void DrawRangeRect(Graphics g, Brush brush, Pen pen)
            {
                if (this.Maximum > this.Minimum)
                {
                    int nWidth = (int)((double)(this.GreenRangeMaximum - this.Minimum) / (double)(this.Maximum - this.Minimum) * m_RectRange.Width);
                    Rectangle rectGreen = new Rectangle(m_RectRange.X, m_RectRange.Y, nWidth, m_RectRange.Height);
                    g.FillRectangle(Brushes.Lime, rectGreen);

                    Rectangle rectRed = rectGreen;
                    rectRed.X = rectGreen.Right;
                    rectRed.Width = m_RectRange.Width - nWidth;
                    g.FillRectangle(brush, rectRed);
                }
                g.DrawRectangle(pen, m_RectRange.X, m_RectRange.Y, m_RectRange.Width, m_RectRange.Height);
            }
        }

        #endregion
    }
}
