/*
 * Rebuilds row j of xi so that each of its nd bins holds an equal share rc of the weights r. New
 * edges are placed by linear interpolation inside the old bins. xin is scratch space, and the last
 * edge is fixed at 1.0.
 */
namespace PeldaRa.RandomNumbers
{
	public class Rebin
	{
		public Rebin() {}

		public void rebin(double rc, int nd, double[] r, double[] xin, double[,] xi, int j){
			int i,k=(-1);
			double dr=0.0, xn=0.0, xo=0.0;
			for (i=0;i<nd-1;i++) {
				while (rc > dr)
					dr += r[++k];
				if (k >0) xo=xi[j,k-1];
				xn=xi[j,k];
				dr-=rc;
				xin[i]=xn-(xn-xo)*dr/r[k];
			}
			for (i=0;i<nd-1;i++) xi[j,i]=xin[i];
			xi[j,nd-1]=1.0;
		}
	}
}
