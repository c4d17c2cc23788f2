namespace PeldaRa.PartialDifferentialEquations
{
	/// <summary>
	/// c = a - b for n by n grids; c may be a or b.
	/// </summary>
	public class Matsub
	{
		public Matsub()
		{}

		public void matsub(double[,] a, double[,] b, double[,] c, int n)
		{
			int i, j;
			for (j=0; j<n; j++)
				for (i=0; i<n; i++)
					c[i, j] = a[i, j]-b[i, j];
		}
	}
}
