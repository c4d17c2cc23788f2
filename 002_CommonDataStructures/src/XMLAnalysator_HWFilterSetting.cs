/*
 * Keeps the element given to Analyse and searches its children, wrapping each in a
 * FilterSettingRecord and collecting those whose chosen attribute equals a wanted value. Until
 * Analyse is called with an element, Count is 0 and Find returns an empty list.
 */
using System;
using System.Xml;

namespace CommonDataStructures
{
	public class XMLAnalysator_HWFilterSetting
	{
		public int Count
		{
			get
			{
				if (m_Setting == null)
					return 0;

				return m_Setting.ChildNodes.Count;
			}
		}

		private FilterSettingRecord this[int index]
		{
			get
			{
				if (m_Setting == null)
					return new FilterSettingRecord(null);

				// The cast needs every child to be an element; a comment or text child throws
				// InvalidCastException.
				return new FilterSettingRecord((XmlElement)(m_Setting.ChildNodes[index]));
			}
		}

		public System.Collections.ArrayList Find(string SearchField, string WantedValue)
		{
			int count = Count;
			System.Collections.ArrayList found = new System.Collections.ArrayList();

			for (int i=0; i<count; i++)
			{
				FilterSettingRecord rec = this[i];
				// A missing attribute reads as an empty string, so an empty WantedValue also
				// matches records lacking the attribute.
				if (rec.Get(SearchField).CompareTo(WantedValue) == 0)
					found.Add(rec);
			}
			return found;
		}
		public void Analyse(XmlElement Setting)
		{
			m_Setting = Setting;
		}
		private XmlElement m_Setting;
	}
}
