namespace PeldaRa.IntegrationOfFunctions
{
	public class Trapzd
	{
		double s;
		public Trapzd() {}

		/// <summary>
		/// Stage n of the extended trapezoidal rule for func from a to b; stage n adds 2^(n-2)
		/// interior points. Calls must run n = 1, 2, 3 in order because s is reused.
		/// </summary>
		public double trapzd(Delegates.FunctionDoubleToDouble func, double a, double b, int n) {
			double x,tnm,sum,del;
			int it,j;
			if (n == 1) {
				return s=0.5*(b-a)*(func(a)+func(b));
			} else {
				for (it=1,j=1;j<n-1;j++) it <<= 1;
				tnm=it;
				// The new points lie midway between the previous ones.
				del=(b-a)/tnm;
				x=a+0.5*del;
				for (sum=0.0,j=1;j<=it;j++,x+=del) sum += func(x);
				s=0.5*(s+(b-a)*sum/tnm);
				return s;
			}
		}
	}
}
