/*
 * Edits per-channel contrast, brightness, gamma and inversion stored in a shared ParameterSet
 * entry, either for one chosen channel or for all active channels at once. The constructor
 * registers observers before building the controls and filling the channel combo, because filling
 * selects index 0 and its handler needs the controls. Each trackbar writes its numeric box, and
 * the box's ValueChanged handler moves the trackbar and, unless m_bUpdating is set, stores a
 * modified copy of the channel array. Observer callbacks reload the controls under m_bUpdating, so
 * nothing is written back. m_ChannelNumbers and m_CorrectedChannelMask, rebuilt by
 * FillChannelComboBox, map combo positions to channel indices.
 */
namespace LASLife.Modules
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    using VelmeTro.GUI;
    using ResLibrary;
    using static ImageProcessing.AdjustColorsFilter;

    using SoftwarePatterns;

    using GUISubject;
    using System.Resources;
    using TaldeVel;
    using CommonDataStructures;
    using GUISubject.SubjectNodes;
    using Quantification;
    using LASLife.Process;
    using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;
    using ViewerSubjectNode = LASLife.Viewer.ViewerControl.SubjectNode;
    
    /// <summary>
    /// Summary description for Module_Adjust_Colors.
    /// </summary>
    public class ModuleAdjustColorsFilterSettings : LMSControlPanel
    {
        #region constants

        /// <summary>
        /// maximum of channels
        /// </summary>
        private const int MAX_CHANNELS = 30;

        #endregion

        #region local members

        /// <summary>
        /// combo box to choose the channel
        /// </summary>
        private LMSComboBox m_ComboChannel;

        /// <summary>
        /// label for the combo box to choose the channel
        /// </summary>
        private LMSLabel m_LabelChannel;

        /// <summary>
        /// trackbar for the contrast
        /// </summary>
        private RALVONOTrackBar m_TrackbarContrast;

        /// <summary>
        /// box for entering the contrast value
        /// </summary>
        private LMSNumericUpDown m_NumUpDownContrast;
        
        /// <summary>
        /// label for the contrast box
        /// </summary>
        private LMSLabel m_LabelContrast;

        /// <summary>
        /// label for the brightness box
        /// </summary>
        private LMSLabel m_LabelBrightness;

        /// <summary>
        /// box for entering the brightness value
        /// </summary>
        private LMSNumericUpDown m_NumUpDownBrightness;

        /// <summary>
        /// trackbar for the brightness
        /// </summary>
        private RALVONOTrackBar m_TrackbarBrightness;

        /// <summary>
        /// label for the gamma trackbar
        /// </summary>
        private LMSLabel m_LabelGamma;

        /// <summary>
        /// box for entering the gamma value
        /// </summary>
        private LMSNumericUpDown m_NumUpDownGamma;

        /// <summary>
        /// trackbar for the gamma value
        /// </summary>
        private RALVONOTrackBar m_TrackbarGamma;

        /// <summary>
        /// button for auto contrast calculation
        /// </summary>
        private LMSButton m_AutoContrastButton;

        /// <summary>
        /// check box for inverting the intensity
        /// </summary>
        private LMSCheckBox m_CheckBoxInvert;

        /// <summary>
        /// observes adjust color parameters
        /// </summary>
        private SoftwarePatterns.IObserver m_Observer;

        /// <summary>
        /// observes image definition
        /// </summary>
        private SoftwarePatterns.IObserver m_Observer2;

        /// <summary>
        /// observes the active channels
        /// </summary>
        private SoftwarePatterns.IObserver m_ObserverActiveChannels;

        /// <summary>
        /// access adjust color parameters
        /// </summary>
        private SoftwarePatterns.ITSubjectEntry<ParameterSet> m_EntryAdjustColorsFilterParams;

        /// <summary>
        /// access to image definition
        /// </summary>
        private SoftwarePatterns.ITSubjectEntry<LASLife.Process.ImageDefinition> m_EntryImageDefn;

        /// <summary>
        /// mask of active channels
        /// </summary>
        private SoftwarePatterns.ITSubjectEntry<UInt32> m_EntryActiveChannels;

        /// <summary>
        /// indicates, if the images must be transformed to RGB
        /// </summary>
        private SoftwarePatterns.ITSubjectEntry<bool> m_EntryIsRGBImage;

        /// <summary>
        /// Holds all important image parameters
        /// </summary>
        private LASLife.Process.ImageDefinition m_ImageDefn;

        /// <summary>
        /// current image
        /// </summary>
        private DMImage m_Image;

        /// <summary>
        /// parameters for color correction
        /// </summary>
        private ParameterSet m_ColorFilterParams;

        /// <summary>
        /// indicates, that there are more than one channel active
        /// </summary>
        private bool m_bSameAdjustColoursForAllChannels;

        /// <summary>
        /// indicates, that update is in progress and should not be recursive
        /// </summary>
        private bool m_bUpdating;

        /// <summary>
        /// current state of the invert checkbox
        /// </summary>
        private bool m_invertChecked;

        /// <summary>
        /// mask of selected channels (+ all channels if bs is on)
        /// </summary>
        private UInt32 m_CorrectedChannelMask;

        /// <summary>
        /// without this, so I get an exception when InitControl is gone through
        /// </summary>
        protected System.Drawing.Bitmap m_Bitmap_Chain = null;

        /// <summary>
        /// correspondence index combobox <-> real channel numbers
        /// </summary>
        private int[] m_ChannelNumbers = new int[MAX_CHANNELS];

        #endregion

        #region construction, destruction

        /// <summary>
        /// constructor
        /// </summary>
        public ModuleAdjustColorsFilterSettings(ITSubjectEntry<ParameterSet> AdjustColorsFilterParameterSet, ITSubjectEntry<LASLife.Process.ImageDefinition> imageDefn, SoftwarePatterns.ITSubjectEntry<UInt32> activeChannels, SoftwarePatterns.ITSubjectEntry<bool> IsRGBImage)
        {
            LinkHelp("DLG_process_adjust_colors_filter_settings.html");

            // The entries are kept so the handlers can Get and Set them later. m_ColorFilterParams
            // only caches the set present at construction, while the edit handlers always re-read
            // the entry.
            m_EntryAdjustColorsFilterParams = AdjustColorsFilterParameterSet;
            m_ColorFilterParams = (ParameterSet)m_EntryAdjustColorsFilterParams.Get();
            m_EntryImageDefn = imageDefn;
            // m_ImageDefn must be set before FillChannelComboBox runs, because the channel count
            // and the RGB mask expansion both read NumChannels from it.
            m_ImageDefn = (LASLife.Process.ImageDefinition)imageDefn.Get();
            m_EntryActiveChannels = activeChannels;
            m_EntryIsRGBImage = IsRGBImage;

            // Two observers share OnUpdateObserver. Keeping the parameter entry and the image
            // definition on separate observers lets the handler ask each one whether its own entry
            // changed.
            m_Observer = SubjectManager.CreateObserver("ModuleAdjustColorsFilterSettings");
            m_Observer2 = SubjectManager.CreateObserver("ModuleAdjustColorsFilterSettings2");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
            m_Observer2.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
            m_Observer.Register(m_EntryAdjustColorsFilterParams);
            m_Observer2.Register(m_EntryImageDefn);

            // Changes to the active-channel mask and to the RGB flag go to their own observer,
            // created with EObserverUpdate.ePostponed. Both kinds of change lead to a rebuild of
            // the corrected mask and the channel combo.
            m_ObserverActiveChannels = SubjectManager.CreateObserver("ActiveChannels", EObserverUpdate.ePostponed);
            m_ObserverActiveChannels.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserverActiveChannels);
            m_ObserverActiveChannels.Register(m_EntryActiveChannels);
            m_ObserverActiveChannels.Register(m_EntryIsRGBImage);

            // InitControl must come before FillChannelComboBox. Filling sets SelectedIndex, which
            // fires OnChannelSelectedIndexChanged, and that handler assigns to the numeric boxes
            // created here.
            InitControl();

            FillChannelComboBox();
        }

        /// <summary>
        /// Replaces the cached image definition read by GetCorrectedChannelMask,
        /// FillChannelComboBox and the auto-contrast calculation. It does not refill the combo, so
        /// the new definition takes effect at the next refill or calculation.
        /// </summary>
        public LASLife.Process.ImageDefinition ImageDefn
        {
            set
            {
                this.m_ImageDefn = value;
            }
        }
        
        /// <summary>
        /// build all controls
        /// </summary>
        protected void InitControl()
        {
            ParameterSet colorFilter = (ParameterSet)m_EntryAdjustColorsFilterParams.Get();

            // 
            // m_ComboChannel
            // 
            this.m_ComboChannel = new VelmeTro.GUI.LMSComboBox();

            // 
            // m_LabelChannel
            // 
            this.m_LabelChannel = new VelmeTro.GUI.LMSLabel();

            // 
            // m_TrackbarContrast
            // 
            this.m_TrackbarContrast = new VelmeTro.GUI.RALVONOTrackBar();

            // 
            // m_NumUpDownContrast
            // 
            this.m_NumUpDownContrast = new VelmeTro.GUI.LMSNumericUpDown();

            // 
            // m_LabelContrast
            // 
            this.m_LabelContrast = new VelmeTro.GUI.LMSLabel();

            // 
            // m_LabelBrightness
            // 
            this.m_LabelBrightness = new VelmeTro.GUI.LMSLabel();

            // 
            // m_NumUpDownBrightness
            // 
            this.m_NumUpDownBrightness = new VelmeTro.GUI.LMSNumericUpDown();

            // 
            // m_TrackbarBrightness
            // 
            this.m_TrackbarBrightness = new VelmeTro.GUI.RALVONOTrackBar();

            // 
            // m_LabelGamma
            // 
            this.m_LabelGamma = new VelmeTro.GUI.LMSLabel();
            
            // 
            // m_NumUpDownGamma
            // 
            this.m_NumUpDownGamma = new VelmeTro.GUI.LMSNumericUpDown();

            // 
            // m_TrackbarGamma
            // 
            this.m_TrackbarGamma = new VelmeTro.GUI.RALVONOTrackBar();

            // 
            // m_AutoContrastButton
            // 
            this.m_AutoContrastButton = new VelmeTro.GUI.LMSButton();

            // 
            // m_CheckBoxInvert
            // 
            this.m_CheckBoxInvert = new VelmeTro.GUI.LMSCheckBox();

            // Layout is suspended while the child controls are configured and added. It is resumed
            // at the end of the method without forcing an immediate layout pass.
            this.SuspendLayout();

            // 
            // ModuleAdjustColorsFilterSettings
            // 
            this.Size = new System.Drawing.Size(760, 160);
            this.Text = ResObj.Instance.GetString("ID_Process_FilterSettings");
            this.Name = "ModuleAdjustColorsFilterSettings";
            this.PanelState = ControlPanelState.Closed;
            this.PanelStyle = ControlPanelStyle.SmallWindow;

            //load bitmaps
            m_Bitmap_Chain = (System.Drawing.Bitmap)ResObj.Instance.GetObject("ID_Bitmap_Chain");

            // 
            // m_ComboChannel
            // 
            this.m_ComboChannel.BackColor = System.Drawing.SystemColors.Control;
            this.m_ComboChannel.DataSource = null;
            this.m_ComboChannel.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_ComboChannel.ForeColor = System.Drawing.Color.White;
            this.m_ComboChannel.ItemHeight = 13;
            this.m_ComboChannel.RALVONOContextMenu = null;
            this.m_ComboChannel.Location = new System.Drawing.Point(16, 32);
            // A limit of 31 rows is MAX_CHANNELS plus one, which is enough for a full channel list
            // plus the leading all-channels entry.
            this.m_ComboChannel.MaxDropDownItem = 31;
            this.m_ComboChannel.Name = "m_ComboChannel";
            this.m_ComboChannel.ReadOnly = true;
            // The combo starts with no selection. Every edit handler requires SelectedIndex >= 0,
            // so nothing is stored until FillChannelComboBox has selected an entry.
            this.m_ComboChannel.SelectedIndex = -1;
            this.m_ComboChannel.SelectedItem = null;
            this.m_ComboChannel.Size = new System.Drawing.Size(136, 23);
            this.m_ComboChannel.TabIndex = 0;
            // Hooked here so that the SelectedIndex = 0 assignment at the end of
            // FillChannelComboBox loads the first entry's values into the boxes.
            this.m_ComboChannel.SelectedIndexChanged += new System.EventHandler(this.OnChannelSelectedIndexChanged);

            // 
            // m_LabelChannel
            // 
            this.m_LabelChannel.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_LabelChannel.RALVONOContextMenu = null;
            this.m_LabelChannel.Location = new System.Drawing.Point(176, 31);
            this.m_LabelChannel.Name = "m_LabelChannel";
            this.m_LabelChannel.Size = new System.Drawing.Size(128, 24);
            this.m_LabelChannel.TabIndex = 1;
            this.m_LabelChannel.Text = ResObj.Instance.GetString("ID_Module_AdjustColour_Channel2");
            this.m_LabelChannel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // m_TrackbarContrast
            // 
            this.m_TrackbarContrast.AutoSize = false;
            this.m_TrackbarContrast.FillColor = System.Drawing.Color.Empty;
            this.m_TrackbarContrast.GradientFillColor_1 = System.Drawing.Color.Empty;
            this.m_TrackbarContrast.GradientFillColor_2 = System.Drawing.Color.Empty;
            this.m_TrackbarContrast.IsSizeable = false;
            this.m_TrackbarContrast.RALVONOContextMenu = null;
            this.m_TrackbarContrast.Location = new System.Drawing.Point(262, 31);
            // The trackbar range of -100..100 equals the numeric box limits set below, so either
            // control's value can be assigned to the other without leaving its range.
            this.m_TrackbarContrast.Maximum = 100;
            this.m_TrackbarContrast.Minimum = -100;
            this.m_TrackbarContrast.Name = "m_TrackbarContrast";
            this.m_TrackbarContrast.Size = new System.Drawing.Size(250, 24);
            this.m_TrackbarContrast.TabIndex = 2;
            this.m_TrackbarContrast.TransparentBackround = true;
            this.m_TrackbarContrast.TickFrequency = 20;
            // Scrolling only writes the numeric box. Storing the value happens in
            // OnContrastValueChanged.
            this.m_TrackbarContrast.Scroll += new System.EventHandler(this.m_TrackbarContrast_Scroll);
 
            // 
            // m_NumUpDownContrast
            // 
            this.m_NumUpDownContrast.DecimalPlaces = 0;
            this.m_NumUpDownContrast.Hexadecimal = false;
            // System.Decimal(int[]) takes the low, middle and high 32-bit parts of the integer,
            // followed by a flags word whose bits 16-23 hold the scale and whose bit 31 holds the
            // sign. {1,0,0,0} is therefore 1.
            this.m_NumUpDownContrast.Increment = new System.Decimal(new int[] {
                                                                                  1,
                                                                                  0,
                                                                                  0,
                                                                                  0});
            this.m_NumUpDownContrast.InterceptArrowKeys = false;
            this.m_NumUpDownContrast.RALVONOContextMenu = null;
            this.m_NumUpDownContrast.Location = new System.Drawing.Point(540, 32);
            this.m_NumUpDownContrast.Maximum = new System.Decimal(new int[] {
                                                                                100,
                                                                                0,
                                                                                0,
                                                                                0});
            // The flags word -2147483648 sets only the sign bit, so this minimum is -100.
            this.m_NumUpDownContrast.Minimum = new System.Decimal(new int[] {
                                                                                100,
                                                                                0,
                                                                                0,
                                                                                -2147483648});
            this.m_NumUpDownContrast.Name = "m_NumUpDownContrast";
            this.m_NumUpDownContrast.ReadOnly = false;
            this.m_NumUpDownContrast.Size = new System.Drawing.Size(56, 23);
            this.m_NumUpDownContrast.TabIndex = 3;
            this.m_NumUpDownContrast.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_NumUpDownContrast.ThousandsSeparator = false;
            // Contrast starts at 0, the centre of its -100..100 range.
            this.m_NumUpDownContrast.Value = new System.Decimal(new int[] {
                                                                              0,
                                                                              0,
                                                                              0,
                                                                              0});
            // ValueChanged is the single place where contrast edits are written to the parameter
            // entry, whether they come from typing, the trackbar or auto contrast.
            this.m_NumUpDownContrast.ValueChanged += new System.EventHandler(this.OnContrastValueChanged);
            
            // 
            // m_LabelContrast
            // 
            this.m_LabelContrast.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_LabelContrast.RALVONOContextMenu = null;
            this.m_LabelContrast.Location = new System.Drawing.Point(612, 32);
            this.m_LabelContrast.Name = "m_LabelContrast";
            this.m_LabelContrast.Size = new System.Drawing.Size(120, 24);
            this.m_LabelContrast.TabIndex = 4;
            this.m_LabelContrast.Text = ResObj.Instance.GetString("ID_Module_AdjustColour_Contrast");
            this.m_LabelContrast.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // m_LabelBrightness
            // 
            this.m_LabelBrightness.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_LabelBrightness.RALVONOContextMenu = null;
            this.m_LabelBrightness.Location = new System.Drawing.Point(612, 78);
            this.m_LabelBrightness.Name = "m_LabelBrightness";
            this.m_LabelBrightness.Size = new System.Drawing.Size(120, 24);
            this.m_LabelBrightness.TabIndex = 7;
            ResObj.Instance.GetString("ID_Module_AdjustColour_Brightness");
            this.m_LabelBrightness.Text = ResObj.Instance.GetString("ID_Module_AdjustColour_Brightness");
            this.m_LabelBrightness.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // m_NumUpDownBrightness
            // 
            this.m_NumUpDownBrightness.DecimalPlaces = 0;
            this.m_NumUpDownBrightness.Hexadecimal = false;
            this.m_NumUpDownBrightness.Increment = new System.Decimal(new int[] {
                                                                                    1,
                                                                                    0,
                                                                                    0,
                                                                                    0});
            this.m_NumUpDownBrightness.InterceptArrowKeys = false;
            this.m_NumUpDownBrightness.RALVONOContextMenu = null;
            this.m_NumUpDownBrightness.Location = new System.Drawing.Point(540, 78);
            this.m_NumUpDownBrightness.Maximum = new System.Decimal(new int[] {
                                                                                  100,
                                                                                  0,
                                                                                  0,
                                                                                  0});
            // This uses the same sign-bit encoding as contrast, so the brightness minimum is -100.
            this.m_NumUpDownBrightness.Minimum = new System.Decimal(new int[] {
                                                                                  100,
                                                                                  0,
                                                                                  0,
                                                                                  -2147483648});
            this.m_NumUpDownBrightness.Name = "m_NumUpDownBrightness";
            this.m_NumUpDownBrightness.ReadOnly = false;
            this.m_NumUpDownBrightness.Size = new System.Drawing.Size(56, 23);
            this.m_NumUpDownBrightness.TabIndex = 6;
            this.m_NumUpDownBrightness.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_NumUpDownBrightness.ThousandsSeparator = false;
            this.m_NumUpDownBrightness.Value = new System.Decimal(new int[] {
                                                                                0,
                                                                                0,
                                                                                0,
                                                                                0});
            // Brightness edits from the box or from the trackbar all end in
            // OnBrightnessValueChanged.
            this.m_NumUpDownBrightness.ValueChanged += new System.EventHandler(this.OnBrightnessValueChanged);
            
            // 
            // m_TrackbarBrightness
            // 
            this.m_TrackbarBrightness.AutoSize = false;
            this.m_TrackbarBrightness.FillColor = System.Drawing.Color.Empty;
            this.m_TrackbarBrightness.GradientFillColor_1 = System.Drawing.Color.Empty;
            this.m_TrackbarBrightness.GradientFillColor_2 = System.Drawing.Color.Empty;
            this.m_TrackbarBrightness.IsSizeable = false;
            this.m_TrackbarBrightness.RALVONOContextMenu = null;
            this.m_TrackbarBrightness.Location = new System.Drawing.Point(262, 78);
            // The brightness trackbar shares the -100..100 range with its numeric box, so values
            // pass between them unchanged.
            this.m_TrackbarBrightness.Maximum = 100;
            this.m_TrackbarBrightness.Minimum = -100;
            this.m_TrackbarBrightness.Name = "m_TrackbarBrightness";
            this.m_TrackbarBrightness.Size = new System.Drawing.Size(250, 24);
            this.m_TrackbarBrightness.TabIndex = 5;
            this.m_TrackbarBrightness.TransparentBackround = true;
            this.m_TrackbarBrightness.TickFrequency = 20;
            this.m_TrackbarBrightness.Scroll += new System.EventHandler(this.m_TrackbarBrightness_Scroll);
            
            // 
            // m_LabelGamma
            // 
            this.m_LabelGamma.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_LabelGamma.RALVONOContextMenu = null;
            this.m_LabelGamma.Location = new System.Drawing.Point(612, 125);
            this.m_LabelGamma.Name = "m_LabelGamma";
            this.m_LabelGamma.Size = new System.Drawing.Size(120, 24);
            this.m_LabelGamma.TabIndex = 7;
            ResObj.Instance.GetString("ID_Module_AdjustColour_Gamma");
            this.m_LabelGamma.Text = ResObj.Instance.GetString("ID_Module_AdjustColour_Gamma");
            this.m_LabelGamma.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // m_NumUpDownGamma
            // 
            this.m_NumUpDownGamma.DecimalPlaces = 2;
            this.m_NumUpDownGamma.Hexadecimal = false;
            // The flags value 131072 is 2 << 16, a scale of 2. This increment is therefore 1 / 100
            // = 0.01, matching the two decimal places shown.
            this.m_NumUpDownGamma.Increment = new System.Decimal(new int[] {
                                                                               1,
                                                                               0,
                                                                               0,
                                                                               131072});
            this.m_NumUpDownGamma.InterceptArrowKeys = false;
            this.m_NumUpDownGamma.RALVONOContextMenu = null;
            this.m_NumUpDownGamma.Location = new System.Drawing.Point(540, 125);
            // 700 at scale 2 is 7.00, the largest gamma. Together with the minimum of 0.01 below,
            // this spans the trackbar's 1..700 at a factor of 100.
            this.m_NumUpDownGamma.Maximum = new System.Decimal(new int[] {
                                                                             700,
                                                                             0,
                                                                             0,
                                                                             131072});
            this.m_NumUpDownGamma.Minimum = new System.Decimal(new int[] {
                                                                             1,
                                                                             0,
                                                                             0,
                                                                             131072});
            this.m_NumUpDownGamma.Name = "m_NumUpDownGamma";
            this.m_NumUpDownGamma.ReadOnly = false;
            this.m_NumUpDownGamma.Size = new System.Drawing.Size(56, 23);
            this.m_NumUpDownGamma.TabIndex = 9;
            this.m_NumUpDownGamma.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_NumUpDownGamma.ThousandsSeparator = false;
            // The scale is 0 here, so the start value is 1, which corresponds to the trackbar's
            // start position of 100.
            this.m_NumUpDownGamma.Value = new System.Decimal(new int[] {
                                                                           1,
                                                                           0,
                                                                           0,
                                                                           0});
            this.m_NumUpDownGamma.ValueChanged += new System.EventHandler(this.OnGammaValueChanged);

            // 
            // m_TrackbarGamma
            // 
            this.m_TrackbarGamma.AutoSize = false;
            this.m_TrackbarGamma.FillColor = System.Drawing.Color.Empty;
            this.m_TrackbarGamma.GradientFillColor_1 = System.Drawing.Color.Empty;
            this.m_TrackbarGamma.GradientFillColor_2 = System.Drawing.Color.Empty;
            this.m_TrackbarGamma.IsSizeable = false;
            this.m_TrackbarGamma.RALVONOContextMenu = null;
            this.m_TrackbarGamma.Location = new System.Drawing.Point(262, 125);
            // The gamma trackbar counts hundredths: position 1 is 0.01 and position 700 is 7.00.
            // The conversion happens in m_TrackbarGamma_Scroll and OnGammaValueChanged.
            this.m_TrackbarGamma.Maximum = 700;
            this.m_TrackbarGamma.Minimum = 1;
            this.m_TrackbarGamma.Name = "m_TrackbarGamma";
            this.m_TrackbarGamma.Size = new System.Drawing.Size(250, 24);
            this.m_TrackbarGamma.TabIndex = 8;
            this.m_TrackbarGamma.TransparentBackround = true;
            this.m_TrackbarGamma.TickFrequency = 100;
            // 100 hundredths is a gamma of 1, matching the numeric box's start value.
            this.m_TrackbarGamma.Value = 100;
            this.m_TrackbarGamma.Scroll += new System.EventHandler(this.m_TrackbarGamma_Scroll);
            this.m_AutoContrastButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_AutoContrastButton.FixAlignment = true;
            this.m_AutoContrastButton.FixButtonSize = ButtonSize.Flat;
            this.m_AutoContrastButton.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_AutoContrastButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.m_AutoContrastButton.RALVONOContextMenu = null;
            this.m_AutoContrastButton.Location = new System.Drawing.Point(16, 78);
            this.m_AutoContrastButton.Name = "m_AutoContrastButton";
            this.m_AutoContrastButton.SecondTextLine = "";
            this.m_AutoContrastButton.Size = new System.Drawing.Size(136, 23);
            this.m_AutoContrastButton.TabIndex = 9;
            this.m_AutoContrastButton.Text = ResObj.Instance.GetString("ID_Module_AdjustColour_AutoContrast");
            this.m_AutoContrastButton.Valid = false;
            // Auto contrast stores nothing itself. It sets the contrast box, and the value then
            // passes through OnContrastValueChanged like any other edit.
            this.m_AutoContrastButton.Click += new System.EventHandler(this.m_AutoContrastButton_Click);
            
            // 
            // m_CheckBoxInvert
            // 
            this.m_CheckBoxInvert.Location = new System.Drawing.Point(16, 125);
            this.m_CheckBoxInvert.Size = new System.Drawing.Size(136, 23);
            this.m_CheckBoxInvert.TabIndex = 10;
            this.m_CheckBoxInvert.Text = ResObj.Instance.GetString("ID_Module_AdjustColour_InvertIntensity");
            // Inversion has no trackbar, so its handler stores the new state directly.
            this.m_CheckBoxInvert.CheckedChanged += new System.EventHandler(this.m_CheckBoxInvert_CheckChanged);

            // The controls join the panel only after all of them are configured, still inside the
            // suspended layout.
            this.Controls.Add(this.m_LabelBrightness);
            this.Controls.Add(this.m_NumUpDownBrightness);
            this.Controls.Add(this.m_TrackbarBrightness);
            this.Controls.Add(this.m_LabelContrast);
            this.Controls.Add(this.m_NumUpDownContrast);
            this.Controls.Add(this.m_TrackbarContrast);
            this.Controls.Add(this.m_LabelGamma);
            this.Controls.Add(this.m_NumUpDownGamma);
            this.Controls.Add(this.m_TrackbarGamma);
            this.Controls.Add(this.m_LabelChannel);
            this.Controls.Add(this.m_ComboChannel);
            this.Controls.Add(this.m_AutoContrastButton);
            this.Controls.Add(this.m_CheckBoxInvert);
            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The observers are released only on an explicit Dispose call, following the standard
            // disposing pattern for managed members.
            if (disposing)
            {
                // Dispose managed resources
                if (m_Observer != null)
                {
                    // Removing the handler with a new delegate instance works because delegates
                    // compare equal when they target the same object and method.
                    m_Observer.UpdateEvent -= new ObserverUpdateHandler(this.OnUpdateObserver);
                    m_Observer.Dispose();
                    // Nulling each observer after disposing it makes a second Dispose call skip
                    // this block.
                    m_Observer = null;
                }
                if (m_Observer2 != null)
                {
                    m_Observer2.UpdateEvent -= new ObserverUpdateHandler(this.OnUpdateObserver);
                    m_Observer2.Dispose();
                    m_Observer2 = null;
                }
                if (m_ObserverActiveChannels != null)
                {
                    m_ObserverActiveChannels.UpdateEvent -= new ObserverUpdateHandler(this.OnUpdateObserverActiveChannels);
                    m_ObserverActiveChannels.Dispose();
                    m_ObserverActiveChannels = null;
                }
            }

            // The base class is disposed after the observers are detached, so no update can reach
            // a half-disposed panel through these handlers.
            base.Dispose(disposing);
        }
               
        #endregion

        #region private
        
        /// <summary>
        /// contrast changed
        /// </summary>
        private void OnContrastValueChanged(object sender, System.EventArgs e)
        {
            m_NumUpDownContrast.Update();
            // update trackbar
            if (m_TrackbarContrast.Value != (int)m_NumUpDownContrast.Value)
            {
                // The comparison skips a redundant assignment when the change came from the
                // trackbar itself, which already holds this value.
                m_TrackbarContrast.Value = (int)m_NumUpDownContrast.Value;
            }
            
            // Under m_bUpdating the controls are only being refreshed from stored values, so
            // nothing is written back. With no selection there is no channel to write to.
            if (!m_bUpdating && (m_ComboChannel.SelectedIndex >= 0))
            {
                // The set is re-read from the entry rather than from m_ColorFilterParams, so
                // changes made elsewhere since construction are kept.
                ParameterSet adjustColorsFilterParams = (ParameterSet)m_EntryAdjustColorsFilterParams.Get();

                // copy channel parameters
                ChannelParams[] channelParamsCopy = new ChannelParams[adjustColorsFilterParams.ChannelParamsArray.Length];
                // Every field is copied into a newly allocated array, which then replaces
                // ChannelParamsArray. The change below is made on the new array, and the array the
                // set held before is left as it was.
                for (int j = 0; j < adjustColorsFilterParams.ChannelParamsArray.Length; j++)
                {
                    channelParamsCopy[j].brightness = adjustColorsFilterParams.ChannelParamsArray[j].brightness;
                    channelParamsCopy[j].contrast = adjustColorsFilterParams.ChannelParamsArray[j].contrast;
                    channelParamsCopy[j].gamma = adjustColorsFilterParams.ChannelParamsArray[j].gamma;
                    channelParamsCopy[j].invert = adjustColorsFilterParams.ChannelParamsArray[j].invert;
                }
                adjustColorsFilterParams.ChannelParamsArray = channelParamsCopy;
                int comboIndex = m_ComboChannel.SelectedIndex;
                // With the all-channels entry at combo position 0, every real channel sits one
                // position later, so the index is shifted back before the lookup. Example: for
                // items All, Channel 2, Channel 3 with m_ChannelNumbers [1, 2], position 2 gives
                // index 1 and parameter index 2.
                if (m_bSameAdjustColoursForAllChannels && (m_ComboChannel.SelectedIndex > 0))
                {
                    comboIndex--;
                }
                // At position 0 in all-channels mode this yields m_ChannelNumbers[0], but the
                // all-channels branch below does not use actualChannel.
                int actualChannel = m_ChannelNumbers[comboIndex];
                // A single channel is written when a real channel is selected, or when there is no
                // all-channels entry. Otherwise every bit set in m_CorrectedChannelMask names an
                // array index to update.
                if ((m_ComboChannel.SelectedIndex > 0) || (!m_bSameAdjustColoursForAllChannels))
                {
                    // With DecimalPlaces 0 and Increment 1 the box holds whole numbers, so the
                    // cast to int keeps the shown value.
                    adjustColorsFilterParams.ChannelParamsArray[actualChannel].contrast = (int)m_NumUpDownContrast.Value;
                }
                else
                {
                    // Example: an RGB image with source channels 0 and 2 active has the corrected
                    // mask 0x1C7. Indices 0, 1, 2, 6, 7 and 8 receive the value, and the other
                    // indices keep theirs.
                    for (int i = 0; i < adjustColorsFilterParams.ChannelParamsArray.Length; i++)
                    {
                        if ((m_CorrectedChannelMask & (1 << i)) != 0)
                        {
                            adjustColorsFilterParams.ChannelParamsArray[i].contrast = (int)m_NumUpDownContrast.Value;
                        }
                    }
                }

                // The modified set is stored back into the shared entry first, and only then is
                // SubjectManager.Update called for m_Observer, so anything it triggers reads the
                // new values.
                m_EntryAdjustColorsFilterParams.Set(adjustColorsFilterParams);

                SubjectManager.Update(m_Observer);
            }
        }

        /// <summary>
        /// Brightness changed
        /// </summary>
        private void OnBrightnessValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                m_NumUpDownBrightness.Update();
                // update trackbar
                if (m_TrackbarBrightness.Value != (int)m_NumUpDownBrightness.Value)
                {
                    // This is the same trackbar sync as for contrast. Both brightness controls use
                    // -100..100, so the value always fits.
                    m_TrackbarBrightness.Value = (int)m_NumUpDownBrightness.Value;
                }

                if (!m_bUpdating && (m_ComboChannel.SelectedIndex >= 0))
                {
                    // Follows the same copy, index mapping and all-channels rules as
                    // OnContrastValueChanged, changing only the brightness field.
                    ParameterSet adjustColorsFilterParams = (ParameterSet)m_EntryAdjustColorsFilterParams.Get();

                    // copy channel parameters
                    ChannelParams[] channelParamsCopy = new ChannelParams[adjustColorsFilterParams.ChannelParamsArray.Length];
                    for (int j = 0; j < adjustColorsFilterParams.ChannelParamsArray.Length; j++)
                    {
                        channelParamsCopy[j].brightness = adjustColorsFilterParams.ChannelParamsArray[j].brightness;
                        channelParamsCopy[j].contrast = adjustColorsFilterParams.ChannelParamsArray[j].contrast;
                        channelParamsCopy[j].gamma = adjustColorsFilterParams.ChannelParamsArray[j].gamma;
                        channelParamsCopy[j].invert = adjustColorsFilterParams.ChannelParamsArray[j].invert;
                    }
                    adjustColorsFilterParams.ChannelParamsArray = channelParamsCopy;
                    int comboIndex = m_ComboChannel.SelectedIndex;
                    if (m_bSameAdjustColoursForAllChannels && (m_ComboChannel.SelectedIndex > 0))
                    {
                        comboIndex--;
                    }
                    int actualChannel = m_ChannelNumbers[comboIndex];
                    if ((m_ComboChannel.SelectedIndex > 0) || (!m_bSameAdjustColoursForAllChannels))
                    {
                        adjustColorsFilterParams.ChannelParamsArray[actualChannel].brightness = (int)m_NumUpDownBrightness.Value;
                    }
                    else
                    {
                        // In all-channels mode, every array index whose bit is set in
                        // m_CorrectedChannelMask gets the same brightness, overwriting any
                        // differing per-channel values.
                        for (int i = 0; i < adjustColorsFilterParams.ChannelParamsArray.Length; i++)
                        {
                            if ((m_CorrectedChannelMask & (1 << i)) != 0)
                            {
                                adjustColorsFilterParams.ChannelParamsArray[i].brightness = (int)m_NumUpDownBrightness.Value;
                            }
                        }
                    }

                    // Stored and signalled in the same order as contrast, so observers see the new
                    // brightness.
                    m_EntryAdjustColorsFilterParams.Set(adjustColorsFilterParams);

                    SubjectManager.Update(m_Observer);
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Gamma changed
        /// </summary>
        private void OnGammaValueChanged(object sender, System.EventArgs e)
        {
            m_NumUpDownGamma.Update();
            // update trackbar
            if (m_TrackbarGamma.Value != (int)(m_NumUpDownGamma.Value * 100))
            {
                // The trackbar counts hundredths, so the box value is scaled by 100. Example: a
                // gamma of 1.25 puts the trackbar at 125.
                m_TrackbarGamma.Value = (int)(m_NumUpDownGamma.Value * 100);
            }

            if (!m_bUpdating && (m_ComboChannel.SelectedIndex >= 0))
            {
                // Uses the same copy and channel mapping as contrast. Only gamma is stored as a
                // floating value.
                ParameterSet adjustColorsFilterParams = (ParameterSet)m_EntryAdjustColorsFilterParams.Get();

                // copy channel parameters
                ChannelParams[] channelParamsCopy = new ChannelParams[adjustColorsFilterParams.ChannelParamsArray.Length];
                for (int j = 0; j < adjustColorsFilterParams.ChannelParamsArray.Length; j++)
                {
                    channelParamsCopy[j].brightness = adjustColorsFilterParams.ChannelParamsArray[j].brightness;
                    channelParamsCopy[j].contrast = adjustColorsFilterParams.ChannelParamsArray[j].contrast;
                    channelParamsCopy[j].gamma = adjustColorsFilterParams.ChannelParamsArray[j].gamma;
                    channelParamsCopy[j].invert = adjustColorsFilterParams.ChannelParamsArray[j].invert;
                }
                adjustColorsFilterParams.ChannelParamsArray = channelParamsCopy;
                int comboIndex = m_ComboChannel.SelectedIndex;
                if (m_bSameAdjustColoursForAllChannels && (m_ComboChannel.SelectedIndex > 0))
                {
                    comboIndex--;
                }
                int actualChannel = m_ChannelNumbers[comboIndex];
                if ((m_ComboChannel.SelectedIndex > 0) || (!m_bSameAdjustColoursForAllChannels))
                {
                    // Converting the decimal to double keeps fractional gammas such as 0.45, which
                    // a cast to int would cut to 0.
                    adjustColorsFilterParams.ChannelParamsArray[actualChannel].gamma = (double)m_NumUpDownGamma.Value;
                }
                else
                {
                    for (int i = 0; i < adjustColorsFilterParams.ChannelParamsArray.Length; i++)
                    {
                        if ((m_CorrectedChannelMask & (1 << i)) != 0)
                        {
                            adjustColorsFilterParams.ChannelParamsArray[i].gamma = (double)m_NumUpDownGamma.Value;
                        }
                    }
                }

                m_EntryAdjustColorsFilterParams.Set(adjustColorsFilterParams);

                SubjectManager.Update(m_Observer);
            }
        }
        
        /// <summary>
        /// brightness scroll
        /// </summary>
        private void m_TrackbarBrightness_Scroll(object sender, System.EventArgs e)
        {
            // Only writes the box. If the value differs, the box's ValueChanged handler syncs and
            // stores it.
            m_NumUpDownBrightness.Value = m_TrackbarBrightness.Value;
        }

        /// <summary>
        /// contrast scroll
        /// </summary>
        private void m_TrackbarContrast_Scroll(object sender, System.EventArgs e)
        {
            // The trackbar position and the box value share one scale, so the position is copied
            // unchanged.
            m_NumUpDownContrast.Value = m_TrackbarContrast.Value;
        }

        /// <summary>
        /// gamma scroll
        /// </summary>
        private void m_TrackbarGamma_Scroll(object sender, System.EventArgs e)
        {
            // Decimal division keeps the fraction: position 150 becomes 1.5, whereas integer
            // division would give 1.
            m_NumUpDownGamma.Value = (decimal)m_TrackbarGamma.Value / 100;
        }

       /// <summary>
        /// channel changed
        /// </summary>
        private void OnChannelSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // get index in combobox
            int comboIndex = m_ComboChannel.SelectedIndex;
            // adjust index in combobox if all channels are corrected
            if (m_bSameAdjustColoursForAllChannels && (m_ComboChannel.SelectedIndex > 0))
            {
                // Real channels sit one position after the all-channels entry. When that entry
                // itself is chosen, position 0 maps to m_ChannelNumbers[0], so the boxes show the
                // first listed channel's values.
                comboIndex--;
            }
            // get actual channel number 
            int actualChannel = m_ChannelNumbers[comboIndex];

            // The values are read for the mapped parameter index. Example: with RGB source channel
            // 1 active, the items are All, Red, Green and Blue, m_ChannelNumbers is [3, 4, 5], and
            // position 3 gives index 2, that is, parameter index 5.
            ParameterSet adjustColorsFilterParams = (ParameterSet)m_EntryAdjustColorsFilterParams.Get();

            // m_bUpdating is raised so that the ValueChanged handlers fired by these assignments
            // only move the trackbars. Without it they would store the shown values back, which in
            // all-channels mode would copy one channel's values onto every active channel.
            m_bUpdating = true;
            m_NumUpDownContrast.Value = (decimal)adjustColorsFilterParams.ChannelParamsArray[actualChannel].contrast;
            m_NumUpDownBrightness.Value = (decimal)adjustColorsFilterParams.ChannelParamsArray[actualChannel].brightness;
            m_NumUpDownGamma.Value = (decimal)adjustColorsFilterParams.ChannelParamsArray[actualChannel].gamma;
            m_bUpdating = false;
        }
                
        /// <summary>
        /// determines the active channels
        /// </summary>
        private UInt32 GetCorrectedChannelMask()
        {
            // is image converted in rgb?
            bool isRGBImage = m_EntryIsRGBImage.Value;

            // The active-channel mask holds one bit per source channel, the same meaning
            // FillChannelComboBox gives it.
            UInt32 channelMask = (UInt32)m_EntryActiveChannels.Get();

            // When the image is treated as RGB, each source channel owns three consecutive
            // parameter entries, so each set bit i becomes bits 3i, 3i+1 and 3i+2. Example: the
            // mask 0b101 becomes 0x7 | 0x1C0 = 0x1C7.
            if (isRGBImage)
            {
                int numChannels = m_ImageDefn.NumChannels;
                UInt32 newMask = 0;

                // Only bits below NumChannels of the cached image definition are examined. Any
                // higher bits in the input mask do not appear in the result.
                for (int i = 0; i < numChannels; i++)
                {
                    if ((channelMask & (1 << i)) != 0)
                    {
                        UInt32 mask = (UInt32)0x7 << (i * 3);
                        newMask |= mask;
                    }
                }
                channelMask = newMask;
            }

            // Without RGB the mask is returned exactly as read from the entry.
            return channelMask;
        }

        /// <summary>
        /// fills channel combo boz of selected active channels
        /// </summary>
        private void FillChannelComboBox()
        {
            bool isRGBImage = m_EntryIsRGBImage.Value;
            //correct active channel mask to RGB
            m_CorrectedChannelMask = GetCorrectedChannelMask();

            #region get channel description
            // retrieve channel names
            XMLAnalysator_HardwareSettings hwSettings = null;

            // get image descriptor
            DMImage img = (DataManager.RetrieveImage((int)((ViewerSubjectNode)MultipleViewerSubjectNode.Instance).CurrentImageID.Get()));
            // If no image is found, m_Image keeps its previous value and hwSettings stays null, so
            // the entries carry only the numbered prefix.
            if (img != null)
            {
                // m_Image is also the input for the auto-contrast statistics, so it reflects the
                // image that was current at the last refill.
                m_Image = img;
                // initialize the channel names
                hwSettings = new XMLAnalysator_HardwareSettings(m_Image);
            }

            #endregion

            #region local var
            string userChannelName;
            string channelName;
            // The label of the leading entry that applies edits to every active channel.
            string correctAllChannelsName = ResObj.Instance.GetString("ID_Module_Threshold_All");
            // The entry text is this prefix, the 1-based channel number and a colon. Example:
            // channel index 0 yields the prefix followed by "1: ".
            string channelPrefix = ResObj.Instance.GetString("ID_Module_AdjustColour_Channel");
            #endregion    

            #region proccess
            // get actual channel mask
            UInt32 channelMask = (UInt32)m_EntryActiveChannels.Value;
            
            // start refill
            m_ComboChannel.Items.Clear();

            // With no active channel, the combo is left empty and no entry is selected here.
            if (channelMask != 0)
            {
                // index of combo box
                int channelIdx = 0;

                // calc number of channels
                int nChan = m_ImageDefn.NumChannels;
                // In RGB mode, the definition's channel count is divided by 3 to get the number of
                // source channels iterated here. Example: a count of 6 becomes 2.
                if (m_EntryIsRGBImage.Value)
                {
                    nChan /= 3;
                }

                for (int i = 0; i < nChan; i++)
                {
                    // Bit i of the active mask selects source channel i. Unset channels get
                    // neither a combo entry nor a slot in m_ChannelNumbers.
                    if ((channelMask & (1 << i)) != 0)
                    {
                        // set number
                        channelName = channelPrefix + (i + 1).ToString() + ": ";
                        // User-defined names from the image's hardware settings are appended only
                        // when they are present and non-empty. Otherwise the entry is just the
                        // prefix and the number.
                        if (hwSettings != null)
                        {
                            userChannelName = hwSettings.GetUserDefName((ushort)i);
                            if ((userChannelName != null) && (userChannelName.Length > 0))
                            {
                                channelName += userChannelName;
                            }
                        }

                        // Each RGB source channel gets three entries, mapped to parameter indices
                        // 3i, 3i+1 and 3i+2, which matches the bit expansion in
                        // GetCorrectedChannelMask. Example: source channel 1 adds Red, Green and
                        // Blue entries for indices 3, 4 and 5.
                        if (isRGBImage)
                        {
                            m_ComboChannel.Items.Add(channelName + " Red");
                            m_ComboChannel.Items.Add(channelName + " Green");
                            m_ComboChannel.Items.Add(channelName + " Blue");
                            m_ChannelNumbers[channelIdx++] = 3 * i;
                            m_ChannelNumbers[channelIdx++] = 3 * i + 1;
                            m_ChannelNumbers[channelIdx++] = 3 * i + 2;
                        }
                        else
                        {
                            // m_ChannelNumbers records the parameter index behind each entry, in
                            // the order the entries are added and before any all-channels entry is
                            // inserted.
                            m_ComboChannel.Items.Add(channelName);
                            m_ChannelNumbers[channelIdx++] = i;
                        }
                    }
                }

                // The all-channels entry is offered only when more than one item exists. A single
                // RGB source channel already yields three items, so it always gets one.
                m_bSameAdjustColoursForAllChannels = (m_ComboChannel.Items.Count > 1);

                if (m_bSameAdjustColoursForAllChannels)
                {
                    // Inserting at position 0 shifts every real channel one place down, which is
                    // why the handlers subtract one from the selected index in this mode.
                    m_ComboChannel.Items.Insert(0, correctAllChannelsName);
                }

                // Selecting the first entry fires OnChannelSelectedIndexChanged, which loads that
                // entry's stored values into the boxes.
                m_ComboChannel.SelectedIndex = 0;
            }
            #endregion
       }

        /// <summary>
        /// Observer update event  handler.
        /// </summary>
        protected virtual void OnUpdateObserver(object sender, System.EventArgs e)
        {
            // update channel combo when image definition has changed
            if (m_Observer2.HasEntryChanged(m_EntryImageDefn))
            {
                // An image-definition change refreshes the cached definition and parameter set and
                // rebuilds the combo, because the channel count, RGB layout and index mapping come
                // from them.
                this.m_ImageDefn = (LASLife.Process.ImageDefinition)m_EntryImageDefn.Get();
                this.m_ColorFilterParams = (ParameterSet)m_EntryAdjustColorsFilterParams.Get();
                FillChannelComboBox();
            }

            // update numUpDowns contrast etc. if output has changed
            if (m_Observer.HasEntryChanged(m_EntryAdjustColorsFilterParams) && (m_ComboChannel.SelectedIndex >= 0))
            {
                // A parameter change, whether it comes from this panel or from elsewhere, reloads
                // the controls for the selected entry. The entry is mapped to its parameter index
                // as in OnChannelSelectedIndexChanged.
                int channel = m_ComboChannel.SelectedIndex;
                if (m_bSameAdjustColoursForAllChannels && (m_ComboChannel.SelectedIndex > 0))
                {
                    channel--;
                }
                // get actual channel number
                int actualChannel = m_ChannelNumbers[channel];

                ParameterSet adjustColorsFilterParams = (ParameterSet)m_EntryAdjustColorsFilterParams.Get();
                // m_bUpdating keeps the ValueChanged and CheckedChanged handlers fired by these
                // assignments from storing the values again and signalling another update.
                m_bUpdating = true;
                m_NumUpDownContrast.Value = (decimal)adjustColorsFilterParams.ChannelParamsArray[actualChannel].contrast;
                m_NumUpDownBrightness.Value = (decimal)adjustColorsFilterParams.ChannelParamsArray[actualChannel].brightness;
                m_NumUpDownGamma.Value = (decimal)adjustColorsFilterParams.ChannelParamsArray[actualChannel].gamma;
                // The invert box is refreshed here as well, so its state follows the stored flag
                // of the channel shown.
                m_CheckBoxInvert.Checked = adjustColorsFilterParams.ChannelParamsArray[actualChannel].invert;
                m_bUpdating = false;
            }
        }

        /// <summary>
        /// Observer update event  handler.
        /// </summary>
        private void OnUpdateObserverActiveChannels(object sender, System.EventArgs e)
        {
            try
            {
                // Runs for changes of either the active-channel mask or the RGB flag.
                // FillChannelComboBox recomputes m_CorrectedChannelMask as well, so the combo, its
                // mapping and the mask are rebuilt together from the current entries.
                m_CorrectedChannelMask = GetCorrectedChannelMask();
                FillChannelComboBox();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// calculates auto-contrast
        /// </summary>
        private void m_AutoContrastButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // get index in combobox
                int comboIndex = m_ComboChannel.SelectedIndex;
                // adjust index in combobox if all channels are corrected
                if (m_bSameAdjustColoursForAllChannels && (m_ComboChannel.SelectedIndex > 0))
                {
                    comboIndex--;
                }
                // get actual channel number 
                int actualChannel = m_ChannelNumbers[comboIndex];

                // The statistics come from ImageEvaluator over m_Image, the image fetched when the
                // combo was last filled.
                ImageEvaluator imgEval = new ImageEvaluator();
                // if one channel is chosen
                if ((m_ComboChannel.SelectedIndex > 0) || (!m_bSameAdjustColoursForAllChannels))
                {
                    imgEval.InputImage = m_Image;
                    imgEval.ChannelNumber = (uint)actualChannel;
                    // The contrast is chosen so that the brightest value spans the full range:
                    // (2^bits - 1) / Max * 100 - 99.5, truncated, where bits is
                    // ChannelBitDepth[0]. Example: at 8 bits, Max 127.5 gives 255 / 127.5 * 100 -
                    // 99.5 = 100.5, so 100; Max 255 gives 0.5, so 0.
                    ROIStatistics stats = imgEval.GetStatistics();

                    // set default value in a way, that maximal intensity stretches out to holl range
                    m_NumUpDownContrast.Value = (decimal)(int)(((1 << m_ImageDefn.ChannelBitDepth[0]) - 1) / stats.Max * 100 - 99.5);
                }
                else
                {
                    // if all channels are corrected
                    // find out maximum contrast (for all active channels)
                    double maxIntensityContrastValue = 0;
                    // for each channel
                    for (int i = 0; i < m_Image.GetImageDescription().NumberOfChannels; i++)
                    {
                        // In all-channels mode every channel index of the image description is
                        // measured, and the highest Max across them drives one common contrast
                        // value, computed with the same formula.
                        imgEval.InputImage = m_Image;
                        imgEval.ChannelNumber = (uint)i;
                        ROIStatistics stats = imgEval.GetStatistics();

                        // find out maximum intensity value
                        if (stats.Max > maxIntensityContrastValue)
                        {
                            maxIntensityContrastValue = stats.Max;
                        }
                    }
                    // set default value in a way, that maximal intensity stretches out to holl range
                    m_NumUpDownContrast.Value = (decimal)(int)(((1 << m_ImageDefn.ChannelBitDepth[0]) - 1) / maxIntensityContrastValue * 100 - 99.5);
                }
            }
            catch (Exception e1)
            {
                // Any exception from the statistics or from the contrast assignment is written to
                // a DebugTracer and is not rethrown to the click.
                SoftwarePatterns.DebugTracer debug = new DebugTracer();
                debug.Write(e1);
                debug.Trace();
            }
        }

        /// <summary>
        /// invert checked changed
        /// </summary>
        private void m_CheckBoxInvert_CheckChanged(object sender, System.EventArgs e)
        {
            m_CheckBoxInvert.Update();

            // The state is kept in m_invertChecked even when m_bUpdating suppresses storing it.
            m_invertChecked = m_CheckBoxInvert.Checked;

            // Follows the same copy, mapping and all-channels rules as the value handlers, writing
            // only the invert flag.
            if (!m_bUpdating && (m_ComboChannel.SelectedIndex >= 0))
            {
                ParameterSet adjustColorsFilterParams = (ParameterSet)m_EntryAdjustColorsFilterParams.Get();

                // copy channel parameters
                ChannelParams[] channelParamsCopy = new ChannelParams[adjustColorsFilterParams.ChannelParamsArray.Length];
                for (int j = 0; j < adjustColorsFilterParams.ChannelParamsArray.Length; j++)
                {
                    channelParamsCopy[j].brightness = adjustColorsFilterParams.ChannelParamsArray[j].brightness;
                    channelParamsCopy[j].contrast = adjustColorsFilterParams.ChannelParamsArray[j].contrast;
                    channelParamsCopy[j].gamma = adjustColorsFilterParams.ChannelParamsArray[j].gamma;
                    channelParamsCopy[j].invert = adjustColorsFilterParams.ChannelParamsArray[j].invert;
                }
                adjustColorsFilterParams.ChannelParamsArray = channelParamsCopy;
                int comboIndex = m_ComboChannel.SelectedIndex;
                if (m_bSameAdjustColoursForAllChannels && (m_ComboChannel.SelectedIndex > 0))
                {
                    comboIndex--;
                }
                int actualChannel = m_ChannelNumbers[comboIndex];

                if ((m_ComboChannel.SelectedIndex > 0) || (!m_bSameAdjustColoursForAllChannels))
                {
                    adjustColorsFilterParams.ChannelParamsArray[actualChannel].invert = m_invertChecked;
                }
                else
                {
                    for (int i = 0; i < adjustColorsFilterParams.ChannelParamsArray.Length; i++)
                    {
                        if ((m_CorrectedChannelMask & (1 << i)) != 0)
                        {
                            // In all-channels mode every masked index gets the same invert flag,
                            // so toggling the box with All selected makes all active channels
                            // agree.
                            adjustColorsFilterParams.ChannelParamsArray[i].invert = m_invertChecked;
                        }
                    }
                }

                // Stored and signalled in the same order as the value edits, so observers see the
                // new flag.
                m_EntryAdjustColorsFilterParams.Set(adjustColorsFilterParams);
                SubjectManager.Update(m_Observer);
            }
        }

        #endregion
    }
}
