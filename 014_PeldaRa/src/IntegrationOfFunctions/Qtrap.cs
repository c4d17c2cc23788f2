/*
 * Integrates func over [a,b] by calling Trapzd for stages 1 to JMAX in order. It stops once two
 * successive estimates agree within the relative tolerance EPS. After JMAX stages without
 * agreement it shows a dialog and returns NaN.
 */
using System;
using System.Windows.Forms;

namespace PeldaRa.IntegrationOfFunctions
{
	public class Qtrap
	{

		double EPS = 1.0e-5;
		int JMAX = 20;
		public Qtrap() {}
		
		public double qtrap(Delegates.FunctionDoubleToDouble func, double a, double b) {
			Trapzd t=new Trapzd();
			int j;
			double s, olds = 0.0;
			for (j=1; j<=JMAX; j++) {
				s = t.trapzd(func, a, b, j);
				// Convergence is tested only after stage 5, so agreement between the coarse early
				// stages cannot end the loop.
				if (j > 5) {
					// The both-zero case covers an integral of zero, where the relative test can
					// never pass.
					if (Math.Abs(s - olds) < (EPS * Math.Abs(olds)) ||
						(s == 0.0 && olds == 0.0)) return s;
				}
				olds = s;
			}
			try {
				throw new Exception();
			} catch (Exception) {
				MessageBox.Show("Too many steps in routine qtrap", "Invalid method", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			// NaN is returned so the failure cannot be mistaken for a valid result.
			return double.NaN;
		}
	}
}
