using System;

namespace PeldaRa.SpecialFunctions
{
	/// <summary>
	/// Regularized incomplete beta function I_x(a,b) for 0 &lt;= x &lt;= 1.
	/// </summary>
	public class Betai
	{
		public Betai()
		{ }

		public double betai(double a, double b, double x)
		{
			Gammln g = new Gammln();
			Betacf cf = new Betacf();
			double bt;

			// A bad x shows a dialog but is still evaluated.
			if (x < 0.0 || x > 1.0)
				try
				{
					throw new Exception();
				}
				catch (Exception)
				{
					System.Windows.Forms.MessageBox.Show("Bad x in routine betai", "Invalid method", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
			if (x == 0.0 || x == 1.0)
				bt = 0.0;
			else
				bt = Math.Exp(g.gammln(a+b)-g.gammln(a)-g.gammln(b)+a*Math.Log(x)+b*Math.Log(1.0-x));
			// The continued fraction converges fast below (a+1)/(a+b+2); above it the symmetry
			// I_x(a,b) = 1 - I_(1-x)(b,a) is used.
			if (x < (a+1.0)/(a+b+2.0))
				return bt*cf.betacf(a, b, x)/a;
			else
				return 1.0-bt*cf.betacf(b, a, 1.0-x)/b;
		}
	}
}
