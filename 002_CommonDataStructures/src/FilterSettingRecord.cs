/*
 * Reads the attributes of one XML element as strings, with one property per known attribute name,
 * and every property reads through Get.
 */
using System;
using System.Xml;

namespace CommonDataStructures
{
	public class FilterSettingRecord
	{
		XmlElement m_Record;
		public FilterSettingRecord(XmlElement Record)
		{
			m_Record = Record;
		}

		/// <summary>
		/// Returns an empty string when no element was given, as the indexer of
		/// XMLAnalysator_HWFilterSetting does before Analyse; GetAttribute also gives an empty
		/// string for a missing attribute, so callers never see null.
		/// </summary>
		public string Get(string Name)
		{
			if (m_Record == null)
				return "";

			return m_Record.GetAttribute(Name);
		}

		public string ObjectName
		{
			get
			{
				return Get("ObjectName");
			}
		}
		public string ClassName
		{
			get
			{
				return Get("ClassName");
			}
		}
		public string Attribute
		{
			get
			{
				return Get("Attribute");
			}
		}
		public string Description
		{
			get
			{
				return Get("Description");
			}
		}
		public string Data
		{
			get
			{
				return Get("Data");
			}
		}
		public string Variant
		{
			get
			{
				return Get("Variant");
			}
		}
		public string VariantType
		{
			get
			{
				return Get("VariantType");
			}
		}
	}
}
