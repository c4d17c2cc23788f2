/*
 * Builds a fixed-size settings dialog of text boxes, check boxes and combo boxes for deconvolution
 * parameters, all created, placed and added by InitializeComponent, which the constructor calls.
 * OK and Cancel close it through their DialogResult values, and OK also answers the Enter key.
 * Value and Unit expose only the first text box and its label.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace LASLife.Forms
{
	public class FormDeconvParamsDesigner : VelmeTro.GUI.LMSForm
	{
		protected VelmeTro.GUI.RALVONOTextBox lmsTextBox;
		protected VelmeTro.GUI.LMSLabel lmsLabel;
		protected VelmeTro.GUI.LMSButton ButtonCancel;
		protected VelmeTro.GUI.LMSButton ButtonOK;
		protected VelmeTro.GUI.LMSLabel lmsLabel1;
		protected VelmeTro.GUI.RALVONOTextBox lmsTextBox1;
		protected VelmeTro.GUI.LMSLabel lmsLabel2;
		protected VelmeTro.GUI.RALVONOTextBox lmsTextBox2;
		protected VelmeTro.GUI.LMSComboBox lmsComboSubvolumeCalc;
		protected VelmeTro.GUI.LMSLabel lmsLabel3;
		protected VelmeTro.GUI.LMSCheckBox lmsCheckBox2;
		protected VelmeTro.GUI.LMSCheckBox lmsCheckBox1;
		protected VelmeTro.GUI.LMSLabel lmsLabelNoise;
		protected VelmeTro.GUI.RALVONOTextBox lmsTextNoise;
		protected VelmeTro.GUI.LMSLabel lmsLabelAberrationFactor;
		protected VelmeTro.GUI.RALVONOTextBox lmsTextAberrationFactor;
		protected VelmeTro.GUI.LMSComboBox lmsComboImgGuessMeths;
		protected VelmeTro.GUI.LMSLabel lmsLabelImgGuessMeths;

		protected System.ComponentModel.Container components;
		protected VelmeTro.GUI.LMSCheckBox lmsCheckBoxEnableClassicConfocalAlgorithm;
		protected VelmeTro.GUI.LMSLabel lmsLabelMaxMemUsage;
		protected VelmeTro.GUI.RALVONOTextBox lmsTextBoxMaxMemUsage;

		/// <summary>
		/// Frees the component container only on explicit disposal, then lets the base form release
		/// its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		protected void InitializeComponent()
		{
			lmsTextBox = new VelmeTro.GUI.RALVONOTextBox();
			lmsLabel = new VelmeTro.GUI.LMSLabel();
			ButtonCancel = new VelmeTro.GUI.LMSButton();
			ButtonOK = new VelmeTro.GUI.LMSButton();
			lmsLabel1 = new VelmeTro.GUI.LMSLabel();
			lmsTextBox1 = new VelmeTro.GUI.RALVONOTextBox();
			lmsLabel2 = new VelmeTro.GUI.LMSLabel();
			lmsTextBox2 = new VelmeTro.GUI.RALVONOTextBox();
			lmsComboSubvolumeCalc = new VelmeTro.GUI.LMSComboBox();
			lmsLabel3 = new VelmeTro.GUI.LMSLabel();
			lmsCheckBox2 = new VelmeTro.GUI.LMSCheckBox();
			lmsCheckBox1 = new VelmeTro.GUI.LMSCheckBox();
			lmsTextAberrationFactor = new VelmeTro.GUI.RALVONOTextBox();
			lmsLabelAberrationFactor = new VelmeTro.GUI.LMSLabel();
			lmsTextNoise = new VelmeTro.GUI.RALVONOTextBox();
			lmsLabelNoise = new VelmeTro.GUI.LMSLabel();
			lmsComboImgGuessMeths = new VelmeTro.GUI.LMSComboBox();
			lmsLabelImgGuessMeths = new VelmeTro.GUI.LMSLabel();
			this.lmsCheckBoxEnableClassicConfocalAlgorithm = new VelmeTro.GUI.LMSCheckBox();
			this.lmsLabelMaxMemUsage = new VelmeTro.GUI.LMSLabel();
			this.lmsTextBoxMaxMemUsage = new VelmeTro.GUI.RALVONOTextBox();
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(457, 5);
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(474, 5);
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(491, 5);
			// 
			// lmsTextBox
			// 
			this.lmsTextBox.AutoSubmit = false;
			this.lmsTextBox.BackColor = System.Drawing.Color.White;
			this.lmsTextBox.Border = true;
			this.lmsTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBox.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBox.ColorSignalIfSubmitted = true;
			this.lmsTextBox.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBox.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBox.IsDoubleDigit = false;
			this.lmsTextBox.IsIntDigit = false;
			this.lmsTextBox.LMSContextMenu = null;
			this.lmsTextBox.Location = new System.Drawing.Point(10, 54);
			this.lmsTextBox.Name = "lmsTextBox";
			this.lmsTextBox.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.lmsTextBox.SignalInterval = 100;
			this.lmsTextBox.Size = new System.Drawing.Size(76, 20);
			this.lmsTextBox.SubmitInterval = 2000;
			this.lmsTextBox.SubmitTextOnLostFocus = true;
			this.lmsTextBox.TabIndex = 12;
			this.lmsTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lmsLabel
			// 
			this.lmsLabel.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabel.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabel.BorderVisible = false;
			this.lmsLabel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel.LMSContextMenu = null;
			this.lmsLabel.Location = new System.Drawing.Point(90, 54);
			this.lmsLabel.Name = "lmsLabel";
			this.lmsLabel.Size = new System.Drawing.Size(119, 20);
			this.lmsLabel.TabIndex = 13;
			this.lmsLabel.Text = "Guardband XY";
			this.lmsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonCancel.BackColor = System.Drawing.Color.Transparent;
			this.ButtonCancel.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.FixAlignment = true;
			this.ButtonCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.ButtonCancel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonCancel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.ButtonCancel.LMSContextMenu = null;
			this.ButtonCancel.Location = new System.Drawing.Point(418, 190);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.SecondTextLine = "";
			this.ButtonCancel.Size = new System.Drawing.Size(80, 25);
			this.ButtonCancel.TabIndex = 11;
			this.ButtonCancel.Text = "Cancel";
			this.ButtonCancel.UseVisualStyleBackColor = false;
			this.ButtonCancel.Valid = false;
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonOK.BackColor = System.Drawing.Color.Transparent;
			this.ButtonOK.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.FixAlignment = true;
			this.ButtonOK.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.ButtonOK.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonOK.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.ButtonOK.LMSContextMenu = null;
			this.ButtonOK.Location = new System.Drawing.Point(324, 190);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.SecondTextLine = "";
			this.ButtonOK.Size = new System.Drawing.Size(80, 25);
			this.ButtonOK.TabIndex = 99;
			this.ButtonOK.Text = "OK";
			this.ButtonOK.UseVisualStyleBackColor = false;
			this.ButtonOK.Valid = false;
			// 
			// lmsLabel1
			// 
			this.lmsLabel1.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabel1.BorderVisible = false;
			this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel1.LMSContextMenu = null;
			this.lmsLabel1.Location = new System.Drawing.Point(90, 80);
			this.lmsLabel1.Name = "lmsLabel1";
			this.lmsLabel1.Size = new System.Drawing.Size(119, 20);
			this.lmsLabel1.TabIndex = 15;
			this.lmsLabel1.Text = "Guardband Z";
			this.lmsLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsTextBox1
			// 
			this.lmsTextBox1.AutoSubmit = false;
			this.lmsTextBox1.BackColor = System.Drawing.Color.White;
			this.lmsTextBox1.Border = true;
			this.lmsTextBox1.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBox1.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBox1.ColorSignalIfSubmitted = true;
			this.lmsTextBox1.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBox1.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBox1.IsDoubleDigit = false;
			this.lmsTextBox1.IsIntDigit = false;
			this.lmsTextBox1.LMSContextMenu = null;
			this.lmsTextBox1.Location = new System.Drawing.Point(10, 80);
			this.lmsTextBox1.Name = "lmsTextBox1";
			this.lmsTextBox1.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.lmsTextBox1.SignalInterval = 100;
			this.lmsTextBox1.Size = new System.Drawing.Size(76, 20);
			this.lmsTextBox1.SubmitInterval = 2000;
			this.lmsTextBox1.SubmitTextOnLostFocus = true;
			this.lmsTextBox1.TabIndex = 14;
			this.lmsTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lmsLabel2
			// 
			this.lmsLabel2.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabel2.BorderVisible = false;
			this.lmsLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel2.LMSContextMenu = null;
			this.lmsLabel2.Location = new System.Drawing.Point(90, 106);
			this.lmsLabel2.Name = "lmsLabel2";
			this.lmsLabel2.Size = new System.Drawing.Size(119, 20);
			this.lmsLabel2.TabIndex = 16;
			this.lmsLabel2.Text = "Subvolume Overlap";
			this.lmsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsTextBox2
			// 
			this.lmsTextBox2.AutoSubmit = false;
			this.lmsTextBox2.BackColor = System.Drawing.Color.White;
			this.lmsTextBox2.Border = true;
			this.lmsTextBox2.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBox2.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBox2.ColorSignalIfSubmitted = true;
			this.lmsTextBox2.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBox2.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBox2.IsDoubleDigit = false;
			this.lmsTextBox2.IsIntDigit = false;
			this.lmsTextBox2.LMSContextMenu = null;
			this.lmsTextBox2.Location = new System.Drawing.Point(10, 106);
			this.lmsTextBox2.Name = "lmsTextBox2";
			this.lmsTextBox2.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.lmsTextBox2.SignalInterval = 100;
			this.lmsTextBox2.Size = new System.Drawing.Size(76, 20);
			this.lmsTextBox2.SubmitInterval = 2000;
			this.lmsTextBox2.SubmitTextOnLostFocus = true;
			this.lmsTextBox2.TabIndex = 17;
			this.lmsTextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lmsComboSubvolumeCalc
			// 
			this.lmsComboSubvolumeCalc.BackColor = System.Drawing.Color.Transparent;
			this.lmsComboSubvolumeCalc.DataSource = null;
			this.lmsComboSubvolumeCalc.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsComboSubvolumeCalc.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lmsComboSubvolumeCalc.ItemHeight = 13;
			this.lmsComboSubvolumeCalc.LMSContextMenu = null;
			this.lmsComboSubvolumeCalc.Location = new System.Drawing.Point(215, 103);
			this.lmsComboSubvolumeCalc.MaxDropDownItem = 10;
			this.lmsComboSubvolumeCalc.Name = "lmsComboSubvolumeCalc";
			this.lmsComboSubvolumeCalc.ReadOnly = true;
			this.lmsComboSubvolumeCalc.Selected = null;
			this.lmsComboSubvolumeCalc.SelectedIndex = -1;
			this.lmsComboSubvolumeCalc.SelectedIndexWithoutEvent = -1;
			this.lmsComboSubvolumeCalc.SelectedItem = null;
			this.lmsComboSubvolumeCalc.Size = new System.Drawing.Size(152, 23);
			this.lmsComboSubvolumeCalc.TabIndex = 24;
			// 
			// lmsLabel3
			// 
			this.lmsLabel3.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabel3.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabel3.BorderVisible = false;
			this.lmsLabel3.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel3.LMSContextMenu = null;
			this.lmsLabel3.Location = new System.Drawing.Point(373, 105);
			this.lmsLabel3.Name = "lmsLabel3";
			this.lmsLabel3.Size = new System.Drawing.Size(119, 20);
			this.lmsLabel3.TabIndex = 25;
			this.lmsLabel3.Text = "Subvolume Calculation";
			this.lmsLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsCheckBox2
			// 
			this.lmsCheckBox2.BackColor = System.Drawing.Color.Transparent;
			this.lmsCheckBox2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsCheckBox2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lmsCheckBox2.LMSContextMenu = null;
			this.lmsCheckBox2.Location = new System.Drawing.Point(215, 79);
			this.lmsCheckBox2.Name = "lmsCheckBox2";
			this.lmsCheckBox2.Size = new System.Drawing.Size(176, 21);
			this.lmsCheckBox2.TabIndex = 23;
			this.lmsCheckBox2.Text = "Subvolume in Z";
			this.lmsCheckBox2.UseVisualStyleBackColor = false;
			// 
			// lmsCheckBox1
			// 
			this.lmsCheckBox1.BackColor = System.Drawing.Color.Transparent;
			this.lmsCheckBox1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsCheckBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lmsCheckBox1.LMSContextMenu = null;
			this.lmsCheckBox1.Location = new System.Drawing.Point(215, 53);
			this.lmsCheckBox1.Name = "lmsCheckBox1";
			this.lmsCheckBox1.Size = new System.Drawing.Size(176, 21);
			this.lmsCheckBox1.TabIndex = 22;
			this.lmsCheckBox1.Text = "Subvolume in XY";
			this.lmsCheckBox1.UseVisualStyleBackColor = false;
			// 
			// lmsTextAberrationFactor
			// 
			this.lmsTextAberrationFactor.AutoSubmit = false;
			this.lmsTextAberrationFactor.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsTextAberrationFactor.Border = true;
			this.lmsTextAberrationFactor.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextAberrationFactor.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextAberrationFactor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lmsTextAberrationFactor.ColorSignalIfSubmitted = true;
			this.lmsTextAberrationFactor.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextAberrationFactor.ForeColor = System.Drawing.Color.Black;
			this.lmsTextAberrationFactor.IsDoubleDigit = false;
			this.lmsTextAberrationFactor.IsIntDigit = false;
			this.lmsTextAberrationFactor.LMSContextMenu = null;
			this.lmsTextAberrationFactor.Location = new System.Drawing.Point(10, 132);
			this.lmsTextAberrationFactor.Name = "lmsTextAberrationFactor";
			this.lmsTextAberrationFactor.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.lmsTextAberrationFactor.SignalInterval = 100;
			this.lmsTextAberrationFactor.Size = new System.Drawing.Size(76, 20);
			this.lmsTextAberrationFactor.SubmitInterval = 2000;
			this.lmsTextAberrationFactor.SubmitTextOnLostFocus = true;
			this.lmsTextAberrationFactor.TabIndex = 18;
			this.lmsTextAberrationFactor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lmsLabelAberrationFactor
			// 
			this.lmsLabelAberrationFactor.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabelAberrationFactor.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabelAberrationFactor.BorderVisible = false;
			this.lmsLabelAberrationFactor.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelAberrationFactor.LMSContextMenu = null;
			this.lmsLabelAberrationFactor.Location = new System.Drawing.Point(90, 132);
			this.lmsLabelAberrationFactor.Name = "lmsLabelAberrationFactor";
			this.lmsLabelAberrationFactor.Size = new System.Drawing.Size(119, 20);
			this.lmsLabelAberrationFactor.TabIndex = 19;
			this.lmsLabelAberrationFactor.Text = "Spherical Aberration";
			// 
			// lmsTextNoise
			// 
			this.lmsTextNoise.AutoSubmit = false;
			this.lmsTextNoise.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsTextNoise.Border = true;
			this.lmsTextNoise.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextNoise.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextNoise.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lmsTextNoise.ColorSignalIfSubmitted = true;
			this.lmsTextNoise.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextNoise.ForeColor = System.Drawing.Color.Black;
			this.lmsTextNoise.IsDoubleDigit = false;
			this.lmsTextNoise.IsIntDigit = false;
			this.lmsTextNoise.LMSContextMenu = null;
			this.lmsTextNoise.Location = new System.Drawing.Point(10, 158);
			this.lmsTextNoise.Name = "lmsTextNoise";
			this.lmsTextNoise.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.lmsTextNoise.SignalInterval = 100;
			this.lmsTextNoise.Size = new System.Drawing.Size(76, 20);
			this.lmsTextNoise.SubmitInterval = 2000;
			this.lmsTextNoise.SubmitTextOnLostFocus = true;
			this.lmsTextNoise.TabIndex = 20;
			this.lmsTextNoise.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lmsLabelNoise
			// 
			this.lmsLabelNoise.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabelNoise.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabelNoise.BorderVisible = false;
			this.lmsLabelNoise.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelNoise.LMSContextMenu = null;
			this.lmsLabelNoise.Location = new System.Drawing.Point(90, 158);
			this.lmsLabelNoise.Name = "lmsLabelNoise";
			this.lmsLabelNoise.Size = new System.Drawing.Size(119, 20);
			this.lmsLabelNoise.TabIndex = 21;
			this.lmsLabelNoise.Text = "Noise Factor";
			// 
			// lmsComboImgGuessMeths
			// 
			this.lmsComboImgGuessMeths.BackColor = System.Drawing.Color.Transparent;
			this.lmsComboImgGuessMeths.DataSource = null;
			this.lmsComboImgGuessMeths.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsComboImgGuessMeths.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lmsComboImgGuessMeths.ItemHeight = 13;
			this.lmsComboImgGuessMeths.LMSContextMenu = null;
			this.lmsComboImgGuessMeths.Location = new System.Drawing.Point(215, 131);
			this.lmsComboImgGuessMeths.MaxDropDownItem = 10;
			this.lmsComboImgGuessMeths.Name = "lmsComboImgGuessMeths";
			this.lmsComboImgGuessMeths.ReadOnly = true;
			this.lmsComboImgGuessMeths.Selected = null;
			this.lmsComboImgGuessMeths.SelectedIndex = -1;
			this.lmsComboImgGuessMeths.SelectedIndexWithoutEvent = -1;
			this.lmsComboImgGuessMeths.SelectedItem = null;
			this.lmsComboImgGuessMeths.Size = new System.Drawing.Size(152, 23);
			this.lmsComboImgGuessMeths.TabIndex = 26;
			// 
			// lmsLabelImgGuessMeths
			// 
			this.lmsLabelImgGuessMeths.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabelImgGuessMeths.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabelImgGuessMeths.BorderVisible = false;
			this.lmsLabelImgGuessMeths.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelImgGuessMeths.LMSContextMenu = null;
			this.lmsLabelImgGuessMeths.Location = new System.Drawing.Point(373, 131);
			this.lmsLabelImgGuessMeths.Name = "lmsLabelImgGuessMeths";
			this.lmsLabelImgGuessMeths.Size = new System.Drawing.Size(130, 24);
			this.lmsLabelImgGuessMeths.TabIndex = 27;
			this.lmsLabelImgGuessMeths.Text = "Initial Image Guess Method";
			this.lmsLabelImgGuessMeths.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsCheckBoxEnableClassicConfocalAlgorithm
			// 
			this.lmsCheckBoxEnableClassicConfocalAlgorithm.BackColor = System.Drawing.Color.Transparent;
			this.lmsCheckBoxEnableClassicConfocalAlgorithm.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsCheckBoxEnableClassicConfocalAlgorithm.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lmsCheckBoxEnableClassicConfocalAlgorithm.LMSContextMenu = null;
			this.lmsCheckBoxEnableClassicConfocalAlgorithm.Location = new System.Drawing.Point(215, 29);
			this.lmsCheckBoxEnableClassicConfocalAlgorithm.Name = "lmsCheckBoxEnableClassicConfocalAlgorithm";
			this.lmsCheckBoxEnableClassicConfocalAlgorithm.Size = new System.Drawing.Size(283, 21);
			this.lmsCheckBoxEnableClassicConfocalAlgorithm.TabIndex = 102;
			this.lmsCheckBoxEnableClassicConfocalAlgorithm.Text = "Enable Classic Confocal Algorithm";
			this.lmsCheckBoxEnableClassicConfocalAlgorithm.UseVisualStyleBackColor = false;
			// 
			// lmsLabelMaxMemUsage
			// 
			this.lmsLabelMaxMemUsage.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabelMaxMemUsage.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabelMaxMemUsage.BorderVisible = false;
			this.lmsLabelMaxMemUsage.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelMaxMemUsage.LMSContextMenu = null;
			this.lmsLabelMaxMemUsage.Location = new System.Drawing.Point(90, 30);
			this.lmsLabelMaxMemUsage.Name = "lmsLabelMaxMemUsage";
			this.lmsLabelMaxMemUsage.Size = new System.Drawing.Size(119, 20);
			this.lmsLabelMaxMemUsage.TabIndex = 101;
			this.lmsLabelMaxMemUsage.Text = "Max Memory Usage in %";
			this.lmsLabelMaxMemUsage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsTextBoxMaxMemUsage
			// 
			this.lmsTextBoxMaxMemUsage.AutoSubmit = false;
			this.lmsTextBoxMaxMemUsage.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxMaxMemUsage.Border = true;
			this.lmsTextBoxMaxMemUsage.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBoxMaxMemUsage.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBoxMaxMemUsage.ColorSignalIfSubmitted = true;
			this.lmsTextBoxMaxMemUsage.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxMaxMemUsage.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxMaxMemUsage.IsDoubleDigit = false;
			this.lmsTextBoxMaxMemUsage.IsIntDigit = false;
			this.lmsTextBoxMaxMemUsage.LMSContextMenu = null;
			this.lmsTextBoxMaxMemUsage.Location = new System.Drawing.Point(10, 30);
			this.lmsTextBoxMaxMemUsage.Name = "lmsTextBoxMaxMemUsage";
			this.lmsTextBoxMaxMemUsage.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.lmsTextBoxMaxMemUsage.SignalInterval = 100;
			this.lmsTextBoxMaxMemUsage.Size = new System.Drawing.Size(76, 20);
			this.lmsTextBoxMaxMemUsage.SubmitInterval = 2000;
			this.lmsTextBoxMaxMemUsage.SubmitTextOnLostFocus = true;
			this.lmsTextBoxMaxMemUsage.TabIndex = 100;
			this.lmsTextBoxMaxMemUsage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// FormDeconvParamsDesigner
			// 
			this.AcceptButton = this.ButtonOK;
			this.ClientSize = new System.Drawing.Size(512, 234);
			this.Controls.Add(this.lmsCheckBoxEnableClassicConfocalAlgorithm);
			this.Controls.Add(this.lmsLabelMaxMemUsage);
			this.Controls.Add(this.lmsTextBoxMaxMemUsage);
			this.Controls.Add(this.lmsLabelImgGuessMeths);
			this.Controls.Add(this.lmsComboImgGuessMeths);
			this.Controls.Add(this.lmsTextNoise);
			this.Controls.Add(this.lmsLabelNoise);
			this.Controls.Add(this.lmsTextAberrationFactor);
			this.Controls.Add(this.lmsLabelAberrationFactor);
			this.Controls.Add(this.lmsCheckBox1);
			this.Controls.Add(this.lmsCheckBox2);
			this.Controls.Add(this.lmsLabel3);
			this.Controls.Add(this.lmsComboSubvolumeCalc);
			this.Controls.Add(this.lmsLabel2);
			this.Controls.Add(this.lmsTextBox2);
			this.Controls.Add(this.lmsLabel1);
			this.Controls.Add(this.lmsTextBox1);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.lmsLabel);
			this.Controls.Add(this.lmsTextBox);
			this.FontCaption = new System.Drawing.Font("UniversCond", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "FormDeconvParamsDesigner";
			this.Resizeable = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Expert Deconvolution Settings";
			this.Controls.SetChildIndex(this.lmsTextBox, 0);
			this.Controls.SetChildIndex(this.lmsLabel, 0);
			this.Controls.SetChildIndex(this.ButtonCancel, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.Controls.SetChildIndex(this.ButtonOK, 0);
			this.Controls.SetChildIndex(this.lmsTextBox1, 0);
			this.Controls.SetChildIndex(this.lmsLabel1, 0);
			this.Controls.SetChildIndex(this.lmsTextBox2, 0);
			this.Controls.SetChildIndex(this.lmsLabel2, 0);
			this.Controls.SetChildIndex(this.lmsComboSubvolumeCalc, 0);
			this.Controls.SetChildIndex(this.lmsLabel3, 0);
			this.Controls.SetChildIndex(this.lmsCheckBox2, 0);
			this.Controls.SetChildIndex(this.lmsCheckBox1, 0);
			this.Controls.SetChildIndex(this.lmsLabelAberrationFactor, 0);
			this.Controls.SetChildIndex(this.lmsTextAberrationFactor, 0);
			this.Controls.SetChildIndex(this.lmsLabelNoise, 0);
			this.Controls.SetChildIndex(this.lmsTextNoise, 0);
			this.Controls.SetChildIndex(this.lmsComboImgGuessMeths, 0);
			this.Controls.SetChildIndex(this.lmsLabelImgGuessMeths, 0);
			this.Controls.SetChildIndex(this.lmsTextBoxMaxMemUsage, 0);
			this.Controls.SetChildIndex(this.lmsLabelMaxMemUsage, 0);
			this.Controls.SetChildIndex(this.lmsCheckBoxEnableClassicConfocalAlgorithm, 0);
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public string Caption
		{
			set
			{
				Text = value;
			}
		}

		public string Value
		{
			get
			{
				return lmsTextBox.Text;
			}
			set
			{
				// Selecting all of the new text lets typing replace it; value must not be null,
				// since its Length is read.
				lmsTextBox.Text = value;
				lmsTextBox.Select(0, value.Length);
			}
		}

		public string Unit
		{
			get
			{
				// Starts as the Guardband XY caption set in InitializeComponent.
				return lmsLabel.Text;
			}
			set
			{
				lmsLabel.Text = value;
			}
		}

		public string CancelButtonText
		{
			set
			{
				ButtonCancel.Text = value;
			}
		}

		public string OKButtonText
		{
			set
			{
				ButtonOK.Text = value;
			}
		}

		public FormDeconvParamsDesigner()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
	}
}
