/*
 * Follows the FRET AB acquisition steps reported by the hardware server and reacts to them. A
 * validator watches the current FRET AB step, the scan ROI set and the running block ID;
 * OnUpdateROIValidator shows the scan ROI set only in the bleach step, adds the quantification ROI
 * set and enables offline calculation in the evaluation step, and when a running block ends after
 * the bleach step copies the scan ROIs into the quantification set and runs CalculateFRET.
 * CalculateFRET pairs the last acquired image with the first image of its parent stack and adds
 * the resulting efficiency image to that stack. The constructor also builds a results collection
 * and a CalculatorFRET_AB whose calculation is gated by the offline flag.
 */
using System;
using System.Collections;
using System.Diagnostics;
using TaldeVel;
using GUISubject;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using ImageProcessing;
using SoftwarePatterns;
using LASLife.Viewer;
using LASLife.Commands;
using Quantification;
using BRABETIX;
using LASLife.Modules;
using HWServerConnection;
using ROI = CommonDataStructures.ROIs.ROI;
using ROISet = CommonDataStructures.ROIs.ROISet;

namespace LASLife.FRETWizard
{
	public class FRET_AB_Logic : IDisposable
	{
		private IValidator	m_ROIValidator			= null;
		private ROISet		m_ScanROISet			= null;
		private ROISet		m_QuantyROISet			= null;
		private CalculatorFRET_AB m_CalcFRET_AB			= null;
		private QuantificationResultsCollection m_Results = null;
		
		protected ISubject	m_Subject				= null;
		private ITSubjectEntry<bool> m_OfflineCalcEnabled = null;
		/// <summary>
		/// True only while the quantification ROI set has been added for evaluation, so
		/// RemoveEvalRoiSet posts a removal at most once per addition.
		/// </summary>
		private bool		m_bEvalRoisetActive		= false;
		/// <summary>
		/// Holds the step seen at the last change of the running block ID, not at the last step
		/// change.
		/// </summary>
		private BRABETIX.EFRET_ABStep m_Last_FRET_AB_Step;

		public QuantificationResultsCollection ResultsCollection { get { return m_Results; } }
		
		public FRET_AB_Logic()
		{
			ModuleLoadSaveWizard.OpenFileFilter = "FRET AB files(*.fab & *.xml)|*.fab;*.xml";
			ModuleLoadSaveWizard.SaveFileFilter = "FRET AB files(*.fab)|*.fab";			
			
			m_ScanROISet	= ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_ConfocalROIScan);
			m_QuantyROISet	= ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FRET_AB);
			m_ROIValidator	= SubjectManager.CreateValidator("FRET_AB_Logic_ROIValidator");
			m_ROIValidator.UpdateEvent	+= new SoftwarePatterns.ObserverUpdateHandler(OnUpdateROIValidator);
			m_ROIValidator.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_AB.CurrentFRET_AB_Step);
			m_ROIValidator.Register(m_ScanROISet.SubjectEntry);
			m_ROIValidator.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);

			m_Subject = SubjectManager.CreateSubject("QuantifyStackProfile");
			// Handed to the calculator as its calculation-enabled entry, so offline calculation
			// stays off until the evaluation step sets it.
			m_OfflineCalcEnabled = m_Subject.CreateEntry<bool>("OfflineCalcEnabled", false);

			m_Results = new QuantificationResultsCollection();
			ArrayList xIDs = new ArrayList();
			xIDs.Add("ROIs");
			xIDs.Add("Channels");
			// The first results use ROIs and Channels selectors; the second, named "FRET AB", uses
			// only ROIs and receives the calculator's output.
			m_Results.CreateQuantificationResults(xIDs);

			xIDs.Clear();
			xIDs.Add("ROIs");
			QuantificationResults xRes = m_Results.CreateQuantificationResults(xIDs);
			xRes.Name = "FRET AB";
			QuantifySourceData xResourceInfoData= QuanificationLogic.Instance.SourceData;

			CalculatorSourceData xDataSource;
			xDataSource.ViewerInputElementID			= xResourceInfoData.ViewerInputElementID;
			xDataSource.ViewerCurrentImage				= xResourceInfoData.ViewerCurrentImage;
			xDataSource.ViewerDimPositions				= xResourceInfoData.ViewerDimPositions;
			xDataSource.ROISetEntry						= m_QuantyROISet.SubjectEntry;
			xDataSource.LiveImageDataCangendEntry		= QuanificationLogic.Instance.ImageDataCangendEntry;
			xDataSource.CalculationEnabledEntry			= m_OfflineCalcEnabled;
			xDataSource.AcquisitionCurrentFrameNr		= xResourceInfoData.AcquisitionCurrentFrameNr;
			xDataSource.AcquisitionCurrentDCImageID		= xResourceInfoData.AcquisitionCurrentDCImageID;
			// Several acquisition inputs, including the frame number and DC image ID assigned
			// above, end up null, so the calculator gets only the viewer, ROI set, live image
			// change and enable entries.
			xDataSource.ShadingMatrixID					= null;
			xDataSource.AcquisitionCurrentChannelMask	= null;
			xDataSource.AcquisitionCurrentInFramePos	= null;
			xDataSource.AcquisitionCurrentFrameNr		= null;
			xDataSource.AcquisitionCurrentDCImageID		= null;
			xDataSource.AcquisitionCurrentChannelMask	= null;

			m_CalcFRET_AB = new CalculatorFRET_AB(xDataSource, xRes);
		}

		private void FRET_AB_Logic_Event(object source, SoftwarePatterns.PostMessageArgs e)
		{

		}

		public void Dispose()
		{
			m_ROIValidator.Dispose();
			
			m_CalcFRET_AB.Dispose();
			m_Results.Dispose();

			m_Subject.Dispose();
			// Runs last and does nothing when the evaluation ROI set is not active.
			RemoveEvalRoiSet();
		}
		
		private void CalculateFRET()
		{
			try
			{
				int	xCurrentDCImageID = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastDCImageID.Get();
				// An ID of 0 is treated as no acquired image, so nothing is calculated.
				if (xCurrentDCImageID == 0)
					return;
					
				DataManager xDM = DataManager.Instance;
				DMImage xFRETImage = xDM.Factory.GetElement(xCurrentDCImageID) as DMImage;
				if (xFRETImage == null)
					return;

				DMCollection xStackCollection = xFRETImage.GetParentElement() as DMCollection;
				if (xStackCollection == null)
					return;
				
				// The stack needs at least three images; child 0 serves as the pre-bleach image
				// and the last acquired image as the post-bleach image.
				if (xStackCollection.NumberOfChildren < 3)
					return;
				
				DMImage xDonorImage = xStackCollection.GetChild(0) as DMImage;
				if (xDonorImage == null)
					return;
				
				xDonorImage.Name = "DonAcc_PreBleach";
				xFRETImage.Name	= "DonAcc_PostBleach";

				
				FRET_AB_Calc xCalc = new FRET_AB_Calc();
				xCalc.InputImage = xDonorImage;
				xCalc.InputImage_Post = xFRETImage;
				xCalc.SetParameters(0.02, true, 5);

				xCalc.GenerateOutputData();
				DMImage xEfficiency = xCalc.OutputImage as DMImage;
				if (xEfficiency != null)
				{
					xEfficiency.Name = "FRET-Efficiency";
					// The efficiency image joins the same stack and is selected in the experiment
					// tree.
					xStackCollection.AddChild(xEfficiency);

					ExpTreeSubjectNode.Instance.SelectedElementID.Set(xEfficiency.ElementID);
				}
			}
			catch(Exception ex)
			{
				DebugTracer xTrace = new DebugTracer();
				xTrace.Write(ex);
				xTrace.Trace();
			}
		}

		private void RemoveEvalRoiSet()
		{
			if(m_bEvalRoisetActive)
			{
				Command_RemoveROISet xCommand = new Command_RemoveROISet();
				xCommand.ROISetID = m_QuantyROISet.ID;
				xCommand.PostDo();

				m_bEvalRoisetActive = false;
			}
		}

		private void OnUpdateROIValidator(object sender, EventArgs e)
		{
			try
			{

				BRABETIX.EFRET_ABStep xFRETStep = (BRABETIX.EFRET_ABStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_AB.CurrentFRET_AB_Step.Get();
				// The block ID branch runs before the step branch, so the step checked here is the
				// one stored at the previous block change.
				if (m_ROIValidator.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID))
				{
					UInt32 xFinished = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID.Get();
					// A running block ID of 0 while the stored step is bleach triggers copying the
					// scan ROIs and the calculation.
					if (xFinished == 0 && m_Last_FRET_AB_Step == BRABETIX.EFRET_ABStep.eFRET_ABStepBleach)
					{
						// The quantification set is cleared and refilled with clones, so later
						// edits to the scan ROIs do not change it.
						m_QuantyROISet.Clear();
						foreach(ROI xROI in m_ScanROISet)
						{
							object xClone = xROI.Clone();
							m_QuantyROISet.Add(xClone);
						}
						//At the end of the PreBleach Step take the ROIs and activate the QuantyResults
						CalculateFRET();
					}
				
					m_Last_FRET_AB_Step = xFRETStep;
				}
				
				if (m_ROIValidator.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_AB.CurrentFRET_AB_Step))
				{
					Command_ChangeROISetVisibility xHide = new Command_ChangeROISetVisibility();
					xHide.ROISetID = ROIRepository.ROISetID_ConfocalROIScan;
					// Scan ROIs are shown only during the bleach step and hidden in every other
					// step.
					xHide.bShow = xFRETStep == BRABETIX.EFRET_ABStep.eFRET_ABStepBleach;
					xHide.PostDo();

					
					// Entering evaluation adds the quantification ROI set and enables offline
					// calculation; any other step removes the set and disables it.
					if(xFRETStep == BRABETIX.EFRET_ABStep.eFRET_ABStepEvaluation)
					{
						Command_AddROISet xAdd = new Command_AddROISet();
						xAdd.ROISetID = m_QuantyROISet.ID;
						xAdd.PostDo();

						m_bEvalRoisetActive = true;
						m_OfflineCalcEnabled.Set(true);
					}
					else			
					{
						RemoveEvalRoiSet();
						m_OfflineCalcEnabled.Set(false);
					}
				}
			}
			catch(Exception ex)
			{
				DebugTracer xTrace = new DebugTracer();
				xTrace.Write(ex);
				xTrace.Trace();
			}
		}
	}
}
