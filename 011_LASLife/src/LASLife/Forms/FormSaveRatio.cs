/*
 * Shows a small fixed-size dialog that asks for a name. It has a text box, a prompt label, and OK
 * and Cancel buttons that carry the OK and Cancel dialog results. OK is the accept button, so
 * Enter confirms. Callers can preset or read the name through FileName and change the prompt
 * through LabelText.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

namespace LASLife.Forms
{
	/// <summary>
	/// Dialog asking for the name under which ratio parameters are saved.
	/// </summary>
	public class FormSaveRatio : LMSForm
	{
		private LMSButton lmsButton1;
		private LMSButton lmsButton2;
		private RALVONOTextBox TextBoxName;
		private LMSLabel Label;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public FormSaveRatio()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormSaveRatio));
			this.lmsButton1 = new VelmeTro.GUI.LMSButton();
			this.lmsButton2 = new VelmeTro.GUI.LMSButton();
			this.TextBoxName = new VelmeTro.GUI.RALVONOTextBox();
			this.Label = new VelmeTro.GUI.LMSLabel();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(245, 5);
			this.MinimizeBtnBox.Name = "MinimizeBtnBox";
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(262, 5);
			this.MaximizeBtnBox.Name = "MaximizeBtnBox";
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(279, 5);
			this.CloseBtnBox.Name = "CloseBtnBox";
			// 
			// lmsButton1
			// 
			this.lmsButton1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.lmsButton1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.lmsButton1.FixAlignment = false;
			this.lmsButton1.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.lmsButton1.Font = new System.Drawing.Font("UniversCond", 8f);
			this.lmsButton1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButton1.LMSContextMenu = null;
			this.lmsButton1.Location = new System.Drawing.Point(80, 104);
			this.lmsButton1.Name = "lmsButton1";
			this.lmsButton1.SecondTextLine = "";
			this.lmsButton1.Size = new System.Drawing.Size(100, 25);
			this.lmsButton1.TabIndex = 7;
			this.lmsButton1.Text = "OK";
			this.lmsButton1.Valid = false;
			// 
			// lmsButton2
			// 
			this.lmsButton2.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.lmsButton2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.lmsButton2.FixAlignment = false;
			this.lmsButton2.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.lmsButton2.Font = new System.Drawing.Font("UniversCond", 8f);
			this.lmsButton2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButton2.LMSContextMenu = null;
			this.lmsButton2.Location = new System.Drawing.Point(184, 104);
			this.lmsButton2.Name = "lmsButton2";
			this.lmsButton2.SecondTextLine = "";
			this.lmsButton2.Size = new System.Drawing.Size(100, 25);
			this.lmsButton2.TabIndex = 8;
			this.lmsButton2.Text = "Cancel";
			this.lmsButton2.Valid = false;
			// 
			// TextBoxName
			// 
			this.TextBoxName.AutoSubmit = false;
			this.TextBoxName.BackColor = System.Drawing.Color.White;
			this.TextBoxName.Border = true;
			this.TextBoxName.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.TextBoxName.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.TextBoxName.Font = new System.Drawing.Font("Arial", 8f);
			this.TextBoxName.ForeColor = System.Drawing.Color.Black;
			this.TextBoxName.LMSContextMenu = null;
			this.TextBoxName.Location = new System.Drawing.Point(26, 64);
			this.TextBoxName.Name = "TextBoxName";
			this.TextBoxName.Size = new System.Drawing.Size(248, 20);
			this.TextBoxName.SubmitInterval = 2000;
			this.TextBoxName.TabIndex = 9;
			this.TextBoxName.Text = "";
			// 
			// Label
			// 
			this.Label.Font = new System.Drawing.Font("UniversCond", 8f);
			this.Label.LMSContextMenu = null;
			this.Label.Location = new System.Drawing.Point(28, 40);
			this.Label.Name = "Label";
			this.Label.Size = new System.Drawing.Size(188, 23);
			this.Label.TabIndex = 10;
			this.Label.Text = "New Calculation Name :";
			// 
			// FormSaveIPS
			// 
			this.AcceptButton = this.lmsButton1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(300, 136);
			this.Controls.Add(this.Label);
			this.Controls.Add(this.TextBoxName);
			this.Controls.Add(this.lmsButton2);
			this.Controls.Add(this.lmsButton1);
			this.FontCaption = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximizeButton = false;
			this.MinimizeBox = false;
			this.MinimizeButton = false;
			this.Name = "FormSaveIPS";
			this.Resizeable = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Save Ratio Parameter";
			this.Controls.SetChildIndex(this.lmsButton1, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.Controls.SetChildIndex(this.lmsButton2, 0);
			this.Controls.SetChildIndex(this.TextBoxName, 0);
			this.Controls.SetChildIndex(this.Label, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns the text box contents exactly as typed, with no trimming or validation, so an
		/// empty string is possible.
		/// </summary>
		public string FileName
		{
			get {return TextBoxName.Text;}
			set {TextBoxName.Text = value;}
		}
		/// <summary>
		/// Replaces the default prompt set in InitializeComponent.
		/// </summary>
		public string LabelText
		{
			get {return Label.Text;}
			set {Label.Text = value;}
		}

	}


}
