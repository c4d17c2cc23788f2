/*
 * Scrambles the pair Lword, Rword in place over NITER rounds; a caller sets both words, calls
 * psdes and reads them back.
 */
namespace PeldaRa.RandomNumbers
{
	public class Psdes
	{
		private ulong lword, irword;
		
		public ulong Lword
		{
			get {return lword;}
			set {lword = value;}
		}
		
		public ulong Rword
		{
			get {return irword;}
			set {irword = value;}
		}
		
		private ulong[] c1 = {3131664519, 504877868, 62708796, 255054258};
		private ulong[] c2 = {1259289432, 3899977923, 1767228838, 1437059654};
		
		private int NITER = 4;
		
		public Psdes()
		{ }
		
		public void psdes()
		{
			ulong ia, ib, iswap;
			ulong itmph = 0, itmpl = 0;
			
			for(int i=0; i<NITER; i++)
			{
				iswap = irword;
				ia = iswap ^ c1[i];
				itmpl = ia & ((ulong)65535);
				itmph = ia >> 16;
				// Masking with 0xFFFFFFFF keeps each word to 32 bits, since ulong arithmetic and ~
				// act on all 64 bits.
				ib = (itmpl*itmpl + ~(itmph*itmph)) & 0xFFFFFFFF;
				// ia is reassigned inside this expression to ib with its two 16-bit halves
				// swapped.
				irword = (lword ^ (((ia = (ib >> 16) | ((ib & 65535) << 16)) 
							^ c2[i])+itmpl*itmph)) & 0xFFFFFFFF;
				lword = iswap;
			}
		}
	}
}
