namespace LASAF.GISTWizard
{
    partial class GISTDataAnalysisSettings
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
            this.CheckBoxMergeSubEvents = new VelmeTro.GUI.LMSCheckBox();
            this.TextBoxMaxAppearance = new VelmeTro.GUI.RALVONOTextBox();
            this.LabelMaxDarkEvents = new VelmeTro.GUI.LMSLabel();
            this.LabelMaxAppearance = new VelmeTro.GUI.LMSLabel();
            this.CheckBoxDiscardDoubleEvents = new VelmeTro.GUI.LMSCheckBox();
            this.LabelMaxEventDistance = new VelmeTro.GUI.LMSLabel();
            this.TextBoxMaxDarkEvents = new VelmeTro.GUI.RALVONOTextBox();
            this.TextBoxMaxEventDistance = new VelmeTro.GUI.RALVONOTextBox();
            this.ControlPanel = new VelmeTro.GUI.LMSControlPanel();
            this.LabelNoAppearanceUnit = new VelmeTro.GUI.LMSLabel();
            this.LabelDarkEventsUnit = new VelmeTro.GUI.LMSLabel();
            this.Labelnm = new VelmeTro.GUI.LMSLabel();
            this.RectangleEventFilters = new VelmeTro.Drawing.LMSRectangle();
            this.ControlPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // CheckBoxMergeSubEvents
            // 
            this.CheckBoxMergeSubEvents.BackColor = System.Drawing.Color.Transparent;
            this.CheckBoxMergeSubEvents.Font = new System.Drawing.Font("UniversCond", 8.0F);
            this.CheckBoxMergeSubEvents.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.CheckBoxMergeSubEvents.RALVONOContextMenu = null;
            this.CheckBoxMergeSubEvents.Location = new System.Drawing.Point(14, 32);
            this.CheckBoxMergeSubEvents.Name = "CheckBoxMergeSubEvents";
            this.CheckBoxMergeSubEvents.Size = new System.Drawing.Size(205, 21);
            this.CheckBoxMergeSubEvents.TabIndex = 1;
            this.CheckBoxMergeSubEvents.Text = "Merge consecutive events";
            this.CheckBoxMergeSubEvents.UseVisualStyleBackColor = true;
            // 
            // TextBoxMaxAppearance
            // 
            this.TextBoxMaxAppearance.AutoSubmit = false;
            this.TextBoxMaxAppearance.BackColor = System.Drawing.Color.Transparent;
            this.TextBoxMaxAppearance.Border = true;
            this.TextBoxMaxAppearance.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxMaxAppearance.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxMaxAppearance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxMaxAppearance.ColorSignalIfSubmitted = true;
            this.TextBoxMaxAppearance.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxMaxAppearance.ForeColor = System.Drawing.Color.Black;
            this.TextBoxMaxAppearance.IsDoubleDigit = false;
            this.TextBoxMaxAppearance.IsIntDigit = true;
            this.TextBoxMaxAppearance.RALVONOContextMenu = null;
            this.TextBoxMaxAppearance.Location = new System.Drawing.Point(162, 121);
            this.TextBoxMaxAppearance.Name = "TextBoxMaxAppearance";
            this.TextBoxMaxAppearance.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxMaxAppearance.SignalInterval = 100;
            this.TextBoxMaxAppearance.Size = new System.Drawing.Size(72, 20);
            this.TextBoxMaxAppearance.SubmitInterval = 2000;
            this.TextBoxMaxAppearance.SubmitTextOnLostFocus = true;
            this.TextBoxMaxAppearance.TabIndex = 4;
            this.TextBoxMaxAppearance.Text = "10";
            this.TextBoxMaxAppearance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelMaxDarkEvents
            // 
            this.LabelMaxDarkEvents.BackColor = System.Drawing.Color.Transparent;
            this.LabelMaxDarkEvents.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelMaxDarkEvents.BorderVisible = false;
            this.LabelMaxDarkEvents.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelMaxDarkEvents.RALVONOContextMenu = null;
            this.LabelMaxDarkEvents.Location = new System.Drawing.Point(20, 148);
            this.LabelMaxDarkEvents.Margin = new System.Windows.Forms.Padding(0);
            this.LabelMaxDarkEvents.Name = "LabelMaxDarkEvents";
            this.LabelMaxDarkEvents.Size = new System.Drawing.Size(139, 13);
            this.LabelMaxDarkEvents.TabIndex = 30;
            this.LabelMaxDarkEvents.Text = "Max number of \"dark\" events";
            // 
            // LabelMaxAppearance
            // 
            this.LabelMaxAppearance.BackColor = System.Drawing.Color.Transparent;
            this.LabelMaxAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelMaxAppearance.BorderVisible = false;
            this.LabelMaxAppearance.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelMaxAppearance.RALVONOContextMenu = null;
            this.LabelMaxAppearance.Location = new System.Drawing.Point(20, 123);
            this.LabelMaxAppearance.Margin = new System.Windows.Forms.Padding(0);
            this.LabelMaxAppearance.Name = "LabelMaxAppearance";
            this.LabelMaxAppearance.Size = new System.Drawing.Size(139, 13);
            this.LabelMaxAppearance.TabIndex = 30;
            this.LabelMaxAppearance.Text = "Max number of appearance";
            // 
            // CheckBoxDiscardDoubleEvents
            // 
            this.CheckBoxDiscardDoubleEvents.BackColor = System.Drawing.Color.Transparent;
            this.CheckBoxDiscardDoubleEvents.Font = new System.Drawing.Font("UniversCond", 8.0F);
            this.CheckBoxDiscardDoubleEvents.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.CheckBoxDiscardDoubleEvents.RALVONOContextMenu = null;
            this.CheckBoxDiscardDoubleEvents.Location = new System.Drawing.Point(14, 59);
            this.CheckBoxDiscardDoubleEvents.Name = "CheckBoxDiscardDoubleEvents";
            this.CheckBoxDiscardDoubleEvents.Size = new System.Drawing.Size(205, 21);
            this.CheckBoxDiscardDoubleEvents.TabIndex = 2;
            this.CheckBoxDiscardDoubleEvents.Text = "Discard consecutive events";
            this.CheckBoxDiscardDoubleEvents.UseVisualStyleBackColor = true;
            // 
            // LabelMaxEventDistance
            // 
            this.LabelMaxEventDistance.BackColor = System.Drawing.Color.Transparent;
            this.LabelMaxEventDistance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelMaxEventDistance.BorderVisible = false;
            this.LabelMaxEventDistance.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelMaxEventDistance.RALVONOContextMenu = null;
            this.LabelMaxEventDistance.Location = new System.Drawing.Point(20, 97);
            this.LabelMaxEventDistance.Margin = new System.Windows.Forms.Padding(0);
            this.LabelMaxEventDistance.Name = "LabelMaxEventDistance";
            this.LabelMaxEventDistance.Size = new System.Drawing.Size(139, 13);
            this.LabelMaxEventDistance.TabIndex = 30;
            this.LabelMaxEventDistance.Text = "Max distance from first event";
            // 
            // TextBoxMaxDarkEvents
            // 
            this.TextBoxMaxDarkEvents.AutoSubmit = false;
            this.TextBoxMaxDarkEvents.BackColor = System.Drawing.Color.White;
            this.TextBoxMaxDarkEvents.Border = true;
            this.TextBoxMaxDarkEvents.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxMaxDarkEvents.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxMaxDarkEvents.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxMaxDarkEvents.ColorSignalIfSubmitted = true;
            this.TextBoxMaxDarkEvents.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxMaxDarkEvents.ForeColor = System.Drawing.Color.Black;
            this.TextBoxMaxDarkEvents.IsDoubleDigit = false;
            this.TextBoxMaxDarkEvents.IsIntDigit = true;
            this.TextBoxMaxDarkEvents.RALVONOContextMenu = null;
            this.TextBoxMaxDarkEvents.Location = new System.Drawing.Point(162, 146);
            this.TextBoxMaxDarkEvents.Name = "TextBoxMaxDarkEvents";
            this.TextBoxMaxDarkEvents.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxMaxDarkEvents.SignalInterval = 100;
            this.TextBoxMaxDarkEvents.Size = new System.Drawing.Size(72, 20);
            this.TextBoxMaxDarkEvents.SubmitInterval = 2000;
            this.TextBoxMaxDarkEvents.SubmitTextOnLostFocus = true;
            this.TextBoxMaxDarkEvents.TabIndex = 5;
            this.TextBoxMaxDarkEvents.Text = "0";
            this.TextBoxMaxDarkEvents.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxMaxEventDistance
            // 
            this.TextBoxMaxEventDistance.AutoSubmit = false;
            this.TextBoxMaxEventDistance.BackColor = System.Drawing.Color.White;
            this.TextBoxMaxEventDistance.Border = true;
            this.TextBoxMaxEventDistance.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxMaxEventDistance.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxMaxEventDistance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxMaxEventDistance.ColorSignalIfSubmitted = true;
            this.TextBoxMaxEventDistance.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxMaxEventDistance.ForeColor = System.Drawing.Color.Black;
            this.TextBoxMaxEventDistance.IsDoubleDigit = true;
            this.TextBoxMaxEventDistance.IsIntDigit = false;
            this.TextBoxMaxEventDistance.RALVONOContextMenu = null;
            this.TextBoxMaxEventDistance.Location = new System.Drawing.Point(162, 95);
            this.TextBoxMaxEventDistance.Name = "TextBoxMaxEventDistance";
            this.TextBoxMaxEventDistance.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxMaxEventDistance.SignalInterval = 100;
            this.TextBoxMaxEventDistance.Size = new System.Drawing.Size(72, 20);
            this.TextBoxMaxEventDistance.SubmitInterval = 2000;
            this.TextBoxMaxEventDistance.SubmitTextOnLostFocus = true;
            this.TextBoxMaxEventDistance.TabIndex = 3;
            this.TextBoxMaxEventDistance.Text = "50";
            this.TextBoxMaxEventDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ControlPanel
            // 
            this.ControlPanel.Animation = ((bool)(true));
            this.ControlPanel.BackColor = System.Drawing.Color.Transparent;
            this.ControlPanel.CaptionAsLink = ((bool)(false));
            this.ControlPanel.CaptionLine = ((bool)(true));
            this.ControlPanel.Controls.Add(this.CheckBoxMergeSubEvents);
            this.ControlPanel.Controls.Add(this.CheckBoxDiscardDoubleEvents);
            this.ControlPanel.Controls.Add(this.LabelMaxDarkEvents);
            this.ControlPanel.Controls.Add(this.TextBoxMaxEventDistance);
            this.ControlPanel.Controls.Add(this.LabelNoAppearanceUnit);
            this.ControlPanel.Controls.Add(this.LabelDarkEventsUnit);
            this.ControlPanel.Controls.Add(this.TextBoxMaxAppearance);
            this.ControlPanel.Controls.Add(this.LabelMaxAppearance);
            this.ControlPanel.Controls.Add(this.Labelnm);
            this.ControlPanel.Controls.Add(this.LabelMaxEventDistance);
            this.ControlPanel.Controls.Add(this.TextBoxMaxDarkEvents);
            this.ControlPanel.Controls.Add(this.RectangleEventFilters);
            this.ControlPanel.CornerType = VelmeTro.GUI.RoundedCorner.BottomRight;
            this.ControlPanel.CustomBackColor = System.Drawing.Color.Transparent;
            this.ControlPanel.ExtendedHeight = 186;
            this.ControlPanel.Floating = false;
            this.ControlPanel.FloatingState = false;
            this.ControlPanel.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ControlPanel.HelpIcon = false;
            this.ControlPanel.RALVONOContextMenu = null;
            this.ControlPanel.Location = new System.Drawing.Point(0, 0);
            this.ControlPanel.MdiParent = null;
            this.ControlPanel.Name = "ControlPanel";
            this.ControlPanel.Opacity = 0D;
            this.ControlPanel.Owner = null;
            this.ControlPanel.PanelState = VelmeTro.GUI.ControlPanelState.Extended;
            this.ControlPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.GUILight;
            this.ControlPanel.ShowInTaskbar = false;
            this.ControlPanel.Size = new System.Drawing.Size(301, 186);
            this.ControlPanel.Steps = 6;
            this.ControlPanel.TabIndex = 0;
            this.ControlPanel.Text = "Eventlist Filter Settings";
            this.ControlPanel.TopMost = false;
            this.ControlPanel.TransparentBackColorForce = false;
            this.ControlPanel.UseBackColor = false;
            // 
            // LabelNoAppearanceUnit
            // 
            this.LabelNoAppearanceUnit.BackColor = System.Drawing.Color.Transparent;
            this.LabelNoAppearanceUnit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelNoAppearanceUnit.BorderVisible = false;
            this.LabelNoAppearanceUnit.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelNoAppearanceUnit.RALVONOContextMenu = null;
            this.LabelNoAppearanceUnit.Location = new System.Drawing.Point(237, 123);
            this.LabelNoAppearanceUnit.Margin = new System.Windows.Forms.Padding(0);
            this.LabelNoAppearanceUnit.Name = "LabelNoAppearanceUnit";
            this.LabelNoAppearanceUnit.Size = new System.Drawing.Size(39, 13);
            this.LabelNoAppearanceUnit.TabIndex = 30;
            this.LabelNoAppearanceUnit.Text = "frames";
            // 
            // LabelDarkEventsUnit
            // 
            this.LabelDarkEventsUnit.BackColor = System.Drawing.Color.Transparent;
            this.LabelDarkEventsUnit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelDarkEventsUnit.BorderVisible = false;
            this.LabelDarkEventsUnit.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelDarkEventsUnit.RALVONOContextMenu = null;
            this.LabelDarkEventsUnit.Location = new System.Drawing.Point(237, 148);
            this.LabelDarkEventsUnit.Margin = new System.Windows.Forms.Padding(0);
            this.LabelDarkEventsUnit.Name = "LabelDarkEventsUnit";
            this.LabelDarkEventsUnit.Size = new System.Drawing.Size(39, 13);
            this.LabelDarkEventsUnit.TabIndex = 30;
            this.LabelDarkEventsUnit.Text = "frames";
            // 
            // Labelnm
            // 
            this.Labelnm.BackColor = System.Drawing.Color.Transparent;
            this.Labelnm.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.Labelnm.BorderVisible = false;
            this.Labelnm.Font = new System.Drawing.Font("UniversCond", 8F);
            this.Labelnm.RALVONOContextMenu = null;
            this.Labelnm.Location = new System.Drawing.Point(237, 97);
            this.Labelnm.Margin = new System.Windows.Forms.Padding(0);
            this.Labelnm.Name = "Labelnm";
            this.Labelnm.Size = new System.Drawing.Size(21, 13);
            this.Labelnm.TabIndex = 30;
            this.Labelnm.Text = "nm";
            // 
            // RectangleEventFilters
            // 
            this.RectangleEventFilters.BackColor = System.Drawing.Color.Transparent;
            this.RectangleEventFilters.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.RectangleEventFilters.FillColor = System.Drawing.Color.Transparent;
            this.RectangleEventFilters.LineColor = System.Drawing.Color.Black;
            this.RectangleEventFilters.LineStrength = 1F;
            this.RectangleEventFilters.Location = new System.Drawing.Point(14, 89);
            this.RectangleEventFilters.Name = "RectangleEventFilters";
            this.RectangleEventFilters.Size = new System.Drawing.Size(268, 83);
            this.RectangleEventFilters.TabIndex = 30;
            this.RectangleEventFilters.Text = "ralvonoRectangle1";
            // 
            // GISTDataAnalysisSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ControlPanel);
            this.Name = "GISTDataAnalysisSettings";
            this.Size = new System.Drawing.Size(301, 186);
            this.ControlPanel.ResumeLayout(false);
            this.ControlPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public VelmeTro.GUI.LMSControlPanel ControlPanel;
        protected VelmeTro.GUI.LMSCheckBox CheckBoxMergeSubEvents;
        protected VelmeTro.GUI.LMSCheckBox CheckBoxDiscardDoubleEvents;
        protected VelmeTro.GUI.RALVONOTextBox TextBoxMaxAppearance;
        protected VelmeTro.GUI.RALVONOTextBox TextBoxMaxDarkEvents;
        protected VelmeTro.GUI.RALVONOTextBox TextBoxMaxEventDistance;
        protected VelmeTro.GUI.LMSLabel LabelMaxDarkEvents;
        protected VelmeTro.GUI.LMSLabel LabelMaxAppearance;
        protected VelmeTro.GUI.LMSLabel LabelMaxEventDistance;
        protected VelmeTro.GUI.LMSLabel LabelNoAppearanceUnit;
        protected VelmeTro.GUI.LMSLabel LabelDarkEventsUnit;
        protected VelmeTro.GUI.LMSLabel Labelnm;
        protected VelmeTro.Drawing.LMSRectangle RectangleEventFilters;
    }
}
