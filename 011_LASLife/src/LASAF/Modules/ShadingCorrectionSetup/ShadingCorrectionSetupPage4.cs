/*
 * Shows a setup page with a single button that runs a restore-position command. The button's
 * caption depends on whether the server state reports that the stage can do stage moves. A
 * ScanDependentEnabler is attached to the whole page. UpdateSettings is empty, so the page keeps
 * no settings of its own.
 */
namespace LASAF.Modules.ShadingCorrectionSetup
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using SoftwarePatterns;
	using VelmeTro.GUI;
	using LASLife.Modules;
	using HWServerConnection;

	/// <summary>
	/// Shading Correction setup, page 4, position restoring
	/// </summary>
	public class ShadingCorrectionSetupPage4 : System.Windows.Forms.UserControl, IShadingCorrectionSetupPageMethods
	{

		private LASLife.Modules.ScanDependentEnabler m_ScanDependentEnabler;
		private System.ComponentModel.IContainer components;
		private VelmeTro.GUI.LMSLabel lmsLabel1;
		private VelmeTro.GUI.LMSLabel lmsLabel2;
		private VelmeTro.GUI.LMSButton lmsButton1;
		
		public ShadingCorrectionSetupPage4()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//Set Text of Button for Manual or Motorized stage
			bool motorizedStage = ServerStateNode_Root.Instance.Stage.CanDoStage.Value;
			// This must run after InitializeComponent, which first sets the caption to "Restore
			// positions". When CanDoStage is true the caption names XYZ, otherwise it names Z
			// only.
			if(motorizedStage) this.lmsButton1.Text = "Restore XYZ position";
				else this.lmsButton1.Text = "Restore Z position";

			//
			// This ScanDependentEnabler keeps controls enabled/disabled depending on whether there's a
			// hardware scan currently running or not.
			//
			m_ScanDependentEnabler = new ScanDependentEnabler(this);
			m_ScanDependentEnabler.Continuous = false;
		}

		public void UpdateSettings()
		{}

		private void lmsButton1_Click(object sender, System.EventArgs e)
		{
			// A new command is built on each click and run with Do. The page keeps no reference to
			// it.
			CommandSettings_RestoreOSCposition cmd = new CommandSettings_RestoreOSCposition();
			cmd.Do();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never assigns components, so it stays null and only the base
			// disposal runs.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// InitializeComponent.
		/// </summary>
		#region free form component section for designer support
		private void InitializeComponent()
		{
			this.lmsLabel1 = new VelmeTro.GUI.LMSLabel();
			this.lmsLabel2 = new VelmeTro.GUI.LMSLabel();
			this.lmsButton1 = new VelmeTro.GUI.LMSButton();
			this.SuspendLayout();
			// 
			// lmsLabel1
			// 
			this.lmsLabel1.AutoSize = true;
			this.lmsLabel1.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabel1.BorderVisible = false;
			this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lmsLabel1.LMSContextMenu = null;
			this.lmsLabel1.Location = new System.Drawing.Point(30, 20);
			this.lmsLabel1.Name = "lmsLabel1";
			this.lmsLabel1.Size = new System.Drawing.Size(120, 16);
			this.lmsLabel1.TabIndex = 1;
			this.lmsLabel1.Text = "Restore positions";
			// 
			// lmsLabel2
			// 
			this.lmsLabel2.BackColor = System.Drawing.Color.Transparent;
			this.lmsLabel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabel2.BorderVisible = false;
			this.lmsLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel2.LMSContextMenu = null;
			this.lmsLabel2.Location = new System.Drawing.Point(53, 58);
			this.lmsLabel2.Name = "lmsLabel2";
			this.lmsLabel2.Size = new System.Drawing.Size(417, 36);
			this.lmsLabel2.TabIndex = 2;
			this.lmsLabel2.Text = "Please press the <Restore..> button to restore the previously stored xy-stage and" +
				" focus position.";
			// 
			// lmsButton1
			// 
			this.lmsButton1.BackColor = System.Drawing.Color.Transparent;
			this.lmsButton1.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.lmsButton1.FixAlignment = true;
			this.lmsButton1.FixButtonSize = VelmeTro.GUI.ButtonSize.Large;
			this.lmsButton1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButton1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lmsButton1.LMSContextMenu = null;
			this.lmsButton1.Location = new System.Drawing.Point(476, 52);
			this.lmsButton1.Name = "lmsButton1";
			this.lmsButton1.SecondTextLine = "";
			this.lmsButton1.Size = new System.Drawing.Size(115, 25);
			this.lmsButton1.TabIndex = 3;
			this.lmsButton1.Text = "Restore positions";
			this.lmsButton1.UseVisualStyleBackColor = true;
			this.lmsButton1.Valid = false;
			this.lmsButton1.Click += new System.EventHandler(this.lmsButton1_Click);
			// 
			// ShadingCorrectionSetupPage4
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lmsButton1);
			this.Controls.Add(this.lmsLabel2);
			this.Controls.Add(this.lmsLabel1);
			this.Name = "ShadingCorrectionSetupPage4";
			this.Size = new System.Drawing.Size(640, 280);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
