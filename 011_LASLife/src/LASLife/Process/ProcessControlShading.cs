/*
 * Runs shading correction on the image selected in the tree, or on every image of a selected
 * collection, using a shading matrix built from a second image chosen in the module window. The
 * nested subject node holds both image IDs and the progress value; the module writes into it and
 * the process control reads from it. Apply reads the channel mask from the viewer, checks each
 * input against the shading image, and calls CreateTempResultImage. That method builds the matrix
 * once per Apply and then runs the correction filter synchronously. An observer on the tree
 * selection re-checks the selection, refreshes the cached input name and sets the Apply and Reset
 * buttons.
 */
using System;
using System.Drawing;
using System.Security.Permissions;
using LASLife.Modules;
using ImageProcessing;
using TaldeVel;
using SoftwarePatterns;
using ImageConversion;
using GUISubject;
using LASLife.Commands;
using GUISubject.SubjectNodes;
using GUISubject.Commands;
using VelmeTro.GUI;
using ViewerSubjectNode = LASLife.Viewer.ViewerControl.SubjectNode;

namespace LASLife.Process
{
    /// <summary>
    /// ProcessControl for applying ShadingCorrection operations to images
    /// </summary>
    public class ProcessControlShading : ProcessControlWithSingleViewer
    {
        #region Attributes
        /// <summary>
        /// Registered on the tree's selected element ID, so OnUpdateObserver runs whenever the
        /// selection changes; it is detached and disposed in Dispose.
        /// </summary>
        private IObserver						m_Observer						= null;

        /// <summary>
        /// Shared with the module through its ID entries, so image choices made in the module
        /// window become visible here without any direct call.
        /// </summary>
        private SubjectNode						m_ProcessControlShadingSubject	= null;

        /// <summary>
        /// Holds the Reference to the ShadingControl Module
        /// </summary>
        private ModuleShadingControl			m_ModuleShadingControl			= null;

        /// <summary>
        /// Rebuilt for every filter run and bound to the subject's Progress entry before the filter
        /// starts.
        /// </summary>
        private ProcessFilterProgressAdapter	m_ProgressAdapter				= null;

        /// <summary>
        /// Built from the second image; because it is only rebuilt when m_createShadingImg is set,
        /// every child of a collection run is corrected with the same matrix.
        /// </summary>
        private DMImage							m_ShadingMatrixImage			= null;

        /// <summary>
        /// Always the most recently created filter; Cancel sets its stop flag, and the collection
        /// loop in Apply reads that flag to end early.
        /// </summary>
        private ShadingCorrectionFilter ShadingFilter							= null;

        /// <summary>
        /// Set by Apply and cleared after the first matrix build, so one Apply generates the matrix
        /// exactly once.
        /// </summary>
        private bool							m_createShadingImg				= false;

        /// <summary>
        /// Assigned in Apply before any filter is created, and copied into each
        /// ShadingCorrectionFilter.
        /// </summary>
        private UInt32							ChannelMask;

        /// <summary>
        /// Name of the first image, cached by OnUpdateObserver; when it is non-empty it is passed
        /// to the base Apply for naming the result.
        /// </summary>
        private String                          mImageName = "";
        #endregion Attributes

        #region Implementation Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ProcessControlShading()
        {
            Name = "ProcessControlShading";
            // The subject node must exist before the module and Initialize are set up, because
            // both receive its entries.
            m_ProcessControlShadingSubject = new SubjectNode();

            // Observer stuff
            m_Observer = SubjectManager.CreateObserver("ProcessControlShading");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
            
            // The module gets the two ID entries themselves, so the images picked in its window
            // land directly in this subject.
            m_ModuleShadingControl = new ModuleShadingControl(
                    m_ProcessControlShadingSubject.FirstImageID,
                    m_ProcessControlShadingSubject.SecondImageID);

            this.Initialize(
                    "ID_Process_Shading",
                    m_ProcessControlShadingSubject,
                    m_ModuleShadingControl,
                    false,
                    true);

            // Enables the control only if the selection at construction time already passes
            // VerifyCurrentlySelectedImage.
            this.Operational = VerifyCurrentlySelectedImage();

            // Reset below has no body, so the Reset button starts disabled.
            ProcessControl.m_ProcessControlSubject.ChangeButtons.ResetEnabled.Value = false;
        }

        /// <summary>
        /// The base is disposed first; then the handler is detached before the observer is
        /// disposed, so no update reaches this object during teardown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Dispose the base first.
            base.Dispose( disposing );
            // Detach EventHandler for Updates of Observer-Class
            if(m_Observer != null)
            {
                m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
                m_Observer.Dispose();
                m_Observer = null;
            }                
            // Detach SubjectNode
            if(m_ProcessControlShadingSubject != null)
            {
                m_ProcessControlShadingSubject.Dispose();
                m_ProcessControlShadingSubject = null;
            }
            // Dispose Shading-Matrix-Image
            if( m_ShadingMatrixImage != null ) 
            {
                m_ShadingMatrixImage.Dispose();
            }
        }

        #endregion Implementation Constructors

        #region Implementation Methods

        /// <summary>
        /// Requires a two-dimensional, single-channel image for a single selection.
        /// </summary>
        protected override bool VerifyCurrentlySelectedImage()
        {
            const int requiredDimensionCount = 2;
            const int requiredChannelCount = 1;
            return VerifyCurrentlySelectedImage( requiredDimensionCount, requiredChannelCount );
        }

        /// <summary>
        /// Passes if the selected image satisfies the given counts, or if the selection is a
        /// collection at all; collection children are checked one by one later by CheckImages.
        /// </summary>
        protected override bool VerifyCurrentlySelectedImage(int requiredDimensionCount, int requiredChannelCount)
        {
            bool isValid = false;
            DMImage selectedImage = DataManager.RetrieveImage( ExpTreeSubjectNode.Instance.SelectedElementID.Get() );
            if (selectedImage != null)
            {
                isValid = ImageProcessing.Filter.VerifyImage( selectedImage,
                    requiredDimensionCount, requiredChannelCount );
            }
            // The as-cast is null for anything that is not a collection, so only collections
            // override the image result.
            if (DataManager.GetElementWithoutException(ExpTreeSubjectNode.Instance.SelectedElementID.Get()) as DMCollection != null)
            {
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// Create a ShadingMatrix-Image from a Simple image selected in Module-Window
        /// </summary>
        private void CreateShadingImageMatrix()
        {
            // An ID of 0, the entry's initial value, means no second image has been chosen, and
            // the matrix stays null.
            Int32 SecondId = m_ProcessControlShadingSubject.SecondImageID.Get();

            // The old matrix is released first, so if generation fails the field is null and
            // CreateTempResultImage returns null instead of reusing a stale matrix.
            if( m_ShadingMatrixImage != null )
            {
                m_ShadingMatrixImage.Dispose();
                m_ShadingMatrixImage = null;
            }

            try
            {
                if( SecondId != 0 )
                {
                    DMImage si = DataManager.RetrieveImage (SecondId);

                    if (si != null)
                    {
                        var shadingfilter = new ShadingMatrixGenerator()
                        {
                            InputImage = si
                        };

                        shadingfilter.GenerateOutputData();

                        // The as-cast leaves the field null if the generator's output is not a
                        // DMImage.
                        m_ShadingMatrixImage = shadingfilter.OutputImage as DMImage;
                        Int32 id = m_ShadingMatrixImage.ElementID;
                    }
                }
            }
            catch( Exception e )
            {
                // Failures are traced and reported to the user; the matrix field stays null.
                DebugTracer trace = new DebugTracer();
                trace.Write( e );
                trace.Trace();
                RALVONOMessageBox.Show( "Cannot create shading image matrix!" + "\r\n\r\nDetails: " + e.Message );
            }
        }


        /// <summary>
        /// Reads the input from FirstImageID, so Apply can point that entry at each collection
        /// child in turn. It returns null when no matrix exists or after an exception; a
        /// DMException is only traced, while any other exception is also shown to the user.
        /// </summary>
        protected override DMImage CreateTempResultImage()
        {
            DMImage Result = null;
			DMImage InputImage = null;
			DMImage ShadingImage = null;

            int InputId = m_ProcessControlShadingSubject.FirstImageID.Get();
            int ShadingId = m_ProcessControlShadingSubject.SecondImageID.Get();
            bool createShadingImg = m_ProcessControlShadingSubject.DoShading.Value;
			
            try
            {
                // Elements that are missing or are not images leave InputImage null.
                DMObject Element = DataManager.GetElementWithoutException(InputId);
                if (Element != null)
                {
                    if ((Element as DMImage) != null)
                    {
                        InputImage = (Element as DMImage);
                    }
                }
                Element = DataManager.GetElementWithoutException(ShadingId);
                if (Element != null)
                {
                    if (Element is DMImage)
                    {
                        ShadingImage = (Element as DMImage);
                    }
                }
                
                if (InputImage == null || ShadingImage == null)
                {
                    Result = null;
                }

                //if createShadingImg is true, we use the 2nd image to create a shading image
                if (m_createShadingImg)
                {
                    CreateShadingImageMatrix();
                    m_createShadingImg = false;
                }
                
                if (m_ShadingMatrixImage == null)
                {
                    return null;
                }

                // A new filter is created on every call, so Cancel always targets the run in
                // progress.
                this.ShadingFilter = new ShadingCorrectionFilter()
				{
					ShadingMatrix = m_ShadingMatrixImage,
					InputImage = InputImage,
					ChannelMask = ChannelMask
				};

                // The progress adapter is attached before GenerateOutputData so that progress is
                // reported while the filter runs.
                m_ProgressAdapter = new ProcessFilterProgressAdapter(this.ShadingFilter, m_ProcessControlShadingSubject.Progress);
                this.ShadingFilter.GenerateOutputData();

                Result = (DMImage)this.ShadingFilter.OutputImage;
            }
            catch (DMException ex)
            {
                DebugTracer trace = new DebugTracer();
                trace.Write(ex);
                trace.Trace();
            }
            catch (Exception ex)
            {
                DebugTracer trace = new DebugTracer();
                trace.Write(ex);
                trace.Trace();
                RALVONOMessageBox.Show("Image processing failed." + "\r\nDetails: " + ex.Message);
            }
			return Result;
        }

        /// <summary>
        /// Only requests a stop; the filter and the loop in Apply check the flag.
        /// </summary>
        protected override void Cancel()
        {
            ShadingFilter.StopExecution = true;
        }

		protected override void Reset()
		{
		}

        protected override void Apply()
        {
            // Progress is reset and the Apply button shows Cancel for the duration of the run;
            // both are restored at the end.
            ProcessControl.m_ProcessControlSubject.Progress.Value = 0.0;
            ProcessControl.m_ProcessControlSubject.ChangeButtons.ShowCancelOnApplyBtn.Value = true;

            // Forces the matrix to be rebuilt, so changes to the second image since the last Apply
            // take effect.
            m_createShadingImg = true;
            int FirstId = m_ProcessControlShadingSubject.FirstImageID.Get();
            DMObject Rep = DataManager.GetElementWithoutException(FirstId);
                        
			int SecondId = m_ProcessControlShadingSubject.SecondImageID.Get();
			DMObject ShadingRep = DataManager.GetElementWithoutException(SecondId);

            string error = "";
			
            // Channel mask settings
            // Just overwrite the current Channel Mask with the Channel Mask of selected viewer image
            if(m_Viewer.Display.InputImage != null)
            {
                ChannelMask = ((ViewerSubjectNode)m_ViewerSubject).ActiveChannels.Value;
            }
            else
            {
                ChannelMask = 65535;
            }

			// A single image is checked against the shading image and then handed to the base
			// Apply with the result suffix key.
			if( Rep != null && Rep is DMImage )
			{
                if (CheckImages(Rep, ShadingRep))
                {
                    if (mImageName.Length != 0)
                    {
                        Apply(mImageName, "ID_ImageSuffix_ShadingCorr");
                    }
                    else
                    {
                        Apply("ID_ImageSuffix_ShadingCorr");
                    }
                }
                else
                {
                    error += Rep.Name + "\n";
                }
			}
			else if( Rep != null && Rep is DMCollection && Rep.GetParentElement()!=null)
			{
				Command_NewDMcollection NewCmd = new Command_NewDMcollection();
				NewCmd.ID = Rep.GetParentElement().ElementID;
				NewCmd.Do();
				
                // The code takes the tree selection after the command as the new collection it
                // just created.
                DMCollection NewRep = (DMCollection)DataManager.GetElementWithoutException(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
				NewRep.Name = Rep.Name + "_ShadingCorr";

                foreach (DMImage DuplImage in Rep.GetChildren())
				{
                    if (!CheckImages(DuplImage, ShadingRep))
                    {
                        error += DuplImage.Name + "\n";
                        continue;
                    }
                    // Temporarily points the input entry at each child, because
                    // CreateTempResultImage takes its input from there; the original ID is
                    // restored after the loop.
                    m_ProcessControlShadingSubject.FirstImageID.Value = DuplImage.ElementID;
					// If the matrix could not be created or the run was cancelled, the result is
					// null; such a child is listed as not processed, and a cancel ends the loop.
					DMImage TempResultImage2 = CreateTempResultImage();
					if (TempResultImage2 == null)
					{
						error += DuplImage.Name + "\n";
						if (ShadingFilter != null && ShadingFilter.StopExecution)
						{
							break;
						}
						continue;
					}
					// Each result is moved into the new collection and renamed, so a child named
					// cell01 yields cell01_ShadingCorr.
					DataManager.Instance.DataContainer.MoveElement(TempResultImage2.ElementID,NewRep.ElementID);
					
					TempResultImage2.Name = DuplImage.Name + "_ShadingCorr";
					
					// A cancel that arrives after a child has finished still stops the remaining
					// children.
					if(ShadingFilter.StopExecution)
					{
						break;
					}
				}
				m_ProcessControlShadingSubject.FirstImageID.Value = Rep.ElementID;
            }
            else
            {
                // Reached when nothing is selected, or when the selection is neither an image nor
                // a collection with a parent.
                error = "Input Images not valid.";
            }
            // Every rejected or failed image is collected into one message instead of one dialog
            // per image.
            if (error.Length > 0)
            {
                RALVONOMessageBox.Show("Following Images not processed:\n " + error);
            }
			
			ProcessControl.m_ProcessControlSubject.Progress.Value = 1.0;
			
			ProcessControl.m_ProcessControlSubject.ChangeButtons.ShowCancelOnApplyBtn.Value = false;

            SubjectManager.Update();
        }

        /// <summary>
        /// Both elements must be images with the same channel count, at least two dimensions, equal
        /// sizes in the first two dimensions, the same RGB flag and the same resolution in the
        /// first channel. For example, 1024x768 against 1024x768 passes, while 1024x768 against
        /// 768x1024 fails.
        /// </summary>
        private bool CheckImages(DMObject Element, DMObject ShadingElement)
        {
            if (Element != null && Element is DMImage && ShadingElement != null && ShadingElement is DMImage) 
            {
                DMImage img = (Element as DMImage);
                DMImage reference = (ShadingElement as DMImage);
                DMImageDescription desc = img.GetImageDescription();
                DMImageDescription refdesc = reference.GetImageDescription();
                if (desc.NumberOfChannels == refdesc.NumberOfChannels && 
                    desc.NumberOfDimensions > 1 && refdesc.NumberOfDimensions > 1 &&
                    desc.GetDimDescription(0).NumberOfElements == refdesc.GetDimDescription(0).NumberOfElements &&
                    desc.GetDimDescription(1).NumberOfElements == refdesc.GetDimDescription(1).NumberOfElements &&
                    desc.IsRGBImage() == refdesc.IsRGBImage() &&
                    desc.GetChannelDescription(0).Resolution == refdesc.GetChannelDescription(0).Resolution) 
                {
                    return true;
                }
                return false;
            }

            return false;
        }

        /// <summary>
        /// EventHandler which is throwing by an Observer after update
        /// This eventhandler allows us to make automatic updates of the GUI-Elements
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            bool OkEnabled    = false;

            // The Reset state is read and written back unchanged, so this handler only ever
            // changes the Apply button.
            bool ResetEnabled = m_ProcessControlShadingSubject.ChangeButtons.ResetEnabled.Get();

            // Only a change of tree selection discards the temporary result and re-checks whether
            // the control can operate.
            if( m_Observer.HasEntryChanged( ExpTreeSubjectNode.Instance.SelectedElementID ) )
            {
				ResetTempResultImage();
				this.Operational = VerifyCurrentlySelectedImage();
            }
            
			// get first image name, needed to create the correct result image
            int InputId = m_ProcessControlShadingSubject.FirstImageID.Get();
            // ID 0 means no first image is set, and the previously cached name is kept.
            if (InputId != 0)
            {
                DMObject Element = DataManager.GetElementWithoutException(InputId);
                if (Element != null)
                {
					mImageName = Element.GetName();
                }
            }

            // Apply is enabled whenever this handler runs; invalid inputs are caught later in
            // Apply.
            OkEnabled = true;

            m_ProcessControlShadingSubject.ChangeButtons.ResetEnabled.Set( ResetEnabled );
            m_ProcessControlShadingSubject.ChangeButtons.ApplyEnabled.Set( OkEnabled );

            m_Observer.Update();
        }
        #endregion Implementation Methods

        #region Subjects

        /// <summary>
        /// SubjectNode encapsulates all informations which are hold by a
        /// Process-Part ( e.g. Renderer, FreehandDrawingModifyi, ... )
        /// </summary>
        public class SubjectNode : ProcessControl.SubjectNode
        {		
			/// <summary>
			/// The DataManager Element-ID of the first Image for Shading Correction
			/// </summary>
            public ITSubjectEntry<int> FirstImageID;

			/// <summary>
			/// The DataManager Element-ID of the second Image for Shading Correction, may be the Shading Matrix Image
			/// </summary>
            public ITSubjectEntry<int> SecondImageID;

			/// <summary>
			/// Indicates if the Second Image from Module window is a Matrix or a normal image from which
			/// we should create a Matrix
			/// </summary>
            public ITSubjectEntry<bool> DoShading;
			
			/// <summary>
			/// The Constructor
			/// Creates the Subjects
			/// </summary>
			public SubjectNode() : base( "ProcessControlShading" )
			{		
                // The entries exist as soon as the node is constructed, before the outer
                // constructor passes them to the module.
                this.InitializeEntries();
			}
			
            #region Helper Functions

            /// <summary>
            /// Initialize Entries
            /// This function Initializes all subject entries
            /// </summary>
            private void InitializeEntries()
            {				
                // Both IDs start at 0, which the code treats as no image selected.
                this.FirstImageID    = m_Subject.CreateEntry<Int32>("ShadingModuleFirstImageID", 0 );   
                this.SecondImageID   = m_Subject.CreateEntry<Int32>("ShadingModuleSecondImageID", 0 );  
                this.DoShading		 = m_Subject.CreateEntry<Boolean>("DoShading", false );
            }

            #endregion Helper Functions
        }		
        #endregion Subjects
    }
}
