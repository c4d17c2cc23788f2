/*
 * Shows a floating signal panel for one detector, with gain and offset sliders, their text boxes,
 * and high-voltage controls for HPD detectors, plus pinhole controls that are built but kept
 * hidden. All of its state comes from server state nodes through one observer. Each write from a
 * control is followed by m_Observer.Update(), and OnUpdateObserver redraws the panel from the
 * nodes through UpdateModule. The constructor registers the global pinhole and GUI nodes, and
 * RegisterObserver must then supply the detector before the panel shows any values. When built for
 * automatic close, a ten-second idle countdown fades the panel out and disposes it, and any user
 * interaction restarts that countdown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CommonDataStructures;
using CommonDataStructures.SISystem;
using HWServerConnection;
using GUISubject;
using SoftwarePatterns;
using ResLibrary;
using BRABETIX;
using VelmeTro.GUI;

namespace LASLife.Forms
{
    /// <summary>
    /// LMSControlPanel for the selected detectors
    /// </summary>
    public class FormDetectionUnitSignal : LMSControlPanel
    {
        #region Attributes of the class

        /// <summary>
        /// Pinhole controls are protected so derived panels can reach them. The track bar and text
        /// box are created invisible in InitializeComponent, and the frame, labels, unit combo box
        /// and Airy button are created in CreateControlsPinhole.
        /// </summary>
        protected RALVONOFrameLabel m_FrameLabelPinhole;
        protected RALVONOTrackBar m_TrackBarPinhole;
        protected RALVONOTextBox m_TextBoxPinhole;
        private LMSLabel m_LabelPinholeUnit;
        private LMSLabel m_LabelUnit;
        protected LMSComboBox m_ComboBoxPinholeUnit;
        protected LMSButton m_ButtonAiry;

        /// <summary>
        /// Gain and offset controls are created in InitializeComponent. The gain track bar counts
        /// whole volts, and the offset track bar counts tenths of the offset unit (see Factor in
        /// UpdateModule).
        /// </summary>
        RALVONOTrackBar m_TrackBarGain;
        RALVONOTrackBar m_TrackBarOffset;
        LMSLabel m_LabelGain;
        LMSLabel m_LabelOffset;
        LMSLabel lmsLabel3;
        RALVONOTextBox m_TextBoxGain;
        RALVONOTextBox m_TextBoxOffset;
        /// <summary>
        /// m_TimerStart is the 10 000 ms idle countdown. m_TimerOpacity drives the fade-out that
        /// follows it.
        /// </summary>
        Timer m_TimerStart;
        Timer m_TimerOpacity;
        /// <summary>
        /// HPD controls are created in CreateControlsHPD, and UpdateModule shows them only when the
        /// detector reports IsHPDDetector.
        /// </summary>
        LMSCheckBox m_CheckboxEnableHPD;
        LMSButton m_ButtonResetHPD;
        LMSButton m_ButtonCloseHPD;

        // Variables to indicate old values
        private string m_OldOffset = "";
        private string m_OldGain = "";

        /// <summary>
        /// Captured in the constructor and compared with the live workflow bar value in
        /// OnUpdateObserver to decide on closing.
        /// </summary>
        private EWorkflowBar m_eWorkflowCreatedIn;

        /// <summary>
        /// Track bar steps per pinhole unit. It is computed in InitPinholeControls and read when
        /// converting between pinhole values and track bar positions. Until then it stays 1.
        /// </summary>
        private double m_dPinholeFactor = 1;
        /// <summary>
        /// Power of ten from LMSQuantity.GetNiceExponent. It turns a number typed in the scaled
        /// meter display back into the base unit.
        /// </summary>
        private double m_dPinholeMeterFactor = 1;
        /// <summary>
        /// When true, the panel runs the idle countdown, stays TopMost, and may close itself on
        /// workflow bar changes.
        /// </summary>
        private bool m_bAutomaticClose;

        /// <summary>
        /// The one observer for this panel. Its UpdateEvent drives OnUpdateObserver, and it is
        /// disposed in Dispose.
        /// </summary>
        private IObserver m_Observer;
        /// <summary>
        /// Null until RegisterObserver. UpdateModule, InitModule and IsSPChannelUnit check for
        /// null, but the gain, offset and HPD event handlers use it directly.
        /// </summary>
        private ServerStateNode_Detector m_DetectorNode;
        #endregion Attributes of the class

        #region Construction / Destruction
        /// <summary>
        /// The handler is attached and the nodes registered before the controls exist. The
        /// constructor then builds the controls in a fixed order, because CreateControlsPinhole and
        /// CreateControlsHPD position themselves from controls that InitializeComponent has already
        /// created.
        /// </summary>
        public FormDetectionUnitSignal(
            bool bAutomaticClose)
        {
            // Is created from subsystem "Overview"?
            m_bAutomaticClose = bAutomaticClose;

            // Create an Observer with the Purpose "ModuleDetectionUnit"
            m_Observer = SubjectManager.CreateObserver("ModuleDetectionUnit");
            // Registered before any node, so every later change to a registered entry reaches
            // OnUpdateObserver.
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            // Register observer for pinhole support
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMax);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMin);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMax);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMin);

            // The workflow bar entry is registered so that OnUpdateObserver can test
            // HasEntryChanged on it for automatic closing.
            m_Observer.Register(GUISubjectNode.Instance.WorkflowBar);
            m_Observer.Register(GUISubjectNode.Instance.IsFlimDetActive);

            Load += new EventHandler(FormDetectionUnitSignal_Load);

            // Initialize Controls
            InitializeComponent();
            // This reads m_TrackBarOffset, m_TextBoxPinhole and m_TrackBarPinhole, so it must run
            // after InitializeComponent. It also reads Width before the width below is set.
            CreateControlsPinhole();
            CreateControlsHPD();

            // Save workflowbar status
            m_eWorkflowCreatedIn = GUISubjectNode.Instance.WorkflowBar.Get();

            // The workflow bar value saved above is the reference that OnUpdateObserver compares
            // against.
            InitModuleHelp();

            // Move Controls
            Height = m_TrackBarOffset.Bottom + 10;
            // The height just set is the offset track bar's bottom (64 + 24 = 88) plus 10, giving
            // 98 pixels. The width is fixed at 350.
            Width = 350;
		}

        /// <summary>
        /// Sets the module name that OnHelpClicked later publishes as the help ID, and turns on the
        /// help icon.
        /// </summary>
        private void InitModuleHelp()
        {
            Name = "FormDetectionUnitSignal";     // Each LMS-Module must have an unique name
            HelpIcon = true;                   // Should the module have an conduct an help icon
            HelpClicked += new System.EventHandler(OnHelpClicked);
        }

        /// <summary>
        /// Writes the module name into the global HelpID entry, then pushes the change with the
        /// observer.
        /// </summary>
        private void OnHelpClicked(object sender, System.EventArgs e)
        {
            GUISubjectNode.Instance.HelpID.Set(Name);
            m_Observer.Update();
        }

        /// <summary>
        /// Releases the unmanaged resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The observer is disposed whether or not disposing is true, so it is also released on
            // the finalizer path.
            if (m_Observer != null)
                m_Observer.Dispose();

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion Construction / Destruction

        #region Methods created by VS

        /// <summary>
        /// Builds the gain and offset rows at y = 36 and y = 64, and the hidden pinhole track bar
        /// and text box at y = 92 and y = 94. Only the gain and offset rows are added to Controls
        /// here. The text boxes raise TextSubmitted and the track bars raise ValueChanged, and
        /// those events are the only paths by which this panel writes gain or offset.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.m_TrackBarGain = new VelmeTro.GUI.RALVONOTrackBar();
			this.m_TrackBarOffset = new VelmeTro.GUI.RALVONOTrackBar();
			this.m_LabelGain = new VelmeTro.GUI.LMSLabel();
			this.m_LabelOffset = new VelmeTro.GUI.LMSLabel();
			this.lmsLabel3 = new VelmeTro.GUI.LMSLabel();
			this.m_TextBoxGain = new VelmeTro.GUI.RALVONOTextBox();
			this.m_TextBoxOffset = new VelmeTro.GUI.RALVONOTextBox();
			this.m_TimerStart = new System.Windows.Forms.Timer(this.components);
			this.m_TimerOpacity = new System.Windows.Forms.Timer(this.components);

			((System.ComponentModel.ISupportInitialize)(this.m_TrackBarGain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_TrackBarOffset)).BeginInit();
			this.SuspendLayout();
			// 
			// m_TrackBarGain
			// 
			this.m_TrackBarGain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_TrackBarGain.AutoSize = false;
			this.m_TrackBarGain.FillColor = System.Drawing.Color.Empty;
			this.m_TrackBarGain.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.m_TrackBarGain.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.m_TrackBarGain.IsSizeable = false;
			this.m_TrackBarGain.LMSContextMenu = null;
			this.m_TrackBarGain.Location = new System.Drawing.Point(72, 36);
			this.m_TrackBarGain.Maximum = 10;
			this.m_TrackBarGain.Minimum = 0;
			this.m_TrackBarGain.Name = "m_TrackBarGain";
			this.m_TrackBarGain.RangeHeight = 6;
			this.m_TrackBarGain.Size = new System.Drawing.Size(128, 24);
			this.m_TrackBarGain.TabIndex = 7;
			this.m_TrackBarGain.TrackerPos = 10;
			this.m_TrackBarGain.TransparentBackround = true;
			this.m_TrackBarGain.ValueWithoutEvent = 0;
			this.m_TrackBarGain.ValueChanged += new System.EventHandler(this.m_TrackBarGain_ValueChanged);
			// 
			// m_TrackBarOffset
			// 
			this.m_TrackBarOffset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_TrackBarOffset.AutoSize = false;
			this.m_TrackBarOffset.FillColor = System.Drawing.Color.Empty;
			this.m_TrackBarOffset.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.m_TrackBarOffset.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.m_TrackBarOffset.IsSizeable = false;
			this.m_TrackBarOffset.LMSContextMenu = null;
			this.m_TrackBarOffset.Location = new System.Drawing.Point(72, 64);
			this.m_TrackBarOffset.Maximum = 100;
			this.m_TrackBarOffset.Minimum = 0;
			this.m_TrackBarOffset.Name = "m_TrackBarOffset";
			this.m_TrackBarOffset.RangeHeight = 6;
			this.m_TrackBarOffset.Size = new System.Drawing.Size(128, 24);
			this.m_TrackBarOffset.TabIndex = 8;
			this.m_TrackBarOffset.TrackerPos = 10;
			this.m_TrackBarOffset.TransparentBackround = true;
			this.m_TrackBarOffset.ValueWithoutEvent = 0;
			this.m_TrackBarOffset.ValueChanged += new System.EventHandler(this.m_TrackBarOffset_ValueChanged);

            // 
            // m_TrackBarPinhole
            // 

            this.m_TrackBarPinhole = new RALVONOTrackBar();     
            this.m_TrackBarPinhole.Name = "m_TrackBarPinhole";
            this.m_TrackBarPinhole.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_TrackBarPinhole.Location = new Point(72, 92);
            this.m_TrackBarPinhole.Size = new System.Drawing.Size(128, 24);
            this.m_TrackBarPinhole.Minimum = 0;
            this.m_TrackBarPinhole.Maximum = 100;
            this.m_TrackBarPinhole.TickFrequency = 10;
            this.m_TrackBarPinhole.Value = 0;
            this.m_TrackBarPinhole.ValueChanged += new System.EventHandler(this.m_TrackBarPinhole_ValueChanged);
            this.m_TrackBarPinhole.Visible = false;           
			
            // 
			// m_LabelGain
			// 
			this.m_LabelGain.AutoSize = true;
			this.m_LabelGain.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_LabelGain.LMSContextMenu = null;
			this.m_LabelGain.Location = new System.Drawing.Point(16, 40);
			this.m_LabelGain.Name = "m_LabelGain";
			this.m_LabelGain.Size = new System.Drawing.Size(44, 16);
			this.m_LabelGain.TabIndex = 9;
			this.m_LabelGain.Text = "Gain [V] :";
			// 
			// m_LabelOffset
			// 
			this.m_LabelOffset.AutoSize = true;
			this.m_LabelOffset.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_LabelOffset.LMSContextMenu = null;
			this.m_LabelOffset.Location = new System.Drawing.Point(16, 68);
			this.m_LabelOffset.Name = "m_LabelOffset";
			this.m_LabelOffset.Size = new System.Drawing.Size(52, 16);
			this.m_LabelOffset.TabIndex = 10;
			this.m_LabelOffset.Text = "Offset [%] :";
			// 
			// lmsLabel3
			// 
			this.lmsLabel3.AutoSize = true;
            this.lmsLabel3.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel3.LMSContextMenu = null;
			this.lmsLabel3.Location = new System.Drawing.Point(16, 96);
			this.lmsLabel3.Name = "lmsLabel3";
			this.lmsLabel3.Size = new System.Drawing.Size(52, 16);
			this.lmsLabel3.TabIndex = 11;
            this.lmsLabel3.Text = "Pinhole:";
            this.lmsLabel3.Visible = false;

			// 
			// m_TextBoxGain
			// 
			this.m_TextBoxGain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_TextBoxGain.LMSContextMenu = null;
			this.m_TextBoxGain.Location = new System.Drawing.Point(200, 38);
			this.m_TextBoxGain.Name = "m_TextBoxGain";
			this.m_TextBoxGain.Size = new System.Drawing.Size(40, 24);
			this.m_TextBoxGain.TabIndex = 12;
			this.m_TextBoxGain.Text = "100";
			this.m_TextBoxGain.TextSubmitted += new System.EventHandler(this.m_TextBoxGain_TextSubmitted);
			// 
			// m_TextBoxOffset
			// 
			this.m_TextBoxOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_TextBoxOffset.LMSContextMenu = null;
			this.m_TextBoxOffset.Location = new System.Drawing.Point(200, 66);
			this.m_TextBoxOffset.Name = "m_TextBoxOffset";
			this.m_TextBoxOffset.Size = new System.Drawing.Size(40, 24);
			this.m_TextBoxOffset.TabIndex = 13;
			this.m_TextBoxOffset.Text = "100";
			this.m_TextBoxOffset.TextSubmitted += new System.EventHandler(this.m_TextBoxOffset_TextSubmitted);

            // 
            // m_TextBoxPinhole
            // 
            this.m_TextBoxPinhole = new RALVONOTextBox();
            this.m_TextBoxPinhole.Name = "m_TextBoxPinhole";
            this.m_TextBoxPinhole.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_TextBoxPinhole.Location = new System.Drawing.Point(200, 94);
            this.m_TextBoxPinhole.Size = new System.Drawing.Size(40, 24);
            this.m_TextBoxPinhole.TabIndex = 14;
            this.m_TextBoxPinhole.Text = "0";
            this.m_TextBoxPinhole.TextSubmitted += new System.EventHandler(this.m_TextBoxPinhole_TextSubmitted);
            this.m_TextBoxPinhole.Visible = false;
			// 
			// m_TimerStart
			// 
			this.m_TimerStart.Interval = 10000;
			this.m_TimerStart.Tick += new System.EventHandler(this.m_TimerStart_Tick);
			// 
			// m_TimerOpacity
			// 
			this.m_TimerOpacity.Tick += new System.EventHandler(this.m_TimerOpacity_Tick);

			this.ClientSize = new System.Drawing.Size(248, 200);
			this.Controls.Add(this.m_TextBoxOffset);
			this.Controls.Add(this.m_TextBoxGain);
			this.Controls.Add(this.m_LabelOffset);
			this.Controls.Add(this.m_LabelGain);
			this.Controls.Add(this.m_TrackBarOffset);
			this.Controls.Add(this.m_TrackBarGain);

			this.Name = "FormDetectionUnitSignal";
			this.ShowInTaskbar = false;
			this.Text = "Signal: ";
			this.Click += new System.EventHandler(this.FormDetectionUnitSignal_Click);

			((System.ComponentModel.ISupportInitialize)(this.m_TrackBarGain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_TrackBarOffset)).EndInit();
			this.ResumeLayout(false);
        }

        /// <summary>
        /// Places the HPD row from m_TrackBarGain's bounds, so it must run after
        /// InitializeComponent. The checkbox sits at the track bar's left edge, Reset sits at its
        /// right edge, and Close sits 10 pixels right of Reset. The checkbox handler is attached
        /// later in InitModule.
        /// </summary>
        protected void CreateControlsHPD()
        {

            // 
            // m_CheckBoxEnableHPD
            // 
            m_CheckboxEnableHPD = new LMSCheckBox();
            m_CheckboxEnableHPD.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_CheckboxEnableHPD.Location = new System.Drawing.Point(m_TrackBarGain.Left, m_TrackBarGain.Bottom + 5);
            m_CheckboxEnableHPD.Size = new System.Drawing.Size(100, 25);
            m_CheckboxEnableHPD.Name = "m_CheckboxEnableHPD";
            m_CheckboxEnableHPD.Text = "High Voltage";
            m_CheckboxEnableHPD.Checked = false;
            m_CheckboxEnableHPD.Visible = false;

            //
            // m_ButtonResetHPD
            //
            m_ButtonResetHPD = new LMSButton();
            m_ButtonResetHPD.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_ButtonResetHPD.FixButtonSize = ButtonSize.Smallest;
            m_ButtonResetHPD.Size = new System.Drawing.Size(60, 25);
            // With the gain track bar at x = 72 and width 128, Reset starts at x = 200, and Close
            // therefore starts at x = 270.
            m_ButtonResetHPD.Location = new System.Drawing.Point(m_TrackBarGain.Left + m_TrackBarGain.Size.Width, m_TrackBarGain.Bottom + 5);
            m_ButtonResetHPD.Name = "m_ButtonResetHPD";
            m_ButtonResetHPD.Text = "Reset";
            m_ButtonResetHPD.Enabled = false;
            m_ButtonResetHPD.Visible = true;
            m_ButtonResetHPD.Click += new EventHandler(m_ButtonResetHPD_Click);

            //
            // m_ButtonCloseHPD
            //
            m_ButtonCloseHPD = new LMSButton();
            m_ButtonCloseHPD.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_ButtonCloseHPD.FixButtonSize = ButtonSize.Smallest;
            m_ButtonCloseHPD.Size = new System.Drawing.Size(60, 25);
            m_ButtonCloseHPD.Location = new System.Drawing.Point(m_ButtonResetHPD.Right + 10, m_TrackBarGain.Bottom + 5);
            m_ButtonCloseHPD.Name = "m_ButtonCloseHPD";
            m_ButtonCloseHPD.Text = "Close";
            m_ButtonCloseHPD.Enabled = true;
            m_ButtonCloseHPD.Visible = false;
            m_ButtonCloseHPD.Click += new EventHandler(m_ButtonCloseHPD_Click);

            this.Controls.Add(m_CheckboxEnableHPD);
            this.Controls.Add(m_ButtonResetHPD);
            this.Controls.Add(m_ButtonCloseHPD);
        }

        /// <summary>
        /// Stops floating and sends the close event before Dispose, so both run while the panel
        /// still exists.
        /// </summary>
        private void m_ButtonCloseHPD_Click(object sender, EventArgs e)
        {
            StopFloating();
            SendCloseEvent();
            Dispose();
        }

        /// <summary>
        /// Clears the overload flag, then refreshes at once. UpdateModule then disables Reset and
        /// re-enables the high-voltage checkbox, because both follow IsOverloaded.
        /// </summary>
        private void m_ButtonResetHPD_Click(object sender, EventArgs e)
        {
            m_DetectorNode.IsOverloaded.Value = false;
            m_Observer.Update();
            UpdateModule();
        }

        /// <summary>
        /// Mirrors the checkbox into the detector's IsEnabled entry. It is attached only after
        /// InitModule has loaded the initial state.
        /// </summary>
        private void m_CheckboxEnableHPD_CheckedChanged(object sender,EventArgs e)
        {
            m_DetectorNode.IsEnabled.Value = m_CheckboxEnableHPD.Checked;
            m_Observer.Update();

        }

        /// <summary>
        /// Creates the pinhole frame below the offset row, the unit label, the unit combo box and
        /// the Airy button. None of them is added to Controls in this method.
        /// </summary>
        protected void CreateControlsPinhole()
        {
            this.m_FrameLabelPinhole = new RALVONOFrameLabel();
            this.m_FrameLabelPinhole.Name = "m_FrameLabelPinhole";
            this.m_FrameLabelPinhole.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_FrameLabelPinhole.Location = new Point(10, m_TrackBarOffset.Bottom + 5);
            this.m_FrameLabelPinhole.Size = new System.Drawing.Size(this.Width - 16, 80);
            this.m_FrameLabelPinhole.Text = ResObj.Instance.GetString("ID_ModuleSetupQuality_Pinhole");
            this.m_FrameLabelPinhole.Visible = true;

            this.m_LabelPinholeUnit = new LMSLabel();
            this.m_LabelPinholeUnit.Name = "m_LabelPinholeUnit";
            this.m_LabelPinholeUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // m_TextBoxPinhole spans x 200 to 240, so the unit label starts at x = 240.
            this.m_LabelPinholeUnit.Location = new Point(m_TextBoxPinhole.Right, 20);
            this.m_LabelPinholeUnit.Size = new System.Drawing.Size(30, 23);
            this.m_LabelPinholeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_LabelPinholeUnit.Text = "P AU";

            this.m_LabelUnit = new LMSLabel();
            this.m_LabelUnit.Name = "m_LabelUnit";
            this.m_LabelUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left ;
            this.m_LabelUnit.Location = new Point(m_FrameLabelPinhole.Left + 8, m_TrackBarPinhole.Bottom + 5);
            this.m_LabelUnit.Size = new System.Drawing.Size(30, 23);
            this.m_LabelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_LabelUnit.Text = ResObj.Instance.GetString("ID_ModuleSetupQuality_PinholeUnit");

            this.m_ComboBoxPinholeUnit = new LMSComboBox();
            this.m_ComboBoxPinholeUnit.Name = "m_ComboBoxPinholeUnit";
            this.m_ComboBoxPinholeUnit.ReadOnly = true;
            this.m_ComboBoxPinholeUnit.Location = new Point(m_LabelUnit.Right + 10, m_TrackBarPinhole.Bottom + 5);
            this.m_ComboBoxPinholeUnit.Size = new System.Drawing.Size(100, 23);
            this.m_ComboBoxPinholeUnit.Text = "m";
            this.m_ComboBoxPinholeUnit.Enabled = true;

            // Index 0 is meters and index 1 is Airy units. SelectedIndex is set before the
            // SelectedIndexChanged handler is attached, so this initial selection does not write
            // PinholeUnit to the server.
            this.m_ComboBoxPinholeUnit.Items.Add(new ComboItem("m", EPinholeUnit.Meter));
            this.m_ComboBoxPinholeUnit.Items.Add(new ComboItem("A", EPinholeUnit.Airy));
            this.m_ComboBoxPinholeUnit.SelectedIndex = 0;
            this.m_ComboBoxPinholeUnit.SelectedIndexChanged += new EventHandler(this.m_ComboBoxPinholeUnit_SelectedIndexChanged);

            this.m_ButtonAiry = new LMSButton();
            this.m_ButtonAiry.Name = "m_ButtonAiry";
            this.m_ButtonAiry.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_ButtonAiry.FixButtonSize = ButtonSize.Smallest;
            this.m_ButtonAiry.Width = m_ComboBoxPinholeUnit.Width;
            this.m_ButtonAiry.Text = ResObj.Instance.GetString("ID_ModuleSetupQuality_Airy");
            this.m_ButtonAiry.Location = new Point(m_ComboBoxPinholeUnit.Right + 8, m_TrackBarPinhole.Bottom + 5);
            this.m_ButtonAiry.Visible = true;
            this.m_ButtonAiry.Enabled = true;
            this.m_ButtonAiry.Click += new EventHandler(this.m_ButtonAiry_Click);
        }
		#endregion Methods created by VS   

        #region Additional Methods
        protected void RelocateControls()
        {
        }

        /// <summary>
        /// Binds the panel to one detector. It restarts the idle countdown, registers the detector
        /// entries that should trigger a redraw, and then loads the controls through InitModule.
        /// </summary>
        public void RegisterObserver(ServerStateNode_Detector detector)
        {
            if (m_bAutomaticClose)
            {
                // Stop followed by Start resets the timer's elapsed time, giving the user a fresh
                // 10 seconds. The same pattern appears in every interaction handler.
                m_TimerStart.Stop();
                m_TimerStart.Start();
            }

            m_DetectorNode = detector;

            m_Observer.Register(m_DetectorNode);
            m_Observer.Register(m_DetectorNode.HighVoltage);
            m_Observer.Register(m_DetectorNode.IsEnabled);
            m_Observer.Register(m_DetectorNode.IsOverloaded);
            m_Observer.Register(m_DetectorNode.AcquisitionMode);
            
            InitModule();
        }

        /// <summary>
        /// Every observed change redraws the panel first. The close check follows, so the panel is
        /// up to date even when it closes right after.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            UpdateModule();
          
            // Closes only when all three hold: the workflow bar entry changed, the panel is in
            // automatic-close mode, and the bar's current value equals the one recorded at
            // construction.
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.WorkflowBar) && m_bAutomaticClose && m_eWorkflowCreatedIn == GUISubjectNode.Instance.WorkflowBar.Get())
            {
                m_TimerOpacity.Stop();
                StopFloating();
                SendCloseEvent();                                                                               
                Dispose();
            }
        }
        /// <summary>
        /// Initialize the control panel
        /// </summary>
        private void InitModule()
        {
            // Without a detector this does nothing. InitModule runs once from each
            // RegisterObserver call.
            if (m_DetectorNode != null)
            {
                m_TrackBarGain.TickFrequency = 50;
                m_TrackBarOffset.TickFrequency = 50;

                //HV-Module
                this.m_CheckboxEnableHPD.Checked = m_DetectorNode.IsEnabled.Get();
                // Subscribed after Checked is set from IsEnabled, so loading the initial state
                // does not write it back to the detector.
                this.m_CheckboxEnableHPD.CheckedChanged += new EventHandler(this.m_CheckboxEnableHPD_CheckedChanged);
  
                UpdateModule();
            }

        }

        /// <summary>
        /// Update the control panel
        /// </summary>
        private void UpdateModule()
        {            
            if (m_DetectorNode != null)
            {
                // The offset track bar holds integers, so the offset range is multiplied by 10 to
                // give 0.1 steps. For example, offsets 0 to 100 become track bar positions 0 to
                // 1000.
                int Factor = 10;            // Factor is necessary for scaling a track bar

                // Get all necessary parameters
                bool DetActive = m_DetectorNode.IsActive.Get();
                double HVMax = (double)(m_DetectorNode.HighVoltageMax.Get());
                double HVMin = (double)(m_DetectorNode.HighVoltageMin.Get());
                double HV = (double)(m_DetectorNode.HighVoltage.Get());

                double OffsetMax = (double)(m_DetectorNode.OffsetMax.Get());
                double OffsetMin = (double)(m_DetectorNode.OffsetMin.Get());
                double Offset = (double)(m_DetectorNode.Offset.Get());

                bool DetHPD = m_DetectorNode.IsHPDDetector.Get();
                bool IsAPD = m_DetectorNode.IsAPDDetector.Get();

                // Variables to enable [HV On] Button when detector is in Flim state
                bool IsFlimDet = m_DetectorNode.IsFlimDetector.Value;
                // A FLIM detector counts only while its FLIM mode is active. The combined flag
                // later disables the offset controls, and it disables the gain controls for
                // non-HPD detectors.
                IsFlimDet &= m_DetectorNode.IsFlimDetectorActive.Value;
                // Used only in the HPD branch, where photon counting disables gain and shows " --
                // ".
                bool IsPhotonCounting = ((EDetectorAcquisitionMode)m_DetectorNode.AcquisitionMode.Value == EDetectorAcquisitionMode.PhotonCounting) ? true : false;

                // ***********  Show / Set Offset-Values  ***********

                m_TrackBarOffset.Maximum = System.Convert.ToInt32(OffsetMax) * Factor;
                m_TrackBarOffset.Minimum = System.Convert.ToInt32(OffsetMin) * Factor;

                m_TrackBarOffset.TickFrequency = GetTickFrequency(m_TrackBarOffset.Minimum, m_TrackBarOffset.Maximum);
 
                // Maps the offset linearly into the track bar range. With OffsetMin 0, OffsetMax
                // 100 and Offset 25, this gives 0 + 25 / 100 × 1000 = 250. Equal bounds make the
                // quotient non-finite, and Convert.ToInt32 then throws.
                double aTrackBarValue = m_TrackBarOffset.Minimum + (Offset - OffsetMin)
                                        / (OffsetMax - OffsetMin)
                                        * (m_TrackBarOffset.Maximum - m_TrackBarOffset.Minimum);
                m_TrackBarOffset.ValueWithoutEvent = System.Convert.ToInt32(aTrackBarValue);
                this.m_TextBoxOffset.Text = System.Math.Round(Offset, 2).ToString();
                m_OldOffset = this.m_TextBoxOffset.Text;

                // Offset controls are hidden for HPD and APD detectors.
                m_TrackBarOffset.Visible = !DetHPD && !IsAPD;
                m_LabelOffset.Visible = !DetHPD && !IsAPD;
                m_TextBoxOffset.Visible = !DetHPD && !IsAPD;

                m_TrackBarOffset.Enabled = !IsFlimDet;
                m_TextBoxOffset.Enabled = !IsFlimDet;

                // ***********  Show / Set Gain-Values  ***********
                HV = System.Math.Round(HV, 1);
                // Gain is shown directly in volts without scaling. For example, HV 612.46 rounds
                // to 612.5 for the text, and Convert.ToInt32 rounds half to even, so the track bar
                // gets 612.
                m_TrackBarGain.Maximum = System.Convert.ToInt32(HVMax);
                m_TrackBarGain.Minimum = System.Convert.ToInt32(HVMin);
                m_TrackBarGain.ValueWithoutEvent = System.Convert.ToInt32(HV);
                this.m_TextBoxGain.Text = HV.ToString();

                m_LabelGain.Text = "Gain [V] :";
                m_TextBoxGain.TextAlign = HorizontalAlignment.Left;

                //APD Gain
                if (IsAPD)
                {
                    m_LabelGain.Text = "Gain :";
                }

                // For HPD detectors, only photon counting disables gain, and the FLIM flag is
                // ignored. In photon counting the text box shows a centred " -- " instead of the
                // voltage.
                if (DetHPD)
                {
                    //Only disable Gain if Photon-Counting is used
                    m_TrackBarGain.Enabled = !IsPhotonCounting;
                    m_TextBoxGain.Enabled = !IsPhotonCounting; 
                   
                    m_LabelGain.Text = "Gain :";
                    if ((EDetectorAcquisitionMode)m_DetectorNode.AcquisitionMode.Value == EDetectorAcquisitionMode.PhotonCounting)
                    {
                        m_TextBoxGain.TextAlign = HorizontalAlignment.Center;
                        m_TextBoxGain.Text = " -- ";
                    }
                }
                else
                {
                    m_TrackBarGain.Enabled = !IsFlimDet;
                    m_TextBoxGain.Enabled = !IsFlimDet;
                }


                //HV-Module
                this.m_ButtonCloseHPD.Visible = DetHPD;
                this.m_ButtonResetHPD.Visible = DetHPD;
                this.m_CheckboxEnableHPD.Visible = DetHPD;
                // Reset is usable only while the detector is overloaded, and the checkbox only
                // while it is not, so the two are never enabled together.
                this.m_ButtonResetHPD.Enabled = m_DetectorNode.IsOverloaded.Value;
                this.m_CheckboxEnableHPD.Enabled = !m_DetectorNode.IsOverloaded.Value;
            }

        }

        /// <summary>
        /// Initialize the pinhole controls
        /// </summary>
        protected void InitPinholeControls()
        {
            // Reads the pinhole range and unit from the confocal parameters, chooses
            // m_dPinholeFactor so that the range maps to a useful integer track bar range, and
            // fills the text box in the server's unit. Any exception is traced and reported in a
            // message box.
            try
            {
                // Get all necessary parameters
                bool IsSupported = HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoPinhole.Get(); ;

                double dPinholeAU = (double)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Get();
                double dPinhole = (double)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole.Get();
                double dPinholeMax = (double)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMax.Get();
                double dPinholeMin = (double)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMin.Get();
                EPinholeUnit pinholeUnit = (EPinholeUnit)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeUnit.Get();

                // *** Find the correct faktor for the trackbar ***
                double workValue = Math.Min(dPinholeMin, dPinholeMax);
                // 100 is kept only when the pinhole is unsupported or the range is empty or
                // reversed. In that case the controls are disabled below.
                m_dPinholeFactor = 100;

                if (dPinholeMax > dPinholeMin && IsSupported != false)
                {
                    if (workValue >= 0.0) m_dPinholeFactor = 1;
                    else m_dPinholeFactor = 0.1F;

                    if (workValue != 0.0)
                    {
                        // Scales by tens until the smaller bound reaches magnitude 1. For example,
                        // min 0.00002 goes to 0.0002, 0.002, 0.02, 0.2 and finally 2, giving
                        // factor 100 000. A max of 0.0006 then maps to 60.
                        while (Math.Abs(workValue) < 1.0 && workValue != 0.0)
                        {
                            m_dPinholeFactor *= 10;
                            workValue = Math.Min(dPinholeMin, dPinholeMax) * m_dPinholeFactor;
                        }
                    }
                    else
                    {
                        // A zero lower bound cannot be scaled by tens, so the range is stretched
                        // to 100 steps instead. For example, 0 to 0.0006 gives factor about 166
                        // 667 and track bar positions 0 to 100.
                        m_dPinholeFactor = 100 / Math.Abs(dPinholeMax - dPinholeMin);
                    }

                    int trackBarMin = System.Convert.ToInt32(dPinholeMin * m_dPinholeFactor);
                    int trackBarMax = System.Convert.ToInt32(dPinholeMax * m_dPinholeFactor);
                    int trackBarPos = System.Convert.ToInt32(dPinhole * m_dPinholeFactor);

                    m_TrackBarPinhole.Maximum = trackBarMax;
                    m_TrackBarPinhole.Minimum = trackBarMin;
                    m_TrackBarPinhole.TickFrequency = GetTickFrequency(trackBarMin, trackBarMax);
                    m_TrackBarPinhole.ValueWithoutEvent = trackBarPos;

                    // Hands the combo box a ComboItem carrying the server's unit, then reads
                    // SelectedItem back, so the display below follows whatever entry the combo box
                    // selects.
                    m_ComboBoxPinholeUnit.Selected = new ComboItem("-", pinholeUnit);
                    ComboItem selectedItem = (ComboItem)m_ComboBoxPinholeUnit.SelectedItem;
                    if ((EPinholeUnit)selectedItem.ID == EPinholeUnit.Airy)
                    {
                        m_TextBoxPinhole.Text = Convert.ToString(Math.Round(dPinholeAU, 2));
                        m_LabelPinholeUnit.Text = "AU";
                    }
                    if ((EPinholeUnit)selectedItem.ID == EPinholeUnit.Meter)
                    {
                        // Create a LMSQuantity so the unit reacts on numbers >2
                        LMSQuantity quan = new LMSQuantity();
                        quan.BaseUnit = "m";
                        quan.Value = dPinhole;
                        quan.CreateFullString(dPinhole, 2);

                        // The exponent LMSQuantity uses for display is kept as 10^Exponent, so
                        // that m_TextBoxPinhole_TextSubmitted can multiply a typed number back
                        // into the base unit.
                        int Exponent = quan.GetNiceExponent(dPinhole);
                        m_dPinholeMeterFactor = Math.Pow(10, (double)Exponent);

                        m_TextBoxPinhole.Text = quan.ValueString;
                        m_LabelPinholeUnit.Text = quan.Unit;
                    }

                }
                else
                {
                    // Also covers a max that is not above the min, so both pinhole inputs end up
                    // disabled.
                    IsSupported = false;
                }

                m_TrackBarPinhole.Enabled = IsSupported;
                m_TextBoxPinhole.Enabled = IsSupported;
            }
            catch (Exception ex)
            {
                // Initialization failures are traced, written to the console and shown to the
                // user. UpdatePinholeControls only traces them.
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
                RALVONOMessageBox.Show("Can't initialize Pinhole values.");
            }
        }

        /// <summary>
        /// Update the pinhole contorls (track bar and textbox)
        /// </summary>
        protected void UpdatePinholeControls()
        {
            // Refreshes the pinhole track bar and text box from the server without re-deriving the
            // factor. It uses whatever m_dPinholeFactor InitPinholeControls last set, and it
            // formats meters with 1 digit instead of 2.
            try
            {
                // Get all necessary parameters
                double dPinholeAU = (double)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Get();
                double dPinhole = (double)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole.Get();

                // Example: pinhole 0.0006 with factor 100 000 gives position 60. ValueWithoutEvent
                // keeps this refresh from re-entering m_TrackBarPinhole_ValueChanged.
                int trackBarValue = System.Convert.ToInt32(dPinhole * m_dPinholeFactor);
                m_TrackBarPinhole.ValueWithoutEvent = trackBarValue;

                ComboItem selectedItem = (ComboItem)(m_ComboBoxPinholeUnit.SelectedItem);

                // Airy units show the rounded AU value with the label "P AU". InitPinholeControls
                // uses "AU" for the same case.
                if ((EPinholeUnit)selectedItem.ID == EPinholeUnit.Airy)
                {
                    m_TextBoxPinhole.Text = Convert.ToString(Math.Round(dPinholeAU, 2));
                    m_LabelPinholeUnit.Text = "P AU";
                }
                if ((EPinholeUnit)selectedItem.ID == EPinholeUnit.Meter)
                {
                    // Create a LMSQuantity so the unit reacts on numbers >2
                    LMSQuantity quan = new LMSQuantity();
                    quan.BaseUnit = "m";
                    quan.Value = dPinhole;
                    quan.CreateFullString(dPinhole, 1);

                    int Exponent = quan.GetNiceExponent(dPinhole);
                    m_dPinholeMeterFactor = Math.Pow(10, (double)Exponent);

                    m_TextBoxPinhole.Text = quan.ValueString;
                    m_LabelPinholeUnit.Text = quan.Unit;
                }

            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
            }
        }


        /// <summary>
        /// Check to determine if the current Detector is a single photon detector 
        /// </summary>
        public bool IsSPChannelUnit()
        {
            // Returns false when no detector has been registered. Otherwise it returns the
            // detector's IsSPChannel value.
            bool result = false;

            if (m_DetectorNode != null)
            {
                result = m_DetectorNode.IsSPChannel.Get();
            }

            return result;
        }
        #endregion Additional Methods

        #region Timer Events

        /// <summary>
        /// The idle countdown fires once and hands over to the fade timer.
        /// </summary>
        private void m_TimerStart_Tick(object sender, System.EventArgs e)
        {
            m_TimerStart.Stop();
            m_TimerOpacity.Start();
        }

        /// <summary>
        /// m_TimerOpacity keeps the default 100 ms interval. Each tick lowers Opacity by 0.1, and
        /// once it is at or below zero the panel stops floating and disposes itself, without
        /// calling SendCloseEvent.
        /// </summary>
        private void m_TimerOpacity_Tick(object sender, System.EventArgs e)
        {
            Opacity -= 0.1;

            if (Opacity <= 0)
            {
                m_TimerOpacity.Stop();
                StopFloating();
                Dispose();
            }
        }

        #endregion
        
        private void FormDetectionUnitSignal_Load(object sender, System.EventArgs e)
        {
            // Only automatic-close panels stay on top and start the countdown, and they do so at
            // load time rather than at construction.
            if (m_bAutomaticClose)
            {
                TopMost = true;
                m_TimerStart.Start();
            }
        }

        private void m_TrackBarGain_ValueChanged(object sender, System.EventArgs e)
        {
            // Dragging the gain slider counts as activity and restarts the idle countdown.
            if (m_bAutomaticClose)
            {
                m_TimerStart.Stop();
                m_TimerStart.Start();
            }

            try
            {
                // The track bar value is used as whole volts. The text box and m_OldGain mirror
                // the value after it is written to HighVoltage.
                int TrackBarValue = m_TrackBarGain.Value;

                m_DetectorNode.HighVoltage.Set(Convert.ToDouble(TrackBarValue));
                m_Observer.Update();

                this.m_TextBoxGain.Text = TrackBarValue.ToString();
                m_OldGain = this.m_TextBoxGain.Text;
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
            }
        }

        /// <summary>
        /// HVMin and HVMax are read before the try block, so this handler needs a registered
        /// detector. Parse failures inside the try show a validation message and leave the detector
        /// unchanged.
        /// </summary>
        private void m_TextBoxGain_TextSubmitted(object sender, System.EventArgs e)
        {
            // Get all necessary parameters
            double HVMax = (double)(m_DetectorNode.HighVoltageMax.Get());
            double HVMin = (double)(m_DetectorNode.HighVoltageMin.Get());

            try
            {
                double TextBoxValue = Convert.ToDouble(this.m_TextBoxGain.Text);

                // Clamps to the detector range. For example, 1200 with HVMax 1000 becomes 1000,
                // and a value below HVMin becomes HVMin.
                TextBoxValue = Math.Max(TextBoxValue, HVMin);
                TextBoxValue = Math.Min(TextBoxValue, HVMax);

                m_DetectorNode.HighVoltage.Value = TextBoxValue;
                m_Observer.Update();

                // The track bar gets the truncated value. For example, 612.9 gives position 612.
                m_TrackBarGain.Value = (int)TextBoxValue;
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
                m_TextBoxGain.ShowValidationMessage("Sorry, this is not a valid number.");
            }
        }

        /// <summary>
        /// Converts the track bar position to a fraction of its range, then scales that fraction
        /// into the detector's offset range. The text box, the detector and m_OldOffset are all
        /// updated from that one result.
        /// </summary>
        private void m_TrackBarOffset_ValueChanged(object sender, System.EventArgs e)
        {
            if (m_bAutomaticClose)
            {
                m_TimerStart.Stop();
                m_TimerStart.Start();
            }

            try
            {
                // Convert the TrackBar-Values
                double TrackBarValue = (m_TrackBarOffset.Value - m_TrackBarOffset.Minimum)
                                            / (double)(m_TrackBarOffset.Maximum - m_TrackBarOffset.Minimum);

                double OffsetMax = (double)(m_DetectorNode.OffsetMax.Get());
                double OffsetMin = (double)(m_DetectorNode.OffsetMin.Get());

                // Example: position 250 in a range of 0 to 1000 is 0.25, and with offsets 0 to 100
                // this gives 25.
                double aNumForTB = OffsetMin + (TrackBarValue * (OffsetMax - OffsetMin));

                this.m_TextBoxOffset.Text = System.Math.Round(aNumForTB, 2).ToString();
                // Set the Offset value:
                m_DetectorNode.Offset.Set(Convert.ToDouble(aNumForTB));
                m_Observer.Update();
                m_OldOffset = this.m_TextBoxOffset.Text;
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
            }

        }

        /// <summary>
        /// Accepts only a parsable value inside [OffsetMin, OffsetMax]. Anything else restores the
        /// last accepted text from m_OldOffset and writes nothing. The bounds are read before the
        /// try block.
        /// </summary>
        private void m_TextBoxOffset_TextSubmitted(object sender, System.EventArgs e)
        {
            // Get all necessary parameters
            double OffsetMax = (double)(m_DetectorNode.OffsetMax.Get());
            double OffsetMin = (double)(m_DetectorNode.OffsetMin.Get());

            int TrackBarValue = m_TrackBarOffset.Value;
            double TextBoxValue = 0;

            try
            {
                TextBoxValue = Convert.ToDouble(this.m_TextBoxOffset.Text);

                // The same linear mapping as in UpdateModule. For example, 40 in the range 0 to
                // 100 gives position 400 when the track bar spans 0 to 1000.
                double MsValue = m_TrackBarOffset.Minimum + ((TextBoxValue - OffsetMin) / (OffsetMax - OffsetMin)
                                 * (m_TrackBarOffset.Maximum - m_TrackBarOffset.Minimum));

                // Out-of-range input is rejected, not clamped, unlike the gain text box. The track
                // bar is moved without raising ValueChanged, so the offset is written only once.
                if (TextBoxValue >= OffsetMin && TextBoxValue <= OffsetMax)
                {
                    m_TrackBarOffset.ValueWithoutEvent = Convert.ToInt32(MsValue);
                    m_DetectorNode.Offset.Set(TextBoxValue);
                    m_Observer.Update();
                }
                else
                {
                    this.m_TextBoxOffset.Text = m_OldOffset;
                }
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                this.m_TextBoxOffset.Text = m_OldOffset;
            }
        }

        /// <summary>
        /// A click on the panel counts as activity and restarts the idle countdown.
        /// </summary>
        private void FormDetectionUnitSignal_Click(object sender, System.EventArgs e)
        {
            if (m_bAutomaticClose)
            {
                m_TimerStart.Stop();
                m_TimerStart.Start();
            }
        }

        private void m_TrackBarPinhole_ValueChanged(object sender, System.EventArgs e)
        {
            // Divides the position by m_dPinholeFactor to get the pinhole value. For example, 60 /
            // 100 000 gives 0.0006. The handler then writes that value and refreshes the text box
            // through UpdatePinholeControls.
            try
            {
                // Convert the TrackBar-Values
                double TrackBarValue = (m_TrackBarPinhole.Value) / m_dPinholeFactor;

                // Set Pinhole value:
                HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole.Set(TrackBarValue);
                m_Observer.Update();

                UpdatePinholeControls();
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);

                RALVONOMessageBox.Show("Sorry, this is not a valid number.");
            }
        }

        /// <summary>
        /// Interprets the typed number in the currently selected unit, clamps it to that unit's
        /// server range, writes it, and refreshes both pinhole controls. A parse failure shows a
        /// validation message instead.
        /// </summary>
        private void m_TextBoxPinhole_TextSubmitted(object sender, System.EventArgs e)
        {
            try
            {
                double textBoxValue = Convert.ToDouble(this.m_TextBoxPinhole.Text);

                ComboItem selectedItem = (ComboItem)(m_ComboBoxPinholeUnit.SelectedItem);

                // Airy input is clamped to [PinholeAUMin, PinholeAUMax] and written to PinholeAU.
                if ((EPinholeUnit)selectedItem.ID == EPinholeUnit.Airy)
                {
                    // Get all necessary parameters
                    double PinholeAUMin = (double)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMin.Get();
                    double PinholeAUMax = (double)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMax.Get();

                    textBoxValue = Math.Min(PinholeAUMax, textBoxValue);
                    textBoxValue = Math.Max(PinholeAUMin, textBoxValue);

                    HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Set(textBoxValue);
                    m_Observer.Update();
                }

                if ((EPinholeUnit)selectedItem.ID == EPinholeUnit.Meter)
                {
                    // The typed number is in the display scale, so it is multiplied by 10^Exponent
                    // first. For example, with an exponent of -6, typing 50 gives 0.00005 before
                    // clamping to [PinholeMin, PinholeMax].
                    textBoxValue = textBoxValue * m_dPinholeMeterFactor;

                    // Get all necessary parameters
                    double PinholeMetersMin = (double)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMin.Get();
                    double PinholeMetersMax = (double)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMax.Get();

                    textBoxValue = Math.Min(PinholeMetersMax, textBoxValue);
                    textBoxValue = Math.Max(PinholeMetersMin, textBoxValue);

                    HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole.Set(textBoxValue);
                    m_Observer.Update();
                }

                UpdatePinholeControls();
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);

                m_TextBoxPinhole.ShowValidationMessage("Sorry, this is not a valid number.");
            }
        }

        /// <summary>
        /// Writes the chosen unit's enum value to the server, then redraws the pinhole text in that
        /// unit.
        /// </summary>
        private void m_ComboBoxPinholeUnit_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ComboItem comboBoxItem = (ComboItem)m_ComboBoxPinholeUnit.SelectedItem;

            HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeUnit.Set((int)comboBoxItem.ID);
            m_Observer.Update();

            UpdatePinholeControls();
        }

        /// <summary>
        /// Sets the pinhole to exactly 1 Airy unit, then refreshes the controls from the server.
        /// </summary>
        private void m_ButtonAiry_Click(object sender, System.EventArgs e)
        {
            double dAiryValue = 1;
            HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Set(dAiryValue);
     
            m_Observer.Update();

            UpdatePinholeControls();
        }

        /// <summary>
        /// Calculates the correct tick frequency for the trackbars
        /// </summary>
        private int GetTickFrequency(int Minimum, int Maximum)
        {
            // Returns about one tenth of the range, rounding a remainder of 5 or more up. Either
            // argument order is accepted.
            int tickFreqency;

            if (Maximum >= Minimum)
            {
                // Examples: a range of 0 to 1000 gives 100, 0 to 25 gives 2 with remainder 5, so
                // 3, and 0 to 4 gives 0.
                tickFreqency = (Maximum - Minimum) / 10;
                long rest = (Maximum - Minimum) % 10;

                if (rest >= 5)
                    tickFreqency++;
            }
            else
            {
                tickFreqency = (Minimum - Maximum) / 10;
                long rest = (Minimum - Maximum) % 10;

                if (rest >= 5)
                    tickFreqency++;
            }

            return tickFreqency;
        }
    }
}
