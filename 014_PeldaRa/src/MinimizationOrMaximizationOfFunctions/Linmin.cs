namespace PeldaRa.MinimizationOrMaximizationOfFunctions
{
	/// <summary>
	/// Minimizes func along the line from p in direction xi[0..n-1]: p moves to the minimum, xi
	/// becomes the actual displacement, and ValueAtP is func at the new p.
	/// </summary>
	public class Linmin
	{
		private double TOL = 2.0e-4;

		private int ncom;
		private double[] pcom;
		private double[] xicom;
		private Delegates.FunctionDoubleAToDouble nrfunc;

		private double fret;
		public double ValueAtP
		{
			get {return fret;}
		}

		public Linmin()
		{ }

		/// <summary>
		/// func restricted to the line: the value at pcom + x*xicom.
		/// </summary>
		private double f1dim(double x)
		{
			int j;
			double[] xt = new double[ncom];
			for (j=0; j<ncom; j++)
				xt[j] = pcom[j]+x*xicom[j];
			return nrfunc(xt);
		}

		public void linmin(double[] p, double[] xi, int n, Delegates.FunctionDoubleAToDouble func)
		{
			Mnbrak mnbrak = new Mnbrak();
			Brent brent = new Brent();
			Delegates.FunctionDoubleToDouble f1 = new Delegates.FunctionDoubleToDouble(f1dim);
			int j;
			double xmin;

			ncom = n;
			pcom = new double[n];
			xicom = new double[n];
			nrfunc = func;
			for (j=0; j<n; j++)
			{
				pcom[j] = p[j];
				xicom[j] = xi[j];
			}
			// Bracket from the initial guesses 0 and 1 along the line, then close in with Brent.
			mnbrak.mnbrak(0.0, 1.0, f1);
			fret = brent.brent(mnbrak.Ax, mnbrak.Bx, mnbrak.Cx, f1, TOL);
			xmin = brent.Xmin;
			for (j=0; j<n; j++)
			{
				xi[j] *= xmin;
				p[j] += xi[j];
			}
		}
	}
}
