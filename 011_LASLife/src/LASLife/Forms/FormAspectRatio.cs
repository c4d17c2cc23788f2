/*
 * Dialog that shows an aspect ratio from a subject entry and writes back the typed value when OK
 * is clicked. Captions come from resources, and any error while filling the controls is only
 * traced.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using SoftwarePatterns;

// ---  Form Area  ---
using VelmeTro.GUI;
using VelmeTro.General;




namespace LASLife.Forms
{
	/// <summary>
	/// Dialog for editing an aspect ratio value.
	/// </summary>
	public class FormAspectRatio : VelmeTro.GUI.LMSForm
	{
		// ---  Form container  ---
		private System.ComponentModel.Container components = null;

		// ---  References of container  ---
		private ITSubjectEntry<double> m_ratio;

		// ---  Forms Controls  ---
		private VelmeTro.GUI.LMSButton lmsButtonOK;
		private VelmeTro.GUI.LMSButton lmsButtonCancel;
		private VelmeTro.GUI.RALVONOTextBox lmsTextBoxRatio;
		private VelmeTro.GUI.LMSLabel lmsLabelRatio;

		// ---  Form creation  ---
		public FormAspectRatio( ITSubjectEntry<double> ratio )
		{
			m_ratio = ratio;
			InitializeComponent();
			try
			{
				// ---  Buttons  ---
				lmsButtonCancel.Text = ResLibrary.ResObj.Instance.GetString("ID_FormAnnDate_Cancel");
				lmsButtonOK.Text = ResLibrary.ResObj.Instance.GetString("ID_FormAnnDate_OK");

				// ---  Labels  ---
				lmsLabelRatio.Text = "Aspect Ratio";

				lmsTextBoxRatio.TextAlign = HorizontalAlignment.Right;
				// The textbox starts with the entry's current value, formatted with the current
				// culture.
				lmsTextBoxRatio.Text = ratio.Get().ToString();
			}
			catch ( Exception e )
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write( e );
				tracer.Trace();
			}
		}



		// ---  Dispose  ---
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}


		// <summary>
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		// </summary>
		private void InitializeComponent()
		{
			this.lmsTextBoxRatio = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsButtonOK = new VelmeTro.GUI.LMSButton();
			this.lmsButtonCancel = new VelmeTro.GUI.LMSButton();
			this.lmsLabelRatio = new VelmeTro.GUI.LMSLabel();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(265, 5);
			this.MinimizeBtnBox.Name = "MinimizeBtnBox";
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(282, 5);
			this.MaximizeBtnBox.Name = "MaximizeBtnBox";
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(299, 5);
			this.CloseBtnBox.Name = "CloseBtnBox";
			// 
			// lmsTextBoxRatio
			// 
			this.lmsTextBoxRatio.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.lmsTextBoxRatio.AutoSubmit = false;
			this.lmsTextBoxRatio.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxRatio.Border = true;
			this.lmsTextBoxRatio.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBoxRatio.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBoxRatio.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxRatio.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxRatio.LMSContextMenu = null;
			this.lmsTextBoxRatio.Location = new System.Drawing.Point(120, 32);
			this.lmsTextBoxRatio.Name = "lmsTextBoxRatio";
			this.lmsTextBoxRatio.Size = new System.Drawing.Size(50, 20);
			this.lmsTextBoxRatio.SubmitInterval = 2000;
			this.lmsTextBoxRatio.TabIndex = 1;
			this.lmsTextBoxRatio.Text = "";
			// 
			// lmsButtonOK
			// 
			this.lmsButtonOK.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.lmsButtonOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsButtonOK.CornerType = VelmeTro.GUI.RoundedCorner.Medium;
			this.lmsButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.lmsButtonOK.FixAlignment = true;
			this.lmsButtonOK.FixButtonSize = VelmeTro.GUI.ButtonSize.M;
			this.lmsButtonOK.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonOK.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonOK.LMSContextMenu = null;
			this.lmsButtonOK.Location = new System.Drawing.Point(152, 100);
			this.lmsButtonOK.Name = "lmsButtonOK";
			this.lmsButtonOK.SecondTextLine = "";
			this.lmsButtonOK.Size = new System.Drawing.Size(73, 25);
			this.lmsButtonOK.TabIndex = 2;
			this.lmsButtonOK.Text = "OK";
			this.lmsButtonOK.Valid = false;
			this.lmsButtonOK.Click += new System.EventHandler(this.lmsButtonOK_Click);
			// 
			// lmsButtonCancel
			// 
			this.lmsButtonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.lmsButtonCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsButtonCancel.CornerType = VelmeTro.GUI.RoundedCorner.Medium;
			this.lmsButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.lmsButtonCancel.FixAlignment = true;
			this.lmsButtonCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.M;
			this.lmsButtonCancel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonCancel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonCancel.LMSContextMenu = null;
			this.lmsButtonCancel.Location = new System.Drawing.Point(232, 100);
			this.lmsButtonCancel.Name = "lmsButtonCancel";
			this.lmsButtonCancel.SecondTextLine = "";
			this.lmsButtonCancel.Size = new System.Drawing.Size(73, 25);
			this.lmsButtonCancel.TabIndex = 3;
			this.lmsButtonCancel.Text = "Cancel";
			this.lmsButtonCancel.Valid = false;
			// 
			// lmsLabelRatio
			// 
			this.lmsLabelRatio.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelRatio.LMSContextMenu = null;
			this.lmsLabelRatio.Location = new System.Drawing.Point(16, 36);
			this.lmsLabelRatio.Name = "lmsLabelRatio";
			this.lmsLabelRatio.Size = new System.Drawing.Size(100, 16);
			this.lmsLabelRatio.TabIndex = 12;
			this.lmsLabelRatio.Text = "Name:";
			// 
			// FormAspectRatio
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 136);
			this.Controls.Add(this.lmsLabelRatio);
			this.Controls.Add(this.lmsButtonCancel);
			this.Controls.Add(this.lmsButtonOK);
			this.Controls.Add(this.lmsTextBoxRatio);
			this.FontCaption = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeBox = false;
			this.MaximizeButton = false;
			this.MinimizeBox = false;
			this.MinimizeButton = false;
			this.MinimumSize = new System.Drawing.Size(208, 100);
			this.Name = "FormAspectRatio";
			this.Resizeable = false;
			this.Shadow = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Aspect Ratio";
			this.Controls.SetChildIndex(this.lmsTextBoxRatio, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.lmsButtonOK, 0);
			this.Controls.SetChildIndex(this.lmsButtonCancel, 0);
			this.Controls.SetChildIndex(this.lmsLabelRatio, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.ResumeLayout(false);

		}





		// --------------------------------------------
		//           Event handler                    
		// --------------------------------------------

		// ---  lmsButtonOK_Click  ---
		private void lmsButtonOK_Click(object sender, System.EventArgs e)
		{
			double ratio;
			// Text that does not parse as a double leaves the entry unchanged, but the subject
			// update still runs; the dialog result is set by the button itself.
			if ( double.TryParse( lmsTextBoxRatio.Text, out ratio ) )
			{
				m_ratio.Set( ratio );
			}
			SubjectManager.Update();
		}
	}
}
