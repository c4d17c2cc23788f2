using System;
using System.Diagnostics;
using System.Windows.Forms;

using TaldeVel;
using VelmeTro.GUI;
using ImageProcessing;
using ImageConversion;
using LASAF;
using SoftwarePatterns;

using DebugTracer = SoftwarePatterns.DebugTracer;
using GUISubject;
using MacroInterface;
using LASLife.Modules;
using DoubleViewerSubjectNode = LASLife.Viewer.ViewerControlDouble.SubjectNode;

namespace LASLife
{
	namespace Process
	{
		/// <summary>
        /// Process that adjusts colours in images
        /// </summary>
        public class ProcessControlAdjustColour : ProcessControlWithViewer
		{
            /// <summary>
            /// Subject holding the colour parameters and image definition shared with the settings
            /// module.
            /// </summary>
            public class SubjectNode : ProcessControl.SubjectNode
			{
                public ITSubjectEntry<AdjustColorsFilter.ParameterSet> AdjustColorsFilterParameterSet;
                public ITSubjectEntry<int> ChannelBrightness;
                public ITSubjectEntry<int> ChannelContrast;
                public ITSubjectEntry<int> ChannelGamma;
                public ITSubjectEntry<ImageDefinition> AdjustColourImageDefn;
                public DoubleViewerSubjectNode Dimensions = DoubleViewerSubjectNode.Instance;               
				public SubjectNode()
					: base("ProcessControlAdjustColour")
				{
					InitializeEntries();
				}
				/// <summary>
				/// Initialize entries in derived subject node
				/// </summary>
				private void InitializeEntries()
				{
                    AdjustColorsFilter.ParameterSet SubjectAdjustColour = new AdjustColorsFilter.ParameterSet();
                    // Entries start with an empty parameter set and definition; SwitchToImage
                    // fills them per image.
                    AdjustColorsFilterParameterSet = m_Subject.CreateEntry<AdjustColorsFilter.ParameterSet>("AdjustColorsFilterParameterSet", SubjectAdjustColour);

                    ImageDefinition SubjectAdjustColourImageDefn = new ImageDefinition();
                    AdjustColourImageDefn = m_Subject.CreateEntry<ImageDefinition>("AdjustColourImageDefn", SubjectAdjustColourImageDefn);
                    
				}


			}		// class SubjectNode

            private SoftwarePatterns.IObserver m_Observer = null;
            
            private SubjectNode m_ControlAdjustColourSubject = null;
            private ModuleAdjustColorsFilterSettings m_ModuleAdjustColorsFilterSettings;
            private AdjustColorsFilter m_AdjustColorsFilter;
            private ProcessFilterProgressAdapter m_ProgressAdapter;
            private ImageDefinition m_ImageDefn;
			
			#region Construction, destruction

            public ProcessControlAdjustColour()
                : base()
			{
                this.Name = "ProcessControlAdjustColour";

				m_ControlAdjustColourSubject = new SubjectNode();
                // This tool works on combined RGB data, so channel splitting is turned off in the
                // shared viewer node.
                m_ControlAdjustColourSubject.Dimensions.AllowSplitRGBChannels.Value = false;

                m_AdjustColorsFilter = new AdjustColorsFilter();
                // Progress of the filter is reported through this tool's subject.
                m_ProgressAdapter = new ProcessFilterProgressAdapter((Filter)m_AdjustColorsFilter, m_ControlAdjustColourSubject.Progress);			    


				m_Observer = SubjectManager.CreateObserver("ProcessControlAdjustColour");
				m_Observer.UpdateEvent	+= new ObserverUpdateHandler(OnUpdateObserver);

				m_Observer.Register(m_ControlAdjustColourSubject.AdjustColorsFilterParameterSet);
				// The observer reacts both to parameter edits and to a new selection in the
				// experiment tree.
				m_Observer.Register(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID);

				// select active image
                SwitchToImage((int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());


                // set up the module afterwards
                m_ModuleAdjustColorsFilterSettings = new ModuleAdjustColorsFilterSettings(m_ControlAdjustColourSubject.AdjustColorsFilterParameterSet, m_ControlAdjustColourSubject.AdjustColourImageDefn, m_ControlAdjustColourSubject.Dimensions.ActiveChannels, m_ControlAdjustColourSubject.Dimensions.IsRGBImage);

                // initialize parent class and listen to changes of current source image
                base.Initialize("ID_Process_AdjustColours", m_ControlAdjustColourSubject, m_ModuleAdjustColorsFilterSettings, false, false, true);

                // link change in pre-processing filter settings
                m_Viewer.RightDisplay.ExternalFilter = m_AdjustColorsFilter;

                // setup as operational if possible
                Operational = VerifyCurrentlySelectedImage();

				// update viewer and module because we switchted image and need new orientation
                if (Operational)
                {
                    // Push the fresh parameters to the filter and re-render.
                    UpdateViewer();
                    SubjectManager.Update(m_Observer);
                }
			}
	
			protected override void Dispose( bool disposing )
			{
				// call base class
				base.Dispose(disposing);
				if (m_Observer != null)
				{
					// Unsubscribing with a new delegate works because delegates compare by target
					// and method.
					m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
					m_Observer.Dispose();
					m_Observer = null;
				}
				if (m_ControlAdjustColourSubject != null)
				{
					m_ControlAdjustColourSubject.Dispose();
					m_ControlAdjustColourSubject = null;
				}
                if (m_ModuleAdjustColorsFilterSettings != null)
                 {
                     m_ModuleAdjustColorsFilterSettings.Dispose();
                     m_ModuleAdjustColorsFilterSettings = null;
                 } 
                if (m_ProgressAdapter != null)
                {
                    m_ProgressAdapter.Dispose();
                    m_ProgressAdapter = null;
                }
                if (m_AdjustColorsFilter != null)
                {
                    m_AdjustColorsFilter.Dispose();
                    m_AdjustColorsFilter = null;
                }                               
            }
			#endregion
						
            /// <summary>
            /// Check whether currently active image in experiment tree view is suitable for processing
            /// </summary>
            protected override bool VerifyCurrentlySelectedImage()
            {
                // Requires at least two dimensions and one channel.
                return VerifyCurrentlySelectedImage(2, 1);
            }
                                    
            /// <summary>
            /// Check whether currently active image in experiment tree view is suitable for processing
            /// </summary>
            protected override bool VerifyCurrentlySelectedImage(int requiredDimensionCount, int requiredChannelCount)
            {
                bool bOperational = false;

                // check whether currently selected image has proper raw data
                DMImage imgOriginal = DataManager.RetrieveImage((int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());

                if (imgOriginal != null)
                {
                    // image has correct number of dimensions & channels
                    bOperational = Filter.VerifyImage(imgOriginal, requiredDimensionCount, requiredChannelCount);
                }

                return bOperational;
            }

			/// <summary>
			/// Create temporary result image (here: adjust colours in original image)
			/// </summary>
			protected override DMImage CreateTempResultImage()
			{
                // The latest parameters are copied into the filter before running it, since the
                // viewer's live copy may be stale.
                m_AdjustColorsFilter.Parameters = (AdjustColorsFilter.ParameterSet)m_ControlAdjustColourSubject.AdjustColorsFilterParameterSet.Get();

                return CreateTempResultImage((ImageToImageFilter)m_AdjustColorsFilter);
			}

            protected override void Cancel()
            {
                // Only sets a flag; the running filter has to poll it to stop.
                m_AdjustColorsFilter.StopExecution = true;
            }
            
            /// <summary>
            /// Delete temporary result image, if it exists, and create new instance of temporary result image
            /// </summary>
            protected override void Reset()
            {
				// select active image
				SwitchToImage((int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());


				// update viewer and module because we switchted image and need new orientation
				UpdateViewer();
				// Notifies other observers without calling back into this one.
				SubjectManager.Update(m_Observer);
            }
			
			protected override void Apply()
			{            
				Apply("ID_Process_AdjustColour_Suffix");
			}


			#region Handling of subject node changes
			/// <summary>
			/// Called when any event has occured in respect to this observer
			/// </summary>
			private void OnUpdateObserver(object sender, EventArgs e)
			{

				// handle selection of image
				if (m_Observer.HasEntryChanged(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID))
				{
					// The image is only switched when it is valid; otherwise the previous
					// parameters stay but the tool is not operational.
					Operational = VerifyCurrentlySelectedImage();
                    if (Operational)
                    {
                        SwitchToImage((int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());
                    }
                }

                // handle change of pre filter parameters and switching of image
				ResetTempResultImage();
				UpdateViewer();
                SubjectManager.Update(m_Observer);
			}
			#endregion
			
			#region Operational control
			/// <summary>
			/// Switch to selected image and adapt filter options 
			/// </summary>
			private void SwitchToImage(int ImageID)
			{
                AdjustColorsFilter.ParameterSet curSettings = new AdjustColorsFilter.ParameterSet();
                DMObject dmObj = null;
                try
                {
                    // A failed retrieval is traced and leaves dmObj null, so the parameter set is
                    // stored with no channel array.
                    dmObj = DataManager.RetrieveImage(ImageID, 2);
                }
                catch (DMException exc)
                {
                    DebugTracer Trace = new DebugTracer();
                    Trace.Write(exc);
                   	Trace.Trace();
                }

                if ((dmObj != null) && (dmObj is DMImage))
				{
                    // The image definition comes from the threshold tool's shared setup, not from
                    // dmObj.
                    m_ImageDefn = ProcessControlThreshold.SetUpImageDefinition();
                    int NumChannels = m_ImageDefn.NumChannels;
                    m_ControlAdjustColourSubject.AdjustColourImageDefn.Set(m_ImageDefn);
                    curSettings.ChannelParamsArray = new AdjustColorsFilter.ChannelParams[NumChannels];

                    // Neutral settings per channel: brightness 0, contrast 0, gamma 1, no
                    // inversion; for example, 3 channels give 3 identical neutral entries.
                    for (int n = 0; n < NumChannels; n++)
                    {
                        curSettings.ChannelParamsArray[n].brightness = 0.0;
                        curSettings.ChannelParamsArray[n].contrast = 0.0;
                        curSettings.ChannelParamsArray[n].gamma = 1.0;
                        curSettings.ChannelParamsArray[n].invert = false;
                    }
				}
				// also store for unraveling of undo and redo requests
                m_ControlAdjustColourSubject.AdjustColorsFilterParameterSet.Set(curSettings);

			}     
			
			/// <summary>
			/// Update display and update settings from GUI
			/// </summary>
			private void UpdateViewer()
			{
                m_AdjustColorsFilter.Parameters = (AdjustColorsFilter.ParameterSet)m_ControlAdjustColourSubject.AdjustColorsFilterParameterSet.Get();

                // update display
                m_ControlAdjustColourSubject.Dimensions.RightDisplay.InputImageStatus.Set((int)m_ControlAdjustColourSubject.Dimensions.RightDisplay.InputImageStatus.Get() + 1);
				
			}		// void UpdateViewer()
			#endregion
		}		// class ProcessControlAdjustColour
	}
}
