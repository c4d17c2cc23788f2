using System;
using System.Collections;
using System.IO;
using ImageProcessing;
using System.Globalization;
using ResourceManager = System.Resources.ResourceManager;
using System.Windows.Forms;
using SoftwarePatterns;
using CommonDataStructures;
using PeldaRa;
using ResLibrary;

namespace Quantification
{
	/// <summary>
	///  The new class for cvs export
	/// </summary>
	public class ExportExcel2
	{
		// Separator of fields
		private string m_fieldSeperator;

		// Culture used for number formatting
		private CultureInfo m_culture = new CultureInfo(CultureInfo.CurrentCulture.Name, true);

		/// <summary>
		/// Same rule as ExportExcel: en-US on request, and a separator opposite the decimal
		/// separator with no group separator, so numbers never contain the field separator.
		/// </summary>
		public ExportExcel2(bool bCVSExportInENEncoding) 
		{
			if (bCVSExportInENEncoding)
			{
				m_culture = new CultureInfo("en-US", false);
			}

			//set seperator, since for de,fr etc ncdnfrdt decimal seperator is , (ms)
			if (m_culture.NumberFormat.NumberDecimalSeparator == ",")
				m_fieldSeperator = ";";
			else
				m_fieldSeperator = ",";

			// Numeric dataformat are not group seperated (AS, 25.11.2004)
			// don't interfere with decimal separation
			m_culture.NumberFormat.NumberGroupSeparator = "";
		}


		///<summary>
		/// This function export any axis based objects in a way that the can be read
		/// by maximum number of programs. It creates a file with fields separated by
		/// ',' or ';' and every object begins with a new data column
		/// </summary>
		/// <param name="graphs">Stores the results</param>
		/// <param name="Head">The head of the output file</param>
		/// <param name="DoNotShowSelector">One selector to be excluded</param>
		/// <param name="filename">Name of the output file</param>
		/// <param name="bNormalize">To be normalized?</param>
		public void Export(ArrayList graphs, string Head, string DoNotShowSelector, string filename, bool bNormalize) 
		{
			// Graphs count as sharing an axis when they use the same axis object, or when count,
			// min and max all match. Empty graphs take no part in this check.
			bool bAllEqualAxis = true; // Is all Axis Index equal (same table) 
			ArrayList realGraphs = new ArrayList();
			IAxis axis = null;
			uint maxEntryCount = 0;
			uint minAxisIndex = 0;
			uint maxAxisIndex = 0;

			// Collect real Graphs and detect bAllEqualAxis (TT)
			foreach (ResultObject obj in graphs)
			{
				if (obj.Object is IGraph)
				{
					realGraphs.Add(obj);
					IGraph graph = (IGraph)obj.Object;

					// pointer ok, since graphs use same image axis object (AST)
					if (graph.Count != 0)
					{
						// AxisIndex of the first and last entries bound this graph's range of axis
						// positions.
						uint minIndex = graph[0].AxisIndex;
						uint maxIndex = graph[graph.Count - 1].AxisIndex;
					
						if (axis != null)
						{
							bool bAxisIsEqual = true;
							if (axis != graph.Axis)
							{
								bAxisIsEqual &= (axis.Count == graph.Axis.Count);
								bAxisIsEqual &= (axis.Min == graph.Axis.Min);
								bAxisIsEqual &= (axis.Max == graph.Axis.Max);
							}

							bAllEqualAxis &= bAxisIsEqual;
						}
						else
						{
							minAxisIndex = minIndex;
							maxAxisIndex = maxIndex;
							maxEntryCount = graph.Count;
						}

						axis = graph.Axis;
						minAxisIndex = Math.Min(minAxisIndex, minIndex);
						maxAxisIndex = Math.Max(maxAxisIndex, maxIndex);
						maxEntryCount = Math.Max(maxEntryCount, graph.Count);
					}
				}
			}
			if (realGraphs.Count == 0)
				return;

			// all axes equal: output the whole axis index range
			if (bAllEqualAxis && axis != null)
			{
				// With a shared axis, one row is written per axis index in the covered range. For
				// example, indices 5 to 14 give 10 rows even if some graph has fewer entries.
				maxEntryCount = maxAxisIndex - minAxisIndex + 1;
			}

			using (StreamWriter writer = File.CreateText(filename)) 
			{
				// The Head line is written before the column header line.
				writer.WriteLine(Head);
				Hashtable localSeletors = null;
				bool first = true;

				double axisScale   = 1.0;
				double resultScale = 1.0;

				foreach (ResultObject obj in realGraphs)
				{
					IGraph graph = (IGraph)obj.Object;
 
					// Write Selector Map
					if (first)
					{
						localSeletors = obj.SelectorMap;
					}
					else
					{
						writer.Write(m_fieldSeperator);
					}

					// With a shared axis, the axis column appears once, at the start; otherwise
					// every graph gets its own axis column.
					if (first || (!bAllEqualAxis))
					{
						// put axis to beginning
						if ((graph.Axis.Unit == "m") && graph.Axis[graph.Axis.Count-1] < 1e-6)
						{
							writer.Write("Axis [nm]" + m_fieldSeperator);
							axisScale = 1E9;
						}
						else
						{
							writer.Write("Axis [" + graph.Axis.Unit + "]" + m_fieldSeperator);

						}
					}

					// write indentfier for CalcResult
					string resultType = "";
					// The column label joins this graph's selector values in the key order of the
					// first graph, skipping DoNotShowSelector. Only the text after the last
					// backslash is kept, for example "seq\roi1" gives "roi1".
					foreach (string selectorText in localSeletors.Keys)
					{
						if (selectorText.CompareTo(DoNotShowSelector) != 0)
						{
							// Is the local result id including the current selector?
							if (obj.SelectorMap.Contains(selectorText)) 
							{
								string value = (string) obj.SelectorMap[selectorText];
								if (resultType.Length > 0)
									resultType += "/";

								char[] slash = new char[]{'\\'};
								string[] substr = value.Split(slash);
								value = substr[substr.Length - 1];
								resultType += value;
							}
						}	
					}

					writer.Write(resultType + " [" + graph.Unit + "]");

					first = false;
				}
				writer.WriteLine();

				if (bNormalize)
				{
					// Values are divided by the largest value of all graphs; for example, with a
					// maximum of 200 a value of 50 becomes 0.25. A maximum of 0 leaves the values
					// unscaled.
					double factor = GetNormalizeFactor(realGraphs);
					if (factor != 0.0)
						resultScale = factor;
				}


				for (int currentIndex = 0; currentIndex < maxEntryCount; currentIndex++)
				{
					first = true;
					foreach (ResultObject obj in realGraphs)
					{
						IGraph graph = (IGraph)obj.Object;

						if (!first)
						{
							writer.Write(m_fieldSeperator);
						}

						if (bAllEqualAxis)
						{
							uint axisIndex = (uint)(minAxisIndex + currentIndex);

							if (first)
							{
								writer.Write((axis[axisIndex] * axisScale).ToString(m_culture.NumberFormat) + m_fieldSeperator);
							}
							
							string tempText = "";

							// The search starts at the entry whose position equals the axis index,
							// limited to the last entry.
							long searchAxisIndex = axisIndex;
							if (searchAxisIndex >= graph.Count)
								searchAxisIndex = graph.Count - 1;

							// The first pass walks forward and the second walks backward. Each
							// pass stops once the distance to the wanted index grows or the end is
							// reached. Only an exact AxisIndex match yields a value; otherwise the
							// cell stays empty.
							for ( int selectorStage = 0; graph.Count > 0 && selectorStage < 2; selectorStage++ ) 
							{
								long distanceToFind = 0;
								long distanceToTest = 0;
								long step = 1;
								long stop = graph.Count - 1;
								if (selectorStage != 0)
								{
									step = -1;
									stop = 0;
								}

								long selectorIndex = searchAxisIndex;
								while (true)
								{
									distanceToTest = System.Math.Abs((long)graph[(uint)selectorIndex].AxisIndex - (long)axisIndex);
									if (distanceToTest == 0)
									{
										tempText = (graph[(uint)selectorIndex].Value / resultScale).ToString(m_culture.NumberFormat);
										break;
									}
									else if (distanceToFind == 0)
									{
										distanceToFind = distanceToTest;
									}
									else
									{
										if (distanceToFind < distanceToTest)
											break;

										distanceToFind = distanceToTest;
									}
	
									if (selectorIndex == stop)
										break;
									
									selectorIndex += step;
								}

								if (tempText.Length > 0)
								{
									break;
								}
							}
							writer.Write(tempText);
						}
						else 
						{
							// Without a shared axis, each graph writes its own axis and value
							// pair, and graphs that have ended write two empty cells.
							if (currentIndex < (int)graph.Count) 
							{
								PhysicalGraphValue val = graph.GetPhysValAt((uint)currentIndex);
								double graphAxisScale = ((graph.Axis.Unit == "m") && graph.Axis[graph.Axis.Count-1] < 1e-6) ? 1E9 : 1.0;
								writer.Write((val.AxisValue * graphAxisScale).ToString(m_culture.NumberFormat) + m_fieldSeperator + (val.Value / resultScale).ToString(m_culture.NumberFormat));
							}
							else
							{
								writer.Write(m_fieldSeperator);
							}
						}

						first = false;
					}
					writer.WriteLine();
				}
			}
		}

		/// <summary>
		/// Internal function to compute the scale factor
		/// </summary>
		/// <param name="realGraphs"></param>
		/// <returns></returns>
		private double GetNormalizeFactor (ArrayList realGraphs)
		{
			// Returns the largest value over all graphs. If no graph has entries it returns 1.0.
			double minElem = 1.0;
			double maxElem = 1.0;
			bool isFirst = true;
			foreach (ResultObject obj in realGraphs)
			{
				IGraph graph = (IGraph)obj.Object;
				for (uint i = 0; i < graph.Count; i++)
				{
					if (isFirst)
					{
						minElem = maxElem = graph[i].Value;
						isFirst = false;
					}
					else
					{
						minElem = Math.Min(minElem, graph[i].Value);
						maxElem = Math.Max(maxElem, graph[i].Value);
					}
				}
			}
			
			return maxElem;
		}
	}
}
