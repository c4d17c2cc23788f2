/*
 * Splits a hardware setting element into scanner and filter parts: Analyse walks the direct
 * children and hands a child named ScannerSetting or FilterSetting to the matching analyser, which
 * the properties expose. The analysers exist from construction, so the properties never return
 * null, even before Analyse.
 */
using System;
using System.Xml;
using SoftwarePatterns;
using System.Windows.Forms;

namespace CommonDataStructures
{
	public class XMLAnalysator_HWSetting
	{
		private XmlElement m_SettingNode;
		private XMLAnalysator_HWScannerSetting m_ScannerSetting = new XMLAnalysator_HWScannerSetting();
		private XMLAnalysator_HWFilterSetting m_FilterSetting = new XMLAnalysator_HWFilterSetting();

		public XMLAnalysator_HWScannerSetting ScannerSetting
		{
			get
			{
				return m_ScannerSetting;
			}
		}

		public XMLAnalysator_HWFilterSetting FilterSetting
		{
			get
			{
				return m_FilterSetting;
			}
		}


		public void Analyse(XmlElement SettingNode)
		{
			m_SettingNode = SettingNode;
			// The typed foreach casts each child to XmlElement, so a comment or text child throws
			// InvalidCastException.
			foreach (XmlElement curr in SettingNode)
			{
				if (curr.Name.CompareTo("ScannerSetting") == 0)
				{
					m_ScannerSetting.Analyse(curr);
				}
				if (curr.Name.CompareTo("FilterSetting") == 0)
				{
					m_FilterSetting.Analyse(curr);
				}
			}
		}
	}
}
