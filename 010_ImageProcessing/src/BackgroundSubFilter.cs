using System;
using TaldeVel;
using LCSDataStructures;
namespace ImageProcessing
{
	/// <summary>
	/// Subtracts a constant background level from each channel.
	/// </summary>
	public class BackgroundSubFilter : ImageToImageFilter
	{
		public struct ChannelParams
		{
			/// <summary>
			/// Background level of the channel; values at or below it become 0.
			/// </summary>
			public int threshold;
		}

		public struct ParameterSet
		{
			public ChannelParams[] ChannelParamsArray;

			public ParameterSet()
			{
				ChannelParamsArray = new ChannelParams[0];
			}
		}

		protected ImageProcessing.BackgroundSubFilter.ParameterSet m_Parameters = new ImageProcessing.BackgroundSubFilter.ParameterSet();

		public ImageProcessing.BackgroundSubFilter.ParameterSet Parameters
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

		/// <summary>
		/// One ChannelParams entry per input channel.
		/// </summary>
		protected override bool VerifyParameters()
		{
			return m_pInputImage != null && m_Parameters.ChannelParamsArray != null
				&& m_Parameters.ChannelParamsArray.Length == m_pInputImage.GetImageDescription().NumberOfChannels;
		}

		public override void GenerateOutputData()
		{
			ChannelParams[] channelParams = m_Parameters.ChannelParamsArray;
			GenerateBlocks(false, delegate(CImageBlock src, CImageBlock dst, int channel)
			{
				for (int y = 0; y < src.SizeY; ++y)
					for (int x = 0; x < src.SizeX; ++x)
						dst.Set(x, y, 0, Math.Max(0.0, src.Get(x, y, 0) - channelParams[channel].threshold));
				return true;
			});
		}
	}
}
