using System;
namespace PeldaRa.SolutionOfLinearAlgebraicEquations
{
	/// <summary>
	/// Gauss-Jordan elimination with full pivoting; replaces a by its inverse and b by the
	/// solutions, in place.
	/// </summary>
	public class Gaussj
	{
		public Gaussj()
		{ }
		
		//From 0 to n
		public void gaussj(double[,] a, int n, double[,] b, int m)
		{
			int[] indxc, indxr, ipiv;
			int i, icol = 0, irow = 0, j, k, l, ll;
			double big, dum, pivinv;
			
			indxc = new int[n];
			indxr = new int[n];
			ipiv = new int[n];
			
			for(j=0; j<n; j++)
				ipiv[j] = 0;

			for(i=0; i<n; i++)
			{ 
				 /* This is the main loop over columns to be reduced*/
				 big = 0.0;
				 for(j=0; j<n; j++)
				 { //This is the outer loop of the search for a pivot elem.
					// ipiv marks columns already used as pivots; a count above 1 would mean a
					// singular matrix.
					if(ipiv[j]!=1)
					{
						for(k=0; k<n; k++)
						{
							if(ipiv[k] == 0)
							{
								// The largest remaining element is chosen as pivot to limit
								// round-off growth.
								if (Math.Abs(a[j, k]) >= big)
								{
									big=Math.Abs(a[j, k]);
									irow = j;
									icol = k;
								}
							}
						}
					}
				 }
				 ++(ipiv[icol]);
				 if (irow != (icol))
				 { //Swap rows to put pivot element on diagonal
					for(l=0; l<n; l++)
					{
						dum=a[irow, l];
						a[irow, l]=a[icol, l];
						a[icol, l]=dum;
					}
					for(l=0; l<m; l++)
					{
						dum=b[irow, l];
						b[irow, l]=b[icol, l];
						b[icol, l]=dum;
					}
				 }
				 indxr[i]=irow; //We are now ready to divide the pivot row by the
				 indxc[i]=icol; //pivot element, located at irow and icol
				 
				 // A zero pivot prints a message and stops the elimination with an
				 // exception.
				 if (a[icol, icol] == 0.0)
				 {
				 	try
					{
						throw new System.Exception();
					} 
					catch (System.Exception e) 
					{
						System.Console.WriteLine("gaussj(): Singular Matrix - Not fitable");
						throw new System.ArithmeticException("gaussj(): Singular Matrix - Not fitable", e);
					}
				 }
				 
				 pivinv = 1.0/a[icol, icol];
				 // Setting the diagonal to 1 before scaling makes the pivot position hold 1/pivot
				 // afterwards, building the inverse in place.
				 a[icol, icol] = 1.0;
				 for(l=0; l<n; l++)
				 	a[icol, l] *= pivinv;
				 for(l=0; l<m; l++)
				 	b[icol, l] *= pivinv;
				 	
				 for(ll=0; ll<n; ll++)
				 { //Next, reduce the rows
					if ((ll) != (icol))
					{
						dum=a[ll, icol];
						a[ll, icol]=0.0;
						for(l=0; l<n; l++)
							a[ll, l] -= a[icol, l]*dum;
						for(l=0; l<m; l++)
							b[ll, l] -= b[icol, l]*dum;
					}
				 }
			} // End loop for reduce colm
			
			// Row swaps of the original system become column swaps of the inverse, undone in
			// reverse order.
			for(i=(n-1); i>=0; i--) //Unscramble the perm as col interchanges
			{
				if (indxr[i] != indxc[i])
				{
					for(j=0; j<n; j++)
					{
						dum = a[j, indxr[i]];
						a[j, indxr[i]] = a[j, indxc[i]];
						a[j, indxc[i]] = dum;
					}
				}
			}
		}		
	}
}
