/*
 * Computes the correlation coefficient r of x and y over n points, Fisher's z, and a significance
 * level from Betai applied to the t statistic with n-2 degrees of freedom. The results are read
 * from R, Z and Probability.
 */
using System;

namespace PeldaRa.StatisticalDescriptionOfData
{
	public class Pearsn
	{
		double r,prob,z;
		/// <summary>
		/// TINY keeps denominators and log arguments off zero when r is ±1 or a series is constant;
		/// e.g. a constant x gives r=0/TINY=0.
		/// </summary>
		double TINY=1.0e-20;
		public Pearsn() {}
		public double R { 
			get { return r; }
		}
		public double Probability { 
			get { return prob; }
		}
		public double Z { 
			get { return z; }
		}
		public void pearsn(double[] x, double[] y, UInt64 n) {
			SpecialFunctions.Betai b=new SpecialFunctions.Betai();
			SpecialFunctions.Erfcc e=new SpecialFunctions.Erfcc();
			UInt64 j;
			double yt,xt,t, df;
			double syy=0.0;
			double sxy=0.0;
			double sxx=0.0;
			double ay=0.0;
			double ax=0.0;
			
			for (j=0;j<n;j++) {
				ax += x[j];
				ay += y[j];
			}
			ax /= n;
			ay /= n;
			for (j=0;j<n;j++) {
				xt=x[j]-ax;
				yt=y[j]-ay;
				sxx += xt*xt;
				syy += yt*yt;
				sxy += xt*yt;
			}
			r=sxy/(Math.Sqrt(sxx*syy)+TINY);
			z=0.5*Math.Log((1.0+r+TINY)/(1.0-r+TINY));
			df=n-2;
			t=r*Math.Sqrt(df/((1.0-r+TINY)*(1.0+r+TINY)));
			// Betai with parameters df/2 and 1/2 at df/(df+t²) turns t into the probability; a
			// large |t| drives it toward 0.
			prob=b.betai(0.5*df,0.5,df/(df+t*t));
		}
	}
}
