namespace ImageProcessing
{
using System;
using TaldeVel;
using LCSDataStructures;

public partial class AdjustColorsFilter : IDisposable
{
	/// <summary>
	/// Maps every pixel of each channel through that channel's correction table (brightness, contrast, gamma, invert).
	/// </summary>
	override public void UpdateOutputData()
	{
		if (m_pInputImage == null || !VerifyParameters())
		{
			m_pOutputImage = null;
			return;
		}
		DMImageDescription pDesc = m_pInputImage.GetImageDescription();
		uint resolution = 8;
		for (int c = 0; c < pDesc.NumberOfChannels; ++c)
			resolution = Math.Max(resolution, Math.Min(16u, pDesc.GetChannelDescription(c).Resolution));
		ushort[,] correctionLUT = CreateCorrectionLUTs(m_Parameters.ChannelParamsArray, resolution);
		int last = correctionLUT.GetLength(1) - 1;
		UpdateBlocks(false, delegate(CImageBlock src, CImageBlock dst, int channel)
		{
			// A channel of lower resolution uses the upper part of the table scaled to its range.
			double scale = (double)last / src.MaxValue;
			double back = dst.MaxValue / last;
			for (int y = 0; y < src.SizeY; ++y)
				for (int x = 0; x < src.SizeX; ++x)
				{
					int index = Math.Max(0, Math.Min(last, (int)(src.Get(x, y, 0) * scale + 0.5)));
					dst.Set(x, y, 0, correctionLUT[channel, index] * back);
				}
			unsafe
			{
				return m_pUnmanagedFilter->ReportProgress(1.0);
			}
		});
	}

	/// <summary>
	/// Releases the progress handler of the filter.
	/// </summary>
	public void Dispose()
	{
		ProgressInterface.Dispose();
	}
}
}
