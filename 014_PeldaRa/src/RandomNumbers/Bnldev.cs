/*
 * Draws binomially distributed counts for n trials with success probability pp, using Ran1 seeded
 * in the constructor. Small n counts successes directly. A small mean multiplies uniforms until
 * the product falls below exp(-am). Otherwise a rejection method runs, with its log-gamma and
 * log-probability terms cached across calls.
 */
using System;
namespace PeldaRa.RandomNumbers
{
	public class Bnldev
	{
		private PeldaRa.SpecialFunctions.Gammln gam = new PeldaRa.SpecialFunctions.Gammln();
		private Ran1 uniform;
		
		private double pc;
		private double plog;
		private double pclog;
		
		private int nold = -1;
		private double pold = -1.0, en;
		private double oldg;
		
		public Bnldev(long idum)
		{
			uniform = new Ran1(idum);
		}
		
		public double bnldev(double pp, int n)
		{
			int j;
			double am, em, g, angle, bnl, sq, t, y;
			double pr;
			
			// Works with pr <= 0.5 and mirrors at the end, so pp = 0.7 draws with 0.3 and returns
			// n minus that count.
			pr = (pp <= 0.5 ? pp : 1.0-pp);
			am = n*pr;
			
			if(n < 25)
			{
				bnl = 0.0;
				for(j=1; j<=n; j++)
				{
					if(uniform.ran1() < pr)
						++bnl;
				}
			}
			else
			{
				double tmp;
				if(am < 1.0)
				{
					g=Math.Exp(-am);
					t=1.0;
					for(j=0; j<=n; j++)
					{
						t *= uniform.ran1();
						if(t < g) break;
					}
					// If the product never falls below g, j ends at n + 1 and the result is capped
					// at n.
					bnl = (j <= n ? j : n);
				}
				else //Use rejection method.
				{
					// nold and pold start at -1, so the first rejection call fills the cache.
					if (n != nold)
					{
						en = n;
						oldg = gam.gammln(en+1.0);
						nold = n;
					}
					if (pr != pold)
					{
						pc = 1.0-pr;
						plog = Math.Log(pr);
						pclog = Math.Log(pc);
						pold = pr;
					}	
					sq = Math.Sqrt(2.0*am*pc);
					
					while(true)
					{
						angle = Math.PI * uniform.ran1();
						y = Math.Tan(angle);
						em = sq*y+am;
						// Candidates outside [0, n + 1) are rejected before the acceptance test.
						if(!((em < 0.0) || (em >= (en + 1.0))))
						{
							em = Math.Floor(em);
							
							tmp = Math.Exp(oldg - gam.gammln(em+1.0) -
								gam.gammln(en-em+1.0)+em*plog+(en-em)*pclog);
							t = 1.2 * sq * (1.0+y*y)*tmp;
							if(!(uniform.ran1() > t)) break;
						}
					}
					bnl = em;
				}
			}
			if(pr != pp)
				bnl = n - bnl;
			return bnl;
		}
	}
}
