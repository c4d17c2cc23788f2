namespace LASLife.Modules
{
    partial class ModuleSTEDBeamSliderDesigner
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lmsControlPanel1 = new VelmeTro.GUI.LMSControlPanel();
            this.m_FrameLabelBeamSliderWheel = new VelmeTro.GUI.RALVONOFrameLabel();
            this.m_CheckBoxAutoSelect = new VelmeTro.GUI.LMSCheckBox();
            this.m_ListBoxBeamSliderWheelLeft = new VelmeTro.GUI.LMSListBox();
            this.m_LabelBeamSliderWheelSpecUnit = new VelmeTro.GUI.LMSLabel();
            this.lmsControlPanel1.SuspendLayout();
            this.m_FrameLabelBeamSliderWheel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lmsControlPanel1
            // 
            this.lmsControlPanel1.Animation = true;
            this.lmsControlPanel1.BackColor = System.Drawing.Color.Transparent;
            this.lmsControlPanel1.CaptionAsLink = false;
            this.lmsControlPanel1.CaptionLine = true;
            this.lmsControlPanel1.Controls.Add(this.m_FrameLabelBeamSliderWheel);
            this.lmsControlPanel1.CornerType = VelmeTro.GUI.RoundedCorner.Tab;
            this.lmsControlPanel1.CustomBackColor = System.Drawing.Color.Transparent;
            this.lmsControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lmsControlPanel1.ExtendedHeight = 330;
            this.lmsControlPanel1.Floating = false;
            this.lmsControlPanel1.FloatingState = false;
            this.lmsControlPanel1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsControlPanel1.HelpIcon = false;
            this.lmsControlPanel1.LMSContextMenu = null;
            this.lmsControlPanel1.Location = new System.Drawing.Point(0, 0);
            this.lmsControlPanel1.MdiParent = null;
            this.lmsControlPanel1.Name = "lmsControlPanel1";
            this.lmsControlPanel1.Opacity = 0D;
            this.lmsControlPanel1.Owner = null;
            this.lmsControlPanel1.PanelState = VelmeTro.GUI.ControlPanelState.Normal;
            this.lmsControlPanel1.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Square;
            this.lmsControlPanel1.ShowInTaskbar = false;
            this.lmsControlPanel1.Size = new System.Drawing.Size(297, 330);
            this.lmsControlPanel1.Steps = 6;
            this.lmsControlPanel1.TabIndex = 0;
            this.lmsControlPanel1.Text = "";
            this.lmsControlPanel1.TopMost = false;
            this.lmsControlPanel1.TransparentBackColorForce = false;
            this.lmsControlPanel1.UseBackColor = false;
            this.lmsControlPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.lmsControlPanel1_Paint);
            // 
            // m_FrameLabelBeamSliderWheel
            // 
            this.m_FrameLabelBeamSliderWheel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_FrameLabelBeamSliderWheel.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.TopCenter;
            this.m_FrameLabelBeamSliderWheel.Controls.Add(this.m_CheckBoxAutoSelect);
            this.m_FrameLabelBeamSliderWheel.Controls.Add(this.m_ListBoxBeamSliderWheelLeft);
            this.m_FrameLabelBeamSliderWheel.Controls.Add(this.m_LabelBeamSliderWheelSpecUnit);
            this.m_FrameLabelBeamSliderWheel.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.Square;
            this.m_FrameLabelBeamSliderWheel.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_FrameLabelBeamSliderWheel.LMSContextMenu = null;
            this.m_FrameLabelBeamSliderWheel.Location = new System.Drawing.Point(13, 34);
            this.m_FrameLabelBeamSliderWheel.Name = "m_FrameLabelBeamSliderWheel";
            this.m_FrameLabelBeamSliderWheel.Size = new System.Drawing.Size(270, 204);
            this.m_FrameLabelBeamSliderWheel.TabIndex = 0;
            this.m_FrameLabelBeamSliderWheel.Text = "STED Beam Slider";
            this.m_FrameLabelBeamSliderWheel.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // m_CheckBoxAutoSelect
            // 
            this.m_CheckBoxAutoSelect.BackColor = System.Drawing.Color.Transparent;
            this.m_CheckBoxAutoSelect.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_CheckBoxAutoSelect.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_CheckBoxAutoSelect.LMSContextMenu = null;
            this.m_CheckBoxAutoSelect.Location = new System.Drawing.Point(49, 148);
            this.m_CheckBoxAutoSelect.Name = "m_CheckBoxAutoSelect";
            this.m_CheckBoxAutoSelect.Size = new System.Drawing.Size(178, 21);
            this.m_CheckBoxAutoSelect.TabIndex = 9;
            this.m_CheckBoxAutoSelect.Text = "Auto Select";
            this.m_CheckBoxAutoSelect.UseVisualStyleBackColor = true;
            // 
            // m_ListBoxBeamSliderWheelLeft
            // 
            this.m_ListBoxBeamSliderWheelLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ListBoxBeamSliderWheelLeft.ColumnWidth = 0;
            this.m_ListBoxBeamSliderWheelLeft.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_ListBoxBeamSliderWheelLeft.ImageIndex = -1;
            this.m_ListBoxBeamSliderWheelLeft.ImageList = null;
            this.m_ListBoxBeamSliderWheelLeft.ItemHeight = 18;
            this.m_ListBoxBeamSliderWheelLeft.LMSContextMenu = null;
            this.m_ListBoxBeamSliderWheelLeft.Location = new System.Drawing.Point(36, 32);
            this.m_ListBoxBeamSliderWheelLeft.MultiColumn = false;
            this.m_ListBoxBeamSliderWheelLeft.Name = "m_ListBoxBeamSliderWheelLeft";
            this.m_ListBoxBeamSliderWheelLeft.SelectedImageIndex = -1;
            this.m_ListBoxBeamSliderWheelLeft.SelectedIndex = -1;
            this.m_ListBoxBeamSliderWheelLeft.SelectedItem = null;
            this.m_ListBoxBeamSliderWheelLeft.SelectedValue = null;
            this.m_ListBoxBeamSliderWheelLeft.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.m_ListBoxBeamSliderWheelLeft.Size = new System.Drawing.Size(191, 110);
            this.m_ListBoxBeamSliderWheelLeft.Sorted = false;
            this.m_ListBoxBeamSliderWheelLeft.TabIndex = 7;
            this.m_ListBoxBeamSliderWheelLeft.Text = "lmsListBox1";
            this.m_ListBoxBeamSliderWheelLeft.TopIndex = 0;
            this.m_ListBoxBeamSliderWheelLeft.ValueMember = "";
            this.m_ListBoxBeamSliderWheelLeft.VisibleItems = 6;
            // 
            // m_LabelBeamSliderWheelSpecUnit
            // 
            this.m_LabelBeamSliderWheelSpecUnit.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelBeamSliderWheelSpecUnit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.m_LabelBeamSliderWheelSpecUnit.BorderVisible = false;
            this.m_LabelBeamSliderWheelSpecUnit.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_LabelBeamSliderWheelSpecUnit.LMSContextMenu = null;
            this.m_LabelBeamSliderWheelSpecUnit.Location = new System.Drawing.Point(325, 209);
            this.m_LabelBeamSliderWheelSpecUnit.Name = "m_LabelBeamSliderWheelSpecUnit";
            this.m_LabelBeamSliderWheelSpecUnit.Size = new System.Drawing.Size(19, 23);
            this.m_LabelBeamSliderWheelSpecUnit.TabIndex = 6;
            this.m_LabelBeamSliderWheelSpecUnit.Text = "°";
            this.m_LabelBeamSliderWheelSpecUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ModuleSTEDBeamSliderDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lmsControlPanel1);
            this.Name = "ModuleSTEDBeamSliderDesigner";
            this.Size = new System.Drawing.Size(297, 330);
            this.lmsControlPanel1.ResumeLayout(false);
            this.lmsControlPanel1.PerformLayout();
            this.m_FrameLabelBeamSliderWheel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected VelmeTro.GUI.RALVONOFrameLabel m_FrameLabelBeamSliderWheel;
        protected VelmeTro.GUI.LMSLabel m_LabelBeamSliderWheelSpecUnit;
        protected VelmeTro.GUI.LMSControlPanel lmsControlPanel1;
        protected VelmeTro.GUI.LMSListBox m_ListBoxBeamSliderWheelLeft;
        protected VelmeTro.GUI.LMSCheckBox m_CheckBoxAutoSelect;

        public VelmeTro.GUI.LMSControlPanel ControlPanel
        {
            get { return this.lmsControlPanel1; }
            set { this.lmsControlPanel1 = value; }
        }
        public VelmeTro.GUI.RALVONOFrameLabel FrameLabelBeamSliderWheel
        {
            get { return this.m_FrameLabelBeamSliderWheel; }
        }
    }
}
