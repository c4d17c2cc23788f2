/*
 * Maps between power-of-ten buckets, SI prefix letters and base unit symbols. GetNextPotential
 * turns a log10 exponent into an EnumSIPotentials bucket. GetUnitPotentialNominator turns a bucket
 * integer into its prefix character. GetUnitNameString gives the base symbol for an
 * EnumSIBaseUnits value.
 */
using System;
namespace CommonDataStructures.SISystem
{
	public class LMSUnits
	{
		public LMSUnits()
		{
		}
		
		public static string GetUnitPotentialNominator(int Potenz)
		{
			string c = "";
			int d=Potenz;
			// Only the multiples of three from -24 to 24, apart from 0, have a prefix. Any other
			// integer returns an empty string.
			switch(d)
			{
				case 24:
					c=Convert.ToString(Convert.ToChar(EnumSINominator.eYottaCh));
					break;
	
				case 21:
					c=Convert.ToString(Convert.ToChar(EnumSINominator.eZetaCh));
					break;
	
				case 18:
					c=Convert.ToString(Convert.ToChar(EnumSINominator.eExaCh));
					break;
	
				case 15:
					c=Convert.ToString(Convert.ToChar(EnumSINominator.ePetaCh));
					break;
	
				case 12:
					c=Convert.ToString(Convert.ToChar(EnumSINominator.eTeraCh));
					break;
	
				case 9:
					c=Convert.ToString(Convert.ToChar(EnumSINominator.eGigaCh));
					break;
	
				case 6:
					c=Convert.ToString(Convert.ToChar(EnumSINominator.eMegaCh));
					break;
	
				case 3:
					c=Convert.ToString(Convert.ToChar(EnumSINominator.eKiloCh));
					break;


				case -3:
					c=Convert.ToString(Convert.ToChar(EnumSINominator.eMilliCh));
					break;
	
				case -6:
					c=Convert.ToString(Convert.ToChar(EnumSINominator.eMikroCh));
					break;
	
				case -9:
					c=Convert.ToString(Convert.ToChar(EnumSINominator.eNanoCh));
					break;
	
				case -12:
					c=Convert.ToString(Convert.ToChar(EnumSINominator.ePikoCh));
					break;
	
				case -15:
					c=Convert.ToString(Convert.ToChar(EnumSINominator.eFemtoCh));
					break;
	
				case -18:
					c=Convert.ToString(Convert.ToChar(EnumSINominator.eAttoCh));
					break;
	
				case -21:
					c=Convert.ToString(Convert.ToChar(EnumSINominator.eZeptoCh));
					break;
	
				case -24:
					c=Convert.ToString(Convert.ToChar(EnumSINominator.eYoctoCh));
					break;
			}
			return c;
		}

		public static int GetNextPotential(double pot)
		{
			// Thresholds are checked from the largest down, and the first match wins. For example,
			// 3.18 lands in eKilo and -2.82 in eMilli.
			if(pot>=24)
				return System.Convert.ToInt32(EnumSIPotentials.eYotta);

			if(pot>=21)
				return System.Convert.ToInt32(EnumSIPotentials.eZeta);

			if(pot>=18)
					return System.Convert.ToInt32(EnumSIPotentials.eExa);

			if(pot>=15)
				return System.Convert.ToInt32(EnumSIPotentials.ePeta);

			if(pot>=12)
				return System.Convert.ToInt32(EnumSIPotentials.eTera);

			if(pot>=9)
				return System.Convert.ToInt32(EnumSIPotentials.eGiga);

			if(pot>=6)
				return System.Convert.ToInt32(EnumSIPotentials.eMega);

			if(pot>=3)
				return System.Convert.ToInt32(EnumSIPotentials.eKilo);

			// Exponents from 0 up to, but not including, 3 get no prefix.
			if(pot>=0)
				return System.Convert.ToInt32(EnumSIPotentials.eNone);

			if(pot>=-3)
				return System.Convert.ToInt32(EnumSIPotentials.eMilli);

			if(pot>=-6)
				return System.Convert.ToInt32(EnumSIPotentials.eMikro);

			if(pot>=-9)
				return System.Convert.ToInt32(EnumSIPotentials.eNano);

			if(pot>=-12)
				return System.Convert.ToInt32(EnumSIPotentials.ePiko);

			if(pot>=-15)
				return System.Convert.ToInt32(EnumSIPotentials.eFemto);

			if(pot>=-18)
				return System.Convert.ToInt32(EnumSIPotentials.eAtto);

			if(pot>=-21)
				return System.Convert.ToInt32(EnumSIPotentials.eZepto);

			if(pot>=-24)
				return System.Convert.ToInt32(EnumSIPotentials.eYocto);

			// Exponents below -24 end here, as do -infinity from Log10(0) and NaN, which fails
			// every comparison.
			return System.Convert.ToInt32(EnumSIPotentials.eNone);
		}

		public static string GetUnitNameString(int nSIType)
		{
			string BaseUnit ="";
			// Compares against the integer values of EnumSIBaseUnits. An unlisted value returns an
			// empty symbol, which LMSQuantity treats as "use 10E notation".
			switch(nSIType)
			{
				case (int)EnumSIBaseUnits.eLength:		
					BaseUnit ="m";
					break;

				case (int)EnumSIBaseUnits.eFrequency:	
					BaseUnit ="Hz";
					break;
		
				case (int)EnumSIBaseUnits.eTime:		
					BaseUnit ="s";
					break;

				case (int)EnumSIBaseUnits.eTemperature:	
					BaseUnit ="K";
					break;
		
				case (int)EnumSIBaseUnits.eEnergy:	
					BaseUnit ="J";
					break;
		
				case (int)EnumSIBaseUnits.ePower:	
					BaseUnit ="W";
					break;
			}
			return BaseUnit;
		}


	}
}
