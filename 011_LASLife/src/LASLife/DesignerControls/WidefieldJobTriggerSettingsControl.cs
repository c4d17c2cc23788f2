/*
 * Lays out a fixed 438 by 120 panel with two identical frames, each holding a mode and a line
 * combo box with their labels. Nothing here handles events. Warning 1591, the missing XML comment
 * warning for public members, is turned off for the public fields and restored at the end.
 */
#pragma warning disable 1591

namespace LASLife.DesignerControls {
    
    
    /// <summary>
    /// Panel of the camera job triggers: the input trigger (mode and line) in a frame on the left,
    /// the output trigger (mode and line) in a frame on the right.
    /// </summary>
    public class WidefieldJobTriggerSettingsControl : VelmeTro.GUI.RALVONOPanel {
        
        /// <summary>
        /// Fields are public so the owning module can fill the combo boxes and read the selection.
        /// </summary>
        public VelmeTro.GUI.LMSComboBox ComboBoxInMode;
        
        public VelmeTro.GUI.LMSComboBox ComboBoxTrigIn;
        
        public VelmeTro.GUI.LMSComboBox ComboBoxOutMode;
        
        public VelmeTro.GUI.LMSComboBox ComboBoxTrigOut;
        
        public VelmeTro.GUI.LMSLabel LabelInMode;
        
        public VelmeTro.GUI.LMSLabel LabelTrigIn;
        
        public VelmeTro.GUI.LMSLabel LabelOutMode;
        
        public VelmeTro.GUI.LMSLabel LabelTrigOut;
        
        /// <summary>
        /// Each frame holds its labels and boxes as children, so their locations are relative to
        /// the frame: in both frames the mode box sits at y 30 and the line box at y 64.
        /// </summary>
        public VelmeTro.GUI.RALVONOFrameLabel FrameLabelTrigIn;
        
        public VelmeTro.GUI.RALVONOFrameLabel FrameLabelTrigOut;
        
        public WidefieldJobTriggerSettingsControl() {
            this.InitializeComponent();
        }
        
        #region Vom Designer generierter Code

        /// <summary>
        /// All combo boxes start read-only with index -1; items and selection come from the module.
        /// </summary>
        private void InitializeComponent() {
            this.FrameLabelTrigIn = new VelmeTro.GUI.RALVONOFrameLabel();
            this.LabelInMode = new VelmeTro.GUI.LMSLabel();
            this.ComboBoxInMode = new VelmeTro.GUI.LMSComboBox();
            this.LabelTrigIn = new VelmeTro.GUI.LMSLabel();
            this.ComboBoxTrigIn = new VelmeTro.GUI.LMSComboBox();
            this.FrameLabelTrigOut = new VelmeTro.GUI.RALVONOFrameLabel();
            this.LabelOutMode = new VelmeTro.GUI.LMSLabel();
            this.ComboBoxOutMode = new VelmeTro.GUI.LMSComboBox();
            this.LabelTrigOut = new VelmeTro.GUI.LMSLabel();
            this.ComboBoxTrigOut = new VelmeTro.GUI.LMSComboBox();
            this.FrameLabelTrigIn.SuspendLayout();
            this.FrameLabelTrigOut.SuspendLayout();
            this.SuspendLayout();
            // 
            // FrameLabelTrigIn
            // 
            this.FrameLabelTrigIn.Controls.Add(this.LabelInMode);
            this.FrameLabelTrigIn.Controls.Add(this.ComboBoxInMode);
            this.FrameLabelTrigIn.Controls.Add(this.LabelTrigIn);
            this.FrameLabelTrigIn.Controls.Add(this.ComboBoxTrigIn);
            this.FrameLabelTrigIn.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FrameLabelTrigIn.LMSContextMenu = null;
            this.FrameLabelTrigIn.Location = new System.Drawing.Point(10, 10);
            this.FrameLabelTrigIn.Name = "FrameLabelTrigIn";
            this.FrameLabelTrigIn.Size = new System.Drawing.Size(204, 100);
            this.FrameLabelTrigIn.TabIndex = 0;
            this.FrameLabelTrigIn.Text = "Trigger IN";
            // 
            // LabelInMode
            // 
            this.LabelInMode.AutoSize = true;
            this.LabelInMode.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.LabelInMode.BorderVisible = false;
            this.LabelInMode.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelInMode.LMSContextMenu = null;
            this.LabelInMode.Location = new System.Drawing.Point(10, 36);
            this.LabelInMode.Name = "LabelInMode";
            this.LabelInMode.Size = new System.Drawing.Size(36, 13);
            this.LabelInMode.TabIndex = 0;
            this.LabelInMode.Text = "Mode:";
            // 
            // ComboBoxInMode
            // 
            this.ComboBoxInMode.BackColor = System.Drawing.SystemColors.Control;
            this.ComboBoxInMode.DataSource = null;
            this.ComboBoxInMode.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ComboBoxInMode.ForeColor = System.Drawing.Color.White;
            this.ComboBoxInMode.ItemHeight = 13;
            this.ComboBoxInMode.LMSContextMenu = null;
            this.ComboBoxInMode.Location = new System.Drawing.Point(68, 30);
            this.ComboBoxInMode.MaxDropDownItem = 6;
            this.ComboBoxInMode.Name = "ComboBoxInMode";
            this.ComboBoxInMode.ReadOnly = true;
            this.ComboBoxInMode.SelectedIndex = -1;
            this.ComboBoxInMode.SelectedIndexWithoutEvent = -1;
            this.ComboBoxInMode.SelectedItem = null;
            this.ComboBoxInMode.Size = new System.Drawing.Size(123, 24);
            this.ComboBoxInMode.TabIndex = 1;
            // 
            // LabelTrigIn
            // 
            this.LabelTrigIn.AutoSize = true;
            this.LabelTrigIn.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.LabelTrigIn.BorderVisible = false;
            this.LabelTrigIn.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTrigIn.LMSContextMenu = null;
            this.LabelTrigIn.Location = new System.Drawing.Point(10, 70);
            this.LabelTrigIn.Name = "LabelTrigIn";
            this.LabelTrigIn.Size = new System.Drawing.Size(66, 13);
            this.LabelTrigIn.TabIndex = 2;
            this.LabelTrigIn.Text = "Trigger-Line:";
            // 
            // ComboBoxTrigIn
            // 
            this.ComboBoxTrigIn.BackColor = System.Drawing.SystemColors.Control;
            this.ComboBoxTrigIn.DataSource = null;
            this.ComboBoxTrigIn.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ComboBoxTrigIn.ForeColor = System.Drawing.Color.White;
            this.ComboBoxTrigIn.ItemHeight = 13;
            this.ComboBoxTrigIn.LMSContextMenu = null;
            this.ComboBoxTrigIn.Location = new System.Drawing.Point(68, 64);
            this.ComboBoxTrigIn.MaxDropDownItem = 6;
            this.ComboBoxTrigIn.Name = "ComboBoxTrigIn";
            this.ComboBoxTrigIn.ReadOnly = true;
            this.ComboBoxTrigIn.SelectedIndex = -1;
            this.ComboBoxTrigIn.SelectedIndexWithoutEvent = -1;
            this.ComboBoxTrigIn.SelectedItem = null;
            this.ComboBoxTrigIn.Size = new System.Drawing.Size(123, 24);
            this.ComboBoxTrigIn.TabIndex = 3;
            // 
            // FrameLabelTrigOut
            // 
            this.FrameLabelTrigOut.Controls.Add(this.LabelOutMode);
            this.FrameLabelTrigOut.Controls.Add(this.ComboBoxOutMode);
            this.FrameLabelTrigOut.Controls.Add(this.LabelTrigOut);
            this.FrameLabelTrigOut.Controls.Add(this.ComboBoxTrigOut);
            this.FrameLabelTrigOut.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FrameLabelTrigOut.LMSContextMenu = null;
            this.FrameLabelTrigOut.Location = new System.Drawing.Point(224, 10);
            this.FrameLabelTrigOut.Name = "FrameLabelTrigOut";
            this.FrameLabelTrigOut.Size = new System.Drawing.Size(204, 100);
            this.FrameLabelTrigOut.TabIndex = 1;
            this.FrameLabelTrigOut.Text = "Trigger OUT";
            // 
            // LabelOutMode
            // 
            this.LabelOutMode.AutoSize = true;
            this.LabelOutMode.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.LabelOutMode.BorderVisible = false;
            this.LabelOutMode.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelOutMode.LMSContextMenu = null;
            this.LabelOutMode.Location = new System.Drawing.Point(10, 36);
            this.LabelOutMode.Name = "LabelOutMode";
            this.LabelOutMode.Size = new System.Drawing.Size(36, 13);
            this.LabelOutMode.TabIndex = 0;
            this.LabelOutMode.Text = "Mode:";
            // 
            // ComboBoxOutMode
            // 
            this.ComboBoxOutMode.BackColor = System.Drawing.SystemColors.Control;
            this.ComboBoxOutMode.DataSource = null;
            this.ComboBoxOutMode.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ComboBoxOutMode.ForeColor = System.Drawing.Color.White;
            this.ComboBoxOutMode.ItemHeight = 13;
            this.ComboBoxOutMode.LMSContextMenu = null;
            this.ComboBoxOutMode.Location = new System.Drawing.Point(68, 30);
            this.ComboBoxOutMode.MaxDropDownItem = 6;
            this.ComboBoxOutMode.Name = "ComboBoxOutMode";
            this.ComboBoxOutMode.ReadOnly = true;
            this.ComboBoxOutMode.SelectedIndex = -1;
            this.ComboBoxOutMode.SelectedIndexWithoutEvent = -1;
            this.ComboBoxOutMode.SelectedItem = null;
            this.ComboBoxOutMode.Size = new System.Drawing.Size(123, 24);
            this.ComboBoxOutMode.TabIndex = 1;
            // 
            // LabelTrigOut
            // 
            this.LabelTrigOut.AutoSize = true;
            this.LabelTrigOut.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.LabelTrigOut.BorderVisible = false;
            this.LabelTrigOut.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTrigOut.LMSContextMenu = null;
            this.LabelTrigOut.Location = new System.Drawing.Point(10, 70);
            this.LabelTrigOut.Name = "LabelTrigOut";
            this.LabelTrigOut.Size = new System.Drawing.Size(66, 13);
            this.LabelTrigOut.TabIndex = 2;
            this.LabelTrigOut.Text = "Trigger-Line:";
            // 
            // ComboBoxTrigOut
            // 
            this.ComboBoxTrigOut.BackColor = System.Drawing.SystemColors.Control;
            this.ComboBoxTrigOut.DataSource = null;
            this.ComboBoxTrigOut.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ComboBoxTrigOut.ForeColor = System.Drawing.Color.White;
            this.ComboBoxTrigOut.ItemHeight = 13;
            this.ComboBoxTrigOut.LMSContextMenu = null;
            this.ComboBoxTrigOut.Location = new System.Drawing.Point(68, 64);
            this.ComboBoxTrigOut.MaxDropDownItem = 6;
            this.ComboBoxTrigOut.Name = "ComboBoxTrigOut";
            this.ComboBoxTrigOut.ReadOnly = true;
            this.ComboBoxTrigOut.SelectedIndex = -1;
            this.ComboBoxTrigOut.SelectedIndexWithoutEvent = -1;
            this.ComboBoxTrigOut.SelectedItem = null;
            this.ComboBoxTrigOut.Size = new System.Drawing.Size(123, 24);
            this.ComboBoxTrigOut.TabIndex = 3;
            // 
            // WidefieldJobTriggerSettingsControl
            // 
            this.Controls.Add(this.FrameLabelTrigOut);
            this.Controls.Add(this.FrameLabelTrigIn);
            this.Name = "WidefieldJobTriggerSettingsControl";
            this.Size = new System.Drawing.Size(438, 120);
            this.FrameLabelTrigIn.ResumeLayout(false);
            this.FrameLabelTrigIn.PerformLayout();
            this.FrameLabelTrigOut.ResumeLayout(false);
            this.FrameLabelTrigOut.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

#pragma warning restore 1591
