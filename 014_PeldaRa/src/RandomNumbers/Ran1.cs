namespace PeldaRa.RandomNumbers
{
	/// <summary>
	/// Uniform deviates in (0,1): the Park-Miller minimal standard generator with a Bays-Durham
	/// shuffle. A negative idum (re)seeds the generator on the next call.
	/// </summary>
	public class Ran1
	{
		private const long IA = 16807;
		private const long IM = 2147483647;
		private const double AM = 1.0/IM;
		private const long IQ = 127773;
		private const long IR = 2836;
		private const int NTAB = 32;
		private const long NDIV = 1+(IM-1)/NTAB;
		private const double EPS = 1.2e-7;
		private const double RNMX = 1.0-EPS;

		private long idum;
		private long iy = 0;
		private long[] iv = new long[NTAB];

		public Ran1(long idum)
		{
			this.idum = idum;
		}

		public double ran1()
		{
			int j;
			long k;
			double temp;

			if (idum <= 0 || iy == 0)
			{
				// Seed 0 would stay 0 forever, so it becomes 1; eight warm-ups are discarded
				// before the shuffle table is loaded.
				if (-idum < 1) idum = 1;
				else idum = -idum;
				for (j=NTAB+7; j>=0; j--)
				{
					k = idum/IQ;
					idum = IA*(idum-k*IQ)-IR*k;
					if (idum < 0) idum += IM;
					if (j < NTAB) iv[j] = idum;
				}
				iy = iv[0];
			}
			// Schrage's method computes IA*idum mod IM without overflow.
			k = idum/IQ;
			idum = IA*(idum-k*IQ)-IR*k;
			if (idum < 0) idum += IM;
			j = (int) (iy/NDIV);
			iy = iv[j];
			iv[j] = idum;
			// The endpoint 1.0 is never returned.
			if ((temp = AM*iy) > RNMX) return RNMX;
			else return temp;
		}
	}
}
