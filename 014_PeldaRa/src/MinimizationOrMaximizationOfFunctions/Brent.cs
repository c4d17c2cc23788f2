using System;

namespace PeldaRa.MinimizationOrMaximizationOfFunctions
{
	/// <summary>
	/// Brent's method: isolates the minimum of f bracketed by ax, bx, cx (bx between, f(bx) below
	/// both) to a fractional precision of about tol; returns the minimum value, at Xmin.
	/// </summary>
	public class Brent
	{
		private int ITMAX = 100;
		private double CGOLD = 0.3819660;
		private double ZEPS = 1.0e-10;

		private double xmin;
		public double Xmin
		{
			get {return xmin;}
		}

		public Brent()
		{ }

		private double Sign(double a, double b)
		{
			return (b >= 0.0 ? Math.Abs(a) : -Math.Abs(a));
		}

		public double brent(double ax, double bx, double cx, Delegates.FunctionDoubleToDouble f, double tol)
		{
			int iter;
			double a, b, d = 0.0, etemp, fu, fv, fw, fx, p, q, r, tol1, tol2, u, v, w, x, xm;
			// e is the distance moved on the step before last.
			double e = 0.0;

			a = (ax < cx ? ax : cx);
			b = (ax > cx ? ax : cx);
			x = w = v = bx;
			fw = fv = fx = f(x);
			for (iter=1; iter<=ITMAX; iter++)
			{
				xm = 0.5*(a+b);
				tol2 = 2.0*(tol1 = tol*Math.Abs(x)+ZEPS);
				// Done when the bracket is small enough around x.
				if (Math.Abs(x-xm) <= (tol2-0.5*(b-a)))
				{
					xmin = x;
					return fx;
				}
				if (Math.Abs(e) > tol1)
				{
					// Trial parabolic fit through x, v, w.
					r = (x-w)*(fx-fv);
					q = (x-v)*(fx-fw);
					p = (x-v)*q-(x-w)*r;
					q = 2.0*(q-r);
					if (q > 0.0) p = -p;
					q = Math.Abs(q);
					etemp = e;
					e = d;
					// The parabolic step is taken only if it falls inside the bracket and moves
					// less than half the step before last; else a golden section step.
					if (Math.Abs(p) >= Math.Abs(0.5*q*etemp) || p <= q*(a-x) || p >= q*(b-x))
						d = CGOLD*(e = (x >= xm ? a-x : b-x));
					else
					{
						d = p/q;
						u = x+d;
						if (u-a < tol2 || b-u < tol2)
							d = Sign(tol1, xm-x);
					}
				}
				else
				{
					d = CGOLD*(e = (x >= xm ? a-x : b-x));
				}
				u = (Math.Abs(d) >= tol1 ? x+d : x+Sign(tol1, d));
				// The one function evaluation per iteration.
				fu = f(u);
				if (fu <= fx)
				{
					if (u >= x) a = x; else b = x;
					v = w; w = x; x = u;
					fv = fw; fw = fx; fx = fu;
				}
				else
				{
					if (u < x) a = u; else b = u;
					if (fu <= fw || w == x)
					{
						v = w;
						w = u;
						fv = fw;
						fw = fu;
					}
					else if (fu <= fv || v == x || v == w)
					{
						v = u;
						fv = fu;
					}
				}
			}
			try
			{
				throw new Exception();
			}
			catch (Exception)
			{
				System.Windows.Forms.MessageBox.Show("Too many iterations in brent", "Invalid method", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
			}
			xmin = x;
			return fx;
		}
	}
}
