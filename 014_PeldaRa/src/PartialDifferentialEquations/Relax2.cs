namespace PeldaRa.PartialDifferentialEquations
{
	public class Relax2
	{
		public Relax2() {}

		/// <summary>
		/// One red-black Gauss-Seidel sweep for L(u) = Laplacian(u) + u^2 = rhs, each point taking
		/// one Newton step on its own equation; grid spacing 1/(n-1).
		/// </summary>
		public void relax2(double[,] u, double[,] rhs, int n) {
			int i,ipass,isw,j,jsw=1;
			double foh2,h,h2i,res;
			h=1.0/(n-1);
			h2i=1.0/(h*h);
			foh2 = -4.0*h2i;
			// The Newton step divides the residual by dL/du = -4/h^2 + 2u.
			for (ipass=1;ipass<=2;ipass++,jsw=3-jsw) {
				isw=jsw;
				for (j=1;j<n-1;j++,isw=3-isw) {
					for (i=isw;i<n-1;i+=2) {
						res=h2i*(u[i+1,j]+u[i-1,j]+u[i,j+1]+u[i,j-1]-4.0*u[i,j])+u[i,j]*u[i,j]-rhs[i,j];
						u[i,j] -= res/(foh2+2.0*u[i,j]);
					}
				}
			}
		}
	}
}
