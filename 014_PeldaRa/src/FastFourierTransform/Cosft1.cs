/*
 * Transforms y[0..n] in place with Realft. Symmetric pairs are first combined using weights from a
 * sine/cosine recurrence, then a forward realft runs on the first n entries, and the output is
 * unpacked into running sums.
 */
using System;

namespace PeldaRa.FastFourierTransform
{
	public class Cosft1
	{
		public Cosft1()
		{
		}
		public void cosft1(double[] y, UInt64 n) {

			Realft r=new Realft();

			UInt64 j,n2;
			double sum,y1,y2;
			double cwr=1.0;
			double cwi=0.0;

			double theta=Math.PI/n;
			double wr=Math.Sin(0.5*theta);
			double wpr=-2.0*wr*wr;
			double wpi=Math.Sin(theta);
			sum=0.5*(y[0]-y[n]);
			y[0]=0.5*(y[0]+y[n]);
			n2=n+2;

			for (j=2;j<=(n>>1);j++) {
				// wr briefly holds the old cwr, so that both rotation updates by theta use the
				// values from before this step.
				cwr = (wr=cwr)*wpr-cwi*wpi+cwr;
				cwi = cwi*wpr+wr*wpi+cwi;
				y1=0.5*(y[j-1]+y[n2-j-1]);
				y2=y[j-1]-y[n2-j-1];
				y[j-1]=y1-cwi*y2;
				y[n2-j-1]=y1+cwi*y2;
				sum+=cwr*y2;
			}
			r.realft(y,n,1L);
			y[(int) n]=y[1];
			y[1]=sum;
			for (j=4;j<=n;j += 2) {
				sum += y[j-1];
				y[j-1]=sum;
			}
		}
	}
}
