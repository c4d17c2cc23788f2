/*
 * Builds the photon-count histogram from GIST_Logic's sorted photon counts and draws it the same
 * way as the diagram. It publishes the total event count and the mean photon count to
 * GISTSubjectNode. CalculateValuesInRange then publishes the count and mean for the selected chart
 * ranges, or it copies the totals when no range is selected.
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
		/// The histogram of GISTDiagramCalculator: builds the photon-count histogram for the GIST
		/// workflow and publishes the total and in-range event counts and photon means to
		/// GISTSubjectNode.
		/// </summary>
		public partial class GISTDiagramCalculator
		{
				/// <summary>
				/// Each point is (upper bin border, number of values below that border and at or
				/// above the previous border).
				/// </summary>
				private ArrayList m_Histogram;

				/// <summary>
				/// When CalculateHistogram leaves m_Histogram empty, the graph is replaced by one
				/// with no points.
				/// </summary>
				private void UpdateHistogramGraph()
				{
						m_Results.SetMaximalPossibleValue("GIST", 0);

						Hashtable sel2 = new Hashtable();
						sel2.Add("ROIs", m_ROIName);
						if (m_GraphResult == null)
						{
								m_GraphResult = m_Results.CreateResultObject(sel2, "GIST");
								m_GraphResult.SetSelectorColor("ROIs", m_Color);
						}

						Axis axis = new Axis();
						Graph graph = new Graph(axis);
						graph.Label = m_YLabel;
						graph.Unit = m_XLabel;
						CalculateHistogram();
						uint i = 0;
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
				/// Needs a non-empty column and a positive bin size. Otherwise it only empties
				/// m_Histogram, and the published totals and m_dXmin and m_dXmax keep their earlier
				/// values.
				/// </summary>
				protected void CalculateHistogram()
				{
						double binSize = GISTSubjectNode.Instance.ParticleIntensityBinsize.Value;
						m_Histogram.Clear();
						if (GIST_Logic.Instance.SortedPhotonCountColumn.Count > 0 && binSize > 0)
						{
								// The first element is treated as the minimum, so the values must
								// be ascending for each bin to count only its own range. A
								// negative minimum moves the starting border down to it.
								double borderIndex = 0;
								if ((double)GIST_Logic.Instance.SortedPhotonCountColumn[0] < 0)
								{
										borderIndex = (double)GIST_Logic.Instance.SortedPhotonCountColumn[0];
								}
								// Adding each value times 1/count gives the mean; for values 3, 12
								// and 15 this is 10.
								double addIndex = 1.0 / GIST_Logic.Instance.SortedPhotonCountColumn.Count;
								double totalIntensityFromZero = 0;
								// dXMin stays at the starting border, and dXMax becomes the final
								// border after the loop.
								double dXMax = borderIndex;
								double dXMin = borderIndex;

								int eventIndex = 0;
								int sortedEventIndex = 0;
								// A value is counted into the bin whose upper border is still
								// above it; otherwise the finished bin is emitted and the border
								// moves up by binSize. Because binSize > 0, the border always
								// catches up and the loop ends. With binSize 10 and values 3, 12,
								// 15, the emitted points are (0,0), (10,1) and (20,2).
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
												PointF counter = new PointF((float)borderIndex, (float)eventIndex);
												m_Histogram.Add(counter);
												borderIndex += binSize;
												eventIndex = 0;
										}
								}

								// The last bin is still open when the loop ends, so emit it here.
								m_Histogram.Add(new PointF((float)borderIndex, (float)eventIndex));

								dXMax = borderIndex;

								// These totals are what CalculateValuesInRange copies when no
								// range is selected.
								GISTSubjectNode.Instance.TotalEventCount.Set(GIST_Logic.Instance.SortedPhotonCountColumn.Count);
								GISTSubjectNode.Instance.PhotonAverageInTotal.Set(totalIntensityFromZero);

								m_dXmax = dXMax;
								m_dXmin = dXMin;
						}
				}

				public void CalculateValuesInRange(ArrayList aRanges)
				{
						// With an empty column nothing is published, so earlier range values
						// remain.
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
														// Ranges are half-open. A value that lies in two
														// overlapping ranges is counted and summed twice.
														if (dCheckValue >= pair.val1 && dCheckValue < pair.val2)
														{
																totalIntensityFromZero += dCheckValue;
																eventIndex++;
														}
												}
										}

										// Plain mean of the in-range values: with ranges [0,10)
										// and [20,30) and values 3, 12 and 25, the count is 2 and
										// the mean is 14. No match gives 0.
										if (eventIndex > 0)
										{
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
										// This relies on CalculateHistogram having already
										// published the totals, which is why the constructor draws
										// the histogram before calling this method.
										int iRangeEventCount = GISTSubjectNode.Instance.TotalEventCount.Get();
										double dRangePhotonAverage = (double)GISTSubjectNode.Instance.PhotonAverageInTotal.Get();
										GISTSubjectNode.Instance.RangeEventCount.Set(iRangeEventCount);
										GISTSubjectNode.Instance.PhotonAverageInRange.Set(dRangePhotonAverage);
								}
						}
				}
		}
}
