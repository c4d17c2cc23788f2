/*
 * Runs a normalized Laplace linear filter as a high-pass step on the image selected in the
 * experiment tree. The settings live in a subject entry that is edited through the linear filter
 * settings module. The filter reads that entry each time a temporary result is built. An observer
 * clears the cached result whenever the selection or the settings change.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using VelmeTro.GUI;
using ImageConversion;
using ImageProcessing;
using TaldeVel;

using LASLife.Modules;
using ResLibrary;
using SoftwarePatterns;
using GUISubject;

namespace LASLife.Process
{
	public class ProcessControlHighPass : ProcessControlWithViewer
	{
		public class SubjectNode : ProcessControl.SubjectNode
		{
			
			/// <summary>
			/// Filter settings shared by this control, the settings module and the observer; the
			/// module writes it and CreateTempResultImage reads it.
			/// </summary>
			public ITSubjectEntry<KernelFilter.ParameterSet> KernelFilterParameterSet;

			public SubjectNode():base("ProcessControlHighPass")
			{
				InitializeEntries();
			}

			private void InitializeEntries()
			{
				// Settings for filters
				KernelFilter.ParameterSet parameterSet = new KernelFilter.ParameterSet();
				// The user kernel shape is the default at creation and after Reset.
				parameterSet.KernelShape = EKernelShape.User;
				KernelFilterParameterSet = m_Subject.CreateEntry<KernelFilter.ParameterSet>("KernelFilterParameterSet", parameterSet);
			}
		}


		private IObserver m_Observer;
		private SubjectNode m_ProcessControlHighPassSubject;

		private ModuleLinearFilterSettings m_ModuleLinearFilterSettings;

		private LinearFilter m_HighPassFilter;
		private ProcessFilterProgressAdapter m_ProgressAdapter;

		public ProcessControlHighPass()
		{
			Name = "ProcessControlHighPass";
			
			// The subject must exist before the progress adapter, observer and module, since each
			// is given one of its entries.
			m_ProcessControlHighPassSubject = new SubjectNode();

			// Set up Image processing algorithm
			m_HighPassFilter = new LinearFilter(ELinearTransformationType.LaPlaceNormalized);
			// Routes the filter's progress into the subject's Progress entry.
			m_ProgressAdapter = new ProcessFilterProgressAdapter(m_HighPassFilter, m_ProcessControlHighPassSubject.Progress);
	
			// Set up observer
			m_Observer = SubjectManager.CreateObserver("ProcessControlHighPass");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);	
			m_Observer.Register(m_ProcessControlHighPassSubject.KernelFilterParameterSet);
			m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

			m_ModuleLinearFilterSettings = new ModuleLinearFilterSettings(
				m_ProcessControlHighPassSubject.KernelFilterParameterSet, this.Name);

			// The subject and module are handed to the shared process-control setup.
			Initialize("ID_Process_HighPass", m_ProcessControlHighPassSubject, m_ModuleLinearFilterSettings,
				true, /* Switching to DoubleViewer is OK */ true);

			// The control starts enabled only if the current selection already passes the image
			// check.
			Operational = VerifyCurrentlySelectedImage();
		}

		protected override void Dispose( bool disposing )
		{
			// The base class is disposed first; the observer is unhooked and the subject released
			// afterwards, and each is nulled so a repeated call skips it.
			base.Dispose(disposing);

			if(m_Observer != null)
			{
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);	
				m_Observer.Dispose();
				m_Observer = null;
			}

			if(m_ProcessControlHighPassSubject != null)
			{
				m_ProcessControlHighPassSubject.Dispose();
				m_ProcessControlHighPassSubject = null;
			}
		}

		protected override bool VerifyCurrentlySelectedImage()
		{
			// Asks the shared check for a two-dimensional image with one channel.
			return VerifyCurrentlySelectedImage(2, /* RequiredChannelCount */ 1);
		}

		protected override DMImage CreateTempResultImage()
		{
			// The current settings are copied into the filter just before every run, so a preview
			// always reflects the latest edits.
			m_HighPassFilter.Parameters = m_ProcessControlHighPassSubject.KernelFilterParameterSet.Get();
			return CreateTempResultImage(m_HighPassFilter);
		}

		protected override void Cancel()
		{
			// Only raises the filter's stop flag; the running filter has to notice it.
			m_HighPassFilter.StopExecution = true;
		}

		protected override void Reset()
		{
			KernelFilter.ParameterSet resetParameters = new KernelFilter.ParameterSet();
			resetParameters.KernelShape = EKernelShape.User;
			// Restores the same defaults InitializeEntries creates: a fresh parameter set with the
			// user kernel shape, so the settings module returns to its creation state.
			m_ProcessControlHighPassSubject.KernelFilterParameterSet.Set(resetParameters);
			// Propagates the reset; the observer watches this entry and will clear the cached
			// result.
			SubjectManager.Update();
		}

		protected override void Apply()
		{
			Apply("ID_ImageSuffix_HighPass");
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// A new selection invalidates the cached result and may change whether the control can
			// run at all.
			if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
			{
				ResetTempResultImage();
				Operational = VerifyCurrentlySelectedImage();
			}

			// A settings change only invalidates the cached result; operability does not depend on
			// the kernel settings.
			if (m_Observer.HasEntryChanged(m_ProcessControlHighPassSubject.KernelFilterParameterSet))
			{						
				ResetTempResultImage();
			}
		}
	}
}
