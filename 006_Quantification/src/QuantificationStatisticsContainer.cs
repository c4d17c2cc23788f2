/*
 * Shows quantification results as a vertical stack of table controls inside one inner panel that
 * the scroll panel scrolls. An observer watches the sort mode, the ROI list, the channel list, the
 * results collection and each extra results set, and any change rebuilds the tables through
 * UpdateTables. UpdateTables sorts the ROI and channel lists, then builds one table per selected
 * channel or ROI, or a single combined table, from the main results set. It then adds one table
 * for every other results set that holds tables, and finally restacks all tables and resizes the
 * inner panel. Existing table controls are matched by name or results ID and reused, and any left
 * over are removed and disposed.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using CommonDataStructures;
using VelmeTro.Drawing;
using VelmeTro.GUI;
using SoftwarePatterns;
using TableControl;

namespace Quantification
{
    /// <summary>
    /// Scroll panel that shows the quantification result tables.
    /// </summary>
	public class QuantificationStatisticsContainer : RALVONOScrollPanel
    {
        private ITSubjectEntry<ArrayList> m_ROIListEntry;
        private ITSubjectEntry<ArrayList> m_ChannelListEntry;
        private ITSubjectEntry<EQuantifyDisplaySort> m_SortEntry;
        /// <summary>
        /// Non-main results sets keyed by their ID; rebuilt by UpdateResultsMap so the observer
        /// stays registered on exactly these sets.
        /// </summary>
        protected Hashtable			m_ResultsMap = new Hashtable();
        /// <summary>
        /// Maps a non-main results ID to the table control that shows it; only sets with at least
        /// one table get an entry.
        /// </summary>
        protected SortedList		m_OtherResultsTablesMap = new SortedList();
        protected QuantificationResultsCollection m_ResultsCollection;
        protected IQuantificationResults m_Results;
        protected LMSBufferedPanel	m_SizeableStatisticsLayouter;
        /// <summary>
        /// Tables for the main results set: one per selected outer channel or ROI, or the single
        /// "AllInOne" table.
        /// </summary>
        protected ArrayList			m_TableList;
        protected IObserver			m_Observer;

		
		#region Ctor/Dtor/Observer
		public QuantificationStatisticsContainer(
            ITSubjectEntry<ArrayList> ROIListEntry,
            ITSubjectEntry<ArrayList> ChannelListEntry,
            ITSubjectEntry<EQuantifyDisplaySort> SortEntry,
            QuantificationResultsCollection ResultsCollection)
		{
            m_ResultsCollection = ResultsCollection;
            m_TableList = new ArrayList();

            AutoScroll = true;

            // Every table control is a child of this panel; CreateDislplayArea sizes it to its
            // content so the scroll panel can scroll over it.
            m_SizeableStatisticsLayouter = new LMSBufferedPanel();
            m_SizeableStatisticsLayouter.Location = new Point(0,0);
            this.AddControl(m_SizeableStatisticsLayouter);

            m_ROIListEntry = ROIListEntry;
            m_ChannelListEntry = ChannelListEntry;
            m_SortEntry = SortEntry;
            // Only the main results set feeds the channel and ROI tables; the other sets are shown
            // by CreateOtherTables.
            m_Results = m_ResultsCollection.GetResults(m_ResultsCollection.MainQuantResultID);

            CreateObserver();
            UpdateTables();
		}

        private void CreateObserver()
        {
            m_Observer = SubjectManager.CreateObserver("QuantificationStatisticsContainer");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            m_Observer.Register(m_SortEntry);
            m_Observer.Register(m_ROIListEntry);
            m_Observer.Register(m_ChannelListEntry);
            m_Observer.Register(m_ResultsCollection.SubjectEntry);
            
            // The initial build needs all four subject entries registered first, so UpdateTables
            // comes after the registrations.
            m_Observer.Update();
            UpdateTables();
        }

        protected override void Dispose( bool disposing )
        {
            // Disposing the observer first stops subject changes from rebuilding tables on a
            // control that is going away.
            if (null != m_Observer)
            {
                m_Observer.Dispose();
            }
            base.Dispose( disposing );
        }
		#endregion Ctor/Dtor/Observer




		#region Control Factory Methods
        /// <summary>
        /// Rebuilds m_ResultsMap from the collection and keeps the observer's registrations in
        /// step: sets seen for the first time are registered, and sets that are gone are
        /// unregistered. For example, if the old map held IDs 2 and 3 and the collection now has 3
        /// and 4, then 4 is registered, 2 is unregistered and 3 is left alone.
        /// </summary>
        private void UpdateResultsMap()
        {
            Hashtable OldMap = m_ResultsMap;
            m_ResultsMap = new Hashtable();

            ArrayList list = m_ResultsCollection.GetExistingQuantificationResults();
            foreach (IQuantificationResults Results in list)
            {
                // The main set is skipped here because its changes already reach the observer
                // through the collection's own subject entry.
                if (Results.ID != m_ResultsCollection.MainQuantResultID)
                {
                    if (OldMap.Contains(Results.ID))
                    {
                        OldMap.Remove(Results.ID);
                    }
                    else
                    {
                        m_Observer.Register(Results.SubjectEntry);
                    }
                    m_ResultsMap.Add(Results.ID, Results);
                }
            }

            foreach (QuantificationResults RemovedResults in OldMap.Values)
            {
                m_Observer.UnRegister(RemovedResults.SubjectEntry);
            }
        }

        protected virtual void CreateOtherTables()
        {
            UpdateResultsMap();
            SortedList OldMap = m_OtherResultsTablesMap;
            m_OtherResultsTablesMap = new SortedList();

            int iIndex = 0;
            foreach (IQuantificationResults Results in m_ResultsMap.Values)
            {
                QuantificationSingleTableObserver Observer = null;
                ArrayList ObjectList = new ArrayList();
                // An empty filter selects every result object in the set; only those wrapping an
                // ITable are shown.
                ArrayList ResultsList = Results.Select(new Hashtable(), "");

                foreach (ResultObject resultObject in ResultsList)
                {
                    if (resultObject.Object is ITable)
                        ObjectList.Add(resultObject);
                }

                if (ObjectList.Count > 0)
                {
                    if (OldMap.Contains(Results.ID))
                    {
                        Observer = (QuantificationSingleTableObserver)OldMap[Results.ID];
                        m_OtherResultsTablesMap.Add(Results.ID, Observer);
                        OldMap.Remove(Results.ID);
                    }
                    else
                    {
                        Observer = new QuantificationSingleTableObserver();
                        Observer.SizeChanged += new EventHandler(OnTableSizeChanged);
                        Observer.Name = "AllInOne";
                        this.m_SizeableStatisticsLayouter.Controls.Add(Observer);
                        m_OtherResultsTablesMap.Add(Results.ID, Observer);
                        Observer.Visible = true;
                    }
                    Observer.Init((ArrayList)ObjectList.Clone(), "");
                    // Child indices 0, 1, 2 and so on place these tables ahead of the channel and
                    // ROI tables, because CreateDislplayArea stacks tables in child order.
                    this.m_SizeableStatisticsLayouter.Controls.SetChildIndex(Observer, iIndex);
                    iIndex++;
                }
            }

            // dispose unused controls
            foreach (DictionaryEntry entry in OldMap)
            {
                QuantificationSingleTableObserver Observer = (QuantificationSingleTableObserver)entry.Value;
                Observer.SizeChanged -= new EventHandler(OnTableSizeChanged);
                this.m_SizeableStatisticsLayouter.Controls.Remove(Observer);
                Observer.Dispose();
            }
        }

        /// <summary>
        /// Makes m_TableList match the selected entries of OuterList, then fills each table with
        /// the ITable results of the main set for every selected outer and inner pair. Table names
        /// must be unique, or Hashtable.Add throws. The outer and inner SelectorName values must
        /// differ, because both go into one filter table.
        /// </summary>
        private void CreateOrUpdateTableControls(ArrayList OuterList, ArrayList InnerList, bool bAllInOne)
        {
            // create controls beginning from 0 (the outer list can be a sorted list with
            // other indices than channels or ROIs according to 'bAllInOne'
            int iIndex=0;
            Hashtable OldTableList = new Hashtable();
                
            // create the controls in sorted outer1 list order
            if (!(bAllInOne))
            {
                foreach (QuantificationSingleTableObserver currentObserver in m_TableList)
                {
                    OldTableList.Add(currentObserver.Name, currentObserver);
                }
                m_TableList.Clear();

                foreach (ROIChannelInfo Info in OuterList)
                {
                    if (Info.Selected)
                    {
                        // A table is reused when its name equals the outer entry's name, so a
                        // selection change only creates or drops the tables that differ.
                        if (OldTableList.Contains(Info.name))
                        {
                            m_TableList.Add((QuantificationSingleTableObserver)OldTableList[Info.name]);
                            OldTableList.Remove(Info.name);
                        }
                        else
                        {
                            QuantificationSingleTableObserver Observer = new QuantificationSingleTableObserver();
                            Observer.SizeChanged += new EventHandler(OnTableSizeChanged);
                            Observer.Name = Info.name;
                            m_TableList.Add(Observer);
                        
                            int iSortingIndex = 0;
                            // Finds the insertion point by counting table controls whose sort key
                            // is not greater than the new one, stopping at the first greater key.
                            // For example, with existing keys "A" and "C", a new key "B" gets
                            // index 1.
                            foreach(Control control in m_SizeableStatisticsLayouter.Controls)
                            {
                                QuantificationSingleTableObserver ControlObserver = (control as QuantificationSingleTableObserver);
                                if(ControlObserver != null)
                                {
                                    if(ExtractSortKey(Info.name).CompareTo(ExtractSortKey(ControlObserver.Name)) < 0)
                                        break;

                                    iSortingIndex++;
                                }
                            }
                            this.m_SizeableStatisticsLayouter.Controls.Add(Observer);
                            this.m_SizeableStatisticsLayouter.Controls.SetChildIndex(Observer, iSortingIndex);
                        }
                    }
                }

                // dispose unused controls
                foreach (DictionaryEntry entry in OldTableList)
                {
                    QuantificationSingleTableObserver Observer = (QuantificationSingleTableObserver)entry.Value;
                    Observer.SizeChanged -= new EventHandler(OnTableSizeChanged);
                    this.m_SizeableStatisticsLayouter.Controls.Remove(Observer);
                    Observer.Dispose();
                }
                
                OldTableList.Clear();
            }
            else
            // create a sorting hashtable for fast finding of already created controls
            {
                foreach (QuantificationSingleTableObserver currentObserver in m_TableList)
                {
                    OldTableList.Add(currentObserver.Name, currentObserver);
                }

                // An existing "AllInOne" table is kept as it is, and so is the rest of
                // m_TableList; otherwise one combined table replaces all earlier tables.
                if (!OldTableList.Contains("AllInOne"))
                {
                    m_TableList.Clear();

                    // create one single table observer
                    QuantificationSingleTableObserver Observer = new QuantificationSingleTableObserver();
                    Observer.SizeChanged += new EventHandler(OnTableSizeChanged);
                    Observer.Name = "AllInOne";
                    m_TableList.Add(Observer);

                    this.m_SizeableStatisticsLayouter.Controls.Add(Observer);
                
                    // dispose all other controls
                    foreach (DictionaryEntry entry in OldTableList)
                    {
                        QuantificationSingleTableObserver OldObserver = (QuantificationSingleTableObserver)entry.Value;
                        OldObserver.SizeChanged += new EventHandler(OnTableSizeChanged);
                        this.m_SizeableStatisticsLayouter.Controls.Remove(OldObserver);
                        OldObserver.Dispose();
                    }
                }
                OldTableList.Clear();
            }

            #region update tables
            {
                ArrayList objectList = new ArrayList();
                foreach (QuantificationSingleTableObserver currentObserver in m_TableList)
                {
                    // OldTableList was cleared above, so this refills it with the tables that
                    // exist now, for lookup by name during the update.
                    OldTableList.Add(currentObserver.Name, currentObserver);
                }

                foreach (ROIChannelInfo oneInfo in OuterList)
                {
                    if(oneInfo.Selected)
                    {
                        iIndex++;
                        foreach (ROIChannelInfo anotherInfo in InnerList)
                        {
                            if(anotherInfo.Selected)
                            {
                                // get object list
                                Hashtable table = new Hashtable();
                                table.Add(oneInfo.SelectorName, oneInfo.name);
                                table.Add(anotherInfo.SelectorName, anotherInfo.name);
                                // Results must match both the outer name and the inner name. For
                                // example, with channel outer "Ch1" and selected ROIs "R1" and
                                // "R2", the "Ch1" table gets the tables for (Ch1, R1) and (Ch1,
                                // R2).
                                ArrayList ResultsList = m_Results.Select(table, "");

                                foreach (ResultObject resultObject in ResultsList)
                                {
                                    if (resultObject.Object is ITable)
                                        objectList.Add(resultObject);
                                }
                            }
                        }

                        // update tables
                        if (!(bAllInOne))
                        {
                            if(OldTableList.Contains(oneInfo.name))
                            {
                                QuantificationSingleTableObserver Observer = (QuantificationSingleTableObserver)OldTableList[oneInfo.name];
                                Observer.Init((ArrayList)objectList.Clone(), oneInfo.SelectorName);
                            }
                            // Clearing the list after each outer entry keeps tables separate in
                            // per-entry mode; in combined mode the list is not cleared, so it
                            // gathers the results of every pair.
                            objectList.Clear();
                        }
                    }
                }

                if (bAllInOne && OldTableList.Contains("AllInOne"))
                {
                    QuantificationSingleTableObserver Observer = (QuantificationSingleTableObserver)OldTableList["AllInOne"];
                    // The combined table gets an empty selector name, while per-entry tables get
                    // the outer entry's SelectorName.
                    Observer.Init((ArrayList)objectList.Clone(), "");
                }
            }
            #endregion update tables
        }

        #endregion Control Factory Methods




		#region UpdateMethods

        protected void OnUpdateObserver(object sender, EventArgs e)
        {
            UpdateTables();
        }

		private void UpdateTables()
        {
                // The lists are sorted in place on the ArrayList objects these entries return.
                ArrayList ROIList = (ArrayList)m_ROIListEntry.Get();
                SortTableList(ROIList);

                ArrayList ChannelList = (ArrayList)m_ChannelListEntry.Get();
                SortTableList(ChannelList);

                // A sort value that matches none of these cases leaves the channel and ROI tables
                // as they are, but the other tables and the layout are still rebuilt.
                switch ((EQuantifyDisplaySort)m_SortEntry.Get())
                {
                    case EQuantifyDisplaySort.eChannnels:
                        CreateOrUpdateTableControls(ChannelList, ROIList, false);
                        break;
                    case EQuantifyDisplaySort.eROIs:
                        CreateOrUpdateTableControls(ROIList, ChannelList, false);
                        break;
                        case EQuantifyDisplaySort.eAll:
                        CreateOrUpdateTableControls(ROIList, ChannelList, true);
                        break;
                }
                // The other tables are built after the main ones so that their child indices 0 to
                // n-1 win over the sorted insertion positions.
                CreateOtherTables();
                CreateDislplayArea();
		}

		// ensure correct alignment
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize (e);
            CreateDislplayArea();
        }

        #endregion UpdateMethods








        #region Soring
        /// <summary>
        /// Reorders the list by the text after the first '\' or '/' in each name. Names without a
        /// separator are sorted by the whole name, and entries whose keys match keep their
        /// relative order; the list is only reordered once any name splits.
        /// </summary>
        private void SortTableList(ArrayList list)
        {
            // sort control list
            try
            {
                SortedList sortedList = new SortedList();
                // The split characters are backslash and forward slash. For example, "Img/B",
                // "Img/A" and "C" give the keys "B", "A" and "C", so the list becomes "Img/A",
                // "Img/B", "C".
                string sStringToSplit = ("\\/");
                char[] SplitChars = sStringToSplit.ToCharArray();
                bool bSplit = false;
            
                foreach(ROIChannelInfo ControlInfo in list)
                {
                    string[] StringArray = ControlInfo.name.Split(SplitChars);
                    string strSortKey = StringArray.Length > 1 ? StringArray[1] : StringArray[0];
                    try
                    {
                        // Entries with the same key share one bucket in arrival order, so
                        // duplicate keys do not throw here.
                        if (!sortedList.Contains(strSortKey))
                            sortedList[strSortKey] = new ArrayList();
                        ((ArrayList)sortedList[strSortKey]).Add(ControlInfo);
                    }
                    catch (Exception exc)
                    {
                        DebugTracer tr = new DebugTracer();
                        tr.Write(exc); tr.Trace();
                    }
                    if(StringArray.Length > 1)
                    {
                        bSplit = true;
                    }
                }

                // if sorting was possible: create new sorted control list
                if(bSplit)
                {
                    // With no separator in any name the list is left in its incoming order.
                    list.Clear();
                    foreach(ArrayList Bucket in sortedList.Values)
                    {
                        list.AddRange(Bucket);
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure, such as an entry with a null name, is only traced, and the list may
                // then stay unsorted.
                DebugTracer tr = new DebugTracer();
                tr.Write(exc); tr.Trace();
            }
        }

        /// <summary>
        /// Uses the same key rule as SortTableList, so a newly inserted table lands in the same
        /// order the sorted lists use. For example, "Img\R2" gives "R2", and "a/b/c" gives "b".
        /// </summary>
        private string ExtractSortKey(string FullName)
        {
            string sStringToSplit = ("\\/");
            char[] SplitChars = sStringToSplit.ToCharArray();
            string[] StringArray = FullName.Split(SplitChars);
            if(StringArray.Length > 1)
            {
                return StringArray[1];
            }
            return StringArray[0];
        }
        #endregion Soring


        /// <summary>
        /// Stacks the tables in the panel's child order at x = 10, with 25 pixels between them, and
        /// sizes the panel to the widest right edge and the final y. For example, tables of height
        /// 100 and 50 are placed at y = 0 and y = 125, and the method returns a total height of
        /// 200.
        /// </summary>
        private int CreateDislplayArea()
        {
            int iYPos = 0;
            int iMaxRight = 0;
            ArrayList TableList = new ArrayList();
            foreach (Control control in this.m_SizeableStatisticsLayouter.Controls)
            {
                if (control is QuantificationSingleTableObserver)
                {
                    TableList.Add(control);
                }
            }

            foreach (QuantificationSingleTableObserver control in TableList)
            {
                control.Location = new Point(10, iYPos);
                iYPos = control.Bottom + 25;
                iMaxRight = Math.Max(iMaxRight, control.Right);
            }

            m_SizeableStatisticsLayouter.Location = new Point(0, 0);
            m_SizeableStatisticsLayouter.Size = new Size(iMaxRight, iYPos);
            return iYPos;
        }


        private void OnTableSizeChanged(object sender, EventArgs e)
        {
            // Every sender is assumed to be a TableView; table controls are the only ones
            // subscribed here.
            TableView view = (TableView)sender;
            // A relayout happens only when this table's right edge no longer equals the panel
            // width.
            if (m_SizeableStatisticsLayouter.Width != view.Right)
            {
                CreateDislplayArea();
            }
        }

        
	}
}
