namespace PeldaRa.PartialDifferentialEquations
{
	/// <summary>
	/// Copies the n by n grid ain to aout.
	/// </summary>
	public class Copy
	{
		public Copy()
		{}

		public void copy(double[,] aout, double[,] ain, int n)
		{
			int i, j;
			for (i=0; i<n; i++)
				for (j=0; j<n; j++)
					aout[j, i] = ain[j, i];
		}
	}
}
