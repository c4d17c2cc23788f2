namespace PeldaRa.SolutionOfLinearAlgebraicEquations
{
	/// <summary>
	/// Solves A x = b from the singular value decomposition A = U W V^T of svdcmp, for u[0..m-1,
	/// 0..n-1]; zeroed singular values are skipped, giving the least-squares solution of smallest
	/// norm.
	/// </summary>
	public class Svbksb
	{
		public Svbksb()
		{ }

		public void svbksb(double[,] u, double[] w, double[,] v, int m, int n, double[] b, double[] x)
		{
			int jj, j, i;
			double s;
			double[] tmp = new double[n];

			// tmp = W^-1 U^T b, with 1/0 taken as 0.
			for (j=0; j<n; j++)
			{
				s = 0.0;
				if (w[j] != 0.0)
				{
					for (i=0; i<m; i++)
						s += u[i, j]*b[i];
					s /= w[j];
				}
				tmp[j] = s;
			}
			for (j=0; j<n; j++)
			{
				s = 0.0;
				for (jj=0; jj<n; jj++)
					s += v[j, jj]*tmp[jj];
				x[j] = s;
			}
		}
	}
}
