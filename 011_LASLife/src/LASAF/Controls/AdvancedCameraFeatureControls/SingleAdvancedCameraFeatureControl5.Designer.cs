namespace LASAF.Controls.AdvancedCameraFeatureControls
{
    partial class SingleAdvancedCameraFeatureControl5
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lmsIntegerBox1 = new VelmeTro.GUI.RALVONOIntegerBox();
            this.lmsCheckBox1 = new VelmeTro.GUI.LMSCheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lmsIntegerBox1
            // 
            this.lmsIntegerBox1.AutoSubmit = false;
            this.lmsIntegerBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(223)))), ((int)(((byte)(218)))));
            this.lmsIntegerBox1.Border = true;
            this.lmsIntegerBox1.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsIntegerBox1.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.lmsIntegerBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lmsIntegerBox1.ColorSignalIfSubmitted = true;
            this.lmsIntegerBox1.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsIntegerBox1.ForeColor = System.Drawing.Color.Black;
            this.lmsIntegerBox1.Int16Value = ((short)(0));
            this.lmsIntegerBox1.Int32Value = ((int)(0));
            this.lmsIntegerBox1.Int64Value = ((long)(0));
            this.lmsIntegerBox1.IsDoubleDigit = true;
            this.lmsIntegerBox1.IsIntDigit = false;
            this.lmsIntegerBox1.LMSContextMenu = null;
            this.lmsIntegerBox1.Location = new System.Drawing.Point(190, 6);
            this.lmsIntegerBox1.Name = "lmsIntegerBox1";
            this.lmsIntegerBox1.ReadOnly = true;
            this.lmsIntegerBox1.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.lmsIntegerBox1.SignalInterval = 100;
            this.lmsIntegerBox1.Size = new System.Drawing.Size(60, 20);
            this.lmsIntegerBox1.SubmitInterval = 2000;
            this.lmsIntegerBox1.SubmitTextOnLostFocus = true;
            this.lmsIntegerBox1.TabIndex = 3;
            this.lmsIntegerBox1.Text = "0";
            this.lmsIntegerBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lmsCheckBox1
            // 
            this.lmsCheckBox1.BackColor = System.Drawing.Color.Transparent;
            this.lmsCheckBox1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsCheckBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lmsCheckBox1.LMSContextMenu = null;
            this.lmsCheckBox1.Location = new System.Drawing.Point(20, 6);
            this.lmsCheckBox1.Name = "lmsCheckBox1";
            this.lmsCheckBox1.Size = new System.Drawing.Size(167, 21);
            this.lmsCheckBox1.TabIndex = 2;
            this.lmsCheckBox1.Text = "Feature 5";
            this.lmsCheckBox1.UseVisualStyleBackColor = true;
            this.lmsCheckBox1.Click += new System.EventHandler(this.lmsCheckBox1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(3, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // SingleAdvancedCameraFeatureControl5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lmsIntegerBox1);
            this.Controls.Add(this.lmsCheckBox1);
            this.Name = "SingleAdvancedCameraFeatureControl5";
            this.Size = new System.Drawing.Size(255, 32);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private VelmeTro.GUI.RALVONOIntegerBox lmsIntegerBox1;
        public VelmeTro.GUI.LMSCheckBox lmsCheckBox1;
        private System.Windows.Forms.PictureBox pictureBox1;

    }
}
