using System;

namespace PeldaRa.MinimizationOrMaximizationOfFunctions
{
	/// <summary>
	/// Brackets a minimum of func: from the points ax and bx it searches downhill for Ax, Bx, Cx
	/// with Bx between the others and Fb below Fa and Fc.
	/// </summary>
	public class Mnbrak
	{
		private double GOLD = 1.618034;
		private double GLIMIT = 100.0;
		private double TINY = 1.0e-20;

		private double ax, bx, cx, fa, fb, fc;

		public double Ax
		{
			get {return ax;}
		}

		public double Bx
		{
			get {return bx;}
		}

		public double Cx
		{
			get {return cx;}
		}

		public double Fa
		{
			get {return fa;}
		}

		public double Fb
		{
			get {return fb;}
		}

		public double Fc
		{
			get {return fc;}
		}

		public Mnbrak()
		{ }

		public void mnbrak(double ax, double bx, Delegates.FunctionDoubleToDouble func)
		{
			double ulim, u, r, q, fu, dum;

			this.ax = ax;
			this.bx = bx;
			fa = func(ax);
			fb = func(bx);
			// Go downhill from a to b.
			if (fb > fa)
			{
				dum = this.ax; this.ax = this.bx; this.bx = dum;
				dum = fb; fb = fa; fa = dum;
			}
			cx = this.bx+GOLD*(this.bx-this.ax);
			fc = func(cx);
			while (fb > fc)
			{
				// Parabolic extrapolation through a, b, c; TINY keeps the division finite.
				r = (this.bx-this.ax)*(fb-fc);
				q = (this.bx-cx)*(fb-fa);
				u = this.bx-((this.bx-cx)*q-(this.bx-this.ax)*r)/
					(2.0*(q-r >= 0.0 ? Math.Max(Math.Abs(q-r), TINY) : -Math.Max(Math.Abs(q-r), TINY)));
				// The step may go no further than ulim.
				ulim = this.bx+GLIMIT*(cx-this.bx);
				if ((this.bx-u)*(u-cx) > 0.0)
				{
					// u lies between b and c.
					fu = func(u);
					if (fu < fc)
					{
						this.ax = this.bx;
						this.bx = u;
						fa = fb;
						fb = fu;
						return;
					}
					else if (fu > fb)
					{
						cx = u;
						fc = fu;
						return;
					}
					u = cx+GOLD*(cx-this.bx);
					fu = func(u);
				}
				else if ((cx-u)*(u-ulim) > 0.0)
				{
					// u lies between c and its limit.
					fu = func(u);
					if (fu < fc)
					{
						this.bx = cx; cx = u; u = cx+GOLD*(cx-this.bx);
						fb = fc; fc = fu; fu = func(u);
					}
				}
				else if ((u-ulim)*(ulim-cx) >= 0.0)
				{
					u = ulim;
					fu = func(u);
				}
				else
				{
					// The parabola is rejected; use the default magnification.
					u = cx+GOLD*(cx-this.bx);
					fu = func(u);
				}
				this.ax = this.bx; this.bx = cx; cx = u;
				fa = fb; fb = fc; fc = fu;
			}
		}
	}
}
