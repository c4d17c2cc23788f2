/*
 * Formats a stored double with an SI prefix or with a 10E power suffix. Most paths pass the value
 * through NormalizeDoubleValue to get log10 of its magnitude. They hand that to
 * LMSUnits.GetNextPotential to pick a power bucket, divide the value by ten to that bucket's
 * integer, and format the quotient with a pattern from CreateFormatString. With a base unit, the
 * prefix letter from LMSUnits.GetUnitPotentialNominator goes before it; with an empty base unit, a
 * 10E suffix is used instead. GetNiceValueMantisse and CreateFullSIString also leave the chosen
 * exponent, unit and number text in fields read by MagExponent, Unit and ValueString.
 */
using System;

namespace CommonDataStructures.SISystem
{
	public class LMSQuantity
	{
		internal enum EnumFormatType
		{
			Normal,
			Scientific,
			Fixed
		}
		public EnumDataFormat m_eFormat;
		private double m_Value;
		/// <summary>
		/// Defaults to "m", so ToString takes the SI-prefix branch unless BaseUnit is set to empty.
		/// </summary>
		private string m_BaseUnit="m";
		private string m_Unit="";
		private string m_ValueString="";
		/// <summary>
		/// Null after the parameterless constructor until Value is assigned.
		/// </summary>
		private NormedDouble m_NormedValue;
		/// <summary>
		/// Last bucket picked by GetNiceValueMantisse, or by CreateFullSIString with eNone. It is 0
		/// before either runs.
		/// </summary>
		private int m_Exponent;
		private bool m_ShowRoundedZeroDigits;

		/// <summary>
		/// When set, NormalizeDoubleValue lowers Exponent by one, which moves values to the next
		/// smaller bucket. For example, 1500 has log10 ≈ 3.18 and would land in eKilo, but 2.18
		/// falls into eNone.
		/// </summary>
		public bool			ForceNiceTableOutput = false;
		
		public LMSQuantity()
		{
			m_Value=0;
			m_Unit="";
		}

		public LMSQuantity(double Value, string Unit)
		{
			m_Value = Value;
			m_BaseUnit = Unit;
			m_NormedValue = this.NormalizeDoubleValue(m_Value,0);
		}

		public override string ToString()
		{
			string Nominator;
			string SI;
			if(m_BaseUnit!=string.Empty)
			{
				// A double argument selects the overload that normalises the value. An int would
				// be taken as an exponent.
				Nominator = GetPotentialBaseUnit(m_Value, m_BaseUnit);
				// Called for its text and also for the m_Unit, m_Exponent and m_ValueString it
				// stores.
				SI = GetNiceValueMantisse(EnumSIPotentials.eNone,2);

				// With the "{0:0.00}" pattern, "1.50" trims to "1.5", and "2.00" trims to "2." and
				// then to "2".
				if(!m_ShowRoundedZeroDigits)
				{
					char[] trimchars = {'0'};
					SI=SI.TrimEnd(trimchars);
					if(SI.EndsWith(".") || SI.EndsWith(","))
					{
						char[] trimpoints = {'.',','};
						SI=SI.TrimEnd(trimpoints);
					}
				}
				return SI+" "+Nominator;
			}
			else
			{
				double pot = m_Value;
				
				string ret;
				// Negative values are below 0.001 too; like the suffix, the exponent is taken from
				// the magnitude, so both agree, also with ForceNiceTableOutput.
				if(pot>999999||pot<0.001)
				{
					// Values above 999999 or below 0.001 are divided by ten to their bucket's
					// integer, rounded to two places, and given a 10E suffix.
					int i = GetNiceExponent(pot);
					pot = System.Math.Round(pot/System.Math.Pow(10,i),2);
					ret = pot.ToString() + " " + this.GetScientificNominator(m_Value);
				}
				else
				{
					// In-range values are only rounded to two places, with no suffix.
					pot = System.Math.Round(pot,2);
					string fomStr = CreateFormatString(2);
					ret = String.Format(fomStr,pot.ToString());
				}
				return ret;
			}
		}

		public string ToStringPrecision(int precision)
		{
			string Nominator;
			string SI;
			if(m_BaseUnit!=string.Empty)
			{
				// Unlike ToString, trailing zeros are kept and no space goes before the 10E
				// suffix.
				Nominator = GetPotentialBaseUnit(m_Value, m_BaseUnit);
				SI = GetNiceValueMantisse(EnumSIPotentials.eNone,precision);
				return SI+" "+Nominator;
			}
			else
			{
				double pot = m_Value;
				
				string ret;
				if(pot>999999||pot<0.001)
				{
					int i = GetNiceExponent(pot);
					pot = System.Math.Round(pot/System.Math.Pow(10,i),precision);
					ret = pot.ToString() + this.GetScientificNominator(m_Value);
				}
				else
				{
					pot = System.Math.Round(pot,precision);
					ret = pot.ToString();
				}
				return ret;
			}
		}

		/// <summary>
		/// Take a double value, normalize it and extract the mantisse as well as the magonitude exponent
		/// </summary>
		private NormedDouble NormalizeDoubleValue(double dValue, int precision)
		{
			NormedDouble normedValue = new NormedDouble();

			// absolute value of value to normalize
			double tVal=System.Math.Abs(dValue);
			// For zero, Exponent keeps its default of 0 and MagExponent is 0, so zero falls into
			// the eNone bucket.
			if(tVal!=0)
			{
				// calculate exponent value
				normedValue.Exponent = System.Math.Log10(tVal);	
				if(ForceNiceTableOutput)
				{
					// Shifts only Exponent, which picks the bucket. MagExponent and the mantisse
					// stay unshifted.
					normedValue.Exponent--;
				}
				// calculate magnitude value
				normedValue.MagExponent = (int) System.Math.Floor(System.Math.Log10(tVal));	
			}
			else
			{
				normedValue.MagExponent = 0;
			}

			// normalize value
			tVal = tVal * System.Math.Pow(10,-normedValue.MagExponent);
			if(dValue<0)
				normedValue.Mantisse = tVal*-1;
			else
				normedValue.Mantisse = tVal;

			// calculate normalized value
			normedValue.ValueNormed = normedValue.Mantisse * System.Math.Pow(10,normedValue.MagExponent);

			// calculate rounded mantisse
			normedValue.MantisseRounded = System.Math.Round(normedValue.Mantisse,precision);

			// extract fraction values
			char[] delimiters = {'.',','};
			// Splits the printed numbers at '.' or ','. Fractions are filled only when there are
			// exactly two parts; with -4.2, Significant is -4 and FractionMantisse is 2.
			string strManFraction = normedValue.Mantisse.ToString();
			string[] manFractionStrings = strManFraction.Split(delimiters);
			string strValFraction = normedValue.ValueNormed.ToString();
			string[] valFractionStrings = strValFraction.Split(delimiters);
			if(valFractionStrings.GetLength(0)==2)
			{
				normedValue.FractionValue = Convert.ToDouble(valFractionStrings[1]);
			}
			if(manFractionStrings.GetLength(0)==2)
			{
				normedValue.Significant = Convert.ToDouble(manFractionStrings[0]);
				normedValue.FractionMantisse = Convert.ToDouble(manFractionStrings[1]);
			}
			return normedValue;
		}
		
		public NormedDouble NormedValue
		{
			get
			{
				return m_NormedValue;
			}
		}
		public string BaseUnit
		{
			get
			{
				return m_BaseUnit;
			}
			set
			{
				m_BaseUnit = value;
			}
		}
		public string Unit
		{
			get
			{
				return m_Unit;
			}
		}

		public string ValueString
		{
			get
			{
				return m_ValueString;
			}
		}

		
		public double Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value=value;
				// Keeps NormedValue in step with every assignment to Value.
				m_NormedValue = this.NormalizeDoubleValue(m_Value,0);				
			}
		}
		
		public int MagExponent
		{
			get
			{
				return m_Exponent;
			}
		}
		
		public bool ShowRoundedZeroDigits
		{
			get
			{
				return m_ShowRoundedZeroDigits;
			}
		
			set
			{
				m_ShowRoundedZeroDigits = value;
			}
		}
		
		public NormedDouble GetNormalizedValue(double val, int precision)
		{
			return NormalizeDoubleValue(val,precision);
		}
		public string GetNiceValue(double dValue,int precision)
		{
			//Find next highest intpower
			EnumSIPotentials en  = (EnumSIPotentials)LMSUnits.GetNextPotential(System.Math.Log10(dValue));

			dValue = System.Math.Round(dValue / System.Math.Pow(10,(int)en),precision);

			return dValue.ToString();
		}

		public string GetNiceValue(double dValue, int precision, EnumSIPotentials eWantedPotenz)
		{
			int iPot=0;
			// eNone means "pick the bucket from the value". Any other potential is used as given.
			if(eWantedPotenz==EnumSIPotentials.eNone)
			{
				iPot = LMSUnits.GetNextPotential(System.Math.Log10(dValue));
			}
			else
			{
				iPot = (int)eWantedPotenz;
			}
			dValue = System.Math.Round(dValue / System.Math.Pow(10,iPot),precision);

			return dValue.ToString();
		}

		public string CreateFullSIString(EnumSIPotentials eWantedPotenz, int nPrecision)
		{
			string returnvalue="";
			double dVal=0;

			// With an explicit potential, m_Exponent is not updated. Only the automatic path
			// records it.
			if(eWantedPotenz!=EnumSIPotentials.eNone)
			{
				// eWantedPotenz!=eNone, do not touch
				dVal = m_Value / System.Math.Pow(10,(int)eWantedPotenz);
			}

			else
			{
				// eWantedPotenz == none, so normalize and set correct potenz
				NormedDouble normedValue =
					this.NormalizeDoubleValue(m_Value,0);
				// ForceNiceTableOutput affects this choice, because the choice comes from
				// normedValue.Exponent.
				eWantedPotenz = 
					(EnumSIPotentials)LMSUnits.GetNextPotential(normedValue.Exponent);

				dVal = m_Value / System.Math.Pow(10,(int)eWantedPotenz);
				m_Exponent = (int)eWantedPotenz;

			}			

			// create format string
			string fomStr = this.CreateFormatString(nPrecision);

			// Without a base unit, the unit becomes "* 10E<n>", or stays empty when the bucket's
			// integer is 0.
			if(m_BaseUnit.Length==0)
			{
				// scientific notation, get scientific nominator
				m_Unit = (int)eWantedPotenz!=0 ? "10E"+((int)eWantedPotenz).ToString() : "";
				if(m_Unit.Length>0)
				{
					// if we've got units, than check if we need a mal-operator -> get *
					m_Unit = "* " + m_Unit;
				}
			}
			else
			{
				// no scientific notation, get SI-nominator
				m_Unit = LMSUnits.GetUnitPotentialNominator((int)eWantedPotenz) + m_BaseUnit.ToString();
			}


			// ValueString holds only the number. The returned text adds a space and the unit. With
			// precision 2 the pattern is "{0:0.00}".
			this.m_ValueString = returnvalue = String.Format(fomStr,dVal);

			returnvalue = returnvalue + " " + m_Unit;
			return returnvalue;
		}

		/// <summary>
		/// Treats the argument as a log10 exponent directly, with no normalising.
		/// </summary>
		public string GetPotentialBaseUnit(int Exponent, string BaseUnit)
		{
			string returnStr="";
			EnumSIPotentials eSP =
					(EnumSIPotentials)LMSUnits.GetNextPotential(Exponent);
			returnStr = LMSUnits.GetUnitPotentialNominator((int)eSP) + BaseUnit.ToString();
			return returnStr;
		}

		public string GetPotentialBaseUnit(double dValue, string BaseUnit)
		{
			string returnStr="";
			NormedDouble normedValue =
				this.NormalizeDoubleValue(dValue,0);

			EnumSIPotentials eSP =
				(EnumSIPotentials)LMSUnits.GetNextPotential(normedValue.Exponent);
			returnStr = LMSUnits.GetUnitPotentialNominator((int)eSP) + BaseUnit;

			return returnStr;
		}

		public string GetQuadraticBaseUnit(double dQuadraticValue, string BaseUnit, int nPrecision)
		{
			string returnStr="";
			string SI="";
			double tempValue=0;
			// sqrt
			tempValue = System.Math.Sqrt(dQuadraticValue);

			NormedDouble normedValue =
				this.NormalizeDoubleValue(tempValue,nPrecision);

			EnumSIPotentials eSP =
				(EnumSIPotentials)LMSUnits.GetNextPotential(normedValue.Exponent);

			tempValue = tempValue / System.Math.Pow(10,(int)eSP);
			returnStr = LMSUnits.GetUnitPotentialNominator((int)eSP);

			// The scaled length is squared after the prefix is chosen, so the number matches the
			// unit written as "(prefix+unit)²".
			tempValue = System.Math.Round(tempValue * tempValue,nPrecision);
			SI = tempValue.ToString() + " ("+returnStr+BaseUnit+")²";

			return SI;
		}

		public string GetCubedBaseUnit(double dCubedValue, string BaseUnit,
			int nPrecision)
		{
			string returnStr="";
			string SI="";
			double tempValue=0;
			// cubic root
			tempValue = System.Math.Pow(dCubedValue, 0.3333333333333333);

			NormedDouble normedValue =
				this.NormalizeDoubleValue(tempValue,nPrecision);


			EnumSIPotentials eSP =
				(EnumSIPotentials)LMSUnits.GetNextPotential(normedValue.Exponent);

			tempValue = tempValue / System.Math.Pow(10,(int)eSP);
			returnStr = LMSUnits.GetUnitPotentialNominator((int)eSP);

			tempValue = System.Math.Round(tempValue * tempValue * tempValue,
											nPrecision);
			SI = tempValue.ToString() + " ("+returnStr+BaseUnit+")³";

			return SI;
		}
		
		public int GetNiceExponent(double dValue)
		{
			int returnval =0;

			NormedDouble normedValue =
				this.NormalizeDoubleValue(dValue,0);

			EnumSIPotentials eSP =
				(EnumSIPotentials)LMSUnits.GetNextPotential(normedValue.Exponent);
			// Returns the bucket's integer, which ToString uses as the power-of-ten divisor.
			returnval = (int)eSP;
			return returnval;
		}
	
		public string CreateFullString(double val,int nPrecision)
		{
			NormedDouble normedValue = this.NormalizeDoubleValue(val,0);
			EnumSIPotentials eSP =
				(EnumSIPotentials)LMSUnits.GetNextPotential(normedValue.Exponent);
			// Passes on the bucket found from val. If that bucket is eNone, CreateFullSIString
			// picks again.
			return this.CreateFullSIString(eSP,nPrecision);
		}

		public string GetNiceValueMantisse(EnumSIPotentials eWantedPotenz, 
			int nPrecision)
		{
			string sFormat = "{0:e}"; 
			double dVal=0;

			if(eWantedPotenz==EnumSIPotentials.eNone)
			{
				NormedDouble normedValue =
					this.NormalizeDoubleValue(m_Value,0);
				eWantedPotenz = 
					(EnumSIPotentials)LMSUnits.GetNextPotential(normedValue.Exponent);


				dVal = m_Value / System.Math.Pow(10,(int)eWantedPotenz);
				// Both branches set m_Exponent and m_Unit, which ToString and the MagExponent and
				// Unit properties rely on.
				m_Exponent = (int)eWantedPotenz;
				m_Unit = LMSUnits.GetUnitPotentialNominator((int)eWantedPotenz) + m_BaseUnit;
			}
			else
			{			
				this.NormalizeDoubleValue(m_Value,nPrecision);
				
				dVal = m_Value / System.Math.Pow(10,(int)eWantedPotenz);
				m_Exponent = (int)eWantedPotenz;
				m_Unit = LMSUnits.GetUnitPotentialNominator((int)eWantedPotenz) + m_BaseUnit;
			}
			sFormat = CreateFormatString(nPrecision);
			m_ValueString = String.Format(sFormat,dVal);
			return m_ValueString;
		}

		public string GetScientificNominator(double val)
		{
			string returnval="";
			NormedDouble normedValue =
				this.NormalizeDoubleValue(val,0);

			EnumSIPotentials eSP =
				(EnumSIPotentials)LMSUnits.GetNextPotential(normedValue.Exponent);
			int nd = (int) eSP;
			// Empty when the bucket's integer is 0, otherwise "10E" followed by that integer.
			if(nd!=0)
				if(val<1)
					returnval = "10E"+nd.ToString();
				else
					returnval = "10E"+nd.ToString();
			else
				returnval ="";

			return returnval;
		}

		public string CreateFormatString(int nPrecision)
		{
				// Precision 2 gives "{0:0.00}". Precision 0 or below gives "{0:0}", which rounds
				// to a whole number.
				string returnVal = "{0:0";
				if(nPrecision>0)
				{
					returnVal+=".";
				}
				for(int j=0;j<nPrecision;j++)
					returnVal+="0";
				returnVal+="}";
				return returnVal;
		}
		
	}
}
