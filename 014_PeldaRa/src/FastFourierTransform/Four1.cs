using System;

namespace PeldaRa.FastFourierTransform
{
	/// <summary>
	/// In-place complex FFT of nn points (nn a power of two); data holds real and imaginary parts
	/// alternately in data[0..2*nn-1]. isign 1 gives the forward transform, -1 the inverse times nn.
	/// Indices in the code run from 1, so element i is data[i-1].
	/// </summary>
	public class Four1
	{
		public Four1()
		{ }

		public void four1(double[] data, ulong nn, int isign)
		{
			ulong n, mmax, m, j, istep, i;
			double wtemp, wr, wpr, wpi, wi, theta;
			double tempr, tempi;

			n = nn << 1;
			j = 1;
			// Bit-reversal reordering of the complex pairs.
			for (i=1; i<n; i+=2)
			{
				if (j > i)
				{
					tempr = data[j-1]; data[j-1] = data[i-1]; data[i-1] = tempr;
					tempr = data[j]; data[j] = data[i]; data[i] = tempr;
				}
				m = nn;
				while (m >= 2 && j > m)
				{
					j -= m;
					m >>= 1;
				}
				j += m;
			}
			// Danielson-Lanczos: combine transforms of length mmax/2 into length mmax.
			mmax = 2;
			while (n > mmax)
			{
				istep = mmax << 1;
				theta = isign*(6.28318530717959/mmax);
				// Trig recurrence for the twiddle factors.
				wtemp = Math.Sin(0.5*theta);
				wpr = -2.0*wtemp*wtemp;
				wpi = Math.Sin(theta);
				wr = 1.0;
				wi = 0.0;
				for (m=1; m<mmax; m+=2)
				{
					for (i=m; i<=n; i+=istep)
					{
						j = i+mmax;
						tempr = wr*data[j-1]-wi*data[j];
						tempi = wr*data[j]+wi*data[j-1];
						data[j-1] = data[i-1]-tempr;
						data[j] = data[i]-tempi;
						data[i-1] += tempr;
						data[i] += tempi;
					}
					wr = (wtemp=wr)*wpr-wi*wpi+wr;
					wi = wi*wpr+wtemp*wpi+wi;
				}
				mmax = istep;
			}
		}
	}
}
