using System;
using System.Windows.Forms;

using CommonDataStructures;
using SoftwarePatterns;

using VelmeTro.GUI;
using TaldeVel;
using ResLibrary;

using LASLife.GUI;
using LASLife.Modules;
using GUISubject;
using GUISubject.SubjectNodes;
using ImageConversion;
using ImageProcessing;
using DoubleViewerSubjectNode = LASLife.Viewer.ViewerControlDouble.SubjectNode;




namespace LASLife.Process
{
	public class ProcessControlPhase : ProcessControlWithViewer
	{
		#region Member
        private IObserver m_Observer;
        #region Subject
        /// <summary>
        /// Subject entries shared with the settings module: the filter parameters, the current
        /// image width and a counter for the auto displacement button.
        /// </summary>
        public class SubjectNode : ProcessControl.SubjectNode
        {
			/// <summary>
			/// Processing parameters from the gui
			/// </summary>
			public ITSubjectEntry<PhaseCorrectionFilter.ParameterSet> PhaseCorrectionFilterParameterSet;
			
			public ITSubjectEntry<int>					CurrentImageWidth;
			public ITSubjectEntry<int>					AutoButtonStatus;
			
			public SubjectNode() : base("ProcessControlPhase")
			{
				InitializeEntries();
            }


			private void InitializeEntries()
			{
				AutoButtonStatus = m_Subject.CreateEntry<int>("AutoButtonStatus", 0);
                PhaseCorrectionFilterParameterSet = m_Subject.CreateEntry<PhaseCorrectionFilter.ParameterSet>("PhaseCorrectionFilterParameterSet", new PhaseCorrectionFilter.ParameterSet());
				CurrentImageWidth = m_Subject.CreateEntry<int>("CurrentImageWidth", 0);
			}
        }
        #endregion

        private SubjectNode m_ControlPhaseSubject = null;
		
		//Modules
		private ModulePhaseCorrectionFilterSettings m_ModulePhaseCorrectionFilterSettings;

		//image converter
		private PhaseCorrectionFilter m_PhaseCorrectionFilter;
		private ProcessFilterProgressAdapter m_ProgressAdapter;
		#endregion

		public ProcessControlPhase()
		{
			Name = "ProcessControlPhase";

			//create subject nodes
            m_ControlPhaseSubject = new SubjectNode();

			//use the phase correction filter
			m_PhaseCorrectionFilter = new PhaseCorrectionFilter();
			//create a process filter progress adapter which makes the progress subject to a filter event receiver
			m_ProgressAdapter = new ProcessFilterProgressAdapter(m_PhaseCorrectionFilter, m_ControlPhaseSubject.Progress);
			// register the observer
			m_Observer = SubjectManager.CreateObserver("ProcessControlPhase");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
			m_Observer.Register(m_ControlPhaseSubject.PhaseCorrectionFilterParameterSet);
			m_Observer.Register(m_ControlPhaseSubject.AutoButtonStatus);
			m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

			m_ModulePhaseCorrectionFilterSettings = new ModulePhaseCorrectionFilterSettings(m_ControlPhaseSubject.PhaseCorrectionFilterParameterSet, m_ControlPhaseSubject.CurrentImageWidth, m_ControlPhaseSubject.AutoButtonStatus);
			Initialize("ID_Process_AdjustPhase", m_ControlPhaseSubject, m_ModulePhaseCorrectionFilterSettings, false, false, true);
			// set the filter for the right display, so it uses this filter for progressive rendering
			this.m_Viewer.RightDisplay.ExternalFilter = this.m_PhaseCorrectionFilter;
			// verify the selected element is applicable
			Operational = VerifyCurrentlySelectedImage();
			if (Operational)
			{
				SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
				UpdateViewer();

				//recalculate displacement get it from displays
				SubjectManager.Update(m_Observer);
			}
		}


		protected override void Dispose(bool disposing)
		{
			// The base is disposed first; the observer and the subject are released afterwards and
			// set to null so a repeated Dispose does nothing.
			base.Dispose (disposing);
			if (m_Observer != null)
			{
				// Removing a new delegate instance works because delegate equality compares target
				// and method.
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(this.OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
			if (m_ControlPhaseSubject != null)
			{
				m_ControlPhaseSubject.Dispose();
				m_ControlPhaseSubject = null;
			}
		}

		#region implementation

		#region abstract functions of ProcessControlWithViewer
		
		protected override bool VerifyCurrentlySelectedImage()
		{
			// n x m images
			return VerifyCurrentlySelectedImage(2, 1); 
		}



		/// <summary>
		/// this is an abstract function of ProcessControlWithViewer
		/// </summary>
		/// <returns></returns>
        protected override DMImage CreateTempResultImage()
        {
            // The filter gets the latest parameters from the subject before the result image is
            // built.
            m_PhaseCorrectionFilter.Parameters = m_ControlPhaseSubject.PhaseCorrectionFilterParameterSet.Get();
            return CreateTempResultImage(m_PhaseCorrectionFilter);
        }

		/// <summary>
		/// this is an abstract function of ProcessControlWithViewer
		/// </summary>
		protected override void Cancel()
		{
			// Only sets a stop flag; the filter ends its running execution on its own.
			m_PhaseCorrectionFilter.StopExecution = true;
		}
		
        /// <summary>
		/// this is an abstract function of ProcessControlWithViewer
		/// </summary>
		protected override void Reset()
		{
			// reset filter parameters, which will also reset the module
            m_ControlPhaseSubject.PhaseCorrectionFilterParameterSet.Set(new PhaseCorrectionFilter.ParameterSet());
			// A new default parameter set is published; observers, the settings module among them,
			// reset from it.
			SubjectManager.Update();
		}

		/// <summary>
		/// this is an abstract function of ProcessControlWithViewer
		/// </summary>
		protected override void Apply()
		{
			Apply("ID_ImageSuffix_PhaseCorrection");
		}
		#endregion

		#region OBSERVERS
		// change and update the member variables in an step of the observer loop
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// The button status works as a change counter: any change means the button was
			// pressed, whatever its value.
			if(m_Observer.HasEntryChanged(m_ControlPhaseSubject.AutoButtonStatus))
			{
				//auto displacement button was pressed
                PhaseCorrectionFilter.ParameterSet pFilterParam = m_PhaseCorrectionFilter.Parameters;
				//The displacement estimation is done when the filter processes
				pFilterParam.Displacement = m_PhaseCorrectionFilter.DisplacementEstimate;
                m_ControlPhaseSubject.PhaseCorrectionFilterParameterSet.Set(pFilterParam);
			}

			if(m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
			{
				Operational = VerifyCurrentlySelectedImage();
                if (Operational)
                {
                    SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
                }

            }

			// Runs on every notification, so any parameter change discards the old result and
			// re-renders.
			ResetTempResultImage();
			UpdateViewer();
		
			//notify GUI about changes
			SubjectManager.Update(m_Observer);
		}
		#endregion

		/// <summary>
		/// Publishes the width of the new image and resets the filter parameters. When retrieval
		/// fails, the error is traced and the width keeps its old value, but the parameters are
		/// still reset.
		/// </summary>
		private void SwitchToImage(int ImageID)
		{
			DMObject pDMObject = null;
            
			try
			{
				pDMObject = GUISubject.DataManager.RetrieveImage(ImageID);
			}

			catch (DMException e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write((Exception)e);
				tracer.Trace();
			}

			if ((pDMObject != null) && (pDMObject is DMImage))
			{
				// The image width is the element count of the X dimension, e.g. 1024 for an image
				// 1024 pixels wide.
				m_ControlPhaseSubject.CurrentImageWidth.Set((int)((DMImage)pDMObject).GetImageDescription().GetDimDescription(0).NumberOfElements);
			}

			m_ControlPhaseSubject.PhaseCorrectionFilterParameterSet.Set(new PhaseCorrectionFilter.ParameterSet());
		}
		
		/// <summary>
		/// A parameter setting has changed, so we restart an image conversion 
		/// to calculate the result image. The result is directly stored in the
		/// file configured per filter with SetOutputImage(DMImage pDMImage)
		/// </summary>
		private void UpdateViewer()
		{
			// change the displays in the viewer
            m_PhaseCorrectionFilter.Parameters = m_ControlPhaseSubject.PhaseCorrectionFilterParameterSet.Get();
			// The status is incremented rather than set to a fixed value so that every call counts
			// as a change and triggers a re-render of the right display.
			DoubleViewerSubjectNode.Instance.RightDisplay.InputImageStatus.Set(DoubleViewerSubjectNode.Instance.RightDisplay.InputImageStatus.Get() + 1);
		}
		#endregion
	}
		
}
