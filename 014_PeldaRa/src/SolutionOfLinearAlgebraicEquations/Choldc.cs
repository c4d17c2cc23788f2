/*
 * Cholesky-factors a symmetric positive-definite matrix in place. Input is read from the upper
 * triangle and diagonal, which stay unchanged. The lower factor goes below the diagonal, and its
 * diagonal goes to p.
 */
using System;
namespace PeldaRa.SolutionOfLinearAlgebraicEquations
{
	public class Choldc
	{
		public Choldc()
		{ }
		
		public void choldc(double[,] a, int n, double[] p)
		{
			int i, j, k;
			double sum;
			
			for(i=0; i<n; i++)
			{
				for(j=i; j<n; j++)
				{
					sum=a[i,j];
					for(k=i-1; k>=0; k--)
						sum -= a[i, k]*a[j, k];
					// j starts at i, so p[i] is set before column i divides by it; a non-positive
					// sum shows a message box and throws ArithmeticException.
					if(i == j)
					{
						if(sum <= 0.0)
						{
							try
							{
								throw new System.Exception();
							} 
							catch (System.Exception e) 
							{
								System.Windows.Forms.MessageBox.Show("choldc failed",
								"Invalid method", 
								System.Windows.Forms.MessageBoxButtons.OK, 
								System.Windows.Forms.MessageBoxIcon.Error);
								throw new System.ArithmeticException("choldc failed", e);
							}
						}
						p[i] = Math.Sqrt(sum);
					}
					else
						a[j,i]=sum/p[i];
				}
			}
		}
	}
}
