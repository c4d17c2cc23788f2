/*
 * Lays out a user control holding one panel with a read-only filter combo box, an integer width
 * box labelled in PSF multiples, and an Apply button. Each constructor call records the new
 * control in a static field that Instance returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

using VelmeTro.GUI;
using Microsoft.Win32;

namespace LASAF.GISTWizard
{
	/// <summary>
	/// Settings panel for the widefield reconstruction.
	/// </summary>
	public class GISTWidefieldReconstruction : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		
		private static GISTWidefieldReconstruction _Instance;
		protected LMSButton ButtonEvaluation;
		public VelmeTro.GUI.LMSControlPanel PanelWidefieldReconstruction;
		private VelmeTro.GUI.LMSLabel LabelGaussianWidth;
		private VelmeTro.GUI.LMSLabel LabelWFSettingsDescription;
		private VelmeTro.GUI.LMSLabel LabelGaussianUnit;
		protected LMSComboBox ComboBoxFilterSettings;
		protected VelmeTro.GUI.RALVONOTextBox TextBoxGaussianWidth;

		public GISTWidefieldReconstruction()
		{
			InitializeComponent();

			// Set after InitializeComponent, so Instance only ever returns a control whose
			// children already exist.
			_Instance = this;
		}		

		public static GISTWidefieldReconstruction Instance
		{
			get{ return _Instance; }
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.PanelWidefieldReconstruction = new VelmeTro.GUI.LMSControlPanel();
			this.LabelWFSettingsDescription = new VelmeTro.GUI.LMSLabel();
			this.ComboBoxFilterSettings = new VelmeTro.GUI.LMSComboBox();
			this.TextBoxGaussianWidth = new VelmeTro.GUI.RALVONOTextBox();
			this.ButtonEvaluation = new VelmeTro.GUI.LMSButton();
			this.LabelGaussianWidth = new VelmeTro.GUI.LMSLabel();
			this.LabelGaussianUnit = new VelmeTro.GUI.LMSLabel();
			this.PanelWidefieldReconstruction.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelWidefieldReconstruction
			// 
			this.PanelWidefieldReconstruction.Animation = true;
			this.PanelWidefieldReconstruction.BackColor = System.Drawing.Color.Transparent;
			this.PanelWidefieldReconstruction.CaptionAsLink = false;
			this.PanelWidefieldReconstruction.CaptionLine = true;
			this.PanelWidefieldReconstruction.Controls.Add(this.LabelWFSettingsDescription);
			this.PanelWidefieldReconstruction.Controls.Add(this.ComboBoxFilterSettings);
			this.PanelWidefieldReconstruction.Controls.Add(this.TextBoxGaussianWidth);
			this.PanelWidefieldReconstruction.Controls.Add(this.ButtonEvaluation);
			this.PanelWidefieldReconstruction.Controls.Add(this.LabelGaussianWidth);
			this.PanelWidefieldReconstruction.Controls.Add(this.LabelGaussianUnit);
			this.PanelWidefieldReconstruction.CornerType = VelmeTro.GUI.RoundedCorner.Normal;
			this.PanelWidefieldReconstruction.CustomBackColor = System.Drawing.Color.Transparent;
			this.PanelWidefieldReconstruction.ExtendedHeight = 165;
			this.PanelWidefieldReconstruction.Floating = false;
			this.PanelWidefieldReconstruction.FloatingState = false;
			this.PanelWidefieldReconstruction.Font = new System.Drawing.Font("UniversCond", 8F);
			this.PanelWidefieldReconstruction.HelpIcon = false;
			this.PanelWidefieldReconstruction.LMSContextMenu = null;
			this.PanelWidefieldReconstruction.Location = new System.Drawing.Point(0, 0);
			this.PanelWidefieldReconstruction.MdiParent = null;
			this.PanelWidefieldReconstruction.Name = "PanelWidefieldReconstruction";
			this.PanelWidefieldReconstruction.Opacity = 0;
			this.PanelWidefieldReconstruction.Owner = null;
			this.PanelWidefieldReconstruction.PanelState = VelmeTro.GUI.ControlPanelState.Expanded;
			this.PanelWidefieldReconstruction.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Standard;
			this.PanelWidefieldReconstruction.ShowInTaskbar = false;
			this.PanelWidefieldReconstruction.Size = new System.Drawing.Size(297, 165);
			this.PanelWidefieldReconstruction.Steps = 6;
			this.PanelWidefieldReconstruction.TabIndex = 0;
			this.PanelWidefieldReconstruction.Text = "Widefield Reconstruction";
			this.PanelWidefieldReconstruction.TopMost = false;
			this.PanelWidefieldReconstruction.TransparentBackColorForce = false;
			this.PanelWidefieldReconstruction.UseBackColor = false;
			// 
			// LabelWFSettingsDescription
			// 
			this.LabelWFSettingsDescription.AutoSize = true;
			this.LabelWFSettingsDescription.BackColor = System.Drawing.Color.Transparent;
			this.LabelWFSettingsDescription.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.LabelWFSettingsDescription.BorderVisible = false;
			this.LabelWFSettingsDescription.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelWFSettingsDescription.LMSContextMenu = null;
			this.LabelWFSettingsDescription.Location = new System.Drawing.Point(31, 31);
			this.LabelWFSettingsDescription.Name = "LabelWFSettingsDescription";
			this.LabelWFSettingsDescription.Size = new System.Drawing.Size(189, 13);
			this.LabelWFSettingsDescription.TabIndex = 2;
			this.LabelWFSettingsDescription.Text = "t-series projection with current settings:";
			// 
			// ComboBoxFilterSettings
			// 
			this.ComboBoxFilterSettings.BackColor = System.Drawing.Color.Transparent;
			this.ComboBoxFilterSettings.DataSource = null;
			this.ComboBoxFilterSettings.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ComboBoxFilterSettings.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.ComboBoxFilterSettings.ItemHeight = 13;
			this.ComboBoxFilterSettings.LMSContextMenu = null;
			this.ComboBoxFilterSettings.Location = new System.Drawing.Point(34, 57);
			this.ComboBoxFilterSettings.MaxDropDownItem = 6;
			this.ComboBoxFilterSettings.Name = "ComboBoxFilterSettings";
			this.ComboBoxFilterSettings.ReadOnly = true;
			this.ComboBoxFilterSettings.Selected = null;
			this.ComboBoxFilterSettings.SelectedIndex = -1;
			this.ComboBoxFilterSettings.SelectedIndexWithoutEvent = -1;
			this.ComboBoxFilterSettings.SelectedItem = null;
			this.ComboBoxFilterSettings.Size = new System.Drawing.Size(232, 23);
			this.ComboBoxFilterSettings.TabIndex = 17;
			this.ComboBoxFilterSettings.Text = "Gaussfilter";
			// 
			// TextBoxGaussianWidth
			// 
			this.TextBoxGaussianWidth.AutoSubmit = false;
			this.TextBoxGaussianWidth.BackColor = System.Drawing.Color.White;
			this.TextBoxGaussianWidth.Border = true;
			this.TextBoxGaussianWidth.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.TextBoxGaussianWidth.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.TextBoxGaussianWidth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TextBoxGaussianWidth.ColorSignalIfSubmitted = true;
			this.TextBoxGaussianWidth.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxGaussianWidth.ForeColor = System.Drawing.Color.Black;
			this.TextBoxGaussianWidth.IsDoubleDigit = false;
			this.TextBoxGaussianWidth.IsIntDigit = true;
			this.TextBoxGaussianWidth.LMSContextMenu = null;
			this.TextBoxGaussianWidth.Location = new System.Drawing.Point(127, 96);
			this.TextBoxGaussianWidth.Name = "TextBoxGaussianWidth";
			this.TextBoxGaussianWidth.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.TextBoxGaussianWidth.SignalInterval = 100;
			this.TextBoxGaussianWidth.Size = new System.Drawing.Size(46, 20);
			this.TextBoxGaussianWidth.SubmitInterval = 2000;
			this.TextBoxGaussianWidth.SubmitTextOnLostFocus = true;
			this.TextBoxGaussianWidth.TabIndex = 19;
			this.TextBoxGaussianWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// ButtonEvaluation
			// 
			this.ButtonEvaluation.BackColor = System.Drawing.Color.Transparent;
			this.ButtonEvaluation.CornerType = VelmeTro.GUI.RoundedCorner.Normal;
			this.ButtonEvaluation.FixAlignment = true;
			this.ButtonEvaluation.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
			this.ButtonEvaluation.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonEvaluation.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.ButtonEvaluation.LMSContextMenu = null;
			this.ButtonEvaluation.Location = new System.Drawing.Point(204, 127);
			this.ButtonEvaluation.Name = "ButtonEvaluation";
			this.ButtonEvaluation.SecondTextLine = "";
			this.ButtonEvaluation.Size = new System.Drawing.Size(62, 25);
			this.ButtonEvaluation.TabIndex = 16;
			this.ButtonEvaluation.Text = "Apply";
			this.ButtonEvaluation.UseVisualStyleBackColor = true;
			this.ButtonEvaluation.Valid = false;
			// 
			// LabelGaussianWidth
			// 
			this.LabelGaussianWidth.AutoSize = true;
			this.LabelGaussianWidth.BackColor = System.Drawing.Color.Transparent;
			this.LabelGaussianWidth.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.LabelGaussianWidth.BorderVisible = false;
			this.LabelGaussianWidth.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelGaussianWidth.LMSContextMenu = null;
			this.LabelGaussianWidth.Location = new System.Drawing.Point(31, 98);
			this.LabelGaussianWidth.Name = "LabelGaussianWidth";
			this.LabelGaussianWidth.Size = new System.Drawing.Size(90, 13);
			this.LabelGaussianWidth.TabIndex = 3;
			this.LabelGaussianWidth.Text = "Width of Gaussian";
			// 
			// LabelGaussianUnit
			// 
			this.LabelGaussianUnit.AutoSize = true;
			this.LabelGaussianUnit.BackColor = System.Drawing.Color.Transparent;
			this.LabelGaussianUnit.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.LabelGaussianUnit.BorderVisible = false;
			this.LabelGaussianUnit.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelGaussianUnit.LMSContextMenu = null;
			this.LabelGaussianUnit.Location = new System.Drawing.Point(179, 98);
			this.LabelGaussianUnit.Name = "LabelGaussianUnit";
			this.LabelGaussianUnit.Size = new System.Drawing.Size(31, 13);
			this.LabelGaussianUnit.TabIndex = 18;
			this.LabelGaussianUnit.Text = "x PSF";
			// 
			// GISTWidefieldReconstruction
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.PanelWidefieldReconstruction);
			this.Name = "GISTWidefieldReconstruction";
			this.Size = new System.Drawing.Size(297, 165);
			this.PanelWidefieldReconstruction.ResumeLayout(false);
			this.PanelWidefieldReconstruction.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
