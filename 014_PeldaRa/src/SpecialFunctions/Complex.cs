using System;

namespace PeldaRa.SpecialFunctions
{
	/// <summary>
	/// Complex number with the arithmetic the complex series routines (hypser) use.
	/// </summary>
	public struct Complex
	{
		private double re;
		private double im;

		public Complex(double real, double imaginary)
		{
			re = real;
			im = imaginary;
		}

		public double Real
		{
			get {return re;}
			set {re = value;}
		}

		public double Imaginary
		{
			get {return im;}
			set {im = value;}
		}

		public static Complex Add(Complex a, Complex b)
		{
			return new Complex(a.re+b.re, a.im+b.im);
		}

		public static Complex Multiply(Complex a, Complex b)
		{
			return new Complex(a.re*b.re-a.im*b.im, a.im*b.re+a.re*b.im);
		}

		/// <summary>
		/// a/b, scaled by the larger part of b so that neither product over- nor underflows.
		/// </summary>
		public static Complex Divide(Complex a, Complex b)
		{
			double r, den;
			if (Math.Abs(b.re) >= Math.Abs(b.im))
			{
				r = b.im/b.re;
				den = b.re+r*b.im;
				return new Complex((a.re+r*a.im)/den, (a.im-r*a.re)/den);
			}
			else
			{
				r = b.re/b.im;
				den = b.im+r*b.re;
				return new Complex((a.re*r+a.im)/den, (a.im*r-a.re)/den);
			}
		}

		/// <summary>
		/// The real number x times a.
		/// </summary>
		public static Complex RMultiply(double x, Complex a)
		{
			return new Complex(x*a.re, x*a.im);
		}
	}
}
