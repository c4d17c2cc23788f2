/*
 * Blurs the image selected in the explorer tree with a LinearFilter, driven by a kernel parameter
 * set held in a subject entry. The settings module edits that entry, and an observer watches both
 * the entry and the selected element ID. Either change discards the temporary preview result; a
 * selection change also re-evaluates whether the control is operational. When the base class asks
 * for a preview, the current parameters are copied into the filter before it runs. Cancel, Reset
 * and Apply are the button hooks the base class calls.
 */
using System;
using System.Diagnostics;
using LASLife.Modules;
using SoftwarePatterns;
using ImageProcessing;
using TaldeVel;
using GUISubject;
using GUISubject.SubjectNodes;
using ResLibrary;
using GUISubject.ParameterSafes;

namespace LASLife.Process
{
    /// <summary>
    /// blur operation of the currently selected image
    /// </summary>
    public class ProcessControlBlur : ProcessControlWithViewer
    {
        #region SubjectNode.
        /// <summary>
        /// Holds the blur's kernel parameters as a subject entry, so the settings module and the
        /// observer work on the same value.
        /// </summary>
        public class SubjectNode : ProcessControl.SubjectNode
        {
            public    ITSubjectEntry<ImageProcessing.KernelFilter.ParameterSet>
                                    KernelFilterParameterSet;

            public    SubjectNode() :
                base("ProcessControlBlur")
            {
                InitializeEntries();
            }
            
            private   void  InitializeEntries()
            {
                ImageProcessing.KernelFilter.ParameterSet newParametersInitilaize = new ImageProcessing.KernelFilter.ParameterSet();
                // Matrix is the starting kernel shape; Reset builds the same value, so a reset
                // returns to this initial state.
                newParametersInitilaize.KernelShape = EKernelShape.Matrix;
                KernelFilterParameterSet = m_Subject.CreateEntry<ImageProcessing.KernelFilter.ParameterSet>( "KernelFilterParameterSet", newParametersInitilaize );
            }
        }
        #endregion
        
        #region Members
        private IObserver           m_Observer =null;
        
        private ProcessControlBlur.SubjectNode
                                    m_ProcessControlBlurSubject = null;
        private ModuleLinearFilterSettings
                                    m_ModuleLinearFilterSettings= null;
        
        private LinearFilter              m_BlurFilter            = null; 
        
        private ProcessFilterProgressAdapter
                                    m_ProgressAdapter           = null;

        #endregion
        
        #region Construction
        /// <summary>
        /// the ctor
        /// </summary>
        public    ProcessControlBlur()
        {
            Name = "ProcessControlBlur";
            m_ProcessControlBlurSubject = new ProcessControlBlur.SubjectNode();

            m_BlurFilter = new LinearFilter(ELinearTransformationType.BasisMatrix);
            // The adapter needs both the filter and the subject node's Progress entry, so it is
            // created only after both exist.
            m_ProgressAdapter = new ProcessFilterProgressAdapter(m_BlurFilter, m_ProcessControlBlurSubject.Progress);
            
            m_Observer = SubjectManager.CreateObserver( "ProcessControlBlur" );
            m_Observer.UpdateEvent += OnUpdateObserver;
            m_Observer.Register( m_ProcessControlBlurSubject.KernelFilterParameterSet );
            // The selected element ID lives on the shared explorer tree node, so a selection
            // change made anywhere reaches OnUpdateObserver.
            m_Observer.Register( ExpTreeSubjectNode.Instance.SelectedElementID );

            // The module gets the same parameter entry that the observer watches, so edits made in
            // the module lead to the preview reset in OnUpdateObserver.
            m_ModuleLinearFilterSettings  = new ModuleLinearFilterSettings( m_ProcessControlBlurSubject.KernelFilterParameterSet, this.Name );
            base.Initialize( "ID_Process_Blur", m_ProcessControlBlurSubject, m_ModuleLinearFilterSettings, true, true );

            // Computed last, once the subject and the observer exist, so the control starts
            // disabled when no suitable image is selected.
            Operational = VerifyCurrentlySelectedImage();
        }
        #endregion
        
        #region IDisposable
        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
            
            // The handler is removed before the observer is disposed, and each field is set to
            // null, so a repeated Dispose call skips these blocks.
            if ( m_Observer != null )
            {
                m_Observer.UpdateEvent -= OnUpdateObserver;
                m_Observer.Dispose();
                m_Observer = null;
            }
            
            if ( m_ProcessControlBlurSubject != null )
            {
                m_ProcessControlBlurSubject.Dispose();
                m_ProcessControlBlurSubject = null;
            }
        }
        #endregion
        
        #region Others
        /// <summary>
        /// currently selected in explorer
        /// </summary>
        protected override bool VerifyCurrentlySelectedImage()
        {
            // Passes 2 dimensions and 1 channel as the required counts.
            return VerifyCurrentlySelectedImage( 2, 1 );
        }

        protected override bool    VerifyCurrentlySelectedImage( int requiredDimensionCount, int requiredChannelCount )
        {
            bool    returnValue = false;
            DMImage image = DataManager.RetrieveImage( ExpTreeSubjectNode.Instance.SelectedElementID.Get() );
            // When no image exists for the selected ID, the result is false and Filter.VerifyImage
            // is not called.
            if ( image != null )
            {
                returnValue = Filter.VerifyImage( image, requiredDimensionCount, requiredChannelCount );
            }
            
            return returnValue;
        }
        
        protected override DMImage CreateTempResultImage()
        {
            // The entry's current value is copied into the filter right before the run, so the
            // preview uses the latest settings even though the observer only discards the old
            // result.
            m_BlurFilter.Parameters = m_ProcessControlBlurSubject.KernelFilterParameterSet.Get();
            return CreateTempResultImage( (ImageToImageFilter)m_BlurFilter );
        }
        #endregion

        #region Filter Parameter Management
        
        #region Cancel Button / Reset Processing
        /// <summary>
        /// "Cancel" button pressed.
        /// </summary>
        protected override void   Cancel()
        {
            // Only sets the filter's stop flag; this method does not wait for a running filter to
            // end.
            m_BlurFilter.StopExecution = true;
        }
        
        /// <summary>
        /// "Reset" button pressed.
        /// </summary>
        protected override void   Reset()
        {
            ImageProcessing.KernelFilter.ParameterSet resetParameters = new ImageProcessing.KernelFilter.ParameterSet();
            resetParameters.KernelShape = EKernelShape.Matrix;
            // The preview result is cleared after the parameters are replaced, so the next preview
            // is built from the reset values.
            m_ProcessControlBlurSubject.KernelFilterParameterSet.Set( resetParameters );
            ResetTempResultImage();
        }
        #endregion
        
        #region Apply Button / FinishProcessing
        /// <summary>
        /// "Apply" button pressed.
        /// </summary>
        protected override void   Apply()
        {
            // The resource ID selects the suffix used for the applied result.
            Apply( "ID_ImageSuffix_Blur" );
        }
        #endregion
       #endregion
       
        #region Observers
        /// <summary>
        /// IObserver   interface method.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">More Information to the event.</param>
        private  void OnUpdateObserver( object sender, EventArgs e )
        {
            // A selection change discards the preview and re-checks the new image; if both entries
            // changed in one update, ResetTempResultImage runs twice.
            if ( m_Observer.HasEntryChanged( ExpTreeSubjectNode.Instance.SelectedElementID ) ) {
                ResetTempResultImage();
                Operational = VerifyCurrentlySelectedImage();
            }
            
            // A parameter change does not affect whether the control is operational, so only the
            // preview is discarded.
            if (m_Observer.HasEntryChanged( m_ProcessControlBlurSubject.KernelFilterParameterSet ))
                ResetTempResultImage();
        }
        #endregion
   }
}
