using System;
using System.Collections;
using System.IO;
using ImageProcessing;
using System.Globalization;
using System.Diagnostics;
using ResourceManager = System.Resources.ResourceManager;
using System.Windows.Forms;
using SoftwarePatterns;
using CommonDataStructures;
using PeldaRa;
using ResLibrary;

namespace Quantification
{
	/// <summary>
	/// Writes quantification results as separator-delimited text that spreadsheets can open.
	/// Numbers are formatted with m_culture, and every cell ends with m_fieldSeperator, so each
	/// line ends with one trailing separator.
	/// </summary>
	public class ExportExcel
	{
// Fields 
		// Separator of fields
		private string m_fieldSeperator;

		// Culture used for number formatting
		private CultureInfo m_culture = new CultureInfo(CultureInfo.CurrentCulture.Name, true);

#region Methods
		/// <summary>
		/// The field separator is chosen as the opposite of the decimal separator so that numbers
		/// never contain it. For example, de-DE gives 1,5;2,25 and en-US gives 1.5,2.25.
		/// </summary>
		public ExportExcel(bool bCVSExportInENEncoding) 
		{
			if (bCVSExportInENEncoding)
			{
				// With useUserOverride set to false, the user's regional overrides cannot change
				// the en-US number format.
				m_culture = new CultureInfo("en-US", false);
			}

			//set seperator, since for de,fr etc ncdnfrdt decimal seperator is , (ms)
			//for excel to parse right you need ; as seperator (AST)

			// Get inversed seperator from current locale, this allow language independent exchange of files (AS)
			if (m_culture.NumberFormat.NumberDecimalSeparator == ",")
				m_fieldSeperator = ";";
			else
				m_fieldSeperator = ",";

			// Numeric dataformat are not group seperated (AS, 25.11.2004)
			// don't interfere with decimal separation
			m_culture.NumberFormat.NumberGroupSeparator = "";
		}

		/**
		 * Exports all tables (e.g. Motion Result Table) 
		 */
		public void ExportTables(ArrayList results, string filename)
		{
			// File.CreateText overwrites an existing file and writes UTF-8 text.
			using (StreamWriter writer = File.CreateText(filename))
			{
				// childs maps each tableID to its TableInfo, so tables with the same selector path
				// are merged into one output column. tableInfos keeps first-seen order, and that
				// order is the column order.
				Hashtable childs = new Hashtable();
				ArrayList tableInfos = new ArrayList();

				// selectors of the first table result
				Hashtable localSelector = null;

				// merges the row names of all tables
				TableMergeEvaluator tableMerge = new TableMergeEvaluator();
				ArrayList tableList = new ArrayList();

				bool newTable = true;
				// Items that are not ITable are skipped. An item that is not a ResultObject makes
				// the foreach cast throw.
				foreach (ResultObject results_Item in results)
				{
					ResultObject result = results_Item;

					ITable table = result.Object as ITable;

					// Table?
					if (table != null)
					{
						// get selectors
						if (localSelector == null)
							localSelector = result.SelectorMap;

						// create tableID
						string tableID = "";
						// Within this loop, newTable only marks whether the next part is the first
						// one, so that "/" is placed between parts.
						newTable = true;
						// Only the selector keys of the first table are used. Selectors that
						// appear only in later results never reach the ID. For example, ROIs
						// "seq\roi1" and Channels "Ch1" give "roi1/Ch1"; the part order follows
						// the enumeration order of the Hashtable.
						foreach (string str in localSelector.Keys)
						{
							// Is the local result id including the current selector?
							if (result.SelectorMap.Contains(str))
							{
								if (!newTable)
									tableID += "/";
								newTable = false;

								string selText = (string)result.SelectorMap[str];

								//substring roi name since unique already
								if (str.Equals("ROIs"))
									selText = CleanRoiName(selText);

								//add to tableID
								tableID += selText;
							}

						}

						//generate TableInfo
						// ignore entries wiht empty tableIDs
						if (tableID != "")
						{
							TableInfo tableInfo = null;
							//get corresponding TableInfo
							if (childs.Contains(tableID))
							{
								tableInfo = (TableInfo)childs[tableID];
							}
							else
							{
								tableInfo = new TableInfo();
								tableInfo.ID = tableID; //for internal look-up, since child names can merge to same Name
								tableInfo.Name = tableID; //for user outpu
								childs.Add(tableID, tableInfo);
								tableInfos.Add(tableInfo);
							}

							// tableList gets every table in input order so the merge evaluator
							// sees the same sequence as the TableInfos.
							tableInfo.SubTables.Add(table);
							tableList.Add(table);

						}

					}

				} // foreach

				// Get Merged Names
				tableMerge.Analyse(tableList);
				ArrayList nameList = tableMerge.NameList;

				//Merge Table Infos
				ArrayList columnList = new ArrayList();
				foreach (TableInfo tableInfo in tableInfos)
				{
					// Each TableInfo becomes one column of entries, read by row index against
					// nameList below.
					ArrayList column = tableInfo.MergeTables();
					columnList.Add(column);
				}

				//finally write out to csv
				//output header
				writer.Write(m_fieldSeperator);
				foreach (TableInfo tableInfo in tableInfos)
				{
					writer.Write("{0}{1}", tableInfo.Name, m_fieldSeperator);
				}
				writer.WriteLine();

				newTable = true;
				//write out
				for (int indx = 0; indx < nameList.Count; indx++)
				{
					foreach (ArrayList column in columnList)
					{
						if (indx < column.Count)
						{
							// The row name is written just before the first column that has a
							// value in this row, so a row where no column reaches indx comes out
							// empty.
							ITableEntry entry = (ITableEntry)column[indx];

							//newTable output the row name
							if (newTable)
							{
								string name = (string)nameList[indx];
								writer.Write("{0}{1}", name, m_fieldSeperator);
							}

							//write table data
							writer.Write("{0}{1}", entry.ValueAsString, m_fieldSeperator);

							newTable = false;
						}
					}
					// Reset so the next row starts with its row name again.
					newTable = true;
					writer.WriteLine();
				}
			}
		}



		/**
		 * Exports graph results sorted by channels, ROIs or all in one matrix
		 */
		public void Export(ArrayList graphs, EQuantifyDisplaySort sortMethod, EQuantifyIntensityToolType currentTool, string filename) 
		{
			using (StreamWriter writer = File.CreateText(filename)) 
			{
				ChartSubjectEntries cse = QuanificationLogic.Instance.QuantifyEntries.StackProfileEntries;
				// Each tool reads its ROI and channel counts from the entries chosen here. The
				// assert fires only in debug builds; otherwise the stack profile entries set above
				// are kept.
				switch (currentTool) 
				{
					case EQuantifyIntensityToolType.eHistogram:
						cse = QuanificationLogic.Instance.QuantifyEntries.HistogramEntries;
						break;
					case EQuantifyIntensityToolType.eLineProfile:
						cse = QuanificationLogic.Instance.QuantifyEntries.LineProfileEntries;
						break;
					case EQuantifyIntensityToolType.eStackProfile:
						cse = QuanificationLogic.Instance.QuantifyEntries.StackProfileEntries;
						break;
					default:
						System.Diagnostics.Debug.Assert(false, "Something go wrong!");
						break;
				}
				// Get() must return an ArrayList, otherwise the cast throws. The counts are the
				// numbers of selected ROIs and channels.
				int roiCount = ((ArrayList)(cse.ROISelection as ISubjectEntryReadOnly).Get()).Count;
				int chanCount = ((ArrayList)(cse.ChannelSelection as ISubjectEntryReadOnly).Get()).Count;
				// A sort method not handled here leaves the file created but empty.
				switch (sortMethod) 
				{
					case EQuantifyDisplaySort.eChannnels:
						ExportGraphsByChannel(graphs, roiCount, currentTool, writer);
						break;
					case EQuantifyDisplaySort.eROIs:
						ExportGraphsByROI(graphs, chanCount, writer);
						break;
					case EQuantifyDisplaySort.eAll:
						ExportGraphsAllInOne(graphs, roiCount, chanCount, writer);
						break;
				}
			}
		}

		/**
		 * Returns the user readable ROI name
		 */
		private string CleanRoiName(string name)
		{
			// Returns the part after the first backslash, so "seq\roi1" gives "roi1" and "a\b\c"
			// gives "b". A name without a backslash makes index 1 throw, and the name is then
			// returned unchanged.
			string ret;
			try 
			{
				// ATTENTION: this discards the sequence string (AS)
				char[] slash = new char[]{'\\'};
				ret = name.Split(slash)[1];
			} 
			catch 
			{
				ret = name;
			}
			return ret;
		}
		/**
		 * Returns the name with all delimiter characters removed
		 * @param name  Like Group - xy - roi1
		 * @param delimeter like '-'
		 */
		private string GetTokenString(string name, string strDelemiter)
		{
			// Removes every character of strDelemiter from name, but not the spaces around them.
			// For example, "Group - xy - roi1" with "-" gives "Group  xy  roi1".
			string strToken = string.Empty;			
			char[] arrToken = strDelemiter.ToCharArray();

			string[] arrString = name.Split(arrToken);
			foreach (string s in arrString)
			{
				strToken += s;
			}
			return strToken;
		}

		/**
		 * Exports the graphs sorted by ROI
		 */
		private void ExportGraphsByROI(ArrayList results, int chanCount, StreamWriter writer) 
		{

			// Row count is the axis length of the first graph. An empty list throws here.
			ResultObject result = results[0] as ResultObject;			
			if (result != null) 
			{
				uint size = ((IGraph)result.Object).Axis.Count;
 
				for (int roi = 0; roi < chanCount; roi++) 
				{
					// This is true only for the first header cell, which leaves an empty cell
					// above the axis column.
					if (roi % chanCount == 0) 
					{
						writer.Write(m_fieldSeperator); // For Columns label
					}
					result = results[roi] as ResultObject;
					writer.Write("{1} {0}{2}", result.SelectorMap["Channels"], CleanRoiName(result.SelectorMap["ROIs"].ToString()), m_fieldSeperator);
				}
				writer.WriteLine();
 
				// writes datastructures to file
				for (uint s = 0; s < size; s++) 
				{
					bool first = true;
					for (int z = 0; z < results.Count; z++) 
					{
						IGraph graph =  (results[z] as ResultObject).Object as IGraph;
						if (graph != null) 
						{
 
							PhysicalGraphValue val = graph.GetPhysValAt(s);
							// Only the first graph in each row writes the axis value; the others
							// add just their value, so all columns share that one axis.
							if (first) 
							{
								writer.Write("{0}{2}{1}{2}", val.AxisValue.ToString(m_culture.NumberFormat), val.Value.ToString(m_culture.NumberFormat), m_fieldSeperator);
								first = false;
							}
							else 
							{
								writer.Write("{0}{1}", val.Value.ToString(m_culture.NumberFormat), m_fieldSeperator);
							}
						}
					}
					writer.WriteLine();
				}
					
			}
		}

		/**
		 * Exports the graphs sorted by channel
		 */
		private void ExportGraphsByChannel(ArrayList results, int roiCount, EQuantifyIntensityToolType tool,  StreamWriter writer) 
		{
			uint row = 0;
			bool go = false;
			int size = results.Count;
			// Column i of the output is results[i]. Entries that are not graphs become null here.
			IGraph[] columns = new IGraph[size];

			// Write Column name
			writer.Write(m_fieldSeperator); // For Rows label
			for (int i = 0; i < size; i++) 
			{
				ResultObject result = results[i] as ResultObject; 
				columns[i] = (results[i] as ResultObject).Object as IGraph;

				switch ( tool )
				{
					case EQuantifyIntensityToolType.eHistogram:
						if (result.SelectorMap["ROIs"] != null && result.SelectorMap["Channels"] != null) 
						{
							writer.Write("{0} {1}{2}", result.SelectorMap["Channels"], CleanRoiName(result.SelectorMap["ROIs"].ToString()), m_fieldSeperator);
						}
						break;

					case EQuantifyIntensityToolType.eLineProfile:
					case EQuantifyIntensityToolType.eStackProfile:
						if (result.SelectorMap["ROIs"] != null && result.SelectorMap["Channels"] != null) 
						{
							// Profiles take two header cells per graph, one for the axis column
							// and one for the value column, matching the two cells written per
							// data row.
							writer.Write("{0} {1}{2}{2}", result.SelectorMap["Channels"], CleanRoiName(result.SelectorMap["ROIs"].ToString()), m_fieldSeperator);
						}
						break;
					default:
						throw new System.NotImplementedException("Unrecognized Quantification tool type");
				}
			}
			writer.WriteLine();

			// Write Datastructures by Column
			do 
			{
				// The loop keeps going while at least one profile still had a value at this row.
				// An empty results list writes a single empty line and stops.
				go = false;
				for (int index = 0; index < size; index++)
				{
					switch ( tool )
					{
						case EQuantifyIntensityToolType.eHistogram:
						if (row >= columns[index].Count)
						{
							writer.Write(index == 0 ? m_fieldSeperator + m_fieldSeperator : m_fieldSeperator);
						}
						else if (index == 0) 
						{
							// Histogram rows take the axis from the first graph only; the other
							// graphs add just their value.
							PhysicalGraphValue val = columns[index].GetPhysValAt(row);
							writer.Write("{0}{2}{1}{2}", val.AxisValue.ToString(m_culture.NumberFormat), val.Value.ToString(m_culture.NumberFormat), m_fieldSeperator);
							go = true;
						} 
						else 
						{
							PhysicalGraphValue val = columns[index].GetPhysValAt(row);
							writer.Write("{0}{2}", val.Value.ToString(m_culture.NumberFormat), m_fieldSeperator);
							go = true;
						}
						break;

						case EQuantifyIntensityToolType.eLineProfile:
						case EQuantifyIntensityToolType.eStackProfile:
						if (row < columns[index].Count) 
						{
							PhysicalGraphValue val = columns[index].GetPhysValAt(row);							
							writer.Write("{0}{2}{1}{2}", val.AxisValue.ToString(m_culture.NumberFormat), val.Value.ToString(m_culture.NumberFormat), m_fieldSeperator);
							go = true;
						} 
						else 
						{
							// Two empty cells stand in for the axis and value of a profile that
							// has ended, so later columns stay aligned.
							writer.Write("{0}{0}", m_fieldSeperator);
						}
						break;

						default:
							throw new System.NotImplementedException("Unrecognised Quantification tool type");
					}
						
				}
				// A row is written even when nothing was found, so the output ends with one
				// separator-only line.
				row++;
				writer.WriteLine();
			} while (go);
		}

		/**
		 * Exports all graphs in one matrix with ROIs and channels as columns
		 */
		private void ExportGraphsAllInOne(ArrayList results, int roiCount, int chanCount,  StreamWriter writer) 
		{
			// Any exception, including a division by zero when chanCount is 0, is passed on to the
			// caller like in the other export paths, and leaves a partially written file.
			try 
			{
				uint size = 0;
				int totalGraphs = results.Count;
				IGraph[] columns = new IGraph[totalGraphs];

				// Write Column name
				for (int y = 0; y < totalGraphs; y++) 
				{
					ResultObject result = results[y] as ResultObject;
					if (result != null) 
					{
						// Results are expected in ROI-major order, with chanCount channels per
						// ROI. An empty cell starts each ROI group and sits above its axis column.
						if (y % chanCount == 0) 
						{
							writer.Write(m_fieldSeperator);
						}
						writer.Write("{0} {1}{2}", 
							CleanRoiName(result.SelectorMap["ROIs"].ToString()), 
							result.SelectorMap["Channels"],
							m_fieldSeperator);
						columns[y] = result.Object as IGraph;
						// size is the longest graph, so shorter graphs get empty cells.
						if (size < columns[y].Count) 
							size = columns[y].Count;
					}
				}
				writer.WriteLine();
 
				for (uint z = 0; z < size; z++) 
				{
					for (uint row = 0; row < roiCount; row++) 
					{
						// This is the first graph of the ROI group. For example, with 3 channels
						// the ROI in row 1 uses graphs 3, 4 and 5, and graph 3 supplies its axis
						// column.
						long indx = row * chanCount;
						if (z < columns[indx].Count) 
						{
							PhysicalGraphValue val = columns[indx].GetPhysValAt(z);
							writer.Write("{0}{1}", val.AxisValue.ToString(m_culture.NumberFormat), m_fieldSeperator);
						} 
						else 
						{
							writer.Write(m_fieldSeperator);
						}
 
						for (int chan = 0; chan < chanCount; chan++) 
						{
							if (z < columns[indx + chan].Count) 
							{
								PhysicalGraphValue val = columns[indx + chan].GetPhysValAt(z);
								writer.Write("{0}{1}", val.Value.ToString(m_culture.NumberFormat), m_fieldSeperator);
							} 
							else 
							{
								writer.Write(m_fieldSeperator);
							}
						}
					}
					writer.WriteLine();
				}
			} 
			catch (System.Exception) 
			{
				throw;
			}
		}



#endregion

	}
}
