/*
 * Wires a three-channel FRET image process: the constructor loads calibration coefficients from a
 * temp-folder XML file, puts them into a shared subject entry, and hooks observers onto that
 * entry, the method entry, the experiment-tree selection and a background ROI set. When the user
 * draws a background ROI, the per-channel mean intensities inside it are written back into the
 * same parameter entry. Any change to parameters, method or selected image discards the temporary
 * result, and CreateTempResultImage then rebuilds it by running FRETFilter with pixel shifts from
 * the calibration. Reset and SwitchToImage both rebuild the coefficients from calibration data.
 */
using System;
using DoubleViewerSubjectNode = LASLife.Viewer.ViewerControlDouble.SubjectNode;

namespace LASLife.Process
{
	public class ProcessControlFRETApp : ProcessControlWithViewer 
	{
		#region SubjectNode singleton class ---------------------------------------

		public class SubjectNode : ProcessControl.SubjectNode
		{
			/// <summary>
			/// Integer selector for the FRET method; CreateTempResultImage casts it to
			/// ImageProcessing.FRETMethod, and 0 is both its initial value and the value Reset
			/// restores.
			/// </summary>
			public SoftwarePatterns.ITSubjectEntry<int>							FRETMethod;

			/// <summary>
			/// Holds the coefficients and background intensities for the filter; the side-panel
			/// module, the ROI handler and SwitchToImage all write it, and its changes drive
			/// OnUpdateObserver.
			/// </summary>
			public SoftwarePatterns.ITSubjectEntry<ImageProcessing.FRETFilter.ParameterSet>
																					FRETFilterParameterSet;

			public SubjectNode() : base("ProcessControlFRETApp")
			{
				this.InitializeEntries();
			}

			private void InitializeEntries()
			{
				this.FRETMethod	= this.m_Subject.CreateEntry<int>("FRETMethod", 0);

				this.FRETFilterParameterSet = this.m_Subject.CreateEntry<ImageProcessing.FRETFilter.ParameterSet>(
					"FRETFilterParameterSet", new ImageProcessing.FRETFilter.ParameterSet());
			}
		}
		#endregion

		#region Member variables --------------------------------------------------

		private SoftwarePatterns.IObserver									m_Observer;
		private SoftwarePatterns.IObserver									m_ObserverROI;

		private ProcessControlFRETApp.SubjectNode							m_ControlFRETAppSubject;	// process-specific Subject
		private LASLife.Modules.ModuleFRETCalcApp							m_ModuleFRETCalcApp;		// module that serves as process right panel
		private ProcessFilterProgressAdapter				m_ProgressAdapter;			// adapter for monitoring progress

		private SoftwarePatterns.ITSubjectEntry<CommonDataStructures.ObjectChangeDescription>
																			m_EntryROI;

		private CommonDataStructures.ROIs.ROISet							m_RoiSet;
		private ImageProcessing.FRETFilter									m_FRETFilter;

		private FRETCalcParams												m_FRETCalcParams;
		/// <summary>
		/// Coefficients as loaded at construction; Reset rebuilds the parameter set from these,
		/// while m_FRETCalcParams is replaced on each image switch.
		/// </summary>
		private FRETCalcParams												m_InitialFRETCalcParams;

		#endregion

		#region Constructor -------------------------------------------------------

		public ProcessControlFRETApp()
		{
			Name = "ProcessControlFRETApp";

			m_ControlFRETAppSubject						= new SubjectNode();
			m_FRETFilter								= new ImageProcessing.FRETFilter();

			//load FRETCalcParams from file:
			FRETCalcParams fretCalcParams				= LoadFRETFilterParams();
			m_FRETCalcParams							= fretCalcParams;
			m_InitialFRETCalcParams						= fretCalcParams;

			//initialize FRETFilter ParameterSet:
			ImageProcessing.FRETFilter.ParameterSet p	= new ImageProcessing.FRETFilter.ParameterSet();
			// The four calibration coefficients map one to one onto Alpha, Beta, Gamma and Delta;
			// background intensities keep the ParameterSet defaults here.
			p.Alpha										= fretCalcParams.FRETCoeff1;
			p.Beta										= fretCalcParams.FRETCoeff2;
			p.Gamma										= fretCalcParams.FRETCoeff3;
			p.Delta										= fretCalcParams.FRETCoeff4;
			m_ControlFRETAppSubject.FRETFilterParameterSet.Set(p);

			//add ROIs:
			ClearROIs();

			m_RoiSet												= CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_FRETApp_Background);
			DoubleViewerSubjectNode.Instance.CurrentROISetID.Set(CommonDataStructures.ROIs.ROIRepository.ROISetID_FRETApp_Background);
			m_RoiSet												= CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_FRETApp_Background);
			// Observing the ROI set's own entry means that drawing or editing the background ROI
			// calls OnUpdateObserverROI.
			m_EntryROI												= m_RoiSet.SubjectEntry;
			m_ObserverROI											= SoftwarePatterns.SubjectManager.CreateObserver("ROI");
			m_ObserverROI.UpdateEvent								+= new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserverROI);
			m_ObserverROI.Register									(m_EntryROI);


			// Routes filter progress into the Progress entry inherited from
			// ProcessControl.SubjectNode.
			m_ProgressAdapter		= new ProcessFilterProgressAdapter(m_FRETFilter , m_ControlFRETAppSubject.Progress );

			// Register as an observer of ProcessControlFRETApp entries
			m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("ProcessControlFRETApp");
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);

			// Register as an observer of other entries
			m_Observer.Register(m_ControlFRETAppSubject.FRETFilterParameterSet);
			m_Observer.Register(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID);
			m_Observer.Register(m_ControlFRETAppSubject.FRETMethod);

			// initialise the process control
			//-------------------------------
			InitControl();

			DoubleViewerSubjectNode.Instance.CurrentROISetID.Set(CommonDataStructures.ROIs.ROIRepository.ROISetID_FRETApp_Background);
			SoftwarePatterns.SubjectManager.Update();
		}

		/// <summary>
		/// Without the file, the result is a default FRETCalcParams, so a missing calibration file
		/// gives default coefficients and shifts rather than an error.
		/// </summary>
		FRETCalcParams LoadFRETFilterParams()
		{
			FRETCalcParams	val			= new FRETCalcParams();

			string tempPath				= System.IO.Path.GetTempPath();
			string filename				= System.IO.Path.Combine(tempPath, "LastFretCalcParams.xml");

			if(System.IO.File.Exists(filename))
				val							= FRETCalcParams.LoadSettings(filename, true);

			return val;
		}

		/// <summary>
		/// Measures the ROI's mean in each of the first three channels and stores them as
		/// ChannelBackgroundIntensities; images with two or fewer channels, or a current image that
		/// is not a DMImage, leave the parameters unchanged.
		/// </summary>
		private void CalculateMeanIntensity(CommonDataStructures.ROIs.ROI roi	)
		{
			if(m_ControlFRETAppSubject == null)
			{
				return;
			}

			try
			{
				double[] mean												= new double[3];

				//get data from input image:
				TaldeVel.DMObject dmObject					= GUISubject.DataManager.Instance.Factory.GetElement(DoubleViewerSubjectNode.Instance.CurrentImageID.Get());

				if(dmObject is TaldeVel.DMImage)
				{
					TaldeVel.DMImage dmImage					= (TaldeVel.DMImage)dmObject;
					TaldeVel.DMImageDescription imgDesc		= dmImage.GetImageDescription();
					int numChannels							= imgDesc.NumberOfChannels;

					if (numChannels > 2)
					{
						Quantification.ROIEvaluator roiEvaluator				= new Quantification.ROIEvaluator();
						roiEvaluator.ROI										= roi;

						TaldeVel.DMImageDescription		newImgDesc				= (TaldeVel.DMImageDescription)imgDesc.Clone();
						newImgDesc.RemoveAllChannelDescriptions();

						for (int ch = 0; ch < 3; ch++)
						{
							TaldeVel.DMChannelDescription	chD			= imgDesc.GetChannelDescription(ch);
							TaldeVel.DMChannelDescription	newChD		= (TaldeVel.DMChannelDescription)chD.Clone();
							// The cloned description gets a zero offset, while GetSubImage
							// receives the channel's original offset, so each sub-image starts at
							// that channel's data and is read as a one-channel image.
							newChD.MemoryOffset.BytesInc				= 0;

							// The description is cleared on every pass, so it holds only the
							// entry for channel ch.
							newImgDesc.RemoveAllChannelDescriptions();
							newImgDesc.AddChannelDescription(newChD, true);

							TaldeVel.IImage	subImg										= dmImage.GetSubImage(chD.MemoryOffset.BytesInc, newImgDesc);


							roiEvaluator.InputImage =  subImg;
							Quantification.ROIStatistics roiStatistics	= roiEvaluator.GetStatistics();

							// For example, a ROI over a region averaging 12.5, 30 and 7 in
							// channels 0 to 2 gives mean = {12.5, 30, 7}.
							mean[ch]									= roiStatistics.MeanValue;
						}
						

						ImageProcessing.FRETFilter.ParameterSet p		= m_ControlFRETAppSubject.FRETFilterParameterSet.Get();
						p.ChannelBackgroundIntensities					= mean;
						// Setting the entry marks it changed, which makes OnUpdateObserver discard
						// the current temporary result.
						m_ControlFRETAppSubject.FRETFilterParameterSet.Set(p);
					}
				}
			}
			catch(Exception ex)
			{
				string msg	= ex.Message;
				throw ex;
			}
		}

		private void InitControl()
		{
			// create module and set it as the right panel of our process
			m_ModuleFRETCalcApp		= new LASLife.Modules.ModuleFRETCalcApp(
				m_ControlFRETAppSubject.FRETFilterParameterSet,
				m_ControlFRETAppSubject.FRETMethod);

			this.Size				= new System.Drawing.Size(1000, 600);

			// pass process GUI to ProcessControl
			base.Initialize("ID_Process_FRET_App", m_ControlFRETAppSubject, m_ModuleFRETCalcApp, true, true);

			// add decorators responsible for handling ROIs.
			try
			{
				Viewer.Decorator.DecoratorROI decoratorDefaultROI		= new Viewer.Decorator.DecoratorROI(
					m_Viewer.LeftDisplay,
					DoubleViewerSubjectNode.Instance,
					DoubleViewerSubjectNode.Instance.LeftDisplay
				);
				// Mouse, keyboard and painting events are routed to the ROI decorator so the user
				// can draw the background ROI on the left display.
				m_Viewer.LeftDisplay.EventProxy.RegisterDecoratorWithEventSet(decoratorDefaultROI, Viewer.EDecoratorEventSet.eMouse | Viewer.EDecoratorEventSet.eKeyboard | Viewer.EDecoratorEventSet.ePainting);
			}
			catch(Exception ex)
			{
				string msg	= ex.Message;
				throw ex;
			}

			UpdateViewer();

			// perform initial update
			SoftwarePatterns.SubjectManager.Update(m_Observer);
		}
		#endregion

		#region Dispose -----------------------------------------------------------

		protected override void Dispose(bool disposing)
		{
			// The base is disposed first; then both observers are unhooked and disposed, and the
			// subject node is released last.
			base.Dispose(disposing);

			if (m_Observer != null)
			{
				m_Observer.UpdateEvent	-= new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer				= null;
			}

			if (m_ObserverROI != null)
			{
				m_ObserverROI.UpdateEvent	-= new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserverROI);
				m_ObserverROI.Dispose();
				m_ObserverROI				= null;
			}

			if (m_ControlFRETAppSubject != null)
			{
				m_ControlFRETAppSubject.Dispose();
				m_ControlFRETAppSubject = null;
			}
		}
		#endregion

		#region ProcessControl implementation -------------------------------------

		protected override bool VerifyCurrentlySelectedImage()
		{
			// Passes the fixed bounds 2 and 3 to the base overload that checks the selected image.
			return VerifyCurrentlySelectedImage(2, 3);
		}

		/// <summary>
		/// Returns null when the selected element is not a DMImage or its lookup throws a
		/// DMException, which is only traced.
		/// </summary>
		protected override TaldeVel.DMImage CreateTempResultImage()
		{
			TaldeVel.DMImage dmResultImage	= null;
			TaldeVel.DMObject dmObject		= null;

			// get DMObject of element selected in Experiment tree
			try
			{
				dmObject = GUISubject.DataManager.Instance.Factory.GetElement(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			}
			catch(TaldeVel.DMException e)
			{
				SoftwarePatterns.DebugTracer Trace = new SoftwarePatterns.DebugTracer();
				Trace.Write(e);
				Trace.Trace();
			}

			// If there's a valid object, evaluate its type
			if(dmObject != null && dmObject is TaldeVel.DMImage)
			{
				// create Pixelshift attachment
				System.Drawing.Point[] pixelShiftArray		= new System.Drawing.Point[3];

				//first pixelshift of first channel is always (0,0):
				pixelShiftArray[0].X						= 0;
				pixelShiftArray[0].Y						= 0;
				
				//read "real" FRETCalc pixelshift values
				if(m_FRETCalcParams != null)
				{
					// Channel 0 is the reference; channels 1 and 2 are shifted by the donor shifts
					// from the loaded calibration, e.g. ShiftX2To1Donor = 3 and ShiftY2To1Donor =
					// -1 gives (3, -1) for channel 1.
					pixelShiftArray[1]						= new System.Drawing.Point(m_FRETCalcParams.ShiftX2To1Donor, m_FRETCalcParams.ShiftY2To1Donor);
					pixelShiftArray[2]						= new System.Drawing.Point(m_FRETCalcParams.ShiftX3To1Donor, m_FRETCalcParams.ShiftY3To1Donor);
				}
				else
				{
					pixelShiftArray[1]						= new System.Drawing.Point(0,0);
					pixelShiftArray[2]						= new System.Drawing.Point(0,0);
				}

				CommonDataStructures.Attachments.ChannelPixelShiftsAttachment attachment = new CommonDataStructures.Attachments.ChannelPixelShiftsAttachment();
				attachment.PixelShiftArray					= pixelShiftArray;

				// let the filter process the data
				TaldeVel.DMImage dmInputImage	= (TaldeVel.DMImage)dmObject;

				//assign pixelshift attachment to InputImage;
				try
				{
					dmInputImage.SetAttachment(attachment, true);
				}
				catch(System.Exception ex)
				{
					// A failed attachment is only reported to the user; filtering still runs on
					// the image without it.
					VelmeTro.GUI.RALVONOMessageBox.Show(
						"Could not create pixel shift attachment:\n" + ex.Message
						, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				}

				//set inputImage to filter
				m_FRETFilter.InputImage						= (TaldeVel.IImage)dmObject;

				ImageProcessing.FRETFilter.ParameterSet p	= m_ControlFRETAppSubject.FRETFilterParameterSet.Get();
				
				//set FRETMethod
				p.Method									= (ImageProcessing.FRETMethod)m_ControlFRETAppSubject.FRETMethod.Get();
				
				m_FRETFilter.Parameters						= p;
				m_FRETFilter.GenerateOutputData();

				dmResultImage								= (TaldeVel.DMImage)m_FRETFilter.OutputImage;
			}

			return dmResultImage;
		}

		protected override void Cancel()
		{
			// Only raises the stop flag; the running filter has to notice it and end
			// GenerateOutputData on its own.
			m_FRETFilter.StopExecution						= true;
		}

		protected override void Reset()
		{
			ClearROIs();

			m_RoiSet										= CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_FRETApp_Background);

			ImageProcessing.FRETFilter.ParameterSet p		= new ImageProcessing.FRETFilter.ParameterSet();
			// Coefficients come back from the values loaded at construction, and the new
			// ParameterSet drops any background intensities measured from a ROI.
			p.Alpha											= m_InitialFRETCalcParams.FRETCoeff1;
			p.Beta											= m_InitialFRETCalcParams.FRETCoeff2;
			p.Gamma											= m_InitialFRETCalcParams.FRETCoeff3;
			p.Delta											= m_InitialFRETCalcParams.FRETCoeff4;
			m_ControlFRETAppSubject.FRETFilterParameterSet.Set(p);
			m_ControlFRETAppSubject.FRETFilterParameterSet.Set(p);
			m_ControlFRETAppSubject.FRETMethod.Set(0);
			// Broadcasts the pending changes so observers, including OnUpdateObserver, see the
			// reset values.
			SoftwarePatterns.SubjectManager.Update();
		}

		protected override void Apply()
		{
			Apply("ID_ImageSuffix_FRET");
		}
		#endregion

		#region Private methods ---------------------------------------------------

		private void UpdateViewer()
		{
			// Bumping the counter (e.g. from 4 to 5) acts as a change signal that makes the right
			// display reload its input.
			DoubleViewerSubjectNode.Instance.RightDisplay.InputImageStatus.Set(
				DoubleViewerSubjectNode.Instance.RightDisplay.InputImageStatus.Get() + 1);
		}
		
		/// <summary>
		/// Each branch ends in ResetTempResultImage, so any change to the selection, the method or
		/// the parameters discards the temporary result.
		/// </summary>
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			bool bRefreshChain	= false;

			if (m_Observer.HasEntryChanged(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID))
			{
				// image selection changed
				ResetTempResultImage();
				// Operational is decided before SwitchToImage runs, so it reflects only the newly
				// selected image and not whether loading it later succeeds.
				Operational			= VerifyCurrentlySelectedImage();
				SwitchToImage(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());
				bRefreshChain		= true;
			}

			if (m_Observer.HasEntryChanged(m_ControlFRETAppSubject.FRETMethod))
			{
				//nothing,just refresh process
				bRefreshChain		= true;
			}

			if (m_Observer.HasEntryChanged(m_ControlFRETAppSubject.FRETFilterParameterSet)
				|| bRefreshChain)
			{
				// FRET parameters changed
				ResetTempResultImage();
			}
		}

		protected virtual void OnUpdateObserverROI(object sender, System.EventArgs e)
		{
			UInt64 roiSetId				= DoubleViewerSubjectNode.Instance.CurrentROISetID.Get();

			// Reads the set selected in the viewer by its current ID, not m_RoiSet, and uses only
			// its first ROI; an empty set, for example after ClearROIs, changes nothing.
			if(m_ObserverROI.HasEntryChanged(m_EntryROI))
			{
				UInt64 roiSetID					= DoubleViewerSubjectNode.Instance.CurrentROISetID.Get();
				CommonDataStructures.ROIs.ROISet roiSet			= CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(roiSetID);

				if(roiSet.Count > 0)
				{
					CommonDataStructures.ROIs.ROI roi = (CommonDataStructures.ROIs.ROI)roiSet[0];	// get first ROI -> ROISet always only contains 1 ROI
					CalculateMeanIntensity(roi);
					// Pushes the new background intensities to observers right away so the result
					// is discarded and the panel can show the values.
					SoftwarePatterns.SubjectManager.Update();

				}
			}
		}

		private void ClearROIs()
		{
			CommonDataStructures.ROIs.ROISet roiSet			= CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_FRETApp_Background);
			roiSet.Clear();
		}

		/// <summary>
		/// Loads the image and re-reads calibration from file, so coefficients
		/// edited by hand are overwritten on every image switch and background intensities restart
		/// at zero.
		/// </summary>
		private void SwitchToImage(int ImageID)
		{
			TaldeVel.DMObject	dmObject		= null;

			try
			{
				// When retrieval throws a DMException it is only traced, dmObject stays null, and
				// the parameters are left as they were.
				dmObject					= GUISubject.DataManager.RetrieveImage(ImageID);
			}
			catch(TaldeVel.DMException e)
			{
				SoftwarePatterns.DebugTracer Trace		= new SoftwarePatterns.DebugTracer();
				Trace.Write(e);
				Trace.Trace();
			}
			
			if(dmObject != null && dmObject is TaldeVel.DMImage)
			{
				//load FRETCalcParams from file:
				FRETCalcParams fretCalcParams				= LoadFRETFilterParams();
				m_FRETCalcParams							= fretCalcParams;

				//initialize FRETFilter ParameterSet:
				ImageProcessing.FRETFilter.ParameterSet p	= new ImageProcessing.FRETFilter.ParameterSet();
				p.Alpha										= fretCalcParams.FRETCoeff1;
				p.Beta										= fretCalcParams.FRETCoeff2;
				p.Gamma										= fretCalcParams.FRETCoeff3;
				p.Delta										= fretCalcParams.FRETCoeff4;
				// The three background values start at zero until a background ROI is drawn again.
				p.ChannelBackgroundIntensities				= new double[3];

				//switch to previously selected image
				m_FRETFilter.InputImage						= (TaldeVel.DMImage)dmObject;
				// The entry is set after the filter's input changes, so observers reacting to new
				// parameters already see the new image on the filter.
				m_ControlFRETAppSubject.FRETFilterParameterSet.Set(p);
			}
		}
		#endregion

	}
}
