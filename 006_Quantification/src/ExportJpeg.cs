using System;
using System.Drawing;

using CommonDataStructures;
using CommonDataStructures.Attachments;
using SoftwarePatterns;

namespace Quantification
{
	public class ExportJpeg
	{
		 public ExportJpeg()
		{
		}	
	}
	/// <summary>
	/// Combined object used for object detection and labeling
	/// </summary>
	class BinaryObject
	{
		/// <summary>
		/// These are inclusive pixel bounds of the object, kept as ushort, so coordinates must lie
		/// in 0..65535.
		/// </summary>
		public ushort startX;
		public ushort startY;
		public ushort finalX;
		public ushort  finalY;
		public ushort label;
		public ushort parent;
		
		// initialize the starting points of an object 
		public BinaryObject (ushort l, ushort sX, ushort sY)
		{
			startX = sX;
			startY = sY;
			finalX = sX;
			finalY = sY;
			label = l;
			// A new object is its own parent; merged objects can be joined by pointing parent at
			// another label.
			parent = l;
		}
		
		// update the bounding of the object based on the current point 
		public void Update (ushort x, ushort y)
		{	
			// The else branches assume the box is already valid (start <= final), which the
			// constructor guarantees by starting with a single point.
			if (x > finalX) {
				finalX = x;
			} else if (x < startX) {
				startX = x;
			}
			if (y > finalY) {
				finalY = y;
			} else if (y < startY) {
				startY = y;
			}
		}
		public void Combine (BinaryObject bin)
		{
			
			// After merging, the box is the smallest one that encloses both objects. The other
			// object's label and parent are left unchanged.
			if (startX > bin.startX)
				startX = bin.startX;
			if (startY > bin.startY)
				startY = bin.startY;
			if (finalX < bin.finalX)
				finalX = bin.finalX;
			if (finalY < bin.finalY)
				finalY = bin.finalY;
		}
		
		public float[] Center()
		{
			float[] center = new float[2];
			// The arithmetic is done in float so that final - start cannot wrap around. Example:
			// start 2, final 7 gives 2 + 5/2 = 4.5.
			center[0] = startX + ((float)finalX-startX)/2f;
			center[1] = startY + ((float)finalY-startY)/2f;
			return center;
		}
		
		public float Area()
		{
			// The area uses extent differences, not pixel counts: a single pixel has area 0, and a
			// box from x 2..7 and y 1..3 gives 5*2 = 10.
			return ((float)finalX-startX)*((float)finalY-startY);
		}
	}
	
	/// <summary>
	/// QuantificationResultObjectObserver presets a typical observer for CommonDataStructures.ResultObjects.
	/// Beside deriving from a normal observer, this class is concerned with updating
	/// the result related to the CommonDataStructures.IGraph etc. when the subject entry changes,
	/// This class is designed to be non-specialized. If there is the need for special processing
	/// a derived class should specialize the OnUpdateObserver method.
	/// </summary>
	public class QuantificationResultObjectObserverBase: System.IDisposable
	{
		/// <summary>
		/// The underlying instance of this class is a observer
		/// </summary>
		protected IObserver m_Observer;
		/// <summary>
		/// Target result object
		/// </summary>
		protected ResultObject m_ObservedObject;
		/// <summary>
		/// Reference to the results collection
		/// </summary>
		protected QuantificationResults m_Results;		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ObservedObject"></param>
		/// <param name="QResult"></param>
		public QuantificationResultObjectObserverBase(ResultObject ObservedObject,IQuantificationResults QResult)
		{
			// If QResult is not a QuantificationResults, m_Results is null.
			m_Results = QResult as QuantificationResults;
			m_ObservedObject = ObservedObject;
			
			m_Observer = SubjectManager.CreateObserver("QuantificationResultObjectObserver");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdate);
			m_Observer.Register(m_ObservedObject.SubjectEntry);
		}
		public ResultObject ObservedObject{
			get{return m_ObservedObject;}
			set{
				// If the object is unchanged, nothing happens; otherwise the observer moves to the
				// new entry and the derived state is rebuilt.
				if(m_ObservedObject == value)return;
				
				m_Observer.UnRegister(m_ObservedObject.SubjectEntry);
				m_ObservedObject = value;
				m_Observer.Register(m_ObservedObject.SubjectEntry);
				UpdateAll();
			}
		}
		void OnUpdate(object source, System.EventArgs e) 
		{
			OnUpdateObserver(source,e);
		}
		protected virtual void UpdateAll(){}

		protected virtual void OnUpdateObserver(object source, System.EventArgs e){}
		public virtual void Dispose()
		{
			if(null != m_Observer)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
		}
	}
	
	
	/// <summary>
	/// QuantificationResultObjectObserver presets a typical observer for CommonDataStructures.ResultObjects.
	/// Beside deriving from a normal observer, this class is concerned with updating
	/// the result related to the CommonDataStructures.IGraph etc. when the subject entry changes,
	/// This class is designed to be non-specialized. If there is the need for special processing
	/// a derived class should specialize the OnUpdateObserver method.
	/// </summary>
	public class QuantificationResultObjectObserver:QuantificationResultObjectObserverBase
	{
		protected ITSubjectEntry<TwoValues> m_RangeDataEntry;
		
		protected ResultObject m_TableResult;

		public QuantificationResultObjectObserver(ResultObject ObservedObject,IQuantificationResults QResult):
			base(ObservedObject,QResult)
		{
			// The range marker entry is shared by all stack-profile charts, so moving a marker
			// updates every observer of this type.
			m_RangeDataEntry = QuanificationLogic.Instance.QuantifyEntries.StackProfileEntries.ChartCommonRangeData;
			m_Observer.Register(m_RangeDataEntry);
			
			// This must run after the base constructor, which sets m_Results; the table then stays
			// in the same results with the same selectors.
			m_TableResult = m_Results.CreateResultObject(ObservedObject.SelectorMap, "RangeTable");
			SetTable();
		}

		protected override void UpdateAll()
		{
			SetTable();
		}
	
		protected override void OnUpdateObserver(object source, System.EventArgs e) 
		{
			// While the observed entry is invalid, changes to both the range and the data are
			// ignored.
			if(!m_ObservedObject.SubjectEntry.IsValid ) return;
			
			if(m_Observer.HasEntryChanged(m_RangeDataEntry))
			{
				SetTable();
			}

			if(m_Observer.HasEntryChanged(m_ObservedObject.SubjectEntry))
			{
				SetTable();
			}
		}
		public override void Dispose()
		{
			if(null != m_TableResult)
			{
				m_TableResult.Dispose();
				m_TableResult = null;
			}
			base.Dispose();
		}
		private void SetTable()
		{
			// val1 and val2 are axis positions of the two markers, and they may come in either
			// order.
			TwoValues rangeVal = (TwoValues) m_RangeDataEntry.Get();
			double range_Xleft= rangeVal.val1;
			double range_Xright=rangeVal.val2;
			
			double Y_Left = 0;
			double Y_right = 0;
			double delta_Y = 0;
			double delta_X = 0;
			//if the values are switched, let's switch them here
			if(rangeVal.val1>rangeVal.val2){
				double tmp = rangeVal.val1;
				range_Xleft = rangeVal.val2;
				range_Xright = tmp;
			}
			
			//Convert and apply values
			IGraph obsObj = m_ObservedObject.Object as IGraph;
			// If the object is not a graph, the existing table is left unchanged.
			if(null != obsObj)
			{
				Y_Left = GraphConvert.GetIntensityByAxisIndex(range_Xleft,obsObj);
				Y_right = GraphConvert.GetIntensityByAxisIndex(range_Xright,obsObj);
				// The deltas are absolute differences, so the table never shows which end has the
				// higher intensity.
				delta_Y = Math.Abs(Y_right-Y_Left);
				delta_X = Math.Abs(range_Xright-range_Xleft);
				
				//Calculate and set the result
				Table_RangeMarkerData newMarkerData = new Table_RangeMarkerData();
				newMarkerData.X_Left.SetDouble(range_Xleft, obsObj.Axis.Unit);
				newMarkerData.X_Right.SetDouble(range_Xright, obsObj.Axis.Unit);
				newMarkerData.Y_Left.SetDouble(Y_Left, obsObj.Unit);
				newMarkerData.Y_Right.SetDouble(Y_right, obsObj.Unit);
				
				newMarkerData.Delta_X.SetDouble(delta_X, obsObj.Axis.Unit);
				newMarkerData.Delta_Y.SetDouble(delta_Y,obsObj.Unit);
				
				m_TableResult.Object =newMarkerData;
			}
		}
	}

	/// <summary>
	/// The Table_FRAPDataFit is the table to show the FRAP Fitting data to the user
	/// </summary>
	class Table_FRAPDataFit : Table 
	{		
		/// <summary>
		/// The Tau1 value of the FRAP Fit
		/// </summary>
		public TableEntry_Common Tau1;
		/// <summary>
		/// The Tau2 value of the FRAP Fit
		/// </summary>
		public TableEntry_Common Tau2;
		/// <summary>
		/// The Amplitude1 value of the FRAP Fit
		/// </summary>
		public TableEntry_Common Amplitude1;
		/// <summary>
		/// The Amplitude2 value of the FRAP Fit
		/// </summary>
		public TableEntry_Common Amplitude2;
		/// <summary>
		/// The InfinityValue value of the FRAP Fit
		/// </summary>
		public TableEntry_Common InfinityValue;
		/// <summary>
		/// The ImobileAmplitude value of the FRAP Fit
		/// </summary>
		public TableEntry_Common ImobileAmplitude;
		/// <summary>
		/// The ImobileFraction value of the FRAP Fit
		/// </summary>
		public TableEntry_Common ImobileFraction;
		/// <summary>
		/// The PreBleach value of the FRAP Fit
		/// </summary>
		public TableEntry_Common PreBleach;
		/// <summary>
		/// The FirstPost value of the FRAP Fit
		/// </summary>
		public TableEntry_Common FirstPost;
		/// <summary>
		/// The LastPost value of the FRAP Fit
		/// </summary>
		public TableEntry_Common LastPost;
		/// <summary>
		/// The Halflife time value of the FRAP Fit if Tau2 value is zero
		/// </summary>
		public TableEntry_Common HalfLifeValue;
		/// <summary>
		/// Constructor
		/// </summary>
		public Table_FRAPDataFit() : base(1)
		{
			Amplitude1		= CreateCommonEntry("Amplitude1");
			Tau1			= CreateCommonEntry("Tau1");
			Amplitude2		= CreateCommonEntry("Amplitude2");
			Tau2			= CreateCommonEntry("Tau2");
			InfinityValue	= CreateCommonEntry("Final Value");
			HalfLifeValue	= CreateCommonEntry("Half-Life");
			ImobileAmplitude= CreateCommonEntry("Ampl. immobile");
			ImobileFraction = CreateCommonEntry("Fraction immobile");
			PreBleach       = CreateCommonEntry("PreBleach");
			FirstPost       = CreateCommonEntry("FirstPost");
			LastPost        = CreateCommonEntry("LastPost");
		}
	}
	public class QuantifyFRAPFitCalculator : QuantifyBaseFitCalculator 
	{
		#region privateMembers
		/// <summary>
		/// Intensity of immobile areas
		/// </summary>
		private double m_ImmobileFraction;
		/// <summary>
		/// Fraction of immobile areas
		/// </summary>
		private double m_ImmobileAmplitude;
		/// <summary>
		/// Intensity before bleach event in the bleached area
		/// </summary>
		private double m_PreBleach;
		/// <summary>
		/// First intensity after the bleaching in the bleached area
		/// </summary>
		private double m_FirstPostBleach;
		/// <summary>
		/// Last intensity after the bleaching in the bleached area
		/// </summary>
		private double m_LastPostBleach;
		#endregion
		
		#region CTOR
		/// <summary>
		/// Standard constructor
		/// </summary>
		/// <param name="results"></param>
		/// <param name="TablesFitResults"></param>
		/// <param name="resultObject"></param>
		/// <param name="subjectEntries"></param>
		public QuantifyFRAPFitCalculator(IQuantificationResults results,
			IQuantificationResults TablesFitResults,
			ResultObject resultObject, 
			QuantifyDataFitSubjectEntries subjectEntries):
			base(subjectEntries)
		{			
			m_Results = results as QuantificationResults;
			m_TableFitResults = TablesFitResults as QuantificationResults;
			m_ResultObject = resultObject;
			
			m_FitResult = m_Results.CreateResultObject(m_ResultObject.SelectorMap, "Fit Frap");
			
			foreach(string selector in m_Results.Selectors)
			{
				m_FitResult.SetSelectorColor(selector, Color.Red);
			}
				
			
			m_Observer.Register(m_ResultObject.SubjectEntry);
			m_Observer.Register(m_Results.SubjectEntry);
		}
		#endregion
		
		#region QantifyDataFitCalculator Vererbungen
		protected override CommonDataStructures.Table CreateTable(double[] ParamVector)
		{
				return CreateNewTable(ParamVector);
		}

		protected override IGraph PrepareGraphToFit()
		{
			Graph fitGraph = null;

			try
			{
				// A null return means there is nothing to fit; the pre-bleach, first-post and
				// last-post values keep their previous values.
				if(m_ResultObject == null) return null;
				IGraph rGraph = m_ResultObject.Object as IGraph;
				if(rGraph==null)return null;
				
				fitGraph = new Graph(rGraph.Axis);
				uint numPoints = rGraph.Count;
				
				m_PreBleach = 0;
				m_FirstPostBleach = 0;
				m_LastPostBleach = 0;
				
				double preBleachCount = 0;
				double preBleachSum = 0;
				double firstPostBleach = 0;
				bool found = false;
				bool firstPostBleachFound = false;	
				
				DoNotEvaluateAttachment attach = rGraph.Axis.GetAttachment("DoNotEvaluate") as DoNotEvaluateAttachment;
				
				// Without a DoNotEvaluate attachment, both limits lie beyond every axis index, so
				// only a point with PauseAfter marks the start of the recovery.
				int checkPoint = (int)rGraph.Axis.Count+1;
				int preBleachLimit = (int)rGraph.Axis.Count+1;			
				
				if(attach != null)
				{
					// The bleach frames cover StartPos up to StartPos+NumberOfFrames. Pre-bleach
					// uses the indices before StartPos, and the recovery starts at the first index
					// after the bleach frames.
					preBleachLimit = attach.StartPos;
					checkPoint = attach.StartPos+attach.NumberOfFrames;
				}
				
				uint prevAxisIndex =0;
				double prevValue =0;
				
				for(uint i=0; i< numPoints; i++)
				{
					bool isSequential = false;

					int curAxisPos= (int)rGraph[i].AxisIndex;
					PhysicalGraphValue val = rGraph.GetPhysValAt(i);
					
					// The check against checkPoint runs only when found is still false, so the
					// attachment is never null here: without an attachment, checkPoint cannot
					// equal any index.
					if(!found && curAxisPos == checkPoint)
					{
						found = true;
						isSequential = attach.IsSequential;
					}
					
					
					if(!found)
					{
						if(curAxisPos<preBleachLimit)  
						{
							preBleachSum +=(double) val.Value;
							preBleachCount ++;
						}						
					}else
					{
						if(!firstPostBleachFound)
						{
							// In sequential mode, the point before the recovery start is used as
							// the first post-bleach value, and it is also added to the fit.
							if(isSequential)
							{
								firstPostBleach = prevValue;
							}else
							{
								firstPostBleach = val.Value;
							}
							
							firstPostBleachFound = true;
						}
						
						if(isSequential)
						{
							GraphValue gVal2;
							gVal2.Value = prevValue;
							gVal2.AxisIndex = prevAxisIndex;

							fitGraph.Add(gVal2);
						}
						
						GraphValue gVal = new GraphValue();
						gVal.Value = val.Value;
						gVal.AxisIndex = rGraph[i].AxisIndex;
						
						fitGraph.Add(gVal);
					}
					
				    //register the first point AFTER a pause, i.e., when we start with a FRAP!!
					if(val.PauseAfter){
						found = true;
					}
					
					
					prevValue = val.Value;
					prevAxisIndex = (uint)rGraph[i].AxisIndex;
				}
				
				if(firstPostBleachFound)
				{
					// preBleachCount is nonzero when the first post-bleach point is found, unless
					// the recovery starts at the very first point. In that case the division gives
					// NaN.
					m_PreBleach = preBleachSum / preBleachCount;
					m_FirstPostBleach = firstPostBleach;
					// LastPost is the graph's final point, so it includes points from before the
					// bleach only if the recovery never ends.
					m_LastPostBleach = rGraph[rGraph.Count-1].Value;
				}
				
				return fitGraph;
				
			}catch(Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
			
			return fitGraph;
		}
		protected override void OnCalculateCoefficiens(IGraph RawGraph)
		{
			try
			{
				//update the Results Table
				if(m_TableResult == null && m_TableFitResults!=null)
				{
					m_TableResult = 
						m_TableFitResults.CreateResultObject(m_ResultObject.SelectorMap,"Fit Frap Table");
				}
				
				base.OnCalculateCoefficiens(RawGraph);
			}catch(Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write("Exception: QuantifyFRAPFitCalculator->OnCalculateCoefficiens()"+ex.Message);
				tracer.Trace();
			}
		}

	#endregion
		
		#region Privates
		/// <summary>
		/// Creating a new Table with Results
		/// </summary>
		/// <param name="ParamVector">The double array with Parameter Vector: Amp1, tau1, Amp2, tau2, y0</param>
		/// <returns>A new created table in Table_FRAPDataFit Format.</returns>
		private Table CreateNewTable(double[] ParamVector)
		{
			// The normalize factor is applied only to the amplitudes and the final value; the
			// pre-bleach, post-bleach and immobile values are not scaled by it.
			double addConst = (double)m_SubjectEntries.NormalizeFactorEntry.Get();
			Table_FRAPDataFit newTable = new Table_FRAPDataFit();
			// Every cell starts as "-", so a missing fit or an unhandled parameter count still
			// produces a complete table.
			newTable.Amplitude1.Set("-");
			newTable.Tau1.Set("-");
			newTable.Amplitude2.Set("-");
			newTable.Tau2.Set("-");
			newTable.InfinityValue.Set("-");
			newTable.HalfLifeValue.Set("-");
			newTable.ImobileAmplitude.Set("-");
			newTable.ImobileFraction.Set("-");
			newTable.PreBleach.Set("-");
			newTable.FirstPost.Set("-");
			newTable.LastPost.Set("-");
			
			double infinite = 1.0;
			
			if(ParamVector != null)
			{
				double halfLifeValue = 0;
				
				// With three parameters, the order is amplitude, tau, final value. With five, it
				// is amp1, tau1, final value, amp2, tau2, so the final value is index 2 in both
				// cases.
				if(ParamVector.Length == 3)//exponential
				{
					newTable.Amplitude1.SetDouble(Math.Round(ParamVector[0]*addConst,4),"");
					newTable.Tau1.SetDouble(Math.Round(ParamVector[1],4), "s");
					
					if(m_FittedData.GetLength(0)>2)
					{
						// The half-life is ln 2 times tau. Example: tau 10 s gives 6.9315 s. It is
						// set only when the fitted data has more than two rows.
						halfLifeValue = Math.Log(2.0)*ParamVector[1];
						newTable.HalfLifeValue.SetDouble(Math.Round(halfLifeValue,4),"s");
					}
					
					infinite = ParamVector[2];
					
				}
				
				if(ParamVector.Length == 5)//DoubleExponential
				{
					// The double-exponential amplitudes are shown with their sign flipped.
					newTable.Amplitude1.SetDouble(Math.Round((ParamVector[0]*addConst)*-1.0,4),"");
					newTable.Tau1.SetDouble(Math.Round(ParamVector[1],4),"s");
					newTable.Amplitude2.SetDouble(Math.Round((ParamVector[3]*addConst)*-1.0,4),"");
					newTable.Tau2.SetDouble(Math.Round(ParamVector[4],4),"s");
					newTable.HalfLifeValue.Set("-");
					infinite = ParamVector[2];
				}
				
				// The immobile fraction is the part of the bleach depth that does not recover.
				// Example: pre-bleach 100, first post-bleach 20 and final value 80 give 20/80 =
				// 0.25. If pre-bleach equals first post-bleach, the division is by zero.
				m_ImmobileFraction = (m_PreBleach-infinite)/(m_PreBleach-m_FirstPostBleach);
				m_ImmobileAmplitude = m_PreBleach-infinite;
				
				newTable.InfinityValue.SetDouble(Math.Round(infinite*addConst,4),"");
				newTable.ImobileAmplitude.SetDouble(Math.Round(m_ImmobileAmplitude,4), "");
				newTable.ImobileFraction.SetDouble(Math.Round(m_ImmobileFraction,4), "");
				newTable.PreBleach.SetDouble(Math.Round(m_PreBleach,4), "");
				newTable.FirstPost.SetDouble(Math.Round(m_FirstPostBleach,4), "");
				newTable.LastPost.SetDouble(Math.Round(m_LastPostBleach,4), "");
				
				m_SubjectEntries.ImobileAmplitude.Set(Math.Round(m_ImmobileAmplitude,4) );
				m_SubjectEntries.ImobileFraction.Set(Math.Round(m_ImmobileFraction,4));
			}

			return newTable;		
		}
		#endregion
	}
	class Table_MotionHistogram : Table 
	{					
		public TableEntry_Common NumberOfPixels;
		public TableEntry_Common NumberOfMotionPixels;
		public TableEntry_Common AreaOfMovement;
		public TableEntry_Common MainDirection;
		public TableEntry_Common MinDirection;
		public TableEntry_Common MaxDirection;
		public TableEntry_Common MaxSpeed;
		public TableEntry_Common MinSpeed;
		public TableEntry_Common AverageSpeed;
		public TableEntry_Common StdDevSpeed;
		public Table_MotionHistogram(): base(1)
		{			
			MinSpeed		= CreateCommonEntry("Min Speed");
			AverageSpeed	= CreateCommonEntry("Mean Speed");
			MaxSpeed		= CreateCommonEntry("Max Speed");
			StdDevSpeed		= CreateCommonEntry("Speed Std. Deviation");
			MinDirection	= CreateCommonEntry("Minimal Direction");
			MainDirection	= CreateCommonEntry("Main Direction");
			MaxDirection	= CreateCommonEntry("Maximal Direction");
			NumberOfPixels	= CreateCommonEntry("Pixel");
			NumberOfMotionPixels	= CreateCommonEntry("Motion Events");
			AreaOfMovement	= CreateCommonEntry("Motion Detection Level");
		}
	}
}
