using System;
using System.Windows.Forms;

using VelmeTro;
using VelmeTro.GUI;
using TaldeVel;

using SoftwarePatterns;

using GUISubject.SubjectNodes;
using GUISubject;
using LASLife.Modules;
using DoubleViewerSubjectNode = LASLife.Viewer.ViewerControlDouble.SubjectNode;

namespace LASLife.Process
{
	/// <summary>
	/// The ProcessControlCorrelation class implements the Control Structure for the Correlation Operation
	/// </summary>
	public class ProcessControlCorrelation : ProcessControlWithViewer
	{
		//############################
		// private data
		//############################

		// member declarations
		SoftwarePatterns.IObserver m_Observer = null;

		/// <summary>
		/// The global subject node containing all entries related to this control.
		/// </summary>
		public class SubjectNode : ProcessControl.SubjectNode
		{

			/// <summary>
			/// Public entry. The Correlation Filter parameter set.
			/// </summary>
			public SoftwarePatterns.ITSubjectEntry
				<ImageProcessing.CorrelationFilter.ParameterSet> CorrelationFilterParameterSet = null;

			/// <summary>
			/// Public entry. The image definition of the currently selected image.
			/// </summary>
			public SoftwarePatterns.ITSubjectEntry<ImageDefinition> CorrelationImageDefn = null;
 
			/// <summary>
			/// This refers to the shared DoubleViewerSubjectNode instance, not an entry owned by
			/// this node. Its ActiveChannels entry is handed to the settings module.
			/// </summary>
			public DoubleViewerSubjectNode Dimensions = DoubleViewerSubjectNode.Instance;

			/// <summary>
			/// Constructor. Initializes entries of the subnode
			/// </summary>
			public SubjectNode() : base("ProcessControlCorrelation")
			{
				// Entries exist before the owning control registers its observer or builds the
				// settings module.
				this.InitializeEntries();
			}

			/// <summary>
			/// Initialize subject node entries
			/// </summary>
			private void InitializeEntries()
			{
				// correlation filter parameters
				ImageProcessing.CorrelationFilter.ParameterSet newParams = new ImageProcessing.CorrelationFilter.ParameterSet();
				// Starts empty. SwitchToImage replaces it with one zeroed entry per channel.
				this.CorrelationFilterParameterSet = m_Subject.CreateEntry<ImageProcessing.CorrelationFilter.ParameterSet>
					("CorrelationFilterParameterSet", newParams);

				// current image definition
				ImageDefinition blankImageDefn = new ImageDefinition();
				// Not registered with the observer, so setting it alone does not raise
				// OnUpdateObserver here.
				this.CorrelationImageDefn = m_Subject.CreateEntry<ImageDefinition>("CorrelationImageDefn", blankImageDefn);
			}
		}
		private ProcessControlCorrelation.SubjectNode m_ControlCorrelationSubject = null;
		
		// GUI module
		private LASLife.Modules.ModuleCorrelationFilterSettings m_ModuleCorrelationFilterSettings = null;

		// member components
		private ImageProcessing.CorrelationFilter m_CorrelationFilter = null;
		private ProcessFilterProgressAdapter m_ProgressAdapter = null;

		// ImageDefinition cache
		private ImageDefinition m_ImageDefn = null;
		//############################
		// construction / destruction
		//############################
		/// <summary>
		/// Constructor
		/// </summary>
		public ProcessControlCorrelation() : base()
		{
			// Image settings are loaded before the settings module is built and before
			// verification. The entries are sized even for an image that later fails the check.
			this.Name = "ProcessControlCorrelation";

			// create subject node
			m_ControlCorrelationSubject = new SubjectNode();

			// create the filter interface
			m_CorrelationFilter = new ImageProcessing.CorrelationFilter();

			// create progress adapter
			m_ProgressAdapter = new ProcessFilterProgressAdapter(m_CorrelationFilter, m_ControlCorrelationSubject.Progress);

			// create observer and register subscriptions
			m_Observer = SubjectManager.CreateObserver("ProcessControlCorrelation");
			// Changes to the correlation parameters or to the selected element reach
			// OnUpdateObserver.
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);
			m_Observer.Register(m_ControlCorrelationSubject.CorrelationFilterParameterSet);
			m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

			// load surrent image settings parameter
			SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			
			// create filter settings control panel
			m_ModuleCorrelationFilterSettings = new ModuleCorrelationFilterSettings (m_ControlCorrelationSubject.CorrelationFilterParameterSet, 
				                                                                     m_ControlCorrelationSubject.CorrelationImageDefn,
				                                                                     m_ControlCorrelationSubject.Dimensions.ActiveChannels);

			// invoke base class initializations
			base.Initialize ("ID_Process_Correlation",
				             m_ControlCorrelationSubject, 
				             m_ModuleCorrelationFilterSettings,
                             true,true);
				
			// check if the current parameters are valid for processing
			base.Operational = this.VerifyCurrentlySelectedImage();

            // if active, extract the settings of the chosen image
            if (base.Operational)
            {
                // update all nodes
                SubjectManager.Update(m_Observer);
            }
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
			if (m_ControlCorrelationSubject != null)
			{
				// Setting the field to null makes a second Dispose call skip this block.
				m_ControlCorrelationSubject.Dispose();
				m_ControlCorrelationSubject = null;
			}
		}
		//############################
		// *ProcessControl interface
		//############################
		/// <summary>
		/// Verify the currently active image (main viewer) for an allowed dimension/channel count
		/// </summary>
		/// <returns>True - if succesfully converted into an allowed format, false otherwise.</returns>
		protected override bool VerifyCurrentlySelectedImage(int requiredDimensionCount, int requiredChannelCount)
		{
			// perform image type compatibility test
			bool Operational = false;
			// This one-argument RetrieveImage is used only for the compatibility test. A null
			// image yields false.
			DMImage cameraImage = DataManager.RetrieveImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			if (cameraImage != null)
			{
				Operational = ImageProcessing.Filter.VerifyImage(cameraImage, requiredDimensionCount, requiredChannelCount);
			}
			return Operational;
		}

		protected override bool VerifyCurrentlySelectedImage()
		{
			// Requires two dimensions and one channel.
			return VerifyCurrentlySelectedImage(2,1);
		}

		/// <summary>
		/// Override base class method
		/// </summary>
		/// <returns></returns>
		protected override DMImage CreateTempResultImage()
		{
			// Update the filter with Parameters from gui
			m_CorrelationFilter.Parameters = m_ControlCorrelationSubject.CorrelationFilterParameterSet.Get();

			// invoke base class implementation
			return CreateTempResultImage(m_CorrelationFilter);

		}	

		/// <summary>
		/// Cancel currently active executions
		/// </summary>
		protected override void Cancel()
		{
			// stop any currently ongoing processes
			m_CorrelationFilter.StopExecution = true;
		}
		/// <summary>
		/// Resets custom parameters to default values.
		/// </summary>
		protected override void Reset()
		{
			// switch to the newly selected image with clean ImageDefinition and pipeline
			this.SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());

			// update the viewers
			this.ResetTempResultImage();
			// Incrementing the status changes the entry, e.g. 4 becomes 5, so the right display
			// reloads. ProcessControlThreshold.UpdateViewer uses the same step.
			DoubleViewerSubjectNode.Instance.RightDisplay.InputImageStatus.Set(DoubleViewerSubjectNode.Instance.RightDisplay.InputImageStatus.Get() + 1);
            // update all nodes
            SoftwarePatterns.SubjectManager.Update();
			
		}


		/// <summary>
		/// Applies custom parameters for correlation
		/// </summary>
		protected override void Apply()
		{
			// save new image in datamanager
			Apply("ID_Process_Correlation_Suffix");
		}

		// routine to handle update events
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			// if currently selected image ID has changed, react
			if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID)) 
			{
				// check if image changed
				base.Operational = this.VerifyCurrentlySelectedImage();
				// Parameters are reloaded only for an image that passed verification.
				if (base.Operational)
				{
					SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
				}
			}
			
			// The preview is dropped on every update, so any correlation edit rebuilds the right
			// display.
			this.ResetTempResultImage();

			// clean-up dirty flags
			SoftwarePatterns.SubjectManager.Update(m_Observer);
		}

		/// <summary>
		/// Sets up GUICorrelationChannels according to currently selected image
		/// </summary>
		/// <param name="ImageID">ID of given image</param>
		private void SwitchToImage(int ImageID)
		{
			// Starts empty. If no DMImage is found, this empty set is still published at the end.
			ImageProcessing.CorrelationFilter.ParameterSet newParams = new ImageProcessing.CorrelationFilter.ParameterSet();
			DMObject imageObj = null;

			try
			{
				// A DMException is traced and not passed on, leaving imageObj null. Other
				// exception types propagate.
				imageObj = GUISubject.DataManager.RetrieveImage(ImageID);
			}
			catch (DMException exc)
			{
				// exception during collectImageInfo (generally a problem with the image)
				DebugTracer tracer = new DebugTracer();
				tracer.Write(exc);
				tracer.Trace();
			}

			// check for correct image type
			if (imageObj != null && imageObj is DMImage)
			{
				// This reuses the threshold panel's definition, read for the selected element
				// rather than for ImageID. All callers pass that same selected ID.
				m_ImageDefn = ProcessControlThreshold.SetUpImageDefinition();
				int channelCount = m_ImageDefn.NumChannels;

				// update parameters
				m_ControlCorrelationSubject.CorrelationImageDefn.Set(m_ImageDefn);

				// intialize GUI parameters
				newParams.ChannelParamsArray = new ImageProcessing.CorrelationFilter.ChannelParams[channelCount];

				// load correlation parameters
				for (int i=0; i<channelCount; i++)
				{
					// Fields are set directly on the array elements, which requires ChannelParams
					// to be a value type. All six shifts start at 0.0 for every channel.
					newParams.ChannelParamsArray[i].shift0 = 0.0;
					newParams.ChannelParamsArray[i].shift1 = 0.0;
					newParams.ChannelParamsArray[i].shift2 = 0.0;
					newParams.ChannelParamsArray[i].shift3 = 0.0;
					newParams.ChannelParamsArray[i].shift4 = 0.0;
					newParams.ChannelParamsArray[i].shift5 = 0.0;
				}
			}			
			// Published in every case, including when retrieval failed.
			m_ControlCorrelationSubject.CorrelationFilterParameterSet.Set(newParams);
        
		}
	}
}
