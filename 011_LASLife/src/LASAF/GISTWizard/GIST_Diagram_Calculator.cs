/*
 * Draws the GIST event list as a chart, either as averaged events per frame or, through the
 * histogram part of this class, as a photon-count histogram. The constructor builds the chart
 * entries, the results sets and the chart observer, registers a subject observer and draws the
 * first graph. After that, m_Observer_UpdateEvent drives every redraw: it refreshes the data held
 * by GIST_Logic, recalculates the points and sets the chart's x range. CalculateDiagram and
 * CalculateHistogram fill m_Diagram or m_Histogram and set m_dXmin and m_dXmax. UpdateDiagramGraph
 * and UpdateHistogramGraph then turn those points into a Graph stored on the shared m_GraphResult.
 */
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

namespace GUILogic.Wizard.GIST
{
		/// <summary>
		/// Chart of the GIST event list: either events per frame over time, averaging each run of
		/// EventsPerFrameAverage consecutive frames into one point, or the histogram of the
		/// photon counts (GIST_Histogram_Calculator.cs).
		/// </summary>
		public partial class GISTDiagramCalculator : IDisposable
		{
				/// <summary>
				/// Registered in the constructor and disposed in Dispose; once construction is
				/// done, its UpdateEvent is the only path that recalculates the graph.
				/// </summary>
				private IObserver m_Observer;

				/// <summary>
				/// After the constructor this holds the "ROIs" results set created last. The GIST
				/// graph result is created from it, and Dispose releases it.
				/// </summary>
				private QuantificationResults m_Results;

				private QuantificationResultsCollection m_ResultsCollection;

				private ChartSubjectEntries m_ChartEntries;

				private QuantificationSingleChartObserver m_Chart;
				/// <summary>
				/// The chart observer is initialised with this spectrum object.
				/// </summary>
				private ResultObject             m_SpectrumResult;
				/// <summary>
				/// Created on the first draw and kept afterwards; each draw replaces only its
				/// Object.
				/// </summary>
				private ResultObject             m_GraphResult;

				/// <summary>
				/// Reused on each refresh; the handler writes the x range into it and then assigns
				/// it to GlobalChartDimensionEntry.
				/// </summary>
				private GlobalChartDimensions m_ChartDims;

				private string m_ROIName;
				/// <summary>
				/// Averaged points: X is the mean frame value and Y is the mean events per frame of
				/// one group.
				/// </summary>
				private ArrayList m_Diagram;

				private readonly bool m_bHistogram;
				private readonly Color m_Color;
				private readonly string m_XLabel;
				private readonly string m_YLabel;

				/// <summary>
				/// X range of the last non-empty calculation. It stays unchanged when the event
				/// list or histogram data is empty.
				/// </summary>
				public double m_dXmin;
				public double m_dXmax;

				public QuantificationResultsCollection ResultsCollection { get { return m_ResultsCollection; } }
				public ChartSubjectEntries ChartEntries { get { return m_ChartEntries; } }

				/// <param name="bCanDoRangeSelection">Ranges can be selected in the chart.</param>
				/// <param name="bHistogram">Histogram of the photon counts instead of events per frame.</param>
				/// <param name="name">Name of the results.</param>
				/// <param name="color">Colour of the graph.</param>
				/// <param name="xLabel">Unit of the x axis.</param>
				/// <param name="yLabel">Label of the values.</param>
				public GISTDiagramCalculator(bool bCanDoRangeSelection, bool bHistogram, string name, Color color, string xLabel, string yLabel)
				{
						m_bHistogram = bHistogram;
						m_Color = color;
						m_XLabel = xLabel;
						m_YLabel = yLabel;

						m_ResultsCollection = new QuantificationResultsCollection();

						m_ChartEntries = new ChartSubjectEntries("ROISpectrometerChart");

						// Auto scaling is off on both axes; the x range is set explicitly from
						// m_dXmin and m_dXmax in the update handler.
						m_ChartEntries.YAutoScalingTypeEntry.Value = ChartControl.EAutoScalingType.eNone;
						m_ChartEntries.XAutoScalingTypeEntry.Value = ChartControl.EAutoScalingType.eNone;
						m_ChartEntries.CanDoRangeMarkerEntry.Set(false);
						// The histogram's selected ranges drive CalculateValuesInRange; the diagram's are
						// read by its module.
						m_ChartEntries.CanDoRangeSelectionEntry.Set(bCanDoRangeSelection);
						m_ChartEntries.AutomaticDataFitEntry.Set(true);
						ArrayList input1 = new ArrayList();
						input1.Add("Spectra");
						// This first results set, with its "Spectra" input, supplies the spectrum
						// object passed to m_Chart.Init.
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

						// Of these registrations, only the GIST step, the selected element, the
						// averaging, the bin size and the range selection are checked in the
						// handler.
						m_Observer = SubjectManager.CreateObserver("GIST_Logic_Observer");
						m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);
						m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep);
						m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);
						m_Observer.Register(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID);
						m_Observer.Register(ViewerControlMultiple.SubjectNode.Instance.CurrentImageFrameIndex);
						m_Observer.Register(GISTSubjectNode.Instance.EventsPerFrameAverage);
						m_Observer.Register(GISTSubjectNode.Instance.ParticleIntensityBinsize);
						m_Observer.Register(m_ChartEntries.ChartRangeSelection);

						QuantifySourceData SD = QuanificationLogic.Instance.SourceData;

						m_Diagram = new ArrayList();
						m_Histogram = new ArrayList();

						ArrayList input = new ArrayList();
						input.Add("ROIs");
						// m_Results is replaced by a "ROIs" results set. The lazily created graph
						// result is built from this set.
						m_Results = m_ResultsCollection.CreateQuantificationResults(input);
						m_Results.Name = name;
						m_ROIName = "Test";
						Hashtable sel2 = new Hashtable();
						sel2.Add("ROIs", m_ROIName);

						// The first draw happens here. For the histogram, passing null ranges
						// copies the just-published totals into the range values.
						if (m_bHistogram)
						{
								UpdateHistogramGraph();
								CalculateValuesInRange(null);
						}
						else
						{
								UpdateDiagramGraph();
						}
				}

				/// <summary>
				/// SubjectManager.Update runs before the results are released. m_GraphResult is
				/// nulled so that a later draw would create a new one.
				/// </summary>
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
				/// Full recalculation happens when the selected element changes while the scan is
				/// idle, or when the GIST step changes, and in both cases only during the event
				/// list detection step. The other branches redraw for a single setting without
				/// touching the chart's x range.
				/// </summary>
				private void m_Observer_UpdateEvent(object source, EventArgs e)
				{
						bool bSelectedSeq = m_Observer.HasEntryChanged(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID);
						bool bIdle = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value == (int)BRABETIX.EScanState.eScanIdle;

						bool bGISTStep4Update = m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep);
						if ((bIdle && bSelectedSeq == true) || bGISTStep4Update == true)
						{
								if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value == (int)BRABETIX.EGIST_Step.GISTEventListDetection)
								{
										GIST_Logic.Instance.RefreshDataFromContainer();
										UpdateGraph();
										// Set after UpdateGraph because CalculateDiagram and
										// CalculateHistogram update m_dXmin and m_dXmax.
										m_ChartDims.GlobalXMax = m_ChartDims.ViewXMax = m_dXmax;
										m_ChartDims.GlobalXMin = m_ChartDims.ViewXMin = m_dXmin;
										m_ChartEntries.GlobalChartDimensionEntry.Value = m_ChartDims;
								}
						}

						// A change of the averaging count only regroups the diagram; it does not
						// reload the data.
						if (!m_bHistogram && m_Observer.HasEntryChanged(GISTSubjectNode.Instance.EventsPerFrameAverage))
						{
								UpdateDiagramGraph();
						}

						// Range selections affect only the published in-range statistics, not the
						// histogram graph.
						if (m_bHistogram && m_Observer.HasEntryChanged(m_ChartEntries.ChartRangeSelection))
						{
								ArrayList ranges = m_ChartEntries.ChartRangeSelection.Get();
								CalculateValuesInRange(ranges);
						}

						if (m_bHistogram && m_Observer.HasEntryChanged(GISTSubjectNode.Instance.ParticleIntensityBinsize))
						{
								UpdateHistogramGraph();
						}
				}

				/// <summary>
				/// Draws the graph of the chosen kind.
				/// </summary>
				private void UpdateGraph()
				{
						if (m_bHistogram)
						{
								UpdateHistogramGraph();
						}
						else
						{
								UpdateDiagramGraph();
						}
				}

				private void UpdateDiagramGraph()
				{
						m_Results.SetMaximalPossibleValue("GIST", 0);

						Hashtable sel2 = new Hashtable();
						sel2.Add("ROIs", m_ROIName);
						// The graph result is created once with the ROI selection and colour; it
						// is not recreated on later calls.
						if (m_GraphResult == null)
						{
								m_GraphResult = m_Results.CreateResultObject(sel2, "GIST");
								m_GraphResult.SetSelectorColor("ROIs", m_Color);
						}

						Axis axis = new Axis();
						Graph graph = new Graph(axis);
						graph.Label = m_YLabel;
						graph.Unit = m_XLabel;

						CalculateDiagram();
						// Each point's X is appended to the axis, and i ties the value to that
						// axis entry, so a value's axis index equals its position in m_Diagram.
						uint i = 0;
						foreach (PointF pt in m_Diagram)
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
				/// Groups consecutive frames in blocks of EventsPerFrameAverage and averages X and
				/// Y within each block. With averaging 2 and points (0,4), (1,6), (2,8): the first
				/// two are summed, the third emits (0.5,5) and starts a new group, and the end
				/// emits (2,8). With averaging 1, every frame becomes its own point.
				/// </summary>
				protected void CalculateDiagram()
				{
						m_Diagram.Clear();
						if (GIST_Logic.Instance.EventsPerFrame.Count > 0)
						{

								int iAveragingFrames = 0;
								double dCurrentXAverage = 0;
								double dCurrentYAverage = 0;

								int dOption = GISTSubjectNode.Instance.EventsPerFrameAverage.Value;

								for (int i = 0; i < GIST_Logic.Instance.EventsPerFrame.Count; i++)
								{
										PointF pt = (PointF)GIST_Logic.Instance.EventsPerFrame[i];
										// A group is still filling while it holds fewer frames
										// than the averaging count. Otherwise the full group is
										// emitted and the current point starts the next group.
										if (dOption > iAveragingFrames)
										{
												dCurrentXAverage += pt.X;
												dCurrentYAverage += pt.Y;
												iAveragingFrames++;
										}
										else
										{
												m_Diagram.Add(new PointF((float)(dCurrentXAverage / iAveragingFrames), (float)(dCurrentYAverage / iAveragingFrames)));
												iAveragingFrames = 1;
												dCurrentXAverage = pt.X;
												dCurrentYAverage = pt.Y;
										}
										// The range is taken from the first and last points in
										// list order, not from a minimum or maximum search.
										if (i == 0)
										{
												m_dXmin = pt.X;
										}
										if (i == GIST_Logic.Instance.EventsPerFrame.Count - 1)
										{
												m_dXmax = pt.X;
										}
								}
								// The last group is emitted here even when it holds fewer frames
								// than the averaging count.
								m_Diagram.Add(new PointF((float)(dCurrentXAverage / iAveragingFrames), (float)(dCurrentYAverage / iAveragingFrames)));
						}
				}
		}
}
