namespace PeldaRa.FastFourierTransform
{
	/// <summary>
	/// FFTs of two real arrays of n values (n a power of two) with one complex FFT; the complex
	/// transforms, 2*n values each, are in Fft1 and Fft2.
	/// </summary>
	public class Twofft
	{
		private double[] fft1;
		public double[] Fft1
		{
			get {return fft1;}
		}

		private double[] fft2;
		public double[] Fft2
		{
			get {return fft2;}
		}

		public Twofft(ulong n)
		{
			fft1 = new double[2*n];
			fft2 = new double[2*n];
		}

		public void twofft(double[] data1, double[] data2, ulong n)
		{
			Four1 f = new Four1();
			ulong nn3, nn2, jj, j;
			double rep, rem, aip, aim;

			nn3 = 1+(nn2 = 2+n+n);
			// data1 goes into the real parts and data2 into the imaginary parts.
			for (j=1, jj=2; j<=n; j++, jj+=2)
			{
				fft1[jj-2] = data1[j-1];
				fft1[jj-1] = data2[j-1];
			}
			f.four1(fft1, n, 1);
			fft2[0] = fft1[1];
			fft1[1] = fft2[1] = 0.0;
			// The two transforms are split by the symmetry of real data: F(n-k) = conj(F(k)).
			for (j=3; j<=n+1; j+=2)
			{
				rep = 0.5*(fft1[j-1]+fft1[nn2-j-1]);
				rem = 0.5*(fft1[j-1]-fft1[nn2-j-1]);
				aip = 0.5*(fft1[j]+fft1[nn3-j-1]);
				aim = 0.5*(fft1[j]-fft1[nn3-j-1]);
				fft1[j-1] = rep;
				fft1[j] = aim;
				fft1[nn2-j-1] = rep;
				fft1[nn3-j-1] = -aim;
				fft2[j-1] = aip;
				fft2[j] = -rem;
				fft2[nn2-j-1] = aip;
				fft2[nn3-j-1] = rem;
			}
		}
	}
}
