/*
 * Runs a point-spread-function deconvolution on a selected pair of images and hands the result to
 * the process-control workflow of its base class. Selections and filter settings live in entries
 * of a nested SubjectNode. ModuleDeconvControl edits those same entries, and an observer on them
 * calls OnUpdateObserver, which discards any stale result and toggles the Apply and Reset buttons.
 * When a result is needed, CreateTempResultImage looks up both images by ID, checks that their
 * dimensions agree, and runs DeconvFilter synchronously with its progress routed to the subject.
 * Apply then stores the result under the first image's name plus a suffix chosen by the
 * deconvolution method.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

using VelmeTro.GUI;

using SoftwarePatterns;
using CommonDataStructures;
using ImageProcessing;
using ImageConversion;
using TaldeVel;

using LASLife.Modules;

namespace LASLife.Process
{
	/// <summary>
	/// Image Process control for image (Point)-Spread Function deconvolution
	/// </summary>
	/// 

    public class ProcessControlDeconv : ProcessControlWithSingleViewer
    {
        #region members

        /// <summary>
        /// Watches the three selection entries; it is created and wired in the constructor, then
        /// unsubscribed and disposed in Dispose.
        /// </summary>
        private IObserver m_Observer = null;
        /// <summary>
        /// Name of the image chosen as first image, refreshed on every observer update; when
        /// non-empty, Apply uses it as the base of the result name.
        /// </summary>
        private string mImageName = "";

        private SubjectNode m_ProcessControlDeconvSubject = null;
        private ModuleDeconvControl m_ModuleDeconvControl = null;

        // Deconv
        private DeconvFilter m_DeconvFilter;
        /// <summary>
        /// The adapter forwards the filter's progress to the subject's Progress entry. It and
        /// m_DeconvFilter are replaced on every CreateTempResultImage call, and the filter is kept
        /// in a field so Cancel can reach it.
        /// </summary>
        private ProcessFilterProgressAdapter m_ProgressAdapter;

        // ControlResize
        private ProcessControlResize.SubjectNode m_ControlResizeSubject = null;

        #endregion members

        #region init functions
        public ProcessControlDeconv()
        {
            this.Name = "ProcessControlDeconv";

            // create the subject nodes
            m_ProcessControlDeconvSubject = new SubjectNode();

            // prepare Observer
            m_Observer = SubjectManager.CreateObserver("ProcessControlDeconv");
            // Only these three entries are observed, so OnUpdateObserver reacts to changes of the
            // parameters or of either image selection.
            m_Observer.Register(m_ProcessControlDeconvSubject.DeconvParameters);
            m_Observer.Register(m_ProcessControlDeconvSubject.FirstImageID);
            m_Observer.Register(m_ProcessControlDeconvSubject.SecondImageID);
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            // create controls
            m_ControlResizeSubject = new ProcessControlResize.SubjectNode();

            // The module receives the same entry objects, so edits in its UI change the values
            // read in CreateTempResultImage and fire the observer.
            m_ModuleDeconvControl = new ModuleDeconvControl(m_ProcessControlDeconvSubject.DeconvParameters,
                            m_ProcessControlDeconvSubject.FirstImageID,
                            m_ProcessControlDeconvSubject.SecondImageID);

            base.Initialize("ID_Process_Deconv", m_ProcessControlDeconvSubject, m_ModuleDeconvControl, true, true);

            Operational = true;

            // Both buttons start disabled because both image IDs start at 0, the value meaning no
            // image is selected.
            m_ProcessControlDeconvSubject.ChangeButtons.ResetEnabled.Set(false);
            m_ProcessControlDeconvSubject.ChangeButtons.ApplyEnabled.Set(false);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (m_Observer != null)
            {
                // A new delegate over the same method and target compares equal to the one added
                // in the constructor, so this removes that handler.
                m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
                m_Observer.Dispose();
                m_Observer = null;
            }

            if (m_ProcessControlDeconvSubject != null)
            {
                m_ProcessControlDeconvSubject.Dispose();
                m_ProcessControlDeconvSubject = null;
            }
        }
        #endregion init functions

        protected override bool VerifyCurrentlySelectedImage()
        {
            return VerifyCurrentlySelectedImage(2, 1);
        }

        /// <summary>
        /// create temporary result image (local data object base)
        /// </summary>
		protected override DMImage CreateTempResultImage()
        {
            DMImage TempResultImage = null;
            DMImage GeneralImage = null;
            DMImage PSFImage = null;

            // Parameters and IDs are read once before the run, so entry changes made during the
            // run do not affect it.
            ImageProcessing.DeconvFilter.ParameterSet Params =
                m_ProcessControlDeconvSubject.DeconvParameters.Get();

            int iGeneralImageID = m_ProcessControlDeconvSubject.FirstImageID.Get();
            int iPSFImageID = m_ProcessControlDeconvSubject.SecondImageID.Get();

            // Any failure leaves TempResultImage null. A DMException is only traced, while any
            // other exception is traced and also reported to the user in a message box.
            try
            {
                DMObject ImageObj = GUISubject.DataManager.Instance.Factory.GetElement(iGeneralImageID);
                if (ImageObj != null && ImageObj is DMImage)
                {
                    GeneralImage = ImageObj as DMImage;
                }
                ImageObj = GUISubject.DataManager.Instance.Factory.GetElement(iPSFImageID);
                if (ImageObj != null && ImageObj is DMImage)
                {
                    PSFImage = ImageObj as DMImage;
                }

                // check compatible dimensions
                DMImageDescription ThisSourceImageDescr = GeneralImage.GetImageDescription();
                DMImageDescription ThisPSFImageDescr = PSFImage.GetImageDescription();
                // Walks the dimensions of the PSF image; for each index, both images must have the
                // same dimension ID and element count and a non-zero length, and their lengths
                // must lie within 1% of each other.
                for (int i = 0; i < ThisPSFImageDescr.NumberOfDimensions; i++)
                {
                    DMDimensionDescription ThisDimDescSource = ThisSourceImageDescr.GetDimDescription(i);
                    DMDimensionDescription ThisDimDescPSF = ThisPSFImageDescr.GetDimDescription(i);

                    if (ThisDimDescSource.DimID != ThisDimDescPSF.DimID)
                        throw new Exception("Image dimensions not compatible");
                    if (ThisDimDescSource.NumberOfElements != ThisDimDescPSF.NumberOfElements)
                        throw new Exception("Image dimensions not compatible");

                    // Zero lengths are rejected here, before the ratio below divides by the PSF
                    // length.
                    if (ThisDimDescSource.Length == 0)
                        throw new Exception("Source image has no length information");
                    if (ThisDimDescPSF.Length == 0)
                        throw new Exception("PSF image has no length information");

                    // Ratio of source length to PSF length. A deviation of more than 0.01 from 1
                    // fails, so lengths 100 and 105 (ratio below 0.99) are rejected, while equal
                    // lengths give 1 and pass.
                    double ratio = Math.Abs(ThisDimDescSource.Length / ThisDimDescPSF.Length);
                    if (Math.Abs(1 - ratio) > 0.01)
                        throw new Exception("Image dimensions not compatible");
                }

                m_DeconvFilter = new DeconvFilter(GeneralImage, PSFImage);
                m_DeconvFilter.Parameters = Params;

                // Created before GenerateOutputData, so the progress of this run reaches the
                // subject's Progress entry.
                m_ProgressAdapter = new ProcessFilterProgressAdapter(m_DeconvFilter, m_ProcessControlDeconvSubject.Progress);

                // Produces the whole output before OutputImage is read.
                m_DeconvFilter.GenerateOutputData();
                TempResultImage = (DMImage)m_DeconvFilter.OutputImage;
            }
            catch (DMException e)
            {
                DebugTracer t = new DebugTracer();
                t.Write(e);
                t.Trace();
            }
            catch (Exception e)
            {
                DebugTracer t = new DebugTracer();
                t.Write(e);
                t.Trace();
                RALVONOMessageBox.Show("Image processing failed.\r\nDetails: " + e.Message);
            }

            return TempResultImage;
        }

        protected override void Cancel()
        {
            // Sets the StopExecution flag on the filter created by the latest
            // CreateTempResultImage call.
            m_DeconvFilter.StopExecution = true;
        }

        protected override void Reset()
        {
            // Restores the same values SubjectNode starts with: fresh parameters and both IDs 0.
            // The following SubjectManager.Update publishes these changes to the observer and the
            // module.
            m_ProcessControlDeconvSubject.DeconvParameters.Set(new DeconvFilter.ParameterSet());
            m_ProcessControlDeconvSubject.FirstImageID.Set(0);
            m_ProcessControlDeconvSubject.SecondImageID.Set(0);
            m_ProcessControlDeconvSubject.ChangeButtons.ApplyEnabled.Set(false);
            m_ProcessControlDeconvSubject.ChangeButtons.ResetEnabled.Set(false);

            SubjectManager.Update();
        }

        protected override void Preview()
        {
            base.Preview();
            // After the base preview, the Preview button on the base ProcessControl subject is
            // enabled again and the change is published.
            ProcessControl.m_ProcessControlSubject.ChangeButtons.PreviewEnabled.Set(true);
            SubjectManager.Update();
        }

        /// <summary>
        /// Store preview image in central data manager, create own image name.
        /// </summary>
        protected override void Apply()
        {
            this.IsResourceString = false;

            // Filter name suffix for result image name
            DeconvFilter.ParameterSet Params = m_ProcessControlDeconvSubject.DeconvParameters.Get();
            // The resource suffix is the fallback and stays only when m_Method matches none of the
            // three cases. m_Method is an int, so each enum value is cast for the comparison.
            string sResultSuffix = ResLibrary.ResObj.Instance.GetString("ID_ImageSuffix_Deconv");
            switch (Params.m_Method)
            {
                case (int)DeconvFilter.DeconvAlgorithmProc.Compensation:
                    sResultSuffix = "_Compensation";
                    break;
                case (int)DeconvFilter.DeconvAlgorithmProc.SignalEnergy:
                    sResultSuffix = "_SignalEnergy";
                    break;
                case (int)DeconvFilter.DeconvAlgorithmProc.WienerFilter:
                    sResultSuffix = "_WienerFilter";
                    break;
            }
            // Save image
            if (mImageName.Length != 0)
            {
                Apply(mImageName, sResultSuffix);
            }
            else
            {
                Apply(sResultSuffix);
            }
        }


        /// <summary>
        /// observer-method, which is called if an entry has changed
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // invalidate results if one of the entries has changed except result entry
            if (m_Observer.HasEntryChanged(m_ProcessControlDeconvSubject.DeconvParameters)
                || m_Observer.HasEntryChanged(m_ProcessControlDeconvSubject.FirstImageID)
                || m_Observer.HasEntryChanged(m_ProcessControlDeconvSubject.SecondImageID))
            {
                // A change to any input makes the held preview result invalid, so it is discarded.
                ResetTempResultImage();

                // Apply needs both images, so IDs 5 and 0 leave it disabled. Reset is enabled
                // after any input change so the inputs can be restored.
                bool bEnabled = (m_ProcessControlDeconvSubject.FirstImageID.Get() != 0
                                && m_ProcessControlDeconvSubject.SecondImageID.Get() != 0);
                m_ProcessControlDeconvSubject.ChangeButtons.ApplyEnabled.Set(bEnabled);
                m_ProcessControlDeconvSubject.ChangeButtons.ResetEnabled.Set(true);
            }

            // Get image name for images
            int iImageID = m_ProcessControlDeconvSubject.FirstImageID.Get();
            if (iImageID != 0)
            {
                DMImage Image = GUISubject.DataManager.RetrieveImage(iImageID);
                if (Image != null)
                    mImageName = Image.GetName();
            }
        }


        /// <summary>
        /// Observable state of this control, built on the base ProcessControl subject, which
        /// supplies the ChangeButtons and Progress entries used above.
        /// </summary>
        public class SubjectNode : ProcessControl.SubjectNode
        {
            public ITSubjectEntry<ImageProcessing.DeconvFilter.ParameterSet> DeconvParameters;

            public ITSubjectEntry<int> FirstImageID;
            public ITSubjectEntry<int> SecondImageID;

            public SubjectNode()
                : base("ProcessControlDeconv")
            {
                InitializeEntries();
            }

            private void InitializeEntries()
            {
                // Entries are created under fixed keys. The default 0 is the "no image" value that
                // OnUpdateObserver tests for and Reset restores.
                DeconvParameters = m_Subject.CreateEntry<ImageProcessing.DeconvFilter.ParameterSet>(
                    "DeconvParameters", new ImageProcessing.DeconvFilter.ParameterSet());
                FirstImageID = m_Subject.CreateEntry<int>("DeconvModuleFirstImageID", 0);
                SecondImageID = m_Subject.CreateEntry<int>("DeconvModuleSecondImageID", 0);
            }
        }
    }
}
