/*
 * Maps a fine grid of size 2nc-1 onto a coarse grid of size nc. Interior coarse points take a
 * weighted mean of the matching fine point and its four neighbours. Boundary points copy every
 * other fine boundary value.
 */
namespace PeldaRa.PartialDifferentialEquations
{
	public class Rstrct
	{
		public Rstrct()
		{}
		
		public void rstrct(double[,] uc, double[,] uf, int nc)
		{
			int ic, iif, jc, jf;
			
			int ncc = (2*nc)-1;
			
			jf = 3;
			jc = 2;
			
			while (jc < nc)
			{
				iif = 3;
				ic = 2;
				
				while(ic < nc)
				{
					// The weights 0.5 + 4·0.125 sum to 1; coarse (ic, jc) maps to fine (2ic-1,
					// 2jc-1) in 1-based terms, so (2,2) reads fine (3,3).
					uc[ic-1, jc-1] = 0.5*uf[iif-1, jf-1] 
						+ 0.125*(uf[iif, jf-1] + uf[iif-2, jf-1]
						+uf[iif-1, jf] + uf[iif-1, jf-2]);
					ic += 1;
					iif += 2;
				}
					
				jc += 1;
				jf += 2;
			}
			
			jc = 1;
			ic = 1;
			
			while (ic <= nc)
			{
				uc[ic-1, 0] = uf[jc-1, 0];
				uc[ic-1, nc-1] = uf[jc-1, ncc-1];

				ic += 1;
				jc += 2;
			}
			
			jc = 1;
			ic = 1;
			while (ic <= nc)
			{
				uc[0, ic-1] = uf[0, jc-1];
				uc[nc-1, ic-1] = uf[ncc-1, jc-1];
				ic += 1;
				jc += 2;
			}
			
		}
	}
}
