namespace LASAF.Controls.IlluminationWFControls
{
    partial class IlluminationWFLightSourceControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lmsLabel1 = new VelmeTro.GUI.LMSLabel();
            this.lmsTrackBar1 = new VelmeTro.GUI.RALVONOTrackBar();
            this.lmsTextBox1 = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsLabelMin = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelMax = new VelmeTro.GUI.LMSLabel();
            ((System.ComponentModel.ISupportInitialize)(this.lmsTrackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // lmsLabel1
            // 
            this.lmsLabel1.AutoSize = true;
            this.lmsLabel1.BackColor = System.Drawing.Color.Transparent;
            this.lmsLabel1.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
            this.lmsLabel1.BorderVisible = false;
            this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabel1.LMSContextMenu = null;
            this.lmsLabel1.Location = new System.Drawing.Point(3, 5);
            this.lmsLabel1.Name = "lmsLabel1";
            this.lmsLabel1.Size = new System.Drawing.Size(63, 13);
            this.lmsLabel1.TabIndex = 0;
            this.lmsLabel1.Text = "LightSource";
            // 
            // lmsTrackBar1
            // 
            this.lmsTrackBar1.AutoSize = false;
            this.lmsTrackBar1.BackColor = System.Drawing.Color.Transparent;
            this.lmsTrackBar1.CursorUser = System.Windows.Forms.Cursors.Default;
            this.lmsTrackBar1.FillColor = System.Drawing.Color.Empty;
            this.lmsTrackBar1.GradientFillColor_1 = System.Drawing.Color.Empty;
            this.lmsTrackBar1.GradientFillColor_2 = System.Drawing.Color.Empty;
            this.lmsTrackBar1.IsSizeable = false;
            this.lmsTrackBar1.LMSContextMenu = null;
            this.lmsTrackBar1.Location = new System.Drawing.Point(19, 20);
            this.lmsTrackBar1.Maximum = 10;
            this.lmsTrackBar1.Minimum = 0;
            this.lmsTrackBar1.Name = "lmsTrackBar1";
            this.lmsTrackBar1.RangeHeight = 6;
            this.lmsTrackBar1.RangeLength = 150;
            this.lmsTrackBar1.ShowFocus = true;
            this.lmsTrackBar1.Size = new System.Drawing.Size(200, 24);
            this.lmsTrackBar1.TabIndex = 1;
            this.lmsTrackBar1.TrackerHeight = 10;
            this.lmsTrackBar1.TrackerPos = 10;
            this.lmsTrackBar1.TrackerWidth = 10;
            this.lmsTrackBar1.TransparentBackround = true;
            this.lmsTrackBar1.TransparentRangeBackground = false;
            this.lmsTrackBar1.UpdateFrequency = 20;
            this.lmsTrackBar1.UseOptimalSize = false;
            this.lmsTrackBar1.ValueWithoutEvent = 0;
            this.lmsTrackBar1.Scroll += new System.EventHandler(this.lmsTrackBar1_Scroll);
            // 
            // lmsTextBox1
            // 
            this.lmsTextBox1.AutoSubmit = false;
            this.lmsTextBox1.BackColor = System.Drawing.Color.White;
            this.lmsTextBox1.Border = true;
            this.lmsTextBox1.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.lmsTextBox1.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.lmsTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lmsTextBox1.ColorSignalIfSubmitted = true;
            this.lmsTextBox1.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextBox1.ForeColor = System.Drawing.Color.Black;
            this.lmsTextBox1.IsDoubleDigit = false;
            this.lmsTextBox1.IsIntDigit = false;
            this.lmsTextBox1.LMSContextMenu = null;
            this.lmsTextBox1.Location = new System.Drawing.Point(220, 22);
            this.lmsTextBox1.Name = "lmsTextBox1";
            this.lmsTextBox1.SignalColor = System.Drawing.Color.FromArgb(166, 68, 41);
            this.lmsTextBox1.SignalInterval = 100;
            this.lmsTextBox1.Size = new System.Drawing.Size(44, 20);
            this.lmsTextBox1.SubmitInterval = 2000;
            this.lmsTextBox1.SubmitTextOnLostFocus = true;
            this.lmsTextBox1.TabIndex = 2;
            this.lmsTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lmsTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lmsTextBox1_KeyPress);
            this.lmsTextBox1.TextSubmitted += new System.EventHandler(this.lmsTextBox1_TextSubmitted);
            // 
            // lmsLabelMin
            // 
            this.lmsLabelMin.BackColor = System.Drawing.Color.Transparent;
            this.lmsLabelMin.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
            this.lmsLabelMin.BorderVisible = false;
            this.lmsLabelMin.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelMin.LMSContextMenu = null;
            this.lmsLabelMin.Location = new System.Drawing.Point(17, 46);
            this.lmsLabelMin.Name = "lmsLabelMin";
            this.lmsLabelMin.Size = new System.Drawing.Size(23, 13);
            this.lmsLabelMin.TabIndex = 3;
            this.lmsLabelMin.Text = "1";
            this.lmsLabelMin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabelMax
            // 
            this.lmsLabelMax.BackColor = System.Drawing.Color.Transparent;
            this.lmsLabelMax.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
            this.lmsLabelMax.BorderVisible = false;
            this.lmsLabelMax.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelMax.LMSContextMenu = null;
            this.lmsLabelMax.Location = new System.Drawing.Point(195, 46);
            this.lmsLabelMax.Name = "lmsLabelMax";
            this.lmsLabelMax.Size = new System.Drawing.Size(26, 13);
            this.lmsLabelMax.TabIndex = 4;
            this.lmsLabelMax.Text = "100";
            this.lmsLabelMax.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // IlluminationWFLightSourceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lmsLabelMax);
            this.Controls.Add(this.lmsLabelMin);
            this.Controls.Add(this.lmsTextBox1);
            this.Controls.Add(this.lmsTrackBar1);
            this.Controls.Add(this.lmsLabel1);
            this.Name = "IlluminationWFLightSourceControl";
            this.Size = new System.Drawing.Size(270, 64);
            ((System.ComponentModel.ISupportInitialize)(this.lmsTrackBar1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private VelmeTro.GUI.LMSLabel lmsLabel1;
        private VelmeTro.GUI.RALVONOTrackBar lmsTrackBar1;
        private VelmeTro.GUI.RALVONOTextBox lmsTextBox1;
        private VelmeTro.GUI.LMSLabel lmsLabelMin;
        private VelmeTro.GUI.LMSLabel lmsLabelMax;
    }
}
