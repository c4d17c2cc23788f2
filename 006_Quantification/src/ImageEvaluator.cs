/*
 * Computes pixel statistics and a histogram for one channel of the X/Y plane of an image. Set
 * InputImage, ChannelNumber and optionally PercentileTopCut before calling GetStatistics. It reads
 * 8 or 16 bit pixels and lowers the maximum to the given top percentile. The mean is then
 * converted to channel units.
 */
using System;
using TaldeVel;

namespace Quantification
{
	/// <summary>
	/// Summary description for ImageEvaluator.
	/// </summary>
	public class ImageEvaluator
	{
		private IImage m_Image = null;
		private uint m_ChannelNumber = 0;
		private double m_percentileTopCut = 0;

		public ImageEvaluator()
		{
		}
		public IImage InputImage
		{
			get{return m_Image;}
			set{ m_Image = value;}

		}
		public uint ChannelNumber
		{
			get{return m_ChannelNumber;}
			set{ m_ChannelNumber = value;}
		}
		public double PercentileTopCut
		{
			get{return m_percentileTopCut;}
			set{ m_percentileTopCut = value;}
		}
		public ROIStatistics GetStatistics()
		{
			DMImageDescription imageDesc = m_Image.GetImageDescription();
			DMChannelDescription channeldesc = imageDesc.GetChannelDescription((int)m_ChannelNumber);
			DMDimensionDescription dimDescX = imageDesc.GetDimDescription(0);
			DMDimensionDescription dimDescY = imageDesc.GetDimDescription(1);

			uint yCount = (uint)dimDescY.NumberOfElements;
			uint yStride = (uint)dimDescY.MemoryIncrement.BytesInc;
			
			uint xCount = (uint)dimDescX.NumberOfElements;
			uint xStride = (uint)dimDescX.MemoryIncrement.BytesInc;

 


			MemoryAccess mem = m_Image.GetMemory(false);


			int res = (int)channeldesc.Resolution;
			bool byteFormat=true;

			// One histogram bin for each raw value, e.g. 256 bins at 8 bits.
			int noOfBins = 1 << res;
			ROIStatistics stats = new ROIStatistics(res);
			stats.Unit=channeldesc.Unit;

			double start = (double)channeldesc.Min;
			// Channel units per raw step, e.g. min 0 and max 255 at 8 bits give 1.
			double factor = (double)((channeldesc.Max - channeldesc.Min)/(noOfBins-1));
			

			// Resolutions above 16 bits throw; up to 8 bits are read as bytes, and up to 16 as
			// ushort.
			if(res <=8)
			{
				byteFormat=true;
			}
			else if(res <=16)
			{
				byteFormat=false; 
			}
			else
			{
				throw new Exception("ImageEvaluator: Image format not supported");
			}


			stats.PixelCount = 0;
			stats.PixelSum   = 0;

			uint value;

			unsafe
			{
				byte* baseptr = (byte*) mem.GetMemoryPtr();
				baseptr += channeldesc.MemoryOffset.BytesInc;
				bool first = true;


				for(int y = 0; y < (long)yCount ; y++)
				{
					byte* ptr;

					// Each row starts from the channel's base address, so padding between rows is
					// skipped.
					ptr =  baseptr + (y*yStride);

					for(int x = 0; x < (long)xCount ; x++)
					{
						if(byteFormat)
						{
							value = *ptr;
						}
						else
						{
							value = *((ushort*)ptr);
						}
						if(first)
						{
							stats.Min = stats.Max = value;
							first=false;
						}

						stats.Min = Math.Min(stats.Min,value);
						stats.Max = Math.Max(stats.Max,value);

						stats.PixelSum  = stats.PixelSum + value;
						stats.PixelCount  = stats.PixelCount +1;
						stats.Histogram[ value ] += 1;

						ptr+=xStride;
					}
				}
 



			}

			if(m_percentileTopCut > 0)
			{
				// Counts down from the highest bin until the top fraction of pixels is used up,
				// e.g. 1000 pixels with 0.01 stop once 10 are counted; Max becomes that bin index.
				int top  = (int)(((double)stats.PixelCount) * m_percentileTopCut + 0.5d);

				for(int i = noOfBins-1 ; i >= 0 ; i -- )
				{
					top  -= (int)(stats.Histogram[i]);
					if(top <= 0 )
					{
						stats.Max = i;
						break;
					}
				}
 



			}
			if(stats.PixelCount == 0)
			{
				stats.MeanValue = 0;
			}
			else
			{
				// Only the mean is scaled, e.g. a raw mean of 100 with factor 2 and start 10 gives
				// 210; Min and Max stay raw.
				stats.MeanValue = (stats.PixelSum / (double)stats.PixelCount) * factor + start;
			}



			mem.Dispose();
			return stats;
		}
 




	}
}
