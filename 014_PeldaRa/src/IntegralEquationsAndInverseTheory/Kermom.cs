/*
 * Returns four closed-form values in work[0..3] built from the stored x and the argument y. When y
 * >= x they come from powers of sqrt(y-x); otherwise they come from polynomials and log(x-y).
 */
using System;

namespace PeldaRa.IntegralEquationsAndInverseTheory
{
	public class Kermom
	{
		/// <summary>
		/// Set through X before kermom is called; both branches read it.
		/// </summary>
		double x;

		public Kermom() {}

		public double X {
			get { return x; }
			set { x = value;}
		}
		
		public double[] kermom(int m, double y) {
			double a,b,c,d,e,f,g;
			double[] work=new double[4];

			// When y equals x this branch runs with a=0 and returns all zeros, so log(0) is never
			// taken.
			if (y >= x) {
				a=(y-x);
				b=2.0*Math.Sqrt(a)*a;
				work[0]=b/3.0;
				work[1]=b*(x/3.0+a/5.0);
				work[2]=b*((x/3.0+0.4*a)*x+a*a/7.0);
				work[3]=b*(((x/3.0+0.6*a)*x+3.0*a*a/7.0)*x+a*a*a/9.0);
			} else {
				e=(d=x*x)*x;
				f=d*d;
				g=y*y;
				a=x-y;
				work[0]=a*((c=Math.Log(a))-1.0);
				work[1] = -0.25*(3.0*x+y-2.0*c*(x+y))*a;
				work[2]=(-11.0*e+y*(6.0*d+y*(3.0*x+2.0*y))+6.0*c*(e-y*g))/18.0;
				work[3]=(-25.0*f+y*(12.0*e+y*(6.0*d+y*(4.0*x+3.0*y)))+12.0*c*(f-g*g))/48.0;
			}
			return work;
		}
	}
}
