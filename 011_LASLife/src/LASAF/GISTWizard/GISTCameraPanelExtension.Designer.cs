namespace LASAF.GISTWizard
{
    /// <summary>
    /// Summary description for GISTCameraPanelExtension.
    /// </summary>
    partial class GISTCameraPanelExtension
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer suppor - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CheckBoxAutoExposureIsActive = new VelmeTro.GUI.LMSCheckBox();
            this.LabelFrameRate = new VelmeTro.GUI.LMSLabel();
            this.LabelFrameRateValue = new VelmeTro.GUI.LMSLabel();
            this.LabelTemp = new VelmeTro.GUI.LMSLabel();
            this.LabelTempValue = new VelmeTro.GUI.LMSLabel();
            this.LabelTempUnit = new VelmeTro.GUI.LMSLabel();
            this.LabelIntensityThres = new VelmeTro.GUI.LMSLabel();
            this.TextBoxOverexposuredPixelThreshold = new VelmeTro.GUI.RALVONOTextBox();
            this.LabelPercent = new VelmeTro.GUI.LMSLabel();
            this.LabelMinIntensity = new VelmeTro.GUI.LMSLabel();
            this.TextBoxMinExpoTime = new VelmeTro.GUI.RALVONOTextBox();
            this.LabelFrameRateUnit = new VelmeTro.GUI.LMSLabel();
            this.LabelMin = new VelmeTro.GUI.LMSLabel();
            this.LabelMax = new VelmeTro.GUI.LMSLabel();
            this.TextBoxMaxExpoTime = new VelmeTro.GUI.RALVONOTextBox();
            this.LabelTimeUnitMax = new VelmeTro.GUI.LMSLabel();
            this.LabelTimeUnitMin = new VelmeTro.GUI.LMSLabel();
            this.SuspendLayout();
            // 
            // CheckBoxAutoExposureIsActive
            // 
            this.CheckBoxAutoExposureIsActive.BackColor = System.Drawing.Color.Transparent;
            this.CheckBoxAutoExposureIsActive.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxAutoExposureIsActive.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.CheckBoxAutoExposureIsActive.LMSContextMenu = null;
            this.CheckBoxAutoExposureIsActive.Location = new System.Drawing.Point(10, 57);
            this.CheckBoxAutoExposureIsActive.Name = "CheckBoxAutoExposureIsActive";
            this.CheckBoxAutoExposureIsActive.Size = new System.Drawing.Size(233, 21);
            this.CheckBoxAutoExposureIsActive.TabIndex = 1;
            this.CheckBoxAutoExposureIsActive.Text = "Auto Exposure Control";
            this.CheckBoxAutoExposureIsActive.UseVisualStyleBackColor = true;
            this.CheckBoxAutoExposureIsActive.Click += new System.EventHandler(this.CheckBoxAutoExposureIsActive_Click);
            // 
            // LabelFrameRate
            // 
            this.LabelFrameRate.BackColor = System.Drawing.Color.Transparent;
            this.LabelFrameRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelFrameRate.BorderVisible = false;
            this.LabelFrameRate.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelFrameRate.LMSContextMenu = null;
            this.LabelFrameRate.Location = new System.Drawing.Point(9, 8);
            this.LabelFrameRate.Name = "LabelFrameRate";
            this.LabelFrameRate.Size = new System.Drawing.Size(100, 13);
            this.LabelFrameRate.TabIndex = 3;
            this.LabelFrameRate.Text = "Camera Frame Rate:";
            // 
            // LabelFrameRateValue
            // 
            this.LabelFrameRateValue.AutoSize = true;
            this.LabelFrameRateValue.BackColor = System.Drawing.Color.Transparent;
            this.LabelFrameRateValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelFrameRateValue.BorderVisible = false;
            this.LabelFrameRateValue.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelFrameRateValue.LMSContextMenu = null;
            this.LabelFrameRateValue.Location = new System.Drawing.Point(143, 8);
            this.LabelFrameRateValue.Name = "LabelFrameRateValue";
            this.LabelFrameRateValue.Size = new System.Drawing.Size(22, 13);
            this.LabelFrameRateValue.TabIndex = 4;
            this.LabelFrameRateValue.Text = "111";
            // 
            // LabelTemp
            // 
            this.LabelTemp.BackColor = System.Drawing.Color.Transparent;
            this.LabelTemp.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelTemp.BorderVisible = false;
            this.LabelTemp.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTemp.LMSContextMenu = null;
            this.LabelTemp.Location = new System.Drawing.Point(9, 31);
            this.LabelTemp.Name = "LabelTemp";
            this.LabelTemp.Size = new System.Drawing.Size(100, 13);
            this.LabelTemp.TabIndex = 5;
            this.LabelTemp.Text = "Camera Temperature:";
            // 
            // LabelTempValue
            // 
            this.LabelTempValue.AutoSize = true;
            this.LabelTempValue.BackColor = System.Drawing.Color.Transparent;
            this.LabelTempValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelTempValue.BorderVisible = false;
            this.LabelTempValue.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTempValue.LMSContextMenu = null;
            this.LabelTempValue.Location = new System.Drawing.Point(143, 31);
            this.LabelTempValue.Name = "LabelTempValue";
            this.LabelTempValue.Size = new System.Drawing.Size(22, 13);
            this.LabelTempValue.TabIndex = 6;
            this.LabelTempValue.Text = "111";
            // 
            // LabelTempUnit
            // 
            this.LabelTempUnit.BackColor = System.Drawing.Color.Transparent;
            this.LabelTempUnit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelTempUnit.BorderVisible = false;
            this.LabelTempUnit.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTempUnit.LMSContextMenu = null;
            this.LabelTempUnit.Location = new System.Drawing.Point(171, 31);
            this.LabelTempUnit.Name = "LabelTempUnit";
            this.LabelTempUnit.Size = new System.Drawing.Size(100, 13);
            this.LabelTempUnit.TabIndex = 7;
            this.LabelTempUnit.Text = "°C";
            // 
            // LabelIntensityThres
            // 
            this.LabelIntensityThres.AutoSize = true;
            this.LabelIntensityThres.BackColor = System.Drawing.Color.Transparent;
            this.LabelIntensityThres.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelIntensityThres.BorderVisible = false;
            this.LabelIntensityThres.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelIntensityThres.LMSContextMenu = null;
            this.LabelIntensityThres.Location = new System.Drawing.Point(16, 92);
            this.LabelIntensityThres.Name = "LabelIntensityThres";
            this.LabelIntensityThres.Size = new System.Drawing.Size(56, 13);
            this.LabelIntensityThres.TabIndex = 2;
            this.LabelIntensityThres.Text = "Threshold:";
            // 
            // TextBoxOverexposuredPixelThreshold
            // 
            this.TextBoxOverexposuredPixelThreshold.AutoSubmit = false;
            this.TextBoxOverexposuredPixelThreshold.BackColor = System.Drawing.Color.White;
            this.TextBoxOverexposuredPixelThreshold.Border = true;
            this.TextBoxOverexposuredPixelThreshold.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxOverexposuredPixelThreshold.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxOverexposuredPixelThreshold.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxOverexposuredPixelThreshold.ColorSignalIfSubmitted = true;
            this.TextBoxOverexposuredPixelThreshold.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxOverexposuredPixelThreshold.ForeColor = System.Drawing.Color.Black;
            this.TextBoxOverexposuredPixelThreshold.IsDoubleDigit = false;
            this.TextBoxOverexposuredPixelThreshold.IsIntDigit = true;
            this.TextBoxOverexposuredPixelThreshold.LMSContextMenu = null;
            this.TextBoxOverexposuredPixelThreshold.Location = new System.Drawing.Point(96, 90);
            this.TextBoxOverexposuredPixelThreshold.Name = "TextBoxOverexposuredPixelThreshold";
            this.TextBoxOverexposuredPixelThreshold.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxOverexposuredPixelThreshold.SignalInterval = 100;
            this.TextBoxOverexposuredPixelThreshold.Size = new System.Drawing.Size(43, 20);
            this.TextBoxOverexposuredPixelThreshold.SubmitInterval = 2000;
            this.TextBoxOverexposuredPixelThreshold.SubmitTextOnLostFocus = true;
            this.TextBoxOverexposuredPixelThreshold.TabIndex = 3;
            this.TextBoxOverexposuredPixelThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxOverexposuredPixelThreshold.TextSubmitted += new System.EventHandler(this.TextBoxOverexposuredPixelThreshold_TextSubmitted);
            // 
            // LabelPercent
            // 
            this.LabelPercent.AutoSize = true;
            this.LabelPercent.BackColor = System.Drawing.Color.Transparent;
            this.LabelPercent.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelPercent.BorderVisible = false;
            this.LabelPercent.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelPercent.LMSContextMenu = null;
            this.LabelPercent.Location = new System.Drawing.Point(145, 92);
            this.LabelPercent.Name = "LabelPercent";
            this.LabelPercent.Size = new System.Drawing.Size(118, 13);
            this.LabelPercent.TabIndex = 4;
            this.LabelPercent.Text = "% Overexposured Pixels";
            // 
            // LabelMinIntensity
            // 
            this.LabelMinIntensity.AutoSize = true;
            this.LabelMinIntensity.BackColor = System.Drawing.Color.Transparent;
            this.LabelMinIntensity.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelMinIntensity.BorderVisible = false;
            this.LabelMinIntensity.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelMinIntensity.LMSContextMenu = null;
            this.LabelMinIntensity.Location = new System.Drawing.Point(16, 119);
            this.LabelMinIntensity.Name = "LabelMinIntensity";
            this.LabelMinIntensity.Size = new System.Drawing.Size(53, 13);
            this.LabelMinIntensity.TabIndex = 5;
            this.LabelMinIntensity.Text = "EMGain:";
            // 
            // TextBoxMinExpoTime
            // 
            this.TextBoxMinExpoTime.AutoSubmit = false;
            this.TextBoxMinExpoTime.BackColor = System.Drawing.Color.White;
            this.TextBoxMinExpoTime.Border = true;
            this.TextBoxMinExpoTime.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxMinExpoTime.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxMinExpoTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxMinExpoTime.ColorSignalIfSubmitted = true;
            this.TextBoxMinExpoTime.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxMinExpoTime.ForeColor = System.Drawing.Color.Black;
            this.TextBoxMinExpoTime.IsDoubleDigit = false;
            this.TextBoxMinExpoTime.IsIntDigit = true;
            this.TextBoxMinExpoTime.LMSContextMenu = null;
            this.TextBoxMinExpoTime.Location = new System.Drawing.Point(96, 117);
            this.TextBoxMinExpoTime.Margin = new System.Windows.Forms.Padding(0);
            this.TextBoxMinExpoTime.Name = "TextBoxMinExpoTime";
            this.TextBoxMinExpoTime.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxMinExpoTime.SignalInterval = 100;
            this.TextBoxMinExpoTime.Size = new System.Drawing.Size(43, 20);
            this.TextBoxMinExpoTime.SubmitInterval = 2000;
            this.TextBoxMinExpoTime.SubmitTextOnLostFocus = true;
            this.TextBoxMinExpoTime.TabIndex = 6;
            this.TextBoxMinExpoTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMinExpoTime.TextSubmitted += new System.EventHandler(this.TextBoxMinExpoTime_TextSubmitted);
            // 
            // LabelFrameRateUnit
            // 
            this.LabelFrameRateUnit.BackColor = System.Drawing.Color.Transparent;
            this.LabelFrameRateUnit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelFrameRateUnit.BorderVisible = false;
            this.LabelFrameRateUnit.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelFrameRateUnit.LMSContextMenu = null;
            this.LabelFrameRateUnit.Location = new System.Drawing.Point(171, 8);
            this.LabelFrameRateUnit.Name = "LabelFrameRateUnit";
            this.LabelFrameRateUnit.Size = new System.Drawing.Size(100, 13);
            this.LabelFrameRateUnit.TabIndex = 8;
            this.LabelFrameRateUnit.Text = "Hz";
            // 
            // LabelMin
            // 
            this.LabelMin.BackColor = System.Drawing.Color.Transparent;
            this.LabelMin.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelMin.BorderVisible = false;
            this.LabelMin.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelMin.LMSContextMenu = null;
            this.LabelMin.Location = new System.Drawing.Point(72, 119);
            this.LabelMin.Margin = new System.Windows.Forms.Padding(0);
            this.LabelMin.Name = "LabelMin";
            this.LabelMin.Size = new System.Drawing.Size(24, 13);
            this.LabelMin.TabIndex = 9;
            this.LabelMin.Text = "Min";
            // 
            // LabelMax
            // 
            this.LabelMax.BackColor = System.Drawing.Color.Transparent;
            this.LabelMax.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelMax.BorderVisible = false;
            this.LabelMax.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelMax.LMSContextMenu = null;
            this.LabelMax.Location = new System.Drawing.Point(173, 119);
            this.LabelMax.Margin = new System.Windows.Forms.Padding(0);
            this.LabelMax.Name = "LabelMax";
            this.LabelMax.Size = new System.Drawing.Size(24, 13);
            this.LabelMax.TabIndex = 11;
            this.LabelMax.Text = "Max";
            // 
            // TextBoxMaxExpoTime
            // 
            this.TextBoxMaxExpoTime.AutoSubmit = false;
            this.TextBoxMaxExpoTime.BackColor = System.Drawing.Color.White;
            this.TextBoxMaxExpoTime.Border = true;
            this.TextBoxMaxExpoTime.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxMaxExpoTime.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxMaxExpoTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxMaxExpoTime.ColorSignalIfSubmitted = true;
            this.TextBoxMaxExpoTime.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxMaxExpoTime.ForeColor = System.Drawing.Color.Black;
            this.TextBoxMaxExpoTime.IsDoubleDigit = false;
            this.TextBoxMaxExpoTime.IsIntDigit = true;
            this.TextBoxMaxExpoTime.LMSContextMenu = null;
            this.TextBoxMaxExpoTime.Location = new System.Drawing.Point(197, 117);
            this.TextBoxMaxExpoTime.Margin = new System.Windows.Forms.Padding(0);
            this.TextBoxMaxExpoTime.Name = "TextBoxMaxExpoTime";
            this.TextBoxMaxExpoTime.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxMaxExpoTime.SignalInterval = 100;
            this.TextBoxMaxExpoTime.Size = new System.Drawing.Size(43, 20);
            this.TextBoxMaxExpoTime.SubmitInterval = 2000;
            this.TextBoxMaxExpoTime.SubmitTextOnLostFocus = true;
            this.TextBoxMaxExpoTime.TabIndex = 10;
            this.TextBoxMaxExpoTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxMaxExpoTime.TextSubmitted += new System.EventHandler(this.TextBoxMaxExpoTime_TextSubmitted);
            // 
            // LabelTimeUnitMax
            // 
            this.LabelTimeUnitMax.AutoSize = true;
            this.LabelTimeUnitMax.BackColor = System.Drawing.Color.Transparent;
            this.LabelTimeUnitMax.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelTimeUnitMax.BorderVisible = false;
            this.LabelTimeUnitMax.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTimeUnitMax.LMSContextMenu = null;
            this.LabelTimeUnitMax.Location = new System.Drawing.Point(243, 119);
            this.LabelTimeUnitMax.Name = "LabelTimeUnitMax";
            this.LabelTimeUnitMax.Size = new System.Drawing.Size(20, 13);
            this.LabelTimeUnitMax.TabIndex = 12;
            this.LabelTimeUnitMax.Text = "";
            // 
            // LabelTimeUnitMin
            // 
            this.LabelTimeUnitMin.AutoSize = true;
            this.LabelTimeUnitMin.BackColor = System.Drawing.Color.Transparent;
            this.LabelTimeUnitMin.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelTimeUnitMin.BorderVisible = false;
            this.LabelTimeUnitMin.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTimeUnitMin.LMSContextMenu = null;
            this.LabelTimeUnitMin.Location = new System.Drawing.Point(142, 119);
            this.LabelTimeUnitMin.Name = "LabelTimeUnitMin";
            this.LabelTimeUnitMin.Size = new System.Drawing.Size(20, 13);
            this.LabelTimeUnitMin.TabIndex = 13;
            this.LabelTimeUnitMin.Text = "";
            // 
            // GISTCameraPanelExtension
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LabelTimeUnitMin);
            this.Controls.Add(this.LabelTimeUnitMax);
            this.Controls.Add(this.LabelMax);
            this.Controls.Add(this.TextBoxMaxExpoTime);
            this.Controls.Add(this.LabelMin);
            this.Controls.Add(this.LabelFrameRateUnit);
            this.Controls.Add(this.TextBoxMinExpoTime);
            this.Controls.Add(this.LabelMinIntensity);
            this.Controls.Add(this.LabelPercent);
            this.Controls.Add(this.TextBoxOverexposuredPixelThreshold);
            this.Controls.Add(this.LabelIntensityThres);
            this.Controls.Add(this.LabelTempUnit);
            this.Controls.Add(this.LabelTempValue);
            this.Controls.Add(this.LabelTemp);
            this.Controls.Add(this.LabelFrameRateValue);
            this.Controls.Add(this.LabelFrameRate);
            this.Controls.Add(this.CheckBoxAutoExposureIsActive);
            this.Name = "GISTCameraPanelExtension";
            this.Size = new System.Drawing.Size(286, 145);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private VelmeTro.GUI.LMSCheckBox CheckBoxAutoExposureIsActive;
        private VelmeTro.GUI.RALVONOTextBox TextBoxOverexposuredPixelThreshold;
        private VelmeTro.GUI.RALVONOTextBox TextBoxMinExpoTime;
        private VelmeTro.GUI.RALVONOTextBox TextBoxMaxExpoTime;
        private VelmeTro.GUI.LMSLabel LabelFrameRate;
        private VelmeTro.GUI.LMSLabel LabelFrameRateValue;
        private VelmeTro.GUI.LMSLabel LabelTemp;
        private VelmeTro.GUI.LMSLabel LabelTempValue;
        private VelmeTro.GUI.LMSLabel LabelIntensityThres;
        private VelmeTro.GUI.LMSLabel LabelPercent;
        private VelmeTro.GUI.LMSLabel LabelMinIntensity;
        private VelmeTro.GUI.LMSLabel LabelMin;
        private VelmeTro.GUI.LMSLabel LabelMax;
        private VelmeTro.GUI.LMSLabel LabelTimeUnitMax;
        private VelmeTro.GUI.LMSLabel LabelTimeUnitMin;
        protected VelmeTro.GUI.LMSLabel LabelFrameRateUnit;
        protected VelmeTro.GUI.LMSLabel LabelTempUnit;

    }
}
