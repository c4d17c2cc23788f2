/*
 * Provides the process control for the post-process step of the wizard. Its constructor builds a
 * subject node with two baseline entries, the ModuleWPSPostProcess settings panel and an observer.
 * It then hands the subject and the panel to the base class through Initialize. Finally it gives
 * the panel the viewer's input element ID entry, so merges started from the panel report their
 * result image through that entry.
 */
using System;
using System.Windows.Forms;

using SoftwarePatterns;

using VelmeTro.GUI;

namespace LASLife.WPSWizard
{
	/// <summary>
	/// Control to manage the process controls
	/// </summary>
	public class ProcessControlPostProcess : LASLife.Process.ProcessControlWithSingleViewer
	{
		/// <summary>
		/// Subject node named "ProcessControlPostProcess" that holds two entries, created with the
		/// defaults false and 0.
		/// </summary>
		public class SubjectNode : LASLife.Process.ProcessControl.SubjectNode
		{
			public ITSubjectEntry<bool> IncreaseDynamics;
			public ITSubjectEntry<int> RequiredCorrection;

			public SubjectNode() : base("ProcessControlPostProcess")
			{
				InitializeEntries(); 
			}
			// ctor

			// initialize Subject Entries
			private void InitializeEntries()
			{
				IncreaseDynamics = m_Subject.CreateEntry("BaselineIncreaseDynamics", false);
				RequiredCorrection = m_Subject.CreateEntry("BaselineRequiredCorrection", 0);
			}
			// InitializeEntries
		}
		// SubjectNode

	
		#region member
	
		//Subject manager
		#region Operator

		private SoftwarePatterns.IObserver m_Observer = null;

		private ModuleWPSPostProcess m_ModuleWPSpostSettings = null;

		private SubjectNode m_PostProcessSubject;

		#endregion
		#endregion 

		/// <summary>
		/// Exposes the single viewer's input element ID entry, which the panel receives as its
		/// result entry.
		/// </summary>
		public ITSubjectEntry<int> CurrentImageID
		{
			get {return this.m_ViewerSubject.InputElementID;}
		}

		public ProcessControlPostProcess()
		{
			Name = "ProcessControlPostProcess";

			m_PostProcessSubject =  new SubjectNode();

			m_ModuleWPSpostSettings = new ModuleWPSPostProcess();

			m_Observer = SubjectManager.CreateObserver("ProcessControlPostProcess");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			//initialize ProcessControl
			base.Initialize("ID_WPS_POST_PROCESS", this.m_PostProcessSubject, m_ModuleWPSpostSettings, true, true);

			// This assignment runs after base.Initialize, and CurrentImageID reads
			// m_ViewerSubject.
			m_ModuleWPSpostSettings.CurrentPreviewImageID = CurrentImageID;
		}
		// ctor

		protected override void Dispose(bool disposing) 
		{
			// Base disposal runs first. The observer is then unhooked, disposed and cleared, so a
			// repeated Dispose call skips it.
			base.Dispose( disposing ); 

			//my Observer
			if (m_Observer != null)
			{
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
		}
		// Dispose

		#region ProcesscontrolWithSingleViewer
		protected override bool VerifyCurrentlySelectedImage()
		{
			return (false);
		}
		// VerifyCurrentlySelectedImage

		protected override  TaldeVel.DMImage CreateTempResultImage()
		{
			return null;
		}
		// CreateTempResultImage

		protected override  void Cancel()
		{
		}
		// Cancel

		protected override  void Reset()
		{
		}
		// Reset

		protected override  void Apply()
		{
		}
		// Apply 
		#endregion


		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
		
		}
		// OnUpdateObserver

	}
	// ProcessControlPostProcess
}
// namespace LASLife.WPSWizard
