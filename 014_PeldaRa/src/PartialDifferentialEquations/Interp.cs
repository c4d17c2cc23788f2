namespace PeldaRa.PartialDifferentialEquations
{
	/// <summary>
	/// Coarse-to-fine prolongation by bilinear interpolation, from a coarse grid of nf/2+1 points
	/// per side to a fine grid of nf.
	/// </summary>
	public class Interp
	{
		public Interp()
		{}

		public void interp(double[,] uf, double[,] uc, int nf)
		{
			int ic, iif, jc, jf, nc;

			nc = nf/2+1;
			// Coarse points are copied to every second fine point.
			for (jc=0, jf=0; jc<nc; jc++, jf+=2)
				for (ic=0; ic<nc; ic++)
					uf[2*ic, jf] = uc[ic, jc];
			// Odd-numbered columns are interpolated along the first index...
			for (jf=0; jf<nf; jf+=2)
				for (iif=1; iif<nf-1; iif+=2)
					uf[iif, jf] = 0.5*(uf[iif+1, jf]+uf[iif-1, jf]);
			// ...then the rows between along the second.
			for (jf=1; jf<nf-1; jf+=2)
				for (iif=0; iif<nf; iif++)
					uf[iif, jf] = 0.5*(uf[iif, jf+1]+uf[iif, jf-1]);
		}
	}
}
