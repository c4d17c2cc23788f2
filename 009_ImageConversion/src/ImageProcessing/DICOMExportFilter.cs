using System;
using System.IO;
using System.Drawing;
using System.Text;
using SoftwarePatterns;
using TaldeVel;

namespace ImageProcessing
{
	/// <summary>
	/// Writes image series as DICOM files; the base class picks the writer through
	/// GetSaveImageHandler and supplies the overwrite check, bitmap converter and progress fields
	/// used here.
	/// </summary>
	public class DICOMExportFilter : ImageExportFilter
	{
		public bool RAWImage
		{
			get{ return m_RAWImage; }
			set{ m_RAWImage = value; }
		}
		/// <summary>
		/// Only affects handler choice: true selects the grey per-channel writer, false selects the
		/// rendered per-channel colour writer; overlay mode takes precedence over both.
		/// </summary>
		protected bool	  m_RAWImage = true; // true for raw images, false for JPEG compression

		public DICOMExportFilter()
			: base()
		{
			Init();
		}

		public DICOMExportFilter(string outputFolder, string filename)
			: this()
		{
			OutputFolder = outputFolder;
			m_imageName = filename;
		}

		protected void Init()
		{
			// Appended after a dot to every output name, so "scan" becomes "scan.dcm" or
			// "scan_ch00.dcm".
			m_fileExtension     = "dcm";
			// Get an ImageCodecInfo object that represents the TIFF image codec.
			m_imageCodecInfo = ImageExportFilter.GetEncoderInfo("image/tiff");
			// The TIFF codec and compression parameter are set up here but none of the DICOM
			// writers in this class encode through them.
			m_encoder        = System.Drawing.Imaging.Encoder.Compression;

			// Create an EncoderParameters object.
			// An EncoderParameters object has an array of EncoderParameter
			// objects. In this case, there is only one
			// EncoderParameter object in the array.
			m_encoderParameters = new System.Drawing.Imaging.EncoderParameters(1);

			m_encoderParameter = new System.Drawing.Imaging.EncoderParameter(m_encoder, 2L);
			m_encoderParameters.Param[0] = m_encoderParameter;
		}

		protected override SaveImageHandler GetSaveImageHandler()
		{
			
			// Overlay mode wins over RAWImage, so a merged colour file is written even when raw
			// export is requested.
			if(m_overlayImages)
			{
				return new SaveImageHandler(this.SaveOverlay);
			}
			else if(!RAWImage)
			{
				return new SaveImageHandler(this.SaveChannelImages);
			}
			return new SaveImageHandler(this.SaveDiscreteDICOMImage);
		}

		/// <summary>
		/// Writes one file per channel holding all frames as grey samples; frameNumber is the frame
		/// count, not an index.
		/// </summary>
		unsafe protected void SaveDiscreteDICOMImage(IImage image, string fileName, int frameNumber)
		{
			DMImageDescription description		= image.GetImageDescription();

			// Raw samples carry no drawn content, so annotations and markers are switched off; the
			// flags stay off for later exports that use this instance.
			m_useStoredAnnotations = false;
			m_useShowMarkers       = false;

			// RGB input cannot go out as grey samples, so the merged image export is used instead
			// and no channel files are written.
			if(description.IsRGBImage())
			{
				// in DICOM terms there is an RGB image => fall back to a simple image export of all channels merged together
				SaveOverlayedImage(image, fileName, frameNumber);
				return;
			}
			
			// there are uint16 images
			// a DICOM file can only contain a single channel / frame inside
			// => create one DICOM file per channel
			for(int channelCounter = 0; channelCounter<description.NumberOfChannels; ++channelCounter)
			{
				// Two-digit channel suffix keeps names ordered, e.g. "scan" with channel 3 gives
				// "scan_ch03.dcm"; from channel 100 on the suffix grows to three digits.
				string filenameDICOM = string.Format("{0}_ch{1}.{2}", fileName, channelCounter.ToString("00"), m_fileExtension);

				// A false result skips that channel only; the remaining channels are still
				// offered.
				if(this.CheckFileOverwrite(filenameDICOM))
				{
					// open the new DICOM file
					FileStream fileStream  =  new FileStream(filenameDICOM, FileMode.Create, FileAccess.Write);
					BinaryWriter bw        =  new BinaryWriter(fileStream);
					
					// DICOM Header
					//Preliminaries
					bw.Write((short)0x0002);         			// Group Number 
					bw.Write((short)0x0000);         			// Element Number, = 0000 3210h
					uint uilongVal  =  4;            			// This is specifically specified. 
					// Each element is written as group, element, 4-byte length, then value, so the
					// length must match the byte count written after it or readers lose their
					// place.
					bw.Write(uilongVal); 				
					uilongVal = 26;  
					bw.Write(uilongVal);             			// Lengthofgrouplength, 16
					
					bw.Write((short)0x0002);         			// Correct groupnumber, = 0000 0211h
					bw.Write((short)0x0010);         			// Correct groupnumber  
					uilongVal = 18;				
					bw.Write(uilongVal);             			// Lengthofvalue
					// BinaryWriter writes these 18 chars as 18 single bytes, matching the length
					// of 18 written just before.
					bw.Write("1.2.840.10008.1.2\0".ToCharArray());	// TransferSyntax
					
					//Actualcontent
					//Photometric Interpretation; [Monochrome2].null-terminatedstring, padded with null to match the even-length
					bw.Write((short)0x0028);         			// Group Number 
					bw.Write((short)0x0000);        			// Element Number  
					uilongVal = 4;               				// This is specifically specified. 
					bw.Write(uilongVal);			
					// Group length grows with the digit count of the frame count, e.g. 12 frames
					// add 2 to give 70.
					bw.Write((uint)(68+frameNumber.ToString().ToCharArray().Length));		// Total Length
							
					bw.Write((short)0x0028);         			// Group Number 
					bw.Write((short)0x0002);       				// Element Number  =0000 2004h 
					uilongVal = 2;               				// This is specifically specified. 
					bw.Write(uilongVal);		
					// Samples per pixel: 1 for grey; the colour writers write 3.
					bw.Write((ushort)(1));
					
					bw.Write((short)0x0028);         			// Group Number 
					bw.Write((short)0x0004);        			// Element Number
					uilongVal = 12;
					bw.Write(uilongVal);
					// The trailing space pads the value to the even length of 12 bytes.
					bw.Write("MONOCHROME2 ".ToCharArray());
					
					bw.Write((short)0x0028);       // Group Number 
					bw.Write((short)0x0008);       // Element Number
					// The frame count is stored as decimal text, so its length is its digit count,
					// e.g. 120 frames give length 3.
					uilongVal = (uint)(frameNumber.ToString().ToCharArray().Length);
					bw.Write(uilongVal);
					bw.Write(frameNumber.ToString().ToCharArray());
					
					// matrix dimensions
					// Element Number   = 0010,2110 -> y
					// Element Number   = 0010,2111 -> x
					bw.Write((short)0x0028);              	//Group Number 
					bw.Write((short)0x0010);              	//Element Number
					uilongVal = 2;                       
					bw.Write(uilongVal);
					// Rows and columns are stored as 16-bit values, so sizes above 65535 are
					// truncated by the cast.
					bw.Write((ushort)(description.GetDimDescription(Dimensions.DimY).NumberOfElements));  
	
					bw.Write((short)0x0028);              	//Group Number 
					bw.Write((short)0x0011);              	//Element Number
					uilongVal = 2;                       
					bw.Write(uilongVal);
					bw.Write((ushort)(description.GetDimDescription(Dimensions.DimX).NumberOfElements)); 
					
					bw.Write((short)0x0028);              	//Group Number 
					bw.Write((short)0x0100);              	//Element Number
					uilongVal = 2;                       
					bw.Write(uilongVal);
					// Bit depth comes from channel 0 and is applied to every channel file.
					bw.Write((ushort)(description.GetChannelDescription(0).Resolution > 8 ? 16 : 8)); 

					bw.Write((short)0x7fe0);         			// Group Number 
					bw.Write((short)0x0000);         			// Element Number  
					uilongVal = 4;				
					bw.Write(uilongVal);			
					// Sample bytes times frames plus 8, e.g. 512x512 at 12 bits over 10 frames gives
					// 5242888.
					uint bytesPerSample = (uint)(description.GetChannelDescription(0).Resolution > 8 ? 2 : 1);
					bw.Write((uint)(bytesPerSample * description.GetDimDescription(Dimensions.DimX).NumberOfElements * 
									description.GetDimDescription(Dimensions.DimY).NumberOfElements * 
								  	frameNumber + 8)); 	
					
					bw.Write((short)0x7fe0);         			// Group Number
					bw.Write((short)0x0010);         			// Element Number
					uilongVal = (uint) (bytesPerSample * description.GetDimDescription(Dimensions.DimX).NumberOfElements * 
											description.GetDimDescription(Dimensions.DimY).NumberOfElements * 
											frameNumber);	
					bw.Write(uilongVal);

					FrameFilter frameFilter = new FrameFilter();
					frameFilter.InputImage = image;

					// write the selected channel data
					for(int frameNo = 0; frameNo < frameNumber; ++frameNo)
					{
						IImage subImage = frameFilter.GetFrame(frameNo);
						DMImageDescription imageDescriptionCopy = subImage.GetImageDescription();

						DMImageDescription descriptionMinChannel = (DMImageDescription)imageDescriptionCopy.Clone();
						descriptionMinChannel.RemoveAllChannelDescriptions();
                        
						DMChannelDescription channelDescription = imageDescriptionCopy.GetChannelDescription(channelCounter);
                        
						// store the channel offset
						ulong uiOffsetTmp = channelDescription.MemoryOffset.BytesInc;
						// The offset is kept in uiOffsetTmp and zeroed so the single-channel
						// description starts at the sub image's base; this changes the copied
						// description, so later frames read it again from their own frame.
						channelDescription.MemoryOffset.BytesInc = 0;	// reset the memory offset
						// create a sub image that contains the channel only
						descriptionMinChannel.AddChannelDescription(channelDescription, false);

						// get the channel image
						SubImage channelImage = subImage.GetSubImage(uiOffsetTmp, descriptionMinChannel);

						MemoryAccess imageMemory = channelImage.GetMemory(false);

						// get a memory pointer
						uint uiMemorySize = (uint)(imageDescriptionCopy.GetDimDescription(Dimensions.DimX).NumberOfElements * 
												   imageDescriptionCopy.GetDimDescription(Dimensions.DimY).NumberOfElements);

						// multiplicate that memory size again, when there are 16-bit channels
						if(imageDescriptionCopy.GetChannelDescription(0).Resolution>8)
						{
							// Above 8 bits each sample takes two bytes, e.g. 512x512 at 12 bits
							// copies 524288 bytes per frame.
							uiMemorySize *= 2;
						}

						byte* pImageMemory = (byte *)imageMemory.GetMemoryPtr();
						ulong incX = imageDescriptionCopy.GetDimDescription(Dimensions.DimX).MemoryIncrement.BytesInc;
						ulong incY = imageDescriptionCopy.GetDimDescription(Dimensions.DimY).MemoryIncrement.BytesInc;
						uint width = (uint)imageDescriptionCopy.GetDimDescription(Dimensions.DimX).NumberOfElements;

						for(uint ui = 0; ui < uiMemorySize; ++ui)
						{
							// Copied byte by byte through the x and y memory increments, as the
							// channels may lie interleaved per pixel; multi-byte samples keep the
							// host byte order.
							uint px = ui / bytesPerSample;
							bw.Write(pImageMemory[(px / width) * incY + (px % width) * incX + ui % bytesPerSample]);
						}

						// update the status bar progress
						m_ManagedProgress += m_ManagedProgressStep/(double)(description.NumberOfChannels);
						((ISubjectEntry)m_progressDisplay).Set((int)(m_ManagedProgress * 100 + 0.5) / 100.0);
						SubjectManager.Update();
					}

					// Streams are closed only on success; an exception before this leaves the file
					// open.
					bw.Flush();
					fileStream.Close();
				}
			}
		}

		/// <summary>
		/// Renders the converter's current input into m_bitmap, then draws stored annotations and
		/// time markers on it when their flags are set.
		/// </summary>
		private void CalculateBitmap(int frameNumber, IImage image)
		{
			// get the graphics conversion
			m_bitmap = m_bitmapConverter.GetBitmapKillBuffer();
			// A null bitmap means the image was too large to render; the message is shown and
			// m_bitmap stays null for the caller.
			if(null != m_bitmap)
			{
				// draw global ROIs to the image
				if(m_useStoredAnnotations)
				{
					using(Graphics gr = Graphics.FromImage(m_bitmap))
					{
						// Annotations are drawn last to first; a failing one is traced and skipped
						// so the rest still draw.
						for(int counterROIs=m_roiGraphics.Count-1; counterROIs>=0; --counterROIs)
						{
							try {
								Quantification.GraphicsObjects.GraphicsObjectBase graphicsObject = (Quantification.GraphicsObjects.GraphicsObjectBase)m_roiGraphics[counterROIs];
								graphicsObject.Draw(gr);
							}
							catch(Exception ex)
							{
								DebugTracer tracer = new DebugTracer();
								tracer.Write(ex);
								tracer.Trace();
							}
						}
					}
				}

				// draw the ExportMarkerEntry objects to the image
				if(m_useShowMarkers)
				{
					try{
						// Image times are kept per channel image, so frame 5 of a 3-channel series
						// reads entry 15.
						int imageTimeIndex = frameNumber*image.GetImageDescription().NumberOfChannels;

						if(imageTimeIndex<m_imageTimes.Count)
						{
							m_exportMarkerEntries.ImageTime = (DateTime)m_imageTimes[imageTimeIndex];
						}
						else
						{
							// With no recorded time the marker gets DateTime.MinValue.
							m_exportMarkerEntries.ImageTime = DateTime.MinValue;
						}

						m_exportMarkerEntries.DrawToBitmap(m_bitmap);
					}
					catch(Exception ex)
					{
						DebugTracer tracer = new DebugTracer();
						tracer.Write(ex);
						tracer.Trace();
					}
				}
			}
			else
			{
				VelmeTro.GUI.RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_ImageExportFilter_MsgBox_ToLarge"));
			}
		}

		
		/// <summary>
		/// Writes one colour file with every frame rendered as a merged overlay with annotations
		/// and markers.
		/// </summary>
		unsafe protected void SaveOverlay(IImage image, string fileName, int frameNumber)
		{
			DMImageDescription description		= image.GetImageDescription();

			fileName = fileName + "." + m_fileExtension;

			if(false == CheckFileOverwrite(fileName))
			{
				return;
			}

			// open the new DICOM file
			FileStream fileStream  =  new FileStream(fileName, FileMode.Create, FileAccess.Write);
			BinaryWriter bw        =  new BinaryWriter(fileStream);
					
			//DICOM Header
			//Preliminaries
			bw.Write((short)0x0002);         			// Group Number 
			bw.Write((short)0x0000);         			// Element Number, = 0000 3210h
			uint    uilongVal   =  4;            		// This is specifically specified. 
			bw.Write(uilongVal); 				
			uilongVal   =  26;  
			bw.Write(uilongVal);             			// Lengthofgrouplength, 16
					
			bw.Write((short)0x0002);         			// Correct groupnumber, = 0000 0211h
			bw.Write((short)0x0010);         			// Correct groupnumber  
			uilongVal   = 18;				
			bw.Write(uilongVal);             			// Lengthofvalue
			bw.Write("1.2.840.10008.1.2\0".ToCharArray());	// TransferSyntax
					
			//Actualcontent
			//Photometric Interpretation; [Monochrome2].null-terminatedstring, padded with null to match the even-length
			bw.Write((short)0x0028);         			// Group Number 
			bw.Write((short)0x0000);        			// Element Number  
			uilongVal = 4;               				// This is specifically specified. 
			bw.Write(uilongVal);			
			bw.Write((uint)(60+frameNumber.ToString().ToCharArray().Length));		// Total Length
							
			bw.Write((short)0x0028);         			// Group Number 
			bw.Write((short)0x0002);       				// Element Number  =0000 2004h 
			uilongVal = 2;               				// This is specifically specified. 
			bw.Write(uilongVal);		
			// Three samples per pixel for RGB.
			bw.Write((ushort)(3));
					
			bw.Write((short)0x0028);        			// Group Number 
			bw.Write((short)0x0004);        			// Element Number
			uilongVal = 4;
			bw.Write(uilongVal);
			// "RGB " is padded with a space to the even length of 4 bytes.
			bw.Write("RGB ".ToCharArray());
					
			bw.Write((short)0x0028);       // Group Number 
			bw.Write((short)0x0008);       // Element Number
			uilongVal = (uint)(frameNumber.ToString().ToCharArray().Length);
			bw.Write(uilongVal);
			bw.Write(frameNumber.ToString().ToCharArray());
					
			// matrix dimensions
			// Element Number   = 0010,2110 -> y
			// Element Number   = 0010,2111 -> x
			bw.Write((short)0x0028);                	//Group Number 
			bw.Write((short)0x0010);                	//Element Number
			uilongVal = 2;                       
			bw.Write(uilongVal);
			bw.Write((ushort)(description.GetDimDescription(Dimensions.DimY).NumberOfElements));  
	
			bw.Write((short)0x0028);                	//Group Number 
			bw.Write((short)0x0011);                	//Element Number
			uilongVal = 2;                       
			bw.Write(uilongVal);
			bw.Write((ushort)(description.GetDimDescription(Dimensions.DimX).NumberOfElements)); 
					
			bw.Write((short)0x0028);                	//Group Number 
			bw.Write((short)0x0100);                	//Element Number
			uilongVal = 2;                       
			bw.Write(uilongVal);
			// Rendered bitmaps always carry 8 bits per colour sample.
			bw.Write((ushort)(8)); 

			bw.Write((short)0x7fe0);         		 	// Group Number 
			bw.Write((short)0x0000);         			// Element Number  
			uilongVal = 4;				
			bw.Write(uilongVal);			
			bw.Write((uint)(3 * description.GetDimDescription(Dimensions.DimX).NumberOfElements * 
							description.GetDimDescription(Dimensions.DimY).NumberOfElements * 
							frameNumber + 8)); 	
					
			bw.Write((short)0x7fe0);         			// Group Number
			bw.Write((short)0x0010);         			// Element Number
			uilongVal = (uint) (3 * description.GetDimDescription(Dimensions.DimX).NumberOfElements * 
									description.GetDimDescription(Dimensions.DimY).NumberOfElements * 
									frameNumber);	
			bw.Write(uilongVal);

			FrameFilter frameFilter = new FrameFilter();
			frameFilter.InputImage = image;

			// write the selected channel data
			for(int frameNo = 0; frameNo < frameNumber; frameNo++)
			{
				// create bitmap from frame
				m_bitmapConverter.InputImage = frameFilter.GetFrame(frameNo);
				// Sets m_bitmap for this frame; it stays null when the image is too large to render.
				this.CalculateBitmap(frameNo, m_bitmapConverter.InputImage);
				if(null == m_bitmap)
				{
					bw.Flush();
					fileStream.Close();
					return;
				}

				// get the image size
				uint uiMemorySize  =  (uint)(description.GetDimDescription(Dimensions.DimX).NumberOfElements*
											 description.GetDimDescription(Dimensions.DimY).NumberOfElements);

				// multiplicate that memory size again
				uiMemorySize *= 3;	// RGB

				Rectangle srcRect = new Rectangle(0, 0, m_bitmap.Width, m_bitmap.Height);
				// 24bpp locked rows are padded to 4 bytes, so each row is read from its stride
				// offset.
				System.Drawing.Imaging.BitmapData srcData = m_bitmap.LockBits(srcRect, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

				// get first byte of graphics object
				byte *pImageMemory = (byte *)srcData.Scan0;

				uint rowBytes = (uint)srcData.Width * 3;
				for(uint ui = 0; ui < uiMemorySize; ui+=3)
				{
					// GDI+ keeps 24bpp pixels as B,G,R in memory, so writing px+2, px+1, px yields
					// R,G,B order in the file.
					uint px = (ui / rowBytes) * (uint)srcData.Stride + ui % rowBytes;
					bw.Write(pImageMemory[px+2]);	// write B,G,R
					bw.Write(pImageMemory[px+1]);
					bw.Write(pImageMemory[px]);
				}
				m_bitmap.UnlockBits(srcData);

				// update the status bar progress
				m_ManagedProgress += m_ManagedProgressStep;
				((ISubjectEntry)m_progressDisplay).Set((int)(m_ManagedProgress * 100 + 0.5) / 100.0);
				SubjectManager.Update();
			}
			bw.Flush();
			fileStream.Close();
		}

		/// <summary>
		/// Writes one rendered colour file per channel, each channel selected through the
		/// converter's channel bit mask.
		/// </summary>
		unsafe protected void SaveChannelImages(IImage image, string fileName, int frameNumber)
		{
			DMImageDescription description		= image.GetImageDescription();

			// Same fallback as the grey writer: RGB input becomes a single merged export.
			if(description.IsRGBImage())
			{
				// in DICOM terms there is an RGB image => fall back to a simple image export of all channels merged together
				SaveOverlayedImage(image, fileName, frameNumber);
				return;
			}

			// there are uint16 images
			// filter those channel images the user wants to export
			int numberOfChannels = description.NumberOfChannels;
			for(int channelCounter = 0; channelCounter<numberOfChannels; ++channelCounter)
			{
				string filenameDICOM = string.Format("{0}_ch{1}.{2}", fileName, channelCounter.ToString("00"), m_fileExtension);

				if(this.CheckFileOverwrite(filenameDICOM))
				{
					// open the new DICOM file
					FileStream fileStream  =  new FileStream(filenameDICOM, FileMode.Create, FileAccess.Write);
					BinaryWriter bw        =  new BinaryWriter(fileStream);
					
					// ---> Start: [DICOM Header] <----------------------------------------------- //
					// Preliminaries:
					bw.Write((short)0x0002);         			// Group Number 
					bw.Write((short)0x0000);         			// Element Number, = 0000 3210h
					uint uilongVal        =  4;            		// This is specifically specified. 
					bw.Write(uilongVal); 				
					uilongVal             =  26;  
					bw.Write(uilongVal);             			// Lengthofgrouplength, 16
					
					bw.Write((short)0x0002);         			// Correct groupnumber, = 0000 0211h
					bw.Write((short)0x0010);         			// Correct groupnumber  
					uilongVal             = 18;				
					bw.Write(uilongVal);             			// Lengthofvalue
					bw.Write("1.2.840.10008.1.2\0".ToCharArray());	// TransferSyntax
					
					// Actualcontent
					// Photometric Interpretation; [Monochrome2].null-terminatedstring, padded with null to match the even-length
					bw.Write((short)0x0028);         			// Group Number 
					bw.Write((short)0x0000);        			// Element Number  
					uilongVal             =  4;               	// This is specifically specified. 
					bw.Write(uilongVal);			
					bw.Write((uint)(60+frameNumber.ToString().ToCharArray().Length));		// Total Length
							
					bw.Write((short)0x0028);         			// Group Number 
					bw.Write((short)0x0002);       				// Element Number  =0000 2004h 
					uilongVal             =  2;               	// This is specifically specified. 
					bw.Write(uilongVal);		
					bw.Write((ushort)(3));
					
					bw.Write((short)0x0028);        			// Group Number 
					bw.Write((short)0x0004);        			// Element Number
					uilongVal             =  4;
					bw.Write(uilongVal);
					bw.Write("RGB ".ToCharArray());
					
					bw.Write((short)0x0028);       // Group Number 
					bw.Write((short)0x0008);       // Element Number
					uilongVal             =  (uint)(frameNumber.ToString().ToCharArray().Length);
					bw.Write(uilongVal);
					bw.Write(frameNumber.ToString().ToCharArray());
					
					// matrix dimensions
					// Element Number   = 0010,2110 -> y
					// Element Number   = 0010,2111 -> x
					bw.Write((short)0x0028);                	// Group Number 
					bw.Write((short)0x0010);                	// Element Number
					uilongVal             =  2;                       
					bw.Write(uilongVal);
					bw.Write((ushort)(description.GetDimDescription(Dimensions.DimY).NumberOfElements));  
	
					bw.Write((short)0x0028);                	// Group Number 
					bw.Write((short)0x0011);                	// Element Number
					uilongVal             =  2;                       
					bw.Write(uilongVal);
					bw.Write((ushort)(description.GetDimDescription(Dimensions.DimX).NumberOfElements)); 
					
					bw.Write((short)0x0028);                	// Group Number 
					bw.Write((short)0x0100);                	// Element Number
					uilongVal             =  2;                       
					bw.Write(uilongVal);
					bw.Write((ushort)(8)); 

					bw.Write((short)0x7fe0);         			// Group Number 
					bw.Write((short)0x0000);         			// Element Number  
					uilongVal             =  4;				
					bw.Write(uilongVal);			
					bw.Write((uint)(3 * description.GetDimDescription(Dimensions.DimX).NumberOfElements * 
									description.GetDimDescription(Dimensions.DimY).NumberOfElements * 
									frameNumber + 8)); 	
					
					bw.Write((short)0x7fe0);         			// Group Number
					bw.Write((short)0x0010);         			// Element Number
					uilongVal             = (uint) (3 * description.GetDimDescription(Dimensions.DimX).NumberOfElements * 
											description.GetDimDescription(Dimensions.DimY).NumberOfElements * 
											frameNumber);	
					bw.Write(uilongVal);
					// <----------------------------------------------- End: [DICOM Header] ---> //

					// create a channel bit mask
					BitmapFilter.ParameterSet newParams = new BitmapFilter.ParameterSet();
					// One bit per channel index, e.g. channel 2 gives mask 4; a shift count is
					// taken modulo 32, so channel 32 maps back onto bit 0.
					newParams.ChannelBitMask = 1u << channelCounter;
					// The mask stays set on the shared converter after this method returns.
					m_bitmapConverter.Parameters = newParams;
					FrameFilter frameFilter = new FrameFilter();
					frameFilter.InputImage = image;

					// write the selected channel data
					for(int frameNo = 0; frameNo < frameNumber; frameNo++)
					{
						// create the bitmap
						m_bitmapConverter.InputImage = frameFilter.GetFrame(frameNo);
						CalculateBitmap(frameNo, m_bitmapConverter.InputImage);

						// get the image size
						uint uiMemorySize  =  (uint)(description.GetDimDescription(Dimensions.DimX).NumberOfElements*
													 description.GetDimDescription(Dimensions.DimY).NumberOfElements);

						// multiplicate that memory size again
						uiMemorySize *= 3;	// RGB

						// get first byte of graphics memory
						Rectangle srcRect = new Rectangle(0, 0, m_bitmap.Width, m_bitmap.Height);
						System.Drawing.Imaging.BitmapData srcData = m_bitmap.LockBits(srcRect, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
						byte *pImageMemory = (byte *)srcData.Scan0;

						uint rowBytes = (uint)srcData.Width * 3;
						for(uint ui = 0; ui < uiMemorySize; ui+=3)
						{
							uint px = (ui / rowBytes) * (uint)srcData.Stride + ui % rowBytes;
							bw.Write(pImageMemory[px+2]);	// write B,G,R
							bw.Write(pImageMemory[px+1]);
							bw.Write(pImageMemory[px]);
						}

						m_bitmap.UnlockBits(srcData);
						// update the status bar progress
						m_ManagedProgress += m_ManagedProgressStep/(double)(numberOfChannels);
						((ISubjectEntry)m_progressDisplay).Set((int)(m_ManagedProgress * 100 + 0.5) / 100.0);
						SubjectManager.Update();
					}

					bw.Flush();
					fileStream.Close();
				}
			}
		}
	}
}
