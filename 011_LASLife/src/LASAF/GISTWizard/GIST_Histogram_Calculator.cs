using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SoftwarePatterns;
using HWServerConnection;
using GUISubject;
using LASLife.Viewer;
using CommonDataStructures;
using Quantification;
using LASAF;
using LASAF.GIST;
using GUISubject.SubjectNodes;

namespace LASAF.GISTWizard
{
		/// <summary>
		/// Builds the photon-count histogram for the GIST workflow and publishes the total and
		/// in-range event counts and photon means to GISTSubjectNode.
		/// </summary>
		public class GIST_Histogram_Calculator : IDisposable
		{
				private IObserver m_Observer;

				private QuantificationResults m_Results;

				private QuantificationResultsCollection m_ResultsCollection;

				private ChartSubjectEntries m_ChartEntries;

				private QuantificationSingleChartObserver m_Chart;
				private ResultObject             m_SpectrumResult;
				private ResultObject             m_GraphResult;

				private GlobalChartDimensions m_ChartDims;

				private string m_ROIName;
				private ArrayList m_Histogram;

				public double m_dXmin;
				public double m_dXmax;

				public QuantificationResultsCollection ResultsCollection { get { return m_ResultsCollection; } }
				public ChartSubjectEntries ChartEntries { get { return m_ChartEntries; } }

				public GIST_Histogram_Calculator( bool bUseDiagram )
				{
						m_ResultsCollection = new QuantificationResultsCollection();
						m_ChartEntries = new ChartSubjectEntries("ROISpectrometerChart");

						m_ChartEntries.YAutoScalingTypeEntry.Value = ChartControl.EAutoScalingType.eNone;
						m_ChartEntries.XAutoScalingTypeEntry.Value = ChartControl.EAutoScalingType.eNone;
						m_ChartEntries.CanDoRangeMarkerEntry.Set(false);
						// Range selection on the chart is turned on only when not in diagram mode;
						// the selected ranges drive CalculateValuesInRange.
						m_ChartEntries.CanDoRangeSelectionEntry.Set(!bUseDiagram);
						m_ChartEntries.AutomaticDataFitEntry.Set(true);
						ArrayList input1 = new ArrayList();
						input1.Add("Spectra");
						m_Results = m_ResultsCollection.CreateQuantificationResults(input1);
						Hashtable sel = new Hashtable();
						sel.Add("Spectra", "Spectrum");
						m_SpectrumResult = m_Results.CreateResultObject(sel, "Egal");
						SubjectManager.Update();

						QuantificationChartContextMenu cm = new QuantificationChartContextMenu(m_ChartEntries);
						m_Chart = new QuantificationSingleChartObserver(m_ChartEntries, null, null, null);
						m_Chart.LMSContextMenu = cm;
						m_Chart.BackColor = VelmeTro.General.LMSColor.GrayWhite;
						m_Chart.ChartBackColor = VelmeTro.General.LMSColor.White;
						m_Chart.GridColor = VelmeTro.General.LMSColor.GrayWhite;
						m_Chart.AutoScalingType = ChartControl.EAutoScalingType.eNone;
						ArrayList resultobjs = new ArrayList();
						resultobjs.Add(m_SpectrumResult);
						m_Chart.Init(resultobjs, "Spectra");

						m_ChartDims = new GlobalChartDimensions();

						m_Observer = SubjectManager.CreateObserver("GIST_Logic_Observer");
						m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);
						m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep);
						m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);
						m_Observer.Register(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID);
						m_Observer.Register(ViewerControlMultiple.SubjectNode.Instance.CurrentImageFrameIndex);
						m_Observer.Register(GISTSubjectNode.Instance.ParticleIntensityBinsize);
						m_Observer.Register(m_ChartEntries.ChartRangeSelection);

						QuanificationLogic.SourceData SD = QuanificationLogic.Instance.SourceData;

						m_Histogram = new ArrayList();

						ArrayList input = new ArrayList();
						input.Add("ROIs");
						// m_Results is reassigned here, so every later use (graph result, Dispose)
						// refers to this "ROIs" results set, not the "Spectra" one above.
						m_Results = m_ResultsCollection.CreateQuantificationResults(input);
						m_Results.Name = "Particle Intensity GIST";
						m_ROIName = "Test";
						Hashtable sel2 = new Hashtable();
						sel2.Add("ROIs", m_ROIName);

						// The histogram must be built first. CalculateValuesInRange(null) copies
						// TotalEventCount and PhotonAverageInTotal, which only CalculateHistogram
						// sets.
						UpdateHistogramGraph();
						CalculateValuesInRange(null);
				}

				public void Dispose()
				{
						SubjectManager.Update();
						m_Results.Dispose();

						if (m_GraphResult != null)
						{
								m_GraphResult.Dispose();
						}
						m_GraphResult = null;
						m_Observer.Dispose();
				}

				/// <summary>
				/// Reloads data only in GIST step 4. That happens either when the step itself
				/// changes, or when the tree selection changes while the scanner is idle.
				/// </summary>
				private void m_Observer_UpdateEvent(object source, EventArgs e)
				{
						bool bSelectedSeq = m_Observer.HasEntryChanged(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID);
						bool bIdle = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value == (int)HWServerConnection.EAcquireState.AS_Idle;

						bool bGISTStep4Update = m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep);
						if ((bIdle && bSelectedSeq == true) || bGISTStep4Update == true)
						{
								if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value == (int)EGISTSteps.AS_GISTStep4)
								{
										GIST_Logic.Instance.RefreshDataFromContainer();
										UpdateHistogramGraph();
										// Set after UpdateHistogramGraph because m_dXmin and
										// m_dXmax are only recomputed inside CalculateHistogram.
										m_ChartDims.GlobalXMax = m_ChartDims.ViewXMax = m_dXmax;
										m_ChartDims.GlobalXMin = m_ChartDims.ViewXMin = m_dXmin;
										m_ChartEntries.GlobalChartDimensionEntry.Value = m_ChartDims;
								}
						}

						if (m_Observer.HasEntryChanged(m_ChartEntries.ChartRangeSelection))
						{
								ArrayList ranges = (ArrayList)m_ChartEntries.ChartRangeSelection.Get();
								CalculateValuesInRange(ranges);
						}

						if (m_Observer.HasEntryChanged(GISTSubjectNode.Instance.ParticleIntensityBinsize))
						{
								UpdateHistogramGraph();
						}
				}

				/// <summary>
				/// The result object is created once and then reused; each call replaces its Graph
				/// with a freshly computed one.
				/// </summary>
				private void UpdateHistogramGraph()
				{
						m_Results.SetMaximalPossibleValue("GIST", 0);

						Hashtable sel2 = new Hashtable();
						sel2.Add("ROIs", m_ROIName);
						if (m_GraphResult == null)
						{
								m_GraphResult = m_Results.CreateResultObject(sel2, "GIST");
								m_GraphResult.SetSelectorColor("ROIs", Color.DarkOliveGreen);
						}

						Axis axis = new Axis();
						Graph graph = new Graph(axis);
						graph.Label = "Events";
						graph.Unit = "Photons";
						CalculateHistogram();
						uint i = 0;
						// Each histogram point becomes one axis position, and AxisIndex ties the
						// value to it, so both must advance together.
						foreach (PointF pt in m_Histogram)
						{
								axis.Add(pt.X);
								GraphValue val = new GraphValue();
								val.AxisIndex = i;
								val.Value = pt.Y;
								graph.Add(val);
								i++;
						}

						m_GraphResult.Object = graph;
				}

				/// <summary>
				/// Expects SortedPhotonCountColumn in ascending order, because bins are filled by
				/// walking it once. Nothing is computed, and the previous m_dXmin and m_dXmax are
				/// kept, when the column is empty or the bin size is not positive.
				/// </summary>
				protected void CalculateHistogram()
				{
						double binSize = GISTSubjectNode.Instance.ParticleIntensityBinsize.Value;
						m_Histogram.Clear();
						if (GIST_Logic.Instance.SortedPhotonCountColumn.Count > 0 && binSize > 0)
						{
								double borderIndex = 0;
								// Binning starts at 0, or at the smallest value if that is
								// negative, so no value lies below the first border.
								if ((double)GIST_Logic.Instance.SortedPhotonCountColumn[0] < 0)
								{
										borderIndex = (double)GIST_Logic.Instance.SortedPhotonCountColumn[0];
								}
								// Adding value * (1/N) over all N values yields the overall mean.
								// For example, 3, 12 and 15 give 10.
								double addIndex = 1.0 / GIST_Logic.Instance.SortedPhotonCountColumn.Count;
								double totalIntensityFromZero = 0;
								double dXMax = borderIndex;
								double dXMin = borderIndex;

								int eventIndex = 0;
								int sortedEventIndex = 0;
								// A value is counted into the bin whose upper border is still
								// above it; otherwise the finished bin is emitted and the border
								// moves up by binSize. Because binSize > 0, the border always
								// catches up and the loop ends. With binSize 10 and values 3, 12,
								// 15, the emitted points are (0,0) and (10,1).
								while (sortedEventIndex < GIST_Logic.Instance.SortedPhotonCountColumn.Count)
								{
										if ((double)GIST_Logic.Instance.SortedPhotonCountColumn[sortedEventIndex] < borderIndex)
										{
												totalIntensityFromZero += (double)GIST_Logic.Instance.SortedPhotonCountColumn[sortedEventIndex] * addIndex;
												sortedEventIndex++;
												eventIndex++;
										}
										else
										{
												// A point's X is the bin's upper border, and its Y
												// is the count of values in [border - binSize,
												// border).
												PointF counter = new PointF((float)borderIndex, (float)eventIndex);
												m_Histogram.Add(counter);
												borderIndex += binSize;
												eventIndex = 0;
										}
								}

								// The X range runs from the starting border to the last border
								// reached.
								dXMax = borderIndex;

								GISTSubjectNode.Instance.TotalEventCount.Set(GIST_Logic.Instance.SortedPhotonCountColumn.Count);
								GISTSubjectNode.Instance.PhotonAverageInTotal.Set(totalIntensityFromZero);

								m_dXmax = dXMax;
								m_dXmin = dXMin;
						}
				}

				/// <summary>
				/// Ranges are half-open [val1, val2). An event lying inside several overlapping
				/// ranges is counted, and its value summed, once per matching range. With no data,
				/// nothing is updated.
				/// </summary>
				public void CalculateValuesInRange(ArrayList aRanges)
				{
						if (GIST_Logic.Instance.SortedPhotonCountColumn.Count > 0)
						{
								if (aRanges != null && aRanges.Count > 0)
								{
										double addIndex = 1.0 / GIST_Logic.Instance.SortedPhotonCountColumn.Count;
										double totalIntensityFromZero = 0;
										int eventIndex = 0;
										for (int sortedEventIndex = 0; sortedEventIndex < GIST_Logic.Instance.SortedPhotonCountColumn.Count; sortedEventIndex++)
										{
												double dCheckValue = (double)GIST_Logic.Instance.SortedPhotonCountColumn[sortedEventIndex];
												for (int i = 0; i < aRanges.Count; i++)
												{
														TwoValues pair = (TwoValues)aRanges[i];
														if (dCheckValue >= pair.val1 && dCheckValue < pair.val2)
														{
																totalIntensityFromZero += dCheckValue;
																eventIndex++;
														}
												}
										}

										if (eventIndex > 0)
										{
												// Here the mean is sum / matched count, unlike the
												// 1/N weighting used for the total mean.
												totalIntensityFromZero /= eventIndex;
										}
										else
										{
												totalIntensityFromZero = 0;
										}

										GISTSubjectNode.Instance.RangeEventCount.Set(eventIndex);
										GISTSubjectNode.Instance.PhotonAverageInRange.Set(totalIntensityFromZero);
								}
								else
								{
										// With no range selected, the "in range" values mirror the
										// totals from the last histogram calculation.
										int iRangeEventCount = (int)GISTSubjectNode.Instance.TotalEventCount.Get();
										double dRangePhotonAverage = (double)GISTSubjectNode.Instance.PhotonAverageInTotal.Get();
										GISTSubjectNode.Instance.RangeEventCount.Set(iRangeEventCount);
										GISTSubjectNode.Instance.PhotonAverageInRange.Set(dRangePhotonAverage);
								}
						}
				}
		}
}
