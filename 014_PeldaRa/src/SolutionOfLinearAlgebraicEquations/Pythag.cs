/*
 * Factors out the larger magnitude, so the squared ratio stays within [0, 1] and cannot overflow;
 * two zeros give 0.
 */
using System;

namespace PeldaRa.SolutionOfLinearAlgebraicEquations
{
	/// <summary>
	/// sqrt(a^2+b^2) without destructive over- or underflow.
	/// </summary>
	public class Pythag
	{
		public Pythag()
		{ }

		public double pythag(double a, double b)
		{
			double absa = Math.Abs(a);
			double absb = Math.Abs(b);
			if (absa > absb)
				return absa*Math.Sqrt(1.0+(absb/absa)*(absb/absa));
			else
				return (absb == 0.0 ? 0.0 : absb*Math.Sqrt(1.0+(absa/absb)*(absa/absb)));
		}
	}
}
