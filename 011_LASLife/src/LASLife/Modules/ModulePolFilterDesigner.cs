/*
 * Builds a fixed layout in InitializeComponent: a docked panel holding a frame with two
 * single-select lists plus an Auto Select check box, and a second row with a 0–100 track bar, a
 * text box and a degree label, each group led by a radio button. The panel and frame are exposed
 * through properties.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using VelmeTro.GUI;

namespace LASLife.Modules
{
    public class ModulePolFilterDesigner : UserControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Protected so derived classes can reach these controls; InitializeComponent creates each
        /// one.
        /// </summary>
        protected VelmeTro.GUI.RALVONOFrameLabel m_FrameLabelPolWheel;
        protected VelmeTro.GUI.RALVONOTrackBar m_TrackBarPolWheelSpec;
        protected VelmeTro.GUI.RALVONOTextBox m_TextBoxPolWheelSpec;
        protected VelmeTro.GUI.LMSLabel m_LabelPolWheelSpecUnit;
        protected VelmeTro.GUI.LMSLabel m_LabelPolarizer;
        protected VelmeTro.GUI.LMSRadioButton m_RadioButtonPolSlots;
        protected VelmeTro.GUI.LMSRadioButton m_RadioButtonPolSpectrum;
        protected VelmeTro.GUI.LMSControlPanel lmsControlPanel1;
        protected VelmeTro.GUI.LMSListBox m_ListBoxPolWheelRight;
        protected VelmeTro.GUI.LMSListBox m_ListBoxPolWheelLeft;
        protected VelmeTro.GUI.LMSCheckBox m_CheckBoxAutoSelect;

        public ModulePolFilterDesigner()
        {
            InitializeComponent();
        }


        protected override void Dispose( bool disposing )
        {
            // InitializeComponent never assigns components, so this check skips disposing a null
            // container.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            VelmeTro.GUI.RoundedCorner roundedCorner1 = VelmeTro.GUI.RoundedCorner.BottomRight;
            VelmeTro.GUI.ControlPanelState controlPanelState1 = VelmeTro.GUI.ControlPanelState.Expanded;
            VelmeTro.GUI.RALVONOContextMenu lmsContextMenu2 = null;
            VelmeTro.GUI.RALVONOContextMenu lmsContextMenu10 = null;
            this.lmsControlPanel1 = new VelmeTro.GUI.LMSControlPanel();
            this.m_FrameLabelPolWheel = new VelmeTro.GUI.RALVONOFrameLabel();
            this.m_CheckBoxAutoSelect = new VelmeTro.GUI.LMSCheckBox();
            this.m_ListBoxPolWheelRight = new VelmeTro.GUI.LMSListBox();
            this.m_ListBoxPolWheelLeft = new VelmeTro.GUI.LMSListBox();
            this.m_RadioButtonPolSlots = new VelmeTro.GUI.LMSRadioButton();
            this.m_RadioButtonPolSpectrum = new VelmeTro.GUI.LMSRadioButton();
            this.m_LabelPolarizer = new VelmeTro.GUI.LMSLabel();
            this.m_TrackBarPolWheelSpec = new VelmeTro.GUI.RALVONOTrackBar();
            this.m_TextBoxPolWheelSpec = new VelmeTro.GUI.RALVONOTextBox();
            this.m_LabelPolWheelSpecUnit = new VelmeTro.GUI.LMSLabel();
            this.lmsControlPanel1.SuspendLayout();
            this.m_FrameLabelPolWheel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_TrackBarPolWheelSpec)).BeginInit();
            this.SuspendLayout();
            // 
            // lmsControlPanel1
            // 
            this.lmsControlPanel1.Animation = true;
            this.lmsControlPanel1.BackColor = System.Drawing.Color.Transparent;
            this.lmsControlPanel1.CaptionAsLink = false;
            this.lmsControlPanel1.CaptionLine = true;
            this.lmsControlPanel1.Controls.Add(this.m_FrameLabelPolWheel);
            this.lmsControlPanel1.CornerType = roundedCorner1;
            this.lmsControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lmsControlPanel1.ExtendedHeight = 308;
            this.lmsControlPanel1.Floating = false;
            this.lmsControlPanel1.FloatingState = false;
            this.lmsControlPanel1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsControlPanel1.HelpIcon = false;
            this.lmsControlPanel1.LMSContextMenu = lmsContextMenu2;
            this.lmsControlPanel1.Location = new System.Drawing.Point(0, 0);
            this.lmsControlPanel1.MdiParent = null;
            this.lmsControlPanel1.Name = "lmsControlPanel1";
            this.lmsControlPanel1.Opacity = 0;
            this.lmsControlPanel1.Owner = null;
            this.lmsControlPanel1.PanelState = controlPanelState1;
            this.lmsControlPanel1.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Expanded;
            this.lmsControlPanel1.ShowInTaskbar = false;
            this.lmsControlPanel1.Size = new System.Drawing.Size(406, 308);
            this.lmsControlPanel1.Steps = 6;
            this.lmsControlPanel1.TabIndex = 0;
            this.lmsControlPanel1.Text = "";
            this.lmsControlPanel1.TopMost = false;
            this.lmsControlPanel1.UseBackColor = false;

            // 
            // m_FrameLabelPolWheel
            // 
            this.m_FrameLabelPolWheel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_FrameLabelPolWheel.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.AlignTop;
            this.m_FrameLabelPolWheel.Controls.Add(this.m_CheckBoxAutoSelect);
            this.m_FrameLabelPolWheel.Controls.Add(this.m_ListBoxPolWheelRight);
            this.m_FrameLabelPolWheel.Controls.Add(this.m_ListBoxPolWheelLeft);
            this.m_FrameLabelPolWheel.Controls.Add(this.m_RadioButtonPolSlots);
            this.m_FrameLabelPolWheel.Controls.Add(this.m_RadioButtonPolSpectrum);
            this.m_FrameLabelPolWheel.Controls.Add(this.m_LabelPolarizer);
            this.m_FrameLabelPolWheel.Controls.Add(this.m_TrackBarPolWheelSpec);
            this.m_FrameLabelPolWheel.Controls.Add(this.m_TextBoxPolWheelSpec);
            this.m_FrameLabelPolWheel.Controls.Add(this.m_LabelPolWheelSpecUnit);
            this.m_FrameLabelPolWheel.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.None;
            this.m_FrameLabelPolWheel.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_FrameLabelPolWheel.LMSContextMenu = lmsContextMenu10;
            this.m_FrameLabelPolWheel.Location = new System.Drawing.Point(13, 34);
            this.m_FrameLabelPolWheel.Name = "m_FrameLabelPolWheel";
            this.m_FrameLabelPolWheel.Size = new System.Drawing.Size(380, 260);
            this.m_FrameLabelPolWheel.TabIndex = 0;
            this.m_FrameLabelPolWheel.Text = "Analyzer Filter Wheel";
            this.m_FrameLabelPolWheel.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // m_CheckBoxAutoSelect
            // 
            this.m_CheckBoxAutoSelect.BackColor = System.Drawing.Color.Transparent;
            this.m_CheckBoxAutoSelect.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_CheckBoxAutoSelect.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.m_CheckBoxAutoSelect.LMSContextMenu = null;
            this.m_CheckBoxAutoSelect.Location = new System.Drawing.Point(49, 148);
            this.m_CheckBoxAutoSelect.Name = "m_CheckBoxAutoSelect";
            this.m_CheckBoxAutoSelect.Size = new System.Drawing.Size(196, 21);
            this.m_CheckBoxAutoSelect.TabIndex = 9;
            this.m_CheckBoxAutoSelect.Text = "Auto Select";
            this.m_CheckBoxAutoSelect.UseVisualStyleBackColor = true;
            // 
            // m_ListBoxPolWheelRight
            // 
            this.m_ListBoxPolWheelRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ListBoxPolWheelRight.ColumnWidth = 0;
            this.m_ListBoxPolWheelRight.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_ListBoxPolWheelRight.ImageIndex = -1;
            this.m_ListBoxPolWheelRight.ImageList = null;
            this.m_ListBoxPolWheelRight.ItemHeight = 18;
            this.m_ListBoxPolWheelRight.LMSContextMenu = null;
            this.m_ListBoxPolWheelRight.Location = new System.Drawing.Point(205, 32);
            this.m_ListBoxPolWheelRight.MultiColumn = false;
            this.m_ListBoxPolWheelRight.Name = "m_ListBoxPolWheelRight";
            this.m_ListBoxPolWheelRight.SelectedImageIndex = -1;
            this.m_ListBoxPolWheelRight.SelectedIndex = -1;
            this.m_ListBoxPolWheelRight.SelectedItem = null;
            this.m_ListBoxPolWheelRight.SelectedValue = null;
            this.m_ListBoxPolWheelRight.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.m_ListBoxPolWheelRight.Size = new System.Drawing.Size(150, 110);
            this.m_ListBoxPolWheelRight.Sorted = false;
            this.m_ListBoxPolWheelRight.TabIndex = 8;
            this.m_ListBoxPolWheelRight.Text = "lmsListBox2";
            this.m_ListBoxPolWheelRight.TopIndex = 0;
            this.m_ListBoxPolWheelRight.ValueMember = "";
            this.m_ListBoxPolWheelRight.VisibleItems = 6;
            // 
            // m_ListBoxPolWheelLeft
            // 
            this.m_ListBoxPolWheelLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ListBoxPolWheelLeft.ColumnWidth = 0;
            this.m_ListBoxPolWheelLeft.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_ListBoxPolWheelLeft.ImageIndex = -1;
            this.m_ListBoxPolWheelLeft.ImageList = null;
            this.m_ListBoxPolWheelLeft.ItemHeight = 18;
            this.m_ListBoxPolWheelLeft.LMSContextMenu = null;
            this.m_ListBoxPolWheelLeft.Location = new System.Drawing.Point(49, 32);
            this.m_ListBoxPolWheelLeft.MultiColumn = false;
            this.m_ListBoxPolWheelLeft.Name = "m_ListBoxPolWheelLeft";
            this.m_ListBoxPolWheelLeft.SelectedImageIndex = -1;
            this.m_ListBoxPolWheelLeft.SelectedIndex = -1;
            this.m_ListBoxPolWheelLeft.SelectedItem = null;
            this.m_ListBoxPolWheelLeft.SelectedValue = null;
            this.m_ListBoxPolWheelLeft.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.m_ListBoxPolWheelLeft.Size = new System.Drawing.Size(150, 110);
            this.m_ListBoxPolWheelLeft.Sorted = false;
            this.m_ListBoxPolWheelLeft.TabIndex = 7;
            this.m_ListBoxPolWheelLeft.Text = "lmsListBox1";
            this.m_ListBoxPolWheelLeft.TopIndex = 0;
            this.m_ListBoxPolWheelLeft.ValueMember = "";
            this.m_ListBoxPolWheelLeft.VisibleItems = 6;
            // 
            // m_RadioButtonPolSlots
            // 
            this.m_RadioButtonPolSlots.BackColor = System.Drawing.Color.Transparent;
            this.m_RadioButtonPolSlots.Checked = true;
            this.m_RadioButtonPolSlots.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_RadioButtonPolSlots.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.m_RadioButtonPolSlots.LMSContextMenu = null;
            this.m_RadioButtonPolSlots.Location = new System.Drawing.Point(10, 30);
            this.m_RadioButtonPolSlots.Name = "m_RadioButtonPolSlots";
            this.m_RadioButtonPolSlots.Size = new System.Drawing.Size(24, 23);
            this.m_RadioButtonPolSlots.TabIndex = 0;
            this.m_RadioButtonPolSlots.TabStop = true;
            this.m_RadioButtonPolSlots.UseVisualStyleBackColor = false;
            // 
            // m_RadioButtonPolSpectrum
            // 
            this.m_RadioButtonPolSpectrum.BackColor = System.Drawing.Color.Transparent;
            this.m_RadioButtonPolSpectrum.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_RadioButtonPolSpectrum.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.m_RadioButtonPolSpectrum.LMSContextMenu = null;
            this.m_RadioButtonPolSpectrum.Location = new System.Drawing.Point(10, 184);
            this.m_RadioButtonPolSpectrum.Name = "m_RadioButtonPolSpectrum";
            this.m_RadioButtonPolSpectrum.Size = new System.Drawing.Size(24, 23);
            this.m_RadioButtonPolSpectrum.TabIndex = 1;
            this.m_RadioButtonPolSpectrum.UseVisualStyleBackColor = false;
            // 
            // m_LabelPolarizer
            // 
            this.m_LabelPolarizer.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelPolarizer.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
            this.m_LabelPolarizer.BorderVisible = false;
            this.m_LabelPolarizer.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_LabelPolarizer.LMSContextMenu = null;
            this.m_LabelPolarizer.Location = new System.Drawing.Point(49, 184);
            this.m_LabelPolarizer.Name = "m_LabelPolarizer";
            this.m_LabelPolarizer.Size = new System.Drawing.Size(150, 23);
            this.m_LabelPolarizer.TabIndex = 3;
            this.m_LabelPolarizer.Text = "Polarizer :";
            this.m_LabelPolarizer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_TrackBarPolWheelSpec
            // 
            this.m_TrackBarPolWheelSpec.AutoSize = false;
            this.m_TrackBarPolWheelSpec.BackColor = System.Drawing.Color.Transparent;
            this.m_TrackBarPolWheelSpec.CursorUser = System.Windows.Forms.Cursors.Default;
            this.m_TrackBarPolWheelSpec.FillColor = System.Drawing.Color.Empty;
            this.m_TrackBarPolWheelSpec.GradientFillColor_1 = System.Drawing.Color.Empty;
            this.m_TrackBarPolWheelSpec.GradientFillColor_2 = System.Drawing.Color.Empty;
            this.m_TrackBarPolWheelSpec.IsSizeable = false;
            this.m_TrackBarPolWheelSpec.LMSContextMenu = null;
            this.m_TrackBarPolWheelSpec.Location = new System.Drawing.Point(45, 213);
            this.m_TrackBarPolWheelSpec.Maximum = 100;
            this.m_TrackBarPolWheelSpec.Minimum = 0;
            this.m_TrackBarPolWheelSpec.Name = "m_TrackBarPolWheelSpec";
            this.m_TrackBarPolWheelSpec.RangeHeight = 6;
            this.m_TrackBarPolWheelSpec.RangeLength = 150;
            this.m_TrackBarPolWheelSpec.ShowFocus = true;
            this.m_TrackBarPolWheelSpec.Size = new System.Drawing.Size(200, 24);
            this.m_TrackBarPolWheelSpec.TabIndex = 4;
            this.m_TrackBarPolWheelSpec.TickFrequency = 10;
            this.m_TrackBarPolWheelSpec.TrackerHeight = 10;
            this.m_TrackBarPolWheelSpec.TrackerPos = 10;
            this.m_TrackBarPolWheelSpec.TrackerWidth = 10;
            this.m_TrackBarPolWheelSpec.TransparentBackround = true;
            this.m_TrackBarPolWheelSpec.TransparentRangeBackground = false;
            this.m_TrackBarPolWheelSpec.UseOptimalSize = false;
            this.m_TrackBarPolWheelSpec.ValueWithoutEvent = 0;
            // 
            // m_TextBoxPolWheelSpec
            // 
            this.m_TextBoxPolWheelSpec.AutoSubmit = false;
            this.m_TextBoxPolWheelSpec.BackColor = System.Drawing.Color.Transparent;
            this.m_TextBoxPolWheelSpec.Border = true;
            this.m_TextBoxPolWheelSpec.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.m_TextBoxPolWheelSpec.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.m_TextBoxPolWheelSpec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_TextBoxPolWheelSpec.ColorSignalIfSubmitted = true;
            this.m_TextBoxPolWheelSpec.Font = new System.Drawing.Font("Arial", 8F);
            this.m_TextBoxPolWheelSpec.ForeColor = System.Drawing.Color.Black;
            this.m_TextBoxPolWheelSpec.IsDoubleDigit = false;
            this.m_TextBoxPolWheelSpec.IsIntDigit = false;
            this.m_TextBoxPolWheelSpec.LMSContextMenu = null;
            this.m_TextBoxPolWheelSpec.Location = new System.Drawing.Point(251, 213);
            this.m_TextBoxPolWheelSpec.Name = "m_TextBoxPolWheelSpec";
            this.m_TextBoxPolWheelSpec.SignalColor = System.Drawing.Color.FromArgb(166, 68, 41);
            this.m_TextBoxPolWheelSpec.SignalInterval = 100;
            this.m_TextBoxPolWheelSpec.Size = new System.Drawing.Size(68, 20);
            this.m_TextBoxPolWheelSpec.SubmitInterval = 2000;
            this.m_TextBoxPolWheelSpec.SubmitTextOnLostFocus = true;
            this.m_TextBoxPolWheelSpec.TabIndex = 5;
            this.m_TextBoxPolWheelSpec.Text = "0";
            this.m_TextBoxPolWheelSpec.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // m_LabelPolWheelSpecUnit
            // 
            this.m_LabelPolWheelSpecUnit.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelPolWheelSpecUnit.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
            this.m_LabelPolWheelSpecUnit.BorderVisible = false;
            this.m_LabelPolWheelSpecUnit.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_LabelPolWheelSpecUnit.LMSContextMenu = null;
            this.m_LabelPolWheelSpecUnit.Location = new System.Drawing.Point(325, 209);
            this.m_LabelPolWheelSpecUnit.Name = "m_LabelPolWheelSpecUnit";
            this.m_LabelPolWheelSpecUnit.Size = new System.Drawing.Size(19, 23);
            this.m_LabelPolWheelSpecUnit.TabIndex = 6;
            this.m_LabelPolWheelSpecUnit.Text = "°";
            this.m_LabelPolWheelSpecUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ModulePolFilterDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lmsControlPanel1);
            this.Name = "ModulePolFilterDesigner";
            this.Size = new System.Drawing.Size(406, 308);
            this.lmsControlPanel1.ResumeLayout(false);
            this.lmsControlPanel1.PerformLayout();
            this.m_FrameLabelPolWheel.ResumeLayout(false);
            this.m_FrameLabelPolWheel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_TrackBarPolWheelSpec)).EndInit();
            this.ResumeLayout(false);


        }
        #endregion

        public VelmeTro.GUI.LMSControlPanel ControlPanel
        {
            get { return this.lmsControlPanel1; }
            // Setting replaces only the field; the panel already added to Controls stays in place.
            set { this.lmsControlPanel1 = value; }
        }

        public VelmeTro.GUI.RALVONOFrameLabel FrameLabelPolWheel
        {
            get { return m_FrameLabelPolWheel; }
        }
    }
}
