// Stand-in for the native neighbourhood operations of the imaging back end (UnmanagedImageProcessing):
// convolution with a kernel and the morphological operators, on one channel plane or volume.
namespace UnmanagedImageProcessing
{
	using System;
	using System.Collections.Generic;
	using LCSDataStructures;

	/// <summary>
	/// Convolution and morphology on one image block. Borders repeat the nearest sample.
	/// </summary>
	public static unsafe class CKernelOperations
	{
		/// <summary>
		/// Convolves src with a kernel of kx*ky*kz weights (x fastest, centred) and writes dst.
		/// </summary>
		/// <returns>False if the filter was stopped.</returns>
		public static bool Convolve(CUnmanagedFilter* pFilter, CImageBlock src, CImageBlock dst, double[] kernel, int kx, int ky, int kz)
		{
			double[] input = src.Read();
			double[] output = new double[input.Length];
			for (int z = 0; z < src.SizeZ; ++z)
			{
				for (int y = 0; y < src.SizeY; ++y)
					for (int x = 0; x < src.SizeX; ++x)
					{
						double sum = 0.0;
						int k = 0;
						for (int dz = -(kz / 2); dz <= kz / 2; ++dz)
							for (int dy = -(ky / 2); dy <= ky / 2; ++dy)
								for (int dx = -(kx / 2); dx <= kx / 2; ++dx)
									sum += kernel[k++] * input[Index(src, x + dx, y + dy, z + dz)];
						output[Index(src, x, y, z)] = sum;
					}
				if (!Step(pFilter, (z + 1.0) / src.SizeZ))
					return false;
			}
			dst.Write(output);
			return true;
		}

		/// <summary>
		/// Applies a morphological operator with a structuring element of half sizes rx, ry, rz.
		/// </summary>
		/// <param name="operation">0 erosion, 1 dilation, 2 opening, 3 closing, 4 top hat, 5 bottom hat, 6 median.</param>
		/// <param name="shape">0 box, 1 cross, 2 ellipsoid.</param>
		/// <param name="iterations">How often the operator is applied.</param>
		/// <returns>False if the filter was stopped.</returns>
		public static bool Morphology(CUnmanagedFilter* pFilter, CImageBlock src, CImageBlock dst, int operation, int shape, int rx, int ry, int rz, int iterations)
		{
			int[] offsets = CreateElement(shape, rx, ry, rz);
			double[] original = src.Read();
			double[] values = original;
			if (iterations < 1)
				iterations = 1;
			for (int i = 0; i < iterations; ++i)
			{
				switch (operation)
				{
					case 0: values = Rank(src, values, offsets, -1); break;
					case 1: values = Rank(src, values, offsets, 1); break;
					case 2: values = Rank(src, Rank(src, values, offsets, -1), offsets, 1); break;
					case 3: values = Rank(src, Rank(src, values, offsets, 1), offsets, -1); break;
					case 6: values = Rank(src, values, offsets, 0); break;
					case 4:
					case 5:
						double[] smooth = (operation == 4)
							? Rank(src, Rank(src, values, offsets, -1), offsets, 1)
							: Rank(src, Rank(src, values, offsets, 1), offsets, -1);
						double[] hat = new double[values.Length];
						for (int j = 0; j < hat.Length; ++j)
							hat[j] = (operation == 4) ? values[j] - smooth[j] : smooth[j] - values[j];
						values = hat;
						break;
					default:
						throw new ArgumentException("Unknown morphological operation " + operation);
				}
				if (!Step(pFilter, (i + 1.0) / iterations))
					return false;
			}
			dst.Write(values);
			return true;
		}

		/// <summary>
		/// Minimum (mode -1), maximum (1) or median (0) of the neighbourhood of every sample.
		/// </summary>
		private static double[] Rank(CImageBlock block, double[] values, int[] offsets, int mode)
		{
			double[] result = new double[values.Length];
			double[] window = new double[offsets.Length / 3];
			for (int z = 0; z < block.SizeZ; ++z)
				for (int y = 0; y < block.SizeY; ++y)
					for (int x = 0; x < block.SizeX; ++x)
					{
						for (int k = 0; k < window.Length; ++k)
							window[k] = values[Index(block, x + offsets[3 * k], y + offsets[3 * k + 1], z + offsets[3 * k + 2])];
						double r;
						if (mode == 0)
						{
							Array.Sort(window);
							r = window[window.Length / 2];
						}
						else
						{
							r = window[0];
							for (int k = 1; k < window.Length; ++k)
								r = (mode < 0) ? Math.Min(r, window[k]) : Math.Max(r, window[k]);
						}
						result[Index(block, x, y, z)] = r;
					}
			return result;
		}

		/// <summary>
		/// Offsets (dx, dy, dz triples) of the structuring element.
		/// </summary>
		private static int[] CreateElement(int shape, int rx, int ry, int rz)
		{
			List<int> offsets = new List<int>();
			for (int dz = -rz; dz <= rz; ++dz)
				for (int dy = -ry; dy <= ry; ++dy)
					for (int dx = -rx; dx <= rx; ++dx)
					{
						bool inside = true;
						if (shape == 1)
							inside = ((dx != 0 ? 1 : 0) + (dy != 0 ? 1 : 0) + (dz != 0 ? 1 : 0)) <= 1;
						else if (shape == 2)
							inside = Square(dx, rx) + Square(dy, ry) + Square(dz, rz) <= 1.0;
						if (inside)
						{
							offsets.Add(dx);
							offsets.Add(dy);
							offsets.Add(dz);
						}
					}
			return offsets.ToArray();
		}

		private static double Square(int d, int r)
		{
			return (r == 0) ? 0.0 : (double)(d * d) / (r * r);
		}

		/// <summary>
		/// Array index of x, y, z with the coordinates clamped into the block.
		/// </summary>
		internal static int Index(CImageBlock block, int x, int y, int z)
		{
			x = Math.Max(0, Math.Min(block.SizeX - 1, x));
			y = Math.Max(0, Math.Min(block.SizeY - 1, y));
			z = Math.Max(0, Math.Min(block.SizeZ - 1, z));
			return (z * block.SizeY + y) * block.SizeX + x;
		}

		/// <summary>
		/// Reports progress if there is a native filter; false once it was stopped.
		/// </summary>
		internal static bool Step(CUnmanagedFilter* pFilter, double progress)
		{
			return (pFilter == null) || pFilter->ReportProgress(progress);
		}
	}
}
