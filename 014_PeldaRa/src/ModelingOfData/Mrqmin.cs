namespace PeldaRa.ModelingOfData
{
	/// <summary>
	/// Levenberg-Marquardt fit of a nonlinear model to data, one iteration per call. Set Lambda
	/// negative before the first call to start; each call then lowers Lambda after a step that
	/// reduced Chi2 and raises it otherwise. A last call with Lambda 0 ends the fit and sorts the
	/// covariance and curvature matrices.
	/// </summary>
	public class Mrqmin
	{
		private int mfit;
		private double ochisq;
		private double[] atry;
		private double[] beta;
		private double[] da;
		private double[,] oneda;
		private double[,] covar;
		private double[,] alpha;

		private double alamda;
		public double Lambda
		{
			get {return alamda;}
			set {alamda = value;}
		}

		private double chisq;
		public double Chi2
		{
			get {return chisq;}
		}

		public Mrqmin(int ma)
		{
			covar = new double[ma, ma];
			alpha = new double[ma, ma];
		}

		/// <summary>
		/// ia[j] true fits a[j], false holds it fixed; funcs(x, a) returns the ma derivatives of
		/// the model by the parameters followed by its value.
		/// </summary>
		public void mrqmin(double[] x, double[] y, double[] sig, int ndata, double[] a, bool[] ia,
			int ma, Delegates.FunctionDoubleDoubleAToDoubleA funcs)
		{
			PeldaRa.SolutionOfLinearAlgebraicEquations.Gaussj gaussj =
				new PeldaRa.SolutionOfLinearAlgebraicEquations.Gaussj();
			Mrqcof mrqcof = new Mrqcof();
			Covsrt covsrt = new Covsrt();
			int j, k, l;

			// Initialization.
			if (alamda < 0.0)
			{
				atry = new double[ma];
				beta = new double[ma];
				da = new double[ma];
				for (mfit=0, j=0; j<ma; j++)
					if (ia[j]) mfit++;
				oneda = new double[mfit, 1];
				alamda = 0.001;
				mrqcof.mrqcof(x, y, sig, ndata, a, ia, ma, alpha, beta, funcs);
				chisq = mrqcof.Chi2;
				ochisq = chisq;
				for (j=0; j<ma; j++) atry[j] = a[j];
			}
			// Augment the diagonal of the curvature matrix by the factor 1+Lambda and solve.
			for (j=0; j<mfit; j++)
			{
				for (k=0; k<mfit; k++) covar[j, k] = alpha[j, k];
				covar[j, j] = alpha[j, j]*(1.0+alamda);
				oneda[j, 0] = beta[j];
			}
			gaussj.gaussj(covar, mfit, oneda, 1);
			for (j=0; j<mfit; j++) da[j] = oneda[j, 0];
			// Once converged, evaluate the covariance matrix.
			if (alamda == 0.0)
			{
				covsrt.covsrt(covar, ma, ia, mfit);
				covsrt.covsrt(alpha, ma, ia, mfit);
				return;
			}
			// Try the step; keep it only if it lowers chi-square.
			for (j=-1, l=0; l<ma; l++)
				if (ia[l]) atry[l] = a[l]+da[++j];
			mrqcof.mrqcof(x, y, sig, ndata, atry, ia, ma, covar, da, funcs);
			chisq = mrqcof.Chi2;
			if (chisq < ochisq)
			{
				alamda *= 0.1;
				ochisq = chisq;
				for (j=0; j<mfit; j++)
				{
					for (k=0; k<mfit; k++) alpha[j, k] = covar[j, k];
					beta[j] = da[j];
				}
				for (l=0; l<ma; l++) a[l] = atry[l];
			}
			else
			{
				alamda *= 10.0;
				chisq = ochisq;
			}
		}
	}
}
