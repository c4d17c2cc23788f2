/*
 * Runs dye separation on the image selected in the experiment tree, either automatically with a
 * dye count or manually from a user-edited intensity matrix. The constructor creates the shared
 * subject node if needed, builds both filters and an observer on the parameter sets, the mode flag
 * and the tree selection, then checks the selected image. If the image qualifies, it remembers the
 * image's element ID and resets the preview. Selection changes come through OnUpdateObserver,
 * which re-verifies the image, resizes the manual matrix to the channel count and resets the
 * temporary result. CreateTempResultImage then runs whichever filter matches m_ManualMode, and
 * Apply goes ahead only after a LicenseHelper decryption succeeds.
 */
using System;
using System.Text;
using ResLibrary;
using SoftwarePatterns;
using GUISubject;
using ImageConversion;
using TaldeVel;
using MacroInterface;
using ImageProcessing;

using VelmeTro.GUI;
using CommonDataStructures.License;

namespace LASLife.Process
{
    /// <summary>
    /// Control responsible for Dye Separation. The subject node for this control
    /// contains all subject entries and the according methos to handle GUI interaction.
    /// </summary>
    public class ProcessControlDyeSepAuto : ProcessControlDyeSepWithViewer
    {
        /// <summary>
        /// Images with more channels fail verification, and the same value clamps m_NumChannels,
        /// the dye count and the size of the manual matrix.
        /// </summary>
        private const int MAX_CHANNELS = 32; // 32 is a product limit and is therefore handled as a constant

        // the observer
        private IObserver m_Observer = null;
        /// <summary>
        /// Static, so every instance of this control shares one subject node: the first constructor
        /// creates it and later instances reuse it, so parameter sets and the mode flag carry over
        /// from one instance to the next.
        /// </summary>
        private static SubjectNode m_ControlDyeSepAutoSubject = null;
        
        // GUI module
        private Modules.ModuleDyeSepAutoSettings m_ModuleDyeSepAutoSettings;

        // filter
        private AutoDyeSeparationFilter m_DyeSepAutoFilter = null;  
        /// <summary>
        /// Used instead of the auto filter whenever m_ManualMode is true.
        /// </summary>
        private ManualDyeSeparationFilter m_DyeSepManualFilter = null;  
        
        // Progress  
        private ProcessFilterProgressAdapter m_ProgressAdapter = null;    

        /// <summary>
        /// Local copy of the ManualMode subject entry. OnUpdateObserver updates it when the entry
        /// changes, Reset clears it, and CreateTempResultImage reads this field rather than the
        /// entry.
        /// </summary>
        private bool m_ManualMode = false;

        // Number of channels in selected image
        private int m_NumChannels = 1;

        public ProcessControlDyeSepAuto()
        {
            if (m_ControlDyeSepAutoSubject == null)
            {
                m_ControlDyeSepAutoSubject = new SubjectNode();
            }

            m_DyeSepAutoFilter = new AutoDyeSeparationFilter();
            m_DyeSepManualFilter = new ManualDyeSeparationFilter();
            // Tied to the auto filter at first; CreateTempResultImage replaces it each time so
            // progress comes from the filter that actually runs.
            m_ProgressAdapter = new ProcessFilterProgressAdapter(m_DyeSepAutoFilter, m_ControlDyeSepAutoSubject.Progress);


            m_Observer = SubjectManager.CreateObserver("ProcessControlDyeSepAuto");
            m_Observer.UpdateEvent += OnUpdateObserver;
            m_Observer.Register(m_ControlDyeSepAutoSubject.AutoDyeSepParameterSet);
            m_Observer.Register(m_ControlDyeSepAutoSubject.ManualDyeSepParameterSet);
            m_Observer.Register(m_ControlDyeSepAutoSubject.ManualMode);  
            m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

            InitControl();
            
            // A failed check leaves the control non-operational, but the viewer flag is still set
            // and the control is still built.
            Operational = VerifyCurrentlySelectedImage();
            m_ShowViewer = true;

            if (Operational)
            {
                // Remembers the source element ID only for a valid image, then clears any stale
                // preview.
                m_OriginalImageElementID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                ResetTempResultImage();
            }         
        }

        /// <summary>
        /// Copies the fixed customer buffer into a buffer sized to the reference text and passes it
        /// to LicenseHelper.Decrypt with this product and sub-module. It throws if the call reports
        /// failure. Only when a hardware dongle is in use is the buffer then compared byte by byte
        /// with the reference text. Any exception is traced and turned into a false result, so the
        /// caller never sees an exception.
        /// </summary>
        protected override bool IsLicenseValid()
        {
            try
            {
                LicenseHelper l = new LicenseHelper();

                // Only the ASCII bytes of this reference text matter: they set the target buffer's
                // length and are the bytes the decrypted buffer must match.
                byte[] originalStringBuffer = Encoding.ASCII.GetBytes("After two and one half years of preparation, \"In the Shadow of the Blade\" finally lifted off.");
                byte[] cryptedStringBuffer = new byte[originalStringBuffer.Length];
                cryptedStringBuffer.Initialize();
                
                // 1 to 1 encrypted
                // Cryption for customer version of string
                byte[] custBuffer = {   243,   1,  84,  62, 239, 201, 32, 169, 95, 154,
                                        183,  22, 145, 212,  92,  96, 151, 38, 228, 38,
                                        84,   64,  22, 172, 112, 234,  79, 229, 126, 215,
                                        152, 141,  69, 239, 110, 240,  80, 17,  76,  34,
                                        136,  95, 189, 109,  34, 240, 170, 78, 137,  27,
                                        110,  97,   9,  71,  58, 204, 143, 233,   8, 132,
                                        215, 192, 141, 213,  85, 176, 178, 231, 169, 137,
                                        242, 90, 182, 153,  223, 218,  53, 247, 194, 252,
                                        132, 227,  58,  99, 221, 162,  27, 63, 144,  87,
                                        15,  86, 63};

                const byte SubModuleID = 0;
                const uint ProductID = 10050;
                const uint DaysSinceLastLicenseDecrementation = 877554;

                // Copies the whole customer buffer into the start of the reference-sized buffer.
                // If custBuffer were longer, Array.Copy would throw ArgumentException and the
                // catch would return false.
                System.Array.Copy(custBuffer, cryptedStringBuffer, custBuffer.Length);

                if (!l.Decrypt(ProductID, DaysSinceLastLicenseDecrementation, cryptedStringBuffer, SubModuleID))
                {
                    throw new Exception("No License for Dye Separation");
                }


                // there is no direct comparison on ea strings - do it manual
                if (LMSLicense.IsHardwareDongle)
                {
                    // Both arrays have the same length by construction, so numberEqual starts
                    // true, and the first differing byte ends the check by throwing.
                    bool numberEqual = (originalStringBuffer.Length == cryptedStringBuffer.Length);

                    for (int i = 0; i < originalStringBuffer.Length && numberEqual != false; i++)
                    {
                        numberEqual = originalStringBuffer[i] == cryptedStringBuffer[i];
                        if (!numberEqual)
                        {
                            throw new Exception("Decrypted string is not same as source string!");
                        }
                    }
                }
              }
            catch (Exception ex)
            {
                // Failures here are only traced, with no message to the user, unlike the same
                // check in Apply.
                DebugTracer dt = new DebugTracer();
                dt.Write(ex);
                dt.Trace();

                return false;
            }
            return true;
        }

        /// <summary>
        /// Responsible for initializing the GUI control.
        /// </summary>
        private void InitControl()
        {
            // The settings module receives the same four subject entries that this control
            // observes, so GUI edits arrive as entry changes in OnUpdateObserver.
            m_ModuleDyeSepAutoSettings = new LASLife.Modules.ModuleDyeSepAutoSettings(m_ControlDyeSepAutoSubject.AutoDyeSepParameterSet, m_ControlDyeSepAutoSubject.ManualDyeSepParameterSet, m_ControlDyeSepAutoSubject.ManualMode, m_ControlDyeSepAutoSubject.MaxDyes);
            Initialize("ID_Process_DyeSep_Auto", m_ControlDyeSepAutoSubject, m_ModuleDyeSepAutoSettings, true, true);
            m_Viewer.DisplayMode = EnumDisplayMode.eDouble;
        }

        /// <summary>
        /// Verifies that the currently selected image is of the correct type.
        /// It has to be 2-d multi-channel.
        /// </summary>
        /// <returns>True if the image is valid otherwise false.</returns>
        protected override bool VerifyCurrentlySelectedImage(int requiredDimensionCount, int requiredChannelCount)
        {

            // With nothing retrievable for the selected ID, the image is null and the result stays
            // false.
            bool retVal = false;

            DMImage image = GUISubject.DataManager.RetrieveImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());

            if (image != null)
            {
                // The single & does not short-circuit, so the RGB and channel-limit checks still
                // run after VerifyImage fails. The image passes only if all three checks are true.
                retVal = Filter.VerifyImage(image, requiredDimensionCount, requiredChannelCount);
                retVal = retVal & (!image.GetImageDescription().IsRGBImage());
                retVal = retVal & (image.GetImageDescription().NumberOfChannels <= MAX_CHANNELS);
            }
            
            return (retVal);
        }

        /// <summary>
        /// Overriden method called to dispose the control.
        /// </summary>
        /// <param name="disposing">True if the container should be disposed otherwise false.</param>
        protected override void Dispose(bool disposing)
        {
            // Lets the base class dispose first, then unhooks the handler before disposing the
            // observer so no further updates reach this control.
            base.Dispose(disposing);
            if (m_Observer != null)
            {
                m_Observer.UpdateEvent -= OnUpdateObserver;
                m_Observer.Dispose();
                m_Observer = null;
            }
        }

        /// <summary>
        /// Verifies if the the selected image if the expdl is of the correct type.
        /// If an invalid image type is selected the operational flag of this control
        /// is set to false else to true.
        /// </summary>
        /// <returns>True if the image is valid else false.</returns>
        protected override bool VerifyCurrentlySelectedImage()
        {
            // The two and two here are the dimension and channel requirements handed to
            // Filter.VerifyImage through the overload above.
            bool ok = VerifyCurrentlySelectedImage(2, 2);

            bool isSeries;
            // The channel count and series flag are read whether or not the image passed. The flag
            // picks the error message, and the count sizes the dyes and the matrix.
            int chan = ProcessControlDyeSepManual.GetNumberOfChannelsInImage(out isSeries);

            if (!ok) 
            {
                // Only invalid series produce a message; any other invalid image fails silently,
                // and a missing resource string also suppresses the box.
                if (isSeries)
                {
                    string s = ResObj.Instance.GetString("ID_Process_DyeSepAuto_InvalidSeries");
                    if (s != null)
                    {
                        RALVONOMessageBox.Show(s, ResObj.Instance.GetString("ID_Error_Title")); 
                    }
                }
            }
            else
            {
                AutoDyeSeparationFilter.ParameterSet paraSet = new AutoDyeSeparationFilter.ParameterSet();

                // For example, a 3-channel image gives MaxDyes 3 and DyeCount 3. The auto
                // parameter set is replaced by a fresh default with only DyeCount set, so earlier
                // auto settings are discarded.
                m_NumChannels = chan;
                if (m_NumChannels > MAX_CHANNELS)
                    m_NumChannels = MAX_CHANNELS;

                m_ControlDyeSepAutoSubject.MaxDyes.Set(m_NumChannels);
                paraSet.DyeCount = m_NumChannels;

                m_ControlDyeSepAutoSubject.AutoDyeSepParameterSet.Set(paraSet);
            }

            if (ok) // Falls das Bild ok ist muss die Matrix auf den richtigen Wert gebracht werden:
            {
                ManualDyeSeparationFilter.ParameterSet paraSet = m_ControlDyeSepAutoSubject.ManualDyeSepParameterSet.Get();
                // Starts from an n×n identity matrix; for n = 3 the diagonal is 1 and every other
                // entry is 0.
                double[,] defaultMatrix = new double[m_NumChannels, m_NumChannels];
                int row, col;
                for (row = 0; row < m_NumChannels; row++)
                {
                    for (col = 0; col < m_NumChannels; col++)
                    {
                        if (row == col)
                        {
                            defaultMatrix[row, col] = 1;
                        }
                        else
                        {
                            defaultMatrix[row, col] = 0;
                        }
                    }
                }

                // Copies the overlapping top-left block of the previous matrix, since
                // GetUpperBound gives the last valid index. With an old 2×2 and a new 3-channel
                // image, the 2×2 values are kept and the third row and column stay identity. With
                // an old 4×4 and a new 2-channel image, only the top-left 2×2 is kept.
                double[,] oldMatrix = paraSet.IntensityMatrix; // k,l 
                for (row = 0; row < m_NumChannels; row++)
                {
                    // to avoid exceptions when array is too small (k=... [new image] l=... [old image]) 
                    if (row <= oldMatrix.GetUpperBound(0))
                    {
                        for (col = 0; col < m_NumChannels; col++)
                        {
                            if (col <= oldMatrix.GetUpperBound(1))
                            {
                                defaultMatrix[row, col] = oldMatrix[row, col];
                            }
                        }
                    }
                }

                paraSet.IntensityMatrix = defaultMatrix;
                m_ControlDyeSepAutoSubject.ManualDyeSepParameterSet.Set(paraSet);
                m_ControlDyeSepAutoSubject.MaxDyes.Set(m_NumChannels);
            }

            SubjectManager.Update(m_Observer);

            // The callers store this result in Operational.
            return ok;
        }

        /// <summary>
        /// Creates and returns a temporary holding the image resulting when applying the currently set parameters on the source data
        /// </summary>
        /// <returns>null if there is no valid original element to be used or the resulting image</returns>
        protected override DMImage CreateTempResultImage()
        {
            // Rebuilding the adapter here sends progress reports from the filter about to run.
            if (m_ManualMode)
            {
                m_ProgressAdapter = new ProcessFilterProgressAdapter(m_DyeSepManualFilter, m_ControlDyeSepAutoSubject.Progress);            
            }
            else
            {
                m_ProgressAdapter = new ProcessFilterProgressAdapter(m_DyeSepAutoFilter, m_ControlDyeSepAutoSubject.Progress);            
            }
            
            // create the temp image
            DMImage retVal = null;
            DMObject obj = null;

            try
            {

                // A DMException is traced, obj stays null, and the method returns null.
                obj = DataManager.Instance.Factory.GetElement(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
            }
            catch (DMException e)
            {
                DebugTracer dt = new DebugTracer();
                dt.Write(e);
                dt.Trace();
            }

            // Elements that are not images also give a null result.
            if ((obj != null) && (obj is DMImage))
            {
                if (m_ManualMode)
                {
                    // Every entry of the stored matrix is scanned, and a single non-zero value is
                    // enough to run the manual filter.
                    bool matrixNoTZero = false;
                    ManualDyeSeparationFilter.ParameterSet paraSet = m_ControlDyeSepAutoSubject.ManualDyeSepParameterSet.Get();
                    double[,] oldMatrix = paraSet.IntensityMatrix; // k,l 
                    for (int row = 0; row < oldMatrix.GetLength(0); row++)
                    {
                        for (int col = 0; col < oldMatrix.GetLength(1); col++)
                        {
                            if (oldMatrix[row, col] != 0) matrixNoTZero = true;
                        }
                    }

                    if (matrixNoTZero == true)
                    {
                        // Set filter parameters
                        m_DyeSepManualFilter.InputImage = (DMImage)obj;
                        m_DyeSepManualFilter.Parameters = paraSet;
                        m_DyeSepManualFilter.GenerateOutputData();
                        // Create temporary image residing in memory
                        retVal = (DMImage)m_DyeSepManualFilter.OutputImage;
                    }
                    else
                    {
                        // An all-zero matrix, such as {{0,0},{0,0}}, shows a message and returns
                        // null instead of running the filter. The fixed text is used when the
                        // resource string is missing.
                        string message = ResObj.Instance.GetString("ID_ProcessDyeSepAuto_AllZeros");
                        if (message == null)
                        {
                            message = "Matrix values cannot be all zero";
                        }
                        RALVONOMessageBox.Show(message);
                    }
                }
                else
                {
                    // Set filter parameters
                    m_DyeSepAutoFilter.InputImage = (DMImage)obj;
                    // The auto filter takes the current auto parameter set, whose DyeCount was set
                    // from the channel count during verification or Reset.
                    m_DyeSepAutoFilter.Parameters = m_ControlDyeSepAutoSubject.AutoDyeSepParameterSet.Get();
                    // Create temporary image residing in memory
                    m_DyeSepAutoFilter.GenerateOutputData();
                    retVal = (DMImage)m_DyeSepAutoFilter.OutputImage;
                }
            }

            return (retVal);
        }
        
        protected override void Cancel()
        {
            m_DyeSepAutoFilter.StopExecution = true;
        }

        protected override void Reset()
        {
            // Leaves manual mode through both the field and the subject entry and publishes that
            // change before the parameter reset.
            m_ManualMode = false;
            m_ControlDyeSepAutoSubject.ManualMode.Set(false);
            SubjectManager.Update(m_Observer);

            // A fresh auto parameter set keeps only the current channel count as DyeCount. The
            // manual matrix is left as it is.
            AutoDyeSeparationFilter.ParameterSet aParamSet = new AutoDyeSeparationFilter.ParameterSet();
            aParamSet.DyeCount = m_NumChannels;
            m_ControlDyeSepAutoSubject.AutoDyeSepParameterSet.Set(aParamSet);
            SubjectManager.Update(m_Observer);

            ResetTempResultImage();
     
        }

        /// <summary>
        /// Repeats the license check from IsLicenseValid, but here the byte comparison always runs,
        /// not only with a hardware dongle. Any failure is traced and shown to the user with the
        /// exception text, and the method returns before the base Apply runs.
        /// </summary>
        protected override void Apply()
        {
            // License test
            try
            {
                LicenseHelper l = new LicenseHelper();

                byte[] originalStringBuffer = Encoding.ASCII.GetBytes("After two and one half years of preparation, \"In the Shadow of the Blade\" finally lifted off.");
                byte[] cryptedStringBuffer = new byte[originalStringBuffer.Length];
                cryptedStringBuffer.Initialize();

                // Cryption for customer version of string
                byte[] custBuffer = {   243,   1,  84,  62, 239, 201, 32, 169, 95, 154,
                                        183,  22, 145, 212,  92,  96, 151, 38, 228, 38,
                                        84,   64,  22, 172, 112, 234,  79, 229, 126, 215,
                                        152, 141,  69, 239, 110, 240,  80, 17,  76,  34,
                                        136,  95, 189, 109,  34, 240, 170, 78, 137,  27,
                                        110,  97,   9,  71,  58, 204, 143, 233,   8, 132,
                                        215, 192, 141, 213,  85, 176, 178, 231, 169, 137,
                                        242, 90, 182, 153,  223, 218,  53, 247, 194, 252,
                                        132, 227,  58,  99, 221, 162,  27, 63, 144,  87,
                                        15,  86, 63};

                const byte SubModuleID = 0;
                const uint ProductID = 10050;
                const uint DaysSinceLastLicenseDecrementation = 877554;

                System.Array.Copy(custBuffer, cryptedStringBuffer, custBuffer.Length);

                if (!l.Decrypt(ProductID, DaysSinceLastLicenseDecrementation, cryptedStringBuffer, SubModuleID))
                {
                    throw new Exception("No License for Dye Separation");
                }

                // dont know hwo to compare directly - so do it manual
                bool numberEqual = (originalStringBuffer.Length == cryptedStringBuffer.Length);

                for (int i = 0; i < originalStringBuffer.Length && numberEqual != false; i++)
                {
                    numberEqual = originalStringBuffer[i] == cryptedStringBuffer[i];
                    if (!numberEqual)
                    {
                        throw new Exception("Decrypted string is not same as source string!");
                    }
                }
            }
            catch (Exception ex)
            {
                DebugTracer dt = new DebugTracer();
                dt.Write(ex);
                dt.Trace();

                RALVONOMessageBox.Show("No License for Dye Seperation!\r\nDetails: " + ex.Message);
                return;
            }


            // Hands the actual apply step to the base class, passing this resource key for the
            // image suffix.
            Apply("ID_ImageSuffix_DyeSepAuto");

            // After applying, the source ID is re-read from whatever element is now selected.
            m_OriginalImageElementID = (int)ExpTreeSubjectNode.Instance.SelectedElementID.Get();
            
            // Enables the Reset button once a result has been applied, and the final Update
            // publishes that change.
            m_ControlDyeSepAutoSubject.ChangeButtons.ResetEnabled.Set(true);

            SubjectManager.Update();
        }

        /// <summary>
        /// Called when the notifier of the observer calls the connected update events.
        /// </summary>
        /// <param name="sender">The sending object.</param>
        /// <param name="e">Some event arguments.</param>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // On a selection change, the new element becomes the source and is re-verified. A
            // valid image forces the ManualMode entry back to false; m_ManualMode follows later,
            // through the ManualMode branch below, when that entry change is seen.
            bool changed = false;

            // when expdl selection has changed
            if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
            {
                m_OriginalImageElementID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();                
                Operational = VerifyCurrentlySelectedImage();
                if (Operational)
                {
                    m_ControlDyeSepAutoSubject.ManualMode.Set(false);
                    
                    SubjectManager.Update(m_Observer);
                }
            }

            // With changed forced to true, both conditions below hold on every notification, so
            // the temporary result is reset whatever entry changed, and it is reset twice.
            changed = true; // Dirty solution detects a change when a property has been changed.

            if (m_Observer.HasEntryChanged(m_ControlDyeSepAutoSubject.AutoDyeSepParameterSet) || changed)
            {
                ResetTempResultImage();
            }

            if (m_Observer.HasEntryChanged(m_ControlDyeSepAutoSubject.ManualDyeSepParameterSet) || changed)
            {
                ResetTempResultImage();
            }

            // m_ManualMode is updated only when the ManualMode entry itself reports a change.
            if (m_Observer.HasEntryChanged(m_ControlDyeSepAutoSubject.ManualMode))
            {
                m_ManualMode = m_ControlDyeSepAutoSubject.ManualMode.Get();
            }

        }


        /// <summary>
        /// Class containing all necessary SubjectEntries
        /// </summary>
        public class SubjectNode : ProcessControl.SubjectNode
        {
            /// <summary>
            /// m_AutoDyeSepParameterSet is used to store the auto dye separation settings in a ParameterSet
            /// </summary>
            public ITSubjectEntry<AutoDyeSeparationFilter.ParameterSet> AutoDyeSepParameterSet = null;
            /// <summary>
            /// Created with a default of true in InitializeEntries.
            /// </summary>
            public ITSubjectEntry<bool> Rescale = null;

            /// <summary>
            /// m_ManualDyeSepParameterSet is used to store the manual dye separation settings parameter set
            /// </summary>
            public ITSubjectEntry<ManualDyeSeparationFilter.ParameterSet> ManualDyeSepParameterSet = null;

            /// <summary>
            /// m_ManualMode contains a flag to switch between the auto and the manual mode
            /// </summary>
            public ITSubjectEntry<bool> ManualMode = null;

            /// <summary>
            /// MaxDyes holds the number of channels the selected image has
            /// </summary>
            public ITSubjectEntry<int> MaxDyes = null;

            /// <summary>
            /// Default constructor. Adds all subject entries.
            /// </summary>
            public SubjectNode()
            :
            base("ProcessControlDyeSepAuto")
            {
                // All entries are created once here through the base class's m_Subject under fixed
                // names, so every field is non-null after construction.
                InitializeEntries();
            }

            /// <summary>
            /// Adds all subject entries and sets their default values.
            /// </summary>
            private void InitializeEntries()
            {
                AutoDyeSeparationFilter.ParameterSet autoParaSet = new AutoDyeSeparationFilter.ParameterSet();
                AutoDyeSepParameterSet = m_Subject.CreateEntry("AutoDyeSepParameterSet", autoParaSet);

                Rescale = m_Subject.CreateEntry("Rescale", true);
                
                ManualDyeSeparationFilter.ParameterSet manualParaSet = new ManualDyeSeparationFilter.ParameterSet();
                // The default manual matrix is a 2×2 identity, matching the MaxDyes default of 2.
                // VerifyCurrentlySelectedImage resizes it to the channel count of each valid
                // image.
                manualParaSet.IntensityMatrix = new double[2, 2] { { 1, 0 }, { 0, 1 } };
                ManualDyeSepParameterSet = m_Subject.CreateEntry("ManualDyeSepParameterSet", manualParaSet);

                ManualMode = m_Subject.CreateEntry("ManualDyeSepMode", false);

                // Starts at 2 and is overwritten with the clamped channel count of each image that
                // passes verification.
                MaxDyes = m_Subject.CreateEntry("AutoDyeSepMaxDyes", 2);
            }
        }
    }
}
