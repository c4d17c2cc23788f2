/*
 * Builds a fixed 680 by 502 panel of trigger settings in four framed groups: trigger in, trigger
 * out, and trigger out on function start and on function end. Each group holds a trigger-line
 * combo box, "Record in Event List" and "Show in Graph" check boxes and a description text box;
 * the two in/out groups also hold a mode combo box. Every control is a public field, so outside
 * code fills and reads them.
 */
#pragma warning disable 1591

namespace LASLife.DesignerControls {
    
    
    public class EPWidefieldJobTriggerSettingsControl : VelmeTro.GUI.RALVONOPanel {
        
        public VelmeTro.GUI.RALVONOFrameLabel FrameLabelTrigOutStart;
        
        public VelmeTro.GUI.LMSComboBox ComboBoxTriggerOutOnStart;
        
        public VelmeTro.GUI.LMSCheckBox CheckBoxShowGraphTrigOutStart;
        
        public VelmeTro.GUI.LMSCheckBox CheckBoxRecEventTrigOutStart;
        
        public VelmeTro.GUI.LMSComboBox ComboBoxTriggerOutOnEnd;
        
        public VelmeTro.GUI.LMSCheckBox CheckBoxShowGraphTrigOutEnd;
        
        public VelmeTro.GUI.LMSCheckBox CheckBoxRecEventTrigOutEnd;
        
        public VelmeTro.GUI.RALVONOFrameLabel FrameLabelTrigInFrames;
        
        public VelmeTro.GUI.LMSLabel LabelTrigInMode;
        
        public VelmeTro.GUI.LMSLabel LabelTriggerIn;
        
        public VelmeTro.GUI.LMSComboBox ComboBoxTriggerInMode;
        
        public VelmeTro.GUI.RALVONOFrameLabel FrameLabelTrigOutOnFrames;
        
        public VelmeTro.GUI.LMSComboBox ComboBoxTriggerOutMode;
        
        public VelmeTro.GUI.LMSCheckBox CheckBoxShowGraphTrigIn;
        
        public VelmeTro.GUI.LMSCheckBox CheckBoxRecEventTrigIn;
        
        public VelmeTro.GUI.LMSCheckBox CheckBoxShowGraphTrigOut;
        
        public VelmeTro.GUI.LMSCheckBox CheckBoxRecEventTrigOut;
        
        public VelmeTro.GUI.LMSLabel LabelTriggerOutOnEnd;
        
        public VelmeTro.GUI.LMSLabel LabelTrigOutMode;
        
        public VelmeTro.GUI.LMSLabel LabelTriggerOut;
        
        public VelmeTro.GUI.LMSLabel LabelTriggerOutOnStart;
        
        public VelmeTro.GUI.LMSLabel lmsLabel2;
        
        public VelmeTro.GUI.RALVONOTextBox TextBoxDescriptionTrigOutOnStart;
        
        public VelmeTro.GUI.LMSLabel lmsLabel3;
        
        public VelmeTro.GUI.RALVONOTextBox TextBoxDescriptionTrigOutOnEnd;
        
        public VelmeTro.GUI.LMSLabel lmsLabel4;
        
        public VelmeTro.GUI.RALVONOTextBox TextBoxDescriptionTrigIn;
        
        public VelmeTro.GUI.LMSLabel lmsLabel5;
        
        public VelmeTro.GUI.RALVONOTextBox TextBoxDescriptionTrigOut;
        
        public VelmeTro.GUI.LMSButton ButtonClose;
        
        public VelmeTro.GUI.LMSComboBox ComboBoxTriggerIn;
        
        public VelmeTro.GUI.LMSComboBox ComboBoxTriggerOut;
        
        public VelmeTro.GUI.RALVONOFrameLabel FrameLabelTrigOutEnd;
        
        public EPWidefieldJobTriggerSettingsControl() {
            this.InitializeComponent();
        }
        
        #region Vom Designer generierter Code

        /// <summary>
        /// Creates all controls first, then suspends layout on the four frames and the panel so
        /// that property and child changes do not cause relayouts, and resumes each at the end.
        /// Every combo box starts with no data source and no selection (index -1), so the lists
        /// stay empty until they are filled elsewhere.
        /// </summary>
        private void InitializeComponent() {
            this.FrameLabelTrigOutStart = new VelmeTro.GUI.RALVONOFrameLabel();
            this.lmsLabel2 = new VelmeTro.GUI.LMSLabel();
            this.TextBoxDescriptionTrigOutOnStart = new VelmeTro.GUI.RALVONOTextBox();
            this.ComboBoxTriggerOutOnStart = new VelmeTro.GUI.LMSComboBox();
            this.LabelTriggerOutOnStart = new VelmeTro.GUI.LMSLabel();
            this.CheckBoxShowGraphTrigOutStart = new VelmeTro.GUI.LMSCheckBox();
            this.CheckBoxRecEventTrigOutStart = new VelmeTro.GUI.LMSCheckBox();
            this.FrameLabelTrigOutEnd = new VelmeTro.GUI.RALVONOFrameLabel();
            this.lmsLabel3 = new VelmeTro.GUI.LMSLabel();
            this.TextBoxDescriptionTrigOutOnEnd = new VelmeTro.GUI.RALVONOTextBox();
            this.ComboBoxTriggerOutOnEnd = new VelmeTro.GUI.LMSComboBox();
            this.CheckBoxShowGraphTrigOutEnd = new VelmeTro.GUI.LMSCheckBox();
            this.CheckBoxRecEventTrigOutEnd = new VelmeTro.GUI.LMSCheckBox();
            this.LabelTriggerOutOnEnd = new VelmeTro.GUI.LMSLabel();
            this.FrameLabelTrigInFrames = new VelmeTro.GUI.RALVONOFrameLabel();
            this.ComboBoxTriggerIn = new VelmeTro.GUI.LMSComboBox();
            this.lmsLabel4 = new VelmeTro.GUI.LMSLabel();
            this.TextBoxDescriptionTrigIn = new VelmeTro.GUI.RALVONOTextBox();
            this.CheckBoxShowGraphTrigIn = new VelmeTro.GUI.LMSCheckBox();
            this.CheckBoxRecEventTrigIn = new VelmeTro.GUI.LMSCheckBox();
            this.LabelTrigInMode = new VelmeTro.GUI.LMSLabel();
            this.LabelTriggerIn = new VelmeTro.GUI.LMSLabel();
            this.ComboBoxTriggerInMode = new VelmeTro.GUI.LMSComboBox();
            this.FrameLabelTrigOutOnFrames = new VelmeTro.GUI.RALVONOFrameLabel();
            this.ComboBoxTriggerOut = new VelmeTro.GUI.LMSComboBox();
            this.lmsLabel5 = new VelmeTro.GUI.LMSLabel();
            this.TextBoxDescriptionTrigOut = new VelmeTro.GUI.RALVONOTextBox();
            this.CheckBoxShowGraphTrigOut = new VelmeTro.GUI.LMSCheckBox();
            this.CheckBoxRecEventTrigOut = new VelmeTro.GUI.LMSCheckBox();
            this.LabelTrigOutMode = new VelmeTro.GUI.LMSLabel();
            this.LabelTriggerOut = new VelmeTro.GUI.LMSLabel();
            this.ComboBoxTriggerOutMode = new VelmeTro.GUI.LMSComboBox();
            this.ButtonClose = new VelmeTro.GUI.LMSButton();
            this.FrameLabelTrigOutStart.SuspendLayout();
            this.FrameLabelTrigOutEnd.SuspendLayout();
            this.FrameLabelTrigInFrames.SuspendLayout();
            this.FrameLabelTrigOutOnFrames.SuspendLayout();
            this.SuspendLayout();
            // 
            // FrameLabelTrigOutStart
            // 
            this.FrameLabelTrigOutStart.Controls.Add(this.lmsLabel2);
            this.FrameLabelTrigOutStart.Controls.Add(this.TextBoxDescriptionTrigOutOnStart);
            this.FrameLabelTrigOutStart.Controls.Add(this.ComboBoxTriggerOutOnStart);
            this.FrameLabelTrigOutStart.Controls.Add(this.LabelTriggerOutOnStart);
            this.FrameLabelTrigOutStart.Controls.Add(this.CheckBoxShowGraphTrigOutStart);
            this.FrameLabelTrigOutStart.Controls.Add(this.CheckBoxRecEventTrigOutStart);
            this.FrameLabelTrigOutStart.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FrameLabelTrigOutStart.LMSContextMenu = null;
            this.FrameLabelTrigOutStart.Location = new System.Drawing.Point(244, 10);
            this.FrameLabelTrigOutStart.Name = "FrameLabelTrigOutStart";
            this.FrameLabelTrigOutStart.Size = new System.Drawing.Size(200, 189);
            this.FrameLabelTrigOutStart.TabIndex = 1;
            this.FrameLabelTrigOutStart.Text = "Trigger Out on function Start";
            // 
            // lmsLabel2
            // 
            this.lmsLabel2.AutoSize = true;
            this.lmsLabel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.lmsLabel2.BorderVisible = false;
            this.lmsLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabel2.LMSContextMenu = null;
            this.lmsLabel2.Location = new System.Drawing.Point(43, 124);
            this.lmsLabel2.Name = "lmsLabel2";
            this.lmsLabel2.Size = new System.Drawing.Size(60, 13);
            this.lmsLabel2.TabIndex = 6;
            this.lmsLabel2.Text = "Description";
            // 
            // TextBoxDescriptionTrigOutOnStart
            // 
            this.TextBoxDescriptionTrigOutOnStart.AutoSubmit = false;
            this.TextBoxDescriptionTrigOutOnStart.BackColor = System.Drawing.Color.White;
            this.TextBoxDescriptionTrigOutOnStart.Border = true;
            this.TextBoxDescriptionTrigOutOnStart.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.TextBoxDescriptionTrigOutOnStart.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.TextBoxDescriptionTrigOutOnStart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxDescriptionTrigOutOnStart.ColorSignalIfSubmitted = true;
            this.TextBoxDescriptionTrigOutOnStart.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxDescriptionTrigOutOnStart.ForeColor = System.Drawing.Color.Black;
            this.TextBoxDescriptionTrigOutOnStart.IsDoubleDigit = false;
            this.TextBoxDescriptionTrigOutOnStart.IsIntDigit = false;
            this.TextBoxDescriptionTrigOutOnStart.LMSContextMenu = null;
            this.TextBoxDescriptionTrigOutOnStart.Location = new System.Drawing.Point(45, 142);
            this.TextBoxDescriptionTrigOutOnStart.Name = "TextBoxDescriptionTrigOutOnStart";
            this.TextBoxDescriptionTrigOutOnStart.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
            this.TextBoxDescriptionTrigOutOnStart.SignalInterval = 100;
            this.TextBoxDescriptionTrigOutOnStart.Size = new System.Drawing.Size(130, 20);
            this.TextBoxDescriptionTrigOutOnStart.SubmitInterval = 2000;
            this.TextBoxDescriptionTrigOutOnStart.SubmitTextOnLostFocus = true;
            this.TextBoxDescriptionTrigOutOnStart.TabIndex = 5;
            // 
            // ComboBoxTriggerOutOnStart
            // 
            this.ComboBoxTriggerOutOnStart.BackColor = System.Drawing.SystemColors.Control;
            this.ComboBoxTriggerOutOnStart.DataSource = null;
            this.ComboBoxTriggerOutOnStart.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ComboBoxTriggerOutOnStart.ForeColor = System.Drawing.Color.White;
            this.ComboBoxTriggerOutOnStart.ItemHeight = 13;
            this.ComboBoxTriggerOutOnStart.LMSContextMenu = null;
            this.ComboBoxTriggerOutOnStart.Location = new System.Drawing.Point(71, 30);
            this.ComboBoxTriggerOutOnStart.MaxDropDownItem = 6;
            this.ComboBoxTriggerOutOnStart.Name = "ComboBoxTriggerOutOnStart";
            this.ComboBoxTriggerOutOnStart.ReadOnly = true;
            this.ComboBoxTriggerOutOnStart.SelectedIndex = -1;
            this.ComboBoxTriggerOutOnStart.SelectedIndexWithoutEvent = -1;
            this.ComboBoxTriggerOutOnStart.SelectedItem = null;
            this.ComboBoxTriggerOutOnStart.Size = new System.Drawing.Size(107, 24);
            this.ComboBoxTriggerOutOnStart.TabIndex = 3;
            // 
            // LabelTriggerOutOnStart
            // 
            this.LabelTriggerOutOnStart.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.LabelTriggerOutOnStart.BorderVisible = false;
            this.LabelTriggerOutOnStart.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTriggerOutOnStart.LMSContextMenu = null;
            this.LabelTriggerOutOnStart.Location = new System.Drawing.Point(10, 36);
            this.LabelTriggerOutOnStart.Name = "LabelTriggerOutOnStart";
            this.LabelTriggerOutOnStart.Size = new System.Drawing.Size(66, 13);
            this.LabelTriggerOutOnStart.TabIndex = 14;
            this.LabelTriggerOutOnStart.Text = "Trigger-Line:";
            // 
            // CheckBoxShowGraphTrigOutStart
            // 
            this.CheckBoxShowGraphTrigOutStart.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxShowGraphTrigOutStart.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxShowGraphTrigOutStart.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxShowGraphTrigOutStart.LMSContextMenu = null;
            this.CheckBoxShowGraphTrigOutStart.Location = new System.Drawing.Point(13, 94);
            this.CheckBoxShowGraphTrigOutStart.Name = "CheckBoxShowGraphTrigOutStart";
            this.CheckBoxShowGraphTrigOutStart.Size = new System.Drawing.Size(104, 21);
            this.CheckBoxShowGraphTrigOutStart.TabIndex = 1;
            this.CheckBoxShowGraphTrigOutStart.Text = "Show in Graph";
            this.CheckBoxShowGraphTrigOutStart.UseVisualStyleBackColor = false;
            // 
            // CheckBoxRecEventTrigOutStart
            // 
            this.CheckBoxRecEventTrigOutStart.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxRecEventTrigOutStart.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxRecEventTrigOutStart.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxRecEventTrigOutStart.LMSContextMenu = null;
            this.CheckBoxRecEventTrigOutStart.Location = new System.Drawing.Point(13, 67);
            this.CheckBoxRecEventTrigOutStart.Name = "CheckBoxRecEventTrigOutStart";
            this.CheckBoxRecEventTrigOutStart.Size = new System.Drawing.Size(128, 21);
            this.CheckBoxRecEventTrigOutStart.TabIndex = 0;
            this.CheckBoxRecEventTrigOutStart.Text = "Record in Event List";
            this.CheckBoxRecEventTrigOutStart.UseVisualStyleBackColor = false;
            // 
            // FrameLabelTrigOutEnd
            // 
            this.FrameLabelTrigOutEnd.Controls.Add(this.lmsLabel3);
            this.FrameLabelTrigOutEnd.Controls.Add(this.TextBoxDescriptionTrigOutOnEnd);
            this.FrameLabelTrigOutEnd.Controls.Add(this.ComboBoxTriggerOutOnEnd);
            this.FrameLabelTrigOutEnd.Controls.Add(this.CheckBoxShowGraphTrigOutEnd);
            this.FrameLabelTrigOutEnd.Controls.Add(this.CheckBoxRecEventTrigOutEnd);
            this.FrameLabelTrigOutEnd.Controls.Add(this.LabelTriggerOutOnEnd);
            this.FrameLabelTrigOutEnd.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FrameLabelTrigOutEnd.LMSContextMenu = null;
            this.FrameLabelTrigOutEnd.Location = new System.Drawing.Point(462, 10);
            this.FrameLabelTrigOutEnd.Name = "FrameLabelTrigOutEnd";
            this.FrameLabelTrigOutEnd.Size = new System.Drawing.Size(200, 189);
            this.FrameLabelTrigOutEnd.TabIndex = 2;
            this.FrameLabelTrigOutEnd.Text = "Trigger Out on function End";
            // 
            // lmsLabel3
            // 
            this.lmsLabel3.AutoSize = true;
            this.lmsLabel3.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.lmsLabel3.BorderVisible = false;
            this.lmsLabel3.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabel3.LMSContextMenu = null;
            this.lmsLabel3.Location = new System.Drawing.Point(43, 124);
            this.lmsLabel3.Name = "lmsLabel3";
            this.lmsLabel3.Size = new System.Drawing.Size(60, 13);
            this.lmsLabel3.TabIndex = 6;
            this.lmsLabel3.Text = "Description";
            // 
            // TextBoxDescriptionTrigOutOnEnd
            // 
            this.TextBoxDescriptionTrigOutOnEnd.AutoSubmit = false;
            this.TextBoxDescriptionTrigOutOnEnd.BackColor = System.Drawing.Color.White;
            this.TextBoxDescriptionTrigOutOnEnd.Border = true;
            this.TextBoxDescriptionTrigOutOnEnd.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.TextBoxDescriptionTrigOutOnEnd.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.TextBoxDescriptionTrigOutOnEnd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxDescriptionTrigOutOnEnd.ColorSignalIfSubmitted = true;
            this.TextBoxDescriptionTrigOutOnEnd.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxDescriptionTrigOutOnEnd.ForeColor = System.Drawing.Color.Black;
            this.TextBoxDescriptionTrigOutOnEnd.IsDoubleDigit = false;
            this.TextBoxDescriptionTrigOutOnEnd.IsIntDigit = false;
            this.TextBoxDescriptionTrigOutOnEnd.LMSContextMenu = null;
            this.TextBoxDescriptionTrigOutOnEnd.Location = new System.Drawing.Point(45, 142);
            this.TextBoxDescriptionTrigOutOnEnd.Name = "TextBoxDescriptionTrigOutOnEnd";
            this.TextBoxDescriptionTrigOutOnEnd.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
            this.TextBoxDescriptionTrigOutOnEnd.SignalInterval = 100;
            this.TextBoxDescriptionTrigOutOnEnd.Size = new System.Drawing.Size(130, 20);
            this.TextBoxDescriptionTrigOutOnEnd.SubmitInterval = 2000;
            this.TextBoxDescriptionTrigOutOnEnd.SubmitTextOnLostFocus = true;
            this.TextBoxDescriptionTrigOutOnEnd.TabIndex = 5;
            // 
            // ComboBoxTriggerOutOnEnd
            // 
            this.ComboBoxTriggerOutOnEnd.BackColor = System.Drawing.SystemColors.Control;
            this.ComboBoxTriggerOutOnEnd.DataSource = null;
            this.ComboBoxTriggerOutOnEnd.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ComboBoxTriggerOutOnEnd.ForeColor = System.Drawing.Color.White;
            this.ComboBoxTriggerOutOnEnd.ItemHeight = 13;
            this.ComboBoxTriggerOutOnEnd.LMSContextMenu = null;
            this.ComboBoxTriggerOutOnEnd.Location = new System.Drawing.Point(74, 30);
            this.ComboBoxTriggerOutOnEnd.MaxDropDownItem = 6;
            this.ComboBoxTriggerOutOnEnd.Name = "ComboBoxTriggerOutOnEnd";
            this.ComboBoxTriggerOutOnEnd.ReadOnly = true;
            this.ComboBoxTriggerOutOnEnd.SelectedIndex = -1;
            this.ComboBoxTriggerOutOnEnd.SelectedIndexWithoutEvent = -1;
            this.ComboBoxTriggerOutOnEnd.SelectedItem = null;
            this.ComboBoxTriggerOutOnEnd.Size = new System.Drawing.Size(101, 24);
            this.ComboBoxTriggerOutOnEnd.TabIndex = 3;
            // 
            // CheckBoxShowGraphTrigOutEnd
            // 
            this.CheckBoxShowGraphTrigOutEnd.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxShowGraphTrigOutEnd.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxShowGraphTrigOutEnd.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxShowGraphTrigOutEnd.LMSContextMenu = null;
            this.CheckBoxShowGraphTrigOutEnd.Location = new System.Drawing.Point(13, 94);
            this.CheckBoxShowGraphTrigOutEnd.Name = "CheckBoxShowGraphTrigOutEnd";
            this.CheckBoxShowGraphTrigOutEnd.Size = new System.Drawing.Size(104, 21);
            this.CheckBoxShowGraphTrigOutEnd.TabIndex = 1;
            this.CheckBoxShowGraphTrigOutEnd.Text = "Show in Graph";
            this.CheckBoxShowGraphTrigOutEnd.UseVisualStyleBackColor = false;
            // 
            // CheckBoxRecEventTrigOutEnd
            // 
            this.CheckBoxRecEventTrigOutEnd.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxRecEventTrigOutEnd.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxRecEventTrigOutEnd.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxRecEventTrigOutEnd.LMSContextMenu = null;
            this.CheckBoxRecEventTrigOutEnd.Location = new System.Drawing.Point(13, 67);
            this.CheckBoxRecEventTrigOutEnd.Name = "CheckBoxRecEventTrigOutEnd";
            this.CheckBoxRecEventTrigOutEnd.Size = new System.Drawing.Size(127, 21);
            this.CheckBoxRecEventTrigOutEnd.TabIndex = 0;
            this.CheckBoxRecEventTrigOutEnd.Text = "Record in Event List";
            this.CheckBoxRecEventTrigOutEnd.UseVisualStyleBackColor = false;
            // 
            // LabelTriggerOutOnEnd
            // 
            this.LabelTriggerOutOnEnd.AutoSize = true;
            this.LabelTriggerOutOnEnd.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.LabelTriggerOutOnEnd.BorderVisible = false;
            this.LabelTriggerOutOnEnd.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTriggerOutOnEnd.LMSContextMenu = null;
            this.LabelTriggerOutOnEnd.Location = new System.Drawing.Point(13, 36);
            this.LabelTriggerOutOnEnd.Name = "LabelTriggerOutOnEnd";
            this.LabelTriggerOutOnEnd.Size = new System.Drawing.Size(66, 13);
            this.LabelTriggerOutOnEnd.TabIndex = 8;
            this.LabelTriggerOutOnEnd.Text = "Trigger-Line:";
            // 
            // FrameLabelTrigInFrames
            // 
            this.FrameLabelTrigInFrames.Controls.Add(this.ComboBoxTriggerIn);
            this.FrameLabelTrigInFrames.Controls.Add(this.lmsLabel4);
            this.FrameLabelTrigInFrames.Controls.Add(this.TextBoxDescriptionTrigIn);
            this.FrameLabelTrigInFrames.Controls.Add(this.CheckBoxShowGraphTrigIn);
            this.FrameLabelTrigInFrames.Controls.Add(this.CheckBoxRecEventTrigIn);
            this.FrameLabelTrigInFrames.Controls.Add(this.LabelTrigInMode);
            this.FrameLabelTrigInFrames.Controls.Add(this.LabelTriggerIn);
            this.FrameLabelTrigInFrames.Controls.Add(this.ComboBoxTriggerInMode);
            this.FrameLabelTrigInFrames.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FrameLabelTrigInFrames.LMSContextMenu = null;
            this.FrameLabelTrigInFrames.Location = new System.Drawing.Point(10, 10);
            this.FrameLabelTrigInFrames.Name = "FrameLabelTrigInFrames";
            this.FrameLabelTrigInFrames.Size = new System.Drawing.Size(214, 450);
            this.FrameLabelTrigInFrames.TabIndex = 3;
            this.FrameLabelTrigInFrames.Text = "Trigger IN";
            this.FrameLabelTrigInFrames.Paint += new System.Windows.Forms.PaintEventHandler(this.FrameLabelTrigInFrames_Paint);
            // 
            // ComboBoxTriggerIn
            // 
            this.ComboBoxTriggerIn.BackColor = System.Drawing.SystemColors.Control;
            this.ComboBoxTriggerIn.DataSource = null;
            this.ComboBoxTriggerIn.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ComboBoxTriggerIn.ForeColor = System.Drawing.Color.White;
            this.ComboBoxTriggerIn.ItemHeight = 13;
            this.ComboBoxTriggerIn.LMSContextMenu = null;
            this.ComboBoxTriggerIn.Location = new System.Drawing.Point(68, 64);
            this.ComboBoxTriggerIn.MaxDropDownItem = 6;
            this.ComboBoxTriggerIn.Name = "ComboBoxTriggerIn";
            this.ComboBoxTriggerIn.ReadOnly = true;
            this.ComboBoxTriggerIn.SelectedIndex = -1;
            this.ComboBoxTriggerIn.SelectedIndexWithoutEvent = -1;
            this.ComboBoxTriggerIn.SelectedItem = null;
            this.ComboBoxTriggerIn.Size = new System.Drawing.Size(123, 24);
            this.ComboBoxTriggerIn.TabIndex = 24;
            this.ComboBoxTriggerIn.Click += new System.EventHandler(this.lmsComboBox2_Click);
            // 
            // lmsLabel4
            // 
            this.lmsLabel4.AutoSize = true;
            this.lmsLabel4.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.lmsLabel4.BorderVisible = false;
            this.lmsLabel4.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabel4.LMSContextMenu = null;
            this.lmsLabel4.Location = new System.Drawing.Point(43, 156);
            this.lmsLabel4.Name = "lmsLabel4";
            this.lmsLabel4.Size = new System.Drawing.Size(60, 13);
            this.lmsLabel4.TabIndex = 12;
            this.lmsLabel4.Text = "Description";
            // 
            // TextBoxDescriptionTrigIn
            // 
            this.TextBoxDescriptionTrigIn.AutoSubmit = false;
            this.TextBoxDescriptionTrigIn.BackColor = System.Drawing.Color.White;
            this.TextBoxDescriptionTrigIn.Border = true;
            this.TextBoxDescriptionTrigIn.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.TextBoxDescriptionTrigIn.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.TextBoxDescriptionTrigIn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxDescriptionTrigIn.ColorSignalIfSubmitted = true;
            this.TextBoxDescriptionTrigIn.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxDescriptionTrigIn.ForeColor = System.Drawing.Color.Black;
            this.TextBoxDescriptionTrigIn.IsDoubleDigit = false;
            this.TextBoxDescriptionTrigIn.IsIntDigit = false;
            this.TextBoxDescriptionTrigIn.LMSContextMenu = null;
            this.TextBoxDescriptionTrigIn.Location = new System.Drawing.Point(45, 175);
            this.TextBoxDescriptionTrigIn.Name = "TextBoxDescriptionTrigIn";
            this.TextBoxDescriptionTrigIn.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
            this.TextBoxDescriptionTrigIn.SignalInterval = 100;
            this.TextBoxDescriptionTrigIn.Size = new System.Drawing.Size(146, 20);
            this.TextBoxDescriptionTrigIn.SubmitInterval = 2000;
            this.TextBoxDescriptionTrigIn.SubmitTextOnLostFocus = true;
            this.TextBoxDescriptionTrigIn.TabIndex = 11;
            // 
            // CheckBoxShowGraphTrigIn
            // 
            this.CheckBoxShowGraphTrigIn.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxShowGraphTrigIn.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxShowGraphTrigIn.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxShowGraphTrigIn.LMSContextMenu = null;
            this.CheckBoxShowGraphTrigIn.Location = new System.Drawing.Point(13, 126);
            this.CheckBoxShowGraphTrigIn.Name = "CheckBoxShowGraphTrigIn";
            this.CheckBoxShowGraphTrigIn.Size = new System.Drawing.Size(104, 21);
            this.CheckBoxShowGraphTrigIn.TabIndex = 8;
            this.CheckBoxShowGraphTrigIn.Text = "Show in Graph";
            this.CheckBoxShowGraphTrigIn.UseVisualStyleBackColor = false;
            // 
            // CheckBoxRecEventTrigIn
            // 
            this.CheckBoxRecEventTrigIn.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxRecEventTrigIn.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxRecEventTrigIn.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxRecEventTrigIn.LMSContextMenu = null;
            this.CheckBoxRecEventTrigIn.Location = new System.Drawing.Point(13, 99);
            this.CheckBoxRecEventTrigIn.Name = "CheckBoxRecEventTrigIn";
            this.CheckBoxRecEventTrigIn.Size = new System.Drawing.Size(127, 21);
            this.CheckBoxRecEventTrigIn.TabIndex = 7;
            this.CheckBoxRecEventTrigIn.Text = "Record in Event List";
            this.CheckBoxRecEventTrigIn.UseVisualStyleBackColor = false;
            // 
            // LabelTrigInMode
            // 
            this.LabelTrigInMode.AutoSize = true;
            this.LabelTrigInMode.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.LabelTrigInMode.BorderVisible = false;
            this.LabelTrigInMode.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTrigInMode.LMSContextMenu = null;
            this.LabelTrigInMode.Location = new System.Drawing.Point(10, 36);
            this.LabelTrigInMode.Name = "LabelTrigInMode";
            this.LabelTrigInMode.Size = new System.Drawing.Size(36, 13);
            this.LabelTrigInMode.TabIndex = 2;
            this.LabelTrigInMode.Text = "Mode:";
            // 
            // LabelTriggerIn
            // 
            this.LabelTriggerIn.AutoSize = true;
            this.LabelTriggerIn.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.LabelTriggerIn.BorderVisible = false;
            this.LabelTriggerIn.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTriggerIn.LMSContextMenu = null;
            this.LabelTriggerIn.Location = new System.Drawing.Point(10, 70);
            this.LabelTriggerIn.Name = "LabelTriggerIn";
            this.LabelTriggerIn.Size = new System.Drawing.Size(66, 13);
            this.LabelTriggerIn.TabIndex = 1;
            this.LabelTriggerIn.Text = "Trigger-Line:";
            // 
            // ComboBoxTriggerInMode
            // 
            this.ComboBoxTriggerInMode.BackColor = System.Drawing.SystemColors.Control;
            this.ComboBoxTriggerInMode.DataSource = null;
            this.ComboBoxTriggerInMode.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ComboBoxTriggerInMode.ForeColor = System.Drawing.Color.White;
            this.ComboBoxTriggerInMode.ItemHeight = 13;
            this.ComboBoxTriggerInMode.LMSContextMenu = null;
            this.ComboBoxTriggerInMode.Location = new System.Drawing.Point(68, 30);
            this.ComboBoxTriggerInMode.MaxDropDownItem = 6;
            this.ComboBoxTriggerInMode.Name = "ComboBoxTriggerInMode";
            this.ComboBoxTriggerInMode.ReadOnly = true;
            this.ComboBoxTriggerInMode.SelectedIndex = -1;
            this.ComboBoxTriggerInMode.SelectedIndexWithoutEvent = -1;
            this.ComboBoxTriggerInMode.SelectedItem = null;
            this.ComboBoxTriggerInMode.Size = new System.Drawing.Size(123, 24);
            this.ComboBoxTriggerInMode.TabIndex = 0;
            this.ComboBoxTriggerInMode.Click += new System.EventHandler(this.ComboBoxTriggerInOnFrames_Click);
            // 
            // FrameLabelTrigOutOnFrames
            // 
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.ComboBoxTriggerOut);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.lmsLabel5);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.TextBoxDescriptionTrigOut);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.CheckBoxShowGraphTrigOut);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.CheckBoxRecEventTrigOut);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.LabelTrigOutMode);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.LabelTriggerOut);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.ComboBoxTriggerOutMode);
            this.FrameLabelTrigOutOnFrames.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FrameLabelTrigOutOnFrames.LMSContextMenu = null;
            this.FrameLabelTrigOutOnFrames.Location = new System.Drawing.Point(244, 220);
            this.FrameLabelTrigOutOnFrames.Name = "FrameLabelTrigOutOnFrames";
            this.FrameLabelTrigOutOnFrames.Size = new System.Drawing.Size(418, 240);
            this.FrameLabelTrigOutOnFrames.TabIndex = 4;
            this.FrameLabelTrigOutOnFrames.Text = "Trigger OUT";
            // 
            // ComboBoxTriggerOut
            // 
            this.ComboBoxTriggerOut.BackColor = System.Drawing.SystemColors.Control;
            this.ComboBoxTriggerOut.DataSource = null;
            this.ComboBoxTriggerOut.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ComboBoxTriggerOut.ForeColor = System.Drawing.Color.White;
            this.ComboBoxTriggerOut.ItemHeight = 13;
            this.ComboBoxTriggerOut.LMSContextMenu = null;
            this.ComboBoxTriggerOut.Location = new System.Drawing.Point(71, 63);
            this.ComboBoxTriggerOut.MaxDropDownItem = 6;
            this.ComboBoxTriggerOut.Name = "ComboBoxTriggerOut";
            this.ComboBoxTriggerOut.ReadOnly = true;
            this.ComboBoxTriggerOut.SelectedIndex = -1;
            this.ComboBoxTriggerOut.SelectedIndexWithoutEvent = -1;
            this.ComboBoxTriggerOut.SelectedItem = null;
            this.ComboBoxTriggerOut.Size = new System.Drawing.Size(123, 24);
            this.ComboBoxTriggerOut.TabIndex = 23;
            this.ComboBoxTriggerOut.Click += new System.EventHandler(this.lmsComboBox1_Click);
            // 
            // lmsLabel5
            // 
            this.lmsLabel5.AutoSize = true;
            this.lmsLabel5.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.lmsLabel5.BorderVisible = false;
            this.lmsLabel5.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabel5.LMSContextMenu = null;
            this.lmsLabel5.Location = new System.Drawing.Point(46, 173);
            this.lmsLabel5.Name = "lmsLabel5";
            this.lmsLabel5.Size = new System.Drawing.Size(60, 13);
            this.lmsLabel5.TabIndex = 22;
            this.lmsLabel5.Text = "Description";
            // 
            // TextBoxDescriptionTrigOut
            // 
            this.TextBoxDescriptionTrigOut.AutoSubmit = false;
            this.TextBoxDescriptionTrigOut.BackColor = System.Drawing.Color.White;
            this.TextBoxDescriptionTrigOut.Border = true;
            this.TextBoxDescriptionTrigOut.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.TextBoxDescriptionTrigOut.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.TextBoxDescriptionTrigOut.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxDescriptionTrigOut.ColorSignalIfSubmitted = true;
            this.TextBoxDescriptionTrigOut.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxDescriptionTrigOut.ForeColor = System.Drawing.Color.Black;
            this.TextBoxDescriptionTrigOut.IsDoubleDigit = false;
            this.TextBoxDescriptionTrigOut.IsIntDigit = false;
            this.TextBoxDescriptionTrigOut.LMSContextMenu = null;
            this.TextBoxDescriptionTrigOut.Location = new System.Drawing.Point(48, 192);
            this.TextBoxDescriptionTrigOut.Name = "TextBoxDescriptionTrigOut";
            this.TextBoxDescriptionTrigOut.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
            this.TextBoxDescriptionTrigOut.SignalInterval = 100;
            this.TextBoxDescriptionTrigOut.Size = new System.Drawing.Size(130, 20);
            this.TextBoxDescriptionTrigOut.SubmitInterval = 2000;
            this.TextBoxDescriptionTrigOut.SubmitTextOnLostFocus = true;
            this.TextBoxDescriptionTrigOut.TabIndex = 21;
            // 
            // CheckBoxShowGraphTrigOut
            // 
            this.CheckBoxShowGraphTrigOut.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxShowGraphTrigOut.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxShowGraphTrigOut.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxShowGraphTrigOut.LMSContextMenu = null;
            this.CheckBoxShowGraphTrigOut.Location = new System.Drawing.Point(13, 139);
            this.CheckBoxShowGraphTrigOut.Name = "CheckBoxShowGraphTrigOut";
            this.CheckBoxShowGraphTrigOut.Size = new System.Drawing.Size(104, 21);
            this.CheckBoxShowGraphTrigOut.TabIndex = 10;
            this.CheckBoxShowGraphTrigOut.Text = "Show in Graph";
            this.CheckBoxShowGraphTrigOut.UseVisualStyleBackColor = false;
            // 
            // CheckBoxRecEventTrigOut
            // 
            this.CheckBoxRecEventTrigOut.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxRecEventTrigOut.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxRecEventTrigOut.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxRecEventTrigOut.LMSContextMenu = null;
            this.CheckBoxRecEventTrigOut.Location = new System.Drawing.Point(13, 112);
            this.CheckBoxRecEventTrigOut.Name = "CheckBoxRecEventTrigOut";
            this.CheckBoxRecEventTrigOut.Size = new System.Drawing.Size(128, 21);
            this.CheckBoxRecEventTrigOut.TabIndex = 9;
            this.CheckBoxRecEventTrigOut.Text = "Record in Event List";
            this.CheckBoxRecEventTrigOut.UseVisualStyleBackColor = false;
            // 
            // LabelTrigOutMode
            // 
            this.LabelTrigOutMode.AutoSize = true;
            this.LabelTrigOutMode.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.LabelTrigOutMode.BorderVisible = false;
            this.LabelTrigOutMode.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTrigOutMode.LMSContextMenu = null;
            this.LabelTrigOutMode.Location = new System.Drawing.Point(10, 35);
            this.LabelTrigOutMode.Name = "LabelTrigOutMode";
            this.LabelTrigOutMode.Size = new System.Drawing.Size(36, 13);
            this.LabelTrigOutMode.TabIndex = 6;
            this.LabelTrigOutMode.Text = "Mode:";
            // 
            // LabelTriggerOut
            // 
            this.LabelTriggerOut.AutoSize = true;
            this.LabelTriggerOut.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.LabelTriggerOut.BorderVisible = false;
            this.LabelTriggerOut.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTriggerOut.LMSContextMenu = null;
            this.LabelTriggerOut.Location = new System.Drawing.Point(10, 69);
            this.LabelTriggerOut.Name = "LabelTriggerOut";
            this.LabelTriggerOut.Size = new System.Drawing.Size(66, 13);
            this.LabelTriggerOut.TabIndex = 5;
            this.LabelTriggerOut.Text = "Trigger-Line:";
            // 
            // ComboBoxTriggerOutMode
            // 
            this.ComboBoxTriggerOutMode.BackColor = System.Drawing.SystemColors.Control;
            this.ComboBoxTriggerOutMode.DataSource = null;
            this.ComboBoxTriggerOutMode.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ComboBoxTriggerOutMode.ForeColor = System.Drawing.Color.White;
            this.ComboBoxTriggerOutMode.ItemHeight = 13;
            this.ComboBoxTriggerOutMode.LMSContextMenu = null;
            this.ComboBoxTriggerOutMode.Location = new System.Drawing.Point(71, 29);
            this.ComboBoxTriggerOutMode.MaxDropDownItem = 6;
            this.ComboBoxTriggerOutMode.Name = "ComboBoxTriggerOutMode";
            this.ComboBoxTriggerOutMode.ReadOnly = true;
            this.ComboBoxTriggerOutMode.SelectedIndex = -1;
            this.ComboBoxTriggerOutMode.SelectedIndexWithoutEvent = -1;
            this.ComboBoxTriggerOutMode.SelectedItem = null;
            this.ComboBoxTriggerOutMode.Size = new System.Drawing.Size(123, 24);
            this.ComboBoxTriggerOutMode.TabIndex = 1;
            // 
            // ButtonClose
            // 
            this.ButtonClose.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonClose.CornerType = VelmeTro.GUI.RoundedCorner.Button;
            this.ButtonClose.FixAlignment = true;
            this.ButtonClose.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.ButtonClose.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ButtonClose.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.ButtonClose.LMSContextMenu = null;
            this.ButtonClose.Location = new System.Drawing.Point(582, 466);
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.SecondTextLine = "";
            this.ButtonClose.Size = new System.Drawing.Size(80, 25);
            this.ButtonClose.TabIndex = 5;
            this.ButtonClose.Text = "Close";
            this.ButtonClose.UseVisualStyleBackColor = false;
            this.ButtonClose.Valid = false;
            this.ButtonClose.Click += new System.EventHandler(this.lmsButton1_Click);
            // 
            // EPWidefieldJobTriggerSettingsControl
            // 
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.FrameLabelTrigOutOnFrames);
            this.Controls.Add(this.FrameLabelTrigInFrames);
            this.Controls.Add(this.FrameLabelTrigOutEnd);
            this.Controls.Add(this.FrameLabelTrigOutStart);
            this.Name = "EPWidefieldJobTriggerSettingsControl";
            this.Size = new System.Drawing.Size(680, 502);
            this.FrameLabelTrigOutStart.ResumeLayout(false);
            this.FrameLabelTrigOutStart.PerformLayout();
            this.FrameLabelTrigOutEnd.ResumeLayout(false);
            this.FrameLabelTrigOutEnd.PerformLayout();
            this.FrameLabelTrigInFrames.ResumeLayout(false);
            this.FrameLabelTrigInFrames.PerformLayout();
            this.FrameLabelTrigOutOnFrames.ResumeLayout(false);
            this.FrameLabelTrigOutOnFrames.PerformLayout();
            this.ResumeLayout(false);

        }
        
        /// <summary>
        /// Wired to ButtonClose.Click.
        /// </summary>
        private void lmsButton1_Click(object sender, System.EventArgs e) {
        }
        
        /// <summary>
        /// Wired to ComboBoxTriggerOut.Click.
        /// </summary>
        private void lmsComboBox1_Click(object sender, System.EventArgs e) {
        }
        
        /// <summary>
        /// Wired to ComboBoxTriggerIn.Click.
        /// </summary>
        private void lmsComboBox2_Click(object sender, System.EventArgs e) {
        }
        
        /// <summary>
        /// Wired to ComboBoxTriggerInMode.Click.
        /// </summary>
        private void ComboBoxTriggerInOnFrames_Click(object sender, System.EventArgs e) {
        }
        
        /// <summary>
        /// Wired to the Paint event of FrameLabelTrigInFrames.
        /// </summary>
        private void FrameLabelTrigInFrames_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
        }
        #endregion
    }
}

#pragma warning restore 1591
