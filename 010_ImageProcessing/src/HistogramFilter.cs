/*
 * Counts the values of one channel in one frame of the input into the histogram array supplied in
 * Parameters. The counts are written into that array, not into an output image.
 */
using TaldeVel;
using LCSDataStructures;
namespace ImageProcessing
{
	public class HistogramFilter : ImageFilter
	{
		public struct HistoValue
		{
			public int HistValue; 
		}

		public struct ParameterSet
		{
			public uint NumElementsInArray; 

			public HistoValue[] HistogramArray; 

			public uint FrameNum; 

			public int ChannelNum; 
		}

		protected ImageProcessing.HistogramFilter.ParameterSet m_Parameters;

		/// <summary>
		/// Counts the values of channel ChannelNum in frame FrameNum into the NumElementsInArray bins of
		/// HistogramArray; the bins divide the channel's range evenly.
		/// </summary>
		public unsafe void GenerateOutputData()
		{
			HistoValue[] histogram = m_Parameters.HistogramArray;
			if (m_pInputImage == null || histogram == null)
				return;
			// Only the first NumElementsInArray bins are filled, never more than the array holds,
			// yet all entries are cleared.
			int bins = (int)System.Math.Min(m_Parameters.NumElementsInArray, (uint)histogram.Length);
			for (int i = 0; i < histogram.Length; ++i)
				histogram[i].HistValue = 0;
			if (bins == 0)
				return;
			DMImageDescription pDesc = m_pInputImage.GetImageDescription();
			MemoryAccess pAccess = m_pInputImage.GetMemory(false);
			try
			{
				CImageBlock block = ImageToImageFilter.CreateImageBlock((byte*)pAccess.GetMemoryPtr(), pDesc, m_Parameters.ChannelNum,
					ImageToImageFilter.GetBlockOffset(pDesc, -1, m_Parameters.FrameNum), -1);
				// Example: 16 bins over an 8-bit channel (MaxValue 255) give a scale of 16/256, so
				// value 255 lands in bin 15; larger values are clamped into the last bin.
				double scale = bins / (block.MaxValue + 1.0);
				for (int y = 0; y < block.SizeY; ++y)
					for (int x = 0; x < block.SizeX; ++x)
						histogram[System.Math.Min(bins - 1, (int)(block.Get(x, y, 0) * scale))].HistValue++;
			}
			finally
			{
				pAccess.Dispose();
			}
		}

		public ImageProcessing.HistogramFilter.ParameterSet Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
			}
		}
	}
}
