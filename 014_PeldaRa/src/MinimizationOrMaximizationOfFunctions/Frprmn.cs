/*
 * Minimizes func from the start point p by conjugate-gradient steps, with dfunc giving the
 * gradient and a Linmin line search along each direction xi. The gradient is re-evaluated at p
 * after each search. The iteration count and the last function value are kept for the getters.
 */
using System;
namespace PeldaRa.MinimizationOrMaximizationOfFunctions
{
	public class Frprmn
	{
		private int ITMAX = 200;
		private double EPS = 1e-10;
		
		private int iter;
		public int Iteration
		{
			get {return iter;}
		}
		
		private double fret;
		public double MinimumValue
		{
			get {return fret;}
		}
		
		public Frprmn()
		{ }
		
		public void frprmn(double[] p, int n, double ftol, 
		                   Delegates.FunctionDoubleAToDouble func, 
						   Delegates.FunctionDoubleAToDoubleA dfunc)
		{
			PeldaRa.MinimizationOrMaximizationOfFunctions.Linmin linmin = new
				PeldaRa.MinimizationOrMaximizationOfFunctions.Linmin();
				
			int j, its;
			double gg, gam, fp, dgg;
			double[] g = new double[n];
			double[] h = new double[n];
			double[] xi = new double[n];
			
			fp = func(p);
			xi = dfunc(p);
			
			for(j=0; j<n; j++)
			{
				g[j] = -xi[j]; xi[j] = h[j] = g[j];
			}
			
			for (its=1; its<=ITMAX; its++)
			{
				iter = its;

				linmin.linmin(p, xi, n, func);
				
				fret = linmin.ValueAtP;

				// Relative test on the drop in f; EPS keeps it usable when the minimum value is
				// near zero.
				if(2.0*Math.Abs(fret-fp) <= ftol*(Math.Abs(fret)+Math.Abs(fp)+EPS))
					return;
				
				fp = fret;
				
				xi = dfunc(p);
				
				gg = dgg = 0.0;
				for (j=0; j<n; j++)
				{
					gg += g[j]*g[j];
					dgg += (xi[j]+g[j])*xi[j];
				}
				
				// An exactly zero previous gradient leaves nothing to divide by, so the search
				// stops here.
				if(gg == 0.0)
					return;

				// g holds the negated old gradient, so dgg is (new gradient - old gradient)·new
				// gradient, and gam divides it by the old gradient's squared length.
				gam = dgg/gg;
				
				for (j=0; j<n; j++)
				{
					g[j] = -xi[j];
					xi[j] = h[j] = g[j]+gam*h[j];
				}
			}
			
			try
			{
				throw new System.Exception();
			} 
			catch (System.Exception e) 
			{
				System.Windows.Forms.MessageBox.Show("Too many iterations in frprmn",
					"Invalid method", System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
			}
		
		}
	}
}
