/*
 * Builds a pop-up settings panel that edits a seeding-filter ParameterSet held in a shared subject
 * entry, and keeps its controls in step with that entry and with three others: channel count,
 * resolution and volume size. The constructor stores the four entries, registers one observer on
 * all of them, creates the controls in InitControl and then fills them from the entries in
 * UpdateControls. That order matters because UpdateControls writes into controls that InitControl
 * creates. When a registered entry reports a change, OnUpdateObserver reruns UpdateControls. Each
 * user edit reads the current ParameterSet, changes one field, writes the set back and calls
 * SubjectManager.Update with the panel's observer.
 */
namespace LASLife.Modules
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using VelmeTro.GUI;
    using ResLibrary;
    using ImageProcessing;
    using SoftwarePatterns;
    using static ImageProcessing.SeedingFilter;
    using General = VelmeTro.General;
    

    /// <summary>
    /// <para>Settings panel for the seeding filter.</para>
    /// </summary>
    /// <include file='XMLComments.xml' path='Modules_Declaration/Security'/>
    public class ModuleSeedingFilterSettings : LMSControlPanel
    {
        #region Controls

        /// <summary>
        /// The frame label seeding point.
        /// </summary>
        private RALVONOFrameLabel m_FrameLabelSeedingPoint;

        /// <summary>
        /// The frame label option.
        /// </summary>
        private RALVONOFrameLabel m_FrameLabelOptions;

        /// <summary>
        /// The label x.
        /// </summary>
        private LMSLabel m_LabelX;

        /// <summary>
        /// The label y.
        /// </summary>
        private LMSLabel m_LabelY;

        /// <summary>
        /// The label z.
        /// </summary>
        private LMSLabel m_LabelZ;

        /// <summary>
        /// The x seeding point.
        /// </summary>
        private LMSNumericUpDown m_NumSeedingPointX;

        /// <summary>
        /// The z seeding point.
        /// </summary>
        private LMSNumericUpDown m_NumSeedingPointZ;

        /// <summary>
        /// The y seeding point.
        /// </summary>
        private LMSNumericUpDown m_NumSeedingPointY;
        
        /// <summary>
        /// The combo box channel.
        /// </summary>
        private LMSComboBox m_ComboChannel;

        /// <summary>
        /// The label channel.
        /// </summary>
        private LMSLabel m_LabelChannel;

        /// <summary>
        /// Trackbar to set the lower threshold.
        /// </summary>
        private RALVONOTrackBar m_TrackbarLower;

        /// <summary>
        /// NumUpDown to set the lower threshold.
        /// </summary>
        private LMSNumericUpDown m_NumUpDownLower;

        /// <summary>
        /// Label for the lower threshold.
        /// </summary>
        private LMSLabel m_LabelLower;

        /// <summary>
        /// Label for the upper threshold.
        /// </summary>
        private LMSLabel m_LabelUpper;

        /// <summary>
        /// NumUpDown to set the upper threshold.
        /// </summary>
        private LMSNumericUpDown m_NumUpDownUpper;

        /// <summary>
        /// Trackbar to set the upper threshold.
        /// </summary>
        private RALVONOTrackBar m_TrackbarUpper;

        /// <summary>
        /// The check box binary output.
        /// </summary>
        private LMSCheckBox m_CheckBoxBinaryOutput;

        #endregion Controls

        #region Case Studio Data

        /// <summary>
        /// Observer registered on all four entries below; its UpdateEvent drives OnUpdateObserver,
        /// and it is disposed and set to null in Dispose.
        /// </summary>
        private IObserver m_Observer;
        /// <summary>
        /// The edited settings; every event handler reads this set, changes one field and writes it
        /// back, and UpdateControls reads it to fill the controls.
        /// </summary>
        private ITSubjectEntry<ParameterSet> m_EntrySeedingFilterParams;
        /// <summary>
        /// Number of channels, used by UpdateControls to rebuild the channel combo box with one
        /// item per channel.
        /// </summary>
        private ITSubjectEntry<int> m_EntryChannelCount;
        /// <summary>
        /// Resolution used as a bit count: UpdateControls sets both threshold ranges to 0 through
        /// (1 &lt;&lt; resolution) - 1.
        /// </summary>
        private ITSubjectEntry<int> m_EntryResolution;
        /// <summary>
        /// Volume size whose Width, Height and Depth become the maximums of the X, Y and Z seeding
        /// point controls.
        /// </summary>
        private ITSubjectEntry<Size3D> m_EntryVolume;

        #endregion Case Studio Data

        /// <summary>
        /// <para>Initializes a new instance of the <see cref="ModuleSeedingFilterSettings"/> class.</para>
        /// </summary>
        /// <param name="seedingFilterParameterSet">
        /// <para>Case Studio data entry for the seeding filter settings</para>
        /// </param>
        public ModuleSeedingFilterSettings(ITSubjectEntry<ParameterSet> seedingFilterParameterSet,
                                             ITSubjectEntry<int> channelCount,
                                             ITSubjectEntry<int> resolution,
                                             ITSubjectEntry<Size3D> volume) : base()
        {
            // Associates the panel with its help page.
            this.LinkHelp("DLG_process_seeding_filter_settings.html");                        
            
            // The four entries are stored before the observer is registered on them and before
            // UpdateControls reads them.
            m_EntrySeedingFilterParams = seedingFilterParameterSet;
            m_EntryChannelCount = channelCount;
            m_EntryResolution = resolution;
            m_EntryVolume = volume;

            // The string passed here is the observer's name as the constructor gives it; the
            // observer is released in Dispose.
            m_Observer  = SubjectManager.CreateObserver("ModuleSeedingFilterSettings");            
            // Hooking the event before registering means a change reported by any of the four
            // entries reruns UpdateControls.
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            // Registration covers all four entries, so a change to settings, channel count,
            // resolution or volume refreshes the panel.
            m_Observer.Register(m_EntrySeedingFilterParams);
            m_Observer.Register(m_EntryChannelCount);
            m_Observer.Register(m_EntryResolution);
            m_Observer.Register(m_EntryVolume);
            
            // This call is required by the Windows Form Designer.
            this.InitControl();                                    
            
            // Must follow InitControl: it writes ranges, items and values into the controls
            // created there.
            this.UpdateControls();
        }
        
        #region Initialization

        /// <summary>
        /// Load control data.
        /// </summary>
        protected void InitControl()
        {
            // Every control is created before any property is set, so the Controls.Add calls below
            // never receive a null child.
            this.m_ComboChannel = new LMSComboBox();
            this.m_LabelChannel = new LMSLabel();
            this.m_TrackbarLower = new RALVONOTrackBar();            
            this.m_TrackbarUpper = new RALVONOTrackBar();
            this.m_NumUpDownLower = new LMSNumericUpDown();
            this.m_NumUpDownUpper = new LMSNumericUpDown();
            this.m_LabelLower = new LMSLabel();
            this.m_LabelUpper = new LMSLabel();
            this.m_FrameLabelSeedingPoint = new RALVONOFrameLabel();
            this.m_FrameLabelOptions = new RALVONOFrameLabel();
            this.m_LabelX = new LMSLabel();
            this.m_LabelY = new LMSLabel();
            this.m_LabelZ = new LMSLabel();
            this.m_NumSeedingPointX = new LMSNumericUpDown();
            this.m_NumSeedingPointY = new LMSNumericUpDown();
            this.m_NumSeedingPointZ = new LMSNumericUpDown();
            this.m_CheckBoxBinaryOutput = new LMSCheckBox();

            this.m_FrameLabelSeedingPoint.SuspendLayout();
            // Layout is suspended while children are added and positioned; the panel's layout is
            // resumed at the end of InitControl.
            this.SuspendLayout();

            // 
            // m_FrameLabelSeedingPoint
            // 
            this.m_FrameLabelSeedingPoint.Controls.Add(this.m_LabelZ);
            this.m_FrameLabelSeedingPoint.Controls.Add(this.m_NumSeedingPointY);
            this.m_FrameLabelSeedingPoint.Controls.Add(this.m_LabelY);
            this.m_FrameLabelSeedingPoint.Controls.Add(this.m_NumSeedingPointZ);
            this.m_FrameLabelSeedingPoint.Controls.Add(this.m_LabelX);
            this.m_FrameLabelSeedingPoint.Controls.Add(this.m_NumSeedingPointX);
            // All four seeding point children sit inside this frame, so their Location values are
            // relative to it.
            this.m_FrameLabelSeedingPoint.Font = new Font(General.FontHelper.FontName, 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_FrameLabelSeedingPoint.LMSContextMenu = null;
            this.m_FrameLabelSeedingPoint.Location = new Point(16, 28);
            this.m_FrameLabelSeedingPoint.Name = "m_FrameLabelSeedingPoint";
            this.m_FrameLabelSeedingPoint.Size = new Size(130, 160);
            this.m_FrameLabelSeedingPoint.TabIndex = 0;
            this.m_FrameLabelSeedingPoint.Text = ResObj.Instance.GetString("ID_ModuleSeedingFilterSettings_SeedingPoint");
            // 
            // m_LabelZ
            // 
            this.m_LabelZ.Font = new Font(General.FontHelper.FontName, 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            this.m_LabelZ.LMSContextMenu = null;
            this.m_LabelZ.Location = new Point(95, 74);
            this.m_LabelZ.Name = "m_LabelZ";
            this.m_LabelZ.Size = new Size(16, 16);
            this.m_LabelZ.TabIndex = 5;
            this.m_LabelZ.Text = ResObj.Instance.GetString("ID_Module3DProjection_lmsLabel3");
            // 
            // m_NumSeedingPointY
            // 
            this.m_NumSeedingPointY.DecimalPlaces = 0;
            this.m_NumSeedingPointY.Hexadecimal = false;
            // Step of 1 with no decimal places keeps the coordinate a whole voxel index.
            this.m_NumSeedingPointY.Increment = new Decimal(new Int32[] {1,0,0,0});
            // With InterceptArrowKeys false the arrow keys do not step the value.
            this.m_NumSeedingPointY.InterceptArrowKeys = false;
            this.m_NumSeedingPointY.LMSContextMenu = null;
            this.m_NumSeedingPointY.Location = new Point(20, 74);
            // This limit of 100 is replaced by the volume height in UpdateControls.
            this.m_NumSeedingPointY.Maximum = new Decimal(new Int32[] {100,0,0,0});
            // Minimum 1 matches the 1-based display; the handler subtracts 1, so the stored Y
            // coordinate is at least 0.
            this.m_NumSeedingPointY.Minimum = new Decimal(new Int32[] {1,0,0,0});
            this.m_NumSeedingPointY.Name = "m_NumSeedingPointY";
            this.m_NumSeedingPointY.ReadOnly = false;
            this.m_NumSeedingPointY.Size = new Size(60, 23);
            this.m_NumSeedingPointY.TabIndex = 4;
            this.m_NumSeedingPointY.TextAlign = HorizontalAlignment.Center;
            this.m_NumSeedingPointY.ThousandsSeparator = false;
            this.m_NumSeedingPointY.Value = new Decimal(new Int32[] {0,0,0,0});
            // Each edit writes the coordinate straight into the settings entry through the
            // handler.
            this.m_NumSeedingPointY.ValueChanged += new EventHandler(this.m_NumSeedingPointY_ValueChanged);
            // 
            // m_LabelY
            // 
            this.m_LabelY.Font = new Font(General.FontHelper.FontName, 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            this.m_LabelY.LMSContextMenu = null;
            this.m_LabelY.Location = new Point(95, 118);
            this.m_LabelY.Name = "m_LabelY";
            this.m_LabelY.Size = new Size(16, 16);
            this.m_LabelY.TabIndex = 3;
            this.m_LabelY.Text = ResObj.Instance.GetString("ID_Module3DProjection_lmsLabel2");
            // 
            // m_NumSeedingPointZ
            // 
            this.m_NumSeedingPointZ.DecimalPlaces = 0;
            this.m_NumSeedingPointZ.Hexadecimal = false;
            this.m_NumSeedingPointZ.Increment = new Decimal(new Int32[] {1,0,0,0});
            this.m_NumSeedingPointZ.InterceptArrowKeys = false;
            this.m_NumSeedingPointZ.LMSContextMenu = null;
            this.m_NumSeedingPointZ.Location = new Point(20, 118);
            // Replaced by the volume depth in UpdateControls.
            this.m_NumSeedingPointZ.Maximum = new Decimal(new Int32[] {100,0,0,0});
            this.m_NumSeedingPointZ.Minimum = new Decimal(new Int32[] {1,0,0,0});
            this.m_NumSeedingPointZ.Name = "m_NumSeedingPointZ";
            this.m_NumSeedingPointZ.ReadOnly = false;
            this.m_NumSeedingPointZ.Size = new Size(60, 23);
            this.m_NumSeedingPointZ.TabIndex = 2;
            this.m_NumSeedingPointZ.TextAlign = HorizontalAlignment.Center;
            this.m_NumSeedingPointZ.ThousandsSeparator = false;
            this.m_NumSeedingPointZ.Value = new Decimal(new Int32[] {0,0,0,0});
            // Writes the Z coordinate into the settings entry on every change.
            this.m_NumSeedingPointZ.ValueChanged += new EventHandler(this.m_NumSeedingPointZ_ValueChanged);
            // 
            // m_LabelX
            // 
            this.m_LabelX.Font = new Font(General.FontHelper.FontName, 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            this.m_LabelX.LMSContextMenu = null;
            this.m_LabelX.Location = new Point(95, 30);
            this.m_LabelX.Name = "m_LabelX";
            this.m_LabelX.Size = new Size(16, 16);
            this.m_LabelX.TabIndex = 1;
            this.m_LabelX.Text = ResObj.Instance.GetString("ID_Module3DProjection_lmsLabel4");
            // 
            // m_NumSeedingPointX
            // 
            this.m_NumSeedingPointX.DecimalPlaces = 0;
            this.m_NumSeedingPointX.Hexadecimal = false;
            this.m_NumSeedingPointX.Increment = new Decimal(new Int32[] {1,0,0,0});
            this.m_NumSeedingPointX.InterceptArrowKeys = false;
            this.m_NumSeedingPointX.LMSContextMenu = null;
            this.m_NumSeedingPointX.Location = new Point(20, 30);
            // Replaced by the volume width in UpdateControls.
            this.m_NumSeedingPointX.Maximum = new Decimal(new Int32[] {100,0,0,0});
            this.m_NumSeedingPointX.Minimum = new Decimal(new Int32[] {1,0,0,0});
            this.m_NumSeedingPointX.Name = "m_NumSeedingPointX";
            this.m_NumSeedingPointX.ReadOnly = false;
            this.m_NumSeedingPointX.Size = new Size(60, 23);
            this.m_NumSeedingPointX.TabIndex = 0;
            this.m_NumSeedingPointX.TextAlign = HorizontalAlignment.Center;
            this.m_NumSeedingPointX.ThousandsSeparator = false;
            this.m_NumSeedingPointX.Value = new Decimal(new Int32[] {0,0,0,0});
            // Writes the X coordinate into the settings entry on every change.
            this.m_NumSeedingPointX.ValueChanged += new EventHandler(this.m_NumSeedingPointX_ValueChanged);
            // 
            // ModuleSeedingFilterSettings
            // 
            this.Size = new Size(630, 200);
            this.Text = ResObj.Instance.GetString("ID_Process_FilterSettings");
            this.Name = "ModuleSeedingFilterSettings";
            // Shows the panel visible, in the pop-up style.
            this.PanelState = ControlPanelState.Visible;
            this.PanelStyle = ControlPanelStyle.Pop;

            // 
            // m_FrameLabelOptions
            // 
            this.m_FrameLabelOptions.Controls.Add(this.m_ComboChannel);
            this.m_FrameLabelOptions.Controls.Add(this.m_LabelChannel);
            this.m_FrameLabelOptions.Controls.Add(this.m_TrackbarLower);
            this.m_FrameLabelOptions.Controls.Add(this.m_NumUpDownLower);
            this.m_FrameLabelOptions.Controls.Add(this.m_LabelLower);
            this.m_FrameLabelOptions.Controls.Add(this.m_LabelUpper);
            this.m_FrameLabelOptions.Controls.Add(this.m_TrackbarUpper);
            this.m_FrameLabelOptions.Controls.Add(this.m_NumUpDownUpper);
            this.m_FrameLabelOptions.Controls.Add(this.m_CheckBoxBinaryOutput);

            this.m_FrameLabelOptions.Font = new Font(General.FontHelper.FontName, 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_FrameLabelOptions.LMSContextMenu = null;
            // Placed right of the seeding point frame, which spans x 16 to 146.
            this.m_FrameLabelOptions.Location = new Point(160, 28);
            this.m_FrameLabelOptions.Name = "m_FrameLabelOptions";
            this.m_FrameLabelOptions.Size = new Size(450, 160);
            this.m_FrameLabelOptions.TabIndex = 0;
            this.m_FrameLabelOptions.Text = ResObj.Instance.GetString("ID_ModuleSeedingFilterSettings_Options");
            // 
            // m_ComboChannel
            // 
            this.m_ComboChannel.BackColor = SystemColors.Control;
            this.m_ComboChannel.DataSource = null;
            this.m_ComboChannel.Font = new Font("UniversCond", 8F);
            this.m_ComboChannel.ForeColor = Color.White;
            this.m_ComboChannel.ItemHeight = 13;
            this.m_ComboChannel.LMSContextMenu = null;
            this.m_ComboChannel.Location = new Point(20, 30);
            this.m_ComboChannel.MaxDropDownItem = 10;
            this.m_ComboChannel.Name = "m_ComboChannel";
            this.m_ComboChannel.ReadOnly = true;
            // No channel is selected until UpdateControls rebuilds the list and selects the stored
            // ChannelIndex.
            this.m_ComboChannel.SelectedIndex = -1;
            this.m_ComboChannel.SelectedItem = null;
            this.m_ComboChannel.Size = new Size(136, 23);
            this.m_ComboChannel.TabIndex = 0;
            // Stores the selected zero-based index as ChannelIndex; a list rebuilt in
            // UpdateControls can raise this event again.
            this.m_ComboChannel.SelectedIndexChanged += new EventHandler(this.OnChannelSelectedIndexChanged);
            // 
            // m_LabelChannel
            // 
            this.m_LabelChannel.Font = new Font("UniversCond", 8F);
            this.m_LabelChannel.LMSContextMenu = null;
            this.m_LabelChannel.Location = new Point(170, 30);
            this.m_LabelChannel.Name = "m_LabelChannel";
            this.m_LabelChannel.Size = new Size(70, 24);
            this.m_LabelChannel.TabIndex = 1;
            this.m_LabelChannel.Text = ResObj.Instance.GetString("ID_Module_Threshold_Channel");
            this.m_LabelChannel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_CheckBoxBinaryOutput
            // 
            this.m_CheckBoxBinaryOutput.BackColor = SystemColors.Control;
            this.m_CheckBoxBinaryOutput.Font = new Font("UniversCond", 8F);
            this.m_CheckBoxBinaryOutput.ForeColor = Color.Black;
            this.m_CheckBoxBinaryOutput.LMSContextMenu = null;
            this.m_CheckBoxBinaryOutput.Location = new Point(280, 32);
            this.m_CheckBoxBinaryOutput.Name = "m_CheckBoxBinaryOutput";
            this.m_CheckBoxBinaryOutput.Size = new Size(128, 21);
            this.m_CheckBoxBinaryOutput.TabIndex = 2;
            this.m_CheckBoxBinaryOutput.Text = ResObj.Instance.GetString("ID_ModuleSeedingFilterSettings_BinaryOutput");
            // Stores the checked state as the BinaryOutput setting.
            this.m_CheckBoxBinaryOutput.CheckedChanged += new EventHandler(this.m_CheckBoxBinaryOutput_CheckedChanged);
            // 
            // m_TrackbarLower
            // 
            this.m_TrackbarLower.AutoSize = false;
            this.m_TrackbarLower.FillColor = Color.Empty;
            this.m_TrackbarLower.GradientFillColor_1 = Color.Empty;
            this.m_TrackbarLower.GradientFillColor_2 = Color.Empty;
            this.m_TrackbarLower.IsSizeable = false;
            this.m_TrackbarLower.LMSContextMenu = null;
            this.m_TrackbarLower.Location = new Point(20, 74);
            // Placeholder range; UpdateControls replaces it with (1 << resolution) - 1.
            this.m_TrackbarLower.Maximum = 256;
            this.m_TrackbarLower.Minimum = 0;
            this.m_TrackbarLower.Name = "m_TrackbarLower";
            this.m_TrackbarLower.Size = new Size(250, 24);
            this.m_TrackbarLower.TabIndex = 2;
            this.m_TrackbarLower.TransparentBackround = true;
            // Five tick intervals by integer division: 256 / 5 = 51 here, recomputed in
            // UpdateControls.
            this.m_TrackbarLower.TickFrequency = m_TrackbarLower.Maximum / 5;
            // Scrolling only copies the bar value into the lower numeric box; that box's
            // ValueChanged handler stores the threshold.
            this.m_TrackbarLower.Scroll += new EventHandler(this.m_TrackbarLower_Scroll);
            // 
            // m_NumUpDownLower
            // 
            this.m_NumUpDownLower.DecimalPlaces = 0;
            this.m_NumUpDownLower.Hexadecimal = false;
            this.m_NumUpDownLower.Increment = new Decimal(new Int32[] {1,0,0,0});
            this.m_NumUpDownLower.InterceptArrowKeys = false;
            this.m_NumUpDownLower.LMSContextMenu = null;
            this.m_NumUpDownLower.Location = new Point(280, 74);
            // Placeholder range, replaced in UpdateControls to match the lower track bar.
            this.m_NumUpDownLower.Maximum = new Decimal(new Int32[] {256,0,0,0});
            this.m_NumUpDownLower.Minimum = new Decimal(new Int32[] {0,0,0,0});
            this.m_NumUpDownLower.Name = "m_NumUpDownLower";
            this.m_NumUpDownLower.ReadOnly = false;
            this.m_NumUpDownLower.Size = new Size(56, 23);
            this.m_NumUpDownLower.TabIndex = 3;
            this.m_NumUpDownLower.TextAlign = HorizontalAlignment.Left;
            this.m_NumUpDownLower.ThousandsSeparator = false;
            this.m_NumUpDownLower.Value = new Decimal(new Int32[] {0,0,0,0});
            // This handler, not the track bar, writes the lower threshold to the settings and
            // keeps the track bar in step.
            this.m_NumUpDownLower.ValueChanged += new EventHandler(OnLowerValueChanged);
            // 
            // m_LabelLower
            // 
            this.m_LabelLower.Font = new Font("UniversCond", 8F);
            this.m_LabelLower.LMSContextMenu = null;
            this.m_LabelLower.Location = new Point(345, 74);
            this.m_LabelLower.Name = "m_LabelLower";
            this.m_LabelLower.Size = new Size(100, 24);
            this.m_LabelLower.TabIndex = 4;
            this.m_LabelLower.Text = ResObj.Instance.GetString("ID_Module_Threshold_Lower");
            this.m_LabelLower.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_LabelUpper
            // 
            this.m_LabelUpper.Font = new Font("UniversCond", 8F);
            this.m_LabelUpper.LMSContextMenu = null;
            this.m_LabelUpper.Location = new Point(345, 118);
            this.m_LabelUpper.Name = "m_LabelUpper";
            this.m_LabelUpper.Size = new Size(100, 24);
            this.m_LabelUpper.TabIndex = 7;
            ResObj.Instance.GetString("ID_Module_Threshold_Upper");
            this.m_LabelUpper.Text = ResObj.Instance.GetString("ID_Module_Threshold_Upper");
            this.m_LabelUpper.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_NumUpDownUpper
            // 
            this.m_NumUpDownUpper.DecimalPlaces = 0;
            this.m_NumUpDownUpper.Hexadecimal = false;
            this.m_NumUpDownUpper.Increment = new Decimal(new Int32[] {1,0,0,0});
            this.m_NumUpDownUpper.InterceptArrowKeys = false;
            this.m_NumUpDownUpper.LMSContextMenu = null;
            this.m_NumUpDownUpper.Location = new Point(280, 118);
            // Placeholder range, replaced in UpdateControls to match the upper track bar.
            this.m_NumUpDownUpper.Maximum = new Decimal(new Int32[] {256,0,0,0});
            this.m_NumUpDownUpper.Minimum = new Decimal(new Int32[] {0,0,0,0});
            this.m_NumUpDownUpper.Name = "m_NumUpDownUpper";
            this.m_NumUpDownUpper.ReadOnly = false;
            this.m_NumUpDownUpper.Size = new Size(56, 23);
            this.m_NumUpDownUpper.TabIndex = 6;
            this.m_NumUpDownUpper.TextAlign = HorizontalAlignment.Left;
            this.m_NumUpDownUpper.ThousandsSeparator = false;
            this.m_NumUpDownUpper.Value = new Decimal(new Int32[] {0,0,0,0});
            // This handler, not the track bar, writes the upper threshold to the settings and
            // keeps the track bar in step.
            this.m_NumUpDownUpper.ValueChanged += new EventHandler(OnUpperValueChanged);
            // 
            // m_TrackbarUpper
            // 
            this.m_TrackbarUpper.AutoSize = false;
            this.m_TrackbarUpper.FillColor = Color.Empty;
            this.m_TrackbarUpper.GradientFillColor_1 = Color.Empty;
            this.m_TrackbarUpper.GradientFillColor_2 = Color.Empty;
            this.m_TrackbarUpper.IsSizeable = false;
            this.m_TrackbarUpper.LMSContextMenu = null;
            this.m_TrackbarUpper.Location = new Point(20, 118);
            // Placeholder range; UpdateControls sets the same maximum as the lower bar.
            this.m_TrackbarUpper.Maximum = 256;
            this.m_TrackbarUpper.Minimum = 0;
            this.m_TrackbarUpper.Name = "m_TrackbarUpper";
            this.m_TrackbarUpper.Size = new Size(250, 24);
            this.m_TrackbarUpper.TabIndex = 5;
            this.m_TrackbarUpper.TransparentBackround = true;
			this.m_TrackbarUpper.TickFrequency = m_TrackbarUpper.Maximum / 5;
            // Scrolling only copies the bar value into the upper numeric box, whose ValueChanged
            // handler stores the threshold.
            this.m_TrackbarUpper.Scroll += new EventHandler(this.m_TrackbarUpper_Scroll);
            // 
            // ModuleSeedingFilterSettings
            // 
            this.Controls.Add(this.m_FrameLabelSeedingPoint);
            this.Controls.Add(this.m_FrameLabelOptions);
            // Resumes the panel's layout without forcing an immediate layout pass.
            this.ResumeLayout(false);
        }

        #endregion Initialization

        #region Case Studio Observer

        /// <summary>
        /// <para>Releases the observer and the resources of the panel.</para>
        /// </summary>
        /// <param name="disposing">True to release managed resources as well.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only on an explicit Dispose, not from finalization.
            if (disposing)
            {
                if (m_Observer != null)
                {
                    // Unhooking before disposing stops a late update from calling UpdateControls
                    // on a panel being torn down.
                    m_Observer.UpdateEvent -= OnUpdateObserver;
                    m_Observer.Dispose();
                    // Setting the field to null makes a second Dispose call skip this block.
                    m_Observer = null;
                }
            }
            // The base class releases the controls and the panel itself.
            base.Dispose(disposing);
        }

        /// <summary>
        /// <para>Updates this object.</para>
        /// </summary>
        /// <param name="sender">Unused.</param>
        /// <param name="e">Unused.</param>
        protected virtual void OnUpdateObserver(Object sender, EventArgs e)
        {            
            // Any change in one of the four registered entries reloads the whole panel: channel
            // list, ranges and stored values.
            this.UpdateControls();
        }

        #endregion Case Studio Observer

        #region Event handling

        /// <summary>
        /// Event handling for setting the seeding point X coordinate. 
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Ignored</param>
        private void m_NumSeedingPointX_ValueChanged(object sender, EventArgs e)
        {
            // Read-modify-write: the current set is read so that only the X coordinate changes and
            // every other field keeps its stored value.
            ParameterSet seedingFilterSettings = (ParameterSet)m_EntrySeedingFilterParams.Get();
            // Display is 1-based, storage 0-based: a box showing 1 stores 0, and a volume 512 wide
            // allows stored X from 0 to 511.
            seedingFilterSettings.SeedingPoint.X = (int)m_NumSeedingPointX.Value - 1;
            // Writing the whole set back is what puts the change into the entry.
            m_EntrySeedingFilterParams.Set(seedingFilterSettings);

            // Announces the change through SubjectManager, passing this panel's observer.
            SubjectManager.Update(m_Observer);           
        }

        /// <summary>
        /// Event handling for setting the seeding point Y coordinate. 
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Ignored</param>
        private void m_NumSeedingPointY_ValueChanged(object sender, EventArgs e)
        {
            ParameterSet seedingFilterSettings = (ParameterSet)m_EntrySeedingFilterParams.Get();
            // Same 1-based to 0-based shift as X: a shown value of 10 stores Y = 9.
            seedingFilterSettings.SeedingPoint.Y = (int)m_NumSeedingPointY.Value - 1;
            m_EntrySeedingFilterParams.Set(seedingFilterSettings);

            SubjectManager.Update(m_Observer);
        }
        
        /// <summary>
        /// Event handling for setting the seeding point Z coordinate. 
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Ignored</param>
        private void m_NumSeedingPointZ_ValueChanged(object sender, EventArgs e)
        {
            ParameterSet seedingFilterSettings = (ParameterSet)m_EntrySeedingFilterParams.Get();
            // Same shift for depth: a shown value of 1 stores Z = 0, the first slice.
            seedingFilterSettings.SeedingPoint.Z = (int)m_NumSeedingPointZ.Value - 1;
            m_EntrySeedingFilterParams.Set(seedingFilterSettings);

            SubjectManager.Update(m_Observer);
        }


        /// <summary>
        /// Event handling for changing the lower value.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Ignored.</param>
        private void OnLowerValueChanged(object sender, EventArgs e)
        {
            // Repaints the numeric box at once so its new value is visible before the settings are
            // written.
            m_NumUpDownLower.Update();
            // The track bar is assigned only when it differs; a change that came from the bar's
            // Scroll already matches and is not set again.
            if (m_TrackbarLower.Value != (int)m_NumUpDownLower.Value)
            {
                m_TrackbarLower.Value = (int)m_NumUpDownLower.Value;
            }
            
            ParameterSet seedingFilterSettings = (ParameterSet) m_EntrySeedingFilterParams.Get();
            // The threshold is taken from the numeric box, which is the single place both input
            // paths pass through.
            seedingFilterSettings.LowerThreshold = (int) m_NumUpDownLower.Value;
            m_EntrySeedingFilterParams.Set(seedingFilterSettings);

            // Announces the new lower threshold through SubjectManager with this panel's observer.
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Event handling for changing the upper value.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Ignored.</param>
        private void OnUpperValueChanged(object sender, EventArgs e)
        {
            m_NumUpDownUpper.Update();
            // Same guard as the lower path: the track bar is set only when the numeric value
            // differs from it.
            if (m_TrackbarUpper.Value != (int)m_NumUpDownUpper.Value  )
            {
                m_TrackbarUpper.Value = (int)m_NumUpDownUpper.Value;
            }

            ParameterSet seedingFilterSettings = (ParameterSet)m_EntrySeedingFilterParams.Get();
            // The upper threshold is stored as entered; this handler does not compare it with the
            // lower threshold.
            seedingFilterSettings.UpperThreshold = (int) m_NumUpDownUpper.Value;
            m_EntrySeedingFilterParams.Set(seedingFilterSettings);

            SubjectManager.Update(m_Observer);
        }


        /// <summary>
        /// Forwards a track bar move to the upper numeric box; the box's ValueChanged then runs
        /// OnUpperValueChanged, which stores the value.
        /// </summary>
        private void m_TrackbarUpper_Scroll(object sender, EventArgs e)
        {
            m_NumUpDownUpper.Value = m_TrackbarUpper.Value;
        }


        /// <summary>
        /// Forwards a track bar move to the lower numeric box; the box's ValueChanged then runs
        /// OnLowerValueChanged, which stores the value.
        /// </summary>
        private void m_TrackbarLower_Scroll(object sender, EventArgs e)
        {
            m_NumUpDownLower.Value = m_TrackbarLower.Value;
        }

        /// <summary>
        /// Event handling for changing the index of the selected channel.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Ignored.</param>
        private void OnChannelSelectedIndexChanged(object sender, EventArgs e)
        {
            ParameterSet seedingFilterSettings = (ParameterSet)m_EntrySeedingFilterParams.Get();
            // The zero-based combo index is stored directly, so the item "... 1" maps to
            // ChannelIndex 0.
            seedingFilterSettings.ChannelIndex = m_ComboChannel.SelectedIndex;            
            m_EntrySeedingFilterParams.Set(seedingFilterSettings);

            // Announces the new channel choice through SubjectManager with this panel's observer.
            SubjectManager.Update(m_Observer);           
        }

        /// <summary>
        /// Event handling for changing whether or not the filter output should be binary mask.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Ignored.</param>
        private void m_CheckBoxBinaryOutput_CheckedChanged(object sender, EventArgs e)
        {           
            ParameterSet seedingFilterSettings = (ParameterSet)m_EntrySeedingFilterParams.Get();            
            // The checkbox state is copied as-is into BinaryOutput.
            seedingFilterSettings.BinaryOutput = m_CheckBoxBinaryOutput.Checked;
            m_EntrySeedingFilterParams.Set(seedingFilterSettings);

            SubjectManager.Update(m_Observer);
        }

        #endregion Event handling

        #region Helper methods

        /// <summary>
        /// <para>Updates the controls to display the stored settings.</para>
        /// </summary>
        private void UpdateControls()
        {
            // The channel count is read on every call, so the list always matches the current
            // entry.
            int numberOfChannels = (int)m_EntryChannelCount.Get();

            string channel = ResObj.Instance.GetString("ID_Module_Threshold_Channel");
            // Clearing before adding keeps the list at exactly numberOfChannels items instead of
            // appending to the old ones.
            m_ComboChannel.Items.Clear();

            for (int i = 0; i < numberOfChannels; i++)
            {
                // Item text is the resource string plus a 1-based number; with 3 channels the
                // items carry 1, 2 and 3 for indices 0, 1 and 2.
                m_ComboChannel.Items.Add(channel + " " + (i + 1).ToString());
            }
                      
            // The resolution is used as a bit depth: 8 gives (1 << 8) - 1 = 255, so thresholds
            // range 0 to 255; 12 gives 4095.
            m_TrackbarLower.Maximum = (1 << (int)m_EntryResolution.Get()) - 1;
            // Both bars share one maximum, so the lower and upper thresholds cover the same range.
            m_TrackbarUpper.Maximum = m_TrackbarLower.Maximum;

            // Numeric boxes get the same maximum as the bars, so a value typed in a box also fits
            // its bar.
            m_NumUpDownLower.Maximum = m_TrackbarLower.Maximum;
            m_NumUpDownUpper.Maximum = m_TrackbarLower.Maximum;
            // Five tick intervals by integer division: a maximum of 255 gives ticks every 51.
            m_TrackbarLower.TickFrequency = m_TrackbarLower.Maximum / 5;
            m_TrackbarUpper.TickFrequency = m_TrackbarUpper.Maximum / 5;

            // set the up down controls for setting the seeding point to the image dimensions
            Size3D volume = (Size3D) m_EntryVolume.Get();

            // Maximums are set before the stored values are loaded below, so each value is
            // assigned against the current volume size; width 512 allows 1 to 512 on screen.
            m_NumSeedingPointX.Maximum = volume.Width;
            m_NumSeedingPointY.Maximum = volume.Height;
            m_NumSeedingPointZ.Maximum = volume.Depth;

            // One read of the settings supplies every value below; the list and ranges above are
            // rebuilt first so the index and values fit them.
            ParameterSet seedingFilterSettings = (ParameterSet)m_EntrySeedingFilterParams.Get();

            // Set after the list is rebuilt so the stored index refers to the new items; assigning
            // it can raise OnChannelSelectedIndexChanged, which writes the same index back.
            m_ComboChannel.SelectedIndex = seedingFilterSettings.ChannelIndex;
            // Assigning can raise OnLowerValueChanged, which moves the track bar to the same value
            // and writes the threshold back to the entry.
            m_NumUpDownLower.Value = seedingFilterSettings.LowerThreshold;
            m_NumUpDownUpper.Value = seedingFilterSettings.UpperThreshold;
            m_CheckBoxBinaryOutput.Checked = seedingFilterSettings.BinaryOutput;
            
            // Converts the stored 0-based coordinate back to the 1-based display: stored X = 0
            // shows 1, stored 511 shows 512.
            m_NumSeedingPointX.Value = (decimal) seedingFilterSettings.SeedingPoint.X + 1;
            m_NumSeedingPointY.Value = (decimal) seedingFilterSettings.SeedingPoint.Y + 1; 
            m_NumSeedingPointZ.Value = (decimal) seedingFilterSettings.SeedingPoint.Z + 1;                        
        }

        #endregion
    }
}
