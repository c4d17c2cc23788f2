using System;

namespace PeldaRa.LessNumericalAlgorithms
{
	public class Igray
	{
		public Igray() {}

		/// <summary>
		/// Nonnegative nis gives the Gray code of n; negative nis inverts it. Example: 5 maps to 7,
		/// and 7 maps back to 5.
		/// </summary>
		public UInt64 igray(UInt64 n, int nis) {
			if (nis >= 0) return (n ^ (n>>1));
			else {
				int shift=1;
				UInt64 temp=n;
				UInt64 idiv;
				// Shifts double each pass (1,2,4,8,16,32), so the prefix XOR finishes in at most six
				// steps.
				for (;;) {
					temp ^= (idiv=temp >> shift);
					if ((idiv <= 1) || (shift == 32)) return temp;
					shift <<= 1;
				}
			}
		}
	}
}
