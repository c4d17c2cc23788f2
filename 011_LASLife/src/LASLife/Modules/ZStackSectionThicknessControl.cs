/*
 * Lays out a fixed panel of labelled inputs for emission wavelength, refractive index, numerical
 * aperture and Airy units, with a dz box, a formula label, two check boxes and an apply button.
 * Only the wavelength box starts enabled. Nothing in this class reads the inputs or computes dz.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace LASLife.Modules
{
    public class ZStackSectionThicknessControl : RALVONOPanel
    {
        public RALVONOTextBox lmsTextBoxWavelength;
        public RALVONOTextBox lmsTextBoxRefractIndex;
        public LMSLabel lmsLabelRefractIndex;
        public RALVONOTextBox lmsTextBoxNA;
        public LMSLabel lmsLabelNA;
        public RALVONOTextBox lmsTextBoxPH;
        public LMSLabel lmsLabelPH;
        public LMSLabel lmsLabel_dzPH;
        public RALVONOTextBox lmsTextBox_dZPH;
        public LMSLabel lmsLabel_Formula;
        public LMSCheckBox m_CheckBox_Refractive;
        public LMSCheckBox m_CheckBoxMultiphotonExcitation;
        public LMSButton ButtonSetdZ;
        public LMSLabel lmsLabelBGNum;

        public ZStackSectionThicknessControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each text box has AutoSubmit off and submits its text when it loses focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonSetdZ = new VelmeTro.GUI.LMSButton();
            this.m_CheckBox_Refractive = new VelmeTro.GUI.LMSCheckBox();
            this.m_CheckBoxMultiphotonExcitation = new VelmeTro.GUI.LMSCheckBox();
            this.lmsLabel_Formula = new VelmeTro.GUI.LMSLabel();
            this.lmsTextBox_dZPH = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsLabel_dzPH = new VelmeTro.GUI.LMSLabel();
            this.lmsTextBoxPH = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsLabelPH = new VelmeTro.GUI.LMSLabel();
            this.lmsTextBoxNA = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsLabelNA = new VelmeTro.GUI.LMSLabel();
            this.lmsTextBoxRefractIndex = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsLabelRefractIndex = new VelmeTro.GUI.LMSLabel();
            this.lmsTextBoxWavelength = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsLabelBGNum = new VelmeTro.GUI.LMSLabel();
            this.SuspendLayout();
            // 
            // ButtonSetdZ
            // 
            this.ButtonSetdZ.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonSetdZ.CornerType = VelmeTro.GUI.RoundedCorner.RoundedLB;
            this.ButtonSetdZ.FixAlignment = true;
            this.ButtonSetdZ.FixButtonSize = VelmeTro.GUI.ButtonSize.NumButton;
            this.ButtonSetdZ.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ButtonSetdZ.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ButtonSetdZ.LMSContextMenu = null;
            this.ButtonSetdZ.Location = new System.Drawing.Point(259, 222);
            this.ButtonSetdZ.Name = "ButtonSetdZ";
            this.ButtonSetdZ.SecondTextLine = "";
            this.ButtonSetdZ.Size = new System.Drawing.Size(135, 25);
            this.ButtonSetdZ.TabIndex = 73;
            this.ButtonSetdZ.Text = "Apply to step size";
            this.ButtonSetdZ.UseVisualStyleBackColor = false;
            this.ButtonSetdZ.Valid = false;
            // 
            // m_CheckBoxMultiphotonExcitation
            // 
            this.m_CheckBoxMultiphotonExcitation.BackColor = System.Drawing.SystemColors.Control;
            this.m_CheckBoxMultiphotonExcitation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.m_CheckBoxMultiphotonExcitation.ForeColor = System.Drawing.Color.Black;
            this.m_CheckBoxMultiphotonExcitation.LMSContextMenu = null;
            this.m_CheckBoxMultiphotonExcitation.Location = new System.Drawing.Point(34, 4);
            this.m_CheckBoxMultiphotonExcitation.Name = "m_CheckBoxMultiphotonExcitation";
            this.m_CheckBoxMultiphotonExcitation.Size = new System.Drawing.Size(610, 21);
            this.m_CheckBoxMultiphotonExcitation.TabIndex = 90;
            this.m_CheckBoxMultiphotonExcitation.Text = "Multiphoton excitation with non-descanned";
            this.m_CheckBoxMultiphotonExcitation.UseVisualStyleBackColor = false;
            // 
            // m_CheckBox_Refractive
            // 
            this.m_CheckBox_Refractive.BackColor = System.Drawing.SystemColors.Control;
            this.m_CheckBox_Refractive.Checked = true;
            this.m_CheckBox_Refractive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_CheckBox_Refractive.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.m_CheckBox_Refractive.ForeColor = System.Drawing.Color.Black;
            this.m_CheckBox_Refractive.LMSContextMenu = null;
            this.m_CheckBox_Refractive.Location = new System.Drawing.Point(275, 109);
            this.m_CheckBox_Refractive.Name = "m_CheckBox_Refractive";
            this.m_CheckBox_Refractive.Size = new System.Drawing.Size(188, 21);
            this.m_CheckBox_Refractive.TabIndex = 72;
            this.m_CheckBox_Refractive.Text = "Refractive index from System";
            this.m_CheckBox_Refractive.UseVisualStyleBackColor = false;
            // 
            // lmsLabel_Formula
            // 
            this.lmsLabel_Formula.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabel_Formula.BorderVisible = false;
            this.lmsLabel_Formula.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel_Formula.LMSContextMenu = null;
            this.lmsLabel_Formula.Location = new System.Drawing.Point(275, 24);
            this.lmsLabel_Formula.Name = "lmsLabel_Formula";
            this.lmsLabel_Formula.Size = new System.Drawing.Size(382, 43);
            this.lmsLabel_Formula.TabIndex = 71;
            this.lmsLabel_Formula.Text = "√ ((λ * n / NA² )² + (AU * n * √2 * 1.22 * λ / NA² )² )";
            this.lmsLabel_Formula.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsTextBox_dZPH
            // 
            this.lmsTextBox_dZPH.AutoSubmit = false;
            this.lmsTextBox_dZPH.BackColor = System.Drawing.Color.White;
            this.lmsTextBox_dZPH.Border = true;
            this.lmsTextBox_dZPH.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsTextBox_dZPH.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.lmsTextBox_dZPH.ColorSignalIfSubmitted = true;
            this.lmsTextBox_dZPH.Enabled = false;
            this.lmsTextBox_dZPH.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextBox_dZPH.ForeColor = System.Drawing.Color.Black;
            this.lmsTextBox_dZPH.LMSContextMenu = null;
            this.lmsTextBox_dZPH.Location = new System.Drawing.Point(172, 35);
            this.lmsTextBox_dZPH.Name = "lmsTextBox_dZPH";
            this.lmsTextBox_dZPH.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.lmsTextBox_dZPH.SignalInterval = 100;
            this.lmsTextBox_dZPH.Size = new System.Drawing.Size(71, 20);
            this.lmsTextBox_dZPH.SubmitInterval = 2000;
            this.lmsTextBox_dZPH.SubmitTextOnLostFocus = true;
            this.lmsTextBox_dZPH.TabIndex = 70;
            this.lmsTextBox_dZPH.Text = "0";
            // 
            // lmsLabel_dzPH
            // 
            this.lmsLabel_dzPH.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabel_dzPH.BorderVisible = false;
            this.lmsLabel_dzPH.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabel_dzPH.LMSContextMenu = null;
            this.lmsLabel_dzPH.Location = new System.Drawing.Point(34, 36);
            this.lmsLabel_dzPH.Name = "lmsLabel_dzPH";
            this.lmsLabel_dzPH.Size = new System.Drawing.Size(132, 23);
            this.lmsLabel_dzPH.TabIndex = 69;
            this.lmsLabel_dzPH.Text = "dz (AU) [ µm]  ";
            this.lmsLabel_dzPH.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsTextBoxPH
            // 
            this.lmsTextBoxPH.AutoSubmit = false;
            this.lmsTextBoxPH.BackColor = System.Drawing.Color.White;
            this.lmsTextBoxPH.Border = true;
            this.lmsTextBoxPH.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsTextBoxPH.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.lmsTextBoxPH.ColorSignalIfSubmitted = true;
            this.lmsTextBoxPH.Enabled = false;
            this.lmsTextBoxPH.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextBoxPH.ForeColor = System.Drawing.Color.Black;
            this.lmsTextBoxPH.LMSContextMenu = null;
            this.lmsTextBoxPH.Location = new System.Drawing.Point(172, 183);
            this.lmsTextBoxPH.Name = "lmsTextBoxPH";
            this.lmsTextBoxPH.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.lmsTextBoxPH.SignalInterval = 100;
            this.lmsTextBoxPH.Size = new System.Drawing.Size(71, 20);
            this.lmsTextBoxPH.SubmitInterval = 2000;
            this.lmsTextBoxPH.SubmitTextOnLostFocus = true;
            this.lmsTextBoxPH.TabIndex = 67;
            this.lmsTextBoxPH.Text = "1";
            // 
            // lmsLabelPH
            // 
            this.lmsLabelPH.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabelPH.BorderVisible = false;
            this.lmsLabelPH.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelPH.LMSContextMenu = null;
            this.lmsLabelPH.Location = new System.Drawing.Point(34, 184);
            this.lmsLabelPH.Name = "lmsLabelPH";
            this.lmsLabelPH.Size = new System.Drawing.Size(132, 23);
            this.lmsLabelPH.TabIndex = 66;
            this.lmsLabelPH.Text = "Airy units: AU";
            this.lmsLabelPH.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsTextBoxNA
            // 
            this.lmsTextBoxNA.AutoSubmit = false;
            this.lmsTextBoxNA.BackColor = System.Drawing.Color.White;
            this.lmsTextBoxNA.Border = true;
            this.lmsTextBoxNA.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsTextBoxNA.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.lmsTextBoxNA.ColorSignalIfSubmitted = true;
            this.lmsTextBoxNA.Enabled = false;
            this.lmsTextBoxNA.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextBoxNA.ForeColor = System.Drawing.Color.Black;
            this.lmsTextBoxNA.LMSContextMenu = null;
            this.lmsTextBoxNA.Location = new System.Drawing.Point(172, 146);
            this.lmsTextBoxNA.Name = "lmsTextBoxNA";
            this.lmsTextBoxNA.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.lmsTextBoxNA.SignalInterval = 100;
            this.lmsTextBoxNA.Size = new System.Drawing.Size(71, 20);
            this.lmsTextBoxNA.SubmitInterval = 2000;
            this.lmsTextBoxNA.SubmitTextOnLostFocus = true;
            this.lmsTextBoxNA.TabIndex = 65;
            this.lmsTextBoxNA.Text = "1";
            // 
            // lmsLabelNA
            // 
            this.lmsLabelNA.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabelNA.BorderVisible = false;
            this.lmsLabelNA.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelNA.LMSContextMenu = null;
            this.lmsLabelNA.Location = new System.Drawing.Point(34, 146);
            this.lmsLabelNA.Name = "lmsLabelNA";
            this.lmsLabelNA.Size = new System.Drawing.Size(132, 23);
            this.lmsLabelNA.TabIndex = 64;
            this.lmsLabelNA.Text = "Numerical aperture: NA";
            this.lmsLabelNA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsTextBoxRefractIndex
            // 
            this.lmsTextBoxRefractIndex.AutoSubmit = false;
            this.lmsTextBoxRefractIndex.BackColor = System.Drawing.Color.White;
            this.lmsTextBoxRefractIndex.Border = true;
            this.lmsTextBoxRefractIndex.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsTextBoxRefractIndex.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.lmsTextBoxRefractIndex.ColorSignalIfSubmitted = true;
            this.lmsTextBoxRefractIndex.Enabled = false;
            this.lmsTextBoxRefractIndex.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextBoxRefractIndex.ForeColor = System.Drawing.Color.Black;
            this.lmsTextBoxRefractIndex.LMSContextMenu = null;
            this.lmsTextBoxRefractIndex.Location = new System.Drawing.Point(172, 109);
            this.lmsTextBoxRefractIndex.Name = "lmsTextBoxRefractIndex";
            this.lmsTextBoxRefractIndex.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.lmsTextBoxRefractIndex.SignalInterval = 100;
            this.lmsTextBoxRefractIndex.Size = new System.Drawing.Size(71, 20);
            this.lmsTextBoxRefractIndex.SubmitInterval = 2000;
            this.lmsTextBoxRefractIndex.SubmitTextOnLostFocus = true;
            this.lmsTextBoxRefractIndex.TabIndex = 2;
            this.lmsTextBoxRefractIndex.Text = "1";
            // 
            // lmsLabelRefractIndex
            // 
            this.lmsLabelRefractIndex.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabelRefractIndex.BorderVisible = false;
            this.lmsLabelRefractIndex.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelRefractIndex.LMSContextMenu = null;
            this.lmsLabelRefractIndex.Location = new System.Drawing.Point(34, 108);
            this.lmsLabelRefractIndex.Name = "lmsLabelRefractIndex";
            this.lmsLabelRefractIndex.Size = new System.Drawing.Size(132, 23);
            this.lmsLabelRefractIndex.TabIndex = 62;
            this.lmsLabelRefractIndex.Text = "Refractive index: n";
            this.lmsLabelRefractIndex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsTextBoxWavelength
            // 
            this.lmsTextBoxWavelength.AutoSubmit = false;
            this.lmsTextBoxWavelength.BackColor = System.Drawing.Color.White;
            this.lmsTextBoxWavelength.Border = true;
            this.lmsTextBoxWavelength.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsTextBoxWavelength.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.lmsTextBoxWavelength.ColorSignalIfSubmitted = true;
            this.lmsTextBoxWavelength.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextBoxWavelength.ForeColor = System.Drawing.Color.Black;
            this.lmsTextBoxWavelength.LMSContextMenu = null;
            this.lmsTextBoxWavelength.Location = new System.Drawing.Point(172, 72);
            this.lmsTextBoxWavelength.Name = "lmsTextBoxWavelength";
            this.lmsTextBoxWavelength.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.lmsTextBoxWavelength.SignalInterval = 100;
            this.lmsTextBoxWavelength.Size = new System.Drawing.Size(71, 20);
            this.lmsTextBoxWavelength.SubmitInterval = 2000;
            this.lmsTextBoxWavelength.SubmitTextOnLostFocus = true;
            this.lmsTextBoxWavelength.TabIndex = 1;
            this.lmsTextBoxWavelength.Text = "500";
            // 
            // lmsLabelBGNum
            // 
            this.lmsLabelBGNum.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabelBGNum.BorderVisible = false;
            this.lmsLabelBGNum.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelBGNum.LMSContextMenu = null;
            this.lmsLabelBGNum.Location = new System.Drawing.Point(34, 70);
            this.lmsLabelBGNum.Name = "lmsLabelBGNum";
            this.lmsLabelBGNum.Size = new System.Drawing.Size(132, 23);
            this.lmsLabelBGNum.TabIndex = 60;
            this.lmsLabelBGNum.Text = "Emission λ [ nm]";
            this.lmsLabelBGNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lmsLabelBGNum.Click += new System.EventHandler(this.lmsLabelBGNum_Click);
            // 
            // ZStackSectionThicknessControl
            // 
            this.Controls.Add(this.ButtonSetdZ);
            this.Controls.Add(this.m_CheckBox_Refractive);
            this.Controls.Add(this.m_CheckBoxMultiphotonExcitation);
            this.Controls.Add(this.lmsLabel_Formula);
            this.Controls.Add(this.lmsTextBox_dZPH);
            this.Controls.Add(this.lmsLabel_dzPH);
            this.Controls.Add(this.lmsTextBoxPH);
            this.Controls.Add(this.lmsLabelPH);
            this.Controls.Add(this.lmsTextBoxNA);
            this.Controls.Add(this.lmsLabelNA);
            this.Controls.Add(this.lmsTextBoxRefractIndex);
            this.Controls.Add(this.lmsLabelRefractIndex);
            this.Controls.Add(this.lmsTextBoxWavelength);
            this.Controls.Add(this.lmsLabelBGNum);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ZStackSectionThicknessControl";
            this.Size = new System.Drawing.Size(662, 272);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Wired to the Click of the wavelength label.
        /// </summary>
        private void lmsLabelBGNum_Click(object sender, EventArgs e)
        {

        }

        private void lmsTextBox1_TextChanged(object sender, EventArgs e)
        {

        }
    }

}
