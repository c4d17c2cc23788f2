namespace LASLife.DesignerControls
{
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel;
	using System.Collections.Generic;

	using VelmeTro.GUI;
	using VelmeTro.General;

	public class EPPauseTriggerSettingsControl : VelmeTro.GUI.RALVONOPanel
	{
		public VelmeTro.GUI.RALVONOFrameLabel FrameLabelTrigInStart;
		public VelmeTro.GUI.RALVONOFrameLabel FrameLabelTrigOutStart;
		public VelmeTro.GUI.LMSComboBox ComboBoxTriggerINStart;
		public VelmeTro.GUI.LMSCheckBox CheckBoxShowGraphTriggerIn;
		public VelmeTro.GUI.LMSCheckBox CheckBoxRecEventTriggerIn;
		public VelmeTro.GUI.LMSComboBox ComboBoxTriggerOutOnStart;
		public VelmeTro.GUI.LMSCheckBox CheckBoxShowGraphTrigOutStart;
		public VelmeTro.GUI.LMSCheckBox CheckBoxRecEventTrigOutStart;
		public VelmeTro.GUI.LMSComboBox ComboBoxTriggerOutOnEnd;
		public VelmeTro.GUI.LMSCheckBox CheckBoxShowGraphTrigOutEnd;
		public VelmeTro.GUI.LMSCheckBox CheckBoxRecEventTrigOutEnd;
		public VelmeTro.GUI.RALVONOFrameLabel FrameLabelTrigInFrames;
		public VelmeTro.GUI.LMSLabel LabelRepeatEvery;
		public VelmeTro.GUI.LMSLabel LabelFirstTriggerAt;
		public VelmeTro.GUI.LMSComboBox ComboBoxTrigOutOnDelay;
		public VelmeTro.GUI.RALVONOTextBox TextBoxMinutesTrigOutOnDelay;
		public VelmeTro.GUI.LMSCheckBox CheckBoxShowGraphTrigOutOnDelay;
		public VelmeTro.GUI.LMSCheckBox CheckBoxRecEventTrigOutOnDelay;
		public VelmeTro.GUI.RALVONOTextBox TextBoxSecondsTrigOutOnDelay;
		public VelmeTro.GUI.RALVONOTextBox TextBoxDescriptionTrigInOnStart;
		public VelmeTro.GUI.LMSLabel ralvonoLabel1;
		public VelmeTro.GUI.LMSLabel LabelFrame2;
		public VelmeTro.GUI.LMSLabel ralvonoLabel2;
		public VelmeTro.GUI.RALVONOTextBox TextBoxDescriptionTrigOutOnStart;
		public VelmeTro.GUI.LMSLabel ralvonoLabel3;
		public VelmeTro.GUI.RALVONOTextBox TextBoxDescriptionTrigOutOnEnd;
		public VelmeTro.GUI.LMSLabel ralvonoLabel4;
		public VelmeTro.GUI.RALVONOTextBox TextBoxDescTrigOutOnDelay;
		public VelmeTro.GUI.LMSButton ButtonClose;
		public VelmeTro.GUI.RALVONOFrameLabel FrameLabelTrigOutEnd;

		public EPPauseTriggerSettingsControl ()
		{
			InitializeComponent ();
		}
		
		private void InitializeComponent ()
		{
			this.FrameLabelTrigInStart = new VelmeTro.GUI.RALVONOFrameLabel ();
			this.ralvonoLabel1 = new VelmeTro.GUI.LMSLabel ();
			this.TextBoxDescriptionTrigInOnStart = new VelmeTro.GUI.RALVONOTextBox ();
			this.ComboBoxTriggerINStart = new VelmeTro.GUI.LMSComboBox ();
			this.CheckBoxShowGraphTriggerIn = new VelmeTro.GUI.LMSCheckBox ();
			this.CheckBoxRecEventTriggerIn = new VelmeTro.GUI.LMSCheckBox ();
			this.FrameLabelTrigOutStart = new VelmeTro.GUI.RALVONOFrameLabel ();
			this.ralvonoLabel2 = new VelmeTro.GUI.LMSLabel ();
			this.TextBoxDescriptionTrigOutOnStart = new VelmeTro.GUI.RALVONOTextBox ();
			this.ComboBoxTriggerOutOnStart = new VelmeTro.GUI.LMSComboBox ();
			this.CheckBoxShowGraphTrigOutStart = new VelmeTro.GUI.LMSCheckBox ();
			this.CheckBoxRecEventTrigOutStart = new VelmeTro.GUI.LMSCheckBox ();
			this.FrameLabelTrigOutEnd = new VelmeTro.GUI.RALVONOFrameLabel ();
			this.ralvonoLabel3 = new VelmeTro.GUI.LMSLabel ();
			this.TextBoxDescriptionTrigOutOnEnd = new VelmeTro.GUI.RALVONOTextBox ();
			this.ComboBoxTriggerOutOnEnd = new VelmeTro.GUI.LMSComboBox ();
			this.CheckBoxShowGraphTrigOutEnd = new VelmeTro.GUI.LMSCheckBox ();
			this.CheckBoxRecEventTrigOutEnd = new VelmeTro.GUI.LMSCheckBox ();
			this.FrameLabelTrigInFrames = new VelmeTro.GUI.RALVONOFrameLabel ();
			this.ralvonoLabel4 = new VelmeTro.GUI.LMSLabel ();
			this.TextBoxDescTrigOutOnDelay = new VelmeTro.GUI.RALVONOTextBox ();
			this.TextBoxMinutesTrigOutOnDelay = new VelmeTro.GUI.RALVONOTextBox ();
			this.CheckBoxShowGraphTrigOutOnDelay = new VelmeTro.GUI.LMSCheckBox ();
			this.CheckBoxRecEventTrigOutOnDelay = new VelmeTro.GUI.LMSCheckBox ();
			this.TextBoxSecondsTrigOutOnDelay = new VelmeTro.GUI.RALVONOTextBox ();
			this.LabelFrame2 = new VelmeTro.GUI.LMSLabel ();
			this.LabelRepeatEvery = new VelmeTro.GUI.LMSLabel ();
			this.LabelFirstTriggerAt = new VelmeTro.GUI.LMSLabel ();
			this.ComboBoxTrigOutOnDelay = new VelmeTro.GUI.LMSComboBox ();
			this.ButtonClose = new VelmeTro.GUI.LMSButton ();
			this.FrameLabelTrigInStart.SuspendLayout ();
			this.FrameLabelTrigOutStart.SuspendLayout ();
			this.FrameLabelTrigOutEnd.SuspendLayout ();
			this.FrameLabelTrigInFrames.SuspendLayout ();
			this.SuspendLayout ();
			//
			//FrameLabelTrigInStart
			//
			this.FrameLabelTrigInStart.Controls.Add (this.ralvonoLabel1);
			this.FrameLabelTrigInStart.Controls.Add (this.TextBoxDescriptionTrigInOnStart);
			this.FrameLabelTrigInStart.Controls.Add (this.ComboBoxTriggerINStart);
			this.FrameLabelTrigInStart.Controls.Add (this.CheckBoxShowGraphTriggerIn);
			this.FrameLabelTrigInStart.Controls.Add (this.CheckBoxRecEventTriggerIn);
			this.FrameLabelTrigInStart.Font = new System.Drawing.Font (VelmeTro.General.FontHelper.FontName, 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FrameLabelTrigInStart.RALVONOContextMenu = null;
			this.FrameLabelTrigInStart.Location = new System.Drawing.Point (10, 10);
			this.FrameLabelTrigInStart.Name = "FrameLabelTrigInStart";
			this.FrameLabelTrigInStart.Size = new System.Drawing.Size (200, 175);
			this.FrameLabelTrigInStart.TabIndex = 0;
			this.FrameLabelTrigInStart.Text = "Start function on Trigger IN";
			//
			//ralvonoLabel1
			//
			this.ralvonoLabel1.AutoSize = true;
			this.ralvonoLabel1.Font = new System.Drawing.Font ("UniversCond", 8.0f);
			this.ralvonoLabel1.RALVONOContextMenu = null;
			this.ralvonoLabel1.Location = new System.Drawing.Point (43, 125);
			this.ralvonoLabel1.Name = "ralvonoLabel1";
			this.ralvonoLabel1.Size = new System.Drawing.Size (60, 13);
			this.ralvonoLabel1.TabIndex = 4;
			this.ralvonoLabel1.Text = "Description";
			//
			//TextBoxDescriptionTrigInOnStart
			//
			this.TextBoxDescriptionTrigInOnStart.AutoSubmit = false;
			this.TextBoxDescriptionTrigInOnStart.BackColor = System.Drawing.Color.White;
			this.TextBoxDescriptionTrigInOnStart.Border = true;
			this.TextBoxDescriptionTrigInOnStart.BorderColorBottom = System.Drawing.Color.FromArgb (127, 128, 128);
			this.TextBoxDescriptionTrigInOnStart.BorderColorTop = System.Drawing.Color.FromArgb (35, 39, 46);
			this.TextBoxDescriptionTrigInOnStart.ColorSignalIfSubmitted = true;
			this.TextBoxDescriptionTrigInOnStart.Font = new System.Drawing.Font ("Arial", 8.0f);
			this.TextBoxDescriptionTrigInOnStart.ForeColor = System.Drawing.Color.Black;
			this.TextBoxDescriptionTrigInOnStart.RALVONOContextMenu = null;
			this.TextBoxDescriptionTrigInOnStart.Location = new System.Drawing.Point (45, 142);
			this.TextBoxDescriptionTrigInOnStart.Name = "TextBoxDescriptionTrigInOnStart";
			this.TextBoxDescriptionTrigInOnStart.SignalColor = System.Drawing.Color.FromArgb (166, 68, 41);
			this.TextBoxDescriptionTrigInOnStart.SignalInterval = 100;
			this.TextBoxDescriptionTrigInOnStart.Size = new System.Drawing.Size (130, 20);
			this.TextBoxDescriptionTrigInOnStart.SubmitInterval = 2000;
			this.TextBoxDescriptionTrigInOnStart.TabIndex = 3;
			//
			//ComboBoxTriggerINStart
			//
			this.ComboBoxTriggerINStart.BackColor = System.Drawing.SystemColors.Control;
			this.ComboBoxTriggerINStart.DataSource = null;
			this.ComboBoxTriggerINStart.Font = new System.Drawing.Font (VelmeTro.General.FontHelper.FontName, 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ComboBoxTriggerINStart.ForeColor = System.Drawing.Color.White;
			this.ComboBoxTriggerINStart.ItemHeight = 13;
			this.ComboBoxTriggerINStart.RALVONOContextMenu = null;
			this.ComboBoxTriggerINStart.Location = new System.Drawing.Point (13, 30);
			this.ComboBoxTriggerINStart.MaxDropDownItem = 6;
			this.ComboBoxTriggerINStart.Name = "ComboBoxTriggerINStart";
			this.ComboBoxTriggerINStart.ReadOnly = true;
			this.ComboBoxTriggerINStart.SelectedIndex = -1;
			this.ComboBoxTriggerINStart.SelectedIndexWithoutEvent = -1;
			this.ComboBoxTriggerINStart.SelectedItem = null;
			this.ComboBoxTriggerINStart.Size = new System.Drawing.Size (161, 24);
			this.ComboBoxTriggerINStart.TabIndex = 2;
			//
			//CheckBoxShowGraphTriggerIn
			//
			this.CheckBoxShowGraphTriggerIn.BackColor = System.Drawing.SystemColors.Control;
			this.CheckBoxShowGraphTriggerIn.Font = new System.Drawing.Font ("UniversCond", 8.0f);
			this.CheckBoxShowGraphTriggerIn.ForeColor = System.Drawing.Color.Black;
			this.CheckBoxShowGraphTriggerIn.RALVONOContextMenu = null;
			this.CheckBoxShowGraphTriggerIn.Location = new System.Drawing.Point (13, 94);
			this.CheckBoxShowGraphTriggerIn.Name = "CheckBoxShowGraphTriggerIn";
			this.CheckBoxShowGraphTriggerIn.Size = new System.Drawing.Size (104, 21);
			this.CheckBoxShowGraphTriggerIn.TabIndex = 1;
			this.CheckBoxShowGraphTriggerIn.Text = "Show in Graph";
			this.CheckBoxShowGraphTriggerIn.UseVisualStyleBackColor = false;
			//
			//CheckBoxRecEventTriggerIn
			//
			this.CheckBoxRecEventTriggerIn.BackColor = System.Drawing.SystemColors.Control;
			this.CheckBoxRecEventTriggerIn.Font = new System.Drawing.Font ("UniversCond", 8.0f);
			this.CheckBoxRecEventTriggerIn.ForeColor = System.Drawing.Color.Black;
			this.CheckBoxRecEventTriggerIn.RALVONOContextMenu = null;
			this.CheckBoxRecEventTriggerIn.Location = new System.Drawing.Point (13, 67);
			this.CheckBoxRecEventTriggerIn.Name = "CheckBoxRecEventTriggerIn";
			this.CheckBoxRecEventTriggerIn.Size = new System.Drawing.Size (127, 21);
			this.CheckBoxRecEventTriggerIn.TabIndex = 0;
			this.CheckBoxRecEventTriggerIn.Text = "Record in Event List";
			this.CheckBoxRecEventTriggerIn.UseVisualStyleBackColor = false;
			//
			//FrameLabelTrigOutStart
			//
			this.FrameLabelTrigOutStart.Controls.Add (this.ralvonoLabel2);
			this.FrameLabelTrigOutStart.Controls.Add (this.TextBoxDescriptionTrigOutOnStart);
			this.FrameLabelTrigOutStart.Controls.Add (this.ComboBoxTriggerOutOnStart);
			this.FrameLabelTrigOutStart.Controls.Add (this.CheckBoxShowGraphTrigOutStart);
			this.FrameLabelTrigOutStart.Controls.Add (this.CheckBoxRecEventTrigOutStart);
			this.FrameLabelTrigOutStart.Font = new System.Drawing.Font (VelmeTro.General.FontHelper.FontName, 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FrameLabelTrigOutStart.RALVONOContextMenu = null;
			this.FrameLabelTrigOutStart.Location = new System.Drawing.Point (229, 10);
			this.FrameLabelTrigOutStart.Name = "FrameLabelTrigOutStart";
			this.FrameLabelTrigOutStart.Size = new System.Drawing.Size (200, 175);
			this.FrameLabelTrigOutStart.TabIndex = 1;
			this.FrameLabelTrigOutStart.Text = "Trigger OUT on function Start";
			//
			//ralvonoLabel2
			//
			this.ralvonoLabel2.AutoSize = true;
			this.ralvonoLabel2.Font = new System.Drawing.Font ("UniversCond", 8.0f);
			this.ralvonoLabel2.RALVONOContextMenu = null;
			this.ralvonoLabel2.Location = new System.Drawing.Point (43, 125);
			this.ralvonoLabel2.Name = "ralvonoLabel2";
			this.ralvonoLabel2.Size = new System.Drawing.Size (60, 13);
			this.ralvonoLabel2.TabIndex = 6;
			this.ralvonoLabel2.Text = "Description";
			//
			//TextBoxDescriptionTrigOutOnStart
			//
			this.TextBoxDescriptionTrigOutOnStart.AutoSubmit = false;
			this.TextBoxDescriptionTrigOutOnStart.BackColor = System.Drawing.Color.White;
			this.TextBoxDescriptionTrigOutOnStart.Border = true;
			this.TextBoxDescriptionTrigOutOnStart.BorderColorBottom = System.Drawing.Color.FromArgb (127, 128, 128);
			this.TextBoxDescriptionTrigOutOnStart.BorderColorTop = System.Drawing.Color.FromArgb (35, 39, 46);
			this.TextBoxDescriptionTrigOutOnStart.ColorSignalIfSubmitted = true;
			this.TextBoxDescriptionTrigOutOnStart.Font = new System.Drawing.Font ("Arial", 8.0f);
			this.TextBoxDescriptionTrigOutOnStart.ForeColor = System.Drawing.Color.Black;
			this.TextBoxDescriptionTrigOutOnStart.RALVONOContextMenu = null;
			this.TextBoxDescriptionTrigOutOnStart.Location = new System.Drawing.Point (45, 142);
			this.TextBoxDescriptionTrigOutOnStart.Name = "TextBoxDescriptionTrigOutOnStart";
			this.TextBoxDescriptionTrigOutOnStart.SignalColor = System.Drawing.Color.FromArgb (166, 68, 41);
			this.TextBoxDescriptionTrigOutOnStart.SignalInterval = 100;
			this.TextBoxDescriptionTrigOutOnStart.Size = new System.Drawing.Size (130, 20);
			this.TextBoxDescriptionTrigOutOnStart.SubmitInterval = 2000;
			this.TextBoxDescriptionTrigOutOnStart.TabIndex = 5;
			//
			//ComboBoxTriggerOutOnStart
			//
			this.ComboBoxTriggerOutOnStart.BackColor = System.Drawing.SystemColors.Control;
			this.ComboBoxTriggerOutOnStart.DataSource = null;
			this.ComboBoxTriggerOutOnStart.Font = new System.Drawing.Font (VelmeTro.General.FontHelper.FontName, 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ComboBoxTriggerOutOnStart.ForeColor = System.Drawing.Color.White;
			this.ComboBoxTriggerOutOnStart.ItemHeight = 13;
			this.ComboBoxTriggerOutOnStart.RALVONOContextMenu = null;
			this.ComboBoxTriggerOutOnStart.Location = new System.Drawing.Point (13, 30);
			this.ComboBoxTriggerOutOnStart.MaxDropDownItem = 6;
			this.ComboBoxTriggerOutOnStart.Name = "ComboBoxTriggerOutOnStart";
			this.ComboBoxTriggerOutOnStart.ReadOnly = true;
			this.ComboBoxTriggerOutOnStart.SelectedIndex = -1;
			this.ComboBoxTriggerOutOnStart.SelectedIndexWithoutEvent = -1;
			this.ComboBoxTriggerOutOnStart.SelectedItem = null;
			this.ComboBoxTriggerOutOnStart.Size = new System.Drawing.Size (161, 24);
			this.ComboBoxTriggerOutOnStart.TabIndex = 3;
			//
			//CheckBoxShowGraphTrigOutStart
			//
			this.CheckBoxShowGraphTrigOutStart.BackColor = System.Drawing.SystemColors.Control;
			this.CheckBoxShowGraphTrigOutStart.Font = new System.Drawing.Font ("UniversCond", 8.0f);
			this.CheckBoxShowGraphTrigOutStart.ForeColor = System.Drawing.Color.Black;
			this.CheckBoxShowGraphTrigOutStart.RALVONOContextMenu = null;
			this.CheckBoxShowGraphTrigOutStart.Location = new System.Drawing.Point (13, 94);
			this.CheckBoxShowGraphTrigOutStart.Name = "CheckBoxShowGraphTrigOutStart";
			this.CheckBoxShowGraphTrigOutStart.Size = new System.Drawing.Size (104, 21);
			this.CheckBoxShowGraphTrigOutStart.TabIndex = 1;
			this.CheckBoxShowGraphTrigOutStart.Text = "Show in Graph";
			this.CheckBoxShowGraphTrigOutStart.UseVisualStyleBackColor = false;
			//
			//CheckBoxRecEventTrigOutStart
			//
			this.CheckBoxRecEventTrigOutStart.BackColor = System.Drawing.SystemColors.Control;
			this.CheckBoxRecEventTrigOutStart.Font = new System.Drawing.Font ("UniversCond", 8.0f);
			this.CheckBoxRecEventTrigOutStart.ForeColor = System.Drawing.Color.Black;
			this.CheckBoxRecEventTrigOutStart.RALVONOContextMenu = null;
			this.CheckBoxRecEventTrigOutStart.Location = new System.Drawing.Point (13, 67);
			this.CheckBoxRecEventTrigOutStart.Name = "CheckBoxRecEventTrigOutStart";
			this.CheckBoxRecEventTrigOutStart.Size = new System.Drawing.Size (128, 21);
			this.CheckBoxRecEventTrigOutStart.TabIndex = 0;
			this.CheckBoxRecEventTrigOutStart.Text = "Record in Event List";
			this.CheckBoxRecEventTrigOutStart.UseVisualStyleBackColor = false;
			//
			//FrameLabelTrigOutEnd
			//
			this.FrameLabelTrigOutEnd.Controls.Add (this.ralvonoLabel3);
			this.FrameLabelTrigOutEnd.Controls.Add (this.TextBoxDescriptionTrigOutOnEnd);
			this.FrameLabelTrigOutEnd.Controls.Add (this.ComboBoxTriggerOutOnEnd);
			this.FrameLabelTrigOutEnd.Controls.Add (this.CheckBoxShowGraphTrigOutEnd);
			this.FrameLabelTrigOutEnd.Controls.Add (this.CheckBoxRecEventTrigOutEnd);
			this.FrameLabelTrigOutEnd.Font = new System.Drawing.Font (VelmeTro.General.FontHelper.FontName, 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FrameLabelTrigOutEnd.RALVONOContextMenu = null;
			this.FrameLabelTrigOutEnd.Location = new System.Drawing.Point (447, 10);
			this.FrameLabelTrigOutEnd.Name = "FrameLabelTrigOutEnd";
			this.FrameLabelTrigOutEnd.Size = new System.Drawing.Size (200, 175);
			this.FrameLabelTrigOutEnd.TabIndex = 2;
			this.FrameLabelTrigOutEnd.Text = "Trigger Out on function End";
			//
			//ralvonoLabel3
			//
			this.ralvonoLabel3.AutoSize = true;
			this.ralvonoLabel3.Font = new System.Drawing.Font ("UniversCond", 8.0f);
			this.ralvonoLabel3.RALVONOContextMenu = null;
			this.ralvonoLabel3.Location = new System.Drawing.Point (43, 125);
			this.ralvonoLabel3.Name = "ralvonoLabel3";
			this.ralvonoLabel3.Size = new System.Drawing.Size (60, 13);
			this.ralvonoLabel3.TabIndex = 6;
			this.ralvonoLabel3.Text = "Description";
			//
			//TextBoxDescriptionTrigOutOnEnd
			//
			this.TextBoxDescriptionTrigOutOnEnd.AutoSubmit = false;
			this.TextBoxDescriptionTrigOutOnEnd.BackColor = System.Drawing.Color.White;
			this.TextBoxDescriptionTrigOutOnEnd.Border = true;
			this.TextBoxDescriptionTrigOutOnEnd.BorderColorBottom = System.Drawing.Color.FromArgb (127, 128, 128);
			this.TextBoxDescriptionTrigOutOnEnd.BorderColorTop = System.Drawing.Color.FromArgb (35, 39, 46);
			this.TextBoxDescriptionTrigOutOnEnd.ColorSignalIfSubmitted = true;
			this.TextBoxDescriptionTrigOutOnEnd.Font = new System.Drawing.Font ("Arial", 8.0f);
			this.TextBoxDescriptionTrigOutOnEnd.ForeColor = System.Drawing.Color.Black;
			this.TextBoxDescriptionTrigOutOnEnd.RALVONOContextMenu = null;
			this.TextBoxDescriptionTrigOutOnEnd.Location = new System.Drawing.Point (45, 142);
			this.TextBoxDescriptionTrigOutOnEnd.Name = "TextBoxDescriptionTrigOutOnEnd";
			this.TextBoxDescriptionTrigOutOnEnd.SignalColor = System.Drawing.Color.FromArgb (166, 68, 41);
			this.TextBoxDescriptionTrigOutOnEnd.SignalInterval = 100;
			this.TextBoxDescriptionTrigOutOnEnd.Size = new System.Drawing.Size (130, 20);
			this.TextBoxDescriptionTrigOutOnEnd.SubmitInterval = 2000;
			this.TextBoxDescriptionTrigOutOnEnd.TabIndex = 5;
			//
			//ComboBoxTriggerOutOnEnd
			//
			this.ComboBoxTriggerOutOnEnd.BackColor = System.Drawing.SystemColors.Control;
			this.ComboBoxTriggerOutOnEnd.DataSource = null;
			this.ComboBoxTriggerOutOnEnd.Font = new System.Drawing.Font (VelmeTro.General.FontHelper.FontName, 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ComboBoxTriggerOutOnEnd.ForeColor = System.Drawing.Color.White;
			this.ComboBoxTriggerOutOnEnd.ItemHeight = 13;
			this.ComboBoxTriggerOutOnEnd.RALVONOContextMenu = null;
			this.ComboBoxTriggerOutOnEnd.Location = new System.Drawing.Point (13, 30);
			this.ComboBoxTriggerOutOnEnd.MaxDropDownItem = 6;
			this.ComboBoxTriggerOutOnEnd.Name = "ComboBoxTriggerOutOnEnd";
			this.ComboBoxTriggerOutOnEnd.ReadOnly = true;
			this.ComboBoxTriggerOutOnEnd.SelectedIndex = -1;
			this.ComboBoxTriggerOutOnEnd.SelectedIndexWithoutEvent = -1;
			this.ComboBoxTriggerOutOnEnd.SelectedItem = null;
			this.ComboBoxTriggerOutOnEnd.Size = new System.Drawing.Size (161, 24);
			this.ComboBoxTriggerOutOnEnd.TabIndex = 3;
			//
			//CheckBoxShowGraphTrigOutEnd
			//
			this.CheckBoxShowGraphTrigOutEnd.BackColor = System.Drawing.SystemColors.Control;
			this.CheckBoxShowGraphTrigOutEnd.Font = new System.Drawing.Font ("UniversCond", 8.0f);
			this.CheckBoxShowGraphTrigOutEnd.ForeColor = System.Drawing.Color.Black;
			this.CheckBoxShowGraphTrigOutEnd.RALVONOContextMenu = null;
			this.CheckBoxShowGraphTrigOutEnd.Location = new System.Drawing.Point (13, 94);
			this.CheckBoxShowGraphTrigOutEnd.Name = "CheckBoxShowGraphTrigOutEnd";
			this.CheckBoxShowGraphTrigOutEnd.Size = new System.Drawing.Size (104, 21);
			this.CheckBoxShowGraphTrigOutEnd.TabIndex = 1;
			this.CheckBoxShowGraphTrigOutEnd.Text = "Show in Graph";
			this.CheckBoxShowGraphTrigOutEnd.UseVisualStyleBackColor = false;
			//
			//CheckBoxRecEventTrigOutEnd
			//
			this.CheckBoxRecEventTrigOutEnd.BackColor = System.Drawing.SystemColors.Control;
			this.CheckBoxRecEventTrigOutEnd.Font = new System.Drawing.Font ("UniversCond", 8.0f);
			this.CheckBoxRecEventTrigOutEnd.ForeColor = System.Drawing.Color.Black;
			this.CheckBoxRecEventTrigOutEnd.RALVONOContextMenu = null;
			this.CheckBoxRecEventTrigOutEnd.Location = new System.Drawing.Point (13, 67);
			this.CheckBoxRecEventTrigOutEnd.Name = "CheckBoxRecEventTrigOutEnd";
			this.CheckBoxRecEventTrigOutEnd.Size = new System.Drawing.Size (127, 21);
			this.CheckBoxRecEventTrigOutEnd.TabIndex = 0;
			this.CheckBoxRecEventTrigOutEnd.Text = "Record in Event List";
			this.CheckBoxRecEventTrigOutEnd.UseVisualStyleBackColor = false;
			//
			//FrameLabelTrigInFrames
			//
			this.FrameLabelTrigInFrames.Controls.Add (this.ralvonoLabel4);
			this.FrameLabelTrigInFrames.Controls.Add (this.TextBoxDescTrigOutOnDelay);
			this.FrameLabelTrigInFrames.Controls.Add (this.TextBoxMinutesTrigOutOnDelay);
			this.FrameLabelTrigInFrames.Controls.Add (this.CheckBoxShowGraphTrigOutOnDelay);
			this.FrameLabelTrigInFrames.Controls.Add (this.CheckBoxRecEventTrigOutOnDelay);
			this.FrameLabelTrigInFrames.Controls.Add (this.TextBoxSecondsTrigOutOnDelay);
			this.FrameLabelTrigInFrames.Controls.Add (this.LabelFrame2);
			this.FrameLabelTrigInFrames.Controls.Add (this.LabelRepeatEvery);
			this.FrameLabelTrigInFrames.Controls.Add (this.LabelFirstTriggerAt);
			this.FrameLabelTrigInFrames.Controls.Add (this.ComboBoxTrigOutOnDelay);
			this.FrameLabelTrigInFrames.Font = new System.Drawing.Font (VelmeTro.General.FontHelper.FontName, 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FrameLabelTrigInFrames.RALVONOContextMenu = null;
			this.FrameLabelTrigInFrames.Location = new System.Drawing.Point (229, 205);
			this.FrameLabelTrigInFrames.Name = "FrameLabelTrigInFrames";
			this.FrameLabelTrigInFrames.Size = new System.Drawing.Size (418, 231);
			this.FrameLabelTrigInFrames.TabIndex = 3;
			this.FrameLabelTrigInFrames.Text = "Trigger OUT on Delay";
			//
			//ralvonoLabel4
			//
			this.ralvonoLabel4.AutoSize = true;
			this.ralvonoLabel4.Font = new System.Drawing.Font ("UniversCond", 8.0f);
			this.ralvonoLabel4.RALVONOContextMenu = null;
			this.ralvonoLabel4.Location = new System.Drawing.Point (43, 166);
			this.ralvonoLabel4.Name = "ralvonoLabel4";
			this.ralvonoLabel4.Size = new System.Drawing.Size (60, 13);
			this.ralvonoLabel4.TabIndex = 12;
			this.ralvonoLabel4.Text = "Description";
			//
			//TextBoxDescTrigOutOnDelay
			//
			this.TextBoxDescTrigOutOnDelay.AutoSubmit = false;
			this.TextBoxDescTrigOutOnDelay.BackColor = System.Drawing.Color.White;
			this.TextBoxDescTrigOutOnDelay.Border = true;
			this.TextBoxDescTrigOutOnDelay.BorderColorBottom = System.Drawing.Color.FromArgb (127, 128, 128);
			this.TextBoxDescTrigOutOnDelay.BorderColorTop = System.Drawing.Color.FromArgb (35, 39, 46);
			this.TextBoxDescTrigOutOnDelay.ColorSignalIfSubmitted = true;
			this.TextBoxDescTrigOutOnDelay.Font = new System.Drawing.Font ("Arial", 8.0f);
			this.TextBoxDescTrigOutOnDelay.ForeColor = System.Drawing.Color.Black;
			this.TextBoxDescTrigOutOnDelay.RALVONOContextMenu = null;
			this.TextBoxDescTrigOutOnDelay.Location = new System.Drawing.Point (45, 183);
			this.TextBoxDescTrigOutOnDelay.Name = "TextBoxDescTrigOutOnDelay";
			this.TextBoxDescTrigOutOnDelay.SignalColor = System.Drawing.Color.FromArgb (166, 68, 41);
			this.TextBoxDescTrigOutOnDelay.SignalInterval = 100;
			this.TextBoxDescTrigOutOnDelay.Size = new System.Drawing.Size (130, 20);
			this.TextBoxDescTrigOutOnDelay.SubmitInterval = 2000;
			this.TextBoxDescTrigOutOnDelay.TabIndex = 11;
			//
			//TextBoxMinutesTrigOutOnDelay
			//
			this.TextBoxMinutesTrigOutOnDelay.AutoSubmit = false;
			this.TextBoxMinutesTrigOutOnDelay.BackColor = System.Drawing.Color.White;
			this.TextBoxMinutesTrigOutOnDelay.Border = true;
			this.TextBoxMinutesTrigOutOnDelay.BorderColorBottom = System.Drawing.Color.FromArgb (127, 128, 128);
			this.TextBoxMinutesTrigOutOnDelay.BorderColorTop = System.Drawing.Color.FromArgb (35, 39, 46);
			this.TextBoxMinutesTrigOutOnDelay.ColorSignalIfSubmitted = true;
			this.TextBoxMinutesTrigOutOnDelay.Font = new System.Drawing.Font ("Arial", 8.0f);
			this.TextBoxMinutesTrigOutOnDelay.ForeColor = System.Drawing.Color.Black;
			this.TextBoxMinutesTrigOutOnDelay.RALVONOContextMenu = null;
			this.TextBoxMinutesTrigOutOnDelay.Location = new System.Drawing.Point (74, 69);
			this.TextBoxMinutesTrigOutOnDelay.Name = "TextBoxMinutesTrigOutOnDelay";
			this.TextBoxMinutesTrigOutOnDelay.SignalColor = System.Drawing.Color.FromArgb (166, 68, 41);
			this.TextBoxMinutesTrigOutOnDelay.SignalInterval = 100;
			this.TextBoxMinutesTrigOutOnDelay.Size = new System.Drawing.Size (43, 20);
			this.TextBoxMinutesTrigOutOnDelay.SubmitInterval = 2000;
			this.TextBoxMinutesTrigOutOnDelay.TabIndex = 10;
			//
			//CheckBoxShowGraphTrigOutOnDelay
			//
			this.CheckBoxShowGraphTrigOutOnDelay.BackColor = System.Drawing.SystemColors.Control;
			this.CheckBoxShowGraphTrigOutOnDelay.Font = new System.Drawing.Font ("UniversCond", 8.0f);
			this.CheckBoxShowGraphTrigOutOnDelay.ForeColor = System.Drawing.Color.Black;
			this.CheckBoxShowGraphTrigOutOnDelay.RALVONOContextMenu = null;
			this.CheckBoxShowGraphTrigOutOnDelay.Location = new System.Drawing.Point (13, 136);
			this.CheckBoxShowGraphTrigOutOnDelay.Name = "CheckBoxShowGraphTrigOutOnDelay";
			this.CheckBoxShowGraphTrigOutOnDelay.Size = new System.Drawing.Size (104, 21);
			this.CheckBoxShowGraphTrigOutOnDelay.TabIndex = 8;
			this.CheckBoxShowGraphTrigOutOnDelay.Text = "Show in Graph";
			this.CheckBoxShowGraphTrigOutOnDelay.UseVisualStyleBackColor = false;
			//
			//CheckBoxRecEventTrigOutOnDelay
			//
			this.CheckBoxRecEventTrigOutOnDelay.BackColor = System.Drawing.SystemColors.Control;
			this.CheckBoxRecEventTrigOutOnDelay.Font = new System.Drawing.Font ("UniversCond", 8.0f);
			this.CheckBoxRecEventTrigOutOnDelay.ForeColor = System.Drawing.Color.Black;
			this.CheckBoxRecEventTrigOutOnDelay.RALVONOContextMenu = null;
			this.CheckBoxRecEventTrigOutOnDelay.Location = new System.Drawing.Point (13, 109);
			this.CheckBoxRecEventTrigOutOnDelay.Name = "CheckBoxRecEventTrigOutOnDelay";
			this.CheckBoxRecEventTrigOutOnDelay.Size = new System.Drawing.Size (104, 21);
			this.CheckBoxRecEventTrigOutOnDelay.TabIndex = 7;
			this.CheckBoxRecEventTrigOutOnDelay.Text = "Record in Event List";
			this.CheckBoxRecEventTrigOutOnDelay.UseVisualStyleBackColor = false;
			//
			//TextBoxSecondsTrigOutOnDelay
			//
			this.TextBoxSecondsTrigOutOnDelay.AutoSubmit = false;
			this.TextBoxSecondsTrigOutOnDelay.BackColor = System.Drawing.Color.White;
			this.TextBoxSecondsTrigOutOnDelay.Border = true;
			this.TextBoxSecondsTrigOutOnDelay.BorderColorBottom = System.Drawing.Color.FromArgb (127, 128, 128);
			this.TextBoxSecondsTrigOutOnDelay.BorderColorTop = System.Drawing.Color.FromArgb (35, 39, 46);
			this.TextBoxSecondsTrigOutOnDelay.ColorSignalIfSubmitted = true;
			this.TextBoxSecondsTrigOutOnDelay.Font = new System.Drawing.Font ("Arial", 8.0f);
			this.TextBoxSecondsTrigOutOnDelay.ForeColor = System.Drawing.Color.Black;
			this.TextBoxSecondsTrigOutOnDelay.RALVONOContextMenu = null;
			this.TextBoxSecondsTrigOutOnDelay.Location = new System.Drawing.Point (165, 68);
			this.TextBoxSecondsTrigOutOnDelay.Name = "TextBoxSecondsTrigOutOnDelay";
			this.TextBoxSecondsTrigOutOnDelay.SignalColor = System.Drawing.Color.FromArgb (166, 68, 41);
			this.TextBoxSecondsTrigOutOnDelay.SignalInterval = 100;
			this.TextBoxSecondsTrigOutOnDelay.Size = new System.Drawing.Size (43, 20);
			this.TextBoxSecondsTrigOutOnDelay.SubmitInterval = 2000;
			this.TextBoxSecondsTrigOutOnDelay.TabIndex = 6;
			//
			//LabelFrame2
			//
			this.LabelFrame2.AutoSize = true;
			this.LabelFrame2.Font = new System.Drawing.Font ("UniversCond", 8.0f);
			this.LabelFrame2.RALVONOContextMenu = null;
			this.LabelFrame2.Location = new System.Drawing.Point (219, 72);
			this.LabelFrame2.Name = "LabelFrame2";
			this.LabelFrame2.Size = new System.Drawing.Size (58, 13);
			this.LabelFrame2.TabIndex = 4;
			this.LabelFrame2.Text = "before End";
			//
			//LabelRepeatEvery
			//
			this.LabelRepeatEvery.AutoSize = true;
			this.LabelRepeatEvery.Font = new System.Drawing.Font ("UniversCond", 8.0f);
			this.LabelRepeatEvery.RALVONOContextMenu = null;
			this.LabelRepeatEvery.Location = new System.Drawing.Point (135, 72);
			this.LabelRepeatEvery.Name = "LabelRepeatEvery";
			this.LabelRepeatEvery.Size = new System.Drawing.Size (24, 13);
			this.LabelRepeatEvery.TabIndex = 2;
			this.LabelRepeatEvery.Text = "sec";
			//
			//LabelFirstTriggerAt
			//
			this.LabelFirstTriggerAt.AutoSize = true;
			this.LabelFirstTriggerAt.Font = new System.Drawing.Font ("UniversCond", 8.0f);
			this.LabelFirstTriggerAt.RALVONOContextMenu = null;
			this.LabelFirstTriggerAt.Location = new System.Drawing.Point (25, 72);
			this.LabelFirstTriggerAt.Name = "LabelFirstTriggerAt";
			this.LabelFirstTriggerAt.Size = new System.Drawing.Size (43, 13);
			this.LabelFirstTriggerAt.TabIndex = 1;
			this.LabelFirstTriggerAt.Text = "minutes";
			//
			//ComboBoxTrigOutOnDelay
			//
			this.ComboBoxTrigOutOnDelay.BackColor = System.Drawing.SystemColors.Control;
			this.ComboBoxTrigOutOnDelay.DataSource = null;
			this.ComboBoxTrigOutOnDelay.Font = new System.Drawing.Font (VelmeTro.General.FontHelper.FontName, 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ComboBoxTrigOutOnDelay.ForeColor = System.Drawing.Color.White;
			this.ComboBoxTrigOutOnDelay.ItemHeight = 13;
			this.ComboBoxTrigOutOnDelay.RALVONOContextMenu = null;
			this.ComboBoxTrigOutOnDelay.Location = new System.Drawing.Point (13, 30);
			this.ComboBoxTrigOutOnDelay.MaxDropDownItem = 6;
			this.ComboBoxTrigOutOnDelay.Name = "ComboBoxTrigOutOnDelay";
			this.ComboBoxTrigOutOnDelay.ReadOnly = true;
			this.ComboBoxTrigOutOnDelay.SelectedIndex = -1;
			this.ComboBoxTrigOutOnDelay.SelectedIndexWithoutEvent = -1;
			this.ComboBoxTrigOutOnDelay.SelectedItem = null;
			this.ComboBoxTrigOutOnDelay.Size = new System.Drawing.Size (161, 24);
			this.ComboBoxTrigOutOnDelay.TabIndex = 0;
			//
			//ButtonClose
			//
			this.ButtonClose.BackColor = System.Drawing.SystemColors.Control;
			this.ButtonClose.CornerType = ((VelmeTro.GUI.RoundedCorner) (8));
			this.ButtonClose.FixAlignment = true;
			this.ButtonClose.FixButtonSize = ((VelmeTro.GUI.ButtonSize) (1));
			this.ButtonClose.Font = new System.Drawing.Font ("UniversCond", 8.0f);
			this.ButtonClose.ForeColor = System.Drawing.Color.FromArgb (255, 255, 255);
			this.ButtonClose.RALVONOContextMenu = null;
			this.ButtonClose.Location = new System.Drawing.Point (570, 442);
			this.ButtonClose.Name = "ButtonClose";
			this.ButtonClose.SecondTextLine = "";
			this.ButtonClose.Size = new System.Drawing.Size (80, 25);
			this.ButtonClose.TabIndex = 4;
			this.ButtonClose.Text = "Close";
			this.ButtonClose.UseVisualStyleBackColor = false;
			this.ButtonClose.Valid = false;
			//
			//EPPauseTriggerSettingsControl
			//
			this.Controls.Add (this.ButtonClose);
			this.Controls.Add (this.FrameLabelTrigInFrames);
			this.Controls.Add (this.FrameLabelTrigOutEnd);
			this.Controls.Add (this.FrameLabelTrigOutStart);
			this.Controls.Add (this.FrameLabelTrigInStart);
			this.Name = "EPPauseTriggerSettingsControl";
			this.Size = new System.Drawing.Size (657, 470);
			this.FrameLabelTrigInStart.ResumeLayout (false);
			this.FrameLabelTrigInStart.PerformLayout ();
			this.FrameLabelTrigOutStart.ResumeLayout (false);
			this.FrameLabelTrigOutStart.PerformLayout ();
			this.FrameLabelTrigOutEnd.ResumeLayout (false);
			this.FrameLabelTrigOutEnd.PerformLayout ();
			this.FrameLabelTrigInFrames.ResumeLayout (false);
			this.FrameLabelTrigInFrames.PerformLayout ();
			this.ResumeLayout (false);
		}
	}
}
