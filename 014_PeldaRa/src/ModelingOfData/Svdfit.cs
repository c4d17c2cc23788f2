/*
 * Fits coefficients a of a linear combination of the basis values from funcs to data y at x with
 * errors sig. It decomposes the weighted design matrix u by singular values, then
 * back-substitutes. u, v and w are filled for the caller, and chisq holds the weighted squared
 * residual.
 */
namespace PeldaRa.ModelingOfData
{
	public class Svdfit
	{
		private double chisq;
		public double Chi2
		{
			get {return chisq;}
		}
		
		private double TOL = 1.0e-5;
		
		public Svdfit()
		{ }
		
		public void svdfit(double[] x, double[] y, double[] sig, int ndata, 
		                   double[] a, int ma, double[,] u, double[,] v, double[] w, 
						   Delegates.FunctionDoubleToDoubleA funcs)
		{
			PeldaRa.SolutionOfLinearAlgebraicEquations.Svbksb svbksb = 
				new PeldaRa.SolutionOfLinearAlgebraicEquations.Svbksb();
			PeldaRa.SolutionOfLinearAlgebraicEquations.Svdcmp svdfit = 
				new PeldaRa.SolutionOfLinearAlgebraicEquations.Svdcmp();
				
			int j, i;
			double tmp, wmax, thresh, sum;
			
			double[] b = new double[ndata];
			double[] afunc = new double[ma];
			
			for (i=0; i<ndata; i++)
			{
				afunc = funcs(x[i]);
				tmp = 1.0/sig[i];
				for(j=0; j<ma; j++)
					u[i, j] = afunc[j]*tmp;
				b[i] = y[i] * tmp;
			}
			
			// Singular values below TOL times the largest are set to zero, so the
			// back-substitution drops those directions; with wmax = 2000, thresh is 0.02.
			svdfit.svdcmp(u, ndata, ma, w, v);
			wmax = 0.0;
			for(j=0; j<ma; j++)
				if (w[j] > wmax)
					wmax = w[j];
			thresh = TOL*wmax;
			for(j=0; j<ma; j++)
				if (w[j] < thresh)
					w[j] = 0.0;
					
			svbksb.svbksb(u, w, v, ndata, ma, b, a);

			chisq = 0.0;
			for(i=0; i<ndata; i++)
			{
				afunc = funcs(x[i]);
				sum = 0.0;
				for(j=0; j<ma; j++)
					sum += a[j]*afunc[j];
				tmp=(y[i]-sum)/sig[i];
				chisq += tmp*tmp;
			}
		}
	}
}
