using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.Drawing;
using VelmeTro.GUI;

using CommonDataStructures.ROIs;
using CommonDataStructures.Attachments;

using SoftwarePatterns;
using TaldeVel;
using ImageProcessing;

namespace ImageConversion
{
	/// <summary>
	/// Crop tool.
	/// </summary>
	public class CropTool
	{
        public CropTool(ITSubjectEntry<double> progressEntry)
        {
            this.ParamSet = new ParameterSet();
            m_Progress = progressEntry;
		}

        public class ParameterSet : ICloneable
        {
            /// <summary>
            /// which channels to use, must be one for each channel
            /// </summary>
            public bool[] UseChannel = new bool[0];
            /// <summary>
            /// current positions of all dimensions
            /// </summary>
            public uint[] CurrentPos = new uint[0];
            /// <summary>
            /// start of all dimensions
            /// </summary>
            public ulong[] StartDim = new ulong[0];
            /// <summary>
            /// end of all dimensions
            /// </summary>
            public ulong[] StopDim = new ulong[0];
            /// <summary>
            /// every-step of all dimensions
            /// </summary>
            public ulong[] EveryDim = new ulong[0];
            /// <summary>
            /// use every n-th step of the dimensions
            /// </summary>
            public bool[] UseEveryDim = new bool[0];
            /// <summary>
            /// the viewer shows the colours of an RGB image as channels of their own; UseChannel
            /// then holds one entry per colour
            /// </summary>
            public bool SplitRGB = false;

            public object Clone()
            {
                ParameterSet v = new ParameterSet();
                if (this.UseChannel != null)
                {
                    v.UseChannel = new bool[this.UseChannel.Length];
                    for (int i = 0; i < this.UseChannel.Length; i++)
                        v.UseChannel[i] = this.UseChannel[i];
                }
                if (this.CurrentPos != null)
                {
                    v.CurrentPos = new uint[this.CurrentPos.Length];
                    for (int i = 0; i < this.CurrentPos.Length; i++)
                        v.CurrentPos[i] = this.CurrentPos[i];
                }
                if (this.StartDim != null)
                {
                    v.StartDim = new ulong[this.StartDim.Length];
                    v.StopDim = new ulong[this.StopDim.Length];
                    v.EveryDim = new ulong[this.EveryDim.Length];
                    v.UseEveryDim = new bool[this.UseEveryDim.Length];
                    for (int i = 0; i < this.StartDim.Length; i++)
                    {
                        v.StartDim[i] = this.StartDim[i];
                        v.StopDim[i] = this.StopDim[i];
                        v.EveryDim[i] = this.EveryDim[i];
                        v.UseEveryDim[i] = this.UseEveryDim[i];
                    }
                }
                v.SplitRGB = this.SplitRGB;
                return v;
            }            
		}

		/// <summary>
		/// The parameter set
		/// </summary>
        public ParameterSet ParamSet;

		private ITSubjectEntry<double> m_Progress = null;

		private DMImage m_InputImage;
		private DMImage m_OutputImage = null;
		private DMImageDescription m_InputDescription;
		private DMImageDescription m_OutputDescription;
		private bool m_StopExecution = false;
		private double m_OldCentreX = 0, m_OldCentreY = 0, m_NewCentreX, m_NewCentreY;
		private double m_OldOriginX = 0, m_OldOriginY = 0, m_NewOriginX, m_NewOriginY;
		private double m_OldLengthX = 0.0, m_OldLengthY = 0.0, m_NewLengthX = 0.0, m_NewLengthY = 0.0;

		#region members for crop functionality
		// for loop boundaries as arrays because of variable number of dimensions
		private ulong [] m_Start = null;			
		private ulong [] m_End = null;		
		private bool [] m_UseEvery = null;	
		private ulong [] m_Every = null;	
		#endregion

		/// <summary>
		/// Makes a working copy of the input image cropped to 
		/// the setting of the crop parameters.
		/// </summary>
		/// <returns></returns>
		public DMImage GetOutputImage()
		{
			DMImage ret = null;
			ulong textureSize = 1;

			m_InputDescription = m_InputImage.GetImageDescription();
			
			// clone for output image
			m_OutputDescription = (DMImageDescription)m_InputDescription.Clone();

			SetUpDimensions(); // set start, end, every for all DV dimensions

			if (VerifyImage()) // check for valid ROI
			{
				try
				{
					// remove all description
					m_OutputDescription.RemoveAllChannelDescriptions();
					m_OutputDescription.RemoveAllDimDescriptions();

					// generate new description
					uint noOutputChannels = 0;
					ulong outplanesize = 0;
					ulong planesize = 0;
					for (int ch = 0; ch < m_InputDescription.NumberOfChannels; ch++)
						if (ParamSet.UseChannel[ch])
							noOutputChannels++;

					// for only one channel
					uint firstRealDimension = 2; // assume image with xy dimension, no channel
					if ((noOutputChannels > 1) && (m_InputDescription.NumberOfDimensions > 2))
						firstRealDimension = GetDimOrder(m_InputDescription); // true order of first real dimension (could be channel)

					// add new dimensions one by one so add new channels etc.
					int newChannelNo = m_OutputDescription.NumberOfChannels;

					bool channelDimFound = false;
					for (int i = 0; i < m_InputDescription.NumberOfDimensions; i++)
					{
						DMDimensionDescription d = m_InputDescription.GetDimDescription(i);
						if (i == 0)
						{
							textureSize = d.MemoryIncrement.BytesInc; // pixel size
							m_OldOriginX = d.Origin;
							m_OldCentreX = d.Origin  + d.Length / 2;
							m_OldLengthX = d.Length;
						}
						if (i == 1)
						{
							m_OldOriginY = d.Origin;
							m_OldCentreY = d.Origin + d.Length / 2;
							m_OldLengthY = d.Length;
						}

						// StartDim and StopDim are 1-based and shifted to 0-based in
						// SetUpDimensions, so the element count is inclusive. With End below Start
						// the unsigned subtraction wraps to a huge count.
						ulong noElements = (m_End[i] - m_Start[i]) + 1;
						if (m_UseEvery[i])
						{
							// now calculate the new size including the every step
							ulong remainder = noElements% m_Every[i];
							noElements /= m_Every[i];
							if (remainder > 0)
								noElements++;
						}

						// X and Y are always kept even with one element. Higher dimensions that
						// shrink to a single element are dropped from the output.
						if ((noElements > 1) || (i < 2))
						{
							// clone dim desc and set new dims
							DMDimensionDescription newDim = (DMDimensionDescription)d.Clone();
							newDim.NumberOfElements = noElements;
							double smallDist = 0;
							double dist = 0;
							if (d.NumberOfElements > 1)
							{
								// Spacing between neighbouring elements. A length of 9 over 10
								// elements gives 1.0, and every 3 gives a step of 3.0. A
								// single-element input gets spacing 0.
								smallDist = d.Length / (d.NumberOfElements - 1);
								dist = smallDist * (m_UseEvery[i] ? m_Every[i] : 1);
							}
							newDim.Length = dist * (newDim.NumberOfElements - 1);
							// A single remaining element would otherwise get length 0, so it keeps
							// one step instead.
							if (newDim.NumberOfElements == 1)
								newDim.Length = dist;
							// set physical start of output dimension according approach physical coordinates
							newDim.Origin = d.GetPhysicalValueOfElement(m_Start[i]);
							if (i == 0)
							{
								m_NewCentreX = newDim.Origin + (newDim.Length / 2.0);
								m_NewOriginX = newDim.Origin;
								m_NewLengthX = newDim.Length;
							}
							if (i == 1)
							{
								m_NewCentreY = newDim.Origin + (newDim.Length / 2.0);
								m_NewOriginY = newDim.Origin;
								m_NewLengthY = newDim.Length;
							}
							// is this still the real channel dimension order?
							if (i == firstRealDimension)
							{
								// no, but is it channel or texture
								newDim.MemoryIncrement.BytesInc = (uint)(textureSize * noOutputChannels);
								outplanesize = textureSize;
								// Later dimensions must step over every interleaved channel, so
								// the running stride grows by the channel count before this
								// dimension's element count is applied.
								textureSize *= noOutputChannels;
								channelDimFound = true;
							}
							else
							{
								newDim.MemoryIncrement.BytesInc = textureSize;
								if (i < firstRealDimension)
									outplanesize = textureSize * noElements;
							}
							textureSize *= noElements;
							m_OutputDescription.AddDimDescription(newDim, true);
						}
						else
						{
							// If the channel position falls on a dropped dimension, the channel
							// interleave moves to the next dimension that is kept.
							if (i == firstRealDimension) // channel must be there
								firstRealDimension++; // skip this dimension, added to channel
						}
					}

					// No interleave was found, so the channels are stored as separate planes one
					// after another. Each plane is the full size of one channel.
					if (!channelDimFound)
					{
						outplanesize = textureSize;
						textureSize *= noOutputChannels;
					}

					for (int ch = 0; ch < m_InputDescription.NumberOfChannels; ch++)
					{
						if (ParamSet.UseChannel[ch])
						{
							DMChannelDescription c = (DMChannelDescription)m_InputDescription.GetChannelDescription(ch).Clone();
							// Each kept channel starts one output plane after the previous one. A
							// plane is a single pixel when interleaved, or a whole channel image
							// otherwise.
							c.MemoryOffset.BytesInc = planesize;
							m_OutputDescription.AddChannelDescription(c, true);
							planesize += outplanesize;
						}
					}

					// create a new DM image
					ret = DMImage.CreateNewImage("CropTemp", "", m_OutputDescription, textureSize, 0);

					// first copy attachments into the new image to preserve the time stamp
					m_InputImage.CopyAttachmentsTo(ret);

					ret.RemoveAttachment("DoNotEvaluate", "LAS AF");

					ConvertAnnotations(ret);

					CreateOutputImage(ret);
					if (m_StopExecution)
						ret = null;
				}
				catch (Exception ex)
				{
					string strLog = ex.Message;
					throw ex;
				}
			}
			else
			{
				
				string messageBoxText = "The region of interest is not valid";
				string messageBoxCaption = "Crop Tool";

				try
				{
					messageBoxText = ResLibrary.ResObj.Instance.GetString("ID_CropTool_InvalidROI");
					messageBoxCaption = ResLibrary.ResObj.Instance.GetString("ID_Process_CropTool");
				}
				catch (Exception)
				{
					if (messageBoxText == null)
						messageBoxText = "The region of interest is not valid";
					if (messageBoxCaption == null)
						messageBoxCaption = "Crop Tool";
				}
				RALVONOMessageBox.Show(messageBoxText, messageBoxCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
			}
			return ret;
		}

		/// <summary>
		/// Crops the input image as GetOutputImage does and keeps the result in OutputImage.
		/// </summary>
		public void GenerateOutputData()
		{
			m_OutputImage = GetOutputImage();
		}

		/// <summary>
		/// The image made by the last GenerateOutputData; null when the region was not valid.
		/// </summary>
		public DMImage OutputImage
		{
			get { return m_OutputImage; }
		}

        /// <summary>
		/// Access to the input image
		/// </summary>
		
        public DMImage InputImage
        {
            get
            {
                return m_InputImage;
            }
            set
            {
                m_InputImage = value;
            }
        }

		/// <summary>
		/// Set the stop execution flag;
		/// </summary> 
		/// 
		public bool StopExecution
		{
			set { m_StopExecution = value; }
		}
		/// <summary>
		/// Helps when cloning annotatins/ROIs
		/// </summary>
		/// 
		private SingleROI Clone(object value)
		{
			if (value is AnnotationShapeROI)
			{
				AnnotationShapeROI s =  value as AnnotationShapeROI;
				return s.Clone() as AnnotationShapeROI;
			}
			else if (value is AnnotationROI)
			{
				AnnotationROI s = value as AnnotationROI;
				return s.Clone() as AnnotationROI;
			}
			else if (value is SingleROI)
			{
				SingleROI s = value as SingleROI;
				return s.Clone() as SingleROI;
			}
			return null;
		}
		private void ConvertAnnotations( DMImage image)
		{
			AnnotationsAttachment att = new AnnotationsAttachment();
			AnnotationsAttachment newAtt = new AnnotationsAttachment();
			
			ArrayList newAnnotations = new ArrayList();
			newAtt.AnnotationArray = newAnnotations;

			image.GetAttachment(att);

			// The X shift adds the change in centre to the change in origin. The Y shift subtracts
			// the origin change, so the Y axis runs the other way. Annotation positions are moved
			// back by these amounts.
			double diffX = m_NewCentreX - m_OldCentreX + m_NewOriginX - m_OldOriginX;
			double diffY = m_NewCentreY - m_OldCentreY - m_NewOriginY + m_OldOriginY;
			
			#region convert ROIs origin (in physical units). This depends on the crop themselfes.

			try
			{
				if(att.AnnotationArray != null)
				{
					foreach(Object ann in att.AnnotationArray)
					{
						// Entries that are not SingleROI give null here, which throws and is
						// rethrown below.
						SingleROI roi = Clone(ann);
						PointF r = new PointF();
						r.X = roi.Transformation.Translation.X - (float) diffX;
						r.Y = roi.Transformation.Translation.Y - (float) diffY;

						ROITransformation transformation = new ROITransformation();
						transformation.Rotation = roi.Transformation.Rotation;
						transformation.Translation = r;
						transformation.Scaling.XScale = roi.Transformation.Scaling.XScale;
						transformation.Scaling.YScale = roi.Transformation.Scaling.YScale;
						roi.Transformation = transformation;

						newAtt.AnnotationArray.Add(roi);
						roi.Name =""; // fix bug need to set empty name
					}
				}
			}
			catch(Exception ex)
			{
				string strLog = ex.Message;
				throw ex;
			}
			#endregion convert ROIs origin (in physical units). This depends on the crop themselfes.

			#region try reset annotations, to use in version 2
			try
			{
				// Old annotations are removed before the shifted set is stored. A failure here
				// only shows a message, and the crop goes on.
				image.RemoveAttachment("Annotations", "LAS AF");
				image.SetAttachment(newAtt, true);
			}
			catch(Exception e)
			{
				string strLog = e.Message;
				strLog = ResLibrary.ResObj.Instance.GetString("ID_CropTool_AnnFailed");
				if(null != strLog && 0 < strLog.Length)
                    RALVONOMessageBox.Show(strLog);
				else
                    RALVONOMessageBox.Show("Failed to copy annotations to cropped image");
			}
			#endregion try reset annotations, to use in version 2
		}

		/// <summary>
		/// A HelperFunction: This function is used to notify SubjectEntry and SubjectManager of the progress of the operation.
		/// </summary>
		private void Progress(double dProgress)
		{
			m_Progress.Set( dProgress );
			SubjectManager.Update();
		}

		/// <summary>
		/// Helper function: the dimension order in Openlab is 
		/// c,x,y,z,t which is not necessarily the true memory order.
		/// The function gets true memory order of first 'actual' dimension.
		/// </summary>
		private UInt32 GetDimOrder(DMImageDescription inputDesc)
		{
			UInt64 textureSize = 0;
			UInt32 minDimId = 0;
			UInt32 firstRealDimensionOrder = 2;
			
			DMDimensionDescription d = m_InputDescription.GetDimDescription(0);
			if ((d.DimID == EDimIdentifier.X) || (d.DimID == EDimIdentifier.Y))
			{
				textureSize = d.NumberOfElements * d.MemoryIncrement.BytesInc;
				minDimId = 1;
			}
			d = m_InputDescription.GetDimDescription(1);
			if ((d.DimID == EDimIdentifier.X) || (d.DimID == EDimIdentifier.Y))
			{
				textureSize = d.NumberOfElements * d.MemoryIncrement.BytesInc;
				minDimId++;
			}
			// The search starts past the X and Y dimensions found at index 0 or 1. The first
			// dimension whose stride equals the previous block times the channel count is where
			// the channels sit in memory.
			for (int i = (int)minDimId; i < m_InputDescription.NumberOfDimensions; i++)
			{
				d = m_InputDescription.GetDimDescription(i);
				if (d.MemoryIncrement.BytesInc == (textureSize * (ulong)m_InputDescription.NumberOfChannels))
				{
					firstRealDimensionOrder = (uint)i;
					break;
				}
				textureSize = d.NumberOfElements * d.MemoryIncrement.BytesInc;
			}

			return firstRealDimensionOrder;
		}

		/// <summary>
		/// Helper function: Setting up all vars for start, stop etc.
		/// according to the parameter set in ParamSet.
		/// </summary>
		private void SetUpDimensions()
		{
			int noDim = m_InputDescription.NumberOfDimensions;

			// setup loop variables for only required dimensions
			m_Start = new ulong[noDim];
			m_End = new ulong[noDim];
			m_UseEvery = new bool[noDim];
			m_Every = new ulong[noDim];

			for (int i = 0; i < noDim; i++)
			{
				// generate loop variables
				m_Start[i] = ParamSet.StartDim[i] - 1;
				m_End[i] = ParamSet.StopDim[i] - 1;
				
				m_UseEvery[i] = ParamSet.UseEveryDim[i];
				m_Every[i] = ParamSet.EveryDim[i];
			}
		}

		/// <summary>
		/// Create the output image.
		/// </summary>
		private void CreateOutputImage(DMImage imOut)
		{
			// A stop request from an earlier run is cleared so each run starts fresh.
			m_StopExecution = false;

			// Called again only for its side effect of clamping the end indices to the image size.
			VerifyImage();

			try
			{
				long imageCount = 1;

				IImage inFrame = null, outFrame = null;
				FrameFilter srcProcess = null, destProcess = null;

				double process = 0.0;
				double processStep = 0.0;

				uint pixRes;
				pixRes = m_InputDescription.GetChannelDescription(0).Resolution;
				if (m_InputDescription.NumberOfDimensions > 2)
				{
					srcProcess = new FrameFilter();

					srcProcess.InputImage = m_InputImage;
					imageCount = srcProcess.GetFrameCount();
					process = 0;
					processStep = 1.0 / imageCount;
					Progress(process);
				}
				else
				{
					inFrame = m_InputImage;
				}

				if (m_OutputDescription.NumberOfDimensions > 2)
				{
					destProcess = new FrameFilter();
					destProcess.InputImage = imOut;
					destProcess.GetFrameCount();
				}
				else
				{
					outFrame = imOut;
				}

				long imOutFrame = 0;
				ulong imageChannelChange = 1;
				// for images with secnd dim Lambda and c is none
				if (m_InputDescription.NumberOfChannels > 1
					&& (m_InputDescription.GetChannelDescription(1).MemoryOffset.BytesInc > m_InputDescription.GetDimDescription(1).MemoryIncrement.BytesInc))
				{
					imageChannelChange = (ulong)m_InputDescription.NumberOfChannels;
				}

				ArrayList timeStampList = m_InputImage.GetTimeStampList();

				ArrayList resultTimeStampList = new ArrayList();
				// Time stamps are copied only as far as they exist. A mismatch is traced but the
				// crop still runs.
				bool timeStamps = imageCount * (long) imageChannelChange == timeStampList.Count;
				if(!timeStamps)
					DebugSystem.Trace("Process->Crop: TimeStamps do not match image.");

				for (long nFrame = 0; nFrame < imageCount && !m_StopExecution; nFrame++)
				{
					// first check if frame is required in output by checking every, start, end
					// this works for the dimensions beyond x y dimensions
					bool bFrameInOutput = IsFrameRequiredInOutput(nFrame);
					
					if (bFrameInOutput)
					{
						if (srcProcess != null)
						{
							inFrame = srcProcess.GetFrame(nFrame);
							for(int channel = 0; channel < (int) imageChannelChange; channel++)
							{
								// With one time stamp per frame, channel 0 is always taken.
								// Otherwise only the stamps of selected channels are kept.
								if (ParamSet.UseChannel[channel] || imageChannelChange == 1)
								{
									int temp = (int) imageChannelChange * (int) nFrame + channel;
									if(temp < timeStampList.Count)
										resultTimeStampList.Add(timeStampList[temp]);
								}
							}

						}
						if (destProcess != null)
						{
							outFrame = destProcess.GetFrame(imOutFrame);
						}

						ProcessFrame(inFrame, outFrame, pixRes);
						imOutFrame++;
					}

					process += processStep;
					Progress(process);
				}
				if(m_StopExecution)
				{
					// On cancel the partly filled image is deleted and GetOutputImage
					// returns null.
					imOut.Delete();
					imOut = null;
				}
				else
				{
					// fix time stamps
					imOut.SetTimeStampList(resultTimeStampList);
				}
				Progress(1.0);

			}
			catch (Exception e)
			{
				string exMsg = e.Message;
				DebugSystem.Trace(exMsg);
				throw;
			}
		}
		
		/// <summary>
		/// Helper function: check if the ith frame (not channel) is required in the output image
		/// </summary>
		private bool IsFrameRequiredInOutput(long nFrame)
		{
			bool bFrameRequired = true;

			// check all the dimensions of the description, the first two should be x y
			long rest = nFrame;
			// The frame index is split like a mixed-radix number, one digit per dimension above Y,
			// lowest dimension first. With Z=5 and T=3, frame 7 is z=2, t=1.
			for (uint i = 2; i < m_InputDescription.NumberOfDimensions; i++)
			{
				DMDimensionDescription d = m_InputDescription.GetDimDescription((int)i);

				long numberOfElements = (long) d.NumberOfElements;
				long element = rest % numberOfElements;

				// check if this element is valid
				if ((element < (long) m_Start[i]) || (element > (long) m_End[i]))
				{
					bFrameRequired = false;
					break;
				}

				// check every
				if (m_UseEvery[i])
				{
					// Steps are counted from the crop start, so start 2 with every 3 keeps
					// elements 2, 5, 8 and so on.
					if (((element - (long) m_Start[i]) % (long) m_Every[i]) != 0)
					{
						bFrameRequired = false;
						break;
					}
				}
				rest = rest / numberOfElements;
			}

			return bFrameRequired;
		}

		/// <summary>
		/// Helper function: access to the frames and copy data from in to out according to the parameter crop settings
		/// </summary>
		private unsafe bool ProcessFrame(IImage pInputFrame, IImage pOutputFrame, uint resolution)
		{
			bool bSuccess = true;

			// set up all steps and start and stop indices for x and y dimensions
			DMDimensionDescription dDimInX = m_InputDescription.GetDimDescription(0);
			DMDimensionDescription dDimInY = m_InputDescription.GetDimDescription(1);
			DMDimensionDescription dDimOutY = m_OutputDescription.GetDimDescription(1);

			ulong nIndexIn = 0;
			ulong nIndexOut = 0;

			uint x;
			uint y;

			uint nOutIndexX = 0;
			int nCurrentOutChannel = 0;

			uint xStartIdx = (uint)m_Start[0];
			uint xEndIdx = (uint)m_End[0];
			uint yStartIdx = (uint)m_Start[1];
			uint yEndIdx = (uint)m_End[1];
			uint xEveryCounter = 1;
			if (m_UseEvery[0])
				xEveryCounter = (uint)m_Every[0];

			uint yEveryCounter = 1;
			if (m_UseEvery[1])
				yEveryCounter = (uint)m_Every[1];
			
			MemoryAccess pInAccess = null;
			MemoryAccess pOutAccess = null;

			try
			{
				// calculate data value mask
				int colorMask = 1 << (int)resolution;
				UInt16 mask = (UInt16)(colorMask - 1);

				// 8 Bit image format
				bool bAccess8BitImage = true;
				if (resolution <= 8)
				{
					bAccess8BitImage = true;
				}
				else if (resolution <= 16)
				{
					bAccess8BitImage = false;
				}
				else
				{
					throw new Exception("AdjustColorFilter: Image format not supported");
				}

				// verify the parameter set
				if (ParamSet.UseChannel.Length != m_InputDescription.NumberOfChannels)
				{
					return false;
				}


				nCurrentOutChannel = 0;
				ChannelFilter channelFilter = new ChannelFilter();
				for (int iChannel = 0; iChannel < pInputFrame.GetImageDescription().NumberOfChannels; iChannel++)
				{
					channelFilter.InputImage = (IImage)pInputFrame;
					IImage channelImage = channelFilter.GetChannel(iChannel); // single channel frame

					pInAccess = channelImage.GetMemory(false);

					if (pInAccess == null)
						throw new Exception("Error accessing image memory.");

					byte* s = (byte*)pInAccess.GetMemoryPtr();

					if (ParamSet.UseChannel[iChannel])
					{
						channelFilter.InputImage = (IImage)pOutputFrame;
						IImage outChannelImage = channelFilter.GetChannel(nCurrentOutChannel);

						pOutAccess = outChannelImage.GetMemory(true);

						if (pOutAccess == null)
							throw new Exception("Error accessing image memory.");

						byte* dest = (byte*)pOutAccess.GetMemoryPtr();

						nIndexOut = 0;
						nCurrentOutChannel++;
						// The row offset starts at the first cropped row. The column offset is
						// added for each pixel from x times the X stride.
						nIndexIn = dDimInY.MemoryIncrement.BytesInc * yStartIdx;

						for (y = yStartIdx; y <= yEndIdx; )
						{
							nOutIndexX = 0;
							for (x = xStartIdx; x <= xEndIdx; )
							{
								UInt16 pixel = 0;
								if (bAccess8BitImage)
								{
									pixel = *(s + nIndexIn + (x * dDimInX.MemoryIncrement.BytesInc));

									*(dest + nIndexOut + (nOutIndexX * dDimInX.MemoryIncrement.BytesInc)) = (byte)pixel;
								}
								else
								{
									pixel = *((UInt16*)(s + nIndexIn + (x * dDimInX.MemoryIncrement.BytesInc)));
									// mask low bits
									pixel &= mask;

									*((UInt16*)(dest + nIndexOut + (nOutIndexX * dDimInX.MemoryIncrement.BytesInc))) = pixel;
								}
								++nOutIndexX;

								// Every for x
								x += xEveryCounter;
							}
							nIndexOut += dDimOutY.MemoryIncrement.BytesInc;
							// Every for y
							nIndexIn += dDimInY.MemoryIncrement.BytesInc * yEveryCounter;
							y += yEveryCounter;
						}
						pOutAccess.Dispose();
					}
					pInAccess.Dispose();
				}
			}
			catch (Exception ex)
			{
				string strLog = ex.Message;
				throw;
			}
			
			return bSuccess;
		}

		/// <summary>
		/// Helper function: Check if the image is valid
		/// </summary>
		private bool VerifyImage()
		{
			bool verify = true;
			for (int i=0; i<2; i++)
			{
				DMDimensionDescription d = m_InputDescription.GetDimDescription(i);
				// Only X and Y are checked. A start past the last element makes the whole ROI
				// invalid, while an end past it is clamped.
				if (m_Start[i] > (d.NumberOfElements - 1))
				{
					verify = false;
				}
				if (m_End[i]   > (d.NumberOfElements - 1))
				{
					m_End[i] = d.NumberOfElements - 1;
				}
			}
			return verify;
		}

		/// <summary>
		/// Helper function: dump the image desciption XML def to
		/// disk for debugging
		/// </summary>
		public static void SetUpImageXMLDefinition(DMImageDescription desc)
		{
			int nano = 1;

			// lets do some stuff we can call the ImageDescription class member to get this information
			try
			{
				XmlTextWriter xmlFile = new XmlTextWriter("d:\\p4rj\\MyImageNew.xml", null);
				xmlFile.Formatting = Formatting.Indented;
				xmlFile.WriteStartDocument();

				xmlFile.WriteStartElement("Image");
				nano = (int)((DMImageDescription)desc).NumberOfChannels;
				xmlFile.WriteElementString("Num_Channels", XmlConvert.ToString(nano));

				for (int i = 0; i < nano; i++)
				{
					DMChannelDescription c = desc.GetChannelDescription(i);

					if (c != null)
					{
						xmlFile.WriteStartElement("Channel");

						switch (c.ChannelTag)
						{
							case EChannelTag.RED:
								xmlFile.WriteElementString("ChannelName", "Red");
								break;
							case EChannelTag.GREEN:
								xmlFile.WriteElementString("ChannelName", "Green");
								break;
							case EChannelTag.BLUE:
								xmlFile.WriteElementString("ChannelName", "Blue");
								break;
							case EChannelTag.NONE:
								xmlFile.WriteElementString("ChannelName", "None");
								break;
						}

						int channelValue = (int)c.Resolution;
						xmlFile.WriteElementString("Resolution", channelValue.ToString());
						channelValue = (int)c.Min;
						xmlFile.WriteElementString("Min", channelValue.ToString());
						channelValue = (int)c.Max;
						xmlFile.WriteElementString("Max", channelValue.ToString());

						xmlFile.WriteElementString("NameOfMeasuredQuantity", c.NameOfMeasuredQuantity);
						xmlFile.WriteElementString("Unit", c.Unit);
						xmlFile.WriteElementString("Mem_Incr_Byte", c.MemoryOffset.BytesInc.ToString());
						xmlFile.WriteElementString("Mem_Incr_Bit", c.MemoryOffset.BitInc.ToString());

						xmlFile.WriteEndElement();  // </Channel>
					}
				}

				for (int i = (int)((DMImageDescription)desc).NumberOfDimensions, j = 0; j < i; j++)
				{
					xmlFile.WriteStartElement("Dimension");
					DMDimensionDescription d = desc.GetDimDescription(j);

					if (d.DimID == EDimIdentifier.Z)
					{
						xmlFile.WriteElementString("Dim_ID", "Z");
					}
					if (d.DimID == EDimIdentifier.T)
					{
						xmlFile.WriteElementString("Dim_ID", "T");
					}
					if (d.DimID == EDimIdentifier.NONE)
					{
						xmlFile.WriteElementString("Dim_ID", "void");
					}
					if (d.DimID == EDimIdentifier.X)
					{
						xmlFile.WriteElementString("Dim_ID", "X");
					}
					if (d.DimID == EDimIdentifier.Y)
					{
						xmlFile.WriteElementString("Dim_ID", "Y");
					}
					if (d.DimID == EDimIdentifier.Lambda)
					{
						xmlFile.WriteElementString("Dim_ID", "Lambda");
					}
					if (d.DimID == EDimIdentifier.LambdaExc)
					{
						xmlFile.WriteElementString("Dim_ID", "LambdaExcitation");
					}
					if (d.DimID == EDimIdentifier.ROTATION)
					{
						xmlFile.WriteElementString("Dim_ID", "Rotation");
					}

					xmlFile.WriteElementString("Elements", d.NumberOfElements.ToString());
					xmlFile.WriteElementString("Origin", ((double)d.Origin).ToString("0.000000"));
					xmlFile.WriteElementString("Length", ((double)d.Length).ToString("0.000000"));
					DMMemoryIncrement m = d.MemoryIncrement;
					xmlFile.WriteElementString("BytesInc", m.BytesInc.ToString());
					xmlFile.WriteElementString("BitsInc", m.BitInc.ToString());
					xmlFile.WriteElementString("Unit", d.Unit);

					xmlFile.WriteEndElement();  // </Dimension>
				}

				xmlFile.WriteEndElement();  // </Image>
				xmlFile.WriteEndDocument();
				xmlFile.Flush();
				xmlFile.Close();
			}
			catch (Exception ex)
			{
				string strLog = ex.Message;
				throw ex;
			}
		}
	}
}
