/*
 * Resizes the image selected in the explorer tree and can also change its bit depth, using a
 * ResizeTool that doubles as the viewer's external filter. SwitchToImage reads the selected
 * image's width, height, common channel bit depth, channel count and extra dimension sizes. It
 * keeps these as the last applied values and pushes them into the resize parameter entry that
 * ModuleResize edits. OnUpdateObserver follows edits of that entry: it refreshes the viewer when
 * width or height changes and enables Apply while any of width, height or bit depth differs from
 * the image. CreateTempResultImage builds the result in up to two passes, bit depth first and then
 * size.
 */
using System;
using System.Text;
using VelmeTro.GUI;
using SoftwarePatterns;
using CommonDataStructures;
using TaldeVel;
using LASLife.Modules;
using GUISubject;
using ResLibrary;
using GUISubject.SubjectNodes;
using ImageProcessing;
using ImageConversion;
using DoubleViewerSubjectNode = LASLife.Viewer.ViewerControlDouble.SubjectNode;

namespace LASLife.Process
{
    /// <summary>
    /// resize operation of the currently selected image
    /// </summary>
    public class ProcessControlResize : ProcessControlWithSingleViewer
    {
        #region SubjectNode.
        public class SubjectNode : ProcessControl.SubjectNode
        {
            /// <summary>
            /// Hides an inherited member of the same name and points at the shared
            /// DoubleViewerSubjectNode instance, so every resize node refers to that one object.
            /// </summary>
            public new DoubleViewerSubjectNode Dimensions = DoubleViewerSubjectNode.Instance;
            public     ITSubjectEntry<ResizeTool.ParameterSet> ResizeParameterSet;
            
            public    SubjectNode() :
                base( "ProcessControlResize" )
            {
                InitializeEntries();
            }
            
            private void    InitializeEntries()
            {
                ResizeParameterSet = m_Subject.CreateEntry<ResizeTool.ParameterSet>( "ResizeParameterSet", new ResizeTool.ParameterSet() );
            }
        }
        #endregion
        
        #region Members
        private const ulong MAX_IMAGE_SIZE = 0xC0000000;    //3GB
        private IObserver           m_Observer              = null;
        protected IObserver         m_ObserverROI           = null;
        protected ITSubjectEntry<ObjectChangeDescription>
                                    m_EntryROISet           = null;
        
        /// <summary>
        /// Starts true and is cleared only inside SwitchToImage once an image is found, so until
        /// then OnUpdateObserver ignores parameter edits.
        /// </summary>
        private bool m_SwitchingImages = true;
        private    ProcessControlResize.SubjectNode
                                    m_ControlResizeSubject  = null;
        private    ModuleResize     m_ModuleResize          = null;
        private    ResizeTool       m_ResizeTool            = null;
        
        // The last size and bit depth applied on the image
        private UInt32 m_LastWidth;
        private UInt32 m_LastHeight;
        private UInt32 m_LastBitDepth;
        
        // Temporary number to avoid recreate same image size
        private UInt32 m_TempWidth;
        private UInt32 m_TempHeight;
        
        /// <summary>
        /// Number of channels in the selected input image
        /// </summary>
        private UInt32 m_NumChannels = 1;
        
        /// <summary>
        /// Number of dimensions in the selected input image
        /// </summary>
        private UInt32 m_NumDimensions;
        
        /// <summary>
        /// Number of elements for each dimensions of the selected input image.
        /// In worst case we can have 6 dimensions in this image
        /// </summary>
        private UInt64[] m_ElementsPerDimension = { 1, 1, 1, 1 };
        
        #endregion
        
        #region Construction
        /// <summary>
        /// the ctor
        /// </summary>
        public    ProcessControlResize()
        {
            Name = "ProcessControlResize";
            m_ControlResizeSubject     = new ProcessControlResize.SubjectNode();
            m_ResizeTool               = new ResizeTool( m_ControlResizeSubject.Progress );
            
            m_Observer = SubjectManager.CreateObserver( "ProcessControlResize" );
            m_Observer.UpdateEvent += OnUpdateObserver;
            m_Observer.Register( m_ControlResizeSubject.ResizeParameterSet );
            m_Observer.Register( ExpTreeSubjectNode.Instance.SelectedElementID );

            // Switch to currently selected image and initialize the resize parameters.
            SwitchToImage();

            InitControl();
            Operational = VerifyCurrentlySelectedImage();

            // The tool that SwitchToImage gave an input image and parameters is handed to the
            // viewer after the base initialization.
            m_Viewer.ExternalFilter = m_ResizeTool;
        }
        
        private void    SwitchToImage()
        {
            DMObject dm = null;
            int imageID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
            
            // IDs of 0 or below are not looked up, and a DMException is only traced; in both cases
            // dm stays null and nothing below changes.
            if ( imageID > 0 )
            {
                try
                {
                    dm = DataManager.RetrieveImage( imageID );
                }
                catch ( DMException exc )
                {
                    // Bad 'SelectedElementID' entry.
                    DebugTracer debugTracer = new DebugTracer();
                    debugTracer.Write( exc );
                    debugTracer.Trace();
                }
            }
            
            // If no image is found, every field and entry keeps its previous value.
            if ( dm != null && dm is DMImage )
            {
                ResizeTool.ParameterSet parameterSet = new ResizeTool.ParameterSet();
                
                parameterSet.bResizeToolRun = true;
                
                DMImage image = (DMImage) dm;
                DMImageDescription imageDesc = image.GetImageDescription();
                
                // Bit depth
                int numChannels = imageDesc.NumberOfChannels;
                int newBitDepth = 0;
                for ( int loop = 0; loop < numChannels; loop++ )
                {
                    // If all chanels have the same bit depth, we put it in the newBitDepth
                    // else we put 0 and the user have to select one
                    DMChannelDescription channelDesc = imageDesc.GetChannelDescription( loop );
                    if ( channelDesc != null )
                    {
                        // The first channel with a description sets the depth, and a later channel
                        // with a different depth clears it. For two channels of 12 and 16 bits the
                        // result is 0; for two channels of 12 bits it is 12.
                        if ( newBitDepth == 0 )
                            newBitDepth = (Int32) channelDesc.Resolution;
                        else if ( ( (int)channelDesc.Resolution) !=  newBitDepth)
                            newBitDepth = 0;
                    }
                }
                
                parameterSet.NewBitDepth = (UInt32) newBitDepth;
                // m_LastBitDepth is what edits and the preview's bit-depth pass are compared
                // against.
                m_LastBitDepth = (UInt32) newBitDepth;

                // Set width (dimension 1)
                DMDimensionDescription dimensionDesc = imageDesc.GetDimDescription( 0 ); // width
                // Dimension 0 is taken as the width and dimension 1 as the height; both become the
                // last applied size and also the last previewed size.
                parameterSet.NewWidth = (UInt32) dimensionDesc.NumberOfElements;
                m_LastWidth     = parameterSet.NewWidth;
                m_TempWidth     = m_LastWidth;
                
                // Set height (dimension 2)
                dimensionDesc = imageDesc.GetDimDescription( 1 ); // height
                parameterSet.NewHeight = (UInt32) dimensionDesc.NumberOfElements;
                m_LastHeight = parameterSet.NewHeight;
                m_TempHeight = m_LastHeight;
                
                // Set src image
                m_ResizeTool.InputImage = (IImage) dm;
                m_ResizeTool.ParamSet = parameterSet;

                // Set resize union
                m_SwitchingImages = true;
                // The flag is raised around the entry update so that, if OnUpdateObserver runs
                // during it, the parameter branch skips this programmatic change; afterwards the
                // flag stays false, so user edits are handled.
                m_ControlResizeSubject.ResizeParameterSet.Set( parameterSet );
                SubjectManager.Update( m_Observer );
                m_SwitchingImages = false;

                // After new image set, we show it again!
                m_ViewerSubject.Display.InputImageID.Set( imageID );
                // The viewer status counter restarts at 0 for the new image, and UpdateViewer
                // counts up from there.
                m_ViewerSubject.Display.InputImageStatus.Set( 0 );
                SubjectManager.Update( m_Observer );
                // The parameters now equal the image, so there is nothing to apply yet.
                m_ControlResizeSubject.ChangeButtons.ApplyEnabled.Set( false );

                //Set number of channels and dimensions for max size verification
                m_NumChannels = (uint) imageDesc.NumberOfChannels;
                // Counts the dimensions beyond width and height, for example 0 for a plain 2D
                // image and 1 for a stack of slices.
                m_NumDimensions = (uint) (imageDesc.NumberOfDimensions - 2);
                // Copies the sizes of those extra dimensions into m_ElementsPerDimension, no more
                // than the array holds; for a 3D image with 10 slices, entry 0 becomes 10. Entries
                // past m_NumDimensions may keep values from an earlier image, but
                // ValidateNewImageSize reads only the first m_NumDimensions entries.
                for ( int i = 2; i < imageDesc.NumberOfDimensions && i < m_ElementsPerDimension.Length + 2; i++ )
                {
                    DMDimensionDescription dmDescription = imageDesc.GetDimDescription( i );
                    m_ElementsPerDimension[i-2] = dmDescription.NumberOfElements;
                }
            }
        }

        /// <summary>
        /// Initialize the control componentes
        /// </summary>
        private void InitControl()
        {
            m_ModuleResize = new ModuleResize( m_ControlResizeSubject.ResizeParameterSet );
            
            // The module edits the same entry that the observer watches, and base.Initialize
            // receives the resource ID, the subject node and that module.
            base.Initialize( "ID_Process_ResizeFilter", m_ControlResizeSubject, m_ModuleResize, false, true );
        }
        #endregion
        
        #region Others
        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
            
            // The handler is removed before the observer is disposed, and both fields are set to
            // null, so a repeated Dispose call skips these blocks.
            if ( m_Observer != null )
            {
                m_Observer.UpdateEvent -= OnUpdateObserver;
                m_Observer.Dispose();
                m_Observer = null;
            }
            
            if ( m_ControlResizeSubject != null )
            {
                m_ControlResizeSubject.Dispose();
                m_ControlResizeSubject = null;
            }
        }
        
        /// <summary>
        /// currently selected in explorer
        /// </summary>
        protected override bool VerifyCurrentlySelectedImage()
        {
            // Passes 2 dimensions and 1 channel as the required counts; when no image exists for
            // the selected ID, the result is false.
            return VerifyCurrentlySelectedImage( 2, 1 );
        }
        
        protected override bool    VerifyCurrentlySelectedImage( int requiredDimensionCount, int requiredChannelCount )
        {
            bool    returnValue = false;
            DMImage image = DataManager.RetrieveImage( ExpTreeSubjectNode.Instance.SelectedElementID.Get() );
            if ( image != null )
            {
                returnValue = Filter.VerifyImage( image, requiredDimensionCount, requiredChannelCount );
            }

            return returnValue;
        }

        protected override DMImage CreateTempResultImage()
        {
            DMImage DMResultImage = null;
            DMObject dmObject = null;
            try
            {
                // A DMException from this lookup is traced and leaves dmObject null, so the method
                // then returns null.
                dmObject = DataManager.Instance.Factory
                                             .GetElement( ExpTreeSubjectNode.Instance.SelectedElementID.Get() );
            }
            catch ( DMException exc )
            {
                // Bad 'SelectedElementID' entry.
                DebugTracer debugTracer = new DebugTracer();
                debugTracer.Write( exc );
                debugTracer.Trace();
            }

            if ( dmObject != null && dmObject is DMImage )
            {
                bool    bError      = false;
                UInt32  nWidth      = 0;
                UInt32  nHeight     = 0;
                
                m_ResizeTool.InputImage = (IImage) dmObject;
                m_ResizeTool.ParamSet   = m_ControlResizeSubject.ResizeParameterSet.Get();

                // bResizeToolRun is forced to true for the passes below and restored to its
                // earlier value at the end.
                bool prev = m_ResizeTool.ParamSet.bResizeToolRun;
                m_ResizeTool.ParamSet.bResizeToolRun = true;
                
                nWidth  = m_ResizeTool.ParamSet.NewWidth;
                nHeight = m_ResizeTool.ParamSet.NewHeight;
                
                // When the bit depth was edited, a first pass converts the depth only, at the
                // image's original size: the requested size is set back to the last width and
                // height, and the converted image becomes the input of the size pass. For a
                // 512x512 8-bit image edited to 256x256 at 16 bits, pass one gives 512x512 at 16
                // bits and pass two gives 256x256.
                if ( m_LastBitDepth != m_ResizeTool.ParamSet.NewBitDepth ) {
                    if ( m_LastWidth != m_ResizeTool.ParamSet.NewWidth || m_LastHeight != m_ResizeTool.ParamSet.NewHeight ) {
                        m_ResizeTool.ParamSet.NewWidth  = m_LastWidth;
                        m_ResizeTool.ParamSet.NewHeight = m_LastHeight;
                    }
                    
                    m_ResizeTool.BitDepthMode = true;
                    m_ResizeTool.GenerateOutputData();
                    DMResultImage = (DMImage) m_ResizeTool.OutputImage;
                    
                    // If the conversion yields no image, bError makes the size pass below skip,
                    // and the method returns null.
                    if ( DMResultImage != null )
                        m_ResizeTool.InputImage = DMResultImage;
                    else
                        bError = true;
                    
                    // Restore Width and Height in the parameterset, to do resize 
                    // process in the right order
                    ImageConversion.ResizeTool.ParameterSet par = m_ResizeTool.ParamSet;
                    // The requested size saved in nWidth and nHeight before the first pass is put
                    // back, so the size pass compares against it and resizes to it.
                    par.NewWidth = nWidth;
                    par.NewHeight = nHeight;
                    m_ResizeTool.ParamSet = par;
                }
                
                if ( !bError ) {
                    // The size pass runs only when the requested size differs from the image's
                    // size. With only a depth edit, the converted image is returned; with no edit
                    // at all, the result is null.
                    if ( m_LastWidth != m_ResizeTool.ParamSet.NewWidth || m_LastHeight != m_ResizeTool.ParamSet.NewHeight ) {
                        m_ResizeTool.BitDepthMode = false;
                        m_ResizeTool.GenerateOutputData();
                        DMResultImage = (DMImage) m_ResizeTool.OutputImage;
                    }
                }                
                m_ResizeTool.ParamSet.bResizeToolRun = prev;
            }
            
            return DMResultImage;
        }
        
        #endregion

        #region Filter Parameter Management

        #region Cancel Button / Reset Processing
        protected override void   Cancel()
        {
            // Only sets the tool's stop flag; this method does not wait for a running pass to end.
            m_ResizeTool.StopExecution = true;
        }
        
        protected override void   Reset()
        {
            // Rebuilds the parameters from the selected image, which drops all edits and disables
            // Apply.
            SwitchToImage();
        }
        #endregion
        
        #region Apply Button / FinishProcessing
        protected override void   Apply()
        {
            Apply( "ID_ImageSuffix_Resize" );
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
            bool visu = false;
            bool domi = false; // domi = DoMakeInvisible
            // A selection change takes priority: Operational is re-checked, the parameters are
            // rebuilt from the new image, and the parameter branch below is skipped in this call.
            if ( m_Observer.HasEntryChanged( ExpTreeSubjectNode.Instance.SelectedElementID ) ) {
                domi = true;
                Operational = VerifyCurrentlySelectedImage();
                SwitchToImage();
            }
            if ( !domi ) {
                visu = m_Observer.HasEntryChanged( m_ControlResizeSubject.ResizeParameterSet );
                domi = visu;
                // Edits are handled only when SwitchToImage is not the one setting the entry. For
                // a 512x512 image, editing the width to 256 refreshes the preview and enables
                // Apply; setting it back to 512 refreshes the preview again and disables Apply,
                // because all three values match the image once more.
                if ( visu == true && m_SwitchingImages == false) {
                    ResizeTool.ParameterSet parameter = m_ControlResizeSubject.ResizeParameterSet.Get();
                    
                    bool bResizingOk = ValidateNewImageSize();
                    
                    // If expected image size is ok, so, we check only if new/old width/height are
                    // different. If true we apply the new size in the image.
                    if ( bResizingOk ) {
                        // m_TempWidth and m_TempHeight hold the size last shown, so the viewer
                        // refreshes only when width or height actually changes; an edit of the bit
                        // depth alone does not refresh it.
                        if ( m_TempWidth != parameter.NewWidth || m_TempHeight != parameter.NewHeight ) {
                            m_TempWidth = parameter.NewWidth;
                            m_TempHeight = parameter.NewHeight;
                            m_ResizeTool.BitDepthMode = false;
                            UpdateViewer();
                        }
                    }
                   
                    // Check if 'Apply' button must be enabled or disabled.
                    if ( m_LastWidth  != parameter.NewWidth ||
                         m_LastHeight != parameter.NewHeight ||
                         m_LastBitDepth != parameter.NewBitDepth)
                             m_ControlResizeSubject.ChangeButtons.ApplyEnabled.Set( true );
                    else
                             m_ControlResizeSubject.ChangeButtons.ApplyEnabled.Set( false );
                    
                    // Update observer to take account of new changes.
                    SubjectManager.Update( m_Observer );
                }
            }
        }
        #endregion
        #region Methods
        private void UpdateViewer()
        {
            ResizeTool.ParameterSet parameter = m_ControlResizeSubject.ResizeParameterSet.Get();
            // The preview always uses the image's own bit depth; a depth change is produced only
            // by the first pass of CreateTempResultImage.
            parameter.NewBitDepth = m_LastBitDepth;
            
            // Trigger viewer update
            m_ResizeTool.ParamSet = parameter;

            // Each call writes the previous value plus one, giving 1, 2, 3 after a switch, so the
            // entry gets a new value every time.
            m_ViewerSubject.Display.InputImageStatus.Set( m_ViewerSubject.Display.InputImageStatus.Get() + 1 );
            SubjectManager.Update( m_Observer );
        }

        private bool ValidateNewImageSize()
        {
            bool resultOk = true;

            try
            {
                ResizeTool.ParameterSet parameter = m_ControlResizeSubject.ResizeParameterSet.Get();

                //Calculate new image size
                ulong newSize = parameter.NewWidth * parameter.NewHeight;

                uint bPerPixel;
                uint r;

                // Depths up to 8 bits count as one byte. Above 8 bits the depth is rounded up to
                // whole bytes: 12 bits gives 1 with remainder 4, so 2 bytes, and 16 bits gives
                // exactly 2.
                if ( parameter.NewBitDepth > 8 )
                {
                    bPerPixel = parameter.NewBitDepth / 8;
                    r = parameter.NewBitDepth % 8;
                    if ( r > 0 )
                    {
                        bPerPixel += 1;
                    }
                    newSize = newSize * bPerPixel;
                }
                
                // Example: 1000x1000 at 12 bits, with 3 channels and one extra dimension of 10,
                // gives 1,000,000 × 2 × 3 × 10 = 60,000,000.
                newSize = newSize * m_NumChannels;
                
                for ( uint loop = 0; loop < m_NumDimensions && loop < m_ElementsPerDimension.Length; loop ++ )
                {
                    newSize = newSize * m_ElementsPerDimension[ loop ];
                }
            }
            catch ( Exception exp )
            {
                //Show message about error during estimate new image size.
                String message = exp.Message;
                // The exception's own message is replaced by the localized text before it is
                // shown.
                message = ResObj.Instance.GetString( "ID_ProcessResize_SizeCheckFailed" );
                VelmeTro.GUI.RALVONOMessageBox.Show( message );
            }

            return resultOk;
        }
        #endregion
    }
}
