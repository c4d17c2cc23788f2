using System;

namespace CommonDataStructures.Mathematics
{
	/// <summary>
	/// Class for splitting a time given in seconds into hours, minutes, seconds and milliseconds
	/// </summary>
	public class RALVONOTimeCalculator
	{
		protected int m_Hour		= 0;
		protected int m_Minutes		= 0;
		protected int m_Seconds		= 0;
		protected int m_MilliSeconds= 0;
		protected int m_Hundres		= 0;

		public RALVONOTimeCalculator()
		{
		}

		/// <summary>
		/// Call to get Time from Seconds
		/// </summary>
		/// <param name="dSeconds">time in secs</param>
		/// <returns>RALVONOTimeCalculator</returns>
		public static RALVONOTimeCalculator CalcTime(double dSeconds)
		{
			RALVONOTimeCalculator LMSTC = new RALVONOTimeCalculator();
			// Works on the text form of the number. Both "." and "," count as the decimal
			// separator, so the result follows culture formatting.
			string s  = dSeconds.ToString();
			string[] td = null;
			double IntSeconds=0;
			double HunSeconds=0;
			double ResSeconds=0;
			string delimStr = ".,";
			char [] delimiter = delimStr.ToCharArray();
			// spilt the string in two parts by a delimiter
			td = s.Split(delimiter);
			if(td == null)
				return LMSTC;
				
			// Exponent notation, for example "1E-05", fails to convert, and a negative value gives
			// negative parts.
			IntSeconds = Convert.ToDouble(td[0]);
			if(td.GetLength(0)>1)
				HunSeconds = Convert.ToDouble(td[1]);

			LMSTC.m_Hour	= (int)(IntSeconds / 3600);
			ResSeconds		= IntSeconds - LMSTC.m_Hour * 3600;

			LMSTC.m_Minutes	= (int)(ResSeconds / 60);
			ResSeconds		-= LMSTC.m_Minutes * 60;

			LMSTC.m_Seconds	= (int)ResSeconds;

			// The fraction digits are scaled by their own count. "3725.25" gives fraction 25 times
			// 10^-2, which is 0.25, so 250 ms, with 1 h 2 min 5 s.
			double i		= (td.GetLength(0)>1) ? td[1].Length : 0;
			HunSeconds		*= Math.Pow(10,(-i));

			LMSTC.m_MilliSeconds = (int)(HunSeconds * Math.Pow(10,(3)));

			return LMSTC;
		}

		public int Hour
		{get{return m_Hour;}}
		
		public int Minutes
		{get{return m_Minutes;}}

		public int Seconds
		{get{return m_Seconds;}}

		public int MilliSeconds
		{get{return m_MilliSeconds;}}

		/// <summary>
		/// m_Hundres is never assigned, so this is always 0.
		/// </summary>
		public int SecondsPerHundred
		{get{return m_Hundres;}}

	}
}
