namespace ImageProcessing
{
using System;
using TaldeVel;
using LCSDataStructures;

public partial class AdjustBaselineFilter
{
	public AdjustBaselineFilter()
	{
		m_Parameters = new ParameterSet();
	}

	/// <summary>
	/// Subtracts the baseline of every plane: its minimum (eMinimum) or mean (eMean) per channel, or per pixel
	/// the smallest value of all channels, which is the autofluorescence all channels share
	/// (eEliminateAutoFluorescence). IncreaseDynamics stretches the result to the full range of the channel.
	/// </summary>
	override public void GenerateOutputData()
	{
		m_pOutputImage = null;
		if (m_pInputImage == null)
			return;
		m_pOutputImage = CreateOutputImage(GetType().ToString());
		ParameterSet parameters = m_Parameters;
		UpdatePlanes(-1, -1, delegate(CImageBlock[] src, CImageBlock[] dst)
		{
			int width = src[0].SizeX, height = src[0].SizeY;
			for (int c = 0; c < src.Length; ++c)
			{
				double[] values = src[c].Read();
				double baseline = double.MaxValue, mean = 0.0;
				foreach (double value in values)
				{
					baseline = Math.Min(baseline, value);
					mean += value / values.Length;
				}
				if (parameters.CorrectionMethod == EBaselineCorrectionMethod.eMean)
					baseline = mean;
				double max = 0.0;
				for (int i = 0; i < values.Length; ++i)
				{
					double level = baseline;
					if (parameters.CorrectionMethod == EBaselineCorrectionMethod.eEliminateAutoFluorescence)
					{
						level = double.MaxValue;
						for (int k = 0; k < src.Length; ++k)
							level = Math.Min(level, src[k].Get(i % width, i / width, 0));
					}
					values[i] = Math.Max(0.0, values[i] - level);
					max = Math.Max(max, values[i]);
				}
				double scale = (parameters.IncreaseDynamics && max > 0.0) ? dst[c].MaxValue / max : 1.0;
				for (int i = 0; i < values.Length; ++i)
					values[i] *= scale;
				dst[c].Write(values);
			}
			return true;
		});
	}
}
}
