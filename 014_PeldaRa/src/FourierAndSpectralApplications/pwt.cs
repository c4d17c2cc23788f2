using System.Windows.Forms;

namespace PeldaRa.FourierAndSpectralApplications
{
    public class Pwt
    {
        public Pwt()
        {
        }

        /* In place partition-wise discrete wavelet transform, using PQMF filters of length <= 20.
           n, an integer, is the length of the vector a
           isgn, input, determines the transform direction (isgn >= 0 for forward)
           void pwt(Doub a[], const unsigned long n, const int isgn) */
        public void pwt(double[] a, ulong n, int isign)
        {
            Pwtset m_pwtset = new Pwtset();
            double ai, ai1;
            int ncof, ioff, joff;

            double[] _wksp = new double[n];

            if (n < 4) return;
            m_pwtset.pwtset(20);

            ncof = m_pwtset.Ncof;
            ioff = m_pwtset.Ioff;
            joff = m_pwtset.Joff;

            ulong ii, jj, a_i, wksp_i;
            // The ncof*n offset keeps ni+k from going below zero before masking. Since n is a
            // power of two, adding a multiple of n does not change the value of the masked index.
            ulong wksp_offset = (ulong)ncof * n;
            ulong nm = n - 1;
            ulong inverseLength = n >> 1;

            // zero the wksp
            for (ii = 1; ii <= n; ++ii) _wksp[ii - 1] = 0.0f;

            if (isign >= 0)                    // Apply filter.
            {
                a_i = 1;
                wksp_i = 1;

                // Each pair of inputs yields one smooth coefficient in the first half and one
                // detail coefficient in the second half of wksp.
                for (; a_i <= n; a_i += 2, ++wksp_i)
                {
                    ulong ni = (a_i + wksp_offset + (ulong)ioff);
                    ulong nj = (a_i + wksp_offset + (ulong)joff);
                    ulong k;

                    for (k = 1; k <= (ulong)ncof; ++k)
                    {
                        ii = nm & (ni + k);
                        jj = nm & (nj + k);
                        _wksp[wksp_i - 1] += (m_pwtset.Cc[k - 1] * a[ii]);
                        _wksp[wksp_i + inverseLength - 1] += (m_pwtset.Cr[k - 1] * a[jj]);
                    }
                }
            }
            else                             // Apply transpose filter. 
            {
                a_i = 1;
                wksp_i = 1;

                for (; a_i <= n; a_i += 2, ++wksp_i)
                {
                    ai = a[wksp_i - 1];
                    ai1 = a[wksp_i + inverseLength - 1];
                    ulong ni = (a_i + wksp_offset + (ulong)ioff);
                    ulong nj = (a_i + wksp_offset + (ulong)joff);
                    ulong k;

                    for (k = 1; k <= (ulong)ncof; ++k)
                    {
                        // The transpose spreads each coefficient pair back over the wrapped
                        // positions, inverting the forward step for orthogonal filters.
                        ii = (nm & (ni + k)) + 1;
                        jj = (nm & (nj + k)) + 1;
                        _wksp[ii - 1] += m_pwtset.Cc[k - 1] * ai;
                        _wksp[jj - 1] += m_pwtset.Cr[k - 1] * ai1;
                    }
                }
            }

            for (ii = 0; ii < n; ++ii)			// Copy result back into a[].
                a[ii] = _wksp[ii];

        }     // end of pwt

    }      // end of class Pwt

    public class Convlv
    {
        double[] ans;

        public Convlv(ulong n)
        {
            ans = new double[2 * n];
        }

        public double[] Answer
        {
            get { return ans; }
        }

        /* Convolves or deconvolves a real data set data[0..n-1] (including any user-supplied zero padding) 
            with a response function respns[0..n-1], stored in wrap-around order in a real array of 
            length m <= M whose wrap-around indices put the center of the response in element zero 
            and all negative-lag elements in between n - m/2 and n.  The answer is returned in ans[0..2*n-1].
            n must be an integer power of 2, isign determines the convolution (1) or deconvolution (-1).  
            REQUIRES: realft(), twofft()
         */
        public void convlv(double[] data, ulong n, double[] respns, ulong m, int isign)
        {
            PeldaRa.FastFourierTransform.Realft m_realft = new PeldaRa.FastFourierTransform.Realft();
            PeldaRa.FastFourierTransform.Twofft m_twofft = new PeldaRa.FastFourierTransform.Twofft(n);
            ulong i, no2;
            double dum, mag2;
            double[] fft;

            fft = new double[2 * n];

            // respns must be length n. Its last (m-1)/2 lag values are moved to the end for
            // wrap-around order, and the middle is zeroed.
            for (i = 1; i <= (m - 1) / 2; ++i)	// Put respns in array of length n(?)
                respns[n - i] = respns[m - i];

            for (i = (m + 3) / 2; i <= n - (m - 1) / 2; ++i)
                respns[i - 1] = 0.0f;		// Pad with zeros.
            m_twofft.twofft(data, respns, n);		//FFT both at once.

            fft = m_twofft.Fft1;
            ans = m_twofft.Fft2;
            no2 = n >> 1;
            // Loop over complex frequency pairs. The last pair, i = n+1, holds the Nyquist value,
            // which is later folded into ans[1] in realft's packing.
            for (i = 1; i < n + 2; i += 2)
            {
                if (isign == 1)
                {
                    // Dividing by n/2 provides the inverse realft normalization.
                    ans[i - 1] = (fft[i - 1] * (dum = ans[i - 1]) - fft[i] * ans[i]) / no2;
                    // Multiply FFTs to convolve.
                    ans[i] = (fft[i] * dum + fft[i - 1] * ans[i]) / no2;
                }
                else if (isign == -1)
                {
                    if ((mag2 = ans[i - 1] * ans[i - 1] + ans[i] * ans[i]) == 0.0f)
                        MessageBox.Show("Deconvolving at response zero in convlv", "Invalid method", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    ans[i - 1] = (fft[i - 1] * (dum = ans[i - 1]) + fft[i] * ans[i]) / mag2 / no2;
                    // Divide FFTs to deconvolve.
                    ans[i] = (fft[i] * dum - fft[i - 1] * ans[i]) / mag2 / no2;
                }
                else MessageBox.Show("No meaning for isign in convlv", "Invalid method", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // Moves the Nyquist real part into slot 1, as realft expects.
            ans[1] = ans[n];
            m_realft.realft(ans, n, -1);           // Inverse transform back to time domain.
        }

    }      // end of class Convlv
}
