/*
 * Runs a full multigrid solve on the n by n grid u, which holds the right-hand side on entry and
 * the solution on exit. The right-hand side is restricted down to 3 by 3 and solved there with
 * Slvsm2. The solution is then interpolated up one level at a time. At each level, up to maxcyc
 * V-cycles relax with Relax2, pass Lop-based corrections down, solve the coarsest grid, and add
 * the interpolated corrections back.
 */
using System;

namespace PeldaRa.PartialDifferentialEquations
{
	public class Mgfas
	{
		/// <summary>
		/// NPRE and NPOST count the Relax2 sweeps before and after each coarse visit; ALPHA scales
		/// the stopping threshold; NGMAX is the length of the per-level arrays.
		/// </summary>
		int NPRE=1;
		int NPOST=1;
		double ALPHA=0.33;
		int NGMAX=15;
		public Mgfas() {}
		
		public void mgfas(double[,] u, int n, int maxcyc) {
			Anorm2 a=new Anorm2();
			Copy c=new Copy();
			Interp i=new Interp();
			Lop l=new Lop();
			Relax2 r=new Relax2();
			Rstrct rs=new Rstrct();
			Slvsm2 s=new Slvsm2();
			Matadd ma=new Matadd();
			Matsub msub=new Matsub();
			uint j,jcycle,jj,jm1,jpost,jpre,nf;
			uint ng=0;
			uint ngrid,ngrJ;
			double[][,] rho=new double[NGMAX][,];
			double[][,] irho=new double[NGMAX][,];
			double[][,] v=new double[NGMAX][,];
			double[][,] work=new double[NGMAX][,];
			double[][,] irhs=new double[NGMAX][,];
			double errj,res0=0.0;

			// ng counts how many halvings take n-1 down to 1; e.g. n=33 gives 32,16,8,4,2,1, so
			// ng=5 levels of size 3, 5, 9, 17 and 33.
			nf=(uint) (n-1);
			while (nf > 1) {
				nf >>= 1; ng++;
			}
			// The dialog reports a bad n, and an exception stops the method without solving.
			if (n != 1+(int) Math.Pow(2.0,ng))
				try {
					throw new Exception();
				} catch (Exception) {
					System.Windows.Forms.MessageBox.Show("n-1 must be a power of 2 in mglin.", "Invalid method", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					throw new ArgumentException("n-1 must be a power of 2 in mglin.", "n");
				}

			// ng must not exceed NGMAX, because rho, irho, v, work and irhs are indexed by level.
			if (ng > NGMAX)
				try {
					throw new Exception();
				} catch (Exception) {
					System.Windows.Forms.MessageBox.Show("increase NGMAX in mglin.", "Invalid method", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}

			// Fills rho from the next-to-finest level down to rho[0]; e.g. n=33 fills rho[3] at
			// 17, rho[2] at 9, rho[1] at 5 and rho[0] at 3.
			nf=(uint) n/2+1;
			ngrid=ng-1;
			rho[ngrid-1]=new double[nf,nf];
			rs.rstrct(rho[ngrid-1], u, (int) nf);
			while (nf > 3) {
				nf=nf/2+1;
				rho[(ngrid=ngrid-1)-1]=new double[nf,nf];
				rs.rstrct(rho[ngrid-1], rho[ngrid], (int) nf);
			}
			nf=3;
			v[0]=new double[nf,nf];
			irho[0]=new double[nf,nf];
			work[0]=new double[nf,nf];
			irhs[0]=new double[nf,nf];
			// The 3 by 3 level is solved directly, and that solution seeds the upward sweep.
			s.slvsm2(v[0], rho[0]);
			ngrid=ng;
			for (j=1;j<ngrid;j++) {
				nf=2*nf-1;
				v[j]=new double[nf,nf];
				irho[j]=new double[nf,nf];
				work[j]=new double[nf,nf];
				irhs[j]=new double[nf,nf];
				// The coarser solution, interpolated upward, becomes the starting guess on level
				// j.
				i.interp(v[j], v[j-1], (int) nf);
				// The finest level reads its right-hand side from u, because rho holds only the
				// restricted copies.
				c.copy(irho[j], (j != (ngrid-1) ? rho[j] : u), (int) nf);
				for (jcycle=1;jcycle<=maxcyc;jcycle++) {
					ngrJ=j;
					// Downward leg: pre-smooth, then the coarse right-hand side irho[jm1] becomes
					// restricted irho plus work[jm1], which is the Matsub combination of Lop on
					// the restricted v and the restricted Lop(v).
					while (ngrJ > 0) {
						for (jpre=1;jpre<=NPRE;jpre++)
							r.relax2(v[ngrJ],irho[ngrJ],(int) nf);
						l.lop(irhs[ngrJ],v[ngrJ],(int) nf);
						// nf must be halved exactly in step with ngrJ, because every call below
						// takes the grid size from it.
						nf=nf/2+1;
						jm1=ngrJ-1;
						rs.rstrct(irhs[jm1],irhs[ngrJ],(int) nf);
						rs.rstrct(v[jm1],v[ngrJ],(int) nf);
						l.lop(work[jm1],v[jm1],(int) nf);
						msub.matsub(work[jm1], irhs[jm1], work[jm1], (int) nf);
						// res0 is recomputed in each cycle from the correction on the level just
						// below j.
						if (ngrJ == j) res0=ALPHA*a.anorm2(work[jm1], (int) nf);
						rs.rstrct(irho[jm1],irho[ngrJ],(int) nf);			
						ma.matadd(irho[jm1], work[jm1], irho[jm1], (int) nf);
						ngrJ--;
					}
					s.slvsm2(v[0], irho[0]);
					nf=3;
					// Upward leg: Matsub forms the correction from v[jj-1] and the restriction of
					// v[jj], and the interpolated correction is added to v[jj] before
					// post-smoothing.
					for (jj=1;jj<=j;jj++) {
						jm1=jj-1;
						rs.rstrct(irhs[jm1],v[jj],(int) nf);
						msub.matsub(v[jm1],irhs[jm1],irhs[jm1],(int) nf);
						nf=2*nf-1;
						i.interp(work[jj], irhs[jm1], (int) nf);
						ma.matadd(v[jj],work[jj],v[jj],(int) nf);
						for (jpost=1;jpost<=NPOST;jpost++)
							r.relax2(v[jj],irho[jj],(int) nf);
					}
					l.lop(irhs[j],v[j],(int) nf);
					msub.matsub(irhs[j], irho[j], irhs[j], (int) nf);
					// The residual norm on level j ends the cycles for that level once it drops
					// below res0.
					errj=a.anorm2(irhs[j], (int) nf);
					if (errj < res0) break;
				}
			}
			// The finest solution overwrites the right-hand side stored in u.
			c.copy(u, v[ngrid-1], n);
		}
	}
}
