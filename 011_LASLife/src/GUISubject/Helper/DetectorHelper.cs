using System.Collections.Generic;
using HWServerConnection;

namespace GUISubject.Helper
{
	/// <summary>
	/// Finds the detection units (detectors) of the confocal system
	/// (ServerStateNode_Root.Instance.Confocal.DetectorList).
	/// </summary>
	public static class DetectorHelper
	{
		/// <summary>
		/// The detectors of the system; with DescannedOnly only the internal spectral (descanned)
		/// detectors, without the external ones.
		/// </summary>
		public static List<ServerStateNode_Detector> GetDetectionUnits(bool DescannedOnly)
		{
			List<ServerStateNode_Detector> detectors = new List<ServerStateNode_Detector>();
			foreach (ServerStateNode_Detector detector in ServerStateNode_Root.Instance.Confocal.DetectorList)
			{
				if (!DescannedOnly || detector.IsSPChannel.Value)
				{
					detectors.Add(detector);
				}
			}
			return detectors;
		}

		/// <summary>
		/// The detectors whose name contains the text ("NDD" for the non-descanned detectors),
		/// ignoring case.
		/// </summary>
		public static List<ServerStateNode_Detector> GetFilteredDetectionUnits(string Filter)
		{
			List<ServerStateNode_Detector> detectors = new List<ServerStateNode_Detector>();
			string filter = Filter.ToUpperInvariant();
			foreach (ServerStateNode_Detector detector in ServerStateNode_Root.Instance.Confocal.DetectorList)
			{
				if (detector.ChannelName.Value.ToUpperInvariant().Contains(filter))
				{
					detectors.Add(detector);
				}
			}
			return detectors;
		}
	}
}
