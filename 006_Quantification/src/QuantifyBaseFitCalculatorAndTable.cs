using System;
using System.Collections;
using System.Drawing;
using CommonDataStructures;
using SoftwarePatterns;
using PeldaRa.ModelingOfData;
using PeldaRa.Delegates;

namespace Quantification
{
	/// <summary>
	/// Table holding the parameters of a data fit.
	/// </summary>
	public class Table_DataFit : CommonDataStructures.Table
	{
		public CommonDataStructures.TableEntry_Common Tau1;
		public CommonDataStructures.TableEntry_Common Tau2;
		public CommonDataStructures.TableEntry_Common Amplitude1;
		public CommonDataStructures.TableEntry_Common Amplitude2;
		public CommonDataStructures.TableEntry_Common InfinityValue;

		public Table_DataFit() :
			base(1)
		{	
			Amplitude1 = CreateCommonEntry("Amplitude1");
			Tau1       = CreateCommonEntry("Tau1");
			Amplitude2 = CreateCommonEntry("Amplitude2");
			Tau2       = CreateCommonEntry("Tau2");
			InfinityValue = CreateCommonEntry("Final Value");						
		}//end of constructor
	}//end of class-----------------------------------------------------------


	/// <summary>
	/// Fits the current model to the graph in m_ResultObject whenever a registered subject entry
	/// changes, and publishes the fitted curve, the parameter table and the parameter vector.
	/// </summary>
	public class QuantifyBaseFitCalculator : IDisposable
	{
		#region Members
	
		protected IObserver m_Observer;
		protected QuantifyDataFitSubjectEntries m_SubjectEntries;
		protected QuantificationResults m_Results;
		protected QuantificationResults m_TableFitResults;
		protected ResultObject m_ResultObject;
		protected ResultObject m_FitResult;
		protected ResultObject m_TableResult;		
		protected double[] m_FittedData;

		#endregion //Members
		#region Construction/Destruction

		public QuantifyBaseFitCalculator(
			QuantifyDataFitSubjectEntries subjectEntries)
		{
			m_Observer = SubjectManager.CreateObserver("QuantifyBaseFitCalculator");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);
			Register(subjectEntries);
			InitParamVector();
		}

		#endregion //Construction/Destruction

		#region IDisposable Members

		/// <summary>
		/// The subject entries and the result collections are not disposed here.
		/// </summary>
		public void Dispose()
		{
			if (m_Observer != null)
				m_Observer.Dispose();
			if (m_FitResult != null)
				m_FitResult.Dispose();
			if (m_TableResult != null)
				m_TableResult.Dispose();
		}

		#endregion //IDisposable Members

		#region Eventhandler

		private void m_Observer_UpdateEvent(object source, System.EventArgs e)
		{
			// A model change alters the parameter count, so the vectors are reset to that size
			// before fitting; every other notification refits with the current settings.
			if (m_Observer.HasEntryChanged(m_SubjectEntries.FitModelTypeEntry))
			{
 				InitParamVector();
			}
			// for all other cases make a fit
			Fit();
		}//end of function

		#endregion //Eventhandler

		public void Register(QuantifyDataFitSubjectEntries subjectEntries)
		{
			m_SubjectEntries = subjectEntries;
			m_Observer.Register(subjectEntries.AutoFitEntry);
			m_Observer.Register(subjectEntries.NormalizeFactorEntry);
			m_Observer.Register(subjectEntries.ParamVectorEntry);
			m_Observer.Register(subjectEntries.RangeDataEntry);
			m_Observer.Register(subjectEntries.RangeMarkerActiveEntry);
			m_Observer.Register(subjectEntries.TriggerFitEntry);
			m_Observer.Register(subjectEntries.FitModelTypeEntry);				 
		}//end of function
   
		public virtual void Fit()
		{
			OnCalculateCoefficiens(PrepareGraphToFit());
		}

		protected virtual IGraph PrepareGraphToFit()
		{
			return m_ResultObject.Object as IGraph;
		}
		
		protected virtual void OnCalculateCoefficiens(IGraph RawGraph)
		{
			if (RawGraph == null)
				return;
		
			try
			{						
				bool bAutoFit = (bool)m_SubjectEntries.AutoFitEntry.Get();                 
				bool bRangeActive = (bool)m_SubjectEntries.RangeMarkerActiveEntry.Get();
				TwoValues rangeData = (TwoValues)m_SubjectEntries.RangeDataEntry.Get();
				IGraph originalGraph = RawGraph;

				int needdParamCount = GetNeededParamCount();
				double[] initParam = new double[needdParamCount];
				bool[] fixParameter = new bool[needdParamCount]; //fixParameter == false --> Entry ist auszuwerten;				
				int iLeft  = 0; // graph index for mouse down
				int iRight =  (int) originalGraph.Count-1; // graph index for mouse up

				// get the current world values
				CheckWorldData(originalGraph, ref rangeData.val1, ref rangeData.val2);					

				if(bRangeActive)
				{
					// get the left and right index of the cursor
					iLeft  = (int)GraphConvert.FindNearestIndex(rangeData.val1, originalGraph);
					iRight = (int)GraphConvert.FindNearestIndex(rangeData.val2, originalGraph);
				}

				// now check the width of the selected range
				int maxdataWidth = iRight - iLeft + 1;
				// A range of one point or less (including iRight before iLeft) is left unfitted
				// and keeps the previous plot and table.
				if (maxdataWidth <= 1)
				{							
					return; // nothing to do
				}

				double[] YDataArray = new double[maxdataWidth];			
				double[] weights = new double[maxdataWidth];
                				
                double userWeight = 1.0;
								
				PointF ptTemp = originalGraph.GetPhysPointFValAt((uint)iLeft);
				double xFirstPoint = ptTemp.X;

                double[] XValues = new double[maxdataWidth];
                for (uint i = (uint)iLeft; (i < (iLeft + maxdataWidth)); i++)
				{
					ptTemp = originalGraph.GetPhysPointFValAt(i);
                    // X is shifted so the first fitted point sits at 0, so fitted amplitudes refer
                    // to the start of the range, not to the graph origin.
                    XValues[i - iLeft] = ptTemp.X - xFirstPoint;
					YDataArray[i - iLeft] = ptTemp.Y;

					weights[i-iLeft] = userWeight;
				}
				
				double  normFactor = 1.0;
				
								
				// The factor stays 1.0 and no data is divided by it, yet CreateNewGraph and
				// CreateStandardTable multiply by the stored value, so both rely on it being 1.
				m_SubjectEntries.NormalizeFactorEntry.Set(normFactor);
                
                
						
				if (bAutoFit)
				{
					initParam = GetInitialGuess(XValues, YDataArray, needdParamCount);		
			
					for (int m=0; m < needdParamCount ; m++)
					{
						// fixParameter here is "true = fit this parameter", so auto-fit frees
						// every parameter; bAutoFit is always true inside this branch.
						fixParameter[m] =  bAutoFit; //set all vectors to auto fit
					}
				}
				else
				{
					fixParameter = GetParamFixVectorFromSubject();
					initParam    = GetParamVectorFromSubject();
				}
				
				
				Mrqmin fitter = new Mrqmin(needdParamCount);
				// the function call
				FunctionDoubleDoubleAToDoubleA funcDEl = this.CheckFunctionType();
				try
				{

					int iCycles = 100;
					// A negative Lambda on the first mrqmin call initialises the fitter; the loop
					// then reuses that state on every later call.
					fitter.Lambda =(double)-1;					

					double chi2prev =fitter.Chi2;
					int iLocalMin = 0;

					for (int m = 0; m < iCycles ; m++)
					{
						fitter.mrqmin(XValues,  YDataArray, weights, maxdataWidth, initParam, fixParameter, needdParamCount, funcDEl);
						// abbruchkriterium
						if (Math.Abs(chi2prev - fitter.Chi2) < 0.01)
						{
							if (iLocalMin > 5)
								break;
							iLocalMin++;

						}
						chi2prev = fitter.Chi2;						

					}//end of for				

					// A final call with Lambda set to zero closes the iteration, so initParam
					// holds the values used for the plot, the table and the subject entry.
					fitter.Lambda = 0;
					fitter.mrqmin(XValues, YDataArray, weights, maxdataWidth, initParam, fixParameter, needdParamCount, funcDEl);
					
					FitFunctionType fitValue = (FitFunctionType)m_SubjectEntries.FitModelTypeEntry.Get();
					Console.WriteLine("Fehlerquadrate:" + fitter.Chi2.ToString() + "  Fit Typ: " + fitValue.ToString());
				}
				catch (Exception) {}				
                
				// now plot the fitted data
				m_FittedData = EvalFunctionValue(XValues, initParam);
                
				if (m_FitResult != null)
					m_FitResult.Object = CreateNewGraph(originalGraph, m_FittedData, (uint) iLeft, (uint) iRight); 
				
							
				if (m_TableResult != null)
                    m_TableResult.Object = CreateTable(initParam);
            
       
                // Set the SubjectEntry that stores the actual set of parameters
				SetSubjectEntryParamVector(initParam);							

			}
			catch (Exception ex)
			{
				DebugSystem.Trace("OnCalculateCoefficiens() threw an exception" + ex.Message);
			}
		}//end of function

		protected IGraph CreateNewGraph(
			IGraph OriginalGraph, 
			double[] YDataArray, 
			uint iLeft, 
			uint iRight)
		{
			if (YDataArray == null)
				return null;

			double normFactor = (double)this.m_SubjectEntries.NormalizeFactorEntry.Get();
			Graph newGraph = new Graph(OriginalGraph.Axis);
			int newGraphSize = (int)(iRight - iLeft + 1);
			GraphValue newPoint;
			// iLeft and iRight must match the range used for the fit, since YDataArray is indexed
			// from iLeft.
			for(uint i = iLeft; (i < (iLeft + newGraphSize)); i++)
			{
				// copy only the old axisindex
				newPoint.AxisIndex = OriginalGraph[i].AxisIndex;
				// and the new calculated fit values
				newPoint.Value = YDataArray[i-iLeft] * normFactor;
				// and finally add this element to the new graph
				newGraph.Add(newPoint);
			}
			return newGraph;
		}//end of function

		

		protected void InitParamVector()
		{			
			// Resets every parameter to 0 and every pin to false, sized for the current model.
			int needdParamCount = this.GetNeededParamCount();
			ArrayList paramVector = new ArrayList(needdParamCount);
			ArrayList boolArray = new ArrayList(needdParamCount);
			for(int i= 0; (i<needdParamCount);i++)
			{
				ParamInfo p = new ParamInfo();
				p.Value = 0.0;
				paramVector.Add(p);

				boolArray.Add(false);
			}

			// update all relevant observer
			
			m_SubjectEntries.ParamVectorEntry.Set(paramVector);
			m_SubjectEntries.FixParameterArray.Set(boolArray); 			
		}//end of function

		private void SetSubjectEntryParamVector(double[] ParamVector)
		{
			
			ArrayList paramsToSetCorrespondingToTheUI = new ArrayList() ;
			ParamInfo pInfo;
			for(int i = 0; i < ParamVector.Length ; i++)
			{
				pInfo = new ParamInfo();
				pInfo.Value = ParamVector[i];
				paramsToSetCorrespondingToTheUI.Add(pInfo);
			}
			m_SubjectEntries.ParamVectorEntry.Set(paramsToSetCorrespondingToTheUI);			

			 // Notifies observers after the new parameters are stored; this object is registered
			 // on ParamVectorEntry, so it may receive its own update.
			 m_Observer.Update();
		}//end of function SetSubjectEntryParamVector
		
		private double[] GetParamVectorFromSubject()
		{
			double[] ParamVector = null;

			if (this.m_SubjectEntries.ParamVectorEntry != null)
			{

				ArrayList ar = (ArrayList)m_SubjectEntries.ParamVectorEntry.Get();
				ParamVector = new double[ar.Count];
				for(int i = 0; i < ar.Count ; i++)
				{
					ParamInfo pInfo = (ParamInfo) ar[i];
					ParamVector[i] = pInfo.Value;
				}

			}

			return ParamVector;
		}//end of function

		private bool[] GetParamFixVectorFromSubject()
		{
			ArrayList fixParameterArray = (ArrayList)m_SubjectEntries.FixParameterArray.Get();			

			bool[] fixParameter = new bool[fixParameterArray.Count];
			
			// bei mrqmin handelt es sich bei den Elemente im fixParameter darum, ob der entsprechende
			// Fit-Parameter im die Fit ausgewertet werden soll, oder nicht
			// Im Gegensatz zur Entry SubjectEntries.FixParameterArray die die UI-Control anzeigt
			// bedeutet folgendes true = im Fit auszuwerten

			for(int i=0; i < fixParameterArray.Count; i++)
			{				
				// The UI array stores true for a parameter the user pinned, while mrqmin expects
				// true for a parameter it may vary, so each flag is inverted.
				fixParameter[i] = !((bool) fixParameterArray[i]);
			}
					
			return fixParameter;
		
		}//end of function
				
		
		
		protected virtual Table CreateTable(double[] values)
		{ return null; }


		#region include different fit functions

		/// <summary>
		/// This method checks the function type and delivers the appropriate function call
		/// which can be used in the fitting algorithm
		/// </summary>
		/// <returns></returns>
		private FunctionDoubleDoubleAToDoubleA CheckFunctionType()
		{
			FunctionDoubleDoubleAToDoubleA funcDEl = null; 
			FitFunctionType functionType =  (FitFunctionType)m_SubjectEntries.FitModelTypeEntry.Get();
			switch(functionType)
			{
			case FitFunctionType.eSingleExponential:
				funcDEl = new FunctionDoubleDoubleAToDoubleA(this.DevitationsAndValueAtPointX_Exp1stOrder);				
				break;
			case FitFunctionType.eDoubleExponential:
				funcDEl = new FunctionDoubleDoubleAToDoubleA(this.DevitationsAndValueAtPointX_Exp2stOrder);				
				break;
			case FitFunctionType.eSinSquare:				
				funcDEl = new FunctionDoubleDoubleAToDoubleA(this.DevitationsAndValueAtPointX_SinSquare);
				break;
			case FitFunctionType.eTestFunction:
				funcDEl = new FunctionDoubleDoubleAToDoubleA(this.DevitationsAndValueAtPointX_TestFunction);
				break;
			}

			return funcDEl;
		}

		private double[] EvalFunctionValue(double[] xdata, double[] ParamVector)
		{

			FitFunctionType functionType =  (FitFunctionType)m_SubjectEntries.FitModelTypeEntry.Get();
			double[] returnValue = null;
			switch(functionType)
			{
			case FitFunctionType.eSingleExponential:
				returnValue = EvalFunctionValue_Exp1stOrder(xdata, ParamVector);												
				break;
			case FitFunctionType.eDoubleExponential:
				returnValue = EvalFunctionValue_Exp2stOrder(xdata, ParamVector);
				break;
			case FitFunctionType.eSinSquare:				
				returnValue = EvalFunctionValue_SinSquare(xdata, ParamVector);
				break;
			case FitFunctionType.eTestFunction:
				returnValue = EvalFunctionValue_TestFunction(xdata, ParamVector);
				break;
			}
			
			return returnValue;			
	
		}

		private double[] EvalFunctionValue_Exp1stOrder(double[] xdata, double[] ParamVector)
		{
			double[] values = new double[xdata.Length];
			// A vector of the wrong length yields all zeros rather than an exception.
			if (ParamVector.Length != 3)
				return values;
					
			try
			{
				for(int i=0; i< xdata.Length; i++)
				{
					values[i] = ParamVector[0] * Math.Exp(-(xdata[i]/ParamVector[1])) + ParamVector[2];;
				}
			}
			catch (Exception) {}

			return values;
		}

		private double[] EvalFunctionValue_Exp2stOrder(double[] xdata, double[] ParamVector)
		{
			double[] values = new double[xdata.Length];
			if (ParamVector.Length != 5)
				return values;
			

			try
			{
				for(int i=0; i< xdata.Length; i++)
				{
					values[i] = ParamVector[0] * Math.Exp(-(xdata[i]/ParamVector[1])) + ParamVector[2]
						+ ParamVector[3] * Math.Exp(-(xdata[i]/ParamVector[4]));
				}
			}
			catch (Exception) {}

			return values;
		}

		private double[] EvalFunctionValue_SinSquare(double[] xdata, double[] ParamVector)
		{
			double[] values = new double[xdata.Length];
			if (ParamVector.Length != 3)
				return values;
			

			try
			{
				for(int i=0; i< xdata.Length; i++)
				{
					values[i] =   ParamVector[0] 
							+ ParamVector[1] * Math.Sin(ParamVector[2]* xdata[i]) * Math.Sin(ParamVector[2]* xdata[i]);
				}
			}
			catch (Exception) {}

			return values;
		}

        private double[] EvalFunctionValue_TestFunction(double[] xdata, double[] ParamVector)
        {
            double[] values = new double[xdata.Length];
            if (ParamVector.Length != 5)
                return values;


            try
            {

                for (int i = 0; i < xdata.Length; i++)
                {
                    values[i] = ParamVector[0] * Math.Exp(-(xdata[i] / ParamVector[1])) + ParamVector[2]
                        + ParamVector[3] * Math.Exp(-(xdata[i] / ParamVector[4]));
                                       
                }
                
            }
            catch (Exception) {}
            
            return values;
        }

		private double[] DevitationsAndValueAtPointX_SinSquare(double x, double[] ParamVector)
		{
			//  this function calculates the partial derivatives of specific parameters with respect to x
			int arrayLength = ParamVector.GetLength(0);
			// pDerivative[arrayLength], the last element, holds the function value at point x
			double[] pDerivative = new double[arrayLength + 1];
			if (arrayLength != 3)
				return pDerivative;
	
			try
			{

				pDerivative[0] = 1.0;
				// For y = P0 + P1*sin²(P2*x): dy/dP0 = 1, dy/dP1 = sin², dy/dP2 = 2*P1*x*sin*cos;
				// the function value goes last.
				pDerivative[1] = Math.Sin(ParamVector[2]*x) * Math.Sin(ParamVector[2]*x);
				pDerivative[2] = 2* ParamVector[1] * Math.Sin(ParamVector[2]*x) * x * Math.Cos(ParamVector[2]*x);
				pDerivative[3] = ParamVector[0] 
							+ ParamVector[1] * Math.Sin(ParamVector[2]*x) * Math.Sin(ParamVector[2]*x);
			}
			catch
			{}
			
			return pDerivative;
		}

		private double[] DevitationsAndValueAtPointX_Exp1stOrder(double x, double[] ParamVector)
		{
			//  this function calculates the partial derivatives of specific parameters with respect to x
			int arrayLength = ParamVector.GetLength(0);
			// pDerivative[arrayLength], the last element, holds the function value at point x
			double[] pDerivative = new double[arrayLength + 1];
			if (arrayLength != 3)
				return pDerivative;

			try
			{
				// For y = P0*exp(-x/P1) + P2: dy/dP0 = exp(-x/P1), dy/dP1 = P0*x/P1²*exp(-x/P1),
				// dy/dP2 = 1; the value goes last.
				pDerivative[0] =  Math.Exp(-(x/ParamVector[1]));
				pDerivative[1] =  ParamVector[0]* Math.Exp(-(x /ParamVector[1])) * x/(ParamVector[1]*ParamVector[1]);
				pDerivative[2] =  1.0;
				pDerivative[3] = ParamVector[0] * Math.Exp(-(x/ParamVector[1])) + ParamVector[2];
			}
			catch
			{}

			return pDerivative;		
		}

		private double[] DevitationsAndValueAtPointX_Exp2stOrder(double x, double[] ParamVector)
		{
			//  this function calculates the partial derivatives of specific parameters with respect to x
			int arrayLength = ParamVector.GetLength(0);
			// pDerivative[arrayLength], the last element, holds the function value at point x
			double[] pDerivative = new double[arrayLength + 1];
			if (arrayLength != 5)
				return pDerivative;
			
			try
			{ 
				// Same layout as the single exponential, with a second term P3*exp(-x/P4) whose
				// derivatives fill indexes 3 and 4 and the value at index 5.
				pDerivative[0] =  Math.Exp(-(x/ParamVector[1]));
				pDerivative[1] = ParamVector[0] * x/(ParamVector[1] * ParamVector[1]) * Math.Exp(-(x/ParamVector[1]));
				pDerivative[2] =  1.0;
				pDerivative[3] =  Math.Exp(-(x/ParamVector[4]));
				pDerivative[4] =  (ParamVector[3] * x)/(ParamVector[4] * ParamVector[4]) * Math.Exp(-(x/ParamVector[4]));
				pDerivative[5] = ParamVector[0] * Math.Exp(-(x/ParamVector[1])) + ParamVector[2]
					+ ParamVector[3] * Math.Exp(-(x/ParamVector[4]));
			}
			catch
			{}

			return pDerivative;
		}

        private double[] DevitationsAndValueAtPointX_TestFunction(double x, double[] ParamVector)
        {
            //  this function calculates the partial derivatives of specific parameters with respect to x
            int arrayLength = ParamVector.GetLength(0);
            // pDerivative[arrayLength], the last element, holds the function value at point x
            double[] pDerivative = new double[arrayLength + 1];
            if (arrayLength != 5)
                return pDerivative;

            try
            {
                pDerivative[0] = Math.Exp(-(x / ParamVector[1]));
                // Unlike the double-exponential derivative, the tau terms here leave out the
                // factor x, so this differs from EvalFunctionValue_TestFunction's true gradient.
                pDerivative[1] = (ParamVector[0] / (ParamVector[1] * ParamVector[1])) * Math.Exp(-(x / ParamVector[1]));
                pDerivative[2] = 1.0;
                pDerivative[3] = Math.Exp(-(x / ParamVector[4]));
                pDerivative[4] = ParamVector[3] / (ParamVector[4] * ParamVector[4]) * Math.Exp(-(x / ParamVector[4]));
                pDerivative[5] = ParamVector[0] * Math.Exp(-(x / ParamVector[1])) + ParamVector[2] + ParamVector[3] * Math.Exp(-(x / ParamVector[4]));
            }
            catch
            { }

            return pDerivative;
        }

		//end of functioncheck
		#endregion //different fit functions		
		#region helper

		/// <summary>
		/// Return the number of required parameters for a specific fit model
		/// </summary>
		protected int GetNeededParamCount()
		{
			int needdParamCount;
			// get the neccassary array size to minimize the parameter paramVector
			FitFunctionType functionType =  (FitFunctionType)m_SubjectEntries.FitModelTypeEntry.Get();
			// Unknown model types default to 3 parameters.
			needdParamCount = 3;
			switch(functionType)
			{
			case FitFunctionType.eSingleExponential:
				needdParamCount = 3;
				break;
			case FitFunctionType.eDoubleExponential:
				needdParamCount = 5;
				break;
			case FitFunctionType.eSinSquare:				
				needdParamCount = 3;
				break;
			case FitFunctionType.eTestFunction:
				needdParamCount = 5;
				break;
			}
			return needdParamCount;		
		}//end of function


        public double[] GetInitialGuess(double[] xdata, double[] ydata, int nParamCount)
		{
			double[] parameters = null;
				
			double tTemp, aTemp, offTemp = 0.0;
			double Min = 0.0; double Max=0.0; 
			int iMin = 0; int iMax=0;			
			FindMinMax(ydata, ref Min, ref Max, ref iMin, ref iMax);
			
			// Only the counts 3 and 5 are handled; any other count returns null.
			if(nParamCount == 3)
			{
				// With the maximum at or after the minimum the curve is taken to rise, so the
				// final value starts at Max and the amplitude is negative, e.g. Min 2, Max 10
				// gives offset 10, amplitude -8.
				if (iMax >= iMin)
				{
					offTemp = Max;
					aTemp = Min - Max;
					tTemp = GetGuessForTimeConstant(xdata, ydata, offTemp, aTemp, iMin ,iMax);					
				}
				else
				{
					offTemp = Min;
					aTemp = Max - Min;
					tTemp = GetGuessForTimeConstant(xdata, ydata, offTemp, aTemp, iMin ,iMax);
				}
				
				parameters = new double[nParamCount];
				parameters[0] = aTemp;
				parameters[1] = tTemp;
				parameters[2] = offTemp;

			}

			if(nParamCount == 5)
			{
				if (iMax >= iMin)
				{
					offTemp = Max;
					aTemp = Min - Max;
					tTemp = GetGuessForTimeConstant(xdata, ydata, offTemp, aTemp, iMin ,iMax);
				}
				else
				{
					offTemp = Min;
					aTemp = Max - Min;
					tTemp = GetGuessForTimeConstant(xdata, ydata, offTemp, aTemp, iMin ,iMax);
				}
				
				parameters = new double[nParamCount];
				// The double model splits the single guess evenly: each term gets half the
				// amplitude and half the time constant.
				parameters[0] = aTemp * 0.5;
				parameters[1] = tTemp / 2.0;
				parameters[2] = offTemp;
				parameters[3] = aTemp * 0.5;
				parameters[4] = tTemp / 2.0;								
			}

			return parameters;

		}//end of function

		private double GetGuessForTimeConstant(double[] xdata, double[] ydata,
											   double offset, double amplitude,
											   int iMin , int iMax)
		{			
			double returnValue = 0.0;
			double mittelWert = 0.0;
			double tValue = 0.0;
			double aTemp = 0.0;
			double potenzValue = 0.0;
			double countOfAddedValues = 0.0;

			// get the index until the time constant guess should be calculated
			int iValue = 0;
			try
			{
			if (iMax > iMin)
			{
				iValue = iMax;
			}
			else
			{
				iValue = iMin;
			}

			double smallestValue =  Math.Pow(Math.PI, -5);
			// Each point before the later extremum gives a rate -ln|(y-offset)/amp|/(x-x0);
			// starting at 1 avoids dividing by x[0]-x[0]. Ratios below pi^-5 (about 0.0033) are
			// skipped because their log is dominated by noise.
			for(int i=1; i<iValue; i++) 
			{											 			
				tValue = 0.0;
				aTemp = 0;                                    
				aTemp = Math.Abs((ydata[i] - offset)/amplitude);
				if ((aTemp > 0.0) && (aTemp >= smallestValue))
				{
					// more stable!! (antilog)
					tValue = -1.0 * Math.Log(aTemp) / (xdata[i] - xdata[0]);

					mittelWert += tValue;						
					countOfAddedValues++;
				}
			}

			if (countOfAddedValues != 0)
				mittelWert /= countOfAddedValues;			

			// The time constant is the reciprocal of the mean rate, e.g. mean 0.5 per second gives
			// 2 s; with no usable points it falls back to 1 and the sign is dropped.
			if (mittelWert != 0)
			{
				returnValue = (1.0 / (mittelWert));
			}
			else
			{
				Console.WriteLine("Something went wrong with time constant calculation !");
				returnValue = 1;
			}

			returnValue = returnValue >= 0 ? returnValue : -returnValue;
						
			}
			catch (Exception) {}
			
			return returnValue;
		
		}//end of function


		/// <summary>
		/// Searches within one array for the relative minimum and maximun 
		/// of all items
		/// </summary>
		/// <param name="array"></param>
		protected void FindMinMax(double[] array, ref double Min, ref double Max, ref int iMin, ref int iMax)
		{
			for(int i = 0; i < array.GetLength(0) ; i++)
			{
				if(i ==0)
				{
					Min = Max = array[i];
				}
				Min = Math.Min(array[i], Min);
				Max = Math.Max(array[i], Max);
				
				// Equal values move the index, so iMin and iMax point to the last occurrence of
				// the extreme.
				if (Max == array[i])
					iMax = i;

				if (Min == array[i])
					iMin = i;				
			}
		}//end of function

		protected void CheckWorldData(IGraph graph, ref double x1, ref double x2)
		{
			double h = x1;
			// make sure that x1 is the lower bound
			if(x1 > x2)
			{
				x1 = x2;
				x2 = h;
			}
						
			// second step is to check if the selected region lies whithin the data
			// note: if not both value could have the same territory
			if (graph != null && graph.Count > 0)
			{
				PointF ptFirst = graph.GetPhysPointFValAt(0);
				PointF ptLast = graph.GetPhysPointFValAt(graph.Count-1);				
				// Each end that lies outside the data falls back on its own: x1 to the first X,
				// x2 to the last X.
				if (x1 < ptFirst.X || x1 > ptLast.X)
				{
					x1 = ptFirst.X;
				}
				if (x2 > ptLast.X || x2 < ptFirst.X)
				{
					x2 = ptLast.X;
				}
			}
		}//end of function


		/// <summary>
		/// This function normilize the given data array.
		/// Normilize means: The highest value in this array after doing this
		/// operation will be 1.0. You have to use the returned value to
		/// recalculate the original array. To recalcuated the array means:
		/// MyArray[i] *= MyNormalizeFactor
		/// There if y is a array and yn is the
		/// normilized one you can express this as:
		/// yn[n] = y[n] / yMax
		/// for all n.
		/// </summary>
		protected double NormalizeArray(double[] array)
		{
			double Min=0.0; double Max=0.0; int iMin = 0; int iMax = 0;
			FindMinMax(array, ref Min, ref Max, ref iMin, ref iMax);
		
			for(int i = 0; i< array.GetLength(0) ; i++)
			{
				// If the maximum is 0 every entry becomes NaN or infinity; the return value undoes
				// the scaling by multiplication.
				array[i] = array[i] / Max;
            }
			return Max;
		}//end of function
		
		#endregion //helper
	}//end of class
    
    public class QuantifyStandardFitCalculator : QuantifyBaseFitCalculator
	{
		public QuantifyStandardFitCalculator(
			IQuantificationResults results,
			IQuantificationResults TablesFitResults,
			ResultObject resultObject,
			QuantifyDataFitSubjectEntries subjectEntries) : base (subjectEntries)
		{
			m_Results = results as QuantificationResults;
			m_TableFitResults = TablesFitResults as QuantificationResults;
			m_ResultObject = resultObject;

			m_FitResult = m_Results.CreateResultObject(m_ResultObject.SelectorMap, "Fit");						

			foreach (string selKey in m_ResultObject.SelectorMap.Keys)
			{
				// The fitted curve is drawn red for every selector of the source result.
				m_FitResult.SetSelectorColor("" + selKey, Color.Red);
			}

			m_TableResult = m_TableFitResults.CreateResultObject(m_ResultObject.SelectorMap, "Fit Table");

			// to get the original indpendent data we must register the given result object
			m_Observer.Register((ISubjectEntryReadOnly) m_ResultObject.SubjectEntry);			
			// to get a notification if the user want to start the fit process we must register
			// these entry as well
			m_Observer.Register((ISubjectEntryReadOnly) m_Results.SubjectEntry);
			
		}

		protected override Table CreateTable(double[] ParamVector)
		{
			return CreateStandardTable(ParamVector);
		}

		protected override void OnCalculateCoefficiens(IGraph RawGraph)
		{										
			base.OnCalculateCoefficiens(RawGraph);
		}

		protected override IGraph PrepareGraphToFit()
		{
			return base.PrepareGraphToFit();
		}

		private Table CreateStandardTable(double[] ParamVector)
		{
			double normFactor = (double)this.m_SubjectEntries.NormalizeFactorEntry.Get();

			Table_DataFit table  = new Table_DataFit();

            double final; 
           
			table.Amplitude1.Set("-");
            table.Tau1.Set("-");
            table.InfinityValue.Set("-");
            table.Amplitude2.Set("-");
            table.Tau2.Set("-");

            
			final = 1.0;
			if (ParamVector != null)
			{				
				if (ParamVector.Length == 3)
				{					
					// For the single exponential the displayed final value is P2, the model's
					// limit for large x.
					final = ParamVector[2];
					table.Amplitude1.SetDouble(Math.Round(ParamVector[0] *  normFactor, 4), "");
                    table.Tau1.SetDouble(Math.Round(ParamVector[1], 4), "s");
                    table.InfinityValue.SetDouble(Math.Round(final * normFactor, 4), "");
				}

				if (ParamVector.Length == 5)
				{	
					final = ParamVector[2];
                    // Double-exponential amplitudes are shown with their sign flipped, unlike the
                    // single-exponential amplitude.
                    table.Amplitude1.SetDouble(Math.Round(ParamVector[0] * normFactor * -1.0, 4), "");
                    table.Tau1.SetDouble(Math.Round(ParamVector[1], 4), "s");
                    table.InfinityValue.SetDouble(Math.Round(final * normFactor, 4), "");
                    table.Amplitude2.SetDouble(Math.Round(ParamVector[3] * normFactor * -1.0, 4), "");
                    table.Tau2.SetDouble(Math.Round(ParamVector[4], 4), "s");
				}
			}
					   
			return table;
		}
	}//end of class

}
