/*
 * Provides a panel for choosing a 2D deconvolution method and keeps that choice in step with a
 * shared parameter-set entry. The constructor stores the entry, registers an observer on it and on
 * the selected tree element ID, builds the controls, then syncs the combo box from the parameters.
 * The combo box is rebuilt from the selected image, so the neighbor-based method is offered only
 * for multi-channel images. User selections are written back to the entry and followed by a
 * subject manager update, and observer notifications call back into the same sync path.
 */
using System;
using VelmeTro.GUI;

namespace LASLife.Modules
{
    public class ModuleDeblur2DBasic : LMSControlPanel
    {
        #region Constants
        private const double MAX_REFRACTIVE_INDEX  = 3.0;
        private const double MIN_REFRACTIVE_INDEX  = 1.0;
        private const char   BACKSPACE             = '\b';
        private const int    MAX_CHANNELS          = 8;
        private const string sNearestNeighbor      = "Nearest-Neighbor";
        private const string sNoNeighbor           = "No-Neighbor";

        #endregion Constants

        #region Attributes
        private LMSLabel lmsLabelMethod;
        /// <summary>
        /// Holds the method strings, with Nearest-Neighbor at index 0 when present and No-Neighbor
        /// always last, so indices are found with IndexOf rather than fixed.
        /// </summary>
        private LMSComboBox lmsComboMethod;
        private VelmeTro.GUI.LMSLabel lmsLabelAutoquant;

#endregion Attributes
        #region Attributes
        /// <summary>
        /// Owned by this panel; its UpdateEvent drives OnUpdateObserver, and Dispose unhooks and
        /// releases it.
        /// </summary>
        protected SoftwarePatterns.IObserver m_Observer;
        /// <summary>
        /// Read and written as a whole value: the code reads Value, changes DeconvMethod and
        /// assigns the result back to the entry.
        /// </summary>
        protected SoftwarePatterns.ITSubjectEntry<ImageProcessing.Deconvolution2DFilter.ParameterSet> m_EntryDeconFilterParams;
#endregion Attributes

        #region Constructor
        public ModuleDeblur2DBasic (SoftwarePatterns.ITSubjectEntry<ImageProcessing.Deconvolution2DFilter.ParameterSet> DeconParameterSet)
        {
            LinkHelp("DLG_process_2d_deconvolution_deconvolution_settings.html");

            m_EntryDeconFilterParams = DeconParameterSet;

            m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("ModuleDecon2D");
            m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_EntryDeconFilterParams);
            // Registering the selected element ID is what lets SetModuleFromParameters detect an
            // image change through HasEntryChanged.
            m_Observer.Register(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID);

            // InitModule must run first because SetModuleFromParameters uses lmsComboMethod, which
            // InitModule creates and fills.
            InitModule();
            SetModuleFromParameters();
        }


        protected override void Dispose(bool disposing)
        {
            // The null check makes a repeated Dispose harmless, and removing the handler first
            // stops further OnUpdateObserver calls from this observer.
            if (disposing && m_Observer != null)
              {
                m_Observer.UpdateEvent -= OnUpdateObserver;
                m_Observer.Dispose();
                m_Observer = null;
              }
            base.Dispose(disposing);
        }
#endregion Constructor

        #region Initialization
        private void InitModule()
        {
            Size = new System.Drawing.Size(510, 80);
            Text = "Deconvolution settings";

            lmsLabelMethod        = new LMSLabel();
            lmsComboMethod        = new LMSComboBox();
            lmsLabelAutoquant = new VelmeTro.GUI.LMSLabel();

            SuspendLayout();

            lmsLabelMethod.Text     = "Method";
            lmsLabelMethod.Location = new System.Drawing.Point(50, 50);
            lmsLabelMethod.Size     = new System.Drawing.Size(70,  20);
            this.Controls.Add(lmsLabelMethod);

            lmsComboMethod.Location = new System.Drawing.Point(lmsLabelMethod.Right, 45);
            lmsComboMethod.Size     = new System.Drawing.Size(150, 20);
            // Filled before the handler is attached, and the selection is set without events, but
            // this still writes the method into the parameter set and calls the subject manager
            // update during construction.
            UpdateMethodComboBox();
            lmsComboMethod.SelectedIndexChanged += new System.EventHandler(lmsComboMethod_SelectedIndexChanged);
            this.Controls.Add(lmsComboMethod);

            // 
            // lmsLabelAutoquant
            // 
            this.lmsLabelAutoquant.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F);
            this.lmsLabelAutoquant.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lmsLabelAutoquant.LMSContextMenu = null;
            this.lmsLabelAutoquant.Size = new System.Drawing.Size(150, 40);
            // Places the label at the bottom right. With a 510x80 panel and a 150x40 label, it
            // lands at (510-150-20, 80-40-10) = (340, 30).
            this.lmsLabelAutoquant.Location = new System.Drawing.Point(this.Width - this.lmsLabelAutoquant.Width - 20,
                                                                       this.Height - this.lmsLabelAutoquant.Height - 10);
            this.lmsLabelAutoquant.Name = "lmsLabelAutoquant";
            this.lmsLabelAutoquant.Text = "AutoQuant (TM) Deconvolution algorithms licensed from Media Cybernetics Inc Copyright 2009";
            this.Controls.Add(this.lmsLabelAutoquant);

            ResumeLayout(false); 
        }
        #endregion Initialization

        #region Event handling
        private void UpdateMethodComboBox()
        {
            // Rebuilt from scratch so the offered methods always match the currently selected
            // image.
            lmsComboMethod.Items.Clear();

            // When no image is found, the loop is skipped and only No-Neighbor is offered.
            TaldeVel.DMImage deconvImage = GUISubject.DataManager.RetrieveImage((int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());
            if(deconvImage != null)
            {
                TaldeVel.DMImageDescription deconvImageDesc = deconvImage.GetImageDescription();
                for (int index = 0; index < deconvImageDesc.NumberOfDimensions;  index++)
                {

                    // Only the first channel dimension is checked; break stops the loop. For
                    // example, 3 channels adds Nearest-Neighbor and 1 channel adds nothing.
                    if (TaldeVel.EDimIdentifier.DimID_C == deconvImageDesc.GetDimDescription(index).DimID)
                    {
                        if (1 < deconvImageDesc.GetDimDescription(index).NumberOfElements)
                        {
                            lmsComboMethod.Items.Add(sNearestNeighbor);
                        }
                        break;
                    }
                }
            }


            lmsComboMethod.Items.Add(sNoNeighbor);

            int selectedMethod = MethodComboboxIndexFromDeconMethod(m_EntryDeconFilterParams.Value.DeconvMethod);

            // A stored Nearest_Neighbor on a single-channel image gives -1 from IndexOf, so index
            // 0 (No-Neighbor) is selected instead.
            if (0 <= selectedMethod)
            {
                lmsComboMethod.SelectedIndexWithoutEvent = selectedMethod;
            }
            else
            {
                lmsComboMethod.SelectedIndexWithoutEvent = 0;
            }

            // Writes the chosen method back, so the fallback above also replaces an unavailable
            // method in the parameter set.
            SetSelectecMethodInParmeterSet();
        }

        private void lmsComboMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetSelectecMethodInParmeterSet();
        }

        private void SetSelectecMethodInParmeterSet()
        {
            ImageProcessing.Deconvolution2DFilter.ParameterSet parameters = m_EntryDeconFilterParams.Value;
            // SelectedItem is set by UpdateMethodComboBox, which always adds at least one item and
            // selects it. A string matching neither case leaves DeconvMethod unchanged.
            switch(lmsComboMethod.SelectedItem.ToString())
            {
                case sNearestNeighbor:
                    parameters.DeconvMethod = ImageProcessing.EDeconvolutionMethod2D.Nearest_Neighbor;
                    break;
                case sNoNeighbor:
                    parameters.DeconvMethod = ImageProcessing.EDeconvolutionMethod2D.No_Neighbor;
                    break;
            }
            m_EntryDeconFilterParams.Value = parameters;
            // Runs after the assignment so the update sees the new method.
            SoftwarePatterns.SubjectManager.Update();
        }


        /// <summary>
        /// observer update handling
        /// </summary>
        /// <param name="e">additional information</param>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            SetModuleFromParameters();
        }


        /// <summary>
        /// set GUI elements according to the current parameters
        /// </summary>
        private void SetModuleFromParameters()
        {
            // The combo box is rebuilt only when the selected element changed. A change to the
            // parameters alone just moves the selection.
            if (m_Observer.HasEntryChanged(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID))
            {
                UpdateMethodComboBox();
            }

            // Unlike UpdateMethodComboBox, this path moves the selection without events and does
            // not write the fallback back to the parameter set.
            int index = MethodComboboxIndexFromDeconMethod(m_EntryDeconFilterParams.Value.DeconvMethod);
            if (0 <= index)
            {
                lmsComboMethod.SelectedIndexWithoutEvent = index;
            }
            else
            {
                lmsComboMethod.SelectedIndexWithoutEvent = 0;
            }

        }

        /// <summary>
        /// Get the suiteable value of the methodcombobox partner to the given deconvolution method
        /// -1 if not available
        /// </summary>
        private int MethodComboboxIndexFromDeconMethod(ImageProcessing.EDeconvolutionMethod2D method)
        {
            // Stays -1 for a method with no case here, or when its string is not currently in the
            // combo box.
            int result = -1;
            switch (method)
            {
                case ImageProcessing.EDeconvolutionMethod2D.Nearest_Neighbor:
                    result = lmsComboMethod.Items.IndexOf(sNearestNeighbor);
                    break;
                case ImageProcessing.EDeconvolutionMethod2D.No_Neighbor:
                    result = lmsComboMethod.Items.IndexOf(sNoNeighbor);
                    break;
            }
            return result;
        }
        #endregion Event handling
    }
}
