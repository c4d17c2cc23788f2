/*
 * A WinForms user control that lays out a settings panel for offline particle detection. The panel
 * holds a frame track bar, a multiple range bar with three frame-range modules, threshold, camera
 * gain and pixel size fields, and action buttons. All of it is built in InitializeComponent, which
 * the constructor runs before storing the new control in a static field that Instance returns. No
 * event handlers are attached in this code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.Drawing;

namespace LASAF.GISTWizard
{
	public class GISTOfflineDetectionSettings : UserControl
    {
        #region Member Variables

        private IContainer components;
        /// <summary>
        /// Only the panel is public. The controls inside it are protected, so outside code reaches
        /// them through this panel or a subclass.
        /// </summary>
        public LMSControlPanel PanelOfflineDetection;
		protected ModuleGISTFrameRange moduleGISTFrameRange3;
		protected ModuleGISTFrameRange moduleGISTFrameRange2;
		protected ModuleGISTFrameRange moduleGISTFrameRange1;
		protected LMSMultipleRangeBar MultipleImageRangeBar;
		protected RALVONOTrackBar TrackBarFrames;
		protected RALVONOTextBox TextBoxDetectionThreshold;
		protected RALVONOTextBox TextBoxActualFrameValue;
		protected RALVONOTextBox TextBoxPixelSize;
		protected LMSCheckBox CheckBoxCreateHighResImage;
		protected LMSButton ButtonAddRange;
		protected LMSButton ButtonRemoveRange;
		protected LMSButton ButtonTruncateRange;
		protected LMSButton ButtonEvaluate;
		protected LMSButton ButtonCancel;
		protected LMSLabel LabelRangeSelection;
		protected LMSLabel LabelDetectionThreshold;
		protected LMSLabel LabelActualFrame;
		protected LMSLabel LabelFrameMinValue;
		protected LMSLabel LabelFrameMaxValue;
		protected LMSLabel LabelDetectionThresholdPercent;
		protected LMSLabel Labelnm;
		protected LMSMultipleTrapezoid lmsMultipleTrapezoid1;
		protected LMSLinkLabel LinkLabelAdvancedSettings;
		protected LMSLabel LabelCameraGain;
		protected LMSLabel LabelCameraGainValue;
		protected LMSLinkLabel LinkLabelCameraGain;
		protected RALVONOTextBox TextBoxCameraGainValue;
        /// <summary>
        /// Holds the most recently constructed control. It is null until the first construction,
        /// and each later construction replaces it.
        /// </summary>
        static GISTOfflineDetectionSettings _Instance = null;

        #endregion


        #region Overrides

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GISTOfflineDetectionSettings));
			this.PanelOfflineDetection = new VelmeTro.GUI.LMSControlPanel();
			this.LinkLabelCameraGain = new VelmeTro.GUI.LMSLinkLabel();
			this.LabelCameraGainValue = new VelmeTro.GUI.LMSLabel();
			this.LabelCameraGain = new VelmeTro.GUI.LMSLabel();
			this.lmsMultipleTrapezoid1 = new VelmeTro.Drawing.LMSMultipleTrapezoid();
			this.LabelDetectionThresholdPercent = new VelmeTro.GUI.LMSLabel();
			this.ButtonCancel = new VelmeTro.GUI.LMSButton();
			this.TextBoxPixelSize = new VelmeTro.GUI.RALVONOTextBox();
			this.Labelnm = new VelmeTro.GUI.LMSLabel();
			this.CheckBoxCreateHighResImage = new VelmeTro.GUI.LMSCheckBox();
			this.TrackBarFrames = new VelmeTro.GUI.RALVONOTrackBar();
			this.LabelRangeSelection = new VelmeTro.GUI.LMSLabel();
			this.TextBoxActualFrameValue = new VelmeTro.GUI.RALVONOTextBox();
			this.LabelFrameMaxValue = new VelmeTro.GUI.LMSLabel();
			this.ButtonRemoveRange = new VelmeTro.GUI.LMSButton();
			this.MultipleImageRangeBar = new VelmeTro.GUI.LMSMultipleRangeBar();
			this.ButtonAddRange = new VelmeTro.GUI.LMSButton();
			this.LinkLabelAdvancedSettings = new VelmeTro.GUI.LMSLinkLabel();
			this.ButtonTruncateRange = new VelmeTro.GUI.LMSButton();
			this.LabelActualFrame = new VelmeTro.GUI.LMSLabel();
			this.LabelFrameMinValue = new VelmeTro.GUI.LMSLabel();
			this.LabelDetectionThreshold = new VelmeTro.GUI.LMSLabel();
			this.ButtonEvaluate = new VelmeTro.GUI.LMSButton();
			this.TextBoxDetectionThreshold = new VelmeTro.GUI.RALVONOTextBox();
			this.TextBoxCameraGainValue = new VelmeTro.GUI.RALVONOTextBox();
			this.moduleGISTFrameRange2 = new LASAF.GISTWizard.ModuleGISTFrameRange();
			this.moduleGISTFrameRange3 = new LASAF.GISTWizard.ModuleGISTFrameRange();
			this.moduleGISTFrameRange1 = new LASAF.GISTWizard.ModuleGISTFrameRange();
			this.PanelOfflineDetection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TrackBarFrames)).BeginInit();
			this.SuspendLayout();
			// 
			// PanelOfflineDetection
			// 
			this.PanelOfflineDetection.Animation = true;
			this.PanelOfflineDetection.BackColor = System.Drawing.Color.Transparent;
			this.PanelOfflineDetection.CaptionAsLink = false;
			this.PanelOfflineDetection.CaptionLine = true;
			this.PanelOfflineDetection.Controls.Add(this.LinkLabelCameraGain);
			this.PanelOfflineDetection.Controls.Add(this.LabelCameraGainValue);
			this.PanelOfflineDetection.Controls.Add(this.LabelCameraGain);
			this.PanelOfflineDetection.Controls.Add(this.lmsMultipleTrapezoid1);
			this.PanelOfflineDetection.Controls.Add(this.LabelDetectionThresholdPercent);
			this.PanelOfflineDetection.Controls.Add(this.ButtonCancel);
			this.PanelOfflineDetection.Controls.Add(this.TextBoxPixelSize);
			this.PanelOfflineDetection.Controls.Add(this.Labelnm);
			this.PanelOfflineDetection.Controls.Add(this.CheckBoxCreateHighResImage);
			this.PanelOfflineDetection.Controls.Add(this.TrackBarFrames);
			this.PanelOfflineDetection.Controls.Add(this.LabelRangeSelection);
			this.PanelOfflineDetection.Controls.Add(this.moduleGISTFrameRange2);
			this.PanelOfflineDetection.Controls.Add(this.TextBoxActualFrameValue);
			this.PanelOfflineDetection.Controls.Add(this.moduleGISTFrameRange3);
			this.PanelOfflineDetection.Controls.Add(this.LabelFrameMaxValue);
			this.PanelOfflineDetection.Controls.Add(this.ButtonRemoveRange);
			this.PanelOfflineDetection.Controls.Add(this.moduleGISTFrameRange1);
			this.PanelOfflineDetection.Controls.Add(this.MultipleImageRangeBar);
			this.PanelOfflineDetection.Controls.Add(this.ButtonAddRange);
			this.PanelOfflineDetection.Controls.Add(this.LinkLabelAdvancedSettings);
			this.PanelOfflineDetection.Controls.Add(this.ButtonTruncateRange);
			this.PanelOfflineDetection.Controls.Add(this.LabelActualFrame);
			this.PanelOfflineDetection.Controls.Add(this.LabelFrameMinValue);
			this.PanelOfflineDetection.Controls.Add(this.LabelDetectionThreshold);
			this.PanelOfflineDetection.Controls.Add(this.ButtonEvaluate);
			this.PanelOfflineDetection.Controls.Add(this.TextBoxDetectionThreshold);
			this.PanelOfflineDetection.Controls.Add(this.TextBoxCameraGainValue);
			this.PanelOfflineDetection.CornerType = VelmeTro.GUI.RoundedCorner.Rounded;
			this.PanelOfflineDetection.CustomBackColor = System.Drawing.Color.Transparent;
			this.PanelOfflineDetection.ExtendedHeight = 486;
			this.PanelOfflineDetection.Floating = false;
			this.PanelOfflineDetection.FloatingState = false;
			this.PanelOfflineDetection.Font = new System.Drawing.Font("UniversCond", 8F);
			this.PanelOfflineDetection.HelpIcon = false;
			this.PanelOfflineDetection.LMSContextMenu = null;
			this.PanelOfflineDetection.Location = new System.Drawing.Point(0, 0);
			this.PanelOfflineDetection.MdiParent = null;
			this.PanelOfflineDetection.Name = "PanelOfflineDetection";
			this.PanelOfflineDetection.Opacity = 0D;
			this.PanelOfflineDetection.Owner = null;
			this.PanelOfflineDetection.PanelState = VelmeTro.GUI.ControlPanelState.Open;
			this.PanelOfflineDetection.PanelStyle = VelmeTro.GUI.ControlPanelStyle.New;
			this.PanelOfflineDetection.ShowInTaskbar = false;
			this.PanelOfflineDetection.Size = new System.Drawing.Size(453, 486);
			this.PanelOfflineDetection.Steps = 6;
			this.PanelOfflineDetection.TabIndex = 0;
			this.PanelOfflineDetection.Text = "Offline Particle Detection Settings";
			this.PanelOfflineDetection.TopMost = false;
			this.PanelOfflineDetection.TransparentBackColorForce = false;
			this.PanelOfflineDetection.UseBackColor = false;
			// 
			// LinkLabelCameraGain
			// 
			this.LinkLabelCameraGain.AutoSize = true;
			this.LinkLabelCameraGain.BackColor = System.Drawing.Color.Transparent;
			this.LinkLabelCameraGain.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.LinkLabelCameraGain.BorderVisible = false;
			this.LinkLabelCameraGain.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkLabelCameraGain.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LinkLabelCameraGain.LinkArea = new System.Windows.Forms.LinkArea(0, 4);
			this.LinkLabelCameraGain.LMSContextMenu = null;
			this.LinkLabelCameraGain.Location = new System.Drawing.Point(197, 373);
			this.LinkLabelCameraGain.Name = "LinkLabelCameraGain";
			this.LinkLabelCameraGain.Size = new System.Drawing.Size(24, 13);
			this.LinkLabelCameraGain.TabIndex = 29;
			this.LinkLabelCameraGain.Text = "edit";
			// 
			// LabelCameraGainValue
			// 
			this.LabelCameraGainValue.BackColor = System.Drawing.Color.Transparent;
			this.LabelCameraGainValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.LabelCameraGainValue.BorderVisible = false;
			this.LabelCameraGainValue.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelCameraGainValue.LMSContextMenu = null;
			this.LabelCameraGainValue.Location = new System.Drawing.Point(124, 373);
			this.LabelCameraGainValue.Name = "LabelCameraGainValue";
			this.LabelCameraGainValue.Size = new System.Drawing.Size(60, 13);
			this.LabelCameraGainValue.TabIndex = 27;
			this.LabelCameraGainValue.Text = "50";
			this.LabelCameraGainValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelCameraGain
			// 
			this.LabelCameraGain.BackColor = System.Drawing.Color.Transparent;
			this.LabelCameraGain.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.LabelCameraGain.BorderVisible = false;
			this.LabelCameraGain.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelCameraGain.LMSContextMenu = null;
			this.LabelCameraGain.Location = new System.Drawing.Point(17, 373);
			this.LabelCameraGain.Name = "LabelCameraGain";
			this.LabelCameraGain.Size = new System.Drawing.Size(100, 13);
			this.LabelCameraGain.TabIndex = 26;
			this.LabelCameraGain.Text = "Camera Gain Factor";
			// 
			// lmsMultipleTrapezoid1
			// 
			this.lmsMultipleTrapezoid1.BackColor = System.Drawing.Color.Transparent;
			this.lmsMultipleTrapezoid1.FillColor = System.Drawing.Color.White;
			this.lmsMultipleTrapezoid1.LineColor = System.Drawing.Color.Black;
			this.lmsMultipleTrapezoid1.LineStrength = 1F;
			this.lmsMultipleTrapezoid1.Location = new System.Drawing.Point(20, 144);
			this.lmsMultipleTrapezoid1.Name = "lmsMultipleTrapezoid1";
			this.lmsMultipleTrapezoid1.Size = new System.Drawing.Size(410, 52);
			this.lmsMultipleTrapezoid1.TabIndex = 24;
			this.lmsMultipleTrapezoid1.Text = "lmsMultipleTrapezoid1";
			this.lmsMultipleTrapezoid1.xBottomLeft = ((System.Collections.Generic.List<int>)(resources.GetObject("lmsMultipleTrapezoid1.xBottomLeft")));
			this.lmsMultipleTrapezoid1.xBottomRight = ((System.Collections.Generic.List<int>)(resources.GetObject("lmsMultipleTrapezoid1.xBottomRight")));
			this.lmsMultipleTrapezoid1.xTopLeft = ((System.Collections.Generic.List<int>)(resources.GetObject("lmsMultipleTrapezoid1.xTopLeft")));
			this.lmsMultipleTrapezoid1.xTopRight = ((System.Collections.Generic.List<int>)(resources.GetObject("lmsMultipleTrapezoid1.xTopRight")));
			// 
			// LabelDetectionThresholdPercent
			// 
			this.LabelDetectionThresholdPercent.AutoSize = true;
			this.LabelDetectionThresholdPercent.BackColor = System.Drawing.Color.Transparent;
			this.LabelDetectionThresholdPercent.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.LabelDetectionThresholdPercent.BorderVisible = false;
			this.LabelDetectionThresholdPercent.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelDetectionThresholdPercent.LMSContextMenu = null;
			this.LabelDetectionThresholdPercent.Location = new System.Drawing.Point(197, 343);
			this.LabelDetectionThresholdPercent.Name = "LabelDetectionThresholdPercent";
			this.LabelDetectionThresholdPercent.Size = new System.Drawing.Size(73, 13);
			this.LabelDetectionThresholdPercent.TabIndex = 20;
			this.LabelDetectionThresholdPercent.Text = "photons / pixel";
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.BackColor = System.Drawing.Color.Transparent;
			this.ButtonCancel.CornerType = VelmeTro.GUI.RoundedCorner.Rounded;
			this.ButtonCancel.FixAlignment = true;
			this.ButtonCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.Standard;
			this.ButtonCancel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.ButtonCancel.LMSContextMenu = null;
			this.ButtonCancel.Location = new System.Drawing.Point(181, 441);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.SecondTextLine = "";
			this.ButtonCancel.Size = new System.Drawing.Size(104, 25);
			this.ButtonCancel.TabIndex = 25;
			this.ButtonCancel.Text = "Cancel all Jobs";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			this.ButtonCancel.Valid = false;
			this.ButtonCancel.Visible = false;
			// 
			// TextBoxPixelSize
			// 
			this.TextBoxPixelSize.AutoSubmit = false;
			this.TextBoxPixelSize.BackColor = System.Drawing.Color.White;
			this.TextBoxPixelSize.Border = true;
			this.TextBoxPixelSize.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.TextBoxPixelSize.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.TextBoxPixelSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TextBoxPixelSize.ColorSignalIfSubmitted = true;
			this.TextBoxPixelSize.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxPixelSize.ForeColor = System.Drawing.Color.Black;
			this.TextBoxPixelSize.IsDoubleDigit = true;
			this.TextBoxPixelSize.IsIntDigit = false;
			this.TextBoxPixelSize.LMSContextMenu = null;
			this.TextBoxPixelSize.Location = new System.Drawing.Point(260, 404);
			this.TextBoxPixelSize.Name = "TextBoxPixelSize";
			this.TextBoxPixelSize.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
			this.TextBoxPixelSize.SignalInterval = 100;
			this.TextBoxPixelSize.Size = new System.Drawing.Size(65, 20);
			this.TextBoxPixelSize.SubmitInterval = 2000;
			this.TextBoxPixelSize.SubmitTextOnLostFocus = true;
			this.TextBoxPixelSize.TabIndex = 23;
			this.TextBoxPixelSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// Labelnm
			// 
			this.Labelnm.AutoSize = true;
			this.Labelnm.BackColor = System.Drawing.Color.Transparent;
			this.Labelnm.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.Labelnm.BorderVisible = false;
			this.Labelnm.Font = new System.Drawing.Font("UniversCond", 8F);
			this.Labelnm.LMSContextMenu = null;
			this.Labelnm.Location = new System.Drawing.Point(331, 406);
			this.Labelnm.Name = "Labelnm";
			this.Labelnm.Size = new System.Drawing.Size(21, 13);
			this.Labelnm.TabIndex = 22;
			this.Labelnm.Text = "nm";
			// 
			// CheckBoxCreateHighResImage
			// 
			this.CheckBoxCreateHighResImage.BackColor = System.Drawing.Color.Transparent;
			this.CheckBoxCreateHighResImage.Checked = true;
			this.CheckBoxCreateHighResImage.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CheckBoxCreateHighResImage.Font = new System.Drawing.Font("UniversCond", 8F);
			this.CheckBoxCreateHighResImage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.CheckBoxCreateHighResImage.LMSContextMenu = null;
			this.CheckBoxCreateHighResImage.Location = new System.Drawing.Point(20, 403);
			this.CheckBoxCreateHighResImage.Name = "CheckBoxCreateHighResImage";
			this.CheckBoxCreateHighResImage.Size = new System.Drawing.Size(234, 21);
			this.CheckBoxCreateHighResImage.TabIndex = 21;
			this.CheckBoxCreateHighResImage.Text = "Create high resolution image with pixel size";
			this.CheckBoxCreateHighResImage.UseVisualStyleBackColor = true;
			// 
			// TrackBarFrames
			// 
			this.TrackBarFrames.AutoSize = false;
			this.TrackBarFrames.BackColor = System.Drawing.Color.Transparent;
			this.TrackBarFrames.ColorFiller = true;
			this.TrackBarFrames.CursorUser = System.Windows.Forms.Cursors.Default;
			this.TrackBarFrames.FillColor = System.Drawing.Color.Transparent;
			this.TrackBarFrames.GradientFillColor_1 = System.Drawing.Color.WhiteSmoke;
			this.TrackBarFrames.GradientFillColor_2 = System.Drawing.Color.DimGray;
			this.TrackBarFrames.IsSizeable = false;
			this.TrackBarFrames.LMSContextMenu = null;
			this.TrackBarFrames.Location = new System.Drawing.Point(11, 91);
			this.TrackBarFrames.Margin = new System.Windows.Forms.Padding(0);
			this.TrackBarFrames.Maximum = 10;
			this.TrackBarFrames.Minimum = 0;
			this.TrackBarFrames.MinMaxMark = true;
			this.TrackBarFrames.Name = "TrackBarFrames";
			this.TrackBarFrames.RangeHeight = 6;
			this.TrackBarFrames.RangeLength = 150;
			this.TrackBarFrames.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.TrackBarFrames.ShowFocus = true;
			this.TrackBarFrames.ShowTicks = false;
			this.TrackBarFrames.Size = new System.Drawing.Size(428, 24);
			this.TrackBarFrames.TabIndex = 2;
			this.TrackBarFrames.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.TrackBarFrames.TrackerHeight = 10;
			this.TrackBarFrames.TrackerPos = 214;
			this.TrackBarFrames.TrackerWidth = 10;
			this.TrackBarFrames.TransparentBackround = true;
			this.TrackBarFrames.TransparentRangeBackground = false;
			this.TrackBarFrames.UpdateFrequency = 20;
			this.TrackBarFrames.UseGradientFillColoring = true;
			this.TrackBarFrames.UseOptimalSize = false;
			this.TrackBarFrames.Value = 5;
			this.TrackBarFrames.ValueWithoutEvent = 5;
			// 
			// LabelRangeSelection
			// 
			this.LabelRangeSelection.AutoSize = true;
			this.LabelRangeSelection.BackColor = System.Drawing.Color.Transparent;
			this.LabelRangeSelection.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.LabelRangeSelection.BorderVisible = false;
			this.LabelRangeSelection.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelRangeSelection.LMSContextMenu = null;
			this.LabelRangeSelection.Location = new System.Drawing.Point(17, 29);
			this.LabelRangeSelection.Name = "LabelRangeSelection";
			this.LabelRangeSelection.Size = new System.Drawing.Size(122, 13);
			this.LabelRangeSelection.TabIndex = 0;
			this.LabelRangeSelection.Text = "Select range for analysis:";
			// 
			// TextBoxActualFrameValue
			// 
			this.TextBoxActualFrameValue.AutoSubmit = false;
			this.TextBoxActualFrameValue.BackColor = System.Drawing.Color.White;
			this.TextBoxActualFrameValue.Border = true;
			this.TextBoxActualFrameValue.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.TextBoxActualFrameValue.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.TextBoxActualFrameValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TextBoxActualFrameValue.ColorSignalIfSubmitted = true;
			this.TextBoxActualFrameValue.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxActualFrameValue.ForeColor = System.Drawing.Color.Black;
			this.TextBoxActualFrameValue.IsDoubleDigit = false;
			this.TextBoxActualFrameValue.IsIntDigit = false;
			this.TextBoxActualFrameValue.LMSContextMenu = null;
			this.TextBoxActualFrameValue.Location = new System.Drawing.Point(91, 55);
			this.TextBoxActualFrameValue.Name = "TextBoxActualFrameValue";
			this.TextBoxActualFrameValue.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
			this.TextBoxActualFrameValue.SignalInterval = 100;
			this.TextBoxActualFrameValue.Size = new System.Drawing.Size(50, 20);
			this.TextBoxActualFrameValue.SubmitInterval = 2000;
			this.TextBoxActualFrameValue.SubmitTextOnLostFocus = true;
			this.TextBoxActualFrameValue.TabIndex = 19;
			this.TextBoxActualFrameValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelFrameMaxValue
			// 
			this.LabelFrameMaxValue.BackColor = System.Drawing.Color.Transparent;
			this.LabelFrameMaxValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.LabelFrameMaxValue.BorderVisible = false;
			this.LabelFrameMaxValue.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelFrameMaxValue.LMSContextMenu = null;
			this.LabelFrameMaxValue.Location = new System.Drawing.Point(386, 78);
			this.LabelFrameMaxValue.Name = "LabelFrameMaxValue";
			this.LabelFrameMaxValue.Size = new System.Drawing.Size(44, 13);
			this.LabelFrameMaxValue.TabIndex = 0;
			this.LabelFrameMaxValue.Text = "500";
			this.LabelFrameMaxValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// ButtonRemoveRange
			// 
			this.ButtonRemoveRange.BackColor = System.Drawing.Color.Transparent;
			this.ButtonRemoveRange.CornerType = VelmeTro.GUI.RoundedCorner.Rounded;
			this.ButtonRemoveRange.FixAlignment = true;
			this.ButtonRemoveRange.FixButtonSize = VelmeTro.GUI.ButtonSize.Standard;
			this.ButtonRemoveRange.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonRemoveRange.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.ButtonRemoveRange.LMSContextMenu = null;
			this.ButtonRemoveRange.Location = new System.Drawing.Point(95, 298);
			this.ButtonRemoveRange.Name = "ButtonRemoveRange";
			this.ButtonRemoveRange.SecondTextLine = "";
			this.ButtonRemoveRange.Size = new System.Drawing.Size(89, 25);
			this.ButtonRemoveRange.TabIndex = 8;
			this.ButtonRemoveRange.Text = "Remove Range";
			this.ButtonRemoveRange.UseVisualStyleBackColor = true;
			this.ButtonRemoveRange.Valid = false;
			// 
			// MultipleImageRangeBar
			// 
			this.MultipleImageRangeBar.AllowMouseWheel = true;
			this.MultipleImageRangeBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(166)))), ((int)(((byte)(161)))));
			this.MultipleImageRangeBar.LMSContextMenu = null;
			this.MultipleImageRangeBar.Location = new System.Drawing.Point(20, 117);
			this.MultipleImageRangeBar.Maximum = 1000;
			this.MultipleImageRangeBar.MaximumVisible = 1000;
			this.MultipleImageRangeBar.Minimum = 1;
			this.MultipleImageRangeBar.MinimumVisible = 1;
			this.MultipleImageRangeBar.MinimumWorldRange = 5;
			this.MultipleImageRangeBar.Name = "MultipleImageRangeBar";
			this.MultipleImageRangeBar.SizableRangeBars = false;
			this.MultipleImageRangeBar.Size = new System.Drawing.Size(410, 20);
			this.MultipleImageRangeBar.TabIndex = 3;
			this.MultipleImageRangeBar.Text = "Frames";
			// 
			// ButtonAddRange
			// 
			this.ButtonAddRange.BackColor = System.Drawing.Color.Transparent;
			this.ButtonAddRange.CornerType = VelmeTro.GUI.RoundedCorner.Rounded;
			this.ButtonAddRange.FixAlignment = true;
			this.ButtonAddRange.FixButtonSize = VelmeTro.GUI.ButtonSize.Standard;
			this.ButtonAddRange.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonAddRange.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.ButtonAddRange.LMSContextMenu = null;
			this.ButtonAddRange.Location = new System.Drawing.Point(20, 298);
			this.ButtonAddRange.Name = "ButtonAddRange";
			this.ButtonAddRange.SecondTextLine = "";
			this.ButtonAddRange.Size = new System.Drawing.Size(69, 25);
			this.ButtonAddRange.TabIndex = 7;
			this.ButtonAddRange.Text = "Add Range";
			this.ButtonAddRange.UseVisualStyleBackColor = true;
			this.ButtonAddRange.Valid = false;
			// 
			// LinkLabelAdvancedSettings
			// 
			this.LinkLabelAdvancedSettings.AutoSize = true;
			this.LinkLabelAdvancedSettings.BackColor = System.Drawing.Color.Transparent;
			this.LinkLabelAdvancedSettings.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.LinkLabelAdvancedSettings.BorderVisible = false;
			this.LinkLabelAdvancedSettings.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkLabelAdvancedSettings.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LinkLabelAdvancedSettings.LinkArea = new System.Windows.Forms.LinkArea(0, 17);
			this.LinkLabelAdvancedSettings.LMSContextMenu = null;
			this.LinkLabelAdvancedSettings.Location = new System.Drawing.Point(17, 441);
			this.LinkLabelAdvancedSettings.Name = "LinkLabelAdvancedSettings";
			this.LinkLabelAdvancedSettings.Size = new System.Drawing.Size(94, 13);
			this.LinkLabelAdvancedSettings.TabIndex = 11;
			this.LinkLabelAdvancedSettings.Text = "Advanced Settings";
			// 
			// ButtonTruncateRange
			// 
			this.ButtonTruncateRange.BackColor = System.Drawing.Color.Transparent;
			this.ButtonTruncateRange.CornerType = VelmeTro.GUI.RoundedCorner.Rounded;
			this.ButtonTruncateRange.FixAlignment = true;
			this.ButtonTruncateRange.FixButtonSize = VelmeTro.GUI.ButtonSize.Standard;
			this.ButtonTruncateRange.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonTruncateRange.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.ButtonTruncateRange.LMSContextMenu = null;
			this.ButtonTruncateRange.Location = new System.Drawing.Point(361, 298);
			this.ButtonTruncateRange.Name = "ButtonTruncateRange";
			this.ButtonTruncateRange.SecondTextLine = "";
			this.ButtonTruncateRange.Size = new System.Drawing.Size(69, 25);
			this.ButtonTruncateRange.TabIndex = 9;
			this.ButtonTruncateRange.Text = "Truncate";
			this.ButtonTruncateRange.UseVisualStyleBackColor = true;
			this.ButtonTruncateRange.Valid = false;
			// 
			// LabelActualFrame
			// 
			this.LabelActualFrame.AutoSize = true;
			this.LabelActualFrame.BackColor = System.Drawing.Color.Transparent;
			this.LabelActualFrame.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.LabelActualFrame.BorderVisible = false;
			this.LabelActualFrame.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelActualFrame.LMSContextMenu = null;
			this.LabelActualFrame.Location = new System.Drawing.Point(17, 57);
			this.LabelActualFrame.Name = "LabelActualFrame";
			this.LabelActualFrame.Size = new System.Drawing.Size(73, 13);
			this.LabelActualFrame.TabIndex = 0;
			this.LabelActualFrame.Text = "Current Frame";
			// 
			// LabelFrameMinValue
			// 
			this.LabelFrameMinValue.BackColor = System.Drawing.Color.Transparent;
			this.LabelFrameMinValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.LabelFrameMinValue.BorderVisible = false;
			this.LabelFrameMinValue.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelFrameMinValue.LMSContextMenu = null;
			this.LabelFrameMinValue.Location = new System.Drawing.Point(17, 78);
			this.LabelFrameMinValue.Name = "LabelFrameMinValue";
			this.LabelFrameMinValue.Size = new System.Drawing.Size(29, 13);
			this.LabelFrameMinValue.TabIndex = 0;
			this.LabelFrameMinValue.Text = "5";
			// 
			// LabelDetectionThreshold
			// 
			this.LabelDetectionThreshold.AutoSize = true;
			this.LabelDetectionThreshold.BackColor = System.Drawing.Color.Transparent;
			this.LabelDetectionThreshold.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.LabelDetectionThreshold.BorderVisible = false;
			this.LabelDetectionThreshold.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelDetectionThreshold.LMSContextMenu = null;
			this.LabelDetectionThreshold.Location = new System.Drawing.Point(17, 343);
			this.LabelDetectionThreshold.Name = "LabelDetectionThreshold";
			this.LabelDetectionThreshold.Size = new System.Drawing.Size(101, 13);
			this.LabelDetectionThreshold.TabIndex = 0;
			this.LabelDetectionThreshold.Text = "Detection Threshold";
			// 
			// ButtonEvaluate
			// 
			this.ButtonEvaluate.BackColor = System.Drawing.Color.Transparent;
			this.ButtonEvaluate.CornerType = VelmeTro.GUI.RoundedCorner.Rounded;
			this.ButtonEvaluate.FixAlignment = true;
			this.ButtonEvaluate.FixButtonSize = VelmeTro.GUI.ButtonSize.Big;
			this.ButtonEvaluate.Font = new System.Drawing.Font("UniversCond", 10F);
			this.ButtonEvaluate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.ButtonEvaluate.LMSContextMenu = null;
			this.ButtonEvaluate.Location = new System.Drawing.Point(310, 436);
			this.ButtonEvaluate.Name = "ButtonEvaluate";
			this.ButtonEvaluate.SecondTextLine = "";
			this.ButtonEvaluate.Size = new System.Drawing.Size(129, 35);
			this.ButtonEvaluate.TabIndex = 12;
			this.ButtonEvaluate.Text = "Evaluate";
			this.ButtonEvaluate.UseVisualStyleBackColor = true;
			this.ButtonEvaluate.Valid = false;
			// 
			// TextBoxDetectionThreshold
			// 
			this.TextBoxDetectionThreshold.AutoSubmit = false;
			this.TextBoxDetectionThreshold.BackColor = System.Drawing.Color.Transparent;
			this.TextBoxDetectionThreshold.Border = true;
			this.TextBoxDetectionThreshold.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.TextBoxDetectionThreshold.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.TextBoxDetectionThreshold.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TextBoxDetectionThreshold.ColorSignalIfSubmitted = true;
			this.TextBoxDetectionThreshold.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxDetectionThreshold.ForeColor = System.Drawing.Color.Black;
			this.TextBoxDetectionThreshold.IsDoubleDigit = false;
			this.TextBoxDetectionThreshold.IsIntDigit = true;
			this.TextBoxDetectionThreshold.LMSContextMenu = null;
			this.TextBoxDetectionThreshold.Location = new System.Drawing.Point(126, 341);
			this.TextBoxDetectionThreshold.Name = "TextBoxDetectionThreshold";
			this.TextBoxDetectionThreshold.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
			this.TextBoxDetectionThreshold.SignalInterval = 100;
			this.TextBoxDetectionThreshold.Size = new System.Drawing.Size(65, 20);
			this.TextBoxDetectionThreshold.SubmitInterval = 2000;
			this.TextBoxDetectionThreshold.SubmitTextOnLostFocus = true;
			this.TextBoxDetectionThreshold.TabIndex = 1;
			this.TextBoxDetectionThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxCameraGainValue
			// 
			this.TextBoxCameraGainValue.AutoSubmit = false;
			this.TextBoxCameraGainValue.BackColor = System.Drawing.Color.White;
			this.TextBoxCameraGainValue.Border = true;
			this.TextBoxCameraGainValue.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.TextBoxCameraGainValue.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.TextBoxCameraGainValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TextBoxCameraGainValue.ColorSignalIfSubmitted = true;
			this.TextBoxCameraGainValue.Enabled = false;
			this.TextBoxCameraGainValue.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxCameraGainValue.ForeColor = System.Drawing.Color.Black;
			this.TextBoxCameraGainValue.IsDoubleDigit = true;
			this.TextBoxCameraGainValue.IsIntDigit = false;
			this.TextBoxCameraGainValue.LMSContextMenu = null;
			this.TextBoxCameraGainValue.Location = new System.Drawing.Point(126, 371);
			this.TextBoxCameraGainValue.Name = "TextBoxCameraGainValue";
			this.TextBoxCameraGainValue.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
			this.TextBoxCameraGainValue.SignalInterval = 100;
			this.TextBoxCameraGainValue.Size = new System.Drawing.Size(65, 20);
			this.TextBoxCameraGainValue.SubmitInterval = 2000;
			this.TextBoxCameraGainValue.SubmitTextOnLostFocus = true;
			this.TextBoxCameraGainValue.TabIndex = 28;
			this.TextBoxCameraGainValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxCameraGainValue.Visible = false;
			// 
			// moduleGISTFrameRange2
			// 
			this.moduleGISTFrameRange2.BackColor = System.Drawing.Color.Transparent;
			this.moduleGISTFrameRange2.ForeColor = System.Drawing.Color.White;
			this.moduleGISTFrameRange2.Location = new System.Drawing.Point(165, 202);
			this.moduleGISTFrameRange2.Name = "moduleGISTFrameRange2";
			this.moduleGISTFrameRange2.Size = new System.Drawing.Size(120, 88);
			this.moduleGISTFrameRange2.TabIndex = 5;
			this.moduleGISTFrameRange2.Tag = "2";
			// 
			// moduleGISTFrameRange3
			// 
			this.moduleGISTFrameRange3.BackColor = System.Drawing.Color.Transparent;
			this.moduleGISTFrameRange3.ForeColor = System.Drawing.Color.White;
			this.moduleGISTFrameRange3.Location = new System.Drawing.Point(310, 202);
			this.moduleGISTFrameRange3.Name = "moduleGISTFrameRange3";
			this.moduleGISTFrameRange3.Size = new System.Drawing.Size(120, 88);
			this.moduleGISTFrameRange3.TabIndex = 6;
			this.moduleGISTFrameRange3.Tag = "3";
			// 
			// moduleGISTFrameRange1
			// 
			this.moduleGISTFrameRange1.BackColor = System.Drawing.Color.Transparent;
			this.moduleGISTFrameRange1.ForeColor = System.Drawing.Color.White;
			this.moduleGISTFrameRange1.Location = new System.Drawing.Point(20, 202);
			this.moduleGISTFrameRange1.Name = "moduleGISTFrameRange1";
			this.moduleGISTFrameRange1.Size = new System.Drawing.Size(120, 88);
			this.moduleGISTFrameRange1.TabIndex = 4;
			this.moduleGISTFrameRange1.Tag = "1";
			// 
			// GISTOfflineDetectionSettings
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.PanelOfflineDetection);
			this.Name = "GISTOfflineDetectionSettings";
			this.Size = new System.Drawing.Size(453, 490);
			this.PanelOfflineDetection.ResumeLayout(false);
			this.PanelOfflineDetection.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.TrackBarFrames)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion

		#region Constructor
		public GISTOfflineDetectionSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// This assignment comes after InitializeComponent, so Instance never exposes a control
			// whose children are missing. If initialization throws, the previous instance is kept.
			_Instance = this;
		}
		#endregion

		#region Singleton
		public static GISTOfflineDetectionSettings Instance
		{
			get
			{
				// With several controls alive, this returns only the last one built.
				return _Instance;
			}
		}
		#endregion
	}
}
