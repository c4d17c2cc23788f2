using ImageConversion;
using ImageProcessing;
using LASAF.Common;
using LASLife.Modules;
using VelmeTro.GUI;
using TaldeVel;
using SoftwarePatterns;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LASLife.Process
{
    /// <summary>
    /// Derived subject class containing the adjustable parameters and the result image of the 3D stack projection process control.
    /// </summary>
    public class ProcessControl3DProj : ProcessControl
    {
		#region Fields
		/// <summary>
		/// Observer to react on updates of the input image and parameters.
		/// </summary>
		private IObserver m_Observer = null;

		/// <summary>
		/// Subject Node containing the output data.
		/// </summary>
		private SubjectNode m_ProcessControl3DProjSubject = null;

		/// <summary>
		/// Flag determining if preview is allowed (when cancelling from GLPreview, we should not allow for preview).
		/// </summary>
		private bool CancelFromGLPreviewAllowed = true;

		/// <summary>
		/// Module holding the user interface for the projection parameters.
		/// </summary>
		private Module3DProjection m_Module3DProj = null;

		/// <summary>
		/// Projection filter controlling the projection. 
		/// </summary>
		private ProjectionFilter m_3DProjFilter = null;

		/// <summary>
		/// Progress adapter showing progress bar during previews and executions.
		/// </summary>
		private ProcessFilterProgressAdapter m_ProgressAdapter = null;

		/// <summary>
		/// Validator observing the selected node in the experiment tree.
		/// </summary>
		private IValidator m_ExpTreeValidator = null;
		
		/// <summary>
		/// Preview Viewer.
		/// </summary>
		private Viewer.ViewerControlSingleOpenGL m_Viewer = null;

		/// <summary>
		/// Subject node for the OpenGL viewer.
		/// </summary>
		private Viewer.ViewerControlSingleOpenGL.SubjectNode m_ViewerSubject = null;

		#endregion

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public ProcessControl3DProj()
		{
			Name = "ProcessControl3DProj";

			// Observe the experiment tree for changes in the selected image and for changes in the module's parameters
            m_ProcessControl3DProjSubject = new SubjectNode();

			m_3DProjFilter = new ProjectionFilter();
			m_3DProjFilter.FrameCompleted += new ProjectionFilter.FrameCompletedHandler(OnFrameCompleted);
            m_ProgressAdapter = new ProcessFilterProgressAdapter(m_3DProjFilter, m_ProcessControl3DProjSubject.Progress);

            m_Observer = SubjectManager.CreateObserver("ProcessControl3DProj");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_ProcessControl3DProjSubject.ProjectionFilterParameterSet);
            // The observer reacts both to parameter edits and to a change of the selected image.
            m_Observer.Register(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID);

			// Preview subjects
			m_ViewerSubject = new Viewer.ViewerControlSingleOpenGL.SubjectNode();

			// Observe the experiment tree to determine the currently selected image
			m_ExpTreeValidator = SubjectManager.CreateValidator("ExpTree");
			m_ExpTreeValidator.UpdateEvent += new ObserverUpdateHandler(OnUpdateExpTreeValidator);
			// The validator watches the same selection and feeds it into the GL preview.
			m_ExpTreeValidator.Register(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID);

			// Set the iml description
			DMImageDescription imageDescription = new DMImageDescription();
			// With no image selected, an empty description is published.
			DMImage imageToCrop = GUISubject.DataManager.RetrieveImage(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			if(imageToCrop != null)
			{
				imageDescription = imageToCrop.GetImageDescription();
			}
			m_ProcessControl3DProjSubject.CurrentInputImageDesc.Set(imageDescription);

			//
			// Initialize user interface
			//
			m_Module3DProj = new Module3DProjection(
				m_ProcessControl3DProjSubject.ProjectionFilterParameterSet,
				m_ViewerSubject.Rotation,
				m_ProcessControl3DProjSubject.CurrentInputImageDesc);

			// Initialize builds the viewer from m_ViewerSubject and the module, so both must exist
			// before this call.
			Initialize("ID_Process_3DProjection", m_ProcessControl3DProjSubject, m_Module3DProj, true, true);

			// Set Operational
			Operational = VerifyCurrentlySelectedImage();
		}
		#endregion

		#region Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// The base class is disposed first; the local observers, viewer and subjects are
			// released after it.
			base.Dispose(disposing);

			if(m_Observer != null)
			{
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}

			if(m_Viewer != null)
			{
				m_Viewer.Dispose();
			}

			if (m_ViewerSubject != null)
			{
				m_ViewerSubject.Dispose();
			}

			if(m_ExpTreeValidator != null)
			{
				m_ExpTreeValidator.UpdateEvent -= new ObserverUpdateHandler(OnUpdateExpTreeValidator);
				m_ExpTreeValidator.Dispose();
			}

            if (m_ProcessControl3DProjSubject != null)
            {
                m_ProcessControl3DProjSubject.Dispose();
                m_ProcessControl3DProjSubject = null;
            }

			// The projection filter's shared split-image cache is cleared when this control goes
			// away.
			ProjectionFilter.ClearSplittedImageCache();
        }
		
		/// <summary>
		/// Checks the license for the 3D projection.
		/// </summary>
		/// <returns>True if the license is valid.</returns>
		protected override bool IsLicenseValid()
		{
			try
			{
                CommonDataStructures.License.LicenseHelper licenseHelper =
                    new CommonDataStructures.License.LicenseHelper();

                // License check plaintext (placeholder)
                byte[] source = new byte[62];

                // Keep in Sync with the Patch on the LASLIFE.EXE
                // Encrypted license check bytes (placeholder)
                byte[] encryptedSourceBytes = new byte[62];

                // Keep in Sync with the ID of the according license string for this special filter variant
                uint ComponentID = 10030;
                byte[] encryptedString = new byte[source.Length];
                encryptedString.Initialize();
                // Copying into a buffer of the plaintext's length keeps both arrays the same size
                // for the comparison.
                Array.Copy(encryptedSourceBytes, encryptedString, encryptedSourceBytes.Length);
                uint dummy = 0U;
                // Decrypt works on the copied buffer in place. A false return is turned into an
                // exception so that the catch reports the license as invalid.
                if (!licenseHelper.Decrypt(ComponentID, 42U, encryptedString, dummy))
                {
                    throw new Exception("No License for 3D");
                }
                // The decrypted bytes are compared against the plaintext only when a hardware
                // dongle is in use.
                if (CommonDataStructures.License.LMSLicense.IsHardwareDongle)
                {
                    bool res = source.Length == encryptedString.Length;

                    for (int i = 0; i < source.Length && res; i++)
                    {
                        res = (source[i] == encryptedString[i]);
                        if (!res)
                        {
                            throw new Exception("Decrypted string is not same as source string!");
                        }
                    }
                }
			}
			catch (Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
				return false;
			}
			return true;
		}

        /// <summary>
        /// Init controls.
        /// </summary>
        /// <param name="toolNameResourceID">Tool's name resource ID.</param>
        /// <param name="processControlSubject">Associated subject (created by derived class).</param>
        /// <param name="module">Associated module (created by the derived class).</param>
        /// <param name="bWithPreviewButton">True if the tool implements the preview button functionality.</param>
        /// <param name="bAllowCancellation">True if the tool implements cancel functionality.</param>
		protected override void Initialize(string toolNameResourceID, ProcessControl.SubjectNode processControlSubject, LMSControlPanel module, bool bWithPreviewButton, bool bAllowCancellation)
		{
			base.Initialize(toolNameResourceID, processControlSubject, module, bWithPreviewButton, bAllowCancellation);
			
			// Setup Preview
			m_ViewerSubject.OpenGLPreviewInputImageID = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID;
			m_ViewerSubject.CurrentROISetID.Set(0UL);
			m_ViewerSubject.Rotation.Set(new Rotation3D());
			m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(Viewer.Decorator.EViewerROIMode.eNone);
			m_ViewerSubject.InputElementID.Set(0);

			m_Viewer = new Viewer.ViewerControlSingleOpenGL(
				m_ViewerSubject, 
				new ProcessingActionDelegate(RotationPreview),
				new ProcessingActionDelegate(CancelFromGLPreviewWindow),
				m_ProcessControl3DProjSubject.Progress);
			m_Viewer.Anchor = AnchorStyles.Top;
			this.Controls.Add(m_Viewer);

			RearrangeChildControls();
		}
		
		/// <summary>
		/// Verifies that the currently selected image is valid for the process control.
		/// </summary>
		/// <returns>True if the image has been successfully validated.</returns>
		protected override bool VerifyCurrentlySelectedImage()
		{
			bool bImageIsValid = base.VerifyCurrentlySelectedImage(3, 1);

			// 3D Stack Information
			DMImage SelectedImage = GUISubject.DataManager.RetrieveImage(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			if(bImageIsValid && SelectedImage != null)
			{
				// Image Must not be 6D
				bImageIsValid &= !SelectedImage.GetImageDescription().HasDimension(EDimIdentifier.DimIdU);

				// Image must have a stack thickness
				double Length = SelectedImage.GetImageDescription().GetDimDescription(2).Length;
				// A stack whose Z extent is zero is rejected, since it has no thickness to
				// project.
				bImageIsValid &= !(Length == 0.0);

				// Set the subject entry
				m_ProcessControl3DProjSubject.CurrentInputImageDesc.Set(SelectedImage.GetImageDescription());
				// The module re-lays out its controls for the new description before this control
				// rearranges itself.
				m_Module3DProj.ArrangeControls();

				RearrangeChildControls();
			}

			return bImageIsValid;
		}
		
		/// <summary>
		/// Command patterns access local data in module.
		/// </summary>
		public override bool Operational
		{
			get
			{
				return base.Operational;
			}
			set
			{
				base.Operational = value;
			}
		}

		/// <summary>
		/// Creates an image containing the result of the process control run.
		/// </summary>
		/// <returns>The an image containing the result of the process control run.</returns>
		protected override DMImage CreateTempResultImage()
		{
			bool WholeSeriesProcessed;
			return CreateTempResultImage(false, false, out WholeSeriesProcessed);
		}

		/// <summary>
		/// Creates an image containing the result of the process control run.
		/// </summary>
		/// <param name="CurrentVolumeOnly">Create the Projection Only of the current Dimension Setting.</param>
		/// <param name="PreventSetParameters">Use the Parameter as they are in the filter.</param>
		/// <returns>The an image containing the result of the process control run.</returns>
		protected DMImage CreateTempResultImage(bool CurrentVolumeOnly, bool PreventSetParameters, out bool WholeSeriesProcessed)
		{
			if (!PreventSetParameters)
			{
				// Update parameters
				m_3DProjFilter.Parameters = m_ProcessControl3DProjSubject.ProjectionFilterParameterSet.Get();
			}

			DMImage TempResultImage = null;
			WholeSeriesProcessed = true;
			try
			{
				// Get the input image
				DMImage inputImage = GUISubject.DataManager.RetrieveImage(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());
				if(inputImage != null)
				{
					// Always create the whole time series by default or, if selected, only the current volume
					if (CurrentVolumeOnly && !m_Module3DProj.chkPreviewAll.Checked)
					{
						int[] CurrentDimPositions = m_ViewerSubject.CurrentDimPositions.Get();
						DMImageDescription InputImageDesc = inputImage.GetImageDescription();
						int DimCount = InputImageDesc.NumberOfDimensions;
						// Only when the image has exactly one stored position per non-default
						// dimension is a sub-image built. If the counts differ, the whole input
						// image is projected.
						if (DimCount == CurrentDimPositions.Length + DimensionNaming.DimensionsDefault)
						{
							DMImageDescription SubImageDesc = (DMImageDescription) InputImageDesc.Clone();
							ulong SubImageOffset = 0;
							for (int d = DimensionNaming.DimensionsDefault; d < DimCount; d++)
							{
								DMDimensionDescription DimDesc = InputImageDesc.GetDimDescription(d);
								// X, Y and Z are kept whole; every other dimension is pinned to
								// the viewer's current position.
								bool CanHandle = DimDesc.DimID == EDimIdentifier.Dim_X ||
									DimDesc.DimID == EDimIdentifier.Dim_Y ||
									DimDesc.DimID == EDimIdentifier.Dim_Z;
								if (!CanHandle)
								{
									// This stays true only while every dimension outside X, Y and
									// Z has a single element. A time series of 5 points therefore
									// reports false, because only one volume of it is projected.
									WholeSeriesProcessed &= DimDesc.NumberOfElements == 1;
									// The offset adds up the byte increment of each extra
									// dimension times its current position. For example, position
									// 3 with a BytesInc of 1024 adds 3072 bytes.
									SubImageOffset += (uint)CurrentDimPositions[d - DimensionNaming.DimensionsDefault] * DimDesc.MemoryIncrement.BytesInc;
									// The dimension is collapsed to one element so that the
									// sub-image spans only the volume at the current position.
									DimDesc.NumberOfElements = 1;
									SubImageDesc.AddDimDescription(DimDesc, true);
								}
							}

							IImage InputImage = inputImage.GetSubImage(SubImageOffset, SubImageDesc);
							m_3DProjFilter.InputImage = InputImage;
						}
						else
						{
							m_3DProjFilter.InputImage = inputImage;
						}
					}
					else
					{
						m_3DProjFilter.InputImage = inputImage;
					}

					m_3DProjFilter.GenerateOutputData();          
					TempResultImage = (DMImage) m_3DProjFilter.OutputImage;
				}
			}
			catch (DMException ex)
			{
				// For this error code the user is asked to crop the stack. All DMExceptions are
				// traced, and the method then returns null.
				if (ex.ErrorCode == 1012)
				{
					RALVONOMessageBox.Show("Large image stacks are not yet supported. Please use crop tool to reduce size.");
				}

				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
			catch(Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
				
				RALVONOMessageBox.Show("Image processing failed.\r\nDetails: " + ex.Message);
			}

			// The result is null when no image is selected or when projection failed.
			return TempResultImage;
		}

		/// <summary>
		/// GL Preview Button has been pressed.
		/// </summary>
		protected void CancelFromGLPreviewWindow()
		{
			// This is ignored while Apply is running.
			if (CancelFromGLPreviewAllowed)
			{
				Cancel();
			}
		}

		/// <summary>
		/// Cancel has been requested.
		/// </summary>
		protected override void Cancel()
		{
			// Cancellation only sets a stop flag, which the filter checks while it runs.
			m_3DProjFilter.StopExecution = true;
		}

		/// <summary>
		/// Reset parameters back to their defaults.
		/// </summary>
		protected override void Reset()
		{
			// Reset Projection Filter
			m_ProcessControl3DProjSubject.ProjectionFilterParameterSet.Set(new ProjectionFilter.ParameterSet());

			// Reset the rotation
			m_ViewerSubject.Rotation.Set(new Rotation3D());
			// The reset values are pushed to the observers straight away so the module and viewer
			// show them.
			SubjectManager.Update();
		}
		
		/// <summary>
		/// Preview has been pressed.
		/// </summary>
		protected override void Preview()
		{
			bool WholeSeriesProcessed = false;

			// Create Temp Image Temporaly to Stop Viewer Computing - performance issue 
			m_ProcessControlSubject.ChangeButtons.ShowCancelOnPreviewBtn.Value = true;
			SubjectManager.Update();

			DMImage tempImage = CreateTempResultImage(true, false, out WholeSeriesProcessed);

			if (tempImage != null)
			{
				// Create temporary output image
				m_ViewerSubject.InputElementID.Set(tempImage.ElementID);
				// Incrementing the status counter tells the viewer to reload, even when the
				// element ID has not changed.
				m_ViewerSubject.Display.InputImageStatus.Set(1 + m_ViewerSubject.Display.InputImageStatus.Get());			

				// Create Temp Image and Start Viewer Calculation
				if (m_TempResultImage != null)
				{
					m_TempResultImage.Delete();
					m_TempResultImage = null;
				}
				// Only a projection covering the whole series is kept as the temp result. A
				// single-volume preview lives only in the viewer.
				if (WholeSeriesProcessed)
				{
					m_TempResultImage = tempImage;
				}

				// Switch Button Setup
				m_ProcessControlSubject.ChangeButtons.ShowCancelOnPreviewBtn.Value = false;
				m_ProcessControlSubject.ChangeButtons.PreviewEnabled.Set(true);

				SubjectManager.Update();
			}
			else
			{
				m_ProcessControlSubject.ChangeButtons.ShowCancelOnPreviewBtn.Value = false;
				SubjectManager.Update();
			}
		}

		/// <summary>
		/// Apply has been pressed.
		/// </summary>
		protected override void Apply()
		{
			#region Validate License again (to prevents skipping of the initial validation)
			try
			{
				// Disallow cancelling from the GL preview while applying
				CancelFromGLPreviewAllowed = false;

                CommonDataStructures.License.LicenseHelper licenseHelper =
                    new CommonDataStructures.License.LicenseHelper();

                // License check plaintext (placeholder)
                byte[] source = new byte[62];

                // Keep in Sync with the Patch on the LASLIFE.EXE
                // Encrypted license check bytes (placeholder)
                byte[] encryptedSourceBytes = new byte[62];

                // Keep in Sync with the ID of the according license string for this special filter variant
                uint ComponentID = 10030;
                byte[] encryptedString = new byte[source.Length];
                encryptedString.Initialize();
                Array.Copy(encryptedSourceBytes, encryptedString, encryptedSourceBytes.Length);
                uint dummy = 0U;
                if (!licenseHelper.Decrypt(ComponentID, 42U, encryptedString, dummy))
                {
                    throw new Exception("No License for 3D");
                }
                if (CommonDataStructures.License.LMSLicense.IsHardwareDongle)
                {
                    bool res = source.Length == encryptedString.Length;

                    for (int i = 0; i < source.Length && res; i++)
                    {
                        res = (source[i] == encryptedString[i]);
                        if (!res)
                        {
                            throw new Exception("Decrypted string is not same as source string!");
                        }
                    }
                }
			}
			catch (Exception ex)
			{
				// The flag is restored here because this return leaves before the later
				// try/finally is entered.
				CancelFromGLPreviewAllowed = true;

				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();

				RALVONOMessageBox.Show("No License for 3D!\r\nDetails: " + ex.Message);
				return;
			}
			#endregion

			try
			{
				// Set proper suffix
				ProjectionFilter.ParameterSet parameters = m_ProcessControl3DProjSubject.ProjectionFilterParameterSet.Get();
				// A projection method not listed here leads to no Apply call at all, so no result
				// image is saved.
				if (parameters.ProjectionMethod == EProjectionMethod.eMaxProjection)
				{
                    this.Apply("ID_ImageSuffix_3dProjMax");
				}
				else if (parameters.ProjectionMethod == EProjectionMethod.eAveProjection)
				{
                    this.Apply("ID_ImageSuffix_3dProjAve");
				}
				else if (parameters.ProjectionMethod == EProjectionMethod.eTransProjection)
				{
                    this.Apply("ID_ImageSuffix_3dProjTrans");
				}
				else if (parameters.ProjectionMethod == EProjectionMethod.eHCCProjection)
				{
                    this.Apply("ID_ImageSuffix_3dProjHCC");
				}
			}
			finally
			{
				CancelFromGLPreviewAllowed = true;
			}
		}

		/// <summary>
		/// Rearrange child controls.
		/// </summary>
		protected override void RearrangeChildControls()
		{
			base.RearrangeChildControls();
			// The layout is skipped until both the module and the viewer exist, since the base
			// Initialize may call it earlier.
			if (m_Module != null && m_Viewer != null)
			{
				m_Viewer.Location = new System.Drawing.Point(4, 4);
				// The viewer fills the area above the module with fixed margins. For example, a
				// 400x600 panel with a 200 px module gives a 384x376 viewer.
				m_Viewer.Size = new System.Drawing.Size(Size.Width - 16, Size.Height - 24 - m_Module.Size.Height);
			}
		}
		
		/// <summary>
		/// Tells the viewers to show the original image.
		/// (called e.g. when the current user element/image is changed in the selector)
		/// </summary>
		protected override void ResetTempResultImage()
		{
			if(m_ViewerSubject != null)
			{
				// clear preview
				m_ViewerSubject.InputElementID.Set(0);
			}

			base.ResetTempResultImage();
		}

		/// <summary>
		/// Handles the update event of an observer.
		/// </summary>
		/// <param name="sender">Sender of the update event.</param>
		/// <param name="e">Event arguments.</param>
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			if(m_Observer.HasEntryChanged(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID))
			{
				DMImageDescription imageDescription = new DMImageDescription();

				DMImage imageToCrop = GUISubject.DataManager.RetrieveImage(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());
				if(imageToCrop != null)
				{
					imageDescription = imageToCrop.GetImageDescription();
				}

				m_ProcessControl3DProjSubject.CurrentInputImageDesc.Set(imageDescription);

				// A new selection re-runs validation and drops any preview made from the old
				// image.
				Operational = VerifyCurrentlySelectedImage();
				
				// Set Viewer Preview Input Image to invalid
				ResetTempResultImage();
			}

			if (m_Observer.HasEntryChanged(m_ProcessControl3DProjSubject.ProjectionFilterParameterSet))
			{
				ImageProcessing.ProjectionFilter.ParameterSet parameters = m_ProcessControl3DProjSubject.ProjectionFilterParameterSet.Get();
				// The slice thickness parameter sets the viewer's Z stretch, so the 3D preview
				// keeps the chosen proportions.
				m_ViewerSubject.StretchFactorZ.Set(parameters.SliceThickness);

				// Set Viewer Preview Input Image to invalid
				ResetTempResultImage();
				RearrangeChildControls();
			}
		}

		/// <summary>
		/// Validator has detected a change in the element experiment tree.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void OnUpdateExpTreeValidator(object sender, System.EventArgs e)
		{
			// Failures while following the selection are traced only and never reach the user.
			try
			{
				// ExpTree has changed
				int elementID = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get();
				m_ViewerSubject.OpenGLPreviewInputImageID.Set(elementID);

				// Check if the selected image is a different channel count
				DMImage imageToPreview = GUISubject.DataManager.RetrieveImage(elementID);
				// The channel count is forwarded only when the selected element resolves to an
				// image.
				if(imageToPreview != null)
				{
					m_ViewerSubject.OpenGLPreviewInputChannelCount.Set(imageToPreview.GetImageDescription().NumberOfChannels);
				}

				// Set Viewer Preview Input Image to invalid, recompute last temp image
				ResetTempResultImage();
				SubjectManager.Update();
			}
			catch(Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
		}

		/// <summary>
		/// Recomputes the preview and forces it to load into the GL preview
		/// </summary>
		private void RotationPreview()
		{
			ProjectionFilter.ParameterSet Parameters = m_ProcessControl3DProjSubject.ProjectionFilterParameterSet.Get();
			// In movie mode, the rotation preview renders one frame at the current viewer rotation
			// instead of the whole movie.
			if (Parameters.CreateMovie)
			{
				// Create Projection for Current Position
				// Set Viewing Angle
				Parameters.ViewingAngle = m_ViewerSubject.Rotation.Get();

				// Don't Create a Movie
				Parameters.CreateMovie = false;
				Parameters.FrameCount = 1;

				m_3DProjFilter.Parameters = Parameters;

				bool WholeSeriesProcessed = false;
				// PreventSetParameters is true so that the single-frame parameters set just above
				// are used, not the stored set.
				DMImage tempImage = CreateTempResultImage(true, true, out WholeSeriesProcessed);
				if (tempImage != null)
				{
					// Create temporary output image
					m_ViewerSubject.InputElementID.Set(tempImage.ElementID);
					m_ViewerSubject.Display.InputImageStatus.Set(1 + m_ViewerSubject.Display.InputImageStatus.Get());			

					// Create Temp Image and Start Viewer Calculation
					if (m_TempResultImage != null)
					{
						m_TempResultImage.Delete();
						m_TempResultImage = null;
					}
					if (WholeSeriesProcessed)
					{
						m_TempResultImage = tempImage;
					}

					// Switch Button Setup
					m_ProcessControlSubject.ChangeButtons.PreviewEnabled.Set(true);

					SubjectManager.Update();
				}
				
				// Stop Preview Generation Pipeline
				if (m_TempResultImage != null)
				{
					m_TempResultImage.Delete();
					m_TempResultImage = null;

					// Reset Parameters
					Parameters = m_ProcessControl3DProjSubject.ProjectionFilterParameterSet.Get();
					m_3DProjFilter.Parameters = Parameters;
				}
			}
			else
			{
				// Without movie mode, a rotation preview is the same as a normal preview.
				Preview();
			}
		}

		/// <summary>
		/// Notification that a single frame of the filter process has been completed.
		/// </summary>
		/// <param name="frameIndex">Index of the frame.</param>
		private void OnFrameCompleted(int frameIndex)
		{
		}
        #endregion

        #region Nested classes
        /// <summary>
        /// Derived Subject Class, storing Subject Node specific Stuff
        /// </summary>
        public class SubjectNode : ProcessControl.SubjectNode
        {
            public ITSubjectEntry<ProjectionFilter.ParameterSet> ProjectionFilterParameterSet;
            public ITSubjectEntry<DMImageDescription> CurrentInputImageDesc;

            /// <summary>
            /// Constructor
            /// </summary>
            public SubjectNode() : base("ProcessControl3DProj")
            {
                InitializeEntries();
            }

            void InitializeEntries()
            {
                // Both entries start with default values, so readers never see null before the
                // first selection.
                ProjectionFilterParameterSet = m_Subject.CreateEntry<ProjectionFilter.ParameterSet>("ProjectionFilterParameterSet", new ProjectionFilter.ParameterSet());
                CurrentInputImageDesc = m_Subject.CreateEntry<DMImageDescription>("CurrentInputImageDesc", new DMImageDescription());
            }
        }
        #endregion
    }
}
