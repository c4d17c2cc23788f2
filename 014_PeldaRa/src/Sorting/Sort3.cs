/*
 * Reorders ra by the index table from Indexx and applies the same permutation to rb and rc. wksp
 * holds a copy of each array while it is rewritten.
 */
using System;

namespace PeldaRa.Sorting
{
	public class Sort3
	{
		public Sort3() {}

		public void sort3(UInt64 n, double[] ra, double[] rb, double[] rc) {
			Indexx i=new Indexx();
			UInt64 j;
			UInt64[] iwksp=new UInt64[n];
			double[] wksp=new double[n];
			i.indexx(n,ra,iwksp);
			for (j=0;j<n;j++)
				wksp[j]=ra[j];
			for (j=0;j<n;j++) 
				ra[j]=wksp[iwksp[j]-1];
			for (j=0;j<n;j++)
				wksp[j]=rb[j];
			for (j=0;j<n;j++)
				rb[j]=wksp[iwksp[j]-1];
			for (j=0;j<n;j++)
				wksp[j]=rc[j];
			for (j=0;j<n;j++)
				rc[j]=wksp[iwksp[j]-1];
		}
	}
}
