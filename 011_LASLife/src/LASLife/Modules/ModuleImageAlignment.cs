/*
 * Lets the user shift one channel of an image by whole pixels in X and Y, and stores those shifts
 * in the image alignment filter's ParameterSet held in a subject entry. The numeric up-downs hold
 * the shift. The trackbars, the 3x3 arrow toolbar and viewer mouse offsets all change the
 * up-downs, and each change restarts m_Timer, whose tick writes the values into the parameter set.
 * Observers push image size, physical size, stored shifts and product flags back into the
 * controls. Combo indexes map to channel numbers through m_ChannelNumbers, and an RGB image uses
 * three consecutive parameter slots per channel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonDataStructures;
using SISystem = CommonDataStructures.SISystem;
using GUISubject;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using SoftwarePatterns;
using BRABETIX;

namespace LASLife.Modules
{
    /// <summary>
    /// A not-docked, help-style control panel. All shared state arrives as ITSubjectEntry objects
    /// in the constructor, and its public setters are ImageDefn and Viewer.
    /// </summary>
    public class ModuleImageAlignment : LMSControlPanel
    {
        /// <summary>
        /// Capacity of m_ChannelNumbers. FillChannelComboBox writes one slot per listed channel, so
        /// an image with more than ten listed channels would run past the array. The same value is
        /// also used as the tab index and tracker size of both trackbars.
        /// </summary>
        private const int MAX_CHANNELS = 10;
        /// <summary>
        /// Timer interval in milliseconds while the viewer mouse button is down, so shifts made by
        /// dragging reach the parameter set almost at once.
        /// </summary>
        private const int INTERVAL_MOUSEMOVE = 1;
        /// <summary>
        /// Timer interval in milliseconds otherwise. A burst of up-down changes spaced closer
        /// together than this leads to a single parameter write.
        /// </summary>
        private const int INTERVAL_WITHOUTMOUSE = 150;
        /// <summary>
        /// Repeat interval handed to the eight arrow buttons through PermanentClickInterval; the
        /// center button does not get it.
        /// </summary>
        private const int m_nShiftPermanentInterval = 100;

        private LMSComboBox m_ComboChannel;
        private LMSCheckBox m_Checkbox_Crop;
        private LMSLabel m_LabelChannel;
        private RALVONOTrackBar m_TrackBar_ShiftX;
        private LMSNumericUpDown m_NumUpDown_PixelX;
        private RALVONOTrackBar m_TrackBar_ShiftY;
        private RALVONOFrameLabel lmsFrameLabel2;
        private RALVONOFrameLabel lmsFrameLabel1;
        private LMSToolBar m_ToolBar_ShiftXY;
        private LMSLabel lmsLabel2;
        private LMSLabel m_LabelMicroShiftX;
        private LMSLabel lmsLabel3;
        private LMSLabel m_LabelValWidth;
        private LMSLabel m_LabelPhysLength;
        private LMSLabel m_LabelHeightPx;
        private LMSLabel m_LabelWidthPx;
        private LMSLabel m_LabelValPhysLength;
        private LMSLabel m_LabelValHeight;
        private LMSLabel m_LabelMicroShiftY;
        private LMSLabel lmsLabel6;
        private LMSLabel lmsLabel15;
        private LMSNumericUpDown m_NumUpDown_PixelY;
        private RALVONOPanel lmsPanel1;
        private LMSLabel lmsLabel5;
        private RALVONOPanel lmsPanel2;

        /// <summary>
        /// Image definition whose NumChannels and ChannelNames fill the channel combo. It is
        /// refreshed from m_EntryImageDefn when m_Observer2 reports a change, or replaced through
        /// ImageDefn.
        /// </summary>
        private Process.ImageDefinition m_ImageDefn;
        /// <summary>
        /// When true and the combo selection is above zero, every combo index is reduced by one
        /// before the lookup in m_ChannelNumbers, and in SetNewShiftValues selection zero writes no
        /// shift.
        /// </summary>
        private bool m_bSameAdjustBackgroundForAllChannels;
        /// <summary>
        /// Raised while OnChannelSelectedIndexChanged loads a channel's stored shift into the
        /// controls; SetNewShiftValues writes nothing while it is set.
        /// </summary>
        private bool m_bUpdating;
        /// <summary>
        /// Last value read from m_EntryActiveChannels; bit i set means channel i (or RGB group i)
        /// is active.
        /// </summary>
        private uint m_ActiveChannelMask;

        /// <summary>
        /// m_Observer watches the filter parameters, image width and height, physical size, the
        /// mouse entries and the two product flags, while m_Observer2 watches only the image
        /// definition. Both feed OnUpdateObserver, which asks each observer which of its own
        /// entries changed.
        /// </summary>
        private IObserver m_Observer;
        private IObserver m_Observer2;
        /// <summary>
        /// Separate observer for the active-channel mask and the RGB flag, created with
        /// EObserverUpdate.eInstant unlike the other two, and feeding
        /// OnUpdateObserverActiveChannels.
        /// </summary>
        private IObserver m_ObserverActiveChannels;

        /// <summary>
        /// Shared filter parameters. ChannelParamsArray holds one PixelShiftX/PixelShiftY pair per
        /// slot, with three slots per channel for RGB images. It is read to load the controls and
        /// written back by SetNewShiftValues.
        /// </summary>
        private ITSubjectEntry<ImageProcessing.ImageAlignmentFilter.ParameterSet> m_EntryImageAlignmentFilterParams;
        private ITSubjectEntry<int> m_EntryImageWidth;
        private ITSubjectEntry<int> m_EntryImageHeight;
        private ITSubjectEntry<Process.ImageDefinition> m_EntryImageDefn;
        private ITSubjectEntry<uint> m_EntryActiveChannels;
        /// <summary>
        /// When true, channel counts are NumChannels / 3, and channel c uses parameter slots 3c to
        /// 3c+2 and viewer mask bits 3c to 3c+2.
        /// </summary>
        private ITSubjectEntry<bool> m_EntryIsRGBImage;
        private ITSubjectEntry<bool> m_UseCropTool;
        private ITSubjectEntry<SizeF> m_EntryPhysSize;
        /// <summary>
        /// Mouse movement from the viewer. OnUpdateObserver adds it to the pixel shift, and
        /// m_EntryMouseDown switches the timer interval.
        /// </summary>
        private ITSubjectEntry<Point> m_EntryMouseOffset;
        private ITSubjectEntry<bool> m_EntryMouseDown;

        /// <summary>
        /// Debounce timer: each up-down change stops and restarts it, and its tick calls
        /// SetNewShiftValues, which stops it again, so one write follows a run of changes.
        /// </summary>
        private System.Windows.Forms.Timer m_Timer;
        /// <summary>
        /// Assigned through the Viewer property. It must be set before a non-zero mouse offset
        /// arrives, since that branch of OnUpdateObserver reads its LeftDisplay.
        /// </summary>
        private Viewer.ViewerControlDouble m_Viewer;
        /// <summary>
        /// Maps a combo item index to a channel number. FillChannelComboBox stores i at position i,
        /// so the two are equal for every listed channel.
        /// </summary>
        private int[] m_ChannelNumbers = new int[MAX_CHANNELS];

        //////////////////////////////////////////////////////////////////////////////////////
        // Constructor
        //////////////////////////////////////////////////////////////////////////////////////
        public ModuleImageAlignment(ITSubjectEntry<ImageProcessing.ImageAlignmentFilter.ParameterSet> imageAlignmentFilterParameterSet,
            ITSubjectEntry<int> imageWidthEntry, ITSubjectEntry<int> imageHeightEntry, ITSubjectEntry<Process.ImageDefinition> imageDefn, ITSubjectEntry<uint> activeChannels, ITSubjectEntry<bool> IsRGBImage,
            ITSubjectEntry<bool> useCrop, ITSubjectEntry<SizeF> physSize, ITSubjectEntry<Point> mouseOffset, ITSubjectEntry<bool> mouseDown)
        {
            LinkHelp("DLG_process_image_alignment_filter_settings.html");

            m_EntryImageAlignmentFilterParams = imageAlignmentFilterParameterSet;
            m_EntryImageWidth = imageWidthEntry;
            m_EntryImageHeight = imageHeightEntry;
            m_EntryImageDefn = imageDefn;
            m_EntryActiveChannels = activeChannels;
            m_EntryIsRGBImage = IsRGBImage;
            m_UseCropTool = useCrop;
            m_EntryPhysSize = physSize;
            m_EntryMouseOffset = mouseOffset;
            m_EntryMouseDown = mouseDown;

            // Read before InitControl and FillChannelComboBox, because the combo is filled from
            // this definition.
            m_ImageDefn = (Process.ImageDefinition)imageDefn.Get();

            // create observer
            m_Observer = SubjectManager.CreateObserver("ModuleImageAlignment");
            m_Observer2 = SubjectManager.CreateObserver("ModuleImageAlignment2");
            // Both observers share one handler. It checks HasEntryChanged per entry, so it does
            // not matter which observer raised the event.
            m_Observer.UpdateEvent += OnUpdateObserver;
            m_Observer2.UpdateEvent += OnUpdateObserver;

            // register entries
            m_Observer.Register(m_EntryImageAlignmentFilterParams);
            m_Observer.Register(m_EntryImageWidth);
            m_Observer.Register(m_EntryImageHeight);
            m_Observer.Register(m_EntryPhysSize);
            m_Observer.Register(m_EntryMouseOffset);
            m_Observer.Register(m_EntryMouseDown);
            // The two product flags decide whether the crop checkbox is shown. Registering them
            // lets OnUpdateObserver apply that rule again when they change.
            m_Observer.Register(GUISubjectNode.Instance.IsAF6000EWithoutLicense);
            m_Observer.Register(GUISubjectNode.Instance.IsProductCodeELF);

            // The image definition has its own observer, so OnUpdateObserver asks m_Observer2, not
            // m_Observer, whether it changed.
            m_Observer2.Register(m_EntryImageDefn);

            // create observer for active channels
            m_ObserverActiveChannels = SubjectManager.CreateObserver("ActiveChannels", EObserverUpdate.eInstant);
            // Active-channel changes go to their own handler, which may move the combo selection
            // and updates the viewer mask.
            m_ObserverActiveChannels.UpdateEvent += OnUpdateObserverActiveChannels;

            // register entries of active channels observer
            m_ObserverActiveChannels.Register(m_EntryActiveChannels);
            m_ObserverActiveChannels.Register(m_EntryIsRGBImage);

            // create Timer
            m_Timer = new System.Windows.Forms.Timer();
            // Starts with the slower interval; OnUpdateObserver switches it while the viewer mouse
            // button is down.
            m_Timer.Interval = INTERVAL_WITHOUTMOUSE;
            m_Timer.Tick += m_Timer_Tick;

            // create GUI
            InitControl();
            // Observers and timer must exist before this point. InitControl can set the crop
            // checkbox, whose handler calls m_Observer.Update(). Filling the combo selects item 0,
            // whose handler loads shift values and so fires up-down ValueChanged, which stops and
            // starts m_Timer.
            FillChannelComboBox();
            // Overwrites the initial physical size text from InitControl with the values from
            // m_EntryPhysSize.
            SetPhysicalImageSize();
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////
        // Event Method m_Timer_Tick
        /////////////////////////////////////////////////////////////////////////////////////////////////////
        private void m_Timer_Tick(object sender, EventArgs e)
        {
            // Parameter writes happen in this tick. SetNewShiftValues stops the timer only when it
            // finishes, so on a failure this catch stops it; otherwise the timer would keep firing
            // and tracing the same exception.
            try
            {
                SetNewShiftValues();
            }
            catch (Exception ex)
            {
                m_Timer.Stop();
                DebugTracer DC = new DebugTracer();
                DC.Write(ex);
                DC.Trace();
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Method InitControl
        //////////////////////////////////////////////////////////////////////////////////////
        protected void InitControl()
        {
            // The image size sets the shift ranges: with a width of 512, both X controls span -512
            // to 512, so a channel can move up to a full image width either way.
            int imageWidth = (int)m_EntryImageWidth.Get();
            int imageHeight = (int)m_EntryImageHeight.Get();

            // Channel
            m_ComboChannel = new LMSComboBox();
            m_LabelChannel = new LMSLabel();
            m_Checkbox_Crop = new LMSCheckBox();
            m_NumUpDown_PixelX = new LMSNumericUpDown();
            m_TrackBar_ShiftX = new RALVONOTrackBar();
            m_ToolBar_ShiftXY = new LMSToolBar();
            lmsFrameLabel1 = new RALVONOFrameLabel();
            lmsFrameLabel2 = new RALVONOFrameLabel();
            m_TrackBar_ShiftY = new RALVONOTrackBar();
            lmsLabel2 = new LMSLabel();
            lmsLabel3 = new LMSLabel();
            m_LabelMicroShiftX = new LMSLabel();
            m_LabelWidthPx = new LMSLabel();
            m_LabelHeightPx = new LMSLabel();
            m_LabelPhysLength = new LMSLabel();
            m_LabelValWidth = new LMSLabel();
            m_LabelValHeight = new LMSLabel();
            m_LabelValPhysLength = new LMSLabel();
            m_LabelMicroShiftY = new LMSLabel();
            lmsLabel6 = new LMSLabel();
            lmsLabel15 = new LMSLabel();
            m_NumUpDown_PixelY = new LMSNumericUpDown();
            lmsLabel5 = new LMSLabel();
            lmsPanel1 = new RALVONOPanel();
            lmsPanel2 = new RALVONOPanel();
            // Trackbar initialisation and layout are suspended while the properties below are set.
            m_TrackBar_ShiftX.BeginInit();
            lmsFrameLabel1.SuspendLayout();
            lmsFrameLabel2.SuspendLayout();
            m_TrackBar_ShiftY.BeginInit();
            SuspendLayout();

            // ModuleImageAlignmentFilterSettings
            this.Size = new System.Drawing.Size(567, 202);
            this.Text = ResLibrary.ResObj.Instance.GetString("ID_Process_FilterSettings");
            this.Name = "ModuleImageAlignmentFilterSettings";
            this.PanelState = ControlPanelState.NOTDOCKED;
            this.PanelStyle = ControlPanelStyle.HELP;
            // The frame labels host the toolbar, trackbars and up-downs; those controls are added
            // to the frames further down, not to the panel itself.
            this.Controls.Add(lmsFrameLabel1);
            this.Controls.Add(lmsFrameLabel2);
            this.Controls.Add(lmsPanel2);
            this.Controls.Add(lmsPanel1);
            this.Controls.Add(lmsLabel5);
            this.Controls.Add(m_LabelValPhysLength);
            this.Controls.Add(m_LabelValHeight);
            this.Controls.Add(m_LabelValWidth);
            this.Controls.Add(m_LabelPhysLength);
            this.Controls.Add(m_LabelHeightPx);
            this.Controls.Add(m_LabelWidthPx);
            this.Controls.Add(m_ComboChannel);
            this.Controls.Add(m_LabelChannel);
            this.Controls.Add(lmsFrameLabel2);
            this.Controls.Add(lmsFrameLabel1);
            this.Controls.Add(m_Checkbox_Crop);

            // m_ComboChannel
            m_ComboChannel.BackColor = Color.FromArgb(212, 211, 204);
            m_ComboChannel.DataSource = null;
            m_ComboChannel.Font = new Font("UniversCond", 8f);
            m_ComboChannel.ForeColor = Color.White;
            m_ComboChannel.ItemHeight = 13;
            m_ComboChannel.LMSContextMenu = null;
            m_ComboChannel.Location = new System.Drawing.Point(16, 44);
            m_ComboChannel.MaxDropDownItem = 6;
            m_ComboChannel.Name = "m_ComboChannel";
            m_ComboChannel.ReadOnly = true;
            m_ComboChannel.SelectedIndex = -1;
            m_ComboChannel.SelectedIndexWithoutEvent = -1;
            m_ComboChannel.SelectedItem = null;
            m_ComboChannel.Size = new System.Drawing.Size(144, 23);
            m_ComboChannel.TabIndex = 2;
            // Changing the selection loads that channel's stored shift into the controls and
            // updates the viewer mask.
            m_ComboChannel.SelectedIndexChanged += OnChannelSelectedIndexChanged;

            // m_LabelChannel
            m_LabelChannel.Font = new Font("UniversCond", 8f);
            m_LabelChannel.LMSContextMenu = null;
            m_LabelChannel.Location = new System.Drawing.Point(24, 28);
            m_LabelChannel.Name = "m_LabelChannel";
            m_LabelChannel.Size = new System.Drawing.Size(117, 13);
            m_LabelChannel.TabIndex = 3;
            m_LabelChannel.Text = "Choose channel to align";
            m_LabelChannel.TextAlign = ContentAlignment.MiddleLeft;

            // m_Checkbox_Crop
            m_Checkbox_Crop.BackColor = Color.FromArgb(212, 211, 204);
            m_Checkbox_Crop.Font = new Font("UniversCond", 8f);
            m_Checkbox_Crop.ForeColor = Color.Black;
            m_Checkbox_Crop.LMSContextMenu = null;
            m_Checkbox_Crop.Location = new System.Drawing.Point(16, 163);
            m_Checkbox_Crop.Name = "m_Checkbox_Crop";
            m_Checkbox_Crop.Size = new System.Drawing.Size(28, 21);
            m_Checkbox_Crop.TabIndex = 4;
            m_Checkbox_Crop.UseVisualStyleBackColor = true;
            // The initial state is read before CheckedChanged is attached, so this assignment does
            // not write straight back to m_UseCropTool.
            m_Checkbox_Crop.Checked = (bool)m_UseCropTool.Get();
            m_Checkbox_Crop.CheckedChanged += m_Checkbox_Crop_CheckedChanged;

            // lmsLabel5
            lmsLabel5.Font = new Font("UniversCond", 8f);
            lmsLabel5.LMSContextMenu = null;
            lmsLabel5.Location = new System.Drawing.Point(45, 163);
            lmsLabel5.Name = "lmsLabel5";
            lmsLabel5.Size = new System.Drawing.Size(126, 35);
            lmsLabel5.TabIndex = 23;
            lmsLabel5.Text = "Automatically crop image after realignment";

            // ELF special: ELF has own license. The user should not change the program settings of the ELF user. So always crop.
            // AF6000 E: The check box for entering the crop image command should not be visbible on AF6000 E brand, since these customers have not acquired the crop function!!!
            bool showCheckBoxAndCommand = !((bool)GUISubjectNode.Instance.IsProductCodeELF.Get() || (bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get());
            m_Checkbox_Crop.Visible = showCheckBoxAndCommand;
            lmsLabel5.Visible = showCheckBoxAndCommand;
            if (!showCheckBoxAndCommand)
                m_Checkbox_Crop.Checked = true;

            // lmsPanel1
            lmsPanel1.BackColor = Color.Gray;
            lmsPanel1.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.BOTTOMSTRETCH;
            lmsPanel1.CornerStyle = RALVONOPanel.CornerStyles.Regular;
            lmsPanel1.LMSContextMenu = null;
            lmsPanel1.Location = new System.Drawing.Point(12, 73);
            lmsPanel1.Name = "lmsPanel1";
            lmsPanel1.Size = new System.Drawing.Size(159, 2);
            lmsPanel1.TabIndex = 24;
            lmsPanel1.XYOffset = new System.Drawing.Point(0, 0);

            // lmsPanel2
            lmsPanel2.BackColor = Color.Gray;
            lmsPanel2.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.BOTTOMSTRETCH;
            lmsPanel2.CornerStyle = RALVONOPanel.CornerStyles.Regular;
            lmsPanel2.LMSContextMenu = null;
            lmsPanel2.Location = new System.Drawing.Point(12, 155);
            lmsPanel2.Name = "lmsPanel2";
            lmsPanel2.Size = new System.Drawing.Size(159, 2);
            lmsPanel2.TabIndex = 25;
            lmsPanel2.XYOffset = new System.Drawing.Point(0, 0);

            // lmsLabel2
            lmsLabel2.Font = new Font("UniversCond", 8f);
            lmsLabel2.LMSContextMenu = null;
            lmsLabel2.Location = new System.Drawing.Point(138, 47);
            lmsLabel2.Name = "lmsLabel2";
            lmsLabel2.Size = new System.Drawing.Size(35, 23);
            lmsLabel2.TabIndex = 11;
            lmsLabel2.Text = "Pixel";
            lmsLabel2.TextAlign = ContentAlignment.MiddleLeft;

            // lmsLabel3
            lmsLabel3.AutoSize = true;
            lmsLabel3.Font = new Font("UniversCond", 8f);
            lmsLabel3.LMSContextMenu = null;
            lmsLabel3.Location = new System.Drawing.Point(10, 47);
            lmsLabel3.Name = "lmsLabel3";
            lmsLabel3.Size = new System.Drawing.Size(39, 13);
            lmsLabel3.TabIndex = 13;
            lmsLabel3.Text = "X-Shift:";

            // m_LabelMicroShiftX
            m_LabelMicroShiftX.Font = new Font("UniversCond", 8f);
            m_LabelMicroShiftX.LMSContextMenu = null;
            m_LabelMicroShiftX.Location = new System.Drawing.Point(65, 71);
            m_LabelMicroShiftX.Name = "m_LabelMicroShiftX";
            m_LabelMicroShiftX.Size = new System.Drawing.Size(63, 18);
            m_LabelMicroShiftX.TabIndex = 14;
            // Initial text; m_NumUpDown_Pixel_ValueChanged replaces it with the physical X shift
            // on the first value change.
            m_LabelMicroShiftX.Text = "0,0 µm";

            // m_LabelWidthPx
            m_LabelWidthPx.AutoSize = true;
            m_LabelWidthPx.Font = new Font("UniversCond", 8f);
            m_LabelWidthPx.LMSContextMenu = null;
            m_LabelWidthPx.Location = new System.Drawing.Point(19, 86);
            m_LabelWidthPx.Name = "m_LabelWidthPx";
            m_LabelWidthPx.Size = new System.Drawing.Size(70, 13);
            m_LabelWidthPx.TabIndex = 4;
            m_LabelWidthPx.Text = "Width (pixels):";

            // m_LabelHeightPx
            m_LabelHeightPx.AutoSize = true;
            m_LabelHeightPx.Font = new Font("UniversCond", 8f);
            m_LabelHeightPx.LMSContextMenu = null;
            m_LabelHeightPx.Location = new System.Drawing.Point(19, 109);
            m_LabelHeightPx.Name = "m_LabelHeightPx";
            m_LabelHeightPx.Size = new System.Drawing.Size(68, 13);
            m_LabelHeightPx.TabIndex = 17;
            m_LabelHeightPx.Text = "Height (pixels):";

            // m_LabelPhysLength
            m_LabelPhysLength.AutoSize = true;
            m_LabelPhysLength.Font = new Font("UniversCond", 8f);
            m_LabelPhysLength.LMSContextMenu = null;
            m_LabelPhysLength.Location = new System.Drawing.Point(19, 132);
            m_LabelPhysLength.Name = "m_LabelPhysLength";
            m_LabelPhysLength.Size = new System.Drawing.Size(33, 13);
            m_LabelPhysLength.TabIndex = 18;
            m_LabelPhysLength.Text = "Phys :";

            // m_LabelValWidth
            m_LabelValWidth.AutoSize = true;
            m_LabelValWidth.Font = new Font("UniversCond", 8f);
            m_LabelValWidth.LMSContextMenu = null;
            m_LabelValWidth.Location = new System.Drawing.Point(95, 86);
            m_LabelValWidth.Name = "m_LabelValWidth";
            m_LabelValWidth.Size = new System.Drawing.Size(12, 13);
            m_LabelValWidth.TabIndex = 20;
            // The pixel width and height labels are kept current by OnUpdateObserver when the size
            // entries change.
            m_LabelValWidth.Text = System.Convert.ToString((int)m_EntryImageWidth.Get());

            // m_LabelValHeight
            m_LabelValHeight.AutoSize = true;
            m_LabelValHeight.Font = new Font("UniversCond", 8f);
            m_LabelValHeight.LMSContextMenu = null;
            m_LabelValHeight.Location = new System.Drawing.Point(95, 109);
            m_LabelValHeight.Name = "m_LabelValHeight";
            m_LabelValHeight.Size = new System.Drawing.Size(12, 13);
            m_LabelValHeight.TabIndex = 21;
            m_LabelValHeight.Text = System.Convert.ToString((int)m_EntryImageHeight.Get());

            // m_LabelValPhysLength
            m_LabelValPhysLength.AutoSize = true;
            m_LabelValPhysLength.Font = new Font("UniversCond", 8f);
            m_LabelValPhysLength.LMSContextMenu = null;
            m_LabelValPhysLength.Location = new System.Drawing.Point(58, 132);
            m_LabelValPhysLength.Name = "m_LabelValPhysLength";
            m_LabelValPhysLength.Size = new System.Drawing.Size(102, 13);
            m_LabelValPhysLength.TabIndex = 22;
            // Initial text; SetPhysicalImageSize overwrites it at the end of the constructor.
            m_LabelValPhysLength.Text = "356,29 µm x 266,19 µm";

            // m_LabelMicroShiftY
            m_LabelMicroShiftY.Font = new Font("UniversCond", 8f);
            m_LabelMicroShiftY.LMSContextMenu = null;
            m_LabelMicroShiftY.Location = new System.Drawing.Point(65, 125);
            m_LabelMicroShiftY.Name = "m_LabelMicroShiftY";
            m_LabelMicroShiftY.Size = new System.Drawing.Size(63, 18);
            m_LabelMicroShiftY.TabIndex = 18;
            m_LabelMicroShiftY.Text = "0,0 µm";

            // lmsLabel6
            lmsLabel6.AutoSize = true;
            lmsLabel6.Font = new Font("UniversCond", 8f);
            lmsLabel6.LMSContextMenu = null;
            lmsLabel6.Location = new System.Drawing.Point(10, 101);
            lmsLabel6.Name = "lmsLabel6";
            lmsLabel6.Size = new System.Drawing.Size(39, 13);
            lmsLabel6.TabIndex = 17;
            lmsLabel6.Text = "Y-Shift:";

            // lmsLabel15
            lmsLabel15.Font = new Font("UniversCond", 8f);
            lmsLabel15.LMSContextMenu = null;
            lmsLabel15.Location = new System.Drawing.Point(138, 101);
            lmsLabel15.Name = "lmsLabel15";
            lmsLabel15.Size = new System.Drawing.Size(35, 23);
            lmsLabel15.TabIndex = 16;
            lmsLabel15.Text = "Pixel";
            lmsLabel15.TextAlign = ContentAlignment.MiddleLeft;

            // m_NumUpDown_PixelX
            m_NumUpDown_PixelX.DecimalPlaces = 0;
            m_NumUpDown_PixelX.Hexadecimal = false;
            m_NumUpDown_PixelX.Increment = new decimal(1);
            // With InterceptArrowKeys false, the up and down keys do not step the value.
            m_NumUpDown_PixelX.InterceptArrowKeys = false;
            m_NumUpDown_PixelX.LMSContextMenu = null;
            m_NumUpDown_PixelX.Location = new System.Drawing.Point(59, 45);
            m_NumUpDown_PixelX.Maximum = new decimal(imageWidth);
            m_NumUpDown_PixelX.Minimum = new decimal(-imageWidth);
            m_NumUpDown_PixelX.Name = "m_NumUpDown_PixelX";
            m_NumUpDown_PixelX.ReadOnly = false;
            m_NumUpDown_PixelX.Size = new System.Drawing.Size(72, 23);
            m_NumUpDown_PixelX.TabIndex = 8;
            m_NumUpDown_PixelX.TextAlign = HorizontalAlignment.Left;
            m_NumUpDown_PixelX.ThousandsSeparator = false;
            // Value is set before ValueChanged is attached, so this start value does not start the
            // timer.
            m_NumUpDown_PixelX.Value = new decimal(0);
            m_NumUpDown_PixelX.ValueWithoutEvent = new decimal(0);
            m_NumUpDown_PixelX.ValueChanged += m_NumUpDown_Pixel_ValueChanged;

            // m_TrackBar_ShiftX
            m_TrackBar_ShiftX.AutoSize = false;
            m_TrackBar_ShiftX.CenterMark = true;
            m_TrackBar_ShiftX.CursorUser = Cursors.Default;
            m_TrackBar_ShiftX.FillColor = Color.Empty;
            m_TrackBar_ShiftX.GradientFillColor_1 = Color.Empty;
            m_TrackBar_ShiftX.GradientFillColor_2 = Color.Empty;
            m_TrackBar_ShiftX.IsSizeable = false;
            m_TrackBar_ShiftX.LMSContextMenu = null;
            m_TrackBar_ShiftX.Location = new System.Drawing.Point(3, 135);
            // Same range and sign as the X up-down, so m_TrackBar_ShiftX_ValueChanged can copy its
            // value straight across.
            m_TrackBar_ShiftX.Maximum = imageWidth;
            m_TrackBar_ShiftX.Minimum = -imageWidth;
            m_TrackBar_ShiftX.Name = "m_TrackBar_ShiftX";
            m_TrackBar_ShiftX.RangeHeight = 3;
            m_TrackBar_ShiftX.ShowTicks = false;
            m_TrackBar_ShiftX.Size = new System.Drawing.Size(150, 24);
            m_TrackBar_ShiftX.TabIndex = MAX_CHANNELS;
            m_TrackBar_ShiftX.TrackerHeight = MAX_CHANNELS;
            m_TrackBar_ShiftX.TrackerPos = MAX_CHANNELS;
            m_TrackBar_ShiftX.TrackerWidth = MAX_CHANNELS;
            m_TrackBar_ShiftX.TransparentBackround = true;
            m_TrackBar_ShiftX.ValueWithoutEvent = 0;
            m_TrackBar_ShiftX.ValueChanged += m_TrackBar_ShiftX_ValueChanged;

            // m_ToolBar_ShiftXY
            m_ToolBar_ShiftXY.BackColor = Color.FromArgb(212, 211, 204);
            m_ToolBar_ShiftXY.ButtonSize = ToolBarBtnSize.Regular;
            // Three columns by three rows, so the nine buttons below form a direction pad: the top
            // row, the middle row with the center reset, and the bottom row.
            m_ToolBar_ShiftXY.Columns = 3;
            m_ToolBar_ShiftXY.DarkShadow = false;
            m_ToolBar_ShiftXY.ForeColor = Color.FromArgb(255, 255, 255);
            m_ToolBar_ShiftXY.LMSContextMenu = null;
            m_ToolBar_ShiftXY.Location = new System.Drawing.Point(20, 28);
            m_ToolBar_ShiftXY.MaxColumnCount = 3;
            m_ToolBar_ShiftXY.Name = "m_ToolBar_ShiftXY";
            m_ToolBar_ShiftXY.Rows = 3;
            m_ToolBar_ShiftXY.Size = new System.Drawing.Size(110, 101);
            m_ToolBar_ShiftXY.Text = "lmsToolBar1";
            // Clicks go to m_ToolBar_ShiftXY_ButtonClick, which reads the EDirection stored in
            // each button's Tag.
            m_ToolBar_ShiftXY.ButtonClick += m_ToolBar_ShiftXY_ButtonClick;

            // m_ToolBar_ShiftXY
            ToolBarBtn toolBarBtn1 = new ToolBarBtn();
            ToolBarBtn toolBarBtn2 = new ToolBarBtn();
            ToolBarBtn toolBarBtn3 = new ToolBarBtn();
            ToolBarBtn toolBarBtn4 = new ToolBarBtn();
            ToolBarBtn toolBarBtn5 = new ToolBarBtn();
            ToolBarBtn toolBarBtn6 = new ToolBarBtn();
            ToolBarBtn toolBarBtn7 = new ToolBarBtn();
            ToolBarBtn toolBarBtn8 = new ToolBarBtn();
            ToolBarBtn toolBarBtn9 = new ToolBarBtn();
            // Buttons go into both Buttons and Controls, and the order here fixes their grid
            // positions.
            m_ToolBar_ShiftXY.Buttons.AddRange(new ToolBarBtn[] { toolBarBtn1, toolBarBtn2, toolBarBtn3, toolBarBtn4, toolBarBtn5, toolBarBtn6, toolBarBtn7, toolBarBtn8, toolBarBtn9 });
            m_ToolBar_ShiftXY.Controls.AddRange(new Control[] { toolBarBtn1, toolBarBtn2, toolBarBtn3, toolBarBtn4, toolBarBtn5, toolBarBtn6, toolBarBtn7, toolBarBtn8, toolBarBtn9 });

            // toolBarBtn1
            toolBarBtn1.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWUPLEFT_24x24");
            // The Tag carries the EDirection that the click handler uses to decide which way to
            // step.
            toolBarBtn1.Tag = EDirection.eTopLeft;
            toolBarBtn1.PermanentClick = true;
            toolBarBtn1.PermanentClickInterval = m_nShiftPermanentInterval;
            toolBarBtn1.BtnSize = ToolBarBtnSize.Regular;

            // toolBarBtn2
            toolBarBtn2.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWUP_24x24");
            toolBarBtn2.Tag = EDirection.eTop;
            toolBarBtn2.PermanentClick = true;
            toolBarBtn2.PermanentClickInterval = m_nShiftPermanentInterval;
            toolBarBtn2.BtnSize = ToolBarBtnSize.Regular;

            // toolBarBtn3
            toolBarBtn3.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWUPRIGHT_24x24");
            toolBarBtn3.Tag = EDirection.eTopRight;
            toolBarBtn3.PermanentClick = true;
            toolBarBtn3.PermanentClickInterval = m_nShiftPermanentInterval;
            toolBarBtn3.BtnSize = ToolBarBtnSize.Regular;

            // toolBarBtn4
            toolBarBtn4.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWLEFT_24x24");
            toolBarBtn4.PermanentClick = true;
            toolBarBtn4.PermanentClickInterval = m_nShiftPermanentInterval;
            toolBarBtn4.Tag = EDirection.eLeft;
            toolBarBtn4.BtnSize = ToolBarBtnSize.Regular;

            // toolBarBtn5
            toolBarBtn5.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_CENTER_24x24");
            // Unlike the eight arrows, the center button gets no PermanentClick. Its click resets
            // both shifts to zero.
            toolBarBtn5.Tag = EDirection.eCenter;
            toolBarBtn5.BtnSize = ToolBarBtnSize.Regular;

            // toolBarBtn6
            toolBarBtn6.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWRIGHT_24x24");
            toolBarBtn6.Tag = EDirection.eRight;
            toolBarBtn6.PermanentClick = true;
            toolBarBtn6.PermanentClickInterval = m_nShiftPermanentInterval;
            toolBarBtn6.BtnSize = ToolBarBtnSize.Regular;

            // toolBarBtn7
            toolBarBtn7.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWDOWNLEFT_24x24");
            toolBarBtn7.Tag = EDirection.eBottomLeft;
            toolBarBtn7.PermanentClick = true;
            toolBarBtn7.PermanentClickInterval = m_nShiftPermanentInterval;
            toolBarBtn7.BtnSize = ToolBarBtnSize.Regular;

            // toolBarBtn8
            toolBarBtn8.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWDOWN_24x24");
            toolBarBtn8.Tag = EDirection.eBottom;
            toolBarBtn8.PermanentClick = true;
            toolBarBtn8.PermanentClickInterval = m_nShiftPermanentInterval;
            toolBarBtn8.BtnSize = ToolBarBtnSize.Regular;

            // toolBarBtn9
            toolBarBtn9.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWDOWNRIGHT_24x24");
            toolBarBtn9.Tag = EDirection.eBottomRight;
            toolBarBtn9.PermanentClick = true;
            toolBarBtn9.PermanentClickInterval = m_nShiftPermanentInterval;
            toolBarBtn9.BtnSize = ToolBarBtnSize.Regular;

            // lmsFrameLabel1
            lmsFrameLabel1.Controls.Add(m_ToolBar_ShiftXY);
            lmsFrameLabel1.Controls.Add(m_TrackBar_ShiftX);
            lmsFrameLabel1.Controls.Add(m_TrackBar_ShiftY);
            lmsFrameLabel1.Font = new Font("UniversCond", 8f);
            lmsFrameLabel1.LMSContextMenu = null;
            lmsFrameLabel1.Location = new System.Drawing.Point(177, 28);
            lmsFrameLabel1.Name = "lmsFrameLabel1";
            lmsFrameLabel1.Size = new System.Drawing.Size(194, 164);
            lmsFrameLabel1.TabIndex = 14;
            lmsFrameLabel1.Text = "Move selected channel";

            // lmsFrameLabel2
            lmsFrameLabel2.Controls.Add(m_NumUpDown_PixelY);
            lmsFrameLabel2.Controls.Add(m_LabelMicroShiftY);
            lmsFrameLabel2.Controls.Add(lmsLabel6);
            lmsFrameLabel2.Controls.Add(lmsLabel15);
            lmsFrameLabel2.Controls.Add(m_LabelMicroShiftX);
            lmsFrameLabel2.Controls.Add(lmsLabel3);
            lmsFrameLabel2.Controls.Add(lmsLabel2);
            lmsFrameLabel2.Controls.Add(m_NumUpDown_PixelX);
            lmsFrameLabel2.Font = new Font("UniversCond", 8f);
            lmsFrameLabel2.LMSContextMenu = null;
            lmsFrameLabel2.Location = new System.Drawing.Point(377, 28);
            lmsFrameLabel2.Name = "lmsFrameLabel2";
            lmsFrameLabel2.Size = new System.Drawing.Size(176, 164);
            lmsFrameLabel2.TabIndex = 15;
            lmsFrameLabel2.Text = "Shift values";

            // m_NumUpDown_PixelY
            m_NumUpDown_PixelY.DecimalPlaces = 0;
            m_NumUpDown_PixelY.Hexadecimal = false;
            m_NumUpDown_PixelY.Increment = new decimal(1);
            m_NumUpDown_PixelY.InterceptArrowKeys = false;
            m_NumUpDown_PixelY.LMSContextMenu = null;
            m_NumUpDown_PixelY.Location = new System.Drawing.Point(59, 99);
            m_NumUpDown_PixelY.Maximum = new decimal(imageHeight);
            m_NumUpDown_PixelY.Minimum = new decimal(-imageHeight);
            m_NumUpDown_PixelY.Name = "m_NumUpDown_PixelY";
            m_NumUpDown_PixelY.ReadOnly = false;
            m_NumUpDown_PixelY.Size = new System.Drawing.Size(72, 23);
            m_NumUpDown_PixelY.TabIndex = 8;
            m_NumUpDown_PixelY.TextAlign = HorizontalAlignment.Left;
            m_NumUpDown_PixelY.ThousandsSeparator = false;
            m_NumUpDown_PixelY.Value = new decimal(0);
            m_NumUpDown_PixelY.ValueWithoutEvent = new decimal(0);
            m_NumUpDown_PixelY.ValueChanged += m_NumUpDown_Pixel_ValueChanged;

            // m_TrackBar_ShiftY
            m_TrackBar_ShiftY.AutoSize = false;
            m_TrackBar_ShiftY.CenterMark = true;
            m_TrackBar_ShiftY.CursorUser = Cursors.Default;
            m_TrackBar_ShiftY.FillColor = Color.Empty;
            m_TrackBar_ShiftY.GradientFillColor_1 = Color.Empty;
            m_TrackBar_ShiftY.GradientFillColor_2 = Color.Empty;
            m_TrackBar_ShiftY.IsSizeable = false;
            m_TrackBar_ShiftY.LMSContextMenu = null;
            m_TrackBar_ShiftY.Location = new System.Drawing.Point(159, 12);
            // Same range as the Y up-down, but the trackbar shows the negated Y shift; the two
            // value handlers convert the sign.
            m_TrackBar_ShiftY.Maximum = imageHeight;
            m_TrackBar_ShiftY.Minimum = -imageHeight;
            m_TrackBar_ShiftY.Name = "m_TrackBar_ShiftY";
            m_TrackBar_ShiftY.RangeHeight = 3;
            m_TrackBar_ShiftY.ShowTicks = false;
            m_TrackBar_ShiftY.Orientation = Orientation.Vertical;
            m_TrackBar_ShiftY.Size = new System.Drawing.Size(24, 147);
            m_TrackBar_ShiftY.TabIndex = MAX_CHANNELS;
            m_TrackBar_ShiftY.TrackerHeight = MAX_CHANNELS;
            m_TrackBar_ShiftY.TrackerPos = MAX_CHANNELS;
            m_TrackBar_ShiftY.TrackerWidth = MAX_CHANNELS;
            m_TrackBar_ShiftY.TransparentBackround = true;
            m_TrackBar_ShiftY.ValueWithoutEvent = 0;
            m_TrackBar_ShiftY.ValueChanged += m_TrackBar_ShiftY_ValueChanged;

            // lmsLabel5
            lmsLabel5.Font = new Font("UniversCond", 8f);
            lmsLabel5.LMSContextMenu = null;
            lmsLabel5.Location = new System.Drawing.Point(45, 163);
            lmsLabel5.Name = "lmsLabel5";
            lmsLabel5.Size = new System.Drawing.Size(126, 35);
            lmsLabel5.TabIndex = 23;
            lmsLabel5.Text = "Automatically crop image after realignment";

            // Shows the help icon; clicking it publishes this module's help ID.
            this.HelpIcon = true;
            this.HelpClicked += ModuleImageAlignmentFilterSettings_HelpClicked;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Event m_ToolBar_ShiftXY_ButtonClick
        //////////////////////////////////////////////////////////////////////////////////////
        private void m_ToolBar_ShiftXY_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                // The toolbar passes ToolBarBtnClickEventArgs. A cast failure for any other
                // argument type is caught below.
                LMSToolBar.ToolBarBtnClickEventArgs toolBarEventArgs = (LMSToolBar.ToolBarBtnClickEventArgs)e;
                EDirection toolButton = (EDirection)toolBarEventArgs.Button.Tag;

                // Up means Y minus one and left means X minus one, so eTopRight on (0, 0) gives X
                // 1, Y -1. Each assignment fires the up-down ValueChanged, which restarts the
                // timer, so both halves of a diagonal step reach the parameter set in one tick.
                if (toolButton == EDirection.eTopLeft)
                {
                    m_NumUpDown_PixelY.Value -= new decimal(1);
                    m_NumUpDown_PixelX.Value -= new decimal(1);
                }
                else if (toolButton == EDirection.eTop)
                {
                    m_NumUpDown_PixelY.Value -= new decimal(1);
                }
                else if (toolButton == EDirection.eTopRight)
                {
                    m_NumUpDown_PixelY.Value -= new decimal(1);
                    m_NumUpDown_PixelX.Value += new decimal(1);
                }
                else if (toolButton == EDirection.eLeft)
                {
                    m_NumUpDown_PixelX.Value -= new decimal(1);
                }
                else if (toolButton == EDirection.eCenter)
                {
                    // Resets the selected channel to no shift.
                    m_NumUpDown_PixelX.Value = new decimal(0);
                    m_NumUpDown_PixelY.Value = new decimal(0);
                }
                else if (toolButton == EDirection.eRight)
                {
                    m_NumUpDown_PixelX.Value += new decimal(1);
                }
                else if (toolButton == EDirection.eBottomLeft)
                {
                    m_NumUpDown_PixelY.Value += new decimal(1);
                    m_NumUpDown_PixelX.Value -= new decimal(1);
                }
                else if (toolButton == EDirection.eBottom)
                {
                    m_NumUpDown_PixelY.Value += new decimal(1);
                }
                else if (toolButton == EDirection.eBottomRight)
                {
                    m_NumUpDown_PixelY.Value += new decimal(1);
                    m_NumUpDown_PixelX.Value += new decimal(1);
                }
            }
            catch (Exception ex)
            {
                // Errors, such as a failed cast, are traced and not rethrown.
                DebugSystem.Trace(ex.ToString());
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Event method m_Checkbox_Crop_CheckedChanged
        //////////////////////////////////////////////////////////////////////////////////////
        private void m_Checkbox_Crop_CheckedChanged(object sender, EventArgs e)
        {
            // Publishes the checkbox state, including the forced true set when the product flags
            // hide the box.
            m_UseCropTool.Set(m_Checkbox_Crop.Checked);

            m_Observer.Update();
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Method Dispose
        //////////////////////////////////////////////////////////////////////////////////////
        protected override void Dispose(bool disposing)
        {
            // Handlers are detached before each observer is disposed, and the fields are nulled
            // afterwards.
            if (disposing)
            {
                if (m_Timer != null)
                    m_Timer.Dispose();

                if (m_Observer != null)
                {
                    m_Observer.UpdateEvent -= OnUpdateObserver;
                    m_Observer.Dispose();
                    m_Observer = null;
                }

                if (m_Observer2 != null)
                {
                    m_Observer2.UpdateEvent -= OnUpdateObserver;
                    m_Observer2.Dispose();
                    m_Observer2 = null;
                }

                if (m_ObserverActiveChannels != null)
                {
                    m_ObserverActiveChannels.UpdateEvent -= OnUpdateObserverActiveChannels;
                    m_ObserverActiveChannels.Dispose();
                    m_ObserverActiveChannels = null;
                }
            }

            // Base disposal runs on both paths, after the observers are released.
            base.Dispose(disposing);
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Event Method m_NumUpDown_Pixel_ValueChanged
        //////////////////////////////////////////////////////////////////////////////////////
        private void m_NumUpDown_Pixel_ValueChanged(object sender, EventArgs e)
        {
            // X and Y share this handler. Stopping first and starting at the end restarts the
            // interval, so the write waits until the value has been still for one full interval.
            m_Timer.Stop();
            // Update() repaints both up-downs right away, so values show during held-button
            // repeats or drags.
            m_NumUpDown_PixelX.Update();
            m_NumUpDown_PixelY.Update();
            // The inequality checks end the feedback loop. The trackbar handlers set the up-downs,
            // which lands here again, but by then the trackbars already hold the matching values.
            if (m_TrackBar_ShiftX.Value != (int)m_NumUpDown_PixelX.Value)
                m_TrackBar_ShiftX.Value = (int)m_NumUpDown_PixelX.Value;
            // Y is shown inverted on the trackbar: an up-down Y of 5 puts the trackbar at -5.
            if (m_TrackBar_ShiftY.Value != (int)(-m_NumUpDown_PixelY.Value))
                m_TrackBar_ShiftY.Value = (int)(-m_NumUpDown_PixelY.Value);

            // Physical shift = physical size / pixel size * pixel shift, in metres. For example,
            // 0.0005 m over 500 pixels with an X shift of 10 gives 0.00001 m. The division is done
            // in double, so a zero pixel size gives an infinite or NaN value rather than an
            // exception.
            SizeF physSize = (SizeF)m_EntryPhysSize.Get();

            SISystem.LMSQuantity lmsQuantity = new SISystem.LMSQuantity();
            lmsQuantity.BaseUnit = "m";
            lmsQuantity.Value = (double)physSize.Width / (int)m_EntryImageWidth.Get() * (double)m_NumUpDown_PixelX.Value;
            m_LabelMicroShiftX.Text = lmsQuantity.CreateFullSIString(SISystem.EnumSIPotentials.eNone, 2);

            lmsQuantity = new SISystem.LMSQuantity();
            lmsQuantity.BaseUnit = "m";
            lmsQuantity.Value = (double)physSize.Height / (int)m_EntryImageHeight.Get() * (double)m_NumUpDown_PixelY.Value;
            m_LabelMicroShiftY.Text = lmsQuantity.CreateFullSIString(SISystem.EnumSIPotentials.eNone, 2);
            // Restarting here means SetNewShiftValues runs one interval after the last change.
            m_Timer.Start();
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Method SetNewShiftValues
        //////////////////////////////////////////////////////////////////////////////////////
        private void SetNewShiftValues()
        {
            // Skipped while controls are being loaded from stored values; the timer is stopped
            // either way at the end.
            if (!m_bUpdating)
            {
                ImageProcessing.ImageAlignmentFilter.ParameterSet FP = (ImageProcessing.ImageAlignmentFilter.ParameterSet)m_EntryImageAlignmentFilterParams.Get();
                ImageProcessing.ImageAlignmentFilter.ChannelParams[] dummyArray = new ImageProcessing.ImageAlignmentFilter.ChannelParams[FP.ChannelParamsArray.Length];

                // Fix for problem: It seems to be the case, that a structure containing an array, will only delegate the references, so if the array is changed, the structure is changed too.
                // Therefore create a copy here.
                for (int i = 0; i < FP.ChannelParamsArray.Length; i++)
                {
                    dummyArray[i].PixelShiftX = FP.ChannelParamsArray[i].PixelShiftX;
                    dummyArray[i].PixelShiftY = FP.ChannelParamsArray[i].PixelShiftY;
                }
                // From here on FP holds its own array, so the slot writes below reach the entry
                // only through the Set call.
                FP.ChannelParamsArray = dummyArray;

                // Same combo-to-channel lookup as in OnChannelSelectedIndexChanged,
                // SetChannelMaskToLeftViewer and OnUpdateObserver, so keep all four alike. A
                // selection of -1 would index m_ChannelNumbers out of range.
                int index = m_ComboChannel.SelectedIndex;
                if (m_bSameAdjustBackgroundForAllChannels && m_ComboChannel.SelectedIndex > 0)
                    index = m_ComboChannel.SelectedIndex - 1;

                int channelIndex = m_ChannelNumbers[index];

                // With m_bSameAdjustBackgroundForAllChannels set, selection zero writes nothing,
                // and the unchanged copy is published as is.
                if (m_ComboChannel.SelectedIndex > 0 || !m_bSameAdjustBackgroundForAllChannels)
                {
                    // RGB example: channel 1 writes slots 3, 4 and 5, all with the same X and Y.
                    if (m_EntryIsRGBImage.Value)
                    {
                        FP.ChannelParamsArray[channelIndex * 3].PixelShiftX = (int)m_NumUpDown_PixelX.Value;
                        FP.ChannelParamsArray[channelIndex * 3].PixelShiftY = (int)m_NumUpDown_PixelY.Value;
                        FP.ChannelParamsArray[channelIndex * 3 + 1].PixelShiftX = (int)m_NumUpDown_PixelX.Value;
                        FP.ChannelParamsArray[channelIndex * 3 + 1].PixelShiftY = (int)m_NumUpDown_PixelY.Value;
                        FP.ChannelParamsArray[channelIndex * 3 + 2].PixelShiftX = (int)m_NumUpDown_PixelX.Value;
                        FP.ChannelParamsArray[channelIndex * 3 + 2].PixelShiftY = (int)m_NumUpDown_PixelY.Value;
                    }
                    else
                    {
                        FP.ChannelParamsArray[channelIndex].PixelShiftX = (int)m_NumUpDown_PixelX.Value;
                        FP.ChannelParamsArray[channelIndex].PixelShiftY = (int)m_NumUpDown_PixelY.Value;
                    }
                }

                // Storing FP and updating m_Observer lets OnUpdateObserver see a parameter change
                // and reload the controls from the stored set.
                m_EntryImageAlignmentFilterParams.Set(FP);
                SubjectManager.Update(m_Observer);
            }

            // Leaves the timer idle until the next up-down change starts it again.
            m_Timer.Stop();
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Event method m_TrackBar_ShiftX_ValueChanged
        //////////////////////////////////////////////////////////////////////////////////////
        private void m_TrackBar_ShiftX_ValueChanged(object sender, EventArgs e)
        {
            // The X trackbar and up-down share one range and sign, so the value is copied as is.
            m_NumUpDown_PixelX.Value = m_TrackBar_ShiftX.Value;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Event method m_TrackBar_ShiftY_ValueChanged
        //////////////////////////////////////////////////////////////////////////////////////
        private void m_TrackBar_ShiftY_ValueChanged(object sender, EventArgs e)
        {
            // Sign flip: a trackbar value of 20 sets the up-down to -20.
            m_NumUpDown_PixelY.Value = -m_TrackBar_ShiftY.Value;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Event method OnChannelSelectedIndexChanged
        //////////////////////////////////////////////////////////////////////////////////////
        private void OnChannelSelectedIndexChanged(object sender, EventArgs e)
        {
            // Loads the selected channel's stored shift into the controls. For RGB, the first slot
            // of the group is read, since SetNewShiftValues writes all three slots the same.
            int index = m_ComboChannel.SelectedIndex;
            if (m_bSameAdjustBackgroundForAllChannels && m_ComboChannel.SelectedIndex > 0)
                index = m_ComboChannel.SelectedIndex - 1;

            int channelIndex = m_ChannelNumbers[index];

            ImageProcessing.ImageAlignmentFilter.ParameterSet FP = (ImageProcessing.ImageAlignmentFilter.ParameterSet)m_EntryImageAlignmentFilterParams.Get();

            // The flag is raised around the control updates below; SetNewShiftValues checks it
            // before writing.
            m_bUpdating = true;

            int i = channelIndex;
            if (m_EntryIsRGBImage.Value)
                i *= 3;

            // A slot outside the array, such as index 6 in a 6-slot array, leaves the controls
            // unchanged.
            if (FP.ChannelParamsArray.Length > i)
            {
                int pixelShiftX = FP.ChannelParamsArray[i].PixelShiftX;
                int pixelShiftY = FP.ChannelParamsArray[i].PixelShiftY;
                m_TrackBar_ShiftX.Value = pixelShiftX;
                if ((int)m_NumUpDown_PixelX.Value != pixelShiftX)
                    m_NumUpDown_PixelX.Value = pixelShiftX;
                m_TrackBar_ShiftY.Value = pixelShiftY;
                if ((int)m_NumUpDown_PixelY.Value != pixelShiftY)
                    m_NumUpDown_PixelY.Value = pixelShiftY;
            }

            m_bUpdating = false;

            // The viewer mask follows the new channel even when no shift was loaded.
            SetChannelMaskToLeftViewer();
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // Method OnUpdateObserver
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        protected virtual void OnUpdateObserver(object sender, EventArgs e)
        {
            // A new image definition can change the channel count and names, so the combo is
            // rebuilt, which also selects item 0.
            if (m_Observer2.HasEntryChanged(m_EntryImageDefn))
            {
                m_ImageDefn = (Process.ImageDefinition)m_EntryImageDefn.Get();
                FillChannelComboBox();
            }

            // AF6000 & ELF
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsProductCodeELF) ||
                m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsAF6000EWithoutLicense))
            {
                // ELF special: ELF has own license. The user should not change the program settings of the ELF user. So always crop.
                // AF6000 E: The check box for entering the crop image command should not be visbible on AF6000 E brand, since these customers have not acquired the crop function!!!
                bool show = !((bool)GUISubjectNode.Instance.IsProductCodeELF.Get() || (bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get());
                // Same rule as in InitControl: a hidden checkbox means cropping is forced on, and
                // the checkbox handler writes that to m_UseCropTool.
                m_Checkbox_Crop.Visible = show;
                lmsLabel5.Visible = show;
                if (!show)
                    m_Checkbox_Crop.Checked = true;
            }

            // A new image width resets the X range to plus or minus that width and updates the
            // width label.
            if (m_Observer.HasEntryChanged(m_EntryImageWidth))
            {
                int imageWidth = (int)m_EntryImageWidth.Get();

                m_TrackBar_ShiftX.Maximum = imageWidth;
                m_TrackBar_ShiftX.Minimum = -imageWidth;
                m_NumUpDown_PixelX.Maximum = new decimal(imageWidth);
                m_NumUpDown_PixelX.Minimum = new decimal(-imageWidth);
                m_LabelValWidth.Text = System.Convert.ToString((int)m_EntryImageWidth.Get());
            }

            // A new image height does the same for the Y range and the height label.
            if (m_Observer.HasEntryChanged(m_EntryImageHeight))
            {
                int imageHeight = (int)m_EntryImageHeight.Get();

                m_TrackBar_ShiftY.Maximum = imageHeight;
                m_TrackBar_ShiftY.Minimum = -imageHeight;
                m_NumUpDown_PixelY.Maximum = new decimal(imageHeight);
                m_NumUpDown_PixelY.Minimum = new decimal(-imageHeight);
                m_LabelValHeight.Text = System.Convert.ToString((int)m_EntryImageHeight.Get());
            }

            // Reformats the physical size label from the new entry value.
            if (m_Observer.HasEntryChanged(m_EntryPhysSize))
                SetPhysicalImageSize();

            // Stored shifts have changed, either elsewhere or through SetNewShiftValues. The
            // selected channel's values are reloaded with the same lookup and RGB slot rule as
            // OnChannelSelectedIndexChanged, but without raising m_bUpdating.
            if (m_Observer.HasEntryChanged(m_EntryImageAlignmentFilterParams))
            {
                int i_cb = m_ComboChannel.SelectedIndex;
                if (m_bSameAdjustBackgroundForAllChannels && m_ComboChannel.SelectedIndex > 0)
                    i_cb = m_ComboChannel.SelectedIndex - 1;

                int channelIndex = m_ChannelNumbers[i_cb];

                ImageProcessing.ImageAlignmentFilter.ParameterSet FP = (ImageProcessing.ImageAlignmentFilter.ParameterSet)m_EntryImageAlignmentFilterParams.Get();

                int i = channelIndex;
                if (m_EntryIsRGBImage.Value)
                    i *= 3;

                if (FP.ChannelParamsArray.Length > i)
                {
                    int pixelShiftX = FP.ChannelParamsArray[i].PixelShiftX;
                    int pixelShiftY = FP.ChannelParamsArray[i].PixelShiftY;
                    m_TrackBar_ShiftX.Value = pixelShiftX;
                    if ((int)m_NumUpDown_PixelX.Value != pixelShiftX)
                        m_NumUpDown_PixelX.Value = pixelShiftX;
                    m_TrackBar_ShiftY.Value = pixelShiftY;
                    if ((int)m_NumUpDown_PixelY.Value != pixelShiftY)
                        m_NumUpDown_PixelY.Value = pixelShiftY;
                }

                SetChannelMaskToLeftViewer();
            }

            if (m_Observer.HasEntryChanged(m_EntryMouseOffset))
            {
                Point mouseOffset = (Point)m_EntryMouseOffset.Get();

                // A zero offset means no move. imageWidth / size.Width is integer division: 1024
                // image pixels on a 512 virtual width gives a factor of 2, so an offset of 3
                // becomes max(3, 6) = 6. When the virtual size is larger, the factor drops to 0
                // and Max keeps the raw 3.
                if (mouseOffset.X != 0 || mouseOffset.Y != 0)
                {
                    // Reads m_Viewer, and a zero VirtualSize width or height would throw
                    // DivideByZeroException in the integer divisions below.
                    System.Drawing.Size size = m_Viewer.LeftDisplay.VirtualSize;
                    int imageWidth = (int)m_EntryImageWidth.Get();
                    int imageHeight = (int)m_EntryImageHeight.Get();

                    decimal tempX = Math.Max(mouseOffset.X, imageWidth / size.Width * mouseOffset.X);
                    // For negative offsets Min picks the larger magnitude: -3 with a factor of 2
                    // gives -6.
                    if (mouseOffset.X < 0)
                        tempX = Math.Min(mouseOffset.X, imageWidth / size.Width * mouseOffset.X);

                    decimal tempY = Math.Max(mouseOffset.Y, imageHeight / size.Height * mouseOffset.Y);
                    if (mouseOffset.Y < 0)
                        tempY = Math.Min(mouseOffset.Y, imageHeight / size.Height * mouseOffset.Y);

                    // Adding to the up-downs goes through ValueChanged, which restarts the timer
                    // like any other change.
                    m_NumUpDown_PixelX.Value += tempX;
                    m_NumUpDown_PixelY.Value += tempY;
                }
            }

            if (m_Observer.HasEntryChanged(m_EntryMouseDown))
            {
                // While the button is down the interval drops to 1 ms, so drags update the
                // parameters almost at once; on release it returns to 150 ms.
                bool down = (bool)m_EntryMouseDown.Get();

                if (down)
                    m_Timer.Interval = INTERVAL_MOUSEMOVE;
                else
                    m_Timer.Interval = INTERVAL_WITHOUTMOUSE;
            }
        }

        private void OnUpdateObserverActiveChannels(object sender, EventArgs e)
        {
            try
            {
                // Counts the active channels among the first numChannels bits and keeps the
                // highest set one. With 4 channels and mask 0b0100, there is one active channel,
                // number 2.
                m_ActiveChannelMask = (uint)m_EntryActiveChannels.Get();
                int numActiveChannels = 0;
                int activeChannel = 0;
                if (m_ActiveChannelMask != 0)
                {
                    int numChannels = m_ImageDefn.NumChannels;
                    if (m_EntryIsRGBImage.Value)
                        numChannels /= 3;

                    for (int i = 0; i < numChannels; i++)
                    {
                        if (((int)m_ActiveChannelMask & (1 << i)) != 0)
                        {
                            activeChannel = i;
                            numActiveChannels++;
                        }
                    }
                }

                // The selection moves only when exactly one channel is active and the current
                // index is not below the item count. activeChannel works as a combo index because
                // m_ChannelNumbers maps each index to itself.
                if (numActiveChannels == 1 && m_ComboChannel.SelectedIndex >= m_ComboChannel.Items.Count)
                    m_ComboChannel.SelectedIndex = activeChannel;

                // The mask is reapplied whether or not the selection moved.
                SetChannelMaskToLeftViewer();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Method SetChannelMaskToLeftViewer
        //////////////////////////////////////////////////////////////////////////////////////
        private void SetChannelMaskToLeftViewer()
        {
            // Needs both a viewer and a selection, otherwise nothing changes; this holds during
            // construction, before Viewer is set.
            if (m_Viewer != null && m_ComboChannel.SelectedIndex >= 0)
            {
                int index = m_ComboChannel.SelectedIndex;
                if (m_bSameAdjustBackgroundForAllChannels && m_ComboChannel.SelectedIndex > 0)
                    index = m_ComboChannel.SelectedIndex - 1;

                int channelIndex = m_ChannelNumbers[index];

                uint channelMask;
                // Mask examples: RGB channel 2 gives 7 << 6 = 0x1C0 (bits 6 to 8), and a plain
                // channel 2 gives 1 << 2 = 4.
                if (m_EntryIsRGBImage.Value)
                    channelMask = (uint)(7 << (channelIndex * 3));
                else
                    channelMask = (uint)(1 << channelIndex);

                // The mask is assigned and the display refreshed only when the mask differs, so
                // repeated calls cause no redraw.
                if (m_Viewer.LeftDisplay.ChannelBitMask != channelMask)
                {
                    m_Viewer.LeftDisplay.ChannelBitMask = channelMask;
                    m_Viewer.LeftDisplay.Refresh();
                }
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Method FillChannelComboBox
        //////////////////////////////////////////////////////////////////////////////////////
        private void FillChannelComboBox()
        {
            // Prefix used for channels that have no name.
            string channelName = ResLibrary.ResObj.Instance.GetString("ID_Module_AdjustColour_Channel");
            m_ComboChannel.Items.Clear();

            // NumChannels 6 on an RGB image lists two entries.
            int numChannels = m_ImageDefn.NumChannels;
            if (m_EntryIsRGBImage.Value)
                numChannels /= 3;

            int index = 0;
            for (int i = 0; i < numChannels; i++)
            {
                // An unnamed channel gets the prefix, an underscore and a 1-based number, so
                // channel index 0 becomes prefix_1.
                if (m_ImageDefn.ChannelNames[i].Length > 0)
                {
                    m_ComboChannel.Items.Add(m_ImageDefn.ChannelNames[i]);
                }
                else
                {
                    int chNumber = i + 1;
                    m_ComboChannel.Items.Add(channelName + "_" + chNumber.ToString());
                }

                // index and i move together, so m_ChannelNumbers[k] = k for every entry.
                m_ChannelNumbers[index] = i;
                index++;
            }

            // Selecting item 0 loads that channel's shift through OnChannelSelectedIndexChanged
            // when the index changes. The explicit mask call keeps the viewer current even if no
            // change event fires.
            m_ComboChannel.SelectedIndex = 0;
            SetChannelMaskToLeftViewer();
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Method SetPhysicalImageSize
        //////////////////////////////////////////////////////////////////////////////////////
        private void SetPhysicalImageSize()
        {
            // Shows width x height, each formatted by LMSQuantity in metres with two decimals.
            SizeF physSize = (SizeF)m_EntryPhysSize.Get();

            SISystem.LMSQuantity lmsQuantity = new SISystem.LMSQuantity();
            lmsQuantity.BaseUnit = "m";
            lmsQuantity.Value = (double)physSize.Width;
            string valueStrX = lmsQuantity.CreateFullSIString(SISystem.EnumSIPotentials.eNone, 2);

            lmsQuantity = new SISystem.LMSQuantity();
            lmsQuantity.BaseUnit = "m";
            lmsQuantity.Value = (double)physSize.Height;
            string valueStrY = lmsQuantity.CreateFullSIString(SISystem.EnumSIPotentials.eNone, 2);

            m_LabelValPhysLength.Text = valueStrX + " x " + valueStrY;
        }

        /////////////////////////////////////////////////////////////////////////////////
        // Property ImageDefinition
        /////////////////////////////////////////////////////////////////////////////////
        public Process.ImageDefinition ImageDefn
        {
            set
            {
                // Only stores the definition. The combo keeps its entries until
                // FillChannelComboBox runs again, and the next active-channel update counts
                // channels from this value.
                m_ImageDefn = value;
            }
        }

        /////////////////////////////////////////////////////////////////////////////////
        // Property Viewer
        /////////////////////////////////////////////////////////////////////////////////
        public Viewer.ViewerControlDouble Viewer
        {
            set
            {
                // Setting the viewer applies the selected channel's mask to its left display at
                // once.
                m_Viewer = value;
                SetChannelMaskToLeftViewer();
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////
        // Event method ModuleImageAlignmentFilterSettings_HelpClicked
        //////////////////////////////////////////////////////////////////////////////////////
        private void ModuleImageAlignmentFilterSettings_HelpClicked(object sender, EventArgs e)
        {
            // Publishes this module's help ID to whatever observes HelpID.
            GUISubjectNode.Instance.HelpID.Set("ModuleImageAlignment");
            m_Observer.Update();
        }
    }
}
