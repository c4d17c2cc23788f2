/*
 * Panel that hosts one quantification chart built from chart entries and results. It disposes its
 * observer when one is set, and keeps the chart inset inside the panel on every resize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quantification;
using SoftwarePatterns;

namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for ModuleQuantifySingleChartDisplay.
	/// </summary>
	public class ModuleQuantifySingleChartDisplay : VelmeTro.GUI.LMSControlPanel
	{
		#region member variables

		protected IObserver						m_Observer				= null;

		protected 	QuantificationChartContainer	m_ChartContainer	= null;

		#endregion

		/// <summary>
		/// This constructor creates no chart container, so a subclass using it must set
		/// m_ChartContainer before the first resize.
		/// </summary>
		protected ModuleQuantifySingleChartDisplay()
		{
		}

		public ModuleQuantifySingleChartDisplay( ChartSubjectEntries QEntries, QuantificationResultsCollection Results)
		{
			m_ChartContainer = new QuantificationChartContainer( QEntries, Results);
			this.Controls.Add( m_ChartContainer);
		}

		protected override void Dispose( bool disposing )
		{
			if ( null != m_Observer )
			{
				m_Observer.Dispose();
			}

			base.Dispose( disposing );
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			m_ChartContainer.Location = new Point( 10, 25);

			// Example: a 300 x 200 panel gives a 280 x 165 chart at (10, 25), leaving 10 pixels at
			// the left, right and bottom.
			m_ChartContainer.Size = new Size( this.Width-20, this.Height-35);
		}
	}
}
