namespace PeldaRa.IntegrationOfOrdinaryDifferentialEquations
{
	/// <summary>
	/// Modified midpoint step: advances y[0..nvar-1] from xs over htot in nstep substeps, with
	/// dydx the derivatives at xs; the result is in Yout.
	/// </summary>
	public class Mmid
	{
		private double[] yout;
		public double[] Yout
		{
			get {return yout;}
		}

		public Mmid(int nv)
		{
			yout = new double[nv];
		}

		public void mmid(double[] y, double[] dydx, int nvar, double xs, double htot, int nstep,
			Delegates.FunctionDoubleDoubleAToDoubleA derivs)
		{
			int n, i;
			double x, swap, h2, h;
			double[] ym = new double[nvar];
			double[] yn = new double[nvar];
			double[] dyn;

			h = htot/nstep;
			// First step is a plain Euler step.
			for (i=0; i<nvar; i++)
			{
				ym[i] = y[i];
				yn[i] = y[i]+h*dydx[i];
			}
			x = xs+h;
			dyn = derivs(x, yn);
			h2 = 2.0*h;
			// General steps leap over the point before: z(m+1) = z(m-1) + 2h f(z(m)).
			for (n=2; n<=nstep; n++)
			{
				for (i=0; i<nvar; i++)
				{
					swap = ym[i]+h2*dyn[i];
					ym[i] = yn[i];
					yn[i] = swap;
				}
				x += h;
				dyn = derivs(x, yn);
			}
			// The last step averages the two end values, which cancels the odd error terms.
			for (i=0; i<nvar; i++)
				yout[i] = 0.5*(ym[i]+yn[i]+h*dyn[i]);
		}
	}
}
