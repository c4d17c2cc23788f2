using System.Linq;
using System.Windows.Forms;

namespace PeldaRa.IntegrationOfFunctions
{
    public class Midinf
    {
        double s;

        public Midinf()
        {
        }

        /* This routine is an exact replacement for midpnt (§4.4.2), i.e., returns as s the nth
           stage of refinement of the integral of funk from aa to bb, except that funk is
           assumed to vanish at both aa and bb faster than any power of x. This permits
           abscissas to be chosen all interior to the endpoints: The exact function values at
           the endpoints are never used. This trick is required when the endpoints are
           singular. */
        public double midinf(Delegates.FunctionDoubleToDouble funk, double aa, double bb, int n)
        {
            // Uses the substitution t = 1/x, so aa and bb must be nonzero and have the same sign.
            // f(x)dx becomes f(1/t)/t^2 dt on [1/bb, 1/aa].
            double x, tnm, sum, del, ddel;
            double b = 1.0f / aa, a = 1.0f / bb;
            int it, j;

            if (n == 1)
            {
                double f = 0.5f * (b + a);
                // n=1 is a single midpoint estimate and seeds s for later stages.
                return s = (b - a) * funk.Invoke(1 / f) / f / f;
            }
            else
            {
                // Stage n adds 2*3^(n-2) new points. Calls must go in order n=1,2,3,... because
                // each stage refines s from the previous one.
                for (it = 1, j = 2; j < n; ++j) it *= 3;
                tnm = it;
                del = (b - a) / (3.0f * tnm);
                ddel = del + del;
                x = a + 0.5f * del;
                sum = 0.0f;
                for (j = 1; j <= it; ++j)
                {
                    // In each group of three subintervals, only the outer two midpoints are new.
                    // The middle one is already counted in s.
                    sum += funk.Invoke(1.0f / x) / x / x;
                    x += ddel;
                    sum += funk.Invoke(1.0f / x) / x / x;
                    x += del;
                }
                // This averages one third of the old estimate with the new points, tripling the
                // resolution. Example: stage 2 adds 2 points, giving 3 in total.
                return s = (s + (b - a) * sum / tnm) / 3.0f;
            }
        }
    }     // end of class Midinf
}
