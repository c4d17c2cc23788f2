using System;

namespace PeldaRa.Sorting
{
	/// <summary>
	/// Index of arr[0..n-1] by quicksort: arr[indx[j]-1] ascends with j. The indices run from 1,
	/// like those of the code, so element l is arr[l-1]; arr itself is not changed.
	/// </summary>
	public class Indexx
	{
		private ulong M = 7;
		private int NSTACK = 50;

		public Indexx()
		{ }

		public void indexx(UInt64 n, double[] arr, UInt64[] indx)
		{
			ulong i, indxt, ir = n, itemp, j, k, l = 1;
			int jstack = 0;
			ulong[] istack = new ulong[NSTACK];
			double a;

			for (j=1; j<=n; j++)
				indx[j-1] = j;
			while (true)
			{
				if (ir < l+M)
				{
					// Straight insertion for small subarrays.
					for (j=l+1; j<=ir; j++)
					{
						indxt = indx[j-1];
						a = arr[indxt-1];
						for (i=j-1; i>=l; i--)
						{
							if (arr[indx[i-1]-1] <= a) break;
							indx[i] = indx[i-1];
						}
						indx[i] = indxt;
					}
					if (jstack == 0) break;
					ir = istack[--jstack];
					l = istack[--jstack];
				}
				else
				{
					// Median of left, centre and right as the partitioning element, which also
					// puts sentinels at both ends.
					k = (l+ir) >> 1;
					itemp = indx[k-1]; indx[k-1] = indx[l]; indx[l] = itemp;
					if (arr[indx[l-1]-1] > arr[indx[ir-1]-1])
					{
						itemp = indx[l-1]; indx[l-1] = indx[ir-1]; indx[ir-1] = itemp;
					}
					if (arr[indx[l]-1] > arr[indx[ir-1]-1])
					{
						itemp = indx[l]; indx[l] = indx[ir-1]; indx[ir-1] = itemp;
					}
					if (arr[indx[l-1]-1] > arr[indx[l]-1])
					{
						itemp = indx[l-1]; indx[l-1] = indx[l]; indx[l] = itemp;
					}
					i = l+1;
					j = ir;
					indxt = indx[l];
					a = arr[indxt-1];
					while (true)
					{
						do i++; while (arr[indx[i-1]-1] < a);
						do j--; while (arr[indx[j-1]-1] > a);
						if (j < i) break;
						itemp = indx[i-1]; indx[i-1] = indx[j-1]; indx[j-1] = itemp;
					}
					indx[l] = indx[j-1];
					indx[j-1] = indxt;
					jstack += 2;
					if (jstack > NSTACK)
						try
						{
							throw new Exception();
						}
						catch (Exception)
						{
							System.Windows.Forms.MessageBox.Show("NSTACK too small in indexx.", "Invalid method", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						}
					// The larger part goes on the stack and the loop continues on the smaller one.
					if (ir-i+1 >= j-l)
					{
						istack[jstack-1] = ir;
						istack[jstack-2] = i;
						ir = j-1;
					}
					else
					{
						istack[jstack-1] = j-1;
						istack[jstack-2] = l;
						l = i;
					}
				}
			}
		}
	}
}
