/*
 * Finds a root between x1 and x2, where funcd returns the value in element 0 and the derivative in
 * element 1. A Newton step is taken while it stays inside the bracket and shrinks fast enough;
 * otherwise the bracket is bisected. The bracket is then narrowed after each evaluation.
 */
using System;
namespace PeldaRa.RootFindingAndNonlinearSetsOfEquations
{
	public class Rtsafe
	{
		private int MAXIT = 100;
		
		public Rtsafe()
		{	}
		
		public double rtsafe(Delegates.FunctionDoubleToDoubleA funcd, double x1, 
			double x2, double xacc)
		{
			int j;
			double fh, fl, temp, xh, xl;
			double dx, dxold, f, df, rts;
			
			double[] f1, f2;
			
			f1 = funcd(x1);
			fl  = f1[0];
		
			f2 = funcd(x2);
			fh = f2[0];

			// Equal signs at both ends show a message box and return NaN; an exact zero at either
			// end passes this test and is returned just below.
			if ((fl > 0.0 && fh > 0.0) || (fl < 0.0 && fh < 0.0))
			{
				try
				{
					throw new System.Exception();
				} 
				catch (System.Exception e) 
				{
					System.Windows.Forms.MessageBox.Show("Root must be bracketed in rtsafe",
						"Invalid method", System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);
				}
				return double.NaN;
			}
			
			if (fl == 0.0) return x1;
			
			if (fh == 0.0) return x2;
			
			// Orients the bracket so that f(xl) < 0 < f(xh), which the update at the end of the
			// loop relies on.
			if (fl < 0.0)
			{
				xl=x1;
				xh=x2;
			}
			else
			{
				xh=x1;
				xl=x2;
			}
	
			rts=0.5*(x1+x2);
			dxold=Math.Abs(x2-x1);
			dx=dxold;
			
			double[] f0;
			f0 = funcd(rts);
			f = f0[0];
			df= f0[1];
			

			for (j=1; j<=MAXIT; j++)
			{
		
				// The Newton point rts - f/df lies between xl and xh only when these two factors
				// differ in sign; the second test bisects when the step would exceed half the
				// previous one.
				if (((rts-xh)*df-f)*((rts-xl)*df-f) >= 0.0 
						|| (Math.Abs(2.0*f) > Math.Abs(dxold*df)))
				{
					dxold=dx;
					dx=0.5*(xh-xl);
					rts=xl+dx;
					// An unchanged rts means the step is below floating-point resolution, so it is
					// returned as it stands.
					if (xl == rts) return rts;
				}
				else
				{
					dxold=dx;
					dx=f/df;
					temp=rts;
					rts -= dx;
					if(temp == rts) return rts;
				}
				if (Math.Abs(dx) < xacc) return rts;
				
				f0 = funcd(rts);
				f = f0[0];
				df= f0[1];
				
				if (f < 0.0)
					xl=rts;
				else
					xh=rts;
			}
			
			try
			{
				throw new System.Exception();
			} 
			catch (System.Exception e) 
			{
				System.Windows.Forms.MessageBox.Show("Maximum number of iterations exceeded in rtsafe",
					"Invalid method", System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
			}
			// After MAXIT iterations a message box is shown and 0.0 is returned.
			return 0.0;
		}
	}
}
