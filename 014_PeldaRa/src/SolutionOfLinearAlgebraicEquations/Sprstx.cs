/*
 * Multiplies the transpose of a row-indexed sparse matrix by x into b; sa[0..n-1] holds the
 * diagonal, and row i's off-diagonal values and 1-based columns sit from index ija[i]-1 up to
 * ija[i+1]-1.
 */
using System;
namespace PeldaRa.SolutionOfLinearAlgebraicEquations
{
	public class Sprstx
	{
		public Sprstx()
		{ }
		
		public void sprstx(double[] sa, ulong[] ija, double[] x, double[] b, ulong n)
		{
			ulong i, k;
			
			// A mismatch only shows a message box, and the product is still computed.
			if (ija[0] != n+2) 
			{
				try
				{
					throw new System.Exception();
				} 
				catch (System.Exception e) 
				{
					System.Windows.Forms.MessageBox.Show("mismatched vector and matrix in sprstx",
						"Invalid method", System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			
			for(i=0; i<n; i++)
			{
				b[i] = sa[i]*x[i];
			}
			
			// Entry (i, j) adds to b[j], so the diagonal pass must run first.
			for(i=0; i<n; i++)
			{
				for(k=(ija[i]-1); k<(ija[i+1]-1); k++)
				{
					ulong j = ija[k]-1;
					b[j] = b[j] + sa[k]*x[i];
				}
			}
		}
	}
}
