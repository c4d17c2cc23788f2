/*
 * Evaluates the regularized lower incomplete gamma function P(a,x) by its power series. The value
 * is stored for Gamser, and ln Γ(a) from Gammln is stored for Gln.
 */
using System;
using System.Windows.Forms;

namespace PeldaRa.SpecialFunctions
{
	public class Gser
	{
		double gamser;
		double gln;
		int ITMAX=100;
		double EPS=3.0e-7;
		
		public double Gamser {
			get { return gamser; }
		}
		
		public double Gln {
			get { return gln; }
		}
		
		public Gser() {}

		public void gser(double a, double x) {
			Gammln g=new Gammln();
			int n;
			double sum,del,ap;
			
			gln=g.gammln(a);
			// x=0 yields 0; a negative x shows a dialog and also yields 0.
			if (x <= 0.0) {
				if (x < 0.0)
				try {
					throw new Exception();
				} catch (Exception) {
					MessageBox.Show("x less than 0 in routine gser", "Invalid method", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				gamser=0.0;
				return;
			} else {
				ap=a;
				del=sum=1.0/a;
				// Each term is the previous one times x/(a+n); e.g. a=1, x=1 gives the terms 1,
				// 1/2, 1/6, …
				for (n=1;n<=ITMAX;n++) {
					++ap;
					del *= x/ap;
					sum += del;
					// The series stops when the newest term falls below EPS relative to the sum.
					if ( Math.Abs(del) < Math.Abs(sum)*EPS ) {
						gamser=sum*Math.Exp(-x+a*Math.Log(x)-(gln));
						return;
					}
				}
				// If ITMAX terms pass without convergence, only a dialog appears and gamser is not
				// assigned.
				try {
					throw new Exception();
				} catch (Exception) {
					MessageBox.Show("a too large, ITMAX too small in routine gser", "Invalid method", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}
	}
}
