/*
 * Hosts a 2D deconvolution process step. A nested subject node holds the filter parameter set, and
 * that set is shared with the control panel. The constructor builds the filter, the progress
 * adapter, the observer and the panel, then passes the subject and panel to the base class through
 * Initialize. When the selected tree element changes, the observer re-verifies the image and calls
 * SwitchToImage, which copies the objective refractive index from the image's hardware settings
 * into the parameter set. Before any preview, batch or observer-driven use, the current parameters
 * are copied from the subject entry into the single filter instance.
 */
using System;
using System.ComponentModel;
using VelmeTro.GUI;
using TaldeVel;
using LASLife.Modules;
using GUISubject;
using ImageProcessing;
using ImageConversion;
using CommonDataStructures;
using CommonDataStructures.License;
using ResLibrary;
using SoftwarePatterns;

namespace LASLife.Process
{
    /// <summary>
    /// Prozess-Control für die 2D-Dekonvolution.
    /// </summary>
    public class ProcessControlDeblur2D : ProcessControlWithViewer
    {
        /// <summary>
        /// Der Prozesszustand, der im Subject-Manager registriert und verwaltet wird.
        /// </summary>
        public class SubjectNode : ProcessControl.SubjectNode
        {

            /// <summary>
            /// Parameter entry observed by this control and edited through the panel; the filter
            /// only sees these values when they are copied over with Get.
            /// </summary>
            public ITSubjectEntry<Deconvolution2DFilter.ParameterSet> Decon2DFilterParameterSet;

            public SubjectNode()
                : base("ControlDeblur2D")
            {
                InitializeEntries();
            }

            private void InitializeEntries()
            {
                // The entry starts out holding a default-constructed parameter set.
                Decon2DFilterParameterSet = m_Subject.CreateEntry<Deconvolution2DFilter.ParameterSet>("Decon2DFilterParameterSet", new Deconvolution2DFilter.ParameterSet());
            }
        };

        #region Memberfields

        private IObserver m_Observer;
        private SubjectNode m_ProcessControlDeblur2DSubject;

        private ModuleDeblur2DBasic m_ModuleDeblur2DBasic;

        private Deconvolution2DFilter m_Decon2DFilter;

        private ProcessFilterProgressAdapter m_ProgressAdapter;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public ProcessControlDeblur2D()
        {
            Name = "ProcessControlDeblur2D";

            //****************************************************************
            // Process subject anlegen:

            m_ProcessControlDeblur2DSubject = new SubjectNode();


            //****************************************************************
            //Aktuell ausgewähltes Image als Input für den Filter verwenden:

            int ImageSmplID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
            // SwitchToImage reads and writes the parameter entry, so the subject node must be
            // created before this call.
            this.SwitchToImage(ImageSmplID);

            //****************************************************************
            // Filter anlegen
            m_Decon2DFilter = new Deconvolution2DFilter(new Filter.CancelTestDelegate(this.PerformAdditionalCancelTest));

            //*******************************************************
            //Fortschrittsanzeige auf Subject legen
            m_ProgressAdapter = new ProcessFilterProgressAdapter(m_Decon2DFilter, m_ProcessControlDeblur2DSubject.Progress, m_ProcessControlDeblur2DSubject.ProgressStatusMsg);

            //****************************************************************
            //Observer anlegen, der auf Änderungen am Process-Subject reagiert:
            m_Observer = SubjectManager.CreateObserver(Name);
            // Registering both entries means OnUpdateObserver runs when the panel edits parameters
            // and when the user selects another tree element.
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_ProcessControlDeblur2DSubject.Decon2DFilterParameterSet);
            m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
            
            //****************************************************************
            // Control-Panel erzeugen:

            m_ModuleDeblur2DBasic = new ModuleDeblur2DBasic(m_ProcessControlDeblur2DSubject.Decon2DFilterParameterSet);

            //****************************************************************
            //Eigenschaften des Filters

            Batchable = true;
            IsResourceString = false;
            Initialize(
                "ID_Deconvolution2D",
                m_ProcessControlDeblur2DSubject,
                m_ModuleDeblur2DBasic,
                true,
                true
                );

            // Reset, and with it the image switch, runs only when the selected image passes the
            // check in VerifyCurrentlySelectedImage.
            Operational = VerifyCurrentlySelectedImage();
            if (Operational)
            {
                Reset();
            }
        }

        /// <summary>
        /// Each field is nulled after disposal, so a second Dispose call skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (m_Observer != null)
            {
                m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
                m_Observer.Dispose(); m_Observer = null;
            }

            if (m_ProcessControlDeblur2DSubject != null)
            {
                m_ProcessControlDeblur2DSubject.Dispose();
                m_ProcessControlDeblur2DSubject = null;
            }
        }


        protected override void AddToBatch()
        {
            // The filter receives the latest panel parameters before it is queued.
            m_Decon2DFilter.Parameters = m_ProcessControlDeblur2DSubject.Decon2DFilterParameterSet.Get();

            //Input-Image:
            int ImageSmplID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
            DMImage mImageSmpl = GUISubject.DataManager.RetrieveImage(ImageSmplID);
            // If the selected image cannot be retrieved, the filter is still queued, keeping
            // whatever input image it already had.
            if (mImageSmpl != null)
            {
                m_Decon2DFilter.InputImage = (IImage)mImageSmpl;
                DMImage mImageResult = (DMImage)m_Decon2DFilter.OutputImage;
            }

            // The filter object held in the field is queued, so it is the same object each time
            // this method runs.
            ModuleBatch.Instance.AddFilterToBatch(m_Decon2DFilter);
        }

        protected override bool IsLicenseValid()
        {
            bool isLicenseValid = false;

            try
            {
                // An exception while fetching or checking the cached license is traced and treated
                // as no license.
                LMSLicense licDeconv2D = LMSLicense.GetCachedLicense(CommonDataStructures.License.ProductCodes.Deconv2D);
                isLicenseValid = licDeconv2D.IsValid();
            }
            catch (Exception lze)
            {
                DebugTracer dt = new DebugTracer();
                dt.Write(lze);
                dt.Trace();
                return false;
            }
            return isLicenseValid;
        }

        protected override bool VerifyCurrentlySelectedImage()
        {
            // Delegates to the base overload with these fixed arguments.
            return VerifyCurrentlySelectedImage(2, 1);
        }

        protected override DMImage CreateTempResultImage()
        {
            // Progress is cleared and parameters are copied before the preview filter run starts.
            m_ProcessControlDeblur2DSubject.Progress.Value = 0.0;

            m_Decon2DFilter.Parameters = m_ProcessControlDeblur2DSubject.Decon2DFilterParameterSet.Get();

            return CreateTempResultImage(m_Decon2DFilter);
        }

        protected override void Cancel()
        {
            m_Decon2DFilter.StopExecution = true;
        }

        protected override void Reset()
        {
            // Rereads the selected image so that its hardware settings reach the parameters, then
            // discards the preview result.
            int ImageSmplID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
            this.SwitchToImage(ImageSmplID);
            ResetTempResultImage();
        }

        protected override void Apply()
        {
            #region license check
            // Both checks must pass: the product code must be available through LicenseHelper, and
            // the cached license must be valid. If either fails, or if any exception is thrown, a
            // message is shown and nothing is applied.
            try
            {
                LicenseHelper lichelper = new LicenseHelper();
                bool isLicenseAvailable = lichelper.CheckProductCodeAvailable((uint)ProductCodes.Deconv2D);
                if (isLicenseAvailable == false ||
                    this.IsLicenseValid() == false)
                {
                    VelmeTro.GUI.RALVONOMessageBox.Show(@"No License for 2D Deconvolution!");

                    return;
                }

            }
            catch (Exception ex)
            {
                DebugTracer d = new DebugTracer();
                d.Write(ex);
                d.Trace();
                VelmeTro.GUI.RALVONOMessageBox.Show(@"No License for 2D Deconvolution!" + "\r\n" + "Details: " + ex.Message);
                return;
            }
            #endregion license check

            Deconvolution2DFilter.ParameterSet parameters = m_ProcessControlDeblur2DSubject.Decon2DFilterParameterSet.Get();
            // The base Apply receives the filter's suffix string.
            Apply(m_Decon2DFilter.GetSuffixString());
        }

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // Only a change of selection resets the preview and switches the image. A change to
            // the parameters alone skips straight to the copy at the end.
            if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
            {
                ResetTempResultImage();

                //****************************************************************
                // Der aktuelle Image-Subject-Knoten hat sich geändert => Process-Subject aktualisieren:
                Operational = VerifyCurrentlySelectedImage();

                if (Operational)
                {
                    int ImageSmplID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                    this.SwitchToImage(ImageSmplID);
                }

                // Triggers a relayout after Operational may have changed.
                OnResize(null);
            }
            // Runs on every notification, so the filter always holds the parameters from the last
            // update.
            m_Decon2DFilter.Parameters = m_ProcessControlDeblur2DSubject.Decon2DFilterParameterSet.Get();
        }


        private void SwitchToImage(int nImageID)
        {
            DMObject mObject = null;
            try
            {
                // A DMException is traced and swallowed; mObject stays null and the method then
                // changes nothing.
                mObject = GUISubject.DataManager.RetrieveImage(nImageID, 2/*TheObject.HISTORY*/);
            }
            catch (DMException ex)
            {
                DebugTracer dt = new DebugTracer();
                dt.Write(ex);
                dt.Trace();
            }

            if (mObject != null && mObject is DMImage)
            {
                XMLAnalysator_HardwareSettings hwSettings = new XMLAnalysator_HardwareSettings((DMImage)mObject);
                Deconvolution2DFilter.ParameterSet paramDeconv2D = m_ProcessControlDeblur2DSubject.Decon2DFilterParameterSet.Value;

                double dobjRefractiveIndex = hwSettings.GetObjectiveRefractiveIndex();
                // The index is applied only when it is at least 1.0. For example, a reading of 0
                // keeps the previous index, while 1.518 replaces it.
                if (dobjRefractiveIndex >= 1.0) paramDeconv2D.RefractiveIndex = hwSettings.GetObjectiveRefractiveIndex();

                DMImageDescription desc = ((DMImage)mObject).GetImageDescription();

                int nChannels = desc.NumberOfChannels;
                // The modified set is written back with Set, and SubjectManager.Update is then
                // called so the change is propagated.
                m_ProcessControlDeblur2DSubject.Decon2DFilterParameterSet.Set(paramDeconv2D);

                SubjectManager.Update(m_Observer);
            }
        }
    }
}
