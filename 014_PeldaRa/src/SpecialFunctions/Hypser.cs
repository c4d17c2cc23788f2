/*
 * Sums the hypergeometric series in a, b, c and z term by term in complex arithmetic. Series
 * receives the function's value and Deriv its derivative with respect to z.
 */
using System;
using System.Windows.Forms;

namespace PeldaRa.SpecialFunctions
{
	public class Hypser
	{
		Complex series;
		Complex deriv;
		Complex ONE=new Complex(1.0,0.0);
		public Hypser() {}
		
		public Complex Series {
			get { return series; }
		}
		
		public Complex Deriv {
			get { return deriv; }
		}
		
		public void hypser(Complex a, Complex b, Complex c, Complex z) {
			Complex sum = new Complex(1,0);
			Complex term = new Complex(1,0);
			int n;
			Complex aa,bb,cc;
			aa = a;
			bb = b;
			cc = c;
			deriv = new Complex(0.0,0.0);

			for (n=1;n<=1000;n++) {
				// The factor aa*bb/cc makes term the nth derivative term; the z/n factor below
				// then turns it into the nth series term.
				term=Complex.Multiply(term,Complex.Multiply(aa,Complex.Divide(bb,cc)));
				deriv.Real += term.Real;
				deriv.Imaginary += term.Imaginary;
				term = Complex.Multiply(term,Complex.RMultiply(1.0/n,z));
				series=Complex.Add(sum, term);
				// The loop stops when adding term no longer changes either part of the sum in
				// floating point.
				if (series.Real == sum.Real && series.Imaginary == sum.Imaginary) {
					return;
				}
				sum=series;
				// aa, bb and cc rise by one per term, which builds the rising products of a, b and
				// c.
				aa = Complex.Add(aa,ONE);
				bb = Complex.Add(bb,ONE);
				cc = Complex.Add(cc,ONE);
			}
			// After 1000 terms a dialog appears, and Series and Deriv keep their last partial
			// sums.
			try {
				throw new Exception();
			} catch (Exception) {
				MessageBox.Show("convergence failure in hypser", "Invalid method", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
	}
}
