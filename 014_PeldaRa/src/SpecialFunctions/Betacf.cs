using System;

namespace PeldaRa.SpecialFunctions
{
	/// <summary>
	/// Continued fraction of the incomplete beta function, by the modified Lentz method; used by
	/// betai.
	/// </summary>
	public class Betacf
	{
		private int MAXIT = 100;
		private double EPS = 3.0e-7;
		private double FPMIN = 1.0e-30;

		public Betacf()
		{ }

		public double betacf(double a, double b, double x)
		{
			int m, m2;
			double aa, c, d, del, h, qab, qam, qap;

			qab = a+b;
			qap = a+1.0;
			qam = a-1.0;
			c = 1.0;
			// FPMIN stands in for a zero denominator so Lentz's method can go on.
			d = 1.0-qab*x/qap;
			if (Math.Abs(d) < FPMIN) d = FPMIN;
			d = 1.0/d;
			h = d;
			for (m=1; m<=MAXIT; m++)
			{
				m2 = 2*m;
				// The even step of the recurrence.
				aa = m*(b-m)*x/((qam+m2)*(a+m2));
				d = 1.0+aa*d;
				if (Math.Abs(d) < FPMIN) d = FPMIN;
				c = 1.0+aa/c;
				if (Math.Abs(c) < FPMIN) c = FPMIN;
				d = 1.0/d;
				h *= d*c;
				// The odd step.
				aa = -(a+m)*(qab+m)*x/((a+m2)*(qap+m2));
				d = 1.0+aa*d;
				if (Math.Abs(d) < FPMIN) d = FPMIN;
				c = 1.0+aa/c;
				if (Math.Abs(c) < FPMIN) c = FPMIN;
				d = 1.0/d;
				del = d*c;
				h *= del;
				if (Math.Abs(del-1.0) < EPS) return h;
			}
			try
			{
				throw new Exception();
			}
			catch (Exception)
			{
				System.Windows.Forms.MessageBox.Show("a or b too big, or MAXIT too small in betacf", "Invalid method", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
			}
			return h;
		}
	}
}
