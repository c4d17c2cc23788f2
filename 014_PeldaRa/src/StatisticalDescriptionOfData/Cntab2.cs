/*
 * Computes natural-log entropies of a table nn of counts: of the row totals, of the column totals
 * and of the whole table. From these it forms the differences h - hx and h - hy and three
 * normalized coefficients. All results are stored in fields for the getters.
 */
using System;
namespace PeldaRa.StatisticalDescriptionOfData
{
	public class Cntab2
	{
		private double TINY = 1.0e-30;
		
		private double h;
		public double H
		{
			get {return h;}
		}
		
		private double hx;
		public double Hx
		{
			get {return hx;}
		}
		
		private double hy;
		public double Hy
		{
			get {return hy;}
		}
		
		private double hygx;
		public double Hygx
		{
			get{return hygx;}
		}
		
		private double hxgy;
		public double Hxgy
		{
			get{return hxgy;}
		}
		
		private double uygx;
		public double Uygx
		{
			get{return uygx;}
		}
		
		private double uxgy;
		public double Uxgy
		{
			get{return uxgy;}
		}
		
		private double uxy;
		public double Uxy
		{
			get{return uxy;}
		}
		
		public Cntab2()
		{ }
		
		public void cntab2(int[,] nn, int ni, int nj)
		{
			int i, j;
			double sum = 0.0, p;
			double[] sumi = new double[ni];
			double[] sumj = new double[nj];
			
			
			for(i=0; i<ni; i++)
			{
				sumi[i] = 0.0;
				for(j=0; j<nj; j++)
				{
					sumi[i] += nn[i,j];
					sum += nn[i,j];
				}
			}
			
			for(j=0; j<nj; j++)
			{
				sumj[j] = 0.0;
				for(i=0; i<ni; i++)
				{
					sumj[j] += nn[i,j];
				}
			}
			
			//Get the entropies and M.I. coefficients
			hx = 0.0;
	
			for(i=0; i<ni; i++)
			{
				// Empty rows and columns are skipped, since p·log p tends to 0 as p does.
				if(sumi[i] != 0.0)
				{
					p = sumi[i]/sum;
					hx -= p*Math.Log(p);
				}
			}
			
			hy = 0.0;
			
			for(j=0; j<nj; j++)
			{
				if(sumj[j] != 0.0)
				{
					p = sumj[j]/sum;
					hy -= p*Math.Log(p);
				}
			}
			
			h = 0.0;
			
			for(i=0; i<ni; i++)
			{
				for(j=0; j<nj; j++)
				{
					if(nn[i,j] != 0.0)
					{
						p = nn[i,j]/sum;
						h -= p*Math.Log(p);
					}
				}
			}
			
			hygx = h - hx;
			hxgy = h - hy;
			// TINY keeps a zero entropy from dividing by zero; for nn = {{1,1},{1,1}}, hx = hy =
			// ln 2 and h = 2 ln 2, so uygx, uxgy and uxy are all 0.
			uygx = (hy-hygx)/(hy+TINY);
			uxgy = (hx-hxgy)/(hx+TINY);
			uxy = 2.0*(hx+hy-h)/(hx+hy+TINY);
		}
	}
}
