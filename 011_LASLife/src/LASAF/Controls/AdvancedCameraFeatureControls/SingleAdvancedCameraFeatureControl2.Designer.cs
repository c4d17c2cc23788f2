namespace LASAF.Controls.AdvancedCameraFeatureControls
{
    partial class SingleAdvancedCameraFeatureControl2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lmsTextBox1 = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsTrackBar1 = new VelmeTro.GUI.RALVONOTrackBar();
            this.lmsCheckBox1 = new VelmeTro.GUI.LMSCheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.lmsTrackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lmsTextBox1
            // 
            this.lmsTextBox1.AutoSubmit = false;
            this.lmsTextBox1.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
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
            this.lmsTextBox1.Location = new System.Drawing.Point(205, 28);
            this.lmsTextBox1.Name = "lmsTextBox1";
            this.lmsTextBox1.SignalColor = System.Drawing.Color.FromArgb(166, 68, 41);
            this.lmsTextBox1.SignalInterval = 100;
            this.lmsTextBox1.Size = new System.Drawing.Size(45, 20);
            this.lmsTextBox1.SubmitInterval = 2000;
            this.lmsTextBox1.SubmitTextOnLostFocus = true;
            this.lmsTextBox1.TabIndex = 2;
            this.lmsTextBox1.Text = "0";
            this.lmsTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lmsTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lmsTextBox1_KeyPress);
            this.lmsTextBox1.TextSubmitted += new System.EventHandler(this.lmsTextBox1_TextSubmitted);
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
            this.lmsTrackBar1.Location = new System.Drawing.Point(23, 26);
            this.lmsTrackBar1.Maximum = 10;
            this.lmsTrackBar1.Minimum = 0;
            this.lmsTrackBar1.Name = "lmsTrackBar1";
            this.lmsTrackBar1.RangeHeight = 6;
            this.lmsTrackBar1.RangeLength = 150;
            this.lmsTrackBar1.ShowFocus = true;
            this.lmsTrackBar1.Size = new System.Drawing.Size(176, 24);
            this.lmsTrackBar1.TabIndex = 1;
            this.lmsTrackBar1.TrackerHeight = 10;
            this.lmsTrackBar1.TrackerPos = 10;
            this.lmsTrackBar1.TrackerWidth = 10;
            this.lmsTrackBar1.TransparentBackround = true;
            this.lmsTrackBar1.TransparentRangeBackground = false;
            this.lmsTrackBar1.UpdateFrequency = 20;
            this.lmsTrackBar1.UseOptimalSize = false;
            this.lmsTrackBar1.ValueWithoutEvent = 0;
            this.lmsTrackBar1.ValueChanged += new System.EventHandler(this.lmsTrackBar1_ValueChanged);
            // 
            // lmsCheckBox1
            // 
            this.lmsCheckBox1.BackColor = System.Drawing.Color.Transparent;
            this.lmsCheckBox1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsCheckBox1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.lmsCheckBox1.LMSContextMenu = null;
            this.lmsCheckBox1.Location = new System.Drawing.Point(20, 3);
            this.lmsCheckBox1.Name = "lmsCheckBox1";
            this.lmsCheckBox1.Size = new System.Drawing.Size(232, 21);
            this.lmsCheckBox1.TabIndex = 0;
            this.lmsCheckBox1.Text = "Feature 2";
            this.lmsCheckBox1.UseVisualStyleBackColor = true;
            this.lmsCheckBox1.Click += new System.EventHandler(this.lmsCheckBox1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(3, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // SingleAdvancedCameraFeatureControl2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lmsTextBox1);
            this.Controls.Add(this.lmsTrackBar1);
            this.Controls.Add(this.lmsCheckBox1);
            this.Name = "SingleAdvancedCameraFeatureControl2";
            this.Size = new System.Drawing.Size(255, 56);
            ((System.ComponentModel.ISupportInitialize)(this.lmsTrackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public VelmeTro.GUI.LMSCheckBox lmsCheckBox1;
        private VelmeTro.GUI.RALVONOTrackBar lmsTrackBar1;
        private VelmeTro.GUI.RALVONOTextBox lmsTextBox1;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
