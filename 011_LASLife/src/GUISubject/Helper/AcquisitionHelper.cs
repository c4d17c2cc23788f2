using System;
using System.Collections.Generic;
using CommonDataStructures;
using ResLibrary;

namespace GUISubject.Helper
{
	/// <summary>
	/// Texts of the acquisition events and times of a running acquisition.
	/// </summary>
	public static class AcquisitionHelper
	{
		/// <summary>
		/// Resource names of the event types (BRABETIX.ELDMEventType), indexed by type; the
		/// quantification charts name the types the same way.
		/// </summary>
		private static readonly string[] m_EventTypeIDs = new string[]
		{
			"ID_QuantificationSingleChartObserver_UserComment",
			"ID_QuantificationSingleChartObserver_ChangeRequest",
			"ID_QuantificationSingleChartObserver_SwitchJob",
			"ID_QuantificationSingleChartObserver_SwitchJobEnd",
			"ID_QuantificationSingleChartObserver_PrepareScan",
			"ID_QuantificationSingleChartObserver_StartScan",
			"ID_QuantificationSingleChartObserver_StartPause",
			"ID_QuantificationSingleChartObserver_FinishPause",
			"ID_QuantificationSingleChartObserver_TriggerIn",
			"ID_QuantificationSingleChartObserver_WaitTriggerIn",
			"ID_QuantificationSingleChartObserver_BleachPointLightOn",
			"ID_QuantificationSingleChartObserver_BleachPointLightOff",
			"ID_QuantificationSingleChartObserver_TriggerOutOnStart",
			"ID_QuantificationSingleChartObserver_TriggerOutOnEnd",
			"ID_QuantificationSingleChartObserver_TriggerOutOnFrame"
		};

		/// <summary>
		/// Type of the trigger out events that the quantification adds itself.
		/// </summary>
		private const int TriggerOutEventType = 99;

		/// <summary>
		/// Seconds as "hh:mm:ss.fff"; hours count on past 24, a negative time gets a '-'.
		/// </summary>
		public static string CreateTimeString(double Seconds)
		{
			TimeSpan time = TimeSpan.FromMilliseconds(Math.Round(Math.Abs(Seconds) * 1000.0));
			return string.Format("{0}{1:00}:{2:00}:{3:00}.{4:000}",
				Seconds < 0 ? "-" : "",
				Math.Floor(time.TotalHours), time.Minutes, time.Seconds, time.Milliseconds);
		}

		/// <summary>
		/// The name of the event's type; empty for an unknown type.
		/// </summary>
		public static string ExtractEventType(AcquisitionEvent Event)
		{
			if (Event.Type == -1)
			{
				return ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_Unspecific");
			}
			if (Event.Type == TriggerOutEventType)
			{
				return ResObj.Instance.GetString("ID_QuantificationSingleChartObserver_TriggerOut");
			}
			if (Event.Type >= 0 && Event.Type < m_EventTypeIDs.Length)
			{
				return ResObj.Instance.GetString(m_EventTypeIDs[Event.Type]);
			}
			return "";
		}

		/// <summary>
		/// The event at the index of the list; null when the index lies outside it.
		/// </summary>
		public static AcquisitionEvent GetEventByItemIndex(List<AcquisitionEvent> Events, int Index)
		{
			if (Events == null || Index < 0 || Index >= Events.Count)
			{
				return null;
			}
			return Events[Index];
		}
	}
}
