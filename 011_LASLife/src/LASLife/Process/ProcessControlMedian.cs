using System;
using System.Windows.Forms;

using VelmeTro;
using VelmeTro.GUI;

using SoftwarePatterns;

using GUISubject.SubjectNodes;
using GUISubject;
using LASLife.Modules;

namespace LASLife.Process
{
	/// <summary>
	/// The ProcessControlMedian class implements the Control Structure for the Median Filter Operation
	/// </summary>
	public class ProcessControlMedian : ProcessControlWithViewer
	{
        // member declarations
        SoftwarePatterns.IObserver m_Observer = null;

		/// <summary>
		/// The global subject node containing all entries related to this control.
		/// </summary>
		public class SubjectNode : ProcessControl.SubjectNode
		{
			/// <summary>
			/// Public entry. The Median Filter parameter set.
			/// Filter size, use channels, output mode
			/// </summary>
			public SoftwarePatterns.ITSubjectEntry
				<ImageProcessing.KernelFilter.ParameterSet> KernelFilterParameterSet = null;

			/// <summary>
			/// Constructor. Initializes entries of the subnode
			/// </summary>
            public SubjectNode()
                : base("ProcessControlMedian")
            {
                // Entries exist before the owning control registers its observer on them.
                this.InitializeEntries();
			}

			/// <summary>
			/// Initialize subject node entries
			/// </summary>
			private void InitializeEntries()
			{
				// Starts from the default parameter set. Reset publishes a fresh default set in
				// the same way.
				this.KernelFilterParameterSet = m_Subject.CreateEntry<ImageProcessing.KernelFilter.ParameterSet>
                    ("KernelFilterParameterSet", new ImageProcessing.KernelFilter.ParameterSet());
			}
		}
		/// <summary>
		/// Owned by this control and disposed in Dispose.
		/// </summary>
		private ProcessControlMedian.SubjectNode m_ProcessControlMedianSubject = null;
		
		// GUI module
		private LASLife.Modules.ModuleKernelFilterSettings m_ModuleKernelFilterSettings = null;

		// member components
		private ImageProcessing.MorphologicalFilter m_MedianFilter = null;
		private ProcessFilterProgressAdapter m_ProgressAdapter = null;


		//############################
		// construction / destruction
		//############################
		/// <summary>
		/// Constructor
		/// </summary>
		public ProcessControlMedian() : base()
		{
            // Unlike the threshold panel, construction loads no per-image parameters and sends no
            // initial update. Only Operational is set.
            this.Name = "ProcessControlMedian";

			// create subject node
			m_ProcessControlMedianSubject = new SubjectNode();

			// create the filter interface
            m_MedianFilter = new ImageProcessing.MorphologicalFilter(ImageProcessing.EMorphTransformationType.EMorphMedian);
            // create progress adapter
            m_ProgressAdapter = new ProcessFilterProgressAdapter(m_MedianFilter, m_ProcessControlMedianSubject.Progress);

			// create observer and register subscriptions
			m_Observer = SubjectManager.CreateObserver("ProcessControlMedian");
			// Changes to the kernel parameters or to the selected element reach OnUpdateObserver.
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);
			m_Observer.Register(m_ProcessControlMedianSubject.KernelFilterParameterSet);
			m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

			// create filter settings control panel
            m_ModuleKernelFilterSettings = new ModuleKernelFilterSettings(m_ProcessControlMedianSubject.KernelFilterParameterSet);

			// invoke base class initializations
            base.Initialize("ID_Process_Median",
				            m_ProcessControlMedianSubject,
				            m_ModuleKernelFilterSettings,
				            true,true);

			// check if the current parameters are valid for median filtering
            base.Operational = this.VerifyCurrentlySelectedImage();
			

		}

		/// <summary>
		/// Dispose allocated resources
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// invoke base class cleanup
			base.Dispose (disposing);

			// unregister observer & release
			if (m_Observer != null)
			{
				// Detach the handler before disposing the observer so no further update event
				// reaches this control.
				m_Observer.UpdateEvent -= new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}

			// dispose the subject node
			if (m_ProcessControlMedianSubject != null)
			{
				// Setting the field to null makes a second Dispose call skip this block.
				m_ProcessControlMedianSubject.Dispose();
				m_ProcessControlMedianSubject = null;
			}
		}
		//############################
		// *ProcessControl interface
		//############################

		/// <summary>
		/// Verify the currently active image (main viewer) for an allowed dimension/channel count
		/// </summary>
		/// <returns>True - if succesfully converted into an allowed format, false otherwise.</returns>
		protected override bool VerifyCurrentlySelectedImage()
		{
            // Requires two dimensions and one channel, as the threshold and correlation panels do.
            return VerifyCurrentlySelectedImage(2,1);
		}

		/// <summary>
		/// Create temporary result image
		/// </summary>
		/// <returns></returns>
		protected override TaldeVel.DMImage CreateTempResultImage()
		{
			// Update the filter with Parameters from gui
			m_MedianFilter.Parameters = m_ProcessControlMedianSubject.KernelFilterParameterSet.Get();

			// invoke base class implementation
			return CreateTempResultImage(m_MedianFilter);
		}	

		/// <summary>
		/// Cancel currently active executions
		/// </summary>
		protected override void Cancel()
		{
            // stop any currently ongoing processes
    		m_MedianFilter.StopExecution = true;
		}
		/// <summary>
		/// Resets custom parameters to default values.
		/// </summary>
		protected override void Reset()
		{
            // Reset the filtersettings. Change in Subject causes update in module.
            m_ProcessControlMedianSubject.KernelFilterParameterSet.Set(new ImageProcessing.KernelFilter.ParameterSet());

			// update the viewers
			this.ResetTempResultImage();

            // update all nodes
            SoftwarePatterns.SubjectManager.Update();
			
		}

		/// <summary>
		/// Applies custom parameters for median filtering
		/// </summary>
		protected override void Apply()
		{
            // save new image in datamanager
			Apply("ID_ImageSuffix_Median");
		}

		// routine to handle update events
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
            // if currently selected image ID has changed, react
			if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID)) 
			{
				// update viewers and spinners
                this.ResetTempResultImage();

				// check if image changed
				base.Operational = this.VerifyCurrentlySelectedImage();
			}

            // A parameter edit only drops the preview. Verification runs again only when the
            // selection changes.
            if (m_Observer.HasEntryChanged(m_ProcessControlMedianSubject.KernelFilterParameterSet))
            {
                // update viewers and spinners
                this.ResetTempResultImage();
            }
        }
	}
}
