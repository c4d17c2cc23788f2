// Stand-in for the native volume projection of the imaging back end (UnmanagedImageProcessing):
// renders one channel volume into a plane along a rotated viewing direction.
namespace UnmanagedImageProcessing
{
	using System;
	using LCSDataStructures;

	/// <summary>
	/// Ray casting projection of a volume (nearest sample, one voxel steps, front to back).
	/// </summary>
	public static unsafe class CProjection
	{
		/// <summary>
		/// Projects the volume src into the plane dst (same x and y size).
		/// </summary>
		/// <param name="method">0 maximum, 1 average, 2 transparent, 3 height of the brightest sample.</param>
		/// <param name="angleX">Rotation about x in degrees; angleY and angleZ likewise.</param>
		/// <param name="zScale">Height of one z slice in units of the x spacing.</param>
		/// <param name="threshold">Samples below it are left out of the transparent and height methods.</param>
		/// <param name="transparency">0 (opaque) ... 1 (fully transparent) for the transparent method.</param>
		/// <returns>False if the filter was stopped.</returns>
		public static bool Project(CUnmanagedFilter* pFilter, CImageBlock src, CImageBlock dst, int method,
			double angleX, double angleY, double angleZ, double zScale, double threshold, double transparency)
		{
			return Project(pFilter, src.Read(), src.SizeX, src.SizeY, src.SizeZ, src.MaxValue, dst, method,
				angleX, angleY, angleZ, zScale, threshold, transparency);
		}

		/// <summary>
		/// Projects a volume read before (sizeX*sizeY*sizeZ values, x fastest) with samples up to max.
		/// </summary>
		public static bool Project(CUnmanagedFilter* pFilter, double[] volume, int sizeX, int sizeY, int sizeZ, double max,
			CImageBlock dst, int method, double angleX, double angleY, double angleZ, double zScale, double threshold, double transparency)
		{
			CImageBlock src = new CImageBlock();
			src.SizeX = sizeX;
			src.SizeY = sizeY;
			src.SizeZ = sizeZ;
			if (zScale <= 0.0)
				zScale = 1.0;
			double[] m = RotationMatrix(angleX, angleY, angleZ);
			double cx = (src.SizeX - 1) / 2.0, cy = (src.SizeY - 1) / 2.0, cz = (src.SizeZ - 1) / 2.0 * zScale;
			double depth = src.SizeZ * zScale;
			// Ray length covers the volume in any direction; its parity keeps unrotated rays on the slices.
			int steps = (int)Math.Ceiling(Math.Sqrt(src.SizeX * src.SizeX + src.SizeY * src.SizeY + depth * depth));
			if ((steps - src.SizeZ) % 2 != 0)
				++steps;
			double w0 = (steps - 1) / 2.0;
			for (int v = 0; v < dst.SizeY; ++v)
			{
				for (int u = 0; u < dst.SizeX; ++u)
				{
					double maximum = 0.0, sum = 0.0, composite = 0.0, transmission = 1.0;
					int count = 0, brightest = -1;
					double brightestValue = -1.0;
					for (int t = 0; t < steps; ++t)
					{
						double pu = u - cx, pv = v - cy, pw = t - w0;
						// The view is turned by the rotation, so the volume point is the transposed rotation of the view point.
						double x = m[0] * pu + m[3] * pv + m[6] * pw + cx;
						double y = m[1] * pu + m[4] * pv + m[7] * pw + cy;
						double z = (m[2] * pu + m[5] * pv + m[8] * pw + cz) / zScale;
						int ix = (int)Math.Floor(x + 0.5), iy = (int)Math.Floor(y + 0.5), iz = (int)Math.Floor(z + 0.5);
						if (ix < 0 || iy < 0 || iz < 0 || ix >= src.SizeX || iy >= src.SizeY || iz >= src.SizeZ)
							continue;
						double s = volume[(iz * src.SizeY + iy) * src.SizeX + ix];
						++count;
						sum += s;
						maximum = Math.Max(maximum, s);
						if (s >= threshold)
						{
							if (s > brightestValue)
							{
								brightestValue = s;
								brightest = t;
							}
							double alpha = (1.0 - transparency) * s / max;
							composite += transmission * alpha * s;
							transmission *= 1.0 - alpha;
						}
					}
					double result;
					switch (method)
					{
						case 1: result = (count > 0) ? sum / count : 0.0; break;
						case 2: result = composite; break;
						case 3: result = (brightest < 0) ? 0.0 : (steps - 1 - brightest) * max / Math.Max(1, steps - 1); break;
						default: result = maximum; break;
					}
					dst.Set(u, v, 0, result);
				}
				if (!CKernelOperations.Step(pFilter, (v + 1.0) / dst.SizeY))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Row major 3x3 matrix of the rotation about x, then y, then z (degrees).
		/// </summary>
		private static double[] RotationMatrix(double angleX, double angleY, double angleZ)
		{
			double a = angleX * Math.PI / 180.0, b = angleY * Math.PI / 180.0, c = angleZ * Math.PI / 180.0;
			double[] rx = { 1, 0, 0, 0, Math.Cos(a), -Math.Sin(a), 0, Math.Sin(a), Math.Cos(a) };
			double[] ry = { Math.Cos(b), 0, Math.Sin(b), 0, 1, 0, -Math.Sin(b), 0, Math.Cos(b) };
			double[] rz = { Math.Cos(c), -Math.Sin(c), 0, Math.Sin(c), Math.Cos(c), 0, 0, 0, 1 };
			return Multiply(rz, Multiply(ry, rx));
		}

		private static double[] Multiply(double[] p, double[] q)
		{
			double[] r = new double[9];
			for (int i = 0; i < 3; ++i)
				for (int j = 0; j < 3; ++j)
					for (int k = 0; k < 3; ++k)
						r[3 * i + j] += p[3 * i + k] * q[3 * k + j];
			return r;
		}
	}
}
