using System;
using System.Collections;
using System.Collections.Generic;
using SoftwarePatterns;
using TaldeVel;

namespace CommonDataStructures
{
	/// <summary>
	/// One element of the data container as the program's trees and lists see it: its name, type,
	/// size, status and description, its parent and children. The ExperimentManager makes one node
	/// per element and refreshes it when the data container reports the element changed; State
	/// changes then, and ChildrenState when children came or went.
	/// </summary>
	public class DCNode : IDisposable
	{
		#region Fields
		private static ISubject s_Subject = null;
		private ExperimentManager m_Manager;
		private int m_ElementID;
		private int m_ParentID = 0;
		private string m_Name = "";
		private Type m_Type = typeof(DMObject);
		/// <summary>
		/// Null until Children is first read.
		/// </summary>
		private List<DCNode> m_Children = null;
		private DMImageDescription m_ImageDescription = null;
		private DMGISTEventListDescription m_GISTEventListDescription = null;
		private ArrayList m_TimeStampList = new ArrayList();
		private ulong m_MemorySize = 0;
		private ITSubjectEntry<uint> m_DataStatus;
		private uint m_MemoryStatus = 0;
		private bool m_ExperimentSaved = true;
		private ITSubjectEntry<int> m_State;
		private ITSubjectEntry<int> m_ChildrenState;
		#endregion

		#region Constructor
		internal DCNode(ExperimentManager Manager, int ElementID)
		{
			m_Manager = Manager;
			m_ElementID = ElementID;
			if (s_Subject == null)
			{
				s_Subject = SubjectManager.CreateSubject("DCNode");
			}
			m_State = s_Subject.CreateEntry<int>("State" + ElementID.ToString(), 0);
			m_ChildrenState = s_Subject.CreateEntry<int>("ChildrenState" + ElementID.ToString(), 0);
			m_DataStatus = s_Subject.CreateEntry<uint>("DataStatus" + ElementID.ToString(), 0);
		}
		#endregion

		#region Properties
		public int ElementID
		{
			get { return m_ElementID; }
		}

		public string Name
		{
			get { return m_Name; }
		}

		/// <summary>
		/// The element's wrapper class, e.g. typeof(DMImage).
		/// </summary>
		public Type Type
		{
			get { return m_Type; }
		}

		/// <summary>
		/// Null for the root and for an element outside the tree.
		/// </summary>
		public DCNode Parent
		{
			get { return m_ParentID == 0 ? null : m_Manager.GetNode(m_ParentID); }
		}

		public List<DCNode> Children
		{
			get
			{
				lock (m_Manager.SyncRoot)
				{
					if (m_Children == null)
					{
						m_Children = m_Manager.GetChildNodes(m_ElementID);
					}
					return m_Children;
				}
			}
		}

		/// <summary>
		/// The description of an image, null for other elements.
		/// </summary>
		public DMImageDescription ImageDescription
		{
			get { return m_ImageDescription; }
		}

		/// <summary>
		/// The description of a GIST event list, null for other elements.
		/// </summary>
		public DMGISTEventListDescription GISTEventListDescription
		{
			get { return m_GISTEventListDescription; }
		}

		/// <summary>
		/// The trigger outputs the acquisition of an image recorded in its scanner settings (each
		/// output -1 when not recorded); read anew on every call.
		/// </summary>
		public DMTriggerOutValues TriggerOutValues
		{
			get
			{
				DMTriggerOutValues values = new DMTriggerOutValues();
				DMImage image = (m_ImageDescription == null) ? null : GetDataContainerElement() as DMImage;
				if (image == null)
					return values;
				XMLAnalysator_HWScannerSetting setting = new XMLAnalysator_HardwareSettings(image).Setting.ScannerSetting;
				values.OutTrigger = (int)GetRecord(setting, "OutTrigger", values.OutTrigger);
				values.OutTriggerOnSeriesStart = (int)GetRecord(setting, "OutTriggerOnSeriesStart", values.OutTriggerOnSeriesStart);
				values.OutTriggerOnSeriesEnd = (int)GetRecord(setting, "OutTriggerOnSeriesEnd", values.OutTriggerOnSeriesEnd);
				values.OutTriggerOnStartDeltaTime = GetRecord(setting, "OutTriggerOnStartDeltaTime", values.OutTriggerOnStartDeltaTime);
				values.SyncOutTriggerCycle = (int)GetRecord(setting, "SyncOutTriggerCycle", values.SyncOutTriggerCycle);
				values.SyncOutTriggerDeltaTime = GetRecord(setting, "SyncOutTriggerDeltaTime", values.SyncOutTriggerDeltaTime);
				values.SyncOutTriggerPulseCount = (int)GetRecord(setting, "SyncOutTriggerPulseCount", values.SyncOutTriggerPulseCount);
				values.SyncOutTriggerStartOffset = (int)GetRecord(setting, "SyncOutTriggerStartOffset", values.SyncOutTriggerStartOffset);
				return values;
			}
		}

		/// <summary>
		/// The frame time stamps (DateTime) of an image, empty for other elements.
		/// </summary>
		public ArrayList TimeStampList
		{
			get { return m_TimeStampList; }
		}

		public ulong MemorySize
		{
			get { return m_MemorySize; }
		}

		/// <summary>
		/// The element's data status; changes whenever its data changed.
		/// </summary>
		public ITSubjectEntry<uint> DataStatus
		{
			get { return m_DataStatus; }
		}

		public uint MemoryStatus
		{
			get { return m_MemoryStatus; }
		}

		/// <summary>
		/// False for an experiment with unsaved changes; true for everything else.
		/// </summary>
		public bool ExperimentSaved
		{
			get { return m_ExperimentSaved; }
		}

		/// <summary>
		/// Changes whenever the element itself changed.
		/// </summary>
		public ITSubjectEntry<int> State
		{
			get { return m_State; }
		}

		/// <summary>
		/// Changes whenever children were added or removed.
		/// </summary>
		public ITSubjectEntry<int> ChildrenState
		{
			get { return m_ChildrenState; }
		}
		#endregion

		#region Methods
		public DMObject GetDataContainerElement()
		{
			return DataContainerClient.Instance().GetFactory().GetElement(m_ElementID);
		}

		/// <summary>
		/// Reads the element's properties anew, and its children when they were read before.
		/// </summary>
		internal void Refresh(DMObject Element)
		{
			m_Name = Element.Name;
			m_Type = Element.GetType();
			DMObject parent = Element.GetParentElement();
			m_ParentID = (parent == null) ? 0 : parent.ElementID;
			if (parent != null)
			{
				foreach (DMObjectChildInfo info in parent.GetChildrenInfo())
				{
					if (info.ElementID == m_ElementID)
					{
						m_MemorySize = info.MemorySize;
						m_DataStatus.Value = info.DataStatus;
						m_MemoryStatus = info.MemoryStatus;
					}
				}
			}
			DMImage image = Element as DMImage;
			m_ImageDescription = (image == null) ? null : image.GetImageDescription();
			m_TimeStampList = (image == null) ? new ArrayList() : image.GetTimeStampList();
			DMGISTEventList eventList = Element as DMGISTEventList;
			m_GISTEventListDescription = (eventList == null) ? null : eventList.GetGISTEventListDescription();
			m_ExperimentSaved = !(Element is DMExperiment) || !Element.GetChangeFlagRecursive();

			lock (m_Manager.SyncRoot)
			{
				if (m_Children != null)
				{
					List<DCNode> children = m_Manager.GetChildNodes(m_ElementID);
					bool bChanged = children.Count != m_Children.Count;
					for (int i = 0; !bChanged && i < children.Count; i++)
					{
						bChanged = children[i] != m_Children[i];
					}
					m_Children = children;
					if (bChanged)
					{
						m_ChildrenState.Value = m_ChildrenState.Value + 1;
					}
				}
			}
			m_State.Value = m_State.Value + 1;
		}

		private static double GetRecord(XMLAnalysator_HWScannerSetting Setting, string Identifier, double Default)
		{
			ArrayList list = Setting.Find(Identifier);
			double value;
			if (list.Count == 0 || !double.TryParse(((ScannerSettingRecord)list[0]).Variant,
				System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
				return Default;
			return value;
		}

		public void Dispose()
		{
			s_Subject.RemoveEntry(m_State);
			s_Subject.RemoveEntry(m_ChildrenState);
			s_Subject.RemoveEntry(m_DataStatus);
		}
		#endregion
	}
}
