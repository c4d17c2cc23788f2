using System;
using System.Collections;
using System.Drawing;

using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.General;
using ChartControl;

using Quantification;
using SoftwarePatterns;
using CommonDataStructures;

namespace LASLife.Modules
{
	/// <summary>
	/// Shows the graphs of one motion result store (speed or direction distribution of the motion
	/// vector field) in one chart; the chart follows the results whenever they change.
	/// </summary>
	public class ModuleQuantifyMotionChartDisplay : LMSControlPanel
	{
		protected IObserver m_Observer;
		protected QuantificationSingleChartObserver m_Chart;
		private EventMarkers m_EventMarkers;
		private string m_HelpID;

		protected IQuantificationResults m_MotionResults;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="MotionResults">store of results to be used in display</param>
		/// <param name="Entries">chart settings (scaling, appearance, range marker) of the chart</param>
		/// <param name="HelpID">help entry of the chart, also the name of the panel and its observer</param>
		public ModuleQuantifyMotionChartDisplay(IQuantificationResults MotionResults, ChartSubjectEntries Entries, string HelpID) : base()
		{
			this.Name = HelpID;
			m_HelpID = HelpID;
			m_MotionResults = MotionResults;
			// Motion charts show no acquisition events, so their marker list stays empty.
			m_EventMarkers = new EventMarkers();

			m_Chart = new QuantificationSingleChartObserver(Entries, m_EventMarkers, m_MotionResults.PositionMarkerAxisValue, m_MotionResults.PositionMarkerEnabled);
			m_Chart.Name = HelpID;
			m_Chart.BackColor = LMSColor.GrayWhite;
			m_Chart.ChartBackColor = Color.White;
			m_Chart.GridColor = LMSColor.GrayWhite;
			Controls.Add(m_Chart);

			m_Observer = SubjectManager.CreateObserver(HelpID);
			m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
			m_Observer.Register(m_MotionResults.SubjectEntry);

			this.HelpIcon = true;
			this.HelpClicked += new EventHandler(this.Panel_HelpClicked);

			// The results may have been calculated before the panel was opened.
			UpdateChart();
		}

		/// <summary>
		/// Shows the graphs among the results; the chart is hidden while there are none.
		/// </summary>
		private void UpdateChart()
		{
			ArrayList Graphs = new ArrayList();
			foreach (ResultObject r in m_MotionResults.GetAllResultObjects())
			{
				if (r.Object is IGraph)
				{
					Graphs.Add(r);
				}
			}

			m_Chart.Visible = Graphs.Count > 0;
			// A distribution with a known range keeps a fixed y axis, else the chart scales itself.
			if (m_MotionResults.GetMaximalPossibleValue() != 0)
			{
				m_Chart.YAxisMin = m_MotionResults.GetMinimalPossibleValue();
				m_Chart.YAxisMax = m_MotionResults.GetMaximalPossibleValue();
				m_Chart.AutoScalingType = EAutoScalingType.eNone;
			}
			else
			{
				m_Chart.AutoScalingType = EAutoScalingType.eAuto_y;
			}
			m_Chart.Init(Graphs, "Channels");
			m_Chart.ChartName = m_MotionResults.Name;
		}

		/// <summary>
		/// Release resources
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_Observer != null) m_Observer.Dispose();
				if (m_EventMarkers != null) m_EventMarkers.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// OnResize()
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The chart fills the panel with a 10-pixel margin at the sides and bottom and a
			// 35-pixel band at the top.
			m_Chart.Location = new Point(10, 35);
			m_Chart.Size = new Size(Width - 20, Height - 45);
		}

		/// <summary>
		/// Publishes the chart's help ID, so the help view shows its topic.
		/// </summary>
		private void Panel_HelpClicked(object sender, EventArgs e)
		{
			GUISubject.GUISubjectNode.Instance.HelpID.Set(m_HelpID);
			m_Observer.Update();
		}

		/// <summary>
		/// OnUpdateObserver
		/// </summary>
		protected void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(m_MotionResults.SubjectEntry))
			{
				UpdateChart();
			}
		}
	}
}
