/*
 * Places pt uniformly in a box with lower corner regn[0..n-1] and upper corner regn[n..2n-1].
 */
namespace PeldaRa.RandomNumbers
{
	public class Ranpt
	{	
		private Ran1 uniform;
		public Ranpt(long idum)
		{
			uniform = new Ran1(idum);
		}
		
		public void ranpt(double[] pt, double[] regn, int n)
		{
			int j;
			for(j=0; j<n; j++)
			{
				pt[j] = regn[j] + (regn[n+j] - regn[j])*uniform.ran1();
			}
		}
	}
}
