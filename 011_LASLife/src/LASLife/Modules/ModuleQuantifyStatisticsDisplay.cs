using System;
using System.Windows.Forms;
using GUISubject;
using VelmeTro.GUI;
using Quantification;
using SoftwarePatterns;

namespace LASLife.Modules
{
	/// <summary>
	/// Control to show the statistics tables of the current intensity quantification tool (line
	/// profile, stack profile, histogram or PSF).
	/// </summary>
	public class ModuleQuantifyStatisticsDisplay : LMSControlPanel
	{
		protected SoftwarePatterns.IObserver m_Observer;
		private string m_HelpID;

		protected QuantificationStatisticsContainer m_LineProfileStatistics;
		protected QuantificationStatisticsContainer m_StackProfileStatistics;
		protected QuantificationStatisticsContainer m_HistogramStatistics;
		protected QuantificationStatisticsContainer m_PSFStatistics;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ModuleQuantifyStatisticsDisplay"/> class.
		/// </summary>
		public ModuleQuantifyStatisticsDisplay()
		{
			QuanificationLogic logic = QuanificationLogic.Instance;
			// All four containers are built up front; UpdateDisplay only swaps which one is shown.
			m_LineProfileStatistics = CreateContainer(logic.QuantifyEntries.LineProfileEntries, logic.LineProfileResults);
			m_StackProfileStatistics = CreateContainer(logic.QuantifyEntries.StackProfileEntries, logic.StackProfileResults);
			m_HistogramStatistics = CreateContainer(logic.QuantifyEntries.HistogramEntries, logic.HistogramResults);
			m_PSFStatistics = CreateContainer(logic.QuantifyEntries.PSFEntries, logic.PSFResults);

			this.Name = "ModuleQuantifyStatisticsDisplay";
			this.HelpIcon = true;
			this.HelpClicked += new EventHandler(this.Panel_HelpClicked);

			m_Observer = SubjectManager.CreateObserver("ModuleQuantifyStatisticsDisplay");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(logic.QuantifyEntries.CurrentQuantifyTool);

			UpdateDisplay();
		}

		private static QuantificationStatisticsContainer CreateContainer(ChartSubjectEntries Entries, QuantificationResultsCollection Results)
		{
			return new QuantificationStatisticsContainer(Entries.ROISelection, Entries.ChannelSelection, Entries.Sorting, Results);
		}

		protected override void Dispose(bool disposing)
		{
			if (this.m_Observer != null)
			{
				this.m_Observer.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ResizeContainers();
		}

		/// <summary>
		/// Each container keeps a 10 pixel margin at the sides and bottom and a 35 pixel band at
		/// the top for the caption.
		/// </summary>
		private void ResizeContainers()
		{
			foreach (QuantificationStatisticsContainer container in new QuantificationStatisticsContainer[] { m_LineProfileStatistics, m_StackProfileStatistics, m_HistogramStatistics, m_PSFStatistics })
			{
				container.Location = new System.Drawing.Point(10, 35);
				container.Size = new System.Drawing.Size(this.Width - 20, this.Height - 45);
			}
		}

		protected void OnUpdateObserver(object sender, EventArgs e)
		{
			UpdateDisplay();
		}

		/// <summary>
		/// Shows the statistics of the current tool; for another tool the last shown stay.
		/// </summary>
		private void UpdateDisplay()
		{
			switch ((EQuantifyQuantifyToolType)QuanificationLogic.Instance.QuantifyEntries.CurrentQuantifyTool.Get())
			{
				case EQuantifyQuantifyToolType.eLineProfile:
					ShowStatistics(m_LineProfileStatistics, "Line Profile Statistics", "LineProfileStatistics");
					break;
				case EQuantifyQuantifyToolType.eStackProfile:
					ShowStatistics(m_StackProfileStatistics, "Stack Profile Statistics", "StackProfileStatistics");
					break;
				case EQuantifyQuantifyToolType.eHistogram:
					ShowStatistics(m_HistogramStatistics, "Histogram Statistics", "HistogramStatistics");
					break;
				case EQuantifyQuantifyToolType.ePSF:
					ShowStatistics(m_PSFStatistics, "PSF Statistics", "PSFStatistics");
					break;
			}
			ResizeContainers();
			this.Refresh();
		}

		private void ShowStatistics(QuantificationStatisticsContainer Container, string Caption, string HelpID)
		{
			foreach (QuantificationStatisticsContainer container in new QuantificationStatisticsContainer[] { m_LineProfileStatistics, m_StackProfileStatistics, m_HistogramStatistics, m_PSFStatistics })
			{
				if (container == Container)
				{
					this.Controls.Add(container);
				}
				else
				{
					this.Controls.Remove(container);
				}
			}
			this.Text = Caption;
			this.m_HelpID = HelpID;
		}

		private void Panel_HelpClicked(object sender, System.EventArgs e)
		{
			GUISubjectNode.Instance.HelpID.Set(this.m_HelpID);
			this.m_Observer.Update();
		}
	}
}
