/*
 * Rewrites polynomial coefficients d[0..n-1] in place: d[k] is scaled by (2/(b-a))^k, then
 * repeated synthetic division shifts the variable by (a+b)/2.
 */
namespace PeldaRa.EvaluationOfFunctions
{
	public class Pcshft
	{
		public Pcshft() {}

		public void pcshft(double a, double b, double[] d, int n) {
			int k,k1;
			double cnst,fac;

			cnst=2.0/(b-a);
			fac=cnst;
			for (k=1;k<n;k++) {
				d[k] *= fac;
				fac *= cnst;
			}
			cnst=0.5*(a+b);
			for (k1=0;k1<=n-2;k1++)
				for (k=n-2;k>=k1;k--)
					d[k] -= cnst*d[k+1];
		}
	}
}
