using System;

namespace PeldaRa.FastFourierTransform
{
	/// <summary>
	/// FFT of n real values (n a power of two), in place. isign 1 leaves the positive-frequency
	/// half of the complex transform, with the real last component in data[1]; isign -1 is the
	/// inverse, scaled by n/2. Indices in the code run from 1, so element i is data[i-1].
	/// </summary>
	public class Realft
	{
		public Realft()
		{ }

		public void realft(double[] data, ulong n, long isign)
		{
			Four1 f = new Four1();
			ulong i, i1, i2, i3, i4, np3;
			double c1 = 0.5, c2, h1r, h1i, h2r, h2i;
			double wr, wi, wpr, wpi, wtemp, theta;

			theta = Math.PI/(double) (n >> 1);
			if (isign == 1)
			{
				c2 = -0.5;
				// The real data is transformed as n/2 complex points.
				f.four1(data, n >> 1, 1);
			}
			else
			{
				c2 = 0.5;
				theta = -theta;
			}
			wtemp = Math.Sin(0.5*theta);
			wpr = -2.0*wtemp*wtemp;
			wpi = Math.Sin(theta);
			wr = 1.0+wpr;
			wi = wpi;
			np3 = n+3;
			// Separates (or, for the inverse, recombines) the two interleaved transforms, pairing
			// frequency i with n/2-i.
			for (i=2; i<=(n >> 2); i++)
			{
				i4 = 1+(i3 = np3-(i2 = 1+(i1 = i+i-1)));
				h1r = c1*(data[i1-1]+data[i3-1]);
				h1i = c1*(data[i2-1]-data[i4-1]);
				h2r = -c2*(data[i2-1]+data[i4-1]);
				h2i = c2*(data[i1-1]-data[i3-1]);
				data[i1-1] = h1r+wr*h2r-wi*h2i;
				data[i2-1] = h1i+wr*h2i+wi*h2r;
				data[i3-1] = h1r-wr*h2r+wi*h2i;
				data[i4-1] = -h1i+wr*h2i+wi*h2r;
				wr = (wtemp=wr)*wpr-wi*wpi+wr;
				wi = wi*wpr+wtemp*wpi+wi;
			}
			if (isign == 1)
			{
				// First and last components are both real and share one complex slot.
				data[0] = (h1r = data[0])+data[1];
				data[1] = h1r-data[1];
			}
			else
			{
				data[0] = c1*((h1r = data[0])+data[1]);
				data[1] = c1*(h1r-data[1]);
				f.four1(data, n >> 1, -1);
			}
		}
	}
}
