using System;

namespace ChartControl
{
	/// <summary>
	/// This class is the base class for all axis calculations. It defines a couple of virtuals that the
	/// subclasses have to provide, but still provides the basic concepts for tick calculation in linear space.
	/// </summary>
	public class ChartAxisCalculator
	{
		#region Data

		/// <summary>
		/// Number of ticks for e.g. computation of ticks subset on axis.
		/// </summary>
		protected int m_nSmallTickCount, m_nLargeTickCount;

		protected int m_nMaxMinorTicks, m_nMaxMajorTicks;
		
		/// <summary>
		/// Helper variables for axis calculation stuff.
		/// </summary>
		protected double m_nLargeSteps, m_nSmallSteps;
		
		/// <summary>
		/// Helper variable for subset of ticks for axis calculations.
		/// </summary>
		protected double m_dSmallWorldTickInterval, m_dLargeWorldTickInterval;
		
		/// <summary>
		/// Helper variable for subset of ticks for axis calculations.
		/// </summary>
		protected double m_dLargePixelInterval, m_dSmallPixelInterval;

		/// <summary>
		/// A value of -1, or any value not above 0, means no visible width, and the tick limit
		/// stays MaxMajorTicks.
		/// </summary>
		protected double m_dVisibleWidth = -1;

		#endregion

		#region Constructions

		public ChartAxisCalculator()
		{
			m_nMaxMajorTicks = 12;
			m_nMaxMinorTicks = 4;
			m_nLargeTickCount = 10;
			// The initial counts are placeholders, 10 major and 40 minor ticks.
			// CalculateIntermediates overwrites them.
			m_nSmallTickCount = 	m_nLargeTickCount * m_nMaxMinorTicks;
			m_dSmallWorldTickInterval = 0;
			m_dLargeWorldTickInterval = 0;
		}

		#endregion

		#region Tick intervals

		/// <summary>
		/// This function needs to be called in the UpdateAxis() function of a subclass instance.
		/// </summary>
		/// <param name="dMin">the actual minimum of the axis</param>
		/// <param name="dMax">the actual maximum of the axis</param>
		/// <param name="Length">the pixel length of the axis rectangle</param>
		/// <returns>True if calculations were successfull, false if not.</returns>
		public virtual bool CalculateIntermediates(double dMin, double dMax, float Length)
		{
			// An empty or inverted range yields false and leaves all intervals and counts as they
			// were.
			if(dMin >= dMax) 
				return false;

			double dLength = Math.Abs(Length);
			double dDelta  = dMax - dMin;
			double dLargeWorldTickInterval = 0;
			double dSmallWorldTickInterval = 0;
			double dLargeSteps = 0;
			double dSmallSteps = 0;

			int xMul = 1;
			int nMaxMajorTicks = MaxMajorTicks;
			if(VisibleWidth > 0)
			{
				// When the axis is longer than the visible width, more major ticks are allowed in
				// proportion. For example, 1200 px against 400 px visible gives 3 × 12 = 36.
				xMul = Math.Max(1, (int)(dLength / VisibleWidth));

				nMaxMajorTicks = MaxMajorTicks * xMul;
			}

			double dLogScale = 0;


			LargeTickCount = 0;
			SmallTickCount = 0;

			dLogScale = Math.Log10(dDelta);
			dLogScale = Math.Floor(dLogScale);

			// Ranges below 1 are rounded to two significant decimals of their mantissa. For
			// example, 0.04567 becomes 0.0457.
			if(dLogScale < 0)
			{
				//normalize to origin
				dDelta *= Math.Pow(10, -dLogScale);
				//round
				dDelta = Math.Round(dDelta, 2);
				//resubstitute
				dDelta *= Math.Pow(10, dLogScale);
			}

			double dTestTickSpace = 0;

			// The raw tick spacing is snapped up to 1, 2, 5 or 10 times a power of ten. For 0..87
			// with 12 ticks, 7.25 becomes 10, and minor ticks are 10/4 = 2.5.
			dTestTickSpace = dDelta / nMaxMajorTicks;
			dLogScale = Math.Floor(Math.Log10(dTestTickSpace));
			
			//normalization and scaled tick distance rounding
			dTestTickSpace = dTestTickSpace * Math.Pow(10, -dLogScale);
		
			if(dTestTickSpace <= 1)
			{
				dTestTickSpace   = 1;
				dSmallWorldTickInterval = 1.0 / m_nMaxMinorTicks; //note: float division
			}
			else if(dTestTickSpace <= 2)
			{
				dTestTickSpace   = 2;
				dSmallWorldTickInterval = 2.0 / m_nMaxMinorTicks; //note: float division
			}
			else if(dTestTickSpace <= 5)
			{
				dTestTickSpace   = 5;
				dSmallWorldTickInterval = 5.0 / m_nMaxMinorTicks; //note: float division
			}
			else
			{
				dTestTickSpace   = 10;
				dSmallWorldTickInterval = 10.0 / m_nMaxMinorTicks; //note: float division
			}

			// With 0..87 there are 8.7 major steps and 34.8 minor steps. This gives 9 major ticks
			// and 35 minor ticks, because truncating the fractional last step and adding 1 counts
			// the tick at the start.
			dLargeSteps = dDelta / (dTestTickSpace * Math.Pow(10, dLogScale));
			m_nLargeSteps = dLargeSteps;

			dSmallSteps = dDelta / (dSmallWorldTickInterval * Math.Pow(10, dLogScale));
			m_nSmallSteps = dSmallSteps;
						
			LargeTickCount = (int)dLargeSteps + 1;

			m_dLargeWorldTickInterval = dTestTickSpace * Math.Pow(10, dLogScale);
			m_dSmallWorldTickInterval = dSmallWorldTickInterval * Math.Pow(10, dLogScale);

			m_nSmallTickCount = (int)dSmallSteps + 1;

			// The rounding above can make dDelta differ slightly from dMax - dMin. The ratio
			// corrects the pixel intervals for this.
			double dScale = dDelta / (dMax - dMin);

			// For a 400 px axis over 0..87, a major tick falls about every 46 px and a minor tick
			// about every 11.5 px.
			m_dLargePixelInterval = (dLength * dScale) / dLargeSteps;
			
			m_dSmallPixelInterval = (dLength * dScale) / dSmallSteps;
			
		
			return true;//true due to successfull completion
		}
	
		#endregion

		#region Properties

		/// <summary>
		/// Property for the maximum amount of minor axis ticks between two 
		/// subsequent major axis ticks.
		/// </summary>
		public int MaxMinorTicks
		{
			get
			{
				return m_nMaxMinorTicks;
			}
			set
			{
				m_nMaxMinorTicks = value;
			}
		}

		/// <summary>
		/// Property for the maximum amount of major axis ticks for a given
		/// axis.
		/// </summary>
		public int MaxMajorTicks
		{
			get
			{
				return m_nMaxMajorTicks;
			}
			set
			{
				m_nMaxMajorTicks = value;
			}
		}

		/// <summary>
		/// Returns the amount of major axis ticks currently captured by the calculator
		/// </summary>
		public int LargeTickCount
		{
			get
			{
				return m_nLargeTickCount;
			}
			set
			{
				m_nLargeTickCount = value;
			}
		}
		
		/// <summary>
		/// Returns the amount of minor axis ticks currently captured by the calculator
		/// </summary>
		public int SmallTickCount
		{
			get
			{
				return m_nSmallTickCount;
			}
			set
			{
				m_nSmallTickCount = value;
			}
		}

		/// <summary>
		/// The world space distance between two subsequent minor axis ticks.
		/// </summary>
		public double SmallWorldTickInterval 
		{
			get
			{
				return m_dSmallWorldTickInterval;
			}
		}

		/// <summary>
		/// The world space distance between two subsequent major axis ticks.
		/// </summary>
		public double LargeWorldTickInterval
		{
			get
			{
				return m_dLargeWorldTickInterval;
			}
		}


		public double VisibleWidth
		{
			get
			{
				return m_dVisibleWidth;
			}

			set
			{
				m_dVisibleWidth = value;
			}
		}

		#endregion
	}
}
