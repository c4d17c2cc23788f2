namespace PeldaRa.ModelingOfData
{
	/// <summary>
	/// Spreads the covariance matrix of the mfit fitted parameters, packed in the first mfit rows
	/// and columns of covar, over all ma parameters; rows and columns of fixed ones become zero.
	/// </summary>
	public class Covsrt
	{
		public Covsrt()
		{ }

		public void covsrt(double[,] covar, int ma, bool[] ia, int mfit)
		{
			int i, j, k;
			double swap;

			for (i=mfit; i<ma; i++)
				for (j=0; j<=i; j++) covar[i, j] = covar[j, i] = 0.0;
			k = mfit-1;
			for (j=ma-1; j>=0; j--)
			{
				if (ia[j])
				{
					for (i=0; i<ma; i++)
					{
						swap = covar[i, k]; covar[i, k] = covar[i, j]; covar[i, j] = swap;
					}
					for (i=0; i<ma; i++)
					{
						swap = covar[k, i]; covar[k, i] = covar[j, i]; covar[j, i] = swap;
					}
					k--;
				}
			}
		}
	}
}
