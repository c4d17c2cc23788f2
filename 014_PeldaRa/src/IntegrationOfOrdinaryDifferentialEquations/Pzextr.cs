namespace PeldaRa.IntegrationOfOrdinaryDifferentialEquations
{
	public class Pzextr
	{
		public Pzextr()
		{
		}
		/// <summary>
		/// Polynomial extrapolation step to xest = 0: iest counts calls from 1, and d and x keep
		/// the tableau between calls, so calls must come in order with the same arrays. yz gets the
		/// extrapolated values and dy their error estimates.
		/// </summary>
		public void pzextr(int iest, double xest, double[] yest, double[] yz, double[] dy, double[,] d, double[] x) {
			int k1,j;
			double q,f2,f1,delta;
			int nv=yest.Length;
			double[] c=new double[nv];
			x[iest-1]=xest;
			for (j=0;j<nv;j++) dy[j]=yz[j]=yest[j];
			// The first call only seeds the tableau.
			if (iest == 1) {
				for (j=0;j<nv;j++) d[j,0]=yest[j];
			} else {
				for (j=0;j<nv;j++) c[j]=yest[j];
				// Neville's recurrence, one diagonal of the tableau per earlier estimate.
				for (k1=1;k1<iest;k1++) {
					delta=1.0/(x[iest-k1-1]-xest);
					f1=xest*delta;
					f2=x[iest-k1-1]*delta;
					for (j=0;j<nv;j++) {
						q=d[j,k1-1];
						d[j,k1-1]=dy[j];
						delta=c[j]-q;
						dy[j]=f1*delta;
						c[j]=f2*delta;
						yz[j] += dy[j];
					}
				}
				for (j=0;j<nv;j++) d[j,iest-1]=dy[j];
			}
		}
	}
}
