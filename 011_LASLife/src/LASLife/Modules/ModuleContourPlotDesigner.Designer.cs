namespace LASLife.Modules
{
    public class ModuleContourPlotDesigner : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected VelmeTro.GUI.LMSControlPanel lmsControlPanel1;
        private VelmeTro.GUI.LMSLabel lmsLabelIntructions;

        public ModuleContourPlotDesigner()
        {
            InitializeComponent();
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
            this.lmsControlPanel1 = new VelmeTro.GUI.LMSControlPanel();
            this.lmsLabelIntructions = new VelmeTro.GUI.LMSLabel();
            this.lmsComboInterpolation = new VelmeTro.GUI.LMSComboBox();
            this.lmsLabel1 = new VelmeTro.GUI.LMSLabel();
            this.lmsCheckBox1 = new VelmeTro.GUI.LMSCheckBox();
            this.lmsExportButton = new VelmeTro.GUI.LMSButton();
            this.lmsControlPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lmsControlPanel1
            // 
            this.lmsControlPanel1.Animation = true;
            this.lmsControlPanel1.BackColor = System.Drawing.Color.Transparent;
            this.lmsControlPanel1.CaptionAsLink = false;
            this.lmsControlPanel1.CaptionLine = true;
            this.lmsControlPanel1.Controls.Add(this.lmsLabelIntructions);
            this.lmsControlPanel1.Controls.Add(this.lmsComboInterpolation);
            this.lmsControlPanel1.Controls.Add(this.lmsLabel1);
            this.lmsControlPanel1.Controls.Add(this.lmsCheckBox1);
            this.lmsControlPanel1.Controls.Add(this.lmsExportButton);
            this.lmsControlPanel1.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.lmsControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lmsControlPanel1.ExtendedHeight = 94;
            this.lmsControlPanel1.Floating = false;
            this.lmsControlPanel1.FloatingState = false;
            this.lmsControlPanel1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsControlPanel1.HelpIcon = true;
            this.lmsControlPanel1.LMSContextMenu = null;
            this.lmsControlPanel1.Location = new System.Drawing.Point(0, 0);
            this.lmsControlPanel1.MdiParent = null;
            this.lmsControlPanel1.Name = "lmsControlPanel1";
            this.lmsControlPanel1.Opacity = 0D;
            this.lmsControlPanel1.Owner = null;
            this.lmsControlPanel1.PanelState = VelmeTro.GUI.ControlPanelState.Open;
            this.lmsControlPanel1.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Expandable;
            this.lmsControlPanel1.ShowInTaskbar = false;
            this.lmsControlPanel1.Size = new System.Drawing.Size(518, 94);
            this.lmsControlPanel1.Steps = 6;
            this.lmsControlPanel1.TabIndex = 0;
            this.lmsControlPanel1.Text = "";
            this.lmsControlPanel1.TopMost = false;
            this.lmsControlPanel1.TransparentBackColorForce = false;
            this.lmsControlPanel1.UseBackColor = false;
            // 
            // lmsLabelIntructions
            // 
            this.lmsLabelIntructions.AutoSize = true;
            this.lmsLabelIntructions.BackColor = System.Drawing.Color.Transparent;
            this.lmsLabelIntructions.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabelIntructions.BorderVisible = false;
            this.lmsLabelIntructions.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelIntructions.LMSContextMenu = null;
            this.lmsLabelIntructions.Location = new System.Drawing.Point(27, 34);
            this.lmsLabelIntructions.Name = "lmsLabelIntructions";
            this.lmsLabelIntructions.Size = new System.Drawing.Size(160, 39);
            this.lmsLabelIntructions.TabIndex = 3;
            this.lmsLabelIntructions.Text = "1. Select Excitation Emission Scan\r\n2. Draw ROI (optional)\r\n3. Press Preview or Ap" +
                "ply\r\n";
            // 
            // lmsComboInterpolation
            // 
            this.lmsComboInterpolation.BackColor = System.Drawing.Color.Transparent;
            this.lmsComboInterpolation.DataSource = null;
            this.lmsComboInterpolation.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsComboInterpolation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lmsComboInterpolation.ItemHeight = 13;
            this.lmsComboInterpolation.Items.AddRange(new object[] {
            "Bilinear",
            "Nearest Neighbor",
            "Between Points"});
            this.lmsComboInterpolation.LMSContextMenu = null;
            this.lmsComboInterpolation.Location = new System.Drawing.Point(274, 29);
            this.lmsComboInterpolation.MaxDropDownItem = 6;
            this.lmsComboInterpolation.Name = "lmsComboInterpolation";
            this.lmsComboInterpolation.ReadOnly = true;
            this.lmsComboInterpolation.Selected = null;
            this.lmsComboInterpolation.SelectedIndex = -1;
            this.lmsComboInterpolation.SelectedIndexWithoutEvent = -1;
            this.lmsComboInterpolation.SelectedItem = null;
            this.lmsComboInterpolation.Size = new System.Drawing.Size(156, 23);
            this.lmsComboInterpolation.TabIndex = 4;
            this.lmsComboInterpolation.Text = "lmsComboBox1";
            // 
            // lmsLabel1
            // 
            this.lmsLabel1.AutoSize = true;
            this.lmsLabel1.BackColor = System.Drawing.Color.Transparent;
            this.lmsLabel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabel1.BorderVisible = false;
            this.lmsLabel1.Cursor = System.Windows.Forms.Cursors.Cross;
            this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabel1.LMSContextMenu = null;
            this.lmsLabel1.Location = new System.Drawing.Point(204, 33);
            this.lmsLabel1.Name = "lmsLabel1";
            this.lmsLabel1.Size = new System.Drawing.Size(68, 13);
            this.lmsLabel1.TabIndex = 5;
            this.lmsLabel1.Text = "Interpolation:";
            // 
            // lmsCheckBox1
            // 
            this.lmsCheckBox1.BackColor = System.Drawing.Color.Transparent;
            this.lmsCheckBox1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsCheckBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lmsCheckBox1.LMSContextMenu = null;
            this.lmsCheckBox1.Location = new System.Drawing.Point(207, 52);
            this.lmsCheckBox1.Name = "lmsCheckBox1";
            this.lmsCheckBox1.Size = new System.Drawing.Size(182, 21);
            this.lmsCheckBox1.TabIndex = 6;
            this.lmsCheckBox1.Text = "Show image for current position";
            this.lmsCheckBox1.UseVisualStyleBackColor = true;
            // 
            // lmsExportButton
            // 
            this.lmsExportButton.BackColor = System.Drawing.Color.Transparent;
            this.lmsExportButton.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.lmsExportButton.FixAlignment = true;
            this.lmsExportButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.lmsExportButton.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsExportButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lmsExportButton.LMSContextMenu = null;
            this.lmsExportButton.Location = new System.Drawing.Point(441, 52);
            this.lmsExportButton.Name = "lmsExportButton";
            this.lmsExportButton.SecondTextLine = "";
            this.lmsExportButton.Size = new System.Drawing.Size(74, 25);
            this.lmsExportButton.TabIndex = 2;
            this.lmsExportButton.Text = "Export";
            this.lmsExportButton.UseVisualStyleBackColor = true;
            this.lmsExportButton.Valid = false;
            // 
            // ModuleContourPlotDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lmsControlPanel1);
            this.Name = "ModuleContourPlotDesigner";
            this.Size = new System.Drawing.Size(518, 94);
            this.lmsControlPanel1.ResumeLayout(false);
            this.lmsControlPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        public VelmeTro.GUI.LMSControlPanel ControlPanel
        {
            get { return lmsControlPanel1; }
            set { lmsControlPanel1 = value; }
        }

        public VelmeTro.GUI.LMSButton lmsExportButton;
        public VelmeTro.GUI.LMSComboBox lmsComboInterpolation;
        private VelmeTro.GUI.LMSLabel lmsLabel1;
        public VelmeTro.GUI.LMSCheckBox lmsCheckBox1;
        #endregion
    }
}
