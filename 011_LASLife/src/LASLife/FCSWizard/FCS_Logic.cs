/*
 * Reacts to acceptor bleaching FRET state on the server through one validator registered in the
 * constructor on the FRET AB step, the scan ROI set and the running ATL block ID. When the running
 * block ID changes to 0 during the bleach step, it copies the scan ROIs into the quantification
 * ROI set, activates definition step 6 and computes a FRET image from the first and the latest
 * image of the acquisition collection. When the step changes, it shows the scan ROI set only for
 * bleach, switches the confocal ROI scan off and, for evaluation, sets up the quantification tool.
 * Dispose releases the validator.
 */
using System;

using SoftwarePatterns;

// GUI Systems
using VelmeTro.GUI;

// Las-X System
using TaldeVel;
using GUISubject;
using CommonDataStructures.ROIs;
using LASLife.Commands;
using Quantification;


namespace LASLife.FCSWizard 
{
	/// <summary>
	/// Drives the acceptor bleaching FRET steps: copies the scan ROIs
	/// to the quantification and calculates the FRET image after acquisition
	/// </summary>
	public class FCS_Logic : IDisposable
	{
		// FRET_AB Logic ROI update
		private IValidator m_ROIValidator;

		// ROI Set for confocal Scan to adapt
		CommonDataStructures.ROIs.ROISet m_ScanROISet;

		// ROI Set for quantification
		CommonDataStructures.ROIs.ROISet m_QuantyROISet;
		
		public FCS_Logic()
		{
			// Get ROI set reference for copy function
			m_ScanROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_ConfocalROIScan);
			// Both ROI sets are looked up once here and reused by the update callback.
			m_QuantyROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Quantification);

			// Register for any changes of FRET
			m_ROIValidator = SubjectManager.CreateValidator("FRET_AB_Logic_ROIValidator");
			m_ROIValidator.UpdateEvent += new ObserverUpdateHandler(OnUpdateROIValidator);
			m_ROIValidator.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_AB.CurrentFRET_AB_Step);
			m_ROIValidator.Register(m_ScanROISet.SubjectEntry);
			// A change of any of these entries raises OnUpdateROIValidator, which uses
			// HasEntryChanged to tell the block ID change and the step change apart.
			m_ROIValidator.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);
		}

		// ---------------------------------------------------------------
		// Dispose
		public void Dispose()
		{
			// Unregister observers
			m_ROIValidator.Dispose();
		}

		// ---------------------------------------------------------------
		private void CalculateFRET()
		{
			try
			{
				// retrieve current image
				int elID = (int)HWServerConnection
					.ServerStateNode_Root.Instance.Acquire.ScanUpdate.LastDCImageID.Get();
				// A last image ID of 0 is treated as no image yet, and the method stops without a
				// result.
				if (elID == 0)
				{
					return;
				}

				// get its meta data 
				DMImage img_post = DataManager.Instance.Factory.GetElement(elID) as DMImage;
				if (img_post == null)
				{
					return;
				}
				DMCollection coll = img_post.GetParentElement() as DMCollection;
				if (coll == null)
				{
					return;
				}
				// The pre-bleach image is taken as the first child of the collection holding the
				// just-acquired post image; any missing link ends the method silently.
				DMImage img_pre = coll.GetChild(0) as DMImage;
				if (img_pre == null)
				{
					return;
				}

				// Calc FRET with current settings				
				ImageProcessing.FRET_AB_Calc FRET_Calc = new ImageProcessing.FRET_AB_Calc();
				FRET_Calc.InputImage = img_pre;
				FRET_Calc.InputImage_Post = img_post;
				FRET_Calc.SetParameters(0.02, true, 5);
				FRET_Calc.GenerateOutputData();
				
				// Add new data to collection
				DMImage outImage = FRET_Calc.OutputImage as DMImage;
				if (outImage != null)
				{
					outImage.Name = "FRET";
					// The result joins the same collection and is selected in the experiment tree
					// so it becomes the current element.
					coll.AddChild(outImage);
					GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Set(outImage.ElementID);
				}
			}
			catch(Exception Exc)
			{
				// Failures are only traced, never rethrown, so the callback keeps running.
				DebugTracer Tracer = new DebugTracer();
				Tracer.Write(Exc);
				Tracer.Trace();
			}
		}

		// Callback
		private void OnUpdateROIValidator(object sender, EventArgs e)
		{
			try
			{
				// retrieve state
				BRABETIX.EFRET_ABStep nFRET_ABStep = 
					(BRABETIX.EFRET_ABStep)HWServerConnection
					.ServerStateNode_Root.Instance.Acquire.FRET_AB.CurrentFRET_AB_Step.Get();

				if (m_ROIValidator.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID))
				{
					// retrieve running scan id
					uint nRunningBlockID = HWServerConnection
						.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID.Get();

					// For example, when the block running during bleach ends and the ID drops to
					// 0, this branch runs; a nonzero ID or any step other than bleach skips it.
					if (nRunningBlockID == 0 &&
						nFRET_ABStep == BRABETIX.EFRET_ABStep.eFRET_ABStepBleach)
					{
						// update quantification
						m_QuantyROISet.Clear();
						// Clearing first leaves the quantification set with one clone per scan ROI
						// and nothing from earlier runs.
						foreach (ROI r in m_ScanROISet)
						{
							m_QuantyROISet.Add(r.Clone());
						}

						new HWServerConnection.Command_ATL_FRET_AB_ActivateDefinitionStep()
						{
							BlockID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get(),
							nStep = 6
						}.Do();

						CalculateFRET();
					}
				}

				// Checked after the block branch, so one callback can handle both changes when
				// both entries changed.
				if (m_ROIValidator.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_AB.CurrentFRET_AB_Step))
				{
					// The scan ROI set is shown only in the bleach step and hidden in every other
					// step.
					new LASLife.Commands.Command_ChangeROISetVisibility()
					{
						ROISetID = ROIRepository.ROISetID_ConfocalROIScan,
						bShow = (nFRET_ABStep == BRABETIX.EFRET_ABStep.eFRET_ABStepBleach)
					}.Do();
					
					// Confocal ROI scan is deactivated
					HWServerConnection.ServerStateNode_Root.Instance.Confocal.ROIScan.EnableRoiScan.Set(false);

					// Entering evaluation switches quantification to the FRAP XT table tool in
					// computation mode.
					if (nFRET_ABStep == BRABETIX.EFRET_ABStep.eFRET_ABStepEvaluation)
					{
						Quantification.QuanificationLogic.Instance.QuantifyEntries.CurrentQuantifyTool.Set(
							EQuantifyQuantifyToolType.Table_FRAP_XT);
						Quantification.QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Set(
							EQuantification.Computation);
					}
				}
			}
			catch(Exception Exc)
			{
				DebugTracer Tracer = new DebugTracer();
				Tracer.Write(Exc);
				Tracer.Trace();				
			}
		}
	}
}
