/*
 * Gives stage n of an extended midpoint rule for funk after the substitution t=exp(-x), so the
 * variable runs over [0, exp(-aa)]. Stage 1 sets s from one midpoint, and each later stage refines
 * the stored s, so calls must use n=1,2,3 in order.
 */
using System;

namespace PeldaRa.IntegrationOfFunctions
{
	public class Midexp
	{
		double s;
		public Midexp() {}

		public double midexp(Delegates.FunctionDoubleToDouble funk, double aa, double bb, int n) {
			double x,tnm,sum,del,ddel,b;
			int it,j;
			double y = Math.Exp(-aa);
			b=0.0;
			if (n == 1) {
				x = 0.5*(b+y);
				return s=(y-b)*(funk.Invoke(-Math.Log(x))/x);
			} else {
				it=1;
				for (j=1;j<n-1;j++) it *= 3;
				tnm=it;
				del = (y-b)/(3.0*tnm);
				ddel = del+del;
				x=b+0.5*del;
				sum=0.0;
				for (j=1;j<=it;j++) {
					sum += funk.Invoke(-Math.Log(x))/x;
					x += ddel;
					sum += funk.Invoke(-Math.Log(x))/x;
					x += del;
				}
				// Stage n adds 2*3^(n-2) points; e.g. n=2 gives it=1 and new points at 1/6 and 5/6
				// of [0,y].
				s=(s+(y-b)*sum/tnm)/3.0;
				return s;
			}
		}
	}
}
