using System;

namespace PeldaRa.SpecialFunctions
{
	/// <summary>
	/// Complementary error function erfc(x) by a Chebyshev-fitted approximation, with fractional
	/// error below 1.2e-7 everywhere.
	/// </summary>
	public class Erfcc
	{
		public Erfcc()
		{ }

		public double erfcc(double x)
		{
			double t, z, ans;

			z = Math.Abs(x);
			t = 1.0/(1.0+0.5*z);
			ans = t*Math.Exp(-z*z-1.26551223+t*(1.00002368+t*(0.37409196+t*(0.09678418+
				t*(-0.18628806+t*(0.27886807+t*(-1.13520398+t*(1.48851587+
				t*(-0.82215223+t*0.17087277)))))))));
			// erfc(-x) = 2 - erfc(x).
			return x >= 0.0 ? ans : 2.0-ans;
		}
	}
}
