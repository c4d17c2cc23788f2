using VelmeTro.GUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LASLife.DesignerControls
{
    public class EPJobTriggerSettingsControl : RALVONOPanel
    {
        public EPJobTriggerSettingsControl()
        {
            InitializeComponent();
        }

        public RALVONOFrameLabel FrameLabelTrigInStart;
        public RALVONOFrameLabel FrameLabelTrigOutStart;
        public LMSComboBox ComboBoxTriggerINStart;
        public LMSCheckBox CheckBoxShowGraphTriggerIn;
        public LMSCheckBox CheckBoxRecEventTriggerIn;
        public LMSComboBox ComboBoxTriggerOutOnStart;
        public LMSCheckBox CheckBoxShowGraphTrigOutStart;
        public LMSCheckBox CheckBoxRecEventTrigOutStart;
        public LMSComboBox ComboBoxTriggerOutOnEnd;
        public LMSCheckBox CheckBoxShowGraphTrigOutEnd;
        public LMSCheckBox CheckBoxRecEventTrigOutEnd;
        public RALVONOFrameLabel FrameLabelTrigInFrames;
        public LMSLabel LabelFrame2;
        public LMSLabel LabelFrame1;
        public LMSLabel LabelRepeatEvery;
        public LMSLabel LabelFirstTriggerAt;
        public LMSComboBox ComboBoxTriggerInOnFrames;
        public RALVONOFrameLabel FrameLabelTrigOutOnFrames;
        public LMSComboBox ComboBoxTriggerOutOnFrames;
        public RALVONOTextBox TextBoxFirstTriggerTrigInFrames;
        public LMSCheckBox CheckBoxShowGraphTriggerInFrames;
        public LMSCheckBox CheckBoxRecEventTriggerInFrames;
        public RALVONOTextBox TextBoxRepeatTrigInFrames;
        public RALVONOTextBox TextBoxFirstTriggerTrigOutFrames;
        public RALVONOTextBox TextBoxRepeatTrigOutFrames;
        public LMSCheckBox CheckBoxShowGraphTrigOutFrames;
        public LMSCheckBox CheckBoxRecEventTrigOutFrames;
        public LMSLabel LabelFrame4;
        public LMSLabel LabelFrame3;
        public LMSLabel LabelRepeatTrigOutOnFrames;
        public LMSLabel LabelFirstTriggerTrigOutOnFrames;
        public RALVONOTextBox TextBoxDelayTrigOutOnFrames;
        public RALVONOTextBox TextLineNumberTrigOutOnFrames;
        public LMSLabel LabelLineNumberTrigOutOnFrames;
        public LMSLabel LabelDelayLinesTrigOutOnFrames;
        public RALVONOTextBox TextBoxPulseCountTrigOutOnFrames;
        public LMSLabel LabelPulseCountTrigOutOnFrames;
        public RALVONOTextBox TextBoxDescriptionTrigInOnStart;
        public LMSLabel ralvonoLabel1;
        public LMSLabel ralvonoLabel2;
        public RALVONOTextBox TextBoxDescriptionTrigOutOnStart;
        public LMSLabel ralvonoLabel3;
        public RALVONOTextBox TextBoxDescriptionTrigOutOnEnd;
        public LMSLabel ralvonoLabel4;
        public RALVONOTextBox TextBoxDescriptionTrigInOnFrames;
        public LMSLabel ralvonoLabel5;
        public RALVONOTextBox TextBoxDescriptionTrigOutOnFrames;
        public LMSButton ButtonClose;
        public LMSCheckBox CheckBoxUseTriggerInRepeat;
        public LMSCheckBox CheckBoxUseMaxTriggerOutCount;
        public LMSCheckBox CheckBoxUseTriggerOutRepeat;
        public LMSLabel ralvonoLabel6;
        public RALVONOFrameLabel FrameLabelTrigOutEnd;

        private void InitializeComponent()
        {
            this.FrameLabelTrigInStart = new VelmeTro.GUI.RALVONOFrameLabel();
            this.ralvonoLabel1 = new VelmeTro.GUI.LMSLabel();
            this.TextBoxDescriptionTrigInOnStart = new VelmeTro.GUI.RALVONOTextBox();
            this.ComboBoxTriggerINStart = new VelmeTro.GUI.LMSComboBox();
            this.CheckBoxShowGraphTriggerIn = new VelmeTro.GUI.LMSCheckBox();
            this.CheckBoxRecEventTriggerIn = new VelmeTro.GUI.LMSCheckBox();
            this.FrameLabelTrigOutStart = new VelmeTro.GUI.RALVONOFrameLabel();
            this.ralvonoLabel2 = new VelmeTro.GUI.LMSLabel();
            this.TextBoxDescriptionTrigOutOnStart = new VelmeTro.GUI.RALVONOTextBox();
            this.ComboBoxTriggerOutOnStart = new VelmeTro.GUI.LMSComboBox();
            this.CheckBoxShowGraphTrigOutStart = new VelmeTro.GUI.LMSCheckBox();
            this.CheckBoxRecEventTrigOutStart = new VelmeTro.GUI.LMSCheckBox();
            this.FrameLabelTrigOutEnd = new VelmeTro.GUI.RALVONOFrameLabel();
            this.ralvonoLabel3 = new VelmeTro.GUI.LMSLabel();
            this.TextBoxDescriptionTrigOutOnEnd = new VelmeTro.GUI.RALVONOTextBox();
            this.ComboBoxTriggerOutOnEnd = new VelmeTro.GUI.LMSComboBox();
            this.CheckBoxShowGraphTrigOutEnd = new VelmeTro.GUI.LMSCheckBox();
            this.CheckBoxRecEventTrigOutEnd = new VelmeTro.GUI.LMSCheckBox();
            this.FrameLabelTrigInFrames = new VelmeTro.GUI.RALVONOFrameLabel();
            this.CheckBoxUseTriggerInRepeat = new VelmeTro.GUI.LMSCheckBox();
            this.ralvonoLabel4 = new VelmeTro.GUI.LMSLabel();
            this.TextBoxDescriptionTrigInOnFrames = new VelmeTro.GUI.RALVONOTextBox();
            this.TextBoxFirstTriggerTrigInFrames = new VelmeTro.GUI.RALVONOTextBox();
            this.CheckBoxShowGraphTriggerInFrames = new VelmeTro.GUI.LMSCheckBox();
            this.CheckBoxRecEventTriggerInFrames = new VelmeTro.GUI.LMSCheckBox();
            this.TextBoxRepeatTrigInFrames = new VelmeTro.GUI.RALVONOTextBox();
            this.LabelFrame2 = new VelmeTro.GUI.LMSLabel();
            this.LabelFrame1 = new VelmeTro.GUI.LMSLabel();
            this.LabelRepeatEvery = new VelmeTro.GUI.LMSLabel();
            this.LabelFirstTriggerAt = new VelmeTro.GUI.LMSLabel();
            this.ComboBoxTriggerInOnFrames = new VelmeTro.GUI.LMSComboBox();
            this.FrameLabelTrigOutOnFrames = new VelmeTro.GUI.RALVONOFrameLabel();
            this.CheckBoxUseMaxTriggerOutCount = new VelmeTro.GUI.LMSCheckBox();
            this.CheckBoxUseTriggerOutRepeat = new VelmeTro.GUI.LMSCheckBox();
            this.ralvonoLabel5 = new VelmeTro.GUI.LMSLabel();
            this.TextBoxDescriptionTrigOutOnFrames = new VelmeTro.GUI.RALVONOTextBox();
            this.TextBoxDelayTrigOutOnFrames = new VelmeTro.GUI.RALVONOTextBox();
            this.TextLineNumberTrigOutOnFrames = new VelmeTro.GUI.RALVONOTextBox();
            this.LabelLineNumberTrigOutOnFrames = new VelmeTro.GUI.LMSLabel();
            this.LabelDelayLinesTrigOutOnFrames = new VelmeTro.GUI.LMSLabel();
            this.TextBoxPulseCountTrigOutOnFrames = new VelmeTro.GUI.RALVONOTextBox();
            this.LabelPulseCountTrigOutOnFrames = new VelmeTro.GUI.LMSLabel();
            this.TextBoxFirstTriggerTrigOutFrames = new VelmeTro.GUI.RALVONOTextBox();
            this.TextBoxRepeatTrigOutFrames = new VelmeTro.GUI.RALVONOTextBox();
            this.CheckBoxShowGraphTrigOutFrames = new VelmeTro.GUI.LMSCheckBox();
            this.CheckBoxRecEventTrigOutFrames = new VelmeTro.GUI.LMSCheckBox();
            this.LabelFrame4 = new VelmeTro.GUI.LMSLabel();
            this.LabelFrame3 = new VelmeTro.GUI.LMSLabel();
            this.LabelRepeatTrigOutOnFrames = new VelmeTro.GUI.LMSLabel();
            this.LabelFirstTriggerTrigOutOnFrames = new VelmeTro.GUI.LMSLabel();
            this.ComboBoxTriggerOutOnFrames = new VelmeTro.GUI.LMSComboBox();
            this.ButtonClose = new VelmeTro.GUI.LMSButton();
            this.ralvonoLabel6 = new VelmeTro.GUI.LMSLabel();
            this.FrameLabelTrigInStart.SuspendLayout();
            this.FrameLabelTrigOutStart.SuspendLayout();
            this.FrameLabelTrigOutEnd.SuspendLayout();
            this.FrameLabelTrigInFrames.SuspendLayout();
            this.FrameLabelTrigOutOnFrames.SuspendLayout();
            this.SuspendLayout();
            // 
            // FrameLabelTrigInStart
            // 
            this.FrameLabelTrigInStart.Controls.Add(this.ralvonoLabel1);
            this.FrameLabelTrigInStart.Controls.Add(this.TextBoxDescriptionTrigInOnStart);
            this.FrameLabelTrigInStart.Controls.Add(this.ComboBoxTriggerINStart);
            this.FrameLabelTrigInStart.Controls.Add(this.CheckBoxShowGraphTriggerIn);
            this.FrameLabelTrigInStart.Controls.Add(this.CheckBoxRecEventTriggerIn);
            this.FrameLabelTrigInStart.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FrameLabelTrigInStart.RALVONOContextMenu = null;
            this.FrameLabelTrigInStart.Location = new System.Drawing.Point(10, 10);
            this.FrameLabelTrigInStart.Name = "FrameLabelTrigInStart";
            this.FrameLabelTrigInStart.Size = new System.Drawing.Size(200, 175);
            this.FrameLabelTrigInStart.TabIndex = 0;
            this.FrameLabelTrigInStart.Text = "Start function on Trigger IN";
            // 
            // ralvonoLabel1
            // 
            this.ralvonoLabel1.AutoSize = true;
            this.ralvonoLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoLabel1.RALVONOContextMenu = null;
            this.ralvonoLabel1.Location = new System.Drawing.Point(43, 124);
            this.ralvonoLabel1.Name = "ralvonoLabel1";
            this.ralvonoLabel1.Size = new System.Drawing.Size(60, 13);
            this.ralvonoLabel1.TabIndex = 4;
            this.ralvonoLabel1.Text = "Description";
            // 
            // TextBoxDescriptionTrigInOnStart
            // 
            this.TextBoxDescriptionTrigInOnStart.AutoSubmit = false;
            this.TextBoxDescriptionTrigInOnStart.BackColor = System.Drawing.Color.White;
            this.TextBoxDescriptionTrigInOnStart.Border = true;
            this.TextBoxDescriptionTrigInOnStart.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxDescriptionTrigInOnStart.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxDescriptionTrigInOnStart.ColorSignalIfSubmitted = true;
            this.TextBoxDescriptionTrigInOnStart.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxDescriptionTrigInOnStart.ForeColor = System.Drawing.Color.Black;
            this.TextBoxDescriptionTrigInOnStart.RALVONOContextMenu = null;
            this.TextBoxDescriptionTrigInOnStart.Location = new System.Drawing.Point(45, 142);
            this.TextBoxDescriptionTrigInOnStart.Name = "TextBoxDescriptionTrigInOnStart";
            this.TextBoxDescriptionTrigInOnStart.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxDescriptionTrigInOnStart.SignalInterval = 100;
            this.TextBoxDescriptionTrigInOnStart.Size = new System.Drawing.Size(130, 20);
            this.TextBoxDescriptionTrigInOnStart.SubmitInterval = 2000;
            this.TextBoxDescriptionTrigInOnStart.TabIndex = 3;
            // 
            // ComboBoxTriggerINStart
            // 
            this.ComboBoxTriggerINStart.BackColor = System.Drawing.SystemColors.Control;
            this.ComboBoxTriggerINStart.DataSource = null;
            this.ComboBoxTriggerINStart.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboBoxTriggerINStart.ForeColor = System.Drawing.Color.White;
            this.ComboBoxTriggerINStart.ItemHeight = 13;
            this.ComboBoxTriggerINStart.RALVONOContextMenu = null;
            this.ComboBoxTriggerINStart.Location = new System.Drawing.Point(13, 30);
            this.ComboBoxTriggerINStart.MaxDropDownItem = 6;
            this.ComboBoxTriggerINStart.Name = "ComboBoxTriggerINStart";
            this.ComboBoxTriggerINStart.ReadOnly = true;
            this.ComboBoxTriggerINStart.SelectedIndex = -1;
            this.ComboBoxTriggerINStart.SelectedIndexWithoutEvent = -1;
            this.ComboBoxTriggerINStart.SelectedItem = null;
            this.ComboBoxTriggerINStart.Size = new System.Drawing.Size(161, 24);
            this.ComboBoxTriggerINStart.TabIndex = 2;
            // 
            // CheckBoxShowGraphTriggerIn
            // 
            this.CheckBoxShowGraphTriggerIn.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxShowGraphTriggerIn.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxShowGraphTriggerIn.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxShowGraphTriggerIn.RALVONOContextMenu = null;
            this.CheckBoxShowGraphTriggerIn.Location = new System.Drawing.Point(13, 94);
            this.CheckBoxShowGraphTriggerIn.Name = "CheckBoxShowGraphTriggerIn";
            this.CheckBoxShowGraphTriggerIn.Size = new System.Drawing.Size(104, 21);
            this.CheckBoxShowGraphTriggerIn.TabIndex = 1;
            this.CheckBoxShowGraphTriggerIn.Text = "Show in Graph";
            this.CheckBoxShowGraphTriggerIn.UseVisualStyleBackColor = false;
            // 
            // CheckBoxRecEventTriggerIn
            // 
            this.CheckBoxRecEventTriggerIn.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxRecEventTriggerIn.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxRecEventTriggerIn.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxRecEventTriggerIn.RALVONOContextMenu = null;
            this.CheckBoxRecEventTriggerIn.Location = new System.Drawing.Point(13, 67);
            this.CheckBoxRecEventTriggerIn.Name = "CheckBoxRecEventTriggerIn";
            this.CheckBoxRecEventTriggerIn.Size = new System.Drawing.Size(127, 21);
            this.CheckBoxRecEventTriggerIn.TabIndex = 0;
            this.CheckBoxRecEventTriggerIn.Text = "Record in Event List";
            this.CheckBoxRecEventTriggerIn.UseVisualStyleBackColor = false;
            // 
            // FrameLabelTrigOutStart
            // 
            this.FrameLabelTrigOutStart.Controls.Add(this.ralvonoLabel2);
            this.FrameLabelTrigOutStart.Controls.Add(this.TextBoxDescriptionTrigOutOnStart);
            this.FrameLabelTrigOutStart.Controls.Add(this.ComboBoxTriggerOutOnStart);
            this.FrameLabelTrigOutStart.Controls.Add(this.CheckBoxShowGraphTrigOutStart);
            this.FrameLabelTrigOutStart.Controls.Add(this.CheckBoxRecEventTrigOutStart);
            this.FrameLabelTrigOutStart.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FrameLabelTrigOutStart.RALVONOContextMenu = null;
            this.FrameLabelTrigOutStart.Location = new System.Drawing.Point(229, 10);
            this.FrameLabelTrigOutStart.Name = "FrameLabelTrigOutStart";
            this.FrameLabelTrigOutStart.Size = new System.Drawing.Size(200, 175);
            this.FrameLabelTrigOutStart.TabIndex = 1;
            this.FrameLabelTrigOutStart.Text = "Trigger Out on function Start";
            // 
            // ralvonoLabel2
            // 
            this.ralvonoLabel2.AutoSize = true;
            this.ralvonoLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoLabel2.RALVONOContextMenu = null;
            this.ralvonoLabel2.Location = new System.Drawing.Point(43, 124);
            this.ralvonoLabel2.Name = "ralvonoLabel2";
            this.ralvonoLabel2.Size = new System.Drawing.Size(60, 13);
            this.ralvonoLabel2.TabIndex = 6;
            this.ralvonoLabel2.Text = "Description";
            // 
            // TextBoxDescriptionTrigOutOnStart
            // 
            this.TextBoxDescriptionTrigOutOnStart.AutoSubmit = false;
            this.TextBoxDescriptionTrigOutOnStart.BackColor = System.Drawing.Color.White;
            this.TextBoxDescriptionTrigOutOnStart.Border = true;
            this.TextBoxDescriptionTrigOutOnStart.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxDescriptionTrigOutOnStart.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxDescriptionTrigOutOnStart.ColorSignalIfSubmitted = true;
            this.TextBoxDescriptionTrigOutOnStart.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxDescriptionTrigOutOnStart.ForeColor = System.Drawing.Color.Black;
            this.TextBoxDescriptionTrigOutOnStart.RALVONOContextMenu = null;
            this.TextBoxDescriptionTrigOutOnStart.Location = new System.Drawing.Point(45, 142);
            this.TextBoxDescriptionTrigOutOnStart.Name = "TextBoxDescriptionTrigOutOnStart";
            this.TextBoxDescriptionTrigOutOnStart.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxDescriptionTrigOutOnStart.SignalInterval = 100;
            this.TextBoxDescriptionTrigOutOnStart.Size = new System.Drawing.Size(130, 20);
            this.TextBoxDescriptionTrigOutOnStart.SubmitInterval = 2000;
            this.TextBoxDescriptionTrigOutOnStart.TabIndex = 5;
            // 
            // ComboBoxTriggerOutOnStart
            // 
            this.ComboBoxTriggerOutOnStart.BackColor = System.Drawing.SystemColors.Control;
            this.ComboBoxTriggerOutOnStart.DataSource = null;
            this.ComboBoxTriggerOutOnStart.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboBoxTriggerOutOnStart.ForeColor = System.Drawing.Color.White;
            this.ComboBoxTriggerOutOnStart.ItemHeight = 13;
            this.ComboBoxTriggerOutOnStart.RALVONOContextMenu = null;
            this.ComboBoxTriggerOutOnStart.Location = new System.Drawing.Point(13, 30);
            this.ComboBoxTriggerOutOnStart.MaxDropDownItem = 6;
            this.ComboBoxTriggerOutOnStart.Name = "ComboBoxTriggerOutOnStart";
            this.ComboBoxTriggerOutOnStart.ReadOnly = true;
            this.ComboBoxTriggerOutOnStart.SelectedIndex = -1;
            this.ComboBoxTriggerOutOnStart.SelectedIndexWithoutEvent = -1;
            this.ComboBoxTriggerOutOnStart.SelectedItem = null;
            this.ComboBoxTriggerOutOnStart.Size = new System.Drawing.Size(161, 24);
            this.ComboBoxTriggerOutOnStart.TabIndex = 3;
            // 
            // CheckBoxShowGraphTrigOutStart
            // 
            this.CheckBoxShowGraphTrigOutStart.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxShowGraphTrigOutStart.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxShowGraphTrigOutStart.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxShowGraphTrigOutStart.RALVONOContextMenu = null;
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
            this.CheckBoxRecEventTrigOutStart.RALVONOContextMenu = null;
            this.CheckBoxRecEventTrigOutStart.Location = new System.Drawing.Point(13, 67);
            this.CheckBoxRecEventTrigOutStart.Name = "CheckBoxRecEventTrigOutStart";
            this.CheckBoxRecEventTrigOutStart.Size = new System.Drawing.Size(128, 21);
            this.CheckBoxRecEventTrigOutStart.TabIndex = 0;
            this.CheckBoxRecEventTrigOutStart.Text = "Record in Event List";
            this.CheckBoxRecEventTrigOutStart.UseVisualStyleBackColor = false;
            // 
            // FrameLabelTrigOutEnd
            // 
            this.FrameLabelTrigOutEnd.Controls.Add(this.ralvonoLabel3);
            this.FrameLabelTrigOutEnd.Controls.Add(this.TextBoxDescriptionTrigOutOnEnd);
            this.FrameLabelTrigOutEnd.Controls.Add(this.ComboBoxTriggerOutOnEnd);
            this.FrameLabelTrigOutEnd.Controls.Add(this.CheckBoxShowGraphTrigOutEnd);
            this.FrameLabelTrigOutEnd.Controls.Add(this.CheckBoxRecEventTrigOutEnd);
            this.FrameLabelTrigOutEnd.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FrameLabelTrigOutEnd.RALVONOContextMenu = null;
            this.FrameLabelTrigOutEnd.Location = new System.Drawing.Point(447, 10);
            this.FrameLabelTrigOutEnd.Name = "FrameLabelTrigOutEnd";
            this.FrameLabelTrigOutEnd.Size = new System.Drawing.Size(200, 175);
            this.FrameLabelTrigOutEnd.TabIndex = 2;
            this.FrameLabelTrigOutEnd.Text = "Trigger Out on function End";
            // 
            // ralvonoLabel3
            // 
            this.ralvonoLabel3.AutoSize = true;
            this.ralvonoLabel3.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoLabel3.RALVONOContextMenu = null;
            this.ralvonoLabel3.Location = new System.Drawing.Point(43, 124);
            this.ralvonoLabel3.Name = "ralvonoLabel3";
            this.ralvonoLabel3.Size = new System.Drawing.Size(60, 13);
            this.ralvonoLabel3.TabIndex = 6;
            this.ralvonoLabel3.Text = "Description";
            // 
            // TextBoxDescriptionTrigOutOnEnd
            // 
            this.TextBoxDescriptionTrigOutOnEnd.AutoSubmit = false;
            this.TextBoxDescriptionTrigOutOnEnd.BackColor = System.Drawing.Color.White;
            this.TextBoxDescriptionTrigOutOnEnd.Border = true;
            this.TextBoxDescriptionTrigOutOnEnd.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxDescriptionTrigOutOnEnd.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxDescriptionTrigOutOnEnd.ColorSignalIfSubmitted = true;
            this.TextBoxDescriptionTrigOutOnEnd.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxDescriptionTrigOutOnEnd.ForeColor = System.Drawing.Color.Black;
            this.TextBoxDescriptionTrigOutOnEnd.RALVONOContextMenu = null;
            this.TextBoxDescriptionTrigOutOnEnd.Location = new System.Drawing.Point(45, 142);
            this.TextBoxDescriptionTrigOutOnEnd.Name = "TextBoxDescriptionTrigOutOnEnd";
            this.TextBoxDescriptionTrigOutOnEnd.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxDescriptionTrigOutOnEnd.SignalInterval = 100;
            this.TextBoxDescriptionTrigOutOnEnd.Size = new System.Drawing.Size(130, 20);
            this.TextBoxDescriptionTrigOutOnEnd.SubmitInterval = 2000;
            this.TextBoxDescriptionTrigOutOnEnd.TabIndex = 5;
            // 
            // ComboBoxTriggerOutOnEnd
            // 
            this.ComboBoxTriggerOutOnEnd.BackColor = System.Drawing.SystemColors.Control;
            this.ComboBoxTriggerOutOnEnd.DataSource = null;
            this.ComboBoxTriggerOutOnEnd.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboBoxTriggerOutOnEnd.ForeColor = System.Drawing.Color.White;
            this.ComboBoxTriggerOutOnEnd.ItemHeight = 13;
            this.ComboBoxTriggerOutOnEnd.RALVONOContextMenu = null;
            this.ComboBoxTriggerOutOnEnd.Location = new System.Drawing.Point(13, 30);
            this.ComboBoxTriggerOutOnEnd.MaxDropDownItem = 6;
            this.ComboBoxTriggerOutOnEnd.Name = "ComboBoxTriggerOutOnEnd";
            this.ComboBoxTriggerOutOnEnd.ReadOnly = true;
            this.ComboBoxTriggerOutOnEnd.SelectedIndex = -1;
            this.ComboBoxTriggerOutOnEnd.SelectedIndexWithoutEvent = -1;
            this.ComboBoxTriggerOutOnEnd.SelectedItem = null;
            this.ComboBoxTriggerOutOnEnd.Size = new System.Drawing.Size(161, 24);
            this.ComboBoxTriggerOutOnEnd.TabIndex = 3;
            // 
            // CheckBoxShowGraphTrigOutEnd
            // 
            this.CheckBoxShowGraphTrigOutEnd.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxShowGraphTrigOutEnd.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxShowGraphTrigOutEnd.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxShowGraphTrigOutEnd.RALVONOContextMenu = null;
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
            this.CheckBoxRecEventTrigOutEnd.RALVONOContextMenu = null;
            this.CheckBoxRecEventTrigOutEnd.Location = new System.Drawing.Point(13, 67);
            this.CheckBoxRecEventTrigOutEnd.Name = "CheckBoxRecEventTrigOutEnd";
            this.CheckBoxRecEventTrigOutEnd.Size = new System.Drawing.Size(127, 21);
            this.CheckBoxRecEventTrigOutEnd.TabIndex = 0;
            this.CheckBoxRecEventTrigOutEnd.Text = "Record in Event List";
            this.CheckBoxRecEventTrigOutEnd.UseVisualStyleBackColor = false;
            // 
            // FrameLabelTrigInFrames
            // 
            this.FrameLabelTrigInFrames.Controls.Add(this.CheckBoxUseTriggerInRepeat);
            this.FrameLabelTrigInFrames.Controls.Add(this.ralvonoLabel4);
            this.FrameLabelTrigInFrames.Controls.Add(this.TextBoxDescriptionTrigInOnFrames);
            this.FrameLabelTrigInFrames.Controls.Add(this.TextBoxFirstTriggerTrigInFrames);
            this.FrameLabelTrigInFrames.Controls.Add(this.CheckBoxShowGraphTriggerInFrames);
            this.FrameLabelTrigInFrames.Controls.Add(this.CheckBoxRecEventTriggerInFrames);
            this.FrameLabelTrigInFrames.Controls.Add(this.TextBoxRepeatTrigInFrames);
            this.FrameLabelTrigInFrames.Controls.Add(this.LabelFrame2);
            this.FrameLabelTrigInFrames.Controls.Add(this.LabelFrame1);
            this.FrameLabelTrigInFrames.Controls.Add(this.LabelRepeatEvery);
            this.FrameLabelTrigInFrames.Controls.Add(this.LabelFirstTriggerAt);
            this.FrameLabelTrigInFrames.Controls.Add(this.ComboBoxTriggerInOnFrames);
            this.FrameLabelTrigInFrames.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FrameLabelTrigInFrames.RALVONOContextMenu = null;
            this.FrameLabelTrigInFrames.Location = new System.Drawing.Point(10, 205);
            this.FrameLabelTrigInFrames.Name = "FrameLabelTrigInFrames";
            this.FrameLabelTrigInFrames.Size = new System.Drawing.Size(200, 314);
            this.FrameLabelTrigInFrames.TabIndex = 3;
            this.FrameLabelTrigInFrames.Text = "Trigger IN on Frames";
            // 
            // CheckBoxUseTriggerInRepeat
            // 
            this.CheckBoxUseTriggerInRepeat.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxUseTriggerInRepeat.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxUseTriggerInRepeat.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxUseTriggerInRepeat.RALVONOContextMenu = null;
            this.CheckBoxUseTriggerInRepeat.Location = new System.Drawing.Point(13, 231);
            this.CheckBoxUseTriggerInRepeat.Name = "CheckBoxUseTriggerInRepeat";
            this.CheckBoxUseTriggerInRepeat.Size = new System.Drawing.Size(104, 21);
            this.CheckBoxUseTriggerInRepeat.TabIndex = 25;
            this.CheckBoxUseTriggerInRepeat.Text = "Use Repeat";
            this.CheckBoxUseTriggerInRepeat.UseVisualStyleBackColor = false;
            // 
            // ralvonoLabel4
            // 
            this.ralvonoLabel4.AutoSize = true;
            this.ralvonoLabel4.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoLabel4.RALVONOContextMenu = null;
            this.ralvonoLabel4.Location = new System.Drawing.Point(43, 124);
            this.ralvonoLabel4.Name = "ralvonoLabel4";
            this.ralvonoLabel4.Size = new System.Drawing.Size(60, 13);
            this.ralvonoLabel4.TabIndex = 12;
            this.ralvonoLabel4.Text = "Description";
            // 
            // TextBoxDescriptionTrigInOnFrames
            // 
            this.TextBoxDescriptionTrigInOnFrames.AutoSubmit = false;
            this.TextBoxDescriptionTrigInOnFrames.BackColor = System.Drawing.Color.White;
            this.TextBoxDescriptionTrigInOnFrames.Border = true;
            this.TextBoxDescriptionTrigInOnFrames.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxDescriptionTrigInOnFrames.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxDescriptionTrigInOnFrames.ColorSignalIfSubmitted = true;
            this.TextBoxDescriptionTrigInOnFrames.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxDescriptionTrigInOnFrames.ForeColor = System.Drawing.Color.Black;
            this.TextBoxDescriptionTrigInOnFrames.RALVONOContextMenu = null;
            this.TextBoxDescriptionTrigInOnFrames.Location = new System.Drawing.Point(45, 143);
            this.TextBoxDescriptionTrigInOnFrames.Name = "TextBoxDescriptionTrigInOnFrames";
            this.TextBoxDescriptionTrigInOnFrames.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxDescriptionTrigInOnFrames.SignalInterval = 100;
            this.TextBoxDescriptionTrigInOnFrames.Size = new System.Drawing.Size(130, 20);
            this.TextBoxDescriptionTrigInOnFrames.SubmitInterval = 2000;
            this.TextBoxDescriptionTrigInOnFrames.TabIndex = 11;
            // 
            // TextBoxFirstTriggerTrigInFrames
            // 
            this.TextBoxFirstTriggerTrigInFrames.AutoSubmit = false;
            this.TextBoxFirstTriggerTrigInFrames.BackColor = System.Drawing.Color.White;
            this.TextBoxFirstTriggerTrigInFrames.Border = true;
            this.TextBoxFirstTriggerTrigInFrames.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxFirstTriggerTrigInFrames.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxFirstTriggerTrigInFrames.ColorSignalIfSubmitted = true;
            this.TextBoxFirstTriggerTrigInFrames.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxFirstTriggerTrigInFrames.ForeColor = System.Drawing.Color.Black;
            this.TextBoxFirstTriggerTrigInFrames.RALVONOContextMenu = null;
            this.TextBoxFirstTriggerTrigInFrames.Location = new System.Drawing.Point(85, 205);
            this.TextBoxFirstTriggerTrigInFrames.Name = "TextBoxFirstTriggerTrigInFrames";
            this.TextBoxFirstTriggerTrigInFrames.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxFirstTriggerTrigInFrames.SignalInterval = 100;
            this.TextBoxFirstTriggerTrigInFrames.Size = new System.Drawing.Size(43, 20);
            this.TextBoxFirstTriggerTrigInFrames.SubmitInterval = 2000;
            this.TextBoxFirstTriggerTrigInFrames.TabIndex = 10;
            // 
            // CheckBoxShowGraphTriggerInFrames
            // 
            this.CheckBoxShowGraphTriggerInFrames.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxShowGraphTriggerInFrames.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxShowGraphTriggerInFrames.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxShowGraphTriggerInFrames.RALVONOContextMenu = null;
            this.CheckBoxShowGraphTriggerInFrames.Location = new System.Drawing.Point(13, 94);
            this.CheckBoxShowGraphTriggerInFrames.Name = "CheckBoxShowGraphTriggerInFrames";
            this.CheckBoxShowGraphTriggerInFrames.Size = new System.Drawing.Size(104, 21);
            this.CheckBoxShowGraphTriggerInFrames.TabIndex = 8;
            this.CheckBoxShowGraphTriggerInFrames.Text = "Show in Graph";
            this.CheckBoxShowGraphTriggerInFrames.UseVisualStyleBackColor = false;
            // 
            // CheckBoxRecEventTriggerInFrames
            // 
            this.CheckBoxRecEventTriggerInFrames.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxRecEventTriggerInFrames.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxRecEventTriggerInFrames.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxRecEventTriggerInFrames.RALVONOContextMenu = null;
            this.CheckBoxRecEventTriggerInFrames.Location = new System.Drawing.Point(13, 67);
            this.CheckBoxRecEventTriggerInFrames.Name = "CheckBoxRecEventTriggerInFrames";
            this.CheckBoxRecEventTriggerInFrames.Size = new System.Drawing.Size(127, 21);
            this.CheckBoxRecEventTriggerInFrames.TabIndex = 7;
            this.CheckBoxRecEventTriggerInFrames.Text = "Record in Event List";
            this.CheckBoxRecEventTriggerInFrames.UseVisualStyleBackColor = false;
            // 
            // TextBoxRepeatTrigInFrames
            // 
            this.TextBoxRepeatTrigInFrames.AutoSubmit = false;
            this.TextBoxRepeatTrigInFrames.BackColor = System.Drawing.Color.White;
            this.TextBoxRepeatTrigInFrames.Border = true;
            this.TextBoxRepeatTrigInFrames.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxRepeatTrigInFrames.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxRepeatTrigInFrames.ColorSignalIfSubmitted = true;
            this.TextBoxRepeatTrigInFrames.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxRepeatTrigInFrames.ForeColor = System.Drawing.Color.Black;
            this.TextBoxRepeatTrigInFrames.RALVONOContextMenu = null;
            this.TextBoxRepeatTrigInFrames.Location = new System.Drawing.Point(85, 257);
            this.TextBoxRepeatTrigInFrames.Name = "TextBoxRepeatTrigInFrames";
            this.TextBoxRepeatTrigInFrames.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxRepeatTrigInFrames.SignalInterval = 100;
            this.TextBoxRepeatTrigInFrames.Size = new System.Drawing.Size(43, 20);
            this.TextBoxRepeatTrigInFrames.SubmitInterval = 2000;
            this.TextBoxRepeatTrigInFrames.TabIndex = 6;
            // 
            // LabelFrame2
            // 
            this.LabelFrame2.AutoSize = true;
            this.LabelFrame2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelFrame2.RALVONOContextMenu = null;
            this.LabelFrame2.Location = new System.Drawing.Point(134, 260);
            this.LabelFrame2.Name = "LabelFrame2";
            this.LabelFrame2.Size = new System.Drawing.Size(34, 13);
            this.LabelFrame2.TabIndex = 4;
            this.LabelFrame2.Text = "frame";
            // 
            // LabelFrame1
            // 
            this.LabelFrame1.AutoSize = true;
            this.LabelFrame1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelFrame1.RALVONOContextMenu = null;
            this.LabelFrame1.Location = new System.Drawing.Point(134, 208);
            this.LabelFrame1.Name = "LabelFrame1";
            this.LabelFrame1.Size = new System.Drawing.Size(34, 13);
            this.LabelFrame1.TabIndex = 3;
            this.LabelFrame1.Text = "frame";
            // 
            // LabelRepeatEvery
            // 
            this.LabelRepeatEvery.AutoSize = true;
            this.LabelRepeatEvery.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelRepeatEvery.RALVONOContextMenu = null;
            this.LabelRepeatEvery.Location = new System.Drawing.Point(10, 260);
            this.LabelRepeatEvery.Name = "LabelRepeatEvery";
            this.LabelRepeatEvery.Size = new System.Drawing.Size(68, 13);
            this.LabelRepeatEvery.TabIndex = 2;
            this.LabelRepeatEvery.Text = "Repeat every";
            // 
            // LabelFirstTriggerAt
            // 
            this.LabelFirstTriggerAt.AutoSize = true;
            this.LabelFirstTriggerAt.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelFirstTriggerAt.RALVONOContextMenu = null;
            this.LabelFirstTriggerAt.Location = new System.Drawing.Point(10, 208);
            this.LabelFirstTriggerAt.Name = "LabelFirstTriggerAt";
            this.LabelFirstTriggerAt.Size = new System.Drawing.Size(75, 13);
            this.LabelFirstTriggerAt.TabIndex = 1;
            this.LabelFirstTriggerAt.Text = "First Trigger at ";
            // 
            // ComboBoxTriggerInOnFrames
            // 
            this.ComboBoxTriggerInOnFrames.BackColor = System.Drawing.SystemColors.Control;
            this.ComboBoxTriggerInOnFrames.DataSource = null;
            this.ComboBoxTriggerInOnFrames.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboBoxTriggerInOnFrames.ForeColor = System.Drawing.Color.White;
            this.ComboBoxTriggerInOnFrames.ItemHeight = 13;
            this.ComboBoxTriggerInOnFrames.RALVONOContextMenu = null;
            this.ComboBoxTriggerInOnFrames.Location = new System.Drawing.Point(13, 30);
            this.ComboBoxTriggerInOnFrames.MaxDropDownItem = 6;
            this.ComboBoxTriggerInOnFrames.Name = "ComboBoxTriggerInOnFrames";
            this.ComboBoxTriggerInOnFrames.ReadOnly = true;
            this.ComboBoxTriggerInOnFrames.SelectedIndex = -1;
            this.ComboBoxTriggerInOnFrames.SelectedIndexWithoutEvent = -1;
            this.ComboBoxTriggerInOnFrames.SelectedItem = null;
            this.ComboBoxTriggerInOnFrames.Size = new System.Drawing.Size(161, 24);
            this.ComboBoxTriggerInOnFrames.TabIndex = 0;
            // 
            // FrameLabelTrigOutOnFrames
            // 
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.ralvonoLabel6);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.CheckBoxUseMaxTriggerOutCount);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.CheckBoxUseTriggerOutRepeat);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.ralvonoLabel5);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.TextBoxDescriptionTrigOutOnFrames);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.TextBoxDelayTrigOutOnFrames);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.TextLineNumberTrigOutOnFrames);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.LabelLineNumberTrigOutOnFrames);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.LabelDelayLinesTrigOutOnFrames);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.TextBoxPulseCountTrigOutOnFrames);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.LabelPulseCountTrigOutOnFrames);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.TextBoxFirstTriggerTrigOutFrames);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.TextBoxRepeatTrigOutFrames);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.CheckBoxShowGraphTrigOutFrames);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.CheckBoxRecEventTrigOutFrames);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.LabelFrame4);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.LabelFrame3);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.LabelRepeatTrigOutOnFrames);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.LabelFirstTriggerTrigOutOnFrames);
            this.FrameLabelTrigOutOnFrames.Controls.Add(this.ComboBoxTriggerOutOnFrames);
            this.FrameLabelTrigOutOnFrames.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FrameLabelTrigOutOnFrames.RALVONOContextMenu = null;
            this.FrameLabelTrigOutOnFrames.Location = new System.Drawing.Point(229, 205);
            this.FrameLabelTrigOutOnFrames.Name = "FrameLabelTrigOutOnFrames";
            this.FrameLabelTrigOutOnFrames.Size = new System.Drawing.Size(418, 314);
            this.FrameLabelTrigOutOnFrames.TabIndex = 4;
            this.FrameLabelTrigOutOnFrames.Text = "Trigger OUT on Frames";
            // 
            // CheckBoxUseMaxTriggerOutCount
            // 
            this.CheckBoxUseMaxTriggerOutCount.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxUseMaxTriggerOutCount.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxUseMaxTriggerOutCount.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxUseMaxTriggerOutCount.RALVONOContextMenu = null;
            this.CheckBoxUseMaxTriggerOutCount.Location = new System.Drawing.Point(240, 137);
            this.CheckBoxUseMaxTriggerOutCount.Name = "CheckBoxUseMaxTriggerOutCount";
            this.CheckBoxUseMaxTriggerOutCount.Size = new System.Drawing.Size(170, 21);
            this.CheckBoxUseMaxTriggerOutCount.TabIndex = 24;
            this.CheckBoxUseMaxTriggerOutCount.Text = "Triggers during entire series";
            this.CheckBoxUseMaxTriggerOutCount.UseVisualStyleBackColor = false;
            // 
            // CheckBoxUseTriggerOutRepeat
            // 
            this.CheckBoxUseTriggerOutRepeat.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxUseTriggerOutRepeat.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxUseTriggerOutRepeat.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxUseTriggerOutRepeat.RALVONOContextMenu = null;
            this.CheckBoxUseTriggerOutRepeat.Location = new System.Drawing.Point(31, 88);
            this.CheckBoxUseTriggerOutRepeat.Name = "CheckBoxUseTriggerOutRepeat";
            this.CheckBoxUseTriggerOutRepeat.Size = new System.Drawing.Size(104, 21);
            this.CheckBoxUseTriggerOutRepeat.TabIndex = 23;
            this.CheckBoxUseTriggerOutRepeat.Text = "Use Repeat";
            this.CheckBoxUseTriggerOutRepeat.UseVisualStyleBackColor = false;
            // 
            // ralvonoLabel5
            // 
            this.ralvonoLabel5.AutoSize = true;
            this.ralvonoLabel5.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoLabel5.RALVONOContextMenu = null;
            this.ralvonoLabel5.Location = new System.Drawing.Point(160, 243);
            this.ralvonoLabel5.Name = "ralvonoLabel5";
            this.ralvonoLabel5.Size = new System.Drawing.Size(60, 13);
            this.ralvonoLabel5.TabIndex = 22;
            this.ralvonoLabel5.Text = "Description";
            // 
            // TextBoxDescriptionTrigOutOnFrames
            // 
            this.TextBoxDescriptionTrigOutOnFrames.AutoSubmit = false;
            this.TextBoxDescriptionTrigOutOnFrames.BackColor = System.Drawing.Color.White;
            this.TextBoxDescriptionTrigOutOnFrames.Border = true;
            this.TextBoxDescriptionTrigOutOnFrames.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxDescriptionTrigOutOnFrames.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxDescriptionTrigOutOnFrames.ColorSignalIfSubmitted = true;
            this.TextBoxDescriptionTrigOutOnFrames.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxDescriptionTrigOutOnFrames.ForeColor = System.Drawing.Color.Black;
            this.TextBoxDescriptionTrigOutOnFrames.RALVONOContextMenu = null;
            this.TextBoxDescriptionTrigOutOnFrames.Location = new System.Drawing.Point(162, 262);
            this.TextBoxDescriptionTrigOutOnFrames.Name = "TextBoxDescriptionTrigOutOnFrames";
            this.TextBoxDescriptionTrigOutOnFrames.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxDescriptionTrigOutOnFrames.SignalInterval = 100;
            this.TextBoxDescriptionTrigOutOnFrames.Size = new System.Drawing.Size(130, 20);
            this.TextBoxDescriptionTrigOutOnFrames.SubmitInterval = 2000;
            this.TextBoxDescriptionTrigOutOnFrames.TabIndex = 21;
            // 
            // TextBoxDelayTrigOutOnFrames
            // 
            this.TextBoxDelayTrigOutOnFrames.AutoSubmit = false;
            this.TextBoxDelayTrigOutOnFrames.BackColor = System.Drawing.Color.White;
            this.TextBoxDelayTrigOutOnFrames.Border = true;
            this.TextBoxDelayTrigOutOnFrames.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxDelayTrigOutOnFrames.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxDelayTrigOutOnFrames.ColorSignalIfSubmitted = true;
            this.TextBoxDelayTrigOutOnFrames.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxDelayTrigOutOnFrames.ForeColor = System.Drawing.Color.Black;
            this.TextBoxDelayTrigOutOnFrames.RALVONOContextMenu = null;
            this.TextBoxDelayTrigOutOnFrames.Location = new System.Drawing.Point(163, 166);
            this.TextBoxDelayTrigOutOnFrames.Name = "TextBoxDelayTrigOutOnFrames";
            this.TextBoxDelayTrigOutOnFrames.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxDelayTrigOutOnFrames.SignalInterval = 100;
            this.TextBoxDelayTrigOutOnFrames.Size = new System.Drawing.Size(43, 20);
            this.TextBoxDelayTrigOutOnFrames.SubmitInterval = 2000;
            this.TextBoxDelayTrigOutOnFrames.TabIndex = 19;
            // 
            // TextLineNumberTrigOutOnFrames
            // 
            this.TextLineNumberTrigOutOnFrames.AutoSubmit = false;
            this.TextLineNumberTrigOutOnFrames.BackColor = System.Drawing.Color.White;
            this.TextLineNumberTrigOutOnFrames.Border = true;
            this.TextLineNumberTrigOutOnFrames.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextLineNumberTrigOutOnFrames.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextLineNumberTrigOutOnFrames.ColorSignalIfSubmitted = true;
            this.TextLineNumberTrigOutOnFrames.Font = new System.Drawing.Font("Arial", 8F);
            this.TextLineNumberTrigOutOnFrames.ForeColor = System.Drawing.Color.Black;
            this.TextLineNumberTrigOutOnFrames.RALVONOContextMenu = null;
            this.TextLineNumberTrigOutOnFrames.Location = new System.Drawing.Point(163, 192);
            this.TextLineNumberTrigOutOnFrames.Name = "TextLineNumberTrigOutOnFrames";
            this.TextLineNumberTrigOutOnFrames.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextLineNumberTrigOutOnFrames.SignalInterval = 100;
            this.TextLineNumberTrigOutOnFrames.Size = new System.Drawing.Size(43, 20);
            this.TextLineNumberTrigOutOnFrames.SubmitInterval = 2000;
            this.TextLineNumberTrigOutOnFrames.TabIndex = 18;
            // 
            // LabelLineNumberTrigOutOnFrames
            // 
            this.LabelLineNumberTrigOutOnFrames.AutoSize = true;
            this.LabelLineNumberTrigOutOnFrames.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelLineNumberTrigOutOnFrames.RALVONOContextMenu = null;
            this.LabelLineNumberTrigOutOnFrames.Location = new System.Drawing.Point(32, 195);
            this.LabelLineNumberTrigOutOnFrames.Name = "LabelLineNumberTrigOutOnFrames";
            this.LabelLineNumberTrigOutOnFrames.Size = new System.Drawing.Size(109, 13);
            this.LabelLineNumberTrigOutOnFrames.TabIndex = 17;
            this.LabelLineNumberTrigOutOnFrames.Text = "Pulse Width (Duration)";
            // 
            // LabelDelayLinesTrigOutOnFrames
            // 
            this.LabelDelayLinesTrigOutOnFrames.AutoSize = true;
            this.LabelDelayLinesTrigOutOnFrames.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelDelayLinesTrigOutOnFrames.RALVONOContextMenu = null;
            this.LabelDelayLinesTrigOutOnFrames.Location = new System.Drawing.Point(32, 169);
            this.LabelDelayLinesTrigOutOnFrames.Name = "LabelDelayLinesTrigOutOnFrames";
            this.LabelDelayLinesTrigOutOnFrames.Size = new System.Drawing.Size(121, 13);
            this.LabelDelayLinesTrigOutOnFrames.TabIndex = 16;
            this.LabelDelayLinesTrigOutOnFrames.Text = "Delay from frame start by";
            // 
            // TextBoxPulseCountTrigOutOnFrames
            // 
            this.TextBoxPulseCountTrigOutOnFrames.AutoSubmit = false;
            this.TextBoxPulseCountTrigOutOnFrames.BackColor = System.Drawing.Color.White;
            this.TextBoxPulseCountTrigOutOnFrames.Border = true;
            this.TextBoxPulseCountTrigOutOnFrames.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxPulseCountTrigOutOnFrames.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxPulseCountTrigOutOnFrames.ColorSignalIfSubmitted = true;
            this.TextBoxPulseCountTrigOutOnFrames.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxPulseCountTrigOutOnFrames.ForeColor = System.Drawing.Color.Black;
            this.TextBoxPulseCountTrigOutOnFrames.RALVONOContextMenu = null;
            this.TextBoxPulseCountTrigOutOnFrames.Location = new System.Drawing.Point(163, 139);
            this.TextBoxPulseCountTrigOutOnFrames.Name = "TextBoxPulseCountTrigOutOnFrames";
            this.TextBoxPulseCountTrigOutOnFrames.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxPulseCountTrigOutOnFrames.SignalInterval = 100;
            this.TextBoxPulseCountTrigOutOnFrames.Size = new System.Drawing.Size(43, 20);
            this.TextBoxPulseCountTrigOutOnFrames.SubmitInterval = 2000;
            this.TextBoxPulseCountTrigOutOnFrames.TabIndex = 15;
            // 
            // LabelPulseCountTrigOutOnFrames
            // 
            this.LabelPulseCountTrigOutOnFrames.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelPulseCountTrigOutOnFrames.RALVONOContextMenu = null;
            this.LabelPulseCountTrigOutOnFrames.Location = new System.Drawing.Point(31, 142);
            this.LabelPulseCountTrigOutOnFrames.Name = "LabelPulseCountTrigOutOnFrames";
            this.LabelPulseCountTrigOutOnFrames.Size = new System.Drawing.Size(122, 16);
            this.LabelPulseCountTrigOutOnFrames.TabIndex = 14;
            this.LabelPulseCountTrigOutOnFrames.Text = "Number of trigger pulses";
            // 
            // TextBoxFirstTriggerTrigOutFrames
            // 
            this.TextBoxFirstTriggerTrigOutFrames.AutoSubmit = false;
            this.TextBoxFirstTriggerTrigOutFrames.BackColor = System.Drawing.Color.White;
            this.TextBoxFirstTriggerTrigOutFrames.Border = true;
            this.TextBoxFirstTriggerTrigOutFrames.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxFirstTriggerTrigOutFrames.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxFirstTriggerTrigOutFrames.ColorSignalIfSubmitted = true;
            this.TextBoxFirstTriggerTrigOutFrames.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxFirstTriggerTrigOutFrames.ForeColor = System.Drawing.Color.Black;
            this.TextBoxFirstTriggerTrigOutFrames.RALVONOContextMenu = null;
            this.TextBoxFirstTriggerTrigOutFrames.Location = new System.Drawing.Point(162, 65);
            this.TextBoxFirstTriggerTrigOutFrames.Name = "TextBoxFirstTriggerTrigOutFrames";
            this.TextBoxFirstTriggerTrigOutFrames.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxFirstTriggerTrigOutFrames.SignalInterval = 100;
            this.TextBoxFirstTriggerTrigOutFrames.Size = new System.Drawing.Size(43, 20);
            this.TextBoxFirstTriggerTrigOutFrames.SubmitInterval = 2000;
            this.TextBoxFirstTriggerTrigOutFrames.TabIndex = 13;
            // 
            // TextBoxRepeatTrigOutFrames
            // 
            this.TextBoxRepeatTrigOutFrames.AutoSubmit = false;
            this.TextBoxRepeatTrigOutFrames.BackColor = System.Drawing.Color.White;
            this.TextBoxRepeatTrigOutFrames.Border = true;
            this.TextBoxRepeatTrigOutFrames.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxRepeatTrigOutFrames.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxRepeatTrigOutFrames.ColorSignalIfSubmitted = true;
            this.TextBoxRepeatTrigOutFrames.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxRepeatTrigOutFrames.ForeColor = System.Drawing.Color.Black;
            this.TextBoxRepeatTrigOutFrames.RALVONOContextMenu = null;
            this.TextBoxRepeatTrigOutFrames.Location = new System.Drawing.Point(163, 113);
            this.TextBoxRepeatTrigOutFrames.Name = "TextBoxRepeatTrigOutFrames";
            this.TextBoxRepeatTrigOutFrames.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxRepeatTrigOutFrames.SignalInterval = 100;
            this.TextBoxRepeatTrigOutFrames.Size = new System.Drawing.Size(43, 20);
            this.TextBoxRepeatTrigOutFrames.SubmitInterval = 2000;
            this.TextBoxRepeatTrigOutFrames.TabIndex = 12;
            // 
            // CheckBoxShowGraphTrigOutFrames
            // 
            this.CheckBoxShowGraphTrigOutFrames.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxShowGraphTrigOutFrames.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxShowGraphTrigOutFrames.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxShowGraphTrigOutFrames.RALVONOContextMenu = null;
            this.CheckBoxShowGraphTrigOutFrames.Location = new System.Drawing.Point(13, 267);
            this.CheckBoxShowGraphTrigOutFrames.Name = "CheckBoxShowGraphTrigOutFrames";
            this.CheckBoxShowGraphTrigOutFrames.Size = new System.Drawing.Size(104, 21);
            this.CheckBoxShowGraphTrigOutFrames.TabIndex = 10;
            this.CheckBoxShowGraphTrigOutFrames.Text = "Show in Graph";
            this.CheckBoxShowGraphTrigOutFrames.UseVisualStyleBackColor = false;
            // 
            // CheckBoxRecEventTrigOutFrames
            // 
            this.CheckBoxRecEventTrigOutFrames.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxRecEventTrigOutFrames.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxRecEventTrigOutFrames.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxRecEventTrigOutFrames.RALVONOContextMenu = null;
            this.CheckBoxRecEventTrigOutFrames.Location = new System.Drawing.Point(13, 240);
            this.CheckBoxRecEventTrigOutFrames.Name = "CheckBoxRecEventTrigOutFrames";
            this.CheckBoxRecEventTrigOutFrames.Size = new System.Drawing.Size(128, 21);
            this.CheckBoxRecEventTrigOutFrames.TabIndex = 9;
            this.CheckBoxRecEventTrigOutFrames.Text = "Record in Event List";
            this.CheckBoxRecEventTrigOutFrames.UseVisualStyleBackColor = false;
            // 
            // LabelFrame4
            // 
            this.LabelFrame4.AutoSize = true;
            this.LabelFrame4.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelFrame4.RALVONOContextMenu = null;
            this.LabelFrame4.Location = new System.Drawing.Point(212, 116);
            this.LabelFrame4.Name = "LabelFrame4";
            this.LabelFrame4.Size = new System.Drawing.Size(39, 13);
            this.LabelFrame4.TabIndex = 8;
            this.LabelFrame4.Text = "frames";
            // 
            // LabelFrame3
            // 
            this.LabelFrame3.AutoSize = true;
            this.LabelFrame3.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelFrame3.RALVONOContextMenu = null;
            this.LabelFrame3.Location = new System.Drawing.Point(212, 169);
            this.LabelFrame3.Name = "LabelFrame3";
            this.LabelFrame3.Size = new System.Drawing.Size(28, 13);
            this.LabelFrame3.TabIndex = 7;
            this.LabelFrame3.Text = "lines";
            // 
            // LabelRepeatTrigOutOnFrames
            // 
            this.LabelRepeatTrigOutOnFrames.AutoSize = true;
            this.LabelRepeatTrigOutOnFrames.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelRepeatTrigOutOnFrames.RALVONOContextMenu = null;
            this.LabelRepeatTrigOutOnFrames.Location = new System.Drawing.Point(32, 116);
            this.LabelRepeatTrigOutOnFrames.Name = "LabelRepeatTrigOutOnFrames";
            this.LabelRepeatTrigOutOnFrames.Size = new System.Drawing.Size(68, 13);
            this.LabelRepeatTrigOutOnFrames.TabIndex = 6;
            this.LabelRepeatTrigOutOnFrames.Text = "Repeat every";
            // 
            // LabelFirstTriggerTrigOutOnFrames
            // 
            this.LabelFirstTriggerTrigOutOnFrames.AutoSize = true;
            this.LabelFirstTriggerTrigOutOnFrames.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelFirstTriggerTrigOutOnFrames.RALVONOContextMenu = null;
            this.LabelFirstTriggerTrigOutOnFrames.Location = new System.Drawing.Point(30, 68);
            this.LabelFirstTriggerTrigOutOnFrames.Name = "LabelFirstTriggerTrigOutOnFrames";
            this.LabelFirstTriggerTrigOutOnFrames.Size = new System.Drawing.Size(104, 13);
            this.LabelFirstTriggerTrigOutOnFrames.TabIndex = 5;
            this.LabelFirstTriggerTrigOutOnFrames.Text = "First Trigger at Frame";
            // 
            // ComboBoxTriggerOutOnFrames
            // 
            this.ComboBoxTriggerOutOnFrames.BackColor = System.Drawing.SystemColors.Control;
            this.ComboBoxTriggerOutOnFrames.DataSource = null;
            this.ComboBoxTriggerOutOnFrames.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboBoxTriggerOutOnFrames.ForeColor = System.Drawing.Color.White;
            this.ComboBoxTriggerOutOnFrames.ItemHeight = 13;
            this.ComboBoxTriggerOutOnFrames.RALVONOContextMenu = null;
            this.ComboBoxTriggerOutOnFrames.Location = new System.Drawing.Point(13, 30);
            this.ComboBoxTriggerOutOnFrames.MaxDropDownItem = 6;
            this.ComboBoxTriggerOutOnFrames.Name = "ComboBoxTriggerOutOnFrames";
            this.ComboBoxTriggerOutOnFrames.ReadOnly = true;
            this.ComboBoxTriggerOutOnFrames.SelectedIndex = -1;
            this.ComboBoxTriggerOutOnFrames.SelectedIndexWithoutEvent = -1;
            this.ComboBoxTriggerOutOnFrames.SelectedItem = null;
            this.ComboBoxTriggerOutOnFrames.Size = new System.Drawing.Size(161, 24);
            this.ComboBoxTriggerOutOnFrames.TabIndex = 1;
            // 
            // ButtonClose
            // 
            this.ButtonClose.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonClose.CornerType = VelmeTro.GUI.RoundedCorner.CornerAll;
            this.ButtonClose.FixAlignment = true;
            this.ButtonClose.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.ButtonClose.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ButtonClose.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ButtonClose.RALVONOContextMenu = null;
            this.ButtonClose.Location = new System.Drawing.Point(567, 525);
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.SecondTextLine = "";
            this.ButtonClose.Size = new System.Drawing.Size(80, 25);
            this.ButtonClose.TabIndex = 5;
            this.ButtonClose.Text = "Close";
            this.ButtonClose.UseVisualStyleBackColor = false;
            this.ButtonClose.Valid = false;
            this.ButtonClose.Click += new System.EventHandler(this.ralvonoButton1_Click);
            // 
            // ralvonoLabel6
            // 
            this.ralvonoLabel6.AutoSize = true;
            this.ralvonoLabel6.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoLabel6.RALVONOContextMenu = null;
            this.ralvonoLabel6.Location = new System.Drawing.Point(212, 195);
            this.ralvonoLabel6.Name = "ralvonoLabel6";
            this.ralvonoLabel6.Size = new System.Drawing.Size(28, 13);
            this.ralvonoLabel6.TabIndex = 25;
            this.ralvonoLabel6.Text = "lines";
            // 
            // EPJobTriggerSettingsControl
            // 
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.FrameLabelTrigOutOnFrames);
            this.Controls.Add(this.FrameLabelTrigInFrames);
            this.Controls.Add(this.FrameLabelTrigOutEnd);
            this.Controls.Add(this.FrameLabelTrigOutStart);
            this.Controls.Add(this.FrameLabelTrigInStart);
            this.Name = "EPJobTriggerSettingsControl";
            this.Size = new System.Drawing.Size(657, 554);
            this.FrameLabelTrigInStart.ResumeLayout(false);
            this.FrameLabelTrigInStart.PerformLayout();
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

        private void ralvonoButton1_Click(object sender, EventArgs e)
        {
        }
    }
}
