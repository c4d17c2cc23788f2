/*
 * Fits a curve, given as a parameter vector, to a set of sample points and draws it as a line
 * graph; any parameter can be held fixed. The sampling constructor copies each DoublePoint into
 * separate X and Y arrays and into the float world data that the base graph plots. Subclasses
 * supply the function value and its partial derivatives. GetDatapoints installs a parameter
 * vector, evaluates every X through EvalFunctionValues and scales the results by NormalizeFactor.
 * Exponential_FirstOrder implements p0·exp(-x/p1)+p2 and draws the fitted Y values in red over the
 * raw points.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Quantification.Algorithms
{
	/// <summary>
	/// Arithmetically Function for Fitting the sampling points
	/// </summary>
	public class FitBaseFunction : ChartControl.LineGraph
	{
		#region Members
		/// <summary>
		/// Sample points as given; the X and Y arrays below hold the same values split by axis,
		/// index for index.
		/// </summary>
		protected DoublePoint[] m_DoubleDataPoints;
		protected double[] m_params;
		protected double[] m_pYVecDataPoints;
		protected double[] m_pXVecDataPoints;
		/// <summary>
		/// Fitted Y for each sample X, drawn by Exponential_FirstOrder.Draw; it starts as zeros,
		/// and YFittedData hands out this same array.
		/// </summary>
		protected double[] m_YVecFittedData;
		/// <summary>
		/// True at index i means parameter i is held fixed; it has the same length as m_params.
		/// </summary>
		protected bool[] m_TParameterFixList;
		private int m_nParamCount = 0;
		protected bool DrawRawData = true;
		protected double m_NormalizeFactor = 1;
		#endregion

		#region Constructors
		/// <summary>
		/// Entries are cast with as, so a non-DoublePoint entry becomes null and reading its X
		/// throws; all nFreeParams parameters start free.
		/// </summary>
		public  FitBaseFunction(ArrayList RawData,int nFreeParams)
		{
			m_nParamCount =  m_nParamCount;
			this.m_nCount = RawData.Count;
			this.m_DoubleDataPoints = new DoublePoint[m_nCount];
			this.m_params = new double[nFreeParams];
			this.m_TParameterFixList = new bool[nFreeParams];
			this.m_pXVecDataPoints = new double[m_nCount];
			this.m_pYVecDataPoints = new double[m_nCount];
			this.m_YVecFittedData = new double[m_nCount];
			PointF[] tmpPointF = new PointF[this.m_nCount];
			for (int i=0; i<m_nCount; i++)
			{
				DoublePoint TmpData = RawData[i] as DoublePoint;
				this.m_DoubleDataPoints[i] =TmpData;
				this.m_pXVecDataPoints[i] = TmpData.X ;
				this.m_pYVecDataPoints[i] = TmpData.Y;
				tmpPointF[i] = new PointF((float)TmpData.X,(float)TmpData.Y);
			}
			this.XYWorldData = tmpPointF;
			UnfixParams();
		}
		/// <summary>
		/// Only parameter arrays are built, so XRawData, YRawData and YFittedData return null for
		/// this instance.
		/// </summary>
		public FitBaseFunction(int nFreeParams)
		{
			m_nParamCount = m_nParamCount;
			m_params = new double[nFreeParams];
			m_TParameterFixList = new bool[nFreeParams];
			UnfixParams();
		}
		#endregion Constructors

		#region public functions
		public double[] EvalFunctionValues(double[] Xss)
		{
			double[] args = new double[Xss.GetLength(0)];
			for(int i=0;i<Xss.GetLength(0);i++)
			{
				args[i] = this.EvalFunctionValue(Xss[i]);
			}
			return args;
		}
		protected virtual double EvalFunctionValue(double x)
		{
			return 0;
		}
		/// <summary>
		/// Stores Params itself as m_params, ignoring fix flags, so the values persist after the
		/// call; an empty XDataArray yields null. Example: with NormalizeFactor 2 and a model value
		/// of 3.5, the entry is 7.
		/// </summary>
		public virtual double[] GetDatapoints(double[] Params, double[] XDataArray)
		{
			double[] returnArray = null;
			if (XDataArray.GetLength(0)>0)
			{
				returnArray = new double[XDataArray.GetLength(0)];
				this.m_params = Params;
				returnArray = this.EvalFunctionValues(XDataArray);
				for (int i=0; i<returnArray.GetLength(0); i++)
				{
					returnArray[i]*=this.NormalizeFactor;
				}
			}
			return returnArray;
		}

		/// <summary>
		/// The base returns null, meaning no gradient is available; Exponential_FirstOrder falls
		/// back to it.
		/// </summary>
		public virtual double[] EvalDerivations(double x)
		{ 
			return null;
		}
		/// <summary>
		/// Different lengths change nothing and give false. Fixed slots keep their values: flags
		/// {false,true,false}, old {1,2,3} and input {9,9,9} give {9,2,9}.
		/// </summary>
		public bool SetParamVector(double[] ParamVector)
		{
			if(ParamVector.GetLength(0) == this.m_params.GetLength(0))
			{
				for(int i=0;i< ParamVector.GetLength(0);i++)
				{
					if(!this.m_TParameterFixList[i])
						this.m_params[i] = ParamVector[i];
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Out-of-range indices are ignored without error.
		/// </summary>
		public void SetParameterFix(int index,bool bFix)
		{
			if(index >= 0 && index<this.m_params.GetLength(0))
			{
				this.m_TParameterFixList[index] = bFix;
			}
		}
		public void UnfixParams()
		{
			for(int i=0;i< this.m_params.GetLength(0);i++)
			{
				this.SetParameterFix(i,false);
			}
		}
		/// <summary>
		/// Yields true for zero parameters, since the AND starts at true.
		/// </summary>
		public bool AllParamsFixed()
		{
			bool args = true;
			for(int i=0;i<this.m_params.GetLength(0);i++)
			{
				args &= this.m_TParameterFixList[i];

			}
			return args;
		}
		#endregion public functions

		#region accesser
		/// <summary>
		/// Returns the live flag array, so writing to it changes which parameters are fixed.
		/// </summary>
		public bool[] FixParamList
		{
			get
			{
				return this.m_TParameterFixList;
			}
		}
		public int ParamCount
		{
			get
			{
				if (this.m_params != null)
				{
					return this.m_params.GetLength(0);
				}
				else
				{
					return 0;
				}
			}
		}
		public double[] ParamVector
		{
			get
			{
				if(this.m_params != null)
					return this.m_params;
				else
					return null;
			}
		}
		public double[] XRawData
		{
			get
			{
				if(this.m_pXVecDataPoints != null)
					return this.m_pXVecDataPoints;
				else
					return null;
			}
		}
		public double[] YRawData
		{
			get
			{
				if(this.m_pYVecDataPoints != null)
					return this.m_pYVecDataPoints;
				else
					return null;
			}
		}
		
		public double[] YFittedData
		{
			get
			{
				if(this.m_YVecFittedData != null)
					return this.m_YVecFittedData;
				else
					return null;
			}
		}
		public double NormalizeFactor
		{
			get
			{
				return m_NormalizeFactor;
			}
			set
			{
				m_NormalizeFactor = value;
			}
		}
		#endregion
	}
	
	public class Exponential_FirstOrder : FitBaseFunction
	{
		public Exponential_FirstOrder(ArrayList RawData,int nFreeParams) : base(RawData,nFreeParams)
		{
		}
		public Exponential_FirstOrder() : base(3)
		{
		}

		/// <summary>
		/// Needs a transform and at least two points; each point pairs a sample X with its fitted
		/// Y.
		/// </summary>
		public override void Draw(Graphics grfx)
		{
			if(DrawRawData)
				base.Draw (grfx);
			//Draw Fitted Curve
			PointF[] points = new PointF[ m_nCount];
			if(m_TheTransform != null)
			{

				for (int i =0;i<m_nCount;i++)
				{
					points[i] = m_TheTransform.TransWorldToScreen(new PointF((float)m_pXVecDataPoints[i],(float)m_YVecFittedData[i]));
				}
				if (m_nCount > 1)
					grfx.DrawLines(Pens.Red, points);
			}
		}
		/// <summary>
		/// Example: p0=10, p1=2, p2=1 gives 11 at x=0 and about 4.68 at x=2.
		/// </summary>
		protected override double EvalFunctionValue(double x)
		{
			return this.m_params[0]*Math.Exp(-x/m_params[1]) + m_params[2];
		}
		/// <summary>
		/// Partials in index order: exp(-x/p1), p0·x/p1²·exp(-x/p1) and 1, with 0 for fixed
		/// parameters. Example: p0=10, p1=2, x=2 gives about 0.368 and 1.84. When p1 is 0 or every
		/// parameter is fixed, the base null is returned.
		/// </summary>
		public override double[] EvalDerivations(double x)
		{ 
			double[] returnVal = new double[m_params.GetLength(0)];
			if(m_params[1]!= 0 && !AllParamsFixed())
			{
				
				if(!m_TParameterFixList[0])
					returnVal[0] =Math.Exp(-x/m_params[1]);
				else
					returnVal[0] = 0;
				
				if(!m_TParameterFixList[1])
					returnVal[1] =((m_params[0]*x/(m_params[1]*m_params[1]))*Math.Exp(-x/m_params[1]));
				else
					returnVal[1] = 0;
				
				if(!m_TParameterFixList[2])
					returnVal[2] =1;
				else
					returnVal[2] = 0;
				
				return returnVal;
			}
			return base.EvalDerivations(x);
		}
		
		
	}

}
