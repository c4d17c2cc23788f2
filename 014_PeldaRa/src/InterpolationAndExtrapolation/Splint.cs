/*
 * Evaluates a cubic spline at x from xa, ya and the second derivatives y2a, and stores the value
 * for Y. Bisection over xa, which must increase, finds the bracketing pair klo and khi.
 */
using System;
using System.Windows.Forms;

namespace PeldaRa.InterpolationAndExtrapolation
{
	public class Splint
	{
		double y;

		public double Y {
			get { return y; }
		}

		public Splint() {}

		public void splint(double[] xa, double[] ya, double[] y2a, int n, double x) {
			int k;
			int klo=0;
			int khi=n-1;
			double h,b,a;
			while (khi-klo > 1) {
				// This equals floor((khi+klo)/2); e.g. klo=0 and khi=9 give k=4.
				k=((khi+klo+2) >> 1)-1;
				if (xa[k] > x) khi=k;
				else klo=k;
			}
			h=xa[khi]-xa[klo];
			if (h == 0.0)
				try {
					throw new Exception();
				} catch (Exception) {
					MessageBox.Show("Bad xa input to routine splint", "Invalid method", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			a=(xa[khi]-x)/h;
			b=(x-xa[klo])/h;
			// a and b are linear weights that sum to 1; the cubic terms add the y2a curvature and
			// vanish at both ends.
			y=a*ya[klo]+b*ya[khi]+((a*a*a-a)*y2a[klo]+(b*b*b-b)*y2a[khi])*(h*h)/6.0;
		}
	}
}
