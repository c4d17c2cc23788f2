/*
 * Provides a control panel that drives the scatterplot (co-localization) filter from four
 * percentage sliders, a checkbox that links the two background sliders, and a group of
 * display-mode radio buttons. An observer watches the current image, frame index, active channels,
 * workflow bar, quantification type and the scatterplot ROI set. The scatterplot is switched on
 * only in quantify mode with co-localization selected, a non-RGB image and exactly two active
 * channels. In that case OnUpdateObserver adds the shared filter as a plugin, adds a
 * colocalization ROI set and publishes the filter's matrix; otherwise it removes all three. Slider
 * changes and relevant notifications all lead to UpdateFilterParams, which turns percentages into
 * fractions, gives the filter the current frame and channel pair, and republishes the matrix while
 * active.
 */
using ImageProcessing;
using VelmeTro.General;
using VelmeTro.GUI;
using TaldeVel;
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonDataStructures;
using GUISubject;
using GUISubject.SubjectNodes;
using CommonDataStructures.ROIs;
using SoftwarePatterns;
using Quantification;
using LASLife.Viewer;
using LASLife.Commands;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASLife.Modules
{
    #region Class Documentation
    /// <summary>
    /// A <see cref="LMSControlPanel"/> which allows the user to adjust 
    /// parameters concerning scatterplot processing / co-localization.
    /// </summary>
    #endregion
    public class ModuleQuantifyScatterplotParams : LMSControlPanel
    {

        #region Constructors

        #region Class Member Variables

        // ImageFrame Filter to get a specific frame (e.g. xyz and time) from lmsimagedata
        private FrameFilter m_FrameFilter = new FrameFilter();
        /// <summary>
        /// Starts empty and is never reassigned in this class, so UpdateFilterParams always hands
        /// the filter an empty table.
        /// </summary>
        private PixelRun[] m_ScatTable = new PixelRun[0];

        /// <summary>
        /// Set by OnUpdateObserver when the scatterplot conditions hold and cleared when they
        /// don't. UpdateFilterParams reads it to decide whether to push the filter's matrix to the
        /// viewer subject and trigger a subject update.
        /// </summary>
        private bool m_bIsActive;

        // the observer for the image update of the scatterplot
        private SoftwarePatterns.IObserver m_Observer;

        // Threshhold GUI Elemnts for Channel 1
        private VelmeTro.GUI.LMSLabel m_LabelThresholdChannel1;
        /// <summary>
        /// Each of the four slider rows is a label, a trackbar, a text box and a unit label. The
        /// trackbar is the authoritative value: the text box only forwards submitted numbers to it.
        /// </summary>
        private VelmeTro.GUI.RALVONOTrackBar m_TrackBarThresholdChannel1;
        private VelmeTro.GUI.RALVONOTextBox m_TextBoxThresholdChannel1;
        private VelmeTro.GUI.LMSLabel m_LabelThresholdChannel1Unit;

        // Threshhold GUI Elemnts for Channel 0
        private VelmeTro.GUI.LMSLabel m_LabelThresholdChannel0;
        private VelmeTro.GUI.RALVONOTrackBar m_TrackBarThresholdChannel0;
        private VelmeTro.GUI.RALVONOTextBox m_TextBoxThresholdChannel0;
        private VelmeTro.GUI.LMSLabel m_LabelThresholdChannel0Unit;

        // Background GUI Elemnts for Channel 1
        private VelmeTro.GUI.LMSLabel m_LabelBackgroundChannel1;
        private VelmeTro.GUI.RALVONOTrackBar m_TrackBarBackgroundChannel1;
        private VelmeTro.GUI.RALVONOTextBox m_TextBoxBackgroundChannel1;
        private VelmeTro.GUI.LMSLabel m_LabelBackgroundChannel1Unit;

        // Background GUI Elemnts for Channel 0
        private VelmeTro.GUI.LMSLabel m_LabelBackgroundChannel0;
        private VelmeTro.GUI.RALVONOTrackBar m_TrackBarBackgroundChannel0;
        private VelmeTro.GUI.RALVONOTextBox m_TextBoxBackgroundChannel0;
        private VelmeTro.GUI.LMSLabel m_LabelBackgroundChannel0Unit;

        // background threshold and frame for colocalization visualisation
        private RALVONOFrameLabel m_FrameLabelVisualization;
        /// <summary>
        /// Together these make up one radio group inside m_FrameLabelVisualization. The selected
        /// button decides which EScatterplotLookupMode is written to the viewer's ColocDisplayMode.
        /// </summary>
        private VelmeTro.GUI.LMSRadioButton m_RadioButtonOverlay;
        private VelmeTro.GUI.LMSRadioButton m_RadioButtonColocOnlyBW;
        private VelmeTro.GUI.LMSRadioButton m_RadioButtonColocOnly;
        private VelmeTro.GUI.LMSRadioButton m_RadioButtonOff;
        /// <summary>
        /// Checked by default in CreateControls; while checked, moving either background slider
        /// copies its value to the other.
        /// </summary>
        private LMSCheckBox m_CheckboxLinkBackgroundSliders;

        // ScatterplotFilter to get scatterplot and colocroi 
        static ScatterplotFilter m_ScatterplotFilter = new ScatterplotFilter();
        // ROISet for scatterplot co-localization
        private ROISet m_ROISetScatterplot = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Scatterplot);

        // array for active channels (bits 1<<0 and 1<<1 set)
        private int[] m_channelArray = new int[2];

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleQuantifyScatterplotParams"/> class.
        /// </summary>
        public ModuleQuantifyScatterplotParams()
        {
            // Header text comes from the resource library, like all other captions in this panel.
            this.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyScatterplotParams_Header");

            // creating the observer:
            m_Observer = SubjectManager.CreateObserver("ModuleQuantifyScatterplotParams");
            // The handler is attached before any Register call, so no notification from the
            // registered entries can be missed.
            m_Observer.UpdateEvent += OnUpdateObserver;

            // observe subjects
            m_Observer.Register(MultipleViewerSubjectNode.Instance.CurrentImageID);
            // Frame-index changes only recompute the filter input and do not re-evaluate whether
            // the scatterplot should be active; see OnUpdateObserver.
            m_Observer.Register(MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex);
            m_Observer.Register(MultipleViewerSubjectNode.Instance.ActiveChannels);
            m_Observer.Register(GUISubjectNode.Instance.WorkflowBar);
            m_Observer.Register(Quantification.QuanificationLogic.Instance.QuantifyEntries.QuantificationType);
            // Changes to this ROI set enable or disable the sliders and freeze the filter
            // parameters while the set is non-empty.
            m_Observer.Register(m_ROISetScatterplot.SubjectEntry);
            LinkHelp("DLG_quantify_parameters.html");
            // Seeds the frame filter with the image current at construction. Afterwards it is
            // replaced only when OnUpdateObserver sees the image ID change; UpdateFilterParams
            // does nothing while this is null.
            m_FrameFilter.InputImage = GUISubject.DataManager.RetrieveImage((int)MultipleViewerSubjectNode.Instance.CurrentImageID.Get());

            //Init the controls
            CreateControls();

            // set background (threshold) visualisation mode
            m_RadioButtonOverlay.Checked = true;

            // set trackbars to former values
            m_TrackBarBackgroundChannel1.Value = (20);
            // Each assignment raises the trackbar's ValueChanged handler, which rewrites the text
            // box and calls UpdateFilterParams. Because the link checkbox starts checked, setting
            // background channel 1 to 20 already moves channel 0 to 20 as well. Example: a value
            // of 20 reaches the filter as 0.2.
            m_TrackBarBackgroundChannel0.Value = (20);
            m_TrackBarThresholdChannel0.Value = (30);
            m_TrackBarThresholdChannel1.Value = (30);
            m_TextBoxBackgroundChannel1.Text = m_TrackBarBackgroundChannel1.Value.ToString();
            m_TextBoxBackgroundChannel0.Text = m_TrackBarBackgroundChannel0.Value.ToString();
            m_TextBoxThresholdChannel0.Text = m_TrackBarThresholdChannel0.Value.ToString();
            m_TextBoxThresholdChannel1.Text = m_TrackBarThresholdChannel1.Value.ToString();

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="ModuleQuantifyScatterplotParams"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Cleanup runs on every Dispose call, whatever the value of disposing. The shared
            // static filter plugin is removed, the viewer's scatterplot matrix is replaced with an
            // empty 0x0 array, and the colocalization ROI set is removed.
            Command command = new CommandRemoveFilterPlugin(m_ScatterplotFilter);
            MultipleViewerSubjectNode.Instance.ScatterplotMatrix.Set(new byte[0, 0]);
            Command command1 = new LASLife.Commands.Command_RemoveROISet();
            ((Command_RemoveROISet)command1).ROISetID = ROIRepository.ROISetID_Colocalization;
            // Both commands run through Do here, while OnUpdateObserver runs the equivalent
            // commands through PostDo.
            command.Do();
            command1.Do();

            // The observer is detached only after the base dispose. OnUpdateObserver therefore
            // returns at once for a disposed panel, so a notification in between does no work.
            base.Dispose(disposing);

            if (m_Observer != null)
            {
                // The handler is detached before Dispose and the field is nulled, so a second
                // Dispose call skips this block.
                m_Observer.UpdateEvent -= OnUpdateObserver;
                m_Observer.Dispose();
                m_Observer = null;
            }
        }


        #endregion

        /// <summary>
        /// Builds the four slider rows, the link checkbox and the visualization frame, and adds
        /// them to the panel. Each row's handlers are wired here. Text boxes start at "0" and
        /// trackbars at 0; the constructor sets the real starting values afterwards. OnResize must
        /// run only after all these controls exist, because it sizes and places every one of them.
        /// </summary>
        private void CreateControls()
        {

            // threshold slider for channel 1
            // label
            m_LabelThresholdChannel1 = new LMSLabel();
            m_LabelThresholdChannel1.Name = "m_LabelThresholdChannel1";
            m_LabelThresholdChannel1.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelThresholdChannel1.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelThresholdChannel1.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyScatterplotParams_ThresholdChannel1");
            // thresholdbox
            m_TextBoxThresholdChannel1 = new RALVONOTextBox();
            m_TextBoxThresholdChannel1.Name = "m_TextBoxThresholdChannel1";
            m_TextBoxThresholdChannel1.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TextBoxThresholdChannel1.TextAlign = HorizontalAlignment.Right;
            // AutoSubmit is off, so the value is processed only when the box raises TextSubmitted,
            // not on every keystroke.
            m_TextBoxThresholdChannel1.AutoSubmit = false;
            m_TextBoxThresholdChannel1.Text = "0";
            // The TextSubmitted handler parses the text and sets the trackbar. The trackbar's
            // ValueChanged handler then writes the normalized number back into this box.
            m_TextBoxThresholdChannel1.TextSubmitted += m_TextBoxThresholdChannel1_TextSubmitted;
            // trackbar
            m_TrackBarThresholdChannel1 = new RALVONOTrackBar();
            m_TrackBarThresholdChannel1.Name = "m_TrackBarThresholdChannel1";
            m_TrackBarThresholdChannel1.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            // The slider range is 0 to 100 percent; UpdateFilterParams divides by 100, so the
            // filter receives fractions from 0.0 to 1.0.
            m_TrackBarThresholdChannel1.Minimum = (0); // 0%
            m_TrackBarThresholdChannel1.Maximum = (100); // 100%
            m_TrackBarThresholdChannel1.TickFrequency = 10;
            m_TrackBarThresholdChannel1.Value = (0);
            // This handler is the only path from the channel 1 threshold to the filter; the text
            // box reaches the filter only by setting Value.
            m_TrackBarThresholdChannel1.ValueChanged += m_TrackBarThresholdChannel1_ValueChanged;
            // %
            m_LabelThresholdChannel1Unit = new LMSLabel();
            m_LabelThresholdChannel1Unit.Name = "m_LabelThresholdChannel1Unit";
            m_LabelThresholdChannel1Unit.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelThresholdChannel1Unit.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelThresholdChannel1Unit.Text = "%";
            // add controls
            Controls.Add(m_LabelThresholdChannel1);
            Controls.Add(m_TrackBarThresholdChannel1);
            Controls.Add(m_TextBoxThresholdChannel1);
            Controls.Add(m_LabelThresholdChannel1Unit);

            // Threshold slider for channel 0
            // label
            m_LabelThresholdChannel0 = new LMSLabel();
            m_LabelThresholdChannel0.Name = "m_LabelThresholdChannel0";
            m_LabelThresholdChannel0.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelThresholdChannel0.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelThresholdChannel0.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyScatterplotParams_ThresholdChannel0");
            // scatterplot threshhold box
            m_TextBoxThresholdChannel0 = new RALVONOTextBox();
            m_TextBoxThresholdChannel0.Name = "m_TextBoxThresholdChannel0";
            m_TextBoxThresholdChannel0.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TextBoxThresholdChannel0.TextAlign = HorizontalAlignment.Right;
            m_TextBoxThresholdChannel0.AutoSubmit = false;
            m_TextBoxThresholdChannel0.Text = "0";
            m_TextBoxThresholdChannel0.TextSubmitted += m_TextBoxThresholdChannel0_TextSubmitted;
            // trackbar
            m_TrackBarThresholdChannel0 = new RALVONOTrackBar();
            m_TrackBarThresholdChannel0.Name = "m_TrackBarThresholdChannel0";
            m_TrackBarThresholdChannel0.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TrackBarThresholdChannel0.Minimum = (0); // 0%
            m_TrackBarThresholdChannel0.Maximum = (100); // 100%
            m_TrackBarThresholdChannel0.TickFrequency = 10;
            m_TrackBarThresholdChannel0.Value = (0);
            m_TrackBarThresholdChannel0.ValueChanged += m_TrackBarThresholdChannel0_ValueChanged;
            // %
            m_LabelThresholdChannel0Unit = new LMSLabel();
            m_LabelThresholdChannel0Unit.Name = "m_LabelThresholdChannel0Unit";
            m_LabelThresholdChannel0Unit.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelThresholdChannel0Unit.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelThresholdChannel0Unit.Text = "%";
            // add controls
            Controls.Add(m_LabelThresholdChannel0);
            Controls.Add(m_TrackBarThresholdChannel0);
            Controls.Add(m_TextBoxThresholdChannel0);
            Controls.Add(m_LabelThresholdChannel0Unit);

            // background slider for channel 1
            // label
            m_LabelBackgroundChannel1 = new LMSLabel();
            m_LabelBackgroundChannel1.Name = "m_LabelBackgroundChannel1";
            m_LabelBackgroundChannel1.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelBackgroundChannel1.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelBackgroundChannel1.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyScatterplotParams_BackgroundChannel1");
            // background threshold box
            m_TextBoxBackgroundChannel1 = new RALVONOTextBox();
            m_TextBoxBackgroundChannel1.Name = "m_TextBoxBackgroundChannel1";
            m_TextBoxBackgroundChannel1.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TextBoxBackgroundChannel1.TextAlign = HorizontalAlignment.Right;
            m_TextBoxBackgroundChannel1.AutoSubmit = false;
            m_TextBoxBackgroundChannel1.Text = "0";
            m_TextBoxBackgroundChannel1.TextSubmitted += m_TextBoxBackgroundChannel1_TextSubmitted;
            // trackbar
            m_TrackBarBackgroundChannel1 = new RALVONOTrackBar();
            m_TrackBarBackgroundChannel1.Name = "m_TrackBarBackgroundChannel1";
            m_TrackBarBackgroundChannel1.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TrackBarBackgroundChannel1.Minimum = (0); // 0%
            m_TrackBarBackgroundChannel1.Maximum = (100); // 100%
            m_TrackBarBackgroundChannel1.TickFrequency = 10;
            m_TrackBarBackgroundChannel1.Value = (0);
            m_TrackBarBackgroundChannel1.ValueChanged += m_TrackBarBackgroundChannel1_ValueChanged;
            // %
            m_LabelBackgroundChannel1Unit = new LMSLabel();
            m_LabelBackgroundChannel1Unit.Name = "m_LabelBackgroundChannel1Unit";
            m_LabelBackgroundChannel1Unit.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelBackgroundChannel1Unit.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelBackgroundChannel1Unit.Text = "%";
            // add controls
          
            Controls.Add(m_LabelBackgroundChannel1);
            Controls.Add(m_TrackBarBackgroundChannel1);
            Controls.Add(m_TextBoxBackgroundChannel1);
            Controls.Add(m_LabelBackgroundChannel1Unit);

            // background slider for channel 0
            // label
            m_LabelBackgroundChannel0 = new LMSLabel();
            m_LabelBackgroundChannel0.Name = "m_LabelBackgroundChannel0";
            m_LabelBackgroundChannel0.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelBackgroundChannel0.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelBackgroundChannel0.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyScatterplotParams_BackgroundChannel0");
            // background threshold box
            m_TextBoxBackgroundChannel0 = new RALVONOTextBox();
            m_TextBoxBackgroundChannel0.Name = "m_TextBoxBackgroundChannel0";
            m_TextBoxBackgroundChannel0.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TextBoxBackgroundChannel0.TextAlign = HorizontalAlignment.Right;
            m_TextBoxBackgroundChannel0.AutoSubmit = false;
            m_TextBoxBackgroundChannel0.Text = "0";
            m_TextBoxBackgroundChannel0.TextSubmitted += m_TextBoxBackgroundChannel0_TextSubmitted;
            // trackbar
            m_TrackBarBackgroundChannel0 = new RALVONOTrackBar();
            m_TrackBarBackgroundChannel0.Name = "m_TrackBarBackgroundChannel0";
            m_TrackBarBackgroundChannel0.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_TrackBarBackgroundChannel0.Minimum = (0); // 0%
            m_TrackBarBackgroundChannel0.Maximum = (100); // 100%
            m_TrackBarBackgroundChannel0.TickFrequency = 10;
            m_TrackBarBackgroundChannel0.Value = (0);
            m_TrackBarBackgroundChannel0.ValueChanged += m_TrackBarBackgroundChannel0_ValueChanged;
            // %
            m_LabelBackgroundChannel0Unit = new LMSLabel();
            m_LabelBackgroundChannel0Unit.Name = "m_LabelBackgroundChannel0Unit";
            m_LabelBackgroundChannel0Unit.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelBackgroundChannel0Unit.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelBackgroundChannel0Unit.Text = "%";
            // add controls
            Controls.Add(m_LabelBackgroundChannel0);
            Controls.Add(m_TrackBarBackgroundChannel0);
            Controls.Add(m_TextBoxBackgroundChannel0);
            Controls.Add(m_LabelBackgroundChannel0Unit);

            // The font, size and colors are set explicitly here. The location is set later by
            // OnResize, below the last background row.
            m_CheckboxLinkBackgroundSliders = new LMSCheckBox();
            m_CheckboxLinkBackgroundSliders.BackColor = System.Drawing.SystemColors.Control;
            m_CheckboxLinkBackgroundSliders.Font = new System.Drawing.Font("UniversCond", 8F);
            m_CheckboxLinkBackgroundSliders.ForeColor = System.Drawing.Color.Black;
            m_CheckboxLinkBackgroundSliders.RALVONOContextMenu = null;
            m_CheckboxLinkBackgroundSliders.Name = "m_CheckboxLinkBackgroundSliders";
            m_CheckboxLinkBackgroundSliders.Size = new System.Drawing.Size(178, 21);
            m_CheckboxLinkBackgroundSliders.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyScatterplotParams_LinkBackgroundChannels");
            // Linking starts out enabled, which is why the constructor's background value is
            // copied to both channels.
            m_CheckboxLinkBackgroundSliders.Checked = true;
            Controls.Add(m_CheckboxLinkBackgroundSliders);

            // frame label containing the visualization radiobuttons
            //
            // radiobutton "Overlay"
            m_RadioButtonOverlay = new LMSRadioButton();
            m_RadioButtonOverlay.Font = new System.Drawing.Font("UniversCond", 8F);
            m_RadioButtonOverlay.ForeColor = System.Drawing.Color.Black;
            m_RadioButtonOverlay.RALVONOContextMenu = null;
            m_RadioButtonOverlay.Location = new System.Drawing.Point(32, 24);
            m_RadioButtonOverlay.Name = "m_RadioButtonOverlay";
            m_RadioButtonOverlay.Size = new System.Drawing.Size(190, 32);
            m_RadioButtonOverlay.TabIndex = 0;
            m_RadioButtonOverlay.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyScatterplotParams_VisualizationOverlay");
            m_RadioButtonOverlay.CheckedChanged += RadioButtonsVisualization_CheckedChanged;
            //
            // radiobutton "ColocOnlyBW"
            m_RadioButtonColocOnlyBW = new LMSRadioButton();
            m_RadioButtonColocOnlyBW.Font = new System.Drawing.Font("UniversCond", 8F);
            m_RadioButtonColocOnlyBW.ForeColor = System.Drawing.Color.Black;
            m_RadioButtonColocOnlyBW.RALVONOContextMenu = null;
            m_RadioButtonColocOnlyBW.Location = new System.Drawing.Point(32, 56);
            m_RadioButtonColocOnlyBW.Name = "m_RadioButtonColocOnlyBW";
            m_RadioButtonColocOnlyBW.Size = new System.Drawing.Size(190, 32);
            m_RadioButtonColocOnlyBW.TabIndex = 1;
            m_RadioButtonColocOnlyBW.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyScatterplotParams_VisualizationCoLocalizationBW");
            m_RadioButtonColocOnlyBW.CheckedChanged += RadioButtonsVisualization_CheckedChanged;
            //
            // radiobutton "ColocOnly"
            m_RadioButtonColocOnly = new LMSRadioButton();
            m_RadioButtonColocOnly.Font = FontHelper.DefaultFont;
            m_RadioButtonColocOnly.ForeColor = System.Drawing.Color.Black;
            m_RadioButtonColocOnly.RALVONOContextMenu = null;
            m_RadioButtonColocOnly.Location = new System.Drawing.Point(32, 88);
            m_RadioButtonColocOnly.Name = "m_RadioButtonColocOnly";
            m_RadioButtonColocOnly.Size = new System.Drawing.Size(190, 32);
            m_RadioButtonColocOnly.TabIndex = 2;
            m_RadioButtonColocOnly.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyScatterplotParams_VisualizationCoLocalizationColor");
            m_RadioButtonColocOnly.CheckedChanged += RadioButtonsVisualization_CheckedChanged;
            //
            // radiobutton "Off"
            m_RadioButtonOff = new LMSRadioButton();
            m_RadioButtonOff.Font = FontHelper.DefaultFont;
            m_RadioButtonOff.ForeColor = System.Drawing.Color.Black;
            m_RadioButtonOff.RALVONOContextMenu = null;
            m_RadioButtonOff.Location = new System.Drawing.Point(32, 120);
            m_RadioButtonOff.Name = "m_RadioButtonColocOnly";
            m_RadioButtonOff.Size = new System.Drawing.Size(190, 32);
            m_RadioButtonOff.TabIndex = 3;
            m_RadioButtonOff.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyScatterplotParams_VisualizationOff");
            m_RadioButtonOff.CheckedChanged += RadioButtonsVisualization_CheckedChanged;
            // 
            // m_FrameLabelVisualization
            // 
            m_FrameLabelVisualization = new RALVONOFrameLabel();
            // Placing the four radio buttons in the same container makes them one mutually
            // exclusive group, laid out 32 pixels apart inside the frame.
            m_FrameLabelVisualization.Controls.Add(m_RadioButtonOverlay);
            m_FrameLabelVisualization.Controls.Add(m_RadioButtonColocOnlyBW);
            m_FrameLabelVisualization.Controls.Add(m_RadioButtonColocOnly);
            m_FrameLabelVisualization.Controls.Add(m_RadioButtonOff);
            m_FrameLabelVisualization.Font = FontHelper.DefaultFont;
            m_FrameLabelVisualization.RALVONOContextMenu = null;
            m_FrameLabelVisualization.Name = "m_FrameLabelVisualization";
            m_FrameLabelVisualization.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyScatterplotParams_Visualization");
            Controls.Add(m_FrameLabelVisualization);

            // Runs the layout once right after all controls exist. Every reference in OnResize
            // needs them, and the base class may not have raised a resize event since they were
            // created.
            OnResize(null);
        }

        /// <summary>
        /// Lays the controls out as stacked rows: threshold 0, threshold 1, background 0,
        /// background 1, the link checkbox, then the visualization frame. The label and box widths
        /// are fixed, and each trackbar takes the remaining width. Each row's top is the previous
        /// label's bottom plus 12.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {

            base.OnResize(e);

            // threshold slider for channel 0
            //
            m_LabelThresholdChannel0.Width = 80;
            m_TextBoxThresholdChannel0.Width = 30;
            m_LabelThresholdChannel0Unit.Width = 12;
            // Fixed widths of 80 (label) and 30 (text box) plus 60 pixels of margin are
            // subtracted. Example: ClientSize.Width 300 gives a trackbar width of 300 - 80 - 30 -
            // 60 = 130.
            m_TrackBarThresholdChannel0.Width = ClientSize.Width - m_LabelThresholdChannel0.Width - m_TextBoxThresholdChannel0.Width - 60;

            m_LabelThresholdChannel0.Location = new System.Drawing.Point(12, 30);
            m_TrackBarThresholdChannel0.Location = new System.Drawing.Point(m_LabelThresholdChannel0.Right + 10, m_LabelThresholdChannel0.Top);
            // The text box sits 3 pixels lower than the label and trackbar so it lines up with
            // them vertically.
            m_TextBoxThresholdChannel0.Location = new System.Drawing.Point((m_TrackBarThresholdChannel0.Right + 10), m_LabelThresholdChannel0.Top + 3);
            m_LabelThresholdChannel0Unit.Location = new System.Drawing.Point(m_TextBoxThresholdChannel0.Right + 4, m_LabelThresholdChannel0.Top);

            // threshold slider for channel 1
            //
            m_LabelThresholdChannel1.Width = m_LabelThresholdChannel0.Width;
            m_TextBoxThresholdChannel1.Width = m_TextBoxThresholdChannel0.Width;
            m_LabelThresholdChannel1Unit.Width = m_LabelThresholdChannel0Unit.Width;
            m_TrackBarThresholdChannel1.Width = ClientSize.Width - m_LabelThresholdChannel0.Width - m_TextBoxThresholdChannel0.Width - 60;
            m_LabelThresholdChannel1.Location = new System.Drawing.Point(12, m_LabelThresholdChannel0.Bottom + 12);
            m_TrackBarThresholdChannel1.Location = new System.Drawing.Point(m_LabelThresholdChannel0.Right + 10, m_LabelThresholdChannel1.Top);
            m_TextBoxThresholdChannel1.Location = new System.Drawing.Point(m_TrackBarThresholdChannel0.Right + 10, m_LabelThresholdChannel1.Top + 3);
            m_LabelThresholdChannel1Unit.Location = new System.Drawing.Point(m_TextBoxThresholdChannel0.Right + 4, m_LabelThresholdChannel1.Top);

            // background slider for channel 0
            //
            m_LabelBackgroundChannel0.Width = m_LabelThresholdChannel1.Width;
            m_TextBoxBackgroundChannel0.Width = m_TextBoxThresholdChannel1.Width;
            m_LabelBackgroundChannel0Unit.Width = m_LabelThresholdChannel1Unit.Width;
            m_TrackBarBackgroundChannel0.Width = ClientSize.Width - m_LabelBackgroundChannel1.Width - m_TextBoxBackgroundChannel1.Width - 60;
            m_LabelBackgroundChannel0.Location = new System.Drawing.Point(12, m_LabelThresholdChannel1.Bottom + 12);
            m_TrackBarBackgroundChannel0.Location = new System.Drawing.Point(m_LabelBackgroundChannel1.Right + 10, m_LabelBackgroundChannel0.Top);
            m_TextBoxBackgroundChannel0.Location = new System.Drawing.Point(m_TrackBarBackgroundChannel1.Right + 10, m_LabelBackgroundChannel0.Top + 3);
            m_LabelBackgroundChannel0Unit.Location = new System.Drawing.Point(m_TextBoxBackgroundChannel1.Right + 4, m_LabelBackgroundChannel0.Top);

            // background slider for channel 1
            //
            m_LabelBackgroundChannel1.Width = m_LabelThresholdChannel1.Width;
            m_TextBoxBackgroundChannel1.Width = m_TextBoxThresholdChannel1.Width;
            m_LabelBackgroundChannel1Unit.Width = m_LabelThresholdChannel1Unit.Width;
            m_TrackBarBackgroundChannel1.Width = ClientSize.Width - m_LabelBackgroundChannel1.Width - m_TextBoxBackgroundChannel1.Width - 60;
            m_LabelBackgroundChannel1.Location = new System.Drawing.Point(12, m_LabelBackgroundChannel0.Bottom + 12);
            m_TrackBarBackgroundChannel1.Location = new System.Drawing.Point(m_LabelBackgroundChannel1.Right + 10, m_LabelBackgroundChannel1.Top);
            m_TextBoxBackgroundChannel1.Location = new System.Drawing.Point(m_TrackBarBackgroundChannel1.Right + 10, m_LabelBackgroundChannel1.Top + 3);
            m_LabelBackgroundChannel1Unit.Location = new System.Drawing.Point(m_TextBoxBackgroundChannel1.Right + 4, m_LabelBackgroundChannel1.Top);

            // radiobuttons for background visualization
            // position of frame
            m_CheckboxLinkBackgroundSliders.Location = new System.Drawing.Point(m_LabelBackgroundChannel1.Left, m_LabelBackgroundChannel1.Bottom + 12);
            m_FrameLabelVisualization.Location = new System.Drawing.Point(m_CheckboxLinkBackgroundSliders.Left, m_CheckboxLinkBackgroundSliders.Bottom + 12);
            // The frame spans the client width minus the left margin on both sides (2 x 12). It
            // fills the height from its top down to 12 pixels above the panel's bottom, so the
            // radio group grows with the panel.
            m_FrameLabelVisualization.Size = new System.Drawing.Size(ClientSize.Width - 2 * m_LabelBackgroundChannel0.Left, ClientSize.Height - 12 - m_FrameLabelVisualization.Top);
        }
        #region Event Handling

        /// <summary>
        /// Mirrors the trackbar value into the text box, repaints the box at once with Update, and
        /// then recomputes the filter. Any exception, including one from UpdateFilterParams, is
        /// traced and reported with a message box.
        /// </summary>
        private void m_TrackBarThresholdChannel1_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int threshold = m_TrackBarThresholdChannel1.Value;
                m_TextBoxThresholdChannel1.Text = Convert.ToString(threshold);
                m_TextBoxThresholdChannel1.Update();
                UpdateFilterParams();
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
                RALVONOMessageBox.Show("Sorry, this is not a valid number.");
            }
        }

        /// <summary>
        /// Convert.ToInt32 throws on text that is not an integer, or one too large for Int32.
        /// Setting a value the trackbar rejects also lands in the catch. The error is then shown on
        /// the text box and the slider keeps its old value.
        /// </summary>
        private void m_TextBoxThresholdChannel1_TextSubmitted(object sender, EventArgs e)
        {
            try
            {
                int threshold = Convert.ToInt32(m_TextBoxThresholdChannel1.Text);
                // Setting Value raises the ValueChanged handler. That handler, not this one,
                // updates the filter.
                m_TrackBarThresholdChannel1.Value = threshold;
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
                m_TextBoxThresholdChannel1.ShowValidationMessage("Sorry, this is not a valid number.");
            }
        }

        private void m_TrackBarThresholdChannel0_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int threshold = m_TrackBarThresholdChannel0.Value;
                m_TextBoxThresholdChannel0.Text = Convert.ToString(threshold);
                m_TextBoxThresholdChannel0.Update();
                UpdateFilterParams();
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
                RALVONOMessageBox.Show("Sorry, this is not a valid number.");
            }
        }

        private void m_TextBoxThresholdChannel0_TextSubmitted(object sender, EventArgs e)
        {
            try
            {
                int threshold = Convert.ToInt32(m_TextBoxThresholdChannel0.Text);
                m_TrackBarThresholdChannel0.Value = threshold;
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
                m_TextBoxThresholdChannel0.ShowValidationMessage("Sorry, this is not a valid number.");
            }
        }

        /// <summary>
        /// Besides syncing the text box, this also drives the link: when linking is on and the
        /// values differ, it moves the channel 0 slider.
        /// </summary>
        private void m_TrackBarBackgroundChannel1_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int background = m_TrackBarBackgroundChannel1.Value;
                m_TextBoxBackgroundChannel1.Text = Convert.ToString(background);
                m_TextBoxBackgroundChannel1.Update();

                // link background channel 1 to channel 0
                if (m_CheckboxLinkBackgroundSliders.Checked
                    && m_TrackBarBackgroundChannel0.Value != m_TrackBarBackgroundChannel1.Value)
                {
                    // This assignment runs the channel 0 handler in a nested call. That handler
                    // sees equal values and does not set channel 1 back, so the two sliders don't
                    // loop. UpdateFilterParams then runs twice: once inside the nested handler and
                    // once below.
                    m_TrackBarBackgroundChannel0.Value = m_TrackBarBackgroundChannel1.Value;
                }

                UpdateFilterParams();
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
                RALVONOMessageBox.Show("Sorry, this is not a valid number.");
            }
        }

        private void m_TextBoxBackgroundChannel1_TextSubmitted(object sender, EventArgs e)
        {
            try
            {

                // Non-numeric input throws here and is reported on the box. The background
                // trackbar, and through the link its partner, keep their values.
                int background = Convert.ToInt32(m_TextBoxBackgroundChannel1.Text);

                m_TrackBarBackgroundChannel1.Value = background;

            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
                m_TextBoxBackgroundChannel1.ShowValidationMessage("Sorry, this is not a valid number.");
            }

        }

        /// <summary>
        /// Mirror of the channel 1 background handler. It syncs the text box, copies the value to
        /// channel 1 when linking is on, and recomputes the filter.
        /// </summary>
        private void m_TrackBarBackgroundChannel0_ValueChanged(object sender, EventArgs e)
        {
            try
            {

                int background = m_TrackBarBackgroundChannel0.Value;
                m_TextBoxBackgroundChannel0.Text = Convert.ToString(background);
                m_TextBoxBackgroundChannel0.Update();

                // link background channel 0 to channel 1
                if (m_CheckboxLinkBackgroundSliders.Checked
                    && m_TrackBarBackgroundChannel1.Value != m_TrackBarBackgroundChannel0.Value)
                {
                    // The equality check in the channel 1 handler stops this nested update from
                    // bouncing back, so each linked change ends after one round.
                    m_TrackBarBackgroundChannel1.Value = m_TrackBarBackgroundChannel0.Value;
                }

                UpdateFilterParams();
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
                RALVONOMessageBox.Show("Sorry, this is not a valid number.");
            }
        }

        private void m_TextBoxBackgroundChannel0_TextSubmitted(object sender, EventArgs e)
        {
            try
            {
                int background = Convert.ToInt32(m_TextBoxBackgroundChannel0.Text);
                m_TrackBarBackgroundChannel0.Value = background;

            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
                m_TextBoxBackgroundChannel0.ShowValidationMessage("Sorry, this is not a valid number.");
            }

        }
        /// <summary>
        /// Maps the sending radio button to a lookup mode and publishes it through the viewer
        /// subject. m_RadioButtonOff matches none of the branches and so writes
        /// default(EScatterplotLookupMode).
        /// </summary>
        private void RadioButtonsVisualization_CheckedChanged(object sender, EventArgs e)
        {

            EScatterplotLookupMode colocMode = default(EScatterplotLookupMode);
            if (sender == m_RadioButtonOverlay)
            {
                colocMode = EScatterplotLookupMode.Overlay;
            }
            else if (sender == m_RadioButtonColocOnly)
            {
                colocMode = EScatterplotLookupMode.OnlyColoc;
            }
            else if (sender == m_RadioButtonColocOnlyBW)
            {
                colocMode = EScatterplotLookupMode.OnlyColocBW;
            }
            // Setting the entry alone does not redraw. The SubjectManager.Update call below is
            // what lets observers such as the viewer react.
            MultipleViewerSubjectNode.Instance.ColocDisplayMode.Set(colocMode);

            // update the tabpage in viewer.cs
            SubjectManager.Update();
        }

        /// <summary>
        /// Handles all subject notifications. Image, workflow, quantification-type or
        /// active-channel changes re-decide whether the scatterplot is active. A frame-index change
        /// only recomputes the filter input. A scatterplot ROI-set change locks or unlocks the
        /// sliders. Any exception is traced rather than rethrown.
        /// </summary>
        private void OnUpdateObserver(object sender, System.EventArgs e)
        {
            try
            {
                // Notifications can still arrive while the observer is registered but the panel is
                // already disposed. Returning here avoids touching disposed controls.
                if (IsDisposed) { return; }

                // HasEntryChanged reset the change info of observed entry :-(
                bool imageIDChanged = m_Observer.HasEntryChanged(MultipleViewerSubjectNode.Instance.CurrentImageID);

                // Because HasEntryChanged consumes the change flag and || short-circuits, a later
                // entry is not queried in this pass once an earlier one returns true. Reordering
                // these conditions changes which flags get cleared.
                if (imageIDChanged
                    || m_Observer.HasEntryChanged(GUISubjectNode.Instance.WorkflowBar)
                    || m_Observer.HasEntryChanged(QuanificationLogic.Instance.QuantifyEntries.QuantificationType)
                    || m_Observer.HasEntryChanged(MultipleViewerSubjectNode.Instance.ActiveChannels)
                    )
                {
                    // the image (or other relevant entry) changed, all the processing etc must be done again

                    DMImage image = GUISubject.DataManager.RetrieveImage((int)MultipleViewerSubjectNode.Instance.CurrentImageID.Get());

                    // check number of active channels
                    int iChannelsActive;
                    // Counts the set bits of the active-channel mask by shifting it right until it
                    // is zero. Example: 0b101 counts bits 0 and 2, giving 2.
                    uint uiChannelsActive = (uint)MultipleViewerSubjectNode.Instance.ActiveChannels.Get();
                    for (iChannelsActive = 0; uiChannelsActive != 0; uiChannelsActive >>= 1)
                        if ((uiChannelsActive & 1) != 0) ++iChannelsActive;

                    // Both slots always get filled by one of the branches below, either add-filter
                    // plus add-ROI-set or remove-filter plus remove-ROI-set. Both commands run
                    // after the branch.
                    Command[] commands = new Command[2];
                    if (
                        (EWorkflowBar)GUISubjectNode.Instance.WorkflowBar.Get() == EWorkflowBar.eWFB_Quantify
                        && EQuantification.eColocalization == (EQuantification)QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Get()
                        && image != null
                        && !image.GetImageDescription().IsRGBImage()
                        && iChannelsActive == 2)
                    {

                        // Rebuilt from the channel mask only when the scatterplot becomes active.
                        // UpdateFilterParams passes its first two entries to the filter as
                        // Channel0 and Channel1.
                        m_channelArray = ViewerControl.ExtractBits((uint)MultipleViewerSubjectNode.Instance.ActiveChannels.Get());
                        commands[0] = new CommandActivateOrAddFilterPlugin(new FilterPlugin(m_ScatterplotFilter, true, "SCAT"));

                        // Publishes the matrix at once; the UpdateFilterParams call below
                        // recomputes it and publishes it again.
                        MultipleViewerSubjectNode.Instance.ScatterplotMatrix.Set(m_ScatterplotFilter.Matrix);

                        // Must be set before UpdateFilterParams runs, because only an active panel
                        // pushes the matrix and calls SubjectManager.Update.
                        m_bIsActive = true;

                        // add an empty ROISet to store results
                        commands[1] = new LASLife.Commands.Command_AddROISet();
                        ((LASLife.Commands.Command_AddROISet)commands[1]).ROISetID = ROIRepository.ROISetID_Colocalization;

                        // When the image ID also changed, m_FrameFilter still holds the previous
                        // image at this point. The block below switches the image and recomputes.
                        UpdateFilterParams();
                    }
                    else
                    {
                        // Same teardown as in Dispose: remove the filter plugin, empty the matrix
                        // and remove the colocalization ROI set.
                        commands[0] = new CommandRemoveFilterPlugin(m_ScatterplotFilter);

                        // no image active / no quantify mode, remove scatterplot (matrix)
                        MultipleViewerSubjectNode.Instance.ScatterplotMatrix.Set(new byte[0, 0]);

                        m_bIsActive = false;

                        // remove empty ROISet from Viewer
                        commands[1] = new LASLife.Commands.Command_RemoveROISet();
                        ((LASLife.Commands.Command_RemoveROISet)commands[1]).ROISetID = ROIRepository.ROISetID_Colocalization;
                    }

                    commands[0].PostDo();
                    commands[1].PostDo();

                    // The frame filter switches to the new image only here, after the
                    // active/inactive decision. It may become null when no image is current, and
                    // UpdateFilterParams then does nothing.
                    if (imageIDChanged)
                    {
                        m_FrameFilter.InputImage = image;
                        UpdateFilterParams();
                    }
                }

                // A new frame index only needs new filter input; the active state and the channels
                // stay as they are.
                if (m_Observer.HasEntryChanged(MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex))
                {
                    UpdateFilterParams();
                }

                if (m_Observer.HasEntryChanged(m_ROISetScatterplot.SubjectEntry))
                {
                    // A non-empty scatterplot ROI set disables the sliders and the link box.
                    // UpdateFilterParams then also skips thresholds, backgrounds and the scatter
                    // table, so the filter keeps its current values.
                    if (m_ROISetScatterplot.Count > 0)
                    {
                        // disable all controls
                        m_TrackBarThresholdChannel0.Enabled = false;
                        m_TrackBarThresholdChannel1.Enabled = false;
                        m_TrackBarBackgroundChannel0.Enabled = false;
                        m_TrackBarBackgroundChannel1.Enabled = false;
                        m_CheckboxLinkBackgroundSliders.Enabled = false;

                    }
                    else
                    {
                        // enable all controls, set slider values again
                        m_TrackBarThresholdChannel0.Enabled = true;
                        m_TrackBarThresholdChannel1.Enabled = true;
                        m_TrackBarBackgroundChannel0.Enabled = true;
                        m_TrackBarBackgroundChannel1.Enabled = true;
                        m_CheckboxLinkBackgroundSliders.Enabled = true;

                        // Re-applies the current slider values once the ROI set is empty again,
                        // because they were not passed on while it was filled.
                        UpdateFilterParams();

                    }
                }

            }
            catch (Exception ex)
            {
                // Errors during notification handling are only traced, so an exception here leaves
                // the panel in whatever state it reached.
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }
        }

        /// <summary>
        /// Recomputes the shared filter from the current frame and the slider percentages, and
        /// republishes its matrix while the panel is active. Callers are the slider handlers, the
        /// observer handler and, through them, the constructor.
        /// </summary>
        private void UpdateFilterParams()
        {
            // With no input image nothing is changed, not even the published matrix.
            if (m_FrameFilter.InputImage != null)
            {
                // Pulls the frame at the viewer's current frame index from the frame filter's
                // image and makes it the scatterplot filter's input.
                m_ScatterplotFilter.InputImage = m_FrameFilter.GetFrame((int)MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex.Get());
                ScatterplotFilter.ParameterSet parameters = m_ScatterplotFilter.Parameters;

                // Thresholds, backgrounds and the scatter table are written only while the
                // scatterplot ROI set is empty. Otherwise the values already in the filter's
                // parameter set are kept.
                if (m_ROISetScatterplot.Count == 0)
                {
                    // The integer percent becomes a float fraction: a slider at 30 gives 30 / 100
                    // = 0.3.
                    parameters.ThresholdChannel0 = (float)m_TrackBarThresholdChannel0.Value / 100;
                    parameters.ThresholdChannel1 = (float)m_TrackBarThresholdChannel1.Value / 100;
                    parameters.BackgroundChannel0 = (float)m_TrackBarBackgroundChannel0.Value / 100;
                    parameters.BackgroundChannel1 = (float)m_TrackBarBackgroundChannel1.Value / 100;
                    parameters.ScatTable = m_ScatTable;
                }
                // Channels are set even while the parameters are frozen. Until the scatterplot has
                // been activated once, both come from the zero-filled initial array.
                parameters.Channel0 = m_channelArray[0];
                parameters.Channel1 = m_channelArray[1];
                // The modified set is written back through the Parameters property, so the filter
                // receives it through its setter.
                m_ScatterplotFilter.Parameters = parameters;

                if (m_bIsActive)
                {  // Update subject
                    // The filter's current Matrix is re-set on the viewer subject.
                    // SubjectManager.Update then notifies the viewer and other observers.
                    MultipleViewerSubjectNode.Instance.ScatterplotMatrix.Set(m_ScatterplotFilter.Matrix);
                    SoftwarePatterns.SubjectManager.Update();
                }

            }
        }

        #endregion
    }
}
