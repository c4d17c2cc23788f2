/*
 * Reacts, through one observer, to changes of the acquisition step, the viewer image and frame,
 * the tree selection, the wizard's correction and evaluation settings and several ROI sets, and
 * keeps the viewer and the quantification inputs in line with them. In the correction step it
 * scans the selected collection for images tagged with a FRET_SE context attachment, shows the one
 * for the current correction mode and adds the matching ROI set to the view. In the evaluation
 * step it puts a shading-then-FRET filter chain on three-channel images that are not RGB. After
 * each relevant change it writes rounded per-channel ROI means to the wizard's subject node. It
 * also builds a shading matrix from a chosen source image and adds a parameter table to
 * quantification reports, and Dispose undoes the filter, ROI set, shading matrix and
 * subscriptions.
 */
using System;
using System.Collections;

using GUISubject;
using TaldeVel;
using SoftwarePatterns;
using LASLife.Viewer;
using HWServerConnection;
using LASLife.Modules;
using CommonDataStructures.ROIs;
using CommonDataStructures;
using ImageProcessing;
using CommonDataStructures.Attachments;
using Quantification;

namespace LASLife.FRETWizard
{
    /// <summary>
    /// Owns the filter chain, the shading matrix image, the stack calculator and the observer for
    /// its whole life. Everything the constructor and the update handler add to shared state is
    /// taken back in Dispose, so Dispose must run once when the wizard closes.
    /// </summary>
    public class FRET_SE_Logic : IDisposable
    {
        /// <summary>
        /// One observer is registered on every entry this class reacts to; any change fires
        /// OnUpdateROIObserver, which then asks HasEntryChanged per entry to find out what
        /// triggered the update.
        /// </summary>
        private IObserver m_ROIObserver;

        /// <summary>
        /// Both filter instances live for the whole object and are changed in place (Parameters,
        /// ShadingMatrix), so the chain that holds them sees new settings without being rebuilt.
        /// </summary>
        private FRETFilter m_FRETFilter = new FRETFilter();
        private ShadingCorrectionFilter m_ShadingFilter = new ShadingCorrectionFilter();

        /// <summary>
        /// The chain is added to or removed from the viewer through commands; the same instance is
        /// handed to the remove command in Dispose.
        /// </summary>
        private ImageToImageFilterChain m_FilterChain;
        /// <summary>
        /// Matrix image built from the source shading image; this class owns it and disposes it
        /// before replacing it and again in Dispose.
        /// </summary>
        private DMImage m_ShadingMatrixImage;

        private ROISet m_QuantyROISet;
        private CalculatorFRET_SE m_CalcFRET_SE_Stack;
        /// <summary>
        /// ROI set that is currently shown for the correction or background step, or null when none
        /// is. CalculateMeanIntensity measures only its first ROI.
        /// </summary>
        private ROISet m_CurrentROISet;
        /// <summary>
        /// ID of the ROI set this class has added to the view; 0 means none. SetCurrentROISet
        /// compares against it to avoid re-adding the same set, and Dispose removes it.
        /// </summary>
        private ulong m_CurrentCorrectionROISetID;

        public FRET_SE_Logic()
        {
            // Runs first so IsConfocal is set before any observer update can read the step list.
            CheckSystemType();
            // These filters are static properties of the shared load/save wizard, so they hold for
            // every use of that wizard while this object exists.
            ModuleLoadSaveWizard.OpenFileFilter = "FRET SE files(*.fse & *.xml)|*.fse;*.xml";
            ModuleLoadSaveWizard.SaveFileFilter = "FRET SE files(*.fse)|*.fse";

            // Create new Filter Chain
            m_FilterChain = new ImageToImageFilterChain(m_ShadingFilter);
            // The shading filter is passed to the chain's constructor and the FRET filter is added
            // after it, so images are shading-corrected before the FRET calculation sees them.
            m_FilterChain.AddFilter(m_FRETFilter);
            GUISubject.SubjectNodes.FRETSESubjectNode FRET_SEData = GUISubject.SubjectNodes.FRETSESubjectNode.Instance;
            m_QuantyROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Quantification);

            m_ROIObserver = SubjectManager.CreateObserver("FRET_SE_Logic_ROIObserver");
            // Subscribe before registering so the handler is in place for the first change of any
            // registered entry.
            m_ROIObserver.UpdateEvent += new ObserverUpdateHandler(OnUpdateROIObserver);

            // Step, running block, viewer image, tree selection and frame index; a change of any
            // one fires OnUpdateROIObserver, even those the handler does not test by name.
            m_ROIObserver.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step);
            m_ROIObserver.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);
            m_ROIObserver.Register(Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID);
            m_ROIObserver.Register(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID);
            m_ROIObserver.Register(Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageFrameIndex);
            // Wizard settings: correction mode, calculation method, the three background values,
            // min and max, the evaluation ROI set and the shading source image.
            m_ROIObserver.Register(FRET_SEData.CurrentCorrectionMode);
            m_ROIObserver.Register(FRET_SEData.FRETCalculationMode);
            m_ROIObserver.Register(FRET_SEData.BKValueChannel1);
            m_ROIObserver.Register(FRET_SEData.BKValueChannel2);
            m_ROIObserver.Register(FRET_SEData.BKValueChannel3);
            m_ROIObserver.Register(FRET_SEData.Min);
            m_ROIObserver.Register(FRET_SEData.Max);
            m_ROIObserver.Register(FRET_SEData.EvaluationROISet);
            m_ROIObserver.Register(FRET_SEData.SourceShadingImageId);

            // Registers each ROI set's subject entry, so editing ROIs in any of these sets fires
            // the handler; it only recalculates when the changed set is the one in
            // m_CurrentROISet.
            RegisterROISet(ROIRepository.ROISetID_FRETCalc_DonorSignal);
            RegisterROISet(ROIRepository.ROISetID_FRETCalc_DonorBG);
            RegisterROISet(ROIRepository.ROISetID_FRETCalc_AcceptorSignal);
            RegisterROISet(ROIRepository.ROISetID_FRETCalc_AcceptorBG);
            RegisterROISet(ROIRepository.ROISetID_FRETApp_Background);

            // Mean values of each correction node are watched so the handler runs when one of them
            // changes.
            RegisterNode(FRET_SEData.CorrectionDonorSignal);
            RegisterNode(FRET_SEData.CorrectionDonorBK);
            RegisterNode(FRET_SEData.CorrectionAcceptorSignal);
            RegisterNode(FRET_SEData.CorrectionAcceptorBK);

            // The calculator gets its viewer, ROI, live-image, calculation-enabled and
            // shading-matrix inputs from the quantification logic's shared entries, so it follows
            // the same image and ROI set as quantification.
            QuantifySourceData quantifySourceData = QuanificationLogic.Instance.SourceData;

            CalculatorSourceData sourceData = new CalculatorSourceData();
            sourceData.ViewerInputElementID = quantifySourceData.ViewerInputElementID;

            sourceData.ViewerCurrentImage = quantifySourceData.ViewerCurrentImage;
            sourceData.ViewerDimPositions = quantifySourceData.ViewerDimPositions;
            sourceData.ROISetEntry = quantifySourceData.ROISetEntry;

            sourceData.LiveImageDataCangendEntry = QuanificationLogic.Instance.ImageDataCangendEntry;
            sourceData.CalculationEnabledEntry = QuanificationLogic.Instance.CalculationEnabledEntry;

            sourceData.AcquisitionCurrentFrameNr = quantifySourceData.AcquisitionCurrentFrameNr;
            sourceData.AcquisitionCurrentDCImageID = quantifySourceData.AcquisitionCurrentDCImageID;
            sourceData.ShadingMatrixID = QuanificationLogic.Instance.ShadingMatrixIDEntry;

            // The acquisition entries, including the two just copied, are set to null here, so the
            // calculator is built without acquisition frame, image, channel mask or in-frame
            // position inputs.
            sourceData.AcquisitionCurrentChannelMask = null;
            sourceData.AcquisitionCurrentInFramePos = null;
            sourceData.AcquisitionCurrentFrameNr = null;
            sourceData.AcquisitionCurrentDCImageID = null;
            sourceData.AcquisitionCurrentChannelMask = null;

            // Results go into the quantification logic's stack profile results, and the wizard's
            // subject node gives the calculator its FRET settings.
            m_CalcFRET_SE_Stack = new CalculatorFRET_SE(sourceData, QuanificationLogic.Instance.StackProfileResults, FRET_SEData);

            // Hooks the quantify report post message so each report gets a FRET parameter table;
            // Dispose removes it with a new delegate of the same target and method, which delegate
            // equality treats as the same handler.
            LASLife.Commands.PostMessage_QuantifyReport.GetHandler().Event += new PostMessageChangeHandler(FRET_SE_Logic_Event);
        }

        /// <summary>
        /// Adds one "Report" result object to the command's extra results and fills it with the
        /// current alpha, beta, gamma and delta factors, the three background values and the method
        /// name, all read from the wizard's subject node at the time the report is built.
        /// </summary>
        void FRET_SE_Logic_Event(object source, PostMessageArgs e)
        {
            LASLife.Commands.PostMessage_QuantifyReport postMessage = (LASLife.Commands.PostMessage_QuantifyReport)e.Information;

            ArrayList quantObjList = new ArrayList();

            quantObjList.Add("Report");

            // The list names the single result category to create; the same key "Report" is then
            // used for the property table and the result object.
            QuantificationResults Results = postMessage.Cmd.ExtraResultCollection.CreateQuantificationResults(quantObjList);

            Hashtable propTable = new Hashtable();

            propTable.Add("Report", "FRET Calculation");

            ResultObject resultObj = Results.CreateResultObject(propTable, "Report");

            Table_FRET_ReportParameters reportTable = new Table_FRET_ReportParameters();

            // Each subject value is cast to double before it is stored; the empty second argument
            // is passed for every entry.
            reportTable.Factor_Alpha.SetDouble((double)GUISubject.SubjectNodes.FRETSESubjectNode.Instance.FactorAlpha.Get(), "");
            reportTable.Factor_Beta.SetDouble((double)GUISubject.SubjectNodes.FRETSESubjectNode.Instance.FactorBeta.Get(), "");
            reportTable.Factor_Gamma.SetDouble((double)GUISubject.SubjectNodes.FRETSESubjectNode.Instance.FactorGamma.Get(), "");
            reportTable.Factor_Delta.SetDouble((double)GUISubject.SubjectNodes.FRETSESubjectNode.Instance.FactorDelta.Get(), "");

            reportTable.BKValueChannel1.SetDouble((double)GUISubject.SubjectNodes.FRETSESubjectNode.Instance.BKValueChannel1.Get(), "");
            reportTable.BKValueChannel2.SetDouble((double)GUISubject.SubjectNodes.FRETSESubjectNode.Instance.BKValueChannel2.Get(), "");
            reportTable.BKValueChannel3.SetDouble((double)GUISubject.SubjectNodes.FRETSESubjectNode.Instance.BKValueChannel3.Get(), "");

            FRETMethod method = GUISubject.SubjectNodes.FRETSESubjectNode.Instance.FRETCalculationMode.Get();

            // Starts as "Method 1", so any calculation mode not listed in the switch below is
            // reported as Method 1.
            string strMethod = "Method 1";

            switch (method)
            {
                case FRETMethod.Method1_Ratiometric: strMethod = "Method 1"; break;
                case FRETMethod.Method2_BriesCorrection: strMethod = "Method 2"; break;
                case FRETMethod.Method3_MixAbility_Slopes: strMethod = "Method 3"; break;
            }

            reportTable.FRETCalculationMode.Set(strMethod);

            // Attaching the table to the result object is what puts these parameters into the
            // report.
            resultObj.Object = reportTable;
        }

        /// <summary>
        /// Unsubscribes first so no report is built while teardown runs, then removes the filter
        /// chain and the added ROI set, frees the shading matrix and clears the shading matrix ID.
        /// The calculator and the observer are disposed last, after SubjectManager.Update has run.
        /// </summary>
        public void Dispose()
        {
            LASLife.Commands.PostMessage_QuantifyReport.GetHandler().Event -= new PostMessageChangeHandler(FRET_SE_Logic_Event);

            // The chain is created in the constructor, so the remove command is posted here
            // whether or not the filter is currently active.
            if (m_FilterChain != null)
            {
                LASLife.Commands.CommandRemoveFilterPlugin commandRemoveFilter = new LASLife.Commands.CommandRemoveFilterPlugin(m_FilterChain);
                commandRemoveFilter.PostDo();
            }

            // Only a non-zero ID means SetCurrentROISet added a set to the view that must now be
            // removed.
            if (m_CurrentCorrectionROISetID != 0)
            {
                LASLife.Commands.Command_RemoveROISet removeROISetCommand = new LASLife.Commands.Command_RemoveROISet();
                removeROISetCommand.ROISetID = m_CurrentCorrectionROISetID;
                removeROISetCommand.PostDo();
            }

            if (m_ShadingMatrixImage != null)
            {
                m_ShadingMatrixImage.Dispose();
            }

            // Setting the shared ID to 0 stops quantification from applying this object's matrix
            // once the image is disposed.
            QuanificationLogic.Instance.ShadingMatrixIDEntry.Set(0);
            SubjectManager.Update();

            m_CalcFRET_SE_Stack.Dispose();
            m_ROIObserver.Dispose();
        }

        /// <summary>
        /// Registers the three channel mean values of one correction node so a change to any of
        /// them fires the update handler.
        /// </summary>
        private void RegisterNode(FRET_SE_CorrectionSubjectNode Node)
        {  // Register for current corr image
            m_ROIObserver.Register(Node.MeanValueChannel3);
            m_ROIObserver.Register(Node.MeanValueChannel1);
            m_ROIObserver.Register(Node.MeanValueChannel2);
        }

        private void RegisterROISet(ulong RSID)
        {
            // GetROISet must return a set for this ID, since its SubjectEntry is read at once.
            m_ROIObserver.Register(ROIRepository.Instance.GetROISet(RSID).SubjectEntry);
        }

        /// <summary>
        /// Finds, in the collection of the tree selection, the last image tagged for each FRET_SE
        /// role (DonorOnly, AcceptorOnly, FRET, ShadingImage) and stores its ID in the wizard's
        /// LastImageID entries. The selected image wins over later images of the same role once it
        /// has been reached. Errors are traced and swallowed.
        /// </summary>
        private void FindCorrectionImages()
        {
            try
            {
                // Reset the ids
                GUISubject.SubjectNodes.FRETSESubjectNode.Instance.CorrectionDonorSignal.LastImageID.Set(0);
                // All IDs are cleared first, so a role with no tagged image in the new collection
                // ends at 0 instead of keeping an image from the previous collection.
                GUISubject.SubjectNodes.FRETSESubjectNode.Instance.CorrectionDonorBK.LastImageID.Set(0);
                GUISubject.SubjectNodes.FRETSESubjectNode.Instance.CorrectionAcceptorSignal.LastImageID.Set(0);
                GUISubject.SubjectNodes.FRETSESubjectNode.Instance.CorrectionAcceptorBK.LastImageID.Set(0);
                GUISubject.SubjectNodes.FRETSESubjectNode.Instance.LastFRETImageID.Set(0);
                GUISubject.SubjectNodes.FRETSESubjectNode.Instance.LastShadingImageID.Set(0);

                int selectedNodeID = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                // IDs 0 and 1 stop the scan with every ID left at 0.
                if (selectedNodeID == 0 || selectedNodeID == 1) return;  // No elemtent selected or experiment selected

                // Find the collection which the current element is in, or get the selected element itself if it is a collection
                DMObject collection = GUISubject.DataManager.GetElement(selectedNodeID);

                // If the selected element is a collection or experiment it is searched itself;
                // otherwise its parent is tried. For example, selecting an image inside collection
                // 7 searches collection 7; if the parent is neither type, nothing is searched.
                bool isCollectionOrExperiment = false;
                isCollectionOrExperiment |= collection is DMCollection;
                isCollectionOrExperiment |= collection is DMExperiment;

                if (!isCollectionOrExperiment) 
                {
                    collection = collection.GetParentElement();
                    isCollectionOrExperiment |= collection is DMCollection;
                    isCollectionOrExperiment |= collection is DMExperiment;
                }
                
                if (!isCollectionOrExperiment) 
                {
                    collection = null;
                }

                if (collection == null) return;

                ArrayList childElemInfos = collection.GetChildrenInfo();


                // Check all the images in the current collection (last element wins)
                bool bCurrentImageFound = false;
                // Children are visited in list order and each matching image overwrites the
                // earlier one of its role, so without the selection the last tagged image of each
                // role wins.
                foreach (DMObjectChildInfo info in childElemInfos) 
                {
                    DMObject child = GUISubject.DataManager.GetElement(info.ElementID);
                    DMImage image = child as DMImage;
                    if (image != null)
                    {

                        // Look for the FRET SE attachment

                        ContextDescriptionAttachment attachment = new ContextDescriptionAttachment();
                        // Images without a ContextDescriptionAttachment are skipped, and they
                        // never count as the selected image.
                        bool bHasAttachment = image.GetAttachment(attachment);
                        if (bHasAttachment)
                        {
                            bool bIsCurrentImage = selectedNodeID == image.ElementID;
                            if (attachment.Context.CompareTo("FRET_SE") == 0)
                            {
                                // FRET SE attachment found.

                                if (attachment.Content.CompareTo("DonorOnly") == 0)
                                {
                                    // Once the selected image has been passed and this slot holds
                                    // it, later DonorOnly images are ignored. Example: A, B
                                    // (selected), C all DonorOnly gives A, then B, then B is kept.
                                    // A DonorOnly image fills both the signal and background
                                    // slots.
                                    if (!bCurrentImageFound || GUISubject.SubjectNodes.FRETSESubjectNode.Instance.CorrectionDonorSignal.LastImageID.Value != selectedNodeID)
                                    {   // Donor Only
                                        GUISubject.SubjectNodes.FRETSESubjectNode.Instance.CorrectionDonorSignal.LastImageID.Set(image.ElementID);
                                        GUISubject.SubjectNodes.FRETSESubjectNode.Instance.CorrectionDonorBK.LastImageID.Set(image.ElementID);
                                    }
                                }
                                else if (attachment.Content.CompareTo("AcceptorOnly") == 0)
                                {
                                    // Same rule as for DonorOnly, applied to the acquisitor-only
                                    // signal and background slots.
                                    if (!bCurrentImageFound || GUISubject.SubjectNodes.FRETSESubjectNode.Instance.CorrectionAcceptorSignal.LastImageID.Value != selectedNodeID)
                                    {   // Acceptor Only
                                        GUISubject.SubjectNodes.FRETSESubjectNode.Instance.CorrectionAcceptorSignal.LastImageID.Set(image.ElementID);
                                        GUISubject.SubjectNodes.FRETSESubjectNode.Instance.CorrectionAcceptorBK.LastImageID.Set(image.ElementID);
                                    }
                                }
                                else if (attachment.Content.CompareTo("FRET") == 0)
                                {
                                    // Same selected-image rule for the single FRET image slot.
                                    if (!bCurrentImageFound || GUISubject.SubjectNodes.FRETSESubjectNode.Instance.LastFRETImageID.Value != selectedNodeID)
                                    { 
                                        // Save images
                                        GUISubject.SubjectNodes.FRETSESubjectNode.Instance.LastFRETImageID.Set(image.ElementID);
                                    }
                                }
                                else if (attachment.Content.CompareTo("ShadingImage") == 0)
                                {
                                    // Same selected-image rule for the shading image slot, which
                                    // SetCurrentImage reads in DefineShadingImage mode.
                                    if (!bCurrentImageFound || GUISubject.SubjectNodes.FRETSESubjectNode.Instance.LastShadingImageID.Value != selectedNodeID)
                                    {
                                        // Save images
                                        GUISubject.SubjectNodes.FRETSESubjectNode.Instance.LastShadingImageID.Set(image.ElementID);
                                    }
                                }
                            }

                            // Set only after this image's role was handled, so the selected image
                            // still fills its own slot before later images are held back.
                            if (bIsCurrentImage) // if corr image found remember
                                bCurrentImageFound = true;
                        }
                    }
                    // Each child retrieved from the data manager is disposed after it is examined.
                    child.Dispose();
                }

                // Checks whether the shading source image's parent is the collection just scanned.
                int sourceImageID = GUISubject.SubjectNodes.FRETSESubjectNode.Instance.SourceShadingImageId.Get();

                bool bIsPartOfCurrentCollection = false;

                if (sourceImageID != 0)
                {
                    DMImage sourceImage = DataManager.RetrieveImage(sourceImageID);
                    if (sourceImage != null)
                    {
                        DMObject parent = sourceImage.GetParentElement();
                        if (parent != null)
                        {
                            bIsPartOfCurrentCollection = collection.ElementID == parent.ElementID;
                        }
                    }
                }
            }
            catch (Exception eee)
            {
                // Any failure during the scan is only traced; the ID entries keep whatever was set
                // before the failure.
                DebugTracer debugTracer = new DebugTracer();
                debugTracer.Write(eee);
                debugTracer.Trace();
            }
        }

        /// <summary>
        /// Only in the correction step: shows the image stored for the current correction mode,
        /// from LastShadingImageID in DefineShadingImage mode or from the current correction node's
        /// LastImageID otherwise. A 0 ID leaves the selection and the viewer as they are.
        /// </summary>
        private void SetCurrentImage()
        {
            BRABETIX.EFRET_SEStep CurrentFRET_SEStep = (BRABETIX.EFRET_SEStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step.Get();
            if (CurrentFRET_SEStep == BRABETIX.EFRET_SEStep.eFRET_SEStepCorrection)
            {
                EFRET_SE_CorrectionMode correctionMode = (EFRET_SE_CorrectionMode)(int)GUISubject.SubjectNodes.FRETSESubjectNode.Instance.CurrentCorrectionMode.Get();
                int currentImageID = 0;
                if (correctionMode == EFRET_SE_CorrectionMode.DefineShadingImage)
                {
                    // Retrieve ID of last shading image
                    currentImageID = GUISubject.SubjectNodes.FRETSESubjectNode.Instance.LastShadingImageID.Get();
                }
                else
                {
                    FRET_SE_CorrectionSubjectNode subjectNode = GUISubject.SubjectNodes.FRETSESubjectNode.Instance.GetCurrentCorrectionSubjectNode();
                    if (subjectNode != null)
                    {
                        currentImageID = subjectNode.LastImageID.Get();
                    }
                }


                if (currentImageID != 0)
                {
                    // Both the tree selection and the viewer image are set, so the next
                    // FindCorrectionImages sees this image as the selected one.
                    GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Set(currentImageID);
                    Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Set(currentImageID);
                }
            }
        }

        private void CreateShadingImageMatrix()
        {
            // A 0 source ID, a missing source image or a failed build all leave the matrix null
            // and the published ID 0.
            int sourceImageID = GUISubject.SubjectNodes.FRETSESubjectNode.Instance.SourceShadingImageId.Get();
            int matrixImageID = 0;

            // Release previously created image matrix
            if (m_ShadingMatrixImage != null)
            {
                // The old matrix is freed first, so it is never kept once a new source is chosen,
                // even if the new build fails.
                m_ShadingMatrixImage.Dispose();
                m_ShadingMatrixImage = null;
            }

            try
            {
                if (sourceImageID != 0)
                {
                    DMImage sourceImage = DataManager.RetrieveImage(sourceImageID);
                    if (sourceImage != null)
                    {
                        ShadingMatrixGenerator matrixGenerator = new ShadingMatrixGenerator();
                        matrixGenerator.InputImage = sourceImage;
                        // The generator computes the matrix from the source image; its output is
                        // taken as the new matrix image whose ID is then published.
                        matrixGenerator.GenerateOutputData();
                        m_ShadingMatrixImage = matrixGenerator.OutputImage as DMImage;

                        matrixImageID = m_ShadingMatrixImage.ElementID;
                    }
                }
            }
            catch (Exception MyException)
            {
                DebugTracer trace = new DebugTracer();
                trace.Write(MyException);
                trace.Trace();
                // A failed build is traced and shown to the user in a message box including the
                // exception text.
                VelmeTro.GUI.RALVONOMessageBox.Show("Cannot create shading image matrix!" + "\r\n" + "\r\n" + "Details: " + MyException.Message);
            }

            // Runs after the try whether or not the build worked, so the filter and the published
            // ID always match the current matrix or null and 0.
            m_ShadingFilter.ShadingMatrix = m_ShadingMatrixImage;
            GUISubject.SubjectNodes.FRETSESubjectNode.Instance.ShadingImageMatrixId.Set(matrixImageID);

            // Republishes the matrix ID for quantification because the viewer image may already be
            // one it applies to.
            CheckCurrentImageShadingMatrix();
        }

        /// <summary>
        /// Gives quantification the shading matrix ID only when the current viewer image has
        /// exactly three channels; any other image, or no image, gets 0. For example a two-channel
        /// image clears the ID even when a matrix exists.
        /// </summary>
        private void CheckCurrentImageShadingMatrix()
        {
            DMImage currentImage = DataManager.RetrieveImage(Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get());
            bool isRGBImage = false;
            if (currentImage != null)
            {
                DMImageDescription imgDescription = currentImage.GetImageDescription();
                isRGBImage = imgDescription.NumberOfChannels == 3;
                currentImage.Dispose();
            }

            int matrixImageID = 0;
            if (isRGBImage)
            {
                matrixImageID = GUISubject.SubjectNodes.FRETSESubjectNode.Instance.ShadingImageMatrixId.Get();
            }

            Quantification.QuanificationLogic.Instance.ShadingMatrixIDEntry.Set(matrixImageID);
        }

        /// <summary>
        /// Maps the step and the mode to one ROI set: the correction mode picks one of four
        /// correction sets, and in evaluation eBackground picks the background set. eQuantify and
        /// any other step give 0, meaning no set. When the result differs from the set now shown,
        /// it adds the new set and removes the old one in one command sequence.
        /// </summary>
        private void SetCurrentROISet()
        {
            ulong roiSetID = 0;
            BRABETIX.EFRET_SEStep CurrentFRET_SEStep = (BRABETIX.EFRET_SEStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step.Get();
            if (CurrentFRET_SEStep == BRABETIX.EFRET_SEStep.eFRET_SEStepCorrection)
            {
                EFRET_SE_CorrectionMode correctionMode = (EFRET_SE_CorrectionMode)(int)GUISubject.SubjectNodes.FRETSESubjectNode.Instance.CurrentCorrectionMode.Get();
                switch (correctionMode)
                {
                    case EFRET_SE_CorrectionMode.DonorOnlySignal:
                        roiSetID = ROIRepository.ROISetID_FRETCalc_DonorSignal;
                        break;
                    case EFRET_SE_CorrectionMode.DonorOnlyBackground:
                        roiSetID = ROIRepository.ROISetID_FRETCalc_DonorBG;
                        break;
                    case EFRET_SE_CorrectionMode.AcceptorOnlySignal:
                        roiSetID = ROIRepository.ROISetID_FRETCalc_AcceptorSignal;
                        break;
                    case EFRET_SE_CorrectionMode.AcceptorOnlyBackground:
                        roiSetID = ROIRepository.ROISetID_FRETCalc_AcceptorBG;
                        break;
                }
            }
            if (CurrentFRET_SEStep == BRABETIX.EFRET_SEStep.eFRET_SEStepEvaluation)
            {
                EFRET_SE_EvaluationROISet evaluationROISet = GUISubject.SubjectNodes.FRETSESubjectNode.Instance.EvaluationROISet.Get();
                switch (evaluationROISet)
                {
                    case EFRET_SE_EvaluationROISet.eBackground:
                        roiSetID = ROIRepository.ROISetID_FRETApp_Background;
                        break;
                    case EFRET_SE_EvaluationROISet.eQuantify:
                        break;
                }
            }

            // Same ID as before means nothing is posted, so repeated updates do not re-add the
            // set.
            if (roiSetID != m_CurrentCorrectionROISetID)
            {
                CommandSequence commandSequence = new CommandSequence();
                // Cleared before the lookup so that when the new ID is 0 no ROI set remains for
                // measuring.
                m_CurrentROISet = null;
                if (roiSetID != 0)
                {
                    LASLife.Commands.Command_AddROISet addROISetCommand = new LASLife.Commands.Command_AddROISet();
                    addROISetCommand.ROISetID = roiSetID;
                    // The add comes before the remove in the sequence. Example: DonorOnlySignal to
                    // DonorOnlyBackground adds the DonorBG set, then removes the DonorSignal set.
                    commandSequence.AddCommand(addROISetCommand);

                    m_CurrentROISet = ROIRepository.Instance.GetROISet(roiSetID);
                }

                if (m_CurrentCorrectionROISetID != 0)
                {
                    LASLife.Commands.Command_RemoveROISet removeROISetCommand = new LASLife.Commands.Command_RemoveROISet();
                    removeROISetCommand.ROISetID = m_CurrentCorrectionROISetID;
                    commandSequence.AddCommand(removeROISetCommand);
                }

                // Stored before posting, so the next call compares against the new set even while
                // the sequence is still pending.
                m_CurrentCorrectionROISetID = roiSetID;

                commandSequence.PostDo();
            }
        }

        private void SetCurrentMeanValues()
        {
        }
        
        /// <summary>
        /// Central update handler: reads which registered entries changed and, in order, updates
        /// the correction images, the filter chain, the shown image and ROI set, the FRET
        /// parameters, the shading matrix and the quantification matrix ID, then recalculates the
        /// ROI means if any step asked for it. Any exception is traced and ignored, so one failed
        /// update does not stop later ones.
        /// </summary>
        private void OnUpdateROIObserver(object sender, EventArgs e)
        {
            GUISubject.SubjectNodes.FRETSESubjectNode data = GUISubject.SubjectNodes.FRETSESubjectNode.Instance;
            try
            {
                bool updateCalculation = false;

                // Read once at the start; every later check in this call uses this image and this
                // step value.
                DMImage img = DataManager.RetrieveImage(Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get());
                bool bCurrentViewChanged = m_ROIObserver.HasEntryChanged(Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID);
                BRABETIX.EFRET_SEStep CurrentFRET_SEStep = (BRABETIX.EFRET_SEStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step.Get();
                bool bCalcMethodChanged = m_ROIObserver.HasEntryChanged(GUISubject.SubjectNodes.FRETSESubjectNode.Instance.FRETCalculationMode);

                // A change of step, viewer image or calculation method rebuilds the filter state
                // and the shown image and ROI set.
                if (m_ROIObserver.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step) ||
                    bCurrentViewChanged || bCalcMethodChanged)
                {
                    if (CurrentFRET_SEStep == BRABETIX.EFRET_SEStep.eFRET_SEStepCorrection)
                    {
                        // The correction images are searched again because the selection or step
                        // that defines the collection may have changed.
                        FindCorrectionImages();

                        updateCalculation = true;
                    }


                    Command command = null;
                    // The FRET filter is only applied in the evaluation step to a three-channel
                    // image that is not RGB; every other case removes the chain from the viewer.
                    if (CurrentFRET_SEStep == BRABETIX.EFRET_SEStep.eFRET_SEStepEvaluation 
                        && img != null && 
                        img.GetImageDescription().NumberOfChannels == 3 &&
                        ! img.GetImageDescription().IsRGBImage())
                    {
                        // Switches quantification to the intensity analyser tool, so
                        // quantification measures intensities while the FRET view is active.
                        QuanificationLogic.Instance.QuantifyEntries.CurrentQuantifyTool.Set(EQuantifyQuantifyToolType.eQuantify_Analyser_Quantify);
                        QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Set(EQuantification.Intensity);

                        updateCalculation = true;

                        FRETFilter.ParameterSet parameterSet = new FRETFilter.ParameterSet();
                        // A new parameter set is filled from all wizard values; the channel array
                        // is expected to have at least three elements.
                        parameterSet.ChannelBackgroundIntensities[0] = (double)GUISubject.SubjectNodes.FRETSESubjectNode.Instance.BKValueChannel1.Get();
                        parameterSet.ChannelBackgroundIntensities[1] = (double)GUISubject.SubjectNodes.FRETSESubjectNode.Instance.BKValueChannel2.Get();
                        parameterSet.ChannelBackgroundIntensities[2] = (double)GUISubject.SubjectNodes.FRETSESubjectNode.Instance.BKValueChannel3.Get();
                        parameterSet.Min = (double)data.Min.Get();
                        parameterSet.Max = (double)data.Max.Get();
                        parameterSet.Alpha = (double)GUISubject.SubjectNodes.FRETSESubjectNode.Instance.FactorAlpha.Get();
                        parameterSet.Beta = (double)GUISubject.SubjectNodes.FRETSESubjectNode.Instance.FactorBeta.Get();
                        parameterSet.Gamma = (double)GUISubject.SubjectNodes.FRETSESubjectNode.Instance.FactorGamma.Get();
                        parameterSet.Delta = (double)GUISubject.SubjectNodes.FRETSESubjectNode.Instance.FactorDelta.Get();
                        parameterSet.Method = GUISubject.SubjectNodes.FRETSESubjectNode.Instance.FRETCalculationMode.Get();

                        m_FRETFilter.Parameters = parameterSet;

                        // Activates the chain if the viewer already has it, or adds it under the
                        // name "FRET"; Do runs the command now, unlike the posted commands
                        // elsewhere.
                        command = new LASLife.Commands.CommandActivateOrAddFilterPlugin(new FilterPlugin(m_FilterChain, true, "FRET"));
                    }
                    else
                    {
                        command = new LASLife.Commands.CommandRemoveFilterPlugin(m_FilterChain);
                    }

                    command.Do();

                    // Runs after the filter change so the image and ROI set match the new step.
                    SetCurrentImage();
                    SetCurrentROISet();
                }

                // In evaluation, changes to the method, backgrounds, min or max are copied into
                // the existing parameters. The alpha to delta factors are only re-read in the
                // block above.
                if (CurrentFRET_SEStep == BRABETIX.EFRET_SEStep.eFRET_SEStepEvaluation)
                {
                    if (m_ROIObserver.HasEntryChanged(data.FRETCalculationMode) ||
                        m_ROIObserver.HasEntryChanged(data.BKValueChannel1) ||
                        m_ROIObserver.HasEntryChanged(data.BKValueChannel2) ||
                        m_ROIObserver.HasEntryChanged(data.BKValueChannel3) ||

                        m_ROIObserver.HasEntryChanged(data.Min) ||
                        m_ROIObserver.HasEntryChanged(data.Max) )
                    {
                        if (m_FRETFilter != null)
                        {
                            FRETFilter.ParameterSet parameterSet = m_FRETFilter.Parameters;
                            parameterSet.ChannelBackgroundIntensities = new double[] { (double)data.BKValueChannel1.Get(), (double)data.BKValueChannel2.Get(), (double)data.BKValueChannel3.Get() };
                            parameterSet.Min = (double)data.Min.Get();
                            parameterSet.Max = (double)data.Max.Get();
                            parameterSet.Method = data.FRETCalculationMode.Get();
                            // Writing the set back through the property makes the filter use it
                            // whether ParameterSet is a value type or a reference type.
                            m_FRETFilter.Parameters = parameterSet;
                        }
                    }
                }

                // A new correction mode can need another image and another ROI set, so both are
                // chosen again and the means are recalculated.
                if (m_ROIObserver.HasEntryChanged(data.CurrentCorrectionMode))
                {
                    SetCurrentImage();
                    SetCurrentROISet();
                    SetCurrentMeanValues();

                    updateCalculation = true;
                }

                if (m_ROIObserver.HasEntryChanged(data.EvaluationROISet))
                {
                    SetCurrentROISet();
                }

                // A new shading source rebuilds the matrix, which also republishes the
                // quantification matrix ID.
                if (m_ROIObserver.HasEntryChanged(data.SourceShadingImageId))
                {
                    CreateShadingImageMatrix();
                }

                if (bCurrentViewChanged)
                {
                    // A new viewer image may change its channel count, which decides whether the
                    // matrix ID is published.
                    CheckCurrentImageShadingMatrix();
                }

                // A new image or frame changes the pixels under the ROI, so the means must be
                // measured again.
                if (bCurrentViewChanged ||
                    m_ROIObserver.HasEntryChanged( Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageFrameIndex))
                {
                    updateCalculation = true;
                }

                if (m_CurrentROISet != null)
                {
                    if (CurrentFRET_SEStep == BRABETIX.EFRET_SEStep.eFRET_SEStepCorrection ||
                        CurrentFRET_SEStep == BRABETIX.EFRET_SEStep.eFRET_SEStepEvaluation )
                    {

                        // ROI edits count only in the correction and evaluation steps and only for
                        // the set currently shown.
                        if (m_ROIObserver.HasEntryChanged(m_CurrentROISet.SubjectEntry))
                        {
                            updateCalculation = true;
                        }
                    }
                }

                if (updateCalculation)
                {
                    CalculateMeanIntensity();
                }
            }
            catch (Exception MyException)
            {
                DebugTracer trace = new DebugTracer();
                trace.Write(MyException);
                trace.Trace();
            }
        }

        /// <summary>
        /// Marks the system as confocal unless the server's available steps include one of the two
        /// bleached-correction steps. An empty step list leaves it confocal.
        /// </summary>
        private void CheckSystemType()
        {
            Array availableSteps = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.AvailableStepsList.Get();
            bool isConfocalSystem = true;
            for (int i = 0; i < availableSteps.Length; i++)
            {
                BRABETIX.EFRET_SEStep step = (BRABETIX.EFRET_SEStep)(int)availableSteps.GetValue(i);
                if (step == BRABETIX.EFRET_SEStep.eCorrectionImgDonorBleached ||
                    step == BRABETIX.EFRET_SEStep.eCorrectionImgAcceptorBleached)
                {
                    isConfocalSystem = false;
                }
            }

            GUISubject.SubjectNodes.FRETSESubjectNode.Instance.IsConfocal.Set(isConfocalSystem);
        }

        /// <summary>
        /// Cuts the 2D plane the viewer shows out of the current image: the first two dimensions
        /// are kept and every higher one is fixed at the viewer's dim position. Returns null when
        /// there is no image or when the number of positions is not the dimension count minus two.
        /// </summary>
        private IImage CreateSubImage()
        {
            DMObject imageObject = DataManager.RetrieveImage(Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get());
            DMImage image = imageObject as DMImage;
            if (image == null)
            {
                imageObject.Dispose();
                return null;
            }

            IImage result = null;

            int[] dimPositions = Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentDimPositions.Get();

            DMImageDescription imgDescr = image.GetImageDescription();

            int dimNum = imgDescr.NumberOfDimensions;

            if (dimNum != dimPositions.Length + 2)
            {
                return null;
            }

            DMImageDescription newImgDescr = (DMImageDescription)imgDescr.Clone();
            // Only dimension descriptions are removed; channel descriptions stay in the clone, so
            // the sub-image keeps all channels.
            newImgDescr.RemoveAllDimDescriptions();

            // Mem-offset-increment of current dim positions
            ulong dimPosOffsetInc = 0;

            // Set all dim descriptions
            for (int i = 0;
                i < dimNum;
                i++)
            {
                // The first two dimensions go into the new description; each higher one adds its
                // position times its byte increment to the start offset. Example: Z at 3 with
                // 2,097,152 bytes and T at 5 with 20,971,520 bytes gives an offset of 6,291,456 +
                // 104,857,600 = 111,149,056 bytes.
                DMDimensionDescription dimDescr = imgDescr.GetDimDescription(i);
                if (i < 2)
                {
                    newImgDescr.AddDimDescription(dimDescr, true);
                }
                else
                {
                    dimPosOffsetInc += ((ulong)dimPositions[i - 2]) * dimDescr.MemoryIncrement.BytesInc;
                    dimDescr.NumberOfElements = 1;
                }
            }

            // The sub-image is read at that byte offset with the 2D description.
            result = image.GetSubImage(dimPosOffsetInc, newImgDescr);

            image.Dispose();

            return result;
        }

        /// <summary>
        /// Resets the three ROI channel values to 0, then measures the first ROI of the current set
        /// on the viewer's current plane with the shading matrix and stores the mean of channels 0
        /// to 2. The values stay 0 with no set, an empty set, no plane or fewer than three
        /// channels.
        /// </summary>
        private void CalculateMeanIntensity()
        {
            try
            {
                // Default values
                GUISubject.SubjectNodes.FRETSESubjectNode.Instance.ROIValueChannel1.Set(0.0);
                // Zeros are written first so an early return never leaves means from an earlier
                // image or ROI.
                GUISubject.SubjectNodes.FRETSESubjectNode.Instance.ROIValueChannel2.Set(0.0);
                GUISubject.SubjectNodes.FRETSESubjectNode.Instance.ROIValueChannel3.Set(0.0);

                if (m_CurrentROISet == null) return;

                ROI roi = null;
                if (m_CurrentROISet.Count > 0)
                {
                    // Only the first ROI of the set is measured; any others are ignored.
                    roi = (ROI)m_CurrentROISet[0];
                }

                int imageID = GUISubject.SubjectNodes.FRETSESubjectNode.Instance.ShadingImageMatrixId.Get();
                DMImage shadingMatrixImage = null;
                if (imageID != 0)
                {
                    // A 0 matrix ID leaves the matrix null, so the evaluator gets no shading
                    // matrix.
                    shadingMatrixImage = DataManager.RetrieveImage(imageID);
                }

                if (roi == null) return;

                IImage currentImage = CreateSubImage();

                if (currentImage == null) return;
                 
                DMImageDescription imgDescr = currentImage.GetImageDescription();

                int numOfChannels = imgDescr.NumberOfChannels;
                // Channels 0 to 2 are measured only when the plane has at least three channels;
                // extra channels are not measured.
                if (numOfChannels > 2)
                {
                    Quantification.ROIEvaluator roiEvaluator = new Quantification.ROIEvaluator();
                    roiEvaluator.ROI = roi;
                    roiEvaluator.InputImage = currentImage;
                    roiEvaluator.ShadingMatrix = shadingMatrixImage;

                    DMImageDescription newImgDescr = (DMImageDescription)imgDescr.Clone();
                    newImgDescr.RemoveAllChannelDescriptions();
                    for (int i = 0; i < 3; i++)
                    {
                        roiEvaluator.ChannelNumber = (uint)i;
                        ROIStatistics roiStatistics = roiEvaluator.GetStatistics();

                        // Math.Round rounds halves to the even neighbour, so 12.5 gives 12 and
                        // 13.5 gives 14.
                        double averageIntensity = Math.Round(roiStatistics.MeanValue);

                        switch (i)
                        {
                            case 0: GUISubject.SubjectNodes.FRETSESubjectNode.Instance.ROIValueChannel1.Set(averageIntensity);
                                break;
                            case 1: GUISubject.SubjectNodes.FRETSESubjectNode.Instance.ROIValueChannel2.Set(averageIntensity);
                                break;
                            case 2: GUISubject.SubjectNodes.FRETSESubjectNode.Instance.ROIValueChannel3.Set(averageIntensity);
                                break;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Errors are passed on to the caller; OnUpdateROIObserver's handler then traces
                // them.
                throw e;
            }
        }

        /// <summary>
        /// Report table with one entry per FRET setting, each created with the label shown in the
        /// report; FRET_SE_Logic_Event fills every entry.
        /// </summary>
        class Table_FRET_ReportParameters : CommonDataStructures.Table
        {
            public CommonDataStructures.TableEntry_Common Factor_Alpha;
            public CommonDataStructures.TableEntry_Common Factor_Beta;
            public CommonDataStructures.TableEntry_Common Factor_Gamma;
            public CommonDataStructures.TableEntry_Common Factor_Delta;

            public CommonDataStructures.TableEntry_Common BKValueChannel1;
            public CommonDataStructures.TableEntry_Common BKValueChannel2;
            public CommonDataStructures.TableEntry_Common BKValueChannel3;

            public CommonDataStructures.TableEntry_Common FRETCalculationMode;

            public Table_FRET_ReportParameters()
                : base(1)
            {
                this.Factor_Alpha = base.CreateCommonEntry("Alpha");
                this.Factor_Beta = base.CreateCommonEntry("Beta");
                this.Factor_Gamma = base.CreateCommonEntry("Gamma");
                this.Factor_Delta = base.CreateCommonEntry("Delta");
                this.BKValueChannel1 = base.CreateCommonEntry("Background CH1");
                this.BKValueChannel2 = base.CreateCommonEntry("Background CH2");
                this.BKValueChannel3 = base.CreateCommonEntry("Background CH3");
                this.FRETCalculationMode = base.CreateCommonEntry("Calculation Method");

            }
        }
    }
}
