using System;
using System.Windows.Forms;

using ResLibrary;

using GUISubject;
using GUISubject.SubjectNodes;

using ImageProcessing;

using SoftwarePatterns;

using VelmeTro.GUI;
using DoubleViewerSubjectNode = LASLife.Viewer.ViewerControlDouble.SubjectNode;

namespace LASLife.Process
{
    /// <summary>
    /// A processing view for viewer win that allows the user
    /// to modify the hsv colors of the image
    /// </summary>
    public class ProcessControlHSVColor : ProcessControlWithViewer
    {

        #region properties

        //static global info
        public class SubjectNode : ProcessControl.SubjectNode
        {
            /// <summary>
            /// Shared by every instance and remembered across image switches; OnUpdateObserver
            /// copies the user's HSL choice here, and SwitchToImage and Apply read it back.
            /// </summary>
            public static bool s_UseHSL = true;

            #region content
            public ITSubjectEntry<HSVColorsFilter.ParameterSet> HSVColorsFilterParameterSet;
            public ITSubjectEntry<int> ChannelSaturation;
            public ITSubjectEntry<int> ChannelHue;
            public ITSubjectEntry<int> ChannelValue;

            public DoubleViewerSubjectNode Dimensions = DoubleViewerSubjectNode.Instance;

            public ITSubjectEntry<ImageDefinition> HSVColorImageDefn;
            #endregion

            public SubjectNode()
                : base("ProcessControlHSVColor")
            {
                InitializeEntries();
            }

            private void InitializeEntries()
            {
                HSVColorsFilter.ParameterSet defaultFilterParameterSet = new HSVColorsFilter.ParameterSet();
                // The stored default starts in the mode last chosen, so a new panel keeps the
                // user's HSV or HSL selection.
                defaultFilterParameterSet.bUseHSL = s_UseHSL;
                HSVColorsFilterParameterSet = m_Subject.CreateEntry<HSVColorsFilter.ParameterSet>("HSVColorsFilterParameterSet", defaultFilterParameterSet);

                ImageDefinition defaultImageDefn = new ImageDefinition();
                HSVColorImageDefn = m_Subject.CreateEntry<ImageDefinition>("HSVColorImageDefn", defaultImageDefn);
            }

        }

        #endregion

        #region Construction and destruction

        public ProcessControlHSVColor()
        {
            Name = "ProcessControlHSVColor";

            //Create subject node
            m_ControlHSVColorSubject = new SubjectNode();
            // Split RGB channel display is turned off because the filter works on whole RGB
            // triples.
            m_ControlHSVColorSubject.Dimensions.AllowSplitRGBChannels.Value = false;

            //--step1 modify

            //construct the image processing handler
            m_HSVColorsFilter = new HSVColorsFilter();

            //create the progress reporting adapter
            m_ProgressAdapter = new ProcessFilterProgressAdapter(m_HSVColorsFilter, m_ControlHSVColorSubject.Progress);

            //Setup observers
            m_Observer = SubjectManager.CreateObserver("ProcessControlHSVColor");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_ControlHSVColorSubject.HSVColorsFilterParameterSet);
            // Registering the tree selection makes OnUpdateObserver run when the user picks
            // another image, so the parameters can be rebuilt for it.
            m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
            // Parameters are built before the settings module is created, so the module is bound
            // to entries that already hold per-channel defaults.
            SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());

            m_ModuleHSVColorsFilterSettings = new LASLife.Modules.ModuleHSVColorsFilterSettings(
                                               m_ControlHSVColorSubject.HSVColorsFilterParameterSet,
                                               m_ControlHSVColorSubject.HSVColorImageDefn,
                                               m_ControlHSVColorSubject.Dimensions.ActiveChannels,
                                               m_ControlHSVColorSubject.Dimensions.IsRGBImage);

            //Initialize the process control
            Initialize("ID_Process_HSVColors",
                                 m_ControlHSVColorSubject,
                                 m_ModuleHSVColorsFilterSettings,
                                 false, false, true);



            //--step1 modify
            //assign the filter to viewer instance
            m_Viewer.RightDisplay.ExternalFilter = m_HSVColorsFilter;

            // The viewer is only refreshed when the selected image passes the RGB check; otherwise
            // the control stays non-operational.
            Operational = VerifyCurrentlySelectedImage();
            if (Operational)
            {
                UpdateViewer();
                SubjectManager.Update(m_Observer);
            }

        }

        /// <summary>
        /// Releases allocated resources.
        /// </summary>
        /// <param name="disposing">
        /// Set <paramref name="disposing"/> to true to release both managed and unmanaged
        /// resources; false, to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Observer and subject are released after the base class has disposed, and each is
            // nulled so a second Dispose call does nothing.
            base.Dispose(disposing);

            if (m_Observer != null)
            {
                m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
                m_Observer.Dispose();
                m_Observer = null;
            }

            if (m_ControlHSVColorSubject != null)
            {
                m_ControlHSVColorSubject.Dispose();
                m_ControlHSVColorSubject = null;
            }
        }

        #endregion

        protected override bool VerifyCurrentlySelectedImage()
        {
            // Requires at least a two-dimensional image with one channel, then the overload below
            // additionally demands an RGB image.
            return VerifyCurrentlySelectedImage(2, 1);
        }

        protected override bool VerifyCurrentlySelectedImage(int requiredDimensionCount, int requiredChannelCount)
        {
            bool retValue = false;

            TaldeVel.DMImage image = GUISubject.DataManager.RetrieveImage(
                                          ExpTreeSubjectNode.Instance.SelectedElementID.Get());

            if (image != null)
            {
                retValue = Filter.VerifyImage(image, requiredDimensionCount, requiredChannelCount);
                // The RGB test is only made when the basic dimension check passed, so a failed
                // verification stays false.
                if (retValue == true)
                {
                    //check for rgb image only
                    retValue &= image.GetImageDescription().IsRGBImage();
                }
            }

            return retValue;
        }

        /// <summary>
        /// Creates a new (temporary) result image based on the current
        /// hsv colors settings
        /// </summary>
        /// <returns></returns>
        ///
        protected override TaldeVel.DMImage CreateTempResultImage()
        {
            //--step1 modify
            //Prepare hsv colors filter
            m_HSVColorsFilter.Parameters = m_ControlHSVColorSubject.HSVColorsFilterParameterSet.Get();

            // Parameters are copied into the filter just before running it, so the result reflects
            // the latest settings rather than the last preview.
            return base.CreateTempResultImage(m_HSVColorsFilter);
        }


        /// <summary>
        /// Called when the user pressed the cancel button
        /// </summary>
        protected override void Cancel()
        {
            //--step1 modify
            m_HSVColorsFilter.StopExecution = true;
        }

        /// <summary>
        /// Called when the user presses the Reset button
        /// </summary>
        protected override void Reset()
        {
            // Reset discards edits by rebuilding zeroed parameters for the current image, then
            // refreshes preview and observers.
            SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
            UpdateViewer();
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Called when the user presses the Apply button
        /// </summary>
        protected override void Apply()
        {
            //Get current parameter combination
            HSVColorsFilter.ParameterSet extrusionParameterSet = m_ControlHSVColorSubject.HSVColorsFilterParameterSet.Get();


            // The suffix for the new image name follows the mode in use, so HSL and HSV results
            // are distinguished.
            switch (SubjectNode.s_UseHSL)
            {
                case true:
                    Apply("ID_Process_HSLColor_Suffix");
                    break;
                default:
                    Apply("ID_Process_HSVColor_Suffix");
                    break;
            }
        }

        /// <summary>
        /// Called when a subject we observed is updated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            HSVColorsFilter.ParameterSet parameter = m_ControlHSVColorSubject.HSVColorsFilterParameterSet.Get();
            // Every update records the chosen mode globally, so later instances and image switches
            // start in the same mode.
            SubjectNode.s_UseHSL = parameter.bUseHSL;

            //check if we have selected a new image in the exptree
            if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
            {
                //If the newly selected image is still valid then
                //reinitialize (synchronize) the data based
                //on the incoming image
                Operational = VerifyCurrentlySelectedImage();
                // An invalid newly selected image keeps the previous parameters; only a valid one
                // triggers SwitchToImage.
                if (Operational)
                {
                    SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
                }

            }

            // The cached result is dropped on every change so Apply cannot reuse an image made
            // with older settings.
            ResetTempResultImage();
            UpdateViewer();
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Prepares the hsv colors subject node for the newly selected image.
        /// </summary>
        /// <param name="ImageID"></param>
        private void SwitchToImage(int ImageID)
        {
            HSVColorsFilter.ParameterSet parameter = new HSVColorsFilter.ParameterSet();
            parameter.bUseHSL = SubjectNode.s_UseHSL;
            //try to retrieve the image
            TaldeVel.DMObject image = null;

            try
            {
                // A failed retrieval is traced and leaves image null, so the parameter set is
                // still written, just without channel entries.
                image = GUISubject.DataManager.RetrieveImage(ImageID, 2);
            }
            catch (TaldeVel.DMException ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }




            if (image != null && image is TaldeVel.DMImage)
            {
                //get the image definition
                m_ImageDefn = ProcessControlThreshold.SetUpImageDefinition();
                // The channel count is divided by three because each adjustable entry covers one
                // RGB triple; six channels give two entries, and fewer than three give none.
                int channelNum = m_ImageDefn.NumChannels / 3;
                m_ControlHSVColorSubject.HSVColorImageDefn.Set(m_ImageDefn);
                parameter.ChannelParamsArray = new HSVColorsFilter.ChannelParams[channelNum];
                for (int i = 0; i < channelNum; i++)
                {
                    // Zero hue, saturation and value shifts leave the image unchanged, which is
                    // the starting point after a switch or reset.
                    parameter.ChannelParamsArray[i].Saturation = 0;
                    parameter.ChannelParamsArray[i].Hue = 0;
                    parameter.ChannelParamsArray[i].Value = 0;
                }
            }
            // Setting the entry notifies observers, including this one, so the settings module and
            // preview pick up the new defaults.
            m_ControlHSVColorSubject.HSVColorsFilterParameterSet.Set(parameter);
        }

        /// <summary>
        /// Prepares the viewer to display the results of the processing
        /// </summary>
        private void UpdateViewer()
        {
            // The preview filter must hold the current parameters before the right display is told
            // to redraw.
            m_HSVColorsFilter.Parameters = m_ControlHSVColorSubject.HSVColorsFilterParameterSet.Get();

            //this will trigger updating the right hand side of the
            //double viewer through an observer set up in the DoubleViewer class
            DoubleViewerSubjectNode.Instance.RightDisplay.InputImageStatus.Set(
                DoubleViewerSubjectNode.Instance.RightDisplay.InputImageStatus.Get() + 1);
        }

        //subject that centralizes all the data between the viewer(view) and us(controller)
        private SubjectNode m_ControlHSVColorSubject;

        private IObserver m_Observer;

        //processing controls embedded as a tab control entry
        //we couldn't create visual instances of controls from a dll
        //which is on a different context level then the executable
        //referencing the dll
        private LASLife.Modules.ModuleHSVColorsFilterSettings m_ModuleHSVColorsFilterSettings;

        //--step1 modify

        private HSVColorsFilter m_HSVColorsFilter;
        /// <summary>
        /// Kept as a field so the adapter that forwards filter progress to the subject lives as
        /// long as this control.
        /// </summary>
        private ProcessFilterProgressAdapter m_ProgressAdapter;
        private ImageDefinition m_ImageDefn;

    }
}
