/*
 * Extends the STED shutter module with a link label that opens a laser dialog. CreateControls
 * builds the shutter toggle and then the label, which is visible only when the MP laser flag is
 * set and STED is active; clicking it disables the label until the dialog closes.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using SoftwarePatterns;
using GUISubject;
using HWServerConnection;
using VelmeTro;
using VelmeTro.GUI;
using BRABETIX;

using MacroInterface;

namespace LASLife.Modules
{
	public class ModuleAOTF_STEDMP : ModuleAOTF_STED
	{
		//constructors--------------------
		public ModuleAOTF_STEDMP(ELightSourceQualifier LSType): base(LSType)
		{
		}

		protected override void CreateControls()
		{
			CreateActiveStateInfoControls();
			CreateLabel();			
		}

		protected void CreateLabel()
		{
			// Created once; later calls keep the existing label.
			if (m_LLabelLaser == null)
			{
				bool bIsSTEDActive = (bool)(ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive.Get());

				this.m_LLabelLaser = new LMSLinkLabel();
				this.m_LLabelLaser.Name = "STED_LASER";
				this.m_LLabelLaser.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
				this.m_LLabelLaser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this.m_LLabelLaser.AutoSize = true;
				this.m_LLabelLaser.Text = "STED Laser";
				this.m_LLabelLaser.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_LLabelLaser_LinkClicked);
				// Visibility is fixed at creation from m_bMPlaser as left by the last CheckLasers
				// call.
				this.m_LLabelLaser.Visible = (this.m_bMPlaser) && (bIsSTEDActive);
				Controls.Add(this.m_LLabelLaser);
			}
		}

		protected void m_LLabelLaser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ModuleLaserMPdialog dlglaserMP = new ModuleLaserMPdialog(50);
			dlglaserMP.TopMost = true;
			dlglaserMP.Show();
			m_LLabelLaser.Enabled = false;
			// Re-enabling on close allows only one dialog to be opened from the label at a time.
			dlglaserMP.Closing+=new CancelEventHandler(DlglaserMP_Closing);
			SubjectManager.Update();
		}
		
		private void DlglaserMP_Closing(object sender, CancelEventArgs e)
		{
			// The null check guards a close that happens after the label is gone.
			if (m_LLabelLaser != null)
				m_LLabelLaser.Enabled = true;
		}


	}
}
