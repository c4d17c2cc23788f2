/*
 * A modal name prompt: the caller sets FileName, and LabelText if needed, calls ShowDialog, and
 * reads FileName back when the result is OK. Enter acts as OK and Escape as Cancel because the
 * buttons are the form's AcceptButton and CancelButton, and each button's DialogResult closes the
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace LASLife.Forms
{
	/// <summary>
	/// Small dialog that asks for a name (of a record, a pattern, a block); OK takes the entered
	/// text as FileName.
	/// </summary>
	public class FormEnterName : VelmeTro.GUI.LMSForm
	{
		private VelmeTro.GUI.LMSLabel LabelName;
		private VelmeTro.GUI.RALVONOTextBox TextBoxName;
		private VelmeTro.GUI.LMSButton ButtonOK;
		private VelmeTro.GUI.LMSButton ButtonCancel;

		/// <summary>
		/// The text box starts with the name given before ShowDialog and holds the edited one after.
		/// </summary>
		public FormEnterName()
		{
			// Creates the label and text box, so FileName and LabelText work only after this call.
			InitializeComponent();
		}

		#region Properties

		/// <summary>
		/// The entered name; it is trimmed of leading and trailing blanks.
		/// </summary>
		public string FileName
		{
			get { return TextBoxName.Text.Trim(); }
			// The value is stored as given, and blanks are removed only when it is read, so a name
			// of only blanks reads back as an empty string.
			set { TextBoxName.Text = value; }
		}

		/// <summary>
		/// The caption in front of the text box.
		/// </summary>
		public string LabelText
		{
			get { return LabelName.Text; }
			set { LabelName.Text = value; }
		}

		#endregion Properties

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.LabelName = new VelmeTro.GUI.LMSLabel();
			this.TextBoxName = new VelmeTro.GUI.RALVONOTextBox();
			this.ButtonOK = new VelmeTro.GUI.LMSButton();
			this.ButtonCancel = new VelmeTro.GUI.LMSButton();
			this.SuspendLayout();
			// 
			// LabelName
			// 
			this.LabelName.BackColor = System.Drawing.Color.Transparent;
			this.LabelName.BorderVisible = false;
			this.LabelName.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelName.LMSContextMenu = null;
			this.LabelName.Location = new System.Drawing.Point(16, 36);
			this.LabelName.Name = "LabelName";
			this.LabelName.Size = new System.Drawing.Size(48, 20);
			this.LabelName.TabIndex = 0;
			this.LabelName.Text = "Name:";
			this.LabelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TextBoxName
			// 
			this.TextBoxName.AutoSubmit = false;
			this.TextBoxName.BackColor = System.Drawing.Color.White;
			this.TextBoxName.Border = true;
			this.TextBoxName.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxName.ForeColor = System.Drawing.Color.Black;
			this.TextBoxName.LMSContextMenu = null;
			this.TextBoxName.Location = new System.Drawing.Point(64, 36);
			this.TextBoxName.Name = "TextBoxName";
			this.TextBoxName.Size = new System.Drawing.Size(200, 20);
			this.TextBoxName.TabIndex = 1;
			// 
			// ButtonOK
			// 
			this.ButtonOK.BackColor = System.Drawing.Color.Transparent;
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonOK.LMSContextMenu = null;
			this.ButtonOK.Location = new System.Drawing.Point(96, 72);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(80, 25);
			this.ButtonOK.TabIndex = 2;
			this.ButtonOK.Text = "OK";
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.BackColor = System.Drawing.Color.Transparent;
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonCancel.LMSContextMenu = null;
			this.ButtonCancel.Location = new System.Drawing.Point(184, 72);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(80, 25);
			this.ButtonCancel.TabIndex = 3;
			this.ButtonCancel.Text = "Cancel";
			// 
			// FormEnterName
			// 
			this.AcceptButton = this.ButtonOK;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(280, 112);
			this.Controls.Add(this.LabelName);
			this.Controls.Add(this.TextBoxName);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.ButtonCancel);
			this.Name = "FormEnterName";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Enter Name";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
