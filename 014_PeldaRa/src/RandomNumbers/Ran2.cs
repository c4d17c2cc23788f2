namespace PeldaRa.RandomNumbers
{
	/// <summary>
	/// Uniform deviates in (0,1) of long period: two L'Ecuyer generators combined, with a
	/// Bays-Durham shuffle. Set Idum negative to (re)seed the generator on the next call.
	/// </summary>
	public class Ran2
	{
		private const long IM1 = 2147483563;
		private const long IM2 = 2147483399;
		private const double AM = 1.0/IM1;
		private const long IMM1 = IM1-1;
		private const long IA1 = 40014;
		private const long IA2 = 40692;
		private const long IQ1 = 53668;
		private const long IQ2 = 52774;
		private const long IR1 = 12211;
		private const long IR2 = 3791;
		private const int NTAB = 32;
		private const long NDIV = 1+IMM1/NTAB;
		private const double EPS = 1.2e-7;
		private const double RNMX = 1.0-EPS;

		private long idum;
		private long idum2 = 123456789;
		private long iy = 0;
		private long[] iv = new long[NTAB];

		public long Idum
		{
			get {return idum;}
			set {idum = value;}
		}

		public Ran2()
		{ }

		public double ran2()
		{
			int j;
			long k;
			double temp;

			if (idum <= 0)
			{
				// Both generators start from the seed; eight warm-ups are discarded before the
				// shuffle table is loaded.
				if (-idum < 1) idum = 1;
				else idum = -idum;
				idum2 = idum;
				for (j=NTAB+7; j>=0; j--)
				{
					k = idum/IQ1;
					idum = IA1*(idum-k*IQ1)-k*IR1;
					if (idum < 0) idum += IM1;
					if (j < NTAB) iv[j] = idum;
				}
				iy = iv[0];
			}
			k = idum/IQ1;
			idum = IA1*(idum-k*IQ1)-k*IR1;
			if (idum < 0) idum += IM1;
			k = idum2/IQ2;
			idum2 = IA2*(idum2-k*IQ2)-k*IR2;
			if (idum2 < 0) idum2 += IM2;
			// The shuffled first sequence minus the second gives the output, kept in 1..IMM1.
			j = (int) (iy/NDIV);
			iy = iv[j]-idum2;
			iv[j] = idum;
			if (iy < 1) iy += IMM1;
			if ((temp = AM*iy) > RNMX) return RNMX;
			else return temp;
		}
	}
}
