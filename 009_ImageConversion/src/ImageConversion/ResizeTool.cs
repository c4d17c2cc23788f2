/*
 * Resizes a multi-dimensional image to a new width and height, or changes its bit depth, and
 * writes the result into a new image. The result becomes the filter's output, or the input is
 * passed through unchanged. Assigning ParamSet while an image is present records that image's size
 * and arms a gate, and a later InputImage assignment keeps the gate open only if the new image has
 * the same width, height and bit depth. GenerateOutputData builds the output description and
 * allocates the image in SetUpNewImage, then CreateOutputImage splits both images into 2D frames.
 * Each frame is converted either by direct bit shifting in ChangeFrameBitDepth or by a round trip
 * through System.Drawing bitmaps in ProcessFrame. If the gate is closed, the target matches the
 * input, or filling fails or is cancelled, the output is the input image itself.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

using TaldeVel;
using ImageProcessing;
using Quantification;
using SoftwarePatterns;

using ResLibrary;

using System.Windows.Forms;
using VelmeTro.GUI;

namespace ImageConversion
{
    /// <summary>
    /// Resizes an image or changes its bit depth.
    /// </summary>
    public class ResizeTool : ImageToImageFilter
    {
        /// <summary>
        /// Target geometry for one run, with defaults of 256 by 256 pixels at 8 bits.
        /// GenerateOutputData copies these values into the m_New* fields before anything else reads
        /// them.
        /// </summary>
        public class ParameterSet : System.ICloneable
        {
            public uint NewWidth = 256;
            public uint NewHeight = 256;
            public uint NewBitDepth = 8;
            /// <summary>
            /// Set while the process control runs the tool for its result, rather than the viewer
            /// for a preview.
            /// </summary>
            public bool bResizeToolRun = false;
            public ParameterSet()
            {
            }
            #region ICloneable Members
            /// <summary>
            /// All four fields are value types, so the returned copy shares no state with this
            /// instance and can be changed without affecting it.
            /// </summary>
            public object Clone()
            {
                ParameterSet newP = new ParameterSet();
                newP.NewWidth = NewWidth;
                newP.NewHeight = NewHeight;
                newP.NewBitDepth = NewBitDepth;
                newP.bResizeToolRun = bResizeToolRun;
                return newP;
            }
            #endregion
        }

        private const int MAX_BITMAP_SIZE = 10000;

        /// <summary>
        /// Holds the same reference as the base-class field m_pInputImage. GenerateOutputData and
        /// SetUpNewImage reload it from m_pInputImage before they use it.
        /// </summary>
        private IImage m_InputImage;
        /// <summary>
        /// Refreshed from the input image by ParamSet, CheckInputImage and SetUpNewImage.
        /// CreateOutputImage, ChangeFrameBitDepth and GetDimOrder read it, so it must describe the
        /// current input before they run.
        /// </summary>
        private DMImageDescription m_InputDescription;
        /// <summary>
        /// Built only in SetUpNewImage. CreateOutputImage and ChangeFrameBitDepth depend on it, so
        /// SetUpNewImage must run first.
        /// </summary>
        private DMImageDescription m_OutputDescription;
        private ParameterSet m_ParamSet;
        /// <summary>
        /// Receives values between 0 and 1 through Progress while the frames are processed.
        /// </summary>
        private ITSubjectEntry<double> m_Progress;

        /// <summary>
        /// Chosen once per CreateOutputImage call. When true, every frame goes through
        /// ChangeFrameBitDepth; when false, every frame goes through ProcessFrame.
        /// </summary>
        private bool m_BitDepthMode = false;
        /// <summary>
        /// Gate for GenerateOutputData. It becomes true when ParamSet is assigned with an image
        /// present, and is then re-evaluated by each non-null InputImage assignment.
        /// </summary>
        private bool m_ParamsSetForImage = false;

        ////////////////////////////////////////
        // resize varaibles 

        // original image size variables
        private ulong m_OldWidth = 256;
        /// <summary>
        /// Filled from the current input by CheckInputImage and SetUpNewImage. ChangeFrameBitDepth
        /// uses the width and height as its source rectangle and the bit depth as a fallback shift
        /// amount.
        /// </summary>
        private ulong m_OldHeight = 256;
        private uint m_OldBitDepth = 8;

        // new image size variables
        private ulong m_NewWidth = 256;
        /// <summary>
        /// Copied from ParamSet at the start of GenerateOutputData. SetUpNewImage,
        /// CalculateBytesIncrease and ChangeChannelDescriptions read them afterwards.
        /// </summary>
        private ulong m_NewHeight = 256;
        private uint m_NewBitDepth = 8;

        // last image size variables
        private ulong m_LastWidth = 256;
        /// <summary>
        /// Size and bit depth of the input image at the moment ParamSet was last assigned.
        /// CheckInputImage compares each newly set image against these values.
        /// </summary>
        private ulong m_LastHeight = 256;
        private uint m_LastBitDepth = 8;

        // Bytes per pixel
        private uint m_BytesPerPixel = 1;
        

        /// <summary>
        /// Constructor
        /// </summary>
        public ResizeTool(ITSubjectEntry<double> progressEntry)
            : base()
        {
            // No image is present yet, so this assignment only stores the parameters and the gate
            // stays false. Nothing is resized until ParamSet is assigned again after an image has
            // been set.
            ParamSet = new ParameterSet();
            m_Progress = progressEntry;
        }

        /// <summary>
        /// Set parameters.
        /// </summary>
        public ParameterSet ParamSet
        {
            set
            {
                // Storing the parameters alone does not arm the gate. The image's geometry is
                // recorded only when an input image already exists.
                m_ParamSet = value;
                if (m_InputImage != null)
                {
                    m_InputDescription = m_InputImage.GetImageDescription();
                    // The resolution of channel 0 stands for the bit depth of the whole image here
                    // and in every later comparison.
                    m_LastBitDepth = m_InputDescription.GetChannelDescription(0).Resolution;
                    DMDimensionDescription dim = m_InputDescription.GetDimDescription(0);
                    m_LastWidth = dim.NumberOfElements;
                    dim = m_InputDescription.GetDimDescription(1);
                    m_LastHeight = dim.NumberOfElements;
                    // Opens the gate for this exact size and depth. CheckInputImage closes it
                    // again if a differently sized image is assigned later.
                    m_ParamsSetForImage = true;
                }
            }
            get { return m_ParamSet; }
        }
        
        /// <summary>
        /// Access to input Data.
        /// </summary>
        public override IImage InputImage
        {
            set 
            {
                m_InputImage = value;
                // Both fields are set because the processing methods read the base-class field
                // m_pInputImage.
                m_pInputImage = (IImage)value;
                if (m_InputImage != null)
                {
                    // A null image leaves the gate unchanged. Otherwise the gate stays open only
                    // if the image matches the geometry recorded by ParamSet.
                    m_ParamsSetForImage = CheckInputImage();
                }
            }
        }


        /// <summary>
        /// Creates the output image
        /// </summary>
        public override void UpdateOutputData()
        {
            // Both entry points perform the same work.
            GenerateOutputData();
        }


        /// <summary>
        /// Creates the output image
        /// </summary>
        public override void GenerateOutputData()
        {
            // Starts as the gate value. It ends true only when a new image has been created and
            // successfully filled, and it decides which image becomes the output.
            bool resizeOp = m_ParamsSetForImage;
            DMImage imOut = null;

            if (resizeOp == true)
            {
                // These copies must happen before SetUpNewImage, because the image layout and the
                // channel descriptions are derived from them.
                m_NewWidth = ParamSet.NewWidth;
                m_NewHeight = ParamSet.NewHeight;
                m_NewBitDepth = ParamSet.NewBitDepth;

                m_InputImage = (IImage)m_pInputImage;
                DMImageDescription inDesc = m_InputImage.GetImageDescription();

                DMDimensionDescription xDim = inDesc.GetDimDescription(0);
                DMDimensionDescription yDim = inDesc.GetDimDescription(1);
                    // Check the size of the image to see if we need to create a new one.  
                if ((xDim.NumberOfElements == m_NewWidth) &&
                    (yDim.NumberOfElements == m_NewHeight) &&
                    (inDesc.GetChannelDescription(0).Resolution == m_NewBitDepth))
                {
                    // When width, height and channel-0 depth already equal the targets, no new
                    // image is made. For example, a 256 by 256 8-bit input with the default
                    // parameters is passed through as it is.
                    resizeOp = false;
                }
                else
                {
                    // Allocates an empty image with the target layout. The next call fills it
                    // frame by frame.
                    imOut = SetUpNewImage();
                    // Returns false on a failed frame, a cancellation or an exception. In that
                    // case the output falls back to the input image.
                    resizeOp = CreateOutputImage(imOut);
                }
            }

            if (resizeOp == true)
            {
                m_pOutputImage = imOut;
            }
            else
            {
                // Reached when the gate is closed, the geometry is unchanged or filling failed. In
                // each of these cases the output is the same object as the input.
                m_pOutputImage = (IImage)m_InputImage;
            }
        }
        
        
        
      
        /// <summary>
        /// Set to indicate that this should change Bit depth of the image.  
        /// </summary>
        public bool BitDepthMode
        {
            set 
            {
                // Write-only switch, read when CreateOutputImage chooses the per-frame routine.
                m_BitDepthMode = value;
            }
        }
        
        /// <summary>
        /// Checks whether the input image still has the size and bit depth
        /// for which the parameters were last set.
        /// </summary>
        private bool CheckInputImage()
        {
            // Also refreshes m_Old* from the image being checked. For example, if parameters were
            // set on a 512 by 512 8-bit image, another 512 by 512 8-bit image returns true, while
            // a 640 by 480 image returns false.
            bool retVal = true;
            m_InputDescription = m_InputImage.GetImageDescription();
            DMDimensionDescription dim = m_InputDescription.GetDimDescription(0);
            m_OldWidth = dim.NumberOfElements;
            dim = m_InputDescription.GetDimDescription(1);
            m_OldHeight = dim.NumberOfElements;
            m_OldBitDepth = m_InputDescription.GetChannelDescription(0).Resolution;
            if (m_OldWidth != m_LastWidth || m_OldHeight != m_LastHeight || m_OldBitDepth != m_LastBitDepth)
            {
                retVal = false;
            }

            return retVal;
        }


        /// <summary>
        /// Creates the output image with the new size and bit depth.
        /// </summary>
        private DMImage SetUpNewImage()
        {
            // Running byte stride. Each dimension is given the current value as its stride and
            // then multiplies it by its element count, so after the loop it holds the whole image
            // size in bytes.
            ulong bytesInc = 1;

            m_InputImage = (IImage) m_pInputImage;
            m_InputDescription = m_InputImage.GetImageDescription();
            m_OldBitDepth = m_InputDescription.GetChannelDescription(0).Resolution;
            // The clone keeps the input's other attributes. Its dimensions are removed and rebuilt
            // below, and its channels are replaced in ChangeChannelDescriptions.
            m_OutputDescription = (DMImageDescription)m_InputDescription.Clone();
            // Depends on m_NewBitDepth, which GenerateOutputData has already copied from the
            // parameters.
            m_BytesPerPixel = CalculateBytesIncrease();
            m_OutputDescription.RemoveAllDimDescriptions();

            // find the order in which the x and y dimensions are in the image
            uint XYOrder = 0;
            ulong dimInc = 0;
            // Dimension index at which the channels are interleaved. The default of 2 is the first
            // dimension after x and y.
            uint interleaved = 2;

            // XYOrder is given the channel count. It is later used as the factor by which the
            // interleaving dimension's stride grows.
            XYOrder = (uint)m_InputDescription.NumberOfChannels;
            if (XYOrder > 1 && m_InputDescription.NumberOfDimensions > 2)
            {
                // Only images with several channels and more than two dimensions search for the
                // interleaving position.
                interleaved = GetDimOrder(m_InputDescription);
            }

            bool bChanged = false;
            for (int i = 0; i < m_InputDescription.NumberOfDimensions; i++)
            {
                DMDimensionDescription dim = m_InputDescription.GetDimDescription(i);
                if (i == 0)
                {
                    // Dimension 0 steps by one sample, so its stride starts at the output's bytes
                    // per pixel.
                    bytesInc = m_BytesPerPixel;
                    m_OldWidth = dim.NumberOfElements;
                }

                if (i == 1)
                {
                    m_OldHeight = dim.NumberOfElements;
                }

                // default size
                ulong numElements = dim.NumberOfElements;
		
                // Modify the size of the output image based on the option selected
                if (i == 0)
                {
                    // Dimensions 0 and 1 take the target width and height. All other dimensions
                    // keep their element count.
                    numElements = m_NewWidth;
                }
                if (i == 1)
                {
                    numElements = m_NewHeight;
                }

                // Cloning keeps the dimension's identifier and units. Only the count, the origin
                // and the stride are changed below.
                DMDimensionDescription newDim = (DMDimensionDescription)dim.Clone();
                newDim.NumberOfElements = numElements;
                if (dim.NumberOfElements > 1)
                {
                    ulong tmp = (ulong)(dim.Length / (dim.NumberOfElements - 1));
                }

                // Starts the output at the physical position of the input's first element, so the
                // resized image covers the same start coordinate.
                newDim.Origin = dim.GetPhysicalValueOfElement((ulong)0);
                // Dimensions other than the interleaving one take the running stride. Dimensions
                // before it also record their total span in dimInc, which becomes the distance
                // between channels.
                if (i != interleaved)
                {
                    newDim.MemoryIncrement.BytesInc = (ulong)(bytesInc);	// could just be 1 or XYOrder (# channels)
                    if (i < interleaved)
                    {
                        dimInc = bytesInc * numElements;
                    }
                }
                else // (i == interleafed) Put the channels in here
                {
                    // The channels are inserted at this dimension. Its stride is multiplied by the
                    // channel count, the channel step becomes the current stride, and every later
                    // dimension grows by the channel factor. For example, with 3 channels of 8
                    // bits and a target of 200 by 100 by 4: the x stride is 1, the y stride is
                    // 200, the third dimension's stride is 60000, the channel step is 20000, and
                    // the total is 240000 bytes.
                    newDim.MemoryIncrement.BytesInc = (uint)(bytesInc * XYOrder);	// could just be 1 or XYOrder (# channels)
                    dimInc = bytesInc;
                    bytesInc *= XYOrder;
                    bChanged = true;
                }

                bytesInc *= (ulong)numElements;

                m_OutputDescription.AddDimDescription(newDim, true);
            }
            // When no dimension was the interleaving one, as in any 2D image, the channels are
            // laid out as consecutive planes after the whole frame. For example, a 3-channel 100
            // by 50 8-bit image gets a channel step of 5000 and a total of 15000 bytes.
            if (bChanged == false)
            {
                dimInc = bytesInc;
                bytesInc *= XYOrder;
            }

            // Places channel i at byte offset i times dimInc in every pixel block.
            ChangeChannelDescriptions(dimInc, m_OutputDescription);

            // bytesInc now equals the full buffer size derived above, and it is used as the
            // allocation size.
            DMImage outIm = DMImage.CreateNewImage("ResizeTemp", "", m_OutputDescription, (ulong)bytesInc, (int)0);
            // Copies the input's attachments to the new image.
            m_InputImage.CopyAttachmentsTo(outIm);
            
            return outIm;
        }

        /// <summary>
        /// Publishes the value and then asks SubjectManager to update, so observers of the progress
        /// entry receive it.
        /// </summary>
        private void Progress(double dProgress)
        {
            m_Progress.Set(dProgress);
            SubjectManager.Update();
        }

        /// <summary>
        /// As sometimes one of the x and y dimensions are switched in the image this routine
        /// determines which is in which position.  
        /// </summary>
        /// <param name="inputDesc">
        ///     The DMImageDescription of the input image
        /// </param>
        /// <returns>
        ///     Position of whichever dimension is correctly laid out in memory.  Should be the
        ///     x dimension if the image is normal.
        /// </returns>
        private uint GetDimOrder(DMImageDescription inputDesc)
        {
            // Reads m_InputDescription, so the caller must have refreshed it. dimInc becomes the
            // span (element count times stride) of the last x or y dimension among positions 0 and
            // 1, and firstDim counts how many of those two positions are x or y.
            ulong dimInc = 0;
            uint firstDim = 0;
            uint secDim = 2;
            DMDimensionDescription dim;

            dim = m_InputDescription.GetDimDescription(0);
            if ((dim.DimID == EDimIdentifier.EDI_X) || (dim.DimID == EDimIdentifier.EDI_Y))
            {
                dimInc = dim.NumberOfElements * dim.MemoryIncrement.BytesInc;
                firstDim = 1;
            }
            dim = m_InputDescription.GetDimDescription(1);
            if ((dim.DimID == EDimIdentifier.EDI_X) || (dim.DimID == EDimIdentifier.EDI_Y))
            {
                dimInc = dim.NumberOfElements * dim.MemoryIncrement.BytesInc;
                firstDim++;
            }

            // Looks for the first dimension whose stride equals the previous span times the
            // channel count, which means it steps over all channels of that span. For x(100,
            // stride 1), y(50, stride 100) and z(4, stride 15000) with 3 channels, the span after
            // y is 5000 and 5000 times 3 equals 15000, so the result is 2. If no dimension
            // matches, the result stays 2.
            for (uint i = firstDim; i < m_InputDescription.NumberOfDimensions; i++)
            {
                dim = m_InputDescription.GetDimDescription((int)i);
                if (dim.MemoryIncrement.BytesInc == (dimInc * (ulong)m_InputDescription.NumberOfChannels))
                {
                    secDim = i;
                    break;
                }
                else
                {
                    dimInc = dim.NumberOfElements * dim.MemoryIncrement.BytesInc;
                }
            }

            return secDim;
        }



        /// <summary>
        /// Fills the output image.
        /// </summary>
        /// <returns>
        /// True if no error.
        /// </returns>
        private bool CreateOutputImage(DMImage imOut)
        {
            // StopExecution is a base-class flag that can end the frame loop early. It is cleared
            // here so that a previous cancellation does not abort this run.
            StopExecution = false;
            bool noError = true;
            try
            {
                // Get access to input and output images
                long frameCount = 1;
                IImage inFrame = null;
                IImage outFrame = null;

                FrameFilter frameFilterIn = null;
                FrameFilter frameFilterOut = null;

                double progress = 0.0;
                double dProgInc = 0.0;

                // Images with more than two dimensions are split into 2D frames by FrameFilter,
                // and each frame adds 1/frameCount to the progress. A 2D image is processed as a
                // single frame, and its progress jumps straight to 1 at the end.
                if (m_InputDescription.NumberOfDimensions > 2)
                {
                    frameFilterIn = new FrameFilter();
                    frameFilterIn.InputImage = m_InputImage;
                    frameCount = frameFilterIn.GetFrameCount();
                    progress = 0.0;
                    dProgInc = 1.0 / frameCount;
                    Progress(progress);
                }
                else
                {
                    inFrame = m_InputImage;
                }

                // The output is split in the same way, so input frame i pairs with output frame k,
                // and k advances together with i.
                if (m_OutputDescription.NumberOfDimensions > 2)
                {
                    frameFilterOut = new FrameFilter();
                    frameFilterOut.InputImage = (IImage)imOut;
                    frameFilterOut.GetFrameCount();
                }
                else
                {
                    outFrame = imOut;
                }

                long k = 0;
                // Loop over frames in aux dimensions
                for (long i = 0; i < frameCount && StopExecution == false && noError == true; i++)
                {
                    if (noError == true)
                    {
                        if (frameFilterIn != null)
                            inFrame = frameFilterIn.GetFrame(i);

                        if (frameFilterOut != null)
                            outFrame = frameFilterOut.GetFrame(k);

                        // The mode flag chooses the routine for every frame of this run.
                        if (m_BitDepthMode)
                             noError = ChangeFrameBitDepth(inFrame, outFrame);
                        else noError = ProcessFrame(inFrame, outFrame);
                    }


                    if (noError != true)
                    {
                        string msg = null;

                        // Uses the localised text and falls back to fixed English wording when the
                        // resource is missing or empty.
                        msg = ResLibrary.ResObj.Instance.GetString("ID_ResizeTool_Failed");
                        if (msg == null || msg.Length == 0)
                        {
                            msg = "Failed to resize image";
                        }

                        string ttl = ResLibrary.ResObj.Instance.GetString("ID_ResizeTool_ResizeFailure");
                        if (ttl == null || ttl.Length == 0)
                        {
                            ttl =  "Image Resize Failure";
                        }
                        
                        RALVONOMessageBox.Show(msg, ttl, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    k = k + 1;
                    progress = progress + dProgInc;
                    Progress(progress);
                }   // End of loop over frames

                // A cancelled run deletes the partly filled output and reports failure, so
                // GenerateOutputData passes the input through instead.
                if (StopExecution)
                {
                    imOut.Delete();
                    imOut = null;
                    noError = false;
                }
                Progress(1.0);
            }
            catch (Exception e) // Something went wrong; do cleanup
            {
                string sz = e.Message;
                // Any exception while processing frames is turned into a false result, and the
                // input image becomes the output.
                noError = false;
            }
            return noError;
        }

        /// <summary>
        /// Method fills the output image with data from the input image. Look for changes to the size of the bits in the bitmap.
        /// </summary>
        /// <param name="pInputFrame">Input frame.</param>
        /// <param name="pOutputFrame">Output frame.</param>
        /// <returns>True if no error.</returns>
        private unsafe bool ChangeFrameBitDepth(IImage pInputFrame, IImage pOutputFrame)
        {
            // Copies each channel pixel by pixel without resampling, over the full input width and
            // height. Each value is shifted by the difference between the target depth and that
            // channel's own resolution.
            bool noError = true;
            DMDimensionDescription XdimIn = m_InputDescription.GetDimDescription(0);
            DMDimensionDescription YdimIn = m_InputDescription.GetDimDescription(1);
            DMDimensionDescription XdimOut = m_OutputDescription.GetDimDescription(0);
            DMDimensionDescription YdimOut = m_OutputDescription.GetDimDescription(1);
            ulong memInOffset = 0;
            ulong memOutOffset = 0;
            uint i, j;
            uint iOut = 0;
            int iChannelOut = 0;
            int iChannelIn = 0;
           
            // source rectangle
            uint sLeft = 0;
            uint sRight = (uint)m_OldWidth - 1;
            uint sTop = 0;
            uint sBottom = (uint)m_OldHeight - 1;
            MemoryAccess memoryAccessIn = null;
            MemoryAccess memoryAccessOut = null;

            // Initial value based on the image depth. It is recomputed per channel below from that
            // channel's own resolution.
            int diffInBitDepth = (int)((int)m_NewBitDepth - (int)m_OldBitDepth);
            try
            {
                try
                {
                    // The input is opened for reading and the output for writing. If either fails,
                    // a memory message is shown and no pixels are copied.
                    memoryAccessIn = pInputFrame.GetMemory(false);
                    memoryAccessOut = pOutputFrame.GetMemory(true);
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;

                    msg = ResLibrary.ResObj.Instance.GetString("ID_ResizeTool_MemoryError");
                    if (msg == null || msg.Length == 0)
                    {
                        msg = "Not enough memory available to perform this function";
                    }

                    string ttl = ResLibrary.ResObj.Instance.GetString("ID_ResizeTool_ResizeFailure");
                    if (ttl == null || ttl.Length == 0)
                    {
                        ttl =  "Image Resize Failure";
                    }

                    RALVONOMessageBox.Show(msg, ttl, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    
                    noError = false;
                }
                if (noError == true)
                {
                    byte* ppdInMem = (byte*)memoryAccessIn.GetMemoryPtr();
                    byte* ppdOutMem = (byte*)memoryAccessOut.GetMemoryPtr();

                    // loop over channels
                    iChannelIn = 0; iChannelOut = 0;
                    for (int c = 0; c < m_InputDescription.NumberOfChannels; c++)
                    {
                        DMChannelDescription cdIn = m_InputDescription.GetChannelDescription(c);
                        // Row pointers start at each channel's own byte offset and advance by the
                        // Y stride after each row. Pixels within a row advance by the X stride.
                        memInOffset = cdIn.MemoryOffset.BytesInc;
                        uint srcResolution = cdIn.Resolution;

                        DMChannelDescription cdOut = m_OutputDescription.GetChannelDescription(iChannelOut);
                        memOutOffset = cdOut.MemoryOffset.BytesInc;
                        // For example, a 12-bit source going to 8 bits gives -4, so 4095 becomes
                        // 255. An 8-bit source going to 16 bits gives 8, so 200 becomes 51200.
                        diffInBitDepth = (int)((int)m_NewBitDepth - (int)srcResolution);

                        // increment channel counter
                        iChannelOut++;


                        // loop over all pixels
                        for (j = sTop; j <= sBottom; j++)
                        {
                            iOut = 0;
                            for (i = sLeft; i <= sRight; i++, iOut++)
                            {
                                ushort tempVar = 0;
                                // Samples wider than 8 bits are read as 16-bit words. For 12-bit
                                // and 14-bit data the unused high bits are masked off, and other
                                // resolutions leave the value at 0.
                                switch (srcResolution)
                                {
                                    case 8:
                                        {
                                            tempVar = *((byte*)(ppdInMem + memInOffset + i * XdimIn.MemoryIncrement.BytesInc));
                                            break;
                                        }					
                                    case 12:
                                        {
                                            tempVar = *((ushort*)(ppdInMem + memInOffset + i * XdimIn.MemoryIncrement.BytesInc));
                                            tempVar &= (ushort)0xfff;
                                            break;
                                        }					
                                    case 14:
                                        {
                                            tempVar = *((ushort*)(ppdInMem + memInOffset + i * XdimIn.MemoryIncrement.BytesInc));
                                            tempVar &= (ushort)0x3fff;
                                            break;
                                        }					
                                    case 16:
                                        {
                                            tempVar = *((ushort*)(ppdInMem + memInOffset + i * XdimIn.MemoryIncrement.BytesInc));
                                            break;
                                        }					
                                }

                                /////////////////////////////
                                // shift the bits into the correct place
                                /////////////////////////////
                                if (diffInBitDepth > 0)
                                {			// make bigger values using leftshift
                                    tempVar = (ushort)(tempVar<<diffInBitDepth);	
                                }
                                else
                                {			// make smaller values using rightshift
                                    tempVar = (ushort)(tempVar>>Math.Abs(diffInBitDepth));	
                                }

                               
                                /////////////////////////////
                                // fill the data into the image - dependant upon the required image bit depth.
                                /////////////////////////////
                                switch (m_NewBitDepth)
                                {			
                                    case 8:
                                        {
                                            *((byte*)(ppdOutMem + memOutOffset + iOut * XdimOut.MemoryIncrement.BytesInc)) = (byte)tempVar;
                                            break;
                                        }
                                    case 12:
                                    case 14:
                                    case 16:
                                        {
                                            *((ushort*)(ppdOutMem + memOutOffset + iOut * XdimOut.MemoryIncrement.BytesInc)) = tempVar;
                                            break;
                                        }
                                }
                            }
                            memOutOffset += YdimOut.MemoryIncrement.BytesInc;
                            memInOffset += YdimIn.MemoryIncrement.BytesInc;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                noError = false;
            }
            
            // Both memory accesses are released whether or not the copy succeeded.
            if (memoryAccessIn != null)
            {
                memoryAccessIn.Dispose();
            }
            if (memoryAccessOut != null)
            {
                memoryAccessOut.Dispose();
            }

            return noError;
        }

        /// <summary>
        /// As the number of channels can increase this routine takes this into account and 
        /// up-dates the description of all of the channels correctly.
        /// </summary>
        /// <param name="nChannelMemOffset">
        ///     The ulong value to move between channels.  As the frame does not get larger 
        ///     this value is moved and not by as frequent steps.  
        /// </param>
        /// <param name="desc">
        ///     The output image description to be updated.
        /// </param>
        private void ChangeChannelDescriptions(ulong nChannelMemOffset, DMImageDescription desc)
        {
            // Rebuilds one output channel for each input channel, keeping each channel's other
            // attributes from the input.
            desc.RemoveAllChannelDescriptions();
            ulong memoryOffset = 0;
            for (int i = 0; i < m_InputDescription.NumberOfChannels; i++)
            {
                DMChannelDescription chanDesc = (DMChannelDescription) (m_InputDescription.GetChannelDescription(i)).Clone();
                chanDesc.Resolution = m_NewBitDepth;
                // Maximum value for the new depth, 2 to the power n minus 1. For example, 8 bits
                // gives 255 and 12 bits gives 4095.
                chanDesc.Max = (double) (Math.Pow(2.0, (double) m_NewBitDepth) - 1);
                // Offsets grow in steps of nChannelMemOffset. With a step of 5000, three channels
                // sit at 0, 5000 and 10000.
                chanDesc.MemoryOffset.BytesInc = memoryOffset;
                desc.AddChannelDescription(chanDesc, true);
                memoryOffset += nChannelMemOffset;
            }
        }

        /// <summary>
        /// as the bit depth can change to say 12 it is often easiest to pad
        /// the extra bits.  It also means that each pixel takes up one extra
        /// byte, this method calculates the Bytes Per Pixel as required
        /// </summary>
        /// <returns>
        ///  Bytes Per Pixel
        /// </returns>
        private uint CalculateBytesIncrease()
        {
            // Rounds the target bit depth up to whole bytes: 8 gives 1, 12, 14 and 16 give 2, and
            // 0 gives 0.
            uint bytesPerPixelIn = 1;
            uint extraBits = 0;
                bytesPerPixelIn = m_NewBitDepth / 8;
                extraBits = m_NewBitDepth % 8;
                if (extraBits > 0)
                {
                    bytesPerPixelIn++;
                }
            return bytesPerPixelIn;
        }
        
        #region Resizing Methods

        #region <-- Method Comment Header -->
        /// <summary>
        /// Resize the input frame to the output frame, channel by channel.
        /// </summary>
        /// <param name="pSrcFrame">Input image.</param>
        /// <param name="pDestFrame">Output image.</param>
        /// <returns>TRUE if no error.</returns>
        #endregion
        private bool ProcessFrame(IImage pSrcFrame, IImage pDestFrame)
        {
            // For each channel, copies the source data and the current destination data into
            // bitmaps, resizes the source bitmap into the destination bitmap, and writes the
            // result back into that channel of the output frame. Processing stops at the first
            // channel that fails.
            bool noError = true;
            int nChannels = pSrcFrame.GetImageDescription().NumberOfChannels;

            try
            {
                // One ChannelFilter is reused. Its input is switched between the source and
                // destination frames before each extraction.
                ChannelFilter cFilt = new ChannelFilter();
                for (int i = 0; (i < nChannels && noError == true); i++)
                {
                    // Extract the appropriate channel from the image
                    cFilt.InputImage = pSrcFrame;
                    IImage channelFrame = cFilt.GetChannel(i);

                    // Convert channel to a bitmap
                    Bitmap srcBmp = GetBitmapForChannel(channelFrame, 0);

                    // As long as we have conversion between image and bitmap, these tests should return true.
                    if (srcBmp == null)
                    {
                        noError = false;
                    }
                    else
                    {
                        cFilt.InputImage = pDestFrame;
                        IImage destChannelFrame = cFilt.GetChannel(i);

                        // The destination bitmap has the output frame's size, which gives the
                        // resize its target dimensions.
                        Bitmap destBmp = GetBitmapForChannel(destChannelFrame, 0);

                        if (srcBmp != null && destBmp != null)
                        {
                            // The source pixel format is passed as an integer together with both
                            // bitmaps.
                            BitmapFilter.ResizeBitmap(srcBmp, destBmp, (int)srcBmp.PixelFormat);

                            // The resized pixels are written into channel i of the full output
                            // frame, not into the extracted channel frame.
                            noError = CopyBitmapToImage(destBmp, i, pDestFrame);
                        }
                        else
                        {
                            noError = false;
                        }
                        // Both bitmaps are disposed after each channel, before the next channel is
                        // extracted.
                        srcBmp.Dispose();
                        if (destBmp != null)
                            destBmp.Dispose();
                    }
                }

            }
            catch (Exception e)
            {
                string msg = e.Message;
                noError = false;
            }

            return noError;
        }


        #region <-- Method Comment Header -->
        /// <summary>
        /// Copies a channel of the frame into a new bitmap.
        /// </summary>
        /// <param name="pSrcFrame">Frame to copy from.</param>
        /// <param name="nChannel">Channel to copy.</param>
        /// <returns>The bitmap, or null on failure.</returns>
        #endregion
        private unsafe Bitmap GetBitmapForChannel(IImage pSrcFrame, int nChannel)
        {
            // Builds a bitmap of the frame's size. It is 8-bit indexed for 8-bit data and 16-bit
            // grayscale for 12, 14 and 16-bit data, based on channel 0's resolution, and the
            // chosen channel's samples are copied in. It returns null if memory cannot be opened
            // or the bitmap cannot be created.
            Bitmap bmp = null;
            Rectangle FrameRectangle = pSrcFrame.FrameRectangle;

            DMDimensionDescription dimX = pSrcFrame.GetImageDescription().GetDimDescription(0);
            DMDimensionDescription dimY = pSrcFrame.GetImageDescription().GetDimDescription(1);
            uint XWrap = (uint)dimX.MemoryIncrement.BytesInc;
            uint YWrap = (uint)dimY.MemoryIncrement.BytesInc;
            uint chanRes = (uint)pSrcFrame.GetImageDescription().GetChannelDescription(0).Resolution;

            byte* ppdInMem;
            byte* ppdOutMem;
            MemoryAccess memoryAccessIn = null;
            BitmapData bmData = null;
            Rectangle rec = new Rectangle(new Point(0,0), new System.Drawing.Size(FrameRectangle.Width, FrameRectangle.Height));
            bool memGood = false;

            try
            {
                // Assume the buffer is contiguous
                DMImageDescription desc = pSrcFrame.GetImageDescription();
                ulong memOffset = 0;
                // Requests the buffer from offset 0, sized from the description's required memory
                // size.
                ulong sizeOfMem = desc.RequiredMemorySize - memOffset - 1;
                try
                {
                    memoryAccessIn = pSrcFrame.GetMemory(memOffset, sizeOfMem, false);
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;

                    msg = ResLibrary.ResObj.Instance.GetString("ID_ResizeTool_MemoryError");
                    if (msg == null || msg.Length == 0)
                    {
                        msg = "Not enough memory available to perform this function";
                    }

                    string ttl = ResLibrary.ResObj.Instance.GetString("ID_ResizeTool_ResizeFailure");
                    if (ttl == null || ttl.Length == 0)
                    {
                        ttl =  "Image Resize Failure";
                    }

                    RALVONOMessageBox.Show(msg, ttl, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // No bitmap has been created yet, so the caller receives null and reports the
                    // channel as failed.
                    return bmp;
                }

                int bmStride = 0;
                int bmDelta = 0;
                // Tries up to ten times to create and lock the bitmap, and stops after the first
                // attempt that raises no exception.
                for (int counter = 0; counter < 10; counter++)
                {
                    if (memGood)
                    {
                        break;
                    }
                    try
                    {
                        switch (chanRes)
                        {					
                            case 8:
                            {
                                bmp = new Bitmap(FrameRectangle.Width, FrameRectangle.Height, PixelFormat.Format8bppIndexed);
                                bmData = bmp.LockBits(rec, ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);
                                bmStride = bmData.Stride;
                                // bmDelta is the padding at the end of each bitmap row. For
                                // example, an 8-bit row 101 pixels wide has a stride of 104, which
                                // gives 3 bytes of padding.
                                bmDelta = bmStride - bmData.Width;
                                break;
                            }
                            case 12:
                            case 14:
                            case 16:
                            {
                                bmp = new Bitmap(FrameRectangle.Width, FrameRectangle.Height, PixelFormat.Format16bppGrayScale);
                                bmData = bmp.LockBits(rec, ImageLockMode.ReadWrite, PixelFormat.Format16bppGrayScale);
                                bmStride = bmData.Stride;
                                // Each 16-bit pixel takes 2 bytes, so a 100-pixel row uses 200
                                // bytes of the stride.
                                bmDelta = bmStride - (bmData.Width * 2);
                                break;
                            }
                        }
                        memGood = true;
                    }
                    catch (Exception e)
                    {
                        string ex = e.Message;
                    }
                }
                if (memGood)
                {
                    ppdInMem = (byte*) memoryAccessIn.GetMemoryPtr();
                    ppdOutMem = (byte*) bmData.Scan0.ToPointer();

                    ushort tempVar = 0;

                    DMChannelDescription cdIn = desc.GetChannelDescription(nChannel);
                    // The copy uses the requested channel's resolution, while the bitmap format
                    // above was chosen from channel 0.
                    chanRes = (uint)cdIn.Resolution;
                    byte* ppdP;
                    ppdP = (byte*) (ppdInMem + cdIn.MemoryOffset.BytesInc);

                    // Rows are walked from the channel's start offset. The image pointer moves by
                    // the Y stride per row, and the bitmap pointer skips the row padding.
                    for (uint j = (uint)FrameRectangle.Height; j > 0; j--)
                    {
                        byte* ppdQ = ppdP;
                        for (uint i = (uint)FrameRectangle.Width; i > 0; i--)
                        {
                            switch (chanRes)
                            {
                                case 8:
                                {
                                    tempVar = (ushort) *(ppdQ);
                                    *(ppdOutMem) = (byte)tempVar;
                                    break;
                                }	
                                case 12:
                                {
                                    tempVar = *((ushort*) ppdQ);
                                    tempVar = (ushort) (tempVar & 0xfff);
                                    *((ushort*) ppdOutMem) = tempVar;
                                    break;
                                }
                                case 14:
                                {
                                    tempVar = *((ushort*) ppdQ);
                                    tempVar = (ushort) (tempVar & 0x3fff);
                                    *((ushort*) ppdOutMem) = tempVar;
                                    break;
                                }
                                case 16:
                                {
                                    tempVar = *((ushort*) ppdQ);
                                    *((ushort*) ppdOutMem) = tempVar;
                                    break;
                                }	
                            }

                            // Both pointers advance by the image's X stride after each sample.
                            ppdOutMem += XWrap;
                            ppdQ += XWrap;
                        }
                        ppdP += YWrap;
                        ppdOutMem += bmDelta;
                    }
                }
                else
                {
                    // Reached when all ten attempts failed. The message is shown and whatever bmp
                    // holds is returned.
                    string msg = ResLibrary.ResObj.Instance.GetString("ID_ResizeTool_BitmapFailure");
                    if (msg == null || msg.Length == 0)
                    {
                        msg = "Could not create bitmap";
                    }

                    string ttl = ResLibrary.ResObj.Instance.GetString("ID_ResizeTool_ResizeFailure");
                    if (ttl == null || ttl.Length == 0)
                    {
                        ttl =  "Image Resize Failure";
                    }

                    RALVONOMessageBox.Show(msg, ttl, MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
                if (memoryAccessIn != null)
                {
                    memoryAccessIn.Dispose();
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                // On an exception the bitmap is unlocked and dropped, so the caller gets null.
                if (bmp != null)
                {
                    if (bmData != null)
                    {
                        bmp.UnlockBits(bmData);
                    }
                    bmp = null;
                }
                if (memoryAccessIn != null)
                {
                    memoryAccessIn.Dispose();
                }
            }

            if (bmp != null)
            {
                // Unlocks the bitmap so the caller can hand it to BitmapFilter.
                bmp.UnlockBits(bmData);
            }
            return bmp;
        }

        #region <-- Method Comment Header -->
        /// <summary>
        /// Copies the bitmap into a channel of the output frame.
        /// </summary>
        /// <param name="bmp">Bitmap to copy from.</param>
        /// <param name="nChannel">Channel to fill.</param>
        /// <param name="pDestFrame">Output frame.</param>
        /// <returns>True if no error.</returns>
        #endregion
        private unsafe bool CopyBitmapToImage(Bitmap bmp, int nChannel, IImage pDestFrame)
        {
            // Reverse of GetBitmapForChannel. It locks the bitmap in the format matching the
            // output's channel-0 depth and writes its samples into the given channel of the output
            // frame.
            bool noError = true;
            Rectangle FrameRectangle = pDestFrame.FrameRectangle;

            DMDimensionDescription dimX = pDestFrame.GetImageDescription().GetDimDescription(0);
            DMDimensionDescription dimY = pDestFrame.GetImageDescription().GetDimDescription(1);
            uint XWrap = (uint)dimX.MemoryIncrement.BytesInc;
            uint YWrap = (uint)dimY.MemoryIncrement.BytesInc;
            uint chanRes = (uint)pDestFrame.GetImageDescription().GetChannelDescription(0).Resolution;

            byte* ppdInMem;
            byte* ppdOutMem;
            ulong memOffset = 0;
            MemoryAccess memoryAccessOut = null;
            BitmapData bmData = null;

            try
            {
                DMImageDescription desc = pDestFrame.GetImageDescription();
                ulong sizeOfMem = desc.RequiredMemorySize - memOffset - 1;
                // Opened for writing from offset 0, using the same size rule as
                // GetBitmapForChannel.
                memoryAccessOut = pDestFrame.GetMemory(memOffset, sizeOfMem, true);
                Rectangle rec = new Rectangle(new Point(0,0), new System.Drawing.Size(FrameRectangle.Width, FrameRectangle.Height));
                int bmStride = 0;
                int bmDelta = 0;
                switch (chanRes)
                {					
                    case 8:
                    {
                        bmData = bmp.LockBits(rec, ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);
                        bmStride = bmData.Stride;
                        bmDelta = bmStride - bmData.Width;
                        break;
                    }
                    case 12:
                    case 14:
                    case 16:
                    {
                        bmData = bmp.LockBits(rec, ImageLockMode.ReadWrite, PixelFormat.Format16bppGrayScale);
                        bmStride = bmData.Stride;
                        bmDelta = bmStride - (bmData.Width * 2);
                        break;
                    }
                }

                ppdInMem = (byte*) bmData.Scan0.ToPointer();
                ppdOutMem = (byte*)memoryAccessOut.GetMemoryPtr();

                ushort tempVar = 0;

                DMChannelDescription cdIn = desc.GetChannelDescription(nChannel);
                chanRes = (uint)cdIn.Resolution;
                byte* ppdP;
                // Writing starts at the target channel's byte offset, so the other channels of the
                // output frame are not touched.
                ppdP = (byte*) (ppdOutMem + cdIn.MemoryOffset.BytesInc);

                for (uint j = (uint)FrameRectangle.Height; j > 0; j--)
                {
                    byte* ppdQ = ppdP;
                    for (uint i = (uint)FrameRectangle.Width; i > 0; i--)
                    {
                        // Samples are masked to the channel's resolution before they are stored,
                        // so 12-bit and 14-bit channels receive only their data bits.
                        if (chanRes == 8)
                        {
                            tempVar = (ushort) *(ppdInMem);
                            *(ppdQ) = (byte)tempVar;
                        }	
                        else if (chanRes == 12)
                        {
                            tempVar = (ushort) ((*((ushort*) ppdInMem)) & 0xfff);
                            *((ushort*) ppdQ) = tempVar;
                        }
                        else if (chanRes == 14)
                        {
                            tempVar = (ushort) ((*((ushort*) ppdInMem)) & 0x3fff);
                            *((ushort*) ppdQ) = tempVar;
                        }
                        else if (chanRes == 16)
                        {
                            tempVar = *((ushort*) ppdInMem);
                            *((ushort*) ppdQ) = tempVar;
                        }
                        ppdInMem += XWrap;
                        ppdQ += XWrap;
                    }
                    ppdP += YWrap;
                    // Skips the bitmap's row padding, while the image row pointer advances by the
                    // Y stride.
                    ppdInMem += bmDelta;
                }

                if (memoryAccessOut != null)
                {
                    memoryAccessOut.Dispose();
                }

            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                if (bmp != null)
                {
                    if (bmData != null)
                    {
                        bmp.UnlockBits(bmData);
                    }
                }
                if (memoryAccessOut != null)
                {
                    memoryAccessOut.Dispose();
                }
                // Any failure unlocks the bitmap, releases the memory and reports false, which
                // ends the channel loop in ProcessFrame.
                noError = false;
            }
            if (bmp != null)
                bmp.UnlockBits(bmData);

            return noError;
        }
        #endregion
    }
}
