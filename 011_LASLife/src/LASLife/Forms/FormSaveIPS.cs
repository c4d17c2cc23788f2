/*
 * A modal prompt for a setting name: the caller presets FluoName, may replace the prompt through
 * LabelText, shows the dialog and reads FluoName when it returns OK. Enter and Escape map to OK
 * and Cancel through AcceptButton and CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace LASLife.Forms
{
	/// <summary>
	/// Asks for the name under which the current instrument parameter setting (beam path, light
	/// path or sequential setting) is saved.
	/// </summary>
	public class FormSaveIPS : LMSForm
	{
		private VelmeTro.GUI.LMSButton ButtonOK;
		private VelmeTro.GUI.LMSButton ButtonCancel;
		private VelmeTro.GUI.RALVONOTextBox TextBoxName;
		private VelmeTro.GUI.LMSLabel Label;

		public FormSaveIPS()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.ButtonOK = new VelmeTro.GUI.LMSButton();
			this.ButtonCancel = new VelmeTro.GUI.LMSButton();
			this.TextBoxName = new VelmeTro.GUI.RALVONOTextBox();
			this.Label = new VelmeTro.GUI.LMSLabel();
			this.SuspendLayout();
			// 
			// Label
			// 
			this.Label.BackColor = System.Drawing.Color.Transparent;
			this.Label.Location = new System.Drawing.Point(26, 40);
			this.Label.Name = "Label";
			this.Label.Size = new System.Drawing.Size(248, 20);
			this.Label.TabIndex = 0;
			this.Label.Text = "New Setting Name :";
			// 
			// TextBoxName
			// 
			this.TextBoxName.AutoSubmit = false;
			this.TextBoxName.BackColor = System.Drawing.Color.White;
			this.TextBoxName.Border = true;
			this.TextBoxName.Font = new System.Drawing.Font("Arial", 8f);
			this.TextBoxName.ForeColor = System.Drawing.Color.Black;
			this.TextBoxName.LMSContextMenu = null;
			this.TextBoxName.Location = new System.Drawing.Point(26, 64);
			this.TextBoxName.Name = "TextBoxName";
			this.TextBoxName.Size = new System.Drawing.Size(248, 20);
			this.TextBoxName.TabIndex = 1;
			// 
			// ButtonOK
			// 
			this.ButtonOK.BackColor = System.Drawing.Color.Transparent;
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(26, 100);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(80, 25);
			this.ButtonOK.TabIndex = 2;
			this.ButtonOK.Text = "OK";
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.BackColor = System.Drawing.Color.Transparent;
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(194, 100);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(80, 25);
			this.ButtonCancel.TabIndex = 3;
			this.ButtonCancel.Text = "Cancel";
			// 
			// FormSaveIPS
			// 
			this.AcceptButton = this.ButtonOK;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(300, 136);
			this.Controls.Add(this.Label);
			this.Controls.Add(this.TextBoxName);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.ButtonCancel);
			this.Name = "FormSaveIPS";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Save Setting";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The name of the setting; it starts with the name given before ShowDialog.
		/// </summary>
		public string FluoName
		{
			// Returned exactly as typed, without trimming, so leading or trailing blanks stay part
			// of the name.
			get {return TextBoxName.Text;}
			set {TextBoxName.Text = value;}
		}

		/// <summary>
		/// Replaces the prompt above the name.
		/// </summary>
		public string LabelText
		{
			get {return Label.Text;}
			set {Label.Text = value;}
		}
	}
}
