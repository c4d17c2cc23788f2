namespace ImageProcessing
{
using System;
using System.Collections.Generic;
using TaldeVel;
using LCSDataStructures;

public partial class AutoDyeSeparationFilter
{
	public AutoDyeSeparationFilter()
	{
		m_Parameters = new ParameterSet();
	}

	/// <summary>
	/// Finds DyeCount dye spectra in every plane and separates them like the manual dye separation.
	/// The spectra are the centres of DyeCount clusters (k-means) of the normalised channel vectors of the
	/// bright pixels: above half the brightest sum for strong tracing, above a tenth for weak tracing.
	/// </summary>
	override public void GenerateOutputData()
	{
		m_pOutputImage = null;
		if (!VerifyParameters())
			return;
		m_pOutputImage = CreateOutputImage(GetType().ToString());
		ParameterSet parameters = m_Parameters;
		UpdatePlanes(-1, -1, delegate(CImageBlock[] src, CImageBlock[] dst)
		{
			double[,] matrix = FindSpectra(src, parameters.DyeCount, parameters.CorrectionMethod == ETracingMethod.eStrong ? 0.5 : 0.1);
			return ManualDyeSeparationFilter.Unmix(matrix, src, dst, parameters.RescaleIntensityPerChannel);
		});
	}

	/// <summary>
	/// At most as many dyes as channels.
	/// </summary>
	protected override bool VerifyParameters()
	{
		return m_pInputImage != null && m_Parameters.DyeCount >= 1 && m_Parameters.DyeCount <= m_pInputImage.GetImageDescription().NumberOfChannels;
	}

	/// <summary>
	/// The input's dimensions with one channel per dye.
	/// </summary>
	protected override DMImageDescription CreateOutputImageDescription()
	{
		if (m_pInputImage == null)
			return null;
		return ManualDyeSeparationFilter.CreateDyeDescription(m_pInputImage.GetImageDescription(), Math.Max(1, m_Parameters.DyeCount));
	}

	/// <summary>
	/// Spectra (rows, summing to 1) of the dyes of a plane.
	/// </summary>
	private static double[,] FindSpectra(CImageBlock[] src, int dyes, double level)
	{
		int channels = src.Length;
		double brightest = 0.0;
		for (int y = 0; y < src[0].SizeY; ++y)
			for (int x = 0; x < src[0].SizeX; ++x)
				brightest = Math.Max(brightest, Sum(src, x, y));
		List<double[]> samples = new List<double[]>();
		for (int y = 0; y < src[0].SizeY; ++y)
			for (int x = 0; x < src[0].SizeX; ++x)
			{
				double sum = Sum(src, x, y);
				if (sum <= 0.0 || sum < level * brightest)
					continue;
				double[] spectrum = new double[channels];
				for (int c = 0; c < channels; ++c)
					spectrum[c] = src[c].Get(x, y, 0) / sum;
				samples.Add(spectrum);
			}
		double[,] centres = new double[dyes, channels];
		if (samples.Count == 0)
		{
			// Nothing bright: every dye is taken as pure in its own channel.
			for (int d = 0; d < dyes; ++d)
				centres[d, d] = 1.0;
			return centres;
		}
		// Start from samples far apart: each next centre is the sample farthest from the centres chosen.
		List<double[]> chosen = new List<double[]>();
		chosen.Add(samples[0]);
		while (chosen.Count < dyes)
		{
			double[] farthest = samples[0];
			double distance = -1.0;
			foreach (double[] sample in samples)
			{
				double nearest = double.MaxValue;
				foreach (double[] centre in chosen)
					nearest = Math.Min(nearest, Distance(sample, centre));
				if (nearest > distance)
				{
					distance = nearest;
					farthest = sample;
				}
			}
			chosen.Add(farthest);
		}
		for (int d = 0; d < dyes; ++d)
			for (int c = 0; c < channels; ++c)
				centres[d, c] = chosen[d][c];
		for (int iteration = 0; iteration < 20; ++iteration)
		{
			double[,] sums = new double[dyes, channels];
			int[] counts = new int[dyes];
			foreach (double[] sample in samples)
			{
				int best = 0;
				double bestDistance = double.MaxValue;
				for (int d = 0; d < dyes; ++d)
				{
					double[] centre = new double[channels];
					for (int c = 0; c < channels; ++c)
						centre[c] = centres[d, c];
					double distance = Distance(sample, centre);
					if (distance < bestDistance)
					{
						bestDistance = distance;
						best = d;
					}
				}
				counts[best]++;
				for (int c = 0; c < channels; ++c)
					sums[best, c] += sample[c];
			}
			for (int d = 0; d < dyes; ++d)
				if (counts[d] > 0)
					for (int c = 0; c < channels; ++c)
						centres[d, c] = sums[d, c] / counts[d];
		}
		return centres;
	}

	private static double Sum(CImageBlock[] src, int x, int y)
	{
		double sum = 0.0;
		foreach (CImageBlock block in src)
			sum += block.Get(x, y, 0);
		return sum;
	}

	private static double Distance(double[] a, double[] b)
	{
		double sum = 0.0;
		for (int i = 0; i < a.Length; ++i)
			sum += (a[i] - b[i]) * (a[i] - b[i]);
		return sum;
	}
}
}
