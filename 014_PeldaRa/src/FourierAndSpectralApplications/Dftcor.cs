/*
 * Computes a correction factor and a complex endpoint correction for a sum weighted by an
 * oscillation of angular frequency w, sampled with spacing delta over [a, b]. endpts holds four
 * samples from each end, and endpts[7] gets the same weight a0 as endpts[0]. Results go to corfac,
 * corre and corim for the getters, so each call overwrites the last one's values.
 */
using System;
namespace PeldaRa.FourierAndSpectralApplications
{
	public class Dftcor
	{
		private double corfac;
		public double CorrectionFactor
		{
			get {return corfac;}
		}
		
		private double corre;
		public double CorrelationReal
		{
			get {return corre;}
		}
		
		private double corim;
		public double CorrelationImaginary
		{
			get {return corim;}
		}
		
		public Dftcor()
		{ }
		
		public void dftcor(double w, double delta, double a, double b, double[] endpts)
		{
			double a0, a1, a2, a3, b1, b2; 
			double b3, ci, cr, si, c1, s1, r1, ss, t, u, v, w1, co2, si2;
			
			double wt = w*delta;
			// a must be below b and wt must lie in [0, 3.1416]; otherwise a message box is shown
			// and the computation still runs on the given values.
			if(a >= b || wt < 0.0 || wt > 3.1416)
			{
				try
				{
					throw new System.Exception();
				} 
				catch (System.Exception e) 
				{
					System.Windows.Forms.MessageBox.Show("bad arguments to dftcor", "Invalid method", 
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			
			// The closed forms divide by wt^4 (si = 1/(6u) with u = wt^4), which is undefined at
			// wt = 0 and cancels badly near it, so small wt uses power series; at wt = 0 these
			// give corfac = 1 and a0 = -2/3.
			if(Math.Abs(wt) < 0.05)
			{
				ss = wt;
				t = ss*ss;
				u = t*t;
				v = u*t;
				corfac = 1.0-(11.0/720.0)*u+(23.0/15120.0)*v;
				a0 = (-2.0/3.0)+t/45.0+(103.0/15120.0)*u-(169.0/226800.0)*v;
				a1 = (7.0/24.0)-(7.0/180.0)*t+(5.0/3456.0)*u
				            -(7.0/259200.0)*v;
				a2 = (-1.0/6.0)+t/45.0-(5.0/6048.0)*u+v/64800.0;
				a3 = (1.0/24.0)-t/180.0+(5.0/24192.0)*u-v/259200.0;
				ci = ss*(2.0/45.0+(2.0/105.0)*t-(8.0/2835.0)*u+(86.0/467775.0)*v);
				b1 = ss*(7.0/72.0-t/168.0+(11.0/72576.0)*u-(13.0/5987520.0)*v);
				b2 = ss*(-7.0/90.0+t/210.0-(11.0/90720.0)*u+(13.0/7484400.0)*v);
				b3 = ss*(7.0/360.0-t/840.0+(11.0/362880.0)*u-(13.0/29937600.0)*v);
			}
			else
			{
				r1 = Math.Cos(wt);
				s1 = Math.Sin(wt);
				co2 = r1*r1-s1*s1;
				si2 = 2.0*s1*r1;
				ss = wt*wt;
				u = ss*ss;
				v = 3.0-ss;
				w1 = 6.0+ss;
				si = 1.0/(u*6.0);
				t = si*2.0;
				corfac = t*w1*(3.0-4.0*r1+co2);
				a0 = si*(-42.0+5.0*ss+w1*(8.0*r1-co2));
				ci = si*(wt*(-12.0+6.0*ss)+w1*si2);
				a1 = si*(14.0*v-7.0*w1*r1);
				b1 = si*(30.0*wt-5.0*w1*s1);
				a2 = t*(-4.0*v+2.0*w1*r1);
				b2 = t*(-12.0*wt+2.0*w1*s1);
				a3 = si*(2.0*v-w1*r1);
				b3 = si*(6.0*wt-w1*s1);
			}
			
			cr = a0*endpts[0]+a1*endpts[1]+a2*endpts[2]+a3*endpts[3];
			c1 = ci*endpts[0]+b1*endpts[1]+b2*endpts[2]+b3*endpts[3];
			si = a0*endpts[7]+a1*endpts[6]+a2*endpts[5]+a3*endpts[4];
			s1 = -ci*endpts[7]-b1*endpts[6]-b2*endpts[5]-b3*endpts[4];
			t = w*(b-a);
			u = Math.Cos(t);
			v = Math.Sin(t);
			// The far-end terms are turned by the phase cos(t) + i sin(t) with t = w(b - a), so
			// corre + i corim = (cr + i c1) + (u + i v)(si + i s1).
			corre = cr+u*si-v*s1;
			corim = c1+v*si+u*s1;
		}
	}
}
