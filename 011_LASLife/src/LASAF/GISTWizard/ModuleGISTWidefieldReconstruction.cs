using System;
using System.Windows.Forms;
using System.Diagnostics;


using System.Xml.Serialization;

using System.Xml.Schema;


using VelmeTro.GUI;


using SoftwarePatterns;
using GUISubject;


namespace LASAF.GISTWizard
{
    /// <summary>
    /// GUI-module of the widefield reconstruction.
    /// This module performs the GUI task for GIST widefield reconstruction 
    /// </summary>
    public class ModuleGISTWidefieldReconstruction : GISTWidefieldReconstruction
    {
        private IObserver observer = null;							// instance of the observer
        private bool disposed = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public ModuleGISTWidefieldReconstruction()
        {
            //create the context sensitive help
            PanelWidefieldReconstruction.LinkHelp("ModuleGISTWidefieldReconstruction.html");

            // register / create the observer
            observer = SubjectManager.CreateObserver("ModuleGISTWidefieldReconstruction");

            // register the callback
            observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            // register the object(s) of interest
            // since the element can be changed from external module and this module
            // becomes aware of this change!!
            observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep);
            // The selected element is watched as well as the step, so choosing another element
            // while step 4 is shown re-evaluates whether the panel is enabled.
            observer.Register(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID);

            // register the events
            RegisterEvents();

        }       

        ////////////////////////////////////////////////////////////////////////////////// 
        //////////////////////////////////CONTROL PANEL/////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Returns a LMSControlPanel-instance (in fact an ExtraControlPage)
        /// needed to display the "RALVONOGroupBox" in the tabbed panel!
        /// </summary>
        public LMSControlPanel Panel
        {
            get
            {
                // Returns the panel of the base class; this module adds no panel of its own.
                return this.PanelWidefieldReconstruction;
            }
        }

        ////////////////////////////////////////////////////////////////////////////////// 
        //////////////////////////////////DISPOSE///////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////////


        /// <summary>
        /// Dispose the used resources
        /// </summary>
        /// <param name="disposing">resource need to be disposed</param>

        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    //dispose the observer
                    if (observer != null)
                    {
                        // The observer was created and subscribed in the constructor, so it is
                        // released only when disposing is true.
                        observer.Dispose();
                    }
                }
                // Set even when disposing is false, so a later call will not dispose the observer
                // again.
                disposed = true;
            }

            // The base class is called on every Dispose, including repeated ones.
            base.Dispose(disposing);
        }

        ////////////////////////////////////////////////////////////////////////////////// 
        //////////////////////////////////OBSERVER STUFF////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Implements the change handler for the observation of the state tree.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // Either watched entry can trigger the refresh, so a new selection in the experiment
            // tree and entering the step both re-evaluate the panel.
            if (observer.HasEntryChanged(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID) ||
                observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep))
            {
                // Only step 4 of the wizard refreshes the panel; a change seen while another step
                // is current is dropped, and the panel keeps the enabled state it had before.
                if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value == 4)
                {
                    UpdateTSeriesValues();
                }
            }
        }

        ////////////////////////////////////////////////////////////////////////////////// 
        //////////////////////////////////EVENTHANDLERS/////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Registers the events associated to the active elements.
        /// </summary>

        protected void RegisterEvents()
        {
            // pass commands

            base.ComboBoxFilterSettings.SelectedIndexChanged += new EventHandler(this.ComboBoxFilterSettings_SelectedIndexChanged);
            TextBoxGaussianWidth.TextChanged += new EventHandler(this.TextBoxGaussianWidth_TextChanged);
            base.ButtonEvaluation.Click += new EventHandler(this.ButtonEvaluation_Click);
        }

        private void TextBoxGaussianWidth_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The result is discarded; the call only tests whether the text parses as a whole
                // number. Empty text, decimals and values outside the Int32 range all throw and
                // show the message.
                Convert.ToInt32(TextBoxGaussianWidth.Text);
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());

                Console.WriteLine("Exception :" + ex.Message);

                // The message is shown but the text is kept, so an invalid value stays in the box
                // until the user edits it.
                TextBoxGaussianWidth.ShowValidationMessage("Sorry, this is not a valid number.");
            }
        }

        /// <summary>
        /// Handle the selection index change of the ComboBoxFilterSettings
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">No parameter</param>
        private void ComboBoxFilterSettings_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The range check is an empty branch, so a change of filter setting has no effect yet.
            if ((ComboBoxFilterSettings.SelectedIndex >= 0) && (ComboBoxFilterSettings.SelectedIndex < ComboBoxFilterSettings.Items.Count))
            {

            }
        }


        /// <summary>
        /// Handles the click event of the evaluation
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">no parameters</param>
        private void ButtonEvaluation_Click(object sender, System.EventArgs e)
        {
            // Evaluation does no work; every click only shows this notice.
            RALVONOMessageBox.Show("Sorry, this feature will be implemented soon.");
        }


        /// <summary>
        /// Enables the panel only if the selected element is an image with a time dimension
        /// </summary>
        protected void UpdateTSeriesValues()
        {
            //disable control page
            this.PanelWidefieldReconstruction.Enabled = false;
            // Stays null when the lookup throws, so the type check below then leaves the panel
            // disabled instead of failing.
            TaldeVel.DMObject o = null;

            try
            {
                // The selected element ID is read as an int; a value of another type throws
                // InvalidCastException, which the catch below does not handle.
                int id = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                o = GUISubject.DataManager.Instance.Factory.GetElement(id);
            }
            catch (TaldeVel.DMException ex)
            {
                DebugTracer dt = new DebugTracer();

                dt.Write(ex);
                dt.Trace();
            }

            // check channel object
            if ((o != null) && (o is TaldeVel.DMImage))
            {

                TaldeVel.DMImageDescription imageDescription = ((TaldeVel.DMImage)o).GetImageDescription();

                // Only images that have a time dimension enable the panel; images without one, and
                // elements that are not images, leave it disabled.
                if (imageDescription.HasDimension(TaldeVel.EDimIdentifier.DimIdent_T))
                {
                    //enable control page
                    this.PanelWidefieldReconstruction.Enabled = true;
                }                
            }

        }   // end UpdateTSeriesValues
    }
}
