namespace PeldaRa.SpecialFunctions
{
	/// <summary>
	/// Gamma1 and Gamma2 of Temme's method by Chebyshev expansion, for |x| &lt;= 1/2, with
	/// 1/Gamma(1+x) and 1/Gamma(1-x); used by bessjy.
	/// </summary>
	public class Beschb
	{
		private int NUSE1 = 7;
		private int NUSE2 = 8;
		private double[] c1 = {-1.142022680371168e0, 6.5165112670737e-3,
			3.087090173086e-4, -3.4706269649e-6, 6.9437664e-9,
			3.67795e-11, -1.356e-13};
		private double[] c2 = {1.843740587300905e0, -7.68528408447867e-2,
			1.2719271366546e-3, -4.9717367042e-6, -3.31261198e-8,
			2.423096e-10, -1.702e-13, -1.49e-15};

		private double gam1;
		public double Gam1
		{
			get {return gam1;}
		}

		private double gam2;
		public double Gam2
		{
			get {return gam2;}
		}

		private double gampl;
		public double Gampl
		{
			get {return gampl;}
		}

		private double gammi;
		public double Gammi
		{
			get {return gammi;}
		}

		public Beschb()
		{ }

		public void beschb(double x)
		{
			PeldaRa.EvaluationOfFunctions.Chebev ch = new PeldaRa.EvaluationOfFunctions.Chebev();
			// Both series are even in x, so they are expanded in 8x^2-1 on [-1,1].
			double xx = 8.0*x*x-1.0;
			gam1 = ch.chebev(-1.0, 1.0, c1, NUSE1, xx);
			gam2 = ch.chebev(-1.0, 1.0, c2, NUSE2, xx);
			gampl = gam2-x*gam1;
			gammi = gam2+x*gam1;
		}
	}
}
