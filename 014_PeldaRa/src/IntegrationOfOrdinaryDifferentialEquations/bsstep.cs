using System;
using System.Linq;
using System.Windows.Forms;

namespace PeldaRa.IntegrationOfOrdinaryDifferentialEquations
{
    /// <summary>
    /// One Bulirsch-Stoer step, using modified midpoint integration and polynomial extrapolation in
    /// h squared, with adaptive order and step size. Step data is kept between calls.
    /// </summary>
    public class Bsstep
    {
        //  Richardson extrapolation, KMAXX = 8.
        int KMAXX = 8;
        double SAFE1 = 0.25, SAFE2 = 0.7, REDMAX = 1.0e-5, REDMIN = 0.7;
        double TINY = 1.0e-30, SCALMX = 0.1;

        // Number of function evaluations for various sequences
        int[] nseq = new int[] { 2, 4, 6, 8, 10, 12, 14, 16, 18 };
        // Maximum row number used in the extrapolation.
        int kmax, kopt;
        // Work coefficients.
        double[] a = new double[9];
        // work array
        double[,] alf = new double[8, 8];
        // Set to large number.
        double xnew;
        bool first = true;
        double epsold = -1.0f;
        double xx, hdid, hnext;

        public Bsstep()
        {
        }

        public double X
        {
            get { return xx; }
            set { xx = value; }
        }

        public double Hdid
        {
            get { return hdid; }
        }

        public double Hnext
        {
            get { return hnext; }
        }

        public void bsstep(double[] y, double[] dydx, int nv, double htry, double eps, double[] yscal, Delegates.FunctionDoubleDoubleAToDoubleA derivs)
        {
            Mmid m_mmid = new Mmid(nv);
            Pzextr m_pzextr = new Pzextr();

            double[,] d = new double[nv, KMAXX];
            double[] err = new double[KMAXX];
            int i, j = 0, k, km = 0;
            double eps1, errmax = 0.0, scale, wrk, fact, scalmx = 0.0;
            double h, red = 0.0f, wrkmin, xest;
            double[] v, s;
            // Abscissas used in the extrapolation.
            double[] u = new double[KMAXX];
            bool reduct;
            bool exitflag = false;

            v = new double[nv];
            s = new double[nv];

            // The work table a and the thresholds alf depend only on eps, so they are recomputed
            // only when eps changes.
            if (eps != epsold)
            {
                hnext = xnew = -1.0e29;
                eps1 = SAFE1 * eps;
                a[0] = nseq[0] + 1;
                // a[k] is the cumulative work. With nseq 2,4,6 this gives a[0]=3, a[1]=7, a[2]=13.
                // The loop fills a[0..8].
                for (k = 1; k <= KMAXX; ++k)
                    a[k] = a[k - 1] + nseq[k];
                for (j = 2; j <= KMAXX; ++j)
                    for (k = 1; k < j; ++k)
                        alf[k - 1, j - 1] = Math.Pow(eps1, (a[k] - a[j]) / ((a[j] - a[0] + 1.0f) * (2 * k + 1)));
                epsold = eps;
                kopt = 2;
                // kopt grows until the extra work of another row no longer pays off. That value
                // caps the row count kmax.
                while (kopt < KMAXX)
                {
                    if (a[kopt] > a[kopt - 1] * alf[kopt - 2, kopt - 1]) break;
                    ++kopt;
                }
                // Determine optimal row number for convergence.
                kmax = kopt;
            }
            // Reset h (save as global).
            h = htry;
            for (i = 0; i < nv; ++i)
                // Save initial values.
                s[i] = y[i];
            // If step size not equal previous step
            if (xx != xnew || h != hnext)
            {
                // then work space not valid;
                first = true;
                // restart calculation.
                kopt = kmax;
            }
            reduct = false;

            for (; ; )
            {
                for (k = 1; k <= kmax; ++k)
                {
                    // Evaluate the sequence of modified midpoint integrations.
                    xnew = xx + h;
                    if (xnew == xx)
                    {
                        MessageBox.Show("step size underflow in bsstep", "Invalid method", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        throw new ArithmeticException("step size underflow in bsstep");
                    }
                    m_mmid.mmid(s, dydx, nv, xx, h, nseq[k - 1], derivs);
                    // The extrapolation variable is (h/nseq)^2, because the midpoint error is a
                    // series in even powers of the substep.
                    xest = h / nseq[k - 1] * (h / nseq[k - 1]);
                    // Compute extrapolation of various orders,
                    m_pzextr.pzextr(k, xest, m_mmid.Yout, y, v, d, u);
                    // requiring increasing function evaluations.
                    if (k != 1)
                    {
                        // Test for convergence.
                        errmax = TINY;
                        for (i = 0; i < nv; ++i) errmax = Math.Max(errmax, Math.Abs(v[i] / yscal[i]));
                        errmax /= eps;
                        km = k - 1;
                        // This estimates the step-size factor the error would need at order km,
                        // with SAFE1 as a safety factor.
                        err[km - 1] = Math.Pow(errmax / SAFE1, 1.0 / (2 * km + 1));
                    }

                    // Convergence is judged only near the expected order, unless this is a fresh
                    // start.
                    if (k != 1 && (k >= kopt - 1 || first))
                    {
                        // In order window.
                        //The scaled error is within our tolerance, so we can break out of the loop. 
                        if (errmax < 1.0f)
                        {
                            exitflag = true;
                            break;
                        }

                        if (k == kmax || k == kopt + 1)
                        {
                            red = SAFE2 / err[km - 1];
                            break;
                        }
                        else if (k == kopt && alf[kopt - 2, kopt - 1] < err[km - 1])
                        {
                            red = 1.0f / err[km - 1];
                            break;
                        }
                        else if (kopt == kmax && alf[km - 1, kmax - 2] < err[km - 1])
                        {
                            red = alf[km - 1, kmax - 2] * SAFE2 / err[km - 1];
                            break;
                        }
                        else if (alf[km - 1, kopt - 1] < err[km - 1])
                        {
                            red = alf[km - 1, kopt - 2] / err[km - 1];
                            break;
                        }
                    }
                }
                if (exitflag) break;

                // The reduction factor red is kept between REDMAX and REDMIN, so each retry
                // shrinks h by at least a factor of 0.7 and by no more than a factor of 1e5.
                red = Math.Min(red, REDMIN);
                red = Math.Max(red, REDMAX);      // Don't allow too big decrease.
                // Do decrease in stepsize.
                h *= red;
                reduct = true;
            }

            xx = xnew;
            hdid = h;
            first = false;
            wrkmin = 1.0e35;
            // Find row with smallest work for convergence,
            for (i = 1; i <= km; ++i)
            {
                // SCALMX sets a floor on scale, so the next step grows by at most a factor of 10.
                scale = Math.Max(err[i - 1], SCALMX);
                // with safety factors,
                wrk = scale * a[i];
                //   // And work for this row.
                if (wrk < wrkmin)
                {
                    scalmx = scale;
                    wrkmin = wrk;
                    kopt = i + 1;
                }
                // Record window with best work.
            }

            hnext = h / scalmx;
            // Estimate step size for next call
            if (kopt >= k && kopt != kmax && !reduct)
            {
                fact = Math.Max(scalmx / alf[kopt - 2, kopt - 1], SCALMX);
                if (a[kopt] * fact <= wrkmin)
                {
                    hnext = h / fact;
                    // Increase predicted work.
                    ++kopt;
                }
            }

            return;
        }
    }     // end of class Bsstep
}
