/*
 * Builds a user control holding one panel of particle detection inputs, starting collapsed: an
 * integer detection threshold, an integer events-per-image field, a decimal pixel size in nm, two
 * checkboxes and two range validators. The constructor stores each new instance in a static field
 * that the static accessor returns.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.Drawing;


namespace LASAF.GISTWizard
{
    /// <summary>
    /// Panel with the particle detection settings.
    /// </summary>
    public class GISTDetectionSettings : System.Windows.Forms.UserControl
    {
        //!Singleton instance
        private static GISTDetectionSettings _Instance;

        #region Designer generated code
        private System.ComponentModel.IContainer components;
        #endregion

        public VelmeTro.GUI.LMSControlPanel ControlPanel;
        protected VelmeTro.GUI.LMSCheckBox CheckBoxMarkLocalizedEvents;
		protected VelmeTro.GUI.LMSCheckBox CheckBoxAutoEventControl;
        protected VelmeTro.GUI.RALVONOTextBox textboxDetectionThreshold;
        protected VelmeTro.GUI.RALVONOTextBox TextBoxEventsPerImage;
        protected VelmeTro.GUI.RALVONOTextBox TextBoxPixelSize;
        protected VelmeTro.GUI.LMSLabel LabelEventsPerImage;
		protected VelmeTro.GUI.LMSLabel LabelDetctThres;
        protected VelmeTro.GUI.LMSLabel LabelPhotPerPix;
        protected VelmeTro.GUI.LMSLabel LabelPixelSize;
        protected VelmeTro.GUI.LMSLabel LabelnmUnit;
        protected VelmeTro.Drawing.LMSLine lmsLineSeparator;
        /// <summary>
        /// InitializeComponent sets its upper bound to 200; RangeFrameCorrelation's is 1, shown in
        /// percent units.
        /// </summary>
        public VelmeTro.GUI.LMSRangeValidator RangeEventsPerFrame;
        public VelmeTro.GUI.LMSRangeValidator RangeFrameCorrelation;

        public GISTDetectionSettings()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Overwrites any earlier instance, so Instance returns the most recently constructed
            // panel, or null before the first construction.
            _Instance = this;

		}

        public static GISTDetectionSettings Instance
        {
            get
            {
                return _Instance;
            }

        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components, so this check keeps Dispose from
				// throwing on null.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.ControlPanel = new VelmeTro.GUI.LMSControlPanel();
            this.lmsLineSeparator = new VelmeTro.Drawing.LMSLine();
            this.LabelPixelSize = new VelmeTro.GUI.LMSLabel();
            this.textboxDetectionThreshold = new VelmeTro.GUI.RALVONOTextBox();
            this.TextBoxPixelSize = new VelmeTro.GUI.RALVONOTextBox();
            this.LabelnmUnit = new VelmeTro.GUI.LMSLabel();
            this.LabelPhotPerPix = new VelmeTro.GUI.LMSLabel();
            this.TextBoxEventsPerImage = new VelmeTro.GUI.RALVONOTextBox();
            this.RangeEventsPerFrame = new VelmeTro.GUI.LMSRangeValidator();
            this.LabelDetctThres = new VelmeTro.GUI.LMSLabel();
            this.RangeFrameCorrelation = new VelmeTro.GUI.LMSRangeValidator();
            this.LabelEventsPerImage = new VelmeTro.GUI.LMSLabel();
            this.CheckBoxAutoEventControl = new VelmeTro.GUI.LMSCheckBox();
            this.CheckBoxMarkLocalizedEvents = new VelmeTro.GUI.LMSCheckBox();
            this.ControlPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ControlPanel
            // 
            this.ControlPanel.Animation = true;
            this.ControlPanel.BackColor = System.Drawing.Color.Transparent;
            this.ControlPanel.CaptionAsLink = false;
            this.ControlPanel.CaptionLine = true;
            this.ControlPanel.Controls.Add(this.lmsLineSeparator);
            this.ControlPanel.Controls.Add(this.LabelPixelSize);
            this.ControlPanel.Controls.Add(this.textboxDetectionThreshold);
            this.ControlPanel.Controls.Add(this.TextBoxPixelSize);
            this.ControlPanel.Controls.Add(this.LabelnmUnit);
            this.ControlPanel.Controls.Add(this.LabelPhotPerPix);
            this.ControlPanel.Controls.Add(this.TextBoxEventsPerImage);
            this.ControlPanel.Controls.Add(this.RangeEventsPerFrame);
            this.ControlPanel.Controls.Add(this.LabelDetctThres);
            this.ControlPanel.Controls.Add(this.RangeFrameCorrelation);
            this.ControlPanel.Controls.Add(this.LabelEventsPerImage);
            this.ControlPanel.Controls.Add(this.CheckBoxAutoEventControl);
            this.ControlPanel.Controls.Add(this.CheckBoxMarkLocalizedEvents);
            this.ControlPanel.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.ControlPanel.CustomBackColor = System.Drawing.Color.Transparent;
            this.ControlPanel.ExtendedHeight = 247;
            this.ControlPanel.Floating = false;
            this.ControlPanel.FloatingState = false;
            this.ControlPanel.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ControlPanel.HelpIcon = false;
            this.ControlPanel.LMSContextMenu = null;
            this.ControlPanel.Location = new System.Drawing.Point(0, 3);
            this.ControlPanel.MdiParent = null;
            this.ControlPanel.Name = "ControlPanel";
            this.ControlPanel.Opacity = 0D;
            this.ControlPanel.Owner = null;
            this.ControlPanel.PanelState = VelmeTro.GUI.ControlPanelState.Collapsed;
            this.ControlPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Office2007;
            this.ControlPanel.ShowInTaskbar = false;
            this.ControlPanel.Size = new System.Drawing.Size(297, 247);
            this.ControlPanel.Steps = 6;
            this.ControlPanel.TabIndex = 0;
            this.ControlPanel.Text = "Particle Detection Settings";
            this.ControlPanel.TopMost = false;
            this.ControlPanel.TransparentBackColorForce = false;
            this.ControlPanel.UseBackColor = false;
            // 
            // lmsLineSeparator
            // 
            this.lmsLineSeparator.BackColor = System.Drawing.Color.Transparent;
            this.lmsLineSeparator.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLineSeparator.LineStrength = 1;
            this.lmsLineSeparator.Location = new System.Drawing.Point(10, 202);
            this.lmsLineSeparator.Margin = new System.Windows.Forms.Padding(0);
            this.lmsLineSeparator.Name = "lmsLineSeparator";
            this.lmsLineSeparator.Size = new System.Drawing.Size(277, 10);
            this.lmsLineSeparator.TabIndex = 29;
            // 
            // LabelPixelSize
            // 
            this.LabelPixelSize.AutoSize = true;
            this.LabelPixelSize.BackColor = System.Drawing.Color.Transparent;
            this.LabelPixelSize.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelPixelSize.BorderVisible = false;
            this.LabelPixelSize.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelPixelSize.LMSContextMenu = null;
            this.LabelPixelSize.Location = new System.Drawing.Point(13, 218);
            this.LabelPixelSize.Name = "LabelPixelSize";
            this.LabelPixelSize.Size = new System.Drawing.Size(91, 13);
            this.LabelPixelSize.TabIndex = 27;
            this.LabelPixelSize.Text = "Pixel Size in Image:";
            // 
            // textboxDetectionThreshold
            // 
            this.textboxDetectionThreshold.AutoSubmit = false;
            this.textboxDetectionThreshold.BackColor = System.Drawing.Color.White;
            this.textboxDetectionThreshold.Border = true;
            this.textboxDetectionThreshold.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.textboxDetectionThreshold.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.textboxDetectionThreshold.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textboxDetectionThreshold.ColorSignalIfSubmitted = true;
            this.textboxDetectionThreshold.Font = new System.Drawing.Font("Arial", 8F);
            this.textboxDetectionThreshold.ForeColor = System.Drawing.Color.Black;
            this.textboxDetectionThreshold.IsDoubleDigit = false;
            this.textboxDetectionThreshold.IsIntDigit = true;
            this.textboxDetectionThreshold.LMSContextMenu = null;
            this.textboxDetectionThreshold.Location = new System.Drawing.Point(138, 31);
            this.textboxDetectionThreshold.Name = "textboxDetectionThreshold";
            this.textboxDetectionThreshold.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.textboxDetectionThreshold.SignalInterval = 100;
            this.textboxDetectionThreshold.Size = new System.Drawing.Size(53, 20);
            this.textboxDetectionThreshold.SubmitInterval = 2000;
            this.textboxDetectionThreshold.SubmitTextOnLostFocus = true;
            this.textboxDetectionThreshold.TabIndex = 22;
            this.textboxDetectionThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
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
            this.TextBoxPixelSize.Location = new System.Drawing.Point(138, 216);
            this.TextBoxPixelSize.Name = "TextBoxPixelSize";
            this.TextBoxPixelSize.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxPixelSize.SignalInterval = 100;
            this.TextBoxPixelSize.Size = new System.Drawing.Size(100, 20);
            this.TextBoxPixelSize.SubmitInterval = 2000;
            this.TextBoxPixelSize.SubmitTextOnLostFocus = true;
            this.TextBoxPixelSize.TabIndex = 26;
            this.TextBoxPixelSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelnmUnit
            // 
            this.LabelnmUnit.AutoSize = true;
            this.LabelnmUnit.BackColor = System.Drawing.Color.Transparent;
            this.LabelnmUnit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelnmUnit.BorderVisible = false;
            this.LabelnmUnit.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelnmUnit.LMSContextMenu = null;
            this.LabelnmUnit.Location = new System.Drawing.Point(244, 218);
            this.LabelnmUnit.Name = "LabelnmUnit";
            this.LabelnmUnit.Size = new System.Drawing.Size(21, 13);
            this.LabelnmUnit.TabIndex = 28;
            this.LabelnmUnit.Text = "nm";
            // 
            // LabelPhotPerPix
            // 
            this.LabelPhotPerPix.BackColor = System.Drawing.Color.Transparent;
            this.LabelPhotPerPix.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelPhotPerPix.BorderVisible = false;
            this.LabelPhotPerPix.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelPhotPerPix.LMSContextMenu = null;
            this.LabelPhotPerPix.Location = new System.Drawing.Point(197, 33);
            this.LabelPhotPerPix.Name = "LabelPhotPerPix";
            this.LabelPhotPerPix.Size = new System.Drawing.Size(86, 22);
            this.LabelPhotPerPix.TabIndex = 23;
            this.LabelPhotPerPix.Text = "photons / pixel";
            // 
            // TextBoxEventsPerImage
            // 
            this.TextBoxEventsPerImage.AutoSubmit = false;
            this.TextBoxEventsPerImage.BackColor = System.Drawing.Color.White;
            this.TextBoxEventsPerImage.Border = true;
            this.TextBoxEventsPerImage.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxEventsPerImage.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxEventsPerImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxEventsPerImage.ColorSignalIfSubmitted = true;
            this.TextBoxEventsPerImage.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxEventsPerImage.ForeColor = System.Drawing.Color.Black;
            this.TextBoxEventsPerImage.IsDoubleDigit = false;
            this.TextBoxEventsPerImage.IsIntDigit = true;
            this.TextBoxEventsPerImage.LMSContextMenu = null;
            this.TextBoxEventsPerImage.Location = new System.Drawing.Point(138, 85);
            this.TextBoxEventsPerImage.Name = "TextBoxEventsPerImage";
            this.TextBoxEventsPerImage.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxEventsPerImage.SignalInterval = 100;
            this.TextBoxEventsPerImage.Size = new System.Drawing.Size(100, 20);
            this.TextBoxEventsPerImage.SubmitInterval = 2000;
            this.TextBoxEventsPerImage.SubmitTextOnLostFocus = true;
            this.TextBoxEventsPerImage.TabIndex = 25;
            this.TextBoxEventsPerImage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // RangeEventsPerFrame
            // 
            this.RangeEventsPerFrame.BackColor = System.Drawing.Color.Transparent;
            this.RangeEventsPerFrame.BlendColors = new System.Drawing.Color[] {
        System.Drawing.Color.DimGray,
        System.Drawing.Color.Ivory,
        System.Drawing.Color.DimGray};
            this.RangeEventsPerFrame.BlendPositions = new float[] {
        0F,
        0.5F,
        1F};
            this.RangeEventsPerFrame.Location = new System.Drawing.Point(155, 138);
            this.RangeEventsPerFrame.MaxValue = 200D;
            this.RangeEventsPerFrame.Name = "RangeEventsPerFrame";
            this.RangeEventsPerFrame.RulerHeight = 10;
            this.RangeEventsPerFrame.RulerUnits = VelmeTro.GUI.GUIUnit.Millimeter;
            this.RangeEventsPerFrame.ShowDigits = true;
            this.RangeEventsPerFrame.Size = new System.Drawing.Size(128, 51);
            this.RangeEventsPerFrame.TabIndex = 15;
            this.RangeEventsPerFrame.Text = "Events Per Frame:";
            // 
            // LabelDetctThres
            // 
            this.LabelDetctThres.BackColor = System.Drawing.Color.Transparent;
            this.LabelDetctThres.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelDetctThres.BorderVisible = false;
            this.LabelDetctThres.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelDetctThres.LMSContextMenu = null;
            this.LabelDetctThres.Location = new System.Drawing.Point(15, 33);
            this.LabelDetctThres.Name = "LabelDetctThres";
            this.LabelDetctThres.Size = new System.Drawing.Size(100, 22);
            this.LabelDetctThres.TabIndex = 21;
            this.LabelDetctThres.Text = "Detection Threshold";
            // 
            // RangeFrameCorrelation
            // 
            this.RangeFrameCorrelation.BackColor = System.Drawing.Color.Transparent;
            this.RangeFrameCorrelation.BlendColors = new System.Drawing.Color[] {
        System.Drawing.Color.GreenYellow,
        System.Drawing.Color.Yellow,
        System.Drawing.Color.Orange,
        System.Drawing.Color.OrangeRed};
            this.RangeFrameCorrelation.BlendPositions = new float[] {
        0F,
        0.5F,
        0.8F,
        1F};
            this.RangeFrameCorrelation.Location = new System.Drawing.Point(13, 138);
            this.RangeFrameCorrelation.MaxValue = 1D;
            this.RangeFrameCorrelation.Name = "RangeFrameCorrelation";
            this.RangeFrameCorrelation.RulerHeight = 10;
            this.RangeFrameCorrelation.RulerUnits = VelmeTro.GUI.GUIUnit.Percent;
            this.RangeFrameCorrelation.ShowDigits = true;
            this.RangeFrameCorrelation.Size = new System.Drawing.Size(128, 51);
            this.RangeFrameCorrelation.TabIndex = 14;
            this.RangeFrameCorrelation.Text = "Frame Correlation:";
            // 
            // LabelEventsPerImage
            // 
            this.LabelEventsPerImage.AutoSize = true;
            this.LabelEventsPerImage.BackColor = System.Drawing.Color.Transparent;
            this.LabelEventsPerImage.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelEventsPerImage.BorderVisible = false;
            this.LabelEventsPerImage.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelEventsPerImage.LMSContextMenu = null;
            this.LabelEventsPerImage.Location = new System.Drawing.Point(43, 87);
            this.LabelEventsPerImage.Name = "LabelEventsPerImage";
            this.LabelEventsPerImage.Size = new System.Drawing.Size(89, 13);
            this.LabelEventsPerImage.TabIndex = 24;
            this.LabelEventsPerImage.Text = "Events per Image:";
            // 
            // CheckBoxAutoEventControl
            // 
            this.CheckBoxAutoEventControl.BackColor = System.Drawing.Color.Transparent;
            this.CheckBoxAutoEventControl.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxAutoEventControl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.CheckBoxAutoEventControl.LMSContextMenu = null;
            this.CheckBoxAutoEventControl.Location = new System.Drawing.Point(13, 58);
            this.CheckBoxAutoEventControl.Name = "CheckBoxAutoEventControl";
            this.CheckBoxAutoEventControl.Size = new System.Drawing.Size(276, 21);
            this.CheckBoxAutoEventControl.TabIndex = 20;
            this.CheckBoxAutoEventControl.Text = "Auto Event Control  (Automatic Backpumping)";
            this.CheckBoxAutoEventControl.UseMnemonic = false;
            this.CheckBoxAutoEventControl.UseVisualStyleBackColor = true;
            // 
            // CheckBoxMarkLocalizedEvents
            // 
            this.CheckBoxMarkLocalizedEvents.BackColor = System.Drawing.Color.Transparent;
            this.CheckBoxMarkLocalizedEvents.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxMarkLocalizedEvents.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.CheckBoxMarkLocalizedEvents.LMSContextMenu = null;
            this.CheckBoxMarkLocalizedEvents.Location = new System.Drawing.Point(13, 111);
            this.CheckBoxMarkLocalizedEvents.Name = "CheckBoxMarkLocalizedEvents";
            this.CheckBoxMarkLocalizedEvents.Size = new System.Drawing.Size(270, 21);
            this.CheckBoxMarkLocalizedEvents.TabIndex = 6;
            this.CheckBoxMarkLocalizedEvents.Text = "Enable Single Molecule Detection while Pumping";
            this.CheckBoxMarkLocalizedEvents.UseVisualStyleBackColor = true;
            // 
            // GISTDetectionSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ControlPanel);
            this.Name = "GISTDetectionSettings";
            this.Size = new System.Drawing.Size(297, 439);
            this.ControlPanel.ResumeLayout(false);
            this.ControlPanel.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
    }
}
