/*
 * Shows one set of quantification result graphs as a line or bar chart and keeps it in step with
 * shared subject entries through a single observer. The constructor stores the shared entries,
 * registers them with the observer and computes the first transform. Init then hands over the
 * graphs, and RebuildGraphs turns them into chart objects. After that, OnUpdateObserver reacts to
 * whichever entries changed: it rebuilds graphs, event markers, the range marker or the view
 * transform. User actions such as the wheel, a double-click, menu commands, the scaling dialog and
 * range-marker drags write back into the same entries and call SubjectManager.Update, so every
 * chart sharing those entries follows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

using CommonDataStructures;
using CommonDataStructures.SISystem;
using ChartControl;
using SoftwarePatterns;
using VelmeTro.GUI;
using VelmeTro.SubControls;

using ResLibrary;

namespace Quantification 
{
	public class QuantificationSingleChartObserver : RALVONOChartControl
	{
		/// <summary>
		/// Single observer for this chart; every shared entry below is registered on it, and its
		/// UpdateEvent drives OnUpdateObserver.
		/// </summary>
		protected IObserver m_Observer;
		/// <summary>
		/// ResultObjects handed over by Init; RebuildGraphs, the range description and the exports
		/// all read this list.
		/// </summary>
		protected ArrayList m_DataGraphs = new ArrayList();
		/// <summary>
		/// Chart objects added by the last RebuildGraphs, kept so the next rebuild can remove them
		/// from m_Chart first.
		/// </summary>
		protected ArrayList m_ExistingGraphs = new ArrayList();
		/// <summary>
		/// Event and position markers added by RebuildEventMarkers, removed and recreated on every
		/// rebuild.
		/// </summary>
		protected ArrayList m_ExistingEvents = new ArrayList();
		
		protected EGraphAppearance m_eGraphType = EGraphAppearance.eNone;
		
		protected QuantificationChartScrollManager m_ScrollManager;
		protected string m_SelectorName = "";
		
		/// <summary>
		/// Y range and auto-scaling mode saved when normalization is switched on, and restored when
		/// it is switched off again.
		/// </summary>
		private double m_oldYmin;
		private double m_oldYmax;
		private EAutoScalingType m_eOldAutoScalingType;
        /// <summary>
        /// Divisor for displayed Y values: 1 unless normalization is on in bar mode, where it
        /// becomes the largest bar value.
        /// </summary>
        private double m_dNorm = 1;
        /// <summary>
        /// Passed unchanged to the Excel export command as its DoNotShowSelector value.
        /// </summary>
        public string DoNotShowSelectorName = "";
		/// <summary>
		/// Set by a container that couples its charts: the chart writes its horizontal scroll
		/// position here.
		/// </summary>
		public ITSubjectEntry<int> CommonScrollPos = null;
          
        /// <summary>
        /// Event list read from m_EventMarkers during the last RebuildEventMarkers.
        /// </summary>
        private List<AcquisitionEvent> m_Events;

		protected ISubjectEntry m_CommonRangeData;
		protected ISubjectEntry m_RangeMarkersLockState;
		protected ISubjectEntry m_RangeMarkerActiveState;
		protected ISubjectEntry m_DataPickerActiveState;
		protected ITSubjectEntry<GlobalChartDimensions> m_GlobalChartDimensionEntry;
		protected ISubjectEntry m_XAutoScalingEntry;
		protected ISubjectEntry m_YAutoScalingEntry;
		protected ISubjectEntry m_XScalingType;
		protected ISubjectEntry m_YScalingType;
		protected ISubjectEntry m_GraphAppearance;
		protected ISubjectEntry m_CanDoRangeMarker;
		protected ITSubjectEntry<bool> m_NormalizeEntry;
		protected ISubjectEntry m_EventMarkersEntry;
		protected EventMarkers m_EventMarkers;
		protected ISubjectEntry m_ChannelROISortEntry;
		protected ITSubjectEntry<bool> m_CanDoExportToDyeDBEntry;
		private ISubjectEntry m_PositionMarkerAxisValue;
		private ISubjectEntry m_PositionMarkerEnabled;

		/// <summary>
		/// Tracks the graph entries plus the scaling, appearance and normalize entries, so one
		/// check tells whether the graphs must be rebuilt.
		/// </summary>
		private SubjectEntryListHelper m_RebuildGraphListHelper;
		
		/// <summary>
		/// Sorted X positions of the range marker and the graph values found there, filled by
		/// SetRangeMarkerDescription and drawn by DrawYRange.
		/// </summary>
		protected double m_XLeft;
		protected double m_XRight;
		protected double m_YLeft;
		protected double m_YRight;
		
		/// <summary>
		/// The two position-marker entries may be null; registration and the viewer-position marker
		/// are both skipped when they are.
		/// </summary>
		public QuantificationSingleChartObserver(ChartSubjectEntries ChartSubject, EventMarkers EventMarkers,ISubjectEntry PositionMarkerAxisValue, ISubjectEntry PositionMarkerEnabled )
		{
			m_bPreventDeterminateAutoScaleValues = true;
			
			// The observer and its helper must exist before RegisterEntries and SetGraphs, which
			// both register entries on it.
			m_Observer = SubjectManager.CreateObserver("QuantificationSingleChartObserver");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			
			m_RebuildGraphListHelper = new SubjectEntryListHelper(m_Observer);
			
            m_PositionMarkerAxisValue = PositionMarkerAxisValue;
            m_PositionMarkerEnabled = PositionMarkerEnabled;

			m_GlobalChartDimensionEntry = ChartSubject.GlobalChartDimensionEntry;
			m_XAutoScalingEntry = ChartSubject.XAutoScalingTypeEntry;
			m_YAutoScalingEntry = ChartSubject.YAutoScalingTypeEntry;
			m_XScalingType = ChartSubject.XScalingTypeEntry;
			m_YScalingType = ChartSubject.YScalingTypeEntry;
			m_GraphAppearance = ChartSubject.DataAppearanceEntry;
			m_CanDoRangeMarker = ChartSubject.CanDoRangeMarkerEntry;
			m_NormalizeEntry = ChartSubject.NormalizeEntry;
			m_EventMarkers = EventMarkers;
			m_ChannelROISortEntry = ChartSubject.Sorting;
			m_CanDoExportToDyeDBEntry = ChartSubject.CanDoExportTODyeDB;
			
			// Normalization always starts switched off, and the shared entry is reset for all
			// observers of it.
			m_NormalizeEntry.Set(false);
			RALVONOContextMenu = new QuantificationChartContextMenu(ChartSubject);
			
			m_HScroll = new LMSHScrollBar();
			this.Controls.Add(m_HScroll);
			
			// The scroll manager receives the scroll bar and the dimension entry, which
			// UpdateChartViewDimensions later fills through SetRanges.
			m_ScrollManager = new QuantificationChartScrollManager(m_HScroll,m_GlobalChartDimensionEntry);
			
			// add additional subject entries
			m_CommonRangeData = ChartSubject.ChartCommonRangeData;
			ActivRanger = (bool)ChartSubject.CanDoRangeMarkerEntry.Get();
			m_RangeMarkerActiveState = QuantificationSubjectNode.Instance.RangeMarkerActiveState;
			m_RangeMarkersLockState = QuantificationSubjectNode.Instance.LockRangeMarkersState;
			m_DataPickerActiveState = QuantificationSubjectNode.Instance.DataPickerActiveState;
			
			
			// Start this only once (after Construction or after Create Event) !!! Later no call permitted bacause we would loose our selectors!!!
			
			RegisterEntries();

			// Computes the first transform from the current chart area; OnCreateControl and
			// OnResize repeat this once the control has its real size.
			UpdateChartViewDimensions();

            // Restores a locked, active range marker and any existing event markers on a freshly
            // built chart.
            SetRangeMarkerActiveState();
            RebuildEventMarkers();
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{		
			base.OnPaint (e);
			
			// Drawn after the base paint, so the dotted lines lie on top of the graphs.
			this.DrawYRange(e.Graphics);
		}
		
		/// <summary>
		/// Draws two dotted horizontal lines from the range marker's graph values to the left edge
		/// of the chart area, where the Y axis is. It draws only while the range control is on the
		/// chart and exactly one non-fit graph is shown. The Y values are divided by m_dNorm to
		/// match the drawn data. Any exception is swallowed so painting continues.
		/// </summary>
		protected void DrawYRange(Graphics g)
		{
            ArrayList GraphList = ExtractNonFittedGraphs();

            try
            {
                if (ChartDisplay.IsContained(m_RangeControl) && GraphList.Count == 1)
                {
                    PointF pos1 = ChartDisplay.TheTransform.TransWorldToScreen(new PointF((float)m_XLeft, (float)(m_YLeft / m_dNorm)));
                    PointF LeftEnd = new PointF(m_ChartArea.Left, pos1.Y);
                    PointF pos2 = ChartDisplay.TheTransform.TransWorldToScreen(new PointF((float)m_XRight, (float)(m_YRight / m_dNorm)));
                    PointF RightEnd = new PointF(m_ChartArea.Left, pos2.Y);
                    Pen TestPen = new Pen(Color.Black);
                    TestPen.DashStyle = DashStyle.Dot;
                    g.DrawLine(TestPen, pos1, LeftEnd);
                    g.DrawLine(TestPen, pos2, RightEnd);

                }
            }
            catch
            {
            }
            
		}
		
		/// <summary>
		/// A double-click resets the view to the full global X range and turns X auto-scaling back
		/// on. The shared entries are then updated.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick (e);
			GlobalChartDimensions globalDimensions = (GlobalChartDimensions)m_GlobalChartDimensionEntry.Get();
			globalDimensions.ViewXMin = globalDimensions.GlobalXMin;
			globalDimensions.ViewXMax = globalDimensions.GlobalXMax;
			
			// The value read here is replaced at once; only eAuto_x is written back.
			EAutoScalingType eAS = (EAutoScalingType)m_XAutoScalingEntry.Get();
			eAS = EAutoScalingType.eAuto_x;
			m_XAutoScalingEntry.Set(eAS);
			
			m_GlobalChartDimensionEntry.Set(globalDimensions);
			SubjectManager.Update();
		}
		
		/// <summary>
		/// Zooms the shared X view around its centre. A positive wheel delta widens the view by 10
		/// %, and a negative one narrows it by 10 %.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel (e);
			
			GlobalChartDimensions globalDimensions = (GlobalChartDimensions)m_GlobalChartDimensionEntry.Get();
			
			double dIntervall = globalDimensions.ViewXMax - globalDimensions.ViewXMin;
			double dfactor;
			double dCenter;
			
			if (dIntervall != 0)
			{
				dfactor = 1.1;
				
				if (e.Delta < 0)
				{
					dfactor = 0.9;
				}
				
				// Holds the new view width, not a centre. Example: view 0..100 with positive delta
				// gives a width of 110, so the view becomes -5..105. With a global range of 0..200
				// it is then clamped to 0..105.
				dCenter = dIntervall * dfactor;
				
				globalDimensions.ViewXMin = globalDimensions.ViewXMin + dIntervall / 2 - dCenter / 2;
				globalDimensions.ViewXMax = globalDimensions.ViewXMin + dCenter;
				
				// Clamping keeps both ends inside the global range. ViewXMax is clamped first and
				// ViewXMin after, so the result can be narrower than the computed width.
				if (globalDimensions.ViewXMax > globalDimensions.GlobalXMax)
					globalDimensions.ViewXMax = globalDimensions.GlobalXMax;
				
				if (globalDimensions.ViewXMax < globalDimensions.GlobalXMin)
					globalDimensions.ViewXMax = globalDimensions.GlobalXMin;
				
				if (globalDimensions.ViewXMin > globalDimensions.GlobalXMax)
					globalDimensions.ViewXMin = globalDimensions.GlobalXMax;
				
				if (globalDimensions.ViewXMin < globalDimensions.GlobalXMin)
					globalDimensions.ViewXMin = globalDimensions.GlobalXMin;
			}
			else
			{
				globalDimensions.ViewXMin = globalDimensions.GlobalXMin;
				globalDimensions.ViewXMax = globalDimensions.GlobalXMax;
			}
			
			EAutoScalingType eAS = (EAutoScalingType)m_XAutoScalingEntry.Get();
			
            // X auto-scaling stays on only when the view exactly equals the global range after
            // zooming; any partial view switches it off.
            if (globalDimensions.ViewXMin == globalDimensions.GlobalXMin && globalDimensions.ViewXMax == globalDimensions.GlobalXMax)
            {
                eAS = EAutoScalingType.eAuto_x;
            }
            else
            {
                eAS = EAutoScalingType.eNone;
            }
			
			m_XAutoScalingEntry.Set(eAS);
			
			m_GlobalChartDimensionEntry.Set(globalDimensions);
			SubjectManager.Update();
		}	
		
		/// <summary>
		/// The chart's context menu under its other name; the same menu as RALVONOContextMenu.
		/// </summary>
		public RALVONOContextMenu LMSContextMenu
		{
			get { return RALVONOContextMenu; }
			set { RALVONOContextMenu = value; }
		}

		/// <summary>
		/// Entry point after construction: stores the selector name used for line colours, then
		/// builds the graphs.
		/// </summary>
		public void Init(ArrayList DataGraphs, string SelectorName)
		{
			m_SelectorName = SelectorName;
			SetGraphs(DataGraphs);
		}
		
		/// <summary>
		/// Normalization is switched off before disposal. When disposing, the observer update lets
		/// other observers of the shared entry see the change before this observer is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{	
			m_NormalizeEntry.Set(false);
			if( disposing ) 
			{
				// notify all observers!!!! Normalize fix
				m_Observer.Update();
			}
			base.Dispose (disposing);
			if (m_ScrollManager != null)
			{
				m_ScrollManager.Dispose();
			}
			
			if (m_Observer != null)
			{
				m_Observer.Dispose();
			}
		}
		
		/// <summary>
		/// Every entry registered here can set HasEntryChanged in OnUpdateObserver. The two
		/// position-marker entries and the event-marker entry are registered only when they exist.
		/// </summary>
		private void RegisterEntries()
		{        
			m_Observer.Register(m_CommonRangeData);
			m_Observer.Register(m_RangeMarkerActiveState );
			m_Observer.Register(m_RangeMarkersLockState);
			m_Observer.Register(m_DataPickerActiveState);
			
			m_Observer.Register(m_GlobalChartDimensionEntry);
			m_Observer.Register(m_XAutoScalingEntry);
			m_Observer.Register(m_YAutoScalingEntry);
			m_Observer.Register(m_XScalingType);
			m_Observer.Register(m_YScalingType);			
			
			// The current viewer image is watched so that changing it drops the range marker and
			// recomputes the view.
			m_Observer.Register(QuanificationLogic.Instance.SourceData.ViewerCurrentImage);
			
			m_Observer.Register(m_GraphAppearance);
			
			// update after selector entry changed
			m_Observer.Register(m_CanDoRangeMarker);
			m_Observer.Register(m_ChannelROISortEntry); 
			m_Observer.Register(m_NormalizeEntry);
			
			if (m_PositionMarkerAxisValue != null) m_Observer.Register(m_PositionMarkerAxisValue);
			if (m_PositionMarkerEnabled != null) m_Observer.Register(m_PositionMarkerEnabled);

            if (m_EventMarkers != null)
            {
                m_EventMarkersEntry = m_EventMarkers.SubjectEntry;
                m_Observer.Register(m_EventMarkersEntry);
            }
		}

		protected  override void OnCreateControl()
		{
			base.OnCreateControl();
			// Without a graphics object the chart area may not have its final size yet; see the
			// note on this line.
			CreateGraphics().Dispose(); // Workaround - m_ChartArea has to have the right size!
			// Recomputes the transform now that the control has a handle.
			UpdateChartViewDimensions();
		}

		/// <summary>
		/// Replaces the graph list, and rebuilds the helper's list from the graphs' subject entries
		/// plus the X/Y scaling, appearance and normalize entries. A later change to any of these
		/// makes OnUpdateObserver rebuild the graphs.
		/// </summary>
		private void SetGraphs(ArrayList GraphsList)
		{
			ArrayList GraphEntryList = new ArrayList();
			m_DataGraphs.Clear();
			
			foreach(ResultObject resObjt in GraphsList)
			{
				// store graphs 
				m_DataGraphs.Add(resObjt);
				GraphEntryList.Add(resObjt.SubjectEntry);
			}

			GraphEntryList.Add(m_XScalingType);
			GraphEntryList.Add(m_YScalingType);
			GraphEntryList.Add(m_GraphAppearance);
			GraphEntryList.Add(m_NormalizeEntry);

			m_RebuildGraphListHelper.UpdateEntryList(GraphEntryList);

			RebuildGraphs(GraphsList);

			SetRangeMarkerDescription();
		}

		/// <summary>
		/// Maps an acquisition event type to a marker colour and a localized caption. Types not
		/// listed, for example 15, give black and an empty caption.
		/// </summary>
		private Color GetColorByEventTypeAndName(int Type, out string Text)
		{
			Color result = Color.Black;
			Text = "";

			switch (Type)
			{
				case -1:
					result = Color.Black;
					Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_Unspecific");
					break;
				case 0:
					result = Color.Blue;
                    Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_UserComment");
					break;
				case 1:
					result = Color.Blue;
                    Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_ChangeRequest");
					break;
				case 2:
					result = Color.Black;
                    Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_SwitchJob");
					break;
                case 3:
                    result = Color.Red;
                    Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_SwitchJobEnd");
                    break;
				case 4:
                    result = Color.Red;
                    Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_PrepareScan");
					break;
				case 5:
					result = Color.Black;
                    Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_StartScan");
					break;
				case 6:
					result = Color.Blue;
                    Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_StartPause");
					break;
				case 7:
					result = Color.Blue;
                    Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_FinishPause");
					break;
				case 8:
					result = Color.Black;
                    Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_TriggerIn");
					break;
				case 9:
					result = Color.Black;
                    Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_WaitTriggerIn");
					break;
				case 10:
					result = Color.Black;
                    Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_BleachPointLightOn");
					break;
				case 11:
					result = Color.Black;
                    Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_BleachPointLightOff");
					break;
				case 12:
					result = Color.Black;
                    Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_TriggerOutOnStart");
					break;
				case 13:
					result = Color.Black;
                    Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_TriggerOutOnEnd");
					break;
				case 14:
					result = Color.Black;
                    Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_TriggerOutOnFrame");
					break;
				case 99:
					result = Color.Black;
                    Text = ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_TriggerOut");
					break;
			}
			
			return result;
		}

        /// <summary>
        /// Removes all previously added markers, then adds one marker per timestamp of each event
        /// flagged bShowInGraph: its RelativeTime plus every extra timestamp, all with the same
        /// caption and colour. A "Viewer Pos" marker is added when both position-marker entries
        /// exist and the enabled entry is true.
        /// </summary>
        public void RebuildEventMarkers()
        {
            foreach (ChartGraphicsObjectBase item in m_ExistingEvents)
            {
                m_Chart.RemoveObject(item);
            }
            m_ExistingEvents.Clear();

            if (m_EventMarkers != null)
            {
                string Description;
                m_Events = m_EventMarkers.Events;
                foreach (AcquisitionEvent evt in m_Events)
                {
                    if (evt.bShowInGraph)
                    {
                        Color markerColor = GetColorByEventTypeAndName(evt.Type, out Description);
                        EventMarker marker = new EventMarker(evt.RelativeTime, Description + ": " + evt.Name, markerColor);
                        m_Chart.AddObject(marker);
                        m_ExistingEvents.Add(marker);
                        foreach (AcquisitionEvent.TimeInfo ti in evt.ExtraTimeStamps)
                        {
                            marker = new EventMarker(ti.RelativeTime, Description + ": " + evt.Name, markerColor);
                            m_Chart.AddObject(marker);
                            m_ExistingEvents.Add(marker);
                        }
                    }
                }
            }
            
            // The viewer position marker is rebuilt on every call, so moving the position only
            // needs this method to run again.
            bool EM_Enabled = false;
            double EM_Pos = 0;
            if (m_PositionMarkerAxisValue != null && m_PositionMarkerEnabled != null)
            {
                   EM_Enabled = (bool)m_PositionMarkerEnabled.Get();
                if (EM_Enabled)
                {
                    EM_Pos = (double)m_PositionMarkerAxisValue.Get();
                    EventMarker marker = new EventMarker(EM_Pos, "Viewer Pos", Color.Black);
                    m_Chart.AddObject(marker);
                    m_ExistingEvents.Add(marker);
                }
             }
             

            // Refresh repaints at once so the new markers appear without waiting for an
            // observer-driven paint.
            this.Refresh();
        }

        /// <summary>
        /// Removes the chart objects of the previous build and adds one new object per ResultObject
        /// whose Object is an IGraph: a QuantifyLineGraph in line mode or a BarGraph in bar mode.
        /// Axis units and label come from the graph processed last. Afterwards the chart's
        /// auto-scale limits are read back into the m_Auto fields.
        /// </summary>
        public void RebuildGraphs(ArrayList Graphs)
		{
			// m_dNorm returns to 1 on each rebuild, so only bar mode with normalization on can
			// change it. dMin and dMax are shared across all graphs.
			m_dNorm = 1;
            double dMax = 0;
            double dMin = 0;
			bool bFirst = true;
            bool bNormalize = (bool)m_NormalizeEntry.Get();
			IGraph theGraph = null; int iGraphCount = 0;

			try
			{
				m_eGraphType = (EGraphAppearance)m_GraphAppearance.Get();
				
				foreach(ChartGraphicsObjectBase tmp in m_ExistingGraphs)
				{
					m_Chart.RemoveObject(tmp);
				}
				
				// In eNone mode the old objects are removed and the method returns here, before
				// the list is cleared and before the auto-scale limits at the end are read.
				if (m_eGraphType == EGraphAppearance.eNone)
				{
					return;
				}
				
				m_ExistingGraphs.Clear();
	
				GlobalChartDimensions globalDimensions = (GlobalChartDimensions)m_GlobalChartDimensionEntry.Get();
				m_XAxisMin = globalDimensions.GlobalXMin;
				m_XAxisMax = globalDimensions.GlobalXMax;
				DrawZAxis = false;				
				
				foreach(ResultObject resObjt in Graphs)
				{
					IGraph tempGraph = resObjt.Object as IGraph; 
					
					if( tempGraph != null)
					{
                        theGraph = tempGraph;
						iGraphCount++;

                        // Both objects are created for every graph, but only the one matching the
                        // appearance mode is added to the chart.
                        QuantifyLineGraph tmp = new QuantifyLineGraph();

						// Line colour comes from the selector given to Init, while the line style
						// is always taken from the "Channels" selector.
						tmp.LineColor = resObjt.GetSelectorColor(m_SelectorName); 
						tmp.LineStyle = resObjt.GetSelectorLineStyle("Channels");
						
						BarGraph bg = new BarGraph();
						double dMaxX = theGraph.Axis.Max;
						double dMinX = theGraph.Axis.Min;
						LMSQuantity axisMax = new LMSQuantity();
												
						XUnit = theGraph.Axis.Unit;
						YUnit = theGraph.Unit;
						YDescriptionText = theGraph.Label;

						PointF[] bargraph = null;
						
                        // Pauses is filled only for non-container graphs, in both the bar and
                        // line branches.
                        ArrayList Pauses = new ArrayList();

						// Data-container graphs are read through their own indexer and bounds.
						// Other graphs are read point by point through GetPhysValAt.
						DataContainerGraph dcgraph = tempGraph as DataContainerGraph;
						if (dcgraph == null)
						{
							if (m_eGraphType == EGraphAppearance.eBar)
							{
								bargraph = new PointF[theGraph.Count];
								for(uint j = 0; j < (uint)theGraph.Count; j++)
								{
									PhysicalGraphValue pgv = theGraph.GetPhysValAt(j);
									bargraph[j] = pgv.ToPointF();
                                    // Indices of points flagged PauseAfter are collected as uint
                                    // so they can later become the line graph's Pauses array.
                                    if (pgv.PauseAfter)
                                        Pauses.Add(j);
                                    if (bFirst)
                                    {
                                        dMin = dMax = bargraph[j].Y;
                                        bFirst = false;
                                    }
                                    else
                                    {
                                        dMin = Math.Min(dMin, bargraph[j].Y);
                                        dMax = Math.Max(dMax, bargraph[j].Y);
                                    }
								}
                                // Normalization divides by the largest bar value seen so far
                                // across graphs. Example: bar values 2, 5 and 4 give m_dNorm = 5,
                                // so displayed values become 0.4, 1 and 0.8.
                                if(bNormalize)
                                    m_dNorm = dMax;
							}
							else if (m_eGraphType == EGraphAppearance.eLine)
							{
								for(uint j = 0; j < (uint)theGraph.Count; j++)
								{
									if (theGraph.GetPhysValAt(j).PauseAfter)
										Pauses.Add(j);
								}
							}
						}
						else
						{
							if (m_eGraphType == EGraphAppearance.eBar)
							{
								bargraph = new PointF[dcgraph.Count];
								for(uint j = 0; j < (uint)theGraph.Count; j++)
								{
									// Container bars are placed at AxisIndex + 1, so the first bar
									// sits at X = 1.
									bargraph[j].X = dcgraph[j].AxisIndex + 1;
									bargraph[j].Y = (float)dcgraph[j].Value;
								}

                                double minX, maxX, minY, maxY;
                                // Container bounds are used for the min/max instead of scanning
                                // the values.
                                dcgraph.GetBounds(out minX, out minY, out maxX, out maxY);

                                if (bFirst)
                                {
                                    dMin = minY;
                                    dMax = maxY;
                                    bFirst = false;
                                }
                                else
                                {
                                    dMin = Math.Min(dMin, minY);
                                    dMax = Math.Max(dMax, maxY);
                                }
                                if (bNormalize)
                                    m_dNorm = dMax;
							}
						}
						
						if (bargraph != null)
						{
							bg.XYWorldData = bargraph;
						}
						
						tmp.Graph = theGraph;

						if (m_eGraphType == EGraphAppearance.eLine)
						{
                            // Pauses is an ArrayList of uint, so ToArray with typeof(uint) yields
                            // the uint[] the line graph expects.
                            tmp.Pauses = (uint[])Pauses.ToArray(typeof(uint));
                            m_Chart.AddObject(tmp);
							GlobalChartDimensions globalDim = (GlobalChartDimensions)m_GlobalChartDimensionEntry.Get();
							m_XAxisMin = globalDim.GlobalXMin;
							m_XAxisMax = globalDim.GlobalXMax;
							m_XAxis.DrawMinorTicks = true;
							m_ExistingGraphs.Add(tmp);
						}
						else if (m_eGraphType == EGraphAppearance.eBar)
						{
							m_Chart.AddObject(bg);
							// Bar mode widens the X axis by one unit on each side so the outer
							// bars are not cut off at the edge.
							XAxisMin = theGraph.Axis.Min - 1;
							XAxisMax = theGraph.Axis.Max + 1;
							m_XAxis.ShowNiceTicks = true;
							m_ExistingGraphs.Add(bg);
						}
					}
				}

                // Export to the spectral database is offered only when exactly one IGraph was
                // built, it is a stack profile, and its source dimension is lambda or lambda
                // excitation.
                bool bCanDoExport = false;
                // Currently only if the only graph is a stack profile and only one selector scan was performed
                Graph_StackProfile stackProfile = theGraph as Graph_StackProfile;
                if (stackProfile != null && iGraphCount == 1)
                {
                    bCanDoExport = (stackProfile.SrcDimension == EStackProfileDimIdentifier.eDim_lambda || stackProfile.SrcDimension == EStackProfileDimIdentifier.eDim_lambda_excitation);
                }
                // Written on every rebuild, so the export option follows the current graphs.
                m_CanDoExportToDyeDBEntry.Value = bCanDoExport;

			}
			catch( Exception ex )
			{
				// Exceptions are traced and swallowed, so a failing graph leaves the chart partly
				// rebuilt rather than crashing the UI.
				SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
				dt.Write(ex);
				dt.Trace();
			}
			
			m_Chart.GetAutoScaleParameters(ref m_AutoXMin, ref m_AutoXMax, ref m_AutoYMin, ref m_AutoYMax, ref m_AutoZMin, ref m_AutoZMax);
		}

		
		/// <summary>
		/// Handles each observer update by checking which registered entries changed and reacting
		/// to each in turn. Steps that only affect drawing set bpaint, so the range text and one
		/// repaint are done once at the end.
		/// </summary>
		protected void OnUpdateObserver(object sender, EventArgs e)
		{
			bool bpaint = false;
			
			// The Y axis follows the normalize entry on every update, whether or not that entry
			// changed this time.
			m_YAxis.Normalize = this.m_NormalizeEntry.Value;
			
			if (m_Observer.HasEntryChanged(m_NormalizeEntry))
			{
				// Switching on saves the current Y range and auto mode and forces Y auto-scaling.
				// Switching off restores them. Example: a Y range of 0..4000 is saved, the
				// normalized view auto-scales, and turning normalization off puts 0..4000 back.
				if (m_NormalizeEntry.Value == true)
				{
					m_oldYmin = this.YAxisMin;
					m_oldYmax = this.YAxisMax;
					m_eOldAutoScalingType = m_eAutoScalingType;

                    this.AutoScalingType = EAutoScalingType.eAuto_y;
				}
				else
				{
					this.YAxisMin = m_oldYmin;
					this.YAxisMax = m_oldYmax;
					m_eAutoScalingType = m_eOldAutoScalingType;
				}
				bpaint = true;
			}
			
			// Any change to a graph entry, a scaling type, the appearance or normalize rebuilds
			// all graphs and recomputes the transform.
			if (m_RebuildGraphListHelper.HasOneEntryChanged())
			{
				// rebuild graphs
				RebuildGraphs(m_DataGraphs);
				UpdateChartViewDimensions();
				bpaint = true;
			}

			if (m_Observer.HasEntryChanged(m_EventMarkersEntry)|| m_Observer.HasEntryChanged(m_PositionMarkerAxisValue))
            {
                RebuildEventMarkers();
            }

            if (m_Observer.HasEntryChanged(m_RangeMarkerActiveState) == true)
			{
				SetRangeMarkerActiveState();
			}
			
			// A new viewer image deactivates the range marker and recomputes the view. It then
			// pushes the changed state to the other observers.
			if (m_Observer.HasEntryChanged(QuanificationLogic.Instance.SourceData.ViewerCurrentImage) == true)
			{
				m_RangeMarkerActiveState.Set(false);
				SetRangeMarkerActiveState();
				UpdateChartViewDimensions();
				// force observer update, so that the other plugin modules can update their state
				m_Observer.Update();
			}
			
			if( m_Observer.HasEntryChanged( m_GlobalChartDimensionEntry ) == true || 
			    m_Observer.HasEntryChanged( m_ChannelROISortEntry ) == true )
			{
				UpdateChartViewDimensions();
			}
			
			// Turning X auto-scaling on resets the shared view to the global range and notifies
			// the other observers before recomputing this chart's transform.
			if (m_Observer.HasEntryChanged(m_XAutoScalingEntry) == true)
			{
				EAutoScalingType eAS = (EAutoScalingType)m_XAutoScalingEntry.Get();
				GlobalChartDimensions globalDimensions = (GlobalChartDimensions)m_GlobalChartDimensionEntry.Get();
				
				if ((eAS & EAutoScalingType.eAuto_x) == EAutoScalingType.eAuto_x)
				{
					globalDimensions.ViewXMin = globalDimensions.GlobalXMin;
					globalDimensions.ViewXMax = globalDimensions.GlobalXMax;
					m_GlobalChartDimensionEntry.Set(globalDimensions);
					m_Observer.Update();
				}
				UpdateChartViewDimensions();
			}
			
			if (m_Observer.HasEntryChanged(m_YAutoScalingEntry) == true)
			{
			}
			
			
			// The shared range is applied to this chart's range control, so range markers in
			// coupled charts move together.
			if (m_Observer.HasEntryChanged(m_CommonRangeData) == true)
			{
				TwoValues commonRangeEntryValue = (TwoValues)m_CommonRangeData.Get();
				PositionRangeControl( new PointF( (float)commonRangeEntryValue.val1, 0), new PointF( (float)commonRangeEntryValue.val2, 0) );
				bpaint = true;
			}
			
			// all marked entries fall through cause we only need a paint event to update the chart
			if (bpaint == true)
			{
				SetRangeMarkerDescription();
				Invalidate();
				Update();
			}
		}
			
		/// <summary>
		/// Acts only when range markers are locked. Then it adds the range control at the shared
		/// range positions if it is active and not yet on the chart, or removes it if it is
		/// inactive. When unlocked, nothing changes.
		/// </summary>
		private void SetRangeMarkerActiveState()
		{
			bool bLocked = (bool)m_RangeMarkersLockState.Get();
			TwoValues range = (TwoValues) m_CommonRangeData.Get();
			bool bActive = (bool)m_RangeMarkerActiveState.Get();
			
			if (bLocked == true)
			{
				if (bActive == true)
				{
					if(!m_Chart.IsContained(m_RangeControl))
					{
						// The control takes the chart's transform before it is positioned, so its
						// world positions map to the right screen points.
						m_RangeControl.TheTransform = m_Chart.TheTransform;
						m_RangeControl.SetWorldPos1(new PointF((float)range.val1, 0));
						m_RangeControl.SetWorldPos2(new PointF((float)range.val2, 0));
	
						m_Chart.AddObject(m_RangeControl);
					}
				}
				else
				{
					m_Chart.RemoveObject(m_RangeControl);
				}

				SetRangeMarkerDescription();
				Refresh();
			}
		}
			
		/// <summary>
		/// Same pattern as SetRangeMarkerActiveState for the cross marker, also acting only while
		/// markers are locked.
		/// </summary>
		private void SetDataPickerActiveState()
		{
			bool bLocked = (bool)m_RangeMarkersLockState.Get();
			bool bActive = (bool)m_DataPickerActiveState.Get();
			
			if (bLocked == true)
			{
				if (bActive == true)
				{
					if(!m_Chart.IsContained(m_CrossMark))
					{
						m_CrossMark.TheTransform = m_Chart.TheTransform;
	
						m_Chart.AddObject(m_CrossMark);
					}
				}
				else
				{
					m_Chart.RemoveObject(m_CrossMark);
				}
				Refresh();
			}
		}
		
		/// <summary>
		/// Returns the result objects whose CalculatorName is not "Fit". The range description and
		/// DrawYRange need exactly one such graph to show values.
		/// </summary>
		private ArrayList ExtractNonFittedGraphs()
		{
			ArrayList GraphList = new ArrayList();

			foreach(ResultObject graph in m_DataGraphs)
			{
				if (graph.CalculatorName != "Fit")
				{
					GraphList.Add(graph);
				}
			}
			
			return GraphList;
		}

		/// <summary>
		/// Builds the X description text from the range marker. It sorts the two marker X values,
		/// looks up the single non-fit graph's values there, and formats x1, y1, x2, y2, dx and dy.
		/// With no such single graph, or an inactive marker, the text is cleared. Exceptions are
		/// written to the console.
		/// </summary>
		private void SetRangeMarkerDescription()
		{
            try
            {
                int round = 2;
                bool bNormalize = (bool)m_NormalizeEntry.Get();

                m_XLeft = m_RangeControl.WorldPos1.X;
                m_XRight = m_RangeControl.WorldPos2.X;

                GlobalChartDimensions viewdimension = (GlobalChartDimensions)m_GlobalChartDimensionEntry.Get();
				double dExchange;
				
                // WorldPos1 may lie right of WorldPos2, so the two are swapped to keep m_XLeft <=
                // m_XRight.
                if (m_RangeControl.WorldPos1.X > m_RangeControl.WorldPos2.X)
                {
                    dExchange = m_RangeControl.WorldPos1.X;
                    m_XLeft = m_RangeControl.WorldPos2.X;
                    m_XRight = dExchange;
                }
				
                // should only be shown in single selector views
                ArrayList GraphList = ExtractNonFittedGraphs();

                bool m_RangeMarkerActive = (bool)m_RangeMarkerActiveState.Get();

                if (GraphList.Count == 1 && m_RangeMarkerActive != false)
                {
                    ResultObject resultObject = (ResultObject)GraphList[0];
                    IGraph graph = resultObject.Object as IGraph;
                    if (graph == null) return;
					
					// Do this check otherwise y1 and y2 are not visible in the chart area
					// if the left or right part of the range markers tangents the graph.
					// In this case the range markers graphictools are outside the visible area.
					bool left = false, right = false;
					
                    // is outside of the graph, Clipping because of a bug in the fitting dialog. Lead to Exception by clicking OK
                    if (m_XLeft < graph.Axis.Min)
                    {
                    	left = true;
                    }
                    
                    // is outside of the graph, Clipping because of a bug in the fitting dialog. Lead to Exception by clicking OK
                    if (m_XRight < graph.Axis.Min)
                    {
                    	right = true;
                    }

					// is outside of the graph, Clipping because of a bug in the fitting dialog. Lead to Exception by clicking OK
                    if (m_XLeft > graph.Axis.Max)
                    {
                    	left = true;
                    }
                    
                    // is outside of the graph, Clipping because of a bug in the fitting dialog. Lead to Exception by clicking OK
                    if (m_XRight > graph.Axis.Max)
                    {
                    	right = true;
                    }
					
					m_YLeft = GraphConvert.GetIntensityByAxisIndex(m_XLeft, graph);
					m_YRight = GraphConvert.GetIntensityByAxisIndex(m_XRight, graph);
					
                    // With normalization on, the looked-up values are divided by the current Y
                    // axis maximum.
                    if (m_NormalizeEntry.Value)
                    {
                        m_YLeft = m_YLeft / (double)this.YAxisMax;
                        m_YRight = m_YRight / (double)this.YAxisMax;
                    }
					
					string sNYLeft = "-"; string sNYRight = "-"; string sDiff = "-";
					LMSQuantity q = new LMSQuantity();
                    q.BaseUnit = graph.Unit;
					
					if (!left)
					{
						q.Value = m_YLeft / (double)m_dNorm;
						sNYLeft = q.ToString();
					}
					
					if (!right)
					{
						q.Value = m_YRight / (double)m_dNorm;
						sNYRight = q.ToString();
					}
					
					if (!left && !right)
					{	
						q.Value = Math.Abs((m_YLeft / (double)m_dNorm) - (m_YRight / (double)m_dNorm));
						sDiff = q.ToString();
					}

					// The exponent comes from the global X span. X values are divided by 10^exp
					// and rounded to two decimals. Example: exp = 3 turns x = 1234.567 into 1.23.
					int exp = q.GetNiceExponent(viewdimension.GlobalXMax - viewdimension.GlobalXMin);
		
					base.XDescriptionText = String.Format("y1 = f(x1={0}) = {1}    y2 = f(x2={2}) = {3}    dx = {4}  dy = {5}",
									   					  Math.Round(m_XLeft / Math.Pow(10, (double)exp), round), 
									   					  sNYLeft,
       												  Math.Round(m_XRight / Math.Pow(10, (double)exp), round), 
									   				      sNYRight,
									   					  Math.Round(Math.Abs(m_XLeft - m_XRight) / Math.Pow(10, (double)exp), round), 
									   				  	  sDiff);
                }
                else
                {
                    base.XDescriptionText = "";
                }
                Invalidate();
                Update();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
		}

		
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			
			UpdateChartViewDimensions();
		}

		
		/// <summary>
		/// Rebuilds the X part of the chart transform from the shared dimensions. With X
		/// auto-scaling, the transform spans the chart area and the scroll bar is hidden. When
		/// zoomed, the full global range is stretched beyond the chart area and shifted so the view
		/// start sits at its left edge.
		/// </summary>
		private void UpdateChartViewDimensions()
		{
			GlobalChartDimensions globalDimensions = (GlobalChartDimensions)m_GlobalChartDimensionEntry.Get();
			EAutoScalingType eAS = (EAutoScalingType)m_XAutoScalingEntry.Get();
			
			m_XAxisMin = globalDimensions.GlobalXMin;
			m_XAxisMax = globalDimensions.GlobalXMax;
			
			int diffS = 0;
			double width = m_ChartArea.Width;
			m_eZoom = EChartZoom.eNone;
			
			if ((eAS & EAutoScalingType.eAuto_x) == EAutoScalingType.eAuto_x)
			{
				m_ScrollManager.SetRanges(globalDimensions.GlobalXMin, globalDimensions.GlobalXMax, globalDimensions.ViewXMin, globalDimensions.ViewXMax);
				m_HScroll.Visible = false;
			}
			else
			{
				bool bcondition = true;
				
				m_ScrollManager.SetRanges(globalDimensions.GlobalXMin, globalDimensions.GlobalXMax, globalDimensions.ViewXMin, globalDimensions.ViewXMax);

				if (globalDimensions.ViewXMax - globalDimensions.ViewXMin < globalDimensions.GlobalXMax - globalDimensions.GlobalXMin)
				{
					// The multiplication and difference checks guard both divisions below against
					// a zero view width, a zero chart width and a zero global span.
					bcondition = bcondition && ((globalDimensions.ViewXMax - globalDimensions.ViewXMin) * m_ChartArea.Width != 0);
					bcondition = bcondition && ((globalDimensions.GlobalXMax - globalDimensions.GlobalXMin) != 0);
					
					if (bcondition == true)
					{
						// Example: global 0..100, view 25..50 and chart width 400 give width = 100
						// / 25 * 400 = 1600 and diffS = 25 / 100 * 1600 = 400. The origin moves
						// 400 px left, so X = 25 lands on the left edge.
						width = (globalDimensions.GlobalXMax - globalDimensions.GlobalXMin) / (globalDimensions.ViewXMax - globalDimensions.ViewXMin) * m_ChartArea.Width;
						diffS = (int)((globalDimensions.ViewXMin - globalDimensions.GlobalXMin) / (globalDimensions.GlobalXMax - globalDimensions.GlobalXMin) * width);
					}
					
					m_eZoom = EChartZoom.eZoom_x;
				}
			}
			
			this.m_Chart.TheTransform.Origin = new PointF(m_ChartArea.Left - diffS, m_Chart.TheTransform.Origin.Y);
			this.m_Chart.TheTransform.EndPoint_X = new PointF(m_ChartArea.Left - diffS + (float)width, m_Chart.TheTransform.Origin.Y);
			Invalidate();
			Update();
		}
		
		/// <summary>
		/// Only a QuantificationChartContextMenu is accepted. Its menu events are then wired to
		/// this chart's handlers, and any other value is ignored. Each accepted assignment
		/// subscribes the handlers to that menu.
		/// </summary>
		public override RALVONOContextMenu RALVONOContextMenu
		{
			get
			{
				return base.RALVONOContextMenu;
			}
			set
			{
				QuantificationChartContextMenu myMenu = null;
				
				// try exclusive handling
				myMenu = value as QuantificationChartContextMenu;
				
				if (myMenu != null)
				{
					base.RALVONOContextMenu = (QuantificationChartContextMenu)value;
					
					QuantificationChartContextMenu menu = (QuantificationChartContextMenu)this.RALVONOContextMenu;
					
					menu.EventLineGraphSelect += new EventHandler(QuantificationSingleChartObserver_EventLineGraphSelect);
					menu.EventRangeMarkerSelect += new EventHandler(QuantificationSingleChartObserver_EventRangeMarkerSelect);
					menu.EventRangeMarkerZoomSelect += new EventHandler(QuantificationSingleChartObserver_EventRangeMarkerZoomSelect);
					menu.EventScalingCommand += new EventHandler(QuantificationSingleChartObserver_EventScalingCommand);
					menu.EventExportExcelCommand += new EventHandler(QuantificationSingleChartObserver_EventExportExcelCommand);
					menu.EventExportJpegCommand += new EventHandler(QuantificationSingleChartObserver_EventExportJpegCommand);
					menu.EventExportTiffCommand += new EventHandler(QuantificationSingleChartObserver_EventExportTiffCommand);
					menu.EventNormalizeCommand += new EventHandler(QuantificationSingleChartObserver_EventNormalizeCommand);
					menu.EventShowDataPointsCommand += new EventHandler(QuantificationSingleChartObserver_EventShowDataPointsCommand);
                    menu.EventExportToDyeDBCommand +=new EventHandler(QuantificationSingleChartObserver_EventExportToDyeDBCommand);
				}
			}
		}
		
		/// <summary>
		/// Rebuilds the graphs from the stored list; RebuildGraphs reads the appearance mode from
		/// its entry.
		/// </summary>
		private void QuantificationSingleChartObserver_EventBarGraphSelect(object sender, EventArgs e)
		{
			MenuCommand wasSelected = (MenuCommand)sender;
			
			RebuildGraphs(m_DataGraphs);
			Invalidate();
			Update();
		}
		
		private void QuantificationSingleChartObserver_EventLineGraphSelect(object sender, EventArgs e)
		{
			MenuCommand wasSelected = (MenuCommand)sender;
			
			RebuildGraphs(m_DataGraphs);
			Invalidate();
			Update();
		}
		
		/// <summary>
		/// Exports the stored graphs under the chart name with the current normalize state.
		/// </summary>
		private void QuantificationSingleChartObserver_EventExportExcelCommand(object sender, EventArgs e)
		{
			QuantificationCommandExportExcel commandExportExcel = new QuantificationCommandExportExcel();
			commandExportExcel.Graphs = m_DataGraphs;
			commandExportExcel.Name = base.ChartName;
            commandExportExcel.DoNotShowSelector = this.DoNotShowSelectorName;
            commandExportExcel.NormalizeData = (bool)m_NormalizeEntry.Get();
            
			commandExportExcel.Do();
		}
		
		/// <summary>
		/// Renders the export at a fixed 600 x 400 size. The chart area is laid out for that size,
		/// the transform recomputed, the bitmap drawn, and then the on-screen area and transform
		/// restored. The export command runs only after the restore.
		/// </summary>
		private void QuantificationSingleChartObserver_EventExportJpegCommand(object sender, EventArgs e)
		{
		   
			// maintain ave the old settings
			Rectangle oldChartRect = new Rectangle( m_ChartArea.Location, m_ChartArea.Size);
			
			// set to standard size => Tiff dimensions
			using (Graphics g = this.CreateGraphics())
				m_ChartArea = CalculateOptimalChartArea(g, new Rectangle(0,0,600,400));
			UpdateChartViewDimensions();
           
			QuantificationCommandExportJpeg commandExportJpeg = new QuantificationCommandExportJpeg();
			commandExportJpeg.Image = DrawChartBitmap(Color.White, new Size (600, 400));

            // reset the original settings
            m_ChartArea = new Rectangle(oldChartRect.Location, oldChartRect.Size);
			UpdateChartViewDimensions();
		   
			commandExportJpeg.Do();
		}

        /// <summary>
        /// Produces the same 600 x 400 white-background bitmap as the exports, without resizing the
        /// chart area first.
        /// </summary>
        public Bitmap CreateChartBitmap()
        {
            return DrawChartBitmap(Color.White, new Size(600, 400));
        }

		private void QuantificationSingleChartObserver_EventExportTiffCommand(object sender, EventArgs e)
		{
			// maintain ave the old settings
			Rectangle oldChartRect = new Rectangle(m_ChartArea.Location, m_ChartArea.Size);
			
			// set to standard size => Tiff dimensions
			using (Graphics g = this.CreateGraphics())
				m_ChartArea = CalculateOptimalChartArea(g, new Rectangle(0,0,600,400));
			UpdateChartViewDimensions();
			
			QuantificationCommandExportTiff commandExportTiff = new QuantificationCommandExportTiff();
			commandExportTiff.Image = DrawChartBitmap(Color.White, new Size (600, 400));
			
			// reset the original settings
			m_ChartArea = new Rectangle(oldChartRect.Location, oldChartRect.Size);
			UpdateChartViewDimensions();
			
			commandExportTiff.Do();
		}
		
		/// <summary>
		/// Opens the scaling dialog only while a context menu is set.
		/// </summary>
		private void QuantificationSingleChartObserver_EventScalingCommand(object sender, EventArgs e)
		{
            MenuCommand mc = (MenuCommand)sender;
			if (RALVONOContextMenu != null)
			{
				DoScaling();
			}
		}

        /// <summary>
        /// Adds the stack profile to the spectral database. The loop keeps the last result object's
        /// cast, which is the only one when RebuildGraphs enabled this option. The flag passed is
        /// true for the lambda dimension and false for lambda excitation.
        /// </summary>
        private void QuantificationSingleChartObserver_EventExportToDyeDBCommand(object sender, EventArgs e)
        {
            MenuCommand mc = (MenuCommand)sender;
            if (RALVONOContextMenu != null)
            {
                Graph_StackProfile stackProfile= null;
                // there is only one graph at this time, otherwise this option wouldn't appear
                foreach (ResultObject graph in m_DataGraphs)
                {
                    stackProfile = graph.Object as Graph_StackProfile;
                }
                if (stackProfile != null)
                {
                    QuanificationLogic.Instance.AddROIToSpectralDB(stackProfile, "Exct Spectrum", stackProfile.SrcDimension == EStackProfileDimIdentifier.eDim_lambda);
                }
            }
        }            

		/// <summary>
		/// Removes the range control and marks the marker inactive, then notifies all observers so
		/// coupled charts follow.
		/// </summary>
		private void QuantificationSingleChartObserver_EventRangeMarkerSelect(object sender, EventArgs e)
		{
			MenuCommand wasSelected = (MenuCommand)sender;
			
			if(m_Chart.IsContained(m_RangeControl))
			{
				m_Chart.RemoveObject(m_RangeControl);
				m_RangeMarkerActiveState.Set(false);
                SubjectManager.Update();
			}

            Invalidate();
            Update();
		}

		/// <summary>
		/// Zooms the shared view to the range between the two markers, in either order. It turns X
		/// auto-scaling off and removes the range marker, then notifies all observers.
		/// </summary>
		private void QuantificationSingleChartObserver_EventRangeMarkerZoomSelect(object sender, EventArgs e)
		{
			MenuCommand wasSelected = (MenuCommand)sender;
			
			if (m_Chart.IsContained(m_RangeControl))
			{
				double xmin, xmax;
				
				xmin = m_RangeControl.WorldPos1.X;
				xmax = m_RangeControl.WorldPos2.X;
				
				GlobalChartDimensions tmpGlobalDimensions = (GlobalChartDimensions)m_GlobalChartDimensionEntry.Get();
				double tmp;
				
				if (m_RangeControl.WorldPos1.X > m_RangeControl.WorldPos2.X)
				{
					tmp = m_RangeControl.WorldPos1.X;
					xmin = m_RangeControl.WorldPos2.X;
					xmax = tmp;
				}
				
				tmpGlobalDimensions = (GlobalChartDimensions)m_GlobalChartDimensionEntry.Get();
				
			   tmpGlobalDimensions.ViewXMin = xmin;
				tmpGlobalDimensions.ViewXMax = xmax;
				
				m_GlobalChartDimensionEntry.Set(tmpGlobalDimensions);
				m_XAutoScalingEntry.Set(EAutoScalingType.eNone);
				m_Chart.RemoveObject(m_RangeControl);
				m_RangeMarkerActiveState.Set(false);
				
				SubjectManager.Update();
			}
			
			Invalidate();
			Update();
		}
		
		/// <summary>
		/// When a container couples charts, each scroll position is published so the coupled charts
		/// can follow.
		/// </summary>
		public override void OnHScrollPositionChanged(Int32 pos)
		{
			base.OnHScrollPositionChanged(pos);
			if (CommonScrollPos != null)
			{
				CommonScrollPos.Set(pos);
				SubjectManager.Update();
			}
		}

		/// <summary>
		/// Moves the shared range only when the action is not a mouse move, so coupled charts
		/// update at the end of a drag. The description text is refreshed on every call, including
		/// during the drag.
		/// </summary>
		public override void OnRangeValuesChanged(PointF pos1, PointF pos2, EMouseAction Action)
		{	
			base.OnRangeValuesChanged (pos1, pos2,Action);
			
			if (Action != EMouseAction.eMouseMove)
			{
				TwoValues twoValue = new TwoValues();
				twoValue.val1 = pos1.X;
				twoValue.val2 = pos2.X;
				m_CommonRangeData.Set(twoValue);
				
				m_Observer.Update();
				Invalidate();
				Update();
			}
			
			SetRangeMarkerDescription();
		}

		// is necessary for updating the Range Marker States in the Observer List
		public override void OnGraphicsObjectAdded(ChartGraphicsObjectBase GraphicsObject)
		{
			base.OnGraphicsObjectAdded(GraphicsObject);
			bool canDoRangeMarker = (bool)m_CanDoRangeMarker.Get();
			
			// Adding a range control marks the range marker active for all observers. Adding a
			// cross marker does the same for the data picker.
			if (GraphicsObject is RangeControl)
			{
				m_RangeMarkerActiveState.Set(true);
				SubjectManager.Update();
			}
			
			if (GraphicsObject is CrossMarker)
			{
				m_DataPickerActiveState.Set(true);
				m_Observer.Update();
			}
		}
		
		// is necessary for updating the Range Marker States in the Observer List
		public override void OnGraphicsObjectRemoved(ChartGraphicsObjectBase GraphicsObject)
		{
			base.OnGraphicsObjectRemoved(GraphicsObject);
			bool canDoRangeMarker = (bool)m_CanDoRangeMarker.Get();
			
			// Mirrors OnGraphicsObjectAdded: removal marks the corresponding state inactive.
			if (GraphicsObject is RangeControl)
			{
				m_RangeMarkerActiveState.Set(false);
				SubjectManager.Update();
			}
			
			if (GraphicsObject is CrossMarker)
			{
				m_DataPickerActiveState.Set(false);
				m_Observer.Update();
			}
		}


		/// <summary>
		/// Adds or removes the cross tool according to the menu item's checked state.
		/// </summary>
		private void QuantificationSingleChartObserver_EventCrossMarkerSelect(object sender, EventArgs e)
		{
			MenuCommand mc = (MenuCommand)sender;
			
			if (mc.Checked == true)
			{
				SetTool(EChartTools.eCross);
			}
			else
			{
				RemoveTool(EChartTools.eCross);
			}
			
			Invalidate();
			Update();
		}

		private void QuantificationSingleChartObserver_EventShowDataPointsCommand(object sender, EventArgs e)
		{
			MenuCommand mc = (MenuCommand)sender;
			// Shows or hides the individual points of line graphs to match the menu item's checked
			// state.
			ShowLineGraphPoints = mc.Checked;
			
			Invalidate();
			Update();
		}
		
		/// <summary>
		/// Opens the scaling dialog with X values scaled by 10^lExp, and Y values and modes taken
		/// from the chart. OK applies the dialog's Y range and auto mode plus the X view scaled
		/// back. Cancel restores the Y range, both auto modes and the X view saved here. The change
		/// handlers update the chart live while the dialog is open.
		/// </summary>
		protected override void DoScaling()
		{
			try 
			{
				LMSQuantity axisMax = new LMSQuantity();
				GlobalChartDimensions tmpGlobalDimensions = (GlobalChartDimensions)m_GlobalChartDimensionEntry.Get();
				
				double ymin = YAxisMin;
				double ymax = YAxisMax;
				
				EAutoScalingType eASLeft = (EAutoScalingType)m_XAutoScalingEntry.Get();
				EAutoScalingType eASRight = EAutoScalingType.eNone;
				
				EScalingType eSTLeft = (EScalingType)m_XScalingType.Get();
				EScalingType eSTRight = (EScalingType)m_YScalingType.Get();
				
				// X auto mode comes from the shared entry, but Y auto mode comes from this chart's
				// own AutoScalingType.
				if ((EAutoScalingType.eAuto_y & base.AutoScalingType) == EAutoScalingType.eAuto_y)
				{
					eASRight = EAutoScalingType.eAuto_y;
				}
				else
				{
					eASRight = EAutoScalingType.eNone;
				}
				
				ChartScalingDialog dlg = new ChartScalingDialog(false);
				
				// exponent calculation is put into CommonDataStructure
				int lExp = axisMax.GetNiceExponent(tmpGlobalDimensions.GlobalXMax - tmpGlobalDimensions.GlobalXMin);
				int lYExp = axisMax.GetNiceExponent(YAxisMax - YAxisMin);
				
				// Example: lExp = 3 shows a view start of 2000 as 2 in the dialog.
				double xmin = tmpGlobalDimensions.GlobalXMin / Math.Pow(10, lExp);
				double xmax = tmpGlobalDimensions.GlobalXMax / Math.Pow(10, lExp);
				
				double zoomxmin = tmpGlobalDimensions.ViewXMin / Math.Pow(10, lExp);
				double zoomxmax = tmpGlobalDimensions.ViewXMax / Math.Pow(10, lExp);
				
				// attantion no back position set after aborting mode or if the OK button was not pressed!!!
				if (dlg.Init(zoomxmin, zoomxmax, ymin, ymax, eASLeft, eASRight, eSTLeft, eSTRight) == true)
				{
					
					dlg.SetMaximalXRange(xmin, xmax);
					// Y input is limited to +/-1E13 rather than to the data range.
					dlg.SetMaximalYRange(-1E13, 1E13);
					dlg.EventAutoScalingState += new EventHandler(OnScalingDialog_AutoScalingChanged);
					dlg.EventMinMaxSettingsChanged += new EventHandler(OnScalingDialog_MinMaxChanged);
					dlg.EventScalingTypeChanged += new EventHandler(OnScalingDialog_ScalingTypeChanged);
					dlg.BringToFront();
					dlg.Location = PointToScreen(new Point((this.Width - dlg.Width) / 2, (this.Height - dlg.Height) / 2));
					DialogResult result = dlg.ShowDialog();
					
					if (result == DialogResult.OK)
					{
						m_eAutoScalingType = dlg.YAutoScaling;
						
						this.YAxisMin = dlg.Ymin;
						this.YAxisMax = dlg.Ymax ;
						
						GlobalChartDimensions globalDimensions = (GlobalChartDimensions)m_GlobalChartDimensionEntry.Get();
				
						// Dividing by 10^-lExp multiplies by 10^lExp, reversing the scaling above.
						// Example: dialog 2.5 with lExp = 3 gives 2500.
						globalDimensions.ViewXMin = dlg.Xmin / Math.Pow(10, -lExp);
						globalDimensions.ViewXMax = dlg.Xmax / Math.Pow(10, -lExp);
						
						m_GlobalChartDimensionEntry.Set(globalDimensions);
						SubjectManager.Update();
					}
					else
					{
						this.YAxisMin = ymin;
						this.YAxisMax = ymax;
						m_XAutoScalingEntry.Set(eASLeft);
						m_eAutoScalingType = eASRight;
						
						GlobalChartDimensions globalDimensions = (GlobalChartDimensions)m_GlobalChartDimensionEntry.Get();
				
						globalDimensions.ViewXMin = tmpGlobalDimensions.ViewXMin;
						globalDimensions.ViewXMax = tmpGlobalDimensions.ViewXMax;
						
						m_GlobalChartDimensionEntry.Set(globalDimensions);
						SubjectManager.Update();
					}
					
					// Handlers are detached before disposal so the dialog holds no reference back
					// to this chart.
					dlg.EventAutoScalingState -= new EventHandler(OnScalingDialog_AutoScalingChanged);
					dlg.EventMinMaxSettingsChanged -= new EventHandler(OnScalingDialog_MinMaxChanged);
					dlg.EventScalingTypeChanged -= new EventHandler(OnScalingDialog_ScalingTypeChanged);
					dlg.Dispose();
					
					Invalidate();
					Update();
				}
			}
			catch( Exception  e )
			{
				System.Console.WriteLine( e.Message );
			}
		}
		
		/// <summary>
		/// Live handler: switching X auto on resets the view and the dialog's X fields to the
		/// global range. Switching Y auto on loads the chart's auto-scale Y limits into the dialog.
		/// The new modes are then stored and pushed to all observers.
		/// </summary>
		private void OnScalingDialog_AutoScalingChanged(object sender, EventArgs e)
		{
			LMSQuantity axisMax = new LMSQuantity();
			ChartScalingDialog scaleDlg = (ChartScalingDialog)sender;
			EAutoScalingType eAS = (EAutoScalingType)m_XAutoScalingEntry.Get();
			GlobalChartDimensions globalDimensions = (GlobalChartDimensions)m_GlobalChartDimensionEntry.Get();
			int lExp = axisMax.GetNiceExponent(globalDimensions.GlobalXMax - globalDimensions.GlobalXMin);
				
			if ((scaleDlg.XAutoScaling & EAutoScalingType.eAuto_x) == EAutoScalingType.eAuto_x)
			{
				globalDimensions.ViewXMin = globalDimensions.GlobalXMin;
				globalDimensions.ViewXMax = globalDimensions.GlobalXMax;
				
				scaleDlg.Xmin = globalDimensions.GlobalXMin / Math.Pow(10, lExp);
				scaleDlg.Xmax = globalDimensions.GlobalXMax / Math.Pow(10, lExp);
				m_GlobalChartDimensionEntry.Set(globalDimensions);
			}
			
			m_XAutoScalingEntry.Set(scaleDlg.XAutoScaling);
			m_eAutoScalingType = scaleDlg.YAutoScaling;
			
			if ((m_eAutoScalingType & EAutoScalingType.eAuto_y) == EAutoScalingType.eAuto_y)
			{
				scaleDlg.Ymin = m_AutoYMin;
				scaleDlg.Ymax = m_AutoYMax ;
			}
			
			SubjectManager.Update();
		}
		
		/// <summary>
		/// Live handler: applies the dialog's X values, scaled back by 10^lExp, and its Y values
		/// while the dialog is open.
		/// </summary>
		private void OnScalingDialog_MinMaxChanged(object sender, EventArgs e)
		{
			LMSQuantity axisMax = new LMSQuantity();
			ChartScalingDialog scaleDlg = (ChartScalingDialog)sender;
			
			GlobalChartDimensions globalDimensions = (GlobalChartDimensions)m_GlobalChartDimensionEntry.Get();
			
			int lExp = axisMax.GetNiceExponent(globalDimensions.GlobalXMax - globalDimensions.GlobalXMin);
			
			globalDimensions.ViewXMin = scaleDlg.Xmin / Math.Pow(10, -lExp);
			globalDimensions.ViewXMax = scaleDlg.Xmax / Math.Pow(10, -lExp);
			
			YAxisMin = scaleDlg.Ymin;
			YAxisMax = scaleDlg.Ymax;
			
			m_GlobalChartDimensionEntry.Set(globalDimensions);
			SubjectManager.Update();
		}
		
		private void OnScalingDialog_ScalingTypeChanged(object sender, EventArgs e)
		{
			ChartScalingDialog scaleDlg = (ChartScalingDialog)sender;
		}
		
		/// <summary>
		/// The setter only stores the mode; RebuildGraphs reads the mode from the appearance entry
		/// again, replacing this value on the next rebuild.
		/// </summary>
		public EGraphAppearance GraphDataViewStyle
		{
			get
			{
				return m_eGraphType;
			}
			set
			{
				m_eGraphType = value;
			}
		}

		/// <summary>
		/// Writes the menu item's checked state to the shared normalize entry. The resulting
		/// observer update saves or restores the Y range and rebuilds the graphs.
		/// </summary>
		private void QuantificationSingleChartObserver_EventNormalizeCommand(object sender, EventArgs e)
		{
			MenuCommand command = (MenuCommand)sender;
			m_NormalizeEntry.Set(command.Checked);
			SubjectManager.Update();
		}
    }
}
