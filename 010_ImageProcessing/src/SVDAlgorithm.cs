using System;
using CommonDataStructures.Mathematics;
namespace ImageProcessing
{
	/// <summary>
	/// Singular value decomposition (one-sided Jacobi) and the matrix inverse built on it.
	/// </summary>
	public class SVDAlgorithm
	{
		/// <summary>
		/// Singular values below this share of the largest one count as 0.
		/// </summary>
		private const double Tolerance = 1e-12;

		/// <summary>
		/// Inverse (pseudo inverse for singular or non-square matrices) of a matrix.
		/// </summary>
		public LMSMatrix InvertMatrix(LMSMatrix matrix)
		{
			double[,] values = new double[matrix.GetRows(), matrix.GetColums()];
			for (int i = 0; i < values.GetLength(0); ++i)
				for (int j = 0; j < values.GetLength(1); ++j)
					values[i, j] = matrix.GetAt(i, j);
			double[,] inverse = InvertMatrix(values);
			LMSMatrix result = new LMSMatrix(inverse.GetLength(0), inverse.GetLength(1));
			for (int i = 0; i < inverse.GetLength(0); ++i)
				for (int j = 0; j < inverse.GetLength(1); ++j)
					result.SetAt(i, j, inverse[i, j]);
			return result;
		}

		/// <summary>
		/// Inverse (pseudo inverse for singular or non-square matrices) A+ = V diag(1/w) U^T.
		/// </summary>
		internal double[,] InvertMatrix(double[,] matrix)
		{
			int rows = matrix.GetLength(0), cols = matrix.GetLength(1);
			double[,] u, v;
			double[] w;
			Decompose(matrix, out u, out w, out v);
			double wMax = 0.0;
			foreach (double value in w)
				wMax = Math.Max(wMax, value);
			double[,] inverse = new double[cols, rows];
			for (int i = 0; i < cols; ++i)
				for (int j = 0; j < rows; ++j)
				{
					double sum = 0.0;
					for (int k = 0; k < w.Length; ++k)
						if (w[k] > Tolerance * wMax)
							sum += v[i, k] / w[k] * u[j, k];
					inverse[i, j] = sum;
				}
			return inverse;
		}

		/// <summary>
		/// A = U diag(w) V^T with U rows x cols, w and V of size cols.
		/// </summary>
		internal void Decompose(double[,] matrix, out double[,] u, out double[] w, out double[,] v)
		{
			int rows = matrix.GetLength(0), cols = matrix.GetLength(1);
			u = (double[,])matrix.Clone();
			v = new double[cols, cols];
			for (int i = 0; i < cols; ++i)
				v[i, i] = 1.0;
			for (int sweep = 0; sweep < 60; ++sweep)
			{
				double off = 0.0;
				for (int p = 0; p < cols - 1; ++p)
					for (int q = p + 1; q < cols; ++q)
					{
						double alpha = 0.0, beta = 0.0, gamma = 0.0;
						for (int i = 0; i < rows; ++i)
						{
							alpha += u[i, p] * u[i, p];
							beta += u[i, q] * u[i, q];
							gamma += u[i, p] * u[i, q];
						}
						if (gamma == 0.0)
							continue;
						off = Math.Max(off, Math.Abs(gamma) / Math.Sqrt(alpha * beta));
						// Rotation that makes columns p and q orthogonal.
						double zeta = (beta - alpha) / (2.0 * gamma);
						double t = Math.Sign(zeta == 0.0 ? 1.0 : zeta) / (Math.Abs(zeta) + Math.Sqrt(1.0 + zeta * zeta));
						double c = 1.0 / Math.Sqrt(1.0 + t * t), s = c * t;
						for (int i = 0; i < rows; ++i)
						{
							double a = u[i, p], b = u[i, q];
							u[i, p] = c * a - s * b;
							u[i, q] = s * a + c * b;
						}
						for (int i = 0; i < cols; ++i)
						{
							double a = v[i, p], b = v[i, q];
							v[i, p] = c * a - s * b;
							v[i, q] = s * a + c * b;
						}
					}
				if (off < 1e-15)
					break;
			}
			w = new double[cols];
			for (int j = 0; j < cols; ++j)
			{
				double norm = 0.0;
				for (int i = 0; i < rows; ++i)
					norm += u[i, j] * u[i, j];
				w[j] = Math.Sqrt(norm);
				if (w[j] > 0.0)
					for (int i = 0; i < rows; ++i)
						u[i, j] /= w[j];
			}
		}
	}
}
