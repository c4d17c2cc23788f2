/*
 * Ties the FRAP acquisition steps to ROI sets and quantification. The constructor sets the load
 * and save file filters, fetches the scan, quantification and bleach ROI sets, and registers one
 * validator on the current FRAP step, the scan ROI set and the running ATL block ID. It also
 * starts a CalculatorFRAP over the stack profile results, which keeps one per-graph analyser for
 * each stack profile. On each validator update, a change of the running block to 0 during the
 * bleach step refills the quantification set, and a change of step toggles scan ROI visibility
 * and, for evaluation, switches to intensity quantification and moves the tree selection to a
 * parent collection.
 */
using System;
using System.Drawing;

using HWServerConnection;
using SoftwarePatterns;

using Quantification;
using CommonDataStructures.ROIs;
using LASLife.Viewer;
using LASLife.Commands;
using LASLife.Modules;

namespace LASLife.FRAPWizard
{
	/// <summary>
	/// Summary description for FRAPXTLogic.
	/// </summary>
	public class FRAPXTLogic: IDisposable
	{
		IValidator	            m_ROIValidator;
        ROISet	                m_ScanROISet;
        ROISet                  m_QuantyROISet;
		CalculatorFRAP	            m_CalcFRAP = null;
        ROISet  m_BleachROISet;
		/// <summary>
		/// Constructor.
		/// </summary>
		public FRAPXTLogic()
		{

			// The open filter accepts both .fxt and .xml, while saving only offers .fxt.
			ModuleLoadSaveWizard.OpenFileFilter = "FRAP files(*.fxt & *.xml)|*.fxt;*.xml";
			ModuleLoadSaveWizard.SaveFileFilter = "FRAP files(*.fxt)|*.fxt";


			m_ScanROISet         = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_ConfocalROIScan);
			m_QuantyROISet      = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Quantification);
            m_BleachROISet      = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_BeamparkROIScan);
			m_ROIValidator   = SubjectManager.CreateValidator("FRAPXTLogic_ROIValidator");
			m_ROIValidator.UpdateEvent += new ObserverUpdateHandler(OnUpdateROIValidator);
			m_ROIValidator.Register(ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep);
			m_ROIValidator.Register(m_ScanROISet.SubjectEntry);
			m_ROIValidator.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);
			
            m_CalcFRAP = new CalculatorFRAP(Quantification.QuanificationLogic.Instance.StackProfileResults);

    		// Makes the confocal scan ROI set the viewer's current set, and the following
    		// SubjectManager.Update pushes these settings to observers.
    		Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentROISetID.Set(ROIRepository.ROISetID_ConfocalROIScan);
		
		    SoftwarePatterns.SubjectManager.Update();		
		}

		/// <summary>
		/// Release resources.
		/// </summary>
		public void Dispose()
		{
			m_ROIValidator.Dispose();
			// The scan and quantification sets are emptied; the bleach set is left as it is.
			m_QuantyROISet.Clear();
			m_ScanROISet.Clear();
			m_CalcFRAP.Dispose();
		}

        void CheckBleachROISet()
        {
        }
        
        void OnUpdateROIValidator(object sender, EventArgs e)
		{
            try
            {
                CheckBleachROISet();
                BRABETIX.EFRAPStep eRoiState =
                    (BRABETIX.EFRAPStep)ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep.Get();

                // Runs only when the running block ID is among the entries that changed in this
                // notification, not on every step or ROI change.
                if (m_ROIValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID))
                {
                    uint ui = ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID.Get();
                    // The quantification set is rebuilt from scratch only when the block ID is 0
                    // and the current step is Bleach; any other combination leaves it untouched.
                    if (ui == 0 && (eRoiState == BRABETIX.EFRAPStep.eFRAPStepBleach))
                    {
                        m_QuantyROISet.Clear();
                        bool bUseBleachPoint = ServerStateNode_Root.Instance.Acquire.FRAP_XT.UseBleachPointInsteadOfROI.Get();
                        if (!bUseBleachPoint)
                        {
                            foreach (ROI r in m_ScanROISet)
                            {				
                                m_QuantyROISet.Add(r.Clone());
                            }
                        }
                        else
                        {
                            // In bleach-point mode, only the SingleROI entries of the bleach set
                            // are used, and each one becomes a circle polygon centred on that
                            // ROI's translation.
                            foreach (ROI r in m_BleachROISet)
                            {
                                SingleROI sroi = r as SingleROI;
                                if (sroi != null)
                                {
                                    SingleROI sroi2 =
                                        new SingleROI(
                                        TaldeVel.EROIType.eCircle,
                                        TaldeVel.EROIAction.eAll,
                                        m_BleachROISet.ROITransformType);
                                    PointF TranslationPoint = sroi.Transformation.Translation;
                                    float fwidth;
                                    float fheight;
                                    // A width and height of 1e-6 give a radius of 5e-7 around the
                                    // translation point.
                                    fwidth = fheight = 1e-6f;

                                    int Vertices = 100;
                                    PointF[] temp = new PointF[Vertices];

                                    for (int i = 0; i < Vertices; i++)
                                    {
                                        // Dividing by Vertices-1 puts i=0 at angle 0 and i=99 at
                                        // 2π, so the last vertex repeats the first and the outline
                                        // is closed; each step is 2π/99.
                                        double angle = i * 2.0 * Math.PI / (double)(Vertices - 1);
                                        temp[i].X = TranslationPoint.X + fwidth / 2.0f * (float)Math.Cos(angle);
                                        temp[i].Y = TranslationPoint.Y + fheight / 2.0f * (float)Math.Sin(angle);
                                    }

                                    sroi2.Vertices = temp;
                                    m_QuantyROISet.Add(sroi2);			
                                }
                            }
                        }
                    }
                }

                if (m_ROIValidator.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep))
                {
                    // The scan ROI set is shown only in the PrePost step and hidden in every other
                    // step.
                    new Command_ChangeROISetVisibility 
                        { ROISetID = ROIRepository.ROISetID_ConfocalROIScan, bShow = (eRoiState == BRABETIX.EFRAPStep.eFRAPStepPrePost) }.PostDo();
                   
                    if (eRoiState == BRABETIX.EFRAPStep.eFRAPStepEvaluation)
                    {
                        // Change TSeries measurement on show results...default for version 2.3.0
                        Quantification.QuanificationLogic.Instance.QuantifyEntries.CurrentQuantifyTool.Set(EQuantifyQuantifyToolType.Intensity);
                        Quantification.QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Set(EQuantification.Intensity);

                        // NOW WE FIND THE AVI TSeries STATISTICS DATA BLOCK IF IT'S SELECTED...
                        // MOVE SELECTION TO PARENT...TO THE EXPERIMENT ROOT !!!
                        int iSelID = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                        // Selection IDs 0 and 1 are left alone; for any other ID, a selected
                        // element that is not a collection is replaced by its parent, provided
                        // that parent is a collection.
                        if ((iSelID != 0) && (iSelID != 1))
                        {
                            TaldeVel.DMObject Element = GUISubject.DataManager.GetElement(iSelID);
                            if (!(Element is TaldeVel.DMCollection))
                            {
                                TaldeVel.DMObject ParentElement = Element.GetParentElement();
                                if (ParentElement is TaldeVel.DMCollection)
                                {
                                    GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Set(ParentElement.ElementID);
                                }
                            }
                        }
                    }
                }			
            }
            catch (Exception ex)
            {
                // Any exception in the handler is written to the debug trace and not rethrown, so
                // it does not propagate back to the notifier.
                DebugTracer dt = new DebugTracer();
                dt.Write(ex);
                dt.Trace();
            }
		}
    }
}
