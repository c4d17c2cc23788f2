using System;

namespace PeldaRa.SpecialFunctions
{
	/// <summary>
	/// Bessel functions J and Y of real order xnu >= 0 and their derivatives at x > 0, by
	/// Steed's method (continued fractions) with Temme's series for small x.
	/// </summary>
	public class Bessjy
	{
		private double EPS = 1.0e-10;
		private double FPMIN = 1.0e-30;
		private int MAXIT = 10000;
		private double XMIN = 2.0;

		private double rj;
		public double J
		{
			get {return rj;}
		}

		private double ry;
		public double Y
		{
			get {return ry;}
		}

		private double rjp;
		public double JDerivative
		{
			get {return rjp;}
		}

		private double ryp;
		public double YDerivative
		{
			get {return ryp;}
		}

		public Bessjy()
		{ }

		private void Error(string text)
		{
			try
			{
				throw new Exception();
			}
			catch (Exception)
			{
				System.Windows.Forms.MessageBox.Show(text, "Invalid method", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
			}
		}

		public void bessjy(double x, double xnu)
		{
			Beschb be = new Beschb();
			int i, isign, l, nl;
			double a, b, br, bi, c, cr, ci, d, del, del1, den, di, dlr, dli, dr, e, f, fact, fact2,
				fact3, ff, gam, gam1, gam2, gammi, gampl, h, p, pimu, pimu2, q, r, rjl,
				rjl1, rjmu, rjp1, rjpl, rjtemp, ry1, rymu, rymup, rytemp, sum, sum1,
				temp, w, x2, xi, xi2, xmu, xmu2;

			if (x <= 0.0 || xnu < 0.0) Error("bad arguments in bessjy");
			// nl is the number of downward recurrences from xnu to xmu, with |xmu| <= 1/2 (small
			// x) or xmu near x (large x), where the series or CF2 converge.
			nl = (x < XMIN ? (int) (xnu+0.5) : Math.Max(0, (int) (xnu-x+1.5)));
			xmu = xnu-nl;
			xmu2 = xmu*xmu;
			xi = 1.0/x;
			xi2 = 2.0*xi;
			// w is the Wronskian J*Y' - J'*Y = 2/(pi*x).
			w = xi2/Math.PI;
			// CF1 by the modified Lentz method gives f = J'/J at xnu; isign counts the sign
			// changes of the denominators, which fix the sign of J.
			isign = 1;
			h = xnu*xi;
			if (h < FPMIN) h = FPMIN;
			b = xi2*xnu;
			d = 0.0;
			c = h;
			for (i=1; i<=MAXIT; i++)
			{
				b += xi2;
				d = b-d;
				if (Math.Abs(d) < FPMIN) d = FPMIN;
				c = b-1.0/c;
				if (Math.Abs(c) < FPMIN) c = FPMIN;
				d = 1.0/d;
				del = c*d;
				h = del*h;
				if (d < 0.0) isign = -isign;
				if (Math.Abs(del-1.0) < EPS) break;
			}
			if (i > MAXIT) Error("x too large in bessjy; try asymptotic expansion");
			// Downward recurrence from an unnormalized J at xnu; the true scale comes from the
			// Wronskian at xmu.
			rjl = isign*FPMIN;
			rjpl = h*rjl;
			rjl1 = rjl;
			rjp1 = rjpl;
			fact = xnu*xi;
			for (l=nl; l>=1; l--)
			{
				rjtemp = fact*rjl+rjpl;
				fact -= xi;
				rjpl = fact*rjtemp-rjl;
				rjl = rjtemp;
			}
			if (rjl == 0.0) rjl = EPS;
			f = rjpl/rjl;
			if (x < XMIN)
			{
				// Temme's series for Y at xmu and xmu+1.
				x2 = 0.5*x;
				pimu = Math.PI*xmu;
				fact = (Math.Abs(pimu) < EPS ? 1.0 : pimu/Math.Sin(pimu));
				d = -Math.Log(x2);
				e = xmu*d;
				fact2 = (Math.Abs(e) < EPS ? 1.0 : Math.Sinh(e)/e);
				be.beschb(xmu);
				gam1 = be.Gam1;
				gam2 = be.Gam2;
				gampl = be.Gampl;
				gammi = be.Gammi;
				ff = 2.0/Math.PI*fact*(gam1*Math.Cosh(e)+gam2*fact2*d);
				e = Math.Exp(e);
				p = e/(gampl*Math.PI);
				q = 1.0/(e*Math.PI*gammi);
				pimu2 = 0.5*pimu;
				fact3 = (Math.Abs(pimu2) < EPS ? 1.0 : Math.Sin(pimu2)/pimu2);
				r = Math.PI*pimu2*fact3*fact3;
				c = 1.0;
				d = -x2*x2;
				sum = ff+r*q;
				sum1 = p;
				for (i=1; i<=MAXIT; i++)
				{
					ff = (i*ff+p+q)/(i*i-xmu2);
					c *= (d/i);
					p /= (i-xmu);
					q /= (i+xmu);
					del = c*(ff+r*q);
					sum += del;
					del1 = c*p-i*del;
					sum1 += del1;
					if (Math.Abs(del) < (1.0+Math.Abs(sum))*EPS) break;
				}
				if (i > MAXIT) Error("bessy series failed to converge");
				rymu = -sum;
				ry1 = -sum1*xi2;
				rymup = xmu*xi*rymu-ry1;
				rjmu = w/(rymup-f*rymu);
			}
			else
			{
				// CF2 (Steed's complex continued fraction) gives p + iq, and with f and the
				// Wronskian all four functions at xmu.
				a = 0.25-xmu2;
				p = -0.5*xi;
				q = 1.0;
				br = 2.0*x;
				bi = 2.0;
				fact = a*xi/(p*p+q*q);
				cr = br+q*fact;
				ci = bi+p*fact;
				den = br*br+bi*bi;
				dr = br/den;
				di = -bi/den;
				dlr = cr*dr-ci*di;
				dli = cr*di+ci*dr;
				temp = p*dlr-q*dli;
				q = p*dli+q*dlr;
				p = temp;
				for (i=2; i<=MAXIT; i++)
				{
					a += 2*(i-1);
					bi += 2.0;
					dr = a*dr+br;
					di = a*di+bi;
					if (Math.Abs(dr)+Math.Abs(di) < FPMIN) dr = FPMIN;
					fact = a/(cr*cr+ci*ci);
					cr = br+cr*fact;
					ci = bi-ci*fact;
					if (Math.Abs(cr)+Math.Abs(ci) < FPMIN) cr = FPMIN;
					den = dr*dr+di*di;
					dr /= den;
					di /= -den;
					dlr = cr*dr-ci*di;
					dli = cr*di+ci*dr;
					temp = p*dlr-q*dli;
					q = p*dli+q*dlr;
					p = temp;
					if (Math.Abs(dlr-1.0)+Math.Abs(dli) < EPS) break;
				}
				if (i > MAXIT) Error("cf2 failed in bessjy");
				gam = (p-f)/q;
				rjmu = Math.Sqrt(w/((p-f)*gam+q));
				rjmu = (rjl >= 0.0 ? Math.Abs(rjmu) : -Math.Abs(rjmu));
				rymu = rjmu*gam;
				rymup = rymu*(p+q/gam);
				ry1 = xmu*xi*rymu-rymup;
			}
			// Scale the recurrence to J at xnu, then recur Y upward from xmu to xnu.
			fact = rjmu/rjl;
			rj = rjl1*fact;
			rjp = rjp1*fact;
			for (i=1; i<=nl; i++)
			{
				rytemp = (xmu+i)*xi2*ry1-rymu;
				rymu = ry1;
				ry1 = rytemp;
			}
			ry = rymu;
			ryp = xnu*xi*rymu-ry1;
		}
	}
}
