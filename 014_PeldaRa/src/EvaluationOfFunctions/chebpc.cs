using System.Windows.Forms;

namespace PeldaRa.EvaluationOfFunctions
{
    public class Chebpc
    {
        public Chebpc()
        {
        }

        /* Chebyshev polynomials as explicit coefficients. Here c[0..n-1] are input as the c[j]’s in the expansion
           of f(x) with the range [a,b] shifted to [-1, 1]. The coefficients are transformed, however, to the array
           d[0..n-1] such that f(x) is expressed as a polynomial in x: f(x) =
	d[0] +d[1]x +d[2]x 2  +· · ·+d[n-1]x n-1  . 
         */
        public void chebpc(double[] c, double[] d, int n)
        {
            int k, j;
            double sv;
            double[] dd = new double[n];

            for (j = 0; j < n; ++j) d[j] = dd[j] = 0.0f;
            d[0] = c[n - 1];

            // Clenshaw-style recurrence on polynomial coefficients. d holds the current term and
            // dd the previous one, shifted by multiplying by 2x.
            for (j = n - 2; j >= 1; --j)
            {
                for (k = n - j; k >= 1; --k)
                {
                    sv = d[k];
                    d[k] = 2.0f * d[k - 1] - dd[k];
                    dd[k] = sv;
                }
                sv = d[0];
                d[0] = -dd[0] + c[j];
                dd[0] = sv;
            }
            for (j = n - 1; j >= 1; --j)
                d[j] = d[j - 1] - dd[j];
            d[0] = -dd[0] + 0.5f * c[0];
        }

    }            // end of class Chebpc
}
