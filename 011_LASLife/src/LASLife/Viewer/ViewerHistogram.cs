/*
 * Keeps the histogram curves in step with a viewer. The constructor registers an observer on the
 * viewer's image ID, frame index and active channels. Each change recomputes the curves only while
 * the control is visible, and becoming visible recomputes them, so a hidden control catches up
 * when shown. OnPaint only reads m_Histograms and never triggers a calculation. Dispose unhooks
 * and releases the observer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GUISubject;
using ImageProcessing;
using SoftwarePatterns;
using TaldeVel;
using VelmeTro.Drawing;

namespace LASLife.Viewer
{
	/// <summary>
	/// Histogram of the frame the viewer shows: one curve per active channel, the intensity range
	/// of the channel split into 256 bins from left to right and the counts scaled to the highest
	/// bin of all curves. It follows the viewer's image, frame and active channels.
	/// </summary>
	public class ViewerHistogram : LMSBufferedUserControl
	{
		#region Members
		/// <summary>
		/// Also fixes the size of the array handed to the filter and the number of points per drawn
		/// curve.
		/// </summary>
		private const int m_nBins = 256;
		/// <summary>
		/// Pixels left free on each side around the frame and the curves.
		/// </summary>
		private const int m_nMargin = 4;
		/// <summary>
		/// Picked by channel index modulo 8, so channel 8 reuses red.
		/// </summary>
		private static readonly Color[] m_ChannelColors = { Color.Red, Color.Lime, Color.Blue, Color.White, Color.Yellow, Color.Cyan, Color.Magenta, Color.Orange };

		private ViewerControlMultiple.SubjectNode m_ViewerSubject;
		private IObserver m_Observer;
		/// <summary>
		/// One filter serves all channels: InputImage is set once per calculation, Parameters once
		/// per channel.
		/// </summary>
		private HistogramFilter m_HistogramFilter = new HistogramFilter();
		/// <summary>
		/// Per channel the bin counts, or null for a channel that is not shown.
		/// </summary>
		private int[][] m_Histograms = new int[0][];
		#endregion

		#region Construction/Destruction
		public ViewerHistogram(ViewerControlMultiple.SubjectNode viewerSubject)
		{
			m_ViewerSubject = viewerSubject;
			Name = "ViewerHistogram";
			BackColor = Color.Black;
			// All painting happens in OnPaint with double buffering, and resizing repaints so the
			// curves rescale to the new area.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);

			m_Observer = SubjectManager.CreateObserver("ViewerHistogram");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_ViewerSubject.CurrentImageID);
			m_Observer.Register(m_ViewerSubject.CurrentImageFrameIndex);
			m_Observer.Register(m_ViewerSubject.ActiveChannels);
		}

		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				// The observer is set to null afterwards, so a second Dispose skips this block.
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Counts the histogram of every active channel of the current frame; a missing image
		/// clears the curves.
		/// </summary>
		private void CalculateHistograms()
		{
			DMImage image = DataManager.RetrieveImage(m_ViewerSubject.CurrentImageID.Value);
			if (image == null)
			{
				m_Histograms = new int[0][];
				return;
			}

			int channelCount = image.GetImageDescription().NumberOfChannels;
			uint activeChannels = m_ViewerSubject.ActiveChannels.Value;
			// Sized by the image's channel count; inactive channels keep null entries, which
			// OnPaint skips.
			m_Histograms = new int[channelCount][];
			m_HistogramFilter.InputImage = image;
			for (int channel = 0; channel < channelCount; channel++)
			{
				// Bit n of ActiveChannels selects channel n: a value of 5 (binary 101) counts
				// channels 0 and 2 only.
				if ((activeChannels & (1u << channel)) == 0)
					continue;

				HistogramFilter.ParameterSet parameters = new HistogramFilter.ParameterSet();
				parameters.NumElementsInArray = m_nBins;
				parameters.HistogramArray = new HistogramFilter.HistoValue[m_nBins];
				// A negative frame index is clamped to frame 0 before the cast to uint.
				parameters.FrameNum = (uint)Math.Max(0, m_ViewerSubject.CurrentImageFrameIndex.Value);
				parameters.ChannelNum = channel;
				m_HistogramFilter.Parameters = parameters;
				m_HistogramFilter.GenerateOutputData();

				int[] counts = new int[m_nBins];
				for (int bin = 0; bin < m_nBins; bin++)
				{
					// The filter fills the array passed in parameters, so the counts are copied
					// out of it after GenerateOutputData.
					counts[bin] = parameters.HistogramArray[bin].HistValue;
				}
				m_Histograms[channel] = counts;
			}
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Changes arriving while hidden are dropped; OnVisibleChanged recalculates when the
			// control is shown again.
			if (!Visible)
				return;
			CalculateHistograms();
			Invalidate();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
			{
				CalculateHistograms();
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);

			Rectangle area = ClientRectangle;
			area.Inflate(-m_nMargin, -m_nMargin);
			// A control smaller than twice the margin shows only the cleared background.
			if (area.Width <= 0 || area.Height <= 0)
				return;

			// Starting at 1 avoids a division by zero when every count is zero or no curve exists.
			// One maximum over all curves scales them alike.
			int maximum = 1;
			foreach (int[] counts in m_Histograms)
			{
				if (counts == null)
					continue;
				foreach (int count in counts)
				{
					maximum = Math.Max(maximum, count);
				}
			}

			g.DrawRectangle(Pens.Gray, area);
			for (int channel = 0; channel < m_Histograms.Length; channel++)
			{
				int[] counts = m_Histograms[channel];
				if (counts == null)
					continue;

				PointF[] points = new PointF[m_nBins];
				for (int bin = 0; bin < m_nBins; bin++)
				{
					// Example: an area 201 px wide and 101 px high with maximum 50. Bin 255 lands
					// at Left+200, and a count of 50 at Bottom-100, i.e. Top+1. A count of 0 lies
					// on Bottom.
					points[bin] = new PointF(area.Left + bin * (area.Width - 1) / (float)(m_nBins - 1),
					                         area.Bottom - counts[bin] * (area.Height - 1) / (float)maximum);
				}
				using (Pen pen = new Pen(m_ChannelColors[channel % m_ChannelColors.Length]))
				{
					g.DrawLines(pen, points);
				}
			}
		}
		#endregion
	}
}
