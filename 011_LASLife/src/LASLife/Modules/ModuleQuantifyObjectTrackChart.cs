using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SoftwarePatterns;
using VelmeTro.GUI;
using VelmeTro.General;
using Quantification;
using ChartControl;
using CommonDataStructures;

namespace LASLife.Modules 
{

	/// <summary>
	/// Optional module in ModuleGroupQuantify:ModuleGroupQuantify.
	/// Displays Motion Chart
	/// </summary>
	public class ModuleQuantifyObjectTrackChart : LMSControlPanel
	{
		// Observer
		protected IObserver m_Observer;

		// Chart
		protected QuantificationSingleChartObserver m_Chart;

		// Result Container
		protected IQuantificationResults m_MotionResults;

		// Chart Object
		protected ChartSubjectEntries m_ChartEntries;

		// ------------------------------------------------------------------------------

		// Filtered Object
		protected ResultObject m_obj; 

		// Constructor
		public ModuleQuantifyObjectTrackChart()
		{
			Text = "Object Velocity";

			// Create Result Base Classes.
			m_MotionResults = QuanificationLogic.Instance.TrackingResults;

			// Create Chart Entries used to setup chart
			m_ChartEntries = new ChartSubjectEntries("ModuleQuantifyObjectTrackChart");
			m_ChartEntries.CanDoRangeMarkerEntry.Set(false);

			
			QuantificationChartContextMenu contextMenu =  new QuantificationChartContextMenu(m_ChartEntries);

			// Generate Charts.
			m_Chart = new QuantificationSingleChartObserver(m_ChartEntries, null, null, null);
			m_Chart.LMSContextMenu = contextMenu;
			m_Chart.Name = "Motion Speed";
			m_Chart.BackColor = LMSColor.GrayWhite;
			m_Chart.ChartBackColor = Color.White;
			m_Chart.GridColor = LMSColor.GrayWhite;
			m_Chart.ActivRanger = false;
			Controls.Add(m_Chart);



            //////// TRACKING THE CLASSES REQUIRED FOR THE PLOTING AND LABELING
            // Get Current Track Object and observe this
            ArrayList ResultsMotion = m_MotionResults.Select(new Hashtable(),"");
            // The fourth entry of the tracking results is used, following the order in which
            // tracking fills the container. Fewer than four results throws here.
            m_obj = (ResultObject)ResultsMotion[3];

            //this is as the order of commands in the tracking; the first three object in the container is only
            // the text
            // the 4th is position display
            //after that actually the velocity

            // Register Module for any changes.
            LinkHelp("DLG_quantify_object_velocity.html");
            // The observer is registered before the first chart update so later changes of the
            // results, dimensions and tracked object all trigger a redraw.
            m_Observer = SubjectManager.CreateObserver("ModuleQuantifyObjectTrackChart");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_MotionResults.SubjectEntry);
            m_Observer.Register(m_ChartEntries.GlobalChartDimensionEntry);
            if (m_obj != null)
            {
                m_Observer.Register(m_obj.SubjectEntry);
            }

            UpdateChart();

		}


		// ----------------------------------------------------------
		// Used to draw charts
		private void UpdateChart()
		{
			ArrayList ResultsMotion = m_MotionResults.Select(new Hashtable(),"");
			MinMaxUpdate(ResultsMotion);

			// Generate Array List of Graphs for X and Y Coordinates
			ArrayList ObjectList = new ArrayList();

            // Only a graph entry is charted; any other object type, or no object, leaves the
            // chart empty.
            if (m_obj != null && m_obj.Object is Graph)   //obviously the different entries are different elements 
            {                            // in the results container!                              
                ObjectList.Add(m_obj);
            }

			// Setup Chart
			m_Chart.Init(ObjectList, "Channels");
		}

		/// <summary>
		/// Merges the axis ranges of all graphs into one global X range. With no graphs the range
		/// stays at 0 to 0.
		/// </summary>
		private void MinMaxUpdate(ArrayList ResultGraphList)
		{
			double GlobalMin = 0;
			double GlobalMax = 0;
			bool first = true;
			foreach (ResultObject resultObj in ResultGraphList)
			{
				// Determine Active Range in respect to inverted Axis Orientations
				IGraph graph = resultObj.Object as IGraph;

				if (graph != null) 
				{
					// Min and Max are sorted so inverted axes still give a valid range, e.g. Min
					// 10 and Max 2 give 2 to 10.
					double min = Math.Min(graph.Axis.Min, graph.Axis.Max);
					double max = Math.Max(graph.Axis.Min, graph.Axis.Max);

					if (first) 
					{
						GlobalMin = min;
						GlobalMax = max;
						first = false;
					} 
					else 
					{
						GlobalMin = Math.Min(GlobalMin, min);
						GlobalMax = Math.Max(GlobalMax, max);
					}
				}
			}

			// Get Active Dimensions from Active Forms
			GlobalChartDimensions GlobalChartDim = (GlobalChartDimensions)m_ChartEntries.GlobalChartDimensionEntry.Get();

			// Scaling Section

			// Contains Auto Scale the current view?
			bool bAutoScaleView = GlobalChartDim.ViewXMax >= GlobalChartDim.GlobalXMax && GlobalChartDim.ViewXMin < GlobalChartDim.GlobalXMax;

			// Contains Time Scale the current view?
			bool bTimeScaleView = GlobalChartDim.GlobalXMax != 0 && GlobalChartDim.GlobalXMax < GlobalMax;
		
			// Now really set the x axis global values
			GlobalChartDim.GlobalXMax = GlobalMax;
			// The view flags are computed above from the old global maximum, so they must be read
			// before these assignments.
			GlobalChartDim.GlobalXMin = GlobalMin;

			EAutoScalingType xAutoScaleType = (EAutoScalingType)m_ChartEntries.XAutoScalingTypeEntry.Get();

			// Equals always Auto Scaling!!
			if (xAutoScaleType == EAutoScalingType.eAuto_x)
			{
				// Linear auto scaling always shows the full global range.
				GlobalChartDim.ViewXMax = GlobalChartDim.GlobalXMax;
				GlobalChartDim.ViewXMin = GlobalChartDim.GlobalXMin;
			}
		
			// Adapt to current X Axis min/max
			if (bAutoScaleView)
			{
				if (bTimeScaleView)
				{
					// Time Scaling shifts ViewMax to the right
					double oldViewSpace = GlobalChartDim.ViewXMax - GlobalChartDim.ViewXMin;
					
					// A time scaled view keeps its width and slides right, e.g. view 20 to 30 with
					// new maximum 45 becomes 35 to 45.
					if (oldViewSpace > 0)
					{
						GlobalChartDim.ViewXMax = GlobalChartDim.GlobalXMax;
						GlobalChartDim.ViewXMin = GlobalChartDim.ViewXMax - oldViewSpace;
					}
				}
			}

			// Now tell everybody about the new dimensions
			m_ChartEntries.GlobalChartDimensionEntry.Set(GlobalChartDim);
			
			// Rerender View
			SubjectManager.Update();
		}


		// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			if( disposing && m_Observer != null)
			{
				m_Observer.Dispose();
			}

			base.Dispose( disposing );
		}

		// Using Alignment
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// Resize Chart

			m_Chart.Location = new Point (10,35);
			// Leaves a 10 pixel margin on each side and 35 pixels at the top for the caption.
			m_Chart.Size = new Size (Width-20, Height-45);
		}

		// Communication callback
		protected void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(m_MotionResults.SubjectEntry)) 
			{
				// Remove from Observer!!
				if (m_obj != null) 
				{
					// The old tracked object is unregistered before a new one is picked so changes
					// of a replaced object no longer trigger updates.
					m_Observer.UnRegister(m_obj.SubjectEntry);
				}		

				// Get new object to monitor for change
				ArrayList Results = m_MotionResults.Select(new Hashtable(),"");
				m_obj = Results.Count > 3 ? (ResultObject)Results[3] : null;
				if (m_obj != null) 
				{
					m_Observer.Register(m_obj.SubjectEntry);
				}
	
				UpdateChart();
			}

			// A change of the tracked object alone also redraws; if both entries changed, the
			// chart is drawn twice.
			if (m_obj != null && m_Observer.HasEntryChanged(m_obj.SubjectEntry)) 
			{
				UpdateChart();
			}
		}
	}
}
