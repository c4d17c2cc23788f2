/*
 * Picks one of three coefficient tables, of length 4, 12 or 20, and builds a second array of the
 * same length from it in reversed order with alternating signs. These arrays, the length and two
 * offsets are kept in fields for the getters. Each call creates fresh arrays, so arrays read after
 * an earlier call are not changed by later calls.
 */
using System;
namespace PeldaRa.FourierAndSpectralApplications
{
	public class Pwtset
	{
		private int ncof;
		public int Ncof
		{
			get {return ncof;}
		}
		
		private int ioff;
		public int Ioff
		{
			get {return ioff;}
		}
		
		private int joff;
		public int Joff
		{
			get {return joff;}
		}
		
		private double[] cc;
		public double[] Cc
		{
			get {return cc;}
		}
		
		private double[] cr;
		public double[] Cr
		{
			get {return cr;}
		}
		
		public Pwtset()
		{ }
		
		public void pwtset(int n)
		{
			int k;
			double sig = -1.0;
			double[] c4 = {0.48296291314453416, 0.8365163037378079, 
				0.22414386804201339, -0.12940952255126037};
			double[] c12 = {0.11154074335, 0.494623890398, 0.751133908021, 
				0.315250351709, -0.226264693965, -0.129766867567, 
				0.097501605587, 0.0275228655300, -0.031582039318, 
				0.000553842201, 0.004777257511, -0.00107730108499};
			double[] c20 = {2.6670057901E-02, 1.8817680007762300E-01, 5.2720118893194400E-01, 
				   6.8845903945356300E-01, 2.8117234366052600E-01, 
				   -0.24984642432731500E+00, -0.19594627437737700E+00, 
			 	   0.127369340336134e+00, 0.93057364603806E-01, -0.071394147165860E+00, 
			 	  -2.9457536821945E-02, 0.0332126740593e0, 0.003606553566956900e0, 
			 	  -0.0107331754833e0, 1.395351747052100e-3, 0.0019924052951925e0,
			 	  -0.00068585669495e0, -0.000116466854990e0, 9.358867000108e-5,
			 	  -1.32642028945e-5};
			double[] cr4 = new double[4];
			double[] cr12 = new double[12];
			double[] cr20 = new double[20];
			ncof = n;
			
			// Any n other than 4, 12 or 20 only shows a message box; cc and cr then keep whatever
			// values they held before.
			if(n == 4)
			{
				cc = c4;
				cr = cr4;
			}
			else if(n == 12)
			{
				cc = c12;
				cr = cr12;
			}
			else if(n == 20)
			{
				cc = c20;
				cr = cr20;
			}
			else
			{
				try
				{
					throw new System.Exception();
				} 
				catch (System.Exception e) 
				{
					System.Windows.Forms.MessageBox.Show("unimplemented value " +
						"n in pwtset", "Invalid method", 
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			
			//Reverse the coefficients
			for(k=1; k<=n; k++)
			{
				// sig starts at -1 and flips every step, so for n = 4 this gives cr = {cc[3],
				// -cc[2], cc[1], -cc[0]}.
				cr[ncof-k] = sig*cc[k-1];
				sig = -sig;
			}
			
			// Both offsets are minus half the length, for example -2 for n = 4 and -10 for n = 20.
			ioff = joff = -(n >> 1);
		}
	}
}
