using System;
using System.Windows.Forms;
using System.Drawing.Imaging;

using VelmeTro.GUI;
using GUISubject;

using LASLife.Modules;
using LASLife.GUI;


using ImageConversion;

using TaldeVel;
using ImageProcessing;

using SoftwarePatterns;
using System.Diagnostics;


namespace LASLife.Process
{
	/// <summary>
	/// Summary description for ProcessControlSharpen.
	/// </summary>
	public class ProcessControlSharpen : ProcessControlWithViewer
	{
		private IObserver m_Observer;
		private SubjectNode m_ProcessControlSharpenSubject;

		private ModuleLinearFilterSettings m_ModuleLinearFilterSettings;

		private LinearFilter m_SharpenFilter = null;
		private ProcessFilterProgressAdapter m_ProgressAdapter    = null;

		public ProcessControlSharpen()
		{
			Name = "ProcessControlSharpen";

			// Create our custom subject node, filters and a progress adapter
			m_ProcessControlSharpenSubject = new SubjectNode();
			// One filter instance is reused for every preview; CreateTempResultImage copies the
			// current kernel settings into it before each run.
			m_SharpenFilter      = new LinearFilter( ELinearTransformationType.Sharpen );
			m_ProgressAdapter    = new ProcessFilterProgressAdapter( m_SharpenFilter, m_ProcessControlSharpenSubject.Progress );

			// Create our observer
			m_Observer = SubjectManager.CreateObserver( "ProcessControlSharpness" );
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
			// Changes to the kernel settings and to the selected tree element both raise
			// OnUpdateObserver, which discards the stale preview.
			m_Observer.Register( m_ProcessControlSharpenSubject.KernelFilterParameterSet );
			m_Observer.Register( ExpTreeSubjectNode.Instance.SelectedElementID );
			
			m_ModuleLinearFilterSettings = new ModuleLinearFilterSettings(m_ProcessControlSharpenSubject.KernelFilterParameterSet, Name );
			// Switches the shared linear filter settings module into sharpen mode before it is
			// handed to Initialize.
			m_ModuleLinearFilterSettings.Sharpen = true;
			
			Initialize("ID_Process_AdjustSharpness", m_ProcessControlSharpenSubject, m_ModuleLinearFilterSettings, true, true );
			// Starts disabled unless the image already selected is a 2D single channel image.
			Operational = VerifyCurrentlySelectedImage();
		}

		protected override void Dispose( bool disposing )
		{
			// The base is disposed first, then the observer is unhooked and the subject released;
			// both fields are nulled so a second Dispose skips them.
			base.Dispose( disposing );
			// Release the observer
			if ( m_Observer != null )
			{
				m_Observer.UpdateEvent -= new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}

			// Release the subject
			if ( m_ProcessControlSharpenSubject != null )
			{
				m_ProcessControlSharpenSubject.Dispose();
				m_ProcessControlSharpenSubject = null;
			}
		}

		// We can only operate on a loaded image that is 2D single channel
		protected override bool VerifyCurrentlySelectedImage()
		{
			return VerifyCurrentlySelectedImage(2, 1);
		}
		
		// checks if the image has additional requirements
		protected override bool VerifyCurrentlySelectedImage(int requiredDimensionCount, int requiredChannelCount)
		{
			bool operational = false;
			
			int selectedElementID;
			selectedElementID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
			
			// Get the currently selected image as a DMImage from the data manager
			DMImage selectedDMImage = DataManager.RetrieveImage( selectedElementID );
			if ( selectedDMImage != null )
			{
				operational = ImageProcessing.Filter.VerifyImage((IImage)selectedDMImage, requiredDimensionCount, requiredChannelCount);
			}
			return operational;
		}

		// Create the image
		protected override DMImage CreateTempResultImage()
		{
			// The entry holds the parameters typed as KernelFilter.ParameterSet; if the stored
			// object is another type the cast yields null.
			m_SharpenFilter.Parameters = m_ProcessControlSharpenSubject.KernelFilterParameterSet.Get() as KernelFilter.ParameterSet;
			return CreateTempResultImage( m_SharpenFilter );
		}

		// Cancel
		protected override void Cancel()
		{
			// Cancel processing
			m_SharpenFilter.StopExecution = true;
		}

		protected override void Reset()
		{
			// Reset stores a fresh default parameter set with the Box_3 kernel shape set in
			// InitializeEntries, and forces a subject update so the module and preview refresh.
			KernelFilter.ParameterSet resetParameters = new KernelFilter.ParameterSet();
			resetParameters.KernelShape = EKernelShape.Box_3;
			m_ProcessControlSharpenSubject.KernelFilterParameterSet.Set( resetParameters );
			SubjectManager.Update();
		}
		
		// Apply
		protected override void Apply()
		{
			Apply( "ID_ImageSuffix_Sharpen" );
		}


		// Update Observer
		private void OnUpdateObserver( object sender, System.EventArgs e ) 
		{
			// A new selection invalidates the preview and re-checks whether the image is usable; a
			// parameter change only invalidates the preview.
			if ( m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID) )
			{
				ResetTempResultImage();
				Operational = VerifyCurrentlySelectedImage();
			}
			if ( m_Observer.HasEntryChanged(m_ProcessControlSharpenSubject.KernelFilterParameterSet) )
			{
				ResetTempResultImage();
			}
		}


		// Subject definition
		public class SubjectNode : LASLife.Process.ProcessControl.SubjectNode
		{
			public ITSubjectEntry<KernelFilter.ParameterSet> KernelFilterParameterSet;
			
			public SubjectNode() : base("ProcessControlSharpen")
			{
				InitializeEntries();
			}
			private void InitializeEntries()
			{
				KernelFilter.ParameterSet params_ = new KernelFilter.ParameterSet();
				// The initial kernel is the 3 box shape.
				params_.KernelShape = EKernelShape.Box_3;
				KernelFilterParameterSet = m_Subject.CreateEntry( "KernelFilterParameterSet", params_ );
			}
		}		
	}
}
