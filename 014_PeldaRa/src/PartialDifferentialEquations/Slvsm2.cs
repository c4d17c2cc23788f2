using System;

namespace PeldaRa.PartialDifferentialEquations
{
	/// <summary>
	/// Exact solution of L(u) = Laplacian(u) + u^2 = rhs on the coarsest 3 by 3 grid, where only
	/// the centre point is free and the boundary is zero.
	/// </summary>
	public class Slvsm2
	{
		public Slvsm2()
		{}

		public void slvsm2(double[,] u, double[,] rhs)
		{
			int i, j;
			double disc, fact, h = 0.5;

			for (i=0; i<3; i++)
				for (j=0; j<3; j++)
					u[i, j] = 0.0;
			// The centre solves u^2 - (4/h^2) u - rhs = 0; the root near -rhs*h^2/4 is taken, in
			// the form that avoids cancellation.
			fact = 2.0/(h*h);
			disc = Math.Sqrt(fact*fact+rhs[1, 1]);
			u[1, 1] = -rhs[1, 1]/(fact+disc);
		}
	}
}
