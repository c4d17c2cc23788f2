/*
 * Dialog that shows a panel's selectivity range and current user value, then hands the typed
 * number back through the public UserSensitivity field. The OK button closes with DialogResult.OK
 * unless its click handler finds text that does not parse as a double, in which case the dialog
 * stays open. Callers should read UserSensitivity only after an OK result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using HWServerConnection;

namespace LASLife.Configuration
{
    /// <summary>
    /// Window to acquire user sensitivity value for SuperZ scanner.
    /// </summary>
    public class FormUserSensitivity : LMSForm
    {
        /// <summary>
        /// Value of user sensitivity.
        /// </summary>
        public double UserSensitivity;
        
        private System.ComponentModel.IContainer components = null;
        private LMSLabel lblMinimum;
        private LMSLabel lblMaximum;
        private LMSLabel lblSensitivity;
        private RALVONOTextBox txtSensitivity;
        private LMSLabel lblUnit;
        private LMSButton btnOK;
        private LMSButton btnCancel;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="Panel">Property stored within LAS configuration.</param>
        public FormUserSensitivity(ServerStateNode_Panel Panel)
        {
            InitializeComponent();
            // Values are rounded to one decimal and appended to the designer's "Minimum: " text.
            // For example, 12.34 shows as "Minimum: 12.3" followed by the unit and "per turn".
            lblMinimum.Text += Math.Round(Panel.SelectivityMin.Value,1).ToString() + " " + Panel.SelectivityUnit.Value + " per turn";
            lblMaximum.Text += Math.Round(Panel.SelectivityMax.Value,1).ToString() + " " + Panel.SelectivityUnit.Value + " per turn";
            txtSensitivity.Text = Math.Round(Panel.UserSelectivityValue.Value,1).ToString();
            lblUnit.Text = Panel.SelectivityUnit.Value + " per turn";
        }

        private void OK_Click(object sender, System.EventArgs e)
        {
            if (!double.TryParse(txtSensitivity.Text, out UserSensitivity))
            {
                // Resetting to None overrides the OK button's DialogResult so the form does not
                // close. A failed TryParse also leaves UserSensitivity at 0.
                this.DialogResult = System.Windows.Forms.DialogResult.None;
            }
        }

        /// <summary>
        /// Method to dispose resources.
        /// </summary>
        /// <param name="disposing">Whether any managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Method that initializes window components.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMinimum = new VelmeTro.GUI.LMSLabel();
            this.lblMaximum = new VelmeTro.GUI.LMSLabel();
            this.lblSensitivity = new VelmeTro.GUI.LMSLabel();
            this.txtSensitivity = new VelmeTro.GUI.RALVONOTextBox();
            this.lblUnit = new VelmeTro.GUI.LMSLabel();
            this.btnOK = new VelmeTro.GUI.LMSButton();
            this.btnCancel = new VelmeTro.GUI.LMSButton();
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Visible = false;
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Visible = false;
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(173, 5);
            // 
            // lblMinimum
            // 
            this.lblMinimum.AutoSize = true;
            this.lblMinimum.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lblMinimum.BorderVisible = false;
            this.lblMinimum.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lblMinimum.LMSContextMenu = null;
            this.lblMinimum.Location = new System.Drawing.Point(12, 30);
            this.lblMinimum.Name = "lblMinimum";
            this.lblMinimum.Size = new System.Drawing.Size(52, 13);
            this.lblMinimum.TabIndex = 7;
            this.lblMinimum.Text = "Minimum: ";
            // 
            // lblMaximum
            // 
            this.lblMaximum.AutoSize = true;
            this.lblMaximum.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lblMaximum.BorderVisible = false;
            this.lblMaximum.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lblMaximum.LMSContextMenu = null;
            this.lblMaximum.Location = new System.Drawing.Point(12, 52);
            this.lblMaximum.Name = "lblMaximum";
            this.lblMaximum.Size = new System.Drawing.Size(55, 13);
            this.lblMaximum.TabIndex = 8;
            this.lblMaximum.Text = "Maximum: ";
            // 
            // lblSensitivity
            // 
            this.lblSensitivity.AutoSize = true;
            this.lblSensitivity.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lblSensitivity.BorderVisible = false;
            this.lblSensitivity.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lblSensitivity.LMSContextMenu = null;
            this.lblSensitivity.Location = new System.Drawing.Point(12, 81);
            this.lblSensitivity.Name = "lblSensitivity";
            this.lblSensitivity.Size = new System.Drawing.Size(54, 13);
            this.lblSensitivity.TabIndex = 9;
            this.lblSensitivity.Text = "Sensitivity:";
            // 
            // txtSensitivity
            // 
            this.txtSensitivity.AutoSubmit = false;
            this.txtSensitivity.BackColor = System.Drawing.Color.White;
            this.txtSensitivity.Border = true;
            this.txtSensitivity.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.txtSensitivity.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.txtSensitivity.ColorSignalIfSubmitted = true;
            this.txtSensitivity.Font = new System.Drawing.Font("Arial", 8F);
            this.txtSensitivity.ForeColor = System.Drawing.Color.Black;
            this.txtSensitivity.LMSContextMenu = null;
            this.txtSensitivity.Location = new System.Drawing.Point(72, 78);
            this.txtSensitivity.Name = "txtSensitivity";
            this.txtSensitivity.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.txtSensitivity.SignalInterval = 100;
            this.txtSensitivity.Size = new System.Drawing.Size(45, 20);
            this.txtSensitivity.SubmitInterval = 2000;
            this.txtSensitivity.TabIndex = 10;
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lblUnit.BorderVisible = false;
            this.lblUnit.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lblUnit.LMSContextMenu = null;
            this.lblUnit.Location = new System.Drawing.Point(123, 81);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(25, 13);
            this.lblUnit.TabIndex = 11;
            this.lblUnit.Text = "Unit";
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.btnOK.CornerType = VelmeTro.GUI.RoundedCorner.Round3;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FixAlignment = true;
            this.btnOK.FixButtonSize = VelmeTro.GUI.ButtonSize.Button;
            this.btnOK.Font = new System.Drawing.Font("UniversCond", 8F);
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnOK.LMSContextMenu = null;
            this.btnOK.Location = new System.Drawing.Point(31, 119);
            this.btnOK.Name = "btnOK";
            this.btnOK.SecondTextLine = "";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Valid = false;
            this.btnOK.Click += new System.EventHandler(this.OK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.btnCancel.CornerType = VelmeTro.GUI.RoundedCorner.Round3;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FixAlignment = true;
            this.btnCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.Button;
            this.btnCancel.Font = new System.Drawing.Font("UniversCond", 8F);
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnCancel.LMSContextMenu = null;
            this.btnCancel.Location = new System.Drawing.Point(112, 119);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.SecondTextLine = "";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Valid = false;
            // 
            // FormUserSensitivity
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(194, 153);
            this.Controls.Add(this.lblMinimum);
            this.Controls.Add(this.lblMaximum);
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtSensitivity);
            this.Controls.Add(this.lblSensitivity);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUserSensitivity";
            this.Resizeable = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change Sensitivity";
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSensitivity, 0);
            this.Controls.SetChildIndex(this.txtSensitivity, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.lblUnit, 0);
            this.Controls.SetChildIndex(this.lblMaximum, 0);
            this.Controls.SetChildIndex(this.lblMinimum, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
