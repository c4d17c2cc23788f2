namespace LASAF.Controls.AdvancedCameraFeatureControls
{
  partial class SingleAdvancedCameraFeatureControl6
  {
    /// <summary>
    /// Variable needed by the designer.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private VelmeTro.GUI.RALVONOTextBox lmsTextBox1;
    private VelmeTro.GUI.RALVONOTrackBar lmsTrackBar1;
    public VelmeTro.GUI.LMSCheckBox lmsCheckBox1;
    private VelmeTro.GUI.LMSButton lmsButton1;
    private System.Windows.Forms.PictureBox pictureBox1;

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.lmsTextBox1 = new VelmeTro.GUI.RALVONOTextBox();
      this.lmsTrackBar1 = new VelmeTro.GUI.RALVONOTrackBar();
      this.lmsCheckBox1 = new VelmeTro.GUI.LMSCheckBox();
      this.lmsButton1 = new VelmeTro.GUI.LMSButton();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.lmsTrackBar1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // lmsTextBox1
      // 
      this.lmsTextBox1.AutoSubmit = false;
      this.lmsTextBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.lmsTextBox1.Border = true;
      this.lmsTextBox1.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
      this.lmsTextBox1.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
      this.lmsTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lmsTextBox1.ColorSignalIfSubmitted = true;
      this.lmsTextBox1.Font = new System.Drawing.Font("Arial", 8F);
      this.lmsTextBox1.ForeColor = System.Drawing.Color.Black;
      this.lmsTextBox1.IsDoubleDigit = false;
      this.lmsTextBox1.IsIntDigit = false;
      this.lmsTextBox1.LMSContextMenu = null;
      this.lmsTextBox1.Location = new System.Drawing.Point(205, 30);
      this.lmsTextBox1.Name = "lmsTextBox1";
      this.lmsTextBox1.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
      this.lmsTextBox1.SignalInterval = 100;
      this.lmsTextBox1.Size = new System.Drawing.Size(45, 20);
      this.lmsTextBox1.SubmitInterval = 2000;
      this.lmsTextBox1.SubmitTextOnLostFocus = true;
      this.lmsTextBox1.TabIndex = 5;
      this.lmsTextBox1.Text = "0";
      this.lmsTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.lmsTextBox1.TextSubmitted += new System.EventHandler(this.lmsTextBox1_TextSubmitted);
      this.lmsTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lmsTextBox1_KeyPress);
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
      this.lmsTrackBar1.Location = new System.Drawing.Point(22, 28);
      this.lmsTrackBar1.Maximum = 10;
      this.lmsTrackBar1.Minimum = 0;
      this.lmsTrackBar1.Name = "lmsTrackBar1";
      this.lmsTrackBar1.RangeHeight = 6;
      this.lmsTrackBar1.RangeLength = 150;
      this.lmsTrackBar1.ShowFocus = true;
      this.lmsTrackBar1.Size = new System.Drawing.Size(160, 24);
      this.lmsTrackBar1.TabIndex = 4;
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
      this.lmsCheckBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.lmsCheckBox1.LMSContextMenu = null;
      this.lmsCheckBox1.Location = new System.Drawing.Point(20, 2);
      this.lmsCheckBox1.Name = "lmsCheckBox1";
      this.lmsCheckBox1.Size = new System.Drawing.Size(180, 21);
      this.lmsCheckBox1.TabIndex = 3;
      this.lmsCheckBox1.Text = "Feature 6";
      this.lmsCheckBox1.UseCompatibleTextRendering = true;
      this.lmsCheckBox1.UseVisualStyleBackColor = true;
      this.lmsCheckBox1.Click += new System.EventHandler(this.lmsCheckBox1_Click);
      // 
      // lmsButton1
      // 
      this.lmsButton1.BackColor = System.Drawing.Color.Transparent;
      this.lmsButton1.CornerType = VelmeTro.GUI.RoundedCorner.TopLeft;
      this.lmsButton1.FixAlignment = true;
      this.lmsButton1.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
      this.lmsButton1.Font = new System.Drawing.Font("UniversCond", 8F);
      this.lmsButton1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.lmsButton1.LMSContextMenu = null;
      this.lmsButton1.Location = new System.Drawing.Point(199, 2);
      this.lmsButton1.Name = "lmsButton1";
      this.lmsButton1.SecondTextLine = "";
      this.lmsButton1.Size = new System.Drawing.Size(55, 25);
      this.lmsButton1.TabIndex = 6;
      this.lmsButton1.Text = "Set";
      this.lmsButton1.UseVisualStyleBackColor = true;
      this.lmsButton1.Valid = false;
      this.lmsButton1.Click += new System.EventHandler(this.lmsButton1_Click);
      // 
      // pictureBox1
      // 
      this.pictureBox1.Location = new System.Drawing.Point(3, 5);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(16, 16);
      this.pictureBox1.TabIndex = 7;
      this.pictureBox1.TabStop = false;
      // 
      // SingleAdvancedCameraFeatureControl6
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.lmsButton1);
      this.Controls.Add(this.lmsTextBox1);
      this.Controls.Add(this.lmsTrackBar1);
      this.Controls.Add(this.lmsCheckBox1);
      this.Name = "SingleAdvancedCameraFeatureControl6";
      this.Size = new System.Drawing.Size(255, 58);
      ((System.ComponentModel.ISupportInitialize)(this.lmsTrackBar1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

  }
}
