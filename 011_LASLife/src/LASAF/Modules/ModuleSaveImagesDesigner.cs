/*
 * Shows a topmost wait dialog that lists the experiments being saved and a progress bar for the
 * save. Callers fill the list with BuildExperimentList and report progress through
 * UpdateProgressState, both of which only change the controls built in InitializeComponent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonDataStructures;
using System.Collections;
using GUISubject.Commands;

namespace LASAF.Modules
{
	public class ModuleSaveImagesDesigner : VelmeTro.GUI.LMSForm
	{
		private System.ComponentModel.IContainer components;
		#region Constructor
		public ModuleSaveImagesDesigner()
		{
			InitializeComponent();
		}
		#endregion
  
		#region Public Methods
		/// <summary>
		/// Clears the panel first, so each call replaces the list, and a null list leaves it empty.
		/// Each IOInfo becomes one label such as "- name (type)".
		/// </summary>
		public void BuildExperimentList(ArrayList ioInfos)
		{
			this.flpExperiments.Controls.Clear();
			if(ioInfos != null)
			{
				foreach(IOInfo ioInfo in ioInfos)
				{
					VelmeTro.GUI.LMSLabel lblExperiment = new VelmeTro.GUI.LMSLabel();
					lblExperiment.AutoSize = true;
					lblExperiment.Text = string.Format("- {0} ({1})", ioInfo.ExperimentName, ioInfo.Type);
					// The flow break puts each label on its own row instead of side by side.
					this.flpExperiments.SetFlowBreak(lblExperiment, true);
					this.flpExperiments.Controls.Add(lblExperiment);
				}
			}
		}

		public void UpdateProgressState(int value)
		{
            // Values of zero or less hide the bar, so 0 hides it and 35 shows it. The bar's range
            // is set to 0–100 in InitializeComponent.
            this.progressBarExperimentState.Visible = value > 0;
			this.progressBarExperimentState.Value = value;
		}
		#endregion

		#region Clean Up
		protected override void Dispose( bool disposing ) 
		{
			if( disposing ) 
			{
				if(components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		#region InitializeComponent
		private void InitializeComponent()
		{
            this.labelSaveImages = new VelmeTro.GUI.LMSLabel();
            this.flpExperiments = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonCancel = new VelmeTro.GUI.LMSButton();
            this.progressBarExperimentState = new VelmeTro.GUI.RALVONOProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Location = new System.Drawing.Point(618, 5);
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Location = new System.Drawing.Point(635, 5);
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(652, 5);
            // 
            // labelSaveImages
            // 
            this.labelSaveImages.AutoSize = true;
            this.labelSaveImages.BackColor = System.Drawing.Color.Transparent;
            this.labelSaveImages.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.labelSaveImages.BorderVisible = false;
            this.labelSaveImages.Font = new System.Drawing.Font("UniversCond", 8F);
            this.labelSaveImages.LMSContextMenu = null;
            this.labelSaveImages.Location = new System.Drawing.Point(26, 45);
            this.labelSaveImages.Name = "labelSaveImages";
            this.labelSaveImages.Size = new System.Drawing.Size(217, 13);
            this.labelSaveImages.TabIndex = 7;
            this.labelSaveImages.Text = "Please wait, while the experiments are saved...";
            // 
            // flpExperiments
            // 
            this.flpExperiments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flpExperiments.AutoScroll = true;
            this.flpExperiments.Location = new System.Drawing.Point(29, 71);
            this.flpExperiments.Name = "flpExperiments";
            this.flpExperiments.Size = new System.Drawing.Size(618, 160);
            this.flpExperiments.TabIndex = 8;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.CornerType = ((VelmeTro.GUI.RoundedCorner)((VelmeTro.GUI.RoundedCorner.NoRoundedCorners | VelmeTro.GUI.RoundedCorner.CornerLeftTop)));
            this.buttonCancel.FixAlignment = true;
            this.buttonCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.SmallButton;
            this.buttonCancel.Font = new System.Drawing.Font("UniversCond", 8F);
            this.buttonCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.buttonCancel.LMSContextMenu = null;
            this.buttonCancel.Location = new System.Drawing.Point(522, 237);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.SecondTextLine = "";
            this.buttonCancel.Size = new System.Drawing.Size(125, 25);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Valid = false;
            // 
            // progressBarExperimentState
            // 
            this.progressBarExperimentState.Align = VelmeTro.GUI.RALVONOProgressBar.Alignment.MiddleAlign;
            this.progressBarExperimentState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarExperimentState.CancelButton = false;
            this.progressBarExperimentState.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.progressBarExperimentState.HeightBar = 12;
            this.progressBarExperimentState.LMSContextMenu = null;
            this.progressBarExperimentState.Location = new System.Drawing.Point(29, 237);
            this.progressBarExperimentState.Maximum = 100;
            this.progressBarExperimentState.Minimum = 0;
            this.progressBarExperimentState.Name = "progressBarExperimentState";
            this.progressBarExperimentState.Size = new System.Drawing.Size(487, 30);
            this.progressBarExperimentState.TabIndex = 10;
            this.progressBarExperimentState.Text = "lmsProgressBar1";
            // 
            // ModuleSaveImagesDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(673, 274);
            this.Controls.Add(this.flpExperiments);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelSaveImages);
            this.Controls.Add(this.progressBarExperimentState);
            this.HelpIcon = true;
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.Name = "ModuleSaveImagesDesigner";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Images...";
            this.TopMost = true;
            this.Controls.SetChildIndex(this.progressBarExperimentState, 0);
            this.Controls.SetChildIndex(this.labelSaveImages, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.flpExperiments, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		private VelmeTro.GUI.LMSLabel labelSaveImages;
		private VelmeTro.GUI.LMSButton buttonCancel;
		private FlowLayoutPanel flpExperiments;
		private VelmeTro.GUI.RALVONOProgressBar progressBarExperimentState;
    }
}
