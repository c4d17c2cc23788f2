/*
 * Applies one red-black relaxation sweep, over the interior only, to the five-point equation for u
 * with right-hand side rhs and spacing h=1/(n-1).
 */
namespace PeldaRa.PartialDifferentialEquations
{
	public class Relax
	{
		public Relax() {}
		
		public void relax(double[,] u, double[,] rhs, int n) {
			int ipass,isw,j,jsw,l;
			double h,h2;
			l=1;
			h=1.0/(n-1);
			h2=h*h;
			for (ipass=0;ipass<=1;ipass++) {
				jsw=l;
				for (j=1;j<n-1;j++) {
					for (isw=jsw;isw<n-1;isw+=2)
						u[isw,j]=0.25*(u[isw+1,j]+u[isw-1,j]+u[isw,j+1]+u[isw,j-1]-h2*rhs[isw,j]);
					// jsw alternates 1 and 2 on each row, which gives a checkerboard; the second
					// pass updates the other colour.
					jsw=3-jsw;
				}
				l=3-l;
			}
		}
	}
}
