using System;
using System.Windows.Forms;

namespace LASAF.Configuration
{
	/// <summary>
	/// Layout-only base of the licence dialog: a one-column list of the licences and a button that
	/// opens the dongle's web administration. FormLicences fills the list and wires the button.
	/// </summary>
	public class FormLicencesDesigner : VelmeTro.GUI.LMSForm
	{
		#region Designer fields

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The licences, one row each, in a single column.
		/// </summary>
		protected System.Windows.Forms.ListView ListViewLicences;
		private System.Windows.Forms.ColumnHeader ColumnLicence;

		/// <summary>
		/// Opens the dongle's web administration; FormLicences hides it where it does not apply.
		/// </summary>
		protected VelmeTro.GUI.LMSButton StartCodeMeter;

		#endregion

		#region Constructors

		public FormLicencesDesigner()
		{
			InitializeComponent();
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.ListViewLicences = new System.Windows.Forms.ListView();
			this.ColumnLicence = new System.Windows.Forms.ColumnHeader();
			this.StartCodeMeter = new VelmeTro.GUI.LMSButton();
			this.SuspendLayout();
			// 
			// ListViewLicences
			// 
			this.ListViewLicences.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ListViewLicences.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.ColumnLicence});
			this.ListViewLicences.FullRowSelect = true;
			this.ListViewLicences.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.ListViewLicences.Location = new System.Drawing.Point(8, 8);
			this.ListViewLicences.Name = "ListViewLicences";
			this.ListViewLicences.Size = new System.Drawing.Size(376, 312);
			this.ListViewLicences.TabIndex = 0;
			this.ListViewLicences.View = System.Windows.Forms.View.Details;
			// 
			// ColumnLicence
			// 
			this.ColumnLicence.Text = "License:";
			this.ColumnLicence.Width = 356;
			// 
			// StartCodeMeter
			// 
			this.StartCodeMeter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.StartCodeMeter.Location = new System.Drawing.Point(8, 328);
			this.StartCodeMeter.Name = "StartCodeMeter";
			this.StartCodeMeter.Size = new System.Drawing.Size(160, 24);
			this.StartCodeMeter.TabIndex = 1;
			this.StartCodeMeter.Text = "CodeMeter WebAdmin";
			// 
			// FormLicencesDesigner
			// 
			this.ClientSize = new System.Drawing.Size(392, 360);
			this.Controls.Add(this.StartCodeMeter);
			this.Controls.Add(this.ListViewLicences);
			this.Name = "FormLicencesDesigner";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		#endregion
	}
}
