using System;
using System.Diagnostics;
using System.Windows.Forms;
using SoftwarePatterns;
using VelmeTro.GUI;

using VelmeTro;
using TaldeVel;

using GUISubject;

using LASLife.Modules;
using LASLife.GUI;

namespace LASLife.Process
{
	/// <summary>
	/// Tool that merges tiled images into one mosaic, with preview, apply and cancel.
	/// </summary>
	public class ProcessControlMosaicMerge : ProcessControlWithSingleViewer
    {
		#region Class SubjectNode
		public class SubjectNode : ProcessControl.SubjectNode
		{
			public ITSubjectEntry<int>					MosaicMergeModuleSize;
			#region Constructor / Init

			public SubjectNode() : base("ProcessControlMosaicMerge")
			{
				// Create my specific Entries
				InitializeEntries();
			}

			private void InitializeEntries()
			{
				MosaicMergeModuleSize							= m_Subject.CreateEntry<int>("MosaicMergeModuleSize", 0);
			}

			#endregion
		}

		#endregion

		#region Fields

		private		IObserver				m_Observer;
		private		ModuleMosaicMerge		m_ModuleMosaicMergeSettings;
		
		/// <summary>
		/// Must exist before the observer registers its entries and before Initialize receives it.
		/// </summary>
		private		SubjectNode				m_MosaicMergeSubject;

		private		bool					m_PreviewRunning;
		private		bool					m_MergingRunning;
		private		bool					m_WPSpostProcessTool;
		#endregion Fields

		#region Propeties
		public SoftwarePatterns.ITSubjectEntry<int> CurrentImageID
		{
			get 
			{
				return ((Viewer.ViewerControl.SubjectNode)m_ViewerSubject).InputElementID;
			}
		}
		#endregion

		public ProcessControlMosaicMerge(bool WPSPostProcess)
		{
			this.Name = "ProcessControlMosaicMerge";

			// Create the Subject
			m_MosaicMergeSubject					= new SubjectNode();

			// Remember if Tool should be started in the WPS postprocess daemon.
			m_WPSpostProcessTool = WPSPostProcess;

			// Create observer, which listens on changes
			m_Observer								= SubjectManager.CreateObserver("ProcessControlMosaicMerge");
			m_Observer.UpdateEvent					+= new ObserverUpdateHandler(OnUpdateObserver);

			// Register Observer at MosaicMerge Subject
			m_Observer.Register(m_MosaicMergeSubject.MosaicMergeModuleSize);

			// Register Observer at GUI Subject
			m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
			m_Observer.Register(GUISubjectNode.Instance.Progress);

			// Created before Initialize because the base class may call overrides that use this
			// module.
			m_ModuleMosaicMergeSettings = new ModuleMosaicMerge(m_WPSpostProcessTool, this.m_MosaicMergeSubject.MosaicMergeModuleSize);

			// Initialize-Method of base class has to be called at the end
			// because it can call functions overwritten in that class
			// which is only allowed at the moment when these class
			// can rely on fully initialized member vars. Otherwise 
			// we run into trouble.
			Initialize("ID_Process_MosaicMerge",
						m_MosaicMergeSubject,
						m_ModuleMosaicMergeSettings,
						Viewer.EViewerControlSingleFlags.eNone,
						true, true, false);

			// Set after Initialize, which sets up the viewer subject that CurrentImageID reads.
			this.m_ModuleMosaicMergeSettings.CurrentPreviewImageID = CurrentImageID;
		
			SetButtonsState(true);
		}

		// Free the used ressources
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (m_Observer != null)
			{
				m_Observer.UpdateEvent		-= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer					= null;
			}
		}

		#region Overrides
		protected override bool VerifyCurrentlySelectedImage()
		{
			// not used
			return false;
		}

		// not used!
		protected override DMImage CreateTempResultImage()
		{
			return null;
		}

		/// <summary>
		/// Clears both running flags so SetButtonsState no longer forces the cancel state.
		/// </summary>
		protected override void Cancel()
		{
			m_ModuleMosaicMergeSettings.Stop();
			m_PreviewRunning	= false;
			m_MergingRunning	= false;
		}

		protected override void Reset()
		{
			m_ModuleMosaicMergeSettings.PresetControls();
		}

		#region Apply and Preview
	
		protected override void Apply()
		{
			// In the WPS post-process daemon, neither apply nor preview runs here.
			if (!m_WPSpostProcessTool)
			{
				// Set before SetButtonsState so Apply stays enabled and shows Cancel while merging
				// runs.
				m_MergingRunning			= true;
				m_MosaicMergeSubject.Progress.Set(0.0);
				SoftwarePatterns.SubjectManager.Update(m_Observer);
				
				SetButtonsState(false);
				// Runs synchronously; progress is forced to 1.0 afterward in case the merge
				// stopped short of it.
				m_ModuleMosaicMergeSettings.Merge(false);
				// Making sure everything is done
				m_MosaicMergeSubject.Progress.Set(1.0);

				m_MergingRunning			= false;
				SetButtonsState(true);
			}
		}

		protected override void Preview()
		{
			if (!m_WPSpostProcessTool)
			{
				m_PreviewRunning			= true;
				m_MosaicMergeSubject.Progress.Set(0.0);
				SoftwarePatterns.SubjectManager.Update(m_Observer);

				SetButtonsState(false);
				m_ModuleMosaicMergeSettings.Merge(true);
				// Making sure everything is done
				m_MosaicMergeSubject.Progress.Set(1.0);

				m_PreviewRunning	= false;
				SetButtonsState(true);
				m_MosaicMergeSubject.ChangeButtons.ShowCancelOnPreviewBtn.Set(false);
				SoftwarePatterns.SubjectManager.Update(m_Observer);

			}
		}
		#endregion

		#endregion

		#region GUI Events and Updates

		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			// Observer changes are acted on only while this control is visible.
			if (Visible && m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
			{
				SetButtonsState(true);
			}
			if (Visible && m_Observer.HasEntryChanged(GUISubjectNode.Instance.Progress))
			{
				PerformAdditionalCancelTest();
			}
			if (Visible && m_Observer.HasEntryChanged(m_MosaicMergeSubject.MosaicMergeModuleSize))
			{
				// In this way we guarantee that everytime a new module is rearranged
				RearrangeChildControls();
			}
			
		}

		/// <summary>
		/// Reset follows the argument directly; Apply and Preview are also turned off when the
		/// module forbids it, but stay on while their own operation runs so they can act as Cancel.
		/// </summary>
		private void SetButtonsState(bool bEnable)
		{
			m_MosaicMergeSubject.ChangeButtons.ResetEnabled.Set(bEnable);
			bEnable = (m_ModuleMosaicMergeSettings.MayButtonsBeEnabled())?bEnable:false;
			m_MosaicMergeSubject.ChangeButtons.ApplyEnabled.Set(m_MergingRunning?true:bEnable);
			m_MosaicMergeSubject.ChangeButtons.PreviewEnabled.Set(m_PreviewRunning?true:bEnable);
			m_MosaicMergeSubject.ChangeButtons.ShowCancelOnApplyBtn.Set(m_MergingRunning?true:false);
			m_MosaicMergeSubject.ChangeButtons.ShowCancelOnPreviewBtn.Set(m_PreviewRunning?true:false);
			SoftwarePatterns.SubjectManager.Update(m_Observer);
		}

		#endregion Event and Update
	}
}
