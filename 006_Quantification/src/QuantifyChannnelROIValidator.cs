using System;
using System.Collections;
using TaldeVel;
using CommonDataStructures;
using SoftwarePatterns;
using ChartControl;


namespace Quantification
{
	/// <summary>
	/// The class <c>QuantifyChannnelROIValidator</c> manages the caluclation of all
	/// QuantifyCalculators belonging to the selected ROIChannel.
	/// It observes if something changed within a ROIChannel and send
	/// the new results (re)calculation to the QuantifyCalculationManager.
	/// </summary>
	public class QuantifyChannnelROIValidator : System.IDisposable
	{
		/// <summary>
		/// The Validator  for all subject entries.
		/// </summary>
		private	IValidator		m_Validator;

		/// <summary>
		/// Optimized Validator only for all changed graphs of ChannelROISelection.
		/// </summary>
		private	IValidator		m_MinMaxValidator;
 
		/// <summary>
		/// The constructor of this class.
		/// The setting of all single subject entries are done here.
		/// The <c>_INFO</c> parameter hold the description of the selections and can be set.
		/// </summary>
		public QuantifyChannnelROIValidator(ITSubjectEntry<EQuantifyDisplaySort>		ROIChannelSortEntry,
																				 ITSubjectEntry<ArrayList>				RoiListEntry,
																				 ITSubjectEntry<ArrayList>				ChannelListEntry,
																				 ITSubjectEntry<ArrayList>            OtherGraphsListEntry,
																				 ITSubjectEntry<GlobalChartDimensions>	GlobalChartDimensions,
																				 ITSubjectEntry<EAutoScalingType>     XAutoScalingTypeEntry,
																				 QuantificationResults                QuantifyResults,
																				 QuantificationResultsCollection      AllResults,
																				 ITSubjectEntry<int>                  LiveImageDataCangendEntry)
		{
			// The lists must exist before UpdatePossibleROIsAndChannels runs below, because
			// UpdateEntries clears and fills them in place.
			m_PossibleChannels = new ArrayList();
			m_PossibleROIs     = new ArrayList();
			m_PossibleOtherGraphs = new ArrayList();
			m_QuantifyResults  = QuantifyResults;
			m_AllResults       = AllResults;
			//
			//	Create the validator and register its Callback
			//
			m_Validator = SubjectManager.CreateValidator("QuantifyROIChannelValidator");
			m_Validator.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(Update);

			//	Copy the pointers of the subject entries.
			m_ROIChannelSortEntry	= ROIChannelSortEntry;
			m_RoiListEntry			= RoiListEntry;
			m_ChannelListEntry		= ChannelListEntry;
			m_OtherGraphsListEntry  = OtherGraphsListEntry;
			m_GlobalChartDimensions = GlobalChartDimensions;
			m_XAutoScalingTypeEntry = XAutoScalingTypeEntry;
			m_LiveImageDataCangendEntry = LiveImageDataCangendEntry;

			//
			//	Regsiter all needed subject entries.
			//
			m_Validator.Register(m_ROIChannelSortEntry);
			m_Validator.Register(m_RoiListEntry);
			m_Validator.Register(m_ChannelListEntry);
			m_Validator.Register(m_OtherGraphsListEntry);
			m_Validator.Register(m_QuantifyResults.SubjectEntry);
			m_Validator.Register(m_GlobalChartDimensions);
			m_Validator.Register(m_XAutoScalingTypeEntry);

			// With no results collection, only this view's results are watched, and the
			// other-graph lists and event markers are skipped everywhere.
			if(m_AllResults != null)
			{
				m_Validator.Register(m_AllResults.SubjectEntry);
				m_Validator.Register(m_AllResults.MainQuantResult.SubjectEntry);
			}

			// The helper needs m_Validator, so the validator has to be created first.
			// CheckOtherSubjectEntries then registers the other results' entries through it.
			m_OtherGraphsHelper = new SubjectEntryListHelper(m_Validator);
			CheckOtherSubjectEntries();

			// The possible lists are built before the min/max pass, because that pass reads the
			// selections in the ROI and channel entries.
			UpdatePossibleROIsAndChannels();
			UpdateChannelROISort();

			CheckMinMaxOfChannelRoiGraphs();

			// This pushes the entries set above to observers, so the views start in a consistent
			// state.
			SubjectManager.Update();
		}

		/// <summary>
		///	  enable or disables the quantification sorting output in the main window
		///	  depending on the selected sorting methode.
		/// </summary>
		private void	UpdateChannelROISort()
		{
			// All cases are empty, so a sort change currently does nothing here.
			EQuantifyDisplaySort iQuantifyDisplaySort = (EQuantifyDisplaySort)m_ROIChannelSortEntry.Get();

			switch(iQuantifyDisplaySort)
			{
				case EQuantifyDisplaySort.eChannnels:
					break;
				case EQuantifyDisplaySort.eROIs:
					break;
				case EQuantifyDisplaySort.eAll:
					break;
			};
		}

		protected void  CheckOtherSubjectEntries()
		{
			if(m_AllResults == null)
				return;

			ArrayList	EntryList = new ArrayList();
			ArrayList	ResultsCollection = m_AllResults.GetExistingQuantificationResultsByOrder();

			foreach(QuantificationResults ExistingResults in ResultsCollection)
			{
				// This view's own results are left out because the main validator already watches
				// their entry.
				if(ExistingResults != m_QuantifyResults)
					EntryList.Add(ExistingResults.SubjectEntry);
			}
			// The whole list is handed over each time, so results that were removed stop being
			// observed.
			m_OtherGraphsHelper.UpdateEntryList(EntryList);
		}

		protected void  CheckMinMaxOfChannelRoiGraphs()
		{
			// The min/max validator is rebuilt from scratch each time, so graphs that left the
			// selection are no longer observed. Disposing it first is meant to drop the old
			// registrations.
			if(m_MinMaxValidator != null)
				m_MinMaxValidator.Dispose();

			m_MinMaxValidator = SubjectManager.CreateValidator("QuantifyROIChannelValidator_MinMax");
			m_MinMaxValidator.UpdateEvent += new ObserverUpdateHandler(MinMaxUpdate);

			m_MinMaxDataGraphs.Clear();

			//
			//	First update the local observations graphs.
			//
			ArrayList RoiList	 = (ArrayList)m_RoiListEntry.Get();
			ArrayList ChannelList = (ArrayList)m_ChannelListEntry.Get();

			// Only the cross product of selected ROIs and selected channels is watched. If either
			// selection is empty, no local graphs are collected.
			foreach(ROIChannelInfo ri in RoiList)
			{
				if(ri.Selected)
				{
					foreach(ROIChannelInfo ci in ChannelList)
					{
						if(ci.Selected)
						{
							Hashtable	SelectorTable = new Hashtable();
							SelectorTable.Add(ri.SelectorName, ri.name);
							SelectorTable.Add(ci.SelectorName, ci.name);

							// Each query picks one ROI and one channel, keyed by each item's own
							// selector name.
							ArrayList ResultObjectArray = m_QuantifyResults.Select(SelectorTable, "");

							foreach(ResultObject resObj in ResultObjectArray)
							{
								if(resObj.Object is IGraph)
								{
									m_MinMaxDataGraphs.Add(resObj);
									m_MinMaxValidator.Register(resObj.SubjectEntry);
								}
							}
						}
					}
				}
			}

			// The local graph list has already been filled when this returns, and other graphs are
			// only gathered when a collection exists.
			if(m_AllResults == null)
				return;

			//
			//	Now update additionaly the other observertion graphs.
			//	which are not linked with Roi and Channel
			//
			ArrayList ExistingResultsCollection = (ArrayList)m_AllResults.GetExistingQuantificationResultsByOrder();

			// This list is cleared only after the null check, so without a collection it stays
			// empty from construction.
			m_MinMaxOtherDataGraphs.Clear();

			foreach(QuantificationResults QuantifictaionResults in ExistingResultsCollection)
			{
				if(QuantifictaionResults != m_QuantifyResults)
				{
					ArrayList ResultObjectArray = QuantifictaionResults.GetAllResultObjects();

					foreach(ResultObject resObj in ResultObjectArray)
					{
						if(resObj.Object is IGraph)
						{
							m_MinMaxOtherDataGraphs.Add(resObj);
							m_MinMaxValidator.Register(resObj.SubjectEntry);
						}
					}
				}
			}
		}
		///	<summary>
		///	   Updates the possible roi result lis.
		/// </summary>
		private void	UpdatePossibleROIs()
		{
			UpdateEntries(m_RoiListEntry, (ArrayList)m_PossibleROIs, "ROIs");
		}

		///	<summary>
		///	   Updates the possible channel result lis.
		/// </summary>
		private void	UpdatePossibleChannels()
		{
			UpdateEntries(m_ChannelListEntry, (ArrayList)m_PossibleChannels, "Channels");
		}

		private void	UpdatePossibleOtherGraphs()
		{
			if(m_AllResults != null)
			{
				//update the possible list.
				Hashtable		LastEntryWasInsertedHash = new Hashtable();
				Hashtable		CheckedGraphsHash = new Hashtable();
				//convert old list to hashtable
				foreach(ROIChannelInfo ri in m_PossibleOtherGraphs)
				{
					// Duplicate names in the old list keep their first entry rather than throwing.
					if(!LastEntryWasInsertedHash.Contains(ri.name))
						LastEntryWasInsertedHash.Add(ri.name, ri);
				}

				m_PossibleOtherGraphs.Clear();

				// Unlike the other methods, this uses the unordered collection, so the list
				// follows its order.
				ArrayList	ExistingResultsCollection=m_AllResults.GetExistingQuantificationResults();

				foreach(IQuantificationResults res in ExistingResultsCollection)
				{
					// The main result is skipped because it is covered by the ROI and channel
					// lists.
					if(res.ID == m_AllResults.MainQuantResultID)
						continue;

					//check only if graph.
					ArrayList	ResultObjectArray = res.GetAllResultObjects();

					foreach(ResultObject resObj in ResultObjectArray)
					{
						if(resObj.Object is IGraph)
						{
							IGraph	graph = resObj.Object as IGraph;
							//build name out of Selector and Object name
							string	SelectorName = (string)res.Selectors[0];
							// The name is the selector joined to the object name, for example
							// "Data" plus "Mean" gives "Data_Mean". It is unique only as long as
							// that pair is unique.
							string	OtherName = SelectorName + "_" + resObj.Name;
							//to have all the result channels,rois and "other" graphs in one list,
							//we use "Channels","ROIs", and "Data" as faktory selector names.
							//generate another selectorname for this cases.
							string	RealSelectorName = SelectorName;
							// The shared selector names "Channels", "ROIs" and "Data" say nothing
							// about which graph is meant, so the combined name is shown as the
							// text instead.
							if(SelectorName.CompareTo("Channels") == 0 ||
								SelectorName.CompareTo("ROIs") == 0 ||
								SelectorName.CompareTo("Data") == 0)
								RealSelectorName = OtherName;
							//copy from LastEntryWasInsertedHash if found and remove
							if(LastEntryWasInsertedHash.Contains(OtherName))
							{
								m_PossibleOtherGraphs.Add(LastEntryWasInsertedHash[OtherName]);
								LastEntryWasInsertedHash.Remove(OtherName);
								// Recording the name stops the same graph, found again under
								// another result, from being added twice.
								CheckedGraphsHash.Add(OtherName, null);
							}
							else
							{
								if(!CheckedGraphsHash.Contains(OtherName))
								{
									//create a new info for not found entries
									ROIChannelInfo		roi_channel = new ROIChannelInfo();
									roi_channel.SelectorName = SelectorName;
									roi_channel.name = OtherName;
									roi_channel.Text = RealSelectorName;
									roi_channel.Selection = 1;
									m_PossibleOtherGraphs.Add(roi_channel);
									CheckedGraphsHash.Add(OtherName, null);
								}
							}
						}
					}
				}
				//set the new list back to the model entry
				m_OtherGraphsListEntry.Set(m_PossibleOtherGraphs);
			}
		}

		/// <summary>
		///	   This function updates the SubjectEntrys <Entry> as well <CalculatorList>. The content and
		///  the current displayValue of the Radiogroup<Radiogroup> is checked
		///  to get only the calculators for the selected ROI or Channel.
		/// </summary>
		private	void	UpdateEntries(ITSubjectEntry<ArrayList>		Entry,
																ArrayList							ROIChannelList, 
																string								SelectorName)
		{
			Hashtable	LastEntryWasInsertedHash = new Hashtable();

			//convert old list to hashtable
			foreach(ROIChannelInfo ri in ROIChannelList)
			{
				// Hashtable.Add throws if the existing list holds two entries with the same name.
				LastEntryWasInsertedHash.Add(ri.name, ri);
			}

			// Clearing in place keeps the list reference that was handed to the entry earlier.
			ROIChannelList.Clear();

			QuantificationResults	LastResult = m_QuantifyResults;
			ArrayList	ExistingResults;
			//select all possibilities
			ExistingResults = LastResult.GetSelectorPossibilities(SelectorName);
			//copy from LastEntryWasInsertedHash if found and remove
			foreach(String tmpSelectorName in ExistingResults)
			{
				if(LastEntryWasInsertedHash.Contains(tmpSelectorName))
				{
					ROIChannelList.Add(LastEntryWasInsertedHash[tmpSelectorName]);
					LastEntryWasInsertedHash.Remove(tmpSelectorName);
				}
				else
				{
					//create a new info for not found entries
					ROIChannelInfo		roi_channel = new ROIChannelInfo();
					roi_channel.SelectorName = SelectorName;
					roi_channel.name = tmpSelectorName;
					// ROIs and channels seen for the first time start selected.
					roi_channel.Selection = 1;
					ROIChannelList.Add(roi_channel);
				}
			}
			// The possibilities list is cleared after use, so it must not be needed afterwards by
			// the results object.
			ExistingResults.Clear();

			Entry.Set(ROIChannelList);
		}

		///	<summary>
		///   Takes all current possible true roi entries and put there Entries
		///   into the Model's RoiListEntry and so set (not copy) this values
		///	  to better refernce to them. This is done to hold the current
		///	  user selections of the MM- Window who set the Roi Selection per default 
		///	  to all.
		/// </summary>
		private void	UpdatePossibleROIsAndChannels()
		{
			UpdatePossibleChannels();
			UpdatePossibleROIs();

			UpdatePossibleOtherGraphs();
		}


		/// <summary>
		///	   Takes all current Roi selectionslist in the models RoiListEntry 
		///   viewer user selections and  put there 
		///	  Entries into the Models Subject List PossibleROIs.
		///   So that the selection of the ROI is preserved after
		///   all possible entries are set (not copyed) to
		///	  better reference to them instead copying them.
		/// </summary>
		private void	UpdateROISelection()
		{
			ArrayList PossibleROIInfoList = (ArrayList)m_RoiListEntry.Get();
			
			// The entry's items are copied back only when the counts match. Otherwise the local
			// list keeps its own items until the next rebuild.
			if(PossibleROIInfoList.Count == m_PossibleROIs.Count)
			{
				for(int i = 0; i < PossibleROIInfoList.Count; i++)
				{
					ROIChannelInfo	 RoiChannelInfo = 
						(ROIChannelInfo)PossibleROIInfoList[i];
					
					// The reference is copied, not the item, so the selection state is shared with
					// the entry's list.
					m_PossibleROIs[i] = RoiChannelInfo;
				}
			}
		}


		/// <summary>
		///	  Takes all current Channel selections of the MM- Window from the model entry ChannelListEntry 
		///   and keep it set  the Entries unchanged too. 
		///   But not copying this array it sets (not copyed) to better reference
		///   to them but not copying them.
		/// </summary>
		private void	UpdateChannelSelection()
		{
			ArrayList PossibleChannelsInfoList = (ArrayList)m_ChannelListEntry.Get();

			if(PossibleChannelsInfoList.Count == m_PossibleChannels.Count)
			{
				for(int i = 0; i < PossibleChannelsInfoList.Count; i++)
				{
					ROIChannelInfo	 RoiChannelInfo = 
						(ROIChannelInfo)PossibleChannelsInfoList[i];

					m_PossibleChannels[i] = RoiChannelInfo;
				}
			}
		}


		private void	UpdateOtherGraphsSelection()
		{
			ArrayList	GraphSelectionList = (ArrayList)m_OtherGraphsListEntry.Get();

			if(GraphSelectionList.Count == m_PossibleOtherGraphs.Count)
			{
				for(int i = 0; i < GraphSelectionList.Count; i++)
				{
					ROIChannelInfo	 OtherGraph = 
						(ROIChannelInfo)GraphSelectionList[i];

					m_PossibleOtherGraphs[i] = OtherGraph;
				}
			}
		}

		/// <summary>
		///   The PatternManagers central update fo the validator.
		///   For example referrs to the CalcultionValidator function.
		/// </summary>
		/// <param name="source">
		///   The object (Publisher) which has changed the Subject and published
		///   the event. For more details see <C>SoftwarePatterns.ISubject</C>.
		/// </param>
		/// <param name="ea">
		///   The parameter <C>e</C> is of no use here! 
		///   For more explanation see <C>SoftwarePatterns.ISubject</C>.
		/// </param>
		private void	MinMaxUpdate(object source, EventArgs ea)
		{
			try
			{
				// Both bounds start at 0. If no graph is found, the range stays 0..0 unless event
				// markers widen it.
				double Min = 0.0;
				double Max = 0.0;
				bool   First = true;
				string Unit = "";
				bool   ValueSet = false;

				foreach(ResultObject resultObj in m_MinMaxDataGraphs)
				{
					IGraph	aGraph = resultObj.Object as IGraph;

					if(aGraph != null)
					{
						Unit = aGraph.Axis.Unit;
						
						// Min and Max are sorted first because an axis may hold them in reverse
						// order.
						double   aGraphMin = Math.Min(aGraph.Axis.Min, aGraph.Axis.Max);
						double   aGraphMax = Math.Max(aGraph.Axis.Min, aGraph.Axis.Max);

						if(aGraph.Count > 0)
						{
							ValueSet = true;
							// With data present, the start is the graph's first point, assumed to
							// be its smallest x value. The end still comes from the axis.
							aGraphMin = aGraph.GetPhysValAt(0).AxisValue;
						}

						if(First == true )
						{
							Min = aGraphMin;
							Max = aGraphMax;
							First = false;
						}
						else
						{
							Min = Math.Min(Min, aGraphMin);
							Max = Math.Max(Max, aGraphMax);
						}
					}
				}

				// Other graphs widen both the minimum and the maximum, so the end is set by all
				// graphs and the events.
				foreach(ResultObject resultObj in m_MinMaxOtherDataGraphs)
				{
					IGraph	aGraph = resultObj.Object as IGraph;

					if(aGraph != null)
					{
						// The unit of the selected graphs wins. Other graphs set it only when none
						// was found yet.
						if(Unit.Length == 0)
							Unit = aGraph.Axis.Unit;

						double   aGraphMin = Math.Min(aGraph.Axis.Min, aGraph.Axis.Max);
						double   aGraphMax = Math.Max(aGraph.Axis.Min, aGraph.Axis.Max);

						if(aGraph.Count > 0)
						{
							ValueSet = true;
							aGraphMin = aGraph.GetPhysValAt(0).AxisValue;
						}

						if(First == true )
						{
							Min = aGraphMin;
							Max = aGraphMax;
							First = false;
						}
						else
						{
							Min = Math.Min(Min, aGraphMin);
							Max = Math.Max(Max, aGraphMax);
						}
					}
				}

				GlobalChartDimensions	ChartDimension = 
					(GlobalChartDimensions )m_GlobalChartDimensions.Get();
																																
				// bMaxOld means the view reached the previous global end. bLastMaximum means the
				// data has grown beyond a previous nonzero end. Both are taken before the global
				// range is overwritten.
				bool	bMaxOld	= ChartDimension.ViewXMax >= ChartDimension.GlobalXMax;
				bool	bLastMaximum = ChartDimension.GlobalXMax != 0.0 && ChartDimension.GlobalXMax < Max;
				bool	bEventMarkerReference = false;
				
				// Event markers are only added for time axes in seconds, and at most the first 10
				// events are used.
				if(Unit.CompareTo("s") == 0 && m_AllResults != null)
				{
					int	MaximumEvents = Math.Min(10,
						m_AllResults.EventMarkers.Events.Count);

					for(int i = 0; i < MaximumEvents; i++ )
					{
						AcquisitionEvent Event = 
							m_AllResults.EventMarkers.Events[i];
						
						if(Event.RelativeTime < Min)
							Min = Event.RelativeTime;

						if(Event.RelativeTime > Max)
						{
							bEventMarkerReference = true;
							Max = Event.RelativeTime;
						}

						foreach(AcquisitionEvent.TimeInfo timeInfo in
							Event.ExtraTimeStamps)
						{
							if(timeInfo.RelativeTime < Min)
								Min = timeInfo.RelativeTime;

							if(timeInfo.RelativeTime > Max)
							{
								bEventMarkerReference = true;
								Max = timeInfo.RelativeTime;
							}
						}
					}
				}

				// If an event sets the end, 5% is added so the marker is not drawn on the edge.
				// For example, 200 s becomes 210 s.
				if(bEventMarkerReference == true)
					Max = Max + Max/20;

				ChartDimension.GlobalXMax = Max;
				ChartDimension.GlobalXMin = Min;

				//
				//	Calculates the min and the restricted view size (ChartDimension.ViewXMin)
				//	and the restricted view max (ChartDimension.ViewXMax).
				//	That means the end of the (restricted) axis is changed only if the
				//	current max of all graphs is greater than the last calculated (available) max.
				//
				bool	bNewChartReset = false;
				bool	bNewMeasurement = false;
		
				// A unit change resets the view, but only once real data exists, so empty graphs
				// do not replace the last unit.
				if(Unit.CompareTo(m_LastCheckedUnit) != 0)
				{
					if(ValueSet)
					{
						m_LastCheckedUnit = Unit;
						bNewChartReset = true;
					}
				}

				ChartDimension.XUnit = Unit;

				int iImageDataChangend = 0;
				
				if(m_LiveImageDataCangendEntry != null)
					iImageDataChangend = (int)m_LiveImageDataCangendEntry.Get();
				else
					iImageDataChangend = m_iLastLiveImage;

				// A higher live image counter marks a new measurement. It is accepted only when
				// data exists, so an empty pass does not use it up.
				if(iImageDataChangend > m_iLastLiveImage)
				{
					if(ValueSet)
					{
						bNewMeasurement = true;
						m_iLastLiveImage = iImageDataChangend;
					}
				}

				EAutoScalingType	AutoScaling = (EAutoScalingType)m_XAutoScalingTypeEntry.Get();

				// With no scaling, or after a unit change, the view shows the whole global range.
				if(AutoScaling == EAutoScalingType.eNone || bNewChartReset == true)
				{
					ChartDimension.ViewXMax = ChartDimension.GlobalXMax;
					ChartDimension.ViewXMin = ChartDimension.GlobalXMin;
				}
				else if(bNewMeasurement == false)
				{
					// The view is kept, and the global range is widened to cover it. A 0..0 result
					// is ignored so it does not reset the range.
					if(Max != 0.0 || Min != 0.0)
					{
						ChartDimension.GlobalXMax = Math.Max(Max, ChartDimension.ViewXMax);
						ChartDimension.GlobalXMin = Math.Min(Min, ChartDimension.ViewXMin);
					}
				}
				else if(bMaxOld == false || bLastMaximum == false)
				{
					ChartDimension.ViewXMax = ChartDimension.GlobalXMax;

					// The start is reset only if it now lies past the new end.
					if(ChartDimension.ViewXMin > ChartDimension.GlobalXMax)
						ChartDimension.ViewXMin = ChartDimension.GlobalXMin;
				}

				// If the view lies entirely before the data, it is forced to follow below.
				if(ChartDimension.ViewXMax < ChartDimension.GlobalXMin)
					bMaxOld = bLastMaximum = true;

				// A view that was at the end scrolls with the data and keeps its width. For
				// example, a view of 40..60 with a new end of 80 becomes 60..80.
				if(bMaxOld == true)
				{
					if(bLastMaximum == true)
					{
						double	XWidth = ChartDimension.ViewXMax -
							ChartDimension.ViewXMin;

						if(XWidth > 0.0)
						{
							ChartDimension.ViewXMax = ChartDimension.GlobalXMax;
							ChartDimension.ViewXMin = ChartDimension.ViewXMax - XWidth;
						}
					}
				}
				m_GlobalChartDimensions.Set(ChartDimension);

				SubjectManager.Update();
			}
			catch(Exception ex)
			{
				DebugTracer		Tracer = new DebugTracer();

				Tracer.Write(ex);
				Tracer.Trace();
			}
		}

		/// <summary>
		///   The PatternManagers central update fo the validator.
		///   For example referrs to the CalcultionValidator function.
		/// </summary>
		/// <param name="source">
		///   The object (Publisher) which has changed the Subject and published
		///   the event. For more details see <C>SoftwarePatterns.ISubject</C>.
		/// </param>
		/// <param name="ea">
		///   The parameter <C>e</C> is of no use here! 
		///   For more explanation see <C>SoftwarePatterns.ISubject</C>.
		/// </param>
		private void	Update(object source, EventArgs ea)
		{
			// This result is ignored. It only checks the entry, and the same check is made again
			// further down.
			m_Validator.HasEntryChanged(m_QuantifyResults.SubjectEntry);

			if(m_Validator.HasEntryChanged(m_ROIChannelSortEntry) == true)
			{
				UpdateChannelROISort();
			}

			// The ROI and channel entries both refresh both local lists, but in opposite order.
			if(m_Validator.HasEntryChanged(m_RoiListEntry) == true)
			{
				UpdateROISelection();
				UpdateChannelSelection();
			}
			if(m_Validator.HasEntryChanged(m_ChannelListEntry) == true)
			{
				UpdateChannelSelection();
				UpdateROISelection();
			}
			if(m_Validator.HasEntryChanged(m_OtherGraphsListEntry) == true)
			{
				UpdateOtherGraphsSelection();
			}
			if(m_Validator.HasEntryChanged(m_QuantifyResults.SubjectEntry) == true)
			{
				UpdatePossibleROIsAndChannels();
			}
			if(m_AllResults != null)
			{
				if(m_Validator.HasEntryChanged(m_AllResults.SubjectEntry) == true)
				{
					//check if one of the other graphs subjects became invalid.
					UpdateOtherGraphsSelection();
					CheckOtherSubjectEntries();
				}

				// This runs on every update, whatever changed, so the other-graph list is rebuilt
				// each time.
				UpdatePossibleOtherGraphs();
			}

			// Every update rebuilds the min/max validator, because the selection or results may
			// have changed which graphs to watch.
			CheckMinMaxOfChannelRoiGraphs();
		}

		public void Dispose()
		{
			// Both the main validator and the min/max validator are disposed here.
			m_Validator.Dispose();
			m_MinMaxValidator.UpdateEvent -= new ObserverUpdateHandler(MinMaxUpdate);
			m_MinMaxValidator.Dispose();
		}

		#region member definition area

		/// <summary>
		///	   Holds the list of all possible channels.
		/// </summary>
		private ArrayList							m_PossibleChannels;

		/// <summary>
		///	   Holds the list of all possible roi.
		/// </summary>
		private ArrayList							m_PossibleROIs;

		/// <summary>
		///	   Holds the list of all possible other graphs.
		/// </summary>
		private ArrayList							m_PossibleOtherGraphs;

		/// <summary>
		/// An empty starting unit makes the first pass with data count as a unit change, which
		/// resets the view to the full range.
		/// </summary>
		private string								m_LastCheckedUnit = "";

		/// <summary>
		/// This holds the last live image counter taken as a new measurement. Only higher values
		/// count.
		/// </summary>
		private int									m_iLastLiveImage = 0;

		private ArrayList							m_MinMaxDataGraphs = new ArrayList();

		private ArrayList							m_MinMaxOtherDataGraphs = new ArrayList();
		

		/// <summary>
		///	   Holds the list of all selected other graphs to calculate.
		/// </summary>
		private ITSubjectEntry<ArrayList>				m_OtherGraphsListEntry;


		/// <summary>
		///	   Helper member to access and perform pattern functions for the
		///	   pair of both selector names and their arrays of selectors.
		/// </summary>
		private SubjectEntryListHelper				m_OtherGraphsHelper;

		/// <summary>
		///	   Holds the listener object of Roi/Channel sorting.
		/// </summary>
		private ITSubjectEntry<EQuantifyDisplaySort>					m_ROIChannelSortEntry;

		/// <summary>
		///	   Holds the listener object of roi selections.
		/// </summary>
		private ITSubjectEntry<ArrayList>					m_RoiListEntry;

		/// <summary>
		///	   Holds the listener object of channel selections.
		/// </summary>
		private ITSubjectEntry<ArrayList>					m_ChannelListEntry;

		/// <summary>
		///	   Holds the listener object of global chart dimensions.
		/// </summary>
		private ITSubjectEntry<GlobalChartDimensions>		m_GlobalChartDimensions;

		/// <summary>
		///	   Holds the listener object of global auto scaling entry.
		/// </summary>
		private ITSubjectEntry<EAutoScalingType>			m_XAutoScalingTypeEntry;
		
		/// <summary>
		///	   Holds the listener object of Live Image Data changend subject entry.
		/// </summary>
		private ITSubjectEntry<int>							m_LiveImageDataCangendEntry;
	
		/// <summary>
		///	   Holds the listener object of model result entry.
		/// </summary>
		private QuantificationResults						m_QuantifyResults;

		/// <summary>
		///	   Holds the listener object of model result collection entry.
		/// </summary>
		private QuantificationResultsCollection				m_AllResults;
	
		#endregion
	}
}
