using System;
using System.Drawing;
using System.Windows.Forms;
using LASLife.Modules;

namespace LASLife.Forms
{
	/// <summary>
	/// Borderless window that shows the image histogram over a gamma slider while the slider is
	/// moved, so the effect of the slider can be seen on the histogram.
	/// </summary>
	public class FormHistogram : System.Windows.Forms.Form
	{
		#region Members

		private ModuleImageHistogram m_Histogram;

		#endregion

		#region Construction

		public FormHistogram()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			m_Histogram = new ModuleImageHistogram();
			SuspendLayout();
			// 
			// m_Histogram
			// 
			m_Histogram.Dock = DockStyle.Fill;
			// 
			// FormHistogram
			// 
			Controls.Add(m_Histogram);
			FormBorderStyle = FormBorderStyle.None;
			Name = "FormHistogram";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			TopMost = true;
			ResumeLayout(false);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Places the window right above a slider: SliderLocation is the slider's top left corner
		/// on the screen, SliderSize its size; the window is as wide as the slider and
		/// HistogramHeight high.
		/// </summary>
		public void SetWindowPosition(Point SliderLocation, Size SliderSize, int HistogramHeight)
		{
			Location = new Point(SliderLocation.X, SliderLocation.Y - HistogramHeight);
			Size = new Size(SliderSize.Width, HistogramHeight);
		}

		/// <summary>
		/// Closes the window; it is disposed with it.
		/// </summary>
		public void CloseWindow()
		{
			Close();
		}

		#endregion
	}
}
