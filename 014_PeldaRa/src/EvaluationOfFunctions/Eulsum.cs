/*
 * Sums a series one term per call with Euler's transformation, keeping a row of averaged
 * differences in wksp and the running total in sum between calls. A call with jterm 0 resets the
 * state and must come first, and the length of wksp bounds how far nterm can grow.
 */
using System;

namespace PeldaRa.EvaluationOfFunctions
{
	public class Eulsum
	{
		private double[] wksp;
		private int nterm;
		double sum;
		public Eulsum() {
			wksp=new double[100];
		}
		
		public Eulsum(int size) {
			wksp=new double[size];
		}

		public double Sum {
			get { return sum; }
			set { sum=value; }
		}
		
		public void eulsum(int jterm, double term) {
			if (jterm == 0) {
				nterm=0;
				sum=0.5*(wksp[0]=term);
				return;
			}
			int j;
			double tmp;
			double dum=wksp[0];
			wksp[0]=term;
			for (j=0;j<nterm;j++) {
				tmp=wksp[j+1];
				wksp[j+1]=0.5*(wksp[j]+dum);
				dum=tmp;
			}
			wksp[nterm+1]=0.5*(wksp[nterm]+dum);
			// If the new entry is no larger than the previous one, the table gains a column and
			// half of that entry is added; otherwise the new entry is added whole.
			if ( Math.Abs(wksp[nterm+1]) <= Math.Abs(wksp[nterm]) ) {
				sum += (0.5*wksp[++nterm]);
			} else {
				sum += (wksp[nterm+1]);
			}
		}
	}
}
