/*
 * Returns how much the tour length changes when three edges around tour positions n[0], n[1] and
 * n[2] are replaced by three others.
 */
using System;
namespace PeldaRa.MinimizationOrMaximizationOfFunctions
{
	public class Trncst
	{
		public Trncst()
		{ }

		public double trncst(double[] x, double[] y, int[] iorder, 
												 int ncity, int[] n)
		{
			double de;
			
			int j, jj;
			double[] xx = new double[6];
			double[] yy = new double[6];
			
			// Fills n[3] (after n[2]), n[4] (before n[0]) and n[5] (after n[1]) with 1-based
			// wraparound; with ncity = 10 and n[0] = 1, n[4] becomes 10.
			n[3] = 1 + (n[2]%ncity);
			n[4] = 1 + ((n[0] + ncity - 2)%ncity);
			n[5] = 1 + (n[1]%ncity);
			
			for(j=0; j<6; j++)
			{
				jj = iorder[n[j] - 1];
				xx[j] = x[jj - 1];
				yy[j] = y[jj - 1];	
			}
			
			// Removes edges n[4]-n[0], n[1]-n[5] and n[2]-n[3], and adds n[0]-n[2], n[1]-n[3] and
			// n[4]-n[5]; a negative result shortens the tour.
			de = -ALEN(xx[1], xx[5], yy[1], yy[5]);
			de -= ALEN(xx[0], xx[4], yy[0], yy[4]);
			de -= ALEN(xx[2], xx[3], yy[2], yy[3]);
			de += ALEN(xx[0], xx[2], yy[0], yy[2]);
			de += ALEN(xx[1], xx[3], yy[1], yy[3]);
			de += ALEN(xx[4], xx[5], yy[4], yy[5]);
			
			return de;
		}
		
		private double ALEN(double a, double b, double c, double d)
		{
			return Math.Sqrt((b-a)*(b-a)+(d-c)*(d-c));
		}
	}
}
