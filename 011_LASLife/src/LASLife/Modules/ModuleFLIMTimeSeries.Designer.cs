namespace LASLife.Modules
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Globalization;

    using VelmeTro.GUI;

    using SoftwarePatterns;

    using HWServerConnection;

    public class ModuleFLIMTimeSeries : VelmeTro.GUI.LMSControlPanel
    {
        #region private members
        protected IObserver m_Observer;
        #endregion private members

        #region public members
        protected TimeInfo m_DurationTime;

        public VelmeTro.GUI.RALVONOPanel panelDurationImage;

        private VelmeTro.GUI.LMSLabel lmsLabelMinutes;
        private VelmeTro.GUI.LMSLabel lmsLabelSeconds;
        private VelmeTro.GUI.LMSLabel lmsLabelMilliSeconds;
        private VelmeTro.GUI.LMSLabel lmsLabelHours;

        private VelmeTro.GUI.LMSLabel lmsLabelAquire;

        public VelmeTro.GUI.RALVONOTextBox TextBoxDurationMilliSeconds;

        public VelmeTro.GUI.RALVONOTextBox TextBoxDurationSeconds;

        public VelmeTro.GUI.RALVONOTextBox TextBoxDurationMinutes;

        public VelmeTro.GUI.RALVONOTextBox TextBoxDurationHours;

        public VelmeTro.GUI.RALVONOTextBox TextBoxRepititions;

        public VelmeTro.GUI.RALVONOTextBox TextBoxMaxPhotons;

        public VelmeTro.GUI.LMSRadioButton RadioAquireMaxPhotons;

        public VelmeTro.GUI.LMSRadioButton RadioFrameRepititions;

        public VelmeTro.GUI.LMSRadioButton RadioImageDuration;
        #endregion public members

        #region public methods
        public ModuleFLIMTimeSeries()
        {
            this.LinkHelp("DLG_smd_flim_measurement_definition_of_flim_image_acquisition_time.html");

            InitializeComponent();
            m_Observer = SubjectManager.CreateObserver("ModuleFLIMTimeSeries");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FLIM.ImageDuration);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FLIM.FrameRepetition);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FLIM.MaxPhotonCountPerPixel);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FLIM.AcquisitionTimeMode);
            InitModule();
            InstallControlEvents();
            UpdateDurationTime();
            UpdateFrameRepititions();
            UpdateMaxPhotonCount();
            InitAcquisitionMode();
        }

        protected override void Dispose(bool disposing)
        {
            if (m_Observer != null)
            {
                m_Observer.Dispose();
                m_Observer = null;
            }

            base.Dispose(disposing);
        }
        #endregion public methods

        #region private methods
        private void m_Observer_UpdateEvent(object source, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FLIM.ImageDuration))
                UpdateDurationTime();
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FLIM.FrameRepetition))
                UpdateFrameRepititions();
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FLIM.MaxPhotonCountPerPixel))
                UpdateMaxPhotonCount();
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FLIM.AcquisitionTimeMode))
                UpdateAcquisitionMode();
        }
        private void UpdateAcquisitionMode()
        {
            BRABETIX.EFlimAcquisitionTimeMode aqTimeMode = (BRABETIX.EFlimAcquisitionTimeMode)ServerStateNode_Root.Instance.Acquire.FLIM.AcquisitionTimeMode.Value;
            switch (aqTimeMode)
            {
                case BRABETIX.EFlimAcquisitionTimeMode.eFlimAcquisitionTimeModeDuration:
                    this.panelDurationImage.Enabled = true;
                    this.TextBoxRepititions.Enabled = false;
                    this.TextBoxMaxPhotons.Enabled = false;
                    break;
                case BRABETIX.EFlimAcquisitionTimeMode.eFlimAcquisitionTimeModePhotonLevel:
                    this.panelDurationImage.Enabled = false;
                    this.TextBoxRepititions.Enabled = false;
                    this.TextBoxMaxPhotons.Enabled = true;
                    break;
                case BRABETIX.EFlimAcquisitionTimeMode.eFlimAcquisitionTimeModeRepetition:
                    this.panelDurationImage.Enabled = false;
                    this.TextBoxRepititions.Enabled = true;
                    this.TextBoxMaxPhotons.Enabled = false;
                    break;
            }

        }
        private void UpdateDurationTime()
        {
            TimeInfo dummy = new TimeInfo(ServerStateNode_Root.Instance.Acquire.FLIM.ImageDuration.Value);

            this.TextBoxDurationHours.Text = dummy.Hours.ToString();
            this.TextBoxDurationMinutes.Text = dummy.Minutes.ToString();
            this.TextBoxDurationSeconds.Text = dummy.Seconds.ToString();
            this.TextBoxDurationMilliSeconds.Text = Math.Round(dummy.Milliseconds, 0).ToString();
        }
        private void UpdateFrameRepititions()
        {
            this.TextBoxRepititions.Text = ServerStateNode_Root.Instance.Acquire.FLIM.FrameRepetition.Value.ToString();
        }
        private void UpdateMaxPhotonCount()
        {
            this.TextBoxMaxPhotons.Text = ServerStateNode_Root.Instance.Acquire.FLIM.MaxPhotonCountPerPixel.Value.ToString();
        }
        private void InitModule()
        {
            this.Text = "Definition of FLIM image acquisition time";
            this.m_DurationTime = new TimeInfo(0);
        }
        private void InitAcquisitionMode()
        {
            BRABETIX.EFlimAcquisitionTimeMode aqTimeMode = (BRABETIX.EFlimAcquisitionTimeMode)ServerStateNode_Root.Instance.Acquire.FLIM.AcquisitionTimeMode.Value;
            switch (aqTimeMode)
            {
                case BRABETIX.EFlimAcquisitionTimeMode.eFlimAcquisitionTimeModeDuration:
                    this.RadioImageDuration.Checked = true;
                    break;
                case BRABETIX.EFlimAcquisitionTimeMode.eFlimAcquisitionTimeModePhotonLevel:
                    this.RadioAquireMaxPhotons.Checked = true;
                    break;
                case BRABETIX.EFlimAcquisitionTimeMode.eFlimAcquisitionTimeModeRepetition:
                    this.RadioFrameRepititions.Checked = true;
                    break;
            }
        }
        private void InstallControlEvents()
        {
            this.TextBoxDurationHours.TextSubmitted += new EventHandler(OnDurationTimeChanged);
            this.TextBoxDurationMinutes.TextSubmitted += new EventHandler(OnDurationTimeChanged);
            this.TextBoxDurationSeconds.TextSubmitted += new EventHandler(OnDurationTimeChanged);
            this.TextBoxDurationMilliSeconds.TextSubmitted += new EventHandler(OnDurationTimeChanged);

            this.TextBoxMaxPhotons.TextSubmitted += new EventHandler(OnMaxPhotonsTextChanged);
            this.TextBoxRepititions.TextSubmitted += new EventHandler(OnFrameRepititionsChanged);


            this.RadioImageDuration.CheckedChanged += new EventHandler(RadioDurationEachImage_CheckedChanged);
            this.RadioAquireMaxPhotons.CheckedChanged += new EventHandler(RadioAquireMaxPhotons_CheckedChanged);
            this.RadioFrameRepititions.CheckedChanged += new EventHandler(RadioRepititions_CheckedChanged);

        }
        private void OnFrameRepititionsChanged(object sender, EventArgs e)
        {

            int repetitions;
            if (!int.TryParse(this.TextBoxRepititions.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out repetitions))
            {
                this.UpdateFrameRepititions();
                return;
            }

            ServerStateNode_Root.Instance.Acquire.FLIM.FrameRepetition.Value = repetitions;

            m_Observer.Update();
        }
        private void OnMaxPhotonsTextChanged(object sender, EventArgs e)
        {
            int dummy = 0;

            try
            {
                dummy = Convert.ToInt32(this.TextBoxMaxPhotons.Text, CultureInfo.CurrentCulture);
            }
            catch (Exception ex)
            {
                DebugTracer d = new DebugTracer();
                d.Write(ex.Message);
                d.Trace();
            }
            finally
            {
                ServerStateNode_Root.Instance.Acquire.FLIM.MaxPhotonCountPerPixel.Value = dummy;
                m_Observer.Update();
            }
        }
        private void RadioRepititions_CheckedChanged(object sender, EventArgs e)
        {


            this.UpdateFrameRepititions();

            ServerStateNode_Root.Instance.Acquire.FLIM.AcquisitionTimeMode.Value = (int)BRABETIX.EFlimAcquisitionTimeMode.eFlimAcquisitionTimeModeRepetition;
            this.UpdateAcquisitionMode();
            m_Observer.Update();
        }
        private void RadioDurationEachImage_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateDurationTime();

            ServerStateNode_Root.Instance.Acquire.FLIM.AcquisitionTimeMode.Value = (int)BRABETIX.EFlimAcquisitionTimeMode.eFlimAcquisitionTimeModeDuration;
            this.UpdateAcquisitionMode();
            m_Observer.Update();
        }
        private void RadioAquireMaxPhotons_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateMaxPhotonCount();

            ServerStateNode_Root.Instance.Acquire.FLIM.AcquisitionTimeMode.Value = (int)BRABETIX.EFlimAcquisitionTimeMode.eFlimAcquisitionTimeModePhotonLevel;
            this.UpdateAcquisitionMode();
            m_Observer.Update();
        }
        private void OnDurationTimeChanged(object sender, EventArgs e)
        {
            TimeInfo saveOldValue = new TimeInfo(ServerStateNode_Root.Instance.Acquire.FLIM.ImageDuration.Value);

            try
            {
                TimeInfo dummyTimeInfo = new TimeInfo(Convert.ToDouble(this.TextBoxDurationHours.Text, CultureInfo.CurrentCulture),
                    Convert.ToDouble(this.TextBoxDurationMinutes.Text, CultureInfo.CurrentCulture),
                    Convert.ToDouble(this.TextBoxDurationSeconds.Text, CultureInfo.CurrentCulture),
                    Convert.ToDouble(this.TextBoxDurationMilliSeconds.Text, CultureInfo.CurrentCulture));

                ServerStateNode_Root.Instance.Acquire.FLIM.ImageDuration.Value = dummyTimeInfo.ConvertToSeconds();
                m_Observer.Update();
            }
            catch (Exception ex)
            {
                this.TextBoxDurationHours.Text = saveOldValue.Hours.ToString();
                this.TextBoxDurationMinutes.Text = saveOldValue.Minutes.ToString();
                this.TextBoxDurationSeconds.Text = saveOldValue.Seconds.ToString();
                this.TextBoxDurationMilliSeconds.Text = saveOldValue.Milliseconds.ToString();
                DebugTracer d = new DebugTracer();
                d.Write(ex.Message);
                d.Trace();

                RALVONOMessageBox.Show("Invalid number");
            }
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (!m_bDoAnimation && (this.PanelState == ControlPanelState.Extended))
            {
                this.SendSizeChangedEvent(); // used for autosizing.
            }
        }
        #endregion private methods

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelDurationImage = new VelmeTro.GUI.RALVONOPanel();
            this.TextBoxDurationSeconds = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsLabelMinutes = new VelmeTro.GUI.LMSLabel();
            this.TextBoxDurationHours = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsLabelSeconds = new VelmeTro.GUI.LMSLabel();
            this.TextBoxDurationMinutes = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsLabelMilliSeconds = new VelmeTro.GUI.LMSLabel();
            this.TextBoxDurationMilliSeconds = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsLabelHours = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelAquire = new VelmeTro.GUI.LMSLabel();
            this.TextBoxRepititions = new VelmeTro.GUI.RALVONOTextBox();
            this.TextBoxMaxPhotons = new VelmeTro.GUI.RALVONOTextBox();
            this.RadioAquireMaxPhotons = new VelmeTro.GUI.LMSRadioButton();
            this.RadioFrameRepititions = new VelmeTro.GUI.LMSRadioButton();
            this.RadioImageDuration = new VelmeTro.GUI.LMSRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
            this.panelDurationImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(285, 5);
            // 
            // panelDurationImage
            // 
            this.panelDurationImage.Controls.Add(this.TextBoxDurationSeconds);
            this.panelDurationImage.Controls.Add(this.lmsLabelMinutes);
            this.panelDurationImage.Controls.Add(this.TextBoxDurationHours);
            this.panelDurationImage.Controls.Add(this.lmsLabelSeconds);
            this.panelDurationImage.Controls.Add(this.TextBoxDurationMinutes);
            this.panelDurationImage.Controls.Add(this.lmsLabelMilliSeconds);
            this.panelDurationImage.Controls.Add(this.TextBoxDurationMilliSeconds);
            this.panelDurationImage.Controls.Add(this.lmsLabelHours);
            this.panelDurationImage.Location = new System.Drawing.Point(10, 62);
            this.panelDurationImage.Name = "panelDurationImage";
            this.panelDurationImage.Size = new System.Drawing.Size(290, 33);
            this.panelDurationImage.TabIndex = 22;
            // 
            // TextBoxDurationSeconds
            // 
            this.TextBoxDurationSeconds.AutoSubmit = false;
            this.TextBoxDurationSeconds.BackColor = System.Drawing.Color.White;
            this.TextBoxDurationSeconds.Border = true;
            this.TextBoxDurationSeconds.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxDurationSeconds.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxDurationSeconds.ColorSignalIfSubmitted = true;
            this.TextBoxDurationSeconds.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxDurationSeconds.ForeColor = System.Drawing.Color.Black;
            this.TextBoxDurationSeconds.LMSContextMenu = null;
            this.TextBoxDurationSeconds.Location = new System.Drawing.Point(166, 10);
            this.TextBoxDurationSeconds.Name = "TextBoxDurationSeconds";
            this.TextBoxDurationSeconds.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxDurationSeconds.SignalInterval = 100;
            this.TextBoxDurationSeconds.Size = new System.Drawing.Size(34, 20);
            this.TextBoxDurationSeconds.SubmitInterval = 2000;
            this.TextBoxDurationSeconds.TabIndex = 9;
            // 
            // lmsLabelMinutes
            // 
            this.lmsLabelMinutes.AutoSize = true;
            this.lmsLabelMinutes.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabelMinutes.BorderVisible = false;
            this.lmsLabelMinutes.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelMinutes.LMSContextMenu = null;
            this.lmsLabelMinutes.Location = new System.Drawing.Point(131, 13);
            this.lmsLabelMinutes.Name = "lmsLabelMinutes";
            this.lmsLabelMinutes.Size = new System.Drawing.Size(23, 13);
            this.lmsLabelMinutes.TabIndex = 14;
            this.lmsLabelMinutes.Text = "min";
            this.lmsLabelMinutes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBoxDurationHours
            // 
            this.TextBoxDurationHours.AutoSubmit = false;
            this.TextBoxDurationHours.BackColor = System.Drawing.Color.White;
            this.TextBoxDurationHours.Border = true;
            this.TextBoxDurationHours.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxDurationHours.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxDurationHours.ColorSignalIfSubmitted = true;
            this.TextBoxDurationHours.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxDurationHours.ForeColor = System.Drawing.Color.Black;
            this.TextBoxDurationHours.LMSContextMenu = null;
            this.TextBoxDurationHours.Location = new System.Drawing.Point(38, 10);
            this.TextBoxDurationHours.Name = "TextBoxDurationHours";
            this.TextBoxDurationHours.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxDurationHours.SignalInterval = 100;
            this.TextBoxDurationHours.Size = new System.Drawing.Size(34, 20);
            this.TextBoxDurationHours.SubmitInterval = 2000;
            this.TextBoxDurationHours.TabIndex = 7;
            // 
            // lmsLabelSeconds
            // 
            this.lmsLabelSeconds.AutoSize = true;
            this.lmsLabelSeconds.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabelSeconds.BorderVisible = false;
            this.lmsLabelSeconds.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelSeconds.LMSContextMenu = null;
            this.lmsLabelSeconds.Location = new System.Drawing.Point(200, 13);
            this.lmsLabelSeconds.Name = "lmsLabelSeconds";
            this.lmsLabelSeconds.Size = new System.Drawing.Size(24, 13);
            this.lmsLabelSeconds.TabIndex = 13;
            this.lmsLabelSeconds.Text = "sec";
            this.lmsLabelSeconds.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBoxDurationMinutes
            // 
            this.TextBoxDurationMinutes.AutoSubmit = false;
            this.TextBoxDurationMinutes.BackColor = System.Drawing.Color.White;
            this.TextBoxDurationMinutes.Border = true;
            this.TextBoxDurationMinutes.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxDurationMinutes.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxDurationMinutes.ColorSignalIfSubmitted = true;
            this.TextBoxDurationMinutes.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxDurationMinutes.ForeColor = System.Drawing.Color.Black;
            this.TextBoxDurationMinutes.LMSContextMenu = null;
            this.TextBoxDurationMinutes.Location = new System.Drawing.Point(97, 10);
            this.TextBoxDurationMinutes.Name = "TextBoxDurationMinutes";
            this.TextBoxDurationMinutes.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxDurationMinutes.SignalInterval = 100;
            this.TextBoxDurationMinutes.Size = new System.Drawing.Size(34, 20);
            this.TextBoxDurationMinutes.SubmitInterval = 2000;
            this.TextBoxDurationMinutes.TabIndex = 8;
            // 
            // lmsLabelMilliSeconds
            // 
            this.lmsLabelMilliSeconds.AutoSize = true;
            this.lmsLabelMilliSeconds.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabelMilliSeconds.BorderVisible = false;
            this.lmsLabelMilliSeconds.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelMilliSeconds.LMSContextMenu = null;
            this.lmsLabelMilliSeconds.Location = new System.Drawing.Point(270, 13);
            this.lmsLabelMilliSeconds.Name = "lmsLabelMilliSeconds";
            this.lmsLabelMilliSeconds.Size = new System.Drawing.Size(20, 13);
            this.lmsLabelMilliSeconds.TabIndex = 12;
            this.lmsLabelMilliSeconds.Text = "ms";
            this.lmsLabelMilliSeconds.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBoxDurationMilliSeconds
            // 
            this.TextBoxDurationMilliSeconds.AutoSubmit = false;
            this.TextBoxDurationMilliSeconds.BackColor = System.Drawing.Color.White;
            this.TextBoxDurationMilliSeconds.Border = true;
            this.TextBoxDurationMilliSeconds.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxDurationMilliSeconds.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxDurationMilliSeconds.ColorSignalIfSubmitted = true;
            this.TextBoxDurationMilliSeconds.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxDurationMilliSeconds.ForeColor = System.Drawing.Color.Black;
            this.TextBoxDurationMilliSeconds.LMSContextMenu = null;
            this.TextBoxDurationMilliSeconds.Location = new System.Drawing.Point(236, 10);
            this.TextBoxDurationMilliSeconds.Name = "TextBoxDurationMilliSeconds";
            this.TextBoxDurationMilliSeconds.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxDurationMilliSeconds.SignalInterval = 100;
            this.TextBoxDurationMilliSeconds.Size = new System.Drawing.Size(34, 20);
            this.TextBoxDurationMilliSeconds.SubmitInterval = 2000;
            this.TextBoxDurationMilliSeconds.TabIndex = 10;
            // 
            // lmsLabelHours
            // 
            this.lmsLabelHours.AutoSize = true;
            this.lmsLabelHours.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabelHours.BorderVisible = false;
            this.lmsLabelHours.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelHours.LMSContextMenu = null;
            this.lmsLabelHours.Location = new System.Drawing.Point(72, 13);
            this.lmsLabelHours.Name = "lmsLabelHours";
            this.lmsLabelHours.Size = new System.Drawing.Size(13, 13);
            this.lmsLabelHours.TabIndex = 11;
            this.lmsLabelHours.Text = "h";
            this.lmsLabelHours.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabelAquire
            // 
            this.lmsLabelAquire.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabelAquire.BorderVisible = false;
            this.lmsLabelAquire.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelAquire.LMSContextMenu = null;
            this.lmsLabelAquire.Location = new System.Drawing.Point(192, 129);
            this.lmsLabelAquire.Name = "lmsLabelAquire";
            this.lmsLabelAquire.Size = new System.Drawing.Size(86, 23);
            this.lmsLabelAquire.TabIndex = 21;
            this.lmsLabelAquire.Text = "photons per pixel";
            this.lmsLabelAquire.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBoxRepititions
            // 
            this.TextBoxRepititions.AutoSubmit = false;
            this.TextBoxRepititions.BackColor = System.Drawing.Color.White;
            this.TextBoxRepititions.Border = true;
            this.TextBoxRepititions.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxRepititions.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxRepititions.ColorSignalIfSubmitted = true;
            this.TextBoxRepititions.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxRepititions.ForeColor = System.Drawing.Color.Black;
            this.TextBoxRepititions.LMSContextMenu = null;
            this.TextBoxRepititions.Location = new System.Drawing.Point(123, 103);
            this.TextBoxRepititions.Name = "TextBoxRepititions";
            this.TextBoxRepititions.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxRepititions.SignalInterval = 100;
            this.TextBoxRepititions.Size = new System.Drawing.Size(63, 20);
            this.TextBoxRepititions.SubmitInterval = 2000;
            this.TextBoxRepititions.TabIndex = 20;
            // 
            // TextBoxMaxPhotons
            // 
            this.TextBoxMaxPhotons.AutoSubmit = false;
            this.TextBoxMaxPhotons.BackColor = System.Drawing.Color.White;
            this.TextBoxMaxPhotons.Border = true;
            this.TextBoxMaxPhotons.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxMaxPhotons.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxMaxPhotons.ColorSignalIfSubmitted = true;
            this.TextBoxMaxPhotons.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxMaxPhotons.ForeColor = System.Drawing.Color.Black;
            this.TextBoxMaxPhotons.LMSContextMenu = null;
            this.TextBoxMaxPhotons.Location = new System.Drawing.Point(123, 131);
            this.TextBoxMaxPhotons.Name = "TextBoxMaxPhotons";
            this.TextBoxMaxPhotons.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxMaxPhotons.SignalInterval = 100;
            this.TextBoxMaxPhotons.Size = new System.Drawing.Size(63, 20);
            this.TextBoxMaxPhotons.SubmitInterval = 2000;
            this.TextBoxMaxPhotons.TabIndex = 19;
            this.TextBoxMaxPhotons.IsIntDigit = true;
            // 
            // RadioAquireMaxPhotons
            // 
            this.RadioAquireMaxPhotons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.RadioAquireMaxPhotons.Font = new System.Drawing.Font("UniversCond", 8F);
            this.RadioAquireMaxPhotons.ForeColor = System.Drawing.Color.Black;
            this.RadioAquireMaxPhotons.LMSContextMenu = null;
            this.RadioAquireMaxPhotons.Location = new System.Drawing.Point(10, 129);
            this.RadioAquireMaxPhotons.Name = "RadioAquireMaxPhotons";
            this.RadioAquireMaxPhotons.Size = new System.Drawing.Size(113, 23);
            this.RadioAquireMaxPhotons.TabIndex = 18;
            this.RadioAquireMaxPhotons.TabStop = true;
            this.RadioAquireMaxPhotons.Text = "Acquire until max";
            this.RadioAquireMaxPhotons.UseVisualStyleBackColor = false;
            // 
            // RadioFrameRepititions
            // 
            this.RadioFrameRepititions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.RadioFrameRepititions.Font = new System.Drawing.Font("UniversCond", 8F);
            this.RadioFrameRepititions.ForeColor = System.Drawing.Color.Black;
            this.RadioFrameRepititions.LMSContextMenu = null;
            this.RadioFrameRepititions.Location = new System.Drawing.Point(10, 101);
            this.RadioFrameRepititions.Name = "RadioFrameRepititions";
            this.RadioFrameRepititions.Size = new System.Drawing.Size(113, 23);
            this.RadioFrameRepititions.TabIndex = 17;
            this.RadioFrameRepititions.TabStop = true;
            this.RadioFrameRepititions.Text = "Repetitions";
            this.RadioFrameRepititions.UseVisualStyleBackColor = false;
            // 
            // RadioImageDuration
            // 
            this.RadioImageDuration.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.RadioImageDuration.Font = new System.Drawing.Font("UniversCond", 8F);
            this.RadioImageDuration.ForeColor = System.Drawing.Color.Black;
            this.RadioImageDuration.LMSContextMenu = null;
            this.RadioImageDuration.Location = new System.Drawing.Point(10, 32);
            this.RadioImageDuration.Name = "RadioImageDuration";
            this.RadioImageDuration.Size = new System.Drawing.Size(147, 23);
            this.RadioImageDuration.TabIndex = 16;
            this.RadioImageDuration.TabStop = true;
            this.RadioImageDuration.Text = "Duration of each image";
            this.RadioImageDuration.UseVisualStyleBackColor = false;
            // 
            // ModuleFLIMTimeSeries
            // 
            this.Controls.Add(this.panelDurationImage);
            this.Controls.Add(this.lmsLabelAquire);
            this.Controls.Add(this.TextBoxRepititions);
            this.Controls.Add(this.TextBoxMaxPhotons);
            this.Controls.Add(this.RadioAquireMaxPhotons);
            this.Controls.Add(this.RadioFrameRepititions);
            this.Controls.Add(this.RadioImageDuration);
            this.ExtendedHeight = 163;
            this.Size = new System.Drawing.Size(306, 163);
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
            this.panelDurationImage.ResumeLayout(false);
            this.panelDurationImage.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public sealed class TimeInfo
        {
            private double m_Hours;
            public double Hours { get { return m_Hours; } }

            private double m_Minutes;
            public double Minutes { get { return m_Minutes; } }

            private double m_Seconds;
            public double Seconds { get { return m_Seconds; } }

            private double m_MilliSeconds;
            public double Milliseconds { get { return m_MilliSeconds; } }
            public TimeInfo(double h, double min, double sec, double mS)
            {
                m_Hours = h;
                m_Minutes = min;
                m_Seconds = sec;
                m_MilliSeconds = mS;
            }
            public TimeInfo(double dTicks)
            {
                try
                {
                    m_Hours = dTicks / 3600d;
                    m_Hours = Math.Floor(m_Hours);
                    m_Minutes = (dTicks - m_Hours * 3600) / 60d;
                    m_Minutes = Math.Floor(m_Minutes);
                    m_Seconds = dTicks - m_Hours * 3600 - m_Minutes * 60;
                    m_Seconds = Math.Floor(m_Seconds);
                    m_MilliSeconds = (dTicks - m_Hours * 3600 - m_Minutes * 60 - m_Seconds) * 1000;
                }
                catch (Exception ex)
                {
                    DebugTracer d = new DebugTracer();
                    d.Write(ex.Message);
                    d.Trace();
                }
            }
            public double ConvertToSeconds()
            {
                double d = 0;
                d = m_Hours * 3600 + m_Minutes * 60 + m_Seconds + m_MilliSeconds / 1000;
                return d;
            }
        }
    }

}
