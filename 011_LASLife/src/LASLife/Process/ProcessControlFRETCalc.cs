/*
 * Lets the user measure the first three channels of the viewer's current image inside a drawn ROI
 * for four steps: donor background, donor signal, acceptor background and acceptor signal. Once
 * all four steps are accepted, it derives four coefficients from those measurements. Three
 * observers drive it: one on the parameter set and the tree selection, one on the active ROI set's
 * entry, and one on the accept flag. A change to the Donor or Background flag switches the active
 * ROI set. An ROI change writes three means into the matching fields, and an accept marks that
 * step done. Apply saves the parameters to the temp folder.
 */
namespace LASLife.Process
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;

	using GUISubject;
	using GUISubject.Interfaces;
	using GUISubject.SubjectNodes;

	using LASAF.Common;

	using LASLife.Modules;

	using TaldeVel;


	using CommonDataStructures;
	using CommonDataStructures.ROIs;
	using CommonDataStructures.MessageNotification;

	using VelmeTro.GUI;

	using SoftwarePatterns;

	using Quantification;

	using Viewer;
	using Viewer.Decorator;
	using DoubleViewerSubjectNode = LASLife.Viewer.ViewerControlDouble.SubjectNode;

	#region ProcessControlFRETCalc
	/// <summary>
	/// The process control implements the functionalities provided by the FRET-calculation-page.
	/// </summary>
	public class ProcessControlFRETCalc : ProcessControlWithViewer
	{
		/// <summary>
		/// Settings are saved in a file in the temp folder
		/// </summary>
		public const string PARAM_SAVE_FILE = "LastFretCalcParams.xml";

		/// <summary>
		/// m_Observer watches the parameter set and the tree selection, m_ObserverROI watches the
		/// active ROI set, and m_ObserverAccept watches the accept flag.
		/// </summary>
		private IObserver m_Observer;
		private IObserver m_ObserverROI;
		private IObserver m_ObserverAccept;

		/// <summary>
		/// hold all public subject nodes of this process control.
		/// </summary>
		private ProcessControlFRETCalc.SubjectNode m_ControlFRETCalcSubject;
		/// <summary>
		/// hold the FRET control panal
		/// </summary>
		private LASLife.Modules.ModuleFRETCalcSettings m_ModuleFRETCalcSettings;

		/// <summary>
		/// Entry of the ROI set currently being drawn. OnUpdateObserverROI tests it for changes,
		/// and OnUpdateObserver replaces it whenever the step changes.
		/// </summary>
		private ITSubjectEntry<ObjectChangeDescription> m_EntryROI;
		private ROISet m_RoiSet;

		/// <summary>
		/// Last seen Donor and Background flags, starting at donor background to match the ROI set
		/// chosen in the constructor. ROI sets are switched only when a flag differs from these.
		/// </summary>
		bool m_bDonor = true;
		bool m_bBackground = true;
		/// <summary>
		/// One flag per step, set only by OnUpdateObserverAccept and cleared only by Reset.
		/// Coefficients are computed only when all four are true.
		/// </summary>
		bool m_bDonorBGDone;
		bool m_bDonorSignalDone;
		bool m_bAcceptorBGDone;
		bool m_bAcceptorSignalDone;
		//---------
		public ProcessControlFRETCalc() 
		{
			// The subject node must exist before observers register on its entries and before
			// InitControl hands those entries to the settings module.
			m_ControlFRETCalcSubject = new SubjectNode();

			// Empties all four FRET ROI sets so that no leftover ROI feeds the first measurement.
			ClearROIs();
			
			m_RoiSet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FRETCalc_DonorBG);
			m_EntryROI = m_RoiSet.SubjectEntry;

			m_ObserverROI = SubjectManager.CreateObserver("ROI");
			m_ObserverROI.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserverROI);
			m_ObserverROI.Register(m_EntryROI);


			FRETCalcParams oFRETCalcParams = new FRETCalcParams();
			m_ControlFRETCalcSubject.FRETCalcParameterSet.Set(oFRETCalcParams);


			// Observers are created before InitControl because its closing Update runs
			// OnUpdateObserver, which reads both m_Observer and m_ObserverROI.
			m_Observer = SubjectManager.CreateObserver("ProcessControlFRETCalc");
			m_Observer.UpdateEvent+=new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_ControlFRETCalcSubject.FRETCalcParameterSet);
			// Watching the tree selection makes picking a new image re-run the image check in
			// OnUpdateObserver.
			m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

			m_ObserverAccept = SubjectManager.CreateObserver("ProcessControlFRETCalcAccept");
			m_ObserverAccept.UpdateEvent+=new ObserverUpdateHandler(OnUpdateObserverAccept);
			m_ObserverAccept.Register(m_ControlFRETCalcSubject.IntensitiesAccepted);

			InitControl();
			SubjectManager.Update();
		}
		
		/// <summary>
		/// Writes the parameters to a fixed file in the temp folder and returns the result of
		/// SaveSettings. Any exception is rethrown to the caller.
		/// </summary>
		private bool SaveFRETCalcParams(FRETCalcParams oParams)
		{
			bool bRes = false;
   
			try
			{ 
				string sPath = System.IO.Path.GetTempPath();
				string sFile = System.IO.Path.Combine(sPath, PARAM_SAVE_FILE);

				// An existing file is removed first so the save always starts from a fresh file.
				if (System.IO.File.Exists(sFile) == true)
				{
					System.IO.File.Delete(sFile);
				}

				bRes = oParams.SaveSettings(sFile, true);
			}
			catch (Exception oEx)
			{
				string smessage = oEx.Message;
				throw oEx;
			}
			return bRes;
		}

		// FRET
		// calculate mean intensities of the first three channels of the current image
		private void CalculateMeanIntensity(ROI roi)
		{
			// Dispose sets the node to null, so a late call does nothing.
			if (null == m_ControlFRETCalcSubject)
				return;

			try
			{
				double[] dMeanValues = new double[3];
				// The image comes from the double viewer's current image id, not from the tree
				// selection.
				DMObject dmObject = DataManager.Instance.Factory.GetElement(DoubleViewerSubjectNode.Instance.CurrentImageID.Get());

				if (dmObject is TaldeVel.DMImage)
				{
					DMImage dmInputImage = (DMImage)dmObject;
					DMImageDescription imdesc = dmInputImage.GetImageDescription();
					int iChannels = imdesc.NumberOfChannels;
					// With fewer than three channels nothing is measured and the parameters stay
					// unchanged.
					if (iChannels > 2)
					{
						ROIEvaluator evaluator = new ROIEvaluator();
						evaluator.ROI = roi;

						// The cloned description is stripped of channels so it can describe a
						// one-channel image in the loop.
						DMImageDescription shortImageDescr = (DMImageDescription)imdesc.Clone();
						shortImageDescr.RemoveAllChannelDescriptions();

						for (int i=0; i<3; i++)
						{
							DMChannelDescription cdesc1 = imdesc.GetChannelDescription(i);
							DMChannelDescription cdescshort = (DMChannelDescription)cdesc1.Clone();
							// The channel's own offset is passed to GetSubImage below, so the
							// copied channel description places it at offset zero within that
							// sub-image.
							cdescshort.MemoryOffset.BytesInc = 0;
							// The short description keeps a single channel: it is cleared on
							// each pass and then one channel is added.
							shortImageDescr.RemoveAllChannelDescriptions();
							shortImageDescr.AddChannelDescription(cdescshort, true);

							IImage oInputImage = dmInputImage.GetSubImage(cdesc1.MemoryOffset.BytesInc, shortImageDescr);
							evaluator.InputImage = oInputImage;
							ROIStatistics result = evaluator.GetStatistics();
							dMeanValues[i] = result.MeanValue;
						}

						// The Donor and Background flags choose which of the four triplets
						// receives the three means.
						FRETCalcParams oFRETCalcParams = (m_ControlFRETCalcSubject.FRETCalcParameterSet as ITSubjectEntryReadOnly<FRETCalcParams>).Get();

						if (oFRETCalcParams.Donor)
						{
							if (oFRETCalcParams.Background)
							{
								oFRETCalcParams.MeanIntCh1DonorBG = dMeanValues[0];
								oFRETCalcParams.MeanIntCh2DonorBG = dMeanValues[1];
								oFRETCalcParams.MeanIntCh3DonorBG = dMeanValues[2];
							}
							else
							{
								oFRETCalcParams.MeanIntCh1DonorSignal = dMeanValues[0];
								oFRETCalcParams.MeanIntCh2DonorSignal = dMeanValues[1];
								oFRETCalcParams.MeanIntCh3DonorSignal = dMeanValues[2];
							}
						}
						else
						{
							if (oFRETCalcParams.Background)
							{
								oFRETCalcParams.MeanIntCh1AcceptorBG = dMeanValues[0];
								oFRETCalcParams.MeanIntCh2AcceptorBG = dMeanValues[1];
								oFRETCalcParams.MeanIntCh3AcceptorBG = dMeanValues[2];
							}
							else
							{
								oFRETCalcParams.MeanIntCh1AcceptorSignal = dMeanValues[0];
								oFRETCalcParams.MeanIntCh2AcceptorSignal = dMeanValues[1];
								oFRETCalcParams.MeanIntCh3AcceptorSignal = dMeanValues[2];
							}
						}
						// Writing the object back through Set lets observers of the parameter set
						// see the new values.
						m_ControlFRETCalcSubject.FRETCalcParameterSet.Set(oFRETCalcParams);
					}
				}

			}
			catch (Exception oEx)
			{
				string smessage = oEx.Message;
				throw oEx;
			}
		}

		/// <summary>
		/// Each net value is the signal mean minus the background mean for one channel and sample.
		/// Coefficient 1 is acceptor ch1 over ch3, coefficient 3 is acceptor ch2 over ch3,
		/// coefficient 4 is acceptor ch1 over ch2, and coefficient 2 is donor ch2 over ch1. For
		/// example, acceptor net values 20, 40 and 80 give 0.25, 0.5 and 0.5. A zero denominator
		/// yields infinity or NaN rather than an exception.
		/// </summary>
		private void CalculateFRETCoeffs()
		{
			FRETCalcParams oFRETCalcParams = (m_ControlFRETCalcSubject.FRETCalcParameterSet as ITSubjectEntryReadOnly<FRETCalcParams>).Get();
			double dMeanIntCh1Signal = oFRETCalcParams.MeanIntCh1DonorSignal - oFRETCalcParams.MeanIntCh1DonorBG;
			double dMeanIntAccSignal = oFRETCalcParams.MeanIntCh1AcceptorSignal - oFRETCalcParams.MeanIntCh1AcceptorBG;
			double dMeanIntCh2Don = oFRETCalcParams.MeanIntCh2DonorSignal - oFRETCalcParams.MeanIntCh2DonorBG;
			double dMeanIntCh2Acc = oFRETCalcParams.MeanIntCh2AcceptorSignal - oFRETCalcParams.MeanIntCh2AcceptorBG;
			double dMeanAcc1 = oFRETCalcParams.MeanIntCh3DonorSignal - oFRETCalcParams.MeanIntCh3DonorBG;
			double dMeanIntCh3Acc = oFRETCalcParams.MeanIntCh3AcceptorSignal - oFRETCalcParams.MeanIntCh3AcceptorBG;

			double d1 = dMeanIntAccSignal;
			double d2 = dMeanIntCh3Acc;
			double d3 = dMeanIntCh2Acc;

			oFRETCalcParams.FRETCoeff1 = d1 / (d2);
			oFRETCalcParams.FRETCoeff3 = d3 / (d2);
			oFRETCalcParams.FRETCoeff4 = d1 / (d3);

			// d1 and d3 are reused for the donor values.
			d1 = dMeanIntCh1Signal;
			d3 = dMeanIntCh2Don;
			oFRETCalcParams.FRETCoeff2 = d3 / ((d1));

			m_ControlFRETCalcSubject.FRETCalcParameterSet.Set(oFRETCalcParams);
			SubjectManager.Update();
		}

		private void InitControl() 
		{
			// The settings module receives both entries: it edits the parameters and raises the
			// accept flag.
			m_ModuleFRETCalcSettings = new ModuleFRETCalcSettings(
				m_ControlFRETCalcSubject.FRETCalcParameterSet, 
				m_ControlFRETCalcSubject.IntensitiesAccepted);

			this.Size = new Size(1000, 600);
			Initialize("ID_Process_FRET_Calc", m_ControlFRETCalcSubject, m_ModuleFRETCalcSettings, false, true);

			m_Viewer.DisplayMode = EnumDisplayMode.eDouble; 

			// Starts on the donor background ROI set, matching the initial m_bDonor and
			// m_bBackground values.
			DoubleViewerSubjectNode.Instance.CurrentROISetID.Set(ROIRepository.ROISetID_FRETCalc_DonorBG);

			try
			{
				DecoratorROI decorator = new DecoratorROI(
					m_Viewer.LeftDisplay, 
					DoubleViewerSubjectNode.Instance, 
					DoubleViewerSubjectNode.Instance.LeftDisplay);
				// Routes mouse, keyboard and paint events of the left display to the ROI
				// decorator, which is where ROIs are drawn.
				m_Viewer.LeftDisplay.EventProxy.RegisterDecoratorWithEventSet(decorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.eKeyboard | EDecoratorEventSet.ePainting);
			}
			catch (Exception oEx)
			{
				string smessage = oEx.Message;
				throw oEx;
			}

			// Fires only m_Observer, so the page settles on the current selection and parameters.
			SubjectManager.Update(m_Observer);
		}

		/// <summary>
		/// Called by the framework. Releases all resources used.
		/// Releasing stuff like ourselves or native data structures only.
		/// </summary>
		/// <param name="disposing"> true if not called by the destructor</param>
		protected override void Dispose(bool disposing)
		{
			// Observers are unsubscribed and disposed after the base cleanup, and the subject node
			// is released last.
			base.Dispose (disposing);

			if (m_Observer != null)
			{
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer=null;
			}

			if (m_ObserverROI != null)
			{
				m_ObserverROI.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserverROI);
				m_ObserverROI.Dispose();
				m_ObserverROI = null;
			}
			if (m_ControlFRETCalcSubject != null)
			{
				m_ControlFRETCalcSubject.Dispose();
				m_ControlFRETCalcSubject = null;
			}
		}

		protected override void Cancel() 
		{
		}

		protected override DMImage CreateTempResultImage()
		{
			return null;
		}

		protected override bool VerifyCurrentlySelectedImage()
		{
			bool bRes = false;
			bRes = VerifyCurrentlySelectedImage(2, 3);
			return bRes;
		}

		/// <summary>
		/// Acts only when the selected tree element is an image. A DMException while fetching it is
		/// traced and leaves the object null, so nothing is saved. Progress is set to 0 before
		/// saving and to 1 after.
		/// </summary>
		protected override void Apply() 
		{
			DMObject oObject = null;

			try
			{
				oObject = DataManager.Instance.Factory.GetElement(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			}
			catch (TaldeVel.DMException oEx)
			{
				DebugTracer oTrace = new DebugTracer();
				oTrace.Write(oEx);
				oTrace.Trace();
			}

			if (oObject != null && oObject is DMImage)
			{
				m_ControlFRETCalcSubject.Progress.Set(0);
				SubjectManager.Update();
         
				FRETCalcParams oFRETCalcParams = (
					m_ControlFRETCalcSubject.FRETCalcParameterSet as ITSubjectEntryReadOnly<FRETCalcParams>).Get();

				SaveFRETCalcParams(oFRETCalcParams);
				m_ControlFRETCalcSubject.Progress.Set(1);
				SubjectManager.Update();
			}
		}
    

		/// <summary>
		/// Clears the ROIs, installs fresh parameters and clears all four step flags, so the
		/// coefficients need four new accepts.
		/// </summary>
		protected override void Reset() 
		{
			ClearROIs();
			m_RoiSet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FRETCalc_DonorBG);
			FRETCalcParams oFRETCalcParams = new FRETCalcParams();
			m_ControlFRETCalcSubject.FRETCalcParameterSet.Set(oFRETCalcParams);
			SubjectManager.Update();

			m_bAcceptorBGDone = false;
			m_bAcceptorSignalDone = false;
			m_bDonorBGDone = false;
			m_bDonorSignalDone = false;

		}

		// ---------  call-backs  ---------------
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			bool bSwitch = false;
			// A new tree selection re-checks the image and forces the flag check below.
			if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))			// always when user selects a new image in the database
			{
				Operational = VerifyCurrentlySelectedImage();
				SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
				bSwitch = true;
			}
			if (m_Observer.HasEntryChanged(m_ControlFRETCalcSubject.FRETCalcParameterSet)  || bSwitch)	
			{
				FRETCalcParams oFRETCalcParams = (
					m_ControlFRETCalcSubject.FRETCalcParameterSet as ITSubjectEntryReadOnly<FRETCalcParams>).Get();
				// Switches only when a flag differs from the last seen value. For example, going
				// from donor background to donor signal keeps Donor true, sets Background false,
				// and selects the donor-signal set.
				if (m_bDonor != oFRETCalcParams.Donor || m_bBackground != oFRETCalcParams.Background)
				{
					m_bDonor = oFRETCalcParams.Donor;
					m_bBackground = oFRETCalcParams.Background;

					if (m_bDonor)
					{
						if (m_bBackground)
						{
							DoubleViewerSubjectNode.Instance.CurrentROISetID.Set(ROIRepository.ROISetID_FRETCalc_DonorBG);
							m_RoiSet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FRETCalc_DonorBG);
							m_EntryROI = m_RoiSet.SubjectEntry;
							// The ROI observer is registered on the new set's entry so drawing
							// there triggers measurement.
							m_ObserverROI.Register(m_EntryROI);
						}
						else
						{
							DoubleViewerSubjectNode.Instance.CurrentROISetID.Set(ROIRepository.ROISetID_FRETCalc_DonorSignal);
							m_RoiSet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FRETCalc_DonorSignal);
							m_EntryROI = m_RoiSet.SubjectEntry;
							m_ObserverROI.Register(m_EntryROI);
						}
					}
					else
					{
						if (m_bBackground)
						{
							DoubleViewerSubjectNode.Instance.CurrentROISetID.Set(ROIRepository.ROISetID_FRETCalc_AcceptorBG);
							m_RoiSet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FRETCalc_AcceptorBG);
							m_EntryROI = m_RoiSet.SubjectEntry;
							m_ObserverROI.Register(m_EntryROI);
						}
						else
						{
							DoubleViewerSubjectNode.Instance.CurrentROISetID.Set(ROIRepository.ROISetID_FRETCalc_AcceptorSignal);
							m_RoiSet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FRETCalc_AcceptorSignal);
							m_EntryROI = m_RoiSet.SubjectEntry;
							m_ObserverROI.Register(m_EntryROI);
						}
					}

					SubjectManager.Update();
				}
			}								 
		}

		/// <summary>
		/// Marks the step named by the current flags as done. It then computes the coefficients
		/// once all four steps are done, and again on every later accept.
		/// </summary>
		private void OnUpdateObserverAccept(object sender, EventArgs e) 
		{
			if (m_ObserverAccept.HasEntryChanged(m_ControlFRETCalcSubject.IntensitiesAccepted))
			{
				bool bAccept = m_ControlFRETCalcSubject.IntensitiesAccepted.Get();

				if (bAccept == true)
				{
					FRETCalcParams parRoiFRETCoeff =
						(m_ControlFRETCalcSubject.FRETCalcParameterSet as ITSubjectEntryReadOnly<FRETCalcParams>).Get();

					m_bDonor = parRoiFRETCoeff.Donor;
					m_bBackground = parRoiFRETCoeff.Background;

					if (m_bDonor)
					{
						if (m_bBackground)
						{
							m_bDonorBGDone = true;
						}
						else
						{
							m_bDonorSignalDone = true;
						}
					}
					else
					{
						if (m_bBackground)
						{
							m_bAcceptorBGDone = true;
						}
						else
						{
							m_bAcceptorSignalDone = true;
						}
					}

					// Clearing the flag makes the next accept a change again. The resulting update
					// carries false and is ignored above.
					m_ControlFRETCalcSubject.IntensitiesAccepted.Set(false);
					SubjectManager.Update();

					if (m_bDonorBGDone && m_bAcceptorBGDone && m_bDonorSignalDone && m_bAcceptorSignalDone)
					{
						this.CalculateFRETCoeffs();
					}
				}
			}
		}

		/// <summary>
		/// Measures the first ROI of the set named by the viewer's current ROI set id. An empty set
		/// is ignored.
		/// </summary>
		protected virtual void OnUpdateObserverROI(object sender, EventArgs e)
		{
			ulong	id = DoubleViewerSubjectNode.Instance.CurrentROISetID.Get();
			if (m_ObserverROI.HasEntryChanged(m_EntryROI))
			{
				ulong currentROISetID = DoubleViewerSubjectNode.Instance.CurrentROISetID.Get();
				ROISet roiset = ROIRepository.Instance.GetROISet(currentROISetID);

				if (roiset.Count > 0)
				{
					ROI roi = (ROI)roiset[0];
					this.CalculateMeanIntensity(roi);
					SubjectManager.Update();
				}
			}
		}

		/// <summary>
		/// Empties all four FRET ROI sets, which Reset and the constructor rely on.
		/// </summary>
		private void ClearROIs()
		{
			ROISet roiset = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FRETCalc_DonorSignal);
			roiset.Clear();
			roiset = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FRETCalc_AcceptorBG);
			roiset.Clear();
			roiset = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FRETCalc_AcceptorSignal);
			roiset.Clear();
			roiset = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FRETCalc_DonorBG);
			roiset.Clear();
		}

		private void SwitchToImage(int ImageID)
		{
			DMObject dmElement = DataManager.Instance.Factory.GetElement(ImageID);
			if (dmElement != null)
			{
			}
		}
		
		//---------- The Subject for this Class ------------
		public class SubjectNode : ProcessControl.SubjectNode 
		{
			public ITSubjectEntry<FRETCalcParams> FRETCalcParameterSet;
			public ITSubjectEntry<bool> IntensitiesAccepted;
			

			public SubjectNode () : base ("ProcessControlFRETCalc" ) 
			{
				InitializeEntries();
			}

			// setup entries
			private void InitializeEntries() 
			{
				// Entries start with default parameters and the accept flag set to false.
				FRETCalcParams p = new FRETCalcParams();
				FRETCalcParameterSet = m_Subject.CreateEntry<FRETCalcParams>( "FRETCalcParameterSet", p);
				IntensitiesAccepted = m_Subject.CreateEntry<bool>("IntensitiesAccepted", false);
			}
		}
	}
	#endregion
}
