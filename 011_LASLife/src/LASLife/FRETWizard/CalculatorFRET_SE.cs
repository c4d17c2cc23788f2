/*
 * Computes a FRET ratio from three background-corrected channel intensities, both as a curve per
 * ROI over stack profile graphs and as one value per ROI in the current frame.
 * BaseCalculatorFRET_SE holds the formula: PrepareCalculation turns the subject node's three
 * backgrounds, four factors and mode into coefficients, and CalcFRET applies them to one triple of
 * intensities. CalculatorFRET_SE owns an output results set named "FRET SE" and rebuilds one
 * CalculatorFRET_SE_SingleROI per ROI whenever the main source results change; it also holds a
 * CalculatorFRET_SE_SingleFrame fed by the same subject node. The per-ROI and single-frame
 * calculators re-run when any background, factor or mode entry changes, and each calls
 * PrepareCalculation right before CalcFRET.
 */
using System;
using System.Collections;
using CommonDataStructures;
using Quantification;
using TaldeVel;
using SoftwarePatterns;
using ImageProcessing;
using System.Diagnostics;

namespace LASLife.FRETWizard
{
	public class BaseCalculatorFRET_SE
	{
		protected GUISubject.SubjectNodes.FRETSESubjectNode	m_FRETSEData;
		protected QuantificationResults m_Results		= null;
				
		/// <summary>
		/// Coefficients of the ratio in CalcFRET: f1 and f2 scale channels 1 and 3 in the
		/// numerator, f3 and f4 scale channels 3 and 1 in the denominator.
		/// </summary>
		private double	m_Fac_1 = 0;
		private double	m_Fac_2 = 0;
		private double	m_Fac_3 = 0;
		private double	m_Fac_4 = 0;

		/// <summary>
		/// Stays false until PrepareCalculation yields a nonzero denominator coefficient; while
		/// false, CalcFRET returns 0.
		/// </summary>
		private bool	m_bValid = false;
		private double	m_Background1;
		private double	m_Background2;
		private double	m_Background3;
	
		
		public BaseCalculatorFRET_SE(GUISubject.SubjectNodes.FRETSESubjectNode FRETSEData)
		{
			m_FRETSEData = FRETSEData;
		}

		public bool	PrepareCalculation()
		{
			// All coefficients are reset first so a mode switch keeps no value from the previous
			// mode; a mode outside the three cases leaves all four at zero and the calculation
			// invalid.
			m_Fac_1 = m_Fac_2 = m_Fac_3 = m_Fac_4 = 0;
			
			m_Background1 = m_FRETSEData.BKValueChannel1.Get();
			m_Background2 = m_FRETSEData.BKValueChannel2.Get();
			m_Background3 = m_FRETSEData.BKValueChannel3.Get();
			
			double xa = (double)m_FRETSEData.FactorAlpha.Get();
			double xb = (double)m_FRETSEData.FactorBeta.Get();
			double xc = (double)m_FRETSEData.FactorGamma.Get();
			double xd = (double)m_FRETSEData.FactorDelta.Get();
			
			FRETMethod xMethod = m_FRETSEData.FRETCalculationMode.Get();
			switch (xMethod)
			{
				// Example with alpha 0.1, beta 0.5, gamma 0.2, delta 0.4: f1 = 0.5, f2 = 0.2 -
				// 0.1*0.5 = 0.15, f3 = 1 - 0.5*0.4 = 0.8.
				case FRETMethod.Acceptor:
					m_Fac_1 = xb;
					m_Fac_2 = xc - xa*xb;
					m_Fac_3 = 1 - xb*xd;
					break;
				case FRETMethod.Donor:
					m_Fac_1 = xb;
					m_Fac_2 = xc;
					m_Fac_3 = 1;
					break;
				// Only f4 is set, so CalcFRET reduces to corrected channel 2 divided by corrected
				// channel 1, e.g. 150 / 100 = 1.5.
				case FRETMethod.Factors:
					m_Fac_4 = 1;
					break;
			}
			// Donor and Factors modes always pass; Acceptor mode fails only when beta times delta
			// is exactly 1, which makes f3 zero.
			m_bValid = m_Fac_3 != 0d || m_Fac_4 != 0d;

			return m_bValid;
		}

		public double	CalcFRET(double Channel1, double Channel2, double Channel3)
		{
			double xFac = 0;
			// Backgrounds are subtracted from the parameter copies only, so callers keep their raw
			// values.
			Channel1 -= m_Background1;
			Channel2 -= m_Background2;
			Channel3 -= m_Background3;
			// Any channel at or below its background, or an invalid preparation, leaves the result
			// at 0.
			if (Channel1 > 0 && Channel2 > 0 && Channel3 > 0 && m_bValid)
			{

				// Donor mode with beta 0.5, gamma 0.2, all backgrounds 10 and raw inputs 110, 160,
				// 60: corrected 100, 150, 50, numerator 150 - 50 - 10 = 90, denominator 50, result
				// 1.8.
				xFac = (Channel2 - Channel1*m_Fac_1 - Channel3*m_Fac_2)/ (Channel3*m_Fac_3 + Channel1*m_Fac_4);
			}
			// Negative ratios, e.g. when the channel 1 and 3 terms exceed channel 2, are clamped
			// to 0.
			if (xFac < 0)
				xFac = 0;
			return xFac;
		}



	}
	/// <summary>
	/// Produces a FRET curve for one named ROI from the first three channel stack profile graphs in
	/// the source results and writes it into the shared output results as a "FRET_SE" result
	/// selected by that ROI.
	/// </summary>
	public class CalculatorFRET_SE_SingleROI:IDisposable
	{
		private QuantificationResults			m_Results		= null;
		private QuantificationResults			m_SourceResults = null;
		private GUISubject.SubjectNodes.FRETSESubjectNode			m_FRETSEData	= null;
		private SoftwarePatterns.IObserver		m_Observer		= null;
		private string							m_ROIName		= "";
		/// <summary>
		/// Maps channel name to source ResultObject; SortedList orders by key, so Update uses the
		/// first three channel names in sort order, and a repeated channel name keeps only the last
		/// result.
		/// </summary>
		private SortedList						m_ChannelGraphs	= new SortedList();
		private ResultObject					m_GraphResult	= null;
		private ResultObject					m_TableResult	= null;
		private BaseCalculatorFRET_SE			m_CalcFRET_SE	= null;
			
			
		public CalculatorFRET_SE_SingleROI(QuantificationResults SourceResults, QuantificationResults Results, GUISubject.SubjectNodes.FRETSESubjectNode FRETSEData, string ROIName)
		{
			m_Results		= Results;
			m_FRETSEData	= FRETSEData;
			m_SourceResults = SourceResults;
			m_CalcFRET_SE	= new BaseCalculatorFRET_SE(FRETSEData);
			m_ROIName		= ROIName;
			
			// The observer calls Update on any change of the backgrounds, factors and mode, and of
			// each source graph registered below.
			m_Observer = SubjectManager.CreateObserver(this.GetType().ToString());
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(m_Observer_UpdateEvent);
			m_Observer.Register(m_FRETSEData.BKValueChannel1);
			m_Observer.Register(m_FRETSEData.BKValueChannel2);
			m_Observer.Register(m_FRETSEData.BKValueChannel3);

			m_Observer.Register(m_FRETSEData.FactorAlpha);
			m_Observer.Register(m_FRETSEData.FactorBeta);
			m_Observer.Register(m_FRETSEData.FactorGamma);
			m_Observer.Register(m_FRETSEData.FactorDelta);
			
			m_Observer.Register(m_FRETSEData.FRETCalculationMode);

			Hashtable xSelectMap = new Hashtable();
			xSelectMap.Add("ROIs",ROIName);
			// Graph results for this ROI are searched under "Stack Profile" and under
			// "OnlineStackProfile" only when the first search finds none.
			ArrayList xQRListResults =  m_SourceResults.Select(xSelectMap, "Stack Profile");
			if (xQRListResults.Count == 0)
				xQRListResults =  m_SourceResults.Select(xSelectMap, "OnlineStackProfile");

			foreach(ResultObject xResult in xQRListResults)
			{
				IGraph xGraph = xResult.Object as IGraph;
				if (xGraph != null)
				{
					m_ChannelGraphs[(string)xResult.SelectorMap["Channels"]] = xResult;
					// Registering the graph's subject entry makes changes to a source curve
					// recompute the FRET curve.
					m_Observer.Register(xResult.SubjectEntry);
				}
			}
			// Computes once right away so output exists before any change arrives.
			Update();
		}
		
		public void Dispose ()
		{
			// The shared output results are only dropped here; the owning CalculatorFRET_SE
			// disposes them.
			m_Results = null;

			if (m_Observer != null)
				m_Observer.Dispose();
			m_Observer = null;

			if (m_GraphResult != null)
				m_GraphResult.Dispose();
			m_GraphResult = null;

			if (m_TableResult != null)
				m_TableResult.Dispose();
			m_TableResult = null;
		}

		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			Update();
		}

		private void Update()
		{
			// With fewer than three channel graphs nothing is computed and any earlier output is
			// left as it is.
			if (m_ChannelGraphs.Count < 3)
				return;

			// reset value
			m_Results.SetMaximalPossibleValue("FRET_SE", 0);
			

			ResultObject xRes1 = (ResultObject)m_ChannelGraphs.GetByIndex(0);
			ResultObject xRes2 = (ResultObject)m_ChannelGraphs.GetByIndex(1);
			ResultObject xRes3 = (ResultObject)m_ChannelGraphs.GetByIndex(2);

			IGraph xGraph1 = xRes1.Object as IGraph;
			IGraph xGraph2 = xRes2.Object as IGraph;
			IGraph xGraph3 = xRes3.Object as IGraph;
			// If a stored result no longer holds a graph, earlier outputs are disposed so no stale
			// curve remains.
			if (xGraph1 == null || xGraph2 == null || xGraph3 == null)
			{
				if (m_GraphResult != null)
					m_GraphResult.Dispose();
				m_GraphResult = null;

				if (m_TableResult != null)
					m_TableResult.Dispose();
				m_TableResult = null;

				return;
			}
			
			Hashtable xSelectMap;
			xSelectMap = new Hashtable();
			xSelectMap.Add("ROIs",m_ROIName);


			if (m_GraphResult == null)
			{
				// Created once and reused on later updates; its ROI colour is taken from the first
				// channel's result.
				m_GraphResult = m_Results.CreateResultObject(xSelectMap, "FRET_SE");
				m_GraphResult.SetSelectorColor("ROIs", xRes1.GetSelectorColor("ROIs"));
			}


			// All three graphs must share an axis; otherwise the previous curve stays in place.
			if (xGraph1.Axis != xGraph2.Axis)
				return;
			if (xGraph1.Axis != xGraph3.Axis)
				return;

			m_CalcFRET_SE.PrepareCalculation();
		
			// Curves of different length are cut to the shortest, e.g. counts 100, 98 and 120 give
			// 98 points.
			uint xCount = Math.Min(xGraph1.Count, xGraph2.Count);
			xCount = Math.Min(xCount, xGraph3.Count);
			Graph xGraph = new Graph(xGraph1.Axis);
			xGraph.Label = "FRET SE";
			double xMin = 0, xMax = 0;
			
			for (uint i = 0; i < xCount; i++)
			{
				double xVal1 = xGraph1[i].Value;
				double xVal2 = xGraph2[i].Value;
				double xVal3 = xGraph3[i].Value;
				
				double xFRET = m_CalcFRET_SE.CalcFRET(xVal1, xVal2, xVal3);

				if (i == 0)
				{
					xMin = xMax = xFRET;
				}
				else
				{
					xMin = Math.Min(xMin, xFRET);
					xMax = Math.Max(xMax, xFRET);
				}
				
				GraphValue xVal;
				// Each point takes the axis index of graph 1 at the same position; xMin and xMax
				// only feed the trace output.
				xVal.AxisIndex = xGraph1[i].AxisIndex;
				xVal.Value = xFRET;
				xGraph.Add(xVal);
			}
			m_GraphResult.Object = xGraph;

			Trace.WriteLine(string.Format("Min: {0} Max: {1}", xMin, xMax));

		}

	}


	/// <summary>
	/// Computes one FRET value per ROI for the current sub-image of the CalculatorSingleFrame base,
	/// from the mean intensity inside the ROI of each of the first three image channels.
	/// </summary>
	public class CalculatorFRET_SE_SingleFrame: CalculatorSingleFrame
	{
		private BaseCalculatorFRET_SE	m_CalcFRET_SE	= null;
		
		public CalculatorFRET_SE_SingleFrame(CalculatorSourceData ResourceInfoData, QuantificationResults Results, GUISubject.SubjectNodes.FRETSESubjectNode FRETSEData):
			base(EROIType.eLineProfile, ResourceInfoData, Results)
		{
			m_CalcFRET_SE	= new BaseCalculatorFRET_SE(FRETSEData);

			ArrayList xEntries = new ArrayList();
			// wenn einer der folgende entrys sich aendert soll neu berechnen
			xEntries.Add(FRETSEData.BKValueChannel1);
			xEntries.Add(FRETSEData.BKValueChannel2);
			xEntries.Add(FRETSEData.BKValueChannel3);
			xEntries.Add(FRETSEData.FRETCalculationMode);
			xEntries.Add(FRETSEData.FactorAlpha);
			xEntries.Add(FRETSEData.FactorBeta);
			xEntries.Add(FRETSEData.FactorGamma);
			xEntries.Add(FRETSEData.FactorDelta);
			
			RegisterOtherEntries(xEntries);
		}

		private void CalculateHistogram(ROIEvaluator evaluator, ResultObject TabelResult)
		{
			ROIStatistics xStat = evaluator.GetStatistics();

			int xBins = xStat.Histogram.Length;

			DMImageDescription xIDesc = m_CurrentSubImage.GetImageDescription();

			DMChannelDescription xChDesc = xIDesc.GetChannelDescription(0);

			double xMin = xChDesc.Min;
			double xMax = xChDesc.Max;

			if (xMin == xMax)
			{
				xMin = 0;
				xMax = xBins-1;
			}




			DMDimensionDescription xDescX = xIDesc.GetDimDescription(0);
			DMDimensionDescription xDescY = xIDesc.GetDimDescription(1);
		
			double xPixel = xDescX.NumberOfElements * xDescY.NumberOfElements;
			double xSize = xDescX.Length * xDescY.Length;

			xSize /= xPixel;

			Table_FRET_SE xTable = new Table_FRET_SE();
			TabelResult.Object = xTable;
		}

		protected override void CreateOutputs(CommonDataStructures.ROIs.ROI roi, ROIToChannelInfo Info)
		{
			// Records the ROI status the output was built from, then fills a one-row table with
			// the FRET value and the three raw channel means.
			Info.LastROISate = roi.SubjectEntry.Status;
			
			DMImageDescription xImageDescription = m_CurrentSubImage.GetImageDescription();
			
			ROIEvaluator xEvaluator = new ROIEvaluator();
			int xMax = xImageDescription.NumberOfChannels;

			xEvaluator.ROI = roi;

			DMImageDescription xNewImageDesc = (DMImageDescription)xImageDescription.Clone();
							
			double[] xValues = new double[3];
			xValues[0] = xValues[1] = xValues[2] = 0;

			for(int i = 0; i < xMax; ++i) 
			{
				// Only the first three channels are measured; a missing channel keeps a mean of 0,
				// which gives a FRET of 0 unless that channel's background is negative.
				if (i >= xValues.Length)
					break;

				// A failure on one channel is swallowed and leaves that channel's mean at 0.
				try
				{
					DMChannelDescription xChannel = xImageDescription.GetChannelDescription(i);

					DMChannelDescription xNewChannel = (DMChannelDescription)xChannel.Clone();
					
					//set index to zero, because we get now an new image with this image as a boundary
					xNewChannel.MemoryOffset.BytesInc = 0;

					xNewImageDesc.RemoveAllChannelDescriptions();
					xNewImageDesc.AddChannelDescription(xNewChannel, true);
					// The sub-image starts at the channel's byte offset while its description
					// holds only that channel with offset 0, so the evaluator sees a
					// single-channel image.
					IImage xSubImage = m_CurrentSubImage.GetSubImage(xChannel.MemoryOffset.BytesInc, xNewImageDesc);
						
					xEvaluator.InputImage = xSubImage;
					
					ROIStatistics xStat = xEvaluator.GetStatistics();
					xValues[i] = xStat.MeanValue;

				}
				catch
				{

				}
			}
			
			// The output result is created on the first call for this ROI and reused afterwards.
			if (Info.ChannelTableResults.Count < 1)
			{
				Hashtable xSelectMap;
				xSelectMap = new Hashtable();
				xSelectMap.Add("ROIs",roi.Name);
										
				ResultObject xNextRes = m_Results.CreateResultObject(xSelectMap, "FRET_SE");
				xNextRes.SetSelectorColor("ROIs", roi.ROIColor);
				Info.ChannelTableResults.Add(xNextRes);
			}
		
			m_CalcFRET_SE.PrepareCalculation();
			double xFRET = m_CalcFRET_SE.CalcFRET(xValues[0], xValues[1], xValues[2]);

			ResultObject xRes = (ResultObject)Info.ChannelTableResults[0];
			try
			{
				Table_FRET_SE xTable = new Table_FRET_SE();
				xTable.FRET.Set(xFRET);
				// The raw means are stored, not the background-corrected values used inside
				// CalcFRET.
				xTable.Channel1.SetDouble(xValues[0], "");
				xTable.Channel2.SetDouble(xValues[1], "");
				xTable.Channel3.SetDouble(xValues[2], "");

				xRes.Object = xTable;
			}
			catch (Exception exc)
			{
				DebugTracer xTrace = new DebugTracer();
				xTrace.Write(exc);
				xTrace.Trace();

				// On failure the result is removed and disposed so the next call creates a fresh
				// one.
				Info.ChannelTableResults.RemoveAt(0);
				xRes.Dispose();
			}
		}
	}

	public class CalculatorFRET_SE : IDisposable
	{
		private QuantificationResults			m_Results		= null;
		private QuantificationResults			m_SourceResults	= null;
		private CalculatorFRET_SE_SingleFrame  m_CalculatorFRET_SE_SingleFrame;
		private SoftwarePatterns.IObserver		m_Observer		= null;
		private GUISubject.SubjectNodes.FRETSESubjectNode			m_FRETSEData;
		private QuantificationResultsCollection	m_ResultsCollection;
		/// <summary>
		/// Maps ROI name to its CalculatorFRET_SE_SingleROI; the whole table is replaced on every
		/// Update.
		/// </summary>
		private Hashtable						m_ROICalculators = new Hashtable();
		
		public CalculatorFRET_SE(CalculatorSourceData ResourceInfoData, QuantificationResultsCollection ResultsCollection, GUISubject.SubjectNodes.FRETSESubjectNode FRETSEData)
		{

			m_ResultsCollection		= ResultsCollection;
			// Source results are the collection's main quantification results; the observer on
			// their subject entry triggers Update.
			m_SourceResults			= (QuantificationResults)m_ResultsCollection.GetResults(m_ResultsCollection.MainQuantResultID);

			ArrayList xSelectorIDs = new ArrayList();
			xSelectorIDs.Add("ROIs");
			// The output results use only the ROIs selector, so each ROI gets its own FRET_SE
			// entries.
			m_Results = m_ResultsCollection.CreateQuantificationResults(xSelectorIDs);
			m_Results.Name = "FRET SE";

			m_FRETSEData	= FRETSEData;

			m_Observer = SubjectManager.CreateObserver(this.GetType().ToString());
			m_Observer.Register(m_SourceResults.SubjectEntry);
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(m_Observer_UpdateEvent);


			m_CalculatorFRET_SE_SingleFrame = new CalculatorFRET_SE_SingleFrame(ResourceInfoData, m_Results, FRETSEData);
			Update();
		}

		public void Dispose ()
		{
			m_SourceResults = null;

			m_Results.Dispose();

			foreach(CalculatorFRET_SE_SingleROI xCalculator in m_ROICalculators.Values)
				xCalculator.Dispose();
			m_ROICalculators.Clear();

			if (m_Observer != null)
				m_Observer.Dispose();
			m_Observer = null;

			m_CalculatorFRET_SE_SingleFrame.Dispose();

		}

		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			Update();
		}

		private void Update()
		{
			
			ArrayList xROI = m_SourceResults.GetSelectorPossibilities("ROIs");
			
			// New calculators are built before the old ones are disposed; ROI names must be
			// distinct because Hashtable.Add throws on a duplicate key.
			Hashtable xOldCalculators = m_ROICalculators;
			m_ROICalculators = new Hashtable();
			foreach(string xROIName in xROI)
			{
				m_ROICalculators.Add(xROIName, new CalculatorFRET_SE_SingleROI(m_SourceResults, m_Results, m_FRETSEData, xROIName));
			}

			foreach(CalculatorFRET_SE_SingleROI xCalculator in xOldCalculators.Values)
				xCalculator.Dispose();
			xOldCalculators.Clear();

		}

	}
}
