namespace PeldaRa.ModelingOfData
{
	/// <summary>
	/// Curvature matrix alpha and vector beta of chi-square for the fitted parameters (ia true),
	/// used by mrqmin; funcs(x, a) returns the ma derivatives by the parameters followed by the
	/// model value.
	/// </summary>
	public class Mrqcof
	{
		private double chisq;
		public double Chi2
		{
			get {return chisq;}
		}

		public Mrqcof()
		{ }

		public void mrqcof(double[] x, double[] y, double[] sig, int ndata, double[] a, bool[] ia,
			int ma, double[,] alpha, double[] beta, Delegates.FunctionDoubleDoubleAToDoubleA funcs)
		{
			int i, j, k, l, m, mfit = 0;
			double ymod, wt, sig2i, dy;
			double[] dyda;

			for (j=0; j<ma; j++)
				if (ia[j]) mfit++;
			for (j=0; j<mfit; j++)
			{
				for (k=0; k<=j; k++) alpha[j, k] = 0.0;
				beta[j] = 0.0;
			}
			chisq = 0.0;
			for (i=0; i<ndata; i++)
			{
				dyda = funcs(x[i], a);
				ymod = dyda[ma];
				sig2i = 1.0/(sig[i]*sig[i]);
				dy = y[i]-ymod;
				// Only the fitted parameters enter, packed into the first mfit rows and columns;
				// the lower triangle is summed here.
				for (j=-1, l=0; l<ma; l++)
				{
					if (ia[l])
					{
						wt = dyda[l]*sig2i;
						for (j++, k=-1, m=0; m<=l; m++)
							if (ia[m]) alpha[j, ++k] += wt*dyda[m];
						beta[j] += dy*wt;
					}
				}
				chisq += dy*dy*sig2i;
			}
			// Fill in the symmetric side.
			for (j=1; j<mfit; j++)
				for (k=0; k<j; k++) alpha[k, j] = alpha[j, k];
		}
	}
}
