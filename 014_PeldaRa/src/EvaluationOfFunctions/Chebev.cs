/*
 * Evaluates at x a Chebyshev series with coefficients c[0..m-1] by mapping [a,b] onto [-1,1] and
 * running the Clenshaw recurrence downward from c[m-1]. An x outside [a,b] shows a dialog, and
 * evaluation then continues.
 */
using System;

namespace PeldaRa.EvaluationOfFunctions
{
	public class Chebev
	{
		
		public Chebev() {}
		
		public double chebev(double a, double b, double[] c, int m, double x) {
			double d=0.0;
			double dd=0.0;
			if ((x-a)*(x-b) > 0.0)
				try {
					throw new Exception();
				} catch (Exception) {
					System.Windows.Forms.MessageBox.Show("x not in range in routine chebev", "Invalid method", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
			double sv;
			// Maps x onto [-1,1]; e.g. a=0, b=4, x=3 gives y=0.5.
			double y = (2.0*x-a-b)/(b-a);
			double y2=2.0*y;
			for (int j=m-1; j>=1; j--) {
				sv = d;
				d = y2*d-dd+c[j];
				dd = sv;
			}
			// c[0] enters at half weight here, which is why the loop stops at j=1.
			return y*d-dd+0.5*c[0];
		}
	}
}
