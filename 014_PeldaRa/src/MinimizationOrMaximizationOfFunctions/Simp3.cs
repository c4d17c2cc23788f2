/*
 * Pivots a in place on a[ip,kp] over rows 0..i1 and columns 0..k1, exchanging the roles of row ip
 * and column kp.
 */
namespace PeldaRa.MinimizationOrMaximizationOfFunctions
{
	public class Simp3
	{
		public Simp3()
		{
		}
		public void simp3(double[,] a, int i1, int k1, int ip, int kp)
		{
			int kk,ii;
			double piv = 1.0/a[ip,kp];
			for (ii=1;ii<=(i1+1);ii++) {
				if (ii-1 != ip) {
					// Each other row's kp entry is scaled first, because the inner update reads
					// the scaled value.
					a[ii-1,kp] *= piv;
					for (kk=1;kk<=(k1+1);kk++)
						if (kk-1 != kp)
							a[ii-1,kk-1] -= a[ip,kk-1]*a[ii-1,kp];
				}
			}
			for (kk=1;kk<=(k1+1);kk++)
				if (kk-1 != kp)
					a[ip,kk-1] *= -piv;
			a[ip,kp]=piv;
		}
	}
}
