using System;
using System.Collections;

namespace Quantification.Algorithms
{
	/// <summary>
	/// Fits exponential functions to measured data.
	/// </summary>
	public class ExpDataFitter
	{
		protected FitBaseFunction	m_FitFunction;
		protected LevenbergMaquardt	m_Algorithm;
		protected int				m_nFreeParams;
		protected double[]			m_FirstGuessParams;
		protected double[]			m_YRawData;
		protected double[]			m_XRawData;
		protected ArrayList			m_DataPoints = new ArrayList();
		protected double			m_NormalizeFactor=1.0;
		protected int				m_IterationsCount=100;
		#region Constructior
		public ExpDataFitter(FitBaseFunction FitFunction)
		{
			m_FitFunction=FitFunction;
		}
		#endregion
		#region Internal functions
		#region Public functions
		// Set the raw data and normalize it to its maximum value. This 
		// will improve the speed math operations internally.
		public double SetDataAndNormalize(double[] xdata,double[] ydata)
		{
			m_DataPoints.Clear();
			m_XRawData = xdata;
			m_YRawData = ydata;
			// Normalizes the caller's ydata array in place, since m_YRawData refers to it. The
			// factor is also passed to the fit function through the property setter.
			NormalizeFactor=NormalizeArray(ref m_YRawData);

			// create points list
			for(int i=0;i<m_XRawData.GetLength(0);i++)
			{
				DoublePoint Pt = new DoublePoint(m_XRawData[i],m_YRawData[i]);
				m_DataPoints.Add(Pt);
			}
			return NormalizeFactor;
		}
		//-----------------------------------------------------------------------
		// Perform fitting using Levenberg Maquardt non-linear least square solver
		// Dependent on fitting function of m_FitFunction;
		public double[] DoFit(double[] ParamVector)
		{
			// Returns null when no data has been set yet or when the parameter vector or fit
			// function is null.
			if(m_DataPoints.Count==0) return null;
			if(ParamVector!=null && m_FitFunction!=null)
			{
				m_FitFunction.SetParamVector(ParamVector);
				m_Algorithm=new LevenbergMaquardt(m_DataPoints,m_FitFunction);
				m_Algorithm.IterationsCount=m_IterationsCount;
				m_Algorithm.SetFirstGuess(ParamVector);
				m_Algorithm.DoOperation();
				
				return m_Algorithm.GetParamVector();

			}
			return null;
		}
		//-----------------------------------------------------------------------
		// Unfix the m_FitFunction parameters
		public void Reset()
		{
			if(m_FitFunction!=null) 
				m_FitFunction.UnfixParams();
		}
		#endregion PublicFunctions
		//-----------------------------------------------------------------------
		// This function calculates a method for first guess for the photobleaching
		// This works theoretically only if dataset begins at the start of the bleaching, 
		// so the data has to be cropped before.
		public double[] GetInitialGuess()
		{
			double[] firstGuessParams=new double[3];
			double offset=0,amplitude=0,initialValue=0,tau=0;
			double minVal=0,maxVal=0;
			int indexMin=0,indexMax=0;
			
			// Uses the normalized data, so the guesses are in units of the maximum.
			FindMinMax(m_YRawData,ref minVal,ref maxVal,ref indexMin,ref indexMax);
		
			// offset is the max value if the maximum comes after the minimum, else the min value
			if (indexMax >= indexMin)
			{
				offset=maxVal;
				amplitude=m_YRawData[0] - offset;
			}
			else
			{
				offset=minVal;
				amplitude=m_YRawData[0] - minVal;
			}

			// an estimate of the time constant tau via linearized fit
			tau = GetGuessForTimeConstant(offset,amplitude,indexMin,indexMax);

			if (m_FitFunction is Exponential_FirstOrder)
			{
				// number of fit parameters	
				m_nFreeParams=3;
				firstGuessParams=new double[m_nFreeParams];
				// first guess of fit paramters
				firstGuessParams[0]=amplitude;
				firstGuessParams[1]=tau;
				// The offset starts at 80% of the plateau estimate; with a minimum of 0.5 it
				// starts at 0.4.
				firstGuessParams[2]=offset*0.8;
			}
			if (m_FitFunction is Exponential_SecondOrder)
			{
				// number of fit parameters	
				m_nFreeParams=5;
				firstGuessParams=new double[m_nFreeParams];
				// first guess of fit paramters
				firstGuessParams[0]=amplitude/3.0;
				firstGuessParams[1]=tau/2.0;
				firstGuessParams[2]=offset*0.8;
				firstGuessParams[3]=amplitude/2;
				firstGuessParams[4]=tau/2.0;
			}
			return firstGuessParams;
		}
		//***************************************
		private double GetGuessForTimeConstant(double offset, double amplitude, int iMin, int iMax)
		{
			double result = 0;
			double SumRates = 0;
			double TemporalRate = 0;
			double NormalizedValue = 0;
			double cSum = 0;
			int Max = 0;

			try
			{
				if(iMax>iMin) Max=iMax;
				else Max=iMin;

				double minNormalizedValueAllowed=Math.Pow(Math.PI,-5); 

				for (int k=1; k<Max; k++)
				{
					TemporalRate  = 0;
					NormalizedValue = 0;
					NormalizedValue = Math.Abs((m_YRawData[k]-offset)/amplitude);
			
					if ( (NormalizedValue > 0) && (NormalizedValue >= minNormalizedValueAllowed) )
					{
						TemporalRate = -1.0 * Math.Log(NormalizedValue) / (m_XRawData[k] - m_XRawData[0]); 
						SumRates += TemporalRate;
						cSum++;
					}
				}
			
				if (cSum != 0)
				{
					// For example, rates of 0.2 and 0.3 average to 0.25, which gives tau = 4.
					SumRates /= cSum;
				}
			
				if (SumRates != 0)
				{
					result = 1/SumRates;
				}
				else
				{
					result = 1;
				}
			
				result = (result<0) ? -result : result ;				
			}
			catch(Exception)
			{
			}
		
			return result;
		}



		//------------------------------------
		// This function finds min , max and their indices in an array
		private void FindMinMax(double[] array,ref double Min, ref double Max, ref int iMin, ref int iMax)
		{
			// Ties go to the later index because of the >= comparison; an empty array leaves every
			// output untouched.
			for (int i=0;i<array.GetLength(0);i++)
			{
				if (i==0)
				{
					Min=Max=array[i];
				}
				Min = Math.Min(array[i],Min);
				Max = Math.Max(array[i],Max);
				if (Max == array[i])  
				{
					iMax=i;
				}
				if (Min == array[i])    
				{
					iMin=i;
				}		
			}
		}
		//------------------------------------
		// Returns the factor for normalisation to max value of an array
		private double NormalizeArray(ref double[] array)
		{
			double minValue=0.0;
			double maxValue=0.0;
			int maxIndex=0,minIndex=0;
			FindMinMax(array,ref minValue,ref maxValue,ref minIndex,ref maxIndex);
			for (int i=0;i<array.GetLength(0);i++)
			{
				array[i]=array[i]/maxValue;
			}
			return maxValue;
		}
		
		//------------------------------------
		// Properties and Return values
        public double NormalizeFactor
        {
            get
            {
                return m_NormalizeFactor;
            }
            set
            {
                m_NormalizeFactor = value;
                if (m_FitFunction != null)
                    m_FitFunction.NormalizeFactor = value;
            }
        }
		public int IterationsCount
		{
			set
			{
				m_IterationsCount=value;
			}
		}

		#endregion Internal functions

	} // end ExpDataFitter
} // end name space
