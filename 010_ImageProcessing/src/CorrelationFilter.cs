using System;
using TaldeVel;
using LCSDataStructures;
namespace ImageProcessing
{
	/// <summary>
	/// Correlates every channel with itself shifted: each pixel becomes the normalised product of the pixel
	/// and the one shift0 pixels to the left and shift1 rows above.
	/// </summary>
	public class CorrelationFilter : ImageToImageFilter
	{
		public struct ChannelParams
		{
			/// <summary>
			/// Shift along the dimensions 0 (x) to 5; x and y are used on planes.
			/// </summary>
			public double shift0;
			public double shift1;
			public double shift2;
			public double shift3;
			public double shift4;
			public double shift5;
		}

		public struct ParameterSet
		{
			public ChannelParams[] ChannelParamsArray;

			public ParameterSet()
			{
				ChannelParamsArray = new ChannelParams[0];
			}
		}

		protected ImageProcessing.CorrelationFilter.ParameterSet m_Parameters = new ImageProcessing.CorrelationFilter.ParameterSet();

		public ImageProcessing.CorrelationFilter.ParameterSet Parameters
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

		public override void UpdateOutputData()
		{
			GenerateOutputData();
		}

		protected override bool VerifyParameters()
		{
			return m_pInputImage != null && m_Parameters.ChannelParamsArray != null
				&& m_Parameters.ChannelParamsArray.Length == m_pInputImage.GetImageDescription().NumberOfChannels;
		}

		/// <summary>
		/// out(x, y) = in(x, y) * in(x - shift0, y - shift1) / max; pixels whose partner lies outside are 0.
		/// </summary>
		public override void GenerateOutputData()
		{
			ChannelParams[] channelParams = m_Parameters.ChannelParamsArray;
			GenerateBlocks(false, delegate(CImageBlock src, CImageBlock dst, int channel)
			{
				int dx = (int)Math.Round(channelParams[channel].shift0), dy = (int)Math.Round(channelParams[channel].shift1);
				for (int y = 0; y < src.SizeY; ++y)
					for (int x = 0; x < src.SizeX; ++x)
					{
						int x2 = x - dx, y2 = y - dy;
						double value = 0.0;
						if (x2 >= 0 && y2 >= 0 && x2 < src.SizeX && y2 < src.SizeY)
							value = src.Get(x, y, 0) * src.Get(x2, y2, 0) / src.MaxValue;
						dst.Set(x, y, 0, value);
					}
				return true;
			});
		}
	}
}
