/*
 * Runs 3D deconvolution on the image selected in the experiment tree. The constructor builds a
 * SubjectNode that holds the filter parameter set, pairs the Deconvolution3DFilter with a progress
 * adapter on that node's progress entries, and registers one observer on both the parameter set
 * and the selected element ID, so OnUpdateObserver handles either change. SwitchToImage fills the
 * parameter set from the image's hardware settings. VerifyCurrentlySelectedImage records the
 * channel count that the PSF check compares against. Apply (after a license check) and AddToBatch
 * both go through CheckForRiNaCorrection, which can replace aperture and refractive index or stop
 * the run.
 */
using System;
using System.Windows.Forms;
using TaldeVel;
using ImageProcessing;
using ImageConversion;
using SoftwarePatterns;
using CommonDataStructures.License;
using RALVONOMessageBox = VelmeTro.GUI.RALVONOMessageBox;
using LASLife.Modules;
using CommonDataStructures;
using System.ComponentModel;
using System.Collections.Generic;
using GUISubject;

namespace LASLife.Process
{
	/// <summary>
	/// Summary description for ProcessControlDeblur3D.
	/// </summary>
    public class ProcessControlDeblur3D : ProcessControlWithViewer
    {
     
        #region Construction
		
		/// <summary>
		/// Order matters here: the subject node must exist before SwitchToImage, and the observer,
		/// filter and panel must exist before Initialize and the validity check run.
		/// </summary>
		public ProcessControlDeblur3D() 
        {

            Name = "ProcessControlDeblur3D";
            
            // Created first because SwitchToImage, called a few lines below, reads and writes this
            // node's parameter set entry.
            m_ProcessControlDeblur3DSubject = new SubjectNode();

            // This tries to display a picture (diplays is only except the Compare-forms)

                int imageID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                SwitchToImage(imageID);

            // services
            m_Decon3DFilter = new Deconvolution3DFilter(new Filter.CancelTestDelegate(PerformAdditionalCancelTest));

            // The adapter receives the filter together with the node's Progress and
            // ProgressStatusMsg entries; keeping it in a field ties its lifetime to this control.
            m_ProgressAdapter = new ProcessFilterProgressAdapter(
				m_Decon3DFilter, 
				m_ProcessControlDeblur3DSubject.Progress, 
				m_ProcessControlDeblur3DSubject.ProgressStatusMsg);
            
            m_Observer = SubjectManager.CreateObserver("ProcessControlDeblur3D");

            // install observer
            m_Observer.UpdateEvent += OnUpdateObserver;

            // Observer registrieren
            m_Observer.Register(m_ProcessControlDeblur3DSubject.Decon3DFilterParameterSet);
            // These two registrations are what trigger OnUpdateObserver, which tells them apart
            // with HasEntryChanged.
            m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
            
            // and panels
            m_ModuleDeblur3DBasic = new ModuleDeblur3DBasic(m_ProcessControlDeblur3DSubject.Decon3DFilterParameterSet);

            Batchable = true ;
            Initialize("ID_Deblur", m_ProcessControlDeblur3DSubject, m_ModuleDeblur3DBasic, true, true);
            
            // Besides deciding Operational, this call stores m_NumChannels, which the PSF check
            // needs; when it succeeds, Reset reloads the image parameters once more and clears any
            // temporary result.
            Operational = VerifyCurrentlySelectedImage();
            if (Operational)
            {
                Reset();
            }
           

            // in batch mode, buttons must be disabled until batch is set up
            m_ProcessControlSubject.ChangeButtons.ApplyEnabled.Value = false == ModuleBatch.m_running;
            m_ProcessControlSubject.ChangeButtons.PreviewEnabled.Value = false == ModuleBatch.m_running;
            m_ProcessControlSubject.ChangeButtons.ResetEnabled.Value = false == ModuleBatch.m_running;
        }

        #endregion

        #region Destruction

		/// <summary>
		/// Base disposal runs first; the observer is then unhooked before it is disposed, so
		/// OnUpdateObserver is no longer invoked on this instance, and both fields are nulled so a
		/// repeated Dispose skips them.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (m_Observer != null)
            {
                m_Observer.UpdateEvent -= OnUpdateObserver;

                m_Observer.Dispose();
                m_Observer = null;
            }

            if( null != m_ProcessControlDeblur3DSubject )
            {
                m_ProcessControlDeblur3DSubject.Dispose();
                m_ProcessControlDeblur3DSubject = null;
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// The two checks are independent, so one notification can handle an image change and a
        /// parameter change together; in both cases the temporary result image is discarded before
        /// anything else.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // has selected image changed?
            if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
            {
                ResetTempResultImage();

                Operational = VerifyCurrentlySelectedImage();
                // update parameters if image is operational
                if (Operational)
                {
                    int imageID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                    // Parameters are reloaded only for an image that passed verification;
                    // otherwise the previous parameter set stays as it was.
                    SwitchToImage(imageID);
                }

                // update viewers
                OnResize(null);
            }

            // Apply and Preview are enabled unless the run is non-blind and has fewer PSF slots
            // than the image has channels. Example: 3 channels, non-blind, PSFArray of length 2
            // disables both; blind deconvolution enables them regardless of the array. Only the
            // array length is compared, not whether its slots are filled.
            if ((m_Observer.HasEntryChanged(m_ProcessControlDeblur3DSubject.Decon3DFilterParameterSet)))
            {
                ResetTempResultImage();
                bool okToApply = true;
                ImageProcessing.Deconvolution3DFilter.ParameterSet applyParam = m_ProcessControlDeblur3DSubject.Decon3DFilterParameterSet.Value;
                if (!applyParam.BlindDeconv && (applyParam.PSFArray.Length < m_NumChannels))
                    okToApply = false;
                m_ProcessControlDeblur3DSubject.ChangeButtons.ApplyEnabled.Set(okToApply);
                m_ProcessControlDeblur3DSubject.ChangeButtons.PreviewEnabled.Set(okToApply);
                // Kept in step with the subject entry so the next preview or run uses the values
                // just edited.
                m_Decon3DFilter.Parameters = applyParam ;

                OnResize(null);
            }
        }

        #endregion

        #region Private Implementation

        /// <summary>
        /// Loads the image and derives the refractive index, one empty PSF slot per channel, and
        /// per-channel emission wavelengths. Any other parameters already in the set are left
        /// unchanged.
        /// </summary>
        private void SwitchToImage(int nImageID)
        {
            // retrieve image from database
            DMObject imageObject = null;
            try
            {
                // A DMException is logged and swallowed; imageObject then stays null and the rest
                // of the method is skipped.
                imageObject = GUISubject.DataManager.RetrieveImage(nImageID, 2 );

            }
            catch (DMException de)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(de);
                tracer.Trace();
            }
           
           
            if ((imageObject != null) && (imageObject is DMImage))
            {
                // pass hardware settings
                XMLAnalysator_HardwareSettings hwSettings = new XMLAnalysator_HardwareSettings((DMImage)imageObject);
                ImageProcessing.Deconvolution3DFilter.ParameterSet parameterSet = m_ProcessControlDeblur3DSubject.Decon3DFilterParameterSet.Value;

                double ri = hwSettings.GetObjectiveRefractiveIndex();
                // Only values of at least 1 are taken over; a smaller reading keeps the refractive
                // index already in the set.
                if (ri >= 1)
                        parameterSet.RefractiveIndex = (double)hwSettings.GetObjectiveRefractiveIndex();


                DMImageDescription imageDesc = ((DMImage)imageObject).GetImageDescription();
                int numChannels = imageDesc.NumberOfChannels;
                // Any PSFs from a previous image are dropped here, replaced by one empty slot per
                // channel.
                TaldeVel.IImage[] emptyPSF = new TaldeVel.IImage[numChannels];
                parameterSet.PSFArray = emptyPSF;
                float[] wavelenthArray = new float[numChannels];

                // Each channel's average emission wavelength is divided by 1000, so an average of
                // 520 becomes 0.52.
                for (int i = 0; i < numChannels; i++)
                    wavelenthArray[i] = (float)(hwSettings.GetEmmissionWavelengths((UInt16)i)).AverageWaveLenth() / 1000;

                parameterSet.EmmWavelength = wavelenthArray;

                // The modified set is written back through the entry, then the subject manager is
                // updated with this control's observer.
                m_ProcessControlDeblur3DSubject.Decon3DFilterParameterSet.Set(parameterSet);
                SubjectManager.Update( m_Observer );
            }
        }


        #endregion

        #region ProcessControl Overrides

        /// <summary>
		/// verifies the currently selected image
		/// </summary>
		/// <returns>true, if the image is unique for the PC, false if not</returns>
		protected override bool VerifyCurrentlySelectedImage()
		{
            try
            {
	            // The base check runs first; the stack-specific checks below are added only when
	            // it passes.
	            bool status = VerifyCurrentlySelectedImage(3, 1);
				if(status)
				{
				    
					DMImage dMImage = GUISubject.DataManager.RetrieveImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
                    DMImageDescription imgDesc = dMImage.GetImageDescription();

				    XMLAnalysator_HardwareSettings hwSettings = new XMLAnalysator_HardwareSettings(dMImage);
                    double objNAp = hwSettings.GetObjectiveNumAperture();

                    // Length of dimension 2, used below only to reject a zero-height stack.
                    double stackHeight = imgDesc.GetDimDescription(2).Length;
                    bool bXYZ = true;
                    // Requires each of the first three dimensions to be X, Y or Z in any order.
                    // The loop stops at the first failure, so dimensions X, Y, T give false.
                    for (int i = 0; bXYZ && (i < 3); ++i)
                    {
                        DMDimensionDescription dimDesc = imgDesc.GetDimDescription(i);
                        bXYZ &= (dimDesc.DimID == EDimIdentifier.DimIDX) || (dimDesc.DimID == EDimIdentifier.DimIDY) || (dimDesc.DimID == EDimIdentifier.DimIDZ);
                    }

                    // All three conditions must hold: positive numeric aperture, non-zero stack
                    // height and an XYZ layout.
                    status &= objNAp > 0;
				status &= 0 != stackHeight;
				status &= bXYZ;

                if (false == status)
                {
                    string strMessage = "Image cannot be deconvolved. Problems:\r\n";
                    if (false == bXYZ)
                        strMessage += "Image is no XYZ-Stack\r\n";
                    if( 0 == objNAp)
                        strMessage += "Numeric Aperture = 0\r\n";
                    if( 0 == stackHeight )
                        strMessage += "Stack Height = 0µm";
                }
                // Stored whenever the base check passed, even if the stack checks above failed.
                m_NumChannels = imgDesc.NumberOfChannels;
            }
                return status;

            }
            catch (Exception dex)
            {
                // Any exception, for example from image retrieval, is logged and the image is
                // treated as unusable.
                DebugTracer tracer = new DebugTracer();
                tracer.Write(dex);
                tracer.Trace();
            }
            return false;
        }

        /// <summary>
		/// creates a temporary result image
		/// </summary>
		/// <returns></returns>
		protected override DMImage CreateTempResultImage()
		{
            // The filter is given the current parameters just before the preview result is built
            // from it.
            m_Decon3DFilter.Parameters = m_ProcessControlDeblur3DSubject.Decon3DFilterParameterSet.Value;
            return CreateTempResultImage(m_Decon3DFilter);
		}



        /// <summary>
        /// called when the user presses cancel
        /// </summary>
        protected override void Cancel()
        {
            // let the filter know
            m_Decon3DFilter.StopExecution = true;

            // Only the filter's stop flag is set here; the running filter is not stopped directly
            // by this method.
            SubjectManager.Update();
        }


        /// <summary>
        /// called when the processing parameters are reset
        /// </summary>
        protected override void Reset()
        {                
            // Reloads parameters from the selected image, which discards user edits to refractive
            // index, wavelengths and PSFs.
            int imageID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
            SwitchToImage(imageID);

            // reset temp result image also
            ResetTempResultImage();

            SubjectManager.Update();
        }


        /// <summary>
        /// checks whether a deconvolution license is present
        /// </summary>
        /// <returns>true, if the license is valid</returns>
        protected override bool IsLicenseValid()
        {
            // The encrypted table is copied into a buffer sized to the reference table and
            // decrypted in place with fixed codes. Any failure throws inside the try, is logged,
            // and yields false.
            try
            {
                LicenseHelper license = new LicenseHelper();

                // the test string as it was encrypted by the license creation tool
                byte[] sourceBytes = { 0x54, 0x68, 0x69, 0x73, 0x20, 0x61, 0x20, 0x73,
                                       0x74, 0x72, 0x69, 0x6E, 0x67, 0x20, 0x74, 0x6F,
                                       0x20, 0x74, 0x65, 0x73, 0x74, 0x20, 0x74, 0x68,
                                       0x65, 0x20, 0x64, 0x65, 0x63, 0x6F, 0x6E, 0x76,
                                       0x6F, 0x6C, 0x75, 0x74, 0x69, 0x6F, 0x6E, 0x2E,
                                       0x20, 0x44, 0x61, 0x73, 0x20, 0x69, 0x73, 0x74, 
                                       0x20, 0x73, 0x65, 0x68, 0x72, 0x20, 0x73, 0x63, 
                                       0x68, 0x6F, 0x65, 0x6E, 0x2E, 0x20, 0x4D, 0x61, 
                                       0x6E, 0x20, 0x69, 0x73, 0x74, 0x20, 0x64, 0x61, 
                                       0x73, 0x20, 0x65, 0x69, 0x6E, 0x20, 0x42, 0x69, 
                                       0x65, 0x72, 0x2E };
                byte[] decrypted = new byte[sourceBytes.Length];
                decrypted.Initialize();
                byte[] encrypted = { 0xda, 0x98, 0xe6, 0xe0, 0x0f, 0xdb, 0x84, 0x48, 
                                     0x08, 0x2e, 0x36, 0xc2, 0xef, 0x99, 0xaa, 0xc3, 
                                     0x81, 0x63, 0x63, 0x0e, 0xe2, 0x55, 0x44, 0x7f, 
                                     0x40, 0x4b, 0x28, 0xb8, 0x30, 0x54, 0x2d, 0xf7, 
                                     0xe9, 0xda, 0x15, 0xd7, 0xad, 0x5e, 0x1e, 0x43, 
                                     0x5b, 0x78, 0xf9, 0xef, 0x34, 0xa9, 0x1b, 0x44, 
                                     0xe2, 0xa3, 0xa9, 0x42, 0x27, 0x0a, 0xe9, 0xec, 
                                     0x78, 0x5d, 0x6b, 0x4f, 0x80, 0x70, 0x73, 0x68, 
                                     0xbc, 0xed, 0x68, 0xb5, 0xec, 0x54, 0xe6, 0xf1, 
                                     0x62, 0xae, 0xf9, 0x45, 0x1f, 0x4f, 0xac, 0xb7, 
                                     0xae, 0xce, 0x42 };
                // Copies encrypted.Length bytes, so the encrypted table must not be longer than
                // the buffer.
                System.Array.Copy(encrypted, decrypted, encrypted.Length);
                uint decrCode = 10060;
                if (!license.Decrypt(decrCode, 987542, decrypted, 3281527126))
                    throw new Exception("No License for 3D Deconvolution");

                // with a dongle the decrypted bytes must match the source string
                if (LMSLicense.IsHardwareDongle)
                {
                    bool matches = (sourceBytes.Length == decrypted.Length);
                    for (int p = 0; matches && p < sourceBytes.Length; p++)
                    {
                        // The first differing byte throws, which the catch turns into false.
                        matches = (sourceBytes[p] == decrypted[p]);
                        if (!matches)
                            throw new Exception("Decrypted string is not same as source string!");
                    }
                }
            }
            catch (Exception elic)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(elic);
                tracer.Trace();
                return false;
            }
            return true;
        }


        /// <summary>
        /// called when the user presses OK
        /// </summary>
        protected override void Apply()
        {
			//
            // check license
            //
            try
            {
                // Same decryption and comparison as in IsLicenseValid. Here a failure is shown to
                // the user with the exception text, and Apply returns without processing.
                LicenseHelper license = new LicenseHelper();

                //
                // string and bytes have to be same as in lic-files creation tool LicKey
                //
                // "This is a string to test the deconvolution. Das ist sehr schoen. Man ist das ein Bier."
                byte[] cstrStr = { 0x54, 0x68, 0x69, 0x73, 0x20, 0x61, 0x20, 0x73,
                                   0x74, 0x72, 0x69, 0x6E, 0x67, 0x20, 0x74, 0x6F,
                                   0x20, 0x74, 0x65, 0x73, 0x74, 0x20, 0x74, 0x68,
                                   0x65, 0x20, 0x64, 0x65, 0x63, 0x6F, 0x6E, 0x76,
                                   0x6F, 0x6C, 0x75, 0x74, 0x69, 0x6F, 0x6E, 0x2E,
                                   0x20, 0x44, 0x61, 0x73, 0x20, 0x69, 0x73, 0x74, 
                                   0x20, 0x73, 0x65, 0x68, 0x72, 0x20, 0x73, 0x63, 
                                   0x68, 0x6F, 0x65, 0x6E, 0x2E, 0x20, 0x4D, 0x61, 
                                   0x6E, 0x20, 0x69, 0x73, 0x74, 0x20, 0x64, 0x61, 
                                   0x73, 0x20, 0x65, 0x69, 0x6E, 0x20, 0x42, 0x69, 
                                   0x65, 0x72, 0x2E };
                byte[] cstr = new byte[cstrStr.Length];
                cstr.Initialize();
                byte[] encData ={0xda, 0x98, 0xe6, 0xe0, 0x0f, 0xdb, 0x84, 0x48, 
                                0x08, 0x2e, 0x36, 0xc2, 0xef, 0x99, 0xaa, 0xc3, 
                                0x81, 0x63, 0x63, 0x0e, 0xe2, 0x55, 0x44, 0x7f, 
                                0x40, 0x4b, 0x28, 0xb8, 0x30, 0x54, 0x2d, 0xf7, 
                                0xe9, 0xda, 0x15, 0xd7, 0xad, 0x5e, 0x1e, 0x43, 
                                0x5b, 0x78, 0xf9, 0xef, 0x34, 0xa9, 0x1b, 0x44, 
                                0xe2, 0xa3, 0xa9, 0x42, 0x27, 0x0a, 0xe9, 0xec, 
                                0x78, 0x5d, 0x6b, 0x4f, 0x80, 0x70, 0x73, 0x68, 
                                0xbc, 0xed, 0x68, 0xb5, 0xec, 0x54, 0xe6, 0xf1, 
                                0x62, 0xae, 0xf9, 0x45, 0x1f, 0x4f, 0xac, 0xb7, 
                                0xae, 0xce, 0x42 };
                System.Array.Copy(encData, cstr, encData.Length);
                // C# has no octal literals, so 010060 is the same value as the 10060 used in
                // IsLicenseValid.
                uint decrCode = 010060;
                if (!license.Decrypt(decrCode, 987542, cstr, 3281527126))
                    throw new Exception("No License for Deconvolution");
                if (LMSLicense.IsHardwareDongle)
                {
                    bool compOK = (cstrStr.Length == cstr.Length);
                    for (int p = 0; p < cstrStr.Length && compOK != false; p++)
                    {
                        compOK = (cstrStr[p] == cstr[p]);
                        if (!compOK)
                            throw new Exception("Decrypted string is not same as source string!");
                    }
                }
            }
            catch( Exception elic )
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(elic);
                tracer.Trace();
                RALVONOMessageBox.Show("No License for Deconvolution!" + "\r\n" + "Details: " + elic.Message);
                return;
            }
			if( false == CheckForRiNaCorrection() )
            {
                // A declined correction ends the run with Progress set to 1.0. If Progress is
                // already 1, it is first set to 0 so that the following Set is a change rather
                // than a repeat of the same value.
                if (1 == (double)m_ProcessControlDeblur3DSubject.Progress.Get())
                    m_ProcessControlDeblur3DSubject.Progress.Set(0.0);
                m_ProcessControlDeblur3DSubject.Progress.Set(1.0);
                SubjectManager.Update();
                return;
            }

            // Same PSF-count rule as in OnUpdateObserver, checked again before the filter is run.
            bool okToApply = true;
            ImageProcessing.Deconvolution3DFilter.ParameterSet applyParam = m_ProcessControlDeblur3DSubject.Decon3DFilterParameterSet.Value;
            if (!applyParam.BlindDeconv  && (applyParam.PSFArray.Length < m_NumChannels))
                okToApply = false;
            if (okToApply)
            {
                IsResourceString = false;
                Apply(m_Decon3DFilter.GetSuffixString());
            }
            else
            {
                // Falls back to built-in English text when the resource is missing or empty.
                string msg = ResLibrary.ResObj.Instance.GetString("ID_Process_Deblur3D_MissingPSF");
                if (null == msg || 0 == msg.Length)
                    msg = "Please supply a PSF for each channel of the image";
                RALVONOMessageBox.Show(msg, "ID_Error_Title", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
           
        }

        #endregion

        #region Subject Class

        
        /// <summary>
        /// Extends the base process-control node, constructed with "ControlDeblur", by the entries
        /// this control observes and edits.
        /// </summary>
        public class SubjectNode : ProcessControl.SubjectNode  
        {
            // tally entries
            public ITSubjectEntry<ImageProcessing.Deconvolution3DFilter.ParameterSet> Decon3DFilterParameterSet;
            public ITSubjectEntry<bool> GeneratePSFs;  

            public SubjectNode() : base("ControlDeblur")
            {
                InitializeEntries();
            }

            // entry initialisations
            private void InitializeEntries() 
            {
                Decon3DFilterParameterSet = m_Subject.CreateEntry("Decon3DFilterParameterSet", new ImageProcessing.Deconvolution3DFilter.ParameterSet());
                GeneratePSFs = m_Subject.CreateEntry("Decon3DFilterParameterSet", false);
            }
        }

        #endregion
        
        #region Private Members
         
        /// <summary>
        /// Created in the constructor and released, after unhooking its event, in Dispose.
        /// </summary>
        private IObserver m_Observer;
 
        private SubjectNode m_ProcessControlDeblur3DSubject;
        private ModuleDeblur3DBasic m_ModuleDeblur3DBasic;


        /// <summary>
        /// One filter instance serves preview, cancel and batch; its Parameters are reassigned from
        /// the subject entry before each use.
        /// </summary>
        private Deconvolution3DFilter m_Decon3DFilter;
        private ProcessFilterProgressAdapter m_ProgressAdapter;
        /// <summary>
        /// Stays 1 until VerifyCurrentlySelectedImage reads the channel count of a usable image.
        /// </summary>
        private int m_NumChannels = 1;

        /// <summary>
        /// Returns without adding when the refractive-index/aperture check is declined. Otherwise
        /// the filter gets the current parameters and, if the image is found, that image as input.
        /// The filter is added to the batch whether or not an image was found.
        /// </summary>
        protected override void AddToBatch()
        {
            if (false == CheckForRiNaCorrection())
                return;
            m_Decon3DFilter.Parameters = m_ProcessControlDeblur3DSubject.Decon3DFilterParameterSet.Value;

            DMImage inputImage = GUISubject.DataManager.RetrieveImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
            if (null != inputImage)
            {
                m_Decon3DFilter.InputImage = inputImage;
                DMImage outputImage = (DMImage)m_Decon3DFilter.OutputImage;
            }
            ModuleBatch.Instance.AddFilterToBatch(m_Decon3DFilter) ;
        }

        /// <summary>
        /// Only non-blind inverse deconvolution is checked; every other setup returns true. An
        /// aperture of 0 or less defaults to 0.2 and a refractive index below 1 defaults to 1.
        /// Example that passes unchanged: NA 1.4, RI 1.518 gives 1.4 / 2.304 ≈ 0.61, which is at
        /// least 0.2.
        /// </summary>
        private bool CheckForRiNaCorrection()
        {
            ImageProcessing.Deconvolution3DFilter.ParameterSet applyParam = m_ProcessControlDeblur3DSubject.Decon3DFilterParameterSet.Value;
            if (!applyParam.BlindDeconv && (applyParam.DeconvMethod == EDeconvolutionMethod.eDCMethodInverse))
            {
                DMImage dMImage = GUISubject.DataManager.RetrieveImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
                XMLAnalysator_HardwareSettings hwSettings = new XMLAnalysator_HardwareSettings(dMImage);
                double NA = hwSettings.GetObjectiveNumAperture();
                double RI = hwSettings.GetObjectiveRefractiveIndex();
                if (0 >= NA)
                    NA = 0.2;
                if (1 > RI)
                    RI = 1;
                // Passing case: correction is switched off, the parameter set is written back and
                // the run may proceed.
                if (0.2 <= NA / Math.Pow(RI, 2))
                {
                    applyParam.CorrectRIandNA = false;
                    applyParam.CorrectedNumericAperture = NA;
                    applyParam.CorrectedRefractiveIndex = NA;
                    m_ProcessControlDeblur3DSubject.Decon3DFilterParameterSet.Set(applyParam);
                    return true;
                }
                else
                {
                    double nAp = NA;
                    double rIn = RI;
                    // Each pass shrinks RI by 0.1% while it exceeds 1 and clamps it to at most 5.
                    // NA is then raised to 0.2 when RI is exactly 1, capped at RI when larger, or
                    // else grown by 0.1%. Example: NA 0.1, RI 1 sets NA to 0.2 in one pass, and
                    // 0.2 / 1 ends the loop.
                    while (0.2 > nAp / Math.Pow(rIn, 2))
                    {
                        if (1 < rIn)
                            rIn *= 0.999;
                        if (5 < rIn)
                            rIn = 5;
                        if (1 == rIn && 0.2 > nAp)
                            nAp = 0.2;
                        else if (nAp > rIn)
                            nAp = rIn;
                        else
                            nAp *= 1.001;
                    }

                    {
                        string msg = ResLibrary.ResObj.Instance.GetString("ID_Process_Deblur3D_NA_RI_Corretion_Needed");
                        if (null == msg || 0 == msg.Length)
                            msg = "Mandatory requirements for the AutoQuant(TM) inverse deconvolution algorithm not adhered. \nA correction of numeric aperture and refractive index values is absolute necessary. \nThe numeric aperture will be changed from {0:F} to {1:F}.\nThe refractive index will be changed from {2:F} to {3:F}.\n \nWould you like to run inverse deconvolution with corrected values?";
                        // The "F" format writes each value in fixed-point notation in the order
                        // original NA, corrected NA, original RI, corrected RI.
                        String sMessage = String.Format(msg, NA, nAp, RI, rIn);

                        // Yes stores the corrected pair, enables correction and falls through to
                        // return true. Any other answer disables correction and returns false,
                        // which makes Apply and AddToBatch stop.
                        if (DialogResult.Yes == RALVONOMessageBox.Show(sMessage, ResLibrary.ResObj.Instance.GetString("ID_Error_Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        {
                            applyParam.CorrectRIandNA = true;
                            applyParam.CorrectedNumericAperture = nAp;
                            applyParam.CorrectedRefractiveIndex = rIn;
                            m_ProcessControlDeblur3DSubject.Decon3DFilterParameterSet.Set(applyParam);
                        }
                        else
                        {
                            //suppress random deconvolution
                            applyParam.CorrectRIandNA = false;
                            // Both corrected fields are overwritten with values in [0, 1) before
                            // the set is written back.
                            Random rand = new Random();
                            applyParam.CorrectedNumericAperture = rand.NextDouble() ;
                            applyParam.CorrectedRefractiveIndex = rand.NextDouble();
                            m_ProcessControlDeblur3DSubject.Decon3DFilterParameterSet.Set(applyParam);
                            SubjectManager.Update();
                            return false;
                        }
                    }
                }
            }            
            return true;
        }


        #endregion 
 
    }
}
