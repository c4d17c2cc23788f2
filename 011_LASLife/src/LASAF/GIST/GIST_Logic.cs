using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using TaldeVel;
using GUISubject;
using GUISubject.SubjectNodes;

namespace LASAF.GIST
{
	/// <summary>
	/// The statistics of the current GIST event list (GISTSubjectNode.GISTEventsElementID) that
	/// the GIST charts show: the events per frame and the photon counts of all events.
	/// </summary>
	public class GIST_Logic
	{
		#region Members
		private static readonly GIST_Logic m_Instance = new GIST_Logic();
		private readonly ArrayList m_EventsPerFrame = new ArrayList();
		private readonly ArrayList m_SortedPhotonCountColumn = new ArrayList();
		#endregion

		private GIST_Logic()
		{
		}

		public static GIST_Logic Instance
		{
			get { return m_Instance; }
		}

		/// <summary>
		/// One PointF per frame: X the frame number (from 1), Y the number of events in it.
		/// </summary>
		public ArrayList EventsPerFrame
		{
			get { return m_EventsPerFrame; }
		}

		/// <summary>
		/// The photon counts (doubles) of all events, ascending.
		/// </summary>
		public ArrayList SortedPhotonCountColumn
		{
			get { return m_SortedPhotonCountColumn; }
		}

		/// <summary>
		/// Reads the current event list anew; without one both lists are empty.
		/// </summary>
		public void RefreshDataFromContainer()
		{
			m_EventsPerFrame.Clear();
			m_SortedPhotonCountColumn.Clear();

			DMGISTEventList events = DataManager.GetElementWithoutException(GISTSubjectNode.Instance.GISTEventsElementID.Value) as DMGISTEventList;
			if (events == null)
			{
				return;
			}
			try
			{
				ulong frames = events.GetGISTEventListDescription().NumberOfFrames;
				int[] counts = new int[frames];
				List<double> photons = new List<double>();
				// each event: frame, x, y, photon count
				foreach (double[] gistEvent in events.GetGISTEvents())
				{
					if (gistEvent[0] >= 0 && gistEvent[0] < frames)
					{
						counts[(ulong)gistEvent[0]]++;
					}
					photons.Add(gistEvent[3]);
				}
				for (int frame = 0; frame < counts.Length; frame++)
				{
					m_EventsPerFrame.Add(new PointF(frame + 1, counts[frame]));
				}
				photons.Sort();
				foreach (double photon in photons)
				{
					m_SortedPhotonCountColumn.Add(photon);
				}
			}
			finally
			{
				events.Dispose();
			}
		}
	}
}
