// Stand-in for the native deconvolution of the imaging back end (UnmanagedImageProcessing): plain
// iterative deconvolution of one channel volume with a point spread function.
namespace UnmanagedImageProcessing
{
	using System;
	using System.Collections.Generic;
	using LCSDataStructures;

	/// <summary>
	/// Iterative deconvolution in the spatial domain. Borders repeat the nearest sample.
	/// </summary>
	public static unsafe class CDeconvolution
	{
		/// <summary>
		/// Deconvolves src with the psf (px*py*pz weights, x fastest, centred) and writes dst.
		/// </summary>
		/// <param name="method">0 Landweber (inverse filter), 1 Richardson-Lucy (expectation maximisation), 2 Gold's ratio method,
		/// 3 Landweber with Tikhonov regularisation (Wiener-like).</param>
		/// <param name="iterations">Number of iterations.</param>
		/// <param name="regularisation">Weight of the Tikhonov term of method 3.</param>
		/// <param name="guess">First estimate: 0 the image, 1 the image smoothed over 3x3, 2 its mean everywhere.</param>
		/// <returns>False if the filter was stopped.</returns>
		public static bool Deconvolve(CUnmanagedFilter* pFilter, CImageBlock src, double[] psf, int px, int py, int pz,
			CImageBlock dst, int method, int iterations, double regularisation, int guess)
		{
			List<int> taps = new List<int>();
			List<double> weights = new List<double>();
			double total = 0.0, peak = 0.0;
			foreach (double p in psf)
			{
				total += p;
				peak = Math.Max(peak, p);
			}
			if (total <= 0.0)
				throw new ArgumentException("The point spread function is empty.");
			// Weights below a ten-thousandth of the peak are dropped; they change nothing visible.
			int k = 0;
			for (int dz = -(pz / 2); dz < pz - pz / 2; ++dz)
				for (int dy = -(py / 2); dy < py - py / 2; ++dy)
					for (int dx = -(px / 2); dx < px - px / 2; ++dx, ++k)
						if (psf[k] > peak * 1e-4)
						{
							taps.Add(dx);
							taps.Add(dy);
							taps.Add(dz);
							weights.Add(psf[k] / total);
						}

			double[] image = src.Read();
			double[] estimate = (double[])image.Clone();
			if (guess == 1)
			{
				estimate = SmoothPlanes(src, image);
			}
			else if (guess == 2)
			{
				double average = 0.0;
				foreach (double v in image)
					average += v / image.Length;
				for (int i = 0; i < estimate.Length; ++i)
					estimate[i] = average;
			}
			for (int i = 0; i < iterations; ++i)
			{
				double[] blurred = Convolve(src, estimate, taps, weights, 1);
				double[] correction = new double[image.Length];
				for (int j = 0; j < image.Length; ++j)
				{
					if (method == 0 || method == 3)
						correction[j] = image[j] - blurred[j];
					else
						correction[j] = (blurred[j] > 1e-12) ? image[j] / blurred[j] : 0.0;
				}
				if (method != 2)
					correction = Convolve(src, correction, taps, weights, -1);
				for (int j = 0; j < image.Length; ++j)
				{
					if (method == 3)
						estimate[j] += correction[j] - regularisation * estimate[j];
					else
						estimate[j] = (method == 0) ? estimate[j] + correction[j] : estimate[j] * correction[j];
					if (estimate[j] < 0.0)
						estimate[j] = 0.0;
				}
				if (!CKernelOperations.Step(pFilter, (i + 1.0) / iterations))
					return false;
			}
			dst.Write(estimate);
			return true;
		}

		/// <summary>
		/// Mean over the 3x3 neighbourhood in each plane.
		/// </summary>
		private static double[] SmoothPlanes(CImageBlock block, double[] values)
		{
			double[] result = new double[values.Length];
			for (int z = 0; z < block.SizeZ; ++z)
				for (int y = 0; y < block.SizeY; ++y)
					for (int x = 0; x < block.SizeX; ++x)
					{
						double sum = 0.0;
						for (int dy = -1; dy <= 1; ++dy)
							for (int dx = -1; dx <= 1; ++dx)
								sum += values[CKernelOperations.Index(block, x + dx, y + dy, z)];
						result[(z * block.SizeY + y) * block.SizeX + x] = sum / 9.0;
					}
			return result;
		}

		/// <summary>
		/// Convolution (direction 1) or correlation (direction -1) with the sparse psf.
		/// </summary>
		private static double[] Convolve(CImageBlock block, double[] values, List<int> taps, List<double> weights, int direction)
		{
			double[] result = new double[values.Length];
			for (int z = 0; z < block.SizeZ; ++z)
				for (int y = 0; y < block.SizeY; ++y)
					for (int x = 0; x < block.SizeX; ++x)
					{
						double sum = 0.0;
						for (int t = 0; t < weights.Count; ++t)
							sum += weights[t] * values[CKernelOperations.Index(block, x - direction * taps[3 * t],
								y - direction * taps[3 * t + 1], z - direction * taps[3 * t + 2])];
						result[(z * block.SizeY + y) * block.SizeX + x] = sum;
					}
			return result;
		}
	}
}
