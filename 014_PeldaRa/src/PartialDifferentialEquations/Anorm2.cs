using System;

namespace PeldaRa.PartialDifferentialEquations
{
	/// <summary>
	/// Euclidean norm of the n by n grid a divided by n, a grid-independent measure of a residual.
	/// </summary>
	public class Anorm2
	{
		public Anorm2()
		{}

		public double anorm2(double[,] a, int n)
		{
			int i, j;
			double sum = 0.0;
			for (j=0; j<n; j++)
				for (i=0; i<n; i++)
					sum += a[i, j]*a[i, j];
			return Math.Sqrt(sum)/n;
		}
	}
}
