using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using FSGUILibrary.ScanningTemplate;

namespace FSMxGUILibrary.Common.Tools
{
	/// <summary>
	/// Sends messages of a template to the CAM (remote control) clients.
	/// </summary>
	public class CamMessageNotifier
	{
		/// <summary>
		/// Sends the message through the template (only with the CAM licence).
		/// </summary>
		public void Notify(ScanningTemplate template, string message)
		{
			template.SendCAMMessage(message);
		}
	}

	/// <summary>
	/// Tells the CAM clients the mosaic task of a well (its area and tiles) whenever the mosaic of
	/// the well changes. The message is posted to the template's message loop, so that a burst of
	/// changes (start and end point in x and y) goes out once per well.
	/// </summary>
	public class AsyncMessageSendMosaicTaskToCAMProcessor
	{
		#region Members
		private readonly CamMessageNotifier m_Notifier;
		private readonly ScanningTemplate m_Template;
		private readonly List<Point> m_Pending = new List<Point>();
		#endregion

		public AsyncMessageSendMosaicTaskToCAMProcessor(CamMessageNotifier notifier, ref ScanningTemplate template)
		{
			m_Notifier = notifier;
			m_Template = template;
			if (m_Template != null)
			{
				m_Template.MosaicChanged += new Action<int, int>(OnMosaicChanged);
			}
		}

		private void OnMosaicChanged(int u, int v)
		{
			lock (m_Pending)
			{
				if (m_Pending.Contains(new Point(u, v)))
				{
					return;
				}
				m_Pending.Add(new Point(u, v));
			}
			if (m_Template.IsHandleCreated && !m_Template.IsDisposed)
			{
				m_Template.BeginInvoke(new Action(SendPending));
			}
			else
			{
				SendPending();
			}
		}

		private void SendPending()
		{
			Point[] wells;
			lock (m_Pending)
			{
				wells = m_Pending.ToArray();
				m_Pending.Clear();
			}
			foreach (Point place in wells)
			{
				if (m_Template.IsDisposed || place.X >= m_Template.CountOfWellsX || place.Y >= m_Template.CountOfWellsY)
				{
					continue;
				}
				ScanWell well = m_Template.Matrix.Well[0][place.X][place.Y];
				m_Notifier.Notify(m_Template, string.Format(CultureInfo.InvariantCulture,
					"/inf:mosaictask /slide:1 /wellx:{0} /welly:{1} /startx:{2} /starty:{3} /endx:{4} /endy:{5} /tilesx:{6} /tilesy:{7}",
					place.X + 1, place.Y + 1, well.MosaicStartX, well.MosaicStartY, well.MosaicEndX, well.MosaicEndY, well.XCountOfFields, well.YCountOfFields));
			}
		}
	}
}
