/*
 * Computes intensity statistics (pixel count, sum, min, max, calibrated mean, histogram and
 * optional surface area) over a region of interest in one channel of an image. ROIPixelizer turns
 * the current ROI into a table of pixel runs, and GetROIStatistics walks those runs with unsafe
 * pointers into image memory. When a float shading matrix conforms to the image, each pixel is
 * scaled by it. GetStatistics is the entry point, and a composite ROI goes to
 * GetCompositeStatistics, which evaluates each child by reassigning the ROI property and merges
 * the results with Combine and Substract.
 */
using System;
using System.Diagnostics;

using CommonDataStructures;
using CommonDataStructures.ROIs;
using TaldeVel;
using SoftwarePatterns;

namespace Quantification
{
	public class ROIEvaluator
	{
		private IImage			m_Image;
		private IImage			m_ShadingMatrix;
		/// <summary>
		/// Holds the current ROI and image and produces the run table; the ROI property reads and
		/// writes it directly, so the evaluator keeps no ROI of its own.
		/// </summary>
		private ROIPixelizer	m_Pixelizer		= new ROIPixelizer();
		/// <summary>
		/// Selects the channel whose resolution, Min, Max and memory offset drive reading and
		/// scaling; it must be valid for the image and, when one is used, for the shading matrix.
		/// </summary>
		private uint			m_ChannelNumber = 0;
		private bool			m_CalcSurfaceArea = false;

		public ROIEvaluator()
		{
			m_Pixelizer.Outline = false;
		}

		public IImage InputImage
		{
			get
			{
				return m_Image;
			}
			set
			{
				m_Image = value;
				m_Pixelizer.InputImage = m_Image;
			}
		}

		public IImage ShadingMatrix
		{
			set
			{
				m_ShadingMatrix = value;
			}
		}

		public uint ChannelNumber
		{
			get
			{
				return m_ChannelNumber;
			}
			set
			{
				m_ChannelNumber = value;
			}
		}

		/// <summary>
		/// Calculate the surface area of a segmented object?
		/// </summary>
		public bool CalcSurfaceArea
		{
			get
			{
				return m_CalcSurfaceArea;
			}
			set
			{
				m_CalcSurfaceArea = value;
			}
		}

		public ROI ROI
		{
			get
			{
				return m_Pixelizer.ROI;
			}

			set
			{
				m_Pixelizer.ROI = value;
			}
		}

		/// <summary>
		/// Adds all non-inverted children first and subtracts the inverted ones only afterwards, so
		/// holes come out of the already summed area. Nested composites recurse. Assigning each
		/// SingleROI child to the ROI property leaves the pixelizer holding the last single child
		/// seen, not the composite.
		/// </summary>
		public ROIStatistics GetCompositeStatistics(CompositeROI compoROI)
		{
			// Combine and Substract replace a total whose histogram has exactly one entry with the
			// first child's statistics instead of merging into it.
			ROIStatistics totalStat = new ROIStatistics(0);
			SingleROI singleROI = null;
			foreach(ROI roi in compoROI)
			{
				if(!roi.Inverted)
				{
					if(roi is SingleROI)
					{
						singleROI = (SingleROI)roi; 
						ROI = singleROI;
						ROIStatistics tempStat = GetROIStatistics();
						totalStat = Combine(totalStat, tempStat);
					}
					else if(roi is CompositeROI)
					{
						ROIStatistics tempStat = GetCompositeStatistics((CompositeROI)roi);
						totalStat = Combine(totalStat, tempStat);
					}
				}
			}
			foreach(ROI roi in compoROI)
			{
				if(roi.Inverted)
				{
					if(roi is SingleROI)
					{
						singleROI = (SingleROI)roi; 
						ROI = singleROI;
						ROIStatistics tempStat = GetROIStatistics();
						totalStat = Substract(totalStat, tempStat);
					}
					else if(roi is CompositeROI)
					{
						ROIStatistics tempStat = GetCompositeStatistics((CompositeROI)roi);
						totalStat = Substract(totalStat, tempStat);
					}
				}
			}
			
			return totalStat;
		}

		/// <summary>
		/// Dispatches on the type of the pixelizer's current ROI; InputImage, ChannelNumber and ROI
		/// must be set first.
		/// </summary>
		public ROIStatistics GetStatistics()
		{
			if(m_Pixelizer.ROI is CompositeROI)
			{
				return GetCompositeStatistics((CompositeROI)m_Pixelizer.ROI);
			}
			else
			{
				return GetROIStatistics();
			}
		}

		/// <summary>
		/// Adds counts, sums and histogram bins, widens Min and Max, and recomputes the mean from
		/// the summed raw values; counts 10 and 30 with sums 1000 and 3000 give a raw mean of
		/// 4000/40 = 100 before ToGrayValue.
		/// </summary>
		private ROIStatistics Combine(ROIStatistics totalStat, ROIStatistics tempStat)
		{
			if(totalStat.Histogram.Length == 1)
			{
				totalStat = tempStat;
				return totalStat;
			}
			
			totalStat.PixelCount = totalStat.PixelCount + tempStat.PixelCount;
			totalStat.PixelSum   = totalStat.PixelSum + tempStat.PixelSum;
			if(tempStat.Max > totalStat.Max)
				totalStat.Max = tempStat.Max;
			if(tempStat.Min < totalStat.Min)
				totalStat.Min = tempStat.Min;
			
			for(int i = 0; i < tempStat.Histogram.Length; i++)
			{
				totalStat.Histogram[i] += tempStat.Histogram[i];
			}
			totalStat.MeanValue = ToGrayValue(totalStat.PixelSum/totalStat.PixelCount);
			return totalStat;
		}

		/// <summary>
		/// Removes an inverted child's pixels from the total. Min and Max are then rebuilt from the
		/// histogram, because the removed pixels may have held the old extremes.
		/// </summary>
		private ROIStatistics Substract(ROIStatistics totalStat, ROIStatistics tempStat)
		{
			if(totalStat.Histogram.Length == 1)
			{
				totalStat = tempStat;
				return totalStat;
			}
			totalStat.PixelCount = totalStat.PixelCount - tempStat.PixelCount;
			totalStat.PixelSum   = totalStat.PixelSum - tempStat.PixelSum;
				totalStat.Min = 0;
				totalStat.Max = 0;

			// Min takes the first nonzero bin found while it is still 0, and Max takes the last
			// nonzero bin; if bins 3 and 7 remain nonzero, this gives Min 3 and Max 7.
			for(int i = 0; i < tempStat.Histogram.Length; i++)
			{
				totalStat.Histogram[i] -= tempStat.Histogram[i];
				if(totalStat.Min == 0.0)
					if(totalStat.Histogram[i] != 0)
						totalStat.Min = i;
				if(totalStat.Histogram[i] != 0)
					totalStat.Max = i;
			}
			totalStat.MeanValue = ToGrayValue(totalStat.PixelSum/totalStat.PixelCount);
			return totalStat;
		}

		/// <summary>
		/// Adds to the channel Min a step of (Max - Min)/(2^Resolution - 1) per raw unit; with 12
		/// bits, Min 0 and Max 409.5 the step is 0.1, so raw 1000 becomes 100.
		/// </summary>
		private double ToGrayValue(double rawMean)
		{
			DMChannelDescription chanDescr = m_Image.GetImageDescription().GetChannelDescription((int)m_ChannelNumber);
			int bitMask		= 1 << (int) chanDescr.Resolution;
			double offset	= chanDescr.Min;
			double factor	= (chanDescr.Max - chanDescr.Min) / (bitMask - 1);
			return offset + factor * rawMean;
		}

		/// <summary>
		/// Accumulates raw pixel values over every run of the current single ROI and calibrates
		/// only the mean at the end. Any exception, including an unsupported bit depth, is traced
		/// and swallowed, and the statistics built so far are returned.
		/// </summary>
		public ROIStatistics GetROIStatistics()
		{
			PixelRun[]		pRunTable		= m_Pixelizer.RunTable;
			DMImageDescription imageDescr   = m_Image.GetImageDescription(); 
			DMChannelDescription chanDescr  = imageDescr.GetChannelDescription((int)m_ChannelNumber); 
			DMDimensionDescription  xDim    = imageDescr.GetDimDescription(0);
			DMDimensionDescription  yDim    = imageDescr.GetDimDescription(1); 
			int YNumPixels					= (int)yDim.NumberOfElements;
			uint YIncrement					= (uint)yDim.MemoryIncrement.BytesInc;
			int XNumPixels					= (int)xDim.NumberOfElements;
			uint XIncrement					= (uint)xDim.MemoryIncrement.BytesInc;
			// Physical width of one pixel (for example, length 50 over 100 elements gives 0.5); it
			// is the flat leg of every surface-area edge.
			double pixelLength				= (xDim.Length/xDim.NumberOfElements);
			double imageSize				= xDim.Length;

			bool   hasShadingMatrix			= false;
			uint SM_XIncrement				= 0;
			uint SM_YIncrement				= 0;
			uint SM_ChanOffset				= 0;

			if(m_ShadingMatrix != null)
			{
				DMImageDescription smImageDescr    = m_ShadingMatrix.GetImageDescription();
				DMDimensionDescription smXDim      = smImageDescr.GetDimDescription(0);
				DMDimensionDescription smYDim      = smImageDescr.GetDimDescription(1);

				// The shading matrix is used only when its x and y element counts and its channel
				// count match the image.
				bool conforms = true;
				// Ensure x, y and c conform
				conforms &= smXDim.NumberOfElements == xDim.NumberOfElements;
				conforms &= smYDim.NumberOfElements == yDim.NumberOfElements;
				conforms &= smImageDescr.NumberOfChannels == imageDescr.NumberOfChannels;

				SM_XIncrement = (uint)smXDim.MemoryIncrement.BytesInc;
				SM_YIncrement = (uint)smYDim.MemoryIncrement.BytesInc;
				if(conforms)
				{
					DMChannelDescription smChanDescr = smImageDescr.GetChannelDescription((int)m_ChannelNumber); 
					SM_ChanOffset = (uint)smChanDescr.MemoryOffset.BytesInc;
				}

				hasShadingMatrix = conforms;
			}

			ROIStatistics stat				= new ROIStatistics(8);

			try
			{
				MemoryAccess mAccess			= m_Image.GetMemory(false);

				MemoryAccess sMAccess			= null;
				if(hasShadingMatrix)
				{
					sMAccess					= m_ShadingMatrix.GetMemory(false);
				}

				int BitsPerPixel				= (int) chanDescr.Resolution;
				bool bShift						= true;
				// With 12 bits, bitMask is 4096: 4095 masks a 16-bit word and divides the
				// calibrated range, and 4096 bounds the histogram index.
				int bitMask						= 1 << BitsPerPixel;			// get mask-value for calculation of pixel-value
				
				stat							= new ROIStatistics(BitsPerPixel);
				stat.Unit						= chanDescr.Unit;
				double offset					= chanDescr.Min;
				double factor					= (chanDescr.Max - chanDescr.Min) / (bitMask - 1);	// Multiply pixelvalue by factor to get gray-value

				// Up to 8 bits a pixel is one byte; up to 16 bits it is a masked ushort. Deeper
				// formats throw into the catch below.
				if(BitsPerPixel <= 8)
				{
					bShift						= true;
				}
				else if(BitsPerPixel <= 16)
				{
					bShift						= false;
				}
				else
				{
					throw new Exception("ROIEvaluator: Image format not supported");
				}
				
				unsafe
				{
					stat.PixelCount = 0;
					stat.PixelSum = 0;
					byte*	pImageData		= (byte*)mAccess.GetMemoryPtr();
					pImageData				= pImageData+chanDescr.MemoryOffset.BytesInc;
					byte*	pSMImageData	= null;
					if(sMAccess != null)
					{
						pSMImageData		= (byte*)sMAccess.GetMemoryPtr();
						pSMImageData		+= (int)SM_ChanOffset;
					}
					int numRuns				= pRunTable.Length;
					bool firstRun			= true;
					
					for(int iRun = 0; iRun < numRuns; iRun++)
					{
						PixelRun pixRun     = pRunTable[iRun];
						
						byte* pPixelData	= pImageData + pixRun.MemOffset;
						byte* pSMPixelData = null;
						if(hasShadingMatrix)
						{
							// The matrix has its own strides, so its pointer comes from the run's
							// x,y start rather than from MemOffset.
							pSMPixelData	= pSMImageData + pixRun.Start.X*SM_XIncrement + pixRun.Start.Y*SM_YIncrement;

						}
						int runLength		= (int)pixRun.RunLength;
						
						for(int iX = 0; iX < runLength; iX++)
						{
							uint pixelValue;
							if(bShift)
								pixelValue = *pPixelData;
							else
								pixelValue = (uint)(*((ushort*) pPixelData) & (bitMask - 1));

							if(hasShadingMatrix)
							{
								// The pixel is scaled and truncated, so 200 × 1.25 gives 250; a
								// value at or above bitMask still counts in the sum and extremes
								// but skips the histogram.
								float smValue = *((float*)pSMPixelData);
								smValue		  *= pixelValue;
								pixelValue    = (uint) smValue;
							}

							// Surface area needs the right, lower and diagonal neighbours, so it
							// is skipped for each run's last pixel and for the whole last run.
							if(iX < runLength-1 && iRun < numRuns-1 && m_CalcSurfaceArea) // On the last pixel here is always 0
							{
								double scaleFactor   = chanDescr.Max - chanDescr.Min;
								double pixelSurface  = 0;
								double bitmask = bitMask;

								if(bShift)
								{
									// Here mem is the +x neighbour, memXInc the +y neighbour and
									// memYInc the diagonal one. The cell splits into two
									// triangles, each edge is sqrt((difference/bitMask × range)^2
									// + pixelLength^2), and each triangle's area is half the
									// product of two edges. For example, values 0 and 128 with 8
									// bits, range 1 and pixelLength 1 give an edge of about 1.118.
									double mem      = pPixelData[XIncrement];
									double memXInc  = pPixelData[YIncrement];
									double memYInc  = (pPixelData + XIncrement)[YIncrement];

									double diffXY     = Math.Abs(pixelValue - mem)/bitmask * scaleFactor;
									diffXY           *= diffXY;
									diffXY           += pixelLength * pixelLength;
									diffXY            = Math.Sqrt(diffXY);
									                                     
									double diffXYInc  = Math.Abs(mem - memYInc)/bitmask * scaleFactor; 
									diffXYInc        *= diffXYInc;
									diffXYInc        += pixelLength * pixelLength;
									diffXYInc         = Math.Sqrt(diffXYInc);

									double diffsYXY   = Math.Abs(memYInc  - memXInc)/bitmask * scaleFactor; 
									diffsYXY         *= diffsYXY;
									diffsYXY         += pixelLength * pixelLength;
									diffsYXY          = Math.Sqrt(diffsYXY);

									double diffsXincY = Math.Abs(memXInc - pixelValue)/bitmask * scaleFactor; 
									diffsXincY       *= diffsXincY;
									diffsXincY       += pixelLength * pixelLength;
									diffsXincY        = Math.Sqrt(diffsXincY);

									double surface1 = diffXY * diffXYInc / 2;
									double surface2 = diffsYXY * diffsXincY  / 2;
									pixelSurface = surface1 + surface2;
								}
								else
								{
									double mem      = *((ushort*)(pPixelData+XIncrement)) & (bitMask - 1);
									double memXInc  = *((ushort*)(pPixelData+YIncrement)) & (bitMask - 1);
									double memYInc  = *((ushort*)(pPixelData+XIncrement+YIncrement)) & (bitMask - 1);

									double diffXY     = Math.Abs(pixelValue - mem)/bitmask * scaleFactor;
									diffXY           *= diffXY;
									diffXY           += pixelLength * pixelLength;
									diffXY            = Math.Sqrt(diffXY);
									                                     
									double diffXYInc  = Math.Abs(mem - memYInc)/bitmask * scaleFactor; 
									diffXYInc        *= diffXYInc;
									diffXYInc        += pixelLength * pixelLength;
									diffXYInc         = Math.Sqrt(diffXYInc);

									double diffsYXY   = Math.Abs(memYInc  - memXInc)/bitmask * scaleFactor; 
									diffsYXY         *= diffsYXY;
									diffsYXY         += pixelLength * pixelLength;
									diffsYXY          = Math.Sqrt(diffsYXY);

									double diffsXincY = Math.Abs(memXInc - pixelValue)/bitmask * scaleFactor; 
									diffsXincY       *= diffsXincY;
									diffsXincY       += pixelLength * pixelLength;
									diffsXincY        = Math.Sqrt(diffsXincY);

									double surface1 = diffXY * diffXYInc / 2;
									double surface2 = diffsYXY * diffsXincY  / 2;
									pixelSurface = surface1 + surface2;
								}

								stat.SurfaceArea += pixelSurface;

							}

							// Min and Max start from the first pixel of the whole ROI, not from
							// the first pixel of each run.
							if(firstRun)
							{
								stat.Min = stat.Max = pixelValue;
								firstRun = false;
							}
							if(pixelValue < stat.Min)
								stat.Min = pixelValue;
							if(pixelValue > stat.Max)
								stat.Max = pixelValue;
							stat.PixelSum += pixelValue;
							stat.PixelCount++;
							if(pixelValue < bitMask)
								stat.Histogram[pixelValue]++;

							pPixelData += XIncrement;
							pSMPixelData += SM_XIncrement;
						}
					}

					// An empty run table yields a mean of 0 instead of dividing by zero.
					if(stat.PixelCount == 0)
						stat.MeanValue = 0.0;
					else
						stat.MeanValue = (offset + factor * (stat.PixelSum/stat.PixelCount ));
					mAccess.Dispose();
					if(sMAccess != null)
					{
						sMAccess.Dispose();
					}
				}
			}
			catch(Exception e)
			{
				DebugTracer	debugTracer	= new DebugTracer();
				debugTracer.Write(e);
				debugTracer.Trace();
			}		
			return stat;
		}
	}
}
