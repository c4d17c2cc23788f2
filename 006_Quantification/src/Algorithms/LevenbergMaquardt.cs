using System;
using System.Collections;
using CommonDataStructures.Mathematics;

namespace Quantification.Algorithms
{
	/// <summary>
	/// Read-only 2D point; X and Y are fixed once constructed.
	/// </summary>
	public class DoublePoint : ICloneable{
		private double x;
		private double y;

		public DoublePoint(double _x, double _y){
			x = _x;
			y = _y;
		}
		public double X{
			get{return x;}
		}
		
		public double Y{
			get{return y;}
		}
		public object Clone(){
			DoublePoint newDP = new DoublePoint(X, Y);
			return newDP;
		}
	}

	/// <summary>
	/// Damped least-squares fit of the parameters of m_Function to the data points, minimising the
	/// sum of squared residuals.
	/// </summary>
	public class LevenbergMaquardt
	{
		private bool m_bLocalMin;
		private int m_ParamCount;
		private int m_PointCount;
		private ArrayList m_Datapoints;
		protected int m_nMaxIterationCount = 50;

		private double[] m_X_Values;
		private double[] m_Y_Values;

		private double[] m_pVecOldA;
		private double[] m_pVecNewA;

		private double[] m_pGrad;
		private double[] m_pDeltaAVec;

		private double[] m_pOldAVec;

		protected FitBaseFunction m_Function;
		/// <summary>
		/// dataPoints must contain only DoublePoint items, otherwise the cast in the loop throws.
		/// </summary>
		public LevenbergMaquardt(ArrayList dataPoints, FitBaseFunction function)
		{
			m_Function = function;
			m_Datapoints = dataPoints;

			m_PointCount = m_Datapoints.Count;
			m_ParamCount = function.ParamCount;
			
			m_X_Values = new double[m_PointCount];
			m_Y_Values = new double[m_PointCount];

			m_pVecOldA = new double[m_ParamCount];
			m_pVecNewA = new double[m_ParamCount];

			m_pGrad = new double[m_ParamCount];
			m_pDeltaAVec = new double[m_ParamCount];

			m_pOldAVec = new double[m_ParamCount];

			//Put X and Y Values in arrays
			for(int i = 0; i < m_Datapoints.Count; i++){
				DoublePoint dp = (DoublePoint)m_Datapoints[i];
				m_X_Values[i] = dp.X;
				m_Y_Values[i] = dp.Y;
			}

			m_bLocalMin = false;
		}
		public void SetFirstGuess(double[] _params){
			// A guess of the wrong length is silently ignored, and the parameters stay at zero.
			if (_params.GetLength(0) == m_ParamCount){
				for(int i = 0; i < m_ParamCount; i++){
					m_pVecOldA[i] = (double)_params[i];
					m_pVecNewA[i] = (double)_params[i];					
				}
			}
		}

		public void DoOperation(){
			int i = 0;
			double newChiSq = 0;
			double oldChiSq = 0;
			// Damping starts small, so the step is close to Gauss-Newton. It is multiplied by 10
			// after a worse step and by 0.1 after a better one; for example, 0.001 becomes 0.01
			// after one failure.
			double alambda = 0.001; //start alambda
			bool bChangeSuccessful = false;
			bool bNewVector = true;
            
			//Calculate Initial "chi" quadrat
			oldChiSq = CalculateChisq();
			double lEnhancement = 0;
			double lQuotient = 1;

			do{
				//Solve linear equitotion
				if(!SolveLinearEquitationEx(alambda, bNewVector)){
					break;
				}
				//calculate new chi quadrat
				newChiSq = CalculateChisq();

				try{ //calculate enhancement
					// If oldChiSq is 0, double division gives Infinity or NaN rather than
					// throwing, so the catch never fires; lEnhancement is not used afterwards.
					lEnhancement = (newChiSq - oldChiSq) / oldChiSq;
				}catch{}
				lEnhancement = System.Math.Abs(lEnhancement);
				lQuotient = System.Math.Abs(newChiSq - oldChiSq);

				// The failed chi-square does not replace oldChiSq, so the next comparison is made
				// against the best step and not against the rejected one.
				if(newChiSq >= oldChiSq){ //no enhancement => Change the direction
					bChangeSuccessful = false;
					alambda *= 10; 
					// False makes the next solve restart from m_pVecOldA with a larger damping
					// value instead of stepping from the rejected parameters.
					bNewVector = false;	// not for next time...
				}
				else{ // make bigger steps in the good direction
					bChangeSuccessful = true;
					alambda *= 0.1;
					oldChiSq = newChiSq;
					bNewVector = true;
				}				
				i++;
				// The loop stops once an improving step changes chi-square by less than 0.0001, or
				// when it reaches the iteration limit or parameters that no longer change.
				if(lQuotient < 0.0001){
					if(bChangeSuccessful) break;
				}
			}while(!m_bLocalMin && i < m_nMaxIterationCount);

			if(!bChangeSuccessful && i > 0){
				for(int j = 0; j < m_ParamCount; j++){
					m_pVecNewA[j] = m_pVecOldA[j];
				}
				m_Function.SetParamVector(m_pVecNewA);
			}

			m_bLocalMin = false;
		}
		protected bool SolveLinearEquitationEx(double alamda, bool UpdateVector){
			//calculate gradient and inverse matrix (second derivation)
			LMSMatrix invMatrix = new LMSMatrix();
			if(UpdateVector){
				if(!CalculateGradient()){
					return false;
				}
				
				//the factor '-1/2' is important for the reason that the values
				//are to 50% wrong evaluated, but in the right direction.
				//You can derive them from the formula of the chi square
				for(int i = 0; i < m_pGrad.GetLength(0); i++){
					m_pGrad[i] = m_pGrad[i] * -0.5;
				}
				//second derivation
				if(!CalcInversMatrix(alamda, ref invMatrix)){
					return false;
				}
				invMatrix.MultVector(m_pGrad, ref m_pDeltaAVec);
				for(int i = 0; i < m_ParamCount; i++){
					//remember old vector in case we need it
					m_pVecOldA[i] = m_pVecNewA[i];
					
					//newVector = oldVector + delta
					m_pVecNewA[i] = m_pVecNewA[i] + m_pDeltaAVec[i];
				}
				//At the first time, we need the starting params to calculate
				//the points of the function
				if(!m_Function.SetParamVector(m_pVecNewA)){
					return false;
				}
			}
			else{
				// The function is reset to the old parameters first, so the gradient and matrix
				// are evaluated at the last accepted point.
				if(!m_Function.SetParamVector(m_pVecOldA)){
					return false;
				}
				
				
				if(!CalculateGradient()){
					return false;
				}
				
				//the factor '-1/2' is important for the reason that the values
				//are to 50% wrong evaluated, but in the right direction.
				//You can derive them from the formular of the chi square
				for(int i = 0; i < m_pGrad.GetLength(0); i++){
					m_pGrad[i] = m_pGrad[i] * -0.5;
				}
				//second derivation
				if(!CalcInversMatrix(alamda, ref invMatrix)){
					return false;
				}
				invMatrix.MultVector(m_pGrad, ref m_pDeltaAVec);
				for(int i = 0; i < m_ParamCount; i++){				
					//newVector = oldVector + delta
					m_pVecNewA[i] = m_pVecOldA[i] + m_pDeltaAVec[i];
				}
				//At the first time, we need the starting params to calculate
				//the points of the function
				if(!m_Function.SetParamVector(m_pVecNewA)){
					return false;
				}
			}//end bracket else

			bool bEqual = true;
			for(int i = 0; i < m_ParamCount;i++){
				bEqual &= (m_pVecOldA[i] == m_pVecNewA[i]);
				// m_bLocalMin becomes true only when every parameter is unchanged by the step.
				m_bLocalMin = bEqual;
			}
			return true;
		}

		protected bool CalculateGradient(){
			double[] distance	= new double[m_Datapoints.Count];
			double[] functionvalue	= new double[m_Datapoints.Count];
			double[] tempdv		= new double[m_Datapoints.Count];
			
			// Function values are computed once, but derivatives are re-evaluated for each
			// parameter and point, so the cost is ParamCount by PointCount derivative calls.
			functionvalue = m_Function.EvalFunctionValues(m_X_Values);
			for(int ParamNo = 0; ParamNo < m_ParamCount; ParamNo++){
				m_pGrad[ParamNo] = 0.0;
				for(int DataNo = 0; DataNo < m_Datapoints.Count; DataNo++){
					try{
						tempdv = m_Function.EvalDerivations(m_X_Values[DataNo]);
						if(tempdv == null){
							return false;
						}  
					}
					catch{return false;}
					//calculate distance
					distance[DataNo] = m_Y_Values[DataNo] - functionvalue[DataNo];
					//Gradient values = AccumulateSum Derivation * Distance)for each entry in the params array
					m_pGrad[ParamNo] += distance[DataNo] * tempdv[ParamNo]; 
				}
				//Attention: This factor is crirical. To make a derivation of 'chi square'
				//(having the minimum of that function) would be writte:
				//'grad = epsTmp_2*temp1*temp3*d1[i])' (epsTmp_2 = (-2/(n*n*n)), temp1 = n*n
				//and temp3 = n)
				//this would be write
				//grad = -2*d1[i])  
				//See LevenbergMaquardt - Method in http://www.ulib.org/webRoot/Books/PeldaRa/bookcpdf.html
				//or at
				//http://www.cg.tuwien.ac.at/courses/DatenAnalyse/Skriptum/Kapitel10/10.2/LM/lm.html
				//They are consecrative: 'n[][] := grad[],  since the factor -2 and +0.995 changes the rule.
				// [][] means n-dimensional (here we have a uni-dimensional vector)

				//function(x) = A * exp(-(x - t)^2 / b)   
				//Therefor for a gaussian function the factor is '-2'
				m_pGrad[ParamNo] *= -2;
			}
			// Indices 0 to 2 are checked where ParamCount provides them. A component above 1e7
			// aborts the fit.
			if((m_ParamCount > 0 && System.Math.Abs(m_pGrad[0]) > 1e+07)
				|| (m_ParamCount > 1 && System.Math.Abs(m_pGrad[1]) > 1e+07)
				|| (m_ParamCount > 2 && System.Math.Abs(m_pGrad[2]) > 1e+07))
			{
				return false;
			}
			return true;
		}

		protected bool CalcInversMatrix(double alambda, ref LMSMatrix LMInversMatrix)
		{
			// Builds the sum over points of dfk*dfl, which is the Gauss-Newton approximation of
			// the second derivative matrix.
			LMSMatrix TempMatrix = new LMSMatrix(m_ParamCount,m_ParamCount);
			double[] DMatrixResult = new double[m_ParamCount];                   
			int DataCount = m_Datapoints.Count;
			double z = 0.0;
			int k,l,ii;
			for(k = 0; k < m_ParamCount; k++)
			{                                                      
				for(l = 0; l < m_ParamCount; l++)
				{             
					z=0.0;                        
					TempMatrix.SetAt(k,l, 0.0);                 
					for(ii = 0; ii < DataCount && ii < m_X_Values.GetLength(0); ii++)
					{                                    
						DMatrixResult= m_Function.EvalDerivations(m_X_Values[ii]); 
						if(DMatrixResult == null){
							return false;
						}
						z =  z +  DMatrixResult[k] * DMatrixResult[l];                      
					}                                    
					TempMatrix.SetAt(k,l, z);                                
				}                           
			} 

			// Vary the diagonals 
			double Var;                                     
			for(k = 0; k < m_ParamCount; k++)               
			{                                                            
				Var = TempMatrix.GetAt(k,k);                              
				// Scaling the diagonal by (1+lambda) mixes in gradient descent; with lambda 0.001,
				// a diagonal value of 200 becomes 200.2.
				Var *= (1+ alambda);                             
				TempMatrix.SetAt(k,k, Var);                              
			}                                               

			// invert th Matrix 
			ImageProcessing.SVDAlgorithm m_SVDInversMatrices = new ImageProcessing.SVDAlgorithm();
			LMInversMatrix = m_SVDInversMatrices.InvertMatrix(TempMatrix);			
			LMInversMatrix.Dump();
			return true;
		}
		/// <summary>
		/// Plain sum of squared residuals with no per-point weights.
		/// </summary>
		protected double CalculateChisq(){
			double[] distance		= new double[m_Datapoints.Count];
			double[] functionvalue	= new double[m_Datapoints.Count];
			double tempchisq		= 0;
			functionvalue = m_Function.EvalFunctionValues(m_X_Values);
			for(int i = 0; i < m_Datapoints.Count;i++){
				//calculate distance
				distance[i] = m_Y_Values[i] - functionvalue[i];
				tempchisq += distance[i]*distance[i];
			}
			return tempchisq;
		}

		public double[] GetParamVector(){
			// This returns the internal array itself, so a later fit overwrites values the caller
			// is still holding.
			return m_pVecNewA;
		}

		/// <summary>
		/// Write-only; it sets the maximum number of iterations, which is 50 by default.
		/// </summary>
		public int IterationsCount{
			set{m_nMaxIterationCount = value;}
		}
	}
}
