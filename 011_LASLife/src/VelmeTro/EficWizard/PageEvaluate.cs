/*
 * Wizard step that lets the user save or discard an image stack and asks whether to save it before
 * leaving. One flag records whether the stack is saved or discarded. It is reset each time the
 * step is shown and checked on exit or close. Saving reads the experiment ID from the page named
 * "Cutting".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace VelmeTro.EficWizard
{
	public class PageEvaluate : VelmeTro.ApplicationWizard.StepPage
	{
		private LMSButton SaveButton;
		private LMSButton DiscardButton;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// True once the stack is saved or discarded, or once the save question is answered; this
		/// stops further prompts.
		/// </summary>
		private bool m_resultsStackClear;

		public PageEvaluate()
		{
			InitializeComponent();
		}

		#region Class Methods

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SaveButton = new LMSButton();
			this.DiscardButton = new LMSButton();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Size = new System.Drawing.Size(784, 477);
			// 
			// m_PanelLeft
			// 
			this.m_PanelLeft.Size = new System.Drawing.Size(336, 413);
			// 
			// panel2
			// 
			this.panel2.Size = new System.Drawing.Size(784, 413);
			// 
			// m_PanelBottom
			// 
			this.m_PanelBottom.Location = new System.Drawing.Point(0, 413);
			// 
			// m_PanelMain
			// 
			this.m_PanelMain.Size = new System.Drawing.Size(448, 413);
			// 
			// SaveButton
			// 
			this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.SaveButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.SaveButton.CausesValidation = false;
			this.SaveButton.CornerType = RoundedCorner.AllRight;
			this.SaveButton.FixAlignment = true;
			this.SaveButton.FixButtonSize = ButtonSize.Large;
			this.SaveButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SaveButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.SaveButton.LMSContextMenu = null;
			this.SaveButton.Location = new System.Drawing.Point(488, 491);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.SecondTextLine = "";
			this.SaveButton.Size = new System.Drawing.Size(135, 35);
			this.SaveButton.TabIndex = 0;
			this.SaveButton.Text = "Save image stack...";
			this.SaveButton.UseVisualStyleBackColor = false;
			this.SaveButton.Valid = false;
			this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
			// 
			// DiscardButton
			// 
			this.DiscardButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.DiscardButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.DiscardButton.CausesValidation = false;
			this.DiscardButton.CornerType = RoundedCorner.AllRight;
			this.DiscardButton.FixAlignment = true;
			this.DiscardButton.FixButtonSize = ButtonSize.Large;
			this.DiscardButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DiscardButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.DiscardButton.LMSContextMenu = null;
			this.DiscardButton.Location = new System.Drawing.Point(640, 491);
			this.DiscardButton.Name = "DiscardButton";
			this.DiscardButton.SecondTextLine = "";
			this.DiscardButton.Size = new System.Drawing.Size(135, 35);
			this.DiscardButton.TabIndex = 1;
			this.DiscardButton.Text = "Discard image stack";
			this.DiscardButton.UseVisualStyleBackColor = false;
			this.DiscardButton.Valid = false;
			this.DiscardButton.Click += new System.EventHandler(this.DiscardButton_Click);
			// 
			// PageEvaluate
			// 
			this.Controls.Add(this.DiscardButton);
			this.Controls.Add(this.SaveButton);
			this.Name = "PageEvaluate";
			this.Size = new System.Drawing.Size(800, 551);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.SaveButton, 0);
			this.Controls.SetChildIndex(this.DiscardButton, 0);
			this.Controls.SetChildIndex(this.m_Title, 0);
			this.Controls.SetChildIndex(this.m_Description, 0);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		private void ClearResults()
		{
			m_resultsStackClear = true;
		}

		public override void OnExitStep()
		{
			base.OnExitStep();
			CheckSaveNeeded();
		}

		public override void OnShowStep()
		{
			base.OnShowStep();
			// Each showing starts unsaved, so leaving will prompt again.
			m_resultsStackClear = false;
		}

		public override void OnClosing()
		{
			CheckSaveNeeded();
		}

		private void CheckSaveNeeded()
		{
			if(!m_resultsStackClear)
			{
				DialogResult res = RALVONOMessageBox.Show("Do you want to save the image stack?", "Saving Image Stack", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(res==DialogResult.Yes)
				{
					PromptToSaveStack();
				}
				// Set even after declining or a failed save, so the question comes once per
				// showing.
				ClearResults();
			}
		}

		private void PromptToSaveStack()
		{
			// get the cutting page
			PageCutting page = (PageCutting)Owner.GetNamedPage("Cutting");

			GUISubject.Commands.Command_SaveDMExperiment saveDMExpCommand = 
				new GUISubject.Commands.Command_SaveDMExperiment();
			// always ask where to save
			saveDMExpCommand.bSaveAs = true;
			// set the current ID and save
			saveDMExpCommand.ID = page.CurrentExperimentID;
			// Zero skips saving and leaves the flag unchanged.
			if(saveDMExpCommand.ID!=0)
				m_resultsStackClear = saveDMExpCommand.Do();
		}

		private void DiscardButton_Click(object sender, System.EventArgs e)
		{
			DialogResult res = RALVONOMessageBox.Show("Are you sure you want to discard the image stack and lose all the data?", "Discarding Image Stack", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
			// Cancel keeps the flag false, so leaving still prompts.
			if(res==DialogResult.OK)
			{
				ClearResults();
			}
		}

		private void SaveButton_Click(object sender, System.EventArgs e)
		{
			PromptToSaveStack();
		}

	}
}
