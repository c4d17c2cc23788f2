/*
 * Replaces an ascending-sorted w by its 1-based ranks and gives tied values the mean of their
 * ranks. For each tie group of size t it adds t^3 - t to s.
 */
using System;
namespace PeldaRa.StatisticalDescriptionOfData
{
	public class Crank
	{
		private double s;
		public double S
		{
			get {return s;}
		}
		
		public Crank()
		{	}
		
		public void crank(ulong n, double[] w)
		{
			ulong i = 1;
			s = 0.0;
			while (i < n)
			{
				if(w[i] != w[i-1])
				{
					w[i-1] = i;
					i = i+1;
				}
				else
				{
					// For w = {1, 2, 2, 5}, positions 2 and 3 tie and get (2+3)/2 = 2.5, adding
					// 2^3 - 2 = 6 to s; the last element gets 4 below.
					ulong j;
					ulong[] ij = {i, 0, 0, 0, 0};
					for(j=i+1; (j<=n) && (w[j-1] == w[i-1]); j++)
					{}
					ij[1] = j-1;
					double jt = ij[0] + ij[1];
					double rank = 0.5 * jt;
					for(j=ij[0]; j<=ij[1]; j++)
					{
						w[j-1] = rank;
					}
					double t = Convert.ToDouble(ij[1] - ij[0] + 1);
					s = s + t*t*t - t;
					i = ij[1] + 1;
				}
			}
			
			// i equals n only when the last element is not in a tie group, so it still needs its
			// rank.
			if(i == n)
			{
				w[n-1] = n;
			}
		}	
	}
}
