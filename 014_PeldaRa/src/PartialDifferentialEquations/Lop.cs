namespace PeldaRa.PartialDifferentialEquations
{
	/// <summary>
	/// The nonlinear operator of the multigrid example, L(u) = Laplacian(u) + u^2, on the interior
	/// of an n by n grid of spacing 1/(n-1); the boundary of output is set to zero.
	/// </summary>
	public class Lop
	{
		public Lop()
		{}

		public void lop(double[,] output, double[,] u, int n)
		{
			int i, j;
			double h, h2i;

			h = 1.0/(n-1);
			h2i = 1.0/(h*h);
			for (j=1; j<n-1; j++)
				for (i=1; i<n-1; i++)
					output[i, j] = h2i*(u[i+1, j]+u[i-1, j]+u[i, j+1]+u[i, j-1]-4.0*u[i, j])+u[i, j]*u[i, j];
			for (i=0; i<n; i++)
				output[i, 0] = output[i, n-1] = output[0, i] = output[n-1, i] = 0.0;
		}
	}
}
