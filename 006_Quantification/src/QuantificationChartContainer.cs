/*
 * Builds a scrollable, vertically stacked set of chart controls for quantification results and
 * rebuilds them whenever the observed sorting, ROI, channel or calculator selection changes, or
 * any observed results change. The constructor creates a private subject holding a shared scroll
 * entry. CreateObserver registers on the selection and result entries and runs UpdateGraphs, which
 * then calls, in order, CreateScalingMap, CreateGraphs, CreateOtherCharts, CreateDisplayArea and
 * CoupleChartScrolling. Y-axis settings are copied from the charts into m_ScalingMap before a
 * rebuild and reapplied to charts by name afterwards. In coupled mode, charts publish their
 * horizontal position to the shared entry, and a second observer pushes it back to every chart.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using VelmeTro.GUI;
using VelmeTro.Drawing;
using VelmeTro.General;

using SoftwarePatterns;
using ChartControl;
using CommonDataStructures;


namespace Quantification
{
	
	public class QuantificationChartContainer : RALVONOScrollPanel
	{
		#region fields
		protected ChartSubjectEntries m_QEntries = null;
		/// <summary>
		/// Lives on m_Subject, which this container creates and disposes; coupled charts write
		/// their horizontal position into it.
		/// </summary>
		protected ITSubjectEntry<int> m_EntryCommonScrollPos = null;
		protected IObserver m_Observer;
		/// <summary>
		/// The main results, chosen by MainQuantResultID; the per-selection charts in m_ChartList
		/// draw from these.
		/// </summary>
		protected IQuantificationResults m_Results = null;
		/// <summary>
		/// Every non-main results set, keyed by ID; UpdateResultsMap rebuilds it and also uses it
		/// to decide which entries to register or unregister.
		/// </summary>
		protected Hashtable m_ResultsMap = new Hashtable();
		/// <summary>
		/// Charts for the non-main results, keyed by results ID; they are kept separate from
		/// m_ChartList.
		/// </summary>
		protected SortedList m_OtherResultsChartsMap = new SortedList();
		/// <summary>
		/// Lower bound for both chart height and chart width in CreateDisplayArea.
		/// </summary>
		protected int m_MinChartHeight = 200;
		/// <summary>
		/// ChartScalingParams keyed by chart name, which is the name of one selector possibility.
		/// </summary>
		protected Hashtable m_ScalingMap = new Hashtable();
		/// <summary>
		/// Inner panel holding every chart and the gallery; CreateDisplayArea sets its size, which
		/// gives the outer panel its scroll range.
		/// </summary>
		protected LMSBufferedPanel m_SizeableChartsLayouter = null;
		protected ArrayList m_ChartList = null;

		protected ISubject m_Subject = null;
		/// <summary>
		/// The Y range last read from the main results when scaling was recreated; OnUpdateObserver
		/// compares against it to detect a range change.
		/// </summary>
		private double m_CurYMax;
		private double m_CurYMin = 0;
		protected QuantificationResultsCollection m_ResultsCollection = null;
		protected QuantificationGalleryObserver m_PanelGallery = null;
		/// <summary>
		/// Coupled charts scroll horizontally together through m_EntryCommonScrollPos.
		/// </summary>
		protected bool m_bCoupleCharts = false;
		protected IObserver m_ScrollObserver = null;

		#endregion

		#region Constructor
		public QuantificationChartContainer(ChartSubjectEntries QEntries,QuantificationResultsCollection ResultsCollection) : base()
		{
			m_ResultsCollection = ResultsCollection;
			m_Subject = SubjectManager.CreateSubject("ChartCommonScroll");
			m_EntryCommonScrollPos = m_Subject.CreateEntry<int>("CommonScrollPos",0);
			m_QEntries = QEntries;
			// Must be set before CreateObserver runs, because that method registers
			// m_Results.SubjectEntry.
			m_Results = m_ResultsCollection.GetResults(m_ResultsCollection.MainQuantResultID);
			m_ChartList = new ArrayList();
			this.AutoScroll = true;
			m_SizeableChartsLayouter = new LMSBufferedPanel(); 
			// Stays empty until CreateDisplayArea sizes it from the charts.
			m_SizeableChartsLayouter.Size = new Size(0,0);
			m_SizeableChartsLayouter.Location = new Point(0,0);			
			
			// The gallery exists only for subjects whose name contains "Stack"; every later
			// gallery step checks it for null.
			if(QEntries.SubjectName.Contains("Stack"))
			{
				m_PanelGallery = new QuantificationGalleryObserver(QEntries,m_Results);
				m_PanelGallery.Name="Gallery";
				m_PanelGallery.BackColor = LMSColor.GrayWhite;
				m_PanelGallery.Visible = true;
				m_SizeableChartsLayouter.Controls.Add(m_PanelGallery);			
			}
			
			AddControl(m_SizeableChartsLayouter);

			CreateObserver();
			UpdateGraphs(false);
		}

		/// <summary>
		/// With CoupleCharts, scrolling one chart horizontally scrolls all others to the same
		/// position.
		/// </summary>
		public QuantificationChartContainer(ChartSubjectEntries QEntries,QuantificationResultsCollection ResultsCollection, bool CoupleCharts) : this(QEntries, ResultsCollection)
		{
			// Runs after the chained constructor has already built the charts, so
			// CoupleChartScrolling below is what hands the shared entry to those charts.
			m_bCoupleCharts = CoupleCharts;
			if (CoupleCharts)
			{
				m_ScrollObserver = SubjectManager.CreateObserver("QuantificationChartContainerScroll");
				m_ScrollObserver.UpdateEvent += new ObserverUpdateHandler(OnUpdateScrollObserver);
				m_ScrollObserver.Register(m_EntryCommonScrollPos);
				m_ScrollObserver.Update();
				CoupleChartScrolling();
			}
		}

		#endregion

		#region Observer
		/// <summary>
		/// One observer listens to every entry that can change which charts or graphs are shown;
		/// OnUpdateObserver handles all of them.
		/// </summary>
		private void CreateObserver()
		{
			m_Observer = SubjectManager.CreateObserver("QuantificationChartContainer");			
			m_Observer.UpdateEvent+=new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_QEntries.Sorting);
			m_Observer.Register(m_QEntries.ROISelection);
			m_Observer.Register(m_QEntries.ChannelSelection);
			m_Observer.Register(m_Results.SubjectEntry);
			m_Observer.Register(m_ResultsCollection.SubjectEntry);
			m_Observer.Register(m_QEntries.CalculatorSelection);
            m_Observer.Update();
            UpdateGraphs(false);
		}


		/// <summary>
		/// Diffs the current non-main results against the previous map, so each results entry stays
		/// registered exactly once. Example: old {A,B} and current {B,C} register C, unregister A
		/// and leave B untouched. The main results are skipped because CreateObserver registers
		/// them.
		/// </summary>
		private void UpdateResultsMap()
		{
			Hashtable OldMap = m_ResultsMap;
			m_ResultsMap = new Hashtable();
			ArrayList QuantResults = m_ResultsCollection.GetExistingQuantificationResults();
			foreach(IQuantificationResults Results in QuantResults)
			{
				if(Results.ID != m_ResultsCollection.MainQuantResultID)
				{
					if(OldMap.Contains(Results.ID))
					{
						OldMap.Remove(Results.ID);
					}
					else
					{
						m_Observer.Register(Results.SubjectEntry);
					}
					m_ResultsMap.Add(Results.ID,Results);
				}
			}
			foreach(QuantificationResults Results in OldMap.Values)
			{
				m_Observer.UnRegister(Results.SubjectEntry);
			}
		}

		protected override void Dispose( bool disposing )
		{
			// The observers are released first, then the subject that owns the shared scroll entry
			// they may be registered on.
			if (m_Observer != null)
			{
				m_Observer.Dispose();
			}
			if (m_ScrollObserver != null)
			{
				m_ScrollObserver.Dispose();
			}
			if (m_Subject != null)
			{
				m_Subject.Dispose();
			}

			base.Dispose( disposing );
		}


		/// <summary>
		/// A change in the main results' possible range discards all saved scaling and rebuilds
		/// with the new range, skipping SaveScaling so old axes are not written back over it.
		/// Example: a maximum going from 100 to 250 takes the RecreateScaling path. Any other
		/// change saves the user's current axes first, so SetScaling can restore them after the
		/// rebuild.
		/// </summary>
		protected void OnUpdateObserver(object sender,EventArgs e)
		{
			bool bUpdateGraphs = true;				
			if(m_Observer.HasEntryChanged(m_Results.SubjectEntry))
			{
				double dMax = m_Results.GetMaximalPossibleValue();
				double dMin = m_Results.GetMinimalPossibleValue();
				if(m_CurYMax != dMax || m_CurYMin != dMin)
				{
					RecreateScaling();					
					bUpdateGraphs = false;													
				}								
			}
			
			if(bUpdateGraphs)
			{
				SaveScaling();
				UpdateGraphs(false);
			}
		}
		#endregion

		#region Display
		/// <summary>
		/// Sorting decides which selection gets one chart per entry (outer) and which supplies the
		/// graphs inside each chart (inner). eChannnels gives one chart per channel holding ROIs,
		/// eROIs gives the reverse, and eAll gives a single chart. The scaling map is keyed by the
		/// outer selector's possibilities. CoupleChartScrolling runs last so that newly created
		/// charts also receive the entry.
		/// </summary>
		private void UpdateGraphs(bool bUpdateScaling)
		{
			//holt die selektierten ROIs und Kanäle im Sortierten Modus
			ArrayList OuterSelectionInfos = (ArrayList)m_QEntries.ROISelection.Get();
			ArrayList InnerSelectionInfos = (ArrayList)m_QEntries.ChannelSelection.Get();
			EQuantifyDisplaySort Sort = (EQuantifyDisplaySort)m_QEntries.Sorting.Get();
			switch(Sort)
			{
				case EQuantifyDisplaySort.eChannnels:					
					CreateScalingMap(InnerSelectionInfos,m_Results.GetSelectorPossibilities("Channels"),bUpdateScaling);
					CreateGraphs(InnerSelectionInfos,OuterSelectionInfos,false);			
					break;
				case EQuantifyDisplaySort.eROIs:
					CreateScalingMap(OuterSelectionInfos,m_Results.GetSelectorPossibilities("ROIs"),bUpdateScaling);
					CreateGraphs(OuterSelectionInfos,InnerSelectionInfos,false);			
					break;
				case EQuantifyDisplaySort.eAll:
					CreateScalingMap(OuterSelectionInfos,m_Results.GetSelectorPossibilities("ROIs"),bUpdateScaling);
					CreateGraphs(OuterSelectionInfos,InnerSelectionInfos,true);			
					break;
			}
			CreateOtherCharts();
			CreateDisplayArea();
			CoupleChartScrolling();
		}

		/// <summary>
		/// Lets the charts of a coupled container publish their scroll position.
		/// </summary>
		private void CoupleChartScrolling()
		{
			foreach (QuantificationSingleChartObserver chart in m_ChartList)
			{
				// Null leaves a chart uncoupled.
				chart.CommonScrollPos = m_bCoupleCharts ? m_EntryCommonScrollPos : null;
			}
		}

		/// <summary>
		/// Moves every chart to the common scroll position.
		/// </summary>
		private void OnUpdateScrollObserver(object sender, EventArgs e)
		{
			// The observer reacts only when the shared position changes; every chart, including
			// the one that set it, is moved to that value.
			if (m_ScrollObserver.HasEntryChanged(m_EntryCommonScrollPos))
			{
				foreach (QuantificationSingleChartObserver chart in m_ChartList)
				{
					chart.SetHScrollPos(m_EntryCommonScrollPos.Value);
				}
			}
		}

		private void RecreateScaling()
		{
			// With the map empty, UpdateGraphs(true) rebuilds every entry from the current result
			// range.
			m_ScalingMap.Clear();
			UpdateGraphs(true);
		}

		/// <summary>
		/// Keeps exactly one entry per possibility. A new entry gets the results' fixed Y range
		/// when the maximal possible value is nonzero and auto Y scaling otherwise. With
		/// bUpdateScaling, every entry is rebuilt and m_CurYMax/m_CurYMin are recorded. Existing
		/// entries are left as they are. Example: map {R1,R2} with possibilities {R2,R3} keeps R2,
		/// adds R3 and removes R1.
		/// </summary>
		private void CreateScalingMap(ArrayList ROIChanList, ArrayList Posibilities, bool bUpdateScaling)
		{
			ArrayList KeysToDelete = new ArrayList();
			if (bUpdateScaling)
			{				
				m_ScalingMap.Clear();
				foreach (string selectionName in Posibilities)
				{
					ChartScalingParams param = new ChartScalingParams();
					param.ymin = 0.0f;
					// A maximal possible value of 0 is treated as no known range, so the chart
					// scales Y automatically.
					if (m_Results.GetMaximalPossibleValue() != 0)
					{
						param.ymin = m_Results.GetMinimalPossibleValue();
						param.ymax = m_Results.GetMaximalPossibleValue();
						m_CurYMax = param.ymax;
						m_CurYMin = param.ymin;
						param.YAutoScalingType = EAutoScalingType.eNone;
					}
					else
					{
						param.YAutoScalingType = EAutoScalingType.eAuto_y;
					}
					m_ScalingMap.Add(selectionName, param);
				}
			}
						
			// Every current key starts as a candidate for deletion; the loop below strikes off
			// each key that is still a possibility.
			foreach (string key in m_ScalingMap.Keys)
			{
				KeysToDelete.Add(key);
			}

			//einfügen oder updaten
			foreach (string selectionName in Posibilities)
			{
				ChartScalingParams param = new ChartScalingParams();
				if (KeysToDelete.Contains(selectionName))
				{
					KeysToDelete.Remove(selectionName);
				}
				else
				{
					param.ymin = 0.0f;
					if (m_Results.GetMaximalPossibleValue() != 0)
					{
						param.ymax = m_Results.GetMaximalPossibleValue();
						param.ymin = m_Results.GetMinimalPossibleValue();
						param.YAutoScalingType = EAutoScalingType.eNone;
					}
					else
					{
						param.YAutoScalingType = EAutoScalingType.eAuto_y;
					}
					m_ScalingMap.Add(selectionName, param);

				}
			}

			//löschen
			foreach (string key in KeysToDelete)
			{
				m_ScalingMap.Remove(key);
			}
		}


		/// <summary>
		/// Copies one chart's current Y axis into its map entry; a chart whose name has no entry is
		/// ignored.
		/// </summary>
		protected void SaveScaling(QuantificationSingleChartObserver chart)
		{
			if(m_ScalingMap.Contains(chart.Name))
			{
				ChartScalingParams param = (ChartScalingParams)m_ScalingMap[chart.Name];
				param.ymin = chart.YAxisMin;
				param.ymax = chart.YAxisMax;
				param.YScalingType = chart.YScaling;
				// Only the Y auto scaling bit is kept; any other auto scaling bits the chart had are
				// dropped.
				if((chart.AutoScalingType & EAutoScalingType.eAuto_y) != EAutoScalingType.eNone)
				{
					param.YAutoScalingType = EAutoScalingType.eAuto_y;
				}
				else
				{
					param.YAutoScalingType = EAutoScalingType.eNone;
				}
			}
		}

		/// <summary>
		/// Same as the single-chart overload, applied to every main chart; the charts in
		/// m_OtherResultsChartsMap are not saved.
		/// </summary>
		protected void SaveScaling()
		{
			ChartScalingParams param;
			foreach (QuantificationSingleChartObserver chart in m_ChartList)
			{
				if (m_ScalingMap.Contains(chart.Name))
				{
					param = (ChartScalingParams) m_ScalingMap[chart.Name];
					param.ymin = chart.YAxisMin;
					param.ymax = chart.YAxisMax;
					param.YScalingType = chart.YScaling;
					if ((chart.AutoScalingType & EAutoScalingType.eAuto_y) != EAutoScalingType.eNone)
					{
						param.YAutoScalingType = EAutoScalingType.eAuto_y;
					}
					else
					{
						param.YAutoScalingType = EAutoScalingType.eNone;
					}
				}
			}
		}

		/// <summary>
		/// Without a map entry, the chart keeps whatever axis settings it already has.
		/// </summary>
		protected void SetScaling(QuantificationSingleChartObserver chart)
		{
			if (!m_ScalingMap.Contains(chart.Name))
			{
				return;
			}
			ChartScalingParams param = (ChartScalingParams)m_ScalingMap[chart.Name];
			chart.YAxisMin = param.ymin;
			chart.YAxisMax = param.ymax;
			chart.YScaling = param.YScalingType;
			chart.AutoScalingType = param.YAutoScalingType;
		}

		/// <summary>
		/// Gives each non-main results set that has at least one selected IGraph a chart, reusing
		/// the existing chart by results ID. New charts take their Y range from that results set,
		/// or auto Y when its maximum is 0. Charts whose results disappeared or lost all their
		/// selected graphs are disposed together with their context menu.
		/// </summary>
		protected virtual void CreateOtherCharts()
		{
			ArrayList CalculatorSelections = (ArrayList) m_QEntries.CalculatorSelection.Get();
			UpdateResultsMap();
			SortedList OldCharts = m_OtherResultsChartsMap;
			m_OtherResultsChartsMap = new SortedList();
			foreach (IQuantificationResults results in m_ResultsMap.Values)
			{
				QuantificationSingleChartObserver chart = null;
				ArrayList SelectedGraphs = new ArrayList();
				ArrayList Graphs = results.GetAllResultObjects();
				foreach (ResultObject ro in Graphs)
				{
					if(ro.Object is IGraph)
					{
						IGraph graph = ro.Object as IGraph;
						if (graph.Selected)
						{
							{
								SelectedGraphs.Add(ro);
							}
						}
					}
				}
				if (SelectedGraphs.Count > 0)
				{
					if (OldCharts.Contains(results.ID))
					{
						chart = (QuantificationSingleChartObserver)OldCharts[results.ID];
						m_OtherResultsChartsMap.Add(results.ID, chart);
						OldCharts.Remove(results.ID);
						// Moves a reused chart to the end of the layouter's controls; that order
						// is the top-to-bottom order in CreateDisplayArea.
						m_SizeableChartsLayouter.Controls.SetChildIndex(chart, m_SizeableChartsLayouter.Controls.Count - 1);
					}
					else
					{
						chart = new QuantificationSingleChartObserver(m_QEntries,m_ResultsCollection.EventMarkers,results.PositionMarkerAxisValue,results.PositionMarkerEnabled);
						m_SizeableChartsLayouter.Controls.Add(chart);
						m_OtherResultsChartsMap.Add(results.ID, chart);						
						if (results.GetMaximalPossibleValue() != 0)
						{
							chart.YAxisMin = results.GetMinimalPossibleValue();
							chart.YAxisMax = results.GetMaximalPossibleValue();							
							chart.AutoScalingType = EAutoScalingType.eNone;
						}
						else
						{							
							chart.AutoScalingType = EAutoScalingType.eAuto_y;
						}
					}
					// The chart is labelled with the results' first selector, so Selectors must
					// not be empty.
					chart.Init(SelectedGraphs, (string)results.Selectors[0]);
					chart.ChartName = results.Name;
					chart.DoNotShowSelectorName = "";
					chart.BackColor = LMSColor.GrayWhite;
					chart.ChartBackColor = Color.White;
					chart.GridColor = LMSColor.GrayWhite;
				}
			}
			//den überflüssigen Rest wegwerfen
			foreach (DictionaryEntry entry in OldCharts)
			{
				QuantificationSingleChartObserver oldchart = (QuantificationSingleChartObserver)entry.Value; 
				oldchart.RALVONOContextMenu.Dispose();
				m_SizeableChartsLayouter.Controls.Remove(oldchart);
				oldchart.Dispose();
			}
		}

		/// <summary>
		/// Has two phases. The first rebuilds m_ChartList: in separate mode it keeps charts named
		/// after selected outer entries, creates the missing ones with their saved scaling and
		/// disposes the rest. In all-in-one mode it keeps an existing "AllInOne" chart or disposes
		/// every chart. The second phase collects graphs from m_Results for each selected
		/// outer-and-inner pair and hands them to the matching chart. In all-in-one mode it gathers
		/// them across all outer entries into one chart.
		/// </summary>
		protected virtual void CreateGraphs(ArrayList OuterList, ArrayList InnerList, bool bAllInOne)
		{
			string SelectorName = "";
			string ChartName = "";
			SortedList OldCharts = new SortedList();
			if (!bAllInOne)
			{
                foreach (QuantificationSingleChartObserver chart in m_ChartList)
                {
                    // Chart names must be unique here, because SortedList.Add throws on a
                    // duplicate key.
                    OldCharts.Add(chart.Name, chart);
                }
				m_ChartList.Clear();
				//Es sollen einzelne Charts verwendet werden.
				foreach (ROIChannelInfo outer in OuterList)
				{
					if (outer.Selected)
					{						
						if (OldCharts.Contains(outer.name))
						{							
							m_ChartList.Add((QuantificationSingleChartObserver)OldCharts[outer.name]);
							OldCharts.Remove(outer.name);
						}
						else
						{
							QuantificationSingleChartObserver chart = new QuantificationSingleChartObserver(m_QEntries, m_ResultsCollection.EventMarkers, m_ResultsCollection.PositionMarkerAxisValue, m_ResultsCollection.PositionMarkerEnabled);
							chart.Name = outer.name;
							SetScaling(chart);
							m_ChartList.Add(chart);
							m_SizeableChartsLayouter.Controls.Add(chart);
						}
					}					
				}
				//Nicht mehr benötigte Charts rausnehmen.
				foreach (DictionaryEntry entry in OldCharts)
				{
					QuantificationSingleChartObserver chart = (QuantificationSingleChartObserver)entry.Value;
					chart.RALVONOContextMenu.Dispose();
					m_SizeableChartsLayouter.Controls.Remove(chart);
					chart.Dispose();
				}
				OldCharts.Clear();
			}
			else
			{
				//Es soll nur ein Chart verwendet werden.
                foreach (QuantificationSingleChartObserver chart in m_ChartList)
                {
                    OldCharts.Add(chart.Name, chart);
                }
                if(!OldCharts.Contains("AllInOne"))
                {
                    m_ChartList.Clear();
                    //Da bisher mehrere Charts da waren, werden erstmal alle wegen zu werfen.                            
                    foreach (DictionaryEntry entry in OldCharts)
                    {
                        QuantificationSingleChartObserver chart = (QuantificationSingleChartObserver)entry.Value;
                        chart.RALVONOContextMenu.Dispose();
                        m_SizeableChartsLayouter.Controls.Remove(chart);
                        chart.Dispose();
                    }
                }

				OldCharts.Clear();
			}
			foreach (QuantificationSingleChartObserver chart in m_ChartList)
			{
                OldCharts.Add(chart.Name, chart);
			}
			{				
				ArrayList SelectedGraphs = new ArrayList();
				//für jeden einzelnen Chart werden die in der inneren Loop selektierten Graphen gesammelt.
				foreach (ROIChannelInfo outer in OuterList)
				{
					if (outer.Selected)
					{
						string sep = "\\";
						char[] del = sep.ToCharArray();
						// The display name is a segment of the backslash-separated outer name. For
						// "A\B", a Channels chart is named "A" and an ROIs chart "B". An ROIs name
						// without a backslash keeps the ChartName from the previous outer entry,
						// which starts as "".
						string[] name = outer.name.Split(del);

						if (outer.SelectorName.Equals("Channels") && name.GetLength(0) > 0)
						{
							ChartName = name[0];
						}
						else 
						if (outer.SelectorName.Equals("ROIs") && name.GetLength(0) >= 2)
						{
							ChartName = name[1];
						}

						foreach (ROIChannelInfo inner in InnerList)
						{
							if (inner.Selected)
							{
								// Ends up holding the selector name of the last selected inner
								// entry; it is passed to Init as the chart's selector.
								SelectorName = inner.SelectorName;
								Hashtable SelectorValues = new Hashtable();
								SelectorValues.Add(outer.SelectorName, outer.name);
								SelectorValues.Add(inner.SelectorName, inner.name);
								// Selects by both the outer and the inner selector value; only
								// IGraph result objects are kept.
								ArrayList Results = m_Results.Select(SelectorValues, "");
								foreach(ResultObject ro in Results)
								{
									if(ro.Object is IGraph)
									{
										SelectedGraphs.Add(ro);
									}
								}
							}
						}
						if (!bAllInOne)
						{
							if (OldCharts.Contains(outer.name))
							{
								//Init um die Selektierten Graphen zu übergeben.
								QuantificationSingleChartObserver chart = (QuantificationSingleChartObserver)OldCharts[outer.name];
								chart.Init(SelectedGraphs, SelectorName);
								chart.ChartName = ChartName;
								chart.DoNotShowSelectorName = outer.SelectorName;
								chart.BackColor = LMSColor.GrayWhite;
								chart.ChartBackColor = Color.White;
								chart.GridColor = LMSColor.GrayWhite;
								SetScaling(chart);
							}
							// Cleared per outer entry so each chart receives only its own graphs;
							// in all-in-one mode the list keeps accumulating instead.
							SelectedGraphs.Clear();
						}
					}
				}
				if (bAllInOne)
				{
					// The single chart is created only when at least one graph was collected.
					if (!OldCharts.Contains("AllInOne") && SelectedGraphs.Count > 0)
					{
						QuantificationSingleChartObserver chart = new QuantificationSingleChartObserver(m_QEntries,m_ResultsCollection.EventMarkers,m_ResultsCollection.PositionMarkerAxisValue,m_ResultsCollection.PositionMarkerEnabled);
						chart.Name = "AllInOne";
						m_ChartList.Add(chart);
						m_SizeableChartsLayouter.Controls.Add(chart);
						OldCharts.Add("AllInOne", chart);
					}
					if (OldCharts.Contains("AllInOne"))
					{
						QuantificationSingleChartObserver chart = (QuantificationSingleChartObserver)OldCharts["AllInOne"];
						//Init um die Selektierten Graphen zu übergeben.
						chart.Init(SelectedGraphs, "ROIs");
						chart.DoNotShowSelectorName = "";
						chart.ChartName = "All in One";
						chart.BackColor = LMSColor.GrayWhite;
						chart.ChartBackColor = Color.White;
						chart.GridColor = LMSColor.GrayWhite;
						SetScaling(chart);
						// A nonzero maximum from the main results overrides the Y range restored
						// by SetScaling; otherwise the chart switches to auto Y.
						if (m_Results.GetMaximalPossibleValue() != 0)
						{
							chart.YAxisMin = m_Results.GetMinimalPossibleValue();
							chart.YAxisMax = m_Results.GetMaximalPossibleValue();
						}
						else
						{
							chart.AutoScalingType = EAutoScalingType.eAuto_y;
						}	
					}
				}
			}
		}

		/// <summary>
		/// berechnet die Höhe aller zur Anzeige kommenden Charts und ordnet sie neu an.
		/// Diese Funktion muss auch aufgerufen werden, wenn Charts verschwinden, hinzukommen
		/// oder sich die Bildgröße verändert. 
		/// Die Reihenfolge der angezeigten Charts wird außerdem nach den Namen sortiert.
		/// </summary>
		/// <returns>gesamte Höhe, wird für das ScrollPanel gebraucht</returns>
		protected int CreateDisplayArea()
		{
			// Main charts, other-results charts and possibly the gallery each get one equal slot.
			int numCharts = m_ChartList.Count+m_OtherResultsChartsMap.Count;
			// The mode is read from global server state on every layout, so a mode change appears
			// at the next rebuild or resize.
			BRABETIX.EATLUIMode tmp = (BRABETIX.EATLUIMode)(int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
			bool  bShowGallery = false;
			// The gallery takes a chart slot only if it exists, the ATL mode is 2 (as in the gallery)
			// and at least one main chart is shown.
			if(m_PanelGallery != null  && tmp == BRABETIX.EATLUIMode.eATLUIModeElectroPhysiology && m_ChartList.Count > 0)
			{
				numCharts++;
				bShowGallery = true;
				m_PanelGallery.m_bActive = true;
				m_PanelGallery.Show();
			}
			else if(m_PanelGallery != null )
			{
				bShowGallery = false;
				m_PanelGallery.m_bActive = false;
				m_PanelGallery.Hide();
			}
			if (numCharts == 0)
			{
				m_SizeableChartsLayouter.Size = new Size(0,0);
				return 0;
			}
			int height = 0;
			int width = 0;
			int top = 0;
			QuantificationSingleChartObserver controlChart = null;
			// Height is split evenly but never below m_MinChartHeight. Example: Height 900 with 3
			// charts gives 300 each. Height 300 with 3 charts gives 200 each, 600 in total, so the
			// panel scrolls.
			height = this.Height / numCharts;
			height = Math.Max(m_MinChartHeight,height);
			width = Math.Max(m_MinChartHeight,this.Width-16);
			//nach Namen sortieren
			SortLayouter();
			int left = 0;
			// alle Charts werden untereinander dargestellt
			foreach (Control c in m_SizeableChartsLayouter.Controls)
			{
				if (c is QuantificationSingleChartObserver)
				{
					controlChart = (QuantificationSingleChartObserver)c;
					controlChart.Location = new Point(0, top);
					controlChart.Size = new Size(width, height);
					top += height;
					// Ends as the chart-area left edge of the last chart placed; the gallery is
					// aligned to it below.
					left = controlChart.ChartArea.Left;
				}
			}
			if(m_PanelGallery != null)
			{
				if(bShowGallery)
				{
					// The gallery takes the slot below the last chart, starting 30 pixels lower
					// and made 30 pixels shorter so it stays inside that slot.
					m_PanelGallery.Location = new Point(left,top+30);
					m_PanelGallery.Size = new Size(width-left,height-30);
					m_PanelGallery.BringToFront();
					top+= height;
				}
			}
			//der ControlPanel enthält alle Charts.
			m_SizeableChartsLayouter.Location = new Point(0, 0);
			// The layouter's height is the sum of all slots, which the outer panel's auto-scroll
			// uses.
			m_SizeableChartsLayouter.Size = new Size(width, top);
			
			return top;
		}

		/// <summary>
		/// Sortiert die Reihenfolge der Canvases nach dem Namen.
		/// </summary>
		private void SortLayouter()
		{
			int size = m_ChartList.Count;
			for (int i = 0; i < size - 1; i++)
			{
				for (int j = size - 1; i < j; j--)
				{
					if (m_SizeableChartsLayouter.Controls[i] is QuantificationSingleChartObserver && m_SizeableChartsLayouter.Controls[j] is QuantificationSingleChartObserver)
					{
						QuantificationSingleChartObserver chart1 = (QuantificationSingleChartObserver)m_SizeableChartsLayouter.Controls[i];
						QuantificationSingleChartObserver chart2 = (QuantificationSingleChartObserver)m_SizeableChartsLayouter.Controls[j];
						// String.CompareTo compares culture-sensitively, not by ordinal.
						if (chart1.ChartName.CompareTo(chart2.ChartName) > 0)
						{
							m_SizeableChartsLayouter.Controls.SetChildIndex(chart1, j);
							m_SizeableChartsLayouter.Controls.SetChildIndex(chart2, i);
						}
					}
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Chart heights depend on this.Height, so every resize recomputes the layout.
			CreateDisplayArea();
		}
		#endregion
	}
}
