/*
 * Builds a fixed layout for the graphical definition window. A large range control fills the top,
 * and a horizontal detection slider and a vertical excitation slider are attached to it as its
 * axes. A panel below holds track bars, value labels, geometry radio buttons and a reset button.
 * The constructor runs InitializeComponent, and Dispose releases the component container before
 * the base form.
 */
using System.Windows.Forms;
using VelmeTro;
using VelmeTro.GUI;
using VelmeTro.Drawing;

namespace LASAF.Modules {
    /// <summary>
    /// Layout-only base for the graphical definition dialog. It sets controls, defaults and
    /// placement, but attaches no event handlers.
    /// </summary>
    public class ModuleGraphicalDefinitionDesigner : VelmeTro.GUI.LMSForm {

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// These controls are protected so a derived form can read them and wire their events.
        /// </summary>
        protected VelmeTro.GUI.RALVONOLambdaControl GraphicalDefinition;
        /// <summary>
        /// Assigned as GraphicalDefinition.HorizontalSlider and anchored bottom, left and right, so
        /// it stretches with the form's width.
        /// </summary>
        protected VelmeTro.Drawing.RALVONOHorizontalSlider DetectionSlider;
        /// <summary>
        /// Assigned as GraphicalDefinition.VerticalSlider and anchored top, bottom and left, so it
        /// stretches with the form's height.
        /// </summary>
        protected VelmeTro.Drawing.RALVONOVerticalSlider ExcitationSlider;
        /// <summary>
        /// Docked below GraphicalDefinition through DockBelowControl. Every track bar, label, radio
        /// button, triangle icon and the reset button is its child, so their locations are relative
        /// to this panel.
        /// </summary>
        private VelmeTro.GUI.RALVONOSubControlPanel ralvonoSubControlPanel1;
        /// <summary>
        /// Track bar ranges are set in InitializeComponent: excitation step size 1–100, detection
        /// step size and bandwidth 1–200, minimum gap 0–100, maximum gap 1–300, and both step
        /// counts 2–100.
        /// </summary>
        protected VelmeTro.GUI.RALVONOTrackBar TrackBarExcitationStepSize;
        private VelmeTro.GUI.LMSLabel LabelExcitationStepSize;
        private VelmeTro.GUI.LMSLabel LabelDetectionBandWidth;
        protected VelmeTro.GUI.RALVONOTrackBar TrackBarDetectionBandWidth;
        private VelmeTro.GUI.LMSLabel LabelDetectionStepSize;
        protected VelmeTro.GUI.RALVONOTrackBar TrackBarDetectionStepSize;
        protected VelmeTro.GUI.RALVONOTrackBar TrackBarMaximumGap;
        protected VelmeTro.GUI.LMSLabel LabelMinmumGap;
        protected VelmeTro.GUI.RALVONOTrackBar TrackBarMinimumGap;
        protected VelmeTro.GUI.LMSCheckBox CheckBoxMaximumGap;
        /// <summary>
        /// Each radio button sits just left of its twin-triangle icon: Right at x 23 beside
        /// TwinTriangleRight at 53, Left at 162 beside 192, and Square at 289 beside 319.
        /// </summary>
        protected VelmeTro.GUI.LMSRadioButton RadioButtonGeometrySquare;
        protected VelmeTro.GUI.LMSRadioButton RadioButtonGeometryLeft;
        protected VelmeTro.GUI.LMSRadioButton RadioButtonGeometryRight;
        /// <summary>
        /// The three icons differ only in which triangle is colored: Left colors the first, Right
        /// the second, and Square both, with the uncolored one set to Transparent.
        /// </summary>
        protected VelmeTro.Drawing.LMSTwinTriangle TwinTriangleLeft;
        protected VelmeTro.Drawing.LMSTwinTriangle TwinTriangleRight;
        protected VelmeTro.Drawing.LMSTwinTriangle TwinTriangleSquare;
        private VelmeTro.Drawing.LMSLine ralvonoLine1;
        protected VelmeTro.GUI.LMSLabel LabelDetectionBandWidthValue;
        protected VelmeTro.GUI.LMSLabel LabelMaximumGapValue;
        protected VelmeTro.GUI.LMSLabel LabelMinimumGapValue;
        protected VelmeTro.GUI.LMSLabel LabelExcitationStepSizeValue;
        protected VelmeTro.GUI.LMSLabel LabelDetectionStepSizeValue;
        private VelmeTro.GUI.LMSLabel LabelNoOfImages;
        protected VelmeTro.GUI.LMSLabel LabelNoOfImagesValue;
        private VelmeTro.GUI.LMSLabel LabelExcitationSteps;
        private VelmeTro.GUI.LMSLabel LabelDetectionSteps;
        protected VelmeTro.GUI.RALVONOTrackBar TrackBarDetectionSteps;
        protected VelmeTro.GUI.RALVONOTrackBar TrackBarExcitationSteps;
        protected VelmeTro.GUI.LMSLabel LabelExcitationStepsValue;
        protected VelmeTro.GUI.LMSLabel LabelDetectionStepsValue;
        /// <summary>
        /// Starts with Valid set to false.
        /// </summary>
        protected VelmeTro.GUI.LMSButton ButtonReset;

        /// <summary>
        /// The whole layout is built by the time this constructor returns, so a derived constructor
        /// can attach handlers to the protected controls right after the base call.
        /// </summary>
        public ModuleGraphicalDefinitionDesigner() {
            InitializeComponent();		
        }
        
        protected override void Dispose(bool disposing) {
            if (disposing)
            {
                // InitializeComponent never assigns components, so it can be null here.
                if (components != null) 
		{
                    components.Dispose();	
                }
            }
            // Base disposal runs last, after this form's own container has been released.
            base.Dispose (disposing);
        }

        /// <summary>
        /// The range limits on GraphicalDefinition match the limits of the sliders bound to it:
        /// detection 380–800 and excitation 470–670. Change them together. All properties are set
        /// between the BeginInit/SuspendLayout and EndInit/ResumeLayout calls, so layout and
        /// initialization run once, with final values.
        /// </summary>
        private void InitializeComponent() {
            this.GraphicalDefinition = new VelmeTro.GUI.RALVONOLambdaControl();
            this.DetectionSlider = new VelmeTro.Drawing.RALVONOHorizontalSlider();
            this.ExcitationSlider = new VelmeTro.Drawing.RALVONOVerticalSlider();
            this.ralvonoSubControlPanel1 = new VelmeTro.GUI.RALVONOSubControlPanel();
            this.LabelDetectionBandWidthValue = new VelmeTro.GUI.LMSLabel();
            this.LabelDetectionStepsValue = new VelmeTro.GUI.LMSLabel();
            this.TrackBarDetectionSteps = new VelmeTro.GUI.RALVONOTrackBar();
            this.LabelExcitationStepsValue = new VelmeTro.GUI.LMSLabel();
            this.LabelDetectionSteps = new VelmeTro.GUI.LMSLabel();
            this.LabelExcitationSteps = new VelmeTro.GUI.LMSLabel();
            this.LabelDetectionStepSizeValue = new VelmeTro.GUI.LMSLabel();
            this.TrackBarExcitationSteps = new VelmeTro.GUI.RALVONOTrackBar();
            this.LabelMaximumGapValue = new VelmeTro.GUI.LMSLabel();
            this.LabelNoOfImages = new VelmeTro.GUI.LMSLabel();
            this.LabelExcitationStepSizeValue = new VelmeTro.GUI.LMSLabel();
            this.LabelMinimumGapValue = new VelmeTro.GUI.LMSLabel();
            this.TwinTriangleSquare = new VelmeTro.Drawing.LMSTwinTriangle();
            this.TwinTriangleLeft = new VelmeTro.Drawing.LMSTwinTriangle();
            this.LabelNoOfImagesValue = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLine1 = new VelmeTro.Drawing.LMSLine();
            this.TrackBarMaximumGap = new VelmeTro.GUI.RALVONOTrackBar();
            this.TwinTriangleRight = new VelmeTro.Drawing.LMSTwinTriangle();
            this.RadioButtonGeometrySquare = new VelmeTro.GUI.LMSRadioButton();
            this.RadioButtonGeometryLeft = new VelmeTro.GUI.LMSRadioButton();
            this.RadioButtonGeometryRight = new VelmeTro.GUI.LMSRadioButton();
            this.CheckBoxMaximumGap = new VelmeTro.GUI.LMSCheckBox();
            this.LabelMinmumGap = new VelmeTro.GUI.LMSLabel();
            this.TrackBarDetectionStepSize = new VelmeTro.GUI.RALVONOTrackBar();
            this.TrackBarDetectionBandWidth = new VelmeTro.GUI.RALVONOTrackBar();
            this.LabelDetectionStepSize = new VelmeTro.GUI.LMSLabel();
            this.TrackBarMinimumGap = new VelmeTro.GUI.RALVONOTrackBar();
            this.LabelExcitationStepSize = new VelmeTro.GUI.LMSLabel();
            this.LabelDetectionBandWidth = new VelmeTro.GUI.LMSLabel();
            this.TrackBarExcitationStepSize = new VelmeTro.GUI.RALVONOTrackBar();
            this.ButtonReset = new VelmeTro.GUI.LMSButton();
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
            this.ralvonoSubControlPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarDetectionSteps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarExcitationSteps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarMaximumGap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarDetectionStepSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarDetectionBandWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarMinimumGap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarExcitationStepSize)).BeginInit();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Location = new System.Drawing.Point(1133, 5);
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Location = new System.Drawing.Point(1150, 5);
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(1167, 5);
            // 
            // GraphicalDefinition
            // 
            this.GraphicalDefinition.Anchor = System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right;
            this.GraphicalDefinition.BackColor = System.Drawing.Color.Transparent;
            this.GraphicalDefinition.BlendColors = new System.Drawing.Color[] {
                        System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
                        System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(255)))), ((int)(((byte)(69)))), ((int)(((byte)(0))))),
                        System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0))))),
                        System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0))))),
                        System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))};
            this.GraphicalDefinition.BlendColorsSecondary = new System.Drawing.Color[] {
                        System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128))))),
                        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))))};
            this.GraphicalDefinition.BlendPositions = new float[] {
                        0F,
                        0.2F,
                        0.4F,
                        0.7F,
                        1F};
            this.GraphicalDefinition.BlendPositionsSecondary = new float[] {
                        0F,
                        1F};
            this.GraphicalDefinition.DetectionBegin = 510;
            this.GraphicalDefinition.DetectionEnd = 750;
            this.GraphicalDefinition.DetectionMax = 800;
            this.GraphicalDefinition.DetectionMin = 380;
            this.GraphicalDefinition.DetectionSteps = 1;
            this.GraphicalDefinition.DetectionStepSize = 10;
            this.GraphicalDefinition.ExcitationBegin = 500;
            this.GraphicalDefinition.ExcitationEnd = 600;
            this.GraphicalDefinition.ExcitationMax = 670;
            this.GraphicalDefinition.ExcitationMin = 470;
            this.GraphicalDefinition.ExcitationSteps = 1;
            this.GraphicalDefinition.ExcitationStepSize = 10;
            this.GraphicalDefinition.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.GraphicalDefinition.HorizontalSlider = this.DetectionSlider;
            this.GraphicalDefinition.Location = new System.Drawing.Point(28, 43);
            this.GraphicalDefinition.MaximumGap = 140;
            this.GraphicalDefinition.MinimumGap = 10;
            this.GraphicalDefinition.Name = "GraphicalDefinition";
            this.GraphicalDefinition.RulerFontSize = 32.75F;
            this.GraphicalDefinition.RulerHeight = 36;
            this.GraphicalDefinition.RulerHorizontalAxisText = "Detection";
            this.GraphicalDefinition.RulerVerticalAxisText = "Excitation";
            this.GraphicalDefinition.ShowDigits = true;
            this.GraphicalDefinition.ShowMaxGap = false;
            this.GraphicalDefinition.ShowMinGap = false;
            this.GraphicalDefinition.Size = new System.Drawing.Size(1134, 601);
            this.GraphicalDefinition.TabIndex = 0;
            this.GraphicalDefinition.VerticalSlider = this.ExcitationSlider;
            // 
            // DetectionSlider
            // 
            this.DetectionSlider.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right;
            this.DetectionSlider.BackColor = System.Drawing.Color.Transparent;
            this.DetectionSlider.FillColor = System.Drawing.Color.White;
            this.DetectionSlider.LimitLower = 380;
            this.DetectionSlider.LimitUpper = 800;
            this.DetectionSlider.LineColor = System.Drawing.Color.Black;
            this.DetectionSlider.LineStrength = 1F;
            this.DetectionSlider.Location = new System.Drawing.Point(64, 646);
            this.DetectionSlider.Name = "DetectionSlider";
            this.DetectionSlider.Size = new System.Drawing.Size(1080, 14);
            this.DetectionSlider.TabIndex = 2;
            this.DetectionSlider.Text = "DetectionSlider";
            this.DetectionSlider.ValueLeft = 380;
            this.DetectionSlider.ValueRight = 395;
            // 
            // ExcitationSlider
            // 
            this.ExcitationSlider.Anchor = System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left;
            this.ExcitationSlider.BackColor = System.Drawing.Color.Transparent;
            this.ExcitationSlider.FillColor = System.Drawing.Color.White;
            this.ExcitationSlider.LimitLower = 470;
            this.ExcitationSlider.LimitUpper = 670;
            this.ExcitationSlider.LineColor = System.Drawing.Color.Black;
            this.ExcitationSlider.LineStrength = 1F;
            this.ExcitationSlider.Location = new System.Drawing.Point(12, 61);
            this.ExcitationSlider.Name = "ExcitationSlider";
            this.ExcitationSlider.Size = new System.Drawing.Size(14, 547);
            this.ExcitationSlider.TabIndex = 1;
            this.ExcitationSlider.Text = "ExcitationSlider";
            this.ExcitationSlider.ValueBottom = 655;
            this.ExcitationSlider.ValueTop = 670;
            // 
            // ralvonoSubControlPanel1
            // 
            this.ralvonoSubControlPanel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right;
            this.ralvonoSubControlPanel1.Caption = "Interactive Parameter Settings";
            this.ralvonoSubControlPanel1.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.CENTERED_TOP;
            this.ralvonoSubControlPanel1.Controls.Add(this.LabelDetectionBandWidthValue);
            this.ralvonoSubControlPanel1.Controls.Add(this.LabelDetectionStepsValue);
            this.ralvonoSubControlPanel1.Controls.Add(this.ButtonReset);
            this.ralvonoSubControlPanel1.Controls.Add(this.TrackBarDetectionSteps);
            this.ralvonoSubControlPanel1.Controls.Add(this.LabelExcitationStepsValue);
            this.ralvonoSubControlPanel1.Controls.Add(this.LabelDetectionSteps);
            this.ralvonoSubControlPanel1.Controls.Add(this.LabelExcitationSteps);
            this.ralvonoSubControlPanel1.Controls.Add(this.LabelDetectionStepSizeValue);
            this.ralvonoSubControlPanel1.Controls.Add(this.TrackBarExcitationSteps);
            this.ralvonoSubControlPanel1.Controls.Add(this.LabelMaximumGapValue);
            this.ralvonoSubControlPanel1.Controls.Add(this.LabelNoOfImages);
            this.ralvonoSubControlPanel1.Controls.Add(this.LabelExcitationStepSizeValue);
            this.ralvonoSubControlPanel1.Controls.Add(this.LabelMinimumGapValue);
            this.ralvonoSubControlPanel1.Controls.Add(this.TwinTriangleSquare);
            this.ralvonoSubControlPanel1.Controls.Add(this.TwinTriangleLeft);
            this.ralvonoSubControlPanel1.Controls.Add(this.LabelNoOfImagesValue);
            this.ralvonoSubControlPanel1.Controls.Add(this.ralvonoLine1);
            this.ralvonoSubControlPanel1.Controls.Add(this.TrackBarMaximumGap);
            this.ralvonoSubControlPanel1.Controls.Add(this.TwinTriangleRight);
            this.ralvonoSubControlPanel1.Controls.Add(this.RadioButtonGeometrySquare);
            this.ralvonoSubControlPanel1.Controls.Add(this.RadioButtonGeometryLeft);
            this.ralvonoSubControlPanel1.Controls.Add(this.RadioButtonGeometryRight);
            this.ralvonoSubControlPanel1.Controls.Add(this.CheckBoxMaximumGap);
            this.ralvonoSubControlPanel1.Controls.Add(this.LabelMinmumGap);
            this.ralvonoSubControlPanel1.Controls.Add(this.TrackBarDetectionStepSize);
            this.ralvonoSubControlPanel1.Controls.Add(this.TrackBarDetectionBandWidth);
            this.ralvonoSubControlPanel1.Controls.Add(this.LabelDetectionStepSize);
            this.ralvonoSubControlPanel1.Controls.Add(this.TrackBarMinimumGap);
            this.ralvonoSubControlPanel1.Controls.Add(this.LabelExcitationStepSize);
            this.ralvonoSubControlPanel1.Controls.Add(this.LabelDetectionBandWidth);
            this.ralvonoSubControlPanel1.Controls.Add(this.TrackBarExcitationStepSize);
            this.ralvonoSubControlPanel1.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.Normal;
            this.ralvonoSubControlPanel1.DockBelowControl = this.GraphicalDefinition;
            this.ralvonoSubControlPanel1.Dragable = false;
            this.ralvonoSubControlPanel1.Expanded = true;
            this.ralvonoSubControlPanel1.RALVONOContextMenu = null;
            this.ralvonoSubControlPanel1.Location = new System.Drawing.Point(28, 671);
            this.ralvonoSubControlPanel1.Name = "ralvonoSubControlPanel1";
            this.ralvonoSubControlPanel1.RowCount = 0;
            this.ralvonoSubControlPanel1.Size = new System.Drawing.Size(1134, 189);
            this.ralvonoSubControlPanel1.TabIndex = 3;
            this.ralvonoSubControlPanel1.Text = "ralvonoSubControlPanel1 [VelmeTro.GUI.RALVONOSubControlPanel], BorderStyle: System.Windows.Forms.BorderStyle.None";
            this.ralvonoSubControlPanel1.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // LabelDetectionBandWidthValue
            // 
            this.LabelDetectionBandWidthValue.BackColor = System.Drawing.Color.Transparent;
            this.LabelDetectionBandWidthValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelDetectionBandWidthValue.BorderVisible = false;
            this.LabelDetectionBandWidthValue.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelDetectionBandWidthValue.RALVONOContextMenu = null;
            this.LabelDetectionBandWidthValue.Location = new System.Drawing.Point(484, 102);
            this.LabelDetectionBandWidthValue.Name = "LabelDetectionBandWidthValue";
            this.LabelDetectionBandWidthValue.Size = new System.Drawing.Size(40, 13);
            this.LabelDetectionBandWidthValue.TabIndex = 14;
            this.LabelDetectionBandWidthValue.Text = "100 nm";
            this.LabelDetectionBandWidthValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelDetectionStepsValue
            // 
            this.LabelDetectionStepsValue.BackColor = System.Drawing.Color.Transparent;
            this.LabelDetectionStepsValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelDetectionStepsValue.BorderVisible = false;
            this.LabelDetectionStepsValue.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelDetectionStepsValue.RALVONOContextMenu = null;
            this.LabelDetectionStepsValue.Location = new System.Drawing.Point(484, 42);
            this.LabelDetectionStepsValue.Name = "LabelDetectionStepsValue";
            this.LabelDetectionStepsValue.Size = new System.Drawing.Size(25, 13);
            this.LabelDetectionStepsValue.TabIndex = 31;
            this.LabelDetectionStepsValue.Text = "100";
            this.LabelDetectionStepsValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TrackBarDetectionSteps
            // 
            this.TrackBarDetectionSteps.AutoSize = false;
            this.TrackBarDetectionSteps.BackColor = System.Drawing.Color.Transparent;
            this.TrackBarDetectionSteps.CursorUser = System.Windows.Forms.Cursors.Default;
            this.TrackBarDetectionSteps.FillColor = System.Drawing.Color.Empty;
            this.TrackBarDetectionSteps.GradientFillColor_1 = System.Drawing.Color.Empty;
            this.TrackBarDetectionSteps.GradientFillColor_2 = System.Drawing.Color.Empty;
            this.TrackBarDetectionSteps.IsSizeable = false;
            this.TrackBarDetectionSteps.RALVONOContextMenu = null;
            this.TrackBarDetectionSteps.Location = new System.Drawing.Point(527, 36);
            this.TrackBarDetectionSteps.Maximum = 100;
            this.TrackBarDetectionSteps.Minimum = 2;
            this.TrackBarDetectionSteps.Name = "TrackBarDetectionSteps";
            this.TrackBarDetectionSteps.RangeHeight = 6;
            this.TrackBarDetectionSteps.RangeLength = 150;
            this.TrackBarDetectionSteps.ShowFocus = true;
            this.TrackBarDetectionSteps.Size = new System.Drawing.Size(200, 24);
            this.TrackBarDetectionSteps.TabIndex = 27;
            this.TrackBarDetectionSteps.TickFrequency = 10;
            this.TrackBarDetectionSteps.TrackerHeight = 10;
            this.TrackBarDetectionSteps.TrackerPos = 10;
            this.TrackBarDetectionSteps.TrackerWidth = 10;
            this.TrackBarDetectionSteps.TransparentBackround = true;
            this.TrackBarDetectionSteps.TransparentRangeBackground = false;
            this.TrackBarDetectionSteps.UpdateFrequency = 20;
            this.TrackBarDetectionSteps.UseOptimalSize = false;
            this.TrackBarDetectionSteps.ValueWithoutEvent = 0;
            // 
            // LabelExcitationStepsValue
            // 
            this.LabelExcitationStepsValue.BackColor = System.Drawing.Color.Transparent;
            this.LabelExcitationStepsValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelExcitationStepsValue.BorderVisible = false;
            this.LabelExcitationStepsValue.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelExcitationStepsValue.RALVONOContextMenu = null;
            this.LabelExcitationStepsValue.Location = new System.Drawing.Point(114, 42);
            this.LabelExcitationStepsValue.Name = "LabelExcitationStepsValue";
            this.LabelExcitationStepsValue.Size = new System.Drawing.Size(25, 13);
            this.LabelExcitationStepsValue.TabIndex = 32;
            this.LabelExcitationStepsValue.Text = "100";
            this.LabelExcitationStepsValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelDetectionSteps
            // 
            this.LabelDetectionSteps.BackColor = System.Drawing.Color.Transparent;
            this.LabelDetectionSteps.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelDetectionSteps.BorderVisible = false;
            this.LabelDetectionSteps.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelDetectionSteps.RALVONOContextMenu = null;
            this.LabelDetectionSteps.Location = new System.Drawing.Point(378, 42);
            this.LabelDetectionSteps.Name = "LabelDetectionSteps";
            this.LabelDetectionSteps.Size = new System.Drawing.Size(106, 13);
            this.LabelDetectionSteps.TabIndex = 29;
            this.LabelDetectionSteps.Text = "Detection Steps:";
            // 
            // LabelExcitationSteps
            // 
            this.LabelExcitationSteps.BackColor = System.Drawing.Color.Transparent;
            this.LabelExcitationSteps.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelExcitationSteps.BorderVisible = false;
            this.LabelExcitationSteps.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelExcitationSteps.RALVONOContextMenu = null;
            this.LabelExcitationSteps.Location = new System.Drawing.Point(20, 42);
            this.LabelExcitationSteps.Name = "LabelExcitationSteps";
            this.LabelExcitationSteps.Size = new System.Drawing.Size(94, 13);
            this.LabelExcitationSteps.TabIndex = 30;
            this.LabelExcitationSteps.Text = "Excitation Steps:";
            // 
            // LabelDetectionStepSizeValue
            // 
            this.LabelDetectionStepSizeValue.BackColor = System.Drawing.Color.Transparent;
            this.LabelDetectionStepSizeValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelDetectionStepSizeValue.BorderVisible = false;
            this.LabelDetectionStepSizeValue.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelDetectionStepSizeValue.RALVONOContextMenu = null;
            this.LabelDetectionStepSizeValue.Location = new System.Drawing.Point(484, 72);
            this.LabelDetectionStepSizeValue.Name = "LabelDetectionStepSizeValue";
            this.LabelDetectionStepSizeValue.Size = new System.Drawing.Size(40, 13);
            this.LabelDetectionStepSizeValue.TabIndex = 17;
            this.LabelDetectionStepSizeValue.Text = "100 nm";
            this.LabelDetectionStepSizeValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TrackBarExcitationSteps
            // 
            this.TrackBarExcitationSteps.AutoSize = false;
            this.TrackBarExcitationSteps.BackColor = System.Drawing.Color.Transparent;
            this.TrackBarExcitationSteps.CursorUser = System.Windows.Forms.Cursors.Default;
            this.TrackBarExcitationSteps.FillColor = System.Drawing.Color.Empty;
            this.TrackBarExcitationSteps.GradientFillColor_1 = System.Drawing.Color.Empty;
            this.TrackBarExcitationSteps.GradientFillColor_2 = System.Drawing.Color.Empty;
            this.TrackBarExcitationSteps.IsSizeable = false;
            this.TrackBarExcitationSteps.RALVONOContextMenu = null;
            this.TrackBarExcitationSteps.Location = new System.Drawing.Point(157, 36);
            this.TrackBarExcitationSteps.Maximum = 100;
            this.TrackBarExcitationSteps.Minimum = 2;
            this.TrackBarExcitationSteps.Name = "TrackBarExcitationSteps";
            this.TrackBarExcitationSteps.RangeHeight = 6;
            this.TrackBarExcitationSteps.RangeLength = 150;
            this.TrackBarExcitationSteps.ShowFocus = true;
            this.TrackBarExcitationSteps.Size = new System.Drawing.Size(200, 24);
            this.TrackBarExcitationSteps.TabIndex = 28;
            this.TrackBarExcitationSteps.TickFrequency = 10;
            this.TrackBarExcitationSteps.TrackerHeight = 10;
            this.TrackBarExcitationSteps.TrackerPos = 10;
            this.TrackBarExcitationSteps.TrackerWidth = 10;
            this.TrackBarExcitationSteps.TransparentBackround = true;
            this.TrackBarExcitationSteps.TransparentRangeBackground = false;
            this.TrackBarExcitationSteps.UpdateFrequency = 20;
            this.TrackBarExcitationSteps.UseOptimalSize = false;
            this.TrackBarExcitationSteps.ValueWithoutEvent = 0;
            // 
            // LabelMaximumGapValue
            // 
            this.LabelMaximumGapValue.BackColor = System.Drawing.Color.Transparent;
            this.LabelMaximumGapValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelMaximumGapValue.BorderVisible = false;
            this.LabelMaximumGapValue.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelMaximumGapValue.RALVONOContextMenu = null;
            this.LabelMaximumGapValue.Location = new System.Drawing.Point(863, 72);
            this.LabelMaximumGapValue.Name = "LabelMaximumGapValue";
            this.LabelMaximumGapValue.Size = new System.Drawing.Size(40, 13);
            this.LabelMaximumGapValue.TabIndex = 11;
            this.LabelMaximumGapValue.Text = "100 nm";
            this.LabelMaximumGapValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelNoOfImages
            // 
            this.LabelNoOfImages.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left;
            this.LabelNoOfImages.AutoSize = true;
            this.LabelNoOfImages.BackColor = System.Drawing.Color.Transparent;
            this.LabelNoOfImages.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelNoOfImages.BorderVisible = false;
            this.LabelNoOfImages.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelNoOfImages.RALVONOContextMenu = null;
            this.LabelNoOfImages.Location = new System.Drawing.Point(536, 155);
            this.LabelNoOfImages.Name = "LabelNoOfImages";
            this.LabelNoOfImages.Size = new System.Drawing.Size(128, 13);
            this.LabelNoOfImages.TabIndex = 25;
            this.LabelNoOfImages.Text = "Number of images to scan:";
            // 
            // LabelExcitationStepSizeValue
            // 
            this.LabelExcitationStepSizeValue.BackColor = System.Drawing.Color.Transparent;
            this.LabelExcitationStepSizeValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelExcitationStepSizeValue.BorderVisible = false;
            this.LabelExcitationStepSizeValue.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelExcitationStepSizeValue.RALVONOContextMenu = null;
            this.LabelExcitationStepSizeValue.Location = new System.Drawing.Point(114, 69);
            this.LabelExcitationStepSizeValue.Name = "LabelExcitationStepSizeValue";
            this.LabelExcitationStepSizeValue.Size = new System.Drawing.Size(40, 13);
            this.LabelExcitationStepSizeValue.TabIndex = 5;
            this.LabelExcitationStepSizeValue.Text = "100 nm";
            this.LabelExcitationStepSizeValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelMinimumGapValue
            // 
            this.LabelMinimumGapValue.BackColor = System.Drawing.Color.Transparent;
            this.LabelMinimumGapValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelMinimumGapValue.BorderVisible = false;
            this.LabelMinimumGapValue.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelMinimumGapValue.RALVONOContextMenu = null;
            this.LabelMinimumGapValue.Location = new System.Drawing.Point(863, 42);
            this.LabelMinimumGapValue.Name = "LabelMinimumGapValue";
            this.LabelMinimumGapValue.Size = new System.Drawing.Size(40, 13);
            this.LabelMinimumGapValue.TabIndex = 8;
            this.LabelMinimumGapValue.Text = "100 nm";
            this.LabelMinimumGapValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TwinTriangleSquare
            // 
            this.TwinTriangleSquare.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left;
            this.TwinTriangleSquare.BackColor = System.Drawing.Color.Transparent;
            this.TwinTriangleSquare.ForeColor = System.Drawing.Color.Black;
            this.TwinTriangleSquare.Location = new System.Drawing.Point(319, 149);
            this.TwinTriangleSquare.Name = "TwinTriangleSquare";
            this.TwinTriangleSquare.Size = new System.Drawing.Size(38, 25);
            this.TwinTriangleSquare.TabIndex = 24;
            this.TwinTriangleSquare.TriangleOneColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TwinTriangleSquare.TriangleTwoColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            // 
            // TwinTriangleLeft
            // 
            this.TwinTriangleLeft.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left;
            this.TwinTriangleLeft.BackColor = System.Drawing.Color.Transparent;
            this.TwinTriangleLeft.Location = new System.Drawing.Point(192, 150);
            this.TwinTriangleLeft.Name = "TwinTriangleLeft";
            this.TwinTriangleLeft.Size = new System.Drawing.Size(38, 25);
            this.TwinTriangleLeft.TabIndex = 22;
            this.TwinTriangleLeft.TriangleOneColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TwinTriangleLeft.TriangleTwoColor = System.Drawing.Color.Transparent;
            // 
            // LabelNoOfImagesValue
            // 
            this.LabelNoOfImagesValue.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left;
            this.LabelNoOfImagesValue.BackColor = System.Drawing.Color.Transparent;
            this.LabelNoOfImagesValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelNoOfImagesValue.BorderVisible = false;
            this.LabelNoOfImagesValue.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelNoOfImagesValue.RALVONOContextMenu = null;
            this.LabelNoOfImagesValue.Location = new System.Drawing.Point(664, 155);
            this.LabelNoOfImagesValue.Name = "LabelNoOfImagesValue";
            this.LabelNoOfImagesValue.Size = new System.Drawing.Size(31, 13);
            this.LabelNoOfImagesValue.TabIndex = 26;
            this.LabelNoOfImagesValue.Text = "1000";
            this.LabelNoOfImagesValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ralvonoLine1
            // 
            this.ralvonoLine1.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right;
            this.ralvonoLine1.BackColor = System.Drawing.Color.Transparent;
            this.ralvonoLine1.LineColor = System.Drawing.Color.Black;
            this.ralvonoLine1.LineStrength = 2F;
            this.ralvonoLine1.Location = new System.Drawing.Point(10, 138);
            this.ralvonoLine1.Name = "ralvonoLine1";
            this.ralvonoLine1.Size = new System.Drawing.Size(1112, 9);
            this.ralvonoLine1.TabIndex = 18;
            this.ralvonoLine1.Text = "ralvonoLine1";
            // 
            // TrackBarMaximumGap
            // 
            this.TrackBarMaximumGap.AutoSize = false;
            this.TrackBarMaximumGap.BackColor = System.Drawing.Color.Transparent;
            this.TrackBarMaximumGap.CursorUser = System.Windows.Forms.Cursors.Default;
            this.TrackBarMaximumGap.FillColor = System.Drawing.Color.Empty;
            this.TrackBarMaximumGap.GradientFillColor_1 = System.Drawing.Color.Empty;
            this.TrackBarMaximumGap.GradientFillColor_2 = System.Drawing.Color.Empty;
            this.TrackBarMaximumGap.IsSizeable = false;
            this.TrackBarMaximumGap.RALVONOContextMenu = null;
            this.TrackBarMaximumGap.Location = new System.Drawing.Point(903, 66);
            this.TrackBarMaximumGap.Maximum = 300;
            this.TrackBarMaximumGap.Minimum = 1;
            this.TrackBarMaximumGap.Name = "TrackBarMaximumGap";
            this.TrackBarMaximumGap.RangeHeight = 6;
            this.TrackBarMaximumGap.RangeLength = 150;
            this.TrackBarMaximumGap.ShowFocus = true;
            this.TrackBarMaximumGap.Size = new System.Drawing.Size(218, 24);
            this.TrackBarMaximumGap.TabIndex = 12;
            this.TrackBarMaximumGap.TickFrequency = 300;
            this.TrackBarMaximumGap.TrackerHeight = 10;
            this.TrackBarMaximumGap.TrackerPos = 10;
            this.TrackBarMaximumGap.TrackerWidth = 10;
            this.TrackBarMaximumGap.TransparentBackround = true;
            this.TrackBarMaximumGap.TransparentRangeBackground = false;
            this.TrackBarMaximumGap.UpdateFrequency = 10;
            this.TrackBarMaximumGap.UseOptimalSize = false;
            this.TrackBarMaximumGap.ValueWithoutEvent = 0;
            // 
            // TwinTriangleRight
            // 
            this.TwinTriangleRight.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left;
            this.TwinTriangleRight.BackColor = System.Drawing.Color.Transparent;
            this.TwinTriangleRight.Location = new System.Drawing.Point(53, 150);
            this.TwinTriangleRight.Name = "TwinTriangleRight";
            this.TwinTriangleRight.Size = new System.Drawing.Size(38, 25);
            this.TwinTriangleRight.TabIndex = 20;
            this.TwinTriangleRight.TriangleOneColor = System.Drawing.Color.Transparent;
            this.TwinTriangleRight.TriangleTwoColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            // 
            // RadioButtonGeometrySquare
            // 
            this.RadioButtonGeometrySquare.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left;
            this.RadioButtonGeometrySquare.BackColor = System.Drawing.Color.Transparent;
            this.RadioButtonGeometrySquare.Font = new System.Drawing.Font("UniversCond", 8F);
            this.RadioButtonGeometrySquare.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.RadioButtonGeometrySquare.RALVONOContextMenu = null;
            this.RadioButtonGeometrySquare.Location = new System.Drawing.Point(289, 150);
            this.RadioButtonGeometrySquare.Name = "RadioButtonGeometrySquare";
            this.RadioButtonGeometrySquare.Size = new System.Drawing.Size(30, 23);
            this.RadioButtonGeometrySquare.TabIndex = 23;
            this.RadioButtonGeometrySquare.TabStop = true;
            this.RadioButtonGeometrySquare.UseVisualStyleBackColor = true;
            // 
            // RadioButtonGeometryLeft
            // 
            this.RadioButtonGeometryLeft.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left;
            this.RadioButtonGeometryLeft.BackColor = System.Drawing.Color.Transparent;
            this.RadioButtonGeometryLeft.Font = new System.Drawing.Font("UniversCond", 8F);
            this.RadioButtonGeometryLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.RadioButtonGeometryLeft.RALVONOContextMenu = null;
            this.RadioButtonGeometryLeft.Location = new System.Drawing.Point(162, 151);
            this.RadioButtonGeometryLeft.Name = "RadioButtonGeometryLeft";
            this.RadioButtonGeometryLeft.Size = new System.Drawing.Size(30, 23);
            this.RadioButtonGeometryLeft.TabIndex = 21;
            this.RadioButtonGeometryLeft.TabStop = true;
            this.RadioButtonGeometryLeft.UseVisualStyleBackColor = true;
            // 
            // RadioButtonGeometryRight
            // 
            this.RadioButtonGeometryRight.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left;
            this.RadioButtonGeometryRight.BackColor = System.Drawing.Color.Transparent;
            this.RadioButtonGeometryRight.Font = new System.Drawing.Font("UniversCond", 8F);
            this.RadioButtonGeometryRight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.RadioButtonGeometryRight.RALVONOContextMenu = null;
            this.RadioButtonGeometryRight.Location = new System.Drawing.Point(23, 151);
            this.RadioButtonGeometryRight.Name = "RadioButtonGeometryRight";
            this.RadioButtonGeometryRight.Size = new System.Drawing.Size(30, 23);
            this.RadioButtonGeometryRight.TabIndex = 19;
            this.RadioButtonGeometryRight.TabStop = true;
            this.RadioButtonGeometryRight.Tag = "";
            this.RadioButtonGeometryRight.UseVisualStyleBackColor = true;
            // 
            // CheckBoxMaximumGap
            // 
            this.CheckBoxMaximumGap.BackColor = System.Drawing.Color.Transparent;
            this.CheckBoxMaximumGap.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxMaximumGap.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.CheckBoxMaximumGap.RALVONOContextMenu = null;
            this.CheckBoxMaximumGap.Location = new System.Drawing.Point(748, 68);
            this.CheckBoxMaximumGap.Name = "CheckBoxMaximumGap";
            this.CheckBoxMaximumGap.Size = new System.Drawing.Size(115, 21);
            this.CheckBoxMaximumGap.TabIndex = 10;
            this.CheckBoxMaximumGap.Text = "max.-Distance";
            this.CheckBoxMaximumGap.UseVisualStyleBackColor = true;
            // 
            // LabelMinmumGap
            // 
            this.LabelMinmumGap.AutoSize = true;
            this.LabelMinmumGap.BackColor = System.Drawing.Color.Transparent;
            this.LabelMinmumGap.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelMinmumGap.BorderVisible = false;
            this.LabelMinmumGap.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelMinmumGap.RALVONOContextMenu = null;
            this.LabelMinmumGap.Location = new System.Drawing.Point(748, 42);
            this.LabelMinmumGap.Name = "LabelMinmumGap";
            this.LabelMinmumGap.Size = new System.Drawing.Size(71, 13);
            this.LabelMinmumGap.TabIndex = 7;
            this.LabelMinmumGap.Text = "Minimum Gap:";
            // 
            // TrackBarDetectionStepSize
            // 
            this.TrackBarDetectionStepSize.AutoSize = false;
            this.TrackBarDetectionStepSize.BackColor = System.Drawing.Color.Transparent;
            this.TrackBarDetectionStepSize.CursorUser = System.Windows.Forms.Cursors.Default;
            this.TrackBarDetectionStepSize.FillColor = System.Drawing.Color.Empty;
            this.TrackBarDetectionStepSize.GradientFillColor_1 = System.Drawing.Color.Empty;
            this.TrackBarDetectionStepSize.GradientFillColor_2 = System.Drawing.Color.Empty;
            this.TrackBarDetectionStepSize.IsSizeable = false;
            this.TrackBarDetectionStepSize.RALVONOContextMenu = null;
            this.TrackBarDetectionStepSize.Location = new System.Drawing.Point(527, 66);
            this.TrackBarDetectionStepSize.Maximum = 200;
            this.TrackBarDetectionStepSize.Minimum = 1;
            this.TrackBarDetectionStepSize.Name = "TrackBarDetectionStepSize";
            this.TrackBarDetectionStepSize.RangeHeight = 6;
            this.TrackBarDetectionStepSize.RangeLength = 150;
            this.TrackBarDetectionStepSize.ShowFocus = true;
            this.TrackBarDetectionStepSize.Size = new System.Drawing.Size(200, 24);
            this.TrackBarDetectionStepSize.TabIndex = 18;
            this.TrackBarDetectionStepSize.TickFrequency = 200;
            this.TrackBarDetectionStepSize.TrackerHeight = 10;
            this.TrackBarDetectionStepSize.TrackerPos = 10;
            this.TrackBarDetectionStepSize.TrackerWidth = 10;
            this.TrackBarDetectionStepSize.TransparentBackround = true;
            this.TrackBarDetectionStepSize.TransparentRangeBackground = false;
            this.TrackBarDetectionStepSize.UpdateFrequency = 10;
            this.TrackBarDetectionStepSize.UseOptimalSize = false;
            this.TrackBarDetectionStepSize.ValueWithoutEvent = 0;
            // 
            // TrackBarDetectionBandWidth
            // 
            this.TrackBarDetectionBandWidth.AutoSize = false;
            this.TrackBarDetectionBandWidth.BackColor = System.Drawing.Color.Transparent;
            this.TrackBarDetectionBandWidth.CursorUser = System.Windows.Forms.Cursors.Default;
            this.TrackBarDetectionBandWidth.FillColor = System.Drawing.Color.Empty;
            this.TrackBarDetectionBandWidth.GradientFillColor_1 = System.Drawing.Color.Empty;
            this.TrackBarDetectionBandWidth.GradientFillColor_2 = System.Drawing.Color.Empty;
            this.TrackBarDetectionBandWidth.IsSizeable = false;
            this.TrackBarDetectionBandWidth.RALVONOContextMenu = null;
            this.TrackBarDetectionBandWidth.Location = new System.Drawing.Point(527, 96);
            this.TrackBarDetectionBandWidth.Maximum = 200;
            this.TrackBarDetectionBandWidth.Minimum = 1;
            this.TrackBarDetectionBandWidth.Name = "TrackBarDetectionBandWidth";
            this.TrackBarDetectionBandWidth.RangeHeight = 6;
            this.TrackBarDetectionBandWidth.RangeLength = 150;
            this.TrackBarDetectionBandWidth.ShowFocus = true;
            this.TrackBarDetectionBandWidth.Size = new System.Drawing.Size(200, 24);
            this.TrackBarDetectionBandWidth.TabIndex = 15;
            this.TrackBarDetectionBandWidth.TickFrequency = 200;
            this.TrackBarDetectionBandWidth.TrackerHeight = 10;
            this.TrackBarDetectionBandWidth.TrackerPos = 10;
            this.TrackBarDetectionBandWidth.TrackerWidth = 10;
            this.TrackBarDetectionBandWidth.TransparentBackround = true;
            this.TrackBarDetectionBandWidth.TransparentRangeBackground = false;
            this.TrackBarDetectionBandWidth.UpdateFrequency = 10;
            this.TrackBarDetectionBandWidth.UseOptimalSize = false;
            this.TrackBarDetectionBandWidth.ValueWithoutEvent = 0;
            // 
            // LabelDetectionStepSize
            // 
            this.LabelDetectionStepSize.BackColor = System.Drawing.Color.Transparent;
            this.LabelDetectionStepSize.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelDetectionStepSize.BorderVisible = false;
            this.LabelDetectionStepSize.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelDetectionStepSize.RALVONOContextMenu = null;
            this.LabelDetectionStepSize.Location = new System.Drawing.Point(378, 72);
            this.LabelDetectionStepSize.Name = "LabelDetectionStepSize";
            this.LabelDetectionStepSize.Size = new System.Drawing.Size(106, 13);
            this.LabelDetectionStepSize.TabIndex = 16;
            this.LabelDetectionStepSize.Text = "Detection Stepsize:";
            // 
            // TrackBarMinimumGap
            // 
            this.TrackBarMinimumGap.AutoSize = false;
            this.TrackBarMinimumGap.BackColor = System.Drawing.Color.Transparent;
            this.TrackBarMinimumGap.CursorUser = System.Windows.Forms.Cursors.Default;
            this.TrackBarMinimumGap.FillColor = System.Drawing.Color.Empty;
            this.TrackBarMinimumGap.GradientFillColor_1 = System.Drawing.Color.Empty;
            this.TrackBarMinimumGap.GradientFillColor_2 = System.Drawing.Color.Empty;
            this.TrackBarMinimumGap.IsSizeable = false;
            this.TrackBarMinimumGap.RALVONOContextMenu = null;
            this.TrackBarMinimumGap.Location = new System.Drawing.Point(903, 36);
            this.TrackBarMinimumGap.Maximum = 100;
            this.TrackBarMinimumGap.Minimum = 0;
            this.TrackBarMinimumGap.Name = "TrackBarMinimumGap";
            this.TrackBarMinimumGap.RangeHeight = 6;
            this.TrackBarMinimumGap.RangeLength = 150;
            this.TrackBarMinimumGap.ShowFocus = true;
            this.TrackBarMinimumGap.Size = new System.Drawing.Size(218, 24);
            this.TrackBarMinimumGap.TabIndex = 9;
            this.TrackBarMinimumGap.TickFrequency = 100;
            this.TrackBarMinimumGap.TrackerHeight = 10;
            this.TrackBarMinimumGap.TrackerPos = 10;
            this.TrackBarMinimumGap.TrackerWidth = 10;
            this.TrackBarMinimumGap.TransparentBackround = true;
            this.TrackBarMinimumGap.TransparentRangeBackground = false;
            this.TrackBarMinimumGap.UpdateFrequency = 10;
            this.TrackBarMinimumGap.UseOptimalSize = false;
            this.TrackBarMinimumGap.ValueWithoutEvent = 0;
            // 
            // LabelExcitationStepSize
            // 
            this.LabelExcitationStepSize.BackColor = System.Drawing.Color.Transparent;
            this.LabelExcitationStepSize.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelExcitationStepSize.BorderVisible = false;
            this.LabelExcitationStepSize.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelExcitationStepSize.RALVONOContextMenu = null;
            this.LabelExcitationStepSize.Location = new System.Drawing.Point(20, 69);
            this.LabelExcitationStepSize.Name = "LabelExcitationStepSize";
            this.LabelExcitationStepSize.Size = new System.Drawing.Size(94, 13);
            this.LabelExcitationStepSize.TabIndex = 4;
            this.LabelExcitationStepSize.Text = "Excitation Stepsize:";
            // 
            // LabelDetectionBandWidth
            // 
            this.LabelDetectionBandWidth.BackColor = System.Drawing.Color.Transparent;
            this.LabelDetectionBandWidth.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelDetectionBandWidth.BorderVisible = false;
            this.LabelDetectionBandWidth.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelDetectionBandWidth.RALVONOContextMenu = null;
            this.LabelDetectionBandWidth.Location = new System.Drawing.Point(378, 102);
            this.LabelDetectionBandWidth.Name = "LabelDetectionBandWidth";
            this.LabelDetectionBandWidth.Size = new System.Drawing.Size(106, 13);
            this.LabelDetectionBandWidth.TabIndex = 13;
            this.LabelDetectionBandWidth.Text = "Detection Bandwidth:";
            // 
            // TrackBarExcitationStepSize
            // 
            this.TrackBarExcitationStepSize.AutoSize = false;
            this.TrackBarExcitationStepSize.BackColor = System.Drawing.Color.Transparent;
            this.TrackBarExcitationStepSize.CursorUser = System.Windows.Forms.Cursors.Default;
            this.TrackBarExcitationStepSize.FillColor = System.Drawing.Color.Empty;
            this.TrackBarExcitationStepSize.GradientFillColor_1 = System.Drawing.Color.Empty;
            this.TrackBarExcitationStepSize.GradientFillColor_2 = System.Drawing.Color.Empty;
            this.TrackBarExcitationStepSize.IsSizeable = false;
            this.TrackBarExcitationStepSize.RALVONOContextMenu = null;
            this.TrackBarExcitationStepSize.Location = new System.Drawing.Point(157, 66);
            this.TrackBarExcitationStepSize.Maximum = 100;
            this.TrackBarExcitationStepSize.Minimum = 1;
            this.TrackBarExcitationStepSize.Name = "TrackBarExcitationStepSize";
            this.TrackBarExcitationStepSize.RangeHeight = 6;
            this.TrackBarExcitationStepSize.RangeLength = 150;
            this.TrackBarExcitationStepSize.ShowFocus = true;
            this.TrackBarExcitationStepSize.Size = new System.Drawing.Size(200, 24);
            this.TrackBarExcitationStepSize.TabIndex = 6;
            this.TrackBarExcitationStepSize.TickFrequency = 100;
            this.TrackBarExcitationStepSize.TrackerHeight = 10;
            this.TrackBarExcitationStepSize.TrackerPos = 10;
            this.TrackBarExcitationStepSize.TrackerWidth = 10;
            this.TrackBarExcitationStepSize.TransparentBackround = true;
            this.TrackBarExcitationStepSize.TransparentRangeBackground = false;
            this.TrackBarExcitationStepSize.UpdateFrequency = 10;
            this.TrackBarExcitationStepSize.UseOptimalSize = false;
            this.TrackBarExcitationStepSize.ValueWithoutEvent = 0;
            // 
            // ButtonReset
            // 
            this.ButtonReset.BackColor = System.Drawing.Color.Transparent;
            this.ButtonReset.CornerType = VelmeTro.GUI.RoundedCorner.Small;
            this.ButtonReset.FixAlignment = true;
            this.ButtonReset.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.ButtonReset.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ButtonReset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ButtonReset.RALVONOContextMenu = null;
            this.ButtonReset.Location = new System.Drawing.Point(903, 150);
            this.ButtonReset.Name = "ButtonReset";
            this.ButtonReset.SecondTextLine = "";
            this.ButtonReset.Size = new System.Drawing.Size(151, 25);
            this.ButtonReset.TabIndex = 33;
            this.ButtonReset.Text = "Reset Values to Default";
            this.ButtonReset.UseVisualStyleBackColor = true;
            this.ButtonReset.Valid = false;
            // 
            // ModuleGraphicalDefinitionDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1188, 883);
            this.Controls.Add(this.ExcitationSlider);
            this.Controls.Add(this.DetectionSlider);
            this.Controls.Add(this.GraphicalDefinition);
            this.Controls.Add(this.ralvonoSubControlPanel1);
            this.HelpIcon = true;
            this.MinimumSize = new System.Drawing.Size(1188, 800);
            this.Name = "ModuleGraphicalDefinitionDesigner";
            this.Text = "Graphical Definition";
            this.TopMost = true;
            this.Controls.SetChildIndex(this.ralvonoSubControlPanel1, 0);
            this.Controls.SetChildIndex(this.GraphicalDefinition, 0);
            this.Controls.SetChildIndex(this.DetectionSlider, 0);
            this.Controls.SetChildIndex(this.ExcitationSlider, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
            this.ralvonoSubControlPanel1.ResumeLayout(false);
            this.ralvonoSubControlPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarDetectionSteps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarExcitationSteps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarMaximumGap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarDetectionStepSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarDetectionBandWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarMinimumGap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarExcitationStepSize)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
