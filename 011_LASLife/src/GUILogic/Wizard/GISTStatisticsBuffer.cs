using TaldeVel;
using GUISubject;
using GUISubject.SubjectNodes;

namespace GUILogic.Wizard.GIST
{
	/// <summary>
	/// The event list whose statistics the GIST wizard shows: the one the GIST subject node names
	/// as the current events element.
	/// </summary>
	public sealed class GISTStatisticsBuffer
	{
		private static readonly GISTStatisticsBuffer m_Instance = new GISTStatisticsBuffer();

		private GISTStatisticsBuffer()
		{
		}

		public static GISTStatisticsBuffer Instance
		{
			get { return m_Instance; }
		}

		/// <summary>
		/// Data container ID of the current event list; 0 when there is none.
		/// </summary>
		public int GetCurrentEventlistId()
		{
			return GISTSubjectNode.Instance.GISTEventsElementID.Value;
		}

		/// <summary>
		/// Name of the current event list; empty when there is none.
		/// </summary>
		public string GetCurrentEventlistName()
		{
			DMObject eventList = DataManager.GetElementWithoutException(GetCurrentEventlistId());
			if (eventList == null)
			{
				return "";
			}
			string name = eventList.Name;
			eventList.Dispose();
			return name;
		}
	}
}
