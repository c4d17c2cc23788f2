/*
 * Reads scanner settings from an XML element. Analyse stores the element, and Find walks its child
 * nodes, wrapping each one as a ScannerSettingRecord whose properties read its attributes. Nothing
 * is parsed up front, so Find returns an empty list until Analyse has been given a non-null
 * element.
 */
using System;
using System.Collections;
using System.Xml;

namespace CommonDataStructures
{
	public class ScannerSettingRecord
	{
		private XmlElement m_Record = null;

		private string Get(string Name)
		{
			if (m_Record == null)
			{
				// A record built without an element returns an empty string for every property.
				return "";
			}
			return m_Record.GetAttribute(Name);
		}

		public string Identifier
		{get {return Get("Identifier");}}

		public string Description
		{get {return Get("Description");}}

		public string Data
		{get {return Get("Data");}}

		public string Variant
		{get {return Get("Variant");}}

		public string VariantType
		{get {return Get("VariantType");}}
		
		public ScannerSettingRecord(XmlElement Record)
		{
			m_Record = Record;
		}

	}

	public class XMLAnalysator_HWScannerSetting
	{
		private XmlElement m_Setting = null;

		public int Count
		{
			get {if (m_Setting == null) {return 0;} return m_Setting.ChildNodes.Count;}
		}

		private ScannerSettingRecord this[int index]
		{
			get 
			{
				if (m_Setting == null)
				{
					return new ScannerSettingRecord(null);
				}
				// Each child node must be an XmlElement, or this cast throws; a new wrapper is
				// made on every access.
				return new ScannerSettingRecord((XmlElement)(m_Setting.ChildNodes[index]));
			}

		}

		public ArrayList Find(string Identifier)
		{
			int count = Count;
			ArrayList resObjects = new ArrayList();
			for(int i = 0; i < count; i++)
			{
				bool found = true;
				ScannerSettingRecord r = this[i];
				// An empty Identifier matches every record, so Find("") returns all children in
				// order.
				if (Identifier.Length != 0)
				{
					found = (Identifier.CompareTo(r.Identifier) == 0);
				}
				if (found)
				{
					resObjects.Add(r);
				}
			}
			return resObjects;
		}

		public void Analyse(XmlElement Setting)
		{
			m_Setting = Setting;
		}

		public XmlElement GetSettingNode()
		{
			return m_Setting;
		}

	}
}
