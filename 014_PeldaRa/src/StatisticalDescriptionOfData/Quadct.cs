/*
 * Finds what fraction of the nn points (xx,yy) lies in each quadrant around (x,y). The fractions
 * are read from Fa to Fd.
 */
using System;

namespace PeldaRa.StatisticalDescriptionOfData
{
	public class Quadct
	{
		double fa; 
		double fb;
		double fc;
		double fd;
		public Quadct() {}

		public double Fa {
			get { return fa; }
		}
		
		public double Fb {
			get { return fb; }
		}
		
		public double Fc {
			get { return fc; }
		}
		
		public double Fd {
			get { return fd; }
		}

		public void quadct(double x, double y, double[] xx, double[] yy, UInt64 nn) {
			UInt64 k,na,nb,nc,nd;
			long i=0;
			nc=(UInt64) i;
			nd=(UInt64) i;
			na=(UInt64) i;
			nb=(UInt64) i;
			for (k=0;k<nn;k++) {
				// A point with yy equal to y counts as below, and one with xx equal to x counts as
				// left.
				if (yy[k]>y)
					if (xx[k]>x) nb++;
					else na++;
				else
					if (xx[k]>x) nc++;
					else nd++;
			}

			// Fa is upper-right, Fb upper-left, Fc lower-left and Fd lower-right, so the counter
			// letters differ from the property letters.
			double fn=1.0/nn;
			fa=fn*nb;
			fb=fn*na;
			fc=fn*nd;
			fd=fn*nc;
		}
	}
}
