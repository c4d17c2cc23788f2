/*
 * Computes a Julian day number and a day fraction for the integer n and the index nph (0 to 3). It
 * uses polynomial terms in c=n+nph/4 plus sine corrections that depend on nph. Results are read
 * from JulianDayNumber and FractionalPartOfADay.
 */
using System;
using System.Windows.Forms;

namespace PeldaRa.Preliminaries
{
	public class Flmoon
	{
		long jd;
		double frac;
		
		public Flmoon() {}
		
		public Int64 JulianDayNumber {
			get { return jd; }
		}

		public double FractionalPartOfADay {
			get { return frac; }
		}
		
		public void flmoon(int n, int nph) {
			int i;
			double am,@as,c,t,t2;
			double RAD=Math.PI/180.0;
			double xtra;

			// c advances a quarter per step of nph; e.g. n=10, nph=2 gives c=10.5.
			c=n+nph/4.0;
			t=c/1236.85;
			t2=t*t;
			@as=359.2242+29.105356*c;
			am=306.0253+385.816918*c+0.010730*t2;
			jd=2415020L+28L*n+7L*nph;
			xtra=0.75933+1.53058868*c+((1.178e-4)-(1.55e-7)*t)*t2;
			if (nph == 0 || nph == 2)
				xtra += (0.1734-3.93e-4*t)*Math.Sin(RAD*@as)-0.4068*Math.Sin(RAD*am);
			else if (nph == 1 || nph == 3)
				xtra += (0.1721-0.0004*t)*Math.Sin(RAD*@as)-0.6280*Math.Sin(RAD*am);
			else {
				try {
					throw new Exception();
				} catch (Exception) {
					MessageBox.Show("nph is unknown in flmoon", "Invalid", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			// Both branches give the floor of xtra; e.g. xtra=-0.3 gives Ceiling(-1.3)=-1, so i=-1
			// and frac=0.7, and frac stays non-negative.
			i=(int) (xtra >= 0.0 ? Math.Floor(xtra) : Math.Ceiling(xtra-1.0));
			jd+=i;
			frac=xtra-i;
		}
	}
}
