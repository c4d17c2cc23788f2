/*
 * Gives stage n of an extended midpoint rule for funk after the substitution x=aa+t², integrating
 * 2t·funk(aa+t²) over t in [0, sqrt(bb-aa)]. Each stage refines the s kept from the previous call,
 * so n must rise from 1.
 */
using System;

namespace PeldaRa.IntegrationOfFunctions
{
	public class Midsql
	{
		double s;
		public Midsql() {}
		public double midsql(Delegates.FunctionDoubleToDouble funk, double aa, double bb, int n) {
			double x,tnm,sum,del,ddel,b;
			int it,j;
			// If bb is less than aa, Math.Sqrt returns NaN.
			double y = Math.Sqrt(bb-aa);
			b=0.0;
			if (n == 1) {
				x = 0.5*(b+y);
				return s=(y-b)*(2.0*x*funk.Invoke(aa+x*x));
			} else {
				it=1;
				for (j=1;j<n-1;j++) it *= 3;
				tnm=it;
				del = (y-b)/(3.0*tnm);
				ddel = del+del;
				x=b+0.5*del;
				sum=0.0;
				for (j=1;j<=it;j++) {
					sum += 2.0*x*funk.Invoke(aa+x*x);
					x += ddel;
					sum += 2.0*x*funk.Invoke(aa+x*x);
					x += del;
				}
				s=(s+(y-b)*sum/tnm)/3.0;
				return s;
			}
		}
	}
}
