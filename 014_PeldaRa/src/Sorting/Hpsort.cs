/*
 * Sorts the first n elements of ra ascending in place by heap sort, first building a max-heap and
 * then repeatedly moving its top to the end.
 */
namespace PeldaRa.Sorting
{
	public class Hpsort
	{

		public Hpsort()
		{ }

		public void hpsort(ulong n, double[] ra)
		{
			ulong i, ir, j, l;
			double rra;
			// For n = 0, n - 1 would wrap around as a ulong.
			if (n < 2)
				return;
		   
			l = (n >> 1);
		  
			ir = n - 1;
			while(true)
			{
			   if (l > 0)
			   	rra = ra[--l];
			   else
			   {
			   	rra = ra[ir];
			   	ra[ir] = ra[0];
			   	if (--ir == 0)
			   	{
			   		ra[0] = rra;
			   		break;
			   	}
			   }
			   i = l;
			   j = l+l+1;
			   while (j <= ir)
			   {
			      if ((j < ir) && (ra[j] < ra[j+1])) j++;
			      
			      if (rra < ra[j])
			      {
			         ra[i] = ra[j];
			         i = j;
			         // With j++ below, j becomes 2i + 1, the first child of the new i.
			         j <<= 1;
			      }
			      else break;
			      j++;
			   }
			   ra[i] = rra;	   
			} 
		}
	}
}
