/*
 * Finds a root by the secant method from x1 and x2. It returns when a step is below xacc or the
 * function is exactly zero; after MAXIT steps it shows a message box and returns 0.0.
 */
using System;
namespace PeldaRa.RootFindingAndNonlinearSetsOfEquations
{
	public class Rtsec
	{
		private int MAXIT = 30;
		public Rtsec()
		{ }
		
		public double rtsec(Delegates.FunctionDoubleToDouble func, double x1, double x2, double xacc)
		{
			int j;
			
			double fl = func(x1);
			double f = func(x2);
			double xl, rts;
			double dx, swap;
			
			// The point with the smaller |f| becomes rts, the current estimate, and the other
			// becomes xl.
			if (Math.Abs(fl) < Math.Abs(f))
			{
				rts = x1;
				xl = x2;
				swap = fl;
				fl = f;
				f = swap;
			}
			else
			{
				xl = x1;
				rts = x2;
			}
			for(j=1; j<=MAXIT; j++)
			{
				dx = (xl - rts) * f / (f - fl);
				xl = rts;
				fl = f;
				rts += dx;
				f = func(rts);
				if(Math.Abs(dx) < xacc || f == 0.0) return rts;
			}
			
			try
			{
				throw new System.Exception();
			} 
			catch (System.Exception e) 
			{
				System.Windows.Forms.MessageBox.Show("Maximum number of iterations exceeded in rtsec",
					"Invalid method", System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
			}
			return 0.0;
		}
	}
}
