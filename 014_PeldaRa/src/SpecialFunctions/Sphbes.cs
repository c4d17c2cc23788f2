/*
 * Computes spherical Bessel values of order n at x and their derivatives from Bessjy at order n +
 * 0.5, storing them for the getters.
 */
using System;
namespace PeldaRa.SpecialFunctions
{
	public class Sphbes
	{
		private double RTPIO2 = 1.2533141;
		
		private double sj;
		public double j
		{
			get {return sj;}
		}
		
		private double sy;
		public double y
		{
			get {return sy;}
		}
		
		private double sjp;
		public double jDerivative
		{
			get {return sjp;}
		}
		
		private double syp;
		public double yDerivative
		{
			get{return syp;}
		}
		
		public Sphbes()
		{ }
		
		public void sphbes(int n, double x)
		{
			Bessjy be = new Bessjy();
		
			// Negative n or non-positive x shows a message box and throws ArgumentException.
			if(n < 0 || x <= 0.0)
			{
				try
				{
					throw new System.Exception();
				} 
				catch (System.Exception e) 
				{
					System.Windows.Forms.MessageBox.Show("bad arguments in sphbes",
						"Invalid method", System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);
					throw new ArgumentException("bad arguments in sphbes", e);
				}
			}
			
			double r;
			
			double nu = n + 0.5;
			
			be.bessjy(x, nu);
			
			r = RTPIO2 / Math.Sqrt(x);
			sj = r * be.J;
			sy = r * be.Y;
			// r varies as x^(-1/2), so its derivative is -r/(2x), which gives the extra term in
			// each derivative.
			sjp = r * be.JDerivative - sj / (2.0*x);
			syp = r * be.YDerivative - sy / (2.0*x);
		}
	}
}
