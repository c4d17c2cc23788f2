namespace LASAF.Modules
{
    public class ModuleEpsLaserDesigner : VelmeTro.GUI.LMSForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.TableLayoutPanel tlpEpsLasers;
        protected VelmeTro.GUI.LMSButton buttonCancel;
        protected VelmeTro.GUI.LMSButton buttonOk;

        public ModuleEpsLaserDesigner()
        {
            InitializeComponent();
        }

        private void tlpEpsLasers_Resize(object sender, System.EventArgs e)
        {
            this.Height = this.tlpEpsLasers.Bottom + this.buttonCancel.Height + 30;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region MKS Generated Component Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new VelmeTro.GUI.LMSButton();
            this.buttonOk = new VelmeTro.GUI.LMSButton();
            this.tlpEpsLasers = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Location = new System.Drawing.Point(180, 5);
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Location = new System.Drawing.Point(197, 5);
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(214, 5);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.buttonCancel.FixAlignment = true;
            this.buttonCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.buttonCancel.Font = new System.Drawing.Font("UniversCond", 8F);
            this.buttonCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.buttonCancel.LMSContextMenu = null;
            this.buttonCancel.Location = new System.Drawing.Point(120, 332);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.SecondTextLine = "";
            this.buttonCancel.Size = new System.Drawing.Size(103, 25);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Valid = false;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.buttonOk.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.buttonOk.FixAlignment = true;
            this.buttonOk.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.buttonOk.Font = new System.Drawing.Font("UniversCond", 8F);
            this.buttonOk.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.buttonOk.LMSContextMenu = null;
            this.buttonOk.Location = new System.Drawing.Point(11, 332);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.SecondTextLine = "";
            this.buttonOk.Size = new System.Drawing.Size(103, 25);
            this.buttonOk.TabIndex = 9;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Valid = false;
            // 
            // tlpEpsLasers
            // 
            this.tlpEpsLasers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpEpsLasers.AutoSize = true;
            this.tlpEpsLasers.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpEpsLasers.ColumnCount = 2;
            this.tlpEpsLasers.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpEpsLasers.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tlpEpsLasers.Location = new System.Drawing.Point(55, 45);
            this.tlpEpsLasers.Name = "tlpEpsLasers";
            this.tlpEpsLasers.RowCount = 1;
            this.tlpEpsLasers.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpEpsLasers.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tlpEpsLasers.Size = new System.Drawing.Size(150, 0);
            this.tlpEpsLasers.TabIndex = 10;
            this.tlpEpsLasers.Resize += new System.EventHandler(this.tlpEpsLasers_Resize);
            // 
            // ModuleEpsLaserDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(0F, 0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(235, 369);
            this.Controls.Add(this.tlpEpsLasers);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.Name = "ModuleEpsLaserDesigner";
            this.Resizeable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Eps Laser Values";
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.tlpEpsLasers, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion 
    }
}
