using System;
using TaldeVel;
using LCSDataStructures;
using CommonDataStructures.ROIs;
namespace ImageProcessing
{
	/// <summary>
	/// Colocalization scatterplot of two channels: the output is a 256 x 256 image whose pixel (i, 255 - j)
	/// counts the input pixels with channel values i and j (top 8 bits; logarithmic grey levels). Matrix
	/// marks the value pairs that count as colocalized.
	/// </summary>
	public class ScatterplotFilter : ImageToImageFilter
	{
		public struct ParameterSet
		{
			/// <summary>
			/// Channels on the x and y axis.
			/// </summary>
			public int Channel0;
			public int Channel1;

			/// <summary>
			/// Lower limits (0...1 of the range) of colocalized values of each channel.
			/// </summary>
			public float ThresholdChannel0;
			public float ThresholdChannel1;

			/// <summary>
			/// Half axes (0...1 of the range) of the background ellipse at the origin, left out of the colocalization.
			/// </summary>
			public float BackgroundChannel0;
			public float BackgroundChannel1;

			/// <summary>
			/// Region drawn on the scatterplot; if it has pixels they alone are colocalized.
			/// </summary>
			public PixelRun[] ScatTable;

			/// <summary>
			/// Region of the input image the scatterplot is made of; empty for the whole plane.
			/// </summary>
			public PixelRun[] RunTable;

			public ParameterSet()
			{
				Channel0 = 0;
				Channel1 = 1;
				ThresholdChannel0 = 0.0f;
				ThresholdChannel1 = 0.0f;
				BackgroundChannel0 = 0.0f;
				BackgroundChannel1 = 0.0f;
				ScatTable = new PixelRun[0];
				RunTable = new PixelRun[0];
			}
		}

		/// <summary>
		/// Number of value steps of each axis.
		/// </summary>
		private const int Size = 256;

		protected ImageProcessing.ScatterplotFilter.ParameterSet m_Parameters = new ImageProcessing.ScatterplotFilter.ParameterSet();

		public ImageProcessing.ScatterplotFilter.ParameterSet Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
				InvokeParametersChanged(this);
			}
		}

		/// <summary>
		/// 1 for the colocalized value pairs [value of Channel0, value of Channel1] (top 8 bits), else 0:
		/// the pixels of ScatTable if it has any, else the pairs above both thresholds outside the background ellipse.
		/// </summary>
		public byte[,] Matrix
		{
			get
			{
				ParameterSet p = m_Parameters;
				byte[,] matrix = new byte[Size, Size];
				if (p.ScatTable != null && p.ScatTable.Length > 0)
				{
					foreach (PixelRun run in p.ScatTable)
						for (int k = 0; k < run.RunLength; ++k)
						{
							int i = run.Start.X + k, j = Size - 1 - run.Start.Y;
							if (i >= 0 && i < Size && j >= 0 && j < Size)
								matrix[i, j] = 1;
						}
					return matrix;
				}
				double b0 = p.BackgroundChannel0 * (Size - 1), b1 = p.BackgroundChannel1 * (Size - 1);
				for (int i = 0; i < Size; ++i)
					for (int j = 0; j < Size; ++j)
					{
						bool background = b0 > 0.0 && b1 > 0.0 && (i * i) / (b0 * b0) + (j * j) / (b1 * b1) <= 1.0;
						if (!background && i >= p.ThresholdChannel0 * (Size - 1) && j >= p.ThresholdChannel1 * (Size - 1))
							matrix[i, j] = 1;
					}
				return matrix;
			}
		}

		/// <summary>
		/// The image the scatterplot is made of.
		/// </summary>
		public IImage GetInputImage()
		{
			return m_pInputImage;
		}

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		protected override bool VerifyParameters()
		{
			if (m_pInputImage == null)
				return false;
			int channels = m_pInputImage.GetImageDescription().NumberOfChannels;
			return m_Parameters.Channel0 >= 0 && m_Parameters.Channel1 >= 0 && m_Parameters.Channel0 < channels && m_Parameters.Channel1 < channels;
		}

		/// <summary>
		/// Counts the value pairs of the first plane (inside RunTable if it has runs).
		/// </summary>
		public override unsafe void GenerateOutputData()
		{
			m_pOutputImage = null;
			if (!VerifyParameters())
				return;
			m_pOutputImage = CreateOutputImage(GetType().ToString());
			ParameterSet p = m_Parameters;
			DMImageDescription pInDesc = m_pInputImage.GetImageDescription();
			DMImageDescription pOutDesc = m_pOutputImage.GetImageDescription();
			MemoryAccess pInAccess = m_pInputImage.GetMemory(false), pOutAccess = m_pOutputImage.GetMemory(true);
			try
			{
				CImageBlock channel0Block = CreateImageBlock((byte*)pInAccess.GetMemoryPtr(), pInDesc, p.Channel0, 0, -1);
				CImageBlock channel1Block = CreateImageBlock((byte*)pInAccess.GetMemoryPtr(), pInDesc, p.Channel1, 0, -1);
				CImageBlock dst = CreateImageBlock((byte*)pOutAccess.GetMemoryPtr(), pOutDesc, 0, 0, -1);
				long[,] counts = new long[Size, Size];
				if (p.RunTable != null && p.RunTable.Length > 0)
				{
					foreach (PixelRun run in p.RunTable)
						for (int k = 0; k < run.RunLength; ++k)
							Count(channel0Block, channel1Block, run.Start.X + k, run.Start.Y, counts);
				}
				else
				{
					for (int y = 0; y < channel0Block.SizeY; ++y)
						for (int x = 0; x < channel0Block.SizeX; ++x)
							Count(channel0Block, channel1Block, x, y, counts);
				}
				long max = 1;
				foreach (long count in counts)
					max = Math.Max(max, count);
				for (int i = 0; i < Size; ++i)
					for (int j = 0; j < Size; ++j)
						dst.Set(i, Size - 1 - j, 0, Math.Log(1.0 + counts[i, j]) / Math.Log(1.0 + max) * dst.MaxValue);
			}
			finally
			{
				pInAccess.Dispose();
				pOutAccess.Dispose();
			}
		}

		private static void Count(CImageBlock channel0Block, CImageBlock channel1Block, int x, int y, long[,] counts)
		{
			if (x < 0 || y < 0 || x >= channel0Block.SizeX || y >= channel0Block.SizeY)
				return;
			int i = (int)(channel0Block.Get(x, y, 0) * (Size - 1) / channel0Block.MaxValue + 0.5);
			int j = (int)(channel1Block.Get(x, y, 0) * (Size - 1) / channel1Block.MaxValue + 0.5);
			counts[Math.Min(Size - 1, i), Math.Min(Size - 1, j)]++;
		}

		/// <summary>
		/// A 256 x 256 plane with one 8 bit channel.
		/// </summary>
		protected override DMImageDescription CreateOutputImageDescription()
		{
			if (m_pInputImage == null)
				return null;
			DMImageDescription pDesc = m_pInputImage.GetImageDescription();
			DMDimensionDescription pX = (DMDimensionDescription)pDesc.GetDimDescription(0).Clone();
			DMDimensionDescription pY = (DMDimensionDescription)pDesc.GetDimDescription(1).Clone();
			pX.NumberOfElements = Size;
			pY.NumberOfElements = Size;
			pX.Origin = pY.Origin = 0.0;
			pX.Length = pY.Length = Size - 1;
			DMChannelDescription pChannel = (DMChannelDescription)pDesc.GetChannelDescription(0).Clone();
			pChannel.Resolution = 8;
			pChannel.DataType = EDataType.eInteger;
			pChannel.NameOfMeasuredQuantity = "Scatterplot";
			return CreateCompactDescription(new DMDimensionDescription[] { pX, pY }, new DMChannelDescription[] { pChannel });
		}
	}
}
