/*
 * Writes images as minimal DICOM files by writing each header element by hand through a
 * BinaryWriter and then appending the pixel data of every frame. GetSaveImageHandler picks the
 * writer. SaveOverlay puts each frame, rendered to an RGB bitmap by CalculateBitmap, into one
 * file. SaveChannelImages writes one RGB file per channel through a channel bit mask.
 * SaveDiscreteDICOMImage writes one monochrome file per channel with the raw 8- or 16-bit samples.
 * Each writer takes frames from a FrameFilter in index order and advances the shared progress
 * value per frame, and the header group lengths are fixed sums of the element sizes written after
 * them.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

using ImageProcessing;
using ResLibrary;
using TaldeVel;

namespace ImageConversion
{
    /// <summary>
    /// Export filter producing .dcm files; the save methods read and update inherited state (bitmap
    /// converter, progress values, marker and annotation flags) as they go.
    /// </summary>
    public class DICOMExportFilter : ImageExportFilter
    {
        /// <summary>
        /// Chooses between the two non-overlay writers: true, the default, picks
        /// SaveDiscreteDICOMImage with raw samples, and false picks SaveChannelImages with rendered
        /// RGB bitmaps; it has no effect while overlay export is on.
        /// </summary>
        protected bool m_RAWImage = true;
        /// <summary>
        /// Sets only the extension and encoder fields; the output folder and image name are not set
        /// by this constructor.
        /// </summary>
        public DICOMExportFilter()
	    {
            Init();
        }

        public bool RAWImage
        {
            get { return m_RAWImage; }
            set { m_RAWImage = value; }
        }

        /// <summary>
        /// create an instance of the DICOMExportFilter
        /// </summary>
        /// <param name="outputFolder">the directory where the output files are created</param>
        /// <param name="filename">the filename of the output file</param>
        public DICOMExportFilter(string outputFolder,
            string filename)
        {
            // Runs the same setup as the parameterless constructor before the output folder and
            // base image name are stored.
            Init();
            OutputFolder = outputFolder;
            m_imageName = filename;
        }

        /// <summary>
        /// Sets the extension every writer here appends to its file names, and fills the inherited
        /// encoder fields with the TIFF codec and a single LZW compression parameter.
        /// </summary>
        protected void Init()
        {
            m_fileExtension = "dcm";

            m_imageCodecInfo = GetEncoderInfo("image/tiff");
            m_encoder = System.Drawing.Imaging.Encoder.Compression;
            m_encoderParameters = new EncoderParameters(1);
            m_encoderParameter = new EncoderParameter(m_encoder, (long)EncoderValue.CompressionLZW);
            m_encoderParameters.Param[0] = m_encoderParameter;
        }

        /// <summary>
        /// Overlay mode takes precedence over RAWImage: with m_overlayImages set, SaveOverlay is
        /// used whatever RAWImage holds; otherwise true selects raw monochrome files and false
        /// selects rendered RGB files, both written one per channel.
        /// </summary>
        protected override SaveImageHandler GetSaveImageHandler()
        {
            SaveImageHandler saveImageHandler;
            if (m_overlayImages)
            {
                saveImageHandler = new SaveImageHandler(this.SaveOverlay);
            }
            else
            {
                if (RAWImage == false)
                {
                    saveImageHandler = new SaveImageHandler(this.SaveChannelImages);
                }
                else
                {
                    saveImageHandler = new SaveImageHandler(this.SaveDiscreteDICOMImage);
                }
            }
            return saveImageHandler;
        }

        /// <summary>
        /// save each channel as a separate file 
        /// </summary>
        /// <param name="image"></param>
        /// <param name="fileName"></param>
        protected unsafe void SaveDiscreteDICOMImage(IImage image,
             string fileName,
			 int frameNumber)
        {
            DMImageDescription imageDescription = image.GetImageDescription();

            // Both flags stay cleared after this method returns, so later CalculateBitmap calls,
            // including those from the other writers, draw neither stored annotations nor markers
            // until something sets them again.
            m_useStoredAnnotations = false;
            m_useShowMarkers = false;

            // RGB images are handed whole to the inherited SaveOverlayedImage instead of being
            // split into per-channel files.
            if (imageDescription.IsRGBImage())
            {
                SaveOverlayedImage(image, fileName, frameNumber);
            }
            else
            {
                // One file per channel, named from the base name plus a two-digit channel index;
                // for example base "scan" and channel 3 give "scan_ch03.dcm".
                for (int channel = 0; channel < imageDescription.NumberOfChannels; ++channel)
                {
                    // save current channel as dicom file
                    string localFileName = string.Format("{0}_ch{1}.{2}", fileName, channel.ToString("00"), m_fileExtension);
                    // When CheckFileOverwrite returns false, that channel is skipped: nothing is
                    // written for it and no progress is added.
                    if (!CheckFileOverwrite(localFileName))
                    {
                        continue;
                    }


                    // create a dicom file:
                    FileStream oFileStream = new FileStream(localFileName, FileMode.Create, FileAccess.Write);
                    // Each channel file is written completely and closed at the end of the loop
                    // body, before the next channel's file is opened.
                    BinaryWriter outputWriter = new BinaryWriter(oFileStream);


                    // example: (0002,0000) UL 192 1 FileMetaIn
                    //      - (0002,0002) UI [1.2.840.10008.5.1.4.1.1.7] 1 MediaStorageSOPClassUID
                    //      - (0002,0003) UI [20000618090007364000] 1 MediaStorageSOPInstanceUID
                    //      - (0002,0010) UI [1.2.840.10008.1.2.1] 1 TransferSyntaxUID
                    UInt16 groupWord = 0x02;
                    UInt16 elementWord = 0;

                    // Every element is written as a two-byte group, a two-byte element number, a
                    // four-byte value length and then the value, with no value representation
                    // code, in the little-endian order BinaryWriter always uses.
                    outputWriter.Write((Int16)groupWord); // tag:  [0002,0000]
                    outputWriter.Write((Int16)elementWord);
                    UInt32 value_length = 4;           // vl:  [4]
                    outputWriter.Write((UInt32)value_length);
                    // 26 is the byte count of the rest of group 0002 written below: 4 bytes of
                    // tag, 4 bytes of length and the 18-byte value of (0002,0010); changing that
                    // element means changing this number.
                    UInt32 group_length = 26;          // value: [26]
                    outputWriter.Write((UInt32)group_length);

                    elementWord = 0x10;
                    outputWriter.Write((Int16)groupWord); // tag:  [0002,0010]
                    outputWriter.Write((Int16)elementWord);
                    value_length = 18;           // vl:  [18]
                    outputWriter.Write((UInt32)value_length);
                    // The char array is written as single bytes because BinaryWriter uses UTF-8 by
                    // default and the text is ASCII; the 18 characters match the length of 18, and
                    // the NUL makes the length even.
                    outputWriter.Write("1.2.840.10008.1.2\0".ToCharArray());


                    // example: (0028,0000) UL 68 1 ImagePixelGroup
                    //       - (0028,0002) US 1 1 SamplesPerPixel
                    //       - (0028,0004) CS [MONOCHROME2] 1 PhotometricInterpretation
                    //       - (0028,0008) IS [7] 1 NumberOfFrames
                    //       - (0028,0010) US 1 1 Rows
                    //       - (0028,0011) US 1 1 Columns
                    //       - (0028,0100) US 1 1 BitsAllocated
                    //       - (0028,0101) US 1 1 BitsStored
                    //       - (0028,0102) US 1 1 HighBit
                    //       - (0028,0103) US 1 1 PixelRepresentation
                    groupWord = 0x28;
                    outputWriter.Write((Int16)groupWord); // tag:  [0028,0000]
                    elementWord = 0;
                    outputWriter.Write((Int16)elementWord);
                    value_length = 4;           // vl:  [4]
                    outputWriter.Write((UInt32)value_length);
                    // now: calculate and write frame number
                    group_length = (UInt32)(68 + frameNumber.ToString().ToCharArray().Length);
                    // The fixed 68 is the size of the other group-0028 elements written below,
                    // each 8 bytes of tag and length plus its value: 10 for samples, 20 for the
                    // 12-character text, 8 for the frame count tag and length, and 10 each for
                    // rows, columns and bits. The frame count value adds one byte per digit, so 12
                    // frames give 70.
                    outputWriter.Write((UInt32)group_length);

                    elementWord = 0x02;
                    outputWriter.Write((Int16)groupWord); // tag:  [0028,0002]
                    outputWriter.Write((Int16)elementWord);
                    value_length = 2;           // vl:  [2]
                    outputWriter.Write((UInt32)value_length);
                    UInt16 samples_per_pixel = 1;           // value: [0x01]
                    outputWriter.Write((UInt16)samples_per_pixel);

                    elementWord = 0x04;
                    outputWriter.Write((Int16)groupWord); // tag:  [0028,0004]
                    outputWriter.Write((Int16)elementWord);
                    value_length = 12;           // vl:  [12]
                    outputWriter.Write((UInt32)value_length);
                    // The photometric text is 11 letters padded with one space to the declared
                    // length of 12, so the length stays even.
                    outputWriter.Write("MONOCHROME2 ".ToCharArray());

                    elementWord = 0x08;
                    outputWriter.Write((Int16)groupWord); // tag:  [0028,0008]
                    outputWriter.Write((Int16)elementWord);
                    // The frame count is written as decimal text, so its length is its number of
                    // characters: 7 frames give length 1 and value "7", and 120 frames give length
                    // 3.
                    value_length = (UInt32)frameNumber.ToString().ToCharArray().Length;
                    outputWriter.Write((UInt32)value_length);
                    // now: write actual frame number
                    outputWriter.Write(frameNumber.ToString().ToCharArray());

                    elementWord = 0x10;
                    outputWriter.Write((Int16)groupWord); // tag:  [0028,0010]
                    outputWriter.Write((Int16)elementWord);
                    value_length = 2;           // vl:  [2]
                    outputWriter.Write((UInt32)value_length);
                    // Rows come from dimension 1 and columns from dimension 0; the cast to UInt16
                    // keeps only the low 16 bits, so each dimension must stay at or below 65535 to
                    // be written correctly.
                    UInt16 rows = (UInt16)imageDescription.GetDimDescription(1).NumberOfElements;
                    outputWriter.Write((UInt16)rows);

                    elementWord = 0x11;
                    outputWriter.Write((Int16)groupWord); // tag:  [0028,0011]
                    outputWriter.Write((Int16)elementWord);
                    value_length = 2;           // vl:  [2]
                    outputWriter.Write((UInt32)value_length);
                    UInt16 columns = (UInt16)imageDescription.GetDimDescription(0).NumberOfElements;
                    outputWriter.Write((UInt16)columns);

                    elementWord = 0x0100;
                    outputWriter.Write((Int16)groupWord); // tag:  [0028,0100]
                    outputWriter.Write((Int16)elementWord);
                    value_length = 2;           // vl:  [2]
                    outputWriter.Write((UInt32)value_length);
                    // The bit depth comes from channel 0 and is used for every channel in the
                    // file; above 8 bits each sample takes two bytes.
                    UInt16 bits_allocated = (UInt16)(imageDescription.GetChannelDescription(0).Resolution > 8 ? 16 : 8);
                    // bits_allocated is either 8 or 16, so the sample byte count bits_allocated /
                    // 8 used below is 1 or 2.
                    outputWriter.Write((UInt16)bits_allocated);


                    // write the actual data:
                    groupWord = 0x7FE0;
                    outputWriter.Write((Int16)groupWord); // tag:  [7FE0,0000]
                    elementWord = 0;
                    outputWriter.Write((Int16)elementWord);
                    value_length = 4;           // vl:  [4]
                    outputWriter.Write((UInt32)value_length);
                    // now: calculate and write length of the whole data part for all frames
                    group_length = (UInt32)((ulong)(bits_allocated / 8) * imageDescription.GetDimDescription(0).NumberOfElements * imageDescription.GetDimDescription(1).NumberOfElements * (ulong)frameNumber + 8);
                    // The group length is the pixel data size plus 8 for the tag and length of
                    // (7FE0,0010): 16-bit 512 x 512 with 10 frames gives 2 * 512 * 512 * 10 + 8 =
                    // 5,242,888. The cast to UInt32 keeps only the low 32 bits of larger sizes.
                    outputWriter.Write((UInt32)group_length);

                    elementWord = 0x10;
                    outputWriter.Write((Int16)groupWord); // tag:  [7FE0,0010]
                    outputWriter.Write((Int16)elementWord);
                    // This length must equal the bytes the frame loop writes, which holds while
                    // every frame has the image's width, height and channel 0 resolution.
                    value_length = (UInt32)((ulong)(bits_allocated / 8) * imageDescription.GetDimDescription(0).NumberOfElements * imageDescription.GetDimDescription(1).NumberOfElements * (ulong)frameNumber);
                    outputWriter.Write((UInt32)value_length);



                    // frameNumber is used as the count of frames: frames 0 to frameNumber - 1 are
                    // pulled from the filter in order, and the data lengths above already assume
                    // exactly that many.
                    FrameFilter frameFilter = new FrameFilter();
                    frameFilter.InputImage = image;

                    for (int frame = 0; frame < frameNumber; frame++)
                    {
                        // aquire next frame of image
                        IImage currentFilterImage = frameFilter.GetFrame(frame);

                        // get channel data:
                        DMImageDescription localImageDescription = currentFilterImage.GetImageDescription();
                        // A copy of the frame description with all channels removed receives only
                        // the requested channel, so the sub image built from it covers that single
                        // channel.
                        DMImageDescription imageDescriptionWithOneChannel = (DMImageDescription)localImageDescription.Clone();
                        imageDescriptionWithOneChannel.RemoveAllChannelDescriptions();
                        // now request the channel:
                        DMChannelDescription channel_ = localImageDescription.GetChannelDescription(channel);
                        // move new channel to zero-offset position
                        ulong offset = channel_.MemoryOffset.BytesInc;
                        // The channel's byte offset is taken out of its description and passed to
                        // GetSubImage as the start instead, so the channel begins at offset zero
                        // inside the sub image.
                        channel_.MemoryOffset.BytesInc = 0;
                        imageDescriptionWithOneChannel.AddChannelDescription(channel_, false);    // use now this channel for subimage generation
                        // request subimage:
                        SubImage subImage = currentFilterImage.GetSubImage(offset, imageDescriptionWithOneChannel);

                        // get access to the subimage data:
                        MemoryAccess memoryAccessSubImage;
                        memoryAccessSubImage = subImage.GetMemory(false);

                        // now: write the data in outputWriter:
                        uint max = (uint)(localImageDescription.GetDimDescription(0).NumberOfElements * localImageDescription.GetDimDescription(1).NumberOfElements);
                        // max counts bytes, not pixels: width times height, doubled when channel 0
                        // holds more than 8 bits; for example 640 x 480 at 12 bits gives 614,400.
                        if (localImageDescription.GetChannelDescription(0).Resolution > 8) max *= 2;

                        byte* data = (byte*)memoryAccessSubImage.GetMemoryPtr();
                        // Each sample is read through the x and y memory increments, as the
                        // channels may lie interleaved per pixel.
                        ulong incX = localImageDescription.GetDimDescription(0).MemoryIncrement.BytesInc;
                        ulong incY = localImageDescription.GetDimDescription(1).MemoryIncrement.BytesInc;
                        uint width = (uint)localImageDescription.GetDimDescription(0).NumberOfElements;
                        uint sampleBytes = (uint)(bits_allocated / 8);
                        for (uint index = 0; index < max; ++index)
                        {
                            uint pixel = index / sampleBytes;
                            // Each output byte is found by splitting its index into pixel and byte
                            // within the sample: with width 4 and 2-byte samples, index 9 is pixel
                            // 4, which is row 1, column 0, byte 1, read at incY + 1. Bytes keep
                            // their memory order within a sample.
                            outputWriter.Write(data[(pixel / width) * incY + (pixel % width) * incX + index % sampleBytes]);
                        }

                        // update progress bar
                        m_ManagedProgress += m_ManagedProgressStep / imageDescription.NumberOfChannels;
                        ((SoftwarePatterns.ISubjectEntry)m_progressDisplay).Set((int)(m_ManagedProgress * 100.0 + 0.5) / 100.0);
                        // Each frame adds one channel's share of the step, so after all channel
                        // files and frames the progress has grown by the step times frameNumber;
                        // the Set call passes the value rounded to two decimals, for example 0.456
                        // becomes 0.46.
                        SoftwarePatterns.SubjectManager.Update();
                    }

                    // close file:
                    outputWriter.Flush();
                    // The writer is flushed before its stream is closed so no written bytes are
                    // left in the writer.
                    oFileStream.Close();
                }
            }
        }

        /// <summary>
        /// Renders the converter's current input into m_bitmap and draws the optional overlays on
        /// it. frameNumber here is the frame index, as both callers pass their loop counter, and it
        /// is used only to look up the frame's time; callers read m_bitmap right after this
        /// returns.
        /// </summary>
        void CalculateBitmap(int frameNumber, IImage image)
        {
            // The bitmap comes from the converter whose InputImage the caller has just set, and it
            // replaces m_bitmap even when it is null.
            m_bitmap = m_bitmapConverter.GetBitmapKillBuffer();
            if (m_bitmap != null)
            {
                if (m_useStoredAnnotations)
                {
                    using (Graphics graphics = Graphics.FromImage(m_bitmap))
                    {
                        // graphics must be drawn in reverse order
                        for (int index = m_roiGraphics.Count - 1; index >= 0; index--)
                        {
                            // Each object is drawn in its own try block, so a failing one is
                            // traced and the remaining objects are still drawn.
                            try
                            {
                                // Every entry in m_roiGraphics must be a GraphicsObjectBase; any
                                // other entry throws on the cast and is caught and traced like a
                                // drawing failure.
                                Quantification.GraphicsObjects.GraphicsObjectBase graphicsObject = (Quantification.GraphicsObjects.GraphicsObjectBase)m_roiGraphics[index];
                                graphicsObject.Draw(graphics);
                            }
                            catch (Exception Ex)
                            {
                                SoftwarePatterns.DebugTracer ErrorTracer = new SoftwarePatterns.DebugTracer();
                                ErrorTracer.Write(Ex);
                                ErrorTracer.Trace();
                            }
                        }
                    }
                }

                if (m_useShowMarkers)
                {
                    try
                    {
                        // m_imageTimes is indexed as if it holds one time per channel for each
                        // frame, taking the channel-0 entry: with 3 channels, frame 2 uses entry
                        // 6.
                        int offset = frameNumber * image.GetImageDescription().NumberOfChannels;
                        if (offset < m_imageTimes.Count)
                        {
                            m_exportMarkerEntries.ImageTime = (DateTime)m_imageTimes[offset];
                        }
                        else
                        {
                            // Frames beyond the stored times get DateTime.MinValue instead of
                            // throwing.
                            m_exportMarkerEntries.ImageTime = DateTime.MinValue;
                        }
                        m_exportMarkerEntries.DrawToBitmap(m_bitmap);
                    }
                    catch (Exception Ex)
                    {
                        SoftwarePatterns.DebugTracer ErrorTracer = new SoftwarePatterns.DebugTracer();
                        ErrorTracer.Write(Ex);
                        ErrorTracer.Trace();
                    }
                }

            }
            else
            {
                // When no bitmap is returned, only the resource message is shown; no overlay is
                // drawn and m_bitmap stays null.
                VelmeTro.GUI.RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ImageExportFilter_MsgBox_ToLarge"));
            }

        }

        /// <summary>
        /// Writes all channels of each frame into one RGB file: the bitmap converter renders each
        /// frame, CalculateBitmap adds annotations and markers as the current flags allow, and the
        /// locked 24-bit bitmap is copied out at 3 bytes per pixel.
        /// </summary>
        protected unsafe void SaveOverlay(IImage image,
                    string fileName,
				    int frameNumber)
        {
            DMImageDescription imageDescription = image.GetImageDescription();

            // Unlike the per-channel writers, the name gets only the extension, with no channel
            // suffix.
            fileName = fileName + "." + m_fileExtension;
            // If CheckFileOverwrite returns false, nothing is written and no progress is added.
            if (!CheckFileOverwrite(fileName))
            {
                return;
            }

            // create a dicom file:
            FileStream oFileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            BinaryWriter outputWriter = new BinaryWriter(oFileStream);


            // example: (0002,0000) UL 192 1 FileMetaIn
            //      - (0002,0002) UI [1.2.840.10008.5.1.4.1.1.7] 1 MediaStorageSOPClassUID
            //      - (0002,0003) UI [20000618090007364000] 1 MediaStorageSOPInstanceUID
            //      - (0002,0010) UI [1.2.840.10008.1.2.1] 1 TransferSyntaxUID
            UInt16 groupWord = 0x02;
            UInt16 elementWord = 0;

            outputWriter.Write((Int16)groupWord); // tag:  [0002,0000]
            outputWriter.Write((Int16)elementWord);
            UInt32 value_length = 4;           // vl:  [4]
            outputWriter.Write((UInt32)value_length);
            UInt32 group_length = 26;          // value: [26]
            outputWriter.Write((UInt32)group_length);

            elementWord = 0x10;
            outputWriter.Write((Int16)groupWord); // tag:  [0002,0010]
            outputWriter.Write((Int16)elementWord);
            value_length = 18;           // vl:  [18]
            outputWriter.Write((UInt32)value_length);
            outputWriter.Write("1.2.840.10008.1.2\0".ToCharArray());


            // example: (0028,0000) UL 68 1 ImagePixelGroup
            //       - (0028,0002) US 1 1 SamplesPerPixel
            //       - (0028,0004) CS [MONOCHROME2] 1 PhotometricInterpretation
            //       - (0028,0008) IS [7] 1 NumberOfFrames
            //       - (0028,0010) US 1 1 Rows
            //       - (0028,0011) US 1 1 Columns
            //       - (0028,0100) US 1 1 BitsAllocated
            //       - (0028,0101) US 1 1 BitsStored
            //       - (0028,0102) US 1 1 HighBit
            //       - (0028,0103) US 1 1 PixelRepresentation
            groupWord = 0x28;
            outputWriter.Write((Int16)groupWord); // tag:  [0028,0000]
            elementWord = 0;
            outputWriter.Write((Int16)elementWord);
            value_length = 4;           // vl:  [4]
            outputWriter.Write((UInt32)value_length);
            // now: calculate and write frame number ("RGB " is 8 bytes shorter than "MONOCHROME2 ")
            group_length = (UInt32)(60 + frameNumber.ToString().ToCharArray().Length);
            // 60 is the size of the group-0028 elements below without the frame count value: 10
            // for samples, 12 for the 4-character text, 8 for the frame count tag and length, and
            // 10 each for rows, columns and bits; 7 frames give 61.
            outputWriter.Write((UInt32)group_length);

            elementWord = 0x02;
            outputWriter.Write((Int16)groupWord); // tag:  [0028,0002]
            outputWriter.Write((Int16)elementWord);
            value_length = 2;           // vl:  [2]
            outputWriter.Write((UInt32)value_length);
            // Three samples per pixel, with the text "RGB " padded by a space to the even length 4
            // below.
            UInt16 samples_per_pixel = 3;           // value: [0x03]
            outputWriter.Write((UInt16)samples_per_pixel);

            elementWord = 0x04;
            outputWriter.Write((Int16)groupWord); // tag:  [0028,0004]
            outputWriter.Write((Int16)elementWord);
            value_length = 4;           // vl:  [4]
            outputWriter.Write((UInt32)value_length);
            outputWriter.Write("RGB ".ToCharArray());

            elementWord = 0x08;
            outputWriter.Write((Int16)groupWord); // tag:  [0028,0008]
            outputWriter.Write((Int16)elementWord);
            value_length = (UInt32)frameNumber.ToString().ToCharArray().Length;
            outputWriter.Write((UInt32)value_length);
            // now: write actual frame number
            outputWriter.Write(frameNumber.ToString().ToCharArray());

            elementWord = 0x10;
            outputWriter.Write((Int16)groupWord); // tag:  [0028,0010]
            outputWriter.Write((Int16)elementWord);
            value_length = 2;           // vl:  [2]
            outputWriter.Write((UInt32)value_length);
            UInt16 rows = (UInt16)imageDescription.GetDimDescription(1).NumberOfElements;
            outputWriter.Write((UInt16)rows);

            elementWord = 0x11;
            outputWriter.Write((Int16)groupWord); // tag:  [0028,0011]
            outputWriter.Write((Int16)elementWord);
            value_length = 2;           // vl:  [2]
            outputWriter.Write((UInt32)value_length);
            UInt16 columns = (UInt16)imageDescription.GetDimDescription(0).NumberOfElements;
            outputWriter.Write((UInt16)columns);

            elementWord = 0x0100;
            outputWriter.Write((Int16)groupWord); // tag:  [0028,0100]
            outputWriter.Write((Int16)elementWord);
            value_length = 2;           // vl:  [2]
            outputWriter.Write((UInt32)value_length);
            // now: calculate image bits allocation (RGB: 3x8Bit, ...)
            UInt16 bits_allocated = (UInt16)8;
            // Eight bits are declared for each of the three samples, matching the 24-bit bitmap
            // copied below.
            outputWriter.Write((UInt16)bits_allocated);


            // write the actual data:
            groupWord = 0x7FE0;
            outputWriter.Write((Int16)groupWord); // tag:  [7FE0,0000]
            elementWord = 0;
            outputWriter.Write((Int16)elementWord);
            value_length = 4;           // vl:  [4]
            outputWriter.Write((UInt32)value_length);
            // now: calculate and write length of the whole data part for all frames
            group_length = (UInt32)(3 * imageDescription.GetDimDescription(0).NumberOfElements * imageDescription.GetDimDescription(1).NumberOfElements * (ulong)frameNumber + 8);
            // Three bytes per pixel: a 100 x 50 image with 4 frames gives 3 * 100 * 50 * 4 + 8 =
            // 60,008.
            outputWriter.Write((UInt32)group_length);

            elementWord = 0x10;
            outputWriter.Write((Int16)groupWord); // tag:  [7FE0,0010]
            outputWriter.Write((Int16)elementWord);
            value_length = (UInt32)(3 * imageDescription.GetDimDescription(0).NumberOfElements * imageDescription.GetDimDescription(1).NumberOfElements * (ulong)frameNumber);
            outputWriter.Write((UInt32)value_length);



            // The written data matches the lengths above only if every rendered bitmap has the
            // image's width and height.
            FrameFilter frameFilter = new FrameFilter();
            frameFilter.InputImage = image;

            // InputImage must be set before CalculateBitmap, since CalculateBitmap takes its
            // bitmap from whatever the converter currently holds.
            for (int frame = 0; frame < frameNumber; frame++)
            {
                // aquire next frame of image
                m_bitmapConverter.InputImage = frameFilter.GetFrame(frame);
                // now: write the data in outputWriter:
                CalculateBitmap(frame, m_bitmapConverter.InputImage);

                // Counts 3 bytes per pixel; each row is read from its stride offset, since 24-bit
                // rows are padded to 4 bytes.
                uint max = (uint)(imageDescription.GetDimDescription(0).NumberOfElements * imageDescription.GetDimDescription(1).NumberOfElements);
                // max is the byte count of one frame's pixel data, taken from the image
                // description, while the row walk below uses the bitmap's own width and stride.
                max *= 3;

                // lock bitmap for faster access:
                Rectangle rect = new Rectangle(0, 0, m_bitmap.Width, m_bitmap.Height);
                // Format24bppRgb keeps each pixel in memory as blue, green, red, so reading
                // offsets 2, 1 and 0 writes red, green and blue; the pointer taken below is valid
                // until UnlockBits.
                BitmapData bmData = m_bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);

                byte* data = (byte*)(void*)bmData.Scan0;
                // rowBytes is the packed width of a row in bytes, which differs from Stride when
                // rows are padded.
                uint rowBytes = (uint)bmData.Width * 3;
                for (uint index = 0; index < max; index += 3)
                {
                    // index counts packed bytes and is mapped onto the padded layout: with width
                    // 5, rowBytes is 15 and stride 16, so index 15 maps to byte 16, the first
                    // pixel of row 1.
                    uint pixel = (index / rowBytes) * (uint)bmData.Stride + index % rowBytes;
                    // DICOM file format: RGB(reversed/inverse)
                    outputWriter.Write(*(data + pixel + 2));
                    outputWriter.Write(*(data + pixel + 1));
                    outputWriter.Write(*(data + pixel + 0));
                }
                // The bits are unlocked once per frame, before the next frame's bitmap is fetched.
                m_bitmap.UnlockBits(bmData);

                // update progress bar
                m_ManagedProgress += m_ManagedProgressStep;
                ((SoftwarePatterns.ISubjectEntry)m_progressDisplay).Set((int)(m_ManagedProgress * 100.0 + 0.5) / 100.0);
                // Each frame here adds the full progress step, not a per-channel share, because
                // one file holds all channels.
                SoftwarePatterns.SubjectManager.Update();
            }

            // close file:
            outputWriter.Flush();
            oFileStream.Close();
        }

        /// <summary>
        /// Writes one RGB file per channel: the bitmap converter is limited to that channel by a
        /// bit mask, and each frame is rendered and copied out as in SaveOverlay, with annotations
        /// and markers drawn as the current flags allow.
        /// </summary>
        protected unsafe void SaveChannelImages(IImage image,
            string fileName,
			int frameNumber)
        {
            DMImageDescription imageDescription = image.GetImageDescription();

            // RGB images are passed whole to SaveOverlayedImage, as in SaveDiscreteDICOMImage.
            if (imageDescription.IsRGBImage())
            {
                SaveOverlayedImage(image, fileName, frameNumber);
            }
            else
            {
                int imageDimension = imageDescription.NumberOfChannels;
                for (int channel = 0; channel < imageDimension; ++channel)
                {
                    // save current channel as dicom file
                    string localFileName = string.Format("{0}_ch{1}.{2}", fileName, channel.ToString("00"), m_fileExtension);
                    // A skipped channel writes no file and adds no progress; the next channel is
                    // still processed.
                    if (!CheckFileOverwrite(localFileName))
                    {
                        continue;
                    }


                    // create a dicom file:
                    FileStream oFileStream = new FileStream(localFileName, FileMode.Create, FileAccess.Write);
                    BinaryWriter outputWriter = new BinaryWriter(oFileStream);


                    // example: (0002,0000) UL 192 1 FileMetaIn
                    //      - (0002,0002) UI [1.2.840.10008.5.1.4.1.1.7] 1 MediaStorageSOPClassUID
                    //      - (0002,0003) UI [20000618090007364000] 1 MediaStorageSOPInstanceUID
                    //      - (0002,0010) UI [1.2.840.10008.1.2.1] 1 TransferSyntaxUID
                    UInt16 groupWord = 0x02;
                    UInt16 elementWord = 0;

                    outputWriter.Write((Int16)groupWord); // tag:  [0002,0000]
                    outputWriter.Write((Int16)elementWord);
                    UInt32 value_length = 4;           // vl:  [4]
                    outputWriter.Write((UInt32)value_length);
                    UInt32 group_length = 26;          // value: [26]
                    outputWriter.Write((UInt32)group_length);

                    elementWord = 0x10;
                    outputWriter.Write((Int16)groupWord); // tag:  [0002,0010]
                    outputWriter.Write((Int16)elementWord);
                    value_length = 18;           // vl:  [18]
                    outputWriter.Write((UInt32)value_length);
                    outputWriter.Write("1.2.840.10008.1.2\0".ToCharArray());


                    // example: (0028,0000) UL 68 1 ImagePixelGroup
                    //       - (0028,0002) US 1 1 SamplesPerPixel
                    //       - (0028,0004) CS [MONOCHROME2] 1 PhotometricInterpretation
                    //       - (0028,0008) IS [7] 1 NumberOfFrames
                    //       - (0028,0010) US 1 1 Rows
                    //       - (0028,0011) US 1 1 Columns
                    //       - (0028,0100) US 1 1 BitsAllocated
                    //       - (0028,0101) US 1 1 BitsStored
                    //       - (0028,0102) US 1 1 HighBit
                    //       - (0028,0103) US 1 1 PixelRepresentation
                    groupWord = 0x28;
                    outputWriter.Write((Int16)groupWord); // tag:  [0028,0000]
                    elementWord = 0;
                    outputWriter.Write((Int16)elementWord);
                    value_length = 4;           // vl:  [4]
                    outputWriter.Write((UInt32)value_length);
                    // now: calculate and write frame number ("RGB " is 8 bytes shorter than "MONOCHROME2 ")
                    group_length = (UInt32)(60 + frameNumber.ToString().ToCharArray().Length);
                    // The header sizes are the same as in SaveOverlay, 60 plus one byte per
                    // frame-count digit, since each channel file is also declared RGB.
                    outputWriter.Write((UInt32)group_length);

                    elementWord = 0x02;
                    outputWriter.Write((Int16)groupWord); // tag:  [0028,0002]
                    outputWriter.Write((Int16)elementWord);
                    value_length = 2;           // vl:  [2]
                    outputWriter.Write((UInt32)value_length);
                    // Although one channel is written, the file declares three 8-bit samples per
                    // pixel because that channel's rendered bitmap is copied as RGB.
                    UInt16 samples_per_pixel = 3;           // value: [0x03]
                    outputWriter.Write((UInt16)samples_per_pixel);

                    elementWord = 0x04;
                    outputWriter.Write((Int16)groupWord); // tag:  [0028,0004]
                    outputWriter.Write((Int16)elementWord);
                    value_length = 4;           // vl:  [4]
                    outputWriter.Write((UInt32)value_length);
                    outputWriter.Write("RGB ".ToCharArray());

                    elementWord = 0x08;
                    outputWriter.Write((Int16)groupWord); // tag:  [0028,0008]
                    outputWriter.Write((Int16)elementWord);
                    value_length = (UInt32)frameNumber.ToString().ToCharArray().Length;
                    outputWriter.Write((UInt32)value_length);
                    // now: write actual frame number
                    outputWriter.Write(frameNumber.ToString().ToCharArray());

                    elementWord = 0x10;
                    outputWriter.Write((Int16)groupWord); // tag:  [0028,0010]
                    outputWriter.Write((Int16)elementWord);
                    value_length = 2;           // vl:  [2]
                    outputWriter.Write((UInt32)value_length);
                    UInt16 rows = (UInt16)imageDescription.GetDimDescription(1).NumberOfElements;
                    outputWriter.Write((UInt16)rows);

                    elementWord = 0x11;
                    outputWriter.Write((Int16)groupWord); // tag:  [0028,0011]
                    outputWriter.Write((Int16)elementWord);
                    value_length = 2;           // vl:  [2]
                    outputWriter.Write((UInt32)value_length);
                    UInt16 columns = (UInt16)imageDescription.GetDimDescription(0).NumberOfElements;
                    outputWriter.Write((UInt16)columns);

                    elementWord = 0x0100;
                    outputWriter.Write((Int16)groupWord); // tag:  [0028,0100]
                    outputWriter.Write((Int16)elementWord);
                    value_length = 2;           // vl:  [2]
                    outputWriter.Write((UInt32)value_length);
                    // now: calculate image bits allocation (RGB: 3x8Bit, ...)
                    UInt16 bits_allocated = (UInt16)8;
                    outputWriter.Write((UInt16)bits_allocated);


                    // write the actual data:
                    groupWord = 0x7FE0;
                    outputWriter.Write((Int16)groupWord); // tag:  [7FE0,0000]
                    elementWord = 0;
                    outputWriter.Write((Int16)elementWord);
                    value_length = 4;           // vl:  [4]
                    outputWriter.Write((UInt32)value_length);
                    // now: calculate and write length of the whole data part for all frames
                    group_length = (UInt32)(3 * imageDescription.GetDimDescription(0).NumberOfElements * imageDescription.GetDimDescription(1).NumberOfElements * (ulong)frameNumber + 8);
                    // Three bytes per pixel for each frame, as in SaveOverlay; the total covers
                    // this channel's file only.
                    outputWriter.Write((UInt32)group_length);

                    elementWord = 0x10;
                    outputWriter.Write((Int16)groupWord); // tag:  [7FE0,0010]
                    outputWriter.Write((Int16)elementWord);
                    value_length = (UInt32)(3 * imageDescription.GetDimDescription(0).NumberOfElements * imageDescription.GetDimDescription(1).NumberOfElements * (ulong)frameNumber);
                    outputWriter.Write((UInt32)value_length);



                    // now: get bitmaps:
                    BitmapFilter.ParameterSet bitmapParameterSet = new BitmapFilter.ParameterSet();
                    // Bit n of the mask selects channel n, so channel 2 gives 0x4; the shift is
                    // done on an int, so only channels 0 to 31 get distinct bits.
                    bitmapParameterSet.ChannelBitMask = (uint)(1 << channel);
                    // A new parameter set is assigned for each channel before its frames are
                    // rendered, and it remains on the converter after this method returns.
                    m_bitmapConverter.Parameters = bitmapParameterSet;

                    // A new frame filter for each channel restarts the frame walk at frame 0 for
                    // every file.
                    FrameFilter frameFilter = new FrameFilter();
                    frameFilter.InputImage = image;

                    for (int frame = 0; frame < frameNumber; frame++)
                    {
                        // aquire next frame of image
                        m_bitmapConverter.InputImage = frameFilter.GetFrame(frame);
                        // now: write the data in outputWriter:
                        CalculateBitmap(frame, m_bitmapConverter.InputImage);

                        // As in SaveOverlay, max comes from the image description and must agree
                        // with the rendered bitmap's size.
                        uint max = (uint)(imageDescription.GetDimDescription(0).NumberOfElements * imageDescription.GetDimDescription(1).NumberOfElements);
                        max *= 3;

                        // lock bitmap for faster access:
                        Rectangle rect = new Rectangle(0, 0, m_bitmap.Width, m_bitmap.Height);
                        BitmapData bmData = m_bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);

                        byte* data = (byte*)(void*)bmData.Scan0;
                        uint rowBytes = (uint)bmData.Width * 3;
                        for (uint index = 0; index < max; index += 3)
                        {
                            // Same padded-row mapping as in SaveOverlay: with width 3, rowBytes is
                            // 9 and stride 12, so index 9 maps to byte 12.
                            uint pixel = (index / rowBytes) * (uint)bmData.Stride + index % rowBytes;
                            // DICOM file format: RGB(reversed/inverse)
                            outputWriter.Write(*(data + pixel + 2));
                            outputWriter.Write(*(data + pixel + 1));
                            outputWriter.Write(*(data + pixel + 0));
                        }
                        m_bitmap.UnlockBits(bmData);

                        // update progress bar
                        m_ManagedProgress += m_ManagedProgressStep / imageDescription.NumberOfChannels;
                        ((SoftwarePatterns.ISubjectEntry)m_progressDisplay).Set((int)(m_ManagedProgress * 100.0 + 0.5) / 100.0);
                        // Each channel file adds its share of the step per frame, so all channel
                        // files together add the full step per frame.
                        SoftwarePatterns.SubjectManager.Update();
                    }

                    // close file:
                    outputWriter.Flush();
                    // The file is closed here, before the next channel's file is opened.
                    oFileStream.Close();
                }
            }
        }
    }
}
