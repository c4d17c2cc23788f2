/*
 * Adds estimate number iest, yest made at xest, to the table of earlier estimates in d and x, and
 * extrapolates each component with rational functions. The result goes to yz and the last
 * correction goes to dy. Calls must pass iest=1,2,… in order with the same d and x.
 */
namespace PeldaRa.IntegrationOfOrdinaryDifferentialEquations
{
	public class Rzextr
	{
		public Rzextr()
		{
		}
		public void rzextr(int iest, double xest, double[] yest, double[] yz, double[] dy, double[,] d, double[] x) {
			int k,j;
			double yy,v,ddy,c,b1,b;
			int nv=yest.Length;
			double[] c1=new double[iest];
			c=0.0;
			x[iest-1]=xest;
			// The first estimate seeds the table and is returned unchanged, and dy equals it.
			if (iest == 1) {
				for (j=0;j<nv;j++) {
					yz[j]=yest[j];
					d[j,0]=yest[j];
					dy[j]=yest[j];
				}
			} else {
				for (k=1;k<iest;k++)
					c1[k]=x[iest-k-1]/xest;
				for (j=0;j<nv;j++){
					b1=d[j,0];
					b=d[j,0]=yest[j];
					yy=yest[j];
					for (k=1;k<iest;k++) {
						v=c1[k]*b1;
						ddy=v-b;
						// A zero denominator falls back to the old entry b1, which avoids dividing
						// by zero.
						if (ddy != 0.0) {
							ddy=(b-b1)/ddy;
							c=b*ddy;
							b=v*ddy;
						}
						else
							c=b1;
						// The old entry in the next column is read before column k is overwritten.
						if (k != (iest-1)) b1=d[j,k];
						d[j,k]=c;
						yy += c;
					}
					dy[j]=c;
					yz[j]=yy;
				}
			}
		}
	}
}
