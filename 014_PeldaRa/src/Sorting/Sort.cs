using System;
namespace PeldaRa.Sorting
{
	/// <summary>
	/// Quicksort of arr[0..n-1] into ascending order; indices in the code run from 1, so element l
	/// is arr[l-1].
	/// </summary>
	public class Sort
	{
		private int M = 7;
		/// <summary>
		/// Each pending subarray takes two stack slots; the smaller side is always handled first,
		/// keeping the stack depth near 2*log2(n).
		/// </summary>
		private int NSTACK = 50;
		
		public Sort()
		{	}
		
		public void sort(ulong n, double[] arr)
		{
			ulong i, ir, j, k;
			ulong l = 1;
			int jstack = 0;
			double a, temp;
			ulong[] istack = new ulong[NSTACK];
			
			ir = n;
			
			while(true)
			{
				// Subarrays of fewer than M+1 elements finish faster with insertion sort.
				if (ir < l + (ulong)M)	//Insertion sort when subarray is small
				{
					for (j=l+1; j<=ir; j++)
					{
						a=arr[j-1];
						// i is unsigned, so the loop tests i>=1 and stops at 0 rather than
						// wrapping.
						for(i=j-1; i>=1; --i)
						{
							if(arr[i-1]<=a)
								break;

							arr[i]=arr[i-1];
						}
						arr[i]=a;
					}
					if(jstack == 0)
						return;
					
					ir=istack[--jstack];
					l=istack[--jstack];
				}
				else //Use median-of-three rather than first ele as partitioning
				{
					k=(l+ir) >> 1;
					temp=arr[k-1];
					arr[k-1] = arr[l];
					arr[l] = temp;
					// After these swaps arr[l] <= arr[l-1] <= arr[ir-1]; the outer two act as
					// sentinels, so the scans below cannot run past the subarray.
					if (arr[l] > arr[ir-1])
					{
						temp=arr[l];
						arr[l]=arr[ir-1];
						arr[ir-1] = temp;
					}
					if (arr[l-1] > arr[ir-1])
					{
						temp=arr[l-1];
						arr[l-1]=arr[ir-1];
						arr[ir-1] = temp;
					}
					if (arr[l] > arr[l-1])
					{
						temp=arr[l];
						arr[l]=arr[l-1];
						arr[l-1] = temp;
					}
					i=l+1; //initialize pointers for partioning
					j=ir;
					a=arr[l-1]; //Partitioning element
					while(true)
					{
						do i++; while (arr[i-1] < a); //Scan up to find elem > a
						do j--; while (arr[j-1] > a); //scan down to find elem < a
						if (j < i) break; //pointers crossed, exit with partitioning complete
						temp=arr[i-1]; //Exchange elements
						arr[i-1]=arr[j-1];
						arr[j-1]=temp;
					}
					arr[l-1]=arr[j-1]; //Insert partioning elem
					arr[j-1]=a;
					jstack += 2;
					//Push pointers to larger subarray on stakc, process smaller subarray immed
					if (jstack > NSTACK)
					{
						try
						{
							throw new System.Exception();
						} 
						catch (System.Exception e) 
						{
							System.Windows.Forms.MessageBox.Show("NSTACK too small in sort.",
								"Invalid method", System.Windows.Forms.MessageBoxButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Error);
						}
					}
					// The larger part goes on the stack and the loop continues on the smaller one.
					if ((ir-i+1) >= j-l)
					{	
						istack[jstack-1] = ir;
						istack[jstack-2] = i;
						ir = j-1;
					}
					else
					{
						istack[jstack-1]=j-1;
						istack[jstack-2]=l;
						l = i;
					}
				}
			}// while
		}
	}
}
