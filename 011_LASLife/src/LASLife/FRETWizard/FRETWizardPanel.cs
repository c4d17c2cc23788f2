using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using HWServerConnection;
using BRABETIX;
using VelmeTro.ApplicationWizard;

namespace LASLife.FRETWizard
{
	/// <summary>
	/// FRETWizardPanel hosts the FRET wizard: acceptor photobleaching (FRET AB) or sensitized
	/// emission (FRET SE). As in the FRAP wizard the server owns the step: a step change asks the
	/// server to activate the definition step, and the page follows the server's current step.
	/// </summary>
	public class FRETWizardPanel : System.Windows.Forms.Panel
	{
		#region Members
		private IObserver m_Observer;
		private RALVONOWizardControl m_Wizard;
		private IDisposable m_Logic;
		private bool m_bSensitizedEmission;
		#endregion Members

		#region Construction
		/// <summary>
		/// The FRET SE wizard when SensitizedEmission is set, else the FRET AB wizard.
		/// </summary>
		public FRETWizardPanel(bool SensitizedEmission)
		{
			m_bSensitizedEmission = SensitizedEmission;
			m_Observer = SubjectManager.CreateObserver("FRETWizardPanel");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(CurrentStep);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);

			BackColor = Color.WhiteSmoke;
			m_Wizard = new RALVONOWizardControl();
			m_Wizard.Dock = DockStyle.Fill;
			Controls.Add(m_Wizard);
			m_Wizard.WizardClosing += new CancelEventHandler(Wizard_WizardClosing);
			m_Wizard.StepChanging += new CancelEventHandler(m_Wizard_StepChanging);

			if (m_bSensitizedEmission)
			{
				m_Wizard.Title = "FRET SE";
				m_Wizard.OverViewPageTitle = "FRET SE";
				m_Wizard.OverViewPageDescription = "Fluorescence Resonance Energy Transfer by sensitized emission: image donor, FRET and acceptor, correct the crosstalk and calculate the efficiency";
				AddPage(new PageFRETSESetup(), "Setup", "Adjust the donor, FRET and acceptor settings.", "Calibration", "FRET_SE_Step1");
				AddPage(new PageFRETSECorrections(), "Calibration", "Acquire the correction images.", "Evaluation", "FRET_SE_Step2");
				AddPage(new PageFRETSECorrectionFactors(), "Evaluation", "Calculate the correction factors and the FRET efficiency.", "Close", "FRET_SE_Step3");
				m_Logic = new FRET_SE_Logic();
			}
			else
			{
				m_Wizard.Title = "FRET AB";
				m_Wizard.OverViewPageTitle = "FRET AB";
				m_Wizard.OverViewPageDescription = "Fluorescence Resonance Energy Transfer by acceptor photobleaching: image donor and acceptor before and after bleaching the acceptor";
				AddPage(new PageFRETABSetup(), "Setup", "Adjust the donor and acceptor settings.", "Bleach", "FRET_AB_Step1");
				AddPage(new PageFRETABBleach(), "Bleach", "Define the bleach region and run the experiment.", "Close", "FRET_AB_Step2");
				m_Logic = new FRET_AB_Logic();
			}
			m_Wizard.FirstStep = "Setup";
			m_Wizard.EnableAllSteps(true);

			// Shows the step the server is in, so reopening the wizard resumes where the
			// experiment stands; the update applies the scan state lock from the start.
			ShowStep(CurrentStep.Value);
			m_Observer.Update();
		}

		private void AddPage(StepPage Page, string StepTitle, string Description, string NextStep, string OverviewImage)
		{
			Page.StepTitle = StepTitle;
			Page.OverviewTitle = StepTitle + ":";
			Page.Title = StepTitle;
			Page.OverviewDescription = Description;
			Page.Description = Description;
			Page.NextStep = NextStep;
			Page.StepNumber = m_Wizard.Pages.Count + 1;
			Page.Size = new Size(Width, Height - 70);
			Page.Dock = DockStyle.Fill;
			Page.OverviewImage = ResLibrary.ResObj.Instance.GetBitmap(OverviewImage);
			m_Wizard.AddPage(Page);
		}

		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			if (disposing && m_Logic != null)
			{
				m_Logic.Dispose();
				m_Logic = null;
			}
			base.Dispose(disposing);
		}
		#endregion Construction

		#region Steps
		private ITSubjectEntryReadOnly<int> CurrentStep
		{
			get
			{
				return m_bSensitizedEmission ? ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step : ServerStateNode_Root.Instance.Acquire.FRET_AB.CurrentFRET_AB_Step;
			}
		}

		/// <summary>
		/// The page of a server step: FRET AB shows donor and acceptor on Setup, bleach to
		/// evaluation on Bleach; FRET SE shows donor to acceptor on Setup, correction and the
		/// search for positions on Calibration, from the correction factors on Evaluation.
		/// </summary>
		private string PageOfStep(int Step)
		{
			if (Step <= 1 || (!m_bSensitizedEmission && Step > (int)EFRET_ABStep.eFRET_ABStepEvaluation))
				return "Overview";
			if (!m_bSensitizedEmission)
				return (Step < (int)EFRET_ABStep.eFRET_ABStepBleach) ? "Setup" : "Bleach";
			if (Step < (int)EFRET_SEStep.eFRET_SEStepCorrection)
				return "Setup";
			return (Step < (int)EFRET_SEStep.eFRET_SEStepCorrectionFactors) ? "Calibration" : "Evaluation";
		}

		/// <summary>
		/// The first server step of a page.
		/// </summary>
		private int StepOfPage(string Page)
		{
			switch (Page)
			{
				case "Setup":
					return m_bSensitizedEmission ? (int)EFRET_SEStep.eFRET_SEStepDonor : (int)EFRET_ABStep.eFRET_ABStepDonor;
				case "Bleach":
					return (int)EFRET_ABStep.eFRET_ABStepBleach;
				case "Calibration":
					return (int)EFRET_SEStep.eFRET_SEStepCorrection;
				case "Evaluation":
					return (int)EFRET_SEStep.eFRET_SEStepCorrectionFactors;
				default:
					return (int)EFRET_SEStep.eFRET_SEStepOverview;
			}
		}

		/// <summary>
		/// Shows the page of the server step and enables the steps the server allows now.
		/// </summary>
		private void ShowStep(int Step)
		{
			m_Wizard.ShowStep(PageOfStep(Step));
			EnableSteps((EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Value == EScanState.eScanIdle);
		}

		/// <summary>
		/// While the scanner is not idle no step is open and the wizard cannot be closed.
		/// </summary>
		private void EnableSteps(bool bIdle)
		{
			m_Wizard.EnableStep("Overview", bIdle);
			if (m_bSensitizedEmission)
			{
				ServerStateNode_FRET_SE SE = ServerStateNode_Root.Instance.Acquire.FRET_SE;
				m_Wizard.EnableStep("Setup", bIdle && SE.CanDoStepDonor.Value);
				m_Wizard.EnableStep("Calibration", bIdle && SE.CanDoStepCorrection.Value);
				m_Wizard.EnableStep("Evaluation", bIdle && SE.CanDoStepCorrectionFactors.Value);
			}
			else
			{
				ServerStateNode_FRET_AB AB = ServerStateNode_Root.Instance.Acquire.FRET_AB;
				m_Wizard.EnableStep("Setup", bIdle && (AB.CanDoDonor.Value || AB.CanDoAcceptor.Value));
				m_Wizard.EnableStep("Bleach", bIdle && AB.CanDoBleach.Value);
			}
			m_Wizard.DisableCloseStep(!bIdle);
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(CurrentStep))
			{
				ShowStep(CurrentStep.Value);
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
			{
				EnableSteps((EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Value == EScanState.eScanIdle);
			}
		}

		/// <summary>
		/// The wizard never switches pages itself: the server is asked for the page's step, and
		/// the page changes when the server reports it.
		/// </summary>
		private void m_Wizard_StepChanging(object sender, CancelEventArgs e)
		{
			CancelStepChangeMessageArgs args = e as CancelStepChangeMessageArgs;
			e.Cancel = true;
			uint BlockID = ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Value;
			if (m_bSensitizedEmission)
			{
				new Command_ATL_FRET_SE_ActivateDefinitionStep() { BlockID = BlockID, Step = StepOfPage(args.NextStepName) }.Do();
			}
			else
			{
				new Command_ATL_FRET_AB_ActivateDefinitionStep() { BlockID = BlockID, Step = StepOfPage(args.NextStepName) }.Do();
			}
		}

		/// <summary>
		/// Closing frees the main frame and the blocked modules, then tells the server to leave
		/// the wizard.
		/// </summary>
		private void Wizard_WizardClosing(object sender, CancelEventArgs e)
		{
			GUISubject.GUISubjectNode.Instance.DisableMainFrame.Set(false);
			GUISubject.GUISubjectNode.Instance.NotAvailableModules.Set(new ArrayList());
			if (m_bSensitizedEmission)
			{
				GUISubject.GUISubjectNode.Instance.IsFRETSEwizard.Set(false);
				SubjectManager.Update();
				new Command_ActivateFRET_SE_Wizard() { bActivate = false }.Do();
			}
			else
			{
				GUISubject.GUISubjectNode.Instance.IsFRETABwizard.Set(false);
				SubjectManager.Update();
				new Command_ActivateFRET_AB_Wizard() { bActivate = false }.Do();
			}
		}
		#endregion Steps
	}
}
